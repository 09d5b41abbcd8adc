/*
 * Holds one user's shortcut and shortcut-panel preferences as a flat, logic-free set of nullable
 * values. The parameterless constructor is the only place where values are chosen. It picks
 * ShortcutTypes.Modified for the shortcut set, takes the font size from
 * ShortcutFactory.DEFAULT_FONT_SIZE and sets every bool? flag to false, so a new instance carries
 * no nulls. Every property has a public setter and can be set back to null afterwards, so readers
 * cannot assume a value is present. No member reads another and nothing is validated, so no call
 * order is needed beyond construction.
 */
using Solridex.InScribe.Windows.Shortcuts;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    /// <summary>
    /// A mutable reference type with no Equals or GetHashCode override, so two instances holding
    /// identical values still compare unequal under ==. Holders that share one instance see each
    /// other's writes at once. The class has no base type and is not partial, so this constructor
    /// and property list make up all of its state.
    /// </summary>
    public class ShortcutSettings
    {
        #region Constructors

        /// <summary>
        /// Assigns all 216 properties, so a fresh instance has no nulls. This matters because
        /// default(bool?) and default(double?) are both null, and any property not set here would
        /// start as null rather than false. Values given in an object initializer, such as new
        /// ShortcutSettings { SaveSelected = true }, are applied after this body runs, so they
        /// override these defaults.
        /// </summary>
        public ShortcutSettings()
        {
            // Without this line Shortcuts would start as null, and a reader calling
            // Shortcuts.Value would throw InvalidOperationException.
            this.Shortcuts = ShortcutTypes.Modified;
            // The starting size comes from ShortcutFactory instead of a literal, so this class and
            // the factory share one default value. The value is read each time an instance is
            // constructed.
            FontSize = ShortcutFactory.DEFAULT_FONT_SIZE;
            // From here on every flag starts as false. That is the explicit off state, distinct
            // from null, which callers can still assign later through the public setters.
            DisableShortcutsforRepoolAndInvalidate = false;
            ShowFavorites = false;
            // The Expanded flags start false like the rest. Nothing links them, so any number of
            // them, from none to all six, can later be true at once.
            NavigationSectionExpanded = false;
            EditingSectionExpanded = false;
            FormattingSectionExpanded = false;
            PlaybackSectionExpanded = false;
            AdditionalOptionsSectionExpanded = false;
            JumpSectionExpanded = false;
            // Each Selected flag set from here to the end of the constructor is independent of the
            // others. Nothing enforces that only one is true, so any combination is a valid state
            // for this class.
            MoveToPreviousParagraphSelected = false;
            MoveToNextParagraphSelected = false;
            MoveToNextWordSelected = false;
            MoveToPreviousWordSelected = false;
            MoveToTopOfReportOrSectionSelected = false;
            MoveToBottomOfReportOrSectionSelected = false;
            ScrollToTopOfReportSelected = false;
            ScrollToBottomOfReportSelected = false;
            MoveToStartOfLineSelected = false;
            MoveToEndOfLineSelected = false;
            SelectPreviousParagraphSelected = false;
            SelectNextParagraphSelected = false;
            SelectNextWordSelected = false;
            SelectPreviousWordSelected = false;
            SelectStartOfLineSelected = false;
            SelectEndOfLineSelected = false;
            SaveSelected = false;
            ExitSelected = false;
            CompleteTranscriptionSelected = false;
            ShowPoolSelected = false;
            ShowOptionsSelected = false;
            NewTranscriptionSelected = false;
            MarkForQASelected = false;
            MarkForReviewSelected = false;
            DownloadNextJobSelected = false;
            UploadJobsSelected = false;
            SearchPatientsByIDSelected = false;
            SearchPatientsByNameSelected = false;
            SearchPatientsByFullNameSelected = false;
            SearchAppointmentsByAuthorSelected = false;
            SearchAppointmentsByPatientSelected = false;
            SearchAppointmentsByOrderNumberSelected = false;
            EditPatientSelected = false;
            SelectNextJobSelected = false;
            SelectPreviousJobSelected = false;
            MarkDictationIndexSelected = false;
            JumpToDictationIndexSelected = false;
            ClearDictationIndexSelected = false;
            InvalidateTranscriptionSelected = false;
            RepoolTranscriptionSelected = false;
            ResetPanelSizesSelected = false;
            InsertAuthorSelected = false;
            ListDocumentTypesByDescriptionChangedSelected = false;
            // Setting every flag to false here means a reader sees false, not null, for any flag
            // it never touched. That holds only until someone assigns null explicitly.
            PlaySelected = false;
            PauseSelected = false;
            StopSelected = false;
            RewindSelected = false;
            FastForwardSelected = false;
            RestartDictationSelected = false;
            SetPlaybackRateToNormalSelected = false;
            SetPlaybackRateSelected = false;
            SetPlaybackRateFasterSelected = false;
            SetPlaybackRateSlowerSelected = false;
            SetVolumeSelected = false;
            SetVolumeSofterSelected = false;
            SetVolumeLouderSelected = false;
            InsertDictationIndexSelected = false;
            CopyTranscriptionSelected = false;
            CopyDictationSelected = false;
            CopyDictationAndHeaderSelected = false;
            ViewFeedbackSelected = false;
            JumpSelected = false;
            AddAuthenticatorSelected = false;
            DeleteAuthenticatorSelected = false;
            MoveAuthenticatorUpSelected = false;
            MoveAuthenticatorDownSelected = false;
            DeleteCommentTagSelected = false;
            AddCommentTagSelected = false;
            AddCCSelected = false;
            DeleteCCSelected = false;
            EditCCSelected = false;
            InsertToWhomSelected = false;
            MakeAssociatePrimarySelected = false;
            CreatePatientAssociateSelected = false;
            SearchAssociateByFullNameSelected = false;
            ClearCommentsSelected = false;
            ShowDiscreteDataSelected = false;
            InsertCannedCommentSelected = false;
            InsertAutoTextSelected = false;
            EditDiscreteDataSelected = false;
            DeleteDiscreteDataSelected = false;
            ShowCommentsSelected = false;
            JumpToNextFieldSelected = false;
            ClearRemainingFieldsSelected = false;
            AddQARatingSelected = false;
            RemoveQARatingSelected = false;
            GetDictationTemplatesSelected = false;
            GetDocumentTemplatesSelected = false;
            ViewPriorTranscriptionsSelected = false;
            ShowAutoTextSelected = false;
            EditProblemListSelected = false;
            InsertProblemListSelected = false;
            ShowTranscriptionLogSelected = false;
            ShowMTNotesSelected = false;
            ExplorePersonalFilesSelected = false;
            BackupPersonalFilesSelected = false;
            RestorePersonalFilesSelected = false;
            SpellCheckSelected = false;
            AppendByTIDSelected = false;
            PreviewTranscriptionSelected = false;
            GetCharacterCountSelected = false;
            ShowCharacterMapSelected = false;
            SetDefaultZoomLevelSelected = false;
            IncreaseZoomLevelSelected = false;
            DecreaseZoomLevelSelected = false;
            StopDownloadsSelected = false;
            LockTranscriptionSelected = false;
            MaximizeEditorSelected = false;
            BoldSelected = false;
            ItalicSelected = false;
            UnderlineSelected = false;
            StrikeSelected = false;
            SuperscriptSelected = false;
            SubscriptSelected = false;
            RemoveFormatSelected = false;
            NumberedListSelected = false;
            BulletedListSelected = false;
            IndentSelected = false;
            OutdentSelected = false;
            AlignLeftSelected = false;
            AlignCenterSelected = false;
            AlignRightSelected = false;
            AlignJustifySelected = false;
            ShowGlyphsSelected = false;
            SetFontFamilySelected = false;
            SetFontSizeSelected = false;
            SetStyleSelected = false;
            SetTextColorSelected = false;
            SetBackgroundColorSelected = false;
            SetZoomLevelSelected = false;
            InsertPageBreakSelected = false;
            InsertHorizontalRuleSelected = false;
            EditWithWordSelected = false;
            InsertTableSelected = false;
            ShowTablePropertiesSelected = false;
            DeleteTableSelected = false;
            ShowCellPropertiesSelected = false;
            DeleteRowSelected = false;
            InsertRowBeforeSelected = false;
            InsertRowAfterSelected = false;
            DeleteColumnSelected = false;
            InsertColumnBeforeSelected = false;
            InsertColumnAfterSelected = false;
            DeleteCellSelected = false;
            MergeCellSelected = false;
            MergeCellRightSelected = false;
            MergeCellDownSelected = false;
            SplitCellVerticallySelected = false;
            SplitCellHorizontallySelected = false;
            InsertCellBeforeSelected = false;
            InsertCellAfterSelected = false;
            ToggleScaytSelected = false;
            SpellCheckOptionsSelected = false;
            ToggleCaseSelected = false;
            DeletePreviousWordSelected = false;
            DeleteNextWordSelected = false;
            FindSelected = false;
            ReplaceSelected = false;
            SelectAllSelected = false;
            UndoSelected = false;
            RedoSelected = false;
            CutSelected = false;
            CopySelected = false;
            PasteSelected = false;
            ShowShortcutKeyListSelected = false;
            AddSectionSelected = false;
            AddSubsectionSelected = false;
            MoveSectionUpSelected = false;
            MoveSectionContentUpSelected = false;
            MoveSectionDownSelected = false;
            MoveSectionContentDownSelected = false;
            RemoveSectionSelected = false;
            RemoveSectionContentsSelected = false;
            SectionPropertiesSelected = false;
            PromoteSectionSelected = false;
            DemoteSectionSelected = false;
            AttachVoiceCursorToEditCursorSelected = false;
            MoveVoiceToEditCursorSelected = false;
            SplitTranscriptionSelected = false;
            ToggleCorrectionPlaybackSelected = false;
            RemoveContentAfterCursorSelected = false;
            JumpToEditorSelected = false;
            JumpToPatientIDSelected = false;
            JumpToPatientNameSelected = false;
            JumpToGenderSelected = false;
            JumpToBirthDateSelected = false;
            JumpToAppointmentDateSelected = false;
            JumpToOrderNumberSelected = false;
            JumpToAuthorSelected = false;
            JumpToDocumentTypeSelected = false;
            JumpToLocationSelected = false;
            JumpToPatientLetterSelected = false;
            JumpToUserField1Selected = false;
            JumpToUserField2Selected = false;
            JumpToUserField3Selected = false;
            JumpToUserField4Selected = false;
            JumpToUserField5Selected = false;
            JumpToAssociatesSelected = false;
            JumpToSignaturesSelected = false;
            JumpToCommentTagsSelected = false;
            JumpToCommentsSelected = false;
            JumpToRatingsSelected = false;
            FixEditorLagSelected = false;
            GoToStartSelected = false;
            GoToEndSelected = false;
            // This is the last assignment. The order of the lines above has no effect, because no
            // assignment reads another property, so they can be reordered or regrouped freely.
            ShowDictationDetailsSelected = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The type is nullable even though the constructor fills it, so readers should handle
        /// null. For example, Shortcuts ?? ShortcutTypes.Modified falls back to the same choice the
        /// constructor makes.
        /// </summary>
        public ShortcutTypes? Shortcuts { get; set; }

        #region Standard User Preferences

        /// <summary>
        /// No range is enforced. Zero, negative values, NaN and infinities are all stored as given,
        /// as is null, so any bound must be applied by the code that uses the size.
        /// </summary>
        public double? FontSize { get; set; }
        /// <summary>
        /// Stored separately from RepoolTranscriptionSelected and InvalidateTranscriptionSelected.
        /// This class does not consult it when those flags are read or set, and setting it changes
        /// neither of them.
        /// </summary>
        public bool? DisableShortcutsforRepoolAndInvalidate { get; set; }

        /// <summary>
        /// Like every flag in this class it has three possible states: true, false, and null once a
        /// caller assigns null. The constructor only ever produces false.
        /// </summary>
        public bool? ShowFavorites { get; set; }

        /// <summary>
        /// The Expanded flags form their own group, separate from the Selected flags further down.
        /// Changing one Expanded flag never changes a Selected flag, or the reverse, because no
        /// setter here has a body.
        /// </summary>
        public bool? NavigationSectionExpanded { get; set; }

        public bool? EditingSectionExpanded { get; set; }

        public bool? FormattingSectionExpanded { get; set; }

        public bool? PlaybackSectionExpanded { get; set; }

        public bool? AdditionalOptionsSectionExpanded { get; set; }

        public bool? JumpSectionExpanded { get; set; }

        /// <summary>
        /// Each Selected property is a separate stored flag with no collection or lookup by name
        /// behind it. Code that must visit all of them has to name each property itself or walk
        /// them by reflection.
        /// </summary>
        public bool? MoveToPreviousParagraphSelected { get; set; }

        public bool? MoveToNextParagraphSelected { get; set; }

        public bool? MoveToNextWordSelected { get; set; }

        public bool? MoveToPreviousWordSelected { get; set; }

        public bool? MoveToTopOfReportOrSectionSelected { get; set; }

        public bool? MoveToBottomOfReportOrSectionSelected { get; set; }

        public bool? ScrollToTopOfReportSelected { get; set; }

        public bool? ScrollToBottomOfReportSelected { get; set; }

        public bool? MoveToStartOfLineSelected { get; set; }

        public bool? MoveToEndOfLineSelected { get; set; }

        public bool? SelectPreviousParagraphSelected { get; set; }

        public bool? SelectNextParagraphSelected { get; set; }

        public bool? SelectNextWordSelected { get; set; }

        public bool? SelectPreviousWordSelected { get; set; }

        public bool? SelectStartOfLineSelected { get; set; }

        public bool? SelectEndOfLineSelected { get; set; }

        /// <summary>
        /// A caller that needs a plain bool from this or any sibling flag can write SaveSelected ==
        /// true. That maps both null and false to false and never throws.
        /// </summary>
        public bool? SaveSelected { get; set; }

        public bool? ExitSelected { get; set; }

        public bool? CompleteTranscriptionSelected { get; set; }

        public bool? ShowPoolSelected { get; set; }

        public bool? ShowOptionsSelected { get; set; }

        public bool? NewTranscriptionSelected { get; set; }

        public bool? MarkForQASelected { get; set; }

        public bool? MarkForReviewSelected { get; set; }

        public bool? DownloadNextJobSelected { get; set; }

        public bool? UploadJobsSelected { get; set; }

        public bool? SearchPatientsByIDSelected { get; set; }

        public bool? SearchPatientsByNameSelected { get; set; }

        public bool? SearchPatientsByFullNameSelected { get; set; }

        public bool? SearchAppointmentsByAuthorSelected { get; set; }

        public bool? SearchAppointmentsByPatientSelected { get; set; }

        public bool? SearchAppointmentsByOrderNumberSelected { get; set; }

        public bool? EditPatientSelected { get; set; }

        public bool? SelectNextJobSelected { get; set; }

        public bool? SelectPreviousJobSelected { get; set; }

        public bool? MarkDictationIndexSelected { get; set; }

        public bool? JumpToDictationIndexSelected { get; set; }

        public bool? ClearDictationIndexSelected { get; set; }

        public bool? InvalidateTranscriptionSelected { get; set; }

        public bool? RepoolTranscriptionSelected { get; set; }

        public bool? ResetPanelSizesSelected { get; set; }

        public bool? InsertAuthorSelected { get; set; }

        public bool? ListDocumentTypesByDescriptionChangedSelected { get; set; }

        /// <summary>
        /// Worked example for an instance where PlaySelected was set to null: PlaySelected == true
        /// gives false, PlaySelected.GetValueOrDefault() gives false, PlaySelected != false gives
        /// true, and PlaySelected.Value throws InvalidOperationException. Only the first two agree
        /// with the false the constructor would have stored.
        /// </summary>
        public bool? PlaySelected { get; set; }

        public bool? PauseSelected { get; set; }

        public bool? StopSelected { get; set; }

        public bool? RewindSelected { get; set; }

        public bool? FastForwardSelected { get; set; }

        public bool? RestartDictationSelected { get; set; }

        public bool? SetPlaybackRateToNormalSelected { get; set; }

        public bool? SetPlaybackRateSelected { get; set; }

        public bool? SetPlaybackRateFasterSelected { get; set; }

        public bool? SetPlaybackRateSlowerSelected { get; set; }

        public bool? SetVolumeSelected { get; set; }

        public bool? SetVolumeSofterSelected { get; set; }

        public bool? SetVolumeLouderSelected { get; set; }

        public bool? InsertDictationIndexSelected { get; set; }

        public bool? CopyTranscriptionSelected { get; set; }

        public bool? CopyDictationSelected { get; set; }

        public bool? CopyDictationAndHeaderSelected { get; set; }

        public bool? ViewFeedbackSelected { get; set; }

        /// <summary>
        /// This flag is separate from both the JumpTo flags later in the list and
        /// JumpSectionExpanded. Setting any one of them leaves the others unchanged.
        /// </summary>
        public bool? JumpSelected { get; set; }

        public bool? AddAuthenticatorSelected { get; set; }

        public bool? DeleteAuthenticatorSelected { get; set; }

        public bool? MoveAuthenticatorUpSelected { get; set; }

        public bool? MoveAuthenticatorDownSelected { get; set; }

        public bool? DeleteCommentTagSelected { get; set; }

        public bool? AddCommentTagSelected { get; set; }

        public bool? AddCCSelected { get; set; }

        public bool? DeleteCCSelected { get; set; }

        public bool? EditCCSelected { get; set; }

        public bool? InsertToWhomSelected { get; set; }

        public bool? MakeAssociatePrimarySelected { get; set; }

        public bool? CreatePatientAssociateSelected { get; set; }

        public bool? SearchAssociateByFullNameSelected { get; set; }

        public bool? ClearCommentsSelected { get; set; }

        public bool? ShowDiscreteDataSelected { get; set; }

        public bool? InsertCannedCommentSelected { get; set; }

        public bool? InsertAutoTextSelected { get; set; }

        public bool? EditDiscreteDataSelected { get; set; }

        public bool? DeleteDiscreteDataSelected { get; set; }

        public bool? ShowCommentsSelected { get; set; }

        public bool? JumpToNextFieldSelected { get; set; }

        public bool? ClearRemainingFieldsSelected { get; set; }

        public bool? AddQARatingSelected { get; set; }

        public bool? RemoveQARatingSelected { get; set; }

        public bool? GetDictationTemplatesSelected { get; set; }

        public bool? GetDocumentTemplatesSelected { get; set; }

        public bool? ViewPriorTranscriptionsSelected { get; set; }

        public bool? ShowAutoTextSelected { get; set; }

        public bool? EditProblemListSelected { get; set; }

        public bool? InsertProblemListSelected { get; set; }

        public bool? ShowTranscriptionLogSelected { get; set; }

        public bool? ShowMTNotesSelected { get; set; }

        public bool? ExplorePersonalFilesSelected { get; set; }

        public bool? BackupPersonalFilesSelected { get; set; }

        public bool? RestorePersonalFilesSelected { get; set; }

        /// <summary>
        /// SpellCheckSelected, SpellCheckOptionsSelected and ToggleScaytSelected are three distinct
        /// properties. The class neither derives one from another nor keeps them consistent.
        /// </summary>
        public bool? SpellCheckSelected { get; set; }

        public bool? AppendByTIDSelected { get; set; }

        public bool? PreviewTranscriptionSelected { get; set; }

        public bool? GetCharacterCountSelected { get; set; }

        public bool? ShowCharacterMapSelected { get; set; }

        public bool? SetDefaultZoomLevelSelected { get; set; }

        public bool? IncreaseZoomLevelSelected { get; set; }

        public bool? DecreaseZoomLevelSelected { get; set; }

        public bool? StopDownloadsSelected { get; set; }

        public bool? LockTranscriptionSelected { get; set; }

        public bool? MaximizeEditorSelected { get; set; }

        /// <summary>
        /// An initializer such as new ShortcutSettings { BoldSelected = true } changes only this
        /// flag. The other 215 properties keep the values the constructor gave them.
        /// </summary>
        public bool? BoldSelected { get; set; }

        public bool? ItalicSelected { get; set; }

        public bool? UnderlineSelected { get; set; }

        public bool? StrikeSelected { get; set; }

        public bool? SuperscriptSelected { get; set; }

        public bool? SubscriptSelected { get; set; }

        public bool? RemoveFormatSelected { get; set; }

        public bool? NumberedListSelected { get; set; }

        public bool? BulletedListSelected { get; set; }

        public bool? IndentSelected { get; set; }

        public bool? OutdentSelected { get; set; }

        public bool? AlignLeftSelected { get; set; }

        public bool? AlignCenterSelected { get; set; }

        public bool? AlignRightSelected { get; set; }

        public bool? AlignJustifySelected { get; set; }

        public bool? ShowGlyphsSelected { get; set; }

        public bool? SetFontFamilySelected { get; set; }

        public bool? SetFontSizeSelected { get; set; }

        public bool? SetStyleSelected { get; set; }

        public bool? SetTextColorSelected { get; set; }

        public bool? SetBackgroundColorSelected { get; set; }

        public bool? SetZoomLevelSelected { get; set; }

        public bool? InsertPageBreakSelected { get; set; }

        public bool? InsertHorizontalRuleSelected { get; set; }

        public bool? EditWithWordSelected { get; set; }

        /// <summary>
        /// The table, row, column and cell flags that follow do not depend on this one. The class
        /// allows a cell flag to be true while InsertTableSelected is false.
        /// </summary>
        public bool? InsertTableSelected { get; set; }

        public bool? ShowTablePropertiesSelected { get; set; }

        public bool? DeleteTableSelected { get; set; }

        public bool? ShowCellPropertiesSelected { get; set; }

        public bool? DeleteRowSelected { get; set; }

        public bool? InsertRowBeforeSelected { get; set; }

        public bool? InsertRowAfterSelected { get; set; }

        public bool? DeleteColumnSelected { get; set; }

        public bool? InsertColumnBeforeSelected { get; set; }

        public bool? InsertColumnAfterSelected { get; set; }

        public bool? DeleteCellSelected { get; set; }

        public bool? MergeCellSelected { get; set; }

        public bool? MergeCellRightSelected { get; set; }

        public bool? MergeCellDownSelected { get; set; }

        public bool? SplitCellVerticallySelected { get; set; }

        public bool? SplitCellHorizontallySelected { get; set; }

        public bool? InsertCellBeforeSelected { get; set; }

        public bool? InsertCellAfterSelected { get; set; }

        public bool? ToggleScaytSelected { get; set; }

        public bool? SpellCheckOptionsSelected { get; set; }

        public bool? ToggleCaseSelected { get; set; }

        public bool? DeletePreviousWordSelected { get; set; }

        public bool? DeleteNextWordSelected { get; set; }

        public bool? FindSelected { get; set; }

        public bool? ReplaceSelected { get; set; }

        public bool? SelectAllSelected { get; set; }

        public bool? UndoSelected { get; set; }

        public bool? RedoSelected { get; set; }

        public bool? CutSelected { get; set; }

        /// <summary>
        /// CopySelected is distinct from CopyTranscriptionSelected, CopyDictationSelected and
        /// CopyDictationAndHeaderSelected. None of them is computed from another, so each must be
        /// set on its own.
        /// </summary>
        public bool? CopySelected { get; set; }

        public bool? PasteSelected { get; set; }

        public bool? ShowShortcutKeyListSelected { get; set; }

        public bool? AddSectionSelected { get; set; }

        public bool? AddSubsectionSelected { get; set; }

        public bool? MoveSectionUpSelected { get; set; }

        public bool? MoveSectionContentUpSelected { get; set; }

        public bool? MoveSectionDownSelected { get; set; }

        public bool? MoveSectionContentDownSelected { get; set; }

        public bool? RemoveSectionSelected { get; set; }

        public bool? RemoveSectionContentsSelected { get; set; }

        public bool? SectionPropertiesSelected { get; set; }

        public bool? PromoteSectionSelected { get; set; }

        public bool? DemoteSectionSelected { get; set; }

        public bool? AttachVoiceCursorToEditCursorSelected { get; set; }

        public bool? MoveVoiceToEditCursorSelected { get; set; }

        public bool? SplitTranscriptionSelected { get; set; }

        public bool? ToggleCorrectionPlaybackSelected { get; set; }

        public bool? RemoveContentAfterCursorSelected { get; set; }

        /// <summary>
        /// This starts the JumpTo run, which is stored the same way as every other flag. Reading
        /// one JumpTo flag never changes another, since every getter here is auto-implemented.
        /// </summary>
        public bool? JumpToEditorSelected { get; set; }

        public bool? JumpToPatientIDSelected { get; set; }

        public bool? JumpToPatientNameSelected { get; set; }

        public bool? JumpToGenderSelected { get; set; }

        public bool? JumpToBirthDateSelected { get; set; }

        public bool? JumpToAppointmentDateSelected { get; set; }

        public bool? JumpToOrderNumberSelected { get; set; }

        public bool? JumpToAuthorSelected { get; set; }

        public bool? JumpToDocumentTypeSelected { get; set; }

        public bool? JumpToLocationSelected { get; set; }

        public bool? JumpToPatientLetterSelected { get; set; }

        /// <summary>
        /// JumpToUserField1Selected through JumpToUserField5Selected are five separate properties,
        /// not an indexed array. No index or bound check is involved, and adding a sixth means
        /// adding a new property plus its constructor line.
        /// </summary>
        public bool? JumpToUserField1Selected { get; set; }

        public bool? JumpToUserField2Selected { get; set; }

        public bool? JumpToUserField3Selected { get; set; }

        public bool? JumpToUserField4Selected { get; set; }

        public bool? JumpToUserField5Selected { get; set; }

        public bool? JumpToAssociatesSelected { get; set; }

        public bool? JumpToSignaturesSelected { get; set; }

        public bool? JumpToCommentTagsSelected { get; set; }

        public bool? JumpToCommentsSelected { get; set; }

        public bool? JumpToRatingsSelected { get; set; }

        public bool? FixEditorLagSelected { get; set; }

        public bool? GoToStartSelected { get; set; }

        public bool? GoToEndSelected { get; set; }

        /// <summary>
        /// This is the last property. Any property added after it needs its own assignment in the
        /// constructor, otherwise it starts as null while every other flag starts as false.
        /// </summary>
        public bool? ShowDictationDetailsSelected { get; set; }

        #endregion Standard User Preferences

        #endregion Properties
    }
}
