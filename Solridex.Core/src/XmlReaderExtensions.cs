using Solridex.Core.XmlSerializers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Solridex.Core
{
    /// <summary>
    /// Element readers for the nullable values the serializers write: an empty element reads as
    /// null. Numbers are read in the invariant culture, as XmlWriter writes them.
    /// </summary>
    public static class XmlReaderExtensions
    {
        /// <summary>
        /// Accepts "True"/"False" as bool.ToString() writes them, as well as "true"/"false".
        /// </summary>
        public static bool? ReadElementContentAsNullableBoolean(this XmlReader xmlReader)
        {
            bool result;
            if (bool.TryParse(xmlReader.ReadElementContentAsString(), out result))
            {
                return result;
            }
            return null;
        }

        public static int? ReadElementContentAsNullableInt32(this XmlReader xmlReader)
        {
            int result;
            if (int.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        public static decimal? ReadElementContentAsNullableDecimal(this XmlReader xmlReader)
        {
            decimal result;
            if (decimal.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        public static byte? ReadElementContentAsNullableByte(this XmlReader xmlReader)
        {
            byte result;
            if (byte.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Reads an absolute URI; empty or malformed text throws UriFormatException, since the
        /// writers omit a null Uri rather than write it empty.
        /// </summary>
        public static Uri ReadElementContentAsUri(this XmlReader xmlReader)
        {
            return new Uri(xmlReader.ReadElementContentAsString(), UriKind.Absolute);
        }

        /// <summary>
        /// Reads an RFC 3339 date (the Atom date format); an empty element gives null.
        /// </summary>
        public static DateTimeOffset? ReadElementContentAsAtomDateTimeOffset(this XmlReader xmlReader)
        {
            return RFC3339Serializer.Parse(xmlReader.ReadElementContentAsString());
        }

        /// <summary>
        /// Reads a list element whose items are the itemName children in ns; other children are
        /// skipped. Leaves the reader past the list's end tag.
        /// </summary>
        public static List<T> ReadElementContentAsList<T>(this XmlReader xmlReader, string itemName, string ns, Func<XmlReader, T> readItem)
        {
            var list = new List<T>();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
            {
                return list;
            }

            while (xmlReader.NodeType != XmlNodeType.EndElement)
            {
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.LocalName == itemName && xmlReader.NamespaceURI == ns)
                {
                    list.Add(readItem(xmlReader));
                }
                else
                {
                    xmlReader.Skip();
                }
            }
            xmlReader.ReadEndElement();
            return list;
        }
    }
}
