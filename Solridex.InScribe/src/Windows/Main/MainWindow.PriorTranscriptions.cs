using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using System.Threading;

using Solridex.InScribe.Subsystems.Operation;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
using CompanyUserSettings = Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings;
using Solridex.InScribe.Subsystems.Job;
using Session = Solridex.InScribe.Subsystems.Session.Session;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.ShadowSync.Model;
using Patient = Solridex.ShadowSync.Model.Patient;
using Solridex.InScribe.Windows.PriorTranscriptions;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The prior transcriptions window's work, as MainWindow.Handlers.TemplatesDocumentTypeAndPriors wires it to the window's commands:
    /// the window shown for the job, search, view, retrieve and correct, append and unappend.
    /// </summary>
    public partial class MainWindow
    {
        #region methods

        /// <summary>
        /// Shows the prior transcriptions window for the job and runs the first search as it opens.
        /// While it is open, the job's and its patient's changes reach the window's filters.
        /// </summary>
        async Task ShowPriorTranscriptionsForJobAsync(PriorTranscriptionsViewModel priorTranscriptionsViewModel, PriorTranscriptionsSettings priorTranscriptionsSettings,
            Func<Task> searchFunction, Job job, PropertyChangedEventHandler jobChanged, PropertyChangedEventHandler jobPatientChanged, CancellationToken jobCancellationToken)
        {
            try
            {
                // The patient is kept, so that the handler is taken off the one it was put on;
                // a job without a patient is shown too.
                var patient = job.Patient;
                job.PropertyChanged += jobChanged;
                if (patient != null)
                {
                    patient.PropertyChanged += jobPatientChanged;
                }

                try
                {
                    // Show the the prior transcriptions; the first search runs while the window
                    // is open.
                    Task showTask = this.ShowPriorTranscriptionsAsync(priorTranscriptionsViewModel, priorTranscriptionsSettings, jobCancellationToken);
                    await searchFunction();
                    await showTask;
                }
                finally
                {
                    // Remove handlers for ourself
                    job.PropertyChanged -= jobChanged;
                    if (patient != null)
                    {
                        patient.PropertyChanged -= jobPatientChanged;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "ViewPriorTranscription was cancelled.");
                throw;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "View Prior Transcription Failed: {0}", ex);
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewPriorError);
            }
        }

        /// <summary>
        /// Builds search criteria from the current job and posts them to the company user's
        /// transcription search URL. The client is always part of the criteria; author, document
        /// type and patient are added only when their toggles are on. IsSearching is cleared in the
        /// finally block, so the busy state ends on success, cancellation and failure alike.
        /// </summary>
        async Task SearchPriorTranscriptionsAsync(PriorTranscriptionsSettings priorTranscriptionsSettings, CompanyUserSettings companyUserSettings,
            IProxy proxy, Func<bool> hasPatientFunction, Func<bool> hasAuthorFunction, Func<bool> hasDocumentTypeFunction,
            PriorTranscriptionsViewModel priorTranscriptionsViewModel, Job job, CancellationToken jobCancellationToken)
        {
            priorTranscriptionsViewModel.IsSearching = true;


            try
            {
                Session session = this.SessionSubsystem.GetCurrentSession();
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
                if (!this.DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser))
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
                            Where<TranscriptionContainer>(i => (i.Content != null) && (i.Content.Id != job.TranscriptionID)).
                            Select<TranscriptionContainer, TranscriptionViewModel>(i => ViewModelFactory.CreateTranscriptionViewModel(i, MainWindowViewModel.ShowDocumentTypesByDescription));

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
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "PriorTranscriptionSearch was cancelled.");
                priorTranscriptionsViewModel.StatusMessage = null;
            }
            catch (Exception e)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "PriorTranscriptionSearch Failed: {0}", e);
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
        /// so; a null CanPrint counts as false. The outcome is told in the main window's status,
        /// as the window's command passes the selection and not the window's view model.
        /// </summary>
        async Task ViewPriorTranscriptionAsync(TranscriptionViewModel selectedSearchResult, Job job, IProxy proxy,
            bool viewInNewWindow, bool viewWithTemplate, CancellationToken jobCancellationToken)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "viewFunction");

            try
            {
                if (selectedSearchResult != null)
                {
                    bool result = await this.ViewPriorTranscriptionPreviewAsync(
                        viewWithTemplate,
                        selectedSearchResult.PreviewURL,
                        selectedSearchResult.ContentVersionFormatURL,
                        proxy,
                        this.SessionSubsystem.GetCurrentSession(),
                        jobCancellationToken,
                        viewInNewWindow,
                        job.PoolSettings.CanPrint.GetValueOrDefault());

                    if (result)
                    {
                        this.OperationSubsystem.UpdateStatus(this.LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshComplete);
                    }
                    else
                    {
                        this.OperationSubsystem.UpdateStatus(this.LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshFailed);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "ViewPriorTranscription was cancelled.");
            }
            catch (Exception e)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "PriorTranscriptionSearch Failed: {0}", e);
                this.OperationSubsystem.UpdateStatus(this.LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshFailed);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Checks out the selected prior transcription as a correction job, downloads it, and makes
        /// it the active job. It runs as a tracked operation. If the operation cannot be started,
        /// nothing else happens. True when the correction job is the active job; the window's
        /// command then closes the window.
        /// </summary>
        async Task<bool> CorrectPriorTranscriptionAsync(TranscriptionViewModel correctionTranscription, Job job, IProxy proxy,
            Session session, CancellationToken cancellationToken)
        {
            var op = new Operation() { Description = "Starting Retrieve and Correct..."};
            
            try
            {
                await this.OperationSubsystem.StartOperationAsync(op, cancellationToken);
            }
            catch (Exception e)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Start Retrieve and Correct operation failed: {0}", e);
                this.OperationSubsystem.UpdateStatus("Unable to Start Retrieve and Correct.");
                return false;
            }

            bool operationStatusSet = false;
            bool wasOperationCanceled = false;

            try
            {
                if (!job.TranscriptionID.HasValue)
                {
                    this.traceSource.TraceEvent(TraceEventType.Warning, 0, "CorrectJob failed, transcription is was null.");
                    return false;
                }

                if ((correctionTranscription == null) || (!correctionTranscription.TranscriptionId.HasValue))
                {
                    this.traceSource.TraceEvent(TraceEventType.Warning, 0, "CorrectJob failed, correctionTranscription was null.");
                    return false;
                }


                // The current job is deactivated before the checkout. The loaded-job list gathered
                // next is sent along with the checkout request.
                await this.JobSubsystem.DeactivateJobAsync(cancellationToken);


                // Only loaded jobs that have a remote ID are included. Local-only jobs have no key
                // to report.
                List<Uri> loadedFileKeys = this.JobSubsystem.GetLoadedJobs().
                    Where<Solridex.InScribe.Subsystems.Job.Job>(i => i.RemoteId != null).
                    Select<Solridex.InScribe.Subsystems.Job.Job, Uri>(i => i.RemoteId).
                    ToList<Uri>();

                Checkout checkout = ModelFactory.CreateCheckout(
                    loadedFileKeys,
                    job.Client,
                    correctionTranscription.TranscriptionId.Value,
                    job.TranscriptionID.Value);

                CompanyUser companyUser;
                if (!this.DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser))
                {
                    throw new InvalidOperationException("Unable to get session user");
                }

                WorkItemContainer correctionJobContainer = await proxy.CheckoutWorkItemAsync(
                    checkout,
                    companyUser.CheckoutWorkItemsURL,
                    session.Token,
                    cancellationToken);

                if (correctionJobContainer == null)
                {
                    throw new InvalidOperationException("Unable to get correction job");
                }

                Solridex.InScribe.Subsystems.Job.Job correctionJob = ModelFactory.CreateJobFromWorkItem(correctionJobContainer);


                // The progress bar is hidden again in the finally block, even if the download
                // throws or is cancelled. The percentage is reset to zero first so that old
                // progress does not show.
                this.MainWindowViewModel.IsProgressActive = true;
                try
                {


                    this.MainWindowViewModel.ProgressPercent = 0.0;
                    // The progress shows as the downloads' progress does.
                    TransferSubsystem.TransferProgressDelegate progressDelegate = new TransferSubsystem.TransferProgressDelegate(
                        (transferredBytes, totalBytes) => ((ITransferSubsystemSink)this).DownloadProgressUpdate(correctionJob, transferredBytes, totalBytes));

                    await this.TransferSubsystem.DownloadJobAsync(correctionJob, progressDelegate, cancellationToken);

                }
                finally
                {
                    this.MainWindowViewModel.IsProgressActive = false;
                }


                // The job is added only after its download finishes, and only then activated. A
                // failed download leaves the job list and the active job unchanged.
                await this.JobSubsystem.AddJobAsync(correctionJob, cancellationToken);

                await this.JobSubsystem.ActivateJobAsync(correctionJob, cancellationToken);


                // This is set only when every step succeeded. It decides which final status the
                // operation reports.
                operationStatusSet = true;
            }
            catch (OperationCanceledException)
            {
                wasOperationCanceled = true;
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "CorrectTranscription was cancelled.");
            }
            catch (Exception e)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Correct Transcription Failed: {0}", e);
            }
            finally
            {
                // Closing the operation runs after success, failure and the early returns alike,
                // so the operation never stays open. On cancellation no status text is written,
                // but the operation is still completed. Errors raised while closing are only
                // logged.
                try
                {
                    if (operationStatusSet)
                    {
                        this.OperationSubsystem.UpdateOperationStatus(op, "Retrieve and Correct Completed");
                    }
                    else if (!wasOperationCanceled)
                    {
                        this.OperationSubsystem.UpdateOperationStatus(op, "Unable to Correct Transcription.");
                    }
                    await this.OperationSubsystem.CompleteOperationAsync(op);
                }
                catch (Exception e)
                {
                    this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Complete Retrieve and Correct operation failed: {0}", e);
                }
            }

            return operationStatusSet;
        }

        /// <summary>
        /// Links the selected transcription to the current job as an appended document. The link is
        /// only recorded on the job; nothing is sent here. A null selection throws, and that error
        /// is caught by the general handler below. The window's appended flag follows the job's
        /// change (MainWindow.Handlers.TemplatesDocumentTypeAndPriors's jobChanged).
        /// </summary>
        void AppendPriorTranscription(TranscriptionViewModel selectedSearchResult, Job job)
        {
            try
            {
                job.AppendTranscriptionID = selectedSearchResult.TranscriptionId;
            }
            catch (OperationCanceledException)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "AppendTranscription was cancelled.");
            }
            catch (Exception e)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Correct Transcription Failed: {0}", e);
                this.OperationSubsystem.UpdateStatus("Unable to Correct Transcription.");
            }
        }

        /// <summary>
        /// Removes the appended-document link from the current job; the appended flag follows the
        /// job's change.
        /// </summary>
        void UnappendPriorTranscription(TranscriptionViewModel selectedSearchResult, Job job)
        {
            try
            {
                job.AppendTranscriptionID = null;
            }
            catch (OperationCanceledException)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "UnappendTranscripiton was cancelled.");
            }
            catch (Exception e)
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Correct Transcription Failed: {0}", e);
                this.OperationSubsystem.UpdateStatus("Unable to Correct Transcription.");
            }
        }

        /// <summary>
        /// Keeps the availability flags in step with the job. When the job loses its author or
        /// document type, the matching filter toggle is turned off as well, so a later search
        /// cannot filter on a value the job no longer has.
        /// </summary>
        void onJobSubsystemSinkJobChanged(PriorTranscriptionsViewModel priorTranscriptionsViewModel, Func<bool> hasAuthorFunction,
            Func<bool> hasDocumentTypeFunction, PropertyChangedEventArgs e)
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

#if OLDER_PATIENT_FILTER_HANDLER
        // Repeats MainWindow.Handlers.TemplatesDocumentTypeAndPriors's jobPatientChanged, which the window is shown with; kept out of
        // the build.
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
#endif
        #endregion
    }

}
