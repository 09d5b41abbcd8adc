using System.Globalization;
using System.Numerics;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A number in the current culture, so the decimal separator follows the user's locale. It is
    /// written in its shortest form that reads back the same; empty or malformed text reads as
    /// null.
    /// </summary>
    public abstract class CurrentCultureNumberXmlSerializer<T> : IXmlSerializer<T?> where T : struct, INumber<T>
    {
        private readonly NumberStyles styles;

        protected CurrentCultureNumberXmlSerializer(NumberStyles styles)
        {
            this.styles = styles;
        }

        Task IXmlSerializer<T?>.SerializeAsync(T? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(element.Value.ToString(null, CultureInfo.CurrentCulture));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<T?> IXmlSerializer<T?>.DeserializeAsync(XmlReader xmlReader)
        {
            T result;
            if (T.TryParse(xmlReader.ReadElementContentAsString(), this.styles, CultureInfo.CurrentCulture, out result))
            {
                return Task.FromResult<T?>(result);
            }
            return Task.FromResult<T?>(null);
        }
    }
}
