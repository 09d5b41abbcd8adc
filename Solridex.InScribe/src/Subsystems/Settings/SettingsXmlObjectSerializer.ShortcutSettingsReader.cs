/*
 * Builds a ShortcutSettings object from the XML element the reader is positioned on. Each
 * recognised child element is read into the property of the same name, and everything else is
 * passed over. Control runs in one forward pass: the start tag is checked and consumed, then a
 * loop handles one node at a time until the element's own closing tag is consumed. Children in the
 * NAMESPACE_Settings namespace are dispatched by local name. Shortcuts and FontSize are handed to
 * the externalSerializer8 and externalSerializer2 fields of the partial class, and every other
 * recognised child is read through ReadElementContentAsNullableBoolean. Unknown children, children
 * in other namespaces and non-element nodes are skipped rather than rejected, and properties whose
 * elements never appear keep the values the new object starts with.
 */
namespace Solridex.InScribe.Subsystems.Settings
{
    using System;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;
    using Solridex.Core;
    

    public partial class SettingsXmlObjectSerializer
    {
        /// <summary>
        /// This is an explicit implementation of IXmlSerializer&lt;ShortcutSettings&gt;, so it is
        /// reached only through that interface and not as a member on SettingsXmlObjectSerializer
        /// itself. The caller positions the reader on the start tag of the element to read; leading
        /// whitespace or comments are also accepted. After a normal return, the element's end tag
        /// has been consumed and the reader sits on whatever follows it. Because SkipAsync is
        /// awaited, the reader must have been created with XmlReaderSettings.Async set. Otherwise
        /// the first skip throws InvalidOperationException.
        /// </summary>
        async Task<Solridex.InScribe.Subsystems.Settings.Entities.ShortcutSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ShortcutSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // The result is created before any input is read, so both return paths hand back this
            // same instance. Any property whose element is absent keeps whatever the parameterless
            // constructor leaves in it, which is why an empty container still yields a usable
            // object.
            var _ret = new Solridex.InScribe.Subsystems.Settings.Entities.ShortcutSettings();
            // IsStartElement first moves to content, passing over whitespace, comments and
            // processing instructions, and then tests for an element. Neither the element's name
            // nor its namespace is checked here, so any element can act as the container; only its
            // children are matched by name.
            if (!xmlReader.IsStartElement())
            {
                // This is reached when, after moving to content, the reader sits on an end tag, on
                // text or at the end of input. The exception carries no message, so a caller only
                // learns that the reader was not on an element, not which node it found.
                throw new System.InvalidOperationException();
            }
            // This is captured before Read. Once the reader has moved, IsEmptyElement describes
            // the next node instead of the container, and a self-closing container would be
            // mistaken for one with content.
            bool isEmpty = xmlReader.IsEmptyElement;
            // Read consumes the start tag, and both conditions lead out early. For a self-closing
            // element the tag was the whole element, and a false Read means the input ended.
            // Worked example: for <X/>, isEmpty is true, Read moves past it, and the defaults are
            // returned. For <X></X>, isEmpty is false, Read lands on the end tag, and the loop's
            // first pass returns the same defaults, so both spellings give equal results.
            if (!xmlReader.Read() || isEmpty)
            {
                // In the self-closing case the reader has already moved past the whole element.
                // That matches the position left by the end-tag path below, so a parent reader
                // continues from the same place whichever form the container took.
                return _ret;
            }
            // Each pass examines the node under the reader. Every branch either returns or
            // continues after a call that consumes something, so the loop makes progress only
            // because each handler advances past the node it handles. A handler that left the
            // reader where it was would make the next pass see the same node again. The loop's
            // only exits are the end-tag return and an exception thrown by a reader or serializer
            // call.
            while (true)
            {
                // The type is read once per pass. After a handler runs, the next pass reads it
                // afresh from the new position, so no state carries over between iterations apart
                // from the properties already assigned on _ret.
                var nodeType = xmlReader.NodeType;
                // Nested children are consumed whole, either by their handlers or by SkipAsync, so
                // the first end tag seen at this level is the container's own closing tag, not one
                // belonging to a child.
                if ((nodeType == System.Xml.XmlNodeType.EndElement))
                {
                    // ReadEndElement checks that the current node is an end tag and advances past
                    // it. This leaves the reader on the node after the container, which is where
                    // an enclosing serializer expects to resume. It is a synchronous call, unlike
                    // the skips.
                    xmlReader.ReadEndElement();
                    // This is the normal exit, reached only after the closing tag has been
                    // consumed. Children that appeared more than once have been assigned once per
                    // occurrence, so the last occurrence of a name is the value returned.
                    return _ret;
                }
                // Only element nodes are dispatched. Text, CDATA, comments and whitespace that sit
                // between children fall through to the final skip at the bottom of the loop.
                if ((nodeType == System.Xml.XmlNodeType.Element))
                {
                    // The namespace is tested before the local name, so an element whose local
                    // name matches a case below but whose namespace differs is not treated as a
                    // settings child.
                    var nsUri = xmlReader.NamespaceURI;
                    // This is plain string equality on the resolved URI. The prefix used in the
                    // document makes no difference; only the URI it maps to counts. Worked
                    // example: <BoldSelected xmlns="other"> has a local name that matches a case,
                    // but it fails this test and is skipped whole below, leaving BoldSelected
                    // unchanged.
                    if ((nsUri == NAMESPACE_Settings))
                    {
                        // LocalName excludes any prefix. So <s:BoldSelected> and an unprefixed
                        // <BoldSelected>, when both resolve to NAMESPACE_Settings, reach the same
                        // case.
                        var localName = xmlReader.LocalName;
                        // A C# string switch compares ordinally and is case-sensitive, so a child
                        // named boldselected does not match the BoldSelected label and goes to the
                        // default branch. The order of children in the input does not matter,
                        // because each pass matches whichever child comes next. The order of the
                        // case labels has no effect either.
                        switch (localName)
                        {
                            // These are the only two children read by other serializers rather
                            // than as flags. The reader is still on the child's start tag when the
                            // call is made, and the loop relies on each nested call returning with
                            // that child fully consumed, including its end tag.
                            case "Shortcuts":
                                // The awaited result replaces the property outright and is not
                                // merged with any earlier value. A second Shortcuts element in the
                                // same container therefore discards what the first one produced.
                                _ret.Shortcuts = await externalSerializer8.DeserializeAsync(xmlReader);
                                continue;
                            case "FontSize":
                                // This is delegated to externalSerializer2 in the same way as
                                // Shortcuts, so the assigned value is whatever that call returns.
                                // Any exception from it propagates out of this method unhandled.
                                _ret.FontSize = await externalSerializer2.DeserializeAsync(xmlReader);
                                continue;
                            // From here on, every recognised child is read by
                            // ReadElementContentAsNullableBoolean, called with the reader on the
                            // child's start tag. Each case continues the loop without moving the
                            // reader itself, so the helper must leave the reader past the child's
                            // end tag. Its result is assigned with no fallback or check, so
                            // whatever it yields for an empty or unusual value is what the
                            // property holds.
                            case "DisableShortcutsforRepoolAndInvalidate":
                                _ret.DisableShortcutsforRepoolAndInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // Each case maps one element name to the property spelled the same
                            // way. Adding a new flag needs a property and a matching case. A name
                            // that appears in the input without a case is passed over silently by
                            // the default branch rather than causing a failure.
                            case "ShowFavorites":
                                _ret.ShowFavorites = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // The names ending in SectionExpanded are read exactly like the
                            // Selected names further down. Grouping them together only affects how
                            // the switch is laid out, not how any case behaves.
                            case "NavigationSectionExpanded":
                                _ret.NavigationSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "EditingSectionExpanded":
                                _ret.EditingSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "FormattingSectionExpanded":
                                _ret.FormattingSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "PlaybackSectionExpanded":
                                _ret.PlaybackSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AdditionalOptionsSectionExpanded":
                                _ret.AdditionalOptionsSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpSectionExpanded":
                                _ret.JumpSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // Because the compiler rejects duplicate case labels, each element
                            // name has at most one case. That means two properties cannot be fed
                            // from the same element.
                            case "MoveToPreviousParagraphSelected":
                                _ret.MoveToPreviousParagraphSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveToNextParagraphSelected":
                                _ret.MoveToNextParagraphSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveToNextWordSelected":
                                _ret.MoveToNextWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveToPreviousWordSelected":
                                _ret.MoveToPreviousWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveToTopOfReportOrSectionSelected":
                                _ret.MoveToTopOfReportOrSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveToBottomOfReportOrSectionSelected":
                                _ret.MoveToBottomOfReportOrSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ScrollToTopOfReportSelected":
                                _ret.ScrollToTopOfReportSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ScrollToBottomOfReportSelected":
                                _ret.ScrollToBottomOfReportSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveToStartOfLineSelected":
                                _ret.MoveToStartOfLineSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveToEndOfLineSelected":
                                _ret.MoveToEndOfLineSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // Worked example: children SelectNextWordSelected, then Foo, then
                            // SelectNextWordSelected again take three passes. The first pass
                            // assigns the property, Foo goes to the default skip, and the third
                            // pass assigns the property again; the value from the third pass is
                            // the one kept.
                            case "SelectPreviousParagraphSelected":
                                _ret.SelectPreviousParagraphSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SelectNextParagraphSelected":
                                _ret.SelectNextParagraphSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SelectNextWordSelected":
                                _ret.SelectNextWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SelectPreviousWordSelected":
                                _ret.SelectPreviousWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SelectStartOfLineSelected":
                                _ret.SelectStartOfLineSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SelectEndOfLineSelected":
                                _ret.SelectEndOfLineSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SaveSelected":
                                _ret.SaveSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ExitSelected":
                                _ret.ExitSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // If this label text and the property name drift apart, inputs using
                            // the element name that no longer has a case fall into the default
                            // branch. The property then stays at its default with no error raised.
                            case "CompleteTranscriptionSelected":
                                _ret.CompleteTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowPoolSelected":
                                _ret.ShowPoolSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowOptionsSelected":
                                _ret.ShowOptionsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "NewTranscriptionSelected":
                                _ret.NewTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MarkForQASelected":
                                _ret.MarkForQASelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MarkForReviewSelected":
                                _ret.MarkForReviewSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DownloadNextJobSelected":
                                _ret.DownloadNextJobSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "UploadJobsSelected":
                                _ret.UploadJobsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // Names are matched exactly as written, including the capital letters
                            // in ID here. A child spelled SearchPatientsByIdSelected does not
                            // match this case and is skipped.
                            case "SearchPatientsByIDSelected":
                                _ret.SearchPatientsByIDSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SearchPatientsByNameSelected":
                                _ret.SearchPatientsByNameSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SearchPatientsByFullNameSelected":
                                _ret.SearchPatientsByFullNameSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SearchAppointmentsByAuthorSelected":
                                _ret.SearchAppointmentsByAuthorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SearchAppointmentsByPatientSelected":
                                _ret.SearchAppointmentsByPatientSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SearchAppointmentsByOrderNumberSelected":
                                _ret.SearchAppointmentsByOrderNumberSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "EditPatientSelected":
                                _ret.EditPatientSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // Flag cases call the reader synchronously. Only the two nested
                            // serializers and the skips are awaited, so a container that holds
                            // nothing but recognised flags never waits on I/O through this method.
                            case "SelectNextJobSelected":
                                _ret.SelectNextJobSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SelectPreviousJobSelected":
                                _ret.SelectPreviousJobSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MarkDictationIndexSelected":
                                _ret.MarkDictationIndexSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToDictationIndexSelected":
                                _ret.JumpToDictationIndexSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ClearDictationIndexSelected":
                                _ret.ClearDictationIndexSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InvalidateTranscriptionSelected":
                                _ret.InvalidateTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RepoolTranscriptionSelected":
                                _ret.RepoolTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ResetPanelSizesSelected":
                                _ret.ResetPanelSizesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertAuthorSelected":
                                _ret.InsertAuthorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ListDocumentTypesByDescriptionChangedSelected":
                                _ret.ListDocumentTypesByDescriptionChangedSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // This method reads no attributes anywhere, so attributes on a flag
                            // element, or on the container itself, contribute nothing to the
                            // result.
                            case "PlaySelected":
                                _ret.PlaySelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "PauseSelected":
                                _ret.PauseSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "StopSelected":
                                _ret.StopSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RewindSelected":
                                _ret.RewindSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "FastForwardSelected":
                                _ret.FastForwardSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RestartDictationSelected":
                                _ret.RestartDictationSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetPlaybackRateToNormalSelected":
                                _ret.SetPlaybackRateToNormalSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetPlaybackRateSelected":
                                _ret.SetPlaybackRateSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetPlaybackRateFasterSelected":
                                _ret.SetPlaybackRateFasterSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetPlaybackRateSlowerSelected":
                                _ret.SetPlaybackRateSlowerSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetVolumeSelected":
                                _ret.SetVolumeSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetVolumeSofterSelected":
                                _ret.SetVolumeSofterSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetVolumeLouderSelected":
                                _ret.SetVolumeLouderSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // This method never looks inside a flag element. Whatever such an
                            // element contains is left to the helper to read or reject.
                            case "InsertDictationIndexSelected":
                                _ret.InsertDictationIndexSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "CopyTranscriptionSelected":
                                _ret.CopyTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "CopyDictationSelected":
                                _ret.CopyDictationSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "CopyDictationAndHeaderSelected":
                                _ret.CopyDictationAndHeaderSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ViewFeedbackSelected":
                                _ret.ViewFeedbackSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpSelected":
                                _ret.JumpSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AddAuthenticatorSelected":
                                _ret.AddAuthenticatorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteAuthenticatorSelected":
                                _ret.DeleteAuthenticatorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveAuthenticatorUpSelected":
                                _ret.MoveAuthenticatorUpSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveAuthenticatorDownSelected":
                                _ret.MoveAuthenticatorDownSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteCommentTagSelected":
                                _ret.DeleteCommentTagSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AddCommentTagSelected":
                                _ret.AddCommentTagSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // If the helper or the reader throws while a case runs, the exception
                            // leaves this method unhandled. The partly filled _ret is never
                            // returned, because it is only returned on the two exit paths.
                            case "AddCCSelected":
                                _ret.AddCCSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteCCSelected":
                                _ret.DeleteCCSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "EditCCSelected":
                                _ret.EditCCSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertToWhomSelected":
                                _ret.InsertToWhomSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MakeAssociatePrimarySelected":
                                _ret.MakeAssociatePrimarySelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "CreatePatientAssociateSelected":
                                _ret.CreatePatientAssociateSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SearchAssociateByFullNameSelected":
                                _ret.SearchAssociateByFullNameSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ClearCommentsSelected":
                                _ret.ClearCommentsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowDiscreteDataSelected":
                                _ret.ShowDiscreteDataSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertCannedCommentSelected":
                                _ret.InsertCannedCommentSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertAutoTextSelected":
                                _ret.InsertAutoTextSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "EditDiscreteDataSelected":
                                _ret.EditDiscreteDataSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteDiscreteDataSelected":
                                _ret.DeleteDiscreteDataSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowCommentsSelected":
                                _ret.ShowCommentsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToNextFieldSelected":
                                _ret.JumpToNextFieldSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ClearRemainingFieldsSelected":
                                _ret.ClearRemainingFieldsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // Cases are independent of each other: the value read for one flag
                            // never affects another. No cross-check is made between related pairs
                            // such as AddQARatingSelected and RemoveQARatingSelected.
                            case "AddQARatingSelected":
                                _ret.AddQARatingSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RemoveQARatingSelected":
                                _ret.RemoveQARatingSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "GetDictationTemplatesSelected":
                                _ret.GetDictationTemplatesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "GetDocumentTemplatesSelected":
                                _ret.GetDocumentTemplatesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ViewPriorTranscriptionsSelected":
                                _ret.ViewPriorTranscriptionsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowAutoTextSelected":
                                _ret.ShowAutoTextSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "EditProblemListSelected":
                                _ret.EditProblemListSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertProblemListSelected":
                                _ret.InsertProblemListSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowTranscriptionLogSelected":
                                _ret.ShowTranscriptionLogSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowMTNotesSelected":
                                _ret.ShowMTNotesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ExplorePersonalFilesSelected":
                                _ret.ExplorePersonalFilesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "BackupPersonalFilesSelected":
                                _ret.BackupPersonalFilesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RestorePersonalFilesSelected":
                                _ret.RestorePersonalFilesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // XmlReader allows only one pending asynchronous operation at a time.
                            // Other code must therefore not use this reader while the task
                            // returned by this method is incomplete.
                            case "SpellCheckSelected":
                                _ret.SpellCheckSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AppendByTIDSelected":
                                _ret.AppendByTIDSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "PreviewTranscriptionSelected":
                                _ret.PreviewTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "GetCharacterCountSelected":
                                _ret.GetCharacterCountSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowCharacterMapSelected":
                                _ret.ShowCharacterMapSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetDefaultZoomLevelSelected":
                                _ret.SetDefaultZoomLevelSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "IncreaseZoomLevelSelected":
                                _ret.IncreaseZoomLevelSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DecreaseZoomLevelSelected":
                                _ret.DecreaseZoomLevelSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "StopDownloadsSelected":
                                _ret.StopDownloadsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "LockTranscriptionSelected":
                                _ret.LockTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MaximizeEditorSelected":
                                _ret.MaximizeEditorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // Every case pairs one assignment with a continue. In C#, control
                            // cannot fall from one case label into the next, so removing a
                            // continue without adding another jump would not compile.
                            case "BoldSelected":
                                _ret.BoldSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ItalicSelected":
                                _ret.ItalicSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "UnderlineSelected":
                                _ret.UnderlineSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "StrikeSelected":
                                _ret.StrikeSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SuperscriptSelected":
                                _ret.SuperscriptSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SubscriptSelected":
                                _ret.SubscriptSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RemoveFormatSelected":
                                _ret.RemoveFormatSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "NumberedListSelected":
                                _ret.NumberedListSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "BulletedListSelected":
                                _ret.BulletedListSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "IndentSelected":
                                _ret.IndentSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "OutdentSelected":
                                _ret.OutdentSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AlignLeftSelected":
                                _ret.AlignLeftSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AlignCenterSelected":
                                _ret.AlignCenterSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AlignRightSelected":
                                _ret.AlignRightSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AlignJustifySelected":
                                _ret.AlignJustifySelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowGlyphsSelected":
                                _ret.ShowGlyphsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetFontFamilySelected":
                                _ret.SetFontFamilySelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetFontSizeSelected":
                                _ret.SetFontSizeSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetStyleSelected":
                                _ret.SetStyleSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetTextColorSelected":
                                _ret.SetTextColorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetBackgroundColorSelected":
                                _ret.SetBackgroundColorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SetZoomLevelSelected":
                                _ret.SetZoomLevelSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertPageBreakSelected":
                                _ret.InsertPageBreakSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertHorizontalRuleSelected":
                                _ret.InsertHorizontalRuleSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "EditWithWordSelected":
                                _ret.EditWithWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // The reader is on the child's start tag when each helper call begins.
                            // The dispatch above only inspects NodeType, NamespaceURI and
                            // LocalName, none of which moves the reader.
                            case "InsertTableSelected":
                                _ret.InsertTableSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowTablePropertiesSelected":
                                _ret.ShowTablePropertiesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteTableSelected":
                                _ret.DeleteTableSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowCellPropertiesSelected":
                                _ret.ShowCellPropertiesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteRowSelected":
                                _ret.DeleteRowSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertRowBeforeSelected":
                                _ret.InsertRowBeforeSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertRowAfterSelected":
                                _ret.InsertRowAfterSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteColumnSelected":
                                _ret.DeleteColumnSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertColumnBeforeSelected":
                                _ret.InsertColumnBeforeSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertColumnAfterSelected":
                                _ret.InsertColumnAfterSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteCellSelected":
                                _ret.DeleteCellSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MergeCellSelected":
                                _ret.MergeCellSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MergeCellRightSelected":
                                _ret.MergeCellRightSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MergeCellDownSelected":
                                _ret.MergeCellDownSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SplitCellVerticallySelected":
                                _ret.SplitCellVerticallySelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SplitCellHorizontallySelected":
                                _ret.SplitCellHorizontallySelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertCellBeforeSelected":
                                _ret.InsertCellBeforeSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "InsertCellAfterSelected":
                                _ret.InsertCellAfterSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // Each label is matched only by its literal name, and the switch holds
                            // no aliases, so this property is fed by exactly one element name.
                            case "ToggleScaytSelected":
                                _ret.ToggleScaytSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SpellCheckOptionsSelected":
                                _ret.SpellCheckOptionsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ToggleCaseSelected":
                                _ret.ToggleCaseSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeletePreviousWordSelected":
                                _ret.DeletePreviousWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DeleteNextWordSelected":
                                _ret.DeleteNextWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "FindSelected":
                                _ret.FindSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ReplaceSelected":
                                _ret.ReplaceSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SelectAllSelected":
                                _ret.SelectAllSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "UndoSelected":
                                _ret.UndoSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RedoSelected":
                                _ret.RedoSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "CutSelected":
                                _ret.CutSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "CopySelected":
                                _ret.CopySelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "PasteSelected":
                                _ret.PasteSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ShowShortcutKeyListSelected":
                                _ret.ShowShortcutKeyListSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // A child that matches none of these cases but has its own nested
                            // children is still consumed in a single pass, because the default
                            // branch skips its whole subtree.
                            case "AddSectionSelected":
                                _ret.AddSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AddSubsectionSelected":
                                _ret.AddSubsectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveSectionUpSelected":
                                _ret.MoveSectionUpSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveSectionContentUpSelected":
                                _ret.MoveSectionContentUpSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveSectionDownSelected":
                                _ret.MoveSectionDownSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveSectionContentDownSelected":
                                _ret.MoveSectionContentDownSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RemoveSectionSelected":
                                _ret.RemoveSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RemoveSectionContentsSelected":
                                _ret.RemoveSectionContentsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SectionPropertiesSelected":
                                _ret.SectionPropertiesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "PromoteSectionSelected":
                                _ret.PromoteSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "DemoteSectionSelected":
                                _ret.DemoteSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "AttachVoiceCursorToEditCursorSelected":
                                _ret.AttachVoiceCursorToEditCursorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "MoveVoiceToEditCursorSelected":
                                _ret.MoveVoiceToEditCursorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "SplitTranscriptionSelected":
                                _ret.SplitTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "ToggleCorrectionPlaybackSelected":
                                _ret.ToggleCorrectionPlaybackSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "RemoveContentAfterCursorSelected":
                                _ret.RemoveContentAfterCursorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToEditorSelected":
                                _ret.JumpToEditorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // A flag element nested inside an unrecognised or foreign-namespace
                            // child is never read here, because the enclosing subtree is skipped
                            // whole. Only direct children of the container reach this switch.
                            case "JumpToPatientIDSelected":
                                _ret.JumpToPatientIDSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToPatientNameSelected":
                                _ret.JumpToPatientNameSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToGenderSelected":
                                _ret.JumpToGenderSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToBirthDateSelected":
                                _ret.JumpToBirthDateSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToAppointmentDateSelected":
                                _ret.JumpToAppointmentDateSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToOrderNumberSelected":
                                _ret.JumpToOrderNumberSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToAuthorSelected":
                                _ret.JumpToAuthorSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToDocumentTypeSelected":
                                _ret.JumpToDocumentTypeSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToLocationSelected":
                                _ret.JumpToLocationSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToPatientLetterSelected":
                                _ret.JumpToPatientLetterSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // JumpToUserField1Selected through JumpToUserField5Selected are five
                            // separate labels. A child with a similar name outside that set, such
                            // as one ending in 6, has no case and is skipped.
                            case "JumpToUserField1Selected":
                                _ret.JumpToUserField1Selected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToUserField2Selected":
                                _ret.JumpToUserField2Selected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToUserField3Selected":
                                _ret.JumpToUserField3Selected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToUserField4Selected":
                                _ret.JumpToUserField4Selected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToUserField5Selected":
                                _ret.JumpToUserField5Selected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToAssociatesSelected":
                                _ret.JumpToAssociatesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToSignaturesSelected":
                                _ret.JumpToSignaturesSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToCommentTagsSelected":
                                _ret.JumpToCommentTagsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToCommentsSelected":
                                _ret.JumpToCommentsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "JumpToRatingsSelected":
                                _ret.JumpToRatingsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            case "FixEditorLagSelected":
                                _ret.FixEditorLagSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // This is the last recognised name. Any case added after it works the
                            // same way, since the label order in the switch has no effect on
                            // matching.
                            case "ShowDictationDetailsSelected":
                                _ret.ShowDictationDetailsSelected = xmlReader.ReadElementContentAsNullableBoolean();
                                continue;
                            // The default branch catches any settings-namespace child that has no
                            // case. SkipAsync moves past the whole element, including its
                            // descendants and its end tag, which keeps the loop at the container's
                            // child level.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    // Elements outside NAMESPACE_Settings are skipped as whole subtrees in the
                    // same way. Foreign elements can therefore sit among the children without
                    // changing the result or shifting the reader's level.
                    await xmlReader.SkipAsync();
                    continue;
                }
                // For nodes that are not elements, such as whitespace, text or comments, SkipAsync
                // behaves like a single Read and moves to the next node. Worked example: in a
                // container holding a newline, then BoldSelected, then another newline, with
                // whitespace reported by the reader, the first newline is skipped here.
                // BoldSelected is then read by its case, the second newline is skipped here, and
                // the next pass meets the container's end tag.
                await xmlReader.SkipAsync();
                continue;
            }
        }
    }
}
