/*
 * Runs two problem-list operations for the main window: an interactive edit that opens a
 * problem-list window, and a direct insert that puts the patient's whole problem list into the
 * transcription. Both look up the job's client in the local database and search the service for
 * the patient. When the search returns nothing they create the patient remotely from the job's
 * patient data, then load the patient's problem-list categories from the patient's problem-list
 * URL. The edit path attaches select, select-all, edit-patient and save closures to a
 * ProblemListViewModel; these closures share the proxy, session and job cancellation token. Both
 * paths report their outcome through OperationSubsystem status updates, pass cancellations through
 * unchanged, and rethrow other failures after recording an error status.
 */
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Demographics;
using Solridex.InScribe.Windows.ProblemList;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.WpfPatterns.Commands;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml.
    /// </summary>
    public partial class MainWindow
                         : IEditorSink, IFootPedalSubsystemSink,
                           ISessionSubsystemSink, IConnectionSettingsSubsystemSink, IJumpSubsystemSink,
                           IAudioPlayerSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink,
                           IJobSubsystemSink, IOperationSubsystemSink, IHotKeySubsystemSink
    {
        /// <summary>
        /// Runs the interactive edit in a fixed order: load settings, build the view model and its
        /// commands, find or create the patient, and show the window until it closes. It then saves
        /// the checkbox settings and, if the window reports success, either offers job invalidation
        /// or records an updated status. Possible statuses are ProbListUpdated,
        /// ProbListInvalidated, ProbListInvalidateCancelled, ProbListCancelled and ProbListError.
        /// </summary>
        private async Task OnEditProblemListAsync(Session session,
                                                  Job job,
                                                  Boolean isJobDone,
                                                  String patientId,
                                                  Operation operation)
        {
            var proxy = this.GetProxy();
            // This source is not linked to the job or session tokens. Command closures cancel it
            // when they catch a cancellation, and the check after the window closes turns that
            // into a cancellation of the whole edit.
            var operationCancellationTokenSource = new CancellationTokenSource();
            var operationCancellationToken = operationCancellationTokenSource.Token;
            var jobCancellationToken = this.GetJobCancellationToken();
            // The session token, not the job token, is passed to the deactivate, invalidate and
            // activate-next steps at the end of the method.
            var sessionCancellationToken = this.GetSessionCancellationToken();

            // Cancelled once the problem-list window has closed, so a patient-details dialog
            // opened from it that is still awaiting is cancelled too.
            var editPatientCancellationTokenSource = new CancellationTokenSource();
            try
            {
                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                CompanyUserSettings companyUserSettings;
                // Missing company user settings throw before anything is shown; the outer catch
                // records ProbListError and rethrows.
                if (!DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out companyUserSettings))
                {
                    throw new InvalidOperationException("Company user settings not found.");
                }

                // The search uses the job patient's code, which is null when the job has no
                // patient.
                var patientSearch = ModelFactory.CreatePatientSearch(job.Patient?.Code, null, null, null, null);

                // Unset nullable settings become false through GetValueOrDefault; whatever the
                // user leaves checked is written back to the user settings after the window
                // closes.
                var viewModel = new ProblemListViewModel
                {
                    ClientId = $"{job.Client.ToString()}",
                    AutoInvalidate = userSettings.ProblemListSettings.AutomaticallyInvalidate.GetValueOrDefault(),
                    AutoSpellCheck = userSettings.ProblemListSettings.AutomaticallySpellCheck.GetValueOrDefault(),
                    ShortcutKeys = MainWindowViewModel.ShortcutKeys,
                    ZoomLevels = MainWindowViewModel.ZoomLevels
                };


                // Each command closure catches its own failures and reports them through
                // StatusMessage, so a failed action leaves the window usable. Only
                // OperationCanceledException additionally cancels the operation token, which
                // aborts the edit after the window returns.
                Func<Task> selectFunction = async () =>
                                            {
                                                try
                                                {
                                                    await InsertPatientProblemIntoTranscriptionAsync(viewModel.CurrentProblem);
                                                    viewModel.StatusMessage = "Problem Inserted.";
                                                }
                                                catch (OperationCanceledException)
                                                {
                                                    traceSource.TraceEvent(TraceEventType.Warning, 0, "selectFunction was cancelled.");

                                                    viewModel.StatusMessage = null;
                                                    operationCancellationTokenSource.Cancel();
                                                }
                                                catch (Exception ex)
                                                {
                                                    traceSource.TraceEvent(TraceEventType.Warning, 0, "SelectProblem failed: {0}", ex);

                                                    viewModel.StatusMessage = "Unable to Select Problem.";
                                                }
                                            };

                viewModel.SelectCommand = new ActionCommand(_ => selectFunction());

                Func<Task> selectAllFunction = async () =>
                                               {
                                                   try
                                                   {
                                                       // Inserts every entry currently held in the view
                                                       // model's PatientProblems collection, not a freshly
                                                       // fetched list.
                                                       await InsertPatientProblemsIntoTranscriptionAsync(viewModel.PatientProblems);

                                                       viewModel.StatusMessage = "Problem List Inserted.";
                                                   }
                                                   catch (OperationCanceledException)
                                                   {
                                                       traceSource.TraceEvent(TraceEventType.Warning, 0, "selectAllFunction was cancelled.");
                                                       viewModel.StatusMessage = null;
                                                       operationCancellationTokenSource.Cancel();
                                                   }
                                                   catch (Exception ex)
                                                   {
                                                       traceSource.TraceEvent(TraceEventType.Warning, 0, "SelectAllProblems failed: {0}", ex);
                                                       viewModel.StatusMessage = "Unable to Select Problem List.";
                                                       // Continue on unless the operation is cancelled.
                                                   }
                                               };
                viewModel.SelectAllCommand = new ActionCommand(_ => selectAllFunction());

                Func<Task> editPatientFunction = async () => {
                    try
                    {
                        // The linked token is cancelled when the job token is cancelled or when
                        // the problem-list window has closed and the edit-patient source is
                        // cancelled, whichever happens first.
                        var editPatientCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(jobCancellationToken,
                            editPatientCancellationTokenSource.Token).Token;
                        // FirstOrDefault yields null when no ProblemListWindow is currently owned
                        // by this window, and that value is passed on unchanged.
                        var problemListWindow = OwnedWindows.OfType<ProblemListWindow>().FirstOrDefault();

                        var patientDetailsViewModel = CreatePatientDetailsViewModel(job);

                        var editPatientWasSaved = await GetPatientDetailsAsync(patientDetailsViewModel, problemListWindow,
                            editPatientCancellationToken);

                        // When the dialog is dismissed without saving, the job is left untouched.
                        if (!editPatientWasSaved)
                        {
                            viewModel.StatusMessage = "Patient Update Cancelled.";
                            return;
                        }

                        // Copies the edited details onto the local job object; no service call is
                        // made here.
                        ModelPersistence.ApplyEditPatientViewModelToJob(patientDetailsViewModel, job);

                        viewModel.StatusMessage = "Patient Updated.";
                    }
                    catch (OperationCanceledException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "editPatientFunction was cancelled.");

                        viewModel.StatusMessage = null;
                        operationCancellationTokenSource.Cancel();
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "EditPatient failed: {0}", ex);

                        viewModel.StatusMessage = "Unable to Edit Patient.";
                        // Do not cancel the operation; the procedure continues despite the failure.
                    }
                };

                viewModel.EditPatientCommand = new ActionCommand(_ => editPatientFunction());

                // Uploads the problem list one category at a time. Categories without an Id are
                // first created remotely so they receive an Id and an edit-media URL, and then
                // every category's content is uploaded. For example, three categories with one new
                // one cause one create call and three uploads. If a call fails partway, earlier
                // uploads stay in place and the remaining ones are skipped.
                Func<Task> saveFunction = async () =>
                                          {
                                              try
                                              {
                                                  foreach (var problemViewModel in viewModel.PatientProblems)
                                                  {
                                                      if (problemViewModel.Id == null)
                                                      {
                                                          var problemListCategory = new Solridex.ShadowSync.Model.ProblemListCategory
                                                          {
                                                              Id = problemViewModel.CategoryId
                                                          };
                                                          var problemListCategoryContainer = await proxy.CreateClientPatientProblemListCategoryAsync(problemListCategory, viewModel.ProblemsURL, session.Token, jobCancellationToken);
                                                          problemViewModel.Id = problemListCategoryContainer.Id;
                                                          problemViewModel.ProblemURL = problemListCategoryContainer.EditMediaURL;
                                                      }

                                                      using (var memoryStream = new MemoryStream())
                                                      {
                                                          await problemViewModel.SaveDocumentAsync(memoryStream);
                                                          // Rewinding makes the upload read the saved document
                                                          // from its first byte rather than from the position
                                                          // where writing stopped.
                                                          memoryStream.Seek(0, SeekOrigin.Begin);

                                                          // The content is labelled as HTML with a charset of
                                                          // utf-8, the web name of Encoding.UTF8.
                                                          var mediaTypeHeaderValue = new MediaTypeHeaderValue("text/html")
                                                                                     {
                                                                                         CharSet = Encoding.UTF8.WebName
                                                                                     };
                                                          await proxy.UploadPatientProblemListCategoryContentAsync(memoryStream, mediaTypeHeaderValue, problemViewModel.ProblemURL, session.Token, jobCancellationToken);
                                                      }
                                                  }

                                                  viewModel.StatusMessage = "Problem List Updated.";
                                              }
                                              catch (OperationCanceledException)
                                              {
                                                  traceSource.TraceEvent(TraceEventType.Warning, 0, "SaveFunction was cancelled.");
                                                  viewModel.StatusMessage = null;
                                                  operationCancellationTokenSource.Cancel();
                                              }
                                              catch (Exception ex)
                                              {
                                                  traceSource.TraceEvent(TraceEventType.Warning, 0, "SaveProblemList failed: {0}", ex);
                                                  viewModel.StatusMessage = "Unable to Save Problem List.";
                                                  // Do not cancel the operation; the procedure continues despite the failure.
                                              }
                                          };

                viewModel.SaveCommand = new ActionCommand(_ => saveFunction());

                // Stays false when ShowProblemListAsync is never reached, and an exception raised
                // before that point skips the status logic below.
                var procedureSucceeded = false;
                try
                {
                    Client clientEntity;
                    // When the job has no client, or the client is missing from the local
                    // database, the method returns without showing the window or setting any
                    // status.
                    if (null == job.Client || !DatabaseSubsystem.TryGetClient(job.Client, out clientEntity))
                    {
                        return;
                    }

                    var patientContainers = await proxy.PostClientPatientsSearchAsync(patientSearch, clientEntity.PatientsSearchURL, session.Token, jobCancellationToken);

                    // Only the first search match is used. An empty result creates a new patient
                    // from the job's patient data.
                    var patientContainer = patientContainers.FirstOrDefault();

                    if (null == patientContainer)
                    {
                        var patient = ModelFactory.CreatePatient(job.Patient);

                        patientContainer = await proxy.CreateClientPatientAsync(patient, clientEntity.PatientsURL, session.Token, jobCancellationToken);
                    }

                    var problemsList = await this.RefreshPatientProblemListCategoriesAsync(patientContainer.ProblemListURL, job.Client, job.ClientURL, proxy, session, jobCancellationToken);

                    // Wrapping the loaded categories in an ObservableCollection lets the window
                    // see categories that are added or removed later.
                    viewModel.PatientProblems = new ObservableCollection<PatientProblemViewModel>(problemsList);
                    viewModel.ProblemsURL = patientContainer.ProblemListURL;
                    viewModel.PatientId = patientContainer.Id;

                    // The company user's editor URL takes precedence, and the settings subsystem's
                    // endpoint is used only when that URL is null.
                    var inScribeEditorURL = companyUserSettings.EditorURL ?? SettingsSubsystem.GetCKEditorEndpoint();

                    // Completes when the window closes. The returned flag selects the success or
                    // cancelled status below.
                    procedureSucceeded = await this.ShowProblemListAsync(viewModel, inScribeEditorURL, jobCancellationToken);

                    // The checkbox states are saved whether or not the window reported success.
                    userSettings.ProblemListSettings.AutomaticallySpellCheck = viewModel.AutoSpellCheck;
                    userSettings.ProblemListSettings.AutomaticallyInvalidate = viewModel.AutoInvalidate;

                    SettingsSubsystem.UpdateInScribeUserSettings(userSettings);

                    await SettingsSubsystem.SaveAsync();

                    // This cancellation runs only on the normal path; a cancellation caught below
                    // skips it.
                    editPatientCancellationTokenSource.Cancel();
                }
                catch (OperationCanceledException)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "ProblemList was cancelled");
                    operationCancellationTokenSource.Cancel();
                    throw;
                }

                // Raises the cancellations that command closures caught while the window was open;
                // the outer handler rethrows them as they are.
                operationCancellationToken.ThrowIfCancellationRequested();

                if (procedureSucceeded)
                {
                    if (viewModel.AutoInvalidate)
                    {
                        // The default button is No, so pressing Enter does not invalidate the job.
                        var questionResult = MessageBox.Show(LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInvalidateMessage,
                                                             LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInvalidateCaption,
                                                             MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No);

                        if (questionResult == MessageBoxResult.Yes)
                        {
                            try
                            {
                                // The next active job is looked up before the current one is
                                // deactivated and invalidated, and it is activated afterwards only
                                // if one exists.
                                var nextJob = GetNextActiveJob(job);

                                await JobSubsystem.DeactivateJobAsync(sessionCancellationToken);
                                await InvalidateJobAsync(job, sessionCancellationToken);

                                if (nextJob != null)
                                {
                                    await JobSubsystem.ActivateJobAsync(nextJob, sessionCancellationToken);
                                }

                                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInvalidated);
                            }
                            catch (OperationCanceledException)
                            {
                                traceSource.TraceEvent(TraceEventType.Warning, 0, "Invalidate was cancelled");
                                operationCancellationTokenSource.Cancel();
                                throw;
                            }
                        }
                        else
                        {
                            // Declining invalidation still counts as a completed edit, recorded
                            // with its own status.
                            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInvalidateCancelled);
                        }
                    }
                    else
                    {
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListUpdated);
                    }
                }
                else
                {
                    // Reached when the window reports that the edit did not succeed.
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListCancelled);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListError);
                throw;
            }
        }

        /// <summary>
        /// Inserts the patient's full problem list without opening a window. The search uses the
        /// patientId argument, but a missing patient is created from the job's patient data. All
        /// service calls use the job cancellation token.
        /// </summary>
        private async Task OnInsertProblemListAsync( Session session,
                                                     Job job,
                                                     Boolean jobIsDone,
                                                     Patient jobPatient,
                                                     String patientId,
                                                     Boolean canUseProblemList,
                                                     Operation operation)
        {
            CancellationToken cancellationToken = this.GetJobCancellationToken();
            try
            {
                var proxy = this.GetProxy();

                Client clientEntity;
                // As in the edit path, a missing client ends the method silently with no status
                // update.
                if (null == job.Client || !DatabaseSubsystem.TryGetClient(job.Client, out clientEntity))
                {
                    return;
                }

                var patientSearch = ModelFactory.CreatePatientSearch(patientId, null, null, null, null);

                var patientContainers = await proxy.PostClientPatientsSearchAsync(patientSearch, clientEntity.PatientsSearchURL, session.Token, cancellationToken);

                var patientContainer = patientContainers.FirstOrDefault();

                if (null == patientContainer)
                {
                    var patient = ModelFactory.CreatePatient(job.Patient);

                    patientContainer = await proxy.CreateClientPatientAsync(patient, clientEntity.PatientsURL, session.Token, cancellationToken);
                }

                // The list is fetched fresh from the service and inserted straight away.
                var problemList = await this.RefreshPatientProblemListCategoriesAsync(patientContainer.ProblemListURL, job.Client, job.ClientURL, proxy, session, cancellationToken);
                await InsertPatientProblemsIntoTranscriptionAsync(problemList);
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInserted);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInsertError);
                throw;
            }
        }
    }
}
