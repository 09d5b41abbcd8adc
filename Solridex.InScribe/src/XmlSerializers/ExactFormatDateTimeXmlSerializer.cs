using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A DateTime in one fixed format of the invariant culture, given by the subclass. Empty text,
    /// or text in any other form, reads as null.
    /// </summary>
    public abstract class ExactFormatDateTimeXmlSerializer : IXmlSerializer<DateTime?>
    {
        private readonly string format;

        protected ExactFormatDateTimeXmlSerializer(string format)
        {
            this.format = format;
        }

        Task IXmlSerializer<DateTime?>.SerializeAsync(DateTime? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(element.Value.ToString(this.format, CultureInfo.InvariantCulture));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<DateTime?> IXmlSerializer<DateTime?>.DeserializeAsync(XmlReader xmlReader)
        {
            DateTime result;
            if (DateTime.TryParseExact(xmlReader.ReadElementContentAsString(), this.format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return Task.FromResult<DateTime?>(result);
            }
            return Task.FromResult<DateTime?>(null);
        }
    }
}
