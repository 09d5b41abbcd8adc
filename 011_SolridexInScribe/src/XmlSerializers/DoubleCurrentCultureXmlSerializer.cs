using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A double in the current culture, so the decimal separator follows the user's locale.
    /// Written round-trip ("R"); empty or malformed text reads as null.
    /// </summary>
    public class DoubleCurrentCultureXmlSerializer : IXmlSerializer<double?>
    {
        Task IXmlSerializer<double?>.SerializeAsync(double? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                xmlWriter.WriteString(element.Value.ToString("R", CultureInfo.CurrentCulture));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<double?> IXmlSerializer<double?>.DeserializeAsync(XmlReader xmlReader)
        {
            double result;
            if (double.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result))
            {
                return Task.FromResult<double?>(result);
            }
            return Task.FromResult<double?>(null);
        }
    }
}
