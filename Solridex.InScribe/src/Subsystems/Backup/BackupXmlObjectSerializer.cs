/*
 * Turns a BackupContent into XML and back. Writing puts the AutoTextFiles list before the
 * DictionaryFiles list, drops any list that is null, and then closes the element the caller
 * opened. Reading starts with both lists empty and takes the two list elements in any order. It
 * skips every other node, and any element outside NAMESPACE_Backup. Each Item is turned into a
 * BackupContentItem by ReadItem, through the ReadElementContentAsList helper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Backup.Entities;

namespace Solridex.InScribe.Subsystems.Backup
{
    /// <summary>
    /// Writes and reads the backup index: the AutoTextFiles and DictionaryFiles lists, each of
    /// Item elements with an Id and a Name. As with the other serializers, the caller writes the
    /// start tag and this writes the content and the end tag.
    /// </summary>
    public class BackupXmlObjectSerializer : IXmlSerializer<BackupContent>
    {
        /// <summary>
        /// Reading compares NamespaceURI exactly, so a list or field written under any other
        /// namespace is skipped as unknown.
        /// </summary>
        public const string NAMESPACE_Backup = "http://solridex.com/InScribe/6/Backup";

        private const string ITEM_ELEMENT = "Item";

        Task IXmlSerializer<BackupContent>.SerializeAsync(BackupContent element, XmlWriter xmlWriter)
        {
            WriteItems(xmlWriter, "AutoTextFiles", element.AutoTextFiles);
            WriteItems(xmlWriter, "DictionaryFiles", element.DictionaryFiles);
            // Ends the start tag that the caller wrote; without it the caller's later output would
            // nest inside the index.
            xmlWriter.WriteEndElement();
            return Task.CompletedTask;
        }

        Task<BackupContent> IXmlSerializer<BackupContent>.DeserializeAsync(XmlReader xmlReader)
        {
            // Both lists start empty, so a missing list, or an empty index element, reads back as
            // an empty list rather than null. A null list written by WriteItems therefore comes
            // back empty.
            var data = new BackupContent { AutoTextFiles = new List<BackupContentItem>(), DictionaryFiles = new List<BackupContentItem>() };
            // The reader must sit on the index's start tag; anything else is rejected.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // The flag is taken before Read, because Read moves off the element. For a
            // self-closing index the reader is left past it and both lists stay empty.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
            {
                return Task.FromResult(data);
            }

            // Each branch has to move the reader past the current node; otherwise this loop would
            // never reach the end tag.
            while (xmlReader.NodeType != XmlNodeType.EndElement)
            {
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.NamespaceURI == NAMESPACE_Backup && xmlReader.LocalName == "AutoTextFiles")
                {
                    // If a second AutoTextFiles element appears, its list replaces the first
                    // rather than adding to it.
                    data.AutoTextFiles = xmlReader.ReadElementContentAsList(ITEM_ELEMENT, NAMESPACE_Backup, ReadItem);
                }
                else if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.NamespaceURI == NAMESPACE_Backup && xmlReader.LocalName == "DictionaryFiles")
                {
                    data.DictionaryFiles = xmlReader.ReadElementContentAsList(ITEM_ELEMENT, NAMESPACE_Backup, ReadItem);
                }
                else
                {
                    // Skip passes over a whole unknown element, children included, so content that
                    // is not understood is ignored rather than rejected.
                    xmlReader.Skip();
                }
            }
            // Consumes the index's end tag, leaving the reader on whatever follows.
            xmlReader.ReadEndElement();
            return Task.FromResult(data);
        }

        private static void WriteItems(XmlWriter xmlWriter, string listName, List<BackupContentItem> items)
        {
            // A null list writes no element at all, not even an empty one.
            if (items == null)
            {
                return;
            }

            xmlWriter.WriteStartElement(listName, NAMESPACE_Backup);
            xmlWriter.WriteList(items, ITEM_ELEMENT, NAMESPACE_Backup, (writer, item) =>
            {
                writer.WriteElementString("Id", NAMESPACE_Backup, item.Id.ToString().RemoveInvalidXmlCharacters());
                writer.WriteElementString("Name", NAMESPACE_Backup, item.Name.RemoveInvalidXmlCharacters());
            });
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// The Id is relative (an entry name), so it is read as such rather than with the
        /// absolute-Uri reader the other serializers use.
        /// </summary>
        private static BackupContentItem ReadItem(XmlReader xmlReader)
        {
            var item = new BackupContentItem();
            // As in DeserializeAsync, the flag must be read before Read. A self-closing Item
            // yields an item whose Id and Name are both null.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            xmlReader.Read();
            if (isEmptyElement)
            {
                return item;
            }

            while (xmlReader.NodeType != XmlNodeType.EndElement)
            {
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.NamespaceURI == NAMESPACE_Backup && xmlReader.LocalName == "Id")
                {
                    // RelativeOrAbsolute lets an entry name such as "/AutoText/{guid}" parse. If
                    // the Id element is missing, Id stays null.
                    item.Id = new Uri(xmlReader.ReadElementContentAsString(), UriKind.RelativeOrAbsolute);
                }
                else if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.NamespaceURI == NAMESPACE_Backup && xmlReader.LocalName == "Name")
                {
                    item.Name = xmlReader.ReadElementContentAsString();
                }
                else
                {
                    xmlReader.Skip();
                }
            }
            // Consumes the Item end tag so that the list helper finds the next Item.
            xmlReader.ReadEndElement();
            return item;
        }
    }
}
