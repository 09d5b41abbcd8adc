using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.Core.XmlSerializers
{
    /// <summary>
    /// A nullable enum as its member name. An empty element, or a name this side does not know
    /// (a newer sender's member), reads as null.
    /// </summary>
    public class EnumSerializer<T> : IXmlSerializer<T?> where T : struct, Enum
    {
        Task IXmlSerializer<T?>.SerializeAsync(T? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(element.Value.ToString());
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<T?> IXmlSerializer<T?>.DeserializeAsync(XmlReader xmlReader)
        {
            T result;
            string name = xmlReader.ReadElementContentAsString();
            if (ValidatingEnumSerializer<T>.TryParseName(name, out result))
            {
                return Task.FromResult<T?>(result);
            }
            return Task.FromResult<T?>(null);
        }
    }
}
