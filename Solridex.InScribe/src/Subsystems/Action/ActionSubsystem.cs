/*
 * Builds and serves a fixed catalog of named UI actions. Each action is an ActionViewModel with a
 * string ID, a display label, a group name, a hot-key flag and an optional command. Initialize
 * must run first: it creates each entry through CreateActionViewModel and registers it through
 * AddToDictionary, which skips any entry whose ID, or non-null command, is already registered.
 * After that, GetAction looks an entry up by ID and falls back to the shared UnassignedAction,
 * GetAllActions copies the entries into ActionReference objects, and TryOverrideCommandForAction
 * replaces the command of a registered entry. Each public step and each registration is wrapped in
 * Start and Stop events on one TraceSource.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Subsystems.Action.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Subsystems.Action
{
    /// <summary>
    /// Owns the single ID-to-action map. Until Initialize has run, the map is empty, so GetAction
    /// returns UnassignedAction for every ID and GetAllActions returns an empty list.
    /// </summary>
    public class ActionSubsystem
    {
        #region Group

        /// <summary>
        /// Group names are stored as given on each action's Group and copied into
        /// ActionReference.Group. They are plain strings, so two actions share a group only when
        /// these values match exactly.
        /// </summary>
        public const string Associate_Group = "Associate";
        public const string Demographics_Group = "Demographics";
        public const string Dictation_Group = "Dictation";
        public const string Edit_Group = "Edit";
        public const string Format_Group = "Format";
        public const string Help_Group = "Help";
        public const string InScribe_Group = "InScribe";
        public const string MT_Group = "MT";
        public const string Templates_Group = "Templates";
        public const string Transcription_Group = "Transcription";

        #endregion Group

        #region ID

        /// <summary>
        /// The ID values, not the constant names, are the dictionary keys, so GetAction and
        /// TryOverrideCommandForAction must be given these exact strings. Lookup is ordinal and
        /// case-sensitive because the dictionary uses the default string comparer. Being const, the
        /// values are copied into any calling assembly at compile time, so a changed value only
        /// reaches callers that are rebuilt.
        /// </summary>
        public const string Associate_AddAssociate_ID = "AddAssociate";
        public const string Associate_DeleteAssociate_ID = "DeleteAssociate";
        public const string Associate_EditAssociate_ID = "EditAssociate";
        public const string Demographics_ShowComments_ID = "ShowComments";
        /// <summary>
        /// The key stored here is "DeleteDiscreteData", which does not match the constant's name.
        /// Callers that pass the constant are unaffected, but a caller that spells the string out
        /// must use this text.
        /// </summary>
        public const string Demographics_DeleteDataField_ID = "DeleteDiscreteData";
        public const string Demographics_EditDataField_ID = "EditDiscreteData";
        public const string Demographics_EditPatient_ID = "EditPatient";
        public const string Demographics_EditProblemList_ID = "EditProblemList";
        public const string Demographics_InsertProblemList_ID = "InsertProblemList";
        public const string Demographics_PatientIDSearch_ID = "PatientIDSearch";
        public const string Demographics_PatientNameSearch_ID = "PatientNameSearch";
        public const string Demographics_PatientsFullNameSearch_ID = "PatientsFullNameSearch";
        public const string Demographics_AppointmentAuthorSearch_ID = "AppointmentAuthorSearch";
        public const string Demographics_AppointmentsPatientSearch_ID = "AppointmentsPatientSearch";
        public const string Demographics_AppointmentsOrderNumberSearch_ID = "AppointmentsOrderNumberSearch";
        public const string Dictation_ClearIndex_ID = "ClearIndex";
        public const string Dictation_DecreasePlaybackRate_ID = "DecreasePlaybackRate";
        public const string Dictation_FastForward_ID = "FastForward";
        public const string Dictation_IncreasePlaybackRate_ID = "IncreasePlaybackRate";
        public const string Dictation_InsertDictationIndex_ID = "InsertDictationIndex";
        public const string Dictation_JumpToDictationIndex_ID = "JumpToDictationIndex";
        public const string Dictation_MarkDictationIndex_ID = "MarkDictationIndex";
        public const string Dictation_Pause_ID = "Pause";
        public const string Dictation_Play_ID = "Play";
        public const string Dictation_Rewind_ID = "Rewind";
        public const string Dictation_RestartDictation_ID = "RestartDictation";
        public const string Dictation_SetPlaybackRateToNormal_ID = "SetPlaybackRateToNormal";
        public const string Dictation_ToggleCorrectionPlayback_ID = "ToggleCorrectionPlayback";
        public const string Dictation_IncreaseVolume_ID = "IncreaseVolume";
        public const string Dictation_DecreaseVolume_ID = "DecreaseVolume";
        public const string Dictation_AttachVoiceCursor_ID = "AttachVoiceCursor";
        /// <summary>
        /// The key is "MoveToEditCursor", without the word Voice that the constant name carries.
        /// </summary>
        public const string Dictation_MoveVoiceToEditCursor_ID = "MoveToEditCursor";
        /// <summary>
        /// The Edit IDs share their text with the WPF ApplicationCommands they are paired with
        /// (Copy, Cut, Find, Paste, Replace). The key and the command are linked only by the
        /// pairing written in Initialize, not by matching names.
        /// </summary>
        public const string Edit_Copy_ID = "Copy";
        public const string Edit_Cut_ID = "Cut";
        public const string Edit_Find_ID = "Find";
        public const string Edit_Paste_ID = "Paste";
        public const string Edit_Replace_ID = "Replace";
        public const string Format_Indent_ID = "Indent";
        public const string Format_Outdent_ID = "Outdent";
        public const string Format_BulletedList_ID = "BulletedList";
        public const string Help_InScribeWebsite_ID = "InScribeWebsite";
        public const string Help_Knowledgebase_ID = "Knowledgebase";
        public const string Help_Support_ID = "Support";
        public const string InScribe_ShowAutoText_ID = "ShowAutoText";
        public const string InScribe_Exit_ID = "Exit";
        public const string InScribe_ViewFeedback_ID = "ViewFeedback";
        public const string InScribe_ExplorePersonalFiles_ID = "ExplorePersonalFiles";
        public const string InScribe_BackupPersonalFiles_ID = "BackupPersonalFiles";
        public const string InScribe_RestorePersonalFiles_ID = "RestorePersonalFiles";
        public const string InScribe_ShowOptions_ID = "ShowOptions";
        public const string InScribe_ResetPanelSizes_ID = "ResetPanelSizes";
        public const string InScribe_AddQARating_ID = "AddQARating";
        public const string InScribe_RemoveQARating_ID = "RemoveQARating";
        public const string InScribe_Jump_ID = "Jump";
        public const string InScribe_StopDownloads_ID = "StopDownloads";
        public const string InScribe_ShowShortcutKeyList_ID = "ShowShortcutKeyList";
        public const string MT_ShowTranscriptionLog_ID = "ShowTranscriptionLog";
        public const string MT_ShowPool_ID = "ShowPool";
        public const string MT_ShowMTNotes_ID = "ShowMTNotes";
        public const string Templates_GetDictationTemplates_ID = "GetDictationTemplates";
        public const string Templates_GetDocumentTemplates_ID = "GetDocumentTemplates";
        public const string Templates_NextField_ID = "NextField";
        public const string Transcription_CompleteTranscription_ID = "CompleteTranscription";
        public const string Transcription_AppendByTID_ID = "AppendByTID";
        public const string Transcription_CopyDictation_ID = "CopyDictation";
        public const string Transcription_CopyTranscription_ID = "CopyTranscription";
        public const string Transcription_NewTranscription_ID = "NewTranscription";
        public const string Transcription_GetCharacterCount_ID = "GetCharacterCount";
        /// <summary>
        /// Short keys such as "Next", "Save", "Pause" and "Jump" carry no group prefix. Because all
        /// groups share one dictionary, each key must be unique across every group, not only within
        /// its own.
        /// </summary>
        public const string Transcription_Next_ID = "Next";
        public const string Transcription_MarkForQA_ID = "MarkForQA";
        public const string Transcription_MarkForClientReview_ID = "MarkForClientReview";
        public const string Transcription_NextTranscription_ID = "NextTranscription";
        public const string Transcription_PreviousTranscription_ID = "PreviousTranscription";
        public const string Transcription_PreviewTranscription_ID = "PreviewTranscription";
        public const string Transcription_Repool_ID = "Repool";
        public const string Transcription_Save_ID = "Save";
        public const string Transcription_Upload_ID = "Upload";
        public const string Transcription_SpellCheck_ID = "SpellCheck";
        public const string Transcription_CopyDictationAndHeader_ID = "CopyDictationAndHeader";
        public const string Transcription_SplitTranscription_ID = "SplitTranscription";
        public const string Transcription_InvalidateTranscription_ID = "InvalidateTranscription";
        public const string Transcription_ViewPriorTranscriptions_ID = "ViewPriorTranscriptions";
        public const string Transcription_ShowCharacterMap_ID = "ShowCharacterMap";
        public const string Transcription_SetDefaultZoomLevel_ID = "SetDefaultZoomLevel";
        public const string Transcription_SetZoomLevel_ID = "SetZoomLevel";
        public const string Transcription_IncreaseZoomLevel_ID = "IncreaseZoomLevel";
        public const string Transcription_DecreaseZoomLevel_ID = "DecreaseZoomLevel";
        public const string Transcription_InsertAuthor_ID = "InsertAuthor";
        public const string Transcription_ClearRemainingFields_ID = "ClearRemainingFields";
        public const string Transcription_LockTranscription_ID = "LockTranscription";
        public const string Transcription_MaximizeEditor_ID = "MaximizeEditor";
        public const string Transcription_JumpToEditor_ID = "JumpToEditor";
        public const string Transcription_ShowDictationDetails_ID = "ShowDictationDetails";

        #endregion ID

        #region Labels

        /// <summary>
        /// Labels are display text only and are never used as keys, so they may repeat or change
        /// without affecting lookup. Most are paired in Initialize with the ID constant of the same
        /// prefix.
        /// </summary>
        public const string Associate_AddAssociate_Label = "Add Associate";
        public const string Associate_DeleteAssociate_Label = "Delete Associate";
        public const string Associate_EditAssociate_Label = "Edit Associate";
        public const string Demographics_ShowComments_Label = "Comments";
        public const string Demographics_DeleteDataField_Label = "Delete Data Field";
        public const string Demographics_EditDataField_Label = "Edit Data Field";
        public const string Demographics_EditPatient_Label = "Edit Patient Information";
        public const string Demographics_EditProblemList_Label = "Edit Problem List";
        public const string Demographics_InsertProblemList_Label = "Insert Problem List";
        public const string Demographics_PatientIDSearch_Label = "Patient ID Search";
        public const string Demographics_PatientNameSearch_Label = "Patient Name Search";
        public const string Demographics_PatientsFullNameSearch_Label = "Patient Full Name Search";
        public const string Demographics_AppointmentAuthorSearch_Label = "Appointment Clinician Search";
        public const string Demographics_AppointmentsPatientSearch_Label = "Appointment Patient Search";
        public const string Demographics_AppointmentsOrderNumberSearch_Label = "Appointment Order Number";
        public const string Dictation_ClearIndex_Label = "Clear Index";
        public const string Dictation_DecreasePlaybackRate_Label = "Decrease Playback Rate";
        public const string Dictation_FastForward_Label = "Fast Forward";
        public const string Dictation_IncreasePlaybackRate_Label = "Increase Playback Rate";
        public const string Dictation_InsertDictationIndex_Label = "Insert Time Into Transcription";
        public const string Dictation_JumpToDictationIndex_Label = "Jump To Index";
        public const string Dictation_MarkDictationIndex_Label = "Mark Index";
        public const string Dictation_Pause_Label = "Pause";
        public const string Dictation_Play_Label = "Play";
        public const string Dictation_Rewind_Label = "Rewind";
        public const string Dictation_RestartDictation_Label = "Restart Dictation";
        public const string Dictation_SetPlaybackRateToNormal_Label = "Set Playback Rate to Normal";
        public const string Dictation_ToggleCorrectionPlayback_Label = "Toggle Correction Playback";
        public const string Dictation_IncreaseVolume_Label = "Increase Volume";
        public const string Dictation_DecreaseVolume_Label = "Decrease Volume";
        public const string Dictation_AttachVoiceCursor_Label = "Attach Voice Cursor";
        public const string Dictation_MoveVoiceToEditCursor_Label = "Move to Edit Cursor";
        public const string Edit_Copy_Label = "Copy";
        public const string Edit_Cut_Label = "Cut";
        public const string Edit_Find_Label = "Find";
        public const string Edit_Paste_Label = "Paste";
        public const string Edit_Replace_Label = "Replace";
        public const string Format_Indent_Label = "Indent";
        public const string Format_Outdent_Label = "Outdent";
        public const string Format_BulletedList_Label = "Bulleted List";
        public const string Help_InScribeWebsite_Label = "Help";
        public const string Help_Knowledgebase_Label = "Knowledgebase";
        public const string Help_Support_Label = "Support";
        public const string InScribe_ShowAutoText_Label = "AutoText";
        public const string InScribe_Exit_Label = "Exit";
        public const string InScribe_ViewFeedback_Label = "View Feedback";
        public const string InScribe_ExplorePersonalFiles_Label = "Explore Personal Files";
        public const string InScribe_BackupPersonalFiles_Label = "Backup Personal Files";
        public const string InScribe_RestorePersonalFiles_Label = "Resore Personal Files";
        public const string InScribe_ShowOptions_Label = "Show Options";
        public const string InScribe_ResetPanelSizes_Label = "Reset Panel Sizes";
        public const string InScribe_AddQARating_Label = "Add QA Rating";
        public const string InScribe_RemoveQARating_Label = "Remove QA Rating";
        public const string InScribe_Jump_Label = "Jump";
        public const string InScribe_StopDownloads_Label = "Stop Downloads";
        public const string InScribe_ShowShortcutKeyList_Label = "Show Shortcut Key List";
        public const string MT_ShowTranscriptionLog_Label = "Show Transcription Log";
        public const string MT_ShowPool_Label = "Show Pool";
        public const string MT_ShowMTNotes_Label = "Show MT Notes";
        public const string Templates_GetDictationTemplates_Label = "Get Dictation Templates";
        public const string Templates_GetDocumentTemplates_Label = "Get Document Templates";
        public const string Templates_NextField_Label = "Next Field";
        public const string Transcription_CompleteTranscription_Label = "Complete";
        public const string Transcription_AppendByTID_Label = "Append by TID";
        public const string Transcription_CopyDictation_Label = "Copy Dictation";
        public const string Transcription_CopyTranscription_Label = "Copy Transcription";
        public const string Transcription_NewTranscription_Label = "New Transcription";
        public const string Transcription_GetCharacterCount_Label = "Get Character Count";
        public const string Transcription_Next_Label = "Next";
        public const string Transcription_MarkForQA_Label = "Mark for QA";
        public const string Transcription_MarkForClientReview_Label = "Mark for Review";
        public const string Transcription_NextTranscription_Label = "Next Transcription";
        public const string Transcription_PreviousTranscription_Label = "Previous Transcription";
        public const string Transcription_PreviewTranscription_Label = "Preview Transcription";
        public const string Transcription_Repool_Label = "Repool Transcription";
        public const string Transcription_Save_Label = "Save";
        public const string Transcription_Upload_Label = "Upload Transcriptions";
        public const string Transcription_SpellCheck_Label = "Spell Check";
        public const string Transcription_CopyDictationAndHeader_Label = "Copy Dictation w/Header";
        public const string Transcription_SplitTranscription_Label = "Split Transcription";
        public const string Transcription_InvalidateTranscription_Label = "Invalidate Transcription";
        public const string Transcription_ViewPriorTranscriptions_Label = "View Prior Transcriptions";
        public const string Transcription_ShowCharacterMap_Label = "Show Character Map";
        public const string Transcription_SetDefaultZoomLevel_Label = "Set Default Zoom Level";
        public const string Transcription_SetZoomLevel_Label = "Set Zoom Level";
        public const string Transcription_IncreaseZoomLevel_Label = "Increase Zoom Level";
        public const string Transcription_DecreaseZoomLevel_Label = "Decrease Zoom Level";
        public const string Transcription_InsertAuthor_Label = "Insert Clinician";
        public const string Transcription_ClearRemainingFields_Label = "Clear Remaining Fields";
        public const string Transcription_LockTranscription_Label = "Lock Transcription";
        public const string Transcription_MaximizeEditor_Label = "Maximize Editor";
        public const string Transcription_JumpToEditor_Label = "Jump To Editor";
        public const string Transcription_ShowDictationDetails_Label = "Show Dictation Details";

        #endregion Labels

        /// <summary>
        /// There is one source per class, named by the full type name. Listeners configured for
        /// that name receive the Start, Stop and Error events written below.
        /// </summary>
        private TraceSource traceSource = new TraceSource(typeof(ActionSubsystem).FullName);
        /// <summary>
        /// Keyed by action ID and filled only by AddToDictionary, whose checks keep each ID and
        /// each non-null command unique at the time of insertion. No code in this class removes
        /// entries.
        /// </summary>
        private Dictionary<string, ActionViewModel> actionDictionary = new Dictionary<string, ActionViewModel>();
        
        /// <summary>
        /// Fallback returned by GetAction for blank or unknown IDs. It is not stored in the
        /// dictionary, so GetAllActions does not list it and TryOverrideCommandForAction cannot
        /// change its command. It has no ID, group or command and its hot-key flag is false. The
        /// same instance is handed to every caller whose lookup misses.
        /// </summary>
        public ActionViewModel UnassignedAction = new ActionViewModel() { Id = null, Label = "None", Command = null, Group = null, IsValidHotKey = false };

        /// <summary>
        /// Registers the whole catalog in a fixed order. If an ID is already registered, for
        /// example on a second call, AddToDictionary only logs an error for it and leaves the
        /// existing entry, including any command set by TryOverrideCommandForAction, untouched.
        /// </summary>
        public void Initialize()
        {
            // The matching Stop is in the finally block, so it is written even if a registration
            // throws. In that case the entries on later lines are not added.
            traceSource.TraceEvent(TraceEventType.Start, 0, "ActionSubsystem");

            try
            {
                // Each call builds a fresh view model and hands it to AddToDictionary. A rejected
                // entry is only traced, not thrown, so registration carries on with the next line.
                AddToDictionary(CreateActionViewModel(Associate_AddAssociate_ID, Associate_AddAssociate_Label, Associate_Group, false));
                AddToDictionary(CreateActionViewModel(Associate_DeleteAssociate_ID, Associate_DeleteAssociate_Label, Associate_Group, false));
                AddToDictionary(CreateActionViewModel(Associate_EditAssociate_ID, Associate_EditAssociate_Label, Associate_Group, false));

                AddToDictionary(CreateActionViewModel(Demographics_ShowComments_ID, Demographics_ShowComments_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_DeleteDataField_ID, Demographics_DeleteDataField_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_EditDataField_ID, Demographics_EditDataField_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_EditPatient_ID, Demographics_EditPatient_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_EditProblemList_ID, Demographics_EditProblemList_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_InsertProblemList_ID, Demographics_InsertProblemList_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_PatientIDSearch_ID, Demographics_PatientIDSearch_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_PatientNameSearch_ID, Demographics_PatientNameSearch_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_PatientsFullNameSearch_ID, Demographics_PatientsFullNameSearch_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_AppointmentAuthorSearch_ID, Demographics_AppointmentAuthorSearch_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_AppointmentsPatientSearch_ID, Demographics_AppointmentsPatientSearch_Label, Demographics_Group, false));
                AddToDictionary(CreateActionViewModel(Demographics_AppointmentsOrderNumberSearch_ID, Demographics_AppointmentsOrderNumberSearch_Label, Demographics_Group, false));

                // Dictation is the largest group that mixes hot-key flags; the flag is set per
                // line below rather than per group.
                AddToDictionary(CreateActionViewModel(Dictation_ClearIndex_ID, Dictation_ClearIndex_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_DecreasePlaybackRate_ID, Dictation_DecreasePlaybackRate_Label, Dictation_Group, false));
                // FastForward, Pause, Play, Rewind and RestartDictation are the only five actions
                // created with isValidHotKey set to true. Every other entry has it false, as does
                // UnassignedAction.
                AddToDictionary(CreateActionViewModel(Dictation_FastForward_ID, Dictation_FastForward_Label, Dictation_Group, true));
                AddToDictionary(CreateActionViewModel(Dictation_IncreasePlaybackRate_ID, Dictation_IncreasePlaybackRate_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_InsertDictationIndex_ID, Dictation_InsertDictationIndex_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_JumpToDictationIndex_ID, Dictation_JumpToDictationIndex_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_MarkDictationIndex_ID, Dictation_MarkDictationIndex_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_Pause_ID, Dictation_Pause_Label, Dictation_Group, true));
                AddToDictionary(CreateActionViewModel(Dictation_Play_ID, Dictation_Play_Label, Dictation_Group, true));
                AddToDictionary(CreateActionViewModel(Dictation_Rewind_ID, Dictation_Rewind_Label, Dictation_Group, true));
                AddToDictionary(CreateActionViewModel(Dictation_RestartDictation_ID, Dictation_RestartDictation_Label, Dictation_Group, true));
                AddToDictionary(CreateActionViewModel(Dictation_SetPlaybackRateToNormal_ID, Dictation_SetPlaybackRateToNormal_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_ToggleCorrectionPlayback_ID, Dictation_ToggleCorrectionPlayback_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_IncreaseVolume_ID, Dictation_IncreaseVolume_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_DecreaseVolume_ID, Dictation_DecreaseVolume_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_AttachVoiceCursor_ID, Dictation_AttachVoiceCursor_Label, Dictation_Group, false));
                AddToDictionary(CreateActionViewModel(Dictation_MoveVoiceToEditCursor_ID, Dictation_MoveVoiceToEditCursor_Label, Dictation_Group, false));

                // The five Edit entries, the three Format entries and SetZoomLevel are the only
                // ones given a command at creation. The rest start with a null Command, which the
                // command check in AddToDictionary ignores, and can receive a command later
                // through TryOverrideCommandForAction.
                AddToDictionary(CreateActionViewModel(Edit_Copy_ID, Edit_Copy_Label, Edit_Group, false, ApplicationCommands.Copy));
                AddToDictionary(CreateActionViewModel(Edit_Cut_ID, Edit_Cut_Label, Edit_Group, false, ApplicationCommands.Cut));
                AddToDictionary(CreateActionViewModel(Edit_Find_ID, Edit_Find_Label, Edit_Group, false, ApplicationCommands.Find));
                AddToDictionary(CreateActionViewModel(Edit_Paste_ID, Edit_Paste_Label, Edit_Group, false, ApplicationCommands.Paste));
                AddToDictionary(CreateActionViewModel(Edit_Replace_ID, Edit_Replace_Label, Edit_Group, false, ApplicationCommands.Replace));

                // These EditorCommands members come from Solridex.InScribe.Editor.Common. If any
                // two of them were the same object, the later entry would fail the
                // command-uniqueness check and would not be registered.
                AddToDictionary(CreateActionViewModel(Format_Indent_ID, Format_Indent_Label, Format_Group, false, EditorCommands.Indent));
                AddToDictionary(CreateActionViewModel(Format_Outdent_ID, Format_Outdent_Label, Format_Group, false, EditorCommands.Outdent));
                AddToDictionary(CreateActionViewModel(Format_BulletedList_ID, Format_BulletedList_Label, Format_Group, false, EditorCommands.BulletedList));

                // The labels here are passed as literals with the same text as the Help_*_Label
                // constants, so changing one of those constants alone does not change the
                // registered Help label.
                AddToDictionary(CreateActionViewModel(Help_InScribeWebsite_ID, "Help", Help_Group, false));
                AddToDictionary(CreateActionViewModel(Help_Knowledgebase_ID, "Knowledgebase", Help_Group, false));
                AddToDictionary(CreateActionViewModel(Help_Support_ID, "Support", Help_Group, false));

                AddToDictionary(CreateActionViewModel(InScribe_ShowAutoText_ID, InScribe_ShowAutoText_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_Exit_ID, InScribe_Exit_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_ViewFeedback_ID, InScribe_ViewFeedback_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_ExplorePersonalFiles_ID, InScribe_ExplorePersonalFiles_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_BackupPersonalFiles_ID, InScribe_BackupPersonalFiles_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_RestorePersonalFiles_ID, InScribe_RestorePersonalFiles_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_ShowOptions_ID, InScribe_ShowOptions_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_ResetPanelSizes_ID, InScribe_ResetPanelSizes_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_AddQARating_ID, InScribe_AddQARating_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_RemoveQARating_ID, InScribe_RemoveQARating_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_Jump_ID, InScribe_Jump_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_StopDownloads_ID, InScribe_StopDownloads_Label, InScribe_Group, false));
                AddToDictionary(CreateActionViewModel(InScribe_ShowShortcutKeyList_ID, InScribe_ShowShortcutKeyList_Label, InScribe_Group, false));

                // The MT, Templates and Transcription entries follow the same pattern: ID, label
                // and group constants of one prefix, a hot-key flag of false, and no command
                // except on SetZoomLevel.
                AddToDictionary(CreateActionViewModel(MT_ShowTranscriptionLog_ID, MT_ShowTranscriptionLog_Label, MT_Group, false));
                AddToDictionary(CreateActionViewModel(MT_ShowPool_ID, MT_ShowPool_Label, MT_Group, false));
                AddToDictionary(CreateActionViewModel(MT_ShowMTNotes_ID, MT_ShowMTNotes_Label, MT_Group, false));

                AddToDictionary(CreateActionViewModel(Templates_GetDictationTemplates_ID, Templates_GetDictationTemplates_Label, Templates_Group, false));
                AddToDictionary(CreateActionViewModel(Templates_GetDocumentTemplates_ID, Templates_GetDocumentTemplates_Label, Templates_Group, false));
                AddToDictionary(CreateActionViewModel(Templates_NextField_ID, Templates_NextField_Label, Templates_Group, false));

                AddToDictionary(CreateActionViewModel(Transcription_CompleteTranscription_ID, Transcription_CompleteTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_AppendByTID_ID, Transcription_AppendByTID_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_CopyDictation_ID, Transcription_CopyDictation_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_CopyTranscription_ID, Transcription_CopyTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_NewTranscription_ID, Transcription_NewTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_GetCharacterCount_ID, Transcription_GetCharacterCount_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_Next_ID, Transcription_Next_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_MarkForQA_ID, Transcription_MarkForQA_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_MarkForClientReview_ID, Transcription_MarkForClientReview_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_NextTranscription_ID, Transcription_NextTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_PreviousTranscription_ID, Transcription_PreviousTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_PreviewTranscription_ID, Transcription_PreviewTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_Repool_ID, Transcription_Repool_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_Save_ID, Transcription_Save_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_Upload_ID, Transcription_Upload_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_SpellCheck_ID, Transcription_SpellCheck_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_CopyDictationAndHeader_ID, Transcription_CopyDictationAndHeader_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_SplitTranscription_ID, Transcription_SplitTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_InvalidateTranscription_ID, Transcription_InvalidateTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_ViewPriorTranscriptions_ID, Transcription_ViewPriorTranscriptions_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_ShowCharacterMap_ID, Transcription_ShowCharacterMap_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_SetDefaultZoomLevel_ID, Transcription_SetDefaultZoomLevel_Label, Transcription_Group, false));
                // SetZoomLevel is the only Transcription action created with a command. The
                // increase, decrease and default zoom actions start with none.
                AddToDictionary(CreateActionViewModel(Transcription_SetZoomLevel_ID, Transcription_SetZoomLevel_Label, Transcription_Group, false, EditorCommands.SetZoomLevel));
                AddToDictionary(CreateActionViewModel(Transcription_IncreaseZoomLevel_ID, Transcription_IncreaseZoomLevel_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_DecreaseZoomLevel_ID, Transcription_DecreaseZoomLevel_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_InsertAuthor_ID, Transcription_InsertAuthor_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_ClearRemainingFields_ID, Transcription_ClearRemainingFields_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_LockTranscription_ID, Transcription_LockTranscription_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_MaximizeEditor_ID, Transcription_MaximizeEditor_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_JumpToEditor_ID, Transcription_JumpToEditor_Label, Transcription_Group, false));
                AddToDictionary(CreateActionViewModel(Transcription_ShowDictationDetails_ID, Transcription_ShowDictationDetails_Label, Transcription_Group, false));
            }
            finally
            {
                // Runs on both normal exit and exception, pairing the Start written on entry.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// A factory with no dictionary access. The command defaults to null, so most call sites
        /// omit it. The parameter is a RoutedCommand, while TryOverrideCommandForAction later
        /// accepts any ICommand.
        /// </summary>
        private static ActionViewModel CreateActionViewModel(string id, string label, string group, bool isValidHotKey, RoutedCommand command = null)
        {
            // Each property comes straight from a parameter and nothing is validated here, so
            // checks on ID and command happen only in AddToDictionary.
            ActionViewModel actionViewModel = new ActionViewModel
            {
                Id = id,
                Label = label,
                Group = group,
                Command = command,
                IsValidHotKey = isValidHotKey
            };

            return actionViewModel;
        }

        /// <summary>
        /// Rejects, with an Error trace instead of an exception, any entry whose ID is already
        /// registered or whose non-null command is already held by another entry, so the first
        /// registration wins. For example, a second entry carrying ApplicationCommands.Copy under a
        /// new ID would log "Command already exists" and leave the dictionary unchanged.
        /// </summary>
        private void AddToDictionary(ActionViewModel actionViewModel)
        {
            // This runs inside the Start/Stop pair of Initialize, so each registration appears as
            // its own nested pair with the ID in the message.
            traceSource.TraceEvent(TraceEventType.Start, 0, "addToDictionary: {0}", actionViewModel.Id);

            try
            {
                // A linear scan over all entries using ordinal string equality, which gives the
                // same answer as the dictionary's own key comparison. A null Id matches no key
                // here, but the Add below would then throw ArgumentNullException, so a non-null ID
                // is required.
                if (actionDictionary.Any(i => i.Key == actionViewModel.Id))
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Action ID already exists: {0}", actionViewModel.Id);
                    return;
                }

                // Null commands are exempt, so any number of entries may lack a command. Commands
                // are compared with ==, which for these reference types means the same instance,
                // not one that merely looks equal. The check covers only what is registered at
                // this moment.
                if (actionViewModel.Command != null && actionDictionary.Any(i => i.Value.Command == actionViewModel.Command))
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Command already exists for Action ID: {0}", actionViewModel.Id);
                    return;
                }

                // Reached only after both checks pass, so Add cannot fail here because of a
                // duplicate key.
                this.actionDictionary.Add(actionViewModel.Id, actionViewModel);
            }
            finally
            {
                // Written on every path, including both early returns above.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns UnassignedAction instead of failing when the ID is blank or unknown, so callers
        /// get an action object in every case and can test the result against UnassignedAction to
        /// detect a miss. A registered ID returns the entry stored by AddToDictionary.
        /// </summary>
        public ActionViewModel GetAction(string id)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetAction: {0}", id);
            try
            {
                // This check must come before TryGetValue, which throws ArgumentNullException on a
                // null key. Empty and whitespace-only IDs are also sent to the fallback; for
                // example, " " returns UnassignedAction without any lookup.
                if (string.IsNullOrWhiteSpace(id))
                    return UnassignedAction;

                // An exact, case-sensitive match: "play" misses the key "Play" and falls through
                // to UnassignedAction.
                if (actionDictionary.TryGetValue(id, out ActionViewModel actionViewModel))
                    return actionViewModel;

                // Unknown IDs are not traced as errors; the fallback is returned without any Error
                // event.
                return UnassignedAction;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns a new list of ActionReference objects holding the ID, group, label and full
        /// label, but not the command or hot-key flag. Since the copies are new objects and the
        /// strings are immutable, callers cannot change the registry through them. The list is
        /// built eagerly inside try, so the Stop event marks the end of the real work rather than
        /// the end of a deferred enumeration.
        /// </summary>
        public IEnumerable<ActionReference> GetAllActions()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "GetAllActions");

            try
            {
                // Sized by growth as entries are added; the result is a List, so callers may cast
                // and modify it without touching the dictionary.
                List<ActionReference> actionReferences = new List<ActionReference>();
                // The order follows the dictionary's enumeration, which the Dictionary type does
                // not document as fixed. Callers that need a stable display order should sort the
                // result, for example by Group then Label.
                foreach (KeyValuePair<string, ActionViewModel> action in actionDictionary)
                {
                    // Id is taken from the key, which is the Id the entry had when AddToDictionary
                    // stored it under that same value.
                    actionReferences.Add(new ActionReference
                    {
                        Id = action.Key,
                        Group = action.Value.Group,
                        Label = action.Value.Label,
                        FullLabel = action.Value.FullLabel
                    });
                }
                // This is an empty list, not null, when Initialize has not run.
                return actionReferences;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Does nothing for an ID that is not registered, and the void return gives no sign of
        /// whether the override applied. A null ID reaches TryGetValue and throws
        /// ArgumentNullException, with Stop still written by the finally block. Unlike
        /// AddToDictionary, nothing here checks whether another action already holds the same
        /// command, and passing null as the command clears it.
        /// </summary>
        public void TryOverrideCommandForAction(string id, ICommand command)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "OverrideCommandForAction: {0}", id);

            try
            {
                // Looks up only registered IDs; UnassignedAction cannot be reached this way, since
                // it is not stored in the dictionary.
                if (actionDictionary.TryGetValue(id, out ActionViewModel actionViewModel))
                {
                    // Replaces whatever command the entry held, including a RoutedCommand set in
                    // Initialize. The new value may be any ICommand implementation.
                    actionViewModel.Command = command;
                }
            }
            finally
            {
                // Pairs the Start above on every path, including when a null ID throws.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
