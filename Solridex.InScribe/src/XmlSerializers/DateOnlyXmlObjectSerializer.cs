namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// The date part only, as yyyy-MM-dd.
    /// </summary>
    public class DateOnlyXmlObjectSerializer : ExactFormatDateTimeXmlSerializer
    {
        public DateOnlyXmlObjectSerializer() : base("yyyy-MM-dd")
        {
        }
    }
}
