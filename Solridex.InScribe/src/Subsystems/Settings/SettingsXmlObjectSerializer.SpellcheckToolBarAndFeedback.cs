/*
 * Converts several user-settings objects to and from XML, with one pair of explicit interface
 * methods per type: a serializer that writes child elements and an attribute into an element the
 * caller has already opened, and a deserializer that rebuilds the object from a reader positioned
 * on that element. Every serializer here declares the Settings namespace prefix only when it is
 * not already in scope, writes only the values that are set, and then closes the caller's element.
 * The User serializer sits at the top of this path: for each nested settings object it opens an
 * element and passes it to the sibling implementation in this partial class, or to one of the
 * shared external or internal serializer fields. Every deserializer here reads children in any
 * order, keeps the last value when a name repeats, skips unknown content, and leaves absent values
 * at their constructor defaults.
 */
namespace Solridex.InScribe.Subsystems.Settings
{
    using System;
    using System.Threading.Tasks;
    using System.Xml;
    using Solridex.Core;
    using Solridex.InScribe.Subsystems.Settings.Entities;
    
    public partial class SettingsXmlObjectSerializer : IXmlSerializer<AuthorPlaybackSettings>, IXmlSerializer<AutoTextSettings>, IXmlSerializer<FootPedalButtonSettings>, IXmlSerializer<FootPedalSettings>, IXmlSerializer<FunctionKeyAssignments>, IXmlSerializer<MTNoteSettings>, IXmlSerializer<PlaybackSettings>, IXmlSerializer<ProblemListSettings>, IXmlSerializer<PromptSettings>, IXmlSerializer<QAFeedbackSettings>, IXmlSerializer<SearchSettings>, IXmlSerializer<Entities.Settings>, IXmlSerializer<PriorTranscriptionsSettings>, IXmlSerializer<PreviewTranscriptionSettings>, IXmlSerializer<ArtifactSearchSettings>, IXmlSerializer<AssociateDetailsSettings>, IXmlSerializer<AssociateSearchSettings>, IXmlSerializer<PatientDetailsSettings>, IXmlSerializer<ShortcutSettings>, IXmlSerializer<SpellcheckSettings>, IXmlSerializer<ToolBarConfiguration>, IXmlSerializer<TranscriptionistFeedbackView>, IXmlSerializer<AssociateSettings>, IXmlSerializer<User>, IXmlSerializer<WindowConfiguration>, IXmlSerializer<DataGridColumnSettings>, IXmlSerializer<DataGridSettings>, IXmlSerializer<HeaderConfigurationSettings>
    {
        /// <summary>
        /// Writes spellcheck flags as child elements of an element the caller has already started,
        /// then ends that element, so a caller must never write the matching end tag itself.
        /// Nothing is awaited here, so the work runs synchronously and the returned task completes
        /// at once.
        /// </summary>
        async Task IXmlSerializer<SpellcheckSettings>.SerializeAsync(SpellcheckSettings element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null only when no prefix in scope maps to the namespace. The
            // declaration is therefore written once, on the outermost element, and nested settings
            // elements reuse it. It must come before any child element, because XmlWriter rejects
            // attributes once content has been written.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            // A null nullable writes no element at all, so on reading the property is left at
            // whatever the new SpellcheckSettings instance starts with, rather than being set to
            // an explicit value.
            if (element.CapitalizeFirstLetterOfSentence.HasValue)
            {
                // Boolean.ToString gives "True" or "False", so the element text is the capitalised
                // .NET form, for example
                // <CapitalizeFirstLetterOfSentence>True</CapitalizeFirstLetterOfSentence>.
                xmlWriter.WriteElementString("CapitalizeFirstLetterOfSentence", NAMESPACE_Settings, element.CapitalizeFirstLetterOfSentence.Value.ToString());
            }
            if (element.SpellcheckAsYouType.HasValue)
            {
                xmlWriter.WriteElementString("SpellcheckAsYouType", NAMESPACE_Settings, element.SpellcheckAsYouType.Value.ToString());
            }
            // Closes the element the caller opened. Nested calls in the User serializer depend on
            // this: each WriteStartElement there is matched only by this call.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads the element the reader is positioned on into a new SpellcheckSettings and leaves
        /// the reader just past that element's end tag. The caller can then continue with the next
        /// sibling.
        /// </summary>
        async Task<SpellcheckSettings> IXmlSerializer<SpellcheckSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new SpellcheckSettings();
            // IsStartElement first moves past whitespace, comments and processing instructions. If
            // the next content is not a start tag, for example because the reader sits on text or
            // an end tag, the input is treated as malformed and an exception is thrown.
            if ((xmlReader.IsStartElement() == false)) throw new InvalidOperationException();
            // This flag must be captured before Read, because after Read the reader describes the
            // next node. For a self-closing <SpellcheckSettings/> there is no end tag to consume,
            // so the loop below must not run.
            var isEmptyElement = xmlReader.IsEmptyElement;
            // An empty element or the end of input both yield a default instance with nothing set.
            // For <SpellcheckSettings/>, Read moves past the whole element, so the caller is
            // already on the following node.
            if ((xmlReader.Read() == false) || isEmptyElement) return element;
            // Each pass handles one node at the current depth. Every branch either consumes that
            // node or its whole subtree and continues, or consumes the closing tag and returns, so
            // the loop ends when this element's end tag is reached.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only children in the Settings namespace are recognised. A same-named
                        // element in another namespace is skipped whole, together with its
                        // descendants.
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Settings:
                                switch (xmlReader.LocalName)
                                {
                                    case "CapitalizeFirstLetterOfSentence":
                                        // Reading element content consumes the start tag, the text
                                        // and the end tag, so the next iteration sees the
                                        // following sibling. If the name appears twice, the second
                                        // value overwrites the first.
                                        element.CapitalizeFirstLetterOfSentence = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "SpellcheckAsYouType":
                                        element.SpellcheckAsYouType = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    // Unknown Settings-namespace children are skipped with their
                                    // whole subtree. This lets newer files that carry extra
                                    // settings still load, with those settings ignored.
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            // The inner switches end every case with continue, which restarts the
                            // while loop. Control therefore never falls out of this case into the
                            // EndElement case below.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        // This end tag belongs to the SpellcheckSettings element itself, because
                        // known and unknown children are always consumed through their own end
                        // tags. Reading it leaves the reader on the next sibling for the caller.
                        xmlReader.ReadEndElement();
                        return element;
                    // Whitespace, text, comments and other non-element nodes between children
                    // carry no settings and are stepped over one at a time.
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        
        /// <summary>
        /// Writes the five visibility flags for toolbar panes using the same pattern: declare the
        /// namespace if needed, write only the values that are set, then close the caller's
        /// element.
        /// </summary>
        async Task IXmlSerializer<ToolBarConfiguration>.SerializeAsync(ToolBarConfiguration element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            // Element order follows the statement order here. The reader below matches children by
            // name and not by position, so reordering these blocks does not affect round-tripping.
            if (element.ShowDemographics.HasValue)
            {
                xmlWriter.WriteElementString("ShowDemographics", NAMESPACE_Settings, element.ShowDemographics.Value.ToString());
            }
            if (element.ShowEditor.HasValue)
            {
                xmlWriter.WriteElementString("ShowEditor", NAMESPACE_Settings, element.ShowEditor.Value.ToString());
            }
            if (element.ShowLists.HasValue)
            {
                xmlWriter.WriteElementString("ShowLists", NAMESPACE_Settings, element.ShowLists.Value.ToString());
            }
            if (element.ShowRatings.HasValue)
            {
                xmlWriter.WriteElementString("ShowRatings", NAMESPACE_Settings, element.ShowRatings.Value.ToString());
            }
            if (element.ShowStatusBar.HasValue)
            {
                xmlWriter.WriteElementString("ShowStatusBar", NAMESPACE_Settings, element.ShowStatusBar.Value.ToString());
            }
            // Ends the ToolBarConfiguration element started by the caller, for example by the User
            // serializer.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Rebuilds a ToolBarConfiguration with the same positioning rules as the spellcheck
        /// reader. It starts on the element's start tag and finishes just past its end tag, or just
        /// past a self-closing tag.
        /// </summary>
        async Task<ToolBarConfiguration> IXmlSerializer<ToolBarConfiguration>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new ToolBarConfiguration();
            if ((xmlReader.IsStartElement() == false)) throw new InvalidOperationException();
            var isEmptyElement = xmlReader.IsEmptyElement;
            // For <ToolBarConfiguration/>, all five flags stay unset. An element that contains
            // only whitespace goes through the loop instead, reaches EndElement and returns the
            // same all-unset result.
            if ((xmlReader.Read() == false) || isEmptyElement) return element;
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Settings:
                                // Names are compared case-sensitively by the string switch, so
                                // <showeditor> would fall to the default branch and be skipped,
                                // not read.
                                switch (xmlReader.LocalName)
                                {
                                    case "ShowDemographics":
                                        element.ShowDemographics = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "ShowEditor":
                                        element.ShowEditor = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "ShowLists":
                                        element.ShowLists = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "ShowRatings":
                                        element.ShowRatings = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "ShowStatusBar":
                                        element.ShowStatusBar = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    // Skipping a Settings-namespace element the switch does not
                                    // list keeps the reader aligned on element boundaries, so
                                    // later known siblings are still read.
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    // Reaching an end tag at this level means every child has been consumed, so
                    // this can only be the ToolBarConfiguration end tag.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return element;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        
        /// <summary>
        /// Writes when feedback was last viewed and which transcriptionist it belongs to. The
        /// timestamp-like value is handed to a shared external serializer, and the transcriptionist
        /// is written as text.
        /// </summary>
        async Task IXmlSerializer<TranscriptionistFeedbackView>.SerializeAsync(TranscriptionistFeedbackView element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            if (element.FeedbackLastViewed.HasValue)
            {
                // The start tag is opened here, but this method writes no matching end tag for it,
                // so closing it is left to externalSerializer9. The nullable value itself is
                // passed, not its Value.
                xmlWriter.WriteStartElement("FeedbackLastViewed", NAMESPACE_Settings);
                await externalSerializer9.SerializeAsync(element.FeedbackLastViewed, xmlWriter);
            }
            if ((null != element.Transcriptionist))
            {
                // The transcriptionist is stored as its ToString text, after
                // RemoveInvalidXmlCharacters. That step drops characters XML 1.0 cannot carry,
                // which would otherwise make WriteElementString throw.
                xmlWriter.WriteElementString("Transcriptionist", NAMESPACE_Settings, element.Transcriptionist.ToString().RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a TranscriptionistFeedbackView using the same loop as the other readers. The only
        /// differences are that one child is delegated to the external serializer and the other is
        /// parsed with ReadElementContentAsUri.
        /// </summary>
        async Task<TranscriptionistFeedbackView> IXmlSerializer<TranscriptionistFeedbackView>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new TranscriptionistFeedbackView();
            if ((xmlReader.IsStartElement() == false)) throw new InvalidOperationException();
            var isEmptyElement = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false) || isEmptyElement) return element;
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
                                    case "FeedbackLastViewed":
                                        // The external deserializer receives the reader on the
                                        // FeedbackLastViewed start tag. The loop continues
                                        // straight away, so that deserializer must leave the
                                        // reader past this element's end tag or the loop will
                                        // misread the next node.
                                        element.FeedbackLastViewed = await externalSerializer9.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Transcriptionist":
                                        // The text written from Transcriptionist.ToString is
                                        // parsed back with ReadElementContentAsUri. Text that does
                                        // not parse makes the whole read fail rather than being
                                        // skipped.
                                        element.Transcriptionist = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return element;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        
        /// <summary>
        /// Writes the two Associate flags with the shared pattern. It is called from the User
        /// serializer after that method has opened the AssociateSettings element.
        /// </summary>
        async Task IXmlSerializer<AssociateSettings>.SerializeAsync(AssociateSettings element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            if (element.AutoSearchOnNewCopy.HasValue)
            {
                xmlWriter.WriteElementString("AutoSearchOnNewCopy", NAMESPACE_Settings, element.AutoSearchOnNewCopy.Value.ToString());
            }
            if (element.PunctuateGreeting.HasValue)
            {
                xmlWriter.WriteElementString("PunctuateGreeting", NAMESPACE_Settings, element.PunctuateGreeting.Value.ToString());
            }
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads AssociateSettings with the same start, empty-element and end-tag handling as the
        /// other readers in this class.
        /// </summary>
        async Task<AssociateSettings> IXmlSerializer<AssociateSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var element = new AssociateSettings();
            if ((xmlReader.IsStartElement() == false)) throw new InvalidOperationException();
            var isEmptyElement = xmlReader.IsEmptyElement;
            // Because isEmptyElement was captured before Read, a self-closing <AssociateSettings/>
            // returns immediately and the end-tag branch is never reached for it.
            if ((xmlReader.Read() == false) || isEmptyElement) return element;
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
                                    // Each known name maps to exactly one property, and an absent
                                    // child leaves that property at its constructor value, unset
                                    // unless the constructor sets it.
                                    case "AutoSearchOnNewCopy":
                                        element.AutoSearchOnNewCopy = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "PunctuateGreeting":
                                        element.PunctuateGreeting = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return element;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        
        /// <summary>
        /// Writes the whole per-user settings tree into the element the caller opened. It writes
        /// the namespace declaration and the Id attribute first, then simple flags as text elements
        /// and each nested settings object as a child element. Every child is conditional on its
        /// value being set or non-null, and the order of the blocks fixes the element order in the
        /// output.
        /// </summary>
        async Task IXmlSerializer<User>.SerializeAsync(User element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            // The Id attribute has no namespace and must be written before the first child
            // element, because XmlWriter only accepts attributes while the start tag is still
            // open. Moving this block below any WriteElementString call would make the writer
            // throw.
            if ((null != element.Id))
            {
                xmlWriter.WriteAttributeString("Id", null, element.Id.ToString());
            }
            if (element.AutoCheckForNewDictations.HasValue)
            {
                xmlWriter.WriteElementString("AutoCheckForNewDictations", NAMESPACE_Settings, element.AutoCheckForNewDictations.Value.ToString());
            }
            // Both duration settings go through externalSerializer10, so a change to that field's
            // type or behaviour affects AutoCheckForNewDictationsDuration and AutoSaveJobDuration
            // together.
            if (element.AutoCheckForNewDictationsDuration.HasValue)
            {
                xmlWriter.WriteStartElement("AutoCheckForNewDictationsDuration", NAMESPACE_Settings);
                // As with every nested write in this method, the start tag is opened here and
                // closed by the called serializer, so the element is balanced without a
                // WriteEndElement in this method.
                await externalSerializer10.SerializeAsync(element.AutoCheckForNewDictationsDuration, xmlWriter);
            }
            if (element.AutomaticallyFillTemplateFields.HasValue)
            {
                xmlWriter.WriteStartElement("AutomaticallyFillTemplateFields", NAMESPACE_Settings);
                await externalSerializer11.SerializeAsync(element.AutomaticallyFillTemplateFields, xmlWriter);
            }
            if (element.AutoSaveJob.HasValue)
            {
                xmlWriter.WriteElementString("AutoSaveJob", NAMESPACE_Settings, element.AutoSaveJob.Value.ToString());
            }
            if (element.AutoSaveJobDuration.HasValue)
            {
                xmlWriter.WriteStartElement("AutoSaveJobDuration", NAMESPACE_Settings);
                await externalSerializer10.SerializeAsync(element.AutoSaveJobDuration, xmlWriter);
            }
            // Reference-typed children are checked with != null instead of HasValue. A null object
            // therefore produces no element, rather than an empty element.
            if ((element.AutoTextSettings != null))
            {
                xmlWriter.WriteStartElement("AutoTextSettings", NAMESPACE_Settings);
                // The cast is needed because these methods are explicit interface implementations.
                // Going through the interface dispatches to the AutoTextSettings implementation of
                // this same partial class, which then closes the element opened just above.
                await ((IXmlSerializer<AutoTextSettings>)this).SerializeAsync(element.AutoTextSettings, xmlWriter);
            }
            if ((element.BenchmarkUserName != null))
            {
                // Strings pass through RemoveInvalidXmlCharacters before writing. A value
                // containing a character such as U+0001 is therefore stored without it and reads
                // back shorter than it was written.
                xmlWriter.WriteElementString("BenchmarkUserName", NAMESPACE_Settings, element.BenchmarkUserName.RemoveInvalidXmlCharacters());
            }
            if ((element.BenchmarkPassword != null))
            {
                xmlWriter.WriteElementString("BenchmarkPassword", NAMESPACE_Settings, element.BenchmarkPassword.RemoveInvalidXmlCharacters());
            }
            if (element.ControlLeftMovesToBeginningOfPriorWord.HasValue)
            {
                xmlWriter.WriteElementString("ControlLeftMovesToBeginningOfPriorWord", NAMESPACE_Settings, element.ControlLeftMovesToBeginningOfPriorWord.Value.ToString());
            }
            if (element.ControlRightMovesToTheBeginningOfNextWord.HasValue)
            {
                // The element name here omits "The" from the property name. The XML name is what
                // is stored, so it must stay exactly as written for saved files to keep matching.
                xmlWriter.WriteElementString("ControlRightMovesToBeginningOfNextWord", NAMESPACE_Settings, element.ControlRightMovesToTheBeginningOfNextWord.Value.ToString());
            }
            if (element.DisplayJavaScriptErrors.HasValue)
            {
                xmlWriter.WriteElementString("DisplayJavaScriptErrors", NAMESPACE_Settings, element.DisplayJavaScriptErrors.Value.ToString());
            }
            if (element.ExportPHIFromLog.HasValue)
            {
                // The property ExportPHIFromLog is written under the shorter element name
                // ExportPHI. Renaming the property does not change the stored name, but editing
                // this string does.
                xmlWriter.WriteElementString("ExportPHI", NAMESPACE_Settings, element.ExportPHIFromLog.Value.ToString());
            }
            if (element.FocusedControlLabelColor.HasValue)
            {
                // The element is named FocusControlLabelColor, not after the
                // FocusedControlLabelColor property, and the colour value is passed as a nullable
                // to externalSerializer5.
                xmlWriter.WriteStartElement("FocusControlLabelColor", NAMESPACE_Settings);
                await externalSerializer5.SerializeAsync(element.FocusedControlLabelColor, xmlWriter);
            }
            if ((element.FunctionKeyAssignments != null))
            {
                xmlWriter.WriteStartElement("FunctionKeyAssignments", NAMESPACE_Settings);
                await ((IXmlSerializer<FunctionKeyAssignments>)this).SerializeAsync(element.FunctionKeyAssignments, xmlWriter);
            }
            if (element.GetDocumentTemplateOnLocationChange.HasValue)
            {
                xmlWriter.WriteElementString("GetDocumentTemplateOnLocationChange", NAMESPACE_Settings, element.GetDocumentTemplateOnLocationChange.Value.ToString());
            }
            if (element.ProcessBracketedFieldsAfterInsertingDictationTemplate.HasValue)
            {
                xmlWriter.WriteElementString("ProcessBracketedFieldsAfterInsertingDictationTemplate", NAMESPACE_Settings, element.ProcessBracketedFieldsAfterInsertingDictationTemplate.Value.ToString());
            }
            if (element.HidePoolCount.HasValue)
            {
                xmlWriter.WriteElementString("HidePoolCount", NAMESPACE_Settings, element.HidePoolCount.Value.ToString());
            }
            if ((element.MTNotesSettings != null))
            {
                xmlWriter.WriteStartElement("MTNotesSettings", NAMESPACE_Settings);
                // MTNotesSettings goes through the internalSerializer18 field rather than through
                // this class's own MTNoteSettings interface implementation, so changes to that
                // implementation do not reach this path.
                await internalSerializer18.SerializeAsync(element.MTNotesSettings, xmlWriter);
            }
            if ((element.PlaybackSettings != null))
            {
                xmlWriter.WriteStartElement("PlaybackSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<PlaybackSettings>)this).SerializeAsync(element.PlaybackSettings, xmlWriter);
            }
            if ((element.PlaybackSettingsForAuthors != null))
            {
                xmlWriter.WriteStartElement("PlaybackSettingsForAuthors", NAMESPACE_Settings);
                // PlaybackSettingsForAuthors is delegated to internalSerializer17, while
                // PlaybackSettings just above uses this class's own PlaybackSettings
                // implementation. The two elements can therefore be written by different code.
                await internalSerializer17.SerializeAsync(element.PlaybackSettingsForAuthors, xmlWriter);
            }
            if ((element.ProblemListSettings != null))
            {
                xmlWriter.WriteStartElement("ProblemListSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<ProblemListSettings>)this).SerializeAsync(element.ProblemListSettings, xmlWriter);
            }
            if ((element.PromptSettings != null))
            {
                xmlWriter.WriteStartElement("PromptSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<PromptSettings>)this).SerializeAsync(element.PromptSettings, xmlWriter);
            }
            if ((element.QAFeedbackSettings != null))
            {
                xmlWriter.WriteStartElement("QAFeedbackSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<QAFeedbackSettings>)this).SerializeAsync(element.QAFeedbackSettings, xmlWriter);
            }
            if (element.ResizeListPanelsOnFocus.HasValue)
            {
                xmlWriter.WriteElementString("ResizeListPanelsOnFocus", NAMESPACE_Settings, element.ResizeListPanelsOnFocus.Value.ToString());
            }
            if ((element.SearchSettings != null))
            {
                xmlWriter.WriteStartElement("SearchSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<SearchSettings>)this).SerializeAsync(element.SearchSettings, xmlWriter);
            }
            if ((element.ShortcutSettings != null))
            {
                xmlWriter.WriteStartElement("ShortcutSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<ShortcutSettings>)this).SerializeAsync(element.ShortcutSettings, xmlWriter);
            }
            if (element.ShowCharacterCountOnComplete.HasValue)
            {
                xmlWriter.WriteElementString("ShowCharacterCountOnComplete", NAMESPACE_Settings, element.ShowCharacterCountOnComplete.Value.ToString());
            }
            if (element.ShowDocumentTypesByDescription.HasValue)
            {
                xmlWriter.WriteElementString("ShowDocumentTypesByDescription", NAMESPACE_Settings, element.ShowDocumentTypesByDescription.Value.ToString());
            }
            // The nested SpellcheckSettings serializer finds the Settings prefix already declared
            // on this element and does not repeat the declaration. It then closes the
            // SpellcheckSettings element this block opened.
            if ((element.SpellcheckSettings != null))
            {
                xmlWriter.WriteStartElement("SpellcheckSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<SpellcheckSettings>)this).SerializeAsync(element.SpellcheckSettings, xmlWriter);
            }
            if ((element.ToolBarConfiguration != null))
            {
                xmlWriter.WriteStartElement("ToolBarConfiguration", NAMESPACE_Settings);
                await ((IXmlSerializer<ToolBarConfiguration>)this).SerializeAsync(element.ToolBarConfiguration, xmlWriter);
            }
            if (element.UseGlobalFunctionKeys.HasValue)
            {
                xmlWriter.WriteElementString("UseGlobalFunctionKeys", NAMESPACE_Settings, element.UseGlobalFunctionKeys.Value.ToString());
            }
            if (element.UseGlobalFootPedals.HasValue)
            {
                xmlWriter.WriteElementString("UseGlobalFootPedals", NAMESPACE_Settings, element.UseGlobalFootPedals.Value.ToString());
            }
            if (element.UseToggleForFootPedalPlay.HasValue)
            {
                xmlWriter.WriteElementString("UseToggleForFootPedalPlay", NAMESPACE_Settings, element.UseToggleForFootPedalPlay.Value.ToString());
            }
            // WindowConfiguration, like the other nested objects below, is written by the sibling
            // implementation reached through the interface cast, which closes its own element.
            if ((element.WindowConfiguration != null))
            {
                xmlWriter.WriteStartElement("WindowConfiguration", NAMESPACE_Settings);
                await ((IXmlSerializer<WindowConfiguration>)this).SerializeAsync(element.WindowConfiguration, xmlWriter);
            }
            if ((element.AssociateSettings != null))
            {
                xmlWriter.WriteStartElement("AssociateSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<AssociateSettings>)this).SerializeAsync(element.AssociateSettings, xmlWriter);
            }
            if ((element.PriorTranscriptionsSettings != null))
            {
                xmlWriter.WriteStartElement("PriorTranscriptionsSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<PriorTranscriptionsSettings>)this).SerializeAsync(element.PriorTranscriptionsSettings, xmlWriter);
            }
            if ((element.PreviewTranscriptionSettings != null))
            {
                xmlWriter.WriteStartElement("PreviewTranscriptionSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<PreviewTranscriptionSettings>)this).SerializeAsync(element.PreviewTranscriptionSettings, xmlWriter);
            }
            if ((element.AssociateSearchSettings != null))
            {
                xmlWriter.WriteStartElement("AssociateSearchSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<AssociateSearchSettings>)this).SerializeAsync(element.AssociateSearchSettings, xmlWriter);
            }
            if ((element.ArtifactSearchSettings != null))
            {
                xmlWriter.WriteStartElement("ArtifactSearchSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<ArtifactSearchSettings>)this).SerializeAsync(element.ArtifactSearchSettings, xmlWriter);
            }
            if ((element.PatientDetailsSettings != null))
            {
                xmlWriter.WriteStartElement("PatientDetailsSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<PatientDetailsSettings>)this).SerializeAsync(element.PatientDetailsSettings, xmlWriter);
            }
            if ((element.AssociateDetailsSettings != null))
            {
                xmlWriter.WriteStartElement("AssociateDetailsSettings", NAMESPACE_Settings);
                await ((IXmlSerializer<AssociateDetailsSettings>)this).SerializeAsync(element.AssociateDetailsSettings, xmlWriter);
            }
            if ((element.HeaderConfigurationSettings != null))
            {
                xmlWriter.WriteStartElement("HeaderConfigurationSettings", NAMESPACE_Settings);
                // HeaderConfigurationSettings is delegated to internalSerializer16, not to the
                // HeaderConfigurationSettings implementation that this class also declares.
                await internalSerializer16.SerializeAsync(element.HeaderConfigurationSettings, xmlWriter);
            }
            if (element.UseOrdersTab.HasValue)
            {
                xmlWriter.WriteElementString("UseOrdersTab", NAMESPACE_Settings, element.UseOrdersTab.Value.ToString());
            }
            if (element.EditorZoomLevel.HasValue)
            {
                xmlWriter.WriteStartElement("EditorZoomLevel", NAMESPACE_Settings);
                // EditorZoomLevel is a nullable value handed to externalSerializer2, which is
                // expected to write the content and end tag of the element opened here.
                await externalSerializer2.SerializeAsync(element.EditorZoomLevel, xmlWriter);
            }
            // Closes the User element the caller opened. It must run after every nested write
            // above, each of which has already closed its own child element, so the tree ends
            // balanced.
            xmlWriter.WriteEndElement();
        }
    }
}
