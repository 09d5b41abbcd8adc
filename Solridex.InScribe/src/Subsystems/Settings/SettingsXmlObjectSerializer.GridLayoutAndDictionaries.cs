/*
 * Reads and writes window, grid layout and header configuration settings as XML elements in the
 * Settings namespace, and maps two keyed collections and one list to repeated child elements.
 * Reading goes through ReadChildrenAsync, which walks an element's children and hands each one in
 * the namespace to a per-type switch that fills a freshly constructed object. A child no case
 * claims is skipped, so children may come in any order and the last of a repeated one wins.
 * Writing declares the namespace on the start tag the caller just opened, then writes members as
 * child elements, skipping null references. The dictionary serializers write only values and
 * rebuild keys from each item on read.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Subsystems.Settings
{
    /// <summary>
    /// The parts the other fragments declare but do not hold: the WindowConfiguration reader, the
    /// grid layout and header configuration settings, the two dictionaries of the root and the
    /// writer of the grid column list. Same rules as the other fragments: the caller writes the
    /// start tag, the callee the content and the end tag; unknown children are skipped.
    /// </summary>
    public partial class SettingsXmlObjectSerializer
    {
        /// <summary>
        /// Reads the children of the element the reader is on and leaves the reader past its end
        /// tag. readChild gets each child in the Settings namespace by local name and returns
        /// false for a name it does not know, which is then skipped.
        /// </summary>
        private static async Task ReadChildrenAsync(XmlReader xmlReader, Func<string, Task<bool>> readChild)
        {
            // IsStartElement first moves past whitespace, comments and processing instructions to
            // the next content node, so the reader need not sit exactly on the start tag; anything
            // other than an element there throws.
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();

            // IsEmptyElement describes the current node only, so it must be taken before Read
            // moves on; an element written as <X/> has no end tag, and ReadEndElement below would
            // throw on it.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // After this Read the reader is on the first child or, for an empty element, already
            // past it; then the result keeps whatever its constructor set.
            if (!xmlReader.Read() || isEmptyElement)
                return;

            // The loop stops at this element's own end tag because every child is either consumed
            // by readChild or skipped whole, so the reader never halts on a nested end tag.
            while (xmlReader.NodeType != XmlNodeType.EndElement)
            {
                // Text, whitespace and elements of other namespaces never reach readChild. When
                // readChild returns true it must have moved the reader past the child's end tag,
                // or the loop would hand it the same node again.
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.NamespaceURI == NAMESPACE_Settings
                    && await readChild(xmlReader.LocalName))
                {
                    continue;
                }
                // Skips the current node with its whole subtree, landing on the next sibling or
                // the parent's end tag; readChild must leave the reader unmoved when it returns
                // false, or this would skip the wrong node.
                await xmlReader.SkipAsync();
            }
            // Consumes this element's end tag so the caller's own loop resumes on the next
            // sibling.
            xmlReader.ReadEndElement();
        }

        private static void WriteNamespace(XmlWriter xmlWriter)
        {
            // LookupPrefix sees declarations inherited from enclosing elements, so xmlns:Settings
            // is written only on the outermost element that calls this and nested ones reuse it.
            // It must run before any content of the element, since attributes cannot be added
            // after content.
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        #region Solridex.Core.IXmlSerializer<WindowConfiguration> Members

        /// <summary>
        /// Reads the names the writer in the UserReaderAndWindowWriter part writes; a missing one
        /// keeps the constructor's value.
        /// </summary>
        async Task<WindowConfiguration> IXmlSerializer<WindowConfiguration>.DeserializeAsync(XmlReader xmlReader)
        {
            // A child absent from the XML leaves the matching property at this constructed value;
            // a child present twice ends with the value read last.
            WindowConfiguration data = new WindowConfiguration();
            await ReadChildrenAsync(xmlReader, async name =>
            {
                switch (name)
                {
                    case "AdditionalPanelsHeight":
                        // The sizes and positions are each handed to externalSerializer2 with the
                        // reader on the child element; returning true tells ReadChildrenAsync the
                        // child has been consumed.
                        data.AdditionalPanelsHeight = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "AssociatesPanelWidth":
                        data.AssociatesPanelWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "AuthorColumnWidth":
                        data.AuthorColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "AuthorizersPanelWidth":
                        data.AuthorizersPanelWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "AvailableJobsHeight":
                        data.AvailableJobsHeight = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "ClientColumnWidth":
                        data.ClientColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "CommentTagsPanelWidth":
                        data.CommentTagsPanelWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "CommentsPanelWidth":
                        data.CommentsPanelWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "DateDictatedColumnWidth":
                        data.DateDictatedColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "DateQueuedColumnWidth":
                        data.DateQueuedColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "DemographicsColumnWidth":
                        data.DemographicsColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "DemographicsLabelsColumnWidth":
                        data.DemographicsLabelsColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "DictationLengthColumnWidth":
                        data.DictationLengthColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "DocumentTypeColumnWidth":
                        data.DocumentTypeColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "DueDateColumnWidth":
                        data.DueDateColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "Height":
                        data.Height = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "Left":
                        data.Left = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "LessonNameColumnWidth":
                        data.LessonNameColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "LessonTopicColumnWidth":
                        data.LessonTopicColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "LocationColumnWidth":
                        data.LocationColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "OrdersPanelHeight":
                        data.OrdersPanelHeight = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "PriorityColumnWidth":
                        data.PriorityColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "StatusColumnWidth":
                        data.StatusColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "TIDColumnWidth":
                        data.TIDColumnWidth = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "Top":
                        data.Top = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "Width":
                        data.Width = await this.externalSerializer2.DeserializeAsync(xmlReader);
                        return true;
                    case "IsMaximized":
                        // The three flags are read in place from the element's text rather than
                        // through a held serializer.
                        data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                        return true;
                    case "MaximizeEditor":
                        data.MaximizeEditor = xmlReader.ReadElementContentAsNullableBoolean();
                        return true;
                    case "ShowDiscreteData":
                        data.ShowDiscreteData = xmlReader.ReadElementContentAsNullableBoolean();
                        return true;
                    // A name not listed returns false with the reader unmoved, so
                    // ReadChildrenAsync skips that child.
                    default:
                        return false;
                }
            });
            return data;
        }

        #endregion

        #region Solridex.Core.IXmlSerializer<DataGridColumnSettings> Members

        async Task IXmlSerializer<DataGridColumnSettings>.SerializeAsync(DataGridColumnSettings element, XmlWriter xmlWriter)
        {
            // Puts the namespace declaration on the start tag the caller opened; it has to come
            // before the first child element.
            WriteNamespace(xmlWriter);
            // A null Id writes no element, so on read Id keeps the constructor's value.
            if (element.Id != null)
                xmlWriter.WriteElementString("Id", NAMESPACE_Settings, element.Id.RemoveInvalidXmlCharacters());
            // Length is written whatever its value: the wrapper tags are written here and the
            // content by externalSerializer12, which the read below uses too.
            xmlWriter.WriteStartElement("Length", NAMESPACE_Settings);
            await externalSerializer12.SerializeAsync(element.Length, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        async Task<DataGridColumnSettings> IXmlSerializer<DataGridColumnSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            DataGridColumnSettings data = new DataGridColumnSettings();
            await ReadChildrenAsync(xmlReader, async name =>
            {
                switch (name)
                {
                    case "Id":
                        // The Id comes back as it was written, after RemoveInvalidXmlCharacters,
                        // so it can differ from the Id held before saving.
                        data.Id = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Length":
                        data.Length = await externalSerializer12.DeserializeAsync(xmlReader);
                        return true;
                    default:
                        return false;
                }
            });
            return data;
        }

        #endregion

        #region Solridex.Core.IXmlSerializer<DataGridSettings> Members

        async Task IXmlSerializer<DataGridSettings>.SerializeAsync(DataGridSettings element, XmlWriter xmlWriter)
        {
            WriteNamespace(xmlWriter);
            if (element.Columns != null)
            {
                // Only the start tag is written here; internalSerializer15 writes the Column items
                // and then closes Columns. A null list writes nothing, and on read Columns then
                // keeps its constructed value.
                xmlWriter.WriteStartElement("Columns", NAMESPACE_Settings);
                await internalSerializer15.SerializeAsync(element.Columns, xmlWriter);
            }
            // A null SortColumnId writes no element; a non-null one goes through the same
            // RemoveInvalidXmlCharacters as column Ids.
            if (element.SortColumnId != null)
                xmlWriter.WriteElementString("SortColumnId", NAMESPACE_Settings, element.SortColumnId.RemoveInvalidXmlCharacters());
            // IsSortDescending is written whatever its value, its content by externalSerializer0,
            // which also reads it back below.
            xmlWriter.WriteStartElement("IsSortDescending", NAMESPACE_Settings);
            await externalSerializer0.SerializeAsync(element.IsSortDescending, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        async Task<DataGridSettings> IXmlSerializer<DataGridSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            DataGridSettings data = new DataGridSettings();
            await ReadChildrenAsync(xmlReader, async name =>
            {
                switch (name)
                {
                    // Each case leaves the reader past the child, as ReadChildrenAsync requires;
                    // the Columns child is read by internalSerializer15, the serializer that wrote
                    // its items.
                    case "Columns":
                        data.Columns = await internalSerializer15.DeserializeAsync(xmlReader);
                        return true;
                    case "SortColumnId":
                        data.SortColumnId = xmlReader.ReadElementContentAsString();
                        return true;
                    case "IsSortDescending":
                        data.IsSortDescending = await externalSerializer0.DeserializeAsync(xmlReader);
                        return true;
                    default:
                        return false;
                }
            });
            return data;
        }

        #endregion

        #region Solridex.Core.IXmlSerializer<HeaderConfigurationSettings> Members

        async Task IXmlSerializer<HeaderConfigurationSettings>.SerializeAsync(HeaderConfigurationSettings element, XmlWriter xmlWriter)
        {
            WriteNamespace(xmlWriter);
            // The value is stored as its ToString text and read back with ReadElementContentAsUri
            // below.
            if (element.HeaderConfiguration != null)
                xmlWriter.WriteElementString("HeaderConfiguration", NAMESPACE_Settings, element.HeaderConfiguration.ToString().RemoveInvalidXmlCharacters());
            // The grids are written in this order, though the read accepts them in any order.
            await WriteDataGridSettingsAsync(xmlWriter, "PatientDataGridSettings", element.PatientDataGridSettings);
            await WriteDataGridSettingsAsync(xmlWriter, "ArtifactDataGridSettings", element.ArtifactDataGridSettings);
            await WriteDataGridSettingsAsync(xmlWriter, "OrderDataGridSettings", element.OrderDataGridSettings);
            // Closes the element the caller opened for this object.
            xmlWriter.WriteEndElement();
        }

        private async Task WriteDataGridSettingsAsync(XmlWriter xmlWriter, string name, DataGridSettings value)
        {
            // For a null value not even the start tag is written, so on read the matching property
            // keeps its constructed value.
            if (value != null)
            {
                xmlWriter.WriteStartElement(name, NAMESPACE_Settings);
                // The cast is needed because the DataGridSettings serializer is an explicit
                // interface implementation, callable only through the interface type.
                await ((IXmlSerializer<DataGridSettings>)this).SerializeAsync(value, xmlWriter);
            }
        }

        async Task<HeaderConfigurationSettings> IXmlSerializer<HeaderConfigurationSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            HeaderConfigurationSettings data = new HeaderConfigurationSettings();
            // One interface reference serves all three grid cases, for the same
            // explicit-implementation reason.
            IXmlSerializer<DataGridSettings> gridSerializer = this;
            await ReadChildrenAsync(xmlReader, async name =>
            {
                switch (name)
                {
                    case "HeaderConfiguration":
                        data.HeaderConfiguration = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "PatientDataGridSettings":
                        data.PatientDataGridSettings = await gridSerializer.DeserializeAsync(xmlReader);
                        return true;
                    case "ArtifactDataGridSettings":
                        data.ArtifactDataGridSettings = await gridSerializer.DeserializeAsync(xmlReader);
                        return true;
                    case "OrderDataGridSettings":
                        data.OrderDataGridSettings = await gridSerializer.DeserializeAsync(xmlReader);
                        return true;
                    default:
                        return false;
                }
            });
            return data;
        }

        #endregion

        /// <summary>
        /// The configured foot pedals, written as FootPedal items and keyed again by their Id on
        /// read. An item without an Id is dropped, as it could not be found again.
        /// </summary>
        private class __InternalSerializer13 : IXmlSerializer<Dictionary<string, FootPedalSettings>>
        {
            /// <summary>
            /// The outer serializer, whose explicit FootPedalSettings implementation handles each
            /// item.
            /// </summary>
            private SettingsXmlObjectSerializer parent;

            public __InternalSerializer13(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            async Task IXmlSerializer<Dictionary<string, FootPedalSettings>>.SerializeAsync(Dictionary<string, FootPedalSettings> element, XmlWriter xmlWriter)
            {
                WriteNamespace(xmlWriter);
                // Keys are not stored; only values are written, in the dictionary's enumeration
                // order, which the read does not depend on. element must not be null, as its
                // Values are read directly.
                foreach (var item in element.Values)
                {
                    // A null value writes nothing, so its key is gone after a save and load.
                    if (item != null)
                    {
                        xmlWriter.WriteStartElement("FootPedal", NAMESPACE_Settings);
                        await ((IXmlSerializer<FootPedalSettings>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }
                // Closes the element the caller opened; with no items it stays empty, which
                // ReadChildrenAsync reads as no children, giving an empty dictionary.
                xmlWriter.WriteEndElement();
            }

            async Task<Dictionary<string, FootPedalSettings>> IXmlSerializer<Dictionary<string, FootPedalSettings>>.DeserializeAsync(XmlReader xmlReader)
            {
                var data = new Dictionary<string, FootPedalSettings>();
                await ReadChildrenAsync(xmlReader, async name =>
                {
                    if (name != "FootPedal")
                        return false;
                    var item = await ((IXmlSerializer<FootPedalSettings>)this.parent).DeserializeAsync(xmlReader);
                    // The indexer, unlike Add, lets a later item replace an earlier one with the
                    // same Id instead of throwing: two FootPedal items with Id "A" give one entry,
                    // the second. An entry stored under a key other than its item's Id comes back
                    // under the Id.
                    if (item.Id != null)
                        data[item.Id] = item;
                    return true;
                });
                return data;
            }
        }

        /// <summary>
        /// When feedback was last viewed, per transcriptionist: written as FeedbackView items and
        /// keyed again by Transcriptionist on read; an item without one is dropped.
        /// </summary>
        private class __InternalSerializer14 : IXmlSerializer<Dictionary<Uri, TranscriptionistFeedbackView>>
        {
            private SettingsXmlObjectSerializer parent;

            public __InternalSerializer14(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            async Task IXmlSerializer<Dictionary<Uri, TranscriptionistFeedbackView>>.SerializeAsync(Dictionary<Uri, TranscriptionistFeedbackView> element, XmlWriter xmlWriter)
            {
                WriteNamespace(xmlWriter);
                // Same scheme as the foot pedals: values only, keyed again by Transcriptionist on
                // read; element must not be null.
                foreach (var item in element.Values)
                {
                    if (item != null)
                    {
                        xmlWriter.WriteStartElement("FeedbackView", NAMESPACE_Settings);
                        await ((IXmlSerializer<TranscriptionistFeedbackView>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }
                // Closes the element the caller opened, leaving it empty when there are no items.
                xmlWriter.WriteEndElement();
            }

            async Task<Dictionary<Uri, TranscriptionistFeedbackView>> IXmlSerializer<Dictionary<Uri, TranscriptionistFeedbackView>>.DeserializeAsync(XmlReader xmlReader)
            {
                var data = new Dictionary<Uri, TranscriptionistFeedbackView>();
                await ReadChildrenAsync(xmlReader, async name =>
                {
                    if (name != "FeedbackView")
                        return false;
                    var item = await ((IXmlSerializer<TranscriptionistFeedbackView>)this.parent).DeserializeAsync(xmlReader);
                    // A repeated Transcriptionist keeps the item read last.
                    if (item.Transcriptionist != null)
                        data[item.Transcriptionist] = item;
                    return true;
                });
                return data;
            }
        }

        /// <summary>
        /// The writing half of the column list; the reading half, which reads Column items, is in
        /// the ListSerializers part.
        /// </summary>
        private partial class __InternalSerializer15
        {
            /// <summary>
            /// The outer serializer, whose explicit DataGridColumnSettings implementation writes
            /// each column.
            /// </summary>
            private SettingsXmlObjectSerializer parent;

            public __InternalSerializer15(SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }

            async Task IXmlSerializer<List<DataGridColumnSettings>>.SerializeAsync(List<DataGridColumnSettings> element, XmlWriter xmlWriter)
            {
                WriteNamespace(xmlWriter);
                // Unlike the dictionaries, the list keeps its order; a null item is skipped, so
                // [a, null, b] is written as two Column items and b moves up one position.
                foreach (var item in element)
                {
                    if (item != null)
                    {
                        xmlWriter.WriteStartElement("Column", NAMESPACE_Settings);
                        await ((IXmlSerializer<DataGridColumnSettings>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }
                // Closes the Columns start tag written by the DataGridSettings writer.
                xmlWriter.WriteEndElement();
            }
        }
    }
}
