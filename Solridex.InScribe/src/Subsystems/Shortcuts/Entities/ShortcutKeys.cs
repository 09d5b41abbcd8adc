using System.Windows.Input;

namespace Solridex.InScribe.Subsystems.Shortcuts.Entities
{
    /// <summary>
    /// Holds one KeyGesture per editor action. Every property starts as null and is independent of
    /// the others, so nothing here stops two actions from getting the same gesture; clashes have to
    /// be caught where the gestures are bound. WPF's KeyGesture constructor throws
    /// NotSupportedException for a letter or top-row digit key unless Ctrl, Alt or Windows is held,
    /// and Shift alone is not enough. F1–F24 and numeric keypad keys may stand alone. So "A" or
    /// "Shift+A" cannot be stored, but "Ctrl+A" or "F9" can.
    /// </summary>
    public class ShortcutKeys
    {
        /// <summary>Move to the previous paragraph.</summary>
        public KeyGesture MoveToPreviousParagraph { get; set; }

        /// <summary>Move to next paragraph.</summary>
        public KeyGesture MoveToNextParagraph { get; set; }

        /// <summary>Move to next word.</summary>
        public KeyGesture MoveToNextWord { get; set; }

        /// <summary>Move to previous word.</summary>
        public KeyGesture MoveToPreviousWord { get; set; }

        /// <summary>Move to top of current section, or top of report.</summary>
        public KeyGesture MoveToTopOfReportOrSection { get; set; }

        /// <summary>Move to bottom of current section, or bottom of report.</summary>
        public KeyGesture MoveToBottomOfReportOrSection { get; set; }

        /// <summary>Scroll to the top of the report.</summary>
        public KeyGesture ScrollToTopOfReport { get; set; }

        /// <summary>Scroll to the bottom of the report.</summary>
        public KeyGesture ScrollToBottomOfReport { get; set; }

        /// <summary>Move to start of line.</summary>
        public KeyGesture MoveToStartOfLine { get; set; }

        /// <summary>Move to end of line.</summary>
        public KeyGesture MoveToEndOfLine { get; set; }

        /// <summary>Select from cursor to startof previous paragraph.</summary>
        public KeyGesture SelectPreviousParagraph { get; set; }

        /// <summary>Select from cursor to start of next paragraph.</summary>
        public KeyGesture SelectNextParagraph { get; set; }

        /// <summary>Select from cursor to start of next word.</summary>
        public KeyGesture SelectNextWord { get; set; }

        /// <summary>Select from cursor to start of previous word.</summary>
        public KeyGesture SelectPreviousWord { get; set; }

        /// <summary>Select from cursor to start of line.</summary>
        public KeyGesture SelectStartOfLine { get; set; }

        /// <summary>Select from cursor to end of line.</summary>
        public KeyGesture SelectEndOfLine { get; set; }

        /// <summary>Saves current transcription.</summary>
        public KeyGesture Save { get; set; }

        /// <summary>Exit InScribe.</summary>
        public KeyGesture Exit { get; set; }

        /// <summary>Complete current transcription.</summary>
        public KeyGesture CompleteTranscription { get; set; }

        /// <summary>Toggles workpool open / closed.</summary>
        public KeyGesture ShowPool { get; set; }

        /// <summary>Toggles options dialog open / closed.</summary>
        public KeyGesture ShowOptions { get; set; }

        /// <summary>Starts a new transcription.</summary>
        public KeyGesture NewTranscription { get; set; }

        /// <summary>Marks transcription as requiring QA.</summary>
        public KeyGesture MarkForQA { get; set; }

        /// <summary>Marks transcription as requiring additional editing/review.</summary>
        public KeyGesture MarkForReview { get; set; }

        /// <summary>Downloads the next job.</summary>
        public KeyGesture DownloadNextJob { get; set; }

        /// <summary>Uploads all complete transcriptions in editor.</summary>
        public KeyGesture UploadJobs { get; set; }

        /// <summary>Search the local database for patients by ID.</summary>
        public KeyGesture SearchPatientsByID { get; set; }

        /// <summary>Search the local database for patients by name.</summary>
        public KeyGesture SearchPatientsByName { get; set; }

