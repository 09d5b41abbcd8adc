namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// The time of day only, as HH:mm:ss; it reads back on the current date.
    /// </summary>
    public class DateTimeWithoutDateXmlObjectSerializer : ExactFormatDateTimeXmlSerializer
    {
        public DateTimeWithoutDateXmlObjectSerializer() : base("HH:mm:ss")
        {
        }
    }
}
