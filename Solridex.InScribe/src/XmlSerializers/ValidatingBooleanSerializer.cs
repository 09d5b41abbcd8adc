using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A required bool as "True"/"False". Anything else throws InvalidOperationException, as
    /// the other validating serializers do on malformed content.
    /// </summary>
    public class ValidatingBooleanSerializer : IXmlSerializer<bool>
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
            string text = xmlReader.ReadElementContentAsString();
            if (!bool.TryParse(text, out result))
            {
                throw new InvalidOperationException(string.Format("Not a Boolean value: {0}", text));
            }
            return Task.FromResult(result);
        }
    }
}
