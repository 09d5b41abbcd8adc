using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.Core.XmlSerializers
{
    /// <summary>
    /// A required enum as its member name. Reading anything but a defined member's name throws
    /// InvalidOperationException, as the other serializers do on malformed content.
    /// </summary>
    public class ValidatingEnumSerializer<T> : IXmlSerializer<T> where T : struct, Enum
    {
        Task IXmlSerializer<T>.SerializeAsync(T element, XmlWriter xmlWriter)
        {
            xmlWriter.WriteString(element.ToString());
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<T> IXmlSerializer<T>.DeserializeAsync(XmlReader xmlReader)
        {
            T result;
            string name = xmlReader.ReadElementContentAsString();
            if (!TryParseName(name, out result))
            {
                throw new InvalidOperationException(string.Format("Unknown {0} value: {1}", typeof(T).Name, name));
            }
            return Task.FromResult(result);
        }

        /// <summary>
        /// Takes only the name of a defined member: Enum.TryParse alone would also take numbers
        /// and comma lists that name no member.
        /// </summary>
        internal static bool TryParseName(string name, out T result)
        {
            if (Enum.IsDefined(typeof(T), name))
            {
                result = Enum.Parse<T>(name);
                return true;
            }
            result = default(T);
            return false;
        }
    }
}
