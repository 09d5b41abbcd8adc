using System.Threading.Tasks;
using System.Windows.Controls;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A column width in the invariant form of DataGridLengthConverter ("Auto", "SizeToCells",
    /// "SizeToHeader", "2*" or "120"), so star, auto and pixel widths all round-trip. Empty or
    /// malformed text reads as Auto.
    /// </summary>
    public class DataGridLengthXmlSerializer : IXmlSerializer<DataGridLength>
    {
        private static readonly DataGridLengthConverter converter = new DataGridLengthConverter();

        Task IXmlSerializer<DataGridLength>.SerializeAsync(DataGridLength element, XmlWriter xmlWriter)
        {
            xmlWriter.WriteString(converter.ConvertToInvariantString(element));
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<DataGridLength> IXmlSerializer<DataGridLength>.DeserializeAsync(XmlReader xmlReader)
        {
            string text = xmlReader.ReadElementContentAsString();
            try
            {
                return Task.FromResult((DataGridLength)converter.ConvertFromInvariantString(text));
            }
            catch (System.Exception e) when (e is System.FormatException || e is System.NotSupportedException)
            {
                return Task.FromResult(DataGridLength.Auto);
            }
        }
    }
}
