/*
 * Converts settings entities to and from XML, with one explicit IXmlSerializer<T> implementation
 * per entity, all sharing serializer fields built once in the constructor. Writing follows a split
 * contract: the caller opens the entity's element, and the method adds a namespace declaration and
 * any attributes, writes each non-null member as a child element in the Settings namespace, then
 * closes the element with WriteEndElement. Reading starts on that element and reads attributes
 * where the type has any. It then walks the child nodes, dispatching Settings-namespace elements
 * by local name and skipping everything else, until it consumes the matching end tag. Nested
 * entities and value types go through the same contract, either by casting this to another of its
 * interfaces or through the serializer fields.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.Core.XmlSerializers;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.XmlSerializers;

namespace Solridex.InScribe.Subsystems.Settings
{
    public partial class SettingsXmlObjectSerializer :
        IXmlSerializer<AuthorPlaybackSettings>,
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
        /// <summary>
        /// Every child element is written in this namespace, and the readers compare NamespaceURI
        /// against it exactly, so a child carrying any other namespace URI is skipped when read,
        /// even if its local name matches.
        /// </summary>
        public const string NAMESPACE_Settings = "http://solridex.com/InScribe/6/Settings";

        /// <summary>
        /// Serializers for member values, created once in the constructor and reused by every call
        /// on this instance.
        /// </summary>
        IXmlSerializer<bool> externalSerializer0;
        IXmlSerializer<decimal?> externalSerializer1;
        IXmlSerializer<double?> externalSerializer2;
        /// <summary>
        /// Two fields serve DateTimeOffset?, this one and externalSerializer9, with different
        /// implementations. A member must be read by the same one that wrote it, as LastUpdate does
        /// with this field in both directions.
        /// </summary>
        IXmlSerializer<DateTimeOffset?> externalSerializer3;
        IXmlSerializer<AudioPlayerTypes?> externalSerializer4;
        IXmlSerializer<System.Windows.Media.Color?> externalSerializer5;
        IXmlSerializer<WavePlayerTypes?> externalSerializer6;
        IXmlSerializer<QAPromptBehavior?> externalSerializer7;
        IXmlSerializer<ShortcutTypes?> externalSerializer8;
        IXmlSerializer<System.DateTimeOffset?> externalSerializer9;
        IXmlSerializer<TimeSpan?> externalSerializer10;
        IXmlSerializer<FieldReplacementBehavior?> externalSerializer11;
        IXmlSerializer<System.Windows.Controls.DataGridLength> externalSerializer12;
        /// <summary>
        /// Serializers for collection-typed members, one field per collection type.
        /// </summary>
        IXmlSerializer<Dictionary<string, FootPedalSettings>> internalSerializer13;
        IXmlSerializer<System.Collections.Generic.Dictionary<System.Uri, TranscriptionistFeedbackView>> internalSerializer14;
        IXmlSerializer<List<DataGridColumnSettings>> internalSerializer15;
        IXmlSerializer<List<HeaderConfigurationSettings>> internalSerializer16;
        IXmlSerializer<List<AuthorPlaybackSettings>> internalSerializer17;
        
        IXmlSerializer<List<MTNoteSettings>> internalSerializer18;
        
        /// <summary>
        /// Assigns every serializer field. Nothing here writes or reads XML, so a single instance
        /// can be created up front and reused for both directions.
        /// </summary>
        public SettingsXmlObjectSerializer()
        {
            externalSerializer0 = new ValidatingBooleanSerializer();
            externalSerializer1 = new DecimalCurrentCultureXmlSerializer();
            externalSerializer2 = new DoubleCurrentCultureXmlSerializer();
            externalSerializer3 = new DateTimeOffsetParseXmlObjectSerializer();
            externalSerializer4 = new EnumSerializer<AudioPlayerTypes>();
            externalSerializer5 = new ColorXmlObjectSerializer();
            externalSerializer6 = new EnumSerializer<WavePlayerTypes>();
            externalSerializer7 = new EnumSerializer<QAPromptBehavior>();
            externalSerializer8 = new EnumSerializer<ShortcutTypes>();
            externalSerializer9 = new RFC3339Serializer();
            externalSerializer10 = new TimeSpanInSecondsXmlSerializer();
            externalSerializer11 = new EnumSerializer<FieldReplacementBehavior>();
            externalSerializer12 = new DataGridLengthXmlSerializer();
            // These receive this instance before the constructor has returned. By this point all
            // the value serializer fields above are already assigned, but the later collection
            // fields are not.
            internalSerializer13 = new __InternalSerializer13(this);
            internalSerializer14 = new __InternalSerializer14(this);
            internalSerializer15 = new __InternalSerializer15(this);
            internalSerializer16 = new __InternalSerializer16(this);
            internalSerializer17 = new __InternalSerializer17(this);
            internalSerializer18 = new __InternalSerializer18(this);
        }

        #region Solridex.Core.IXmlSerializer<AuthorPlaybackSettings> Members

        /// <summary>
        /// Expects the caller to have already written this entity's start tag; this method adds
        /// attributes and children and then closes that tag. Author goes out as an unqualified
        /// attribute, and Rate and Volume as Settings-namespace children. Null members are left out
        /// entirely rather than written empty.
        /// </summary>
        async Task IXmlSerializer<AuthorPlaybackSettings>.SerializeAsync(AuthorPlaybackSettings element, XmlWriter xmlWriter)
        {
            // Attributes must come before any content, so the namespace declaration is emitted
            // before any child element. LookupPrefix returns null only when NAMESPACE_Settings has
            // no prefix or default binding in scope. If the caller opened the element in that
            // namespace, or an ancestor declared it, nothing extra is written and the children
            // reuse that binding.
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            // Written with a null namespace, so the reader below finds it under the empty
            // NamespaceURI case.
            if (null != element.Author)
                xmlWriter.WriteAttributeString("Author", null, element.Author.ToString());
            if (element.Rate != null)
            {
                // Only the start tag is written here. The contract used throughout this class
                // hands an opened element to a serializer, which writes the body and closes it.
                xmlWriter.WriteStartElement("Rate", NAMESPACE_Settings);
                await externalSerializer1.SerializeAsync(element.Rate, xmlWriter);
            }
            if (element.Volume != null)
            {
                xmlWriter.WriteStartElement("Volume", NAMESPACE_Settings);
                // Volume uses the same decimal serializer field as Rate, so both share one text
                // format.
                await externalSerializer1.SerializeAsync(element.Volume, xmlWriter);
            }
            // Closes the element the caller opened. The Rate and Volume children were already
            // closed by their serializer.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// The reader must sit on the entity's start tag. On return it is positioned just past the
        /// element's end tag, or past the self-closing tag, so a caller's loop can examine the next
        /// sibling without another Read.
        /// </summary>
        async Task<AuthorPlaybackSettings> IXmlSerializer<AuthorPlaybackSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            AuthorPlaybackSettings data = new AuthorPlaybackSettings();

            // IsStartElement first moves past whitespace, comments and processing instructions to
            // content. If no start tag follows, the reader is not where this contract needs it, so
            // the method throws.
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();

            // Attributes are read first because the Read below moves off the element, and its
            // attributes are then no longer reachable.
            if (xmlReader.AttributeCount > 0 && xmlReader.MoveToFirstAttribute())
            {
                do
                {
                    // Only unqualified attributes are considered. Namespace declarations carry
                    // their own namespace URI and fall through, as do unqualified attributes with
                    // any other local name.
                    switch (xmlReader.NamespaceURI)
                    {
                        case "":
                            switch (xmlReader.LocalName)
                            {
                                case "Author":
                                    Uri author;
                                    // Only absolute URIs are accepted. A relative value such as
                                    // "authors/7" fails TryCreate and leaves Author null instead
                                    // of throwing, and a later valid Author attribute would
                                    // overwrite it.
                                    if (Uri.TryCreate(xmlReader.ReadContentAsString(), UriKind.Absolute, out author))
                                    {
                                        data.Author = author;
                                    }
                                    else
                                    {
                                        data.Author = null;
                                    }
                                    break;
                            }
                            break;
                    }
                }
                while (xmlReader.MoveToNextAttribute());
                // Returns from the last attribute to the element node, so that IsEmptyElement and
                // Read act on the element itself.
                xmlReader.MoveToElement();
            }
            // Captured before Read, because afterwards the reader no longer sits on the element. A
            // self-closing tag such as <X/> has no end tag to consume, so the method returns at
            // once. Read returning false means the input ended.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return data;

            // Each handler consumes its whole child element, so the loop re-examines NodeType
            // without an extra Read. The only exit is the parent's end tag.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Settings:
                                switch (xmlReader.LocalName)
                                {
                                    case "Rate":
                                        // A repeated Rate element overwrites the earlier value, so
                                        // the last one in document order wins.
                                        data.Rate = await externalSerializer1.DeserializeAsync(xmlReader);
                                        break;
                                    case "Volume":
                                        data.Volume = await externalSerializer1.DeserializeAsync(xmlReader);
                                        break;
                                    // Unknown local names are skipped along with their whole
                                    // subtree, so elements this reader does not handle do not stop
                                    // loading.
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        continue;
                    // Consumes the parent's end tag, leaving the reader on the node after it for
                    // the caller.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    // Text, whitespace, comments and other non-element nodes are stepped over one
                    // at a time.
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        #endregion


        #region Solridex.Core.IXmlSerializer<AutoTextSettings> Members

        /// <summary>
        /// Each of the six nullable flags is written only when it has a value, as element text
        /// produced by ToString. This type has no attributes, so only the namespace declaration
        /// precedes the children.
        /// </summary>
        async Task IXmlSerializer<AutoTextSettings>.SerializeAsync(AutoTextSettings element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            if (element.AutomaticallyExpand != null)
                xmlWriter.WriteElementString("AutomaticallyExpand", NAMESPACE_Settings, element.AutomaticallyExpand.ToString());
            if (element.JumpToNextBracket != null)
                xmlWriter.WriteElementString("JumpToNextBracket", NAMESPACE_Settings, element.JumpToNextBracket.ToString());
            if (element.SetCursorToStart != null)
                xmlWriter.WriteElementString("SetCursorToStart", NAMESPACE_Settings, element.SetCursorToStart.ToString());
            if (element.ShowAutoTextInComments != null)
                xmlWriter.WriteElementString("ShowAutoTextInComments", NAMESPACE_Settings, element.ShowAutoTextInComments.ToString());

            if (element.UseAllAutoTextAsCannedComments != null)
                xmlWriter.WriteElementString("UseAllAutoTextAsCannedComments", NAMESPACE_Settings, element.UseAllAutoTextAsCannedComments.ToString());

            if (element.UseDoubleSpaceAfterSentence != null)
                xmlWriter.WriteElementString("UseDoubleSpaceAfterSentence", NAMESPACE_Settings, element.UseDoubleSpaceAfterSentence.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Follows the same reader contract as AuthorPlaybackSettings, but without an attribute
        /// pass. Any attributes on the element are ignored, and absent children leave their
        /// properties as the new AutoTextSettings holds them.
        /// </summary>
        async Task<AutoTextSettings> IXmlSerializer<AutoTextSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            AutoTextSettings data = new AutoTextSettings();

            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();

            // Same empty-element check as the other readers: <AutoTextSettings/> returns a default
            // instance with no end tag to consume.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Settings:
                                switch (xmlReader.LocalName)
                                {
                                    case "AutomaticallyExpand":
                                        // Each flag handler consumes its whole element, from start
                                        // tag through end tag, through the
                                        // ReadElementContentAsNullableBoolean extension.
                                        data.AutomaticallyExpand = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "JumpToNextBracket":
                                        data.JumpToNextBracket = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "SetCursorToStart":
                                        data.SetCursorToStart = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "ShowAutoTextInComments":
                                        data.ShowAutoTextInComments = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "UseAllAutoTextAsCannedComments":
                                        data.UseAllAutoTextAsCannedComments = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    case "UseDoubleSpaceAfterSentence":
                                        data.UseDoubleSpaceAfterSentence = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        #endregion


        #region Solridex.Core.IXmlSerializer<FootPedalButtonSettings> Members

        /// <summary>
        /// BitMask and BytePosition are written as plain element text. This method also writes the
        /// body of the FastForward, Play and Rewind children of FootPedalSettings.
        /// </summary>
        async Task IXmlSerializer<FootPedalButtonSettings>.SerializeAsync(FootPedalButtonSettings element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            if (element.BitMask != null)
                xmlWriter.WriteElementString("BitMask", NAMESPACE_Settings, element.BitMask.ToString());
            if (element.BytePosition != null)
                xmlWriter.WriteElementString("BytePosition", NAMESPACE_Settings, element.BytePosition.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Standalone reader for a button, and also the one FootPedalSettings calls for each of its
        /// three nested buttons.
        /// </summary>
        async Task<FootPedalButtonSettings> IXmlSerializer<FootPedalButtonSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            FootPedalButtonSettings data = new FootPedalButtonSettings();

            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();

            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Settings:
                                switch (xmlReader.LocalName)
                                {
                                    case "BitMask":
                                        // The two names map to differently typed properties:
                                        // BitMask is read through the byte extension and
                                        // BytePosition through the Int32 extension.
                                        data.BitMask = xmlReader.ReadElementContentAsNullableByte();
                                        break;
                                    case "BytePosition":
                                        data.BytePosition = xmlReader.ReadElementContentAsNullableInt32();
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        #endregion


        #region Solridex.Core.IXmlSerializer<FootPedalSettings> Members

        /// <summary>
        /// Id is written as text, and each non-null button as a child element whose name
        /// (FastForward, Play or Rewind) says which button it is. The body of each button comes
        /// from the FootPedalButtonSettings serializer.
        /// </summary>
        async Task IXmlSerializer<FootPedalSettings>.SerializeAsync(FootPedalSettings element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            // Id passes through RemoveInvalidXmlCharacters before writing, and the reader takes
            // the text back with ReadElementContentAsString.
            if (element.Id != null)
                xmlWriter.WriteElementString("Id", NAMESPACE_Settings, element.Id.RemoveInvalidXmlCharacters());


            if (element.FastForward != null)
            {
                xmlWriter.WriteStartElement("FastForward", NAMESPACE_Settings);
                // The cast is needed because an explicit interface implementation cannot be called
                // on this without going through the interface type. That call's WriteEndElement
                // closes the FastForward start tag written just before.
                await ((IXmlSerializer<FootPedalButtonSettings>)this).SerializeAsync(
                element.FastForward, xmlWriter);
            }
            if (element.Play != null)
            {
                xmlWriter.WriteStartElement("Play", NAMESPACE_Settings);
                await ((IXmlSerializer<FootPedalButtonSettings>)this).SerializeAsync(
                element.Play, xmlWriter);
            }
            if (element.Rewind != null)
            {
                xmlWriter.WriteStartElement("Rewind", NAMESPACE_Settings);
                await ((IXmlSerializer<FootPedalButtonSettings>)this).SerializeAsync(
                element.Rewind, xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Nested buttons are read by this same class through an interface cast. Each call starts
        /// on the child's start tag and returns after its end tag, which keeps this loop aligned on
        /// sibling nodes.
        /// </summary>
        async Task<FootPedalSettings> IXmlSerializer<FootPedalSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            FootPedalSettings data = new FootPedalSettings();

            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();

            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:

                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Settings:
                                switch (xmlReader.LocalName)
                                {
                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "FastForward":
                                        // The element name, not anything inside it, decides which
                                        // property receives the button. Two FastForward children
                                        // leave only the second.
                                        data.FastForward = await ((IXmlSerializer<FootPedalButtonSettings>)this).DeserializeAsync(xmlReader);
                                        break;
                                    case "Play":
                                        data.Play = await ((IXmlSerializer<FootPedalButtonSettings>)this).DeserializeAsync(xmlReader);
                                        break;
                                    case "Rewind":
                                        data.Rewind = await ((IXmlSerializer<FootPedalButtonSettings>)this).DeserializeAsync(xmlReader);
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        #endregion


        #region Solridex.Core.IXmlSerializer<FunctionKeyAssignments> Members

        /// <summary>
        /// Each function key from F1 to F12 is an optional string child. A key holding null
        /// produces no element, so after reading it stays as the new FunctionKeyAssignments left
        /// it.
        /// </summary>
        async Task IXmlSerializer<FunctionKeyAssignments>.SerializeAsync(FunctionKeyAssignments element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            if (element.F1 != null)
                xmlWriter.WriteElementString("F1", NAMESPACE_Settings, element.F1.RemoveInvalidXmlCharacters());
            if (element.F2 != null)
                xmlWriter.WriteElementString("F2", NAMESPACE_Settings, element.F2.RemoveInvalidXmlCharacters());
            if (element.F3 != null)
                xmlWriter.WriteElementString("F3", NAMESPACE_Settings, element.F3.RemoveInvalidXmlCharacters());
            if (element.F4 != null)
                xmlWriter.WriteElementString("F4", NAMESPACE_Settings, element.F4.RemoveInvalidXmlCharacters());
            if (element.F5 != null)
                xmlWriter.WriteElementString("F5", NAMESPACE_Settings, element.F5.RemoveInvalidXmlCharacters());
            if (element.F6 != null)
                xmlWriter.WriteElementString("F6", NAMESPACE_Settings, element.F6.RemoveInvalidXmlCharacters());
            if (element.F7 != null)
                xmlWriter.WriteElementString("F7", NAMESPACE_Settings, element.F7.RemoveInvalidXmlCharacters());
            if (element.F8 != null)
                xmlWriter.WriteElementString("F8", NAMESPACE_Settings, element.F8.RemoveInvalidXmlCharacters());
            if (element.F9 != null)
                xmlWriter.WriteElementString("F9", NAMESPACE_Settings, element.F9.RemoveInvalidXmlCharacters());
            if (element.F10 != null)
                xmlWriter.WriteElementString("F10", NAMESPACE_Settings, element.F10.RemoveInvalidXmlCharacters());
            if (element.F11 != null)
                xmlWriter.WriteElementString("F11", NAMESPACE_Settings, element.F11.RemoveInvalidXmlCharacters());
            if (element.F12 != null)
                xmlWriter.WriteElementString("F12", NAMESPACE_Settings, element.F12.RemoveInvalidXmlCharacters());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads each F-key child as its text content. An empty string is written as an empty
        /// element and comes back as an empty string, while null is written as no element at all,
        /// so the two cases round-trip differently.
        /// </summary>
        async Task<FunctionKeyAssignments> IXmlSerializer<FunctionKeyAssignments>.DeserializeAsync(XmlReader xmlReader)
        {
            FunctionKeyAssignments data = new FunctionKeyAssignments();

            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();

            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Settings:
                                switch (xmlReader.LocalName)
                                {
                                    case "F1":
                                        // ReadElementContentAsString reads the text and moves past
                                        // the end tag, so the loop can continue directly with the
                                        // next node.
                                        data.F1 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F2":
                                        data.F2 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F3":
                                        data.F3 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F4":
                                        data.F4 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F5":
                                        data.F5 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F6":
                                        data.F6 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F7":
                                        data.F7 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F8":
                                        data.F8 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F9":
                                        data.F9 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F10":
                                        data.F10 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F11":
                                        data.F11 = xmlReader.ReadElementContentAsString();
                                        break;
                                    case "F12":
                                        data.F12 = xmlReader.ReadElementContentAsString();
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        #endregion


        #region Solridex.Core.IXmlSerializer<MTNoteSettings> Members

        /// <summary>
        /// Id is turned into a string, passed through RemoveInvalidXmlCharacters and written as
        /// text; the reader parses it back with ReadElementContentAsUri. LastUpdate gets a start
        /// tag here and is handed to externalSerializer3 to finish.
        /// </summary>
        async Task IXmlSerializer<MTNoteSettings>.SerializeAsync(MTNoteSettings element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            if (null != element.Id)
                xmlWriter.WriteElementString("Id", NAMESPACE_Settings, element.Id.ToString().RemoveInvalidXmlCharacters());
            if (element.LastUpdate != null)
            {
                xmlWriter.WriteStartElement("LastUpdate", NAMESPACE_Settings);
                await externalSerializer3.SerializeAsync(element.LastUpdate, xmlWriter);
            }
            if (element.IsHidden != null)
                xmlWriter.WriteElementString("IsHidden", NAMESPACE_Settings, element.IsHidden.ToString());
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Pairs with the writer above member for member: Id as a Uri, LastUpdate through the same
        /// DateTimeOffset? serializer field, and IsHidden as a nullable boolean.
        /// </summary>
        async Task<MTNoteSettings> IXmlSerializer<MTNoteSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            MTNoteSettings data = new MTNoteSettings();

            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();

            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) return data;

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Settings:
                                switch (xmlReader.LocalName)
                                {
                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        break;
                                    case "LastUpdate":
                                        // Uses externalSerializer3, the same field the writer used
                                        // for LastUpdate, rather than the other DateTimeOffset?
                                        // serializer.
                                        data.LastUpdate = await externalSerializer3.DeserializeAsync(xmlReader);
                                        break;
                                    case "IsHidden":
                                        data.IsHidden = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;
                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        continue;
                    // As in the other readers, consuming the end tag here is what lets a caller
                    // read MTNoteSettings elements one after another.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        #endregion
    }
}
