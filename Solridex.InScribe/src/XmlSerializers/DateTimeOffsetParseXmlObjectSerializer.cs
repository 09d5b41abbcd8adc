/*
 * Round-trips a nullable DateTimeOffset through an element's text in one fixed invariant-culture
 * pattern. Writing closes the element after its text, and reading consumes it.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A date with its offset to the second, e.g. 2020-01-31T08:15:00+02:00. Empty or malformed
    /// text reads as null.
    /// </summary>
    public class DateTimeOffsetParseXmlObjectSerializer : IXmlSerializer<DateTimeOffset?>
    {
        /// <summary>
        /// zzz writes the offset as +hh:mm, and the pattern has no fraction, so 08:15:00.750 is
        /// written as 08:15:00.
        /// </summary>
        private const string FORMAT = "yyyy-MM-dd'T'HH:mm:sszzz";

        Task IXmlSerializer<DateTimeOffset?>.SerializeAsync(DateTimeOffset? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(element.Value.ToString(FORMAT, CultureInfo.InvariantCulture));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<DateTimeOffset?> IXmlSerializer<DateTimeOffset?>.DeserializeAsync(XmlReader xmlReader)
        {
            DateTimeOffset result;
            // Parsing is exact, so text without an offset, or in another layout such as
            // "2020-01-31 08:15", fails and yields null.
            if (DateTimeOffset.TryParseExact(xmlReader.ReadElementContentAsString(), FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return Task.FromResult<DateTimeOffset?>(result);
            }
            return Task.FromResult<DateTimeOffset?>(null);
        }
    }
}
