using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A decimal in the current culture, so the decimal separator follows the user's locale.
    /// Empty or malformed text reads as null.
    /// </summary>
    public class DecimalCurrentCultureXmlSerializer : IXmlSerializer<decimal?>
    {
        Task IXmlSerializer<decimal?>.SerializeAsync(decimal? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(element.Value.ToString(CultureInfo.CurrentCulture));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<decimal?> IXmlSerializer<decimal?>.DeserializeAsync(XmlReader xmlReader)
        {
            decimal result;
            if (decimal.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Number, CultureInfo.CurrentCulture, out result))
            {
                return Task.FromResult<decimal?>(result);
            }
            return Task.FromResult<decimal?>(null);
        }
    }
}
