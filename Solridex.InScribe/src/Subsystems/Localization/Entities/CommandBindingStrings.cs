/*
 * Holds the main window's command texts as get-only auto-properties with initializers, so each
 * instance carries fixed English values that nothing can reassign. Most names follow one pattern:
 * an action name, then Operation or Status for the text shown while the work runs (these end in
 * "..."), and Completed, Updated, Inserted, Failed, Error or Cancelled for its outcome. Caption
 * and Message pairs hold a dialog's title and its question. Texts with {0} are composite format
 * strings, and a text with {0} twice fills both slots from a single argument.
 */
namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// The status texts and prompts of the main window's commands. Texts with {0} are format
    /// strings: the author label (ChangeAuthor...Message), the count (GetNextGotSome), the current
    /// job's priority (GetNextHighPriority) or the transcription ID (RemoveJobTimerJobRemovedMessage).
    /// </summary>
    public class CommandBindingStrings
    {
        /// <summary>
        /// There is no setter and the initializer runs when the object is built, so the text can
        /// only be read.
        /// </summary>
        public string AddAssociate { get; } = "Adding the associate...";

        public string AddAssociateAdded { get; } = "Associate added.";

        public string AddAssociateCancelled { get; } = "Adding the associate was cancelled.";

        public string AddAssociateUnableToAdd { get; } = "Unable to add the associate.";

        /// <summary>
        /// An in-progress text: the ellipsis marks work still running, and no outcome text for
        /// appending sits beside it here.
        /// </summary>
        public string AppendTranscriptionOperation { get; } = "Appending the transcription...";

        public string AutoTextError { get; } = "Unable to show the auto-text.";

        public string AutoTextInserted { get; } = "Auto-text inserted.";

        /// <summary>
        /// Unlike AutoTextError, this text names why the auto-text can't go in: the transcription
        /// is already complete.
        /// </summary>
        public string AutoTextJobIsDone { get; } = "The transcription is complete; auto-text can no longer be inserted.";

        public string AutoTextRetrieving { get; } = "Retrieving the auto-text...";

        /// <summary>
        /// The question shown in the dialog's body; CCDeleteMessageCaption, just below, is the
        /// title of the same dialog.
        /// </summary>
        public string CCDeleteMessage { get; } = "Remove the selected associate from the transcription?";

        public string CCDeleteMessageCaption { get; } = "Remove Associate";

        public string CCEdit { get; } = "Editing the associate...";

        public string CCEditCancelled { get; } = "Editing the associate was cancelled.";

        public string CCEditFailed { get; } = "Unable to edit the associate.";

        public string CCEditUpdated { get; } = "Associate updated.";

        /// <summary>
        /// A yes or no question that follows removing the primary associate;
        /// CCPrimaryMessageCaption is its title.
        /// </summary>
        public string CCPrimaryMessage { get; } = "The primary associate was removed. Make the first remaining associate the primary one?";

        public string CCPrimaryMessageCaption { get; } = "Primary Associate";

        public string ChangeAuthorNoDocAccessCaption { get; } = "Document Type";

        /// <summary>
        /// {0} appears twice and both slots take the one argument, so "Author" gives "The new
        /// Author may not use the current document type. Change the Author and clear the document
        /// type?".
        /// </summary>
        public string ChangeAuthorNoDocAccessMessage { get; } = "The new {0} may not use the current document type. Change the {0} and clear the document type?";

        /// <summary>
        /// Same text as ChangeAuthorNoDocAccessCaption, but a separate property, so either title
        /// can change without the other.
        /// </summary>
        public string ChangeAuthorNoSecGroupCaption { get; } = "Document Type";

        /// <summary>
        /// Takes the same single argument as ChangeAuthorNoDocAccessMessage; "Author" gives "The
        /// new Author has no document types. Change the Author and clear the document type?".
        /// </summary>
        public string ChangeAuthorNoSecGroupMessage { get; } = "The new {0} has no document types. Change the {0} and clear the document type?";

        /// <summary>
        /// Has no slot: "author" is written into the text, so a label passed to the ChangeAuthor
        /// prompts does not reach it.
        /// </summary>
        public string ChangeAuthorOperation { get; } = "Changing the author...";

        public string ChangeAuthorRemoveAuthorizerCaption { get; } = "Additional Signers";

        /// <summary>
        /// Again both slots take one argument; the question asks to drop the additional signers
        /// before the author changes.
        /// </summary>
        public string ChangeAuthorRemoveAuthorizerMessage { get; } = "The new {0} is also an additional signer of this transcription. Remove the additional signers and change the {0}?";

        public string ChangeDocTypeCancelled { get; } = "Changing the document type was cancelled.";

        public string ChangeDocTypeError { get; } = "Unable to change the document type.";

        public string ChangeDocTypeOperation { get; } = "Changing the document type...";

        public string ChangeDocTypeUpdated { get; } = "Document type changed.";

        public string ChangeLocationOperation { get; } = "Changing the location...";

        public string ChangePasswordCancelled { get; } = "Changing the password was cancelled.";

        public string ChangePasswordCompleted { get; } = "Password changed.";

        public string ChangePasswordFailed { get; } = "Unable to change the password.";

        /// <summary>
        /// Here the Status suffix marks the in-progress text, as Operation does for other commands.
        /// </summary>
        public string CharacterCountStatus { get; } = "Counting the characters...";

        public string CharacterMapFailed { get; } = "Unable to open the character map.";

        public string CompleteJobStatus { get; } = "Completing the transcription...";

        public string CopyDictationAndHeaderOperation { get; } = "Copying the dictation and header...";

        public string CopyDictationOperation { get; } = "Copying the dictation...";

        public string CopyTranscriptionOperation { get; } = "Copying the transcription...";

        public string CorrectionPlaybackFailed { get; } = "Unable to switch the correction playback.";

        /// <summary>
        /// Off and On name the state after the switch: Off reports that the dictation is playing,
        /// On that the correction dictation is.
        /// </summary>
        public string CorrectionPlaybackOff { get; } = "Playing the dictation.";

        public string CorrectionPlaybackOn { get; } = "Playing the correction dictation.";

        public string DictationIndexFailed { get; } = "Unable to use the dictation index.";

        public string DictionariesCompleted { get; } = "Dictionaries updated.";

        public string DictionariesFailed { get; } = "Unable to update the dictionaries.";

        public string DictionariesOperation { get; } = "Updating the dictionaries...";

        /// <summary>
        /// Only an in-progress text is kept for discrete data; there is no outcome text for it
        /// here.
        /// </summary>
        public string DiscreteDataEditing { get; } = "Editing the discrete data...";

        public string EditPatientCancelled { get; } = "Editing the patient was cancelled.";

        public string EditPatientFailed { get; } = "Unable to edit the patient.";

        public string EditPatientOperation { get; } = "Editing the patient...";

        public string EditPatientUpdated { get; } = "Patient updated.";

        public string FindFailed { get; } = "Unable to find in the transcription.";

        public string FirstFieldFailed { get; } = "Unable to jump to the first field.";

        public string GetDictationTemplatesError { get; } = "Unable to get the dictation templates.";

        public string GetDictationTemplatesInserted { get; } = "Dictation template inserted.";

        /// <summary>
        /// Caption of the dialog whose body is GetDictationTemplatesNoneAvailableMessage;
        /// GetDictationTemplatesNoneStatus is the shorter status-line form of the same news.
        /// </summary>
        public string GetDictationTemplatesNoneAvailableCaption { get; } = "Dictation Templates";

        public string GetDictationTemplatesNoneAvailableMessage { get; } = "No dictation templates are available for this transcription.";

        public string GetDictationTemplatesNoneStatus { get; } = "No dictation templates available.";

        public string GetDictationTemplatesStatus { get; } = "Getting the dictation templates...";

        public string GetDocTemplateError { get; } = "Unable to get the document template.";

        public string GetDocTemplateOperation { get; } = "Getting the document template...";

        public string GetDocTemplateUpdated { get; } = "Document template applied.";

        public string GetNext { get; } = "Downloading transcriptions...";

        public string GetNextDownloadsStopped { get; } = "Downloads stopped.";

        public string GetNextFailed { get; } = "Unable to download transcriptions.";

        /// <summary>
        /// The singular case has no slot; GetNextGotSome takes the count, so 3 gives "Downloaded 3
        /// transcriptions.".
        /// </summary>
        public string GetNextGotOne { get; } = "Downloaded 1 transcription.";

        public string GetNextGotSome { get; } = "Downloaded {0} transcriptions.";

        /// <summary>
        /// {0} takes the current job's priority, so 2 gives "...than the current one (priority 2)
        /// was downloaded. Switch to it now?"; GetNextHighPriorityCaption is its title.
        /// </summary>
        public string GetNextHighPriority { get; } = "A transcription with a higher priority than the current one (priority {0}) was downloaded. Switch to it now?";

        public string GetNextHighPriorityCaption { get; } = "High Priority Transcription";

        public string GetNextNoJobs { get; } = "No transcriptions to download.";

        /// <summary>
        /// Reports a limit on held transcriptions rather than a failure, and is kept apart from
        /// GetNextFailed.
        /// </summary>
        public string GetNextTooMany { get; } = "The most transcriptions you may hold are already downloaded.";

        public string InsertAuthorOperation { get; } = "Inserting the author...";

        /// <summary>
        /// Same text as AutoTextInserted; the two properties are independent, so changing one
        /// leaves the other as it is.
        /// </summary>
        public string InsertAutoTextComplete { get; } = "Auto-text inserted.";

        public string InsertAutoTextFailed { get; } = "Unable to insert the auto-text.";

        public string InsertAutoTextOperation { get; } = "Inserting the auto-text...";

        public string InsertCannedCommentComplete { get; } = "Canned comment inserted.";

        public string InsertCannedCommentFailed { get; } = "Unable to insert the canned comment.";

        public string InsertCannedCommentOperation { get; } = "Inserting the canned comment...";

        public string InvalidateOperation { get; } = "Invalidating the transcription...";

        /// <summary>
        /// The jump texts: JumpOperation while running, then JumpCompleted, JumpError or
        /// JumpTimeOut, a timeout having its own outcome text.
        /// </summary>
        public string JumpCompleted { get; } = "Jump completed.";

        public string JumpError { get; } = "Unable to jump.";

        public string JumpOperation { get; } = "Jumping...";

        public string JumpTimeOut { get; } = "The jump timed out.";

        public string NotesOperation { get; } = "Showing the notes...";

        /// <summary>
        /// Title of the dialog whose body is PasswordChangedMessage; ChangePasswordCompleted is the
        /// status-line form.
        /// </summary>
        public string PasswordChangedCaption { get; } = "Password Changed";

        public string PasswordChangedMessage { get; } = "Your password has been changed.";

        public string PersonalFilesBackupOperation { get; } = "Backing up the personal files...";

        /// <summary>
        /// A single outcome text covers both backup and restore, as does PersonalFilesFailed.
        /// </summary>
        public string PersonalFilesCompleted { get; } = "Personal files done.";

        public string PersonalFilesFailed { get; } = "Unable to back up or restore the personal files.";

        public string PersonalFilesOperation { get; } = "Managing the personal files...";

        public string PersonalFilesRestoreOperation { get; } = "Restoring the personal files...";

        public string PlaybackRateFailed { get; } = "Unable to change the playback rate.";

        public string PreviewTranscriptionStatus { get; } = "Previewing the transcription...";

        public string ProbListCancelled { get; } = "Editing the problem list was cancelled.";

        public string ProbListEditing { get; } = "Editing the problem list...";

        public string ProbListError { get; } = "Unable to edit the problem list.";

        public string ProbListInsertError { get; } = "Unable to insert the problem list.";

        public string ProbListInserted { get; } = "Problem list inserted.";

        public string ProbListInserting { get; } = "Inserting the problem list...";

        /// <summary>
        /// The outcome when the invalidate question below, ProbListInvalidateMessage, is answered
        /// no; ProbListInvalidated is the yes outcome.
        /// </summary>
        public string ProbListInvalidateCancelled { get; } = "The transcription was not invalidated.";

        public string ProbListInvalidateCaption { get; } = "Invalidate Transcription";

        public string ProbListInvalidateMessage { get; } = "The problem list was updated. Invalidate this transcription?";

        public string ProbListInvalidated { get; } = "Problem list updated and transcription invalidated.";

        public string ProbListUpdated { get; } = "Problem list updated.";

        public string RemoveJobTimerCompleted { get; } = "Expired transcriptions removed.";

        public string RemoveJobTimerJobRemovedCaption { get; } = "Transcription Removed";

        public string RemoveJobTimerJobRemovedFailed { get; } = "Unable to remove the expired transcriptions.";

        /// <summary>
        /// {0} takes the transcription ID, so 1234 gives "Transcription 1234 is no longer assigned
        /// to you and has been removed.".
        /// </summary>
        public string RemoveJobTimerJobRemovedMessage { get; } = "Transcription {0} is no longer assigned to you and has been removed.";

        public string RemoveJobTimerOperation { get; } = "Removing expired transcriptions...";

        public string ReplaceFailed { get; } = "Unable to replace in the transcription.";

        public string RepoolOperation { get; } = "Returning the transcription to the pool...";

        public string SearchAppointmentsAppointmentLoaded { get; } = "Appointment loaded.";

        public string SearchAppointmentsFailed { get; } = "Unable to search the appointments.";

        public string SearchAppointmentsNotFound { get; } = "No appointment found.";

        public string SearchAppointmentsStatus { get; } = "Searching the appointments...";

        public string SearchAssociate { get; } = "Searching the associates...";

        public string SearchPatients { get; } = "Searching the patients...";

        public string SearchPatientsPatientLoaded { get; } = "Patient loaded.";

        public string SearchPatientsPatientNotFound { get; } = "No patient found.";

        public string SearchPatientsSearchCaption { get; } = "Patient Search";

        /// <summary>
        /// Asks before a search result overwrites a name the patient already has;
        /// SearchPatientsSearchCaption is its title.
        /// </summary>
        public string SearchPatientsSearchMessage { get; } = "The patient already has a name. Replace it with the search result?";

        public string SearchPatientsUnableToSearch { get; } = "Unable to search the patients.";

        public string SplitTranscriptionStatus { get; } = "Splitting the transcription...";

        public string UpdateOptionsOperation { get; } = "Updating the options...";

        public string ViewPriorCompleted { get; } = "Prior transcriptions shown.";

        public string ViewPriorError { get; } = "Unable to show the prior transcriptions.";

        public string ViewPriorOperation { get; } = "Getting the prior transcriptions...";

        public string VoiceCursorFailed { get; } = "Unable to move the voice cursor.";

        public string VolumeFailed { get; } = "Unable to change the volume.";

        /// <summary>
        /// Failed, Operation and Succeeded make up the workflow override's texts; Succeeded takes
        /// the place of the Completed suffix used elsewhere.
        /// </summary>
        public string WorkflowOverrideFailed { get; } = "Unable to change the workflow.";

        public string WorkflowOverrideOperation { get; } = "Changing the workflow...";

        public string WorkflowOverrideSucceeded { get; } = "Workflow changed.";

        public string ZoomLevelFailed { get; } = "Unable to change the zoom level.";

        /// <summary>
        /// The success text says the zoom level becomes the default, not only that it changed.
        /// </summary>
        public string ZoomLevelSaved { get; } = "Zoom level kept as the default.";
    }
}
