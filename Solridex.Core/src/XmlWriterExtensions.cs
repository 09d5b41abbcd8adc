using System;
using System.Collections.Generic;
using System.Xml;

namespace Solridex.Core
{
    public static class XmlWriterExtensions
    {
        /// <summary>
        /// Writes each item as an itemName element in ns; writeItem writes the item's content
        /// only. The caller writes the list's own start and end tags.
        /// </summary>
        public static void WriteList<T>(this XmlWriter xmlWriter, IEnumerable<T> items, string itemName, string ns, Action<XmlWriter, T> writeItem)
        {
            foreach (T item in items)
            {
                xmlWriter.WriteStartElement(itemName, ns);
                writeItem(xmlWriter, item);
                xmlWriter.WriteEndElement();
            }
        }

        public static void WriteUri(XmlWriter xmlWriter, Uri value)
        {
            xmlWriter.WriteString(value.ToString().RemoveInvalidXmlCharacters());
        }
    }
}
