/*
 * Holds the shortcut list's settings for binding: a nullable scheme value, a nullable font size,
 * several nullable option and section-expansion flags, and a long run of nullable bools named
 * after commands. Every backing field starts null, so a fresh instance reports each setting as
 * unset rather than false. Setters compare with lifted != and, only on a change, raise
 * PropertyChanged with the property's own name through the private OnPropertyChanged. There is no
 * bulk update, so loading a saved set fires one event per property whose value changes.
 */
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The shortcut key list's settings: the scheme, the list font size, favourites, which sections
    /// are expanded and one flag per command picked as a favourite.
    /// </summary>
    public class ShortcutSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields: all nullable and none initialised, so each starts null until its
        /// property is set.
        /// </summary>
        private ShortcutTypes? _Shortcuts;
        private double? _FontSize;
        private bool? _DisableShortcutsforRepoolAndInvalidate;
        /// <summary>
        /// The six fields from here are view-state flags: ShowFavorites plus one per expandable
        /// section.
        /// </summary>
        private bool? _ShowFavorites;
        private bool? _NavigationSectionExpanded;
        private bool? _EditingSectionExpanded;
        private bool? _FormattingSectionExpanded;
        private bool? _PlaybackSectionExpanded;
        private bool? _AdditionalOptionsSectionExpanded;
        private bool? _JumpSectionExpanded;
        /// <summary>
        /// From here each field is named after a command and pairs with the property of the same
        /// name without the underscore.
        /// </summary>
        private bool? _MoveToPreviousParagraphSelected;
        private bool? _MoveToNextParagraphSelected;
        private bool? _MoveToNextWordSelected;
        private bool? _MoveToPreviousWordSelected;
        private bool? _MoveToTopOfReportOrSectionSelected;
        private bool? _MoveToBottomOfReportOrSectionSelected;
        private bool? _ScrollToTopOfReportSelected;
        private bool? _ScrollToBottomOfReportSelected;
        private bool? _MoveToStartOfLineSelected;
        private bool? _MoveToEndOfLineSelected;
        private bool? _SelectPreviousParagraphSelected;
        private bool? _SelectNextParagraphSelected;
        private bool? _SelectNextWordSelected;
        private bool? _SelectPreviousWordSelected;
        private bool? _SelectStartOfLineSelected;
        private bool? _SelectEndOfLineSelected;
        private bool? _SaveSelected;
        private bool? _ExitSelected;
        private bool? _CompleteTranscriptionSelected;
        private bool? _ShowPoolSelected;
        private bool? _ShowOptionsSelected;
        private bool? _NewTranscriptionSelected;
        private bool? _MarkForQASelected;
        private bool? _MarkForReviewSelected;
        private bool? _DownloadNextJobSelected;
        private bool? _UploadJobsSelected;
        private bool? _SearchPatientsByIDSelected;
        private bool? _SearchPatientsByNameSelected;
        private bool? _SearchPatientsByFullNameSelected;
        private bool? _SearchAppointmentsByAuthorSelected;
        private bool? _SearchAppointmentsByPatientSelected;
        private bool? _SearchAppointmentsByOrderNumberSelected;
        private bool? _EditPatientSelected;
        private bool? _SelectNextJobSelected;
        private bool? _SelectPreviousJobSelected;
        private bool? _MarkDictationIndexSelected;
        private bool? _JumpToDictationIndexSelected;
        private bool? _ClearDictationIndexSelected;
        private bool? _InvalidateTranscriptionSelected;
        private bool? _RepoolTranscriptionSelected;
        private bool? _ResetPanelSizesSelected;
        private bool? _InsertAuthorSelected;
        private bool? _ListDocumentTypesByDescriptionChangedSelected;
        private bool? _PlaySelected;
        private bool? _PauseSelected;
        private bool? _StopSelected;
        private bool? _RewindSelected;
        private bool? _FastForwardSelected;
        private bool? _RestartDictationSelected;
        private bool? _SetPlaybackRateToNormalSelected;
        private bool? _SetPlaybackRateSelected;
        private bool? _SetPlaybackRateFasterSelected;
        private bool? _SetPlaybackRateSlowerSelected;
        private bool? _SetVolumeSelected;
        private bool? _SetVolumeSofterSelected;
        private bool? _SetVolumeLouderSelected;
        private bool? _InsertDictationIndexSelected;
        private bool? _CopyTranscriptionSelected;
        private bool? _CopyDictationSelected;
        private bool? _CopyDictationAndHeaderSelected;
        private bool? _ViewFeedbackSelected;
        private bool? _JumpSelected;
        private bool? _AddAuthenticatorSelected;
        private bool? _DeleteAuthenticatorSelected;
        private bool? _MoveAuthenticatorUpSelected;
        private bool? _MoveAuthenticatorDownSelected;
        private bool? _DeleteCommentTagSelected;
        private bool? _AddCommentTagSelected;
        private bool? _AddCCSelected;
        private bool? _DeleteCCSelected;
        private bool? _EditCCSelected;
        private bool? _InsertToWhomSelected;
        private bool? _MakeAssociatePrimarySelected;
        private bool? _CreatePatientAssociateSelected;
        private bool? _SearchAssociateByFullNameSelected;
        private bool? _ClearCommentsSelected;
        private bool? _ShowDiscreteDataSelected;
        private bool? _InsertCannedCommentSelected;
        private bool? _InsertAutoTextSelected;
        private bool? _EditDiscreteDataSelected;
        private bool? _DeleteDiscreteDataSelected;
        private bool? _ShowCommentsSelected;
        private bool? _JumpToNextFieldSelected;
        private bool? _ClearRemainingFieldsSelected;
        private bool? _AddQARatingSelected;
        private bool? _RemoveQARatingSelected;
        private bool? _GetDictationTemplatesSelected;
        private bool? _GetDocumentTemplatesSelected;
        private bool? _ViewPriorTranscriptionsSelected;
        private bool? _ShowAutoTextSelected;
        private bool? _EditProblemListSelected;
        private bool? _InsertProblemListSelected;
        private bool? _ShowTranscriptionLogSelected;
        private bool? _ShowMTNotesSelected;
        private bool? _ExplorePersonalFilesSelected;
        private bool? _BackupPersonalFilesSelected;
        private bool? _RestorePersonalFilesSelected;
        private bool? _SpellCheckSelected;
        private bool? _AppendByTIDSelected;
        private bool? _PreviewTranscriptionSelected;
        private bool? _GetCharacterCountSelected;
        private bool? _ShowCharacterMapSelected;
        private bool? _SetDefaultZoomLevelSelected;
        private bool? _IncreaseZoomLevelSelected;
        private bool? _DecreaseZoomLevelSelected;
        private bool? _StopDownloadsSelected;
        private bool? _LockTranscriptionSelected;
        private bool? _MaximizeEditorSelected;
        private bool? _BoldSelected;
        private bool? _ItalicSelected;
        private bool? _UnderlineSelected;
        private bool? _StrikeSelected;
        private bool? _SuperscriptSelected;
        private bool? _SubscriptSelected;
        private bool? _RemoveFormatSelected;
        private bool? _NumberedListSelected;
        private bool? _BulletedListSelected;
        private bool? _IndentSelected;
        private bool? _OutdentSelected;
        private bool? _AlignLeftSelected;
        private bool? _AlignCenterSelected;
        private bool? _AlignRightSelected;
        private bool? _AlignJustifySelected;
        private bool? _ShowGlyphsSelected;
        private bool? _SetFontFamilySelected;
        private bool? _SetFontSizeSelected;
        private bool? _SetStyleSelected;
        private bool? _SetTextColorSelected;
        private bool? _SetBackgroundColorSelected;
        private bool? _SetZoomLevelSelected;
        private bool? _InsertPageBreakSelected;
        private bool? _InsertHorizontalRuleSelected;
        private bool? _EditWithWordSelected;
        private bool? _InsertTableSelected;
        private bool? _ShowTablePropertiesSelected;
        private bool? _DeleteTableSelected;
        private bool? _ShowCellPropertiesSelected;
        private bool? _DeleteRowSelected;
        private bool? _InsertRowBeforeSelected;
        private bool? _InsertRowAfterSelected;
        private bool? _DeleteColumnSelected;
        private bool? _InsertColumnBeforeSelected;
        private bool? _InsertColumnAfterSelected;
        private bool? _DeleteCellSelected;
        private bool? _MergeCellSelected;
        private bool? _MergeCellRightSelected;
        private bool? _MergeCellDownSelected;
        private bool? _SplitCellVerticallySelected;
        private bool? _SplitCellHorizontallySelected;
        private bool? _InsertCellBeforeSelected;
        private bool? _InsertCellAfterSelected;
        private bool? _ToggleScaytSelected;
        private bool? _SpellCheckOptionsSelected;
        private bool? _ToggleCaseSelected;
        private bool? _DeletePreviousWordSelected;
        private bool? _DeleteNextWordSelected;
        private bool? _FindSelected;
        private bool? _ReplaceSelected;
        private bool? _SelectAllSelected;
        private bool? _UndoSelected;
        private bool? _RedoSelected;
        private bool? _CutSelected;
        private bool? _CopySelected;
        private bool? _PasteSelected;
        private bool? _ShowShortcutKeyListSelected;
        private bool? _AddSectionSelected;
        private bool? _AddSubsectionSelected;
        private bool? _MoveSectionUpSelected;
        private bool? _MoveSectionContentUpSelected;
        private bool? _MoveSectionDownSelected;
        private bool? _MoveSectionContentDownSelected;
        private bool? _RemoveSectionSelected;
        private bool? _RemoveSectionContentsSelected;
        private bool? _SectionPropertiesSelected;
        private bool? _PromoteSectionSelected;
        private bool? _DemoteSectionSelected;
        private bool? _AttachVoiceCursorToEditCursorSelected;
        private bool? _MoveVoiceToEditCursorSelected;
        private bool? _SplitTranscriptionSelected;
        private bool? _ToggleCorrectionPlaybackSelected;
        private bool? _RemoveContentAfterCursorSelected;
        private bool? _JumpToEditorSelected;
        private bool? _JumpToPatientIDSelected;
        private bool? _JumpToPatientNameSelected;
        private bool? _JumpToGenderSelected;
        private bool? _JumpToBirthDateSelected;
        private bool? _JumpToAppointmentDateSelected;
        private bool? _JumpToOrderNumberSelected;
        private bool? _JumpToAuthorSelected;
        private bool? _JumpToDocumentTypeSelected;
        private bool? _JumpToLocationSelected;
        private bool? _JumpToPatientLetterSelected;
        private bool? _JumpToUserField1Selected;
        private bool? _JumpToUserField2Selected;
        private bool? _JumpToUserField3Selected;
        private bool? _JumpToUserField4Selected;
        private bool? _JumpToUserField5Selected;
        private bool? _JumpToAssociatesSelected;
        private bool? _JumpToSignaturesSelected;
        private bool? _JumpToCommentTagsSelected;
        private bool? _JumpToCommentsSelected;
        private bool? _JumpToRatingsSelected;
        private bool? _FixEditorLagSelected;
        private bool? _GoToStartSelected;
        private bool? _GoToEndSelected;
        private bool? _ShowDictationDetailsSelected;

        /// <summary>
        /// Nullable, so null is distinct from every ShortcutTypes value; null to a value notifies,
        /// and the same value again does not.
        /// </summary>
        public ShortcutTypes? Shortcuts
        {
            get { return _Shortcuts; }
            set
            {
                if (_Shortcuts != value)
                {
                    _Shortcuts = value;
                    OnPropertyChanged(nameof(Shortcuts));
                }
            }
        }

        /// <summary>
        /// Double comparison: NaN != NaN is true, so assigning NaN over NaN raises again, while
        /// 12.0 over 12.0 raises nothing.
        /// </summary>
        public double? FontSize
        {
            get { return _FontSize; }
            set
            {
                if (_FontSize != value)
                {
                    _FontSize = value;
                    OnPropertyChanged(nameof(FontSize));
                }
            }
        }

        /// <summary>
        /// nameof yields the exact name with lowercase "for", so bindings must use
        /// DisableShortcutsforRepoolAndInvalidate as written.
        /// </summary>
        public bool? DisableShortcutsforRepoolAndInvalidate
        {
            get { return _DisableShortcutsforRepoolAndInvalidate; }
            set
            {
                if (_DisableShortcutsforRepoolAndInvalidate != value)
                {
                    _DisableShortcutsforRepoolAndInvalidate = value;
                    OnPropertyChanged(nameof(DisableShortcutsforRepoolAndInvalidate));
                }
            }
        }

        /// <summary>
        /// Three states: null on a new instance, then true or false; each move between them
        /// notifies once.
        /// </summary>
        public bool? ShowFavorites
        {
            get { return _ShowFavorites; }
            set
            {
                if (_ShowFavorites != value)
                {
                    _ShowFavorites = value;
                    OnPropertyChanged(nameof(ShowFavorites));
                }
            }
        }

        /// <summary>
        /// NavigationSectionExpanded and the five section flags below are separate fields;
        /// expanding one never collapses another.
        /// </summary>
        public bool? NavigationSectionExpanded
        {
            get { return _NavigationSectionExpanded; }
            set
            {
                if (_NavigationSectionExpanded != value)
                {
                    _NavigationSectionExpanded = value;
                    OnPropertyChanged(nameof(NavigationSectionExpanded));
                }
            }
        }

        /// <summary>
        /// EditingSectionExpanded: null to true notifies, and true to true is skipped by the !=
        /// check.
        /// </summary>
        public bool? EditingSectionExpanded
        {
            get { return _EditingSectionExpanded; }
            set
            {
                if (_EditingSectionExpanded != value)
                {
                    _EditingSectionExpanded = value;
                    OnPropertyChanged(nameof(EditingSectionExpanded));
                }
            }
        }

        /// <summary>
        /// FormattingSectionExpanded reads null until first set, so a view treating null as
        /// collapsed sees no difference until then.
        /// </summary>
        public bool? FormattingSectionExpanded
        {
            get { return _FormattingSectionExpanded; }
            set
            {
                if (_FormattingSectionExpanded != value)
                {
                    _FormattingSectionExpanded = value;
                    OnPropertyChanged(nameof(FormattingSectionExpanded));
                }
            }
        }

        /// <summary>
        /// PlaybackSectionExpanded: clearing it back to null counts as a change and raises
        /// PropertyChanged.
        /// </summary>
        public bool? PlaybackSectionExpanded
        {
            get { return _PlaybackSectionExpanded; }
            set
            {
                if (_PlaybackSectionExpanded != value)
                {
                    _PlaybackSectionExpanded = value;
                    OnPropertyChanged(nameof(PlaybackSectionExpanded));
                }
            }
        }

        /// <summary>
        /// AdditionalOptionsSectionExpanded stores only its own state; toggling false to true to
        /// false fires two events.
        /// </summary>
        public bool? AdditionalOptionsSectionExpanded
        {
            get { return _AdditionalOptionsSectionExpanded; }
            set
            {
                if (_AdditionalOptionsSectionExpanded != value)
                {
                    _AdditionalOptionsSectionExpanded = value;
                    OnPropertyChanged(nameof(AdditionalOptionsSectionExpanded));
                }
            }
        }

        /// <summary>
        /// JumpSectionExpanded is the last of the expansion flags; its value is independent of
        /// JumpSelected further down.
        /// </summary>
        public bool? JumpSectionExpanded
        {
            get { return _JumpSectionExpanded; }
            set
            {
                if (_JumpSectionExpanded != value)
                {
                    _JumpSectionExpanded = value;
                    OnPropertyChanged(nameof(JumpSectionExpanded));
                }
            }
        }

        /// <summary>
        /// null to true raises PropertyChanged("MoveToPreviousParagraphSelected"); assigning true
        /// again changes nothing and raises nothing.
        /// </summary>
        public bool? MoveToPreviousParagraphSelected
        {
            get { return _MoveToPreviousParagraphSelected; }
            set
            {
                if (_MoveToPreviousParagraphSelected != value)
                {
                    _MoveToPreviousParagraphSelected = value;
                    OnPropertyChanged(nameof(MoveToPreviousParagraphSelected));
                }
            }
        }

        /// <summary>
        /// A new instance reads null; the first assignment of false still notifies because null
        /// differs from false.
        /// </summary>
        public bool? MoveToNextParagraphSelected
        {
            get { return _MoveToNextParagraphSelected; }
            set
            {
                if (_MoveToNextParagraphSelected != value)
                {
                    _MoveToNextParagraphSelected = value;
                    OnPropertyChanged(nameof(MoveToNextParagraphSelected));
                }
            }
        }

        /// <summary>
        /// Moving true to null is a change too, so clearing this flag also reaches bound views.
        /// </summary>
        public bool? MoveToNextWordSelected
        {
            get { return _MoveToNextWordSelected; }
            set
            {
                if (_MoveToNextWordSelected != value)
                {
                    _MoveToNextWordSelected = value;
                    OnPropertyChanged(nameof(MoveToNextWordSelected));
                }
            }
        }

        /// <summary>
        /// Separate from MoveToNextWordSelected; setting one leaves the other's field untouched.
        /// </summary>
        public bool? MoveToPreviousWordSelected
        {
            get { return _MoveToPreviousWordSelected; }
            set
            {
                if (_MoveToPreviousWordSelected != value)
                {
                    _MoveToPreviousWordSelected = value;
                    OnPropertyChanged(nameof(MoveToPreviousWordSelected));
                }
            }
        }

        /// <summary>
        /// false to true to false fires two events; a second false fires none.
        /// </summary>
        public bool? MoveToTopOfReportOrSectionSelected
        {
            get { return _MoveToTopOfReportOrSectionSelected; }
            set
            {
                if (_MoveToTopOfReportOrSectionSelected != value)
                {
                    _MoveToTopOfReportOrSectionSelected = value;
                    OnPropertyChanged(nameof(MoveToTopOfReportOrSectionSelected));
                }
            }
        }

        /// <summary>
        /// The event name comes from nameof, so it always matches
        /// MoveToBottomOfReportOrSectionSelected exactly.
        /// </summary>
        public bool? MoveToBottomOfReportOrSectionSelected
        {
            get { return _MoveToBottomOfReportOrSectionSelected; }
            set
            {
                if (_MoveToBottomOfReportOrSectionSelected != value)
                {
                    _MoveToBottomOfReportOrSectionSelected = value;
                    OnPropertyChanged(nameof(MoveToBottomOfReportOrSectionSelected));
                }
            }
        }

        /// <summary>
        /// A binding that shows null as unchecked sees no visible change going null to false, yet
        /// the event still fires.
        /// </summary>
        public bool? ScrollToTopOfReportSelected
        {
            get { return _ScrollToTopOfReportSelected; }
            set
            {
                if (_ScrollToTopOfReportSelected != value)
                {
                    _ScrollToTopOfReportSelected = value;
                    OnPropertyChanged(nameof(ScrollToTopOfReportSelected));
                }
            }
        }

        /// <summary>
        /// ScrollToBottomOfReportSelected is stored apart from ScrollToTopOfReportSelected; both
        /// can be true at once.
        /// </summary>
        public bool? ScrollToBottomOfReportSelected
        {
            get { return _ScrollToBottomOfReportSelected; }
            set
            {
                if (_ScrollToBottomOfReportSelected != value)
                {
                    _ScrollToBottomOfReportSelected = value;
                    OnPropertyChanged(nameof(ScrollToBottomOfReportSelected));
                }
            }
        }

        /// <summary>
        /// Setting true when the field already holds true returns without raising PropertyChanged.
        /// </summary>
        public bool? MoveToStartOfLineSelected
        {
            get { return _MoveToStartOfLineSelected; }
            set
            {
                if (_MoveToStartOfLineSelected != value)
                {
                    _MoveToStartOfLineSelected = value;
                    OnPropertyChanged(nameof(MoveToStartOfLineSelected));
                }
            }
        }

        /// <summary>
        /// Starts null; true, false and null are all distinct values for the != check.
        /// </summary>
        public bool? MoveToEndOfLineSelected
        {
            get { return _MoveToEndOfLineSelected; }
            set
            {
                if (_MoveToEndOfLineSelected != value)
                {
                    _MoveToEndOfLineSelected = value;
                    OnPropertyChanged(nameof(MoveToEndOfLineSelected));
                }
            }
        }

        /// <summary>
        /// Notifies only for this name; no other property is raised when it changes.
        /// </summary>
        public bool? SelectPreviousParagraphSelected
        {
            get { return _SelectPreviousParagraphSelected; }
            set
            {
                if (_SelectPreviousParagraphSelected != value)
                {
                    _SelectPreviousParagraphSelected = value;
                    OnPropertyChanged(nameof(SelectPreviousParagraphSelected));
                }
            }
        }

        /// <summary>
        /// null to false: lifted != yields true, so the field is stored and one event fires.
        /// </summary>
        public bool? SelectNextParagraphSelected
        {
            get { return _SelectNextParagraphSelected; }
            set
            {
                if (_SelectNextParagraphSelected != value)
                {
                    _SelectNextParagraphSelected = value;
                    OnPropertyChanged(nameof(SelectNextParagraphSelected));
                }
            }
        }

        /// <summary>
        /// Independent of MoveToNextWordSelected; the two flags never share a backing field.
        /// </summary>
        public bool? SelectNextWordSelected
        {
            get { return _SelectNextWordSelected; }
            set
            {
                if (_SelectNextWordSelected != value)
                {
                    _SelectNextWordSelected = value;
                    OnPropertyChanged(nameof(SelectNextWordSelected));
                }
            }
        }

        /// <summary>
        /// true to null raises PropertyChanged("SelectPreviousWordSelected") and leaves the field
        /// null.
        /// </summary>
        public bool? SelectPreviousWordSelected
        {
            get { return _SelectPreviousWordSelected; }
            set
            {
                if (_SelectPreviousWordSelected != value)
                {
                    _SelectPreviousWordSelected = value;
                    OnPropertyChanged(nameof(SelectPreviousWordSelected));
                }
            }
        }

        /// <summary>
        /// Assigning the current value, whether null, true or false, is a no-op with no event.
        /// </summary>
        public bool? SelectStartOfLineSelected
        {
            get { return _SelectStartOfLineSelected; }
            set
            {
                if (_SelectStartOfLineSelected != value)
                {
                    _SelectStartOfLineSelected = value;
                    OnPropertyChanged(nameof(SelectStartOfLineSelected));
                }
            }
        }

        /// <summary>
        /// A fresh instance reports null here until a caller assigns a value.
        /// </summary>
        public bool? SelectEndOfLineSelected
        {
            get { return _SelectEndOfLineSelected; }
            set
            {
                if (_SelectEndOfLineSelected != value)
                {
                    _SelectEndOfLineSelected = value;
                    OnPropertyChanged(nameof(SelectEndOfLineSelected));
                }
            }
        }

        /// <summary>
        /// SaveSelected: null to true notifies once; repeating true is filtered out by the
        /// comparison.
        /// </summary>
        public bool? SaveSelected
        {
            get { return _SaveSelected; }
            set
            {
                if (_SaveSelected != value)
                {
                    _SaveSelected = value;
                    OnPropertyChanged(nameof(SaveSelected));
                }
            }
        }

        /// <summary>
        /// ExitSelected holds three states; only a real change triggers OnPropertyChanged.
        /// </summary>
        public bool? ExitSelected
        {
            get { return _ExitSelected; }
            set
            {
                if (_ExitSelected != value)
                {
                    _ExitSelected = value;
                    OnPropertyChanged(nameof(ExitSelected));
                }
            }
        }

        /// <summary>
        /// false to true raises PropertyChanged("CompleteTranscriptionSelected") synchronously,
        /// before the setter returns.
        /// </summary>
        public bool? CompleteTranscriptionSelected
        {
            get { return _CompleteTranscriptionSelected; }
            set
            {
                if (_CompleteTranscriptionSelected != value)
                {
                    _CompleteTranscriptionSelected = value;
                    OnPropertyChanged(nameof(CompleteTranscriptionSelected));
                }
            }
        }

        /// <summary>
        /// Reads null until set, so code reading it must handle null as well as true and false.
        /// </summary>
        public bool? ShowPoolSelected
        {
            get { return _ShowPoolSelected; }
            set
            {
                if (_ShowPoolSelected != value)
                {
                    _ShowPoolSelected = value;
                    OnPropertyChanged(nameof(ShowPoolSelected));
                }
            }
        }

        /// <summary>
        /// Clearing true back to null counts as a change and notifies.
        /// </summary>
        public bool? ShowOptionsSelected
        {
            get { return _ShowOptionsSelected; }
            set
            {
                if (_ShowOptionsSelected != value)
                {
                    _ShowOptionsSelected = value;
                    OnPropertyChanged(nameof(ShowOptionsSelected));
                }
            }
        }

        /// <summary>
        /// Stored independently; changing it does not affect any other flag in this class.
        /// </summary>
        public bool? NewTranscriptionSelected
        {
            get { return _NewTranscriptionSelected; }
            set
            {
                if (_NewTranscriptionSelected != value)
                {
                    _NewTranscriptionSelected = value;
                    OnPropertyChanged(nameof(NewTranscriptionSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies even though both read as unchecked in a two-state view.
        /// </summary>
        public bool? MarkForQASelected
        {
            get { return _MarkForQASelected; }
            set
            {
                if (_MarkForQASelected != value)
                {
                    _MarkForQASelected = value;
                    OnPropertyChanged(nameof(MarkForQASelected));
                }
            }
        }

        /// <summary>
        /// MarkForReviewSelected is separate from MarkForQASelected; both may be true together.
        /// </summary>
        public bool? MarkForReviewSelected
        {
            get { return _MarkForReviewSelected; }
            set
            {
                if (_MarkForReviewSelected != value)
                {
                    _MarkForReviewSelected = value;
                    OnPropertyChanged(nameof(MarkForReviewSelected));
                }
            }
        }

        /// <summary>
        /// A repeated assignment of the same value returns without raising the event.
        /// </summary>
        public bool? DownloadNextJobSelected
        {
            get { return _DownloadNextJobSelected; }
            set
            {
                if (_DownloadNextJobSelected != value)
                {
                    _DownloadNextJobSelected = value;
                    OnPropertyChanged(nameof(DownloadNextJobSelected));
                }
            }
        }

        /// <summary>
        /// true to false to true fires two events, one per transition.
        /// </summary>
        public bool? UploadJobsSelected
        {
            get { return _UploadJobsSelected; }
            set
            {
                if (_UploadJobsSelected != value)
                {
                    _UploadJobsSelected = value;
                    OnPropertyChanged(nameof(UploadJobsSelected));
                }
            }
        }

        /// <summary>
        /// Starts null; the first non-null assignment always notifies.
        /// </summary>
        public bool? SearchPatientsByIDSelected
        {
            get { return _SearchPatientsByIDSelected; }
            set
            {
                if (_SearchPatientsByIDSelected != value)
                {
                    _SearchPatientsByIDSelected = value;
                    OnPropertyChanged(nameof(SearchPatientsByIDSelected));
                }
            }
        }

        /// <summary>
        /// Independent of the ByID and ByFullName flags around it; setting it changes only this
        /// field.
        /// </summary>
        public bool? SearchPatientsByNameSelected
        {
            get { return _SearchPatientsByNameSelected; }
            set
            {
                if (_SearchPatientsByNameSelected != value)
                {
                    _SearchPatientsByNameSelected = value;
                    OnPropertyChanged(nameof(SearchPatientsByNameSelected));
                }
            }
        }

        /// <summary>
        /// null to null is equal under lifted comparison, so it raises nothing.
        /// </summary>
        public bool? SearchPatientsByFullNameSelected
        {
            get { return _SearchPatientsByFullNameSelected; }
            set
            {
                if (_SearchPatientsByFullNameSelected != value)
                {
                    _SearchPatientsByFullNameSelected = value;
                    OnPropertyChanged(nameof(SearchPatientsByFullNameSelected));
                }
            }
        }

        /// <summary>
        /// Event name comes from nameof, so it tracks the property name if it is renamed.
        /// </summary>
        public bool? SearchAppointmentsByAuthorSelected
        {
            get { return _SearchAppointmentsByAuthorSelected; }
            set
            {
                if (_SearchAppointmentsByAuthorSelected != value)
                {
                    _SearchAppointmentsByAuthorSelected = value;
                    OnPropertyChanged(nameof(SearchAppointmentsByAuthorSelected));
                }
            }
        }

        /// <summary>
        /// false to null is a change: the field becomes null and PropertyChanged fires.
        /// </summary>
        public bool? SearchAppointmentsByPatientSelected
        {
            get { return _SearchAppointmentsByPatientSelected; }
            set
            {
                if (_SearchAppointmentsByPatientSelected != value)
                {
                    _SearchAppointmentsByPatientSelected = value;
                    OnPropertyChanged(nameof(SearchAppointmentsByPatientSelected));
                }
            }
        }

        /// <summary>
        /// Holds three states; a view bound two-way may push false over null and cause an event.
        /// </summary>
        public bool? SearchAppointmentsByOrderNumberSelected
        {
            get { return _SearchAppointmentsByOrderNumberSelected; }
            set
            {
                if (_SearchAppointmentsByOrderNumberSelected != value)
                {
                    _SearchAppointmentsByOrderNumberSelected = value;
                    OnPropertyChanged(nameof(SearchAppointmentsByOrderNumberSelected));
                }
            }
        }

        /// <summary>
        /// Repeating true is filtered; only transitions reach OnPropertyChanged.
        /// </summary>
        public bool? EditPatientSelected
        {
            get { return _EditPatientSelected; }
            set
            {
                if (_EditPatientSelected != value)
                {
                    _EditPatientSelected = value;
                    OnPropertyChanged(nameof(EditPatientSelected));
                }
            }
        }

        /// <summary>
        /// SelectNextJobSelected and SelectPreviousJobSelected are separate fields; setting one
        /// leaves the other as it was.
        /// </summary>
        public bool? SelectNextJobSelected
        {
            get { return _SelectNextJobSelected; }
            set
            {
                if (_SelectNextJobSelected != value)
                {
                    _SelectNextJobSelected = value;
                    OnPropertyChanged(nameof(SelectNextJobSelected));
                }
            }
        }

        /// <summary>
        /// null to true stores true and raises PropertyChanged("SelectPreviousJobSelected").
        /// </summary>
        public bool? SelectPreviousJobSelected
        {
            get { return _SelectPreviousJobSelected; }
            set
            {
                if (_SelectPreviousJobSelected != value)
                {
                    _SelectPreviousJobSelected = value;
                    OnPropertyChanged(nameof(SelectPreviousJobSelected));
                }
            }
        }

        /// <summary>
        /// Starts null like every field here; reading before assignment yields null, not false.
        /// </summary>
        public bool? MarkDictationIndexSelected
        {
            get { return _MarkDictationIndexSelected; }
            set
            {
                if (_MarkDictationIndexSelected != value)
                {
                    _MarkDictationIndexSelected = value;
                    OnPropertyChanged(nameof(MarkDictationIndexSelected));
                }
            }
        }

        /// <summary>
        /// false to false is skipped; false to true notifies once.
        /// </summary>
        public bool? JumpToDictationIndexSelected
        {
            get { return _JumpToDictationIndexSelected; }
            set
            {
                if (_JumpToDictationIndexSelected != value)
                {
                    _JumpToDictationIndexSelected = value;
                    OnPropertyChanged(nameof(JumpToDictationIndexSelected));
                }
            }
        }

        /// <summary>
        /// Clearing to null is treated as a change and raised like any other.
        /// </summary>
        public bool? ClearDictationIndexSelected
        {
            get { return _ClearDictationIndexSelected; }
            set
            {
                if (_ClearDictationIndexSelected != value)
                {
                    _ClearDictationIndexSelected = value;
                    OnPropertyChanged(nameof(ClearDictationIndexSelected));
                }
            }
        }

        /// <summary>
        /// Independent of DisableShortcutsforRepoolAndInvalidate; this class links no flag to
        /// another.
        /// </summary>
        public bool? InvalidateTranscriptionSelected
        {
            get { return _InvalidateTranscriptionSelected; }
            set
            {
                if (_InvalidateTranscriptionSelected != value)
                {
                    _InvalidateTranscriptionSelected = value;
                    OnPropertyChanged(nameof(InvalidateTranscriptionSelected));
                }
            }
        }

        /// <summary>
        /// Its value is stored alone; setting it does not change
        /// DisableShortcutsforRepoolAndInvalidate or InvalidateTranscriptionSelected.
        /// </summary>
        public bool? RepoolTranscriptionSelected
        {
            get { return _RepoolTranscriptionSelected; }
            set
            {
                if (_RepoolTranscriptionSelected != value)
                {
                    _RepoolTranscriptionSelected = value;
                    OnPropertyChanged(nameof(RepoolTranscriptionSelected));
                }
            }
        }

        /// <summary>
        /// Only a real change runs OnPropertyChanged; equal writes return at once.
        /// </summary>
        public bool? ResetPanelSizesSelected
        {
            get { return _ResetPanelSizesSelected; }
            set
            {
                if (_ResetPanelSizesSelected != value)
                {
                    _ResetPanelSizesSelected = value;
                    OnPropertyChanged(nameof(ResetPanelSizesSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies; a second false does not.
        /// </summary>
        public bool? InsertAuthorSelected
        {
            get { return _InsertAuthorSelected; }
            set
            {
                if (_InsertAuthorSelected != value)
                {
                    _InsertAuthorSelected = value;
                    OnPropertyChanged(nameof(InsertAuthorSelected));
                }
            }
        }

        /// <summary>
        /// nameof keeps the long name exact, so bindings must spell
        /// ListDocumentTypesByDescriptionChangedSelected the same way.
        /// </summary>
        public bool? ListDocumentTypesByDescriptionChangedSelected
        {
            get { return _ListDocumentTypesByDescriptionChangedSelected; }
            set
            {
                if (_ListDocumentTypesByDescriptionChangedSelected != value)
                {
                    _ListDocumentTypesByDescriptionChangedSelected = value;
                    OnPropertyChanged(nameof(ListDocumentTypesByDescriptionChangedSelected));
                }
            }
        }

        /// <summary>
        /// PlaySelected and the playback flags after it are separate fields with no shared state.
        /// </summary>
        public bool? PlaySelected
        {
            get { return _PlaySelected; }
            set
            {
                if (_PlaySelected != value)
                {
                    _PlaySelected = value;
                    OnPropertyChanged(nameof(PlaySelected));
                }
            }
        }

        /// <summary>
        /// true to null fires one event and leaves the field null.
        /// </summary>
        public bool? PauseSelected
        {
            get { return _PauseSelected; }
            set
            {
                if (_PauseSelected != value)
                {
                    _PauseSelected = value;
                    OnPropertyChanged(nameof(PauseSelected));
                }
            }
        }

        /// <summary>
        /// Assigning its existing value raises nothing, whatever that value is.
        /// </summary>
        public bool? StopSelected
        {
            get { return _StopSelected; }
            set
            {
                if (_StopSelected != value)
                {
                    _StopSelected = value;
                    OnPropertyChanged(nameof(StopSelected));
                }
            }
        }

        /// <summary>
        /// Starts null; the first true or false assigned is always reported.
        /// </summary>
        public bool? RewindSelected
        {
            get { return _RewindSelected; }
            set
            {
                if (_RewindSelected != value)
                {
                    _RewindSelected = value;
                    OnPropertyChanged(nameof(RewindSelected));
                }
            }
        }

        /// <summary>
        /// false to true to true fires one event; the second true is filtered.
        /// </summary>
        public bool? FastForwardSelected
        {
            get { return _FastForwardSelected; }
            set
            {
                if (_FastForwardSelected != value)
                {
                    _FastForwardSelected = value;
                    OnPropertyChanged(nameof(FastForwardSelected));
                }
            }
        }

        /// <summary>
        /// Notifies only its own name; no related playback flag is raised with it.
        /// </summary>
        public bool? RestartDictationSelected
        {
            get { return _RestartDictationSelected; }
            set
            {
                if (_RestartDictationSelected != value)
                {
                    _RestartDictationSelected = value;
                    OnPropertyChanged(nameof(RestartDictationSelected));
                }
            }
        }

        /// <summary>
        /// Distinct from SetPlaybackRateSelected; each has its own backing field.
        /// </summary>
        public bool? SetPlaybackRateToNormalSelected
        {
            get { return _SetPlaybackRateToNormalSelected; }
            set
            {
                if (_SetPlaybackRateToNormalSelected != value)
                {
                    _SetPlaybackRateToNormalSelected = value;
                    OnPropertyChanged(nameof(SetPlaybackRateToNormalSelected));
                }
            }
        }

        /// <summary>
        /// null to true stores and notifies; true to null also notifies.
        /// </summary>
        public bool? SetPlaybackRateSelected
        {
            get { return _SetPlaybackRateSelected; }
            set
            {
                if (_SetPlaybackRateSelected != value)
                {
                    _SetPlaybackRateSelected = value;
                    OnPropertyChanged(nameof(SetPlaybackRateSelected));
                }
            }
        }

        /// <summary>
        /// SetPlaybackRateFasterSelected and the Slower flag below are independent; both can be
        /// null, true or false.
        /// </summary>
        public bool? SetPlaybackRateFasterSelected
        {
            get { return _SetPlaybackRateFasterSelected; }
            set
            {
                if (_SetPlaybackRateFasterSelected != value)
                {
                    _SetPlaybackRateFasterSelected = value;
                    OnPropertyChanged(nameof(SetPlaybackRateFasterSelected));
                }
            }
        }

        /// <summary>
        /// An equal write, such as false over false, returns without raising the event.
        /// </summary>
        public bool? SetPlaybackRateSlowerSelected
        {
            get { return _SetPlaybackRateSlowerSelected; }
            set
            {
                if (_SetPlaybackRateSlowerSelected != value)
                {
                    _SetPlaybackRateSlowerSelected = value;
                    OnPropertyChanged(nameof(SetPlaybackRateSlowerSelected));
                }
            }
        }

        /// <summary>
        /// SetVolumeSelected starts null and changes only when assigned a different value.
        /// </summary>
        public bool? SetVolumeSelected
        {
            get { return _SetVolumeSelected; }
            set
            {
                if (_SetVolumeSelected != value)
                {
                    _SetVolumeSelected = value;
                    OnPropertyChanged(nameof(SetVolumeSelected));
                }
            }
        }

        /// <summary>
        /// Independent of SetVolumeLouderSelected; changing one does not clear the other.
        /// </summary>
        public bool? SetVolumeSofterSelected
        {
            get { return _SetVolumeSofterSelected; }
            set
            {
                if (_SetVolumeSofterSelected != value)
                {
                    _SetVolumeSofterSelected = value;
                    OnPropertyChanged(nameof(SetVolumeSofterSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies, since lifted != treats the two as different.
        /// </summary>
        public bool? SetVolumeLouderSelected
        {
            get { return _SetVolumeLouderSelected; }
            set
            {
                if (_SetVolumeLouderSelected != value)
                {
                    _SetVolumeLouderSelected = value;
                    OnPropertyChanged(nameof(SetVolumeLouderSelected));
                }
            }
        }

        /// <summary>
        /// Stored apart from MarkDictationIndexSelected and the other index flags above.
        /// </summary>
        public bool? InsertDictationIndexSelected
        {
            get { return _InsertDictationIndexSelected; }
            set
            {
                if (_InsertDictationIndexSelected != value)
                {
                    _InsertDictationIndexSelected = value;
                    OnPropertyChanged(nameof(InsertDictationIndexSelected));
                }
            }
        }

        /// <summary>
        /// Repeating the current value is a no-op with no PropertyChanged.
        /// </summary>
        public bool? CopyTranscriptionSelected
        {
            get { return _CopyTranscriptionSelected; }
            set
            {
                if (_CopyTranscriptionSelected != value)
                {
                    _CopyTranscriptionSelected = value;
                    OnPropertyChanged(nameof(CopyTranscriptionSelected));
                }
            }
        }

        /// <summary>
        /// true to false raises PropertyChanged("CopyDictationSelected") once.
        /// </summary>
        public bool? CopyDictationSelected
        {
            get { return _CopyDictationSelected; }
            set
            {
                if (_CopyDictationSelected != value)
                {
                    _CopyDictationSelected = value;
                    OnPropertyChanged(nameof(CopyDictationSelected));
                }
            }
        }

        /// <summary>
        /// Separate from CopyDictationSelected; the two can hold different values.
        /// </summary>
        public bool? CopyDictationAndHeaderSelected
        {
            get { return _CopyDictationAndHeaderSelected; }
            set
            {
                if (_CopyDictationAndHeaderSelected != value)
                {
                    _CopyDictationAndHeaderSelected = value;
                    OnPropertyChanged(nameof(CopyDictationAndHeaderSelected));
                }
            }
        }

        /// <summary>
        /// Reads null on a new instance until a caller sets it.
        /// </summary>
        public bool? ViewFeedbackSelected
        {
            get { return _ViewFeedbackSelected; }
            set
            {
                if (_ViewFeedbackSelected != value)
                {
                    _ViewFeedbackSelected = value;
                    OnPropertyChanged(nameof(ViewFeedbackSelected));
                }
            }
        }

        /// <summary>
        /// JumpSelected is unrelated in code to JumpSectionExpanded; each has its own field and
        /// event name.
        /// </summary>
        public bool? JumpSelected
        {
            get { return _JumpSelected; }
            set
            {
                if (_JumpSelected != value)
                {
                    _JumpSelected = value;
                    OnPropertyChanged(nameof(JumpSelected));
                }
            }
        }

        /// <summary>
        /// null to true notifies; setting true again raises nothing.
        /// </summary>
        public bool? AddAuthenticatorSelected
        {
            get { return _AddAuthenticatorSelected; }
            set
            {
                if (_AddAuthenticatorSelected != value)
                {
                    _AddAuthenticatorSelected = value;
                    OnPropertyChanged(nameof(AddAuthenticatorSelected));
                }
            }
        }

        /// <summary>
        /// Independent of AddAuthenticatorSelected; no setter here updates a second field.
        /// </summary>
        public bool? DeleteAuthenticatorSelected
        {
            get { return _DeleteAuthenticatorSelected; }
            set
            {
                if (_DeleteAuthenticatorSelected != value)
                {
                    _DeleteAuthenticatorSelected = value;
                    OnPropertyChanged(nameof(DeleteAuthenticatorSelected));
                }
            }
        }

        /// <summary>
        /// false to null is a change and raises the event.
        /// </summary>
        public bool? MoveAuthenticatorUpSelected
        {
            get { return _MoveAuthenticatorUpSelected; }
            set
            {
                if (_MoveAuthenticatorUpSelected != value)
                {
                    _MoveAuthenticatorUpSelected = value;
                    OnPropertyChanged(nameof(MoveAuthenticatorUpSelected));
                }
            }
        }

        /// <summary>
        /// The Up and Down flags are separate; both may be true together.
        /// </summary>
        public bool? MoveAuthenticatorDownSelected
        {
            get { return _MoveAuthenticatorDownSelected; }
            set
            {
                if (_MoveAuthenticatorDownSelected != value)
                {
                    _MoveAuthenticatorDownSelected = value;
                    OnPropertyChanged(nameof(MoveAuthenticatorDownSelected));
                }
            }
        }

        /// <summary>
        /// An equal assignment returns without calling OnPropertyChanged.
        /// </summary>
        public bool? DeleteCommentTagSelected
        {
            get { return _DeleteCommentTagSelected; }
            set
            {
                if (_DeleteCommentTagSelected != value)
                {
                    _DeleteCommentTagSelected = value;
                    OnPropertyChanged(nameof(DeleteCommentTagSelected));
                }
            }
        }

        /// <summary>
        /// Starts null; the first assignment of true or false notifies.
        /// </summary>
        public bool? AddCommentTagSelected
        {
            get { return _AddCommentTagSelected; }
            set
            {
                if (_AddCommentTagSelected != value)
                {
                    _AddCommentTagSelected = value;
                    OnPropertyChanged(nameof(AddCommentTagSelected));
                }
            }
        }

        /// <summary>
        /// AddCCSelected, DeleteCCSelected and EditCCSelected each keep their own field.
        /// </summary>
        public bool? AddCCSelected
        {
            get { return _AddCCSelected; }
            set
            {
                if (_AddCCSelected != value)
                {
                    _AddCCSelected = value;
                    OnPropertyChanged(nameof(AddCCSelected));
                }
            }
        }

        /// <summary>
        /// true to false to true raises twice, once per change.
        /// </summary>
        public bool? DeleteCCSelected
        {
            get { return _DeleteCCSelected; }
            set
            {
                if (_DeleteCCSelected != value)
                {
                    _DeleteCCSelected = value;
                    OnPropertyChanged(nameof(DeleteCCSelected));
                }
            }
        }

        /// <summary>
        /// null to null is equal under lifted comparison and raises nothing.
        /// </summary>
        public bool? EditCCSelected
        {
            get { return _EditCCSelected; }
            set
            {
                if (_EditCCSelected != value)
                {
                    _EditCCSelected = value;
                    OnPropertyChanged(nameof(EditCCSelected));
                }
            }
        }

        /// <summary>
        /// The event carries the exact name InsertToWhomSelected, taken from nameof.
        /// </summary>
        public bool? InsertToWhomSelected
        {
            get { return _InsertToWhomSelected; }
            set
            {
                if (_InsertToWhomSelected != value)
                {
                    _InsertToWhomSelected = value;
                    OnPropertyChanged(nameof(InsertToWhomSelected));
                }
            }
        }

        /// <summary>
        /// Clearing to null after true counts as a change and notifies.
        /// </summary>
        public bool? MakeAssociatePrimarySelected
        {
            get { return _MakeAssociatePrimarySelected; }
            set
            {
                if (_MakeAssociatePrimarySelected != value)
                {
                    _MakeAssociatePrimarySelected = value;
                    OnPropertyChanged(nameof(MakeAssociatePrimarySelected));
                }
            }
        }

        /// <summary>
        /// Stored independently; setting it leaves every other flag unchanged.
        /// </summary>
        public bool? CreatePatientAssociateSelected
        {
            get { return _CreatePatientAssociateSelected; }
            set
            {
                if (_CreatePatientAssociateSelected != value)
                {
                    _CreatePatientAssociateSelected = value;
                    OnPropertyChanged(nameof(CreatePatientAssociateSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies even though both often render as unchecked.
        /// </summary>
        public bool? SearchAssociateByFullNameSelected
        {
            get { return _SearchAssociateByFullNameSelected; }
            set
            {
                if (_SearchAssociateByFullNameSelected != value)
                {
                    _SearchAssociateByFullNameSelected = value;
                    OnPropertyChanged(nameof(SearchAssociateByFullNameSelected));
                }
            }
        }

        /// <summary>
        /// Repeating false is filtered by the != check; no event fires.
        /// </summary>
        public bool? ClearCommentsSelected
        {
            get { return _ClearCommentsSelected; }
            set
            {
                if (_ClearCommentsSelected != value)
                {
                    _ClearCommentsSelected = value;
                    OnPropertyChanged(nameof(ClearCommentsSelected));
                }
            }
        }

        /// <summary>
        /// Separate from EditDiscreteDataSelected and DeleteDiscreteDataSelected below.
        /// </summary>
        public bool? ShowDiscreteDataSelected
        {
            get { return _ShowDiscreteDataSelected; }
            set
            {
                if (_ShowDiscreteDataSelected != value)
                {
                    _ShowDiscreteDataSelected = value;
                    OnPropertyChanged(nameof(ShowDiscreteDataSelected));
                }
            }
        }

        /// <summary>
        /// null to true raises PropertyChanged("InsertCannedCommentSelected") before the setter
        /// returns.
        /// </summary>
        public bool? InsertCannedCommentSelected
        {
            get { return _InsertCannedCommentSelected; }
            set
            {
                if (_InsertCannedCommentSelected != value)
                {
                    _InsertCannedCommentSelected = value;
                    OnPropertyChanged(nameof(InsertCannedCommentSelected));
                }
            }
        }

        /// <summary>
        /// Independent of ShowAutoTextSelected further down; each has its own backing field.
        /// </summary>
        public bool? InsertAutoTextSelected
        {
            get { return _InsertAutoTextSelected; }
            set
            {
                if (_InsertAutoTextSelected != value)
                {
                    _InsertAutoTextSelected = value;
                    OnPropertyChanged(nameof(InsertAutoTextSelected));
                }
            }
        }

        /// <summary>
        /// false to true notifies once; true to true afterwards does nothing.
        /// </summary>
        public bool? EditDiscreteDataSelected
        {
            get { return _EditDiscreteDataSelected; }
            set
            {
                if (_EditDiscreteDataSelected != value)
                {
                    _EditDiscreteDataSelected = value;
                    OnPropertyChanged(nameof(EditDiscreteDataSelected));
                }
            }
        }

        /// <summary>
        /// A new instance reads null here until the first assignment.
        /// </summary>
        public bool? DeleteDiscreteDataSelected
        {
            get { return _DeleteDiscreteDataSelected; }
            set
            {
                if (_DeleteDiscreteDataSelected != value)
                {
                    _DeleteDiscreteDataSelected = value;
                    OnPropertyChanged(nameof(DeleteDiscreteDataSelected));
                }
            }
        }

        /// <summary>
        /// Holds three states; each move between them raises one event.
        /// </summary>
        public bool? ShowCommentsSelected
        {
            get { return _ShowCommentsSelected; }
            set
            {
                if (_ShowCommentsSelected != value)
                {
                    _ShowCommentsSelected = value;
                    OnPropertyChanged(nameof(ShowCommentsSelected));
                }
            }
        }

        /// <summary>
        /// Equal writes return early; only changes reach OnPropertyChanged.
        /// </summary>
        public bool? JumpToNextFieldSelected
        {
            get { return _JumpToNextFieldSelected; }
            set
            {
                if (_JumpToNextFieldSelected != value)
                {
                    _JumpToNextFieldSelected = value;
                    OnPropertyChanged(nameof(JumpToNextFieldSelected));
                }
            }
        }

        /// <summary>
        /// true to null stores null and notifies.
        /// </summary>
        public bool? ClearRemainingFieldsSelected
        {
            get { return _ClearRemainingFieldsSelected; }
            set
            {
                if (_ClearRemainingFieldsSelected != value)
                {
                    _ClearRemainingFieldsSelected = value;
                    OnPropertyChanged(nameof(ClearRemainingFieldsSelected));
                }
            }
        }

        /// <summary>
        /// AddQARatingSelected and RemoveQARatingSelected are separate fields; both can be true
        /// together.
        /// </summary>
        public bool? AddQARatingSelected
        {
            get { return _AddQARatingSelected; }
            set
            {
                if (_AddQARatingSelected != value)
                {
                    _AddQARatingSelected = value;
                    OnPropertyChanged(nameof(AddQARatingSelected));
                }
            }
        }

        /// <summary>
        /// null to false is a change under lifted comparison and raises the event.
        /// </summary>
        public bool? RemoveQARatingSelected
        {
            get { return _RemoveQARatingSelected; }
            set
            {
                if (_RemoveQARatingSelected != value)
                {
                    _RemoveQARatingSelected = value;
                    OnPropertyChanged(nameof(RemoveQARatingSelected));
                }
            }
        }

        /// <summary>
        /// Independent of GetDocumentTemplatesSelected; setting one does not touch the other.
        /// </summary>
        public bool? GetDictationTemplatesSelected
        {
            get { return _GetDictationTemplatesSelected; }
            set
            {
                if (_GetDictationTemplatesSelected != value)
                {
                    _GetDictationTemplatesSelected = value;
                    OnPropertyChanged(nameof(GetDictationTemplatesSelected));
                }
            }
        }

        /// <summary>
        /// Assigning its current value raises nothing.
        /// </summary>
        public bool? GetDocumentTemplatesSelected
        {
            get { return _GetDocumentTemplatesSelected; }
            set
            {
                if (_GetDocumentTemplatesSelected != value)
                {
                    _GetDocumentTemplatesSelected = value;
                    OnPropertyChanged(nameof(GetDocumentTemplatesSelected));
                }
            }
        }

        /// <summary>
        /// Starts null; the first real value always notifies.
        /// </summary>
        public bool? ViewPriorTranscriptionsSelected
        {
            get { return _ViewPriorTranscriptionsSelected; }
            set
            {
                if (_ViewPriorTranscriptionsSelected != value)
                {
                    _ViewPriorTranscriptionsSelected = value;
                    OnPropertyChanged(nameof(ViewPriorTranscriptionsSelected));
                }
            }
        }

        /// <summary>
        /// false to true to false raises twice; a third false raises nothing.
        /// </summary>
        public bool? ShowAutoTextSelected
        {
            get { return _ShowAutoTextSelected; }
            set
            {
                if (_ShowAutoTextSelected != value)
                {
                    _ShowAutoTextSelected = value;
                    OnPropertyChanged(nameof(ShowAutoTextSelected));
                }
            }
        }

        /// <summary>
        /// Separate from InsertProblemListSelected below; each keeps its own state.
        /// </summary>
        public bool? EditProblemListSelected
        {
            get { return _EditProblemListSelected; }
            set
            {
                if (_EditProblemListSelected != value)
                {
                    _EditProblemListSelected = value;
                    OnPropertyChanged(nameof(EditProblemListSelected));
                }
            }
        }

        /// <summary>
        /// null to true notifies under the exact name from nameof.
        /// </summary>
        public bool? InsertProblemListSelected
        {
            get { return _InsertProblemListSelected; }
            set
            {
                if (_InsertProblemListSelected != value)
                {
                    _InsertProblemListSelected = value;
                    OnPropertyChanged(nameof(InsertProblemListSelected));
                }
            }
        }

        /// <summary>
        /// Clearing to null is a change and raises PropertyChanged.
        /// </summary>
        public bool? ShowTranscriptionLogSelected
        {
            get { return _ShowTranscriptionLogSelected; }
            set
            {
                if (_ShowTranscriptionLogSelected != value)
                {
                    _ShowTranscriptionLogSelected = value;
                    OnPropertyChanged(nameof(ShowTranscriptionLogSelected));
                }
            }
        }

        /// <summary>
        /// ShowMTNotesSelected is used as named; its setter follows the same compare-then-notify
        /// steps as the rest.
        /// </summary>
        public bool? ShowMTNotesSelected
        {
            get { return _ShowMTNotesSelected; }
            set
            {
                if (_ShowMTNotesSelected != value)
                {
                    _ShowMTNotesSelected = value;
                    OnPropertyChanged(nameof(ShowMTNotesSelected));
                }
            }
        }

        /// <summary>
        /// Stored alone; changing it leaves the Backup and Restore flags as they were.
        /// </summary>
        public bool? ExplorePersonalFilesSelected
        {
            get { return _ExplorePersonalFilesSelected; }
            set
            {
                if (_ExplorePersonalFilesSelected != value)
                {
                    _ExplorePersonalFilesSelected = value;
                    OnPropertyChanged(nameof(ExplorePersonalFilesSelected));
                }
            }
        }

        /// <summary>
        /// Repeating true is filtered; one event per actual transition.
        /// </summary>
        public bool? BackupPersonalFilesSelected
        {
            get { return _BackupPersonalFilesSelected; }
            set
            {
                if (_BackupPersonalFilesSelected != value)
                {
                    _BackupPersonalFilesSelected = value;
                    OnPropertyChanged(nameof(BackupPersonalFilesSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies, since null and false differ for bool?.
        /// </summary>
        public bool? RestorePersonalFilesSelected
        {
            get { return _RestorePersonalFilesSelected; }
            set
            {
                if (_RestorePersonalFilesSelected != value)
                {
                    _RestorePersonalFilesSelected = value;
                    OnPropertyChanged(nameof(RestorePersonalFilesSelected));
                }
            }
        }

        /// <summary>
        /// SpellCheckSelected is separate from SpellCheckOptionsSelected and ToggleScaytSelected.
        /// </summary>
        public bool? SpellCheckSelected
        {
            get { return _SpellCheckSelected; }
            set
            {
                if (_SpellCheckSelected != value)
                {
                    _SpellCheckSelected = value;
                    OnPropertyChanged(nameof(SpellCheckSelected));
                }
            }
        }

        /// <summary>
        /// AppendByTIDSelected is used as named; an equal write raises nothing.
        /// </summary>
        public bool? AppendByTIDSelected
        {
            get { return _AppendByTIDSelected; }
            set
            {
                if (_AppendByTIDSelected != value)
                {
                    _AppendByTIDSelected = value;
                    OnPropertyChanged(nameof(AppendByTIDSelected));
                }
            }
        }

        /// <summary>
        /// A new instance reads null here; readers must allow for it.
        /// </summary>
        public bool? PreviewTranscriptionSelected
        {
            get { return _PreviewTranscriptionSelected; }
            set
            {
                if (_PreviewTranscriptionSelected != value)
                {
                    _PreviewTranscriptionSelected = value;
                    OnPropertyChanged(nameof(PreviewTranscriptionSelected));
                }
            }
        }

        /// <summary>
        /// true to false raises PropertyChanged("GetCharacterCountSelected") once.
        /// </summary>
        public bool? GetCharacterCountSelected
        {
            get { return _GetCharacterCountSelected; }
            set
            {
                if (_GetCharacterCountSelected != value)
                {
                    _GetCharacterCountSelected = value;
                    OnPropertyChanged(nameof(GetCharacterCountSelected));
                }
            }
        }

        /// <summary>
        /// Independent of GetCharacterCountSelected; neither setter touches the other's field.
        /// </summary>
        public bool? ShowCharacterMapSelected
        {
            get { return _ShowCharacterMapSelected; }
            set
            {
                if (_ShowCharacterMapSelected != value)
                {
                    _ShowCharacterMapSelected = value;
                    OnPropertyChanged(nameof(ShowCharacterMapSelected));
                }
            }
        }

        /// <summary>
        /// The three zoom-step flags and SetZoomLevelSelected are four separate fields.
        /// </summary>
        public bool? SetDefaultZoomLevelSelected
        {
            get { return _SetDefaultZoomLevelSelected; }
            set
            {
                if (_SetDefaultZoomLevelSelected != value)
                {
                    _SetDefaultZoomLevelSelected = value;
                    OnPropertyChanged(nameof(SetDefaultZoomLevelSelected));
                }
            }
        }

        /// <summary>
        /// null to true notifies; true again is filtered.
        /// </summary>
        public bool? IncreaseZoomLevelSelected
        {
            get { return _IncreaseZoomLevelSelected; }
            set
            {
                if (_IncreaseZoomLevelSelected != value)
                {
                    _IncreaseZoomLevelSelected = value;
                    OnPropertyChanged(nameof(IncreaseZoomLevelSelected));
                }
            }
        }

        /// <summary>
        /// false to null is a change and notifies.
        /// </summary>
        public bool? DecreaseZoomLevelSelected
        {
            get { return _DecreaseZoomLevelSelected; }
            set
            {
                if (_DecreaseZoomLevelSelected != value)
                {
                    _DecreaseZoomLevelSelected = value;
                    OnPropertyChanged(nameof(DecreaseZoomLevelSelected));
                }
            }
        }

        /// <summary>
        /// Its value is kept only here; no setter in this class reads it.
        /// </summary>
        public bool? StopDownloadsSelected
        {
            get { return _StopDownloadsSelected; }
            set
            {
                if (_StopDownloadsSelected != value)
                {
                    _StopDownloadsSelected = value;
                    OnPropertyChanged(nameof(StopDownloadsSelected));
                }
            }
        }

        /// <summary>
        /// Assigning the current value returns without raising the event.
        /// </summary>
        public bool? LockTranscriptionSelected
        {
            get { return _LockTranscriptionSelected; }
            set
            {
                if (_LockTranscriptionSelected != value)
                {
                    _LockTranscriptionSelected = value;
                    OnPropertyChanged(nameof(LockTranscriptionSelected));
                }
            }
        }

        /// <summary>
        /// Starts null; the first true or false is reported.
        /// </summary>
        public bool? MaximizeEditorSelected
        {
            get { return _MaximizeEditorSelected; }
            set
            {
                if (_MaximizeEditorSelected != value)
                {
                    _MaximizeEditorSelected = value;
                    OnPropertyChanged(nameof(MaximizeEditorSelected));
                }
            }
        }

        /// <summary>
        /// The formatting flags from here are independent; BoldSelected changes only its own field.
        /// </summary>
        public bool? BoldSelected
        {
            get { return _BoldSelected; }
            set
            {
                if (_BoldSelected != value)
                {
                    _BoldSelected = value;
                    OnPropertyChanged(nameof(BoldSelected));
                }
            }
        }

        /// <summary>
        /// null to false raises PropertyChanged("ItalicSelected") because lifted != yields true.
        /// </summary>
        public bool? ItalicSelected
        {
            get { return _ItalicSelected; }
            set
            {
                if (_ItalicSelected != value)
                {
                    _ItalicSelected = value;
                    OnPropertyChanged(nameof(ItalicSelected));
                }
            }
        }

        /// <summary>
        /// true to true is filtered; one event per actual change.
        /// </summary>
        public bool? UnderlineSelected
        {
            get { return _UnderlineSelected; }
            set
            {
                if (_UnderlineSelected != value)
                {
                    _UnderlineSelected = value;
                    OnPropertyChanged(nameof(UnderlineSelected));
                }
            }
        }

        /// <summary>
        /// Clearing to null notifies like any other change.
        /// </summary>
        public bool? StrikeSelected
        {
            get { return _StrikeSelected; }
            set
            {
                if (_StrikeSelected != value)
                {
                    _StrikeSelected = value;
                    OnPropertyChanged(nameof(StrikeSelected));
                }
            }
        }

        /// <summary>
        /// SuperscriptSelected and SubscriptSelected are separate; setting one does not clear the
        /// other.
        /// </summary>
        public bool? SuperscriptSelected
        {
            get { return _SuperscriptSelected; }
            set
            {
                if (_SuperscriptSelected != value)
                {
                    _SuperscriptSelected = value;
                    OnPropertyChanged(nameof(SuperscriptSelected));
                }
            }
        }

        /// <summary>
        /// false to true to false raises two events.
        /// </summary>
        public bool? SubscriptSelected
        {
            get { return _SubscriptSelected; }
            set
            {
                if (_SubscriptSelected != value)
                {
                    _SubscriptSelected = value;
                    OnPropertyChanged(nameof(SubscriptSelected));
                }
            }
        }

        /// <summary>
        /// Reads null on a new instance until assigned.
        /// </summary>
        public bool? RemoveFormatSelected
        {
            get { return _RemoveFormatSelected; }
            set
            {
                if (_RemoveFormatSelected != value)
                {
                    _RemoveFormatSelected = value;
                    OnPropertyChanged(nameof(RemoveFormatSelected));
                }
            }
        }

        /// <summary>
        /// Independent of BulletedListSelected; both can be true together.
        /// </summary>
        public bool? NumberedListSelected
        {
            get { return _NumberedListSelected; }
            set
            {
                if (_NumberedListSelected != value)
                {
                    _NumberedListSelected = value;
                    OnPropertyChanged(nameof(NumberedListSelected));
                }
            }
        }

        /// <summary>
        /// null to true stores and raises once.
        /// </summary>
        public bool? BulletedListSelected
        {
            get { return _BulletedListSelected; }
            set
            {
                if (_BulletedListSelected != value)
                {
                    _BulletedListSelected = value;
                    OnPropertyChanged(nameof(BulletedListSelected));
                }
            }
        }

        /// <summary>
        /// IndentSelected and OutdentSelected keep separate fields.
        /// </summary>
        public bool? IndentSelected
        {
            get { return _IndentSelected; }
            set
            {
                if (_IndentSelected != value)
                {
                    _IndentSelected = value;
                    OnPropertyChanged(nameof(IndentSelected));
                }
            }
        }

        /// <summary>
        /// An equal assignment, including null over null, raises nothing.
        /// </summary>
        public bool? OutdentSelected
        {
            get { return _OutdentSelected; }
            set
            {
                if (_OutdentSelected != value)
                {
                    _OutdentSelected = value;
                    OnPropertyChanged(nameof(OutdentSelected));
                }
            }
        }

        /// <summary>
        /// The four alignment flags are independent, so several can be true at the same time.
        /// </summary>
        public bool? AlignLeftSelected
        {
            get { return _AlignLeftSelected; }
            set
            {
                if (_AlignLeftSelected != value)
                {
                    _AlignLeftSelected = value;
                    OnPropertyChanged(nameof(AlignLeftSelected));
                }
            }
        }

        /// <summary>
        /// true to null is a change and notifies.
        /// </summary>
        public bool? AlignCenterSelected
        {
            get { return _AlignCenterSelected; }
            set
            {
                if (_AlignCenterSelected != value)
                {
                    _AlignCenterSelected = value;
                    OnPropertyChanged(nameof(AlignCenterSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies; false again does not.
        /// </summary>
        public bool? AlignRightSelected
        {
            get { return _AlignRightSelected; }
            set
            {
                if (_AlignRightSelected != value)
                {
                    _AlignRightSelected = value;
                    OnPropertyChanged(nameof(AlignRightSelected));
                }
            }
        }

        /// <summary>
        /// Starts null and changes only on a different assignment.
        /// </summary>
        public bool? AlignJustifySelected
        {
            get { return _AlignJustifySelected; }
            set
            {
                if (_AlignJustifySelected != value)
                {
                    _AlignJustifySelected = value;
                    OnPropertyChanged(nameof(AlignJustifySelected));
                }
            }
        }

        /// <summary>
        /// Event name taken from nameof, so it matches ShowGlyphsSelected exactly.
        /// </summary>
        public bool? ShowGlyphsSelected
        {
            get { return _ShowGlyphsSelected; }
            set
            {
                if (_ShowGlyphsSelected != value)
                {
                    _ShowGlyphsSelected = value;
                    OnPropertyChanged(nameof(ShowGlyphsSelected));
                }
            }
        }

        /// <summary>
        /// Independent of SetFontSizeSelected; each keeps its own field.
        /// </summary>
        public bool? SetFontFamilySelected
        {
            get { return _SetFontFamilySelected; }
            set
            {
                if (_SetFontFamilySelected != value)
                {
                    _SetFontFamilySelected = value;
                    OnPropertyChanged(nameof(SetFontFamilySelected));
                }
            }
        }

        /// <summary>
        /// Separate from the FontSize property above: this is a bool?, that one a double?.
        /// </summary>
        public bool? SetFontSizeSelected
        {
            get { return _SetFontSizeSelected; }
            set
            {
                if (_SetFontSizeSelected != value)
                {
                    _SetFontSizeSelected = value;
                    OnPropertyChanged(nameof(SetFontSizeSelected));
                }
            }
        }

        /// <summary>
        /// true to false to true raises twice.
        /// </summary>
        public bool? SetStyleSelected
        {
            get { return _SetStyleSelected; }
            set
            {
                if (_SetStyleSelected != value)
                {
                    _SetStyleSelected = value;
                    OnPropertyChanged(nameof(SetStyleSelected));
                }
            }
        }

        /// <summary>
        /// Separate from SetBackgroundColorSelected; neither setter affects the other.
        /// </summary>
        public bool? SetTextColorSelected
        {
            get { return _SetTextColorSelected; }
            set
            {
                if (_SetTextColorSelected != value)
                {
                    _SetTextColorSelected = value;
                    OnPropertyChanged(nameof(SetTextColorSelected));
                }
            }
        }

        /// <summary>
        /// null to true notifies once; repeats are filtered.
        /// </summary>
        public bool? SetBackgroundColorSelected
        {
            get { return _SetBackgroundColorSelected; }
            set
            {
                if (_SetBackgroundColorSelected != value)
                {
                    _SetBackgroundColorSelected = value;
                    OnPropertyChanged(nameof(SetBackgroundColorSelected));
                }
            }
        }

        /// <summary>
        /// Independent of the default, increase and decrease zoom flags above.
        /// </summary>
        public bool? SetZoomLevelSelected
        {
            get { return _SetZoomLevelSelected; }
            set
            {
                if (_SetZoomLevelSelected != value)
                {
                    _SetZoomLevelSelected = value;
                    OnPropertyChanged(nameof(SetZoomLevelSelected));
                }
            }
        }

        /// <summary>
        /// Clearing to null raises PropertyChanged("InsertPageBreakSelected").
        /// </summary>
        public bool? InsertPageBreakSelected
        {
            get { return _InsertPageBreakSelected; }
            set
            {
                if (_InsertPageBreakSelected != value)
                {
                    _InsertPageBreakSelected = value;
                    OnPropertyChanged(nameof(InsertPageBreakSelected));
                }
            }
        }

        /// <summary>
        /// Reads null until first set; the first value always notifies.
        /// </summary>
        public bool? InsertHorizontalRuleSelected
        {
            get { return _InsertHorizontalRuleSelected; }
            set
            {
                if (_InsertHorizontalRuleSelected != value)
                {
                    _InsertHorizontalRuleSelected = value;
                    OnPropertyChanged(nameof(InsertHorizontalRuleSelected));
                }
            }
        }

        /// <summary>
        /// EditWithWordSelected is used as named; equal writes raise nothing.
        /// </summary>
        public bool? EditWithWordSelected
        {
            get { return _EditWithWordSelected; }
            set
            {
                if (_EditWithWordSelected != value)
                {
                    _EditWithWordSelected = value;
                    OnPropertyChanged(nameof(EditWithWordSelected));
                }
            }
        }

        /// <summary>
        /// The table flags from here each have their own field; InsertTableSelected changes only
        /// this one.
        /// </summary>
        public bool? InsertTableSelected
        {
            get { return _InsertTableSelected; }
            set
            {
                if (_InsertTableSelected != value)
                {
                    _InsertTableSelected = value;
                    OnPropertyChanged(nameof(InsertTableSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies under lifted comparison.
        /// </summary>
        public bool? ShowTablePropertiesSelected
        {
            get { return _ShowTablePropertiesSelected; }
            set
            {
                if (_ShowTablePropertiesSelected != value)
                {
                    _ShowTablePropertiesSelected = value;
                    OnPropertyChanged(nameof(ShowTablePropertiesSelected));
                }
            }
        }

        /// <summary>
        /// true to true is skipped by the != check.
        /// </summary>
        public bool? DeleteTableSelected
        {
            get { return _DeleteTableSelected; }
            set
            {
                if (_DeleteTableSelected != value)
                {
                    _DeleteTableSelected = value;
                    OnPropertyChanged(nameof(DeleteTableSelected));
                }
            }
        }

        /// <summary>
        /// Separate from ShowTablePropertiesSelected; both can be true together.
        /// </summary>
        public bool? ShowCellPropertiesSelected
        {
            get { return _ShowCellPropertiesSelected; }
            set
            {
                if (_ShowCellPropertiesSelected != value)
                {
                    _ShowCellPropertiesSelected = value;
                    OnPropertyChanged(nameof(ShowCellPropertiesSelected));
                }
            }
        }

        /// <summary>
        /// false to null is a change and raises the event.
        /// </summary>
        public bool? DeleteRowSelected
        {
            get { return _DeleteRowSelected; }
            set
            {
                if (_DeleteRowSelected != value)
                {
                    _DeleteRowSelected = value;
                    OnPropertyChanged(nameof(DeleteRowSelected));
                }
            }
        }

        /// <summary>
        /// InsertRowBeforeSelected and InsertRowAfterSelected are independent fields.
        /// </summary>
        public bool? InsertRowBeforeSelected
        {
            get { return _InsertRowBeforeSelected; }
            set
            {
                if (_InsertRowBeforeSelected != value)
                {
                    _InsertRowBeforeSelected = value;
                    OnPropertyChanged(nameof(InsertRowBeforeSelected));
                }
            }
        }

        /// <summary>
        /// null to true notifies; a second true does not.
        /// </summary>
        public bool? InsertRowAfterSelected
        {
            get { return _InsertRowAfterSelected; }
            set
            {
                if (_InsertRowAfterSelected != value)
                {
                    _InsertRowAfterSelected = value;
                    OnPropertyChanged(nameof(InsertRowAfterSelected));
                }
            }
        }

        /// <summary>
        /// Assigning its existing value is a no-op.
        /// </summary>
        public bool? DeleteColumnSelected
        {
            get { return _DeleteColumnSelected; }
            set
            {
                if (_DeleteColumnSelected != value)
                {
                    _DeleteColumnSelected = value;
                    OnPropertyChanged(nameof(DeleteColumnSelected));
                }
            }
        }

        /// <summary>
        /// Separate from InsertColumnAfterSelected; setting one leaves the other unchanged.
        /// </summary>
        public bool? InsertColumnBeforeSelected
        {
            get { return _InsertColumnBeforeSelected; }
            set
            {
                if (_InsertColumnBeforeSelected != value)
                {
                    _InsertColumnBeforeSelected = value;
                    OnPropertyChanged(nameof(InsertColumnBeforeSelected));
                }
            }
        }

        /// <summary>
        /// false to true raises one event, synchronously within the setter.
        /// </summary>
        public bool? InsertColumnAfterSelected
        {
            get { return _InsertColumnAfterSelected; }
            set
            {
                if (_InsertColumnAfterSelected != value)
                {
                    _InsertColumnAfterSelected = value;
                    OnPropertyChanged(nameof(InsertColumnAfterSelected));
                }
            }
        }

        /// <summary>
        /// Starts null; readers must treat null as its own case.
        /// </summary>
        public bool? DeleteCellSelected
        {
            get { return _DeleteCellSelected; }
            set
            {
                if (_DeleteCellSelected != value)
                {
                    _DeleteCellSelected = value;
                    OnPropertyChanged(nameof(DeleteCellSelected));
                }
            }
        }

        /// <summary>
        /// MergeCellSelected, MergeCellRightSelected and MergeCellDownSelected keep three separate
        /// fields.
        /// </summary>
        public bool? MergeCellSelected
        {
            get { return _MergeCellSelected; }
            set
            {
                if (_MergeCellSelected != value)
                {
                    _MergeCellSelected = value;
                    OnPropertyChanged(nameof(MergeCellSelected));
                }
            }
        }

        /// <summary>
        /// true to null raises PropertyChanged("MergeCellRightSelected").
        /// </summary>
        public bool? MergeCellRightSelected
        {
            get { return _MergeCellRightSelected; }
            set
            {
                if (_MergeCellRightSelected != value)
                {
                    _MergeCellRightSelected = value;
                    OnPropertyChanged(nameof(MergeCellRightSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies, since null differs from false for bool?.
        /// </summary>
        public bool? MergeCellDownSelected
        {
            get { return _MergeCellDownSelected; }
            set
            {
                if (_MergeCellDownSelected != value)
                {
                    _MergeCellDownSelected = value;
                    OnPropertyChanged(nameof(MergeCellDownSelected));
                }
            }
        }

        /// <summary>
        /// Independent of SplitCellHorizontallySelected; both can hold different values.
        /// </summary>
        public bool? SplitCellVerticallySelected
        {
            get { return _SplitCellVerticallySelected; }
            set
            {
                if (_SplitCellVerticallySelected != value)
                {
                    _SplitCellVerticallySelected = value;
                    OnPropertyChanged(nameof(SplitCellVerticallySelected));
                }
            }
        }

        /// <summary>
        /// Repeating the current value raises nothing.
        /// </summary>
        public bool? SplitCellHorizontallySelected
        {
            get { return _SplitCellHorizontallySelected; }
            set
            {
                if (_SplitCellHorizontallySelected != value)
                {
                    _SplitCellHorizontallySelected = value;
                    OnPropertyChanged(nameof(SplitCellHorizontallySelected));
                }
            }
        }

        /// <summary>
        /// InsertCellBeforeSelected and InsertCellAfterSelected are separate fields.
        /// </summary>
        public bool? InsertCellBeforeSelected
        {
            get { return _InsertCellBeforeSelected; }
            set
            {
                if (_InsertCellBeforeSelected != value)
                {
                    _InsertCellBeforeSelected = value;
                    OnPropertyChanged(nameof(InsertCellBeforeSelected));
                }
            }
        }

        /// <summary>
        /// false to true to false fires two events.
        /// </summary>
        public bool? InsertCellAfterSelected
        {
            get { return _InsertCellAfterSelected; }
            set
            {
                if (_InsertCellAfterSelected != value)
                {
                    _InsertCellAfterSelected = value;
                    OnPropertyChanged(nameof(InsertCellAfterSelected));
                }
            }
        }

        /// <summary>
        /// ToggleScaytSelected is used as named; it follows the same compare-then-notify pattern.
        /// </summary>
        public bool? ToggleScaytSelected
        {
            get { return _ToggleScaytSelected; }
            set
            {
                if (_ToggleScaytSelected != value)
                {
                    _ToggleScaytSelected = value;
                    OnPropertyChanged(nameof(ToggleScaytSelected));
                }
            }
        }

        /// <summary>
        /// Reads null until first assigned; the first value notifies.
        /// </summary>
        public bool? SpellCheckOptionsSelected
        {
            get { return _SpellCheckOptionsSelected; }
            set
            {
                if (_SpellCheckOptionsSelected != value)
                {
                    _SpellCheckOptionsSelected = value;
                    OnPropertyChanged(nameof(SpellCheckOptionsSelected));
                }
            }
        }

        /// <summary>
        /// null to true raises once; true again is filtered.
        /// </summary>
        public bool? ToggleCaseSelected
        {
            get { return _ToggleCaseSelected; }
            set
            {
                if (_ToggleCaseSelected != value)
                {
                    _ToggleCaseSelected = value;
                    OnPropertyChanged(nameof(ToggleCaseSelected));
                }
            }
        }

        /// <summary>
        /// Independent of DeleteNextWordSelected; setting one does not touch the other.
        /// </summary>
        public bool? DeletePreviousWordSelected
        {
            get { return _DeletePreviousWordSelected; }
            set
            {
                if (_DeletePreviousWordSelected != value)
                {
                    _DeletePreviousWordSelected = value;
                    OnPropertyChanged(nameof(DeletePreviousWordSelected));
                }
            }
        }

        /// <summary>
        /// Clearing to null counts as a change and notifies.
        /// </summary>
        public bool? DeleteNextWordSelected
        {
            get { return _DeleteNextWordSelected; }
            set
            {
                if (_DeleteNextWordSelected != value)
                {
                    _DeleteNextWordSelected = value;
                    OnPropertyChanged(nameof(DeleteNextWordSelected));
                }
            }
        }

        /// <summary>
        /// FindSelected and ReplaceSelected keep separate fields.
        /// </summary>
        public bool? FindSelected
        {
            get { return _FindSelected; }
            set
            {
                if (_FindSelected != value)
                {
                    _FindSelected = value;
                    OnPropertyChanged(nameof(FindSelected));
                }
            }
        }

        /// <summary>
        /// An equal write returns without raising the event.
        /// </summary>
        public bool? ReplaceSelected
        {
            get { return _ReplaceSelected; }
            set
            {
                if (_ReplaceSelected != value)
                {
                    _ReplaceSelected = value;
                    OnPropertyChanged(nameof(ReplaceSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies under lifted comparison.
        /// </summary>
        public bool? SelectAllSelected
        {
            get { return _SelectAllSelected; }
            set
            {
                if (_SelectAllSelected != value)
                {
                    _SelectAllSelected = value;
                    OnPropertyChanged(nameof(SelectAllSelected));
                }
            }
        }

        /// <summary>
        /// UndoSelected and RedoSelected are independent; both may be true.
        /// </summary>
        public bool? UndoSelected
        {
            get { return _UndoSelected; }
            set
            {
                if (_UndoSelected != value)
                {
                    _UndoSelected = value;
                    OnPropertyChanged(nameof(UndoSelected));
                }
            }
        }

        /// <summary>
        /// true to false raises PropertyChanged("RedoSelected") once.
        /// </summary>
        public bool? RedoSelected
        {
            get { return _RedoSelected; }
            set
            {
                if (_RedoSelected != value)
                {
                    _RedoSelected = value;
                    OnPropertyChanged(nameof(RedoSelected));
                }
            }
        }

        /// <summary>
        /// The clipboard flags Cut, Copy and Paste each keep their own field.
        /// </summary>
        public bool? CutSelected
        {
            get { return _CutSelected; }
            set
            {
                if (_CutSelected != value)
                {
                    _CutSelected = value;
                    OnPropertyChanged(nameof(CutSelected));
                }
            }
        }

        /// <summary>
        /// CopySelected is separate from CopyTranscriptionSelected and CopyDictationSelected above.
        /// </summary>
        public bool? CopySelected
        {
            get { return _CopySelected; }
            set
            {
                if (_CopySelected != value)
                {
                    _CopySelected = value;
                    OnPropertyChanged(nameof(CopySelected));
                }
            }
        }

        /// <summary>
        /// Starts null; the first real value always notifies.
        /// </summary>
        public bool? PasteSelected
        {
            get { return _PasteSelected; }
            set
            {
                if (_PasteSelected != value)
                {
                    _PasteSelected = value;
                    OnPropertyChanged(nameof(PasteSelected));
                }
            }
        }

        /// <summary>
        /// true to true is skipped; only transitions raise.
        /// </summary>
        public bool? ShowShortcutKeyListSelected
        {
            get { return _ShowShortcutKeyListSelected; }
            set
            {
                if (_ShowShortcutKeyListSelected != value)
                {
                    _ShowShortcutKeyListSelected = value;
                    OnPropertyChanged(nameof(ShowShortcutKeyListSelected));
                }
            }
        }

        /// <summary>
        /// AddSectionSelected and AddSubsectionSelected are separate fields.
        /// </summary>
        public bool? AddSectionSelected
        {
            get { return _AddSectionSelected; }
            set
            {
                if (_AddSectionSelected != value)
                {
                    _AddSectionSelected = value;
                    OnPropertyChanged(nameof(AddSectionSelected));
                }
            }
        }

        /// <summary>
        /// null to true notifies; null to null would not.
        /// </summary>
        public bool? AddSubsectionSelected
        {
            get { return _AddSubsectionSelected; }
            set
            {
                if (_AddSubsectionSelected != value)
                {
                    _AddSubsectionSelected = value;
                    OnPropertyChanged(nameof(AddSubsectionSelected));
                }
            }
        }

        /// <summary>
        /// Independent of MoveSectionContentUpSelected; each has its own field and event name.
        /// </summary>
        public bool? MoveSectionUpSelected
        {
            get { return _MoveSectionUpSelected; }
            set
            {
                if (_MoveSectionUpSelected != value)
                {
                    _MoveSectionUpSelected = value;
                    OnPropertyChanged(nameof(MoveSectionUpSelected));
                }
            }
        }

        /// <summary>
        /// false to null is a change and raises the event.
        /// </summary>
        public bool? MoveSectionContentUpSelected
        {
            get { return _MoveSectionContentUpSelected; }
            set
            {
                if (_MoveSectionContentUpSelected != value)
                {
                    _MoveSectionContentUpSelected = value;
                    OnPropertyChanged(nameof(MoveSectionContentUpSelected));
                }
            }
        }

        /// <summary>
        /// Assigning its current value raises nothing.
        /// </summary>
        public bool? MoveSectionDownSelected
        {
            get { return _MoveSectionDownSelected; }
            set
            {
                if (_MoveSectionDownSelected != value)
                {
                    _MoveSectionDownSelected = value;
                    OnPropertyChanged(nameof(MoveSectionDownSelected));
                }
            }
        }

        /// <summary>
        /// Separate from MoveSectionDownSelected; both can be true together.
        /// </summary>
        public bool? MoveSectionContentDownSelected
        {
            get { return _MoveSectionContentDownSelected; }
            set
            {
                if (_MoveSectionContentDownSelected != value)
                {
                    _MoveSectionContentDownSelected = value;
                    OnPropertyChanged(nameof(MoveSectionContentDownSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies even though a two-state view shows no difference.
        /// </summary>
        public bool? RemoveSectionSelected
        {
            get { return _RemoveSectionSelected; }
            set
            {
                if (_RemoveSectionSelected != value)
                {
                    _RemoveSectionSelected = value;
                    OnPropertyChanged(nameof(RemoveSectionSelected));
                }
            }
        }

        /// <summary>
        /// Independent of RemoveSectionSelected; no setter here updates both.
        /// </summary>
        public bool? RemoveSectionContentsSelected
        {
            get { return _RemoveSectionContentsSelected; }
            set
            {
                if (_RemoveSectionContentsSelected != value)
                {
                    _RemoveSectionContentsSelected = value;
                    OnPropertyChanged(nameof(RemoveSectionContentsSelected));
                }
            }
        }

        /// <summary>
        /// true to false to true raises two events.
        /// </summary>
        public bool? SectionPropertiesSelected
        {
            get { return _SectionPropertiesSelected; }
            set
            {
                if (_SectionPropertiesSelected != value)
                {
                    _SectionPropertiesSelected = value;
                    OnPropertyChanged(nameof(SectionPropertiesSelected));
                }
            }
        }

        /// <summary>
        /// PromoteSectionSelected and DemoteSectionSelected keep separate fields.
        /// </summary>
        public bool? PromoteSectionSelected
        {
            get { return _PromoteSectionSelected; }
            set
            {
                if (_PromoteSectionSelected != value)
                {
                    _PromoteSectionSelected = value;
                    OnPropertyChanged(nameof(PromoteSectionSelected));
                }
            }
        }

        /// <summary>
        /// Reads null on a new instance until assigned.
        /// </summary>
        public bool? DemoteSectionSelected
        {
            get { return _DemoteSectionSelected; }
            set
            {
                if (_DemoteSectionSelected != value)
                {
                    _DemoteSectionSelected = value;
                    OnPropertyChanged(nameof(DemoteSectionSelected));
                }
            }
        }

        /// <summary>
        /// Separate from MoveVoiceToEditCursorSelected; setting one leaves the other as it was.
        /// </summary>
        public bool? AttachVoiceCursorToEditCursorSelected
        {
            get { return _AttachVoiceCursorToEditCursorSelected; }
            set
            {
                if (_AttachVoiceCursorToEditCursorSelected != value)
                {
                    _AttachVoiceCursorToEditCursorSelected = value;
                    OnPropertyChanged(nameof(AttachVoiceCursorToEditCursorSelected));
                }
            }
        }

        /// <summary>
        /// null to true raises PropertyChanged("MoveVoiceToEditCursorSelected").
        /// </summary>
        public bool? MoveVoiceToEditCursorSelected
        {
            get { return _MoveVoiceToEditCursorSelected; }
            set
            {
                if (_MoveVoiceToEditCursorSelected != value)
                {
                    _MoveVoiceToEditCursorSelected = value;
                    OnPropertyChanged(nameof(MoveVoiceToEditCursorSelected));
                }
            }
        }

        /// <summary>
        /// An equal write, such as true over true, is a no-op.
        /// </summary>
        public bool? SplitTranscriptionSelected
        {
            get { return _SplitTranscriptionSelected; }
            set
            {
                if (_SplitTranscriptionSelected != value)
                {
                    _SplitTranscriptionSelected = value;
                    OnPropertyChanged(nameof(SplitTranscriptionSelected));
                }
            }
        }

        /// <summary>
        /// Clearing to null notifies like any other change.
        /// </summary>
        public bool? ToggleCorrectionPlaybackSelected
        {
            get { return _ToggleCorrectionPlaybackSelected; }
            set
            {
                if (_ToggleCorrectionPlaybackSelected != value)
                {
                    _ToggleCorrectionPlaybackSelected = value;
                    OnPropertyChanged(nameof(ToggleCorrectionPlaybackSelected));
                }
            }
        }

        /// <summary>
        /// Starts null; the first true or false is reported.
        /// </summary>
        public bool? RemoveContentAfterCursorSelected
        {
            get { return _RemoveContentAfterCursorSelected; }
            set
            {
                if (_RemoveContentAfterCursorSelected != value)
                {
                    _RemoveContentAfterCursorSelected = value;
                    OnPropertyChanged(nameof(RemoveContentAfterCursorSelected));
                }
            }
        }

        /// <summary>
        /// The JumpTo flags from here are separate fields; none is derived from JumpSelected.
        /// </summary>
        public bool? JumpToEditorSelected
        {
            get { return _JumpToEditorSelected; }
            set
            {
                if (_JumpToEditorSelected != value)
                {
                    _JumpToEditorSelected = value;
                    OnPropertyChanged(nameof(JumpToEditorSelected));
                }
            }
        }

        /// <summary>
        /// null to false notifies, since lifted != treats them as different.
        /// </summary>
        public bool? JumpToPatientIDSelected
        {
            get { return _JumpToPatientIDSelected; }
            set
            {
                if (_JumpToPatientIDSelected != value)
                {
                    _JumpToPatientIDSelected = value;
                    OnPropertyChanged(nameof(JumpToPatientIDSelected));
                }
            }
        }

        /// <summary>
        /// Independent of JumpToPatientIDSelected; each changes only its own field.
        /// </summary>
        public bool? JumpToPatientNameSelected
        {
            get { return _JumpToPatientNameSelected; }
            set
            {
                if (_JumpToPatientNameSelected != value)
                {
                    _JumpToPatientNameSelected = value;
                    OnPropertyChanged(nameof(JumpToPatientNameSelected));
                }
            }
        }

        /// <summary>
        /// true to true is filtered; one event per change.
        /// </summary>
        public bool? JumpToGenderSelected
        {
            get { return _JumpToGenderSelected; }
            set
            {
                if (_JumpToGenderSelected != value)
                {
                    _JumpToGenderSelected = value;
                    OnPropertyChanged(nameof(JumpToGenderSelected));
                }
            }
        }

        /// <summary>
        /// false to null is a change and raises PropertyChanged.
        /// </summary>
        public bool? JumpToBirthDateSelected
        {
            get { return _JumpToBirthDateSelected; }
            set
            {
                if (_JumpToBirthDateSelected != value)
                {
                    _JumpToBirthDateSelected = value;
                    OnPropertyChanged(nameof(JumpToBirthDateSelected));
                }
            }
        }

        /// <summary>
        /// Separate from JumpToBirthDateSelected; both can be true together.
        /// </summary>
        public bool? JumpToAppointmentDateSelected
        {
            get { return _JumpToAppointmentDateSelected; }
            set
            {
                if (_JumpToAppointmentDateSelected != value)
                {
                    _JumpToAppointmentDateSelected = value;
                    OnPropertyChanged(nameof(JumpToAppointmentDateSelected));
                }
            }
        }

        /// <summary>
        /// Assigning the current value raises nothing.
        /// </summary>
        public bool? JumpToOrderNumberSelected
        {
            get { return _JumpToOrderNumberSelected; }
            set
            {
                if (_JumpToOrderNumberSelected != value)
                {
                    _JumpToOrderNumberSelected = value;
                    OnPropertyChanged(nameof(JumpToOrderNumberSelected));
                }
            }
        }

        /// <summary>
        /// null to true stores and notifies once.
        /// </summary>
        public bool? JumpToAuthorSelected
        {
            get { return _JumpToAuthorSelected; }
            set
            {
                if (_JumpToAuthorSelected != value)
                {
                    _JumpToAuthorSelected = value;
                    OnPropertyChanged(nameof(JumpToAuthorSelected));
                }
            }
        }

        /// <summary>
        /// Reads null until first set.
        /// </summary>
        public bool? JumpToDocumentTypeSelected
        {
            get { return _JumpToDocumentTypeSelected; }
            set
            {
                if (_JumpToDocumentTypeSelected != value)
                {
                    _JumpToDocumentTypeSelected = value;
                    OnPropertyChanged(nameof(JumpToDocumentTypeSelected));
                }
            }
        }

        /// <summary>
        /// true to false to true fires twice.
        /// </summary>
        public bool? JumpToLocationSelected
        {
            get { return _JumpToLocationSelected; }
            set
            {
                if (_JumpToLocationSelected != value)
                {
                    _JumpToLocationSelected = value;
                    OnPropertyChanged(nameof(JumpToLocationSelected));
                }
            }
        }

        /// <summary>
        /// Independent of JumpToPatientNameSelected; the two never share state.
        /// </summary>
        public bool? JumpToPatientLetterSelected
        {
            get { return _JumpToPatientLetterSelected; }
            set
            {
                if (_JumpToPatientLetterSelected != value)
                {
                    _JumpToPatientLetterSelected = value;
                    OnPropertyChanged(nameof(JumpToPatientLetterSelected));
                }
            }
        }

        /// <summary>
        /// JumpToUserField1Selected through JumpToUserField5Selected are five separate fields; none
        /// is derived from another.
        /// </summary>
        public bool? JumpToUserField1Selected
        {
            get { return _JumpToUserField1Selected; }
            set
            {
                if (_JumpToUserField1Selected != value)
                {
                    _JumpToUserField1Selected = value;
                    OnPropertyChanged(nameof(JumpToUserField1Selected));
                }
            }
        }

        /// <summary>
        /// null to false notifies; a repeat false does not.
        /// </summary>
        public bool? JumpToUserField2Selected
        {
            get { return _JumpToUserField2Selected; }
            set
            {
                if (_JumpToUserField2Selected != value)
                {
                    _JumpToUserField2Selected = value;
                    OnPropertyChanged(nameof(JumpToUserField2Selected));
                }
            }
        }

        /// <summary>
        /// Setting it leaves the other user-field flags unchanged.
        /// </summary>
        public bool? JumpToUserField3Selected
        {
            get { return _JumpToUserField3Selected; }
            set
            {
                if (_JumpToUserField3Selected != value)
                {
                    _JumpToUserField3Selected = value;
                    OnPropertyChanged(nameof(JumpToUserField3Selected));
                }
            }
        }

        /// <summary>
        /// Clearing to null raises PropertyChanged("JumpToUserField4Selected").
        /// </summary>
        public bool? JumpToUserField4Selected
        {
            get { return _JumpToUserField4Selected; }
            set
            {
                if (_JumpToUserField4Selected != value)
                {
                    _JumpToUserField4Selected = value;
                    OnPropertyChanged(nameof(JumpToUserField4Selected));
                }
            }
        }

        /// <summary>
        /// The last of the five user-field flags; it starts null like the others.
        /// </summary>
        public bool? JumpToUserField5Selected
        {
            get { return _JumpToUserField5Selected; }
            set
            {
                if (_JumpToUserField5Selected != value)
                {
                    _JumpToUserField5Selected = value;
                    OnPropertyChanged(nameof(JumpToUserField5Selected));
                }
            }
        }

        /// <summary>
        /// An equal assignment returns without notifying.
        /// </summary>
        public bool? JumpToAssociatesSelected
        {
            get { return _JumpToAssociatesSelected; }
            set
            {
                if (_JumpToAssociatesSelected != value)
                {
                    _JumpToAssociatesSelected = value;
                    OnPropertyChanged(nameof(JumpToAssociatesSelected));
                }
            }
        }

        /// <summary>
        /// null to true notifies once.
        /// </summary>
        public bool? JumpToSignaturesSelected
        {
            get { return _JumpToSignaturesSelected; }
            set
            {
                if (_JumpToSignaturesSelected != value)
                {
                    _JumpToSignaturesSelected = value;
                    OnPropertyChanged(nameof(JumpToSignaturesSelected));
                }
            }
        }

        /// <summary>
        /// Separate from JumpToCommentsSelected; both can hold different values.
        /// </summary>
        public bool? JumpToCommentTagsSelected
        {
            get { return _JumpToCommentTagsSelected; }
            set
            {
                if (_JumpToCommentTagsSelected != value)
                {
                    _JumpToCommentTagsSelected = value;
                    OnPropertyChanged(nameof(JumpToCommentTagsSelected));
                }
            }
        }

        /// <summary>
        /// false to true raises one event before the setter returns.
        /// </summary>
        public bool? JumpToCommentsSelected
        {
            get { return _JumpToCommentsSelected; }
            set
            {
                if (_JumpToCommentsSelected != value)
                {
                    _JumpToCommentsSelected = value;
                    OnPropertyChanged(nameof(JumpToCommentsSelected));
                }
            }
        }

        /// <summary>
        /// Independent of the QA rating add and remove flags above.
        /// </summary>
        public bool? JumpToRatingsSelected
        {
            get { return _JumpToRatingsSelected; }
            set
            {
                if (_JumpToRatingsSelected != value)
                {
                    _JumpToRatingsSelected = value;
                    OnPropertyChanged(nameof(JumpToRatingsSelected));
                }
            }
        }

        /// <summary>
        /// FixEditorLagSelected is used as named; equal writes raise nothing.
        /// </summary>
        public bool? FixEditorLagSelected
        {
            get { return _FixEditorLagSelected; }
            set
            {
                if (_FixEditorLagSelected != value)
                {
                    _FixEditorLagSelected = value;
                    OnPropertyChanged(nameof(FixEditorLagSelected));
                }
            }
        }

        /// <summary>
        /// GoToStartSelected and GoToEndSelected keep separate fields.
        /// </summary>
        public bool? GoToStartSelected
        {
            get { return _GoToStartSelected; }
            set
            {
                if (_GoToStartSelected != value)
                {
                    _GoToStartSelected = value;
                    OnPropertyChanged(nameof(GoToStartSelected));
                }
            }
        }

        /// <summary>
        /// true to null is a change and notifies.
        /// </summary>
        public bool? GoToEndSelected
        {
            get { return _GoToEndSelected; }
            set
            {
                if (_GoToEndSelected != value)
                {
                    _GoToEndSelected = value;
                    OnPropertyChanged(nameof(GoToEndSelected));
                }
            }
        }

        /// <summary>
        /// The last command flag; null to false still raises, since null differs from false.
        /// </summary>
        public bool? ShowDictationDetailsSelected
        {
            get { return _ShowDictationDetailsSelected; }
            set
            {
                if (_ShowDictationDetailsSelected != value)
                {
                    _ShowDictationDetailsSelected = value;
                    OnPropertyChanged(nameof(ShowDictationDetailsSelected));
                }
            }
        }

        /// <summary>
        /// Raised synchronously on the thread running the setter, so handlers finish before the
        /// setter returns.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private, so only these setters raise the event; outside code cannot force a refresh
        /// without changing a value.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate keeps the null check and the call on the same subscriber list
            // if another thread unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
