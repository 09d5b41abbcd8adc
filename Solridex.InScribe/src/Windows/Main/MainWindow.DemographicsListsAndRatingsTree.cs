/*
 * Fills the main window's view model with the pick lists for a job and with a QA ratings tree for
 * a program, reading each list through CachingSubsystem, and refreshes an available-job entry when
 * the job subsystem queues a job. Both refresh methods need a current session and a company user
 * record for its identity; if either is missing they write a warning trace and return, leaving the
 * view model as it was. They replace whole view-model collections with new ObservableCollections
 * rather than editing the existing ones. Cancellation is traced and swallowed, while other
 * exceptions are traced, shown as a status message and rethrown.
 */
namespace Solridex.InScribe.Windows.Main
{
    using Solridex.DataFlow;
    using Solridex.FootPedals;
    using Solridex.InScribe.Editor.CKEditor;
    using Solridex.InScribe.Editor.Common;
    using Solridex.InScribe.Subsystems.AudioPlayer;
    using Solridex.InScribe.Subsystems.ConnectionSettings;
    using Solridex.InScribe.Subsystems.Database;
    using Solridex.InScribe.Subsystems.Database.Entities;
    using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
    using Company = Solridex.InScribe.Subsystems.Database.Entities.Company;
    using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
    using ClientLabels = Solridex.InScribe.Subsystems.Database.Entities.ClientLabels;
    using TranscriptionTag = Solridex.InScribe.Subsystems.Database.Entities.TranscriptionTag;
    using Solridex.InScribe.Subsystems.FootPedal;
    using Solridex.InScribe.Subsystems.HotKeys;
    using Solridex.InScribe.Subsystems.Job;
    using Solridex.InScribe.Subsystems.Jump;
    using Solridex.InScribe.Subsystems.Operation;
    using Solridex.InScribe.Subsystems.Session;
    using Solridex.InScribe.Subsystems.Settings;
    using Solridex.InScribe.Subsystems.Training;
    using Solridex.InScribe.Subsystems.Transfer;
    using Solridex.InScribe.ViewModels;
    using Solridex.ShadowSync;
    using Solridex.ShadowSync.Model;
    using IFX.KB.Services.Contracts;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Net.Http;
    using System.Security;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Controls.Ribbon.Primitives;
    using System.Windows.Documents;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Xps;

    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        /// <summary>
        /// Loads the client and its related lists for the given job, then builds view models from
        /// them. Each fetch is awaited before the next one starts, so the calls run strictly in the
        /// order written.
        /// </summary>
        [Obsolete("Much of this code should be handled by the Cache Subsystem. Work in progress...")]
        private async Task RefreshDemographicsListsAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshDemographicsListsAsync");

