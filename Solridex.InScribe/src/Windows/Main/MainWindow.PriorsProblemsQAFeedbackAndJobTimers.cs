/*
 * Implements part of the main window's work around prior transcriptions, patient problem lists, QA
 * feedback and two background dispatcher timers. Prior transcriptions are previewed either as a
 * server-rendered template page or as content prepared by the editor. The prior-transcription and
 * QA-feedback windows are each kept to one open instance; each call awaits its view model's
 * completion and then saves the window settings. Patient problem sections are built by matching
 * client category entities against the patient's server problem list, and they can be written into
 * the editor as HTML. The recent-jobs timer purges jobs older than five minutes, and the
 * remove-jobs timer drops loaded jobs whose work items no longer exist on the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Markup;
using System.Windows.Threading;
using Solridex.InScribe;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Session = Solridex.InScribe.Subsystems.Session.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.PriorTranscriptions;
using Solridex.InScribe.Windows.QAFeedback;
using Solridex.WpfPatterns.Commands;

namespace Solridex.InScribe.Windows.Main
{
	public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink, IComponentConnector
	{
		/// <summary>
		/// Loads a prior transcription once and opens the preview window only if that load
		/// succeeds; the return value reports that first load. With viewWithTemplate the preview
		/// shows the server's preview page at the returned content URL. Otherwise the content is
		/// fetched and passed through the editor before being shown. Exceptions from this first
		/// load are not caught here, so they reach the caller after the Stop trace is written.
		/// </summary>
		private async Task<bool> ViewPriorTranscriptionPreviewAsync(bool viewWithTemplate, Uri previewURL, Uri contentURL, IProxy proxy, Session session, CancellationToken cancellationToken, bool viewInNewWindow, bool canPrint)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ViewPriorTranscriptionsPreviewAsync");
			bool result;
			try
			{
				User inScribeUserSettingsWithDefaults = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
				Solridex.InScribe.Windows.TranscriptionPreview.TranscriptionPreviewViewModel transcriptionPreviewViewModel = new Solridex.InScribe.Windows.TranscriptionPreview.TranscriptionPreviewViewModel
				{
					ViewWithTemplate = viewWithTemplate,
					PreviewType = Solridex.InScribe.Windows.TranscriptionPreview.TranscriptionPreviewType.ViewPrior,
					ViewInNewWindow = viewInNewWindow,
					CanPrint = canPrint
				};
				// Repeats the initial load for the preview's refresh command, but reports the
				// outcome through StatusMessage instead of a return value. It captures the
				// original arguments, including cancellationToken, so cancelling that token also
				// cancels later refreshes.
				Func<Task> refreshFunction = async delegate
				{
					transcriptionPreviewViewModel.StatusMessage = LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshStatus;
					try
					{
						// Resets the mode to the value the preview was opened with, so a refresh
						// always reloads in the original mode even if the view model's flag was
						// changed.
						transcriptionPreviewViewModel.ViewWithTemplate = viewWithTemplate;
						bool refreshSuccess = false;
						if (transcriptionPreviewViewModel.ViewWithTemplate)
						{
							// Success needs both a container and its content URL; a container
							// without a URL counts as a failed refresh.
							TranscriptionPreviewContainer transcriptionPreviewContainer = await proxy.GetTranscriptionPreviewAsync(previewURL, session.Token, cancellationToken);
							if (transcriptionPreviewContainer != null && transcriptionPreviewContainer.TranscriptionPreviewContentURL != null)
							{
								transcriptionPreviewViewModel.Address = transcriptionPreviewContainer.TranscriptionPreviewContentURL;
								refreshSuccess = true;
							}
						}
						else
						{
							string text = await this.RefreshContentVersionFormatContentAsync(contentURL, proxy, session, cancellationToken);
							if (text != null)
							{
								string content = this.editorControl.PreparePriorTranscriptionForView(text);
								transcriptionPreviewViewModel.Content = content;
								refreshSuccess = true;
							}
						}
						if (refreshSuccess)
						{
							transcriptionPreviewViewModel.StatusMessage = LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshComplete;
						}
						else
						{
							transcriptionPreviewViewModel.StatusMessage = LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshFailed;
						}
					}
					catch (OperationCanceledException)
					{
						this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "refreshFunction was cancelled.");
						// A cancelled refresh clears the status instead of reporting a failure.
						transcriptionPreviewViewModel.StatusMessage = null;
					}
					catch (Exception ex)
					{
						this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "PreviewTranscription Failed: {0}", new object[]
						{
							ex
						});
						transcriptionPreviewViewModel.StatusMessage = LocalizationSubsystem.Current.TranscriptionPreviewWindow.RefreshFailed;
					}
					finally
					{
						// Runs on every outcome, so the loading indicator is always cleared once a
						// refresh ends.
						transcriptionPreviewViewModel.IsLoading = false;
					}
				};
				transcriptionPreviewViewModel.RefreshPreviewCommand = new ActionCommand(delegate (object parameter)
				{
					// The task is not awaited; the delegate's own catch blocks handle its failures
					// and set the status message.
					refreshFunction();
				});
				bool success = false;
				if (transcriptionPreviewViewModel.ViewWithTemplate)
				{
					TranscriptionPreviewContainer transcriptionPreviewContainer = await proxy.GetTranscriptionPreviewAsync(previewURL, session.Token, cancellationToken);
					if (transcriptionPreviewContainer != null && transcriptionPreviewContainer.TranscriptionPreviewContentURL != null)
					{
						transcriptionPreviewViewModel.Address = transcriptionPreviewContainer.TranscriptionPreviewContentURL;
						success = true;
					}
				}
				else
				{
					string priorContent = await this.RefreshContentVersionFormatContentAsync(contentURL, proxy, session, cancellationToken);
					if (priorContent != null)
					{
						string preparedContent = this.editorControl.PreparePriorTranscriptionForView(priorContent);
						transcriptionPreviewViewModel.Content = preparedContent;
						success = true;
					}
				}
				if (success)
				{
					// The preview window is opened only after a successful load, so a failed load
					// leaves no window and returns false.
					await this.ShowTranscriptionPreviewAsync(transcriptionPreviewViewModel, inScribeUserSettingsWithDefaults.PreviewTranscriptionSettings, cancellationToken);
				}
				result = success;
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
			return result;
		}

		/// <summary>
		/// Opens the prior-transcriptions window, or brings forward the one already open. For a new
		/// window, it waits until the view model reports it is done and then saves the chosen
		/// filter and view options.
		/// </summary>
		public async Task ShowPriorTranscriptionsAsync(PriorTranscriptionsViewModel priorTranscriptionViewModel, PriorTranscriptionsSettings currentPriorTranscriptionsSettings, CancellationToken cancellationToken)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ShowPriorTranscriptionsAsync");
			try
			{
				// The field acts as a single-instance guard. A second call while the window is
				// open only restores and shows it, then returns at once, while the first call is
				// still awaiting completion.
				if (this.priorTranscriptionsWindow != null)
				{
					if (this.priorTranscriptionsWindow.WindowState == System.Windows.WindowState.Minimized)
					{
						this.priorTranscriptionsWindow.WindowState = System.Windows.WindowState.Normal;
					}
					this.priorTranscriptionsWindow.Show();
				}
				else
				{
					PriorTranscriptionsWindow priorTranscriptionsWindow = new PriorTranscriptionsWindow
					{
						PriorTranscriptionsViewModel = priorTranscriptionViewModel,
						Owner = this,
						Language = base.Language
					};
					// The window is placed and configured from the saved settings before it is
					// shown.
					priorTranscriptionsWindow.SetWindowState(currentPriorTranscriptionsSettings);
					this.priorTranscriptionsWindow = priorTranscriptionsWindow;
					try
					{
						// Registered as a job listener only while open; the matching finally
						// removes it even when waiting fails or is cancelled.
						this.JobSubsystem.AddListener(priorTranscriptionsWindow);
						try
						{
							priorTranscriptionsWindow.Show();
							PriorTranscriptionsSettings newPriorTranscriptionsSettings = null;
							try
							{
								// If this wait is cancelled or throws, the window still closes in
								// the finally below. The exception then propagates, so the
								// settings update and save are skipped.
								await priorTranscriptionViewModel.WaitUntilDoneAsync(cancellationToken);
								newPriorTranscriptionsSettings = new PriorTranscriptionsSettings
								{
									ByAuthor = new bool?(priorTranscriptionViewModel.ByAuthor),
									ByDocumentType = new bool?(priorTranscriptionViewModel.ByDocumentType),
									ByPatient = new bool?(priorTranscriptionViewModel.ByPatient),
									ViewWithTemplate = new bool?(priorTranscriptionViewModel.ViewWithTemplate),
									ViewInNewWindow = new bool?(priorTranscriptionViewModel.ViewInNewWindow)
								};
								// Lets the window write its own state into the new settings before
								// it is closed.
								priorTranscriptionsWindow.UpdateWindowState(newPriorTranscriptionsSettings);
							}
							finally
							{
								priorTranscriptionsWindow.Close();
							}
							// Focus is returned to the main window after the child window closes.
							await this.Dispatcher.InvokeAsync(delegate
							{
								base.Activate();
							});
							this.SettingsSubsystem.Update(newPriorTranscriptionsSettings);
							await this.SettingsSubsystem.SaveAsync();
						}
						finally
						{
							this.JobSubsystem.RemoveListener(priorTranscriptionsWindow);
						}
					}
					finally
					{
						// Cleared on every exit path, so the next call creates a new window.
						this.priorTranscriptionsWindow = null;
					}
				}
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Builds one HTML document from the given problem sections and inserts it into the editor
		/// at once, then refocuses the editor. Each section becomes a paragraph holding its name,
		/// followed by a paragraph holding its saved document text decoded as UTF-8. For two
		/// sections A and B the body is A's name, A's text, a non-breaking-space spacer paragraph,
		/// B's name, then B's text. An empty sequence still inserts an empty html/body pair.
		/// </summary>
		private async Task InsertPatientProblemsIntoTranscriptionAsync(IEnumerable<PatientProblemViewModel> patientProblemViewModels)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "InsertPatientProblemsIntoTranscriptionAsync");
			try
			{
				StringBuilder sbProblemList = new StringBuilder();
				sbProblemList.Append("<html><body>");
				bool first = true;
				foreach (PatientProblemViewModel model in patientProblemViewModels)
				{
					string header;
					header = string.Format("<p>{0}</p>", model.Name);
					string content;
					using (MemoryStream memoryStream = new MemoryStream())
					{
						// The model serialises its document into the stream, and the bytes are
						// read back as UTF-8 text.
						await model.SaveDocumentAsync(memoryStream);
						memoryStream.Seek(0L, SeekOrigin.Begin);
						content = Encoding.UTF8.GetString(memoryStream.ToArray());
					}
					string modelHtml = string.Format("<p>{0}</p>", content);
					// The spacer goes only between sections, never before the first one.
					if (!first)
					{
						sbProblemList.Append("<p>&nbsp;</p>");
					}
					sbProblemList.Append(header);
					sbProblemList.Append(modelHtml);
					first = false;
				}
				sbProblemList.Append("</body></html>");
				this.editorControl.InsertHTML(sbProblemList.ToString());
				await this.SetEditorFocusAsync();
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Wraps a single section in a one-item list so it uses the same HTML building as the
		/// multi-section insert.
		/// </summary>
		private async Task InsertPatientProblemIntoTranscriptionAsync(PatientProblemViewModel patientProblemViewModel)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "InsertPatienProblemIntoTranscriptionAsync");
			try
			{
				List<PatientProblemViewModel> patientProblemViewModels = new List<PatientProblemViewModel>
				{
					patientProblemViewModel
				};
				await this.InsertPatientProblemsIntoTranscriptionAsync(patientProblemViewModels);
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Returns one view model per client problem-list category and fills in those that the
		/// patient's server problem list also has. Server categories are matched to view models by
		/// CategoryId against the container's content Id. Categories without a server entry stay in
		/// the list with no loaded document. Server entries without a matching category are
		/// ignored.
		/// </summary>
		private async Task<List<PatientProblemViewModel>> RefreshPatientProblemListCategoriesAsync(Uri problemListURL, Uri clientId, Uri clientURL, IProxy proxy, Session session, CancellationToken cancellationToken)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "RefreshPatientProblemListCategoriesAsync");
			List<PatientProblemViewModel> result;
			try
			{
				IEnumerable<ClientProblemListCategory> problemListCategoryEntities = await this.RefreshClientProblemListCategoryEntitiesAsync(clientId, clientURL, proxy, session, cancellationToken);
				IEnumerable<PatientProblemListCategoryContainer> clientPatientProblemsCategories = await proxy.GetClientPatientProblemListCategoriesAsync(problemListURL, session.Token, cancellationToken);
				List<PatientProblemViewModel> patientProblemViewModels = (from i in problemListCategoryEntities
																		  select ViewModelFactory.CreatePatientProblemViewModel(i)).ToList<PatientProblemViewModel>();
				using (IEnumerator<PatientProblemListCategoryContainer> enumerator = clientPatientProblemsCategories.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						PatientProblemListCategoryContainer patientProblem = enumerator.Current;
						// If several view models share a CategoryId, only the first one receives
						// this server entry's data.
						PatientProblemViewModel patientProblemViewModel = (from i in patientProblemViewModels
																		   where i.CategoryId == patientProblem.Content.Id
																		   select i).FirstOrDefault<PatientProblemViewModel>();
						if (patientProblemViewModel != null)
						{
							patientProblemViewModel.Id = patientProblem.Id;
							patientProblemViewModel.ProblemURL = patientProblem.EditMediaURL;
							// Content is fetched one category at a time, in sequence, for each
							// matched server entry.
							StringMediaContent stringMediaContent = await proxy.GetPatientProblemListCategoryContentAsync(patientProblem.EditMediaURL, session.Token, cancellationToken);
							MemoryStream memoryStream;
							// Missing or null content loads an empty stream, so the matched view
							// model still goes through LoadDocumentAsync.
							if (stringMediaContent != null && stringMediaContent.ContentString != null)
							{
								memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(stringMediaContent.ContentString));
							}
							else
							{
								memoryStream = new MemoryStream();
							}
							using (MemoryStream stream = memoryStream)
							{
								await patientProblemViewModel.LoadDocumentAsync(stream);
							}
						}
					}
				}
				result = patientProblemViewModels;
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
			return result;
		}
		/// <summary>
		/// Finds the current job's patient problem section whose name equals the given name,
		/// compared case-insensitively with the invariant culture. It returns null when the patient
		/// has no code, the job has no client, the client is not in the local database, or no
		/// section matches.
		/// </summary>
		private async Task<PatientProblemViewModel> GetPatientProblemSectionByNameAsync(string name, CancellationToken cancellationToken)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "GetPatientProblemSectionByNameAsync");
			PatientProblemViewModel result;
			try
			{
				Session session = this.SessionSubsystem.GetCurrentSession();
				Job job = this.JobSubsystem.GetCurrentJob();
				if (job.Patient == null || string.IsNullOrWhiteSpace(job.Patient.Code))
				{
					result = null;
				}
				else
				{
					IProxy proxy = this.GetProxy();
					Client client;
					if (!(null != job.Client) || !this.DatabaseSubsystem.TryGetClient(job.Client, out client))
					{
						result = null;
					}
					else
					{
						Solridex.ShadowSync.Model.Patient patientSearch = ModelFactory.CreatePatientSearch(job.Patient.Code, null, null, null, null);
						// The server patient is looked up by the job's patient code alone, and the
						// first result is used.
						PatientContainer patient = (await proxy.PostClientPatientsSearchAsync(patientSearch, client.PatientsSearchURL, session.Token, cancellationToken)).FirstOrDefault<PatientContainer>();
						if (patient == null)
						{
							// When the search finds nothing, the patient is created on the server
							// from the job's patient, so a problem list URL is available below.
							Solridex.ShadowSync.Model.Patient model = ModelFactory.CreatePatient(job.Patient);
							patient = await proxy.CreateClientPatientAsync(model, client.PatientsURL, session.Token, cancellationToken);
						}
						List<PatientProblemViewModel> patientProblemListCategories = await this.RefreshPatientProblemListCategoriesAsync(patient.ProblemListURL, job.Client, job.ClientURL, proxy, session, cancellationToken);
						IEnumerable<PatientProblemViewModel> source = from i in patientProblemListCategories
																	  where string.Equals(i.Name, name, StringComparison.InvariantCultureIgnoreCase)
																	  select i;
						result = source.FirstOrDefault<PatientProblemViewModel>();
					}
				}
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
			return result;
		}
		/// <summary>
		/// Opens the QA feedback window, or restores and activates the one already open. For a new
		/// window, it waits until the view model is done and then saves the window settings.
		/// </summary>
		public async Task ShowQAFeedbackAsync(QAFeedbackViewModel qaFeedbackViewModel, CancellationToken cancellationToken)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ShowQAFeedbackAsync");
			try
			{
				// The field is the single-instance guard. A repeat call only restores, shows and
				// activates the open window and returns without waiting.
				if (this.qaFeedbackWindow != null)
				{
					if (this.qaFeedbackWindow.WindowState == System.Windows.WindowState.Minimized)
					{
						this.qaFeedbackWindow.WindowState = System.Windows.WindowState.Normal;
					}
					this.qaFeedbackWindow.Show();
					this.qaFeedbackWindow.Activate();
				}
				else
				{
					QAFeedbackWindow qaFeedbackWindow = new QAFeedbackWindow
					{
						QAFeedbackViewModel = qaFeedbackViewModel,
						Owner = this,
						Language = base.Language
					};
					this.qaFeedbackWindow = qaFeedbackWindow;
					try
					{
						// The window starts from the saved QA feedback settings, with defaults
						// applied.
						QAFeedbackSettings qaFeedbackSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().QAFeedbackSettings;
						qaFeedbackWindow.SetWindowState(qaFeedbackSettings);
						// The new settings start empty and are filled only by the window's
						// UpdateWindowState, after the view model finishes.
						QAFeedbackSettings newQAFeedbackSettings = new QAFeedbackSettings();
						qaFeedbackWindow.Show();
						try
						{
							await qaFeedbackViewModel.WaitUntilDoneAsync(cancellationToken);
							qaFeedbackWindow.UpdateWindowState(newQAFeedbackSettings);
						}
						finally
						{
							// The window is closed whether the wait completes, fails or is
							// cancelled. On failure the exception propagates and the settings are
							// not saved.
							qaFeedbackWindow.Close();
						}
						this.SettingsSubsystem.Update(newQAFeedbackSettings);
						await this.SettingsSubsystem.SaveAsync();
					}
					finally
					{
						// Cleared on every exit path, so the next call creates a fresh window.
						this.qaFeedbackWindow = null;
					}
				}
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Copies the current job's rating view models into the job as new QAFeedbackRating
		/// objects, replacing any list the job already held.
		/// </summary>
		public void SyncQARatings(Job job)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "SyncQARatings");
			try
			{
				// A null or empty view-model collection sets the job's ratings to null, not to an
				// empty list.
				if (this.MainWindowViewModel.CurrentJobQAFeedbackRatings != null && this.MainWindowViewModel.CurrentJobQAFeedbackRatings.Count > 0)
				{
					List<QAFeedbackRating> list = new List<QAFeedbackRating>();
					foreach (QAFeedbackRatingViewModel current in this.MainWindowViewModel.CurrentJobQAFeedbackRatings)
					{
						Uri categoryId = (current.CategoryId == null) ? null : current.CategoryId;
						Uri ratingId = (current.RatingId == null) ? null : current.RatingId;
						QAFeedbackRating qaFeedbackRating = new QAFeedbackRating
						{
							Id = current.Id,
							CategoryId = categoryId,
							RatingId = ratingId,
							Notes = current.Notes,
							DictationTime = current.DictationTime,
							ErrorMarker = current.ErrorMarker
						};
						list.Add(qaFeedbackRating);
					}
					job.QAFeedbackRatings = list;
				}
				else
				{
					job.QAFeedbackRatings = null;
				}
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Merges the job's stored ratings into the view-model collection by Id. A rating is added
		/// only when no view model with the same Id exists. Existing view models are not updated,
		/// and view models absent from the job are kept. A job with no ratings leaves the
		/// collection unchanged.
		/// </summary>
		public void LoadQAFeedbackRatings(Job job)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "LoadQAFeedbackRatings");
			try
			{
				if (job.QAFeedbackRatings != null)
				{
					foreach (QAFeedbackRating current in job.QAFeedbackRatings)
					{
						QAFeedbackRatingViewModel qaFeedbackRatingViewModel = (from i in this.MainWindowViewModel.CurrentJobQAFeedbackRatings
																			   where i.Id == current.Id
																			   select i).FirstOrDefault<QAFeedbackRatingViewModel>();
						if (qaFeedbackRatingViewModel == null)
						{
							qaFeedbackRatingViewModel = ViewModelFactory.CreateQAFeedbackRatingViewModel(current);
							this.MainWindowViewModel.CurrentJobQAFeedbackRatings.Add(qaFeedbackRatingViewModel);
						}
					}
				}
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Creates the recent-jobs timer stopped, with no interval set; ResetRecentJobTimer gives
		/// it its five-minute interval and starts it.
		/// </summary>
		private void InitializeRecentJobTimer()
		{
			this.recentJobTimer = new DispatcherTimer();
			this.recentJobTimer.Tick += new EventHandler(this.recentJobTimer_Tick);
		}
		/// <summary>
		/// Dispatcher tick entry point; any failure is logged and shown as a status message, so it
		/// does not escape into the dispatcher.
		/// </summary>
		private void recentJobTimer_Tick(object sender, EventArgs e)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "recentJobTimer_Tick");
			try
			{
				this.RecentJobTimerTick();
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in recentJobTimer_Tick: {0}", new object[]
				{
					ex
				});
				this.OperationSubsystem.UpdateStatus("Unable to Update Recent Jobs.");
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Purges recent jobs using a cutoff of the current time minus five minutes. For example, a
		/// tick at 10:05 passes 10:00 to PurgeRecentJobs.
		/// </summary>
		private void RecentJobTimerTick()
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "RecentJobTimerTick");
			try
			{
				// The timer is stopped during the purge and restarted in finally, so it keeps
				// running even if the purge throws. The next interval is counted from the restart.
				this.recentJobTimer.Stop();
				this.JobSubsystem.PurgeRecentJobs(new System.DateTimeOffset?(System.DateTimeOffset.Now.AddMinutes(-5.0)));
			}
			finally
			{
				this.recentJobTimer.Start();
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Stopping before changing the interval and starting again restarts the five-minute
		/// countdown from now.
		/// </summary>
		private void ResetRecentJobTimer()
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ResetRecentJobTimer");
			try
			{
				this.recentJobTimer.Stop();
				this.recentJobTimer.Interval = System.TimeSpan.FromMinutes(5.0);
				this.recentJobTimer.Start();
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Creates the remove-jobs timer stopped, with no interval; ResetRemoveJobsTimer sets its
		/// sixty-second interval and starts it.
		/// </summary>
		private void InitializeJobTimer()
		{
			this.removeJobsTimer = new DispatcherTimer();
			this.removeJobsTimer.Tick += new EventHandler(this.removeJobTimer_Tick);
		}
		/// <summary>
		/// Finds loaded jobs whose server work item has gone and removes them, under a single
		/// tracked operation. It does nothing when there is no session or the session's user is not
		/// in the local database.
		/// </summary>
		private async Task RemoveJobsTimerTickAsync()
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "RemoveJobsTimerTickAsync");
			try
			{
				// The timer is stopped for the whole async pass, so no further tick starts while
				// this one is awaiting. The outer finally restarts it on every exit, including the
				// early return when the operation cannot start.
				this.removeJobsTimer.Stop();
				CancellationToken cancellationToken = this.GetSessionCancellationToken();
				IProxy proxy = this.GetProxy();
				Session session = this.SessionSubsystem.GetCurrentSession();
				if (session != null)
				{
					CompanyUser companyUser;
					if (this.DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser))
					{
						User settings = this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
						// A missing prompt setting counts as false, so unselected jobs are then
						// removed without a message box.
						bool promptForUnselectedJobRemoval = settings.PromptSettings.UnselectedJobRemovedFromPool.GetValueOrDefault();
						IEnumerable<WorkItemContainer> serverWorkItems = await proxy.GetCompanyUserWorkItems(companyUser.WorkItemsURL, session.Token, cancellationToken);
						List<Job> removedJobs = new List<Job>();
						Job[] loadedJobs = this.JobSubsystem.GetLoadedJobs();
						int i = 0;
						while (i < loadedJobs.Length)
						{
							Job job = loadedJobs[i];
							// Jobs without a RemoteId are never removed here. A job absent from
							// the work-item list is checked again individually and removed only if
							// that check also reports it missing.
							if (!(job.RemoteId == null) && !serverWorkItems.Any((WorkItemContainer workItem) => workItem.Id == job.RemoteId))
							{
								bool workItemExists = await proxy.VerifyWorkItemExistsAsync(job.EditMediaURL, session.Token, cancellationToken);
								if (!workItemExists)
								{
									removedJobs.Add(job);
								}
							}
							i++;
						}
						// The operation is started only when at least one job is to be removed, so
						// an ordinary tick with nothing to remove creates no operation.
						if (removedJobs.Count<Job>() >= 1)
						{
							Operation removeJobTimerOperation = new Operation
							{
								Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerOperation
							};
							OperationSubsystem operationSubsystem = this.OperationSubsystem;
							try
							{
								await operationSubsystem.StartOperationAsync(removeJobTimerOperation, cancellationToken);
							}
							catch (Exception ex)
							{
								this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "RemoveJobs failed to start the operation: {0}", new object[]
								{
									ex
								});
								return;
							}
							try
							{
								foreach (Job job in removedJobs)
								{
									bool isCurrentJob = false;
									// The current job is deactivated before it is removed; it is
									// always announced with a message box, while other jobs are
									// announced only when the prompt setting is on.
									if (this.JobSubsystem.GetCurrentJob() == job)
									{
										isCurrentJob = true;
										await this.JobSubsystem.DeactivateJobAsync(cancellationToken);
									}
									if (isCurrentJob || promptForUnselectedJobRemoval)
									{
										System.Windows.MessageBox.Show(string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerJobRemovedMessage, job.TranscriptionID), LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerJobRemovedCaption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
									}
									await this.JobSubsystem.RemoveJobAsync(job, cancellationToken);
									// Each removed job is archived after removal. A failure here
									// ends the loop, so the remaining jobs stay loaded until a
									// later tick.
									await this.StorageSubsystem.ArchiveActiveJobAsync(job, session);
								}
								this.OperationSubsystem.UpdateOperationStatus(removeJobTimerOperation, LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerCompleted);
							}
							catch (OperationCanceledException)
							{
								this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "RemoveJobsTimerTick cancelled.");
							}
							catch (Exception ex)
							{
								this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "RemoveJob Failed: {0}", new object[]
								{
									ex
								});
								this.OperationSubsystem.UpdateOperationStatus(removeJobTimerOperation, LocalizationSubsystem.Current.MainWindow.CommandBindings.RemoveJobTimerJobRemovedFailed);
							}
							// Completion is attempted after success, cancellation or failure of
							// the removal loop, so the operation is always closed once it has
							// started.
							try
							{
								await operationSubsystem.CompleteOperationAsync(removeJobTimerOperation);
							}
							catch (Exception ex)
							{
								this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "RemoveJob failed to complete the operation: {0}", new object[]
								{
									ex
								});
							}
						}
					}
				}
			}
			finally
			{
				this.removeJobsTimer.Start();
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Async void event handler, so all exceptions are caught here; none propagate to the
		/// dispatcher, and a failure is reported as a status message.
		/// </summary>
		private async void removeJobTimer_Tick(object sender, EventArgs e)
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "removeJobTimer_Tick");
			try
			{
				await this.RemoveJobsTimerTickAsync();
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in removeJobTimer_Tick: {0}", new object[]
				{
					ex
				});
				this.OperationSubsystem.UpdateStatus("Unable to Remove Job.");
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Stopping, setting the sixty-second interval and starting again restarts the countdown
		/// from now.
		/// </summary>
		private void ResetRemoveJobsTimer()
		{
			this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "ResetRemoveJobsTimer");
			try
			{
				this.removeJobsTimer.Stop();
				this.removeJobsTimer.Interval = System.TimeSpan.FromSeconds(60.0);
				this.removeJobsTimer.Start();
			}
			finally
			{
				this.traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}
		/// <summary>
		/// Creates the save-job timer stopped, with no interval set, and routes its ticks to
		/// saveJobTimer_Tick.
		/// </summary>
		private void InitializeSaveJobTimer()
		{
			this.saveJobTimer = new DispatcherTimer();
			this.saveJobTimer.Tick += new EventHandler(this.saveJobTimer_Tick);
		}
	}
}
