/*
 * Writes a ShortcutSettings object to XML as the content of an element the caller has already
 * opened, and then closes that element. It declares the Settings namespace prefix on that open
 * element only when no prefix for the namespace is in scope. It hands the Shortcuts and FontSize
 * members to two nested serializers. It writes each remaining member it handles as one simple text
 * element in the Settings namespace. Members that are null are left out rather than written empty,
 * and the output order follows the order of the statements. All writes go to one XmlWriter in
 * sequence, and each nested call is awaited before the next write.
 */
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.Subsystems.Settings
{
	public partial class SettingsXmlObjectSerializer : IXmlSerializer<AuthorPlaybackSettings>, IXmlSerializer<AutoTextSettings>, IXmlSerializer<FootPedalButtonSettings>, IXmlSerializer<FootPedalSettings>, IXmlSerializer<FunctionKeyAssignments>, IXmlSerializer<MTNoteSettings>, IXmlSerializer<PlaybackSettings>, IXmlSerializer<ProblemListSettings>, IXmlSerializer<PromptSettings>, IXmlSerializer<QAFeedbackSettings>, IXmlSerializer<SearchSettings>, IXmlSerializer<Entities.Settings>, IXmlSerializer<PriorTranscriptionsSettings>, IXmlSerializer<PreviewTranscriptionSettings>, IXmlSerializer<ArtifactSearchSettings>, IXmlSerializer<AssociateDetailsSettings>, IXmlSerializer<AssociateSearchSettings>, IXmlSerializer<PatientDetailsSettings>, IXmlSerializer<ShortcutSettings>, IXmlSerializer<SpellcheckSettings>, IXmlSerializer<ToolBarConfiguration>, IXmlSerializer<TranscriptionistFeedbackView>, IXmlSerializer<AssociateSettings>, IXmlSerializer<User>, IXmlSerializer<WindowConfiguration>, IXmlSerializer<DataGridColumnSettings>, IXmlSerializer<DataGridSettings>, IXmlSerializer<HeaderConfigurationSettings>

	{
		/// <summary>
		/// This is an explicit interface implementation, so it can be called only through an
		/// IXmlSerializer&lt;ShortcutSettings&gt; reference, not as a public method of the class.
		/// Precondition: the writer must be inside a start tag that can still take attributes,
		/// because the first step may add an attribute and the last step ends an element this
		/// method never starts. A null xmlWriter throws NullReferenceException at LookupPrefix. A
		/// null element throws at element.Shortcuts, after the namespace declaration may already
		/// have been written.
		/// </summary>
		async System.Threading.Tasks.Task IXmlSerializer<Entities.ShortcutSettings>.SerializeAsync(Entities.ShortcutSettings element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null only when no prefix at all is bound to the namespace in
            // the current scope. Nothing is added in two cases: an ancestor already declared the
            // namespace, or the namespace is the default one in scope, where LookupPrefix returns
            // an empty string instead of null. This check keeps nested settings from repeating the
            // declaration at every level. Example: under a parent that already carries
            // xmlns:Settings the check is non-null and this step is skipped.
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                // The attribute is written with prefix "xmlns" and local name "Settings", which
                // produces an xmlns:Settings declaration on the element the caller opened. It must
                // come before any child is written. XmlWriter accepts attributes only while the
                // start tag is still open, and throws InvalidOperationException once content has
                // begun. After this binding, the element writes below that pass NAMESPACE_Settings
                // are emitted with the Settings: prefix.
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // A null Shortcuts member produces no element at all, not an empty Shortcuts element.
            // So in the output, "unset" is shown by absence, and a reader sees no difference
            // between a null member and one that was never written.
            if (element.Shortcuts != null)
            {
                // Only the start tag is written here, and no WriteEndElement follows before the
                // next write. Elements written later therefore land inside Shortcuts unless
                // externalSerializer8 ends it. This matches how the method itself ends with
                // WriteEndElement on an element its caller opened: the caller opens and the callee
                // closes.
                xmlWriter.WriteStartElement("Shortcuts", NAMESPACE_Settings);
                // This is awaited before anything else is written, because an XmlWriter takes one
                // operation at a time and the nested output must be complete before FontSize or
                // the flag elements follow it. If the nested serializer throws, this method stops
                // here. Shortcuts and the caller's element are then still open in the writer, and
                // the exception surfaces when the returned Task is awaited.
                await this.externalSerializer8.SerializeAsync(element.Shortcuts, xmlWriter);
            }

            // FontSize follows the same pattern as Shortcuts but goes through externalSerializer2.
            // The test is only whether the member itself is non-null, so whatever it contains is
            // passed on and judged by the nested serializer, not here.
            if (element.FontSize != null)
            {
                xmlWriter.WriteStartElement("FontSize", NAMESPACE_Settings);
                // The FontSize start tag is also left for the nested serializer to close. A
                // replacement for externalSerializer2 that did not end its element would shift
                // every following flag into FontSize. It would also make the final WriteEndElement
                // close FontSize instead of the caller's element.
                await this.externalSerializer2.SerializeAsync(element.FontSize, xmlWriter);
            }

            // From here on each member is a nullable value. A null member skips the element, and
            // the null check means .Value cannot throw InvalidOperationException. The text comes
            // from the value's own ToString() rather than XmlConvert, so the reading side has to
            // parse that form. For a bool the form is "True" or "False" with a capital letter.
            // Example: if this member holds the bool true, the output is a
            // Settings:DisableShortcutsforRepoolAndInvalidate element with text True.
            if (element.DisableShortcutsforRepoolAndInvalidate != null)
                xmlWriter.WriteElementString("DisableShortcutsforRepoolAndInvalidate", NAMESPACE_Settings, element.DisableShortcutsforRepoolAndInvalidate.Value.ToString());
            // The element name is a string literal that is separate from the property name.
            // Renaming the property in code keeps the XML name unchanged. Editing the literal
            // changes the name written to the document.
            if (element.ShowFavorites != null)
                xmlWriter.WriteElementString("ShowFavorites", NAMESPACE_Settings, element.ShowFavorites.Value.ToString());
            // WriteElementString writes the start tag, the text and the end tag in one call.
            // Unlike the Shortcuts and FontSize steps, each of these writes therefore leaves the
            // writer back at the depth of the caller's element. That keeps the nesting of later
            // siblings, and of the final WriteEndElement, unaffected by how many flags are set.
            if (element.NavigationSectionExpanded != null)
                xmlWriter.WriteElementString("NavigationSectionExpanded", NAMESPACE_Settings, element.NavigationSectionExpanded.Value.ToString());
            // Every flag write is a synchronous call inside an async method, and after the awaits
            // above the rest runs as a continuation. The caller must therefore not use the same
            // writer until the returned Task has completed. Otherwise its writes could mix with
            // these and break the nesting.
            if (element.EditingSectionExpanded != null)
                xmlWriter.WriteElementString("EditingSectionExpanded", NAMESPACE_Settings, element.EditingSectionExpanded.Value.ToString());
            if (element.FormattingSectionExpanded != null)
                xmlWriter.WriteElementString("FormattingSectionExpanded", NAMESPACE_Settings, element.FormattingSectionExpanded.Value.ToString());
            // The SectionExpanded entries are written in the order shown. The order of the output
            // is the order of these statements, so inserting a new member among them changes the
            // sequence of child elements in the document.
            if (element.PlaybackSectionExpanded != null)
                xmlWriter.WriteElementString("PlaybackSectionExpanded", NAMESPACE_Settings, element.PlaybackSectionExpanded.Value.ToString());
            if (element.AdditionalOptionsSectionExpanded != null)
                xmlWriter.WriteElementString("AdditionalOptionsSectionExpanded", NAMESPACE_Settings, element.AdditionalOptionsSectionExpanded.Value.ToString());
            if (element.JumpSectionExpanded != null)
                xmlWriter.WriteElementString("JumpSectionExpanded", NAMESPACE_Settings, element.JumpSectionExpanded.Value.ToString());
            // Only null is skipped; a false value is still written. Example, if these are bools:
            // with MoveToPreviousParagraphSelected = false, MoveToNextParagraphSelected = null and
            // MoveToNextWordSelected = true, the output gets two children in that order. The first
            // is Settings:MoveToPreviousParagraphSelected with text False, and the second is
            // Settings:MoveToNextWordSelected with text True. Nothing appears for the null member
            // between them.
            if (element.MoveToPreviousParagraphSelected != null)
                xmlWriter.WriteElementString("MoveToPreviousParagraphSelected", NAMESPACE_Settings, element.MoveToPreviousParagraphSelected.Value.ToString());
            if (element.MoveToNextParagraphSelected != null)
                xmlWriter.WriteElementString("MoveToNextParagraphSelected", NAMESPACE_Settings, element.MoveToNextParagraphSelected.Value.ToString());
            if (element.MoveToNextWordSelected != null)
                xmlWriter.WriteElementString("MoveToNextWordSelected", NAMESPACE_Settings, element.MoveToNextWordSelected.Value.ToString());
            if (element.MoveToPreviousWordSelected != null)
                xmlWriter.WriteElementString("MoveToPreviousWordSelected", NAMESPACE_Settings, element.MoveToPreviousWordSelected.Value.ToString());
            if (element.MoveToTopOfReportOrSectionSelected != null)
                xmlWriter.WriteElementString("MoveToTopOfReportOrSectionSelected", NAMESPACE_Settings, element.MoveToTopOfReportOrSectionSelected.Value.ToString());
            if (element.MoveToBottomOfReportOrSectionSelected != null)
                xmlWriter.WriteElementString("MoveToBottomOfReportOrSectionSelected", NAMESPACE_Settings, element.MoveToBottomOfReportOrSectionSelected.Value.ToString());
            // Each check stands alone, with no early exit and no else branch. The number of direct
            // child elements written by these lines equals the number of non-null members among
            // them. Each member is read once, so no element name can appear twice in the output.
            if (element.ScrollToTopOfReportSelected != null)
                xmlWriter.WriteElementString("ScrollToTopOfReportSelected", NAMESPACE_Settings, element.ScrollToTopOfReportSelected.Value.ToString());
            if (element.ScrollToBottomOfReportSelected != null)
                xmlWriter.WriteElementString("ScrollToBottomOfReportSelected", NAMESPACE_Settings, element.ScrollToBottomOfReportSelected.Value.ToString());
            if (element.MoveToStartOfLineSelected != null)
                xmlWriter.WriteElementString("MoveToStartOfLineSelected", NAMESPACE_Settings, element.MoveToStartOfLineSelected.Value.ToString());
            if (element.MoveToEndOfLineSelected != null)
                xmlWriter.WriteElementString("MoveToEndOfLineSelected", NAMESPACE_Settings, element.MoveToEndOfLineSelected.Value.ToString());
            if (element.SelectPreviousParagraphSelected != null)
                xmlWriter.WriteElementString("SelectPreviousParagraphSelected", NAMESPACE_Settings, element.SelectPreviousParagraphSelected.Value.ToString());
            if (element.SelectNextParagraphSelected != null)
                xmlWriter.WriteElementString("SelectNextParagraphSelected", NAMESPACE_Settings, element.SelectNextParagraphSelected.Value.ToString());
            if (element.SelectNextWordSelected != null)
                xmlWriter.WriteElementString("SelectNextWordSelected", NAMESPACE_Settings, element.SelectNextWordSelected.Value.ToString());
            if (element.SelectPreviousWordSelected != null)
                xmlWriter.WriteElementString("SelectPreviousWordSelected", NAMESPACE_Settings, element.SelectPreviousWordSelected.Value.ToString());
            if (element.SelectStartOfLineSelected != null)
                xmlWriter.WriteElementString("SelectStartOfLineSelected", NAMESPACE_Settings, element.SelectStartOfLineSelected.Value.ToString());
            if (element.SelectEndOfLineSelected != null)
                xmlWriter.WriteElementString("SelectEndOfLineSelected", NAMESPACE_Settings, element.SelectEndOfLineSelected.Value.ToString());
            // Example with a settings object where only SaveSelected and ExitSelected are non-null
            // and Shortcuts and FontSize are null: the caller's element receives at most the
            // namespace declaration, then Settings:SaveSelected, then Settings:ExitSelected, then
            // the closing tag. No other child appears.
            if (element.SaveSelected != null)
                xmlWriter.WriteElementString("SaveSelected", NAMESPACE_Settings, element.SaveSelected.Value.ToString());
            if (element.ExitSelected != null)
                xmlWriter.WriteElementString("ExitSelected", NAMESPACE_Settings, element.ExitSelected.Value.ToString());
            if (element.CompleteTranscriptionSelected != null)
                xmlWriter.WriteElementString("CompleteTranscriptionSelected", NAMESPACE_Settings, element.CompleteTranscriptionSelected.Value.ToString());
            if (element.ShowPoolSelected != null)
                xmlWriter.WriteElementString("ShowPoolSelected", NAMESPACE_Settings, element.ShowPoolSelected.Value.ToString());
            if (element.ShowOptionsSelected != null)
                xmlWriter.WriteElementString("ShowOptionsSelected", NAMESPACE_Settings, element.ShowOptionsSelected.Value.ToString());
            if (element.NewTranscriptionSelected != null)
                xmlWriter.WriteElementString("NewTranscriptionSelected", NAMESPACE_Settings, element.NewTranscriptionSelected.Value.ToString());
            if (element.MarkForQASelected != null)
                xmlWriter.WriteElementString("MarkForQASelected", NAMESPACE_Settings, element.MarkForQASelected.Value.ToString());
            if (element.MarkForReviewSelected != null)
                xmlWriter.WriteElementString("MarkForReviewSelected", NAMESPACE_Settings, element.MarkForReviewSelected.Value.ToString());
            // WriteElementString escapes characters such as < and & in the text it writes.
            // Whatever ToString() returns for these values is therefore written as character data
            // and cannot break the element structure.
            if (element.DownloadNextJobSelected != null)
                xmlWriter.WriteElementString("DownloadNextJobSelected", NAMESPACE_Settings, element.DownloadNextJobSelected.Value.ToString());
            if (element.UploadJobsSelected != null)
                xmlWriter.WriteElementString("UploadJobsSelected", NAMESPACE_Settings, element.UploadJobsSelected.Value.ToString());
            if (element.SearchPatientsByIDSelected != null)
                xmlWriter.WriteElementString("SearchPatientsByIDSelected", NAMESPACE_Settings, element.SearchPatientsByIDSelected.Value.ToString());
            if (element.SearchPatientsByNameSelected != null)
                xmlWriter.WriteElementString("SearchPatientsByNameSelected", NAMESPACE_Settings, element.SearchPatientsByNameSelected.Value.ToString());
            if (element.SearchPatientsByFullNameSelected != null)
                xmlWriter.WriteElementString("SearchPatientsByFullNameSelected", NAMESPACE_Settings, element.SearchPatientsByFullNameSelected.Value.ToString());
            if (element.SearchAppointmentsByAuthorSelected != null)
                xmlWriter.WriteElementString("SearchAppointmentsByAuthorSelected", NAMESPACE_Settings, element.SearchAppointmentsByAuthorSelected.Value.ToString());
            if (element.SearchAppointmentsByPatientSelected != null)
                xmlWriter.WriteElementString("SearchAppointmentsByPatientSelected", NAMESPACE_Settings, element.SearchAppointmentsByPatientSelected.Value.ToString());
            if (element.SearchAppointmentsByOrderNumberSelected != null)
                xmlWriter.WriteElementString("SearchAppointmentsByOrderNumberSelected", NAMESPACE_Settings, element.SearchAppointmentsByOrderNumberSelected.Value.ToString());
            if (element.EditPatientSelected != null)
                xmlWriter.WriteElementString("EditPatientSelected", NAMESPACE_Settings, element.EditPatientSelected.Value.ToString());
            if (element.SelectNextJobSelected != null)
                xmlWriter.WriteElementString("SelectNextJobSelected", NAMESPACE_Settings, element.SelectNextJobSelected.Value.ToString());
            if (element.SelectPreviousJobSelected != null)
                xmlWriter.WriteElementString("SelectPreviousJobSelected", NAMESPACE_Settings, element.SelectPreviousJobSelected.Value.ToString());
            if (element.MarkDictationIndexSelected != null)
                xmlWriter.WriteElementString("MarkDictationIndexSelected", NAMESPACE_Settings, element.MarkDictationIndexSelected.Value.ToString());
            if (element.JumpToDictationIndexSelected != null)
                xmlWriter.WriteElementString("JumpToDictationIndexSelected", NAMESPACE_Settings, element.JumpToDictationIndexSelected.Value.ToString());
            if (element.ClearDictationIndexSelected != null)
                xmlWriter.WriteElementString("ClearDictationIndexSelected", NAMESPACE_Settings, element.ClearDictationIndexSelected.Value.ToString());
            // No member's value affects whether another member is written.
            // InvalidateTranscriptionSelected and RepoolTranscriptionSelected are written purely
            // on their own null checks, whatever DisableShortcutsforRepoolAndInvalidate holds.
            // Combinations of values are not checked in this method.
            if (element.InvalidateTranscriptionSelected != null)
                xmlWriter.WriteElementString("InvalidateTranscriptionSelected", NAMESPACE_Settings, element.InvalidateTranscriptionSelected.Value.ToString());
            if (element.RepoolTranscriptionSelected != null)
                xmlWriter.WriteElementString("RepoolTranscriptionSelected", NAMESPACE_Settings, element.RepoolTranscriptionSelected.Value.ToString());
            if (element.ResetPanelSizesSelected != null)
                xmlWriter.WriteElementString("ResetPanelSizesSelected", NAMESPACE_Settings, element.ResetPanelSizesSelected.Value.ToString());
            if (element.InsertAuthorSelected != null)
                xmlWriter.WriteElementString("InsertAuthorSelected", NAMESPACE_Settings, element.InsertAuthorSelected.Value.ToString());
            if (element.ListDocumentTypesByDescriptionChangedSelected != null)
                xmlWriter.WriteElementString("ListDocumentTypesByDescriptionChangedSelected", NAMESPACE_Settings, element.ListDocumentTypesByDescriptionChangedSelected.Value.ToString());
            // The same object serialized twice gives the same children in the same order. Only the
            // namespace declaration can differ, since it depends on what the surrounding elements
            // already declared, not on the settings object.
            if (element.PlaySelected != null)
                xmlWriter.WriteElementString("PlaySelected", NAMESPACE_Settings, element.PlaySelected.Value.ToString());
            if (element.PauseSelected != null)
                xmlWriter.WriteElementString("PauseSelected", NAMESPACE_Settings, element.PauseSelected.Value.ToString());
            if (element.StopSelected != null)
                xmlWriter.WriteElementString("StopSelected", NAMESPACE_Settings, element.StopSelected.Value.ToString());
            if (element.RewindSelected != null)
                xmlWriter.WriteElementString("RewindSelected", NAMESPACE_Settings, element.RewindSelected.Value.ToString());
            if (element.FastForwardSelected != null)
                xmlWriter.WriteElementString("FastForwardSelected", NAMESPACE_Settings, element.FastForwardSelected.Value.ToString());
            if (element.RestartDictationSelected != null)
                xmlWriter.WriteElementString("RestartDictationSelected", NAMESPACE_Settings, element.RestartDictationSelected.Value.ToString());
            if (element.SetPlaybackRateToNormalSelected != null)
                xmlWriter.WriteElementString("SetPlaybackRateToNormalSelected", NAMESPACE_Settings, element.SetPlaybackRateToNormalSelected.Value.ToString());
            if (element.SetPlaybackRateSelected != null)
                xmlWriter.WriteElementString("SetPlaybackRateSelected", NAMESPACE_Settings, element.SetPlaybackRateSelected.Value.ToString());
            if (element.SetPlaybackRateFasterSelected != null)
                xmlWriter.WriteElementString("SetPlaybackRateFasterSelected", NAMESPACE_Settings, element.SetPlaybackRateFasterSelected.Value.ToString());
            if (element.SetPlaybackRateSlowerSelected != null)
                xmlWriter.WriteElementString("SetPlaybackRateSlowerSelected", NAMESPACE_Settings, element.SetPlaybackRateSlowerSelected.Value.ToString());
            if (element.SetVolumeSelected != null)
                xmlWriter.WriteElementString("SetVolumeSelected", NAMESPACE_Settings, element.SetVolumeSelected.Value.ToString());
            if (element.SetVolumeSofterSelected != null)
                xmlWriter.WriteElementString("SetVolumeSofterSelected", NAMESPACE_Settings, element.SetVolumeSofterSelected.Value.ToString());
            if (element.SetVolumeLouderSelected != null)
                xmlWriter.WriteElementString("SetVolumeLouderSelected", NAMESPACE_Settings, element.SetVolumeLouderSelected.Value.ToString());
            if (element.InsertDictationIndexSelected != null)
                xmlWriter.WriteElementString("InsertDictationIndexSelected", NAMESPACE_Settings, element.InsertDictationIndexSelected.Value.ToString());
            if (element.CopyTranscriptionSelected != null)
                xmlWriter.WriteElementString("CopyTranscriptionSelected", NAMESPACE_Settings, element.CopyTranscriptionSelected.Value.ToString());
            if (element.CopyDictationSelected != null)
                xmlWriter.WriteElementString("CopyDictationSelected", NAMESPACE_Settings, element.CopyDictationSelected.Value.ToString());
            if (element.CopyDictationAndHeaderSelected != null)
                xmlWriter.WriteElementString("CopyDictationAndHeaderSelected", NAMESPACE_Settings, element.CopyDictationAndHeaderSelected.Value.ToString());
            if (element.ViewFeedbackSelected != null)
                xmlWriter.WriteElementString("ViewFeedbackSelected", NAMESPACE_Settings, element.ViewFeedbackSelected.Value.ToString());
            if (element.JumpSelected != null)
                xmlWriter.WriteElementString("JumpSelected", NAMESPACE_Settings, element.JumpSelected.Value.ToString());
            // A new literal must be a valid XML local name, with no spaces and no colon. The
            // prefix comes from the namespace argument, and XmlWriter throws an exception for an
            // invalid name, after the earlier children have already been written.
            if (element.AddAuthenticatorSelected != null)
                xmlWriter.WriteElementString("AddAuthenticatorSelected", NAMESPACE_Settings, element.AddAuthenticatorSelected.Value.ToString());
            if (element.DeleteAuthenticatorSelected != null)
                xmlWriter.WriteElementString("DeleteAuthenticatorSelected", NAMESPACE_Settings, element.DeleteAuthenticatorSelected.Value.ToString());
            if (element.MoveAuthenticatorUpSelected != null)
                xmlWriter.WriteElementString("MoveAuthenticatorUpSelected", NAMESPACE_Settings, element.MoveAuthenticatorUpSelected.Value.ToString());
            if (element.MoveAuthenticatorDownSelected != null)
                xmlWriter.WriteElementString("MoveAuthenticatorDownSelected", NAMESPACE_Settings, element.MoveAuthenticatorDownSelected.Value.ToString());
            if (element.DeleteCommentTagSelected != null)
                xmlWriter.WriteElementString("DeleteCommentTagSelected", NAMESPACE_Settings, element.DeleteCommentTagSelected.Value.ToString());
            if (element.AddCommentTagSelected != null)
                xmlWriter.WriteElementString("AddCommentTagSelected", NAMESPACE_Settings, element.AddCommentTagSelected.Value.ToString());
            if (element.AddCCSelected != null)
                xmlWriter.WriteElementString("AddCCSelected", NAMESPACE_Settings, element.AddCCSelected.Value.ToString());
            if (element.DeleteCCSelected != null)
                xmlWriter.WriteElementString("DeleteCCSelected", NAMESPACE_Settings, element.DeleteCCSelected.Value.ToString());
            if (element.EditCCSelected != null)
                xmlWriter.WriteElementString("EditCCSelected", NAMESPACE_Settings, element.EditCCSelected.Value.ToString());
            if (element.InsertToWhomSelected != null)
                xmlWriter.WriteElementString("InsertToWhomSelected", NAMESPACE_Settings, element.InsertToWhomSelected.Value.ToString());
            if (element.MakeAssociatePrimarySelected != null)
                xmlWriter.WriteElementString("MakeAssociatePrimarySelected", NAMESPACE_Settings, element.MakeAssociatePrimarySelected.Value.ToString());
            if (element.CreatePatientAssociateSelected != null)
                xmlWriter.WriteElementString("CreatePatientAssociateSelected", NAMESPACE_Settings, element.CreatePatientAssociateSelected.Value.ToString());
            if (element.SearchAssociateByFullNameSelected != null)
                xmlWriter.WriteElementString("SearchAssociateByFullNameSelected", NAMESPACE_Settings, element.SearchAssociateByFullNameSelected.Value.ToString());
            if (element.ClearCommentsSelected != null)
                xmlWriter.WriteElementString("ClearCommentsSelected", NAMESPACE_Settings, element.ClearCommentsSelected.Value.ToString());
            if (element.ShowDiscreteDataSelected != null)
                xmlWriter.WriteElementString("ShowDiscreteDataSelected", NAMESPACE_Settings, element.ShowDiscreteDataSelected.Value.ToString());
            if (element.InsertCannedCommentSelected != null)
                xmlWriter.WriteElementString("InsertCannedCommentSelected", NAMESPACE_Settings, element.InsertCannedCommentSelected.Value.ToString());
            if (element.InsertAutoTextSelected != null)
                xmlWriter.WriteElementString("InsertAutoTextSelected", NAMESPACE_Settings, element.InsertAutoTextSelected.Value.ToString());
            if (element.EditDiscreteDataSelected != null)
                xmlWriter.WriteElementString("EditDiscreteDataSelected", NAMESPACE_Settings, element.EditDiscreteDataSelected.Value.ToString());
            if (element.DeleteDiscreteDataSelected != null)
                xmlWriter.WriteElementString("DeleteDiscreteDataSelected", NAMESPACE_Settings, element.DeleteDiscreteDataSelected.Value.ToString());
            if (element.ShowCommentsSelected != null)
                xmlWriter.WriteElementString("ShowCommentsSelected", NAMESPACE_Settings, element.ShowCommentsSelected.Value.ToString());
            if (element.JumpToNextFieldSelected != null)
                xmlWriter.WriteElementString("JumpToNextFieldSelected", NAMESPACE_Settings, element.JumpToNextFieldSelected.Value.ToString());
            if (element.ClearRemainingFieldsSelected != null)
                xmlWriter.WriteElementString("ClearRemainingFieldsSelected", NAMESPACE_Settings, element.ClearRemainingFieldsSelected.Value.ToString());
            // To add a member, copy the two-line pattern with its own literal and
            // NAMESPACE_Settings. If the namespace argument is dropped, the element is placed in
            // whatever default namespace is in scope instead of NAMESPACE_Settings, and it no
            // longer sits in the same namespace as its siblings.
            if (element.AddQARatingSelected != null)
                xmlWriter.WriteElementString("AddQARatingSelected", NAMESPACE_Settings, element.AddQARatingSelected.Value.ToString());
            if (element.RemoveQARatingSelected != null)
                xmlWriter.WriteElementString("RemoveQARatingSelected", NAMESPACE_Settings, element.RemoveQARatingSelected.Value.ToString());
            if (element.GetDictationTemplatesSelected != null)
                xmlWriter.WriteElementString("GetDictationTemplatesSelected", NAMESPACE_Settings, element.GetDictationTemplatesSelected.Value.ToString());
            if (element.GetDocumentTemplatesSelected != null)
                xmlWriter.WriteElementString("GetDocumentTemplatesSelected", NAMESPACE_Settings, element.GetDocumentTemplatesSelected.Value.ToString());
            if (element.ViewPriorTranscriptionsSelected != null)
                xmlWriter.WriteElementString("ViewPriorTranscriptionsSelected", NAMESPACE_Settings, element.ViewPriorTranscriptionsSelected.Value.ToString());
            if (element.ShowAutoTextSelected != null)
                xmlWriter.WriteElementString("ShowAutoTextSelected", NAMESPACE_Settings, element.ShowAutoTextSelected.Value.ToString());
            if (element.EditProblemListSelected != null)
                xmlWriter.WriteElementString("EditProblemListSelected", NAMESPACE_Settings, element.EditProblemListSelected.Value.ToString());
            if (element.InsertProblemListSelected != null)
                xmlWriter.WriteElementString("InsertProblemListSelected", NAMESPACE_Settings, element.InsertProblemListSelected.Value.ToString());
            if (element.ShowTranscriptionLogSelected != null)
                xmlWriter.WriteElementString("ShowTranscriptionLogSelected", NAMESPACE_Settings, element.ShowTranscriptionLogSelected.Value.ToString());
            if (element.ShowMTNotesSelected != null)
                xmlWriter.WriteElementString("ShowMTNotesSelected", NAMESPACE_Settings, element.ShowMTNotesSelected.Value.ToString());
            if (element.ExplorePersonalFilesSelected != null)
                xmlWriter.WriteElementString("ExplorePersonalFilesSelected", NAMESPACE_Settings, element.ExplorePersonalFilesSelected.Value.ToString());
            if (element.BackupPersonalFilesSelected != null)
                xmlWriter.WriteElementString("BackupPersonalFilesSelected", NAMESPACE_Settings, element.BackupPersonalFilesSelected.Value.ToString());
            if (element.RestorePersonalFilesSelected != null)
                xmlWriter.WriteElementString("RestorePersonalFilesSelected", NAMESPACE_Settings, element.RestorePersonalFilesSelected.Value.ToString());
            if (element.SpellCheckSelected != null)
                xmlWriter.WriteElementString("SpellCheckSelected", NAMESPACE_Settings, element.SpellCheckSelected.Value.ToString());
            if (element.AppendByTIDSelected != null)
                xmlWriter.WriteElementString("AppendByTIDSelected", NAMESPACE_Settings, element.AppendByTIDSelected.Value.ToString());
            if (element.PreviewTranscriptionSelected != null)
                xmlWriter.WriteElementString("PreviewTranscriptionSelected", NAMESPACE_Settings, element.PreviewTranscriptionSelected.Value.ToString());
            if (element.GetCharacterCountSelected != null)
                xmlWriter.WriteElementString("GetCharacterCountSelected", NAMESPACE_Settings, element.GetCharacterCountSelected.Value.ToString());
            if (element.ShowCharacterMapSelected != null)
                xmlWriter.WriteElementString("ShowCharacterMapSelected", NAMESPACE_Settings, element.ShowCharacterMapSelected.Value.ToString());
            if (element.SetDefaultZoomLevelSelected != null)
                xmlWriter.WriteElementString("SetDefaultZoomLevelSelected", NAMESPACE_Settings, element.SetDefaultZoomLevelSelected.Value.ToString());
            if (element.IncreaseZoomLevelSelected != null)
                xmlWriter.WriteElementString("IncreaseZoomLevelSelected", NAMESPACE_Settings, element.IncreaseZoomLevelSelected.Value.ToString());
            if (element.DecreaseZoomLevelSelected != null)
                xmlWriter.WriteElementString("DecreaseZoomLevelSelected", NAMESPACE_Settings, element.DecreaseZoomLevelSelected.Value.ToString());
            if (element.StopDownloadsSelected != null)
                xmlWriter.WriteElementString("StopDownloadsSelected", NAMESPACE_Settings, element.StopDownloadsSelected.Value.ToString());
            if (element.LockTranscriptionSelected != null)
                xmlWriter.WriteElementString("LockTranscriptionSelected", NAMESPACE_Settings, element.LockTranscriptionSelected.Value.ToString());
            if (element.MaximizeEditorSelected != null)
                xmlWriter.WriteElementString("MaximizeEditorSelected", NAMESPACE_Settings, element.MaximizeEditorSelected.Value.ToString());
            // Prefix resolution example: if the caller's element already has NAMESPACE_Settings as
            // its default namespace, the declaration step was skipped and these elements are
            // written unprefixed, such as a plain BoldSelected element. Under an xmlns:Settings
            // binding they carry the Settings: prefix instead. Both forms name the same element in
            // XML terms.
            if (element.BoldSelected != null)
                xmlWriter.WriteElementString("BoldSelected", NAMESPACE_Settings, element.BoldSelected.Value.ToString());
            if (element.ItalicSelected != null)
                xmlWriter.WriteElementString("ItalicSelected", NAMESPACE_Settings, element.ItalicSelected.Value.ToString());
            if (element.UnderlineSelected != null)
                xmlWriter.WriteElementString("UnderlineSelected", NAMESPACE_Settings, element.UnderlineSelected.Value.ToString());
            if (element.StrikeSelected != null)
                xmlWriter.WriteElementString("StrikeSelected", NAMESPACE_Settings, element.StrikeSelected.Value.ToString());
            if (element.SuperscriptSelected != null)
                xmlWriter.WriteElementString("SuperscriptSelected", NAMESPACE_Settings, element.SuperscriptSelected.Value.ToString());
            if (element.SubscriptSelected != null)
                xmlWriter.WriteElementString("SubscriptSelected", NAMESPACE_Settings, element.SubscriptSelected.Value.ToString());
            if (element.RemoveFormatSelected != null)
                xmlWriter.WriteElementString("RemoveFormatSelected", NAMESPACE_Settings, element.RemoveFormatSelected.Value.ToString());
            if (element.NumberedListSelected != null)
                xmlWriter.WriteElementString("NumberedListSelected", NAMESPACE_Settings, element.NumberedListSelected.Value.ToString());
            if (element.BulletedListSelected != null)
                xmlWriter.WriteElementString("BulletedListSelected", NAMESPACE_Settings, element.BulletedListSelected.Value.ToString());
            if (element.IndentSelected != null)
                xmlWriter.WriteElementString("IndentSelected", NAMESPACE_Settings, element.IndentSelected.Value.ToString());
            if (element.OutdentSelected != null)
                xmlWriter.WriteElementString("OutdentSelected", NAMESPACE_Settings, element.OutdentSelected.Value.ToString());
            if (element.AlignLeftSelected != null)
                xmlWriter.WriteElementString("AlignLeftSelected", NAMESPACE_Settings, element.AlignLeftSelected.Value.ToString());
            if (element.AlignCenterSelected != null)
                xmlWriter.WriteElementString("AlignCenterSelected", NAMESPACE_Settings, element.AlignCenterSelected.Value.ToString());
            if (element.AlignRightSelected != null)
                xmlWriter.WriteElementString("AlignRightSelected", NAMESPACE_Settings, element.AlignRightSelected.Value.ToString());
            if (element.AlignJustifySelected != null)
                xmlWriter.WriteElementString("AlignJustifySelected", NAMESPACE_Settings, element.AlignJustifySelected.Value.ToString());
            if (element.ShowGlyphsSelected != null)
                xmlWriter.WriteElementString("ShowGlyphsSelected", NAMESPACE_Settings, element.ShowGlyphsSelected.Value.ToString());
            if (element.SetFontFamilySelected != null)
                xmlWriter.WriteElementString("SetFontFamilySelected", NAMESPACE_Settings, element.SetFontFamilySelected.Value.ToString());
            if (element.SetFontSizeSelected != null)
                xmlWriter.WriteElementString("SetFontSizeSelected", NAMESPACE_Settings, element.SetFontSizeSelected.Value.ToString());
            if (element.SetStyleSelected != null)
                xmlWriter.WriteElementString("SetStyleSelected", NAMESPACE_Settings, element.SetStyleSelected.Value.ToString());
            if (element.SetTextColorSelected != null)
                xmlWriter.WriteElementString("SetTextColorSelected", NAMESPACE_Settings, element.SetTextColorSelected.Value.ToString());
            if (element.SetBackgroundColorSelected != null)
                xmlWriter.WriteElementString("SetBackgroundColorSelected", NAMESPACE_Settings, element.SetBackgroundColorSelected.Value.ToString());
            if (element.SetZoomLevelSelected != null)
                xmlWriter.WriteElementString("SetZoomLevelSelected", NAMESPACE_Settings, element.SetZoomLevelSelected.Value.ToString());
            if (element.InsertPageBreakSelected != null)
                xmlWriter.WriteElementString("InsertPageBreakSelected", NAMESPACE_Settings, element.InsertPageBreakSelected.Value.ToString());
            if (element.InsertHorizontalRuleSelected != null)
                xmlWriter.WriteElementString("InsertHorizontalRuleSelected", NAMESPACE_Settings, element.InsertHorizontalRuleSelected.Value.ToString());
            if (element.EditWithWordSelected != null)
                xmlWriter.WriteElementString("EditWithWordSelected", NAMESPACE_Settings, element.EditWithWordSelected.Value.ToString());
            // These entries follow the same rule as all the others above: one guarded write per
            // member, text from ToString(), omitted when null. Their position after the formatting
            // entries comes only from statement order.
            if (element.InsertTableSelected != null)
                xmlWriter.WriteElementString("InsertTableSelected", NAMESPACE_Settings, element.InsertTableSelected.Value.ToString());
            if (element.ShowTablePropertiesSelected != null)
                xmlWriter.WriteElementString("ShowTablePropertiesSelected", NAMESPACE_Settings, element.ShowTablePropertiesSelected.Value.ToString());
            if (element.DeleteTableSelected != null)
                xmlWriter.WriteElementString("DeleteTableSelected", NAMESPACE_Settings, element.DeleteTableSelected.Value.ToString());
            if (element.ShowCellPropertiesSelected != null)
                xmlWriter.WriteElementString("ShowCellPropertiesSelected", NAMESPACE_Settings, element.ShowCellPropertiesSelected.Value.ToString());
            if (element.DeleteRowSelected != null)
                xmlWriter.WriteElementString("DeleteRowSelected", NAMESPACE_Settings, element.DeleteRowSelected.Value.ToString());
            if (element.InsertRowBeforeSelected != null)
                xmlWriter.WriteElementString("InsertRowBeforeSelected", NAMESPACE_Settings, element.InsertRowBeforeSelected.Value.ToString());
            if (element.InsertRowAfterSelected != null)
                xmlWriter.WriteElementString("InsertRowAfterSelected", NAMESPACE_Settings, element.InsertRowAfterSelected.Value.ToString());
            if (element.DeleteColumnSelected != null)
                xmlWriter.WriteElementString("DeleteColumnSelected", NAMESPACE_Settings, element.DeleteColumnSelected.Value.ToString());
            if (element.InsertColumnBeforeSelected != null)
                xmlWriter.WriteElementString("InsertColumnBeforeSelected", NAMESPACE_Settings, element.InsertColumnBeforeSelected.Value.ToString());
            if (element.InsertColumnAfterSelected != null)
                xmlWriter.WriteElementString("InsertColumnAfterSelected", NAMESPACE_Settings, element.InsertColumnAfterSelected.Value.ToString());
            if (element.DeleteCellSelected != null)
                xmlWriter.WriteElementString("DeleteCellSelected", NAMESPACE_Settings, element.DeleteCellSelected.Value.ToString());
            if (element.MergeCellSelected != null)
                xmlWriter.WriteElementString("MergeCellSelected", NAMESPACE_Settings, element.MergeCellSelected.Value.ToString());
            if (element.MergeCellRightSelected != null)
                xmlWriter.WriteElementString("MergeCellRightSelected", NAMESPACE_Settings, element.MergeCellRightSelected.Value.ToString());
            if (element.MergeCellDownSelected != null)
                xmlWriter.WriteElementString("MergeCellDownSelected", NAMESPACE_Settings, element.MergeCellDownSelected.Value.ToString());
            if (element.SplitCellVerticallySelected != null)
                xmlWriter.WriteElementString("SplitCellVerticallySelected", NAMESPACE_Settings, element.SplitCellVerticallySelected.Value.ToString());
            if (element.SplitCellHorizontallySelected != null)
                xmlWriter.WriteElementString("SplitCellHorizontallySelected", NAMESPACE_Settings, element.SplitCellHorizontallySelected.Value.ToString());
            if (element.InsertCellBeforeSelected != null)
                xmlWriter.WriteElementString("InsertCellBeforeSelected", NAMESPACE_Settings, element.InsertCellBeforeSelected.Value.ToString());
            if (element.InsertCellAfterSelected != null)
                xmlWriter.WriteElementString("InsertCellAfterSelected", NAMESPACE_Settings, element.InsertCellAfterSelected.Value.ToString());
            if (element.ToggleScaytSelected != null)
                xmlWriter.WriteElementString("ToggleScaytSelected", NAMESPACE_Settings, element.ToggleScaytSelected.Value.ToString());
            if (element.SpellCheckOptionsSelected != null)
                xmlWriter.WriteElementString("SpellCheckOptionsSelected", NAMESPACE_Settings, element.SpellCheckOptionsSelected.Value.ToString());
            if (element.ToggleCaseSelected != null)
                xmlWriter.WriteElementString("ToggleCaseSelected", NAMESPACE_Settings, element.ToggleCaseSelected.Value.ToString());
            if (element.DeletePreviousWordSelected != null)
                xmlWriter.WriteElementString("DeletePreviousWordSelected", NAMESPACE_Settings, element.DeletePreviousWordSelected.Value.ToString());
            if (element.DeleteNextWordSelected != null)
                xmlWriter.WriteElementString("DeleteNextWordSelected", NAMESPACE_Settings, element.DeleteNextWordSelected.Value.ToString());
            if (element.FindSelected != null)
                xmlWriter.WriteElementString("FindSelected", NAMESPACE_Settings, element.FindSelected.Value.ToString());
            if (element.ReplaceSelected != null)
                xmlWriter.WriteElementString("ReplaceSelected", NAMESPACE_Settings, element.ReplaceSelected.Value.ToString());
            if (element.SelectAllSelected != null)
                xmlWriter.WriteElementString("SelectAllSelected", NAMESPACE_Settings, element.SelectAllSelected.Value.ToString());
            if (element.UndoSelected != null)
                xmlWriter.WriteElementString("UndoSelected", NAMESPACE_Settings, element.UndoSelected.Value.ToString());
            if (element.RedoSelected != null)
                xmlWriter.WriteElementString("RedoSelected", NAMESPACE_Settings, element.RedoSelected.Value.ToString());
            if (element.CutSelected != null)
                xmlWriter.WriteElementString("CutSelected", NAMESPACE_Settings, element.CutSelected.Value.ToString());
            if (element.CopySelected != null)
                xmlWriter.WriteElementString("CopySelected", NAMESPACE_Settings, element.CopySelected.Value.ToString());
            if (element.PasteSelected != null)
                xmlWriter.WriteElementString("PasteSelected", NAMESPACE_Settings, element.PasteSelected.Value.ToString());
            if (element.ShowShortcutKeyListSelected != null)
                xmlWriter.WriteElementString("ShowShortcutKeyListSelected", NAMESPACE_Settings, element.ShowShortcutKeyListSelected.Value.ToString());
            // Keeping each write on its own guarded statement means the method does not depend on
            // how many members are set. An object with every member null and one with every member
            // set both end with the writer back at the caller's element, ready for the final
            // close.
            if (element.AddSectionSelected != null)
                xmlWriter.WriteElementString("AddSectionSelected", NAMESPACE_Settings, element.AddSectionSelected.Value.ToString());
            if (element.AddSubsectionSelected != null)
                xmlWriter.WriteElementString("AddSubsectionSelected", NAMESPACE_Settings, element.AddSubsectionSelected.Value.ToString());
            if (element.MoveSectionUpSelected != null)
                xmlWriter.WriteElementString("MoveSectionUpSelected", NAMESPACE_Settings, element.MoveSectionUpSelected.Value.ToString());
            if (element.MoveSectionContentUpSelected != null)
                xmlWriter.WriteElementString("MoveSectionContentUpSelected", NAMESPACE_Settings, element.MoveSectionContentUpSelected.Value.ToString());
            if (element.MoveSectionDownSelected != null)
                xmlWriter.WriteElementString("MoveSectionDownSelected", NAMESPACE_Settings, element.MoveSectionDownSelected.Value.ToString());
            if (element.MoveSectionContentDownSelected != null)
                xmlWriter.WriteElementString("MoveSectionContentDownSelected", NAMESPACE_Settings, element.MoveSectionContentDownSelected.Value.ToString());
            if (element.RemoveSectionSelected != null)
                xmlWriter.WriteElementString("RemoveSectionSelected", NAMESPACE_Settings, element.RemoveSectionSelected.Value.ToString());
            if (element.RemoveSectionContentsSelected != null)
                xmlWriter.WriteElementString("RemoveSectionContentsSelected", NAMESPACE_Settings, element.RemoveSectionContentsSelected.Value.ToString());
            if (element.SectionPropertiesSelected != null)
                xmlWriter.WriteElementString("SectionPropertiesSelected", NAMESPACE_Settings, element.SectionPropertiesSelected.Value.ToString());
            if (element.PromoteSectionSelected != null)
                xmlWriter.WriteElementString("PromoteSectionSelected", NAMESPACE_Settings, element.PromoteSectionSelected.Value.ToString());
            if (element.DemoteSectionSelected != null)
                xmlWriter.WriteElementString("DemoteSectionSelected", NAMESPACE_Settings, element.DemoteSectionSelected.Value.ToString());
            if (element.AttachVoiceCursorToEditCursorSelected != null)
                xmlWriter.WriteElementString("AttachVoiceCursorToEditCursorSelected", NAMESPACE_Settings, element.AttachVoiceCursorToEditCursorSelected.Value.ToString());
            if (element.MoveVoiceToEditCursorSelected != null)
                xmlWriter.WriteElementString("MoveVoiceToEditCursorSelected", NAMESPACE_Settings, element.MoveVoiceToEditCursorSelected.Value.ToString());
            if (element.SplitTranscriptionSelected != null)
                xmlWriter.WriteElementString("SplitTranscriptionSelected", NAMESPACE_Settings, element.SplitTranscriptionSelected.Value.ToString());
            if (element.ToggleCorrectionPlaybackSelected != null)
                xmlWriter.WriteElementString("ToggleCorrectionPlaybackSelected", NAMESPACE_Settings, element.ToggleCorrectionPlaybackSelected.Value.ToString());
            if (element.RemoveContentAfterCursorSelected != null)
                xmlWriter.WriteElementString("RemoveContentAfterCursorSelected", NAMESPACE_Settings, element.RemoveContentAfterCursorSelected.Value.ToString());
            if (element.JumpToEditorSelected != null)
                xmlWriter.WriteElementString("JumpToEditorSelected", NAMESPACE_Settings, element.JumpToEditorSelected.Value.ToString());
            if (element.JumpToPatientIDSelected != null)
                xmlWriter.WriteElementString("JumpToPatientIDSelected", NAMESPACE_Settings, element.JumpToPatientIDSelected.Value.ToString());
            if (element.JumpToPatientNameSelected != null)
                xmlWriter.WriteElementString("JumpToPatientNameSelected", NAMESPACE_Settings, element.JumpToPatientNameSelected.Value.ToString());
            if (element.JumpToGenderSelected != null)
                xmlWriter.WriteElementString("JumpToGenderSelected", NAMESPACE_Settings, element.JumpToGenderSelected.Value.ToString());
            if (element.JumpToBirthDateSelected != null)
                xmlWriter.WriteElementString("JumpToBirthDateSelected", NAMESPACE_Settings, element.JumpToBirthDateSelected.Value.ToString());
            if (element.JumpToAppointmentDateSelected != null)
                xmlWriter.WriteElementString("JumpToAppointmentDateSelected", NAMESPACE_Settings, element.JumpToAppointmentDateSelected.Value.ToString());
            if (element.JumpToOrderNumberSelected != null)
                xmlWriter.WriteElementString("JumpToOrderNumberSelected", NAMESPACE_Settings, element.JumpToOrderNumberSelected.Value.ToString());
            if (element.JumpToAuthorSelected != null)
                xmlWriter.WriteElementString("JumpToAuthorSelected", NAMESPACE_Settings, element.JumpToAuthorSelected.Value.ToString());
            if (element.JumpToDocumentTypeSelected != null)
                xmlWriter.WriteElementString("JumpToDocumentTypeSelected", NAMESPACE_Settings, element.JumpToDocumentTypeSelected.Value.ToString());
            if (element.JumpToLocationSelected != null)
                xmlWriter.WriteElementString("JumpToLocationSelected", NAMESPACE_Settings, element.JumpToLocationSelected.Value.ToString());
            if (element.JumpToPatientLetterSelected != null)
                xmlWriter.WriteElementString("JumpToPatientLetterSelected", NAMESPACE_Settings, element.JumpToPatientLetterSelected.Value.ToString());
            // The numbered UserField1 to UserField5 entries are separate members written one by
            // one, not a loop over a collection. A further numbered field needs its own guarded
            // write and literal here.
            if (element.JumpToUserField1Selected != null)
                xmlWriter.WriteElementString("JumpToUserField1Selected", NAMESPACE_Settings, element.JumpToUserField1Selected.Value.ToString());
            if (element.JumpToUserField2Selected != null)
                xmlWriter.WriteElementString("JumpToUserField2Selected", NAMESPACE_Settings, element.JumpToUserField2Selected.Value.ToString());
            if (element.JumpToUserField3Selected != null)
                xmlWriter.WriteElementString("JumpToUserField3Selected", NAMESPACE_Settings, element.JumpToUserField3Selected.Value.ToString());
            if (element.JumpToUserField4Selected != null)
                xmlWriter.WriteElementString("JumpToUserField4Selected", NAMESPACE_Settings, element.JumpToUserField4Selected.Value.ToString());
            if (element.JumpToUserField5Selected != null)
                xmlWriter.WriteElementString("JumpToUserField5Selected", NAMESPACE_Settings, element.JumpToUserField5Selected.Value.ToString());
            if (element.JumpToAssociatesSelected != null)
                xmlWriter.WriteElementString("JumpToAssociatesSelected", NAMESPACE_Settings, element.JumpToAssociatesSelected.Value.ToString());
            if (element.JumpToSignaturesSelected != null)
                xmlWriter.WriteElementString("JumpToSignaturesSelected", NAMESPACE_Settings, element.JumpToSignaturesSelected.Value.ToString());
            if (element.JumpToCommentTagsSelected != null)
                xmlWriter.WriteElementString("JumpToCommentTagsSelected", NAMESPACE_Settings, element.JumpToCommentTagsSelected.Value.ToString());
            if (element.JumpToCommentsSelected != null)
                xmlWriter.WriteElementString("JumpToCommentsSelected", NAMESPACE_Settings, element.JumpToCommentsSelected.Value.ToString());
            if (element.JumpToRatingsSelected != null)
                xmlWriter.WriteElementString("JumpToRatingsSelected", NAMESPACE_Settings, element.JumpToRatingsSelected.Value.ToString());
            // These are the last children written. Anything added after them must still come
            // before the closing WriteEndElement, or it would be written after the caller's
            // element has been closed.
            if (element.FixEditorLagSelected != null)
                xmlWriter.WriteElementString("FixEditorLagSelected", NAMESPACE_Settings, element.FixEditorLagSelected.Value.ToString());
            if (element.ShowDictationDetailsSelected != null)
                xmlWriter.WriteElementString("ShowDictationDetailsSelected", NAMESPACE_Settings, element.ShowDictationDetailsSelected.Value.ToString());
            // This closes the element the caller opened before the call, not one opened in this
            // method. It is reached only if both nested awaits finished without an exception. When
            // no child was written at all, XmlWriter emits the short self-closing form instead of
            // a separate end tag. The element then holds, at most, the xmlns:Settings declaration.
            xmlWriter.WriteEndElement();
        }
    }
}
