using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A bool as "True"/"False" that never fails a read: empty or malformed text reads as
    /// false, so one damaged flag does not lose the whole job.
    /// </summary>
    public class CheaterBooleanXmlObjectSerializer : IXmlSerializer<bool>
    {
        Task IXmlSerializer<bool>.SerializeAsync(bool element, XmlWriter xmlWriter)
        {
            xmlWriter.WriteString(element.ToString());
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<bool> IXmlSerializer<bool>.DeserializeAsync(XmlReader xmlReader)
        {
            bool result;
            bool.TryParse(xmlReader.ReadElementContentAsString(), out result);
            return Task.FromResult(result);
        }
    }
}