        /// <summary>Search the local database for patients by full name.</summary>
        public KeyGesture SearchPatientsByFullName { get; set; }

        /// <summary>Search the local database for appointments by author.</summary>
        public KeyGesture SearchAppointmentsByAuthor { get; set; }

        /// <summary>Search the local database for appointments by patient.</summary>
        public KeyGesture SearchAppointmentsByPatient { get; set; }

        /// <summary>Search the local database for appointments by order number.</summary>
        public KeyGesture SearchAppointmentsByOrderNumber { get; set; }

        /// <summary>Allow the user to edit the demographics for the selected patient.</summary>
        public KeyGesture EditPatient { get; set; }

        /// <summary>Clears the letter for select patient demographics.</summary>
        public KeyGesture ClearPatientLetter { get; set; }

        /// <summary>Selects the next job.</summary>
        public KeyGesture SelectNextJob { get; set; }

        /// <summary>Selects the previous job.</summary>
        public KeyGesture SelectPreviousJob { get; set; }

        /// <summary>Save a marking for the voice playback position.</summary>
        public KeyGesture MarkDictationIndex { get; set; }

        /// <summary>Move to the saved bookmark for voice playback position.</summary>
        public KeyGesture JumpToDictationIndex { get; set; }

        /// <summary>Clears markers for voice playback position.</summary>
        public KeyGesture ClearDictationIndex { get; set; }

        /// <summary>Invalidate the currently loaded transcription.</summary>
        public KeyGesture InvalidateTranscription { get; set; }
        public KeyGesture RepoolTranscription { get; set; }

        /// <summary>Reverts panel sizes back to the default settings.</summary>
        public KeyGesture ResetPanelSizes { get; set; }

        /// <summary>Inserts the specified author's name to the report.</summary>
        public KeyGesture InsertAuthor { get; set; }

