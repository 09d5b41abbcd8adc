using System;

namespace Solridex.FootPedals.Platform
{
    /// <summary>
    /// One HID device present on the machine, as the device classes need it to initialize.
    /// </summary>
    public class HIDDevice
    {
        public HIDDevice(String path, int vendorId, int productId, String productName, String serialNumber, int inputReportLength)
        {
            this.Path = path;
            this.VendorId = vendorId;
            this.ProductId = productId;
            this.ProductName = productName;
            this.SerialNumber = serialNumber;
            this.InputReportLength = inputReportLength;
        }

        /// <summary>
        /// Gets the device interface path, the key DeviceManager keeps the device under and opens.
        /// </summary>
        public String Path { get; private set; }

        public int VendorId { get; private set; }

        public int ProductId { get; private set; }

        /// <summary>
        /// Gets the product string, or null when the device gives none.
        /// </summary>
        public String ProductName { get; private set; }

        /// <summary>
        /// Gets the serial number string, or null when the device gives none.
        /// </summary>
        public String SerialNumber { get; private set; }

        /// <summary>
        /// Gets the input report length in bytes, report id included, which is what one read of
        /// the device returns.
        /// </summary>
        public int InputReportLength { get; private set; }
    }
}
