using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.Core.XmlSerializers
{
    /// <summary>
    /// Dates as RFC 3339 text, e.g. "2020-01-31T08:15:00.5+02:00" or "2020-01-31T06:15:00Z". A
    /// null value is written as an empty element and an empty element reads as null.
    /// </summary>
    public class RFC3339Serializer : IXmlSerializer<DateTimeOffset?>
    {
        /// <summary>
        /// Fractions of a second are written only when present, so whole-second values stay short
        /// and every value reads back unchanged.
        /// </summary>
        private const string LOCAL_FORMAT = "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFzzz";
        private const string UTC_FORMAT = "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF'Z'";

        Task IXmlSerializer<DateTimeOffset?>.SerializeAsync(DateTimeOffset? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(Format(element.Value));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<DateTimeOffset?> IXmlSerializer<DateTimeOffset?>.DeserializeAsync(XmlReader xmlReader)
        {
            return Task.FromResult(Parse(xmlReader.ReadElementContentAsString()));
        }

        public static string Format(DateTimeOffset value)
        {
            return value.Offset == TimeSpan.Zero
                ? value.ToString(UTC_FORMAT, CultureInfo.InvariantCulture)
                : value.ToString(LOCAL_FORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads RFC 3339 date-times (xsd:dateTime covers them, the offset kept as written).
        /// Empty text gives null; malformed text throws FormatException.
        /// </summary>
        public static DateTimeOffset? Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            return XmlConvert.ToDateTimeOffset(value);
        }
    }
}
