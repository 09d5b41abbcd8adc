/*
 * Handles the main window's commands for dictation templates, document type changes, document
 * templates, prior transcriptions, jumping and AutoText. Each handler takes its cancellation token
 * from the job or the session, does its work, and reports the outcome through an operation status
 * message. On a general failure a handler writes the status and rethrows; on cancellation it
 * rethrows without a status. The template list and the prior transcriptions window are queued on
 * the dispatcher without being awaited, so those handlers return while the window is still open.
 * Work done from such a window runs later, in closures that capture the job, the session and the
 * view model.
 */
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Windows.AutoText;
using Solridex.InScribe.Windows.PriorTranscriptions;
using Solridex.InScribe.ViewModels;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.InScribe.Windows.Templates;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using EventArgs = System.EventArgs;
using EventHandler = System.EventHandler;
using EventManager = System.Windows.EventManager;
using Solridex.WpfPatterns.Commands;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Looks up the dictation templates that match the job's client, author, document type,
        /// location and content type, then shows them in a list where the chosen template is
        /// inserted into the transcription. An empty result ends the command with a message box and
        /// a status. Only the lookup and the setup of the list run inside this method's try block.
        /// The list itself runs later on the dispatcher.
        /// </summary>
        private async Task OnGetDictationTemplatesAsync(Session session, Job job, bool jobIsDone, Uri authorUri, Operation operation)
        {
            //////////////////////////////////////////////////////////////////////////////
            // Perform the desired operation
            //////////////////////////////////////////////////////////////////////////////
            CancellationToken cancellationToken = this.GetJobCancellationToken();
            CancellationToken token = SessionSubsystem.ActiveSessionCancellationToken;
            // Every message and status below comes from this one set of localized command binding
            // strings.
            var localizedStrings = LocalizationSubsystem.Current.MainWindow.CommandBindings;

            try
            {
                // The proxy and the session token are passed to the search, which is the only
                // remote call this method awaits.
                IProxy proxy = this.GetProxy();
                IEnumerable<ClientUserDictationTemplate> dictationTemplates =
                    await this.SearchClientUserDictationTemplatesAsync(
                        job.Client, job.Author, job.DocumentType, job.Location, job.TranscriptionContentType,
                        proxy, session.Token, cancellationToken);

                // Count() walks the whole sequence, so a lazily produced result is enumerated here
                // and enumerated again when it is projected below.
                if (dictationTemplates.Count() < 1)
                {
                    // The Asterisk image marks this as information rather than an error, and the
                    // command then ends quietly.
                    MessageBox.Show(
                        localizedStrings.GetDictationTemplatesNoneAvailableMessage,
                        localizedStrings.GetDictationTemplatesNoneAvailableCaption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk,
                        MessageBoxResult.OK);

                    // The operation gets a "none available" status instead of the "inserted" one,
                    // so it does not look as if it failed.
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        localizedStrings.GetDictationTemplatesNoneStatus);

                    // Returning here means no list is shown and no command is wired.
                    return;
                }

                // Select is deferred; the ObservableCollection constructor runs it once, so three
                // templates become exactly three view models in the list.
                IEnumerable<TemplateViewModel> templateViewModels =
                    dictationTemplates.Select(i => ViewModelFactory.CreateTemplateViewModel(i));
                var templateListViewModel = new TemplateListViewModel
                {
                    Templates = new ObservableCollection<TemplateViewModel>(templateViewModels)
                };

                // The closure reads SelectedTemplate when it runs, not when it is created, so it
                // always inserts whatever is selected at the moment Insert is pressed or the list
                // closes.
                Func<Task> insertFunctionAsync = async () =>
                {
                    await this.InsertDictationTemplateIntoTranscriptionAsync(
                        templateListViewModel.SelectedTemplate,
                        cancellationToken);

                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        localizedStrings.GetDictationTemplatesInserted);
                };

                // The Insert button and the close path below share the same closure, so both
                // insert the template and set the status the same way.
                templateListViewModel.InsertCommand = new ActionCommand(o => insertFunctionAsync());

                // Insert leaves the list open; Insert and Close ends it with the template chosen,
                // which is then inserted the same way.
                Dispatcher.InvokeAsync(
                    async () =>
                    {
                        // This try block is needed because the outer try has already exited by the
                        // time the queued lambda runs, so errors from the list or from the insert
                        // would never reach the method's own handlers.
                        try
                        {
                            // A null result means the list was closed without choosing a template,
                            // and nothing is inserted.
                            if (await this.ShowDictationTemplatesAsync(templateListViewModel, cancellationToken) != null)
                            {
                                await insertFunctionAsync();
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            // A cancelled list only leaves a warning in the trace; the operation
                            // status is not changed.
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "The dictation template list was cancelled.");
                        }
                        catch (Exception ex)
                        {
                            // The exception is traced instead of rethrown, because nothing awaits
                            // this dispatcher operation.
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Inserting the dictation template failed: {0}", ex);
                            OperationSubsystem.UpdateOperationStatus(operation, localizedStrings.GetDictationTemplatesError);
                        }
                    },
                    DispatcherPriority.Normal,
                    cancellationToken);
            }
            catch (OperationCanceledException)
            {
                // Cancellation passes straight through, without the error status that other
                // failures get.
                throw;
            }
            catch (Exception)
            {
                // The status is set before the rethrow so that the user sees the error even though
                // the caller handles the exception.
                OperationSubsystem.UpdateOperationStatus(operation, localizedStrings.GetDictationTemplatesError);
                throw;
            }
        }
        /// <summary>
        /// Reacts to a document type change on the job. It builds the change information, saves the
        /// job, asks for confirmation, and then either puts back the old type or applies the new
        /// one. When the new header configuration asks for it and the job has a patient code, it
        /// then runs an artifact search on that patient. Any failure after the change information
        /// exists restores both the old document type and the old header configuration.
        /// </summary>
        private async Task OnDocumentTypeChangedAsync(Session session, Job job, bool isJobDone, Operation operation, object parameter)
        {
            // The proxy and the job token are taken once and reused for every remote call in the
            // handler.
            IProxy proxy = this.GetProxy();
            CancellationToken cancellationToken = this.GetJobCancellationToken();

            //////////////////////////////////////////////////////////////////////////////
            // Do not change document type without client and header configuration.
            //////////////////////////////////////////////////////////////////////////////

            if (job.Client == null
                || job.HeaderConfiguration == null)
            {
                // Without a client or a header configuration nothing is changed and no status is
                // set.
                return;
            }

            //////////////////////////////////////////////////////////////////////////////
            // Determine the old document type
            //////////////////////////////////////////////////////////////////////////////
            Uri oldDocumentType =
                parameter == null
                    ? null
                    : ConvertRoutedEventParameterToUri(parameter);

            //////////////////////////////////////////////////////////////////////////////
            // Get the information about the document type change
            //////////////////////////////////////////////////////////////////////////////
            DocumentTypeChangeInformation documentTypeChange;

            try
            {
                // The routed event parameter carries the previous type; a null parameter becomes a
                // null old type, and the new type is read from the job itself.
                documentTypeChange = await this.CreateDocumentTypeChangeInformationAsync(
                    job, oldDocumentType, proxy, session, cancellationToken);
            }
            catch (Exception)
            {
                // If the change cannot even be described, the job's document type is set back to
                // the old value before rethrowing, so the job does not keep a type that was never
                // confirmed.
                ApplyDocumentTypeToJob(oldDocumentType, job);
                throw;
            }

            //////////////////////////////////////////////////////////////////////////////
            // If no document type was selected the event was raised by mistake, so just return
            //////////////////////////////////////////////////////////////////////////////
            if (documentTypeChange.OldDocumentType == documentTypeChange.NewDocumentType)
            {
                //////////////////////////////////////////////////////////////////////////////
                // Raise a warning.
                //////////////////////////////////////////////////////////////////////////////
                this.traceSource.TraceEvent(
                    TraceEventType.Warning,
                    0,
                    "Ignoring unnecessary call to OnDocumentTypeChangedAsync");

                // Nothing is saved or reported when the old and new types are equal; the call is
                // only traced.
                return;
            }

            //////////////////////////////////////////////////////////////////////////////
            // Perform the desired operation
            //////////////////////////////////////////////////////////////////////////////
            try
            {
                //////////////////////////////////////////////////////////////////////////////
                // Before anything major happens, it's a good idea to periodically back the job up
                // and save it to the User Settings folder.
                //////////////////////////////////////////////////////////////////////////////
                await this.SaveJobToDiskAsync(job);

                //////////////////////////////////////////////////////////////////////////////
                // Check whether applying the document type change is confirmed
                //////////////////////////////////////////////////////////////////////////////
                if (!await this.ConfirmDocumentTypeChangeAsync(
                    documentTypeChange, job, proxy, session, cancellationToken))
                {
                    //////////////////////////////////////////////////////////////////////////////
                    // Revert the document type change and save to disk
                    //////////////////////////////////////////////////////////////////////////////
                    ApplyDocumentTypeToJob(documentTypeChange.OldDocumentType, job);

                    // Saving again after the revert keeps the backup on disk in step with the job,
                    // since the save before the confirmation stored the job while it still held
                    // the new type.
                    await this.SaveJobToDiskAsync(job);

                    //////////////////////////////////////////////////////////////////////////////
                    // Let the user know what happened, update the status and return
                    //////////////////////////////////////////////////////////////////////////////
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeDocTypeCancelled);

                    // A declined change ends with the cancelled status, and no artifact search
                    // takes place.
                    return;
                }

                //////////////////////////////////////////////////////////////////////////////
                // Apply the document type change to the job
                //////////////////////////////////////////////////////////////////////////////
                await this.ApplyDocumentTypeChangeToJobAsync(
                    documentTypeChange, job, proxy, session, cancellationToken);

                //////////////////////////////////////////////////////////////////////////////
                // Periodically back the job up and save it to the User Settings folder
                //////////////////////////////////////////////////////////////////////////////
                await this.SaveJobToDiskAsync(job);

                //////////////////////////////////////////////////////////////////////////////
                // Search for artifacts only if the new document type asks for it and the job
                // has a patient code.
                //////////////////////////////////////////////////////////////////////////////
                if (!documentTypeChange.SearchForNewArtifacts
                    || job.Patient == null
                    || job.Patient.Code == null)
                {
                    // The document type change is complete at this point, so the status is
                    // "updated" even though no artifact search runs.
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeDocTypeUpdated);

                    // This return covers three cases: the new configuration asks for no search,
                    // the job has no patient, or the patient has no code.
                    return;
                }

                // Settings are read with defaults filled in, so the header configuration settings
                // below are looked up on a complete settings object.
                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // The search uses the new header configuration throughout, because the job now
                // belongs to the new document type.
                HeaderConfigurationContainer newHeaderConfiguration = documentTypeChange.NewHeaderConfiguration;
                // Settings are keyed by the new configuration's Id, so each header configuration
                // keeps its own grid layouts for patients and artifacts.
                HeaderConfigurationSettings headerConfigurationSettings =
                    userSettings.GetHeaderConfigurationSettings(newHeaderConfiguration.Id);

                // The patient grid settings are needed only if the user goes back to the patient
                // search.
                DataGridSettings patientDataGridSettings =
                    headerConfigurationSettings.PatientDataGridSettings;
                DataGridSettings artifactDataGridSettings =
                    headerConfigurationSettings.ArtifactDataGridSettings;

                // The artifacts already chosen on the job for this search target are passed in so
                // the search can show them as selected.
                IEnumerable<Uri> selectedArtifacts = GetArtifactSelections(job,
                    newHeaderConfiguration.Model.ArtifactSearching.Target);

                // These tags are handed on when artifacts or the patient are removed, either
                // directly below or through the restarted patient search.
                Uri removedArtifactsTranscriptionTag = newHeaderConfiguration.Model.RemovedArtifactsTranscriptionTag;
                Uri removedPatientTranscriptionTag = newHeaderConfiguration.Model.RemovedPatientTranscriptionTag;

                //////////////////////////////////////////////////////////////////////////////
                // Determine the criterion
                //////////////////////////////////////////////////////////////////////////////
                var criteria = new List<QueryParameterFieldData>
                {
                    new QueryParameterFieldData
                    {
                        // The search has a single criterion: the patient field with the Id
                        // property, matched against the job's patient code.
                        Field = new PatientField
                        {
                            Property = PatientFieldProperty.Id
                        }.ToField(),
                        Data = new TextData
                        {
                            Data = job.Patient.Code
                        }
                    }
                };

                // Every search from here offers Remove All and Go Back and hides its own Search
                // button, because the criterion is already fixed.
                var dataGridOptions = ArtifactSearchOptions.ShowRemoveAllButton |
                                      ArtifactSearchOptions.ShowGoBackButton |
                                      ArtifactSearchOptions.HideSearchButton;

                // When the pool and search settings allow it, a single matching result is also
                // shown, according to the flag name.
                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(
                    job.PoolSettings, userSettings.SearchSettings))
                {
                    dataGridOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                // The target is compared as an exact, case-sensitive string, so only the target
                // "Order" allows more than one selection; "order" does not.
                if (newHeaderConfiguration.Model.ArtifactSearching.Target == "Order")
                {
                    dataGridOptions |= ArtifactSearchOptions.AllowMultipleSelections;
                }

                // Perform the search
                ArtifactSearchResult selectedAppointment = await this.SearchForArtifactsAsync(
                    proxy,
                    dataGridOptions,
                    newHeaderConfiguration.Model.ArtifactSearching,
                    criteria,
                    selectedArtifacts,
                    artifactDataGridSettings,
                    job, session, cancellationToken);

                // Going back reopens the patient search with both grids and both removal tags, and
                // that path produces its own outcome, so this method sets no status.
                if (selectedAppointment.DidUserGoBack)
                {
                    // The patient and artifact search settings both come from the new header
                    // configuration, the same one used for this search.
                    await this.RestartPatientSearchAsync(
                        userSettings.SearchSettings, proxy,
                        newHeaderConfiguration.Model.PatientSearching, patientDataGridSettings,
                        newHeaderConfiguration.Model.ArtifactSearching, artifactDataGridSettings,
                        removedPatientTranscriptionTag, removedArtifactsTranscriptionTag,
                        operation, job, session, cancellationToken);
                    // Returning here stops the selection below from being applied on top of the
                    // restarted search.
                    return;
                }

                // If nothing was found, the artifacts for this target are taken off the job using
                // the removed artifacts tag.
                if (selectedAppointment.DidNotFindResult)
                {
                    // The removal uses the same target string as the search, so only artifacts of
                    // that target are affected.
                    RemoveArtifacts(job,
                        newHeaderConfiguration.Model.ArtifactSearching.Target,
                        removedArtifactsTranscriptionTag);

                    // Update the operation status message
                    OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings
                        .SearchAppointmentsNotFound);
                    // This branch uses UpdateStatus rather than UpdateOperationStatus, so the
                    // message is not tied to this operation.
                    return;
                }

                // Null rows without either flag set are reported as "not found", but the job's
                // artifacts are left as they are.
                if (selectedAppointment.Rows == null)
                {
                    // Update the operation status message
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsNotFound);
                    // Returning here means no selection is applied.
                    return;
                }

                // By default only the normal artifact fields are applied; the next check can widen
                // this to all fields.
                ArtifactApplyOptions appointmentApplyOptions = ArtifactApplyOptions.None;
                // This check reads job.DocumentType, which already holds the new type once the
                // change has been applied.
                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType,
                    this.CachingSubsystem, this.DatabaseSubsystem, cancellationToken))
                {
                    appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                // The selected rows are applied under the new configuration's target, with the
                // apply options chosen above.
                await this.ApplyArtifactSearchSelectionsAsync(session, job, newHeaderConfiguration.Model.ArtifactSearching.Target,
                    cancellationToken, proxy, selectedAppointment.Rows, appointmentApplyOptions);
            }
            catch (OperationCanceledException)
            {
                // On cancellation the header configuration is restored as well as the type,
                // because the change may already have been applied. No status is set before the
                // rethrow.
                RevertDocumentTypeAndHeaderConfigurationToJob(documentTypeChange.OldHeaderConfiguration,
                    documentTypeChange.OldDocumentType, job);
                throw;
            }
            catch (Exception)
            {
                // The same restore as on cancellation, followed by the error status; the restored
                // job is not saved to disk in this handler.
                RevertDocumentTypeAndHeaderConfigurationToJob(documentTypeChange.OldHeaderConfiguration,
                    documentTypeChange.OldDocumentType, job);

                //////////////////////////////////////////////////////////////////////////////
                // Update the operation status message
                //////////////////////////////////////////////////////////////////////////////
                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeDocTypeError);

                // The exception still propagates after the revert, so the caller's own handling
                // also runs.
                throw;
            }
        }
        /// <summary>
        /// Re-applies the job's document template. It saves the job, lets a check fill in the
        /// content format change, applies that change without asking the user, saves again and
        /// reports the result. The change information starts with old and new formats equal and no
        /// update requested, so the check decides what actually changes.
        /// </summary>
        private async Task OnGetDocumentTemplatesAsync(Session session, Job job, bool jobIsDone, Uri author, Uri documentType, Operation operation)
        {
            // The author and document type arguments are not read here; the job is the only source
            // of data.
            IProxy proxy = this.GetProxy();
            CancellationToken cancellationToken = this.GetJobCancellationToken();

            // Every step runs in one try block, so a failure at any point gets the same error
            // status.
            try
            {
                //////////////////////////////////////////////////////////////////////////////
                // Before anything major happens, it's a good idea to periodically back the job up
                // and save it to the User Settings folder.
                //////////////////////////////////////////////////////////////////////////////
                await this.SaveJobToDiskAsync(job);

                //////////////////////////////////////////////////////////////////////////////
                // Check if there's a job to update; that is, if the new content format is
                // different from the current content format
                //////////////////////////////////////////////////////////////////////////////
                var documentTemplateChange = new DocumentTemplateChangeInformation
                {
                    OldContentFormat = job.TranscriptionContentType,
                    NewContentFormat = job.TranscriptionContentType,
                    ShouldUpdateContentFormat = false
                };

                // The check gets the mutable change object and may set the new format and the
                // update flag on it before ApplyContentChangeToJobAsync reads them.
                if (!await this.CheckForJobTemplateChangeAsync(
                    documentTemplateChange, job, proxy, session, cancellationToken))
                {
                    // A false result means there is nothing to update, so the method returns
                    // without a status and without a second save.
                    return;
                }

                //////////////////////////////////////////////////////////////////////////////
                // Doesn't need confirmation from the user; always apply
                //////////////////////////////////////////////////////////////////////////////
                await this.ApplyContentChangeToJobAsync(
                    documentTemplateChange, job, proxy, session, cancellationToken);

                //////////////////////////////////////////////////////////////////////////////
                // Just for safety, save the job
                //////////////////////////////////////////////////////////////////////////////
                await this.SaveJobToDiskAsync(job);

                //////////////////////////////////////////////////////////////////////////////
                // Perform the desired operation
                //////////////////////////////////////////////////////////////////////////////
                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDocTemplateUpdated);
            }
            catch (OperationCanceledException)
            {
                // Cancellation rethrows without the error status.
                throw;
            }
            catch (Exception)
            {
                // The status is set before the exception goes on to the caller.
                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDocTemplateError);

                // The rethrow keeps the original exception for the caller.
                throw;
            }
        }
        /// <summary>
        /// Opens the prior transcriptions window for the job. Search, view, correct, append and
        /// unappend are wired as commands on the view model, and each command first checks that the
        /// session's user is still the one who opened the window. The method is not async: the
        /// window is queued on the dispatcher, the completed status is set at once, and
        /// Task.FromResult(0) is returned. Only synchronous failures during setup reach the catch
        /// blocks.
        /// </summary>
        private Task OnViewPriorTranscriptionsAsync(Session session, Job job, bool jobIsDone, 
            bool userCanViewPriors, bool poolCanViewPriors, Operation operation)
        {
            //////////////////////////////////////////////////////////////////////////////
            // Perform the desired operation
            //////////////////////////////////////////////////////////////////////////////
            var operationCancellationTokenSource = new CancellationTokenSource();
            // This token belongs to the window alone: any command cancels it when the user has
            // changed, and append and unappend cancel it before they run, which stops a search
            // that is still going.
            CancellationToken operationCancellationToken = operationCancellationTokenSource.Token;
            // View and correct are bound only to the job token; search is bound to a linked token.
            CancellationToken jobCancellationToken = this.GetJobCancellationToken();
            // The captured variable is replaced with the current session token before each command
            // runs, so the linked token that a search uses reflects the session active at that
            // time.
            CancellationToken sessionCancellationToken = this.GetSessionCancellationToken();
            CancellationToken cancellationToken = SessionSubsystem.ActiveSessionCancellationToken;

            // Setup errors get the ViewPriorError status; errors raised later inside the commands
            // do not pass through this try block.
            try
            {
                // The same proxy instance is captured by the search, view and correct closures.
                IProxy proxy = this.GetProxy();

                //////////////////////////////////////////////////////////////////////////////
                // Retrieve whether the job can be edited
                //////////////////////////////////////////////////////////////////////////////
                bool canCorrect = false;

                // This out variable is filled only when the lookup succeeds, and it is read only
                // inside the if block.
                CompanyClientRelationship companyClientRelationship;

                // Correcting needs pool settings, a client and a known company and client
                // relationship; without any of these canCorrect stays false.
                if (job.PoolSettings != null
                    && job.Client != null
                    && this.DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(
                    job.Client, out companyClientRelationship))
                {
                    // All four conditions must hold. For example, retrieve and correct enabled,
                    // pool CanCorrect true, TranscriptionID 42 and CorrectionTranscriptionID null
                    // (read as 0) give true. A CorrectionTranscriptionID of 7 gives false.
                    canCorrect = companyClientRelationship.EnableRetrieveAndCorrect.GetValueOrDefault()
                        && job.PoolSettings.CanCorrect.GetValueOrDefault()
                        && job.TranscriptionID.HasValue
                        && job.CorrectionTranscriptionID.GetValueOrDefault(0) == 0;
                }

                //////////////////////////////////////////////////////////////////////////////
                // Instantiate functions
                //////////////////////////////////////////////////////////////////////////////
                Func<bool> hasPatientFunction = () =>
                    job.Patient != null &&
                    (job.Patient.Id != null || job.Patient.Code != null || job.Patient.FullName != null);
                // These two delegates are read again whenever the commands and the job change
                // handler run, so they always reflect the job's current author and document type.
                Func<bool> hasAuthorFunction = () => job.Author != null;
                Func<bool> hasDocumentTypeFunction = () => job.DocumentType != null;

                //////////////////////////////////////////////////////////////////////////////
                // Get settings for searching through prior transcriptions
                //////////////////////////////////////////////////////////////////////////////
                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                // These saved settings give the starting filters and view options, and the search
                // closure also reads them later.
                PriorTranscriptionsSettings priorTranscriptionsSettings = userSettings.PriorTranscriptionsSettings;

                //////////////////////////////////////////////////////////////////////////////
                // Instantiate the view model
                //////////////////////////////////////////////////////////////////////////////
                var priorTranscriptionsViewModel = new PriorTranscriptionsViewModel
                {
                    Labels = MainWindowViewModel.Labels,
                    ByPatient = hasPatientFunction() && priorTranscriptionsSettings.ByPatient.GetValueOrDefault(),
                    ByAuthor = hasAuthorFunction() && priorTranscriptionsSettings.ByAuthor.GetValueOrDefault(),
                    ByDocumentType = hasDocumentTypeFunction() && priorTranscriptionsSettings.ByDocumentType.GetValueOrDefault(),
                    CanCorrect = canCorrect,
                    HasPatient = hasPatientFunction(),
                    HasAuthor = hasAuthorFunction(),
                    HasDocumentType = hasDocumentTypeFunction(),
                    IsJobAppended = job.AppendTranscriptionID.HasValue,
                    IsFilteredByPatient = false,
                    ViewWithTemplate = priorTranscriptionsSettings.ViewWithTemplate.GetValueOrDefault(),
                    ViewInNewWindow = priorTranscriptionsSettings.ViewInNewWindow.GetValueOrDefault()
                };

                //////////////////////////////////////////////////////////////////////////////
                // Search prior transcriptions
                //////////////////////////////////////////////////////////////////////////////
                Func<Task> searchFunction = async () =>
                {
                    // The current session is fetched again because it may have changed while the
                    // window stayed open.
                    Session currentSession = this.SessionSubsystem.GetCurrentSession();

                    // The user name comparison ignores case, so "Jdoe" and "jdoe" count as the
                    // same user; a different user or no session cancels the window's token and
                    // skips the search.
                    if (currentSession == null || !string.Equals(currentSession.UserName, session.UserName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Cancelling this source also cancels any earlier search still running
                        // with a linked token built from it.
                        operationCancellationTokenSource.Cancel();
                        return;
                    }

                    // The captured variable is refreshed so the linked token below is built from
                    // the session that is active now.
                    sessionCancellationToken = SessionSubsystem.ActiveSessionCancellationToken;

                    // Company user settings are read for each search, not once when the window
                    // opens.
                    CompanyUserSettings companyUserSettings = this.DatabaseSubsystem.GetCompanyUserSettings();

                    // The delegates are passed, not their results, so a patient change that
                    // replaced hasPatientFunction is honoured by the next search. The linked token
                    // cancels when the window's, the job's or the session's token does.
                    await this.SearchPriorTranscriptionsAsync(
                        priorTranscriptionsSettings, companyUserSettings, proxy, 
                        hasPatientFunction, hasAuthorFunction, hasDocumentTypeFunction,
                        priorTranscriptionsViewModel, job,
                        CancellationTokenSource.CreateLinkedTokenSource(
                            operationCancellationToken, jobCancellationToken, sessionCancellationToken).Token);
                };

                // The command closure starts the search; the same searchFunction is also handed to
                // the window when it is shown.
                priorTranscriptionsViewModel.SearchCommand = new ActionCommand(o => searchFunction());

                //////////////////////////////////////////////////////////////////////////
                // View a prior transcription
                //////////////////////////////////////////////////////////////////////////
                Func<Task> viewFunction = async () =>
                {
                    // View repeats the same session check as search before it uses the selection.
                    Session currentSession = this.SessionSubsystem.GetCurrentSession();

                    if (currentSession == null || !string.Equals(currentSession.UserName, session.UserName, StringComparison.OrdinalIgnoreCase))
                    {
                        operationCancellationTokenSource.Cancel();
                        return;
                    }

                    // The refreshed session token is not used by the view call, which takes only
                    // the job token.
                    sessionCancellationToken = SessionSubsystem.ActiveSessionCancellationToken;

                    // The selection is read when the command runs, not when the closure was
                    // created.
                    TranscriptionViewModel selectedDocumentTranscription = priorTranscriptionsViewModel.SelectedSearchResult;

                    // The window's current ViewInNewWindow and ViewWithTemplate values are used,
                    // so options changed in the window take effect without saving the settings.
                    await this.ViewPriorTranscriptionAsync(
                        selectedDocumentTranscription, job, proxy, priorTranscriptionsViewModel.ViewInNewWindow,
                        priorTranscriptionsViewModel.ViewWithTemplate, jobCancellationToken);
                };

                // Like the other commands, this one is wired with ActionCommand and a closure over
                // the view model.
                priorTranscriptionsViewModel.ViewCommand = new ActionCommand(o => viewFunction());

                //////////////////////////////////////////////////////////////////////////////
                // Correct a prior transcription
                //////////////////////////////////////////////////////////////////////////////
                Func<Task> correctFunction = async () =>
                {
                    // Correcting is refused in the same way when the session no longer belongs to
                    // the same user.
                    Session currentSession = this.SessionSubsystem.GetCurrentSession();

                    if (currentSession == null || !string.Equals(currentSession.UserName, session.UserName, StringComparison.OrdinalIgnoreCase))
                    {
                        operationCancellationTokenSource.Cancel();
                        return;
                    }

                    sessionCancellationToken = SessionSubsystem.ActiveSessionCancellationToken;

                    TranscriptionViewModel selectedDocumentTranscription = priorTranscriptionsViewModel.SelectedSearchResult;

                    // Correcting uses the opening session object and the job token; its result
                    // tells whether the correction finished the transcription.
                    bool isTranscriptionComplete = await this.CorrectPriorTranscriptionAsync(
                        selectedDocumentTranscription, job, proxy, session, jobCancellationToken);

                    // Setting IsDone only when the correction completes keeps the window open
                    // after a correction that did not finish.
                    if (isTranscriptionComplete)
                    {
                        priorTranscriptionsViewModel.IsDone = true;
                    }
                };

                // The command exists even when CanCorrect is false; the view model carries that
                // flag separately.
                priorTranscriptionsViewModel.CorrectCommand = new ActionCommand(o => correctFunction());

                //////////////////////////////////////////////////////////////////////////////
                // Function to append a prior transcription
                //////////////////////////////////////////////////////////////////////////////
                Action appendFunction = () =>
                {
                    // The cancel comes before the session check, so a running search stops even
                    // when the append is then skipped.
                    operationCancellationTokenSource.Cancel();

                    Session currentSession = this.SessionSubsystem.GetCurrentSession();

                    if (currentSession == null || !string.Equals(currentSession.UserName, session.UserName, StringComparison.OrdinalIgnoreCase))
                        return;

                    // As in the other commands, the selection is read at the time the append runs.
                    TranscriptionViewModel selectedDocumentTranscription = priorTranscriptionsViewModel.SelectedSearchResult;

                    // The append works on the job directly; whether it took effect is read back
                    // from AppendTranscriptionID below.
                    this.AppendPriorTranscription(selectedDocumentTranscription, job);

                    // The window closes once the job carries the append; it stays open when the
                    // append did not take.
                    if (job.AppendTranscriptionID == selectedDocumentTranscription.TranscriptionId)
                    {
                        priorTranscriptionsViewModel.IsDone = true;
                    }
                };

                //////////////////////////////////////////////////////////////////////////////
                // Append a prior transcription
                //////////////////////////////////////////////////////////////////////////////
                priorTranscriptionsViewModel.AppendCommand = new ActionCommand(o => appendFunction());

                //////////////////////////////////////////////////////////////////////////////
                // Function to unappend a prior transcription
                //////////////////////////////////////////////////////////////////////////////
                Action unappendFunction = () =>
                {
                    // Unappend also stops any running search first, whether or not the session
                    // check then passes.
                    operationCancellationTokenSource.Cancel();

                    Session currentSession = this.SessionSubsystem.GetCurrentSession();

                    if (currentSession == null || !string.Equals(currentSession.UserName, session.UserName, StringComparison.OrdinalIgnoreCase))
                        return;

                    TranscriptionViewModel selectedDocumentTranscription = priorTranscriptionsViewModel.SelectedSearchResult;

                    // Unappend leaves the window open; the appended flag is updated through the
                    // job change handler.
                    this.UnappendPriorTranscription(selectedDocumentTranscription, job);
                };

                //////////////////////////////////////////////////////////////////////////////
                // Unappend a prior transcription
                //////////////////////////////////////////////////////////////////////////////
                priorTranscriptionsViewModel.UnappendCommand = new ActionCommand(o => unappendFunction());

                //////////////////////////////////////////////////////////////////////////////
                // Instantiate an event handler for when a property in the job changes
                //////////////////////////////////////////////////////////////////////////////
                PropertyChangedEventHandler jobChanged = (s, ev) =>
                {
                    // Keeps the appended flag in the view model in step with the job; the author
                    // and document type filters follow in onJobSubsystemSinkJobChanged.
                    if (ev.PropertyName == "AppendTranscriptionID")
                    {
                        // HasValue turns the nullable ID into the flag, so clearing the append
                        // makes IsJobAppended false.
                        priorTranscriptionsViewModel.IsJobAppended = job.AppendTranscriptionID.HasValue;
                    }

                    // Every job property change is forwarded, together with the author and
                    // document type checks, whatever the property name.
                    this.onJobSubsystemSinkJobChanged(priorTranscriptionsViewModel, hasAuthorFunction, hasDocumentTypeFunction, ev);
                };

                //////////////////////////////////////////////////////////////////////////////
                // Instantiate an event handler for when a property in the job's patient changes
                //////////////////////////////////////////////////////////////////////////////
                PropertyChangedEventHandler jobPatientChanged = delegate
                {
                    // After a patient change this replaces the captured delegate, and from then on
                    // only a code or a full name counts as a patient. A patient with just an Id
                    // gives true before the change and false after it.
                    hasPatientFunction = () => job.Patient != null && (job.Patient.Code != null || job.Patient.FullName != null);
                    // The new delegate is used at once, so the window's patient flag matches the
                    // rule that later searches will apply.
                    priorTranscriptionsViewModel.HasPatient = hasPatientFunction();
                    // The patient filter is switched on only if there is a patient and the saved
                    // setting asks for it; otherwise it is switched off, even if the user had
                    // turned it on.
                    priorTranscriptionsViewModel.ByPatient = hasPatientFunction() && priorTranscriptionsSettings.ByPatient.GetValueOrDefault();
                };

                //////////////////////////////////////////////////////////////////////////////
                // Show the window
                //////////////////////////////////////////////////////////////////////////////
                this.Dispatcher.InvokeAsync(
                    async () => await this.ShowPriorTranscriptionsForJobAsync(priorTranscriptionsViewModel, priorTranscriptionsSettings, searchFunction, job, jobChanged, jobPatientChanged, jobCancellationToken),
                    DispatcherPriority.Normal,
                    jobCancellationToken);

                //////////////////////////////////////////////////////////////////////////////
                // Update the operation status message
                //////////////////////////////////////////////////////////////////////////////
                OperationSubsystem.UpdateOperationStatus(
                    operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewPriorCompleted);
            }
            catch (OperationCanceledException)
            {
                // Cancellation during setup rethrows without a status.
                throw;
            }
            catch (Exception)
            {
                //////////////////////////////////////////////////////////////////////////////
                // Update the operation status message
                //////////////////////////////////////////////////////////////////////////////
                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewPriorError);

                throw;
            }

            // A finished task is returned because nothing in this method is awaited.
            return Task.FromResult(0);
        }
        /// <summary>
        /// Prepares for a jump through the jump subsystem and allows 15 seconds for it. The outcome
        /// is reported as completed, timed out or failed. The start of the command is traced before
        /// anything else runs.
        /// </summary>
        private async Task OnJumpAsync(OperationSubsystem operationSubsystem, JumpSubsystem jumpSubsystem, Operation operation)
        {
            //////////////////////////////////////////////////////////////////////////////
            // Trace the use of this command
            //////////////////////////////////////////////////////////////////////////////
            this.traceSource.TraceEvent(
                TraceEventType.Start,
                0,
                "InScribeCommands_Jump_Executed");

            CancellationToken cancellationToken = this.GetJobCancellationToken();

            //////////////////////////////////////////////////////////////////////////////
            // Perform the desired operation
            //////////////////////////////////////////////////////////////////////////////
            try
            {
                // Any key tips still shown on the window are dismissed before the jump starts.
                KeyTipService.DismissKeyTips();
                // The source is cancelled 15 seconds after it is created and is disposed when the
                // block ends.
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(15.0)))
                {
                    // The prepare call gets only the timeout token, not the job token.
                    await jumpSubsystem.PrepareForJumpAsync(cts.Token);

                    // The timer keeps running after the call returns, so a prepare call that
                    // returns after 16 seconds without throwing is still reported as a timeout.
                    if (cts.IsCancellationRequested)
                    {
                        //////////////////////////////////////////////////////////////////////////////
                        // Give a status update if the Jump was successful or not.
                        //////////////////////////////////////////////////////////////////////////////
                        OperationSubsystem.UpdateOperationStatus(
                            operation,
                            LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpTimeOut);
                        // The timeout is reported as a status, not thrown, so the caller treats it
                        // as handled.
                        return;
                    }

                    // Reaching this point means the prepare call returned within 15 seconds.
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpCompleted);
                    return;
                }


            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // Other failures get the JumpError status before the rethrow.
                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpError);

                throw;
            }
        }
        /// <summary>
        /// Shows the AutoText window with its files, fields and functions, then inserts the chosen
        /// script into the current transcription. Optionally it jumps to the first or the next
        /// field after inserting. The window can open without a job, but a script is inserted only
        /// if a job that is not done is current after the window closes.
        /// </summary>
        private async Task OnShowAutoTextAsync(Session session)
        {
            // The session token is used, not a job token, because the window can open when no job
            // is loaded.
            CancellationToken cancellationToken = this.GetSessionCancellationToken();

            try
            {
                //////////////////////////////////////////////////////////////////////////////
                // Update the status to inform the user that something is happening.
                //////////////////////////////////////////////////////////////////////////////
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.AutoTextRetrieving);

                //////////////////////////////////////////////////////////////////////////////
                // Retrieve the job
                //////////////////////////////////////////////////////////////////////////////
                Job job = this.JobSubsystem.GetCurrentJob();

                //////////////////////////////////////////////////////////////////////////////
                // Retrieve the settings
                //////////////////////////////////////////////////////////////////////////////
                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                //////////////////////////////////////////////////////////////////////////////
                // Retrieve the list of scripts
                //////////////////////////////////////////////////////////////////////////////
                List<AutoTextFile> autoTextFiles = await AutoTextSubsystem.GetFilesAsync(true, true, cancellationToken);

                //////////////////////////////////////////////////////////////////////////////
                // Instantiate ienumerables of the view models of the script items
                //////////////////////////////////////////////////////////////////////////////
                AutoTextFieldLabels autoTextFieldLabels = ModelFactory.CreateAutoTextFieldLabels(MainWindowViewModel.Labels, LocalizationSubsystem.Current);

                // The field labels built just above give the display names for these fields.
                IEnumerable<AutoTextField> autoTextFields = AutoTextSubsystem.GetAutoTextFields(autoTextFieldLabels);
                IEnumerable<AutoTextFunction> autoTextFunctions = AutoTextSubsystem.GetAutoTextFunctions();

                // Each Select is deferred and runs once, when its ObservableCollection is built
                // below.
                IEnumerable<AutoTextFileViewModel> autoTextFileViewModels =
                    autoTextFiles.Select(i => ViewModelFactory.CreateAutoTextFileViewModel(i));
                IEnumerable<AutoTextFieldViewModel> autoTextFieldViewModels =
                    autoTextFields.Select(i => ViewModelFactory.CreateAutoTextFieldViewModel(i));
                IEnumerable<AutoTextFunctionViewModel> autoTextFunctionViewModels =
                    autoTextFunctions.Select(i => ViewModelFactory.CreateAutoTextFunctionViewModel(i));

                //////////////////////////////////////////////////////////////////////////////
                // Instantiate the view model
                //////////////////////////////////////////////////////////////////////////////
                var viewModel = new AutoTextViewModel
                {
                    CanSelectItem = job != null,
                    AutoTextItems = new ObservableCollection<AutoTextFileViewModel>(autoTextFileViewModels),
                    AutoTextFields = new ObservableCollection<AutoTextFieldViewModel>(autoTextFieldViewModels),
                    AutoTextFunctions = new ObservableCollection<AutoTextFunctionViewModel>(autoTextFunctionViewModels),
                    ZoomLevels = MainWindowViewModel.ZoomLevels,
                    ShortcutKeys = MainWindowViewModel.ShortcutKeys
                };

                //////////////////////////////////////////////////////////////////////////////
                // Get the script editor URI from the settings.
                //////////////////////////////////////////////////////////////////////////////
                Uri editorUri = this.GetWebsiteFromSettings(
                    session, c => c.EditorURL, SettingsSubsystem.GetCKEditorEndpoint());

                //////////////////////////////////////////////////////////////////////////////
                // View script items and call an operation based on the outcome
                //////////////////////////////////////////////////////////////////////////////
                AutoTextFileViewModel returnedScript = await ShowAutoTextAsync(viewModel, editorUri, cancellationToken);

                // The current job is read again after the window closes, because the job may have
                // changed while it was open.
                Job currentJob = JobSubsystem.GetCurrentJob();
                if (returnedScript != null && currentJob != null)
                {
                    // A job that is already done gets a status instead of an insert.
                    if (currentJob.IsDone)
                    {
                        OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.AutoTextJobIsDone);
                        return;
                    }
                    // The script is inserted by name, taken from the view model the window
                    // returned.
                    await InsertAutoTextIntoTranscriptionAsync(returnedScript.Name, cancellationToken);

                    // Field jumping is off unless JumpToNextBracket is set; a null setting reads
                    // as false.
                    if (userSettings.AutoTextSettings.JumpToNextBracket.GetValueOrDefault())
                    {
                        // With both settings true the cursor goes to the first field; with only
                        // JumpToNextBracket true it goes to the next field.
                        if (userSettings.AutoTextSettings.SetCursorToStart.GetValueOrDefault())
                        {
                            await JumpToFirstFieldAsync(cancellationToken);
                        }
                        else
                        {
                            await JumpToNextFieldAsync(cancellationToken);
                        }
                    }
                    // The inserted status is set whether or not a field jump ran.
                    OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.AutoTextInserted);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation passes through without the error status.
                throw;
            }
            catch (Exception)
            {
                //////////////////////////////////////////////////////////////////////////////
                // Update the operation status message
                //////////////////////////////////////////////////////////////////////////////
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.AutoTextError);

                // The rethrow comes after the status, so the caller sees the same exception.
                throw;
            }
        }
    }
}
