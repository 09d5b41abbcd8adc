/*
 * Handlers behind the main window's commands for creating new transcriptions, marking jobs for QA
 * or client review, moving through editor fields, fetching the next job, uploading finished jobs
 * and restarting dictation. The new transcription handler builds a dialog view model whose command
 * delegates fill cascading lists: choosing a client reloads locations and authors, and choosing an
 * author reloads document types. Those delegates share two captured cancellation sources so that
 * only the newest refresh may write its results. After the dialog is confirmed, the handler checks
 * the selections, gathers cached client data, creates the jobs and makes the first one active.
 * Most handlers report progress or failure through OperationSubsystem and rethrow cancellations
 * unchanged.
 */
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Caching;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.WpfPatterns;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Clipboard = System.Windows.Clipboard;
using Solridex.WpfPatterns.Commands;


namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Main user interface
    /// </summary>
    public partial class MainWindow :
        IAudioPlayerSubsystemSink,
        IConnectionSettingsSubsystemSink,
        IEditorSink,
        IFootPedalSubsystemSink,
        IHotKeySubsystemSink,
        IJobSubsystemSink,
        IJumpSubsystemSink,
        IOperationSubsystemSink,
        ISessionSubsystemSink,
        ISettingsSubsystemSink,
        ITransferSubsystemSink
    {
        /// <summary>
        /// Opens the new transcription dialog. On confirmation it creates the chosen number of jobs
        /// and activates the first one, and it records Created, Cancelled or Error on the
        /// operation.
        /// </summary>
        private async Task OnNewTranscriptionAsync(Session session, bool canCreateTranscriptions, Operation operation)
        {
            // The session token bounds every await below, including the dialog and each refresh,
            // so ending the session stops all of them.
            var sessionCancellationToken = GetSessionCancellationToken();
            var newTranscriptionLocalization = LocalizationSubsystem.Current.NewTranscriptionWindow;
            // Captured by the refresh lambdas below, these two slots hold the source of the client
            // refresh and the user refresh now in flight. A newer refresh cancels the older one so
            // that a slow earlier fetch cannot overwrite the lists for a newer selection.
            var refreshClientsCancellationTokenSource = (CancellationTokenSource)null;
            var refreshUsersCancellationTokenSource = (CancellationTokenSource)null;
            try
            {

                // Get User Lists
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUserEntity))
                { throw new InvalidOperationException("New Transcription Failed, company user is null"); }

                // A failed lookup leaves the list empty rather than aborting, so the dialog still
                // opens, with no client preselected.
                if (!DatabaseSubsystem.TryGetClientsForCompanyUser(session.Identity, out var clientEntities))
                { clientEntities = Enumerable.Empty<Solridex.InScribe.Subsystems.Database.Entities.Client>(); }

                // A lazy projection that the ObservableCollection constructor below enumerates
                // once, after ordering by Code.
                var clientViewModels = clientEntities.Select(i => ViewModelFactory.CreateClientViewModel(i));

                var newTranscriptionViewModel = new Windows.NewTranscription.NewTranscriptionViewModel()
                {
                    ShowDocumentTypesByDescription = MainWindowViewModel.ShowDocumentTypesByDescription,
                    Clients = new ObservableCollection<ClientViewModel>(clientViewModels.OrderBy(i => i.Code))
                };

                // Preselects the first client by code; this is null when the list is empty.
                newTranscriptionViewModel.SelectedClient = newTranscriptionViewModel.Clients.FirstOrDefault();

                // Client Refresh
                var refreshClientListsFunction = new Func<Task>(async () =>
                {
                    // Each call gets its own source, which lets the finally block tell whether
                    // this call is still the current one.
                    var localRefreshClientsCancellationTokenSource = new CancellationTokenSource();
                    try
                    {
                        var localRefreshClientsCancellationToken = localRefreshClientsCancellationTokenSource.Token;
                        // The linked token is cancelled when either the session ends or a newer
                        // refresh cancels this call's source.
                        var cancellationToken = CancellationTokenSource
                            .CreateLinkedTokenSource(sessionCancellationToken, localRefreshClientsCancellationToken)
                            .Token;
                        // ensure no tasks refreshing other stuff;
                        if (refreshUsersCancellationTokenSource != null)
                        {
                            // A new client invalidates any author-based document type load, so a
                            // pending user refresh is cancelled as well.
                            refreshUsersCancellationTokenSource.Cancel();
                            refreshUsersCancellationTokenSource = null;
                        }
                        // ensure no other tasks fresheing this;
                        if (refreshClientsCancellationTokenSource != null)
                        {
                            refreshClientsCancellationTokenSource.Cancel();
                            refreshClientsCancellationTokenSource = null;
                        }
                        // Registers this call as the current client refresh, which the next call
                        // and the finally block both check.
                        refreshClientsCancellationTokenSource = localRefreshClientsCancellationTokenSource;

                        // The selection is read once so that every step below works against the
                        // same client, even if the user changes it during an await.
                        var newClientViewModel = newTranscriptionViewModel.SelectedClient;
                        // clear all dependent user lists
                        newTranscriptionViewModel.Authors.Clear();
                        // All lists and selections that depend on the client are cleared before
                        // loading, so a failed or early-returning refresh leaves them empty
                        // instead of showing stale entries.
                        newTranscriptionViewModel.Locations.Clear();
                        newTranscriptionViewModel.DocumentTypes.Clear();
                        // clear all dependent user selections
                        newTranscriptionViewModel.SelectedAuthor = null;
                        newTranscriptionViewModel.SelectedDocumentType = null;
                        newTranscriptionViewModel.SelectedLocation = null;

                        // With no client, or a client without an Id, the dependent lists stay
                        // empty and no fetch is made.
                        if (newClientViewModel == null || newClientViewModel.Id == null)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Client is null");
                            return;
                        }

                        var clientEntity = await CachingSubsystem.GetClientAsync(newClientViewModel.Id, null, cancellationToken);
                        // Checked after every await so that a refresh replaced by a newer one
                        // stops before touching the view model.
                        cancellationToken.ThrowIfCancellationRequested();
                        var authorEntities = await CachingSubsystem.GetClientUsersAsync(clientEntity, cancellationToken);
                        cancellationToken.ThrowIfCancellationRequested();
                        var locationEntities = await CachingSubsystem.GetClientLocationsAsync(clientEntity, cancellationToken);
                        cancellationToken.ThrowIfCancellationRequested();

                        // Update Locations
                        var locationViewModels = locationEntities.Select(i => ViewModelFactory.CreateLocationViewModel(i));

                        // The collection is replaced rather than filled in place, so bindings see
                        // one change holding the sorted list.
                        newTranscriptionViewModel.Locations =
                            new ObservableCollection<LocationViewModel>(locationViewModels.OrderBy(i => i.Name));
                        // The first location by name is preselected; it is null if the client has
                        // none.
                        newTranscriptionViewModel.SelectedLocation = newTranscriptionViewModel.Locations.FirstOrDefault();

                        // Update Authors
                        var authorViewModels = authorEntities.Select(i => ViewModelFactory.CreateAuthorViewModel(i, false));

                        newTranscriptionViewModel.Authors =
                            new ObservableCollection<AuthorViewModel>(authorViewModels.OrderBy(i => i.DisplayName));
                        // The first author by display name is preselected, and the user refresh
                        // triggered at the end of this delegate loads that author's document
                        // types.
                        newTranscriptionViewModel.SelectedAuthor = newTranscriptionViewModel.Authors.FirstOrDefault();

                        // Makes WPF re-evaluate CanExecute on bound commands now that the
                        // selections have changed; the user refresh command is then executed to
                        // load document types for the new author.
                        CommandManager.InvalidateRequerySuggested();

                        //  refreshUserLists
                        newTranscriptionViewModel.RefreshUserListsCommand.Execute(this);
                        // Reaching here means the client, its authors and its locations all loaded
                        // without cancellation.
                        return;
                    }
                    catch (OperationCanceledException) { return; }
                    catch (Exception ex)
                    {
                        // Failures are logged and shown as a status message rather than rethrown,
                        // which keeps the dialog open and usable.
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClientChanged: {0}", ex);
                        newTranscriptionViewModel.StatusMessage = LocalizationSubsystem.Current.NewTranscriptionWindow.RefreshClient_Error;
                        return;
                    }
                    finally
                    {
                        //  no longer refreshing.
                        if (refreshClientsCancellationTokenSource == localRefreshClientsCancellationTokenSource)
                        {
                            // The slot is cleared only if no newer refresh has replaced it;
                            // clearing unconditionally would drop the newer call's source so it
                            // could no longer be cancelled.
                            refreshClientsCancellationTokenSource = null;
                        }
                    }
                });
                // Assigned before the dialog opens. The client refresh reads
                // RefreshUserListsCommand only when it runs, by which time that command has also
                // been assigned.
                newTranscriptionViewModel.RefreshClientListsCommand =
                    new ActionCommand(i => refreshClientListsFunction.Invoke());

                // User Refresh
                var refreshUserListsFunction = new Func<Task>(async () =>
                {
                    // Follows the same pattern as the client refresh, but it cancels only earlier
                    // user refreshes. A running client refresh is left alone, since that refresh
                    // itself ends by starting this one.
                    var localRefreshUsersCancellationTokenSource = new CancellationTokenSource();
                    try
                    {
                        var localRefreshUsersCancellationToken = localRefreshUsersCancellationTokenSource.Token;
                        var cancellationToken = CancellationTokenSource
                                  .CreateLinkedTokenSource(sessionCancellationToken, localRefreshUsersCancellationToken)
                                  .Token;
                        // ensure no other tasks fresheing this;
                        if (refreshUsersCancellationTokenSource != null)
                        {
                            refreshUsersCancellationTokenSource.Cancel();
                            refreshUsersCancellationTokenSource = null;
                        }
                        // Registers this call as the current user refresh.
                        refreshUsersCancellationTokenSource = localRefreshUsersCancellationTokenSource;

                        // Both selections are captured once; document types depend on the pair of
                        // client and author.
                        var newClientViewModel = newTranscriptionViewModel.SelectedClient;
                        var newAuthorViewModel = newTranscriptionViewModel.SelectedAuthor;
                        // clear all dependent user lists
                        newTranscriptionViewModel.DocumentTypes.Clear();
                        // clear all dependent user selections
                        newTranscriptionViewModel.SelectedDocumentType = null;

                        // nothing selected, cannot refresh
                        if (newClientViewModel == null || newClientViewModel.Id == null)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Client is null");
                            return;
                        }
                        // Without an author the document type list stays empty, for example when
                        // the chosen client has no users.
                        if (newAuthorViewModel == null || newAuthorViewModel.Id == null)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Author is null");
                            return;
                        }
                        // Stops before the database lookups if a newer user refresh or the end of
                        // the session has cancelled this one.
                        cancellationToken.ThrowIfCancellationRequested();

                        // Here the client and author entities come from DatabaseSubsystem
                        // synchronously, while the client refresh fetches the client through
                        // CachingSubsystem.
                        if (!DatabaseSubsystem.TryGetClient(newClientViewModel.Id, out var clientEntity))
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to get client");
                            return;
                        }
                        if (!DatabaseSubsystem.TryGetClientUser(newAuthorViewModel.Id, out var authorEntity))
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to get author");
                            return;
                        }

                        // Refesh doc types
                        cancellationToken.ThrowIfCancellationRequested();

                        // The document types are specific to the combination of this client and
                        // this author.
                        var docTypeEntities = await CachingSubsystem.GetDocumentTypesForClientUserAsync(clientEntity, authorEntity, cancellationToken);
                        cancellationToken.ThrowIfCancellationRequested();

                        // The current display mode is passed so that each view model's Title
                        // follows the by-description setting, and the ordering by Title below
                        // depends on it.
                        var documentTypeViewModels = docTypeEntities.Select(i => ViewModelFactory.CreateDocumentTypeViewModel(i, newTranscriptionViewModel.ShowDocumentTypesByDescription));

                        newTranscriptionViewModel.DocumentTypes =
                                 new ObservableCollection<DocumentTypeViewModel>(documentTypeViewModels.OrderBy(i => i.Title));
                        // The first document type by title is preselected; it is null when none
                        // are returned.
                        newTranscriptionViewModel.SelectedDocumentType = newTranscriptionViewModel.DocumentTypes.FirstOrDefault();
                        // Lets commands that depend on a selected document type re-check whether
                        // they can run.
                        CommandManager.InvalidateRequerySuggested();
                        return;
                    }
                    catch (OperationCanceledException) { return; }
                    catch (Exception ex)
                    {
                        // Logged and shown in the dialog without being rethrown, as in the client
                        // refresh.
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AuthorChanged: {0}", ex);
                        newTranscriptionViewModel.StatusMessage = LocalizationSubsystem.Current.NewTranscriptionWindow.RefreshUser_Error;
                        return;
                    }
                    finally
                    {
                        //  no longer refreshing.
                        if (refreshUsersCancellationTokenSource == localRefreshUsersCancellationTokenSource)
                        {
                            // The slot is cleared only when it still holds this call's source, so
                            // a newer refresh stays cancellable.
                            refreshUsersCancellationTokenSource = null;
                        }
                    }
                });
                newTranscriptionViewModel.RefreshUserListsCommand =
                    new ActionCommand(i => refreshUserListsFunction.Invoke());

                // Show By Doc Description
                var showDocumentTypeByDescriptionFunction = new Func<Task>(async () =>
                {
                    // Toggles between showing document types by description and by their other
                    // title, then re-sorts the current list without fetching it again.
                    try
                    {
                        // GetValueOrDefault treats null as false, so the first toggle from an
                        // unset value turns the mode on.
                        newTranscriptionViewModel.ShowDocumentTypesByDescription = !newTranscriptionViewModel.ShowDocumentTypesByDescription.GetValueOrDefault();

                        // Titles are rebuilt in place for the new mode, so the list has to be
                        // sorted again afterwards.
                        ViewModelFactory.RefreshDocumentTypeViewModels(newTranscriptionViewModel.DocumentTypes, DatabaseSubsystem, newTranscriptionViewModel.ShowDocumentTypesByDescription);

                        newTranscriptionViewModel.DocumentTypes =
                                 new ObservableCollection<DocumentTypeViewModel>(newTranscriptionViewModel.DocumentTypes.OrderBy(i => i.Title));
                        // After re-sorting, the selection moves to the first entry, so any
                        // document type the user had picked is replaced.
                        newTranscriptionViewModel.SelectedDocumentType = newTranscriptionViewModel.DocumentTypes.FirstOrDefault();
                        // Copies the choice to the main window view model, with null becoming
                        // false, so the next dialog opens in the same mode.
                        MainWindowViewModel.ShowDocumentTypesByDescription = newTranscriptionViewModel.ShowDocumentTypesByDescription == true;
                        // The main window's own document type display is then updated to match the
                        // new mode.
                        await UpdateDocumentTypesDisplayAsync();
                        return;
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ShowDocumentTypesByDescriptionFunction: {0}", ex);
                        // This message is a literal string, while the refresh errors use localized
                        // text.
                        newTranscriptionViewModel.StatusMessage = "Unable to update Document Types.";
                        return;
                    }
                });
                // The command discards the returned task, so errors are handled inside the lambda
                // above.
                newTranscriptionViewModel.ShowDocumentTypesByDescriptionCommand =
                    new ActionCommand(i => showDocumentTypeByDescriptionFunction.Invoke());

                // A false result, meaning the dialog was not confirmed, skips creation and marks
                // the operation Cancelled.
                if (await AskForNewTranscriptionAsync(newTranscriptionViewModel, sessionCancellationToken))
                {
                    // The final selections are snapshotted once the dialog closes, and each must
                    // be present before any job is created.
                    var clientViewModel = newTranscriptionViewModel.SelectedClient;
                    var authorViewModel = newTranscriptionViewModel.SelectedAuthor;
                    var docTypeViewModel = newTranscriptionViewModel.SelectedDocumentType;
                    var locationViewModel = newTranscriptionViewModel.SelectedLocation;

                    // The client must also resolve to a database entity, because clientEntity
                    // feeds the pool, location, program and settings lookups below.
                    if (clientViewModel == null || clientViewModel.Id == null ||
                        !DatabaseSubsystem.TryGetClient(clientViewModel.Id, out var clientEntity))
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "NewTranscription Failed, missing client");
                        throw new InvalidOperationException("New Transcription Failed, missing client");
                    }
                    // Each missing selection is logged and then thrown. The outer catch turns the
                    // throw into an Error status and rethrows it.
                    if (authorViewModel == null || authorViewModel.Id == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "NewTranscription Failed, missing author");
                        throw new InvalidOperationException("New Transcription Failed, missing author");
                    }
                    if (docTypeViewModel == null || docTypeViewModel.Id == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "NewTranscription Failed, missing document type");
                        throw new InvalidOperationException("New Transcription Failed, missing document type");
                    }
                    if (locationViewModel == null || locationViewModel.Id == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "NewTranscription Failed, missing location");
                        throw new InvalidOperationException("New Transcription Failed, missing location");
                    }

                    // The proxy is used only for finding the header configuration.
                    var proxy = GetProxy();
                    var priority = newTranscriptionViewModel.Priority;
                    // NumberOfReports sets how many jobs are created in one go; for example, 3
                    // creates three jobs, and only the first is activated below.
                    var jobCount = newTranscriptionViewModel.NumberOfReports;
                    // Authenticators and associates are looked up by the author's Id and passed to
                    // every created job.
                    var authenticators = await CachingSubsystem
                        .GetClientUserAuthenticatorsAsync(authorViewModel.Id, sessionCancellationToken);
                    var associates = await CachingSubsystem
                        .GetClientUserAssociatesAsync(authorViewModel.Id, sessionCancellationToken);
                    // Pool defaults depend on the pair of company user and client.
                    var poolDefaultsEntity = await CachingSubsystem
                        .GetCompanyUserClientPoolSettingsAsync(companyUserEntity, clientEntity, sessionCancellationToken);
                    var documentTypeLocationEntities = await CachingSubsystem
                        .GetClientDocumentTypeLocations(clientEntity, sessionCancellationToken);
                    var programEntities = await CachingSubsystem
                        .GetClientDocumentTypePrograms(clientEntity, sessionCancellationToken);
                    var settingsEntity = await CachingSubsystem
                        .GetClientSettingsAsync(clientEntity, sessionCancellationToken);

                    // Get Header Configuration
                    var headerConfigurationEntity = await FindHeaderConfigurationAsync(clientViewModel.Id, authorViewModel.Id, docTypeViewModel.Id, locationViewModel.Id, proxy, session, sessionCancellationToken);
                    // The jobs are created with the validated Ids, priority, header configuration,
                    // pool defaults and author relations.
                    var createdJobs = await CreateNewTranscriptionsAsync(
                        clientViewModel.Id,
                        authorViewModel.Id,
                        docTypeViewModel.Id,
                        locationViewModel.Id,
                        priority,
                        headerConfigurationEntity,
                        poolDefaultsEntity,
                        associates,
                        authenticators,
                        jobCount,
                        session,
                        sessionCancellationToken);

                    // When no job was created, the current job is left as it is, yet the status
                    // still reports Created.
                    var firstCreatedJob = createdJobs.FirstOrDefault();
                    if (firstCreatedJob != null)
                    {
                        // Any current job is deactivated before activation, so that only one job
                        // is active at a time.
                        if (JobSubsystem.GetCurrentJob() != null)
                        {
                            await JobSubsystem.DeactivateJobAsync(sessionCancellationToken);
                        }
                        await JobSubsystem.ActivateJobAsync(firstCreatedJob, sessionCancellationToken);
                    }
                    OperationSubsystem.UpdateOperationStatus(operation, newTranscriptionLocalization.Created);
                    return;
                }

                // Reached only when the dialog was not confirmed.
                OperationSubsystem.UpdateOperationStatus(operation, newTranscriptionLocalization.Cancelled);
                return;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown without a status update, so a cancelled session is not
                // reported as an error.
                throw;
            }
            catch (Exception)
            {
                // Any other failure, including the selection checks above, marks the operation as
                // Error before rethrowing.
                OperationSubsystem.UpdateOperationStatus(operation, newTranscriptionLocalization.Error);
                throw;
            }

        }

        /// <summary>
        /// Toggles a job's QA mark. Unmarking resets the workflow override to the default, while
        /// marking checks the client relationship and user settings and, when the pool allows it,
        /// asks the user for a QA level.
        /// </summary>
        private async Task OnMarkForQAAsync(Session session, Job job, bool jobIsDone, bool canMarkForQA, Operation operation)
        {
            // QALevelStatusUri.Default is the override applied whenever no level is chosen.
            var unselectedOverrideLevel = QALevelStatusUri.Default;

            // If Marked: Just Unmark
            if (job.IsMarkedForQA == true)
            {
                // The unmark path neither reads settings nor updates the operation status, and
                // only a failure while setting the properties is logged.
                try
                {
                    job.IsMarkedForQA = false;
                    job.WorkflowOverride = unselectedOverrideLevel;
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "MarkForQA failed to unmark: {0}", ex);
                    throw;
                }
                // Returns so that a job that was marked is never marked again in the same call.
                return;
            }

            // Not Marked: Mark for QA
            var jobCancellationToken = GetJobCancellationToken();
            try
            {
                // Both database lookups must succeed before anything changes on the job; on
                // failure the status is set and an exception is thrown.
                if (!DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client, out var relationshipEntity))
                {
                    OperationSubsystem
                        .UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideFailed);
                    throw new InvalidOperationException("No relationship for client");
                }
                if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out var userSettings))
                {
                    OperationSubsystem
                        .UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideFailed);
                    throw new InvalidOperationException("No relationship for client");
                }
                // Nullable pool flags default to false, so an unset CanChooseQALevel skips the
                // dialog.
                var canChooseLevel = job.PoolSettings.CanChooseQALevel ?? false;
                var defaultLevel = job.PoolSettings.DefaultWorkflowOverride;
                var canDeliverToClient = job.PoolSettings.CanDeliverToClient ?? false;
                var canDeliverToOutsourceQa = relationshipEntity.QABeforeRelease;
                // A missing StatusLevels count becomes 0 for the dialog.
                var qaLevels = relationshipEntity.StatusLevels ?? 0;

                // The mark is set before the dialog, so a null dialog result still leaves the job
                // marked, with the default override.
                job.IsMarkedForQA = true;
                if (canChooseLevel == true)
                {
                    var workflowLevelOverrideViewModel = new Windows.WorkflowOverride.WorkflowOverrideViewModel()
                    {
                        IsDone = false,
                        OverrideLevel = defaultLevel,
                        QALevels = qaLevels,
                        CurrentLevel = userSettings.QALevel,
                        CanDeliverToClient = canDeliverToClient,
                        CanDeliverToOutsourceQA = canDeliverToOutsourceQa,
                    };
                    // The dialog is bounded by the job token, so switching jobs cancels it.
                    var workflowOverride = await AskForWorkflowOverrideAsync(workflowLevelOverrideViewModel, jobCancellationToken);
                    if (workflowOverride != null)
                    {
                        job.WorkflowOverride = workflowOverride;
                    }
                    else
                    {
                        job.WorkflowOverride = unselectedOverrideLevel;
                    }
                }
                else
                {
                    job.WorkflowOverride = unselectedOverrideLevel;
                }
                // Success is reported on every path that reaches this point, whether or not a
                // level was chosen.
                OperationSubsystem
                    .UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideSucceeded);

            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                // Non-cancellation failures are reported as WorkflowOverrideFailed and then
                // rethrown to the caller.
                OperationSubsystem
                    .UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideFailed);
                throw;
            }
        }

        /// <summary>
        /// Toggles the client review mark synchronously and returns an already completed task to
        /// fit the async handler shape.
        /// </summary>
        private Task OnMarkForReviewAsync(Job job, bool isJobDone, Operation operation)
        {
            try
            {
                job.IsMarkedForClientReview = !job.IsMarkedForClientReview;
                // Task.FromResult(0) is a completed Task<int>, which is returned as a plain Task.
                return Task.FromResult(0);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                // This uses the general status line rather than the operation's status.
                OperationSubsystem.UpdateStatus("Unable to Mark for Review.");
                throw;
            }
        }

        /// <summary>
        /// Moves the editor to the next field. Failures are written to the operation status and
        /// swallowed, unlike the clear-fields handler, which rethrows.
        /// </summary>
        private async Task OnJumpToNextFieldAsync(Job job, bool isJobDone, Operation operation)
        {
            try
            {
                // The token is tied to the current job, so changing jobs cancels the jump.
                var jobCancellationToken = GetJobCancellationToken();
                await JumpToNextFieldAsync(jobCancellationToken);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception) { OperationSubsystem.UpdateOperationStatus(operation, "Unable to jump to next field."); }
        }

        /// <summary>
        /// Asks the editor control to remove the fields not yet filled in the current job, bounded
        /// by the job token.
        /// </summary>
        private async Task OnClearRemainingFieldsAsync(Job job, bool isJobDone, Operation operation)
        {
            try
            {
                var jobCancellationToken = GetJobCancellationToken();
                await editorControl.RemoveRemainingFieldsAsync(jobCancellationToken);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                // The failure is shown on the general status line and rethrown.
                OperationSubsystem.UpdateStatus("Unable to Clear Fields.");
                throw;
            }
        }

        /// <summary>
        /// Switches to the next incomplete job, then schedules the upload and download work on the
        /// dispatcher without awaiting it, so Get Next Completed is reported once the transfers are
        /// queued, not when they finish.
        /// </summary>
        private async Task OnDownloadNextJobAsync(Session session, Operation operation)
        {
            var sessionCancellationToken = GetSessionCancellationToken();
            try
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Get Next Started...");

                // Deactivate the Current Job (If There Is a Current Job) for future downloads
                var currentJob = JobSubsystem.GetCurrentJob();
                // When the helper returns the same job as the current one (including both being
                // null), activation is left unchanged.
                var nextJob = GetNextIncompleteJob(currentJob);
                if (nextJob != currentJob)
                {
                    if (currentJob != null)
                    {
                        // The old job is deactivated before the new one is activated, so that only
                        // one job is active.
                        await JobSubsystem.DeactivateJobAsync(sessionCancellationToken);
                    }
                    if (nextJob != null)
                    {
                        await JobSubsystem.ActivateJobAsync(nextJob, sessionCancellationToken);
                    }
                }

                // Start the Download
                Dispatcher.InvokeAsync(async () =>
                {
                    // This delegate runs later on the UI thread, and nothing awaits it. Its
                    // exceptions are caught here, because the outer try has already finished by
                    // then.
                    try
                    {
                        // Uploads and downloads start together and run concurrently.
                        var uploadTask = DoUploadsAsync(session, sessionCancellationToken);
                        var downloadTask = DoDownloadsAsync(session, sessionCancellationToken);
                        // WhenAny only reports which transfer finished first; both are still
                        // awaited below so that their exceptions surface.
                        var completedTask = await Task.WhenAny(new[] { uploadTask, downloadTask });
                        sessionCancellationToken.ThrowIfCancellationRequested();
                        // If the upload finishes first, waiting for the download completes the
                        // pass.
                        if (completedTask == uploadTask)
                        {
                            await uploadTask;
                            await downloadTask;
                            return;
                        }
                        // If the download finishes first, the upload is awaited and then a second
                        // download pass runs; the order of these steps matters.
                        await downloadTask;
                        await uploadTask;
                        await DoDownloadsAsync(session, sessionCancellationToken);
                        return;
                    }
                    catch (OperationCanceledException) { return; }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Error in Download Next: {0}", ex);
                        // Failures in the background transfer are logged and shown on the status
                        // line, not rethrown.
                        OperationSubsystem.UpdateStatus("Update to Update Job Queue");
                    }
                });
                // Reports completion of the job switch and the scheduling, not of the transfers.
                OperationSubsystem.UpdateOperationStatus(operation, "Get Next Completed");
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Swaps out a finished current job, then uploads and reports a status message derived from
        /// the upload result.
        /// </summary>
        private async Task OnUploadJobsAsync(Session session, Operation operation)
        {
            // Closes any open keyboard access tips before the upload begins.
            System.Windows.Controls.KeyTipService.DismissKeyTips();
            var cancellationToken = GetSessionCancellationToken();
            try
            {
                var currentJob = JobSubsystem.GetCurrentJob();
                var isJobDone = ((currentJob != null) ? currentJob.IsDone : false);

                // Only a job marked done is deactivated; an unfinished current job stays active
                // while uploads run.
                if (currentJob != null && currentJob.IsDone)
                {
                    await JobSubsystem.DeactivateJobAsync(cancellationToken);

                    var nextJob = GetNextIncompleteJob(currentJob);
                    // The next job is activated only if it exists and is not done; otherwise no
                    // job is left active.
                    if (nextJob != null && nextJob.IsDone == false)
                    {
                        await JobSubsystem.ActivateJobAsync(nextJob, cancellationToken);
                    }
                }

                // The upload result is turned into a user-facing message by
                // GetUploadResultStatusMessage.
                var uploadResult = await DoUploadsAsync(session, cancellationToken);
                var statusMessage = GetUploadResultStatusMessage(uploadResult);
                OperationSubsystem.UpdateOperationStatus(operation, statusMessage);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                // A failure reports Upload Jobs Failed on the operation and is rethrown.
                OperationSubsystem.UpdateOperationStatus(operation, "Upload Jobs Failed.");
                throw;
            }
        }

        /// <summary>
        /// Rewinds dictation to the start and plays it, reattaching the voice cursor according to
        /// the user's playback settings.
        /// </summary>
        private Task OnRestartDictationAsync(bool isMediaPlayerControllable)
        {
            try
            {
                // The defaults merged in by this call make the playback settings available even
                // when the user never saved any.
                var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                AttachVoiceCursorOnPlay(user.PlaybackSettings);

                // Restart Dictation
                MainWindowViewModel.DictationPosition = TimeSpan.Zero;
                // The view model position is reset first and then copied to the player, so both
                // agree on zero before playback starts.
                AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;
                AudioPlayerSubsystem.Play();
                // All work is synchronous, so the handler returns an already completed task.
                return Task.FromResult(0);
            }
            catch (Exception) { OperationSubsystem.UpdateStatus("Unable to Restart Dictation."); throw; }
        }
    }
}
