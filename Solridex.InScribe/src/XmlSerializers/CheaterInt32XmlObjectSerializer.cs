using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// An int in the invariant culture that never fails a read: empty or malformed text reads
    /// as 0.
    /// </summary>
    public class CheaterInt32XmlObjectSerializer : IXmlSerializer<int>
    {
        Task IXmlSerializer<int>.SerializeAsync(int element, XmlWriter xmlWriter)
        {
            xmlWriter.WriteString(element.ToString(CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<int> IXmlSerializer<int>.DeserializeAsync(XmlReader xmlReader)
        {
            int result;
            int.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            return Task.FromResult(result);
        }
    }
}
