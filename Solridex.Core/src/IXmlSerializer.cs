using System.Threading.Tasks;
using System.Xml;

namespace Solridex.Core
{
    /// <summary>
    /// Writes and reads one element's content. The caller writes the start tag (it chooses the
    /// element's name); SerializeAsync writes the content and the end tag. DeserializeAsync starts
    /// on the start tag and leaves the reader just past the end tag.
    /// </summary>
    public interface IXmlSerializer<T>
    {
        Task SerializeAsync(T element, XmlWriter xmlWriter);

        Task<T> DeserializeAsync(XmlReader xmlReader);
    }
}