        /// <summary>List the document type(s) who description has changed.</summary>
        public KeyGesture ListDocumentTypesByDescriptionChanged { get; set; }
        /// <summary>
        /// The playback gestures from here to SetVolumeLouder are separate properties.
        /// SetPlaybackRate and SetVolume share no value with their Faster/Slower or Softer/Louder
        /// neighbours, and assigning one leaves the others unchanged.
        /// </summary>
        public KeyGesture Play { get; set; }
        public KeyGesture Pause { get; set; }
        public KeyGesture Stop { get; set; }
        public KeyGesture Rewind { get; set; }
        public KeyGesture FastForward { get; set; }
        public KeyGesture RestartDictation { get; set; }
        public KeyGesture SetPlaybackRateToNormal { get; set; }
        public KeyGesture SetPlaybackRate { get; set; }
        public KeyGesture SetPlaybackRateFaster { get; set; }
        public KeyGesture SetPlaybackRateSlower { get; set; }
        public KeyGesture SetVolume { get; set; }
        public KeyGesture SetVolumeSofter { get; set; }
        public KeyGesture SetVolumeLouder { get; set; }
        public KeyGesture InsertDictationIndex { get; set; }
        public KeyGesture CopyTranscription { get; set; }
        public KeyGesture CopyDictation { get; set; }
        public KeyGesture CopyDictationAndHeader { get; set; }
        public KeyGesture ViewFeedback { get; set; }
        public KeyGesture Jump { get; set; }
        public KeyGesture AddAuthenticator { get; set; }
        public KeyGesture DeleteAuthenticator { get; set; }
        public KeyGesture MoveAuthenticatorUp { get; set; }
        public KeyGesture MoveAuthenticatorDown { get; set; }
        public KeyGesture DeleteCommentTag { get; set; }
        public KeyGesture AddCommentTag { get; set; }
        public KeyGesture AddCC { get; set; }
        public KeyGesture DeleteCC { get; set; }
        public KeyGesture EditCC { get; set; }
        public KeyGesture InsertToWhom { get; set; }
        public KeyGesture MakeAssociatePrimary { get; set; }
        public KeyGesture CreatePatientAssociate { get; set; }
        public KeyGesture SearchAssociateByFullName { get; set; }
        public KeyGesture ClearComments { get; set; }
        public KeyGesture ShowDiscreteData { get; set; }
        public KeyGesture InsertCannedComment { get; set; }
        public KeyGesture InsertAutoText { get; set; }
        public KeyGesture EditDiscreteData { get; set; }
        public KeyGesture DeleteDiscreteData { get; set; }
        public KeyGesture ShowComments { get; set; }
        public KeyGesture JumpToNextField { get; set; }
        public KeyGesture ClearRemainingFields { get; set; }
        public KeyGesture AddQARating { get; set; }
        public KeyGesture RemoveQARating { get; set; }
        public KeyGesture GetDictationTemplates { get; set; }
        public KeyGesture GetDocumentTemplates { get; set; }
        public KeyGesture ViewPriorTranscriptions { get; set; }
        public KeyGesture ShowAutoText { get; set; }
        public KeyGesture EditProblemList { get; set; }
        public KeyGesture InsertProblemList { get; set; }
        public KeyGesture ShowTranscriptionLog { get; set; }
        public KeyGesture ShowMTNotes { get; set; }
        public KeyGesture ExplorePersonalFiles { get; set; }
        public KeyGesture BackupPersonalFiles { get; set; }
        public KeyGesture RestorePersonalFiles { get; set; }
        public KeyGesture SpellCheck { get; set; }
        public KeyGesture AppendByTID { get; set; }
        public KeyGesture PreviewTranscription { get; set; }
        public KeyGesture GetCharacterCount { get; set; }
        public KeyGesture ShowCharacterMap { get; set; }
        /// <summary>
        /// These three zoom gestures are independent of SetZoomLevel further down; binding one does
        /// not bind the others.
        /// </summary>
        public KeyGesture SetDefaultZoomLevel { get; set; }
        public KeyGesture IncreaseZoomLevel { get; set; }
        public KeyGesture DecreaseZoomLevel { get; set; }
        public KeyGesture StopDownloads { get; set; }
        public KeyGesture LockTranscription { get; set; }
        public KeyGesture MaximizeEditor { get; set; }
        public KeyGesture Bold { get; set; }
        public KeyGesture Italic { get; set; }
        public KeyGesture Underline { get; set; }
        public KeyGesture Strike { get; set; }
        public KeyGesture Superscript { get; set; }
        public KeyGesture Subscript { get; set; }
        public KeyGesture RemoveFormat { get; set; }
        public KeyGesture NumberedList { get; set; }
        public KeyGesture BulletedList { get; set; }
        public KeyGesture Indent { get; set; }
        public KeyGesture Outdent { get; set; }
        public KeyGesture AlignLeft { get; set; }
        public KeyGesture AlignCenter { get; set; }
        public KeyGesture AlignRight { get; set; }
        public KeyGesture AlignJustify { get; set; }
        public KeyGesture ShowGlyphs { get; set; }
        public KeyGesture SetFontFamily { get; set; }
        public KeyGesture SetFontSize { get; set; }
        public KeyGesture SetStyle { get; set; }
        public KeyGesture SetTextColor { get; set; }
        public KeyGesture SetBackgroundColor { get; set; }
        public KeyGesture SetZoomLevel { get; set; }
        public KeyGesture InsertPageBreak { get; set; }
        public KeyGesture InsertHorizontalRule { get; set; }
        public KeyGesture EditWithWord { get; set; }
        public KeyGesture InsertTable { get; set; }
        public KeyGesture ShowTableProperties { get; set; }
        public KeyGesture DeleteTable { get; set; }
        public KeyGesture ShowCellProperties { get; set; }
        public KeyGesture DeleteRow { get; set; }
        public KeyGesture InsertRowBefore { get; set; }
        public KeyGesture InsertRowAfter { get; set; }
        public KeyGesture DeleteColumn { get; set; }
        public KeyGesture InsertColumnBefore { get; set; }
        public KeyGesture InsertColumnAfter { get; set; }
        public KeyGesture DeleteCell { get; set; }
        public KeyGesture MergeCell { get; set; }
        public KeyGesture MergeCellRight { get; set; }
        public KeyGesture MergeCellDown { get; set; }
        public KeyGesture SplitCellVertically { get; set; }
        public KeyGesture SplitCellHorizontally { get; set; }
        public KeyGesture InsertCellBefore { get; set; }
        public KeyGesture InsertCellAfter { get; set; }
        public KeyGesture ToggleScayt { get; set; }
        public KeyGesture SpellCheckOptions { get; set; }
        public KeyGesture ToggleCase { get; set; }
        /// <summary>
        /// A WPF text box already handles Ctrl+Backspace and Ctrl+Delete for these two actions, so
        /// the same caveat applies as for the formatting gestures.
        /// </summary>
        public KeyGesture DeletePreviousWord { get; set; }
        public KeyGesture DeleteNextWord { get; set; }
        /// <summary>
        /// Find through Paste share names with WPF ApplicationCommands. Their default gestures
        /// (Ctrl+F, Ctrl+H, Ctrl+A, Ctrl+Z, Ctrl+Y, Ctrl+X, Ctrl+C, Ctrl+V) are answered by text
        /// controls on their own. A value here is only data, and those defaults stay active unless
        /// they are removed where the gestures are bound.
        /// </summary>
        public KeyGesture Find { get; set; }
        public KeyGesture Replace { get; set; }
        public KeyGesture SelectAll { get; set; }
        public KeyGesture Undo { get; set; }
        public KeyGesture Redo { get; set; }
        public KeyGesture Cut { get; set; }
        public KeyGesture Copy { get; set; }
        public KeyGesture Paste { get; set; }
        public KeyGesture ShowShortcutKeyList { get; set; }
        public KeyGesture AddSection { get; set; }
        public KeyGesture AddSubsection { get; set; }
        public KeyGesture MoveSectionUp { get; set; }
        public KeyGesture MoveSectionContentUp { get; set; }
        public KeyGesture MoveSectionDown { get; set; }
        public KeyGesture MoveSectionContentDown { get; set; }
        public KeyGesture RemoveSection { get; set; }
        public KeyGesture RemoveSectionContents { get; set; }
        public KeyGesture SectionProperties { get; set; }
        public KeyGesture PromoteSection { get; set; }
        public KeyGesture DemoteSection { get; set; }
        public KeyGesture AttachVoiceCursorToEditCursor { get; set; }
        public KeyGesture MoveVoiceToEditCursor { get; set; }
        public KeyGesture SplitTranscription { get; set; }
        public KeyGesture ToggleCorrectionPlayback { get; set; }
        public KeyGesture RemoveContentAfterCursor { get; set; }
        public KeyGesture FindExistingTranscription { get; set; }
        /// <summary>
        /// The five user-field jumps are fixed, numbered properties, so a sixth field needs a new
        /// property rather than an index.
        /// </summary>
        public KeyGesture JumpToEditor { get; set; }
        public KeyGesture JumpToPatientID { get; set; }
        public KeyGesture JumpToPatientName { get; set; }
        public KeyGesture JumpToGender { get; set; }
        public KeyGesture JumpToBirthDate { get; set; }
        public KeyGesture JumpToAppointmentDate { get; set; }
        public KeyGesture JumpToOrderNumber { get; set; }
        public KeyGesture JumpToAuthor { get; set; }
        public KeyGesture JumpToDocumentType { get; set; }
        public KeyGesture JumpToLocation { get; set; }
        public KeyGesture JumpToPatientLetter { get; set; }
        public KeyGesture JumpToUserField1 { get; set; }
        public KeyGesture JumpToUserField2 { get; set; }
        public KeyGesture JumpToUserField3 { get; set; }
        public KeyGesture JumpToUserField4 { get; set; }
        public KeyGesture JumpToUserField5 { get; set; }
        public KeyGesture JumpToAssociates { get; set; }
        public KeyGesture JumpToSignatures { get; set; }
        public KeyGesture JumpToCommentTags { get; set; }
        public KeyGesture JumpToComments { get; set; }
        public KeyGesture JumpToRatings { get; set; }
        public KeyGesture FixEditorLag { get; set; }
        /// <summary>
        /// GoToStart and GoToEnd are separate from the move and scroll gestures for the top and
        /// bottom of the report above, and each can carry its own gesture.
        /// </summary>
        public KeyGesture GoToStart { get; set; }
        public KeyGesture GoToEnd { get; set; }
        public KeyGesture ShowDictationDetails { get; set; }
    }
}
