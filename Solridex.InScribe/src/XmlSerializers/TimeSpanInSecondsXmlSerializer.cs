using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A duration as whole seconds, e.g. 90 for 1 minute 30 seconds; a fraction of a second is
    /// dropped on write. Empty or malformed text reads as null.
    /// </summary>
    public class TimeSpanInSecondsXmlSerializer : IXmlSerializer<TimeSpan?>
    {
        Task IXmlSerializer<TimeSpan?>.SerializeAsync(TimeSpan? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(((long)element.Value.TotalSeconds).ToString(CultureInfo.InvariantCulture));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<TimeSpan?> IXmlSerializer<TimeSpan?>.DeserializeAsync(XmlReader xmlReader)
        {
            long result;
            if (long.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return Task.FromResult<TimeSpan?>(TimeSpan.FromSeconds(result));
            }
            return Task.FromResult<TimeSpan?>(null);
        }
    }
}
