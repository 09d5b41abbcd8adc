/*
 * Converts lists of settings entities to and from XML by wrapping the parent
 * SettingsXmlObjectSerializer's single-item conversions, with one nested class per list type:
 * DataGridColumnSettings, HeaderConfigurationSettings, AuthorPlaybackSettings and MTNoteSettings.
 * When writing, the caller must already have opened the list's start element. The list serializer
 * declares the settings namespace on that element if no prefix is bound yet, opens one child
 * element per non-null item, hands that item to the parent, and finally closes the list element.
 * When reading, it starts on the list element and collects each child in the settings namespace
 * whose local name matches the expected item name, delegating each one to the parent. It skips
 * every other node and returns once the list is consumed. Item order is kept in both directions.
 */
namespace Solridex.InScribe.Subsystems.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;
    using Solridex.Core;
    using Solridex.InScribe.Subsystems.Settings.Entities;
    
    public partial class SettingsXmlObjectSerializer : Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AutoTextSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalButtonSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FunctionKeyAssignments>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.Settings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PriorTranscriptionsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PreviewTranscriptionSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ArtifactSearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateDetailsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PatientDetailsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ShortcutSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SpellcheckSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ToolBarConfiguration>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.User>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>
    {
        
        private partial class __InternalSerializer15 : Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>>
        {
            
            /// <summary>
            /// Reads a list whose item children are named Column, which differs from the item type
            /// name; the other list serializers here use the type name as the element name.
            /// </summary>
            async System.Threading.Tasks.Task<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>> Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>>.DeserializeAsync(System.Xml.XmlReader xmlReader)
            {
                // Created before any check so that every return, including an empty or
                // self-closing list element, hands back a non-null list.
                System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings> data = new System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>();
                // IsStartElement first moves past whitespace, comments and processing
                // instructions, so leading trivia is tolerated; text or an end tag here means the
                // reader is not on a list element.
                if ((xmlReader.IsStartElement() == false))
                {
                    throw new System.InvalidOperationException();
                }
                // Captured before Read, because after Read the reader sits on the next node and
                // IsEmptyElement would describe that node instead of the list element.
                bool isEmptyElement = xmlReader.IsEmptyElement;
                // Read consumes the list start tag. A self-closing list has no end tag, so
                // returning here leaves the reader just past the list, the same place
                // ReadEndElement leaves it on the non-empty path below.
                if (((xmlReader.Read() == false) 
                            || (isEmptyElement == true)))
                {
                    return data;
                }
                // Every branch advances the reader, through the parent's item deserializer,
                // SkipAsync or ReadEndElement, and that is what moves the loop toward the list's
                // end tag.
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case (System.Xml.XmlNodeType.Element):
                            // Only elements in the settings namespace can be items; a Column
                            // element in any other namespace is skipped whole.
                            if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Column":
                                        // The parent's item deserializer starts on this Column
                                        // element, and it must leave the reader past that element,
                                        // because the loop inspects the next node without
                                        // advancing on its own. The cast selects the
                                        // DataGridColumnSettings implementation among the parent's
                                        // many IXmlSerializer interfaces.
                                        global::Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings column_node = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>)this.parent).DeserializeAsync(xmlReader);
                                        data.Add(column_node);
                                        break;
                                    // Example: a list holding a settings-namespace Column, a
                                    // settings-namespace Width and a comment yields a one-item
                                    // list, and SkipAsync drops Width together with its whole
                                    // subtree.
                                    default:
                                        // Wrong ChildElement
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                            break;
                        // Item elements and unknown elements are consumed whole, so the first end
                        // tag reached at this level belongs to the list element itself.
                        case (System.Xml.XmlNodeType.EndElement):
                            xmlReader.ReadEndElement();
                            return data;
                        // Text and whitespace between items also land here; SkipAsync on a
                        // non-element node just moves to the next node.
                        default:
                            // We can ignore all Xml-Comment etc. here
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }
        
        // Serializes and deserializes List<HeaderConfigurationSettings>, using
        // HeaderConfigurationSettings as the item element name.
        private class __InternalSerializer16 : Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>>
        {
            
            /// <summary>
            /// The outer serializer that supplies the single-item conversions; all per-item work is
            /// forwarded to it.
            /// </summary>
            private Solridex.InScribe.Subsystems.Settings.SettingsXmlObjectSerializer parent;
            
            public __InternalSerializer16(Solridex.InScribe.Subsystems.Settings.SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            
            /// <summary>
            /// The caller must have opened the list element already. This method writes the
            /// namespace declaration as an attribute of that open element, then the items, then
            /// closes the element with WriteEndElement. element must be non-null, because it is
            /// enumerated directly.
            /// </summary>
            async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>>.SerializeAsync(System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings> element, System.Xml.XmlWriter xmlWriter)
            {
                // Declares the prefix only when none is in scope for the namespace, which avoids a
                // duplicate declaration when an ancestor already bound it. The attribute has to be
                // written before any child element, while the start tag is still open.
                if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
                {
                    // Passing xmlns as the prefix and Settings as the local name produces
                    // xmlns:Settings on the open list element, so item elements written in this
                    // namespace can reuse that prefix.
                    xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
                }
                foreach (var item in element)
                {
                    // Null entries are dropped, so [a, null, b] is written as two item elements
                    // and reads back as a two-item list.
                    if ((item != null))
                    {
                        // The item's start element is opened here and left open. Under the
                        // convention this method follows for the list element, the parent's item
                        // serializer writes the item's content and closes it.
                        xmlWriter.WriteStartElement("HeaderConfigurationSettings", NAMESPACE_Settings);
                        await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }
                // Closes the list element the caller opened. For an empty list this produces a
                // self-closing element, which DeserializeAsync reads back as an empty list.
                xmlWriter.WriteEndElement();
            }
            
            /// <summary>
            /// Mirror of SerializeAsync: it rebuilds the list from the HeaderConfigurationSettings
            /// children of the list element.
            /// </summary>
            async System.Threading.Tasks.Task<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>> Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>>.DeserializeAsync(System.Xml.XmlReader xmlReader)
            {
                System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings> data = new System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>();
                if ((xmlReader.IsStartElement() == false))
                {
                    // Thrown when the reader, after skipping trivia, is not on a start element,
                    // for example when it is on an end tag or a text node.
                    throw new System.InvalidOperationException();
                }
                bool isEmptyElement = xmlReader.IsEmptyElement;
                // When isEmptyElement is true, Read has already consumed the whole list element,
                // so nothing of the list remains to read.
                if (((xmlReader.Read() == false) 
                            || (isEmptyElement == true)))
                {
                    return data;
                }
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case (System.Xml.XmlNodeType.Element):
                            // Matching uses the namespace URI and the local name, so the prefix a
                            // document uses for the settings namespace does not matter.
                            if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "HeaderConfigurationSettings":
                                        // The result is added in document order, right after the
                                        // parent has consumed the item element.
                                        global::Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings headerConfigurationSettings_node = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>)this.parent).DeserializeAsync(xmlReader);
                                        data.Add(headerConfigurationSettings_node);
                                        break;
                                    default:
                                        // Wrong ChildElement
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                            }
                            else
                            {
                                // Elements from other namespaces are skipped with their subtrees
                                // instead of causing an error.
                                await xmlReader.SkipAsync();
                            }
                            break;
                        case (System.Xml.XmlNodeType.EndElement):
                            // Consumes the list's closing tag so the caller resumes on the node
                            // after the list.
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            // We can ignore all Xml-Comment etc. here
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }
        
        // Handles List<AuthorPlaybackSettings>, with AuthorPlaybackSettings as the item element
        // name; the flow is the same as in the other list serializers.
        private class __InternalSerializer17 : Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>>
        {
            
            private Solridex.InScribe.Subsystems.Settings.SettingsXmlObjectSerializer parent;
            
            /// <summary>
            /// Stores the parent; the per-item calls below cast it to the matching
            /// IXmlSerializer&lt;T&gt; interface.
            /// </summary>
            public __InternalSerializer17(Solridex.InScribe.Subsystems.Settings.SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            
            async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>>.SerializeAsync(System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings> element, System.Xml.XmlWriter xmlWriter)
            {
                if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
                {
                    xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
                }
                // Items are written in list order, so reading them back gives the same order minus
                // any null entries.
                foreach (var item in element)
                {
                    if ((item != null))
                    {
                        xmlWriter.WriteStartElement("AuthorPlaybackSettings", NAMESPACE_Settings);
                        // Awaited before the next item starts, so each item's markup is written as
                        // one contiguous element.
                        await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            
            async System.Threading.Tasks.Task<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>> Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>>.DeserializeAsync(System.Xml.XmlReader xmlReader)
            {
                System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings> data = new System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>();
                if ((xmlReader.IsStartElement() == false))
                {
                    throw new System.InvalidOperationException();
                }
                bool isEmptyElement = xmlReader.IsEmptyElement;
                // Read returning false means the input ended right after the start tag; an empty
                // list is returned rather than an error.
                if (((xmlReader.Read() == false) 
                            || (isEmptyElement == true)))
                {
                    return data;
                }
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case (System.Xml.XmlNodeType.Element):
                            if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "AuthorPlaybackSettings":
                                        // Whatever the parent returns for this element is appended
                                        // unchanged.
                                        global::Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings authorPlaybackSettings_node = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>)this.parent).DeserializeAsync(xmlReader);
                                        data.Add(authorPlaybackSettings_node);
                                        break;
                                    default:
                                        // Wrong ChildElement
                                        await xmlReader.SkipAsync();
                                        // Settings-namespace elements with any other local name
                                        // are skipped whole, so they never become list items.
                                        break;
                                }
                            }
                            else
                            {
                                await xmlReader.SkipAsync();
                            }
                            break;
                        case (System.Xml.XmlNodeType.EndElement):
                            // ReadEndElement checks that the reader is on an end tag and moves
                            // past it; the switch has already made sure of that.
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            // We can ignore all Xml-Comment etc. here
                            await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }
        
        // Handles List<MTNoteSettings>, with MTNoteSettings as the item element name; writing and
        // reading follow the same steps as the classes above.
        private class __InternalSerializer18 : Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>>
        {
            
            private Solridex.InScribe.Subsystems.Settings.SettingsXmlObjectSerializer parent;
            
            /// <summary>
            /// The parent passed in here receives every per-item serialize and deserialize call
            /// made by this instance.
            /// </summary>
            public __InternalSerializer18(Solridex.InScribe.Subsystems.Settings.SettingsXmlObjectSerializer parent)
            {
                this.parent = parent;
            }
            
            async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>>.SerializeAsync(System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings> element, System.Xml.XmlWriter xmlWriter)
            {
                if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
                {
                    xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
                }
                foreach (var item in element)
                {
                    if ((item != null))
                    {
                        // The element name written here must equal the name the deserializer below
                        // matches, or items written by this method would be skipped on reading.
                        xmlWriter.WriteStartElement("MTNoteSettings", NAMESPACE_Settings);
                        await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>)this.parent).SerializeAsync(item, xmlWriter);
                    }
                }
                // Runs even when every entry was null, so the list element is always closed and
                // the output stays well-formed.
                xmlWriter.WriteEndElement();
            }
            
            async System.Threading.Tasks.Task<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>> Solridex.Core.IXmlSerializer<System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>>.DeserializeAsync(System.Xml.XmlReader xmlReader)
            {
                System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings> data = new System.Collections.Generic.List<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>();
                if ((xmlReader.IsStartElement() == false))
                {
                    throw new System.InvalidOperationException();
                }
                bool isEmptyElement = xmlReader.IsEmptyElement;
                // Self-closing MTNoteSettings lists and input that ends right after the start tag
                // both yield an empty list.
                if (((xmlReader.Read() == false) 
                            || (isEmptyElement == true)))
                {
                    return data;
                }
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case (System.Xml.XmlNodeType.Element):
                            // Only settings-namespace children are examined by name; the else
                            // branch skips all others.
                            if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "MTNoteSettings":
                                        // The parent's deserializer must consume this whole
                                        // MTNoteSettings element, or the loop would inspect the
                                        // same node again.
                                        global::Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings mTNoteSettings_node = await ((Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>)this.parent).DeserializeAsync(xmlReader);
                                        data.Add(mTNoteSettings_node);
                                        break;
                                    default:
                                        // Wrong ChildElement
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                            }
                            else
                            {
                                // The unmatched element is skipped along with its subtree, so
                                // nested elements inside it are never examined.
                                await xmlReader.SkipAsync();
                            }
                            break;
                        case (System.Xml.XmlNodeType.EndElement):
                            // Consuming the end tag here, rather than leaving it for the caller,
                            // matches the self-closing path, which also returns past the list
                            // element.
                            xmlReader.ReadEndElement();
                            return data;
                        default:
                            // We can ignore all Xml-Comment etc. here
                            await xmlReader.SkipAsync();
                            // Comments, processing instructions, text and whitespace between items
                            // are skipped one node at a time.
                            break;
                    }
                }
            }
        }
    }
}
