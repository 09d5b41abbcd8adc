using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// The date part only, as yyyy-MM-dd. Empty or malformed text reads as null.
    /// </summary>
    public class DateOnlyXmlObjectSerializer : IXmlSerializer<DateTime?>
    {
        private const string FORMAT = "yyyy-MM-dd";

        Task IXmlSerializer<DateTime?>.SerializeAsync(DateTime? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(element.Value.ToString(FORMAT, CultureInfo.InvariantCulture));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<DateTime?> IXmlSerializer<DateTime?>.DeserializeAsync(XmlReader xmlReader)
        {
            DateTime result;
            if (DateTime.TryParseExact(xmlReader.ReadElementContentAsString(), FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return Task.FromResult<DateTime?>(result);
            }
            return Task.FromResult<DateTime?>(null);
        }
    }
}
