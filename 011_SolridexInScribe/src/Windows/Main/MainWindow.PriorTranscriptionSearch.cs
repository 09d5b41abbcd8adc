using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.PriorTranscriptions;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The prior transcriptions window's work (MainWindow.3 wires it to the window's commands):
    /// search, view, retrieve and correct, append and unappend. The older bodies are in
    /// MainWindow.PriorTranscriptions.cs, which is left out of the build.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Shows the prior transcriptions window for the job: the job's author, document type and
        /// patient changes follow into the window's filters while it is open, and the first
        /// search runs as it opens.
        /// </summary>
        private async Task ShowPriorTranscriptionsForJobAsync(PriorTranscriptionsViewModel priorTranscriptionsViewModel,
            PriorTranscriptionsSettings priorTranscriptionsSettings, Func<Task> searchFunction, Job job,
            PropertyChangedEventHandler jobChanged, PropertyChangedEventHandler jobPatientChanged, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ShowPriorTranscriptionsForJobAsync");
            Patient patient = job.Patient;
            job.PropertyChanged += jobChanged;
            if (patient != null)
            {
                patient.PropertyChanged += jobPatientChanged;
            }

            try
            {
                Task showTask = this.ShowPriorTranscriptionsAsync(priorTranscriptionsViewModel, priorTranscriptionsSettings, cancellationToken);
                await searchFunction();
                await showTask;
            }
            finally
            {
                job.PropertyChanged -= jobChanged;
                if (patient != null)
                {
                    patient.PropertyChanged -= jobPatientChanged;
                }

                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Searches the company user's transcriptions of the job's client, narrowed to the job's
        /// author, document type and patient as the window's toggles ask (the patient by code,
        /// else by full name). The job's own transcription and entries without content are left
        /// out; the first result is selected. IsSearching is cleared on every path.
        /// </summary>
        private async Task SearchPriorTranscriptionsAsync(PriorTranscriptionsSettings priorTranscriptionsSettings,
            CompanyUserSettings companyUserSettings, IProxy proxy, Func<bool> hasPatientFunction, Func<bool> hasAuthorFunction,
            Func<bool> hasDocumentTypeFunction, PriorTranscriptionsViewModel priorTranscriptionsViewModel, Job job,
            CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SearchPriorTranscriptionsAsync");
            priorTranscriptionsViewModel.IsSearching = true;
            try
            {
                // A filter the job can no longer serve is turned off, so the search never narrows
                // on a value the job lacks.
                priorTranscriptionsViewModel.HasAuthor = hasAuthorFunction();
                priorTranscriptionsViewModel.HasDocumentType = hasDocumentTypeFunction();
                priorTranscriptionsViewModel.HasPatient = hasPatientFunction();

                var criteria = new Solridex.ShadowSync.Model.TranscriptionSearch { Client = job.Client };

                if (priorTranscriptionsViewModel.ByAuthor && priorTranscriptionsViewModel.HasAuthor)
                {
                    criteria.Clinician = job.Author;
                }

                if (priorTranscriptionsViewModel.ByDocumentType && priorTranscriptionsViewModel.HasDocumentType)
                {
                    criteria.WorkType = job.DocumentType;
                }

                priorTranscriptionsViewModel.IsFilteredByPatient = false;
                if (priorTranscriptionsViewModel.ByPatient && priorTranscriptionsViewModel.HasPatient)
                {
                    var patient = new Solridex.ShadowSync.Model.Patient { Name = new Solridex.ShadowSync.Model.NameConstruct() };
                    // The code wins; the full name is sent only for a patient without one.
                    if (string.IsNullOrWhiteSpace(job.Patient.Code))
                    {
                        patient.Name.FullName = job.Patient.FullName;
                    }
                    else
                    {
                        patient.Code = job.Patient.Code;
                    }

                    criteria.Patient = patient;
                    priorTranscriptionsViewModel.IsFilteredByPatient = true;
                }

                Session session = SessionSubsystem.GetCurrentSession();
                CompanyUser companyUser;
                if (session == null || !DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser) || companyUser.TranscriptionsSearchURL == null)
                {
                    priorTranscriptionsViewModel.SearchResults = new ObservableCollection<TranscriptionViewModel>();
                    priorTranscriptionsViewModel.SelectedSearchResult = null;
                    priorTranscriptionsViewModel.StatusMessage = "Unable to Search Prior Transcriptions.";
                    return;
                }

                IEnumerable<TranscriptionContainer> searchResults = await proxy.PostCompanyUserTranscriptionSearchAsync(
                    criteria, companyUser.TranscriptionsSearchURL, session.Token, cancellationToken);

                bool showDocumentTypesByDescription = MainWindowViewModel.ShowDocumentTypesByDescription;
                List<TranscriptionViewModel> results = (searchResults ?? Enumerable.Empty<TranscriptionContainer>())
                    .Where(i => i.Content != null && i.Content.Id != job.TranscriptionID)
                    .Select(i => ViewModelFactory.CreateTranscriptionViewModel(i, showDocumentTypesByDescription))
                    .ToList();

                priorTranscriptionsViewModel.SearchResults = new ObservableCollection<TranscriptionViewModel>(results);
                priorTranscriptionsViewModel.SelectedSearchResult = results.FirstOrDefault();
                priorTranscriptionsViewModel.StatusMessage = results.Count > 0
                    ? "Prior Transcriptions Found."
                    : "No Prior Transcriptions Found.";
                priorTranscriptionsViewModel.IsSearchComplete = true;
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "SearchPriorTranscriptionsAsync was cancelled.");
                priorTranscriptionsViewModel.StatusMessage = null;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "SearchPriorTranscriptionsAsync failed: {0}", ex);
                priorTranscriptionsViewModel.StatusMessage = "Unable to Search Prior Transcriptions.";
            }
            finally
            {
                priorTranscriptionsViewModel.IsSearching = false;
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Previews the chosen prior transcription, with its template or as its content; printing
        /// only where the job's pool allows it. Nothing happens without a selection.
        /// </summary>
        private async Task<bool> ViewPriorTranscriptionAsync(TranscriptionViewModel transcription, Job job, IProxy proxy,
            bool viewInNewWindow, bool viewWithTemplate, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ViewPriorTranscriptionAsync");
            try
            {
                Session session = SessionSubsystem.GetCurrentSession();
                if (transcription == null || session == null)
                {
                    return false;
                }

                bool canPrint = job.PoolSettings != null && job.PoolSettings.CanPrint.GetValueOrDefault();
                return await this.ViewPriorTranscriptionPreviewAsync(viewWithTemplate, transcription.PreviewURL,
                    transcription.ContentVersionFormatURL, proxy, session, cancellationToken, viewInNewWindow, canPrint);
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "ViewPriorTranscriptionAsync was cancelled.");
                return false;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "ViewPriorTranscriptionAsync failed: {0}", ex);
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshFailed);
                return false;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Retrieve and correct: the chosen transcription is checked out as a correction of the
        /// job's transcription, downloaded, added and made the current job, the job it replaces
        /// being deactivated first. True when the correction job is active.
        /// </summary>
        private async Task<bool> CorrectPriorTranscriptionAsync(TranscriptionViewModel transcription, Job job, IProxy proxy,
            Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CorrectPriorTranscriptionAsync");
            var operation = new Operation { Description = "Starting Retrieve and Correct..." };
            try
            {
                await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "Retrieve and Correct could not start: {0}", ex);
                traceSource.TraceEvent(TraceEventType.Stop, 0);
                return false;
            }

            try
            {
                if (!job.TranscriptionID.HasValue || transcription == null || !transcription.TranscriptionId.HasValue)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Unable to Correct Transcription.");
                    return false;
                }

                CompanyUser companyUser;
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser))
                {
                    throw new InvalidOperationException("Unable to get session user");
                }

                await JobSubsystem.DeactivateJobAsync(cancellationToken);

                // Only jobs the service knows (a remote id) are reported as already local.
                List<Uri> loadedJobs = JobSubsystem.GetLoadedJobs().Where(i => i.RemoteId != null).Select(i => i.RemoteId).ToList();
                var checkout = ModelFactory.CreateCheckout(loadedJobs, job.Client, transcription.TranscriptionId.Value, job.TranscriptionID.Value);

                WorkItemContainer correctionContainer = await proxy.CheckoutWorkItemAsync(checkout, companyUser.CheckoutWorkItemsURL, session.Token, cancellationToken);
                if (correctionContainer == null)
                {
                    throw new InvalidOperationException("Unable to get correction job");
                }

                Job correctionJob = ModelFactory.CreateJobFromWorkItem(correctionContainer);

                MainWindowViewModel.ProgressPercent = 0.0;
                MainWindowViewModel.IsProgressActive = true;
                try
                {
                    await TransferSubsystem.DownloadJobAsync(correctionJob,
                        (transferredBytes, totalBytes) => MainWindowViewModel.ProgressPercent = totalBytes > 0 ? (double)transferredBytes / totalBytes : 0.0,
                        cancellationToken);
                }
                finally
                {
                    MainWindowViewModel.ProgressPercent = 0.0;
                    MainWindowViewModel.IsProgressActive = false;
                }

                await JobSubsystem.AddJobAsync(correctionJob, cancellationToken);
                await JobSubsystem.ActivateJobAsync(correctionJob, cancellationToken);

                OperationSubsystem.UpdateOperationStatus(operation, "Retrieve and Correct Completed");
                return true;
            }
            catch (OperationCanceledException)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "CorrectPriorTranscriptionAsync was cancelled.");
                return false;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "CorrectPriorTranscriptionAsync failed: {0}", ex);
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Correct Transcription.");
                return false;
            }
            finally
            {
                await OperationSubsystem.CompleteOperationAsync(operation);
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The chosen transcription is appended to the job's document on upload; only the job
        /// records it. No selection leaves the job as it is.
        /// </summary>
        private void AppendPriorTranscription(TranscriptionViewModel transcription, Job job)
        {
            if (transcription == null || !transcription.TranscriptionId.HasValue)
            {
                return;
            }

            job.AppendTranscriptionID = transcription.TranscriptionId;
        }

        /// <summary>
        /// Drops the job's appended transcription, whichever it was.
        /// </summary>
        private void UnappendPriorTranscription(TranscriptionViewModel transcription, Job job)
        {
            job.AppendTranscriptionID = null;
        }
    }
}
