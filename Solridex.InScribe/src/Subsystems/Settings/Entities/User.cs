/*
 * Holds one user's stored settings: nullable flags and durations, nested settings objects, and
 * per-author and per-header-configuration lists. The constructor gives most scalar options a
 * default but creates only the PlaybackSettingsForAuthors list. Other nested objects and
 * HeaderConfigurationSettings therefore start null. GetHeaderConfigurationSettings is a
 * get-or-create lookup: it builds the list when missing, adds an entry for an unseen id, and fills
 * in default grid sort settings, so calling it changes the User.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class User
    {

        /// <summary>
        /// Both automatic intervals default to one minute. New-dictation checking starts off while
        /// job autosave starts on, and template fields default to FieldReplacementBehavior.Prompt.
        /// </summary>
        public User()
        {
            this.ShowDocumentTypesByDescription = false;
            this.ResizeListPanelsOnFocus = false;
            this.HidePoolCount = false;
            this.AutoCheckForNewDictations = false;
            this.AutoCheckForNewDictationsDuration = TimeSpan.FromMinutes(1);
            this.AutoSaveJob = true;
            this.AutoSaveJobDuration = TimeSpan.FromMinutes(1);
            this.GetDocumentTemplateOnLocationChange = false;
            this.ProcessBracketedFieldsAfterInsertingDictationTemplate = false;
            this.AutomaticallyFillTemplateFields = FieldReplacementBehavior.Prompt;
            this.UseGlobalFunctionKeys = false;
            this.UseGlobalFootPedals = false;
            this.ExportPHIFromLog = false;
            // This is the only collection created here; HeaderConfigurationSettings and
            // MTNotesSettings stay null until assigned, and for HeaderConfigurationSettings also
            // until GetHeaderConfigurationSettings runs.
            this.PlaybackSettingsForAuthors = new List<AuthorPlaybackSettings>();
            this.ShowCharacterCountOnComplete = true;
            this.ControlLeftMovesToBeginningOfPriorWord = true;
            this.ControlRightMovesToTheBeginningOfNextWord = true;
            this.BenchmarkUserName = null;
            this.BenchmarkPassword = null;
            this.DisplayJavaScriptErrors = false;
            this.UseToggleForFootPedalPlay = false;
            this.UseOrdersTab = false;
            this.EditorZoomLevel = 1;
        }

        public Uri Id { get; set; }
        /// <summary>
        /// The nested settings objects below are not created by the constructor and stay null until
        /// assigned, so readers must check for null.
        /// </summary>
        public FunctionKeyAssignments FunctionKeyAssignments { get; set; }
        public WindowConfiguration WindowConfiguration { get; set; }
        public ToolBarConfiguration ToolBarConfiguration { get; set; }
        public SearchSettings SearchSettings { get; set; }
        public AutoTextSettings AutoTextSettings { get; set; }
        public PromptSettings PromptSettings { get; set; }
        public PlaybackSettings PlaybackSettings { get; set; }
        public ShortcutSettings ShortcutSettings { get; set; }
        public ProblemListSettings ProblemListSettings { get; set; }
        public List<MTNoteSettings> MTNotesSettings { get; set; }
        public SpellcheckSettings SpellcheckSettings { get; set; }
        public QAFeedbackSettings QAFeedbackSettings { get; set; }
        public AssociateSearchSettings AssociateSearchSettings { get; set; }
        public ArtifactSearchSettings ArtifactSearchSettings { get; set; }
        public PatientDetailsSettings PatientDetailsSettings { get; set; }
        public AssociateDetailsSettings AssociateDetailsSettings { get; set; }
        public AssociateSettings AssociateSettings { get; set; }
        public PriorTranscriptionsSettings PriorTranscriptionsSettings { get; set; }
        public PreviewTranscriptionSettings PreviewTranscriptionSettings { get; set; }
        public String BenchmarkUserName { get; set; }
        public String BenchmarkPassword { get; set; }
        public bool? AutoSaveJob { get; set; }
        public TimeSpan? AutoSaveJobDuration { get; set; }
        public System.Windows.Media.Color? FocusedControlLabelColor { get; set; }
        public bool? ShowDocumentTypesByDescription { get; set; }
        public bool? ResizeListPanelsOnFocus { get; set; }
        public bool? HidePoolCount { get; set; }
        public bool? GetDocumentTemplateOnLocationChange { get; set; }
        public bool? ProcessBracketedFieldsAfterInsertingDictationTemplate { get; set; }
        public FieldReplacementBehavior? AutomaticallyFillTemplateFields { get; set; }
        public bool? ControlLeftMovesToBeginningOfPriorWord { get; set; }
        public bool? ControlRightMovesToTheBeginningOfNextWord { get; set; }
        public bool? UseOrdersTab { get; set; }
        public bool? AutoCheckForNewDictations { get; set; }
        public TimeSpan? AutoCheckForNewDictationsDuration { get; set; }
        public bool? UseGlobalFunctionKeys { get; set; }
        public bool? UseGlobalFootPedals { get; set; }
        public bool? UseToggleForFootPedalPlay { get; set; }
        public bool? DisplayJavaScriptErrors { get; set; }
        public bool? ShowCharacterCountOnComplete { get; set; }
        public bool? ExportPHIFromLog { get; set; }
        public List<AuthorPlaybackSettings> PlaybackSettingsForAuthors { get; set; }
        public List<HeaderConfigurationSettings> HeaderConfigurationSettings { get; set; }

        /// <summary>
        /// Returns the settings stored for headerConfigurationId, creating and adding an entry when
        /// none matches. The returned object is the instance kept in the list, so changes to it
        /// persist on this User.
        /// </summary>
        public HeaderConfigurationSettings GetHeaderConfigurationSettings(Uri headerConfigurationId)
        {
            if (HeaderConfigurationSettings == null)
                HeaderConfigurationSettings = new List<HeaderConfigurationSettings>();

            HeaderConfigurationSettings configSettings =
                HeaderConfigurationSettings.FirstOrDefault(i => i.HeaderConfiguration == headerConfigurationId);

            // For an id not yet seen, the list grows by one entry whose three grid settings are
            // then filled in below.
            if (configSettings == null)
            {
                configSettings = new HeaderConfigurationSettings
                {
                    HeaderConfiguration = headerConfigurationId
                };
                HeaderConfigurationSettings.Add(configSettings);
            }

            // Grids missing settings get a default ascending sort: the patient and artifact grids
            // by patient last name, the order grid by order number. Existing settings are left
            // untouched, so a user's saved sort survives repeated calls.
            if (configSettings.PatientDataGridSettings == null)
            {
                configSettings.PatientDataGridSettings =
                    new DataGridSettings { SortColumnId = "FieldValues[Patient.LastName]", IsSortDescending = false };
            }

            if (configSettings.ArtifactDataGridSettings == null)
            {
                configSettings.ArtifactDataGridSettings =
                    new DataGridSettings { SortColumnId = "FieldValues[Patient.LastName]", IsSortDescending = false };
            }

            if (configSettings.OrderDataGridSettings == null)
            {
                configSettings.OrderDataGridSettings =
                    new DataGridSettings {  SortColumnId = "OrderNumber", IsSortDescending = false };
            }

            return configSettings;
        }
        
        public double? EditorZoomLevel { get; set; }


    }
}
