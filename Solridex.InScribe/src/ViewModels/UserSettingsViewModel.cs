/*
 * Holds one user's settings so a view can bind to them: an identifier, a set of settings-group
 * view models, two lists, two strings and a run of nullable options. Each is a property whose
 * setter stores the new value and raises PropertyChanged only when it differs from the stored one.
 * Every setter goes through the one helper, OnPropertyChanged, so a bound view is told about the
 * single property that changed. No property reads or updates another; for example, setting
 * AutoSaveJob leaves AutoSaveJobDuration as it was, so any pairing between a flag and its interval
 * is kept by the code that uses them. Lists are swapped whole, and changes made inside a list
 * raise nothing here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels
{
    /// <summary>
    /// The user's settings as the options page edits them: the plain options, and each group of
    /// settings as its own view model (null where the user has none).
    /// </summary>
    public class UserSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below; within this class each one is assigned only in
        /// its property's setter, so every change of stored value raises PropertyChanged.
        /// </summary>
        private Uri _Id;
        private FunctionKeyAssignmentsViewModel _FunctionKeyAssignments;
        private WindowConfigurationViewModel _WindowConfiguration;
        private ToolBarConfigurationViewModel _ToolBarConfiguration;
        private SearchSettingsViewModel _SearchSettings;
        private AutoTextSettingsViewModel _AutoTextSettings;
        private PromptSettingsViewModel _PromptSettings;
        private PlaybackSettingsViewModel _PlaybackSettings;
        private ShortcutSettingsViewModel _ShortcutSettings;
        private ProblemListSettingsViewModel _ProblemListSettings;
        /// <summary>
        /// Held by reference: the property hands out this same list, so items added to or removed
        /// from it change the settings without any PropertyChanged being raised.
        /// </summary>
        private List<MTNoteSettingsViewModel> _MTNotesSettings;
        private SpellcheckSettingsViewModel _SpellcheckSettings;
        private QAFeedbackSettingsViewModel _QAFeedbackSettings;
        private AssociateSettingsViewModel _AssociateSettings;
        private PriorTranscriptionsSettingsViewModel _PriorTranscriptionsSettings;
        private PreviewTranscriptionSettingsViewModel _PreviewTranscriptionSettings;
        /// <summary>
        /// Plain strings are compared by value in their setters, so assigning an equal string from
        /// a different instance raises nothing.
        /// </summary>
        private string _BenchmarkUserName;
        private string _BenchmarkPassword;
        /// <summary>
        /// Nullable options have three states, and null is distinct from false, so moving from null
        /// to false counts as a change and raises the event.
        /// </summary>
        private bool? _AutoSaveJob;
        /// <summary>
        /// Intervals are stored exactly as given; no range is checked, so a zero or negative span
        /// is kept as is.
        /// </summary>
        private TimeSpan? _AutoSaveJobDuration;
        private System.Windows.Media.Color? _FocusedControlLabelColor;
        private bool? _ShowDocumentTypesByDescription;
        private bool? _ResizeListPanelsOnFocus;
        private bool? _HidePoolCount;
        private bool? _GetDocumentTemplateOnLocationChange;
        private bool? _ProcessBracketedFieldsAfterInsertingDictationTemplate;
        /// <summary>
        /// Compared with the lifted != operator, so null and any value differ and two nulls are
        /// equal.
        /// </summary>
        private FieldReplacementBehavior? _AutomaticallyFillTemplateFields;
        private bool? _ControlLeftMovesToBeginningOfPriorWord;
        private bool? _ControlRightMovesToTheBeginningOfNextWord;
        private bool? _UseOrdersTab;
        private bool? _AutoCheckForNewDictations;
        private TimeSpan? _AutoCheckForNewDictationsDuration;
        private bool? _UseGlobalFunctionKeys;
        private bool? _UseGlobalFootPedals;
        private bool? _UseToggleForFootPedalPlay;
        private bool? _DisplayJavaScriptErrors;
        private bool? _ShowCharacterCountOnComplete;
        private bool? _ExportPHIFromLog;
        /// <summary>
        /// Per-author playback settings are kept beside the general PlaybackSettings group, with no
        /// link kept between the two.
        /// </summary>
        private List<AuthorPlaybackSettingsViewModel> _PlaybackSettingsForAuthors;

        /// <summary>
        /// Uri defines its own == and != operators that compare by value, so assigning a new Uri
        /// built from the same address leaves the field alone and raises nothing.
        /// </summary>
        public Uri Id
        {
            get { return _Id; }
            set
            {
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        /// <summary>
        /// Setters for the group view models use !=, which compares references unless the group
        /// type defines its own operator; replacing a group with a new instance therefore raises
        /// the event even when its contents match, while edits made inside a group are reported
        /// only by that group itself, if at all.
        /// </summary>
        public FunctionKeyAssignmentsViewModel FunctionKeyAssignments
        {
            get { return _FunctionKeyAssignments; }
            set
            {
                if (_FunctionKeyAssignments != value)
                {
                    _FunctionKeyAssignments = value;
                    // nameof keeps the raised name in step with the property if it is renamed, and
                    // listeners match on that exact name.
                    OnPropertyChanged(nameof(FunctionKeyAssignments));
                }
            }
        }

        public WindowConfigurationViewModel WindowConfiguration
        {
            get { return _WindowConfiguration; }
            set
            {
                if (_WindowConfiguration != value)
                {
                    _WindowConfiguration = value;
                    OnPropertyChanged(nameof(WindowConfiguration));
                }
            }
        }

        public ToolBarConfigurationViewModel ToolBarConfiguration
        {
            get { return _ToolBarConfiguration; }
            set
            {
                if (_ToolBarConfiguration != value)
                {
                    _ToolBarConfiguration = value;
                    OnPropertyChanged(nameof(ToolBarConfiguration));
                }
            }
        }

        public SearchSettingsViewModel SearchSettings
        {
            get { return _SearchSettings; }
            set
            {
                if (_SearchSettings != value)
                {
                    _SearchSettings = value;
                    OnPropertyChanged(nameof(SearchSettings));
                }
            }
        }

        public AutoTextSettingsViewModel AutoTextSettings
        {
            get { return _AutoTextSettings; }
            set
            {
                if (_AutoTextSettings != value)
                {
                    _AutoTextSettings = value;
                    OnPropertyChanged(nameof(AutoTextSettings));
                }
            }
        }

        public PromptSettingsViewModel PromptSettings
        {
            get { return _PromptSettings; }
            set
            {
                if (_PromptSettings != value)
                {
                    _PromptSettings = value;
                    OnPropertyChanged(nameof(PromptSettings));
                }
            }
        }

        public PlaybackSettingsViewModel PlaybackSettings
        {
            get { return _PlaybackSettings; }
            set
            {
                if (_PlaybackSettings != value)
                {
                    _PlaybackSettings = value;
                    OnPropertyChanged(nameof(PlaybackSettings));
                }
            }
        }

        public ShortcutSettingsViewModel ShortcutSettings
        {
            get { return _ShortcutSettings; }
            set
            {
                if (_ShortcutSettings != value)
                {
                    _ShortcutSettings = value;
                    OnPropertyChanged(nameof(ShortcutSettings));
                }
            }
        }

        public ProblemListSettingsViewModel ProblemListSettings
        {
            get { return _ProblemListSettings; }
            set
            {
                if (_ProblemListSettings != value)
                {
                    _ProblemListSettings = value;
                    OnPropertyChanged(nameof(ProblemListSettings));
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when a different List instance is assigned; List&lt;T&gt;
        /// has no equality operator, so two lists holding equal items still differ, and adding to
        /// the current list raises nothing.
        /// </summary>
        public List<MTNoteSettingsViewModel> MTNotesSettings
        {
            get { return _MTNotesSettings; }
            set
            {
                if (_MTNotesSettings != value)
                {
                    _MTNotesSettings = value;
                    OnPropertyChanged(nameof(MTNotesSettings));
                }
            }
        }

        public SpellcheckSettingsViewModel SpellcheckSettings
        {
            get { return _SpellcheckSettings; }
            set
            {
                if (_SpellcheckSettings != value)
                {
                    _SpellcheckSettings = value;
                    OnPropertyChanged(nameof(SpellcheckSettings));
                }
            }
        }

        public QAFeedbackSettingsViewModel QAFeedbackSettings
        {
            get { return _QAFeedbackSettings; }
            set
            {
                if (_QAFeedbackSettings != value)
                {
                    _QAFeedbackSettings = value;
                    OnPropertyChanged(nameof(QAFeedbackSettings));
                }
            }
        }

        public AssociateSettingsViewModel AssociateSettings
        {
            get { return _AssociateSettings; }
            set
            {
                if (_AssociateSettings != value)
                {
                    _AssociateSettings = value;
                    OnPropertyChanged(nameof(AssociateSettings));
                }
            }
        }

        public PriorTranscriptionsSettingsViewModel PriorTranscriptionsSettings
        {
            get { return _PriorTranscriptionsSettings; }
            set
            {
                if (_PriorTranscriptionsSettings != value)
                {
                    _PriorTranscriptionsSettings = value;
                    OnPropertyChanged(nameof(PriorTranscriptionsSettings));
                }
            }
        }

        public PreviewTranscriptionSettingsViewModel PreviewTranscriptionSettings
        {
            get { return _PreviewTranscriptionSettings; }
            set
            {
                if (_PreviewTranscriptionSettings != value)
                {
                    _PreviewTranscriptionSettings = value;
                    OnPropertyChanged(nameof(PreviewTranscriptionSettings));
                }
            }
        }

        /// <summary>
        /// Null and the empty string differ here, so changing from null to "" stores the value and
        /// raises the event.
        /// </summary>
        public string BenchmarkUserName
        {
            get { return _BenchmarkUserName; }
            set
            {
                if (_BenchmarkUserName != value)
                {
                    _BenchmarkUserName = value;
                    OnPropertyChanged(nameof(BenchmarkUserName));
                }
            }
        }

        public string BenchmarkPassword
        {
            get { return _BenchmarkPassword; }
            set
            {
                if (_BenchmarkPassword != value)
                {
                    _BenchmarkPassword = value;
                    OnPropertyChanged(nameof(BenchmarkPassword));
                }
            }
        }

        /// <summary>
        /// Worked example: null to true raises the event; true to true raises nothing; true back to
        /// null raises again, because null != true under lifted comparison.
        /// </summary>
        public bool? AutoSaveJob
        {
            get { return _AutoSaveJob; }
            set
            {
                if (_AutoSaveJob != value)
                {
                    _AutoSaveJob = value;
                    OnPropertyChanged(nameof(AutoSaveJob));
                }
            }
        }

        /// <summary>
        /// TimeSpan compares by ticks, so changing from TimeSpan.FromMinutes(5) to
        /// TimeSpan.FromSeconds(300) is no change and raises nothing.
        /// </summary>
        public TimeSpan? AutoSaveJobDuration
        {
            get { return _AutoSaveJobDuration; }
            set
            {
                if (_AutoSaveJobDuration != value)
                {
                    _AutoSaveJobDuration = value;
                    OnPropertyChanged(nameof(AutoSaveJobDuration));
                }
            }
        }

        /// <summary>
        /// Compared through Color's own equality operator, lifted for nullable, so a null color and
        /// any set color differ.
        /// </summary>
        public System.Windows.Media.Color? FocusedControlLabelColor
        {
            get { return _FocusedControlLabelColor; }
            set
            {
                if (_FocusedControlLabelColor != value)
                {
                    _FocusedControlLabelColor = value;
                    OnPropertyChanged(nameof(FocusedControlLabelColor));
                }
            }
        }

        public bool? ShowDocumentTypesByDescription
        {
            get { return _ShowDocumentTypesByDescription; }
            set
            {
                if (_ShowDocumentTypesByDescription != value)
                {
                    _ShowDocumentTypesByDescription = value;
                    OnPropertyChanged(nameof(ShowDocumentTypesByDescription));
                }
            }
        }

        public bool? ResizeListPanelsOnFocus
        {
            get { return _ResizeListPanelsOnFocus; }
            set
            {
                if (_ResizeListPanelsOnFocus != value)
                {
                    _ResizeListPanelsOnFocus = value;
                    OnPropertyChanged(nameof(ResizeListPanelsOnFocus));
                }
            }
        }

        public bool? HidePoolCount
        {
            get { return _HidePoolCount; }
            set
            {
                if (_HidePoolCount != value)
                {
                    _HidePoolCount = value;
                    OnPropertyChanged(nameof(HidePoolCount));
                }
            }
        }

        public bool? GetDocumentTemplateOnLocationChange
        {
            get { return _GetDocumentTemplateOnLocationChange; }
            set
            {
                if (_GetDocumentTemplateOnLocationChange != value)
                {
                    _GetDocumentTemplateOnLocationChange = value;
                    OnPropertyChanged(nameof(GetDocumentTemplateOnLocationChange));
                }
            }
        }

        public bool? ProcessBracketedFieldsAfterInsertingDictationTemplate
        {
            get { return _ProcessBracketedFieldsAfterInsertingDictationTemplate; }
            set
            {
                if (_ProcessBracketedFieldsAfterInsertingDictationTemplate != value)
                {
                    _ProcessBracketedFieldsAfterInsertingDictationTemplate = value;
                    OnPropertyChanged(nameof(ProcessBracketedFieldsAfterInsertingDictationTemplate));
                }
            }
        }

        public FieldReplacementBehavior? AutomaticallyFillTemplateFields
        {
            get { return _AutomaticallyFillTemplateFields; }
            set
            {
                if (_AutomaticallyFillTemplateFields != value)
                {
                    _AutomaticallyFillTemplateFields = value;
                    OnPropertyChanged(nameof(AutomaticallyFillTemplateFields));
                }
            }
        }

        /// <summary>
        /// The two word-movement options are independent; setting one never changes the other.
        /// </summary>
        public bool? ControlLeftMovesToBeginningOfPriorWord
        {
            get { return _ControlLeftMovesToBeginningOfPriorWord; }
            set
            {
                if (_ControlLeftMovesToBeginningOfPriorWord != value)
                {
                    _ControlLeftMovesToBeginningOfPriorWord = value;
                    OnPropertyChanged(nameof(ControlLeftMovesToBeginningOfPriorWord));
                }
            }
        }

        public bool? ControlRightMovesToTheBeginningOfNextWord
        {
            get { return _ControlRightMovesToTheBeginningOfNextWord; }
            set
            {
                if (_ControlRightMovesToTheBeginningOfNextWord != value)
                {
                    _ControlRightMovesToTheBeginningOfNextWord = value;
                    OnPropertyChanged(nameof(ControlRightMovesToTheBeginningOfNextWord));
                }
            }
        }

        public bool? UseOrdersTab
        {
            get { return _UseOrdersTab; }
            set
            {
                if (_UseOrdersTab != value)
                {
                    _UseOrdersTab = value;
                    OnPropertyChanged(nameof(UseOrdersTab));
                }
            }
        }

        public bool? AutoCheckForNewDictations
        {
            get { return _AutoCheckForNewDictations; }
            set
            {
                if (_AutoCheckForNewDictations != value)
                {
                    _AutoCheckForNewDictations = value;
                    OnPropertyChanged(nameof(AutoCheckForNewDictations));
                }
            }
        }

        /// <summary>
        /// Kept apart from AutoCheckForNewDictations: setting that flag to false does not clear
        /// this interval, and the interval may be set while the flag is still null.
        /// </summary>
        public TimeSpan? AutoCheckForNewDictationsDuration
        {
            get { return _AutoCheckForNewDictationsDuration; }
            set
            {
                if (_AutoCheckForNewDictationsDuration != value)
                {
                    _AutoCheckForNewDictationsDuration = value;
                    OnPropertyChanged(nameof(AutoCheckForNewDictationsDuration));
                }
            }
        }

        public bool? UseGlobalFunctionKeys
        {
            get { return _UseGlobalFunctionKeys; }
            set
            {
                if (_UseGlobalFunctionKeys != value)
                {
                    _UseGlobalFunctionKeys = value;
                    OnPropertyChanged(nameof(UseGlobalFunctionKeys));
                }
            }
        }

        public bool? UseGlobalFootPedals
        {
            get { return _UseGlobalFootPedals; }
            set
            {
                if (_UseGlobalFootPedals != value)
                {
                    _UseGlobalFootPedals = value;
                    OnPropertyChanged(nameof(UseGlobalFootPedals));
                }
            }
        }

        public bool? UseToggleForFootPedalPlay
        {
            get { return _UseToggleForFootPedalPlay; }
            set
            {
                if (_UseToggleForFootPedalPlay != value)
                {
                    _UseToggleForFootPedalPlay = value;
                    OnPropertyChanged(nameof(UseToggleForFootPedalPlay));
                }
            }
        }

        public bool? DisplayJavaScriptErrors
        {
            get { return _DisplayJavaScriptErrors; }
            set
            {
                if (_DisplayJavaScriptErrors != value)
                {
                    _DisplayJavaScriptErrors = value;
                    OnPropertyChanged(nameof(DisplayJavaScriptErrors));
                }
            }
        }

        public bool? ShowCharacterCountOnComplete
        {
            get { return _ShowCharacterCountOnComplete; }
            set
            {
                if (_ShowCharacterCountOnComplete != value)
                {
                    _ShowCharacterCountOnComplete = value;
                    OnPropertyChanged(nameof(ShowCharacterCountOnComplete));
                }
            }
        }

        public bool? ExportPHIFromLog
        {
            get { return _ExportPHIFromLog; }
            set
            {
                if (_ExportPHIFromLog != value)
                {
                    _ExportPHIFromLog = value;
                    OnPropertyChanged(nameof(ExportPHIFromLog));
                }
            }
        }

        public List<AuthorPlaybackSettingsViewModel> PlaybackSettingsForAuthors
        {
            get { return _PlaybackSettingsForAuthors; }
            set
            {
                // Same rule as MTNotesSettings: only assigning a different List instance raises
                // the event, and edits inside the current list are not reported.
                if (_PlaybackSettingsForAuthors != value)
                {
                    _PlaybackSettingsForAuthors = value;
                    OnPropertyChanged(nameof(PlaybackSettingsForAuthors));
                }
            }
        }

        /// <summary>
        /// Listeners get the changed property's name in the event args; with no subscribers,
        /// OnPropertyChanged does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called from every setter after the field is stored, so a handler that reads the property
        /// back sees the new value.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot turn the call into a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // Handlers run synchronously on the setter's thread, so an exception thrown by a
                // handler propagates out of the setter after the field has already changed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
