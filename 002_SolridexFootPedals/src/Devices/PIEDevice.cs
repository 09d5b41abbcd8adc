using Solridex.FootPedals.Platform;
using System;

namespace Solridex.FootPedals.Devices
{
    /// <summary>
    /// A P.I. Engineering pedal (vendor 1523). Its reports hold one bit per pedal, read as
    /// GenericDevice reads them; only the name differs when the pedal gives no product string.
    /// </summary>
    public class PIEDevice : GenericDevice
    {
        internal override void Initialize(HIDDevice device)
        {
            base.Initialize(device);

            if (String.IsNullOrWhiteSpace(device.ProductName))
                this.Name = "P.I. Engineering Foot Pedal";
        }
    }
}
