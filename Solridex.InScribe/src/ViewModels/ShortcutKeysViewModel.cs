/*
 * Holds one WPF KeyGesture per editor, playback, search and workflow action, and tells listeners
 * when any of them changes. Each public property wraps one private field. Its setter compares the
 * incoming gesture with the stored one by reference, stores it if they differ, and only then calls
 * OnPropertyChanged with the property's own name. OnPropertyChanged raises PropertyChanged through
 * a local copy of the delegate. Nothing in this class creates gestures, so every property reads
 * null until outside code assigns it. The properties share no state except the single event, so
 * they can be set in any order and independently of one another.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that bindings re-read a property when PropertyChanged
    /// names it. No constructor is declared, so the compiler supplies a parameterless one that
    /// leaves every gesture field null.
    /// </summary>
    public class ShortcutKeysViewModel : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Backing store for MoveToPreviousParagraph. Like every field in this region it has no
        /// initializer, so it stays null until its setter runs. Within this class only that setter
        /// writes it.
        /// </summary>
        private KeyGesture _MoveToPreviousParagraph;
        private KeyGesture _MoveToNextParagraph;

        /// <summary>
        /// Each word-movement field is read by one getter and written by one setter. Renaming one
        /// means changing the field, the property and the name string together.
        /// </summary>
        private KeyGesture _MoveToNextWord;
        private KeyGesture _MoveToPreviousWord;

        /// <summary>
        /// Starts null. The matching getter returns that null to any binding that reads it before a
        /// gesture is assigned.
        /// </summary>
        private KeyGesture _MoveToTopOfReportOrSection;
        private KeyGesture _MoveToBottomOfReportOrSection;

        /// <summary>
        /// The scroll fields are separate from the move-to-top and move-to-bottom fields above, so
        /// one combination can be stored in several of them without any check.
        /// </summary>
        private KeyGesture _ScrollToTopOfReport;
        private KeyGesture _ScrollToBottomOfReport;

        /// <summary>
        /// The line-start and line-end fields pair with the SelectStartOfLine and SelectEndOfLine
        /// fields below by name only; no code links them.
        /// </summary>
        private KeyGesture _MoveToStartOfLine;
        private KeyGesture _MoveToEndOfLine;

        private KeyGesture _SelectPreviousParagraph;
        private KeyGesture _SelectNextParagraph;

        private KeyGesture _SelectNextWord;
        private KeyGesture _SelectPreviousWord;

        private KeyGesture _SelectStartOfLine;
        private KeyGesture _SelectEndOfLine;

        /// <summary>
        /// Save and Exit are plain references. Whatever instance a caller assigns is kept as is,
        /// and the same instance can be shared with any other field.
        /// </summary>
        private KeyGesture _Save;
        private KeyGesture _Exit;

        private KeyGesture _CompleteTranscription;

        private KeyGesture _ShowPool;
        private KeyGesture _ShowOptions;

        private KeyGesture _NewTranscription;

        /// <summary>
        /// The MarkForQA and MarkForReview fields are independent; writing one through its setter
        /// never touches the other.
        /// </summary>
        private KeyGesture _MarkForQA;
        private KeyGesture _MarkForReview;

        private KeyGesture _DownloadNextJob;
        private KeyGesture _UploadJobs;

        /// <summary>
        /// Each of the three patient-search fields is written only by its own setter, and each has
        /// its own event name.
        /// </summary>
        private KeyGesture _SearchPatientsByID;
        private KeyGesture _SearchPatientsByName;
        private KeyGesture _SearchPatientsByFullName;

        private KeyGesture _SearchAppointmentsByAuthor;
        private KeyGesture _SearchAppointmentsByPatient;
        private KeyGesture _SearchAppointmentsByOrderNumber;

        private KeyGesture _EditPatient;

        private KeyGesture _ClearPatientLetter;

        private KeyGesture _SelectNextJob;
        private KeyGesture _SelectPreviousJob;

        /// <summary>
        /// The three dictation-index fields are separate from _InsertDictationIndex further down;
        /// nothing here keeps them consistent with each other.
        /// </summary>
        private KeyGesture _MarkDictationIndex;
        private KeyGesture _JumpToDictationIndex;
        private KeyGesture _ClearDictationIndex;

        private KeyGesture _InvalidateTranscription;
        private KeyGesture _RepoolTranscription;

        private KeyGesture _ResetPanelSizes;

        private KeyGesture _InsertAuthor;

        private KeyGesture _ListDocumentTypesByDescriptionChanged;

        /// <summary>
        /// Each playback field (Play, Pause, Stop) stays null until assigned and is announced under
        /// its own property name.
        /// </summary>
        private KeyGesture _Play;
        private KeyGesture _Pause;
        private KeyGesture _Stop;

        private KeyGesture _Rewind;
        private KeyGesture _FastForward;
        private KeyGesture _RestartDictation;

        /// <summary>
        /// Each of the four playback-rate fields is independent; setting one rate gesture neither
        /// clears nor announces the others.
        /// </summary>
        private KeyGesture _SetPlaybackRateToNormal;
        private KeyGesture _SetPlaybackRate;
        private KeyGesture _SetPlaybackRateFaster;
        private KeyGesture _SetPlaybackRateSlower;

        private KeyGesture _SetVolume;
        private KeyGesture _SetVolumeSofter;
        private KeyGesture _SetVolumeLouder;

        private KeyGesture _InsertDictationIndex;

        /// <summary>
        /// Each of the three copy fields is independent of the Cut, Copy and Paste fields declared
        /// later.
        /// </summary>
        private KeyGesture _CopyTranscription;
        private KeyGesture _CopyDictation;
        private KeyGesture _CopyDictationAndHeader;

        private KeyGesture _ViewFeedback;
        private KeyGesture _Jump;

        /// <summary>
        /// Each of the four authenticator fields is written only by its own setter.
        /// </summary>
        private KeyGesture _AddAuthenticator;
        private KeyGesture _DeleteAuthenticator;
        private KeyGesture _MoveAuthenticatorUp;
        private KeyGesture _MoveAuthenticatorDown;

        private KeyGesture _DeleteCommentTag;
        private KeyGesture _AddCommentTag;

        private KeyGesture _AddCC;
        private KeyGesture _DeleteCC;
        private KeyGesture _EditCC;

        private KeyGesture _InsertToWhom;

        private KeyGesture _MakeAssociatePrimary;

        private KeyGesture _CreatePatientAssociate;
        private KeyGesture _SearchAssociateByFullName;

        private KeyGesture _ClearComments;
        private KeyGesture _ShowDiscreteData;
        private KeyGesture _InsertCannedComment;
        private KeyGesture _InsertAutoText;

        private KeyGesture _EditDiscreteData;
        private KeyGesture _DeleteDiscreteData;

        private KeyGesture _ShowComments;

        private KeyGesture _JumpToNextField;

        private KeyGesture _ClearRemainingFields;

        /// <summary>
        /// The QA-rating fields are independent of the MarkForQA field above.
        /// </summary>
        private KeyGesture _AddQARating;
        private KeyGesture _RemoveQARating;

        private KeyGesture _GetDictationTemplates;
        private KeyGesture _GetDocumentTemplates;

        private KeyGesture _ViewPriorTranscriptions;

        private KeyGesture _ShowAutoText;

        private KeyGesture _EditProblemList;
        private KeyGesture _InsertProblemList;

        private KeyGesture _ShowTranscriptionLog;

        private KeyGesture _ShowMTNotes;

        private KeyGesture _ExplorePersonalFiles;
        private KeyGesture _BackupPersonalFiles;
        private KeyGesture _RestorePersonalFiles;

        private KeyGesture _SpellCheck;

        private KeyGesture _AppendByTID;

        private KeyGesture _PreviewTranscription;

        private KeyGesture _GetCharacterCount;

        private KeyGesture _ShowCharacterMap;

        /// <summary>
        /// Each of the three zoom fields is separate from _SetZoomLevel declared further down.
        /// </summary>
        private KeyGesture _SetDefaultZoomLevel;
        private KeyGesture _IncreaseZoomLevel;
        private KeyGesture _DecreaseZoomLevel;

        private KeyGesture _StopDownloads;

        private KeyGesture _LockTranscription;

        private KeyGesture _MaximizeEditor;

        /// <summary>
        /// Each formatting field from _Bold to _RemoveFormat stays null until assigned and is
        /// announced only under its own name.
        /// </summary>
        private KeyGesture _Bold;
        private KeyGesture _Italic;
        private KeyGesture _Underline;
        private KeyGesture _Strike;
        private KeyGesture _Superscript;
        private KeyGesture _Subscript;
        private KeyGesture _RemoveFormat;

        private KeyGesture _NumberedList;
        private KeyGesture _BulletedList;
        private KeyGesture _Indent;
        private KeyGesture _Outdent;

        private KeyGesture _AlignLeft;
        private KeyGesture _AlignCenter;
        private KeyGesture _AlignRight;
        private KeyGesture _AlignJustify;

        private KeyGesture _ShowGlyphs;

        private KeyGesture _SetFontFamily;
        private KeyGesture _SetFontSize;
        private KeyGesture _SetStyle;
        private KeyGesture _SetTextColor;
        private KeyGesture _SetBackgroundColor;
        private KeyGesture _SetZoomLevel;
        private KeyGesture _InsertPageBreak;
        private KeyGesture _InsertHorizontalRule;
        private KeyGesture _EditWithWord;

        /// <summary>
        /// The three table-level fields are independent of the cell, row and column fields that
        /// follow.
        /// </summary>
        private KeyGesture _InsertTable;
        private KeyGesture _ShowTableProperties;
        private KeyGesture _DeleteTable;

        private KeyGesture _ShowCellProperties;
        private KeyGesture _DeleteRow;
        private KeyGesture _InsertRowBefore;
        private KeyGesture _InsertRowAfter;
        private KeyGesture _DeleteColumn;
        private KeyGesture _InsertColumnBefore;
        private KeyGesture _InsertColumnAfter;
        private KeyGesture _DeleteCell;
        private KeyGesture _MergeCell;
        private KeyGesture _MergeCellRight;
        private KeyGesture _MergeCellDown;
        private KeyGesture _SplitCellVertically;
        private KeyGesture _SplitCellHorizontally;
        private KeyGesture _InsertCellBefore;
        private KeyGesture _InsertCellAfter;

        private KeyGesture _ToggleScayt;
        private KeyGesture _SpellCheckOptions;

        private KeyGesture _ToggleCase;
        private KeyGesture _DeletePreviousWord;
        private KeyGesture _DeleteNextWord;

        /// <summary>
        /// Each of these familiar editing actions still starts null here; this class supplies no
        /// default combinations.
        /// </summary>
        private KeyGesture _Find;
        private KeyGesture _Replace;
        private KeyGesture _SelectAll;
        private KeyGesture _Undo;
        private KeyGesture _Redo;
        private KeyGesture _Cut;
        private KeyGesture _Copy;
        private KeyGesture _Paste;

        private KeyGesture _ShowShortcutKeyList;

        /// <summary>
        /// Each section field from _AddSection to _DemoteSection is independent; moving or removing
        /// a gesture for one leaves the rest as they were.
        /// </summary>
        private KeyGesture _AddSection;
        private KeyGesture _AddSubsection;
        private KeyGesture _MoveSectionUp;
        private KeyGesture _MoveSectionContentUp;
        private KeyGesture _MoveSectionDown;
        private KeyGesture _MoveSectionContentDown;
        private KeyGesture _RemoveSection;
        private KeyGesture _RemoveSectionContents;
        private KeyGesture _SectionProperties;
        private KeyGesture _PromoteSection;
        private KeyGesture _DemoteSection;

        private KeyGesture _AttachVoiceCursorToEditCursor;
        private KeyGesture _MoveVoiceToEditCursor;

        private KeyGesture _SplitTranscription;
        private KeyGesture _ToggleCorrectionPlayback;

        private KeyGesture _RemoveContentAfterCursor;

        private KeyGesture _FindExistingTranscription;

        /// <summary>
        /// Each JumpTo field is written only by its own setter, and none of them is derived from
        /// _Jump or _JumpToNextField.
        /// </summary>
        private KeyGesture _JumpToEditor;
        private KeyGesture _JumpToPatientID;
        private KeyGesture _JumpToPatientName;
        private KeyGesture _JumpToGender;
        private KeyGesture _JumpToBirthDate;
        private KeyGesture _JumpToAppointmentDate;
        private KeyGesture _JumpToOrderNumber;
        private KeyGesture _JumpToAuthor;
        private KeyGesture _JumpToDocumentType;
        private KeyGesture _JumpToLocation;
        private KeyGesture _JumpToPatientLetter;
        /// <summary>
        /// The five user-field fields are linked only by the digit in their names; no array or
        /// index ties them together.
        /// </summary>
        private KeyGesture _JumpToUserField1;
        private KeyGesture _JumpToUserField2;
        private KeyGesture _JumpToUserField3;
        private KeyGesture _JumpToUserField4;
        private KeyGesture _JumpToUserField5;
        private KeyGesture _JumpToAssociates;
        private KeyGesture _JumpToSignatures;
        private KeyGesture _JumpToCommentTags;
        private KeyGesture _JumpToComments;
        private KeyGesture _JumpToRatings;

        private KeyGesture _FixEditorLag;

        private KeyGesture _GoToStart;
        private KeyGesture _GoToEnd;

        /// <summary>
        /// Last gesture field. Like the rest, it is null until its setter is first called with a
        /// value.
        /// </summary>
        private KeyGesture _ShowDictationDetails;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Returns null until first assigned. The setter compares references, so a new KeyGesture
        /// built from the same Key and ModifierKeys as the stored one still counts as a change and
        /// raises PropertyChanged.
        /// </summary>
        public KeyGesture MoveToPreviousParagraph
        {
            get
            {
                return _MoveToPreviousParagraph;
            }
            set
            {
                // Skipping equal references means a read-then-write round trip, such as a binding
                // writing back the value it just read, raises no second notification.
                if (_MoveToPreviousParagraph != value)
                {
                    _MoveToPreviousParagraph = value;
                    // The string must match the property name exactly. A mismatch still compiles,
                    // but bindings on MoveToPreviousParagraph would not refresh.
                    OnPropertyChanged("MoveToPreviousParagraph");
                }
            }
        }

        /// <summary>
        /// Independent of MoveToPreviousParagraph: setting one never changes or announces the
        /// other, and nothing stops both from holding the same gesture instance.
        /// </summary>
        public KeyGesture MoveToNextParagraph
        {
            get
            {
                return _MoveToNextParagraph;
            }
            set
            {
                if (_MoveToNextParagraph != value)
                {
                    // The field is written before the notification, so a handler that reads
                    // MoveToNextParagraph during PropertyChanged already sees the new gesture.
                    _MoveToNextParagraph = value;
                    OnPropertyChanged("MoveToNextParagraph");
                }
            }
        }

        /// <summary>
        /// Example: with g1 stored, assigning g1 again raises no event. Assigning null raises one
        /// event named MoveToNextWord. Assigning null again raises nothing, because null equals
        /// null.
        /// </summary>
        public KeyGesture MoveToNextWord
        {
            get
            {
                return _MoveToNextWord;
            }
            set
            {
                if (_MoveToNextWord != value)
                {
                    _MoveToNextWord = value;
                    OnPropertyChanged("MoveToNextWord");
                }
            }
        }

        /// <summary>
        /// KeyGesture exposes Key and Modifiers as read-only, so rebinding this action means
        /// assigning a new instance. A new instance always passes the reference check and notifies.
        /// </summary>
        public KeyGesture MoveToPreviousWord
        {
            get
            {
                return _MoveToPreviousWord;
            }
            set
            {
                if (_MoveToPreviousWord != value)
                {
                    _MoveToPreviousWord = value;
                    OnPropertyChanged("MoveToPreviousWord");
                }
            }
        }

        /// <summary>
        /// Any gesture is accepted as is. Whatever validation a key combination gets happens when
        /// the KeyGesture is constructed, not in this setter.
        /// </summary>
        public KeyGesture MoveToTopOfReportOrSection
        {
            get
            {
                return _MoveToTopOfReportOrSection;
            }
            set
            {
                if (_MoveToTopOfReportOrSection != value)
                {
                    _MoveToTopOfReportOrSection = value;
                    OnPropertyChanged("MoveToTopOfReportOrSection");
                }
            }
        }

        /// <summary>
        /// Shares no state with MoveToTopOfReportOrSection beyond the PropertyChanged event, so the
        /// two may be set in either order.
        /// </summary>
        public KeyGesture MoveToBottomOfReportOrSection
        {
            get
            {
                return _MoveToBottomOfReportOrSection;
            }
            set
            {
                if (_MoveToBottomOfReportOrSection != value)
                {
                    _MoveToBottomOfReportOrSection = value;
                    OnPropertyChanged("MoveToBottomOfReportOrSection");
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously inside this setter. A handler that throws leaves
        /// _ScrollToTopOfReport already updated, and the exception reaches the caller.
        /// </summary>
        public KeyGesture ScrollToTopOfReport
        {
            get
            {
                return _ScrollToTopOfReport;
            }
            set
            {
                if (_ScrollToTopOfReport != value)
                {
                    _ScrollToTopOfReport = value;
                    OnPropertyChanged("ScrollToTopOfReport");
                }
            }
        }

        /// <summary>
        /// Null until assigned, so a binding that reads it earlier receives null rather than any
        /// default key combination.
        /// </summary>
        public KeyGesture ScrollToBottomOfReport
        {
            get
            {
                return _ScrollToBottomOfReport;
            }
            set
            {
                if (_ScrollToBottomOfReport != value)
                {
                    _ScrollToBottomOfReport = value;
                    OnPropertyChanged("ScrollToBottomOfReport");
                }
            }
        }

        /// <summary>
        /// Two distinct KeyGesture objects for the same keys count as different here. Code that
        /// rebuilds gestures from scratch therefore re-notifies this property even when the keys
        /// did not change.
        /// </summary>
        public KeyGesture MoveToStartOfLine
        {
            get
            {
                return _MoveToStartOfLine;
            }
            set
            {
                if (_MoveToStartOfLine != value)
                {
                    _MoveToStartOfLine = value;
                    OnPropertyChanged("MoveToStartOfLine");
                }
            }
        }

        /// <summary>
        /// Nothing checks that this gesture differs from MoveToStartOfLine. Assigning one instance
        /// to both raises one notification for each property.
        /// </summary>
        public KeyGesture MoveToEndOfLine
        {
            get
            {
                return _MoveToEndOfLine;
            }
            set
            {
                if (_MoveToEndOfLine != value)
                {
                    _MoveToEndOfLine = value;
                    OnPropertyChanged("MoveToEndOfLine");
                }
            }
        }

        /// <summary>
        /// The field name, the property name and the string passed to OnPropertyChanged are tied
        /// only by convention, and the compiler checks none of the string. Rename all three
        /// together.
        /// </summary>
        public KeyGesture SelectPreviousParagraph
        {
            get
            {
                return _SelectPreviousParagraph;
            }
            set
            {
                if (_SelectPreviousParagraph != value)
                {
                    _SelectPreviousParagraph = value;
                    OnPropertyChanged("SelectPreviousParagraph");
                }
            }
        }

        /// <summary>
        /// Stores only on a reference change, then announces SelectNextParagraph. Assigning the
        /// value it already holds raises nothing.
        /// </summary>
        public KeyGesture SelectNextParagraph
        {
            get
            {
                return _SelectNextParagraph;
            }
            set
            {
                if (_SelectNextParagraph != value)
                {
                    _SelectNextParagraph = value;
                    OnPropertyChanged("SelectNextParagraph");
                }
            }
        }

        /// <summary>
        /// Example: with null stored, assigning g2 fires PropertyChanged once, naming
        /// SelectNextWord. The getter then returns that same g2 instance, not a copy.
        /// </summary>
        public KeyGesture SelectNextWord
        {
            get
            {
                return _SelectNextWord;
            }
            set
            {
                if (_SelectNextWord != value)
                {
                    _SelectNextWord = value;
                    OnPropertyChanged("SelectNextWord");
                }
            }
        }

        /// <summary>
        /// Clearing works by assigning null. That raises one notification if a gesture was stored
        /// and none if the property was already null.
        /// </summary>
        public KeyGesture SelectPreviousWord
        {
            get
            {
                return _SelectPreviousWord;
            }
            set
            {
                if (_SelectPreviousWord != value)
                {
                    _SelectPreviousWord = value;
                    OnPropertyChanged("SelectPreviousWord");
                }
            }
        }

        /// <summary>
        /// With no handler attached the setter still stores the value; OnPropertyChanged simply
        /// finds no subscriber and returns.
        /// </summary>
        public KeyGesture SelectStartOfLine
        {
            get
            {
                return _SelectStartOfLine;
            }
            set
            {
                if (_SelectStartOfLine != value)
                {
                    _SelectStartOfLine = value;
                    OnPropertyChanged("SelectStartOfLine");
                }
            }
        }

        /// <summary>
        /// Setting this from inside a PropertyChanged handler for another property re-enters
        /// OnPropertyChanged. The nested event finishes before the outer handler resumes.
        /// </summary>
        public KeyGesture SelectEndOfLine
        {
            get
            {
                return _SelectEndOfLine;
            }
            set
            {
                if (_SelectEndOfLine != value)
                {
                    _SelectEndOfLine = value;
                    OnPropertyChanged("SelectEndOfLine");
                }
            }
        }

        /// <summary>
        /// Example: Save holds g1 and a caller assigns g1 again, so the check is false and no event
        /// fires. Assigning g3 with the same keys as g1 fires one event, because g3 is a different
        /// object.
        /// </summary>
        public KeyGesture Save
        {
            get
            {
                return _Save;
            }
            set
            {
                if (_Save != value)
                {
                    _Save = value;
                    OnPropertyChanged("Save");
                }
            }
        }

        /// <summary>
        /// The getter returns the very instance that was set, so two properties given one instance
        /// share it.
        /// </summary>
        public KeyGesture Exit
        {
            get
            {
                return _Exit;
            }
            set
            {
                if (_Exit != value)
                {
                    _Exit = value;
                    OnPropertyChanged("Exit");
                }
            }
        }

        /// <summary>
        /// Touches only _CompleteTranscription and the PropertyChanged event; no other gesture
        /// depends on it here.
        /// </summary>
        public KeyGesture CompleteTranscription
        {
            get
            {
                return _CompleteTranscription;
            }
            set
            {
                if (_CompleteTranscription != value)
                {
                    _CompleteTranscription = value;
                    OnPropertyChanged("CompleteTranscription");
                }
            }
        }

        /// <summary>
        /// Defaults to null because neither the field declaration nor any constructor assigns it.
        /// </summary>
        public KeyGesture ShowPool
        {
            get
            {
                return _ShowPool;
            }
            set
            {
                if (_ShowPool != value)
                {
                    _ShowPool = value;
                    OnPropertyChanged("ShowPool");
                }
            }
        }

        /// <summary>
        /// Bindings match against the name string raised here, so it must stay in step with the
        /// property name ShowOptions.
        /// </summary>
        public KeyGesture ShowOptions
        {
            get
            {
                return _ShowOptions;
            }
            set
            {
                if (_ShowOptions != value)
                {
                    _ShowOptions = value;
                    OnPropertyChanged("ShowOptions");
                }
            }
        }

        /// <summary>
        /// Assignment comes before notification, so a listener that reads NewTranscription inside
        /// its handler gets the incoming gesture, not the old one.
        /// </summary>
        public KeyGesture NewTranscription
        {
            get
            {
                return _NewTranscription;
            }
            set
            {
                if (_NewTranscription != value)
                {
                    _NewTranscription = value;
                    OnPropertyChanged("NewTranscription");
                }
            }
        }

        /// <summary>
        /// Accepts any KeyGesture or null. A gesture already held by another property is not
        /// detected.
        /// </summary>
        public KeyGesture MarkForQA
        {
            get
            {
                return _MarkForQA;
            }
            set
            {
                if (_MarkForQA != value)
                {
                    _MarkForQA = value;
                    OnPropertyChanged("MarkForQA");
                }
            }
        }

        /// <summary>
        /// Independent of MarkForQA. Giving both the same instance is allowed and raises a separate
        /// event for each property.
        /// </summary>
        public KeyGesture MarkForReview
        {
            get
            {
                return _MarkForReview;
            }
            set
            {
                if (_MarkForReview != value)
                {
                    _MarkForReview = value;
                    OnPropertyChanged("MarkForReview");
                }
            }
        }

        /// <summary>
        /// A reference change is all it takes to notify, so rebuilding an identical gesture raises
        /// PropertyChanged even though the keys are the same.
        /// </summary>
        public KeyGesture DownloadNextJob
        {
            get
            {
                return _DownloadNextJob;
            }
            set
            {
                if (_DownloadNextJob != value)
                {
                    _DownloadNextJob = value;
                    OnPropertyChanged("DownloadNextJob");
                }
            }
        }

        /// <summary>
        /// Null until set. Assigning null when the property is already null is skipped by the
        /// inequality check, so no event fires.
        /// </summary>
        public KeyGesture UploadJobs
        {
            get
            {
                return _UploadJobs;
            }
            set
            {
                if (_UploadJobs != value)
                {
                    _UploadJobs = value;
                    OnPropertyChanged("UploadJobs");
                }
            }
        }

        /// <summary>
        /// The first of three patient-search gestures, each with its own field and event name; none
        /// of them notifies the others.
        /// </summary>
        public KeyGesture SearchPatientsByID
        {
            get
            {
                return _SearchPatientsByID;
            }
            set
            {
                if (_SearchPatientsByID != value)
                {
                    _SearchPatientsByID = value;
                    OnPropertyChanged("SearchPatientsByID");
                }
            }
        }

        /// <summary>
        /// Handlers are invoked synchronously on whichever thread runs this setter; the class adds
        /// no dispatching.
        /// </summary>
        public KeyGesture SearchPatientsByName
        {
            get
            {
                return _SearchPatientsByName;
            }
            set
            {
                if (_SearchPatientsByName != value)
                {
                    _SearchPatientsByName = value;
                    OnPropertyChanged("SearchPatientsByName");
                }
            }
        }

        /// <summary>
        /// The string passed to OnPropertyChanged must stay identical to SearchPatientsByFullName,
        /// or bindings to it will not refresh.
        /// </summary>
        public KeyGesture SearchPatientsByFullName
        {
            get
            {
                return _SearchPatientsByFullName;
            }
            set
            {
                if (_SearchPatientsByFullName != value)
                {
                    _SearchPatientsByFullName = value;
                    OnPropertyChanged("SearchPatientsByFullName");
                }
            }
        }

        /// <summary>
        /// This setter does not check the gesture against the other appointment-search gestures, so
        /// conflicting combinations are not resolved here.
        /// </summary>
        public KeyGesture SearchAppointmentsByAuthor
        {
            get
            {
                return _SearchAppointmentsByAuthor;
            }
            set
            {
                if (_SearchAppointmentsByAuthor != value)
                {
                    _SearchAppointmentsByAuthor = value;
                    OnPropertyChanged("SearchAppointmentsByAuthor");
                }
            }
        }
        /// <summary>
        /// Example: assigning g1, then g1 again, then g2, starting from null, yields two
        /// PropertyChanged events: one for g1 and one for g2.
        /// </summary>
        public KeyGesture SearchAppointmentsByPatient
        {
            get
            {
                return _SearchAppointmentsByPatient;
            }
            set
            {
                if (_SearchAppointmentsByPatient != value)
                {
                    _SearchAppointmentsByPatient = value;
                    OnPropertyChanged("SearchAppointmentsByPatient");
                }
            }
        }

        /// <summary>
        /// Stores the reference itself, so the getter returns exactly the instance that was
        /// assigned.
        /// </summary>
        public KeyGesture SearchAppointmentsByOrderNumber
        {
            get
            {
                return _SearchAppointmentsByOrderNumber;
            }
            set
            {
                if (_SearchAppointmentsByOrderNumber != value)
                {
                    _SearchAppointmentsByOrderNumber = value;
                    OnPropertyChanged("SearchAppointmentsByOrderNumber");
                }
            }
        }

        /// <summary>
        /// A handler exception escapes this setter after _EditPatient has already been replaced, so
        /// the new gesture is kept even when notification fails.
        /// </summary>
        public KeyGesture EditPatient
        {
            get
            {
                return _EditPatient;
            }
            set
            {
                if (_EditPatient != value)
                {
                    _EditPatient = value;
                    OnPropertyChanged("EditPatient");
                }
            }
        }

        /// <summary>
        /// Starts null and stays null until a caller outside this class assigns it.
        /// </summary>
        public KeyGesture ClearPatientLetter
        {
            get
            {
                return _ClearPatientLetter;
            }
            set
            {
                if (_ClearPatientLetter != value)
                {
                    _ClearPatientLetter = value;
                    OnPropertyChanged("ClearPatientLetter");
                }
            }
        }

        /// <summary>
        /// Independent of SelectPreviousJob, and either may be assigned first.
        /// </summary>
        public KeyGesture SelectNextJob
        {
            get
            {
                return _SelectNextJob;
            }
            set
            {
                if (_SelectNextJob != value)
                {
                    _SelectNextJob = value;
                    OnPropertyChanged("SelectNextJob");
                }
            }
        }

        /// <summary>
        /// A fresh KeyGesture with the same keys as the stored one is treated as different and is
        /// announced.
        /// </summary>
        public KeyGesture SelectPreviousJob
        {
            get
            {
                return _SelectPreviousJob;
            }
            set
            {
                if (_SelectPreviousJob != value)
                {
                    _SelectPreviousJob = value;
                    OnPropertyChanged("SelectPreviousJob");
                }
            }
        }

        /// <summary>
        /// One of a trio with JumpToDictationIndex and ClearDictationIndex; each stores and
        /// announces only itself.
        /// </summary>
        public KeyGesture MarkDictationIndex
        {
            get
            {
                return _MarkDictationIndex;
            }
            set
            {
                if (_MarkDictationIndex != value)
                {
                    _MarkDictationIndex = value;
                    OnPropertyChanged("MarkDictationIndex");
                }
            }
        }

        /// <summary>
        /// Assigning the instance it already holds does nothing, which keeps two-way bindings from
        /// echoing notifications.
        /// </summary>
        public KeyGesture JumpToDictationIndex
        {
            get
            {
                return _JumpToDictationIndex;
            }
            set
            {
                if (_JumpToDictationIndex != value)
                {
                    _JumpToDictationIndex = value;
                    OnPropertyChanged("JumpToDictationIndex");
                }
            }
        }

        /// <summary>
        /// Assigning null clears the gesture, and a notification fires only if something was stored
        /// before.
        /// </summary>
        public KeyGesture ClearDictationIndex
        {
            get
            {
                return _ClearDictationIndex;
            }
            set
            {
                if (_ClearDictationIndex != value)
                {
                    _ClearDictationIndex = value;
                    OnPropertyChanged("ClearDictationIndex");
                }
            }
        }

        /// <summary>
        /// The combination is not validated. Any KeyGesture instance is stored, including one held
        /// by another property.
        /// </summary>
        public KeyGesture InvalidateTranscription
        {
            get
            {
                return _InvalidateTranscription;
            }
            set
            {
                if (_InvalidateTranscription != value)
                {
                    _InvalidateTranscription = value;
                    OnPropertyChanged("InvalidateTranscription");
                }
            }
        }

        /// <summary>
        /// The field is updated before the event, so handlers see RepoolTranscription already
        /// holding the new gesture.
        /// </summary>
        public KeyGesture RepoolTranscription
        {
            get
            {
                return _RepoolTranscription;
            }
            set
            {
                if (_RepoolTranscription != value)
                {
                    _RepoolTranscription = value;
                    OnPropertyChanged("RepoolTranscription");
                }
            }
        }

        /// <summary>
        /// The name passed to OnPropertyChanged must keep matching the property; the compiler will
        /// not catch a mismatch in the string.
        /// </summary>
        public KeyGesture ResetPanelSizes
        {
            get
            {
                return _ResetPanelSizes;
            }
            set
            {
                if (_ResetPanelSizes != value)
                {
                    _ResetPanelSizes = value;
                    OnPropertyChanged("ResetPanelSizes");
                }
            }
        }

        /// <summary>
        /// Example: InsertAuthor holds g1 and a caller assigns null. The references differ, so
        /// _InsertAuthor becomes null and one event names InsertAuthor.
        /// </summary>
        public KeyGesture InsertAuthor
        {
            get
            {
                return _InsertAuthor;
            }
            set
            {
                if (_InsertAuthor != value)
                {
                    _InsertAuthor = value;
                    OnPropertyChanged("InsertAuthor");
                }
            }
        }

        /// <summary>
        /// The property, its field and its event string all carry this exact name. Changing one
        /// without the other two leaves bindings unrefreshed.
        /// </summary>
        public KeyGesture ListDocumentTypesByDescriptionChanged
        {
            get
            {
                return _ListDocumentTypesByDescriptionChanged;
            }
            set
            {
                if (_ListDocumentTypesByDescriptionChanged != value)
                {
                    _ListDocumentTypesByDescriptionChanged = value;
                    OnPropertyChanged("ListDocumentTypesByDescriptionChanged");
                }
            }
        }

        /// <summary>
        /// Play, Pause and Stop each keep their own field, so setting one never notifies the
        /// others.
        /// </summary>
        public KeyGesture Play
        {
            get
            {
                return _Play;
            }
            set
            {
                if (_Play != value)
                {
                    _Play = value;
                    OnPropertyChanged("Play");
                }
            }
        }

        /// <summary>
        /// Null until assigned. It may be given the same instance as Play, and both getters will
        /// then return it.
        /// </summary>
        public KeyGesture Pause
        {
            get
            {
                return _Pause;
            }
            set
            {
                if (_Pause != value)
                {
                    _Pause = value;
                    OnPropertyChanged("Pause");
                }
            }
        }

        /// <summary>
        /// Event handlers run inside this setter, on the caller's thread, before it returns.
        /// </summary>
        public KeyGesture Stop
        {
            get
            {
                return _Stop;
            }
            set
            {
                if (_Stop != value)
                {
                    _Stop = value;
                    OnPropertyChanged("Stop");
                }
            }
        }

        /// <summary>
        /// Because the comparison is by reference, a rebuilt gesture with unchanged keys still
        /// raises PropertyChanged for Rewind.
        /// </summary>
        public KeyGesture Rewind
        {
            get
            {
                return _Rewind;
            }
            set
            {
                if (_Rewind != value)
                {
                    _Rewind = value;
                    OnPropertyChanged("Rewind");
                }
            }
        }

        /// <summary>
        /// Independent of Rewind, and no check stops the two from holding identical key
        /// combinations.
        /// </summary>
        public KeyGesture FastForward
        {
            get
            {
                return _FastForward;
            }
            set
            {
                if (_FastForward != value)
                {
                    _FastForward = value;
                    OnPropertyChanged("FastForward");
                }
            }
        }

        /// <summary>
        /// Assigning the current instance again returns without touching the field or raising the
        /// event.
        /// </summary>
        public KeyGesture RestartDictation
        {
            get
            {
                return _RestartDictation;
            }
            set
            {
                if (_RestartDictation != value)
                {
                    _RestartDictation = value;
                    OnPropertyChanged("RestartDictation");
                }
            }
        }

        /// <summary>
        /// One of four playback-rate gestures, each with its own field and event name; none updates
        /// the others.
        /// </summary>
        public KeyGesture SetPlaybackRateToNormal
        {
            get
            {
                return _SetPlaybackRateToNormal;
            }
            set
            {
                if (_SetPlaybackRateToNormal != value)
                {
                    _SetPlaybackRateToNormal = value;
                    OnPropertyChanged("SetPlaybackRateToNormal");
                }
            }
        }

        /// <summary>
        /// Starts null, so bindings read null until the first assignment.
        /// </summary>
        public KeyGesture SetPlaybackRate
        {
            get
            {
                return _SetPlaybackRate;
            }
            set
            {
                if (_SetPlaybackRate != value)
                {
                    _SetPlaybackRate = value;
                    OnPropertyChanged("SetPlaybackRate");
                }
            }
        }

        /// <summary>
        /// Example: with g1 stored, assigning g2 with the same keys makes g1 != g2 true by
        /// reference, so _SetPlaybackRateFaster becomes g2 and one event fires.
        /// </summary>
        public KeyGesture SetPlaybackRateFaster
        {
            get
            {
                return _SetPlaybackRateFaster;
            }
            set
            {
                if (_SetPlaybackRateFaster != value)
                {
                    _SetPlaybackRateFaster = value;
                    OnPropertyChanged("SetPlaybackRateFaster");
                }
            }
        }

        /// <summary>
        /// The field is replaced before the event, so listeners see the new gesture when they read
        /// SetPlaybackRateSlower.
        /// </summary>
        public KeyGesture SetPlaybackRateSlower
        {
            get
            {
                return _SetPlaybackRateSlower;
            }
            set
            {
                if (_SetPlaybackRateSlower != value)
                {
                    _SetPlaybackRateSlower = value;
                    OnPropertyChanged("SetPlaybackRateSlower");
                }
            }
        }

        /// <summary>
        /// Follows the same store-then-notify sequence; nothing ties SetVolume to SetVolumeSofter
        /// or SetVolumeLouder.
        /// </summary>
        public KeyGesture SetVolume
        {
            get
            {
                return _SetVolume;
            }
            set
            {
                if (_SetVolume != value)
                {
                    _SetVolume = value;
                    OnPropertyChanged("SetVolume");
                }
            }
        }

        /// <summary>
        /// Null is a legal value: assigning it clears the gesture and notifies if one was stored.
        /// </summary>
        public KeyGesture SetVolumeSofter
        {
            get
            {
                return _SetVolumeSofter;
            }
            set
            {
                if (_SetVolumeSofter != value)
                {
                    _SetVolumeSofter = value;
                    OnPropertyChanged("SetVolumeSofter");
                }
            }
        }

        /// <summary>
        /// There is no duplicate check against SetVolumeSofter, so both may end up with one
        /// combination.
        /// </summary>
        public KeyGesture SetVolumeLouder
        {
            get
            {
                return _SetVolumeLouder;
            }
            set
            {
                if (_SetVolumeLouder != value)
                {
                    _SetVolumeLouder = value;
                    OnPropertyChanged("SetVolumeLouder");
                }
            }
        }

        /// <summary>
        /// Separate from MarkDictationIndex; each property keeps its own gesture and its own event
        /// name.
        /// </summary>
        public KeyGesture InsertDictationIndex
        {
            get
            {
                return _InsertDictationIndex;
            }
            set
            {
                if (_InsertDictationIndex != value)
                {
                    _InsertDictationIndex = value;
                    OnPropertyChanged("InsertDictationIndex");
                }
            }
        }

        /// <summary>
        /// The getter returns the stored reference directly, so callers receive the same instance
        /// that was assigned.
        /// </summary>
        public KeyGesture CopyTranscription
        {
            get
            {
                return _CopyTranscription;
            }
            set
            {
                if (_CopyTranscription != value)
                {
                    _CopyTranscription = value;
                    OnPropertyChanged("CopyTranscription");
                }
            }
        }

        /// <summary>
        /// Reassigning the stored instance raises nothing. Only a different reference, including
        /// null, triggers the event.
        /// </summary>
        public KeyGesture CopyDictation
        {
            get
            {
                return _CopyDictation;
            }
            set
            {
                if (_CopyDictation != value)
                {
                    _CopyDictation = value;
                    OnPropertyChanged("CopyDictation");
                }
            }
        }

        /// <summary>
        /// Independent of CopyDictation; setting either one announces only its own name.
        /// </summary>
        public KeyGesture CopyDictationAndHeader
        {
            get
            {
                return _CopyDictationAndHeader;
            }
            set
            {
                if (_CopyDictationAndHeader != value)
                {
                    _CopyDictationAndHeader = value;
                    OnPropertyChanged("CopyDictationAndHeader");
                }
            }
        }

        /// <summary>
        /// Because assignment comes first, a handler that throws leaves _ViewFeedback already
        /// updated.
        /// </summary>
        public KeyGesture ViewFeedback
        {
            get
            {
                return _ViewFeedback;
            }
            set
            {
                if (_ViewFeedback != value)
                {
                    _ViewFeedback = value;
                    OnPropertyChanged("ViewFeedback");
                }
            }
        }

        /// <summary>
        /// Has its own field, apart from the JumpTo gestures below, and setting it announces only
        /// the name Jump.
        /// </summary>
        public KeyGesture Jump
        {
            get
            {
                return _Jump;
            }
            set
            {
                if (_Jump != value)
                {
                    _Jump = value;
                    OnPropertyChanged("Jump");
                }
            }
        }

        /// <summary>
        /// The first of four authenticator gestures; each setter touches only its own field and
        /// raises only its own name.
        /// </summary>
        public KeyGesture AddAuthenticator
        {
            get
            {
                return _AddAuthenticator;
            }
            set
            {
                if (_AddAuthenticator != value)
                {
                    _AddAuthenticator = value;
                    OnPropertyChanged("AddAuthenticator");
                }
            }
        }
        /// <summary>
        /// Null until set, and nothing stops it from sharing an instance with AddAuthenticator.
        /// </summary>
        public KeyGesture DeleteAuthenticator
        {
            get
            {
                return _DeleteAuthenticator;
            }
            set
            {
                if (_DeleteAuthenticator != value)
                {
                    _DeleteAuthenticator = value;
                    OnPropertyChanged("DeleteAuthenticator");
                }
            }
        }
        /// <summary>
        /// A new gesture with the same keys counts as a change, because only references are
        /// compared.
        /// </summary>
        public KeyGesture MoveAuthenticatorUp
        {
            get
            {
                return _MoveAuthenticatorUp;
            }
            set
            {
                if (_MoveAuthenticatorUp != value)
                {
                    _MoveAuthenticatorUp = value;
                    OnPropertyChanged("MoveAuthenticatorUp");
                }
            }
        }

        /// <summary>
        /// Example: going from null to g1 and back to null yields two events for
        /// MoveAuthenticatorDown, one for each real change.
        /// </summary>
        public KeyGesture MoveAuthenticatorDown
        {
            get
            {
                return _MoveAuthenticatorDown;
            }
            set
            {
                if (_MoveAuthenticatorDown != value)
                {
                    _MoveAuthenticatorDown = value;
                    OnPropertyChanged("MoveAuthenticatorDown");
                }
            }
        }

        /// <summary>
        /// The event string must stay identical to the property name for bindings to refresh.
        /// </summary>
        public KeyGesture DeleteCommentTag
        {
            get
            {
                return _DeleteCommentTag;
            }
            set
            {
                if (_DeleteCommentTag != value)
                {
                    _DeleteCommentTag = value;
                    OnPropertyChanged("DeleteCommentTag");
                }
            }
        }

        /// <summary>
        /// Stores first and then notifies, so handlers read the new gesture from AddCommentTag.
        /// </summary>
        public KeyGesture AddCommentTag
        {
            get
            {
                return _AddCommentTag;
            }
            set
            {
                if (_AddCommentTag != value)
                {
                    _AddCommentTag = value;
                    OnPropertyChanged("AddCommentTag");
                }
            }
        }

        /// <summary>
        /// The field, the property and the event string must all keep this exact name.
        /// </summary>
        public KeyGesture AddCC
        {
            get
            {
                return _AddCC;
            }
            set
            {
                if (_AddCC != value)
                {
                    _AddCC = value;
                    OnPropertyChanged("AddCC");
                }
            }
        }

        /// <summary>
        /// Independent of AddCC and EditCC; no checks run across properties.
        /// </summary>
        public KeyGesture DeleteCC
        {
            get
            {
                return _DeleteCC;
            }
            set
            {
                if (_DeleteCC != value)
                {
                    _DeleteCC = value;
                    OnPropertyChanged("DeleteCC");
                }
            }
        }

        /// <summary>
        /// Assigning the instance already stored is ignored, so no event fires.
        /// </summary>
        public KeyGesture EditCC
        {
            get
            {
                return _EditCC;
            }
            set
            {
                if (_EditCC != value)
                {
                    _EditCC = value;
                    OnPropertyChanged("EditCC");
                }
            }
        }

        /// <summary>
        /// Null until assigned. Clearing with null notifies once if a gesture was stored.
        /// </summary>
        public KeyGesture InsertToWhom
        {
            get
            {
                return _InsertToWhom;
            }
            set
            {
                if (_InsertToWhom != value)
                {
                    _InsertToWhom = value;
                    OnPropertyChanged("InsertToWhom");
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously inside the setter, so a slow handler delays the caller's
        /// return.
        /// </summary>
        public KeyGesture MakeAssociatePrimary
        {
            get
            {
                return _MakeAssociatePrimary;
            }
            set
            {
                if (_MakeAssociatePrimary != value)
                {
                    _MakeAssociatePrimary = value;
                    OnPropertyChanged("MakeAssociatePrimary");
                }
            }
        }

        /// <summary>
        /// A rebuilt gesture with identical keys passes the reference check and notifies.
        /// </summary>
        public KeyGesture CreatePatientAssociate
        {
            get
            {
                return _CreatePatientAssociate;
            }
            set
            {
                if (_CreatePatientAssociate != value)
                {
                    _CreatePatientAssociate = value;
                    OnPropertyChanged("CreatePatientAssociate");
                }
            }
        }

        /// <summary>
        /// Separate from SearchPatientsByFullName. The two may hold the same gesture, and neither
        /// is told about the other.
        /// </summary>
        public KeyGesture SearchAssociateByFullName
        {
            get
            {
                return _SearchAssociateByFullName;
            }
            set
            {
                if (_SearchAssociateByFullName != value)
                {
                    _SearchAssociateByFullName = value;
                    OnPropertyChanged("SearchAssociateByFullName");
                }
            }
        }

        /// <summary>
        /// Any KeyGesture is accepted without inspection; only the reference comparison decides
        /// whether anything happens.
        /// </summary>
        public KeyGesture ClearComments
        {
            get
            {
                return _ClearComments;
            }
            set
            {
                if (_ClearComments != value)
                {
                    _ClearComments = value;
                    OnPropertyChanged("ClearComments");
                }
            }
        }

        /// <summary>
        /// The getter returns the stored reference or null; nothing is created on read.
        /// </summary>
        public KeyGesture ShowDiscreteData
        {
            get
            {
                return _ShowDiscreteData;
            }
            set
            {
                if (_ShowDiscreteData != value)
                {
                    _ShowDiscreteData = value;
                    OnPropertyChanged("ShowDiscreteData");
                }
            }
        }

        /// <summary>
        /// Example: with g1 stored, assigning g1 returns early. Assigning g4 stores g4 and
        /// announces InsertCannedComment once.
        /// </summary>
        public KeyGesture InsertCannedComment
        {
            get
            {
                return _InsertCannedComment;
            }
            set
            {
                if (_InsertCannedComment != value)
                {
                    _InsertCannedComment = value;
                    OnPropertyChanged("InsertCannedComment");
                }
            }
        }

        /// <summary>
        /// Independent of ShowAutoText further down; each announces only its own name.
        /// </summary>
        public KeyGesture InsertAutoText
        {
            get
            {
                return _InsertAutoText;
            }
            set
            {
                if (_InsertAutoText != value)
                {
                    _InsertAutoText = value;
                    OnPropertyChanged("InsertAutoText");
                }
            }
        }

        /// <summary>
        /// The field update comes before the event, so a handler that reads EditDiscreteData sees
        /// the new value.
        /// </summary>
        public KeyGesture EditDiscreteData
        {
            get
            {
                return _EditDiscreteData;
            }
            set
            {
                if (_EditDiscreteData != value)
                {
                    _EditDiscreteData = value;
                    OnPropertyChanged("EditDiscreteData");
                }
            }
        }

        /// <summary>
        /// Null is accepted and clears the gesture, raising one event if a gesture was stored.
        /// </summary>
        public KeyGesture DeleteDiscreteData
        {
            get
            {
                return _DeleteDiscreteData;
            }
            set
            {
                if (_DeleteDiscreteData != value)
                {
                    _DeleteDiscreteData = value;
                    OnPropertyChanged("DeleteDiscreteData");
                }
            }
        }

        /// <summary>
        /// Keep the event string matching ShowComments. A mismatch compiles cleanly, but bindings
        /// stay stale.
        /// </summary>
        public KeyGesture ShowComments
        {
            get
            {
                return _ShowComments;
            }
            set
            {
                if (_ShowComments != value)
                {
                    _ShowComments = value;
                    OnPropertyChanged("ShowComments");
                }
            }
        }

        /// <summary>
        /// Separate from ClearRemainingFields; setting one does not notify the other.
        /// </summary>
        public KeyGesture JumpToNextField
        {
            get
            {
                return _JumpToNextField;
            }
            set
            {
                if (_JumpToNextField != value)
                {
                    _JumpToNextField = value;
                    OnPropertyChanged("JumpToNextField");
                }
            }
        }

        /// <summary>
        /// Reassigning the current instance does nothing: no store and no event.
        /// </summary>
        public KeyGesture ClearRemainingFields
        {
            get
            {
                return _ClearRemainingFields;
            }
            set
            {
                if (_ClearRemainingFields != value)
                {
                    _ClearRemainingFields = value;
                    OnPropertyChanged("ClearRemainingFields");
                }
            }
        }

        /// <summary>
        /// Paired with RemoveQARating by name only; the two setters share nothing but the event.
        /// </summary>
        public KeyGesture AddQARating
        {
            get
            {
                return _AddQARating;
            }
            set
            {
                if (_AddQARating != value)
                {
                    _AddQARating = value;
                    OnPropertyChanged("AddQARating");
                }
            }
        }

        /// <summary>
        /// Identical keys in a new object still count as a change, because only references are
        /// compared.
        /// </summary>
        public KeyGesture RemoveQARating
        {
            get
            {
                return _RemoveQARating;
            }
            set
            {
                if (_RemoveQARating != value)
                {
                    _RemoveQARating = value;
                    OnPropertyChanged("RemoveQARating");
                }
            }
        }

        /// <summary>
        /// Null until assigned by code outside this class.
        /// </summary>
        public KeyGesture GetDictationTemplates
        {
            get
            {
                return _GetDictationTemplates;
            }
            set
            {
                if (_GetDictationTemplates != value)
                {
                    _GetDictationTemplates = value;
                    OnPropertyChanged("GetDictationTemplates");
                }
            }
        }

        /// <summary>
        /// Independent of GetDictationTemplates, and both may hold the same instance.
        /// </summary>
        public KeyGesture GetDocumentTemplates
        {
            get
            {
                return _GetDocumentTemplates;
            }
            set
            {
                if (_GetDocumentTemplates != value)
                {
                    _GetDocumentTemplates = value;
                    OnPropertyChanged("GetDocumentTemplates");
                }
            }
        }

        /// <summary>
        /// A throwing handler leaves the new gesture stored and propagates out of this setter.
        /// </summary>
        public KeyGesture ViewPriorTranscriptions
        {
            get
            {
                return _ViewPriorTranscriptions;
            }
            set
            {
                if (_ViewPriorTranscriptions != value)
                {
                    _ViewPriorTranscriptions = value;
                    OnPropertyChanged("ViewPriorTranscriptions");
                }
            }
        }

        /// <summary>
        /// There is no duplicate check against InsertAutoText or any other gesture.
        /// </summary>
        public KeyGesture ShowAutoText
        {
            get
            {
                return _ShowAutoText;
            }
            set
            {
                if (_ShowAutoText != value)
                {
                    _ShowAutoText = value;
                    OnPropertyChanged("ShowAutoText");
                }
            }
        }

        /// <summary>
        /// Stores and then announces, so handlers observe the updated EditProblemList.
        /// </summary>
        public KeyGesture EditProblemList
        {
            get
            {
                return _EditProblemList;
            }
            set
            {
                if (_EditProblemList != value)
                {
                    _EditProblemList = value;
                    OnPropertyChanged("EditProblemList");
                }
            }
        }

        /// <summary>
        /// Uses a separate field from EditProblemList, and each raises only its own name.
        /// </summary>
        public KeyGesture InsertProblemList
        {
            get
            {
                return _InsertProblemList;
            }
            set
            {
                if (_InsertProblemList != value)
                {
                    _InsertProblemList = value;
                    OnPropertyChanged("InsertProblemList");
                }
            }
        }

        /// <summary>
        /// Example: with null stored, assigning null makes the inequality false, so nothing
        /// happens.
        /// </summary>
        public KeyGesture ShowTranscriptionLog
        {
            get
            {
                return _ShowTranscriptionLog;
            }
            set
            {
                if (_ShowTranscriptionLog != value)
                {
                    _ShowTranscriptionLog = value;
                    OnPropertyChanged("ShowTranscriptionLog");
                }
            }
        }

        /// <summary>
        /// The field, the property and the event string must all match this name exactly.
        /// </summary>
        public KeyGesture ShowMTNotes
        {
            get
            {
                return _ShowMTNotes;
            }
            set
            {
                if (_ShowMTNotes != value)
                {
                    _ShowMTNotes = value;
                    OnPropertyChanged("ShowMTNotes");
                }
            }
        }

        /// <summary>
        /// The first of three personal-files gestures; each setter is self-contained.
        /// </summary>
        public KeyGesture ExplorePersonalFiles
        {
            get
            {
                return _ExplorePersonalFiles;
            }
            set
            {
                if (_ExplorePersonalFiles != value)
                {
                    _ExplorePersonalFiles = value;
                    OnPropertyChanged("ExplorePersonalFiles");
                }
            }
        }

        /// <summary>
        /// A new instance with unchanged keys still triggers PropertyChanged.
        /// </summary>
        public KeyGesture BackupPersonalFiles
        {
            get
            {
                return _BackupPersonalFiles;
            }
            set
            {
                if (_BackupPersonalFiles != value)
                {
                    _BackupPersonalFiles = value;
                    OnPropertyChanged("BackupPersonalFiles");
                }
            }
        }

        /// <summary>
        /// Null until set. Clearing with null notifies once if a gesture was stored.
        /// </summary>
        public KeyGesture RestorePersonalFiles
        {
            get
            {
                return _RestorePersonalFiles;
            }
            set
            {
                if (_RestorePersonalFiles != value)
                {
                    _RestorePersonalFiles = value;
                    OnPropertyChanged("RestorePersonalFiles");
                }
            }
        }

        /// <summary>
        /// Independent of ToggleScayt and SpellCheckOptions further down; no setter notifies
        /// another.
        /// </summary>
        public KeyGesture SpellCheck
        {
            get
            {
                return _SpellCheck;
            }
            set
            {
                if (_SpellCheck != value)
                {
                    _SpellCheck = value;
                    OnPropertyChanged("SpellCheck");
                }
            }
        }

        /// <summary>
        /// The field, the property and the event string must keep this name in step.
        /// </summary>
        public KeyGesture AppendByTID
        {
            get
            {
                return _AppendByTID;
            }
            set
            {
                if (_AppendByTID != value)
                {
                    _AppendByTID = value;
                    OnPropertyChanged("AppendByTID");
                }
            }
        }

        /// <summary>
        /// Assigning the already stored instance returns without an event.
        /// </summary>
        public KeyGesture PreviewTranscription
        {
            get
            {
                return _PreviewTranscription;
            }
            set
            {
                if (_PreviewTranscription != value)
                {
                    _PreviewTranscription = value;
                    OnPropertyChanged("PreviewTranscription");
                }
            }
        }

        /// <summary>
        /// Handlers run on the calling thread before the setter returns.
        /// </summary>
        public KeyGesture GetCharacterCount
        {
            get
            {
                return _GetCharacterCount;
            }
            set
            {
                if (_GetCharacterCount != value)
                {
                    _GetCharacterCount = value;
                    OnPropertyChanged("GetCharacterCount");
                }
            }
        }

        /// <summary>
        /// Any gesture is accepted; no validation happens here.
        /// </summary>
        public KeyGesture ShowCharacterMap
        {
            get
            {
                return _ShowCharacterMap;
            }
            set
            {
                if (_ShowCharacterMap != value)
                {
                    _ShowCharacterMap = value;
                    OnPropertyChanged("ShowCharacterMap");
                }
            }
        }

        /// <summary>
        /// SetDefaultZoomLevel, IncreaseZoomLevel, DecreaseZoomLevel and SetZoomLevel each keep
        /// their own field and never notify one another.
        /// </summary>
        public KeyGesture SetDefaultZoomLevel
        {
            get
            {
                return _SetDefaultZoomLevel;
            }
            set
            {
                if (_SetDefaultZoomLevel != value)
                {
                    _SetDefaultZoomLevel = value;
                    OnPropertyChanged("SetDefaultZoomLevel");
                }
            }
        }

        /// <summary>
        /// Example: with g1 stored, assigning g5 with different keys stores g5 and raises one
        /// event.
        /// </summary>
        public KeyGesture IncreaseZoomLevel
        {
            get
            {
                return _IncreaseZoomLevel;
            }
            set
            {
                if (_IncreaseZoomLevel != value)
                {
                    _IncreaseZoomLevel = value;
                    OnPropertyChanged("IncreaseZoomLevel");
                }
            }
        }

        /// <summary>
        /// There is no check that this gesture differs from IncreaseZoomLevel.
        /// </summary>
        public KeyGesture DecreaseZoomLevel
        {
            get
            {
                return _DecreaseZoomLevel;
            }
            set
            {
                if (_DecreaseZoomLevel != value)
                {
                    _DecreaseZoomLevel = value;
                    OnPropertyChanged("DecreaseZoomLevel");
                }
            }
        }

        /// <summary>
        /// Null until assigned, and bindings read that null until then.
        /// </summary>
        public KeyGesture StopDownloads
        {
            get
            {
                return _StopDownloads;
            }
            set
            {
                if (_StopDownloads != value)
                {
                    _StopDownloads = value;
                    OnPropertyChanged("StopDownloads");
                }
            }
        }

        /// <summary>
        /// Comparison is by reference, so rebuilt gestures with identical keys still notify.
        /// </summary>
        public KeyGesture LockTranscription
        {
            get
            {
                return _LockTranscription;
            }
            set
            {
                if (_LockTranscription != value)
                {
                    _LockTranscription = value;
                    OnPropertyChanged("LockTranscription");
                }
            }
        }

        /// <summary>
        /// The field is updated before the event, so handlers read the new MaximizeEditor value.
        /// </summary>
        public KeyGesture MaximizeEditor
        {
            get
            {
                return _MaximizeEditor;
            }
            set
            {
                if (_MaximizeEditor != value)
                {
                    _MaximizeEditor = value;
                    OnPropertyChanged("MaximizeEditor");
                }
            }
        }

        /// <summary>
        /// Each formatting gesture from Bold through RemoveFormat has its own field and event name,
        /// so setting one leaves the rest untouched.
        /// </summary>
        public KeyGesture Bold
        {
            get
            {
                return _Bold;
            }
            set
            {
                if (_Bold != value)
                {
                    _Bold = value;
                    OnPropertyChanged("Bold");
                }
            }
        }

        /// <summary>
        /// Reassigning the current instance raises nothing.
        /// </summary>
        public KeyGesture Italic
        {
            get
            {
                return _Italic;
            }
            set
            {
                if (_Italic != value)
                {
                    _Italic = value;
                    OnPropertyChanged("Italic");
                }
            }
        }

        /// <summary>
        /// Null is accepted. Clearing notifies only if a gesture was stored.
        /// </summary>
        public KeyGesture Underline
        {
            get
            {
                return _Underline;
            }
            set
            {
                if (_Underline != value)
                {
                    _Underline = value;
                    OnPropertyChanged("Underline");
                }
            }
        }

        /// <summary>
        /// Keep the event string equal to the property name, or bindings to Strike will not
        /// refresh.
        /// </summary>
        public KeyGesture Strike
        {
            get
            {
                return _Strike;
            }
            set
            {
                if (_Strike != value)
                {
                    _Strike = value;
                    OnPropertyChanged("Strike");
                }
            }
        }

        /// <summary>
        /// Independent of Subscript, and nothing stops both from sharing a gesture.
        /// </summary>
        public KeyGesture Superscript
        {
            get
            {
                return _Superscript;
            }
            set
            {
                if (_Superscript != value)
                {
                    _Superscript = value;
                    OnPropertyChanged("Superscript");
                }
            }
        }

        /// <summary>
        /// A newly built KeyGesture is a different reference from the stored one, so assigning it
        /// notifies.
        /// </summary>
        public KeyGesture Subscript
        {
            get
            {
                return _Subscript;
            }
            set
            {
                if (_Subscript != value)
                {
                    _Subscript = value;
                    OnPropertyChanged("Subscript");
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously inside this setter, and any exception they throw reaches the
        /// caller after the field is updated.
        /// </summary>
        public KeyGesture RemoveFormat
        {
            get
            {
                return _RemoveFormat;
            }
            set
            {
                if (_RemoveFormat != value)
                {
                    _RemoveFormat = value;
                    OnPropertyChanged("RemoveFormat");
                }
            }
        }
        /// <summary>
        /// Separate from BulletedList; each notifies only under its own name.
        /// </summary>
        public KeyGesture NumberedList
        {
            get
            {
                return _NumberedList;
            }
            set
            {
                if (_NumberedList != value)
                {
                    _NumberedList = value;
                    OnPropertyChanged("NumberedList");
                }
            }
        }

        /// <summary>
        /// Example: with null stored, assigning g1 stores g1 and fires once. Assigning g1 again
        /// does nothing.
        /// </summary>
        public KeyGesture BulletedList
        {
            get
            {
                return _BulletedList;
            }
            set
            {
                if (_BulletedList != value)
                {
                    _BulletedList = value;
                    OnPropertyChanged("BulletedList");
                }
            }
        }

        /// <summary>
        /// Independent of Outdent, with no duplicate detection between them.
        /// </summary>
        public KeyGesture Indent
        {
            get
            {
                return _Indent;
            }
            set
            {
                if (_Indent != value)
                {
                    _Indent = value;
                    OnPropertyChanged("Indent");
                }
            }
        }

        /// <summary>
        /// Null until set by outside code.
        /// </summary>
        public KeyGesture Outdent
        {
            get
            {
                return _Outdent;
            }
            set
            {
                if (_Outdent != value)
                {
                    _Outdent = value;
                    OnPropertyChanged("Outdent");
                }
            }
        }

        /// <summary>
        /// The four alignment gestures are independent; setting one never clears or announces
        /// another.
        /// </summary>
        public KeyGesture AlignLeft
        {
            get
            {
                return _AlignLeft;
            }
            set
            {
                if (_AlignLeft != value)
                {
                    _AlignLeft = value;
                    OnPropertyChanged("AlignLeft");
                }
            }
        }

        /// <summary>
        /// Stores before notifying, so listeners see the new AlignCenter gesture.
        /// </summary>
        public KeyGesture AlignCenter
        {
            get
            {
                return _AlignCenter;
            }
            set
            {
                if (_AlignCenter != value)
                {
                    _AlignCenter = value;
                    OnPropertyChanged("AlignCenter");
                }
            }
        }

        /// <summary>
        /// Only references are compared, so a fresh gesture with the same keys is announced.
        /// </summary>
        public KeyGesture AlignRight
        {
            get
            {
                return _AlignRight;
            }
            set
            {
                if (_AlignRight != value)
                {
                    _AlignRight = value;
                    OnPropertyChanged("AlignRight");
                }
            }
        }

        /// <summary>
        /// A throwing handler leaves the new value stored.
        /// </summary>
        public KeyGesture AlignJustify
        {
            get
            {
                return _AlignJustify;
            }
            set
            {
                if (_AlignJustify != value)
                {
                    _AlignJustify = value;
                    OnPropertyChanged("AlignJustify");
                }
            }
        }

        /// <summary>
        /// Any KeyGesture or null is accepted.
        /// </summary>
        public KeyGesture ShowGlyphs
        {
            get
            {
                return _ShowGlyphs;
            }
            set
            {
                if (_ShowGlyphs != value)
                {
                    _ShowGlyphs = value;
                    OnPropertyChanged("ShowGlyphs");
                }
            }
        }

        /// <summary>
        /// The font, style and colour gestures below each keep a separate field; none of their
        /// setters reads or writes another.
        /// </summary>
        public KeyGesture SetFontFamily
        {
            get
            {
                return _SetFontFamily;
            }
            set
            {
                if (_SetFontFamily != value)
                {
                    _SetFontFamily = value;
                    OnPropertyChanged("SetFontFamily");
                }
            }
        }

        /// <summary>
        /// Reassigning the same instance is ignored, so two-way bindings do not echo notifications.
        /// </summary>
        public KeyGesture SetFontSize
        {
            get
            {
                return _SetFontSize;
            }
            set
            {
                if (_SetFontSize != value)
                {
                    _SetFontSize = value;
                    OnPropertyChanged("SetFontSize");
                }
            }
        }

        /// <summary>
        /// Null until assigned by outside code.
        /// </summary>
        public KeyGesture SetStyle
        {
            get
            {
                return _SetStyle;
            }
            set
            {
                if (_SetStyle != value)
                {
                    _SetStyle = value;
                    OnPropertyChanged("SetStyle");
                }
            }
        }

        /// <summary>
        /// Independent of SetBackgroundColor, and both may hold one instance.
        /// </summary>
        public KeyGesture SetTextColor
        {
            get
            {
                return _SetTextColor;
            }
            set
            {
                if (_SetTextColor != value)
                {
                    _SetTextColor = value;
                    OnPropertyChanged("SetTextColor");
                }
            }
        }

        /// <summary>
        /// Example: with g1 stored, assigning null stores null and fires one event naming
        /// SetBackgroundColor.
        /// </summary>
        public KeyGesture SetBackgroundColor
        {
            get
            {
                return _SetBackgroundColor;
            }
            set
            {
                if (_SetBackgroundColor != value)
                {
                    _SetBackgroundColor = value;
                    OnPropertyChanged("SetBackgroundColor");
                }
            }
        }

        /// <summary>
        /// Separate from the three zoom gestures above; it notifies only under its own name.
        /// </summary>
        public KeyGesture SetZoomLevel
        {
            get
            {
                return _SetZoomLevel;
            }
            set
            {
                if (_SetZoomLevel != value)
                {
                    _SetZoomLevel = value;
                    OnPropertyChanged("SetZoomLevel");
                }
            }
        }

        /// <summary>
        /// The field is written before the event fires.
        /// </summary>
        public KeyGesture InsertPageBreak
        {
            get
            {
                return _InsertPageBreak;
            }
            set
            {
                if (_InsertPageBreak != value)
                {
                    _InsertPageBreak = value;
                    OnPropertyChanged("InsertPageBreak");
                }
            }
        }

        /// <summary>
        /// Because only references are compared, an equal-looking new gesture still notifies.
        /// </summary>
        public KeyGesture InsertHorizontalRule
        {
            get
            {
                return _InsertHorizontalRule;
            }
            set
            {
                if (_InsertHorizontalRule != value)
                {
                    _InsertHorizontalRule = value;
                    OnPropertyChanged("InsertHorizontalRule");
                }
            }
        }

        /// <summary>
        /// The event string must match this name exactly.
        /// </summary>
        public KeyGesture EditWithWord
        {
            get
            {
                return _EditWithWord;
            }
            set
            {
                if (_EditWithWord != value)
                {
                    _EditWithWord = value;
                    OnPropertyChanged("EditWithWord");
                }
            }
        }

        /// <summary>
        /// The table gestures from InsertTable through InsertCellAfter share no state; each setter
        /// handles only its own field.
        /// </summary>
        public KeyGesture InsertTable
        {
            get
            {
                return _InsertTable;
            }
            set
            {
                if (_InsertTable != value)
                {
                    _InsertTable = value;
                    OnPropertyChanged("InsertTable");
                }
            }
        }

        /// <summary>
        /// Separate from ShowCellProperties below, with no cross-check between them.
        /// </summary>
        public KeyGesture ShowTableProperties
        {
            get
            {
                return _ShowTableProperties;
            }
            set
            {
                if (_ShowTableProperties != value)
                {
                    _ShowTableProperties = value;
                    OnPropertyChanged("ShowTableProperties");
                }
            }
        }

        /// <summary>
        /// A handler exception escapes after the field already holds the new gesture.
        /// </summary>
        public KeyGesture DeleteTable
        {
            get
            {
                return _DeleteTable;
            }
            set
            {
                if (_DeleteTable != value)
                {
                    _DeleteTable = value;
                    OnPropertyChanged("DeleteTable");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public KeyGesture ShowCellProperties
        {
            get
            {
                return _ShowCellProperties;
            }
            set
            {
                if (_ShowCellProperties != value)
                {
                    _ShowCellProperties = value;
                    OnPropertyChanged("ShowCellProperties");
                }
            }
        }

        /// <summary>
        /// Reassigning the stored instance returns early, without an event.
        /// </summary>
        public KeyGesture DeleteRow
        {
            get
            {
                return _DeleteRow;
            }
            set
            {
                if (_DeleteRow != value)
                {
                    _DeleteRow = value;
                    OnPropertyChanged("DeleteRow");
                }
            }
        }

        /// <summary>
        /// Independent of InsertRowAfter. Identical gestures in both are not detected.
        /// </summary>
        public KeyGesture InsertRowBefore
        {
            get
            {
                return _InsertRowBefore;
            }
            set
            {
                if (_InsertRowBefore != value)
                {
                    _InsertRowBefore = value;
                    OnPropertyChanged("InsertRowBefore");
                }
            }
        }

        /// <summary>
        /// Example: assigning g1 and then g2, starting from null, yields two events for
        /// InsertRowAfter.
        /// </summary>
        public KeyGesture InsertRowAfter
        {
            get
            {
                return _InsertRowAfter;
            }
            set
            {
                if (_InsertRowAfter != value)
                {
                    _InsertRowAfter = value;
                    OnPropertyChanged("InsertRowAfter");
                }
            }
        }

        /// <summary>
        /// Stores before notifying, so handlers read the new DeleteColumn gesture.
        /// </summary>
        public KeyGesture DeleteColumn
        {
            get
            {
                return _DeleteColumn;
            }
            set
            {
                if (_DeleteColumn != value)
                {
                    _DeleteColumn = value;
                    OnPropertyChanged("DeleteColumn");
                }
            }
        }

        /// <summary>
        /// Rebuilt gestures with identical keys still notify, because only references are compared.
        /// </summary>
        public KeyGesture InsertColumnBefore
        {
            get
            {
                return _InsertColumnBefore;
            }
            set
            {
                if (_InsertColumnBefore != value)
                {
                    _InsertColumnBefore = value;
                    OnPropertyChanged("InsertColumnBefore");
                }
            }
        }

        /// <summary>
        /// Independent of InsertColumnBefore; neither setter reads the other's field.
        /// </summary>
        public KeyGesture InsertColumnAfter
        {
            get
            {
                return _InsertColumnAfter;
            }
            set
            {
                if (_InsertColumnAfter != value)
                {
                    _InsertColumnAfter = value;
                    OnPropertyChanged("InsertColumnAfter");
                }
            }
        }

        /// <summary>
        /// Null is accepted and clears the gesture.
        /// </summary>
        public KeyGesture DeleteCell
        {
            get
            {
                return _DeleteCell;
            }
            set
            {
                if (_DeleteCell != value)
                {
                    _DeleteCell = value;
                    OnPropertyChanged("DeleteCell");
                }
            }
        }

        /// <summary>
        /// MergeCell, MergeCellRight and MergeCellDown each notify only under their own names.
        /// </summary>
        public KeyGesture MergeCell
        {
            get
            {
                return _MergeCell;
            }
            set
            {
                if (_MergeCell != value)
                {
                    _MergeCell = value;
                    OnPropertyChanged("MergeCell");
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously inside this setter.
        /// </summary>
        public KeyGesture MergeCellRight
        {
            get
            {
                return _MergeCellRight;
            }
            set
            {
                if (_MergeCellRight != value)
                {
                    _MergeCellRight = value;
                    OnPropertyChanged("MergeCellRight");
                }
            }
        }

        /// <summary>
        /// The key combination is not validated here.
        /// </summary>
        public KeyGesture MergeCellDown
        {
            get
            {
                return _MergeCellDown;
            }
            set
            {
                if (_MergeCellDown != value)
                {
                    _MergeCellDown = value;
                    OnPropertyChanged("MergeCellDown");
                }
            }
        }

        /// <summary>
        /// Independent of SplitCellHorizontally, and the two may share a gesture.
        /// </summary>
        public KeyGesture SplitCellVertically
        {
            get
            {
                return _SplitCellVertically;
            }
            set
            {
                if (_SplitCellVertically != value)
                {
                    _SplitCellVertically = value;
                    OnPropertyChanged("SplitCellVertically");
                }
            }
        }

        /// <summary>
        /// Reassigning the current instance raises no event.
        /// </summary>
        public KeyGesture SplitCellHorizontally
        {
            get
            {
                return _SplitCellHorizontally;
            }
            set
            {
                if (_SplitCellHorizontally != value)
                {
                    _SplitCellHorizontally = value;
                    OnPropertyChanged("SplitCellHorizontally");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public KeyGesture InsertCellBefore
        {
            get
            {
                return _InsertCellBefore;
            }
            set
            {
                if (_InsertCellBefore != value)
                {
                    _InsertCellBefore = value;
                    OnPropertyChanged("InsertCellBefore");
                }
            }
        }

        /// <summary>
        /// Example: with g1 stored, assigning a twin built from the same keys makes the references
        /// differ, so the twin is stored and one event fires.
        /// </summary>
        public KeyGesture InsertCellAfter
        {
            get
            {
                return _InsertCellAfter;
            }
            set
            {
                if (_InsertCellAfter != value)
                {
                    _InsertCellAfter = value;
                    OnPropertyChanged("InsertCellAfter");
                }
            }
        }

        /// <summary>
        /// The field, the property and the event string must all keep this name identically.
        /// </summary>
        public KeyGesture ToggleScayt
        {
            get
            {
                return _ToggleScayt;
            }
            set
            {
                if (_ToggleScayt != value)
                {
                    _ToggleScayt = value;
                    OnPropertyChanged("ToggleScayt");
                }
            }
        }

        /// <summary>
        /// Independent of SpellCheck and ToggleScayt; no setter notifies another.
        /// </summary>
        public KeyGesture SpellCheckOptions
        {
            get
            {
                return _SpellCheckOptions;
            }
            set
            {
                if (_SpellCheckOptions != value)
                {
                    _SpellCheckOptions = value;
                    OnPropertyChanged("SpellCheckOptions");
                }
            }
        }

        /// <summary>
        /// Stores first, then raises the event.
        /// </summary>
        public KeyGesture ToggleCase
        {
            get
            {
                return _ToggleCase;
            }
            set
            {
                if (_ToggleCase != value)
                {
                    _ToggleCase = value;
                    OnPropertyChanged("ToggleCase");
                }
            }
        }

        /// <summary>
        /// Separate from DeleteNextWord, with no duplicate detection.
        /// </summary>
        public KeyGesture DeletePreviousWord
        {
            get
            {
                return _DeletePreviousWord;
            }
            set
            {
                if (_DeletePreviousWord != value)
                {
                    _DeletePreviousWord = value;
                    OnPropertyChanged("DeletePreviousWord");
                }
            }
        }

        /// <summary>
        /// Assigning null clears the gesture and notifies once if one was stored.
        /// </summary>
        public KeyGesture DeleteNextWord
        {
            get
            {
                return _DeleteNextWord;
            }
            set
            {
                if (_DeleteNextWord != value)
                {
                    _DeleteNextWord = value;
                    OnPropertyChanged("DeleteNextWord");
                }
            }
        }

        /// <summary>
        /// Find and Replace keep separate fields and event names.
        /// </summary>
        public KeyGesture Find
        {
            get
            {
                return _Find;
            }
            set
            {
                if (_Find != value)
                {
                    _Find = value;
                    OnPropertyChanged("Find");
                }
            }
        }

        /// <summary>
        /// Reference comparison applies here as in every other setter in this class.
        /// </summary>
        public KeyGesture Replace
        {
            get
            {
                return _Replace;
            }
            set
            {
                if (_Replace != value)
                {
                    _Replace = value;
                    OnPropertyChanged("Replace");
                }
            }
        }

        /// <summary>
        /// Reassigning the same instance is ignored.
        /// </summary>
        public KeyGesture SelectAll
        {
            get
            {
                return _SelectAll;
            }
            set
            {
                if (_SelectAll != value)
                {
                    _SelectAll = value;
                    OnPropertyChanged("SelectAll");
                }
            }
        }

        /// <summary>
        /// Independent of Redo, and either may be set first.
        /// </summary>
        public KeyGesture Undo
        {
            get
            {
                return _Undo;
            }
            set
            {
                if (_Undo != value)
                {
                    _Undo = value;
                    OnPropertyChanged("Undo");
                }
            }
        }

        /// <summary>
        /// A throwing handler leaves _Redo already updated.
        /// </summary>
        public KeyGesture Redo
        {
            get
            {
                return _Redo;
            }
            set
            {
                if (_Redo != value)
                {
                    _Redo = value;
                    OnPropertyChanged("Redo");
                }
            }
        }
        
        /// <summary>
        /// Cut, Copy and Paste are stored separately, and none notifies another.
        /// </summary>
        public KeyGesture Cut
        {
            get
            {
                return _Cut;
            }
            set
            {
                if (_Cut != value)
                {
                    _Cut = value;
                    OnPropertyChanged("Cut");
                }
            }
        }

        /// <summary>
        /// Separate from CopyTranscription, CopyDictation and CopyDictationAndHeader above. They
        /// may hold the same instance, and no conflict is detected.
        /// </summary>
        public KeyGesture Copy
        {
            get
            {
                return _Copy;
            }
            set
            {
                if (_Copy != value)
                {
                    _Copy = value;
                    OnPropertyChanged("Copy");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public KeyGesture Paste
        {
            get
            {
                return _Paste;
            }
            set
            {
                if (_Paste != value)
                {
                    _Paste = value;
                    OnPropertyChanged("Paste");
                }
            }
        }

        /// <summary>
        /// The event string must stay identical to ShowShortcutKeyList.
        /// </summary>
        public KeyGesture ShowShortcutKeyList
        {
            get
            {
                return _ShowShortcutKeyList;
            }
            set
            {
                if (_ShowShortcutKeyList != value)
                {
                    _ShowShortcutKeyList = value;
                    OnPropertyChanged("ShowShortcutKeyList");
                }
            }
        }

        /// <summary>
        /// The section gestures from AddSection through DemoteSection are independent; each setter
        /// touches one field.
        /// </summary>
        public KeyGesture AddSection
        {
            get
            {
                return _AddSection;
            }
            set
            {
                if (_AddSection != value)
                {
                    _AddSection = value;
                    OnPropertyChanged("AddSection");
                }
            }
        }

        /// <summary>
        /// Reassigning the current instance raises nothing.
        /// </summary>
        public KeyGesture AddSubsection
        {
            get
            {
                return _AddSubsection;
            }
            set
            {
                if (_AddSubsection != value)
                {
                    _AddSubsection = value;
                    OnPropertyChanged("AddSubsection");
                }
            }
        }

        /// <summary>
        /// Separate from MoveSectionContentUp; each notifies only itself.
        /// </summary>
        public KeyGesture MoveSectionUp
        {
            get
            {
                return _MoveSectionUp;
            }
            set
            {
                if (_MoveSectionUp != value)
                {
                    _MoveSectionUp = value;
                    OnPropertyChanged("MoveSectionUp");
                }
            }
        }

        /// <summary>
        /// Stores before notifying.
        /// </summary>
        public KeyGesture MoveSectionContentUp
        {
            get
            {
                return _MoveSectionContentUp;
            }
            set
            {
                if (_MoveSectionContentUp != value)
                {
                    _MoveSectionContentUp = value;
                    OnPropertyChanged("MoveSectionContentUp");
                }
            }
        }

        /// <summary>
        /// Example: with g1 stored, assigning g2 raises one event; assigning g2 again raises none.
        /// </summary>
        public KeyGesture MoveSectionDown
        {
            get
            {
                return _MoveSectionDown;
            }
            set
            {
                if (_MoveSectionDown != value)
                {
                    _MoveSectionDown = value;
                    OnPropertyChanged("MoveSectionDown");
                }
            }
        }

        /// <summary>
        /// Rebuilt identical gestures still notify, because only references are compared.
        /// </summary>
        public KeyGesture MoveSectionContentDown
        {
            get
            {
                return _MoveSectionContentDown;
            }
            set
            {
                if (_MoveSectionContentDown != value)
                {
                    _MoveSectionContentDown = value;
                    OnPropertyChanged("MoveSectionContentDown");
                }
            }
        }

        /// <summary>
        /// Independent of RemoveSectionContents.
        /// </summary>
        public KeyGesture RemoveSection
        {
            get
            {
                return _RemoveSection;
            }
            set
            {
                if (_RemoveSection != value)
                {
                    _RemoveSection = value;
                    OnPropertyChanged("RemoveSection");
                }
            }
        }

        /// <summary>
        /// Null is accepted and clears the gesture.
        /// </summary>
        public KeyGesture RemoveSectionContents
        {
            get
            {
                return _RemoveSectionContents;
            }
            set
            {
                if (_RemoveSectionContents != value)
                {
                    _RemoveSectionContents = value;
                    OnPropertyChanged("RemoveSectionContents");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public KeyGesture SectionProperties
        {
            get
            {
                return _SectionProperties;
            }
            set
            {
                if (_SectionProperties != value)
                {
                    _SectionProperties = value;
                    OnPropertyChanged("SectionProperties");
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously inside the setter.
        /// </summary>
        public KeyGesture PromoteSection
        {
            get
            {
                return _PromoteSection;
            }
            set
            {
                if (_PromoteSection != value)
                {
                    _PromoteSection = value;
                    OnPropertyChanged("PromoteSection");
                }
            }
        }

        /// <summary>
        /// There is no duplicate check against PromoteSection.
        /// </summary>
        public KeyGesture DemoteSection
        {
            get
            {
                return _DemoteSection;
            }
            set
            {
                if (_DemoteSection != value)
                {
                    _DemoteSection = value;
                    OnPropertyChanged("DemoteSection");
                }
            }
        }

        /// <summary>
        /// Independent of MoveVoiceToEditCursor; each notifies under its own name.
        /// </summary>
        public KeyGesture AttachVoiceCursorToEditCursor
        {
            get
            {
                return _AttachVoiceCursorToEditCursor;
            }
            set
            {
                if (_AttachVoiceCursorToEditCursor != value)
                {
                    _AttachVoiceCursorToEditCursor = value;
                    OnPropertyChanged("AttachVoiceCursorToEditCursor");
                }
            }
        }

        /// <summary>
        /// Reassigning the current instance does nothing.
        /// </summary>
        public KeyGesture MoveVoiceToEditCursor
        {
            get
            {
                return _MoveVoiceToEditCursor;
            }
            set
            {
                if (_MoveVoiceToEditCursor != value)
                {
                    _MoveVoiceToEditCursor = value;
                    OnPropertyChanged("MoveVoiceToEditCursor");
                }
            }
        }

        /// <summary>
        /// Any gesture is accepted without validation.
        /// </summary>
        public KeyGesture SplitTranscription
        {
            get
            {
                return _SplitTranscription;
            }
            set
            {
                if (_SplitTranscription != value)
                {
                    _SplitTranscription = value;
                    OnPropertyChanged("SplitTranscription");
                }
            }
        }

        /// <summary>
        /// Stores, then notifies.
        /// </summary>
        public KeyGesture ToggleCorrectionPlayback
        {
            get
            {
                return _ToggleCorrectionPlayback;
            }
            set
            {
                if (_ToggleCorrectionPlayback != value)
                {
                    _ToggleCorrectionPlayback = value;
                    OnPropertyChanged("ToggleCorrectionPlayback");
                }
            }
        }

        /// <summary>
        /// A throwing handler leaves the field updated.
        /// </summary>
        public KeyGesture RemoveContentAfterCursor
        {
            get
            {
                return _RemoveContentAfterCursor;
            }
            set
            {
                if (_RemoveContentAfterCursor != value)
                {
                    _RemoveContentAfterCursor = value;
                    OnPropertyChanged("RemoveContentAfterCursor");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public KeyGesture FindExistingTranscription
        {
            get
            {
                return _FindExistingTranscription;
            }
            set
            {
                if (_FindExistingTranscription != value)
                {
                    _FindExistingTranscription = value;
                    OnPropertyChanged("FindExistingTranscription");
                }
            }
        }

        /// <summary>
        /// The JumpTo gestures from JumpToEditor through JumpToRatings each keep their own field;
        /// none is derived from Jump or JumpToNextField.
        /// </summary>
        public KeyGesture JumpToEditor
        {
            get
            {
                return _JumpToEditor;
            }
            set
            {
                if (_JumpToEditor != value)
                {
                    _JumpToEditor = value;
                    OnPropertyChanged("JumpToEditor");
                }
            }
        }

        /// <summary>
        /// Only references are compared, so a fresh gesture with the same keys is announced.
        /// </summary>
        public KeyGesture JumpToPatientID
        {
            get
            {
                return _JumpToPatientID;
            }
            set
            {
                if (_JumpToPatientID != value)
                {
                    _JumpToPatientID = value;
                    OnPropertyChanged("JumpToPatientID");
                }
            }
        }

        /// <summary>
        /// Independent of JumpToPatientID.
        /// </summary>
        public KeyGesture JumpToPatientName
        {
            get
            {
                return _JumpToPatientName;
            }
            set
            {
                if (_JumpToPatientName != value)
                {
                    _JumpToPatientName = value;
                    OnPropertyChanged("JumpToPatientName");
                }
            }
        }

        /// <summary>
        /// Null is accepted: it clears the gesture and notifies once.
        /// </summary>
        public KeyGesture JumpToGender
        {
            get
            {
                return _JumpToGender;
            }
            set
            {
                if (_JumpToGender != value)
                {
                    _JumpToGender = value;
                    OnPropertyChanged("JumpToGender");
                }
            }
        }

        /// <summary>
        /// Stores before notifying.
        /// </summary>
        public KeyGesture JumpToBirthDate
        {
            get
            {
                return _JumpToBirthDate;
            }
            set
            {
                if (_JumpToBirthDate != value)
                {
                    _JumpToBirthDate = value;
                    OnPropertyChanged("JumpToBirthDate");
                }
            }
        }

        /// <summary>
        /// Reassigning the same instance is ignored.
        /// </summary>
        public KeyGesture JumpToAppointmentDate
        {
            get
            {
                return _JumpToAppointmentDate;
            }
            set
            {
                if (_JumpToAppointmentDate != value)
                {
                    _JumpToAppointmentDate = value;
                    OnPropertyChanged("JumpToAppointmentDate");
                }
            }
        }

        /// <summary>
        /// Separate from SearchAppointmentsByOrderNumber, with no conflict check between them.
        /// </summary>
        public KeyGesture JumpToOrderNumber
        {
            get
            {
                return _JumpToOrderNumber;
            }
            set
            {
                if (_JumpToOrderNumber != value)
                {
                    _JumpToOrderNumber = value;
                    OnPropertyChanged("JumpToOrderNumber");
                }
            }
        }

        /// <summary>
        /// Separate from InsertAuthor and SearchAppointmentsByAuthor; each has its own field.
        /// </summary>
        public KeyGesture JumpToAuthor
        {
            get
            {
                return _JumpToAuthor;
            }
            set
            {
                if (_JumpToAuthor != value)
                {
                    _JumpToAuthor = value;
                    OnPropertyChanged("JumpToAuthor");
                }
            }
        }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public KeyGesture JumpToDocumentType
        {
            get
            {
                return _JumpToDocumentType;
            }
            set
            {
                if (_JumpToDocumentType != value)
                {
                    _JumpToDocumentType = value;
                    OnPropertyChanged("JumpToDocumentType");
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously inside the setter.
        /// </summary>
        public KeyGesture JumpToLocation
        {
            get
            {
                return _JumpToLocation;
            }
            set
            {
                if (_JumpToLocation != value)
                {
                    _JumpToLocation = value;
                    OnPropertyChanged("JumpToLocation");
                }
            }
        }

        /// <summary>
        /// Independent of ClearPatientLetter.
        /// </summary>
        public KeyGesture JumpToPatientLetter
        {
            get
            {
                return _JumpToPatientLetter;
            }
            set
            {
                if (_JumpToPatientLetter != value)
                {
                    _JumpToPatientLetter = value;
                    OnPropertyChanged("JumpToPatientLetter");
                }
            }
        }

        /// <summary>
        /// The five user-field gestures are numbered only by name. Each has its own field and event
        /// string, and no indexing links them.
        /// </summary>
        public KeyGesture JumpToUserField1
        {
            get
            {
                return _JumpToUserField1;
            }
            set
            {
                if (_JumpToUserField1 != value)
                {
                    _JumpToUserField1 = value;
                    OnPropertyChanged("JumpToUserField1");
                }
            }
        }

        /// <summary>
        /// The event string must read JumpToUserField2 exactly. A setter copied from a neighbour
        /// without updating the digit would announce the wrong property.
        /// </summary>
        public KeyGesture JumpToUserField2
        {
            get
            {
                return _JumpToUserField2;
            }
            set
            {
                if (_JumpToUserField2 != value)
                {
                    _JumpToUserField2 = value;
                    OnPropertyChanged("JumpToUserField2");
                }
            }
        }

        /// <summary>
        /// The field, the property and the string must all end in 3, for the same reason as its
        /// neighbours.
        /// </summary>
        public KeyGesture JumpToUserField3
        {
            get
            {
                return _JumpToUserField3;
            }
            set
            {
                if (_JumpToUserField3 != value)
                {
                    _JumpToUserField3 = value;
                    OnPropertyChanged("JumpToUserField3");
                }
            }
        }

        /// <summary>
        /// Example: with g1 stored, assigning g2 stores g2 and raises one event naming
        /// JumpToUserField4.
        /// </summary>
        public KeyGesture JumpToUserField4
        {
            get
            {
                return _JumpToUserField4;
            }
            set
            {
                if (_JumpToUserField4 != value)
                {
                    _JumpToUserField4 = value;
                    OnPropertyChanged("JumpToUserField4");
                }
            }
        }

        /// <summary>
        /// Null until assigned, and independent of the other four user-field gestures.
        /// </summary>
        public KeyGesture JumpToUserField5
        {
            get
            {
                return _JumpToUserField5;
            }
            set
            {
                if (_JumpToUserField5 != value)
                {
                    _JumpToUserField5 = value;
                    OnPropertyChanged("JumpToUserField5");
                }
            }
        }

        /// <summary>
        /// Independent of MakeAssociatePrimary and the other associate gestures.
        /// </summary>
        public KeyGesture JumpToAssociates
        {
            get
            {
                return _JumpToAssociates;
            }
            set
            {
                if (_JumpToAssociates != value)
                {
                    _JumpToAssociates = value;
                    OnPropertyChanged("JumpToAssociates");
                }
            }
        }

        /// <summary>
        /// Stores before notifying.
        /// </summary>
        public KeyGesture JumpToSignatures
        {
            get
            {
                return _JumpToSignatures;
            }
            set
            {
                if (_JumpToSignatures != value)
                {
                    _JumpToSignatures = value;
                    OnPropertyChanged("JumpToSignatures");
                }
            }
        }

        /// <summary>
        /// Separate from AddCommentTag and DeleteCommentTag.
        /// </summary>
        public KeyGesture JumpToCommentTags
        {
            get
            {
                return _JumpToCommentTags;
            }
            set
            {
                if (_JumpToCommentTags != value)
                {
                    _JumpToCommentTags = value;
                    OnPropertyChanged("JumpToCommentTags");
                }
            }
        }

        /// <summary>
        /// Separate from ShowComments and ClearComments; no setter notifies another.
        /// </summary>
        public KeyGesture JumpToComments
        {
            get
            {
                return _JumpToComments;
            }
            set
            {
                if (_JumpToComments != value)
                {
                    _JumpToComments = value;
                    OnPropertyChanged("JumpToComments");
                }
            }
        }

        /// <summary>
        /// Separate from AddQARating and RemoveQARating.
        /// </summary>
        public KeyGesture JumpToRatings
        {
            get
            {
                return _JumpToRatings;
            }
            set
            {
                if (_JumpToRatings != value)
                {
                    _JumpToRatings = value;
                    OnPropertyChanged("JumpToRatings");
                }
            }
        }

        /// <summary>
        /// Reassigning the current instance raises nothing.
        /// </summary>
        public KeyGesture FixEditorLag
        {
            get
            {
                return _FixEditorLag;
            }
            set
            {
                if (_FixEditorLag != value)
                {
                    _FixEditorLag = value;
                    OnPropertyChanged("FixEditorLag");
                }
            }
        }

        /// <summary>
        /// Separate from MoveToTopOfReportOrSection and ScrollToTopOfReport; each keeps its own
        /// gesture.
        /// </summary>
        public KeyGesture GoToStart
        {
            get
            {
                return _GoToStart;
            }
            set
            {
                if (_GoToStart != value)
                {
                    _GoToStart = value;
                    OnPropertyChanged("GoToStart");
                }
            }
        }

        /// <summary>
        /// Independent of GoToStart, with no duplicate detection.
        /// </summary>
        public KeyGesture GoToEnd
        {
            get
            {
                return _GoToEnd;
            }
            set
            {
                if (_GoToEnd != value)
                {
                    _GoToEnd = value;
                    OnPropertyChanged("GoToEnd");
                }
            }
        }

        /// <summary>
        /// The last gesture property. Like every other one, it compares references, stores, and
        /// then notifies under its own name.
        /// </summary>
        public KeyGesture ShowDictationDetails
        {
            get
            {
                return _ShowDictationDetails;
            }
            set
            {
                if (_ShowDictationDetails != value)
                {
                    _ShowDictationDetails = value;
                    OnPropertyChanged("ShowDictationDetails");
                }
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Subscribers receive only the name of the property whose gesture changed. The event
        /// carries no old or new value, so a subscriber must read the property itself.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name. Every setter calls it only after storing a
        /// changed value, and nothing checks that the name belongs to a real property.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local makes the null check and the call use the same
            // delegate, even if a subscriber unsubscribes between them.
            PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers the delegate is null, and the method returns without doing
            // anything.
            if (handler != null)
            {
                // Subscribers are invoked in order on the current thread. If one throws, later
                // ones are not called and the exception reaches the setter's caller.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Methods
    }
}