            try
            {
                // The client id and URL choose the client. The author and document type ids only
                // decide which dependent lists (document types, then patient letters) are loaded.
                Uri clientId = job.Client;
                Uri authorId = job.Author;
                Uri documentTypeId = job.DocumentType;
                Uri locationId = job.Location;
                Uri clientUrl = job.ClientURL;
                Uri headerConfigurationId = job.HeaderConfiguration;
                Uri headerConfigurationUrl = job.HeaderConfigurationURL;

                // The linked source is cancelled either when the caller's token is cancelled or
                // when its own timer fires. The using block disposes it on every exit path,
                // including the early returns.
                using (CancellationTokenSource timeoutCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    Session session = SessionSubsystem.GetCurrentSession();

                    if (session == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "RefreshDemographicsListFailed, session is null");
                        return;
                    }

                    var sessionToken = session.Token;

                    // The company user entity is only checked for existence here; a user without
                    // one gets no refresh at all.
                    if (!(DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUserEntity)))
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "RefreshDemographicsListFailed, company user entity is null");
                        return;
                    }

                    // The timer starts only here, after both gate checks. The sixty-second limit
                    // is carried by the token passed to GetClientAsync and by the check made just
                    // before the view model is written; the later fetches take the caller's token.
                    timeoutCancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(60));
                    var timeoutCancellationToken = timeoutCancellationTokenSource.Token;

                    Subsystems.Database.Entities.Client clientEntity = await CachingSubsystem.GetClientAsync(clientId, clientUrl, timeoutCancellationToken);
                    // The results of this call and of the other discarded calls below are not kept
                    // in this method; only the values assigned to locals feed the view models.
                    await CachingSubsystem.GetClientSettingsAsync(clientEntity, cancellationToken);
                    await CachingSubsystem.GetClientDocumentTypesAsync(clientEntity, cancellationToken);
                    IEnumerable<ClientLocation> locationEntities = await CachingSubsystem.GetClientLocationsAsync(clientEntity, cancellationToken);
                    await CachingSubsystem.GetClientDocumentTypeLocations(clientEntity, cancellationToken);
                    await CachingSubsystem.GetClientDocumentTypePrograms(clientEntity, cancellationToken);
                    IEnumerable<ClientUser> authorEntities = await CachingSubsystem.GetClientUsersAsync(clientEntity, cancellationToken);
                    ClientLabels labelEntity = await CachingSubsystem.GetClientLabelsAsync(clientEntity, cancellationToken);
                    IEnumerable<TranscriptionTag> tagEntities = await CachingSubsystem.GetClientTranscriptionTagsAsync(clientEntity, cancellationToken);
                    IEnumerable<ClientAssociateType> associateTypeEntities = await CachingSubsystem.GetClientAssociateTypesAsync(clientEntity, cancellationToken);
                    await CachingSubsystem.GetCompanyClientRelationshipAsync(clientEntity, cancellationToken);
                    await CachingSubsystem.GetClientAddressConfigurationAsync(clientEntity, cancellationToken);

                    // The author is matched by Uri equality against the client's users. If it is
                    // not found, the document type list below is empty, so no document type can
                    // match and the patient letters are empty too. For example, a job whose author
                    // has left the client still gets locations, authors and tags, but empty
                    // document types and patient letters.
                    ClientUser authorEntity = authorEntities.FirstOrDefault(i => i.Id == authorId);
                    IEnumerable<ClientDocumentType> userDocumentTypeEntities;

                    if (authorEntity == null)
                    {
                        userDocumentTypeEntities = Enumerable.Empty<ClientDocumentType>();
                    }
                    else
                    {
                        userDocumentTypeEntities = await CachingSubsystem.GetDocumentTypesForClientUserAsync(clientEntity, authorEntity, cancellationToken);
                    }

                    // The document type must be among the author's own document types; a type that
                    // belongs to the client but not to this author counts as missing.
                    ClientDocumentType documentTypeEntity = userDocumentTypeEntities.FirstOrDefault(i => i.Id == documentTypeId);
                    IEnumerable<ClientPatientLetter> patientLetterEntities;

                    if (documentTypeEntity == null)
                    {
                        patientLetterEntities = Enumerable.Empty<ClientPatientLetter>();
                    }
                    else
                    {
                        patientLetterEntities = await CachingSubsystem.GetClientDocumentTypePatientLettersAsync(clientEntity, documentTypeEntity, cancellationToken);
                    }

                    // No awaits follow this check, so if the timeout or the caller cancels before
                    // this point, none of the view-model properties is replaced.
                    timeoutCancellationToken.ThrowIfCancellationRequested();
                    // Labels are rebuilt from the client's label entity even when the author or
                    // document type was not found.
                    this.MainWindowViewModel.Labels = ViewModelFactory.CreateLabelsViewModel(labelEntity);

                    // The Select is deferred. The factory runs, and ShowDocumentTypesByDescription
                    // is read, only when the ObservableCollection constructor below enumerates it.
                    IEnumerable<DocumentTypeViewModel> documentTypeViewModels = userDocumentTypeEntities
                        .Select(i => ViewModelFactory.CreateDocumentTypeViewModel(i, this.MainWindowViewModel.ShowDocumentTypesByDescription));

                    this.MainWindowViewModel.DocumentTypes = new ObservableCollection<DocumentTypeViewModel>(documentTypeViewModels);

                    IEnumerable<LocationViewModel> locationViewModels = locationEntities
                        .Select(i => ViewModelFactory.CreateLocationViewModel(i));

                    this.MainWindowViewModel.Locations = new ObservableCollection<LocationViewModel>(locationViewModels);

                    // The same author entities feed both Authors and AvailableAuthenticators, so
                    // the two lists always hold the same users, each created with the flag set to
                    // false.
                    IEnumerable<AuthorViewModel> authorViewModels = authorEntities
                        .Select(i => ViewModelFactory.CreateAuthorViewModel(i, false));

                    this.MainWindowViewModel.Authors = new ObservableCollection<AuthorViewModel>(authorViewModels);

                    // Patient letters go to the factory as a whole sequence, not one item at a
                    // time as the other lists do.
                    IEnumerable<PatientLetterViewModel> patientLetterViewModels =
                        ViewModelFactory.CreatePatientLetterViewModels(patientLetterEntities, true);

                    this.MainWindowViewModel.PatientLetters = new ObservableCollection<PatientLetterViewModel>(patientLetterViewModels);

                    IEnumerable<AuthenticatorViewModel> authenticatorViewModels = authorEntities
                        .Select(i => ViewModelFactory.CreateAuthenticatorViewModel(i, false));

                    this.MainWindowViewModel.AvailableAuthenticators = new ObservableCollection<AuthenticatorViewModel>(authenticatorViewModels);

                    IEnumerable<CommentTagViewModel> commentTagViewModels = tagEntities
                        .Select(i => ViewModelFactory.CreateCommentTagViewModel(i));

                    this.MainWindowViewModel.AvailableCommentTags = new ObservableCollection<CommentTagViewModel>(commentTagViewModels);

                    IEnumerable<AssociateTypeViewModel> associateTypeViewModels = associateTypeEntities
                        .Select(i => ViewModelFactory.CreateAssociateTypeViewModel(i));

                    this.MainWindowViewModel.AssociateTypes = new ObservableCollection<AssociateTypeViewModel>(associateTypeViewModels);

                    // Returning inside the using block still disposes the linked token source
                    // before the finally block runs.
                    return;
                }
            }
            catch (OperationCanceledException)
            {
                // This catches both a caller cancellation and the sixty-second timeout. The method
                // then completes normally, and because the check before the view-model writes
                // comes after every await, none of the lists has been replaced.
                traceSource.TraceEvent(TraceEventType.Information, 0, "Refresh Demographics Operation Cancelled.");
            }
            catch (Exception ex)
            {
                // The error is traced and shown in the status area, and then the bare throw passes
                // the original exception, with its stack trace, on to the caller.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Refresh DemographicsList Failed{0}: ", ex);
                OperationSubsystem.UpdateStatus("Unable to Refresh Demographics.");
                throw;
            }
            finally
            {
                // A Stop event is written on every exit, including the early warning returns and
                // the rethrow.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Builds a three-level tree for the given QA program: categories hold ratings, and ratings
        /// hold the current job's feedback ratings. The tree is published as
        /// MainWindowViewModel.QARatings.
        /// </summary>
        private async Task RefreshRatingsTreeAsync(Uri programId, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshRatingsTreeAsync");

            try
            {
                using (CancellationTokenSource timeoutCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    Session session = SessionSubsystem.GetCurrentSession();
                    if (session == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "RefreshRatingsTreeAsync Failed, session is null");
                        return;
                    }

                    if (!(DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUserEntity)))
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "RefreshRatingsTreeAsync Failed, company user entity  is null");
                        return;
                    }

                    timeoutCancellationTokenSource.CancelAfter(TimeSpan.FromSeconds(60));
                    var timeoutCancellationToken = timeoutCancellationTokenSource.Token;

                    // The company is resolved from the company user. Its QA programs are fetched
                    // and awaited before the program is looked up in DatabaseSubsystem below.
                    Company companyEntity = await CachingSubsystem.GetCompanyAsync(companyUserEntity, cancellationToken);
                    await CachingSubsystem.GetCompanyQAProgramsAsync(companyEntity, cancellationToken);

                    // An unknown program id ends the refresh with a warning, so QARatings keeps
                    // its previous tree.
                    if (!(DatabaseSubsystem.TryGetCompanyQAProgram(programId, out CompanyQAProgram qaProgramEntity)))
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "RefreshRatingsTreeAsync Failed, qa program entity is null");
                        return;
                    }

                    IEnumerable<CompanyQACategory> qaCategoryEntities = await CachingSubsystem.GetQAProgramCategoriesAsync(qaProgramEntity, cancellationToken);
                    IEnumerable<CompanyQARating> qaRatingEntities = await CachingSubsystem.GetQAProgramRatingsAsync(qaProgramEntity, cancellationToken);

                    // Both Selects are deferred. ratingViewModels is enumerated again for every
                    // category in the loop, so the factory makes fresh rating view models on each
                    // pass. For example, with 3 categories and 10 ratings, CreateQARatingViewModel
                    // is called 30 times, and each category keeps only the instances created
                    // during its own pass.
                    IEnumerable<QACategoryViewModel> categoryViewModels = qaCategoryEntities.Select(i => ViewModelFactory.CreateQACategoryViewModel(i));
                    IEnumerable<QARatingViewModel> ratingViewModels = qaRatingEntities.Select(i => ViewModelFactory.CreateQARatingViewModel(i));

                    // These feedback view models are the existing instances held by the window's
                    // view model, not copies, so setting Parent below changes objects the rest of
                    // the UI already uses.
                    ObservableCollection<QAFeedbackRatingViewModel> qaCurrentJobFeedbackRatings = this.MainWindowViewModel.CurrentJobQAFeedbackRatings;

                    //Build QA Rating Tree
                    List<QACategoryViewModel> ratingTree = new List<QACategoryViewModel>();

                    // Categories are visited in the order the caching call returned them, which
                    // also sets their order in the finished tree.
                    foreach (QACategoryViewModel categoryViewModel in categoryViewModels)
                    {
                        List<QARatingViewModel> categoryRatingViewModels = new List<QARatingViewModel>();

                        // The ratings are the program's own (they were fetched for it); each is
                        // kept under its category. A rating whose category is missing from the
                        // category list never appears in the tree. ToList fixes the set before
                        // Parent and Items are assigned on it.
                        foreach (QARatingViewModel ratingViewModel in ratingViewModels.Where(i => i.CategoryId == categoryViewModel.Id).ToList())
                        {
                            List<QAFeedbackRatingViewModel> ratingFeedbackViewModels = new List<QAFeedbackRatingViewModel>();

                            // A feedback rating whose RatingId matches no rating in a kept
                            // category is left out of the tree and keeps whatever Parent it had
                            // before. ToList takes a snapshot before Parent is assigned.
                            foreach (QAFeedbackRatingViewModel feedbackRatingViewModel in qaCurrentJobFeedbackRatings
                                .Where(i => i.RatingId == ratingViewModel.Id).ToList())
                            {
                                feedbackRatingViewModel.Parent = ratingViewModel;
                                ratingFeedbackViewModels.Add(feedbackRatingViewModel);
                            }

                            // Feedback view models can go into a collection of
                            // QARatingTreeViewModel here, which requires QAFeedbackRatingViewModel
                            // to be one. A rating with no feedback still gets an empty collection
                            // and stays in the tree.
                            ratingViewModel.Items = new ObservableCollection<QARatingTreeViewModel>(ratingFeedbackViewModels);

                            ratingViewModel.Parent = categoryViewModel;
                            categoryRatingViewModels.Add(ratingViewModel);
                        }

                        categoryViewModel.Items = new ObservableCollection<QARatingTreeViewModel>(categoryRatingViewModels);

                        // Only categories that end up with at least one rating are added. A
                        // category with no ratings is dropped, while a category with one rating
                        // and no feedback is kept.
                        if (categoryViewModel.Items.Count > 0)
                        {
                            ratingTree.Add(categoryViewModel);
                        }
                    }

                    //Bind QA Rating Tree to UI
                    this.MainWindowViewModel.QARatings = new ObservableCollection<QARatingTreeViewModel>(ratingTree);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation is traced and swallowed. Because QARatings is assigned only as the
                // last step, a cancelled refresh leaves the previous tree in place.
                traceSource.TraceEvent(TraceEventType.Information, 0, "Refresh Ratings Operation Cancelled.");
                return;
            }
            catch (Exception ex)
            {
                // As in the demographics refresh, the failure is traced, shown as status, and
                // rethrown unchanged.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Refresh Ratings Tree Failed{0}: ", ex);
                OperationSubsystem.UpdateStatus("Unable to Refresh QA Ratings.");
                throw;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Runs synchronously and returns an already-completed task. It reports success as true and
        /// failure as false instead of throwing, so the job subsystem never sees an exception from
        /// this call.
        /// </summary>
        Task<bool> IJobSubsystemSink.QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "QueueJobAsync");

            try
            {
                // The entry is matched by LocalId. A job with no entry in AvailableJobs is
                // skipped, but the call still returns true.
                AvailableJobViewModel availableJobViewModel = this.MainWindowViewModel
                    .AvailableJobs.Where(i => i.LocalId == uploadJob.LocalId).FirstOrDefault();
                if (availableJobViewModel != null)
                {
                    // The existing view model is refreshed in place from the job, database,
                    // transfer and training subsystems, so any UI bound to that instance sees the
                    // changes without the list being replaced.
                    ViewModelFactory.RefreshAvailableJobViewModel(availableJobViewModel, jobSubsystem, DatabaseSubsystem,
                        TransferSubsystem, TrainingSubsystem, this.MainWindowViewModel.ShowDocumentTypesByDescription);
                }

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the refresh is traced and shown in the status
                // area, then turned into a false result.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in UploadJobCompleted: {0}", ex);
                OperationSubsystem.UpdateStatus("Unable to Update Job Status.");

                return Task.FromResult(false);
            }
            finally
            {
                // Stop is traced on both the success and the failure path.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
