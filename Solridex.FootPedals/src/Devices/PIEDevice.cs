namespace Solridex.FootPedals.Devices
{
    /// <summary>
    /// The pedal of vendor 1523 (DeviceFactory). Its reports hold one bit per pedal and are read as
    /// GenericDevice reads them.
    /// </summary>
    public class PIEDevice : GenericDevice
    {
    }
}
