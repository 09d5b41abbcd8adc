namespace Solridex.FootPedals
{
    /// <summary>
    /// Identifies one pedal as a single bit group in one byte of the input report: the pedal is
    /// down when report[BytePosition] &amp; BitMask is non-zero in the subclass logic.
    /// </summary>
    public class DeviceConfigurationItem
    {
        //
        // These properties are public so the values can be serialized
        // It would be more elegant wo where Position and BitMask properties are encapsulated
        // within a separate readonly object.
        //

        /// <summary>
        /// Gets the byte position of the device input report buffer used to determine when a button up/down event has occurred.
        /// </summary>
        public int BytePosition { get; private set; }

        /// <summary>
        /// Gets the bit mask used to determine if a specific button is up or down.
        /// </summary>
        public byte BitMask { get; private set; }

        /// <summary>
        /// Two items are treated as the same pedal only when both BytePosition and BitMask match,
        /// which is how duplicate assignments are detected.
        /// </summary>
        public DeviceConfigurationItem(int bytePosition, byte bitMask)
        {
            this.BytePosition = bytePosition;
            this.BitMask = bitMask;
        }
    }
}
