namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// Date and time to the tick, as yyyy-MM-dd HH:mm:ss.fffffff.
    /// </summary>
    public class DateTimeXmlObjectSerializer : ExactFormatDateTimeXmlSerializer
    {
        public DateTimeXmlObjectSerializer() : base("yyyy-MM-dd HH:mm:ss.fffffff")
        {
        }
    }
}
