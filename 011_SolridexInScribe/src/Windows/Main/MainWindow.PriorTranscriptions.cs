using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
using Solridex.InScribe.Subsystems.DevExpress;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.History;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.InitialDeployment;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Plugin;
using Solridex.InScribe.Subsystems.Security;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using System.Threading.Tasks;
using System.Windows.Threading;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Editor.ViewModels;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.ServiceProxy.ProxyInterfaces;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.ProxyDelegates;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.ApplicationCore;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.ShadowSync.Model;
using Solridex.InScribe.ViewModels.Categories;
using Solridex.InScribe.Windows.PriorTranscriptions;
using System.Windows.Documents;
using System.Data;
using Solridex.ShadowSync.Model.Operations;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow
    {
        #region properties
        PriorTranscriptionsViewModel priorTranscriptionsViewModel { get; set; }
        #endregion


        #region methods

        /// <summary>
        /// Builds search criteria from the current job and posts them to the company user's
        /// transcription search URL. The client is always part of the criteria; author, document
        /// type and patient are added only when their toggles are on. IsSearching is cleared in the
        /// finally block, so the busy state ends on success, cancellation and failure alike.
        /// </summary>
        async Task StartPriorTranscriptionSearch()
        {
            priorTranscriptionsViewModel.IsSearching = true;


            try
            {
                var criteria = new TranscriptionSearch();


                criteria.Client = job.Client;

                if (priorTranscriptionsViewModel.ByAuthor)
                {
                    criteria.Clinician = job.Author;
                }

                if (priorTranscriptionsViewModel.ByDocumentType)
                {
                    criteria.WorkType = job.DocumentType;
                }

                if (priorTranscriptionsViewModel.ByPatient)
                {
                    
                    // When filtering by patient, a Patient with an empty NameConstruct is always
                    // attached, even if the job has no patient. In that case neither code nor name
                    // is filled in, and IsFilteredByPatient is reported as false.
                    Patient patient = new Patient();
                    NameConstruct nameConstruct = new NameConstruct();
                    
                    patient.Name = nameConstruct;

                    criteria.Patient = patient;
                    
                    if (job.Patient != null)
                    {
                        // The patient code takes precedence. The full name is sent only when the
                        // code is null, empty or whitespace, so the criteria carry one identifier,
                        // never both.
                        if (string.IsNullOrWhiteSpace(job.Patient.Code))
                        {
                            patient.Name.FullName = job.Patient.FullName;
                        }
                        else
                        {
                            patient.Code = job.Patient.Code;
                        }

                        priorTranscriptionsViewModel.IsFilteredByPatient = true;
                    }
                    else
                    {
                        priorTranscriptionsViewModel.IsFilteredByPatient = false;
                    }

                }
                else
                {
                    priorTranscriptionsViewModel.IsFilteredByPatient = false;
                }

                CompanyUser companyUser;
                // Without a company user for the session identity there is no search URL to post
                // to. The results are cleared and a failure message is shown instead of calling
                // the proxy.
                if (!InScribeSubsystem.DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser))
                {
                    priorTranscriptionsViewModel.SearchResults = new ObservableCollection<TranscriptionViewModel>();
                    priorTranscriptionsViewModel.SelectedSearchResult = null;
                    priorTranscriptionsViewModel.StatusMessage = "Unable to Search Prior Transcriptions.";
                }
                else
                {
                    var searchResults = await proxy.PostCompanyUserTranscriptionSearchAsync(criteria, companyUser.TranscriptionsSearchURL, session.Token, jobCancellationToken);

                    IEnumerable<TranscriptionViewModel> searchResultViewModels = null;

                    if (searchResults != null)
                    {
                        // Entries without content are dropped, and so is the transcription
                        // belonging to the current job, so the job never lists itself as a prior
                        // transcription. The query is deferred and only runs when the
                        // ObservableCollection is built on the next line.
                        searchResultViewModels = searchResults.
                            Where<TranscriptionContainer>(i => (i.Content != null) && (i.Content.Id != this.job.TranscriptionID)).
                            Select<TranscriptionContainer, TranscriptionViewModel>(CreateTranscriptionViewModelFromTranscriptionContainer);

                        priorTranscriptionsViewModel.SearchResults = new ObservableCollection<TranscriptionViewModel>(searchResultViewModels);
                        // The first result is preselected, so view, correct and append have a
                        // target straight away. When the filtered list is empty, the selection is
                        // null.
                        priorTranscriptionsViewModel.SelectedSearchResult = priorTranscriptionsViewModel.SearchResults.FirstOrDefault();
                        priorTranscriptionsViewModel.StatusMessage = "Prior Transcriptions Found.";
                    }
                    else
                    {
                        priorTranscriptionsViewModel.SearchResults = new ObservableCollection<TranscriptionViewModel>();
                        priorTranscriptionsViewModel.SelectedSearchResult = null;
                        priorTranscriptionsViewModel.StatusMessage = "No Prior Transcriptions Found.";
                    } 
                }

                // This is reached only when no exception was thrown, including the company-user
                // failure path. A cancelled or failed search leaves IsSearchComplete unchanged.
                priorTranscriptionsViewModel.IsSearchComplete = true;
            }
            catch (OperationCanceledException)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "PriorTranscriptionSearch was cancelled.");
                priorTranscriptionsViewModel.StatusMessage = null;
                // Cancelling the search also cancels the wider operation token source. This stops
                // other work tied to the same operation.
                this.operationCancellationTokenSource.Cancel();
            }
            catch (Exception e)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "PriorTranscriptionSearch Failed: {0}", e);
                priorTranscriptionsViewModel.StatusMessage = "Unable to Search Prior Transcriptions.";
            }
            finally
            {
                priorTranscriptionsViewModel.IsSearching = false;
            }
        }

        /// <summary>
        /// Previews the selected prior transcription. With no selection it does nothing and leaves
        /// the status message unchanged. Printing is allowed only when the job's pool settings say
        /// so; a null CanPrint counts as false.
        /// </summary>
        async Task ViewPriorTranscription()
        {
            InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Start, 0, "viewFunction");

            try
            {
                if (priorTranscriptionsViewModel.SelectedSearchResult != null)
                {
                    bool result = await InScribeSubsystem.ViewPriorTranscriptionPreviewAsync(
                        priorTranscriptionsViewModel.ViewWithTemplate,
                        priorTranscriptionsViewModel.SelectedSearchResult.PreviewURL,
                        priorTranscriptionsViewModel.SelectedSearchResult.ContentVersionFormatURL,
                        proxy,
                        session,
                        sessionCancellationToken,
                        priorTranscriptionsViewModel.ViewInNewWindow,
                        job.PoolSettings.CanPrint.GetValueOrDefault());

                    if (result)
                    {
                        priorTranscriptionsViewModel.StatusMessage = InScribeSubsystem.LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshComplete;
                    }
                    else
                    {
                        priorTranscriptionsViewModel.StatusMessage = InScribeSubsystem.LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshFailed;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "ViewPriorTranscription was cancelled.");
                this.operationCancellationTokenSource.Cancel();
            }
            catch (Exception e)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "PriorTranscriptionSearch Failed: {0}", e);
                priorTranscriptionsViewModel.StatusMessage = InScribeSubsystem.LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshFailed;
            }
            finally
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Checks out the selected prior transcription as a correction job, downloads it, and makes
        /// it the active job. It runs as a tracked operation. If the operation cannot be started,
        /// nothing else happens.
        /// </summary>
        async Task StartCorrectTranscription()
        {
            var op = new Operation() { Description = "Starting Retrieve and Correct..."};
            
            try
            {
                await InScribeSubsystem.OperationSubsystem.StartOperationAsync(op, sessionCancellationToken);
            }
            catch (Exception e)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "Start Retrieve and Correct operation failed: {0}", e);
                priorTranscriptionsViewModel.StatusMessage = "Unable to Start Retrieve and Correct.";
                return;
            }

            bool operationStatusSet = false;
            bool wasOperationCanceled = false;

            try
            {
                // IsDone is set before the validation checks. An early return for a missing ID
                // still marks the view model as done, but no status message is shown.
                priorTranscriptionsViewModel.IsDone = true;


                var correctionTranscription = priorTranscriptionsViewModel.SelectedSearchResult;


                if (!job.TranscriptionID.HasValue)
                {
                    InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "CorrectJob failed, transcription is was null.");
                    return;
                }

                if ((correctionTranscription == null) || (!correctionTranscription.TranscriptionId.HasValue))
                {
                    InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "CorrectJob failed, correctionTranscription was null.");
                    return;
                }


                // The current job is deactivated before the checkout. The loaded-job list gathered
                // next is sent along with the checkout request.
                await InScribeSubsystem.JobSubsystem.DeactivateJobAsync(sessionCancellationToken);


                // Only loaded jobs that have a remote ID are included. Local-only jobs have no key
                // to report.
                List<Uri> loadedFileKeys = InScribeSubsystem.JobSubsystem.GetLoadedJobs().
                    Where<Solridex.InScribe.Subsystems.Job.Job>(i => i.RemoteId != null).
                    Select<Solridex.InScribe.Subsystems.Job.Job, Uri>(i => i.RemoteId).
                    ToList<Uri>();

                Checkout checkout = ModelFactory.CreateCheckout(
                    loadedFileKeys,
                    this.job.Client,
                    correctionTranscription.TranscriptionId.Value,
                    this.job.TranscriptionID.Value);

                CompanyUser companyUser;
                if (!InScribeSubsystem.DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser))
                {
                    throw new InvalidOperationException("Unable to get session user");
                }

                WorkItemContainer correctionJobContainer = await this.InScribeSubsystem.GetProxy().CheckoutWorkItemAsync(
                    checkout,
                    companyUser.CheckoutWorkItemsURL,
                    session.Token,
                    this.sessionCancellationToken);

                if (correctionJobContainer == null)
                {
                    throw new InvalidOperationException("Unable to get correction job");
                }

                Solridex.InScribe.Subsystems.Job.Job correctionJob = ModelFactory.CreateJobFromWorkItem(correctionJobContainer);


                // The progress bar is hidden again in the finally block, even if the download
                // throws or is cancelled. The percentage is reset to zero first so that old
                // progress does not show.
                this.InScribeSubsystem.MainWindowViewModel.IsProgressActive = true;
                try
                {


                    this.InScribeSubsystem.MainWindowViewModel.ProgressPercent = 0.0;
                    TransferSubsystem.TransferProgressDelegate progressDelegate = new TransferSubsystem.TransferProgressDelegate(this.ProgressMethod);

                    await InScribeSubsystem.TransferSubsystem.DownloadJobAsync(correctionJob, progressDelegate, sessionCancellationToken);

                }
                finally
                {
                    this.InScribeSubsystem.MainWindowViewModel.IsProgressActive = false;
                }


                // The job is added only after its download finishes, and only then activated. A
                // failed download leaves the job list and the active job unchanged.
                await InScribeSubsystem.JobSubsystem.AddJobAsync(correctionJob, sessionCancellationToken);

                await InScribeSubsystem.JobSubsystem.ActivateJobAsync(correctionJob, sessionCancellationToken);


                // This is set only when every step succeeded. It decides which final status the
                // operation reports.
                operationStatusSet = true;
            }
            catch (OperationCanceledException)
            {
                wasOperationCanceled = true;
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "CorrectTranscription was cancelled.");
                priorTranscriptionsViewModel.StatusMessage = null;
                this.operationCancellationTokenSource.Cancel();
            }
            catch (Exception e)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "Correct Transcription Failed: {0}", e);
                priorTranscriptionsViewModel.StatusMessage = "Unable to Correct Transcription.";
            }

            // Closing the operation is kept outside the main try, so it runs after both success
            // and failure. On cancellation no status text is written, but the operation is still
            // completed. Errors raised while closing are only logged.
            try
            {
                if (operationStatusSet)
                {
                    InScribeSubsystem.OperationSubsystem.UpdateOperationStatus(op, "Retrieve and Correct Completed");
                }
                else if (!wasOperationCanceled)
                {
                    InScribeSubsystem.OperationSubsystem.UpdateOperationStatus(op, "Unable to Correct Transcription.");
                }
                await InScribeSubsystem.OperationSubsystem.CompleteOperationAsync(op);
            }
            catch (Exception e)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "Complete Retrieve and Correct operation failed: {0}", e);
            }

        }

        /// <summary>
        /// Links the selected transcription to the current job as an appended document. The link is
        /// only recorded on the job; nothing is sent here. A null selection throws, and that error
        /// is caught by the general handler below.
        /// </summary>
        void StartAppendTranscription()
        {
            try
            {
                job.AppendTranscriptionID = priorTranscriptionsViewModel.SelectedSearchResult.TranscriptionId;
                priorTranscriptionsViewModel.IsJobAppended = true;
            }
            catch (OperationCanceledException)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "AppendTranscription was cancelled.");
                this.operationCancellationTokenSource.Cancel();
            }
            catch (Exception e)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "Correct Transcription Failed: {0}", e);
                priorTranscriptionsViewModel.StatusMessage = "Unable to Correct Transcription.";
            }
        }

        /// <summary>
        /// Removes the appended-document link from the current job and clears the appended flag.
        /// </summary>
        void StartUnappendTranscription()
        {
            try
            {
                job.AppendTranscriptionID = null;
                priorTranscriptionsViewModel.IsJobAppended = false;
            }
            catch (OperationCanceledException)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "UnappendTranscripiton was cancelled.");
                this.operationCancellationTokenSource.Cancel();
            }
            catch (Exception e)
            {
                InScribeSubsystem.traceSource.TraceEvent(TraceEventType.Warning, 0, "Correct Transcription Failed: {0}", e);
                priorTranscriptionsViewModel.StatusMessage = "Unable to Correct Transcription.";
            }
        }

        /// <summary>
        /// Keeps the availability flags in step with the job. When the job loses its author or
        /// document type, the matching filter toggle is turned off as well, so a later search
        /// cannot filter on a value the job no longer has.
        /// </summary>
        void onJobSubsystemSinkJobChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DocumentType")
            {
                if (hasDocumentTypeFunction())
                {
                    priorTranscriptionsViewModel.HasDocumentType = true;
                }
                else
                {
                    priorTranscriptionsViewModel.HasDocumentType = false;
                    priorTranscriptionsViewModel.ByDocumentType = false;
                }
            }
            else if (e.PropertyName == "Author")
            {
                if (hasAuthorFunction())
                {
                    priorTranscriptionsViewModel.HasAuthor = true;
                }
                else
                {
                    priorTranscriptionsViewModel.HasAuthor = false;
                    priorTranscriptionsViewModel.ByAuthor = false;
                }
            }
        }

        /// <summary>
        /// Responds only to changes in the patient's name or code, since these are the two values
        /// the patient filter can use. When no patient value remains, the toggle is cleared along
        /// with the availability flag.
        /// </summary>
        void onJobSubsystemSinkJobPatientChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "FullName") || (e.PropertyName == "Code"))
            {
                if (hasPatientFunction())
                {
                    priorTranscriptionsViewModel.HasPatient = true;
                }
                else
                {
                    priorTranscriptionsViewModel.HasPatient = false;
                    priorTranscriptionsViewModel.ByPatient = false;
                }
            }
        }
        #endregion
    }

}
