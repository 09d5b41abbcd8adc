namespace Solridex.FootPedals
{
    /// <summary>
    /// A listener added with DeviceManager.AddListener: it is told all that DeviceManager is told
    /// as the devices' sink. Calls are synchronous, on the thread that enumerated or read the device.
    /// </summary>
    public interface IDeviceManagerSink : IDeviceHandlerSink
    {
    }
}
