using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// The time of day only, as HH:mm:ss; it reads back on the current date. Empty or malformed
    /// text reads as null.
    /// </summary>
    public class DateTimeWithoutDateXmlObjectSerializer : IXmlSerializer<DateTime?>
    {
        private const string FORMAT = "HH:mm:ss";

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
