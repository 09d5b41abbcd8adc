/*
 * Writes and reads a nullable colour as the text of an element the caller has already opened.
 * Writing adds the text, if there is one, and then closes the element, and reading consumes the
 * element's content. Both methods run synchronously and return completed tasks.
 */
using System.Threading.Tasks;
using System.Windows.Media;
using System.Xml;
using Solridex.Core;

namespace Solridex.InScribe.XmlSerializers
{
    /// <summary>
    /// A colour as #AARRGGBB, the form Color.ToString gives. Known colour names also read; empty
    /// or malformed text reads as null.
    /// </summary>
    public class ColorXmlObjectSerializer : IXmlSerializer<Color?>
    {
        Task IXmlSerializer<Color?>.SerializeAsync(Color? element, XmlWriter xmlWriter)
        {
            if (element.HasValue)
            {
                // A null colour writes no text, which leaves an empty element that reads back as
                // null.
                xmlWriter.WriteString(element.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<Color?> IXmlSerializer<Color?>.DeserializeAsync(XmlReader xmlReader)
        {
            string text = xmlReader.ReadElementContentAsString();
            if (string.IsNullOrEmpty(text))
            {
                return Task.FromResult<Color?>(null);
            }
            try
            {
                // ColorConverter throws FormatException for unknown text, and that exception is
                // caught below; other exception types still propagate.
                return Task.FromResult((Color?)ColorConverter.ConvertFromString(text));
            }
            catch (System.FormatException)
            {
                return Task.FromResult<Color?>(null);
            }
        }
    }
}
