/*
 * Handles notifications from the audio player, connection settings, editor and foot pedal
 * subsystems for the main window, and decides and applies changes of transcription format and
 * document template to a job. Audio callbacks copy load results, durations and positions into the
 * view model and the current job, and move the voice cursor during normal, non-correction
 * playback. A content change runs in three steps on one shared IContentChangeInformation:
 * CheckForJobFormatChangeAsync fills NewContentFormat and ShouldUpdateContentFormat,
 * CheckForJobTemplateChangeAsync reads them to choose TemplateApplyOptions, and
 * ApplyContentChangeToJobAsync acts on what was filled in. Editor and foot pedal callbacks such as
 * OnAutoText and DeviceConnected catch exceptions, trace them and post a status message instead of
 * letting them escape. Many methods bracket their work with Start and Stop trace events.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using Solridex;
using Solridex.Encryption;
using Solridex.FootPedals;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.Common.AutoText;
using Solridex.InScribe.Editor.Common.CDA;
using Solridex.InScribe.Editor.Common.Fields;
using Solridex.InScribe.Editor.Common.VoiceCursor;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Spellcheck;
using Solridex.InScribe.Subsystems;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.AutoText.Entities;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Dictionary;
using Solridex.InScribe.Subsystems.Dictionary.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Field = Solridex.InScribe.Editor.Common.Fields.Field;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Session = Solridex.InScribe.Subsystems.Session.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.About;
using Solridex.InScribe.Windows.AutoText;
using Solridex.InScribe.Windows.FootPedals;
using Solridex.InScribe.Windows.MTNotes;
using Solridex.InScribe.Windows.NewTranscription;
using Solridex.InScribe.Windows.Options;
using Solridex.InScribe.Windows.TemplateChange;
using Solridex.InScribe.Windows.TranscriptionFormatChange;
using Microsoft.Win32;
using Timer = Solridex.InScribe.Subsystems.Analytics.Timer;
using Solridex.WpfPatterns.Commands;

namespace Solridex.InScribe.Windows.Main
{
	public partial class MainWindow : RibbonWindow,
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
		/// Selects fields one after another and hands each to a FieldVisitor. The loop ends when
		/// SelectNextFieldAsync returns null or when the visitor's ApplyVisitorAsync returns false.
		/// The replacement behavior comes from user settings and falls back to Prompt when the
		/// setting is unset.
		/// </summary>
		private async Task JumpToNextFieldAsync(CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(JumpToNextFieldAsync));
			try
			{
			    var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
			    var automaticFieldReplacementBehavior = user.AutomaticallyFillTemplateFields ?? FieldReplacementBehavior.Prompt;
				var continueFieldProcessing = true;
				while (continueFieldProcessing)
				{
				    // A fresh visitor is built for each field, always with the same behavior, this
				    // window and the editor.
				    var fieldVisitor = new FieldVisitor(automaticFieldReplacementBehavior, this, editorControl);
				    var field = await editorControl.SelectNextFieldAsync(cancellationToken);
					if (field == null) break;
					continueFieldProcessing = await field.ApplyVisitorAsync(fieldVisitor, cancellationToken);
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Shows the configuration dialog for a pedal. A non-null dialog result stores settings
		/// built from the device and marks the pedal configured. The toggle-for-play choice is
		/// written to user settings and saved whether or not the dialog was confirmed, so whatever
		/// UseToggleForPlay holds when the dialog closes is kept; a null toggleFootPedal starts it
		/// as false. The view model is returned so callers can read the choices.
		/// </summary>
		private async Task<FootPedalConfigurationViewModel> ConfigureFootPedalAsync(
			ViewModels.FootPedalViewModel footPedal,
		    bool? toggleFootPedal,
			Window owner,
			CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ConfigureFootPedalAsync));
			try
			{
				var footPedalConfiguration = new FootPedalConfigurationViewModel
				{
					Title = footPedal.Name,
					FootPedal = footPedal,
					UseToggleForPlay = toggleFootPedal.GetValueOrDefault()
				};

				if (await AskForFootPedalConfigurationAsync(footPedalConfiguration, owner, cancellationToken) != null)
				{
					var footPedalSettings = ModelFactory.CreateFootPedalSettings(footPedal.Device);
					SettingsSubsystem.Update(footPedalSettings);
					footPedal.IsConfigured = true;
				}

				var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
				user.UseToggleForFootPedalPlay = footPedalConfiguration.UseToggleForPlay;
				SettingsSubsystem.UpdateInScribeUserSettings(user);

				// One save persists both the pedal settings and the user settings after all
				// in-memory updates are done.
				await SettingsSubsystem.SaveAsync();

				return footPedalConfiguration;
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Runs on the dispatcher when DeviceConnected finds no usable stored configuration. It
		/// asks the user and, on agreement, opens the configuration dialog owned by this window
		/// with the current toggle preference. Cancellation is only traced; any other failure is
		/// traced and shown in a message box, and nothing is rethrown.
		/// </summary>
		private async Task UnconfiguredDeviceConnectedAsync(FootPedalViewModel footPedal, CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(UnconfiguredDeviceConnectedAsync));

			try
			{
				var unconfiguredFootPedalViewModel = new UnconfiguredFootPedalViewModel { Title = footPedal.Name, FootPedal = footPedal };
				var userWantsToConfigureFootPedal = await AskForUnconfiguredFootPedalActionAsync(unconfiguredFootPedalViewModel, cancellationToken);
				if (userWantsToConfigureFootPedal)
				{
					await ConfigureFootPedalAsync(footPedal, MainWindowViewModel.UseToggleForFootPedalPlay, this, cancellationToken);
				}
			}
			catch (OperationCanceledException)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "UncongiguredDeviceConnectedAsync was cancelled.");
			}
			catch (Exception exception)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in UnconfiguredDeviceConnectedAsync: {0}", exception);

				MessageBox.Show(
					"FootPedal Connection Failed.",
					"Connection Failed",
					MessageBoxButton.OK,
					MessageBoxImage.Hand);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#region - IAudioPlayerSubsystemSink -

		/// <summary>
		/// Called when dictation has loaded. With a current job and a known duration, author
		/// playback settings are applied, rate and volume are pushed to the player when media
		/// controls work, and the duration is stored on the job. Without a job or a duration, only
		/// CanUseMediaControls is updated.
		/// </summary>
		Task IAudioPlayerSubsystemSink.AudioPlayerLoaded(bool canUseMediaControls, TimeSpan? duration)
		{
			// Always clear the voice cursor position when we load new dictation.
			voiceCursorPosition = null;

			var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
			var job = JobSubsystem.GetCurrentJob();

			if (job != null && duration.HasValue)
			{
				// The author's rate and volume, where the user keeps them by author, are taken
				// first, so that the player plays at the rate and volume shown.
				LoadAudioPlayerAuthorSettings(job.Author, user.PlaybackSettings,
					user.PlaybackSettingsForAuthors);

				if (canUseMediaControls)
				{
					// The view model holds decimals and the player takes doubles, so a speed of
					// 1.25m becomes 1.25.
					AudioPlayerSubsystem.PlaybackRate = decimal.ToDouble(MainWindowViewModel.DictationSpeed);
					AudioPlayerSubsystem.Volume = decimal.ToDouble(MainWindowViewModel.DictationVolume);
				}

				// Correction audio and the main dictation keep separate length fields, so loading
				// one does not overwrite the length of the other.
				if (MainWindowViewModel.IsCorrectionPlayback)
				{
					job.CorrectionDictationLength = duration;
				}
				else
				{
					job.DictationLength = duration;
				}

				MainWindowViewModel.DictationDuration = duration.Value;
			}

			MainWindowViewModel.CanUseMediaControls = canUseMediaControls;

			// The sink methods do their work synchronously and return an already completed task.
			return Task.FromResult(0);
		}

		Task IAudioPlayerSubsystemSink.AudioPlayerLoadFailed()
		{
			MainWindowViewModel.CanUseMediaControls = false;

			return Task.FromResult(0);
		}

		/// <summary>
		/// For empty audio, only the length field of whichever playback is active is cleared, and
		/// media controls are turned off.
		/// </summary>
		Task IAudioPlayerSubsystemSink.AudioPlayerAudioEmpty()
		{
			var job = JobSubsystem.GetCurrentJob();
			if (job != null)
			{
				if (MainWindowViewModel.IsCorrectionPlayback)
				{
					job.CorrectionDictationLength = null;
				}
				else
				{
					job.DictationLength = null;
				}
			}

			MainWindowViewModel.CanUseMediaControls = false;

			return Task.FromResult(0);
		}
        
        /// <summary>
        /// Only informs the user; media control state is not changed by this method.
        /// </summary>
        Task IAudioPlayerSubsystemSink.AudioPlayerFormatInvalid()
		{
            MessageBox.Show(this,
				"The current audio format is unsupported. The job will be loaded without audio.",
				"Unsupported Audio Format.",
				MessageBoxButton.OK,
				MessageBoxImage.Asterisk);

			return Task.FromResult(0);
		}

		Task IAudioPlayerSubsystemSink.AudioPlayerUnloadedAsync()
		{
			MainWindowViewModel.CanUseMediaControls = false;

			return Task.FromResult(0);
		}

		/// <summary>
		/// Always updates the shown position. During normal playback it also raises the job's
		/// DictationMaxPlaybackPosition high-water mark and moves the voice cursor. Example: with a
		/// maximum of 00:30, a position of 00:20 leaves it at 00:30, while 00:45 raises it to
		/// 00:45. A null maximum compares as zero, so the first positive position sets it.
		/// </summary>
		Task IAudioPlayerSubsystemSink.AudioPlayerPositionChangedAsync(TimeSpan position)
		{
			MainWindowViewModel.DictationPosition = position;

			// We don't ever want to update the voice cursor position during a correction playback so we don't need to check for that.
			if (MainWindowViewModel.HasCurrentJob && !MainWindowViewModel.IsCorrectionPlayback)
			{
				var job = MainWindowViewModel.CurrentJob;
				if (job != null)
				{
					if (position > (job.DictationMaxPlaybackPosition ?? TimeSpan.Zero))
					{
						job.DictationMaxPlaybackPosition = position;
					}
				}

				// A voice cursor failure only logs a warning and sets the status, so later
				// position updates keep flowing.
				try
				{
					MoveVoiceCursorToPlaybackPosition();
				}
				catch (Exception exception)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0,
						"MediaPlayer_PropertyChanged: {0}", exception);
					OperationSubsystem.UpdateStatus("Unable to update voice cursor status.");
				}
			}

			return Task.FromResult(0);
		}

		Task IAudioPlayerSubsystemSink.AudioPlayerDurationChangedAsync(TimeSpan duration)
		{
			MainWindowViewModel.DictationDuration = duration;

			return Task.FromResult(0);
		}

		#endregion

		#region - IConnectionSettingsSubsystemSink -

		/// <summary>
		/// GetProxy and SetProxy wrap __privateProxy; ProxyChanged replaces it, and GetProxy
		/// returns whatever was last set.
		/// </summary>
		private IProxy GetProxy()
		{
			return __privateProxy;
		}

		private void SetProxy(IProxy proxy)
		{
			__privateProxy = proxy;
		}

		void IConnectionSettingsSubsystemSink.ProxyChanged(IProxy proxy)
		{
			SetProxy(proxy);
		}

		#endregion

		#region Job Format And Template
		/// <summary>
		/// First step of a content change. It records the job's current format as old and fetches
		/// the preferred format for the job's client, author, document type and URL as new. Equal
		/// formats mean no update and a true result. Otherwise the user is asked: true means go on
		/// with a format change, false means the user declined. The two commands only set
		/// ShouldContinue on the view model; the outcome comes from
		/// AskForTranscriptionFormatChangeAsync.
		/// </summary>
		private async Task<bool> CheckForJobFormatChangeAsync(IContentChangeInformation contentChange, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CheckForJobFormatChangeAsync));
			try
			{
				contentChange.OldContentFormat = job.TranscriptionContentType;
				contentChange.NewContentFormat = await GetClientUserPreferredContentTypeAsync(job.Client, job.Author, job.DocumentType, job.ClientURL, proxy, session, cancellationToken);

				if (contentChange.OldContentFormat == contentChange.NewContentFormat)
				{
					contentChange.ShouldUpdateContentFormat = false;
					return true;
				}

				var vm = new TranscriptionFormatChangeViewModel();
				vm.ChangeFormat = new ActionCommand(_ =>
				{
					vm.ShouldContinue = true;
				});
				vm.Cancel = new ActionCommand(_ =>
				{
					vm.ShouldContinue = false;
				});

				if (await AskForTranscriptionFormatChangeAsync(vm, cancellationToken))
				{
					contentChange.ShouldUpdateContentFormat = true;
					return true;
				}
				else
				{
					contentChange.ShouldUpdateContentFormat = false;
					return false;
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Second step. It reads NewContentFormat and ShouldUpdateContentFormat, which the format
		/// check sets, so it must run after that check. The template is fetched for the new format.
		/// A format change forces OverwriteTemplate, matching ApplyFormatToJobAsync, which creates
		/// a new editor document. When no template is found, the result is LoadCDAOptions and true.
		/// </summary>
		private async Task<bool> CheckForJobTemplateChangeAsync(IContentChangeInformation contentChange, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CheckForJobTemplateChangeAsync));
			try
			{
				contentChange.DocumentTemplate = await GetClientUserDocumentTemplateAsync(job.Client, job.Author, job.DocumentType, job.Location, contentChange.NewContentFormat, proxy, session, cancellationToken);

				if (contentChange.ShouldUpdateContentFormat)
				{
					contentChange.TemplateApplyOptions = TemplateApplyOptions.OverwriteTemplate;
					return true;
				}

				if (contentChange.DocumentTemplate == null)
				{
					contentChange.TemplateApplyOptions = TemplateApplyOptions.LoadCDAOptions;
					return true;
				}

				// This default applies when the job has no transcription yet, so the user is not
				// prompted.
				var action = TemplateChangeAction.Overwrite;
				if (job.HasTranscription)
				{
					var vm = new TemplateChangeViewModel();
					vm.Overwrite = new ActionCommand(_ =>
					{
						vm.Result = TemplateChangeAction.Overwrite;
					});
					vm.Insert = new ActionCommand(_ =>
					{
						vm.Result = TemplateChangeAction.Insert;
					});
					vm.Keep = new ActionCommand(_ =>
					{
						vm.Result = TemplateChangeAction.Keep;
					});
					vm.Cancel = new ActionCommand(_ =>
					{
						vm.Result = TemplateChangeAction.Cancel;
					});

					action = await AskForTemplateChangeAsync(vm, cancellationToken);
				}

				// Insert adds the template into the existing text, Keep keeps the text and only
				// loads CDA options, and Overwrite replaces it. Cancel and any unknown value give
				// None and false.
				switch (action)
				{
					case TemplateChangeAction.Insert:
						contentChange.TemplateApplyOptions = TemplateApplyOptions.InsertTemplate;
						return true;
					case TemplateChangeAction.Keep:
						contentChange.TemplateApplyOptions = TemplateApplyOptions.LoadCDAOptions;
						return true;
					case TemplateChangeAction.Overwrite:
						contentChange.TemplateApplyOptions = TemplateApplyOptions.OverwriteTemplate;
						return true;
					case TemplateChangeAction.Cancel:
					default:
						contentChange.TemplateApplyOptions = TemplateApplyOptions.None;
						return false;
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// The job's content type is set before the editor creates a new document in the matching
		/// editor format, so both agree on the format.
		/// </summary>
		private async Task ApplyFormatToJobAsync(Uri jobContentFormat, Job job, CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ApplyFormatToJobAsync));
			try
			{
				job.TranscriptionContentType = jobContentFormat;
				var editorContentFormat = jobContentFormat.GetEditorContentType();
				await editorControl.CreateNewDocumentAsync(editorContentFormat);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// TemplateApplyOptions is a flag set, and each flag is checked on its own in a fixed
		/// order: counts, content, CDA options, then MT notes. UpdateCounts copies the template's
		/// character counts onto the job, turning null into 0.
		/// </summary>
		private async Task ApplyDocumentTemplateToJobAsync(ClientUserDocumentTemplate documentTemplate, TemplateApplyOptions applyOptions, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ApplyDocumentTemplateToJobAsync));
			try
			{
				var contentType = job.TranscriptionContentType.GetEditorContentType();

				if (applyOptions.HasFlag(TemplateApplyOptions.UpdateCounts))
				{
					job.TemplateQTNonVisibleCharacters = documentTemplate.TemplateNonVisibleCharacters ?? 0;
					job.TemplateQTVisibleCharacters = documentTemplate.TemplateVisibleCharacters ?? 0;
				}

				if (applyOptions.HasFlag(TemplateApplyOptions.UpdateContent))
				{
					#region - Apply Template Content -
					// The content is fetched with the session token. A null response or a null
					// string skips the content step without error.
					var stringMediaContent = await proxy.GetDocumentTemplateContentAsync(documentTemplate.EditMediaURL, session.Token, cancellationToken);
					if (stringMediaContent != null && stringMediaContent.ContentString != null)
					{
						var contentString = stringMediaContent.ContentString;
						// GetBytes does not add the byte order mark, so the stream holds plain
						// UTF-8 bytes; the same encoding object is passed to the editor for
						// reading.
						var encoding = new UTF8Encoding(true);
						var bytes = encoding.GetBytes(contentString);
						using (var stream = new MemoryStream(bytes))
						{
							// With ReplaceContent, the template becomes the whole document and
							// IsASR is refreshed from the editor; without it, the template is
							// inserted into the existing document.
							if (applyOptions.HasFlag(TemplateApplyOptions.ReplaceContent))
							{
								// The timer measures the document load, which is reported to
								// analytics as an aggregate timing.
								var loadDocumentTimer = new Timer();
								await editorControl.LoadDocumentAsync(stream, contentType, encoding);
								AnalyticsSubsystem.TrackAggregateTiming(loadDocumentTimer, "Editor", "LoadDocumentAsync", "Load document for replacing transcription with document template");
								MainWindowViewModel.IsASR = editorControl.IsASR;
							}
							else
							{
								await editorControl.InsertTemplateAsync(stream, encoding, false);
							}
						}
					}
					#endregion
				}

				// CDA options are applied only when the template has an options URL and the editor
				// format is CDA. A null container leaves the current options in place.
				if (applyOptions.HasFlag(TemplateApplyOptions.LoadCDAOptions) && documentTemplate.CDAOptionsURL != null)
				{
					if (contentType == ContentFormat.CDA)
					{
						var cdaOptionsContainer = await proxy.GetCDAOptions(documentTemplate.CDAOptionsURL, session.Token,
							cancellationToken);
						if (cdaOptionsContainer != null)
						{
							var newCdaOptions = ModelFactory.CreateCDAOptions(cdaOptionsContainer.Content);
							editorControl.SetCdaOptions(newCdaOptions);
						}
					}
				}

				// MT notes are stored on the job and shown only when the template's notes are not
				// blank.
				if (applyOptions.HasFlag(TemplateApplyOptions.ShowMTNotes))
				{
					if (!string.IsNullOrWhiteSpace(documentTemplate.MTNotes))
					{
						job.MTNotesEntry = ModelFactory.CreateMTNotesEntry(documentTemplate);
						await ShowMTNotesAsync(job.MTNotesEntry, false, cancellationToken);
					}
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Final step. The format is applied first, so a template lands in the new document in the
		/// new format. The template step is skipped when none was found. This method does not look
		/// at the checks' true or false results; it acts only on the fields they filled in.
		/// </summary>
		private async Task ApplyContentChangeToJobAsync(IContentChangeInformation contentChange, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
		{
			if (contentChange.ShouldUpdateContentFormat)
			{
				await ApplyFormatToJobAsync(contentChange.NewContentFormat, job, cancellationToken);
			}

			if (contentChange.DocumentTemplate != null)
			{
				await ApplyDocumentTemplateToJobAsync(contentChange.DocumentTemplate, contentChange.TemplateApplyOptions, job, proxy, session, cancellationToken);
			}
		}

		#endregion

		#region -- IEditorSink Implementation --

		/// <summary>
		/// Field selection is accepted and ignored.
		/// </summary>
		public void OnFieldSelected(IEditor sender, Field field)
		{
		}

		/// <summary>
		/// Fills SubstituteText for an AutoText word. The file's content is used when automatic
		/// expansion is on, the file exists and it is not a canned comment; otherwise the text is
		/// null. The inserted size is added to AutoTextCharacters after stripping HTML and
		/// trimming. For example, a stripped text of "  Normal exam.\r\n" adds 12.
		/// </summary>
		public void OnAutoText(IEditor sender, AutoTextWord autoTextWord)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OnAutoText));

			try
			{
				var cancellationToken = GetJobCancellationToken();
				var job = JobSubsystem.GetCurrentJob();
				var session = SessionSubsystem.GetCurrentSession();
				var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
				var autoTextFile = AutoTextSubsystem.GetFile(autoTextWord.AutoText, cancellationToken);

                string expansion = null;
                if (user.AutoTextSettings.AutomaticallyExpand.GetValueOrDefault() &&
                    autoTextFile != null && !autoTextFile.IsCannedComment)
				{
					using (var stream = new MemoryStream())
					{
						AutoTextSubsystem.LoadContent(autoTextFile, stream, cancellationToken);
						// LoadContent leaves the stream at its end, so it is rewound before the
						// reader starts.
						stream.Position = 0;
						using (var reader = new StreamReader(stream))
						{
							expansion = reader.ReadToEnd();
						}
					}
                    
                    if (expansion != null)
                    {
                        var autoTextText = expansion.StripHTML();
                        job.AutoTextCharacters += autoTextText.Trim().TrimEnd('\r', '\n').Length;    
                    }
				}
                
				// This is assigned even when expansion stayed null; the exception path skips the
				// assignment.
				autoTextWord.SubstituteText = expansion;
			}
			catch (Exception exception)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnAutoText: {0}", exception);
				OperationSubsystem.UpdateStatus("Unable to Insert AutoText.");
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Runs after AutoText insertion. When JumpToNextBracket is on, it can first move the
		/// cursor to the start, then queue the field walk on the dispatcher. Failures that reach
		/// this handler are traced and reported in the status.
		/// </summary>
		public async void OnAutoTextComplete(IEditor sender)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OnAutoTextComplete));

			try
			{
				var cancellationToken = GetJobCancellationToken();
				var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

				if (user.AutoTextSettings.JumpToNextBracket.GetValueOrDefault())
				{
					if (user.AutoTextSettings.SetCursorToStart.GetValueOrDefault())
					{
						sender.MoveToStart();
					}

					await Dispatcher.InvokeAsync(() => JumpToNextFieldAsync(cancellationToken));
				}
			}
			catch (Exception exception)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnAutoTextComplete: {0}", exception);
				OperationSubsystem.UpdateStatus("Unable to Jump To Next Bracket After AutoText.");
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Editor exceptions are traced, posted to the status and shown in a modal box; nothing is
		/// rethrown.
		/// </summary>
		public void OnException(IEditor sender, Exception exception)
		{
			traceSource.TraceEvent(TraceEventType.Error, 0, "Editor Exception: {0}", exception);
			OperationSubsystem.UpdateStatus("Editor Error has occurred.");

			MessageBox.Show(
				"An editor error has occurred.",
				"Editor Error",
				MessageBoxButton.OK,
				MessageBoxImage.Exclamation);
		}

		/// <summary>
		/// JavaScript errors are always traced and posted to the status. A message box follows only
		/// when there is a session and the user's DisplayJavaScriptErrors setting is on. Any
		/// exception is swallowed, so reporting an error cannot raise another one.
		/// </summary>
		public void OnJavaScriptError(IEditor sender, Uri url, int line, string message)
		{
			try
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "OnJavaScriptError url: {0}, line: {1} message: {2}",
					url, line, message);

				OperationSubsystem.UpdateStatus("JavaScript Error has occurred.");

				var session = SessionSubsystem.GetCurrentSession();
				if (session != null)
				{
					var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
					if (user != null)
					{
						if (user.DisplayJavaScriptErrors.GetValueOrDefault())
						{
							MessageBox.Show(
								string.Format("Url: {0}\r\nLine: {1}\r\nMessage: {2}", url, line, message),
								"JavaScript Error",
								MessageBoxButton.OK,
								MessageBoxImage.Exclamation);
						}
					}
				}
			}
			catch
			{
				// Ignore Exception
			}
		}

		/// <summary>
		/// Queues the spell check on the dispatcher and returns without waiting. The Start and Stop
		/// events cover only the queueing, and failures in the queued work are caught inside the
		/// lambda.
		/// </summary>
		public void OnSpellCheck(IEditor editor)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OnSpellCheck));
			try
			{
				Dispatcher.InvokeAsync(async () =>
				{
					try
					{
						await SpellcheckFactory.SpellCheckAsync(editorControl, this, SessionSubsystem, SettingsSubsystem);
					}
					catch (Exception exception)
					{
						traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnSpellCheck: {0}", exception);
						OperationSubsystem.UpdateStatus("Unable to Execute Spellcheck.");
					}
				});
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// A double-click on a voice cursor fragment hands the fragment to MovePlaybackToCursor; a
		/// failure only sets the status.
		/// </summary>
		public void OnVoiceCursorFragmentDoubleClick(IEditor sender, VoiceCursorFragment voiceCursorFragment)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(OnVoiceCursorFragmentDoubleClick));

			try
			{
				MovePlaybackToCursor(voiceCursorFragment);
			}
			catch (Exception exception)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnVoiceCursorFragmentDoubleClick: {0}", exception);
				OperationSubsystem.UpdateStatus("Unable to Move Playback To Cursor.");
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#endregion -- IEditorSink Implementation --

		#region - IFootpedalSubsystemSink -

		/// <summary>
		/// Looks up stored settings by device Id. A valid configuration is applied and the feature
		/// use is tracked. Otherwise, a view model is built and UnconfiguredDeviceConnectedAsync is
		/// queued on the dispatcher, so the prompt runs after this handler returns.
		/// </summary>
		public void DeviceConnected(Device device)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(DeviceConnected));

			try
			{
				var footPedalSettings = SettingsSubsystem.GetConfiguredFootPedal(device.Id);

				// With no stored settings, ?. yields a null configuration, which takes the
				// unconfigured path.
				var deviceConfiguration = footPedalSettings?.CreateFootPedalConfiguration();
				if (deviceConfiguration != null && deviceConfiguration.IsValid())
				{
					FootPedalSubsystem.SetFootPedalConfiguration(device, deviceConfiguration);
					AnalyticsSubsystem.TrackFeatureUse(FeatureEventKeys.ConnectedFootpedal);
				}
				else
				{
					var tokenSource = new CancellationTokenSource();
					var cancellationToken = tokenSource.Token;
					var footPedal = device.CreateFootPedalViewModel();

					Dispatcher.InvokeAsync(() => UnconfiguredDeviceConnectedAsync(footPedal, cancellationToken));
				}
			}
			catch (Exception exception)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceConnected: {0}", exception);
				OperationSubsystem.UpdateStatus("Unable to Connect Foot Pedal.");
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// A disconnect only posts a status message; the device is not otherwise touched.
		/// </summary>
		public void DeviceDisconnected(Device device)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, nameof(DeviceDisconnected));

			try
			{
				OperationSubsystem.UpdateStatus("FootPedal Disconnected.");
			}
			catch (Exception exception)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeviceDisconnected: {0}", exception);
				OperationSubsystem.UpdateStatus("Unable to Disconnect Foot Pedal.");
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#endregion -- IFootpedalSubsystemSink Implementation --
	}
}
