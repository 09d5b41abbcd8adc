/*
 * Converts settings objects to and from XML in one settings namespace. It handles the root
 * settings object, which holds user, foot pedal and feedback view children, and a group of window
 * settings that store a maximized flag plus position and size. Each SerializeAsync runs after its
 * caller has written the element's start tag: it declares the namespace prefix if no enclosing
 * element has, writes the non-null values as children in a fixed order, and closes that element.
 * Each DeserializeAsync starts on the element's start tag, fills a new instance from known
 * children in any order, skips everything else, and ends past the end tag.
 */
using System;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Subsystems.Settings
{
	public partial class SettingsXmlObjectSerializer : IXmlSerializer<AuthorPlaybackSettings>, 
                                                       IXmlSerializer<AutoTextSettings>,
                                                       IXmlSerializer<FootPedalButtonSettings>,
                                                       IXmlSerializer<FootPedalSettings>,
                                                       IXmlSerializer<FunctionKeyAssignments>,
                                                       IXmlSerializer<MTNoteSettings>,
                                                       IXmlSerializer<PlaybackSettings>,
                                                       IXmlSerializer<ProblemListSettings>,
                                                       IXmlSerializer<PromptSettings>,
                                                       IXmlSerializer<QAFeedbackSettings>,
                                                       IXmlSerializer<SearchSettings>,
                                                       IXmlSerializer<Entities.Settings>,
                                                       IXmlSerializer<PriorTranscriptionsSettings>,
                                                       IXmlSerializer<PreviewTranscriptionSettings>,
                                                       IXmlSerializer<ArtifactSearchSettings>,
                                                       IXmlSerializer<AssociateDetailsSettings>,
                                                       IXmlSerializer<AssociateSearchSettings>,
                                                       IXmlSerializer<PatientDetailsSettings>,
                                                       IXmlSerializer<ShortcutSettings>,
                                                       IXmlSerializer<SpellcheckSettings>,
                                                       IXmlSerializer<ToolBarConfiguration>,
                                                       IXmlSerializer<TranscriptionistFeedbackView>,
                                                       IXmlSerializer<AssociateSettings>,
                                                       IXmlSerializer<User>,
                                                       IXmlSerializer<WindowConfiguration>,
                                                       IXmlSerializer<DataGridColumnSettings>,
                                                       IXmlSerializer<DataGridSettings>,
                                                       IXmlSerializer<HeaderConfigurationSettings>
	{
        // Writes the root settings children into the element the caller already opened, and closes
        // it. The namespace declaration has to come before any child, because attributes can only
        // be written while the start tag is still open; writing it after a child would make
        // XmlWriter throw InvalidOperationException. LookupPrefix finds the prefix once an
        // enclosing element has declared it, so nested settings do not repeat the declaration.
        // Each of the three children is optional: a null property produces no element at all.
        async Task IXmlSerializer<Entities.Settings>.SerializeAsync(Entities.Settings element, XmlWriter xmlWriter)
        {
            // Add all used XML namespaces to XML document root
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            if (element.InScribeUser != null) {
                // The child start tag is opened here but not closed in this method. Closing it
                // falls to the called serializer, the same way this method closes the element its
                // own caller opened.
                xmlWriter.WriteStartElement("InScribeUser", NAMESPACE_Settings);
                // The cast is required because the User serializer is an explicit interface
                // implementation on this same class, so it can only be reached through the
                // interface type.
                await ((IXmlSerializer<User>)this).SerializeAsync(element.InScribeUser, xmlWriter);
            }
            if (element.ConfiguredFootPedals != null) {
                xmlWriter.WriteStartElement("ConfiguredFootPedals", NAMESPACE_Settings);
                // The foot pedal value is passed to internalSerializer13 under the same contract:
                // it receives an element whose start tag is already written.
                await internalSerializer13.SerializeAsync(element.ConfiguredFootPedals, xmlWriter);
            }
            if (element.TranscriptionistFeedbackViews != null) {
                xmlWriter.WriteStartElement("TranscriptionistFeedbackViews", NAMESPACE_Settings);
                // Written last, after the user and foot pedals. The reader below does not depend
                // on this order.
                await internalSerializer14.SerializeAsync(element.TranscriptionistFeedbackViews, xmlWriter);
            }
            // End current element
            xmlWriter.WriteEndElement();
        }

        // Reads a root settings element into a new instance. The reader must be on a start tag:
        // IsStartElement first moves past whitespace and comments, and anything else throws
        // InvalidOperationException. On return the reader sits just past this element's end tag,
        // so the caller can go straight on to the next sibling.
        async Task<Entities.Settings> IXmlSerializer<Entities.Settings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new Entities.Settings();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            // IsEmptyElement has to be captured before Read, because after Read the reader is on
            // the next node and the property would describe that node instead. For an empty root
            // element the flag is true, and the instance is returned with its constructor
            // defaults. Read returning false means the input ended.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return element;
            // Each pass looks at the current node. Every branch either consumes a whole node or
            // subtree and continues, or consumes the parent's end tag and returns, so there is no
            // separate Read in the loop.
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        // Matching needs both the namespace and the local name. An InScribeUser
                        // element in any other namespace falls through to the skip below.
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings) {
                            switch (xmlReader.LocalName) {
                                case "InScribeUser":
                                    // The child readers consume the entire child element and leave
                                    // the reader on the next sibling, so the loop can continue
                                    // without another Read. If a child name appears twice, the
                                    // later value replaces the earlier one.
                                    element.InScribeUser = await ((IXmlSerializer<User>)this).DeserializeAsync(xmlReader);
                                    continue;
                                case "ConfiguredFootPedals":
                                    element.ConfiguredFootPedals = await internalSerializer13.DeserializeAsync(xmlReader);
                                    continue;
                                case "TranscriptionistFeedbackViews":
                                    element.TranscriptionistFeedbackViews = await internalSerializer14.DeserializeAsync(xmlReader);
                                    continue;
                                default:
                                    // Unknown names in the settings namespace are skipped together
                                    // with their whole subtree, so extra elements do not stop the
                                    // known ones from being read.
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        // Elements from other namespaces are skipped whole, including any children
                        // they contain.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // Any end tag reached here belongs to the settings element itself, because
                        // child end tags have already been consumed by the child readers or by
                        // SkipAsync.
                        xmlReader.ReadEndElement();
                        return element;
                    default:
                        // Text, whitespace, comments and processing instructions between children
                        // are passed over one node at a time. SkipAsync needs a reader created
                        // with async support; a reader without it throws
                        // InvalidOperationException.
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes prior transcription options and window placement into the element the caller
        // opened. The five flags and ViewInNewWindow are written as text using bool.ToString,
        // which gives "True" or "False". For example, ByPatient = true becomes a ByPatient element
        // containing True. Left, Top, Height and Width are each opened here and handed to
        // externalSerializer2.
        async Task IXmlSerializer<Entities.PriorTranscriptionsSettings>.SerializeAsync(Entities.PriorTranscriptionsSettings element, XmlWriter xmlWriter)
        {
            // Add all used XML namespaces to XML document root
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            // The null test has to come before .Value, which throws InvalidOperationException on a
            // nullable with no value. An unset flag is omitted rather than written as an empty
            // element.
            if (element.ByPatient != null)
                xmlWriter.WriteElementString("ByPatient", NAMESPACE_Settings, element.ByPatient.Value.ToString());
            if (element.ByAuthor != null)
                xmlWriter.WriteElementString("ByAuthor", NAMESPACE_Settings, element.ByAuthor.Value.ToString());
            if (element.ByDocumentType != null)
                xmlWriter.WriteElementString("ByDocumentType", NAMESPACE_Settings, element.ByDocumentType.Value.ToString());
            if (element.ViewWithTemplate != null)
                xmlWriter.WriteElementString("ViewWithTemplate", NAMESPACE_Settings, element.ViewWithTemplate.Value.ToString());
            if (element.IsMaximized != null)
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            // Position and size are written as nested elements rather than inline text. Their
            // content comes from externalSerializer2, which is expected to close each element
            // opened here.
            if (element.Left != null) {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }
            if (element.Top != null) {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }
            if (element.Height != null) {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }
            if (element.Width != null) {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }
            // ViewInNewWindow comes after the geometry in the output, but the reader accepts it in
            // any position among the children.
            if (element.ViewInNewWindow != null)
                xmlWriter.WriteElementString("ViewInNewWindow", NAMESPACE_Settings, element.ViewInNewWindow.Value.ToString());
            // End current element
            xmlWriter.WriteEndElement();
        }

        // Reads prior transcription settings with the same entry and exit rules as the root
        // reader: it starts on the start tag and ends past the end tag. Flags and geometry may
        // arrive in any order, and any that are missing keep their constructor values.
        async Task<Entities.PriorTranscriptionsSettings> IXmlSerializer<Entities.PriorTranscriptionsSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new Entities.PriorTranscriptionsSettings();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            // For an empty element the method returns at once, so every property keeps the value
            // the constructor gave it.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return element;
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings) {
                            switch (xmlReader.LocalName) {
                                case "ByPatient":
                                    // The loop continues straight after this call, so it relies on
                                    // ReadElementContentAsNullableBoolean to consume the whole
                                    // ByPatient element, end tag included.
                                    element.ByPatient = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "ByAuthor":
                                    element.ByAuthor = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "ByDocumentType":
                                    element.ByDocumentType = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "ViewWithTemplate":
                                    element.ViewWithTemplate = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "IsMaximized":
                                    element.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "Left":
                                    // A single externalSerializer2 instance reads all four
                                    // geometry values. Each time, it receives the reader
                                    // positioned on the child's start tag.
                                    element.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Top":
                                    element.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Height":
                                    element.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Width":
                                    element.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "ViewInNewWindow":
                                    // ViewInNewWindow is matched by name and namespace only, so it
                                    // is read the same way whether it appears first or last.
                                    element.ViewInNewWindow = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                default:
                                    // Unrecognised names in the settings namespace are skipped so
                                    // that the remaining known children are still read.
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        // A foreign-namespace element is skipped even if its local name matches
                        // one of the cases above.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // This end tag closes the prior transcription element, because every child
                        // end tag has already been consumed.
                        xmlReader.ReadEndElement();
                        return element;
                    default:
                        // Non-element nodes such as whitespace between children end up here.
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes only the maximized flag and the four geometry values. The artifact search,
        // associate details, associate search and patient details serializers below write the same
        // layout. For example, IsMaximized = false with Left null gives an IsMaximized element
        // containing False, followed by Top, Height and Width if they are set.
        async Task IXmlSerializer<PreviewTranscriptionSettings>.SerializeAsync(PreviewTranscriptionSettings element, XmlWriter xmlWriter)
        {
            // Add all used XML namespaces to XML document root
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            // Only IsMaximized is written as text here; the other four go through
            // externalSerializer2.
            if (element.IsMaximized != null)
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            if (element.Left != null) {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }
            if (element.Top != null) {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }
            if (element.Height != null) {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }
            if (element.Width != null) {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }
            // End current element
            xmlWriter.WriteEndElement();
        }

        // Reads preview window settings. Because these element names match the other window-layout
        // types, data written for one of those types would also fill the same properties here.
        async Task<PreviewTranscriptionSettings> IXmlSerializer<PreviewTranscriptionSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new PreviewTranscriptionSettings();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            // For an empty element, all five properties keep their constructor values.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return element;
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings) {
                            switch (xmlReader.LocalName) {
                                case "IsMaximized":
                                    // This call has to consume the whole IsMaximized element,
                                    // because the loop continues without advancing the reader
                                    // itself.
                                    element.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "Left":
                                    // Left is read by the same externalSerializer2 that wrote it,
                                    // which keeps the format symmetric.
                                    element.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Top":
                                    element.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Height":
                                    element.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Width":
                                    element.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // Consumes the preview element's own end tag, so the caller's reader ends
                        // on the following sibling.
                        xmlReader.ReadEndElement();
                        return element;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes artifact search window state in the same five-element layout as preview settings,
        // so the serialized shape differs only in the name of the enclosing element, which the
        // caller chooses.
        async Task IXmlSerializer<ArtifactSearchSettings>.SerializeAsync(ArtifactSearchSettings element, XmlWriter xmlWriter)
        {
            // Add all used XML namespaces to XML document root
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            // IsMaximized is written before the geometry, but this order is not required when
            // reading.
            if (element.IsMaximized != null)
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            if (element.Left != null) {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }
            if (element.Top != null) {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }
            if (element.Height != null) {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }
            if (element.Width != null) {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }
            // End current element
            xmlWriter.WriteEndElement();
        }

        // Reads artifact search window state. Children may come in any order; a missing child
        // keeps its constructor value, and a repeated one keeps its last value.
        async Task<ArtifactSearchSettings> IXmlSerializer<ArtifactSearchSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new ArtifactSearchSettings();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            // IsEmptyElement is read before Read moves the reader off the start tag.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return element;
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings) {
                            switch (xmlReader.LocalName) {
                                case "IsMaximized":
                                    element.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "Left":
                                    element.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Top":
                                    element.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Height":
                                    element.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Width":
                                    element.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        // Elements in other namespaces are skipped whole, so children written
                        // under a different namespace are ignored rather than read.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // Returning only at this end tag means the method always leaves the reader
                        // past the artifact search element when it succeeds.
                        xmlReader.ReadEndElement();
                        return element;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes associate details window state into the caller's element and closes it, in the
        // same layout as the other window settings.
        async Task IXmlSerializer<AssociateDetailsSettings>.SerializeAsync(AssociateDetailsSettings element, XmlWriter xmlWriter)
        {
            // Add all used XML namespaces to XML document root
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            // The element is written only when IsMaximized has a value. An absent element reads
            // back as the instance's default.
            if (element.IsMaximized != null)
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            if (element.Left != null) {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }
            if (element.Top != null) {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }
            if (element.Height != null) {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }
            if (element.Width != null) {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }
            // End current element
            xmlWriter.WriteEndElement();
        }

        // Reads associate details window state, following the same start-tag precondition and
        // end-tag exit as the other readers.
        async Task<AssociateDetailsSettings> IXmlSerializer<AssociateDetailsSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new AssociateDetailsSettings();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            // A self-closing element has no children and no separate end tag, so the method has to
            // return here instead of entering the loop.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return element;
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings) {
                            switch (xmlReader.LocalName) {
                                case "IsMaximized":
                                    element.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "Left":
                                    element.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Top":
                                    element.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Height":
                                    element.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Width":
                                    element.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                default:
                                    // Unknown children are skipped with their whole subtree.
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // The loop ends only here, on this element's own end tag.
                        xmlReader.ReadEndElement();
                        return element;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes associate search window state in the shared five-element layout and closes the
        // element the caller opened.
        async Task IXmlSerializer<AssociateSearchSettings>.SerializeAsync(AssociateSearchSettings element, XmlWriter xmlWriter)
        {
            // Add all used XML namespaces to XML document root
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            if (element.IsMaximized != null)
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            // Each geometry element is opened here, and externalSerializer2 writes its content.
            if (element.Left != null) {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }
            if (element.Top != null) {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }
            if (element.Height != null) {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }
            if (element.Width != null) {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }
            // End current element
            xmlWriter.WriteEndElement();
        }

        // Reads associate search window state into a new instance. If the reader is not on a start
        // tag, the method throws InvalidOperationException before reading anything.
        async Task<AssociateSearchSettings> IXmlSerializer<AssociateSearchSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new AssociateSearchSettings();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return element;
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings) {
                            switch (xmlReader.LocalName) {
                                case "IsMaximized":
                                    element.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "Left":
                                    element.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Top":
                                    element.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Height":
                                    // Height is handled like the other geometry values: delegated
                                    // to externalSerializer2, with a later duplicate overwriting
                                    // an earlier one.
                                    element.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Width":
                                    element.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Returns once the associate search end tag has been consumed, leaving the
                        // reader on whatever follows it.
                        return element;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes patient details window state in the same layout as the other window settings. The
        // closing WriteEndElement ends whatever element the caller opened, so the element's name
        // is set by the caller's start tag and never by this method.
        async Task IXmlSerializer<PatientDetailsSettings>.SerializeAsync(PatientDetailsSettings element, XmlWriter xmlWriter)
        {
            // Add all used XML namespaces to XML document root
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            // The namespace declaration has already been written on this element's start tag,
            // before this first child.
            if (element.IsMaximized != null)
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            if (element.Left != null) {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }
            if (element.Top != null) {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }
            if (element.Height != null) {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }
            // Width is the last child written before the closing end tag.
            if (element.Width != null) {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }
            // End current element
            xmlWriter.WriteEndElement();
        }
    }
}
