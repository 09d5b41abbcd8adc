/*
 * Handles dictation transport commands and the two-stage patient search for the main window. The
 * playback handlers read the user's playback settings with defaults filled in. They move the view
 * model's DictationPosition by a configured number of seconds, clamped to the recording, and push
 * that position to AudioPlayerSubsystem. The by-ID and by-name searches share one pipeline: search
 * patients, apply the chosen patient to the job, then search the configured related target (such
 * as appointments or orders) using that patient's Code, and apply the result. Each step reports
 * its outcome through OperationSubsystem. Cancellation is rethrown without a status, and other
 * failures set a failure status and are rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Interop;
using System.Windows.Threading;
using Solridex.Audio;
using Solridex.Core;
using Solridex.Encryption;
using Solridex.FootPedals;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Logic;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Caching;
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
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.XmlSerializers;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        /// <summary>
        /// Acts as a play/pause toggle. When not playing, it backs up by PauseIntervalInSeconds and
        /// then plays: at 00:10 with an interval of 3, playback resumes at 00:07; with an interval
        /// of 15 it resumes at 00:00; with a null interval it resumes where it stopped. When
        /// already playing, it pauses unless SeparatePlayAndPause is true, in which case it does
        /// nothing.
        /// </summary>
        private Task OnPlayDictationAsync(bool isMediaPlayerControllable)
        {
            try
            {
                PlaybackSettings playbackSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().PlaybackSettings;

                // Only the Playing state counts as playing, so paused and stopped players both
                // take the resume path.
                if (AudioPlayerSubsystem.GetPlaybackState() != MediaPlayerState.Playing)
                {
                    AttachVoiceCursorOnPlay(playbackSettings);

                    // Subtract gives a negative TimeSpan when the interval is longer than the
                    // elapsed position, which the next check clamps.
                    TimeSpan newPosition = MainWindowViewModel.DictationPosition.Subtract(TimeSpan.FromSeconds(playbackSettings.PauseIntervalInSeconds ?? 0));
                    if (newPosition < TimeSpan.Zero)
                    {
                        newPosition = TimeSpan.Zero;
                    }

                    // The view model is updated first and the player is then set from the view
                    // model's value, so both hold the same position before Play starts.
                    MainWindowViewModel.DictationPosition = newPosition;

                    AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;
                    AudioPlayerSubsystem.Play();
                }
                else if (playbackSettings.SeparatePlayAndPause != true)
                {
                    AudioPlayerSubsystem.Pause();
                }

                // The work is synchronous, so a completed task is returned. Because the method is
                // not async, an exception propagates straight to the caller rather than inside the
                // returned Task.
                return Task.FromResult(0);
            }
            catch (Exception ex)
            {
                // The status is set for the user and the original exception is rethrown, so the
                // caller still sees the failure.
                OperationSubsystem.UpdateStatus("Unable to Play Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Pauses without touching DictationPosition, so the next Play backs up from wherever the
        /// player stopped.
        /// </summary>
        private Task OnPauseDictationAsync(bool isMediaPlayerControllable)
        {
            try
            {
                AudioPlayerSubsystem.Pause();
                return Task.FromResult(0);
            }
            catch (Exception ex)
            {
                OperationSubsystem.UpdateStatus("Unable to Pause Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Stops without changing DictationPosition; the stored position is what the next Play
        /// starts from.
        /// </summary>
        private Task OnStopDictationAsync(bool isMediaPlayerControllable)
        {
            try
            {
                AudioPlayerSubsystem.Stop();
                return Task.FromResult(0);
            }
            catch (Exception ex)
            {
                OperationSubsystem.UpdateStatus("Unable to Stop Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Moves back by RewindIntervalInSeconds, clamped at zero: from 00:20 with 5 it goes to
        /// 00:15, and from 00:02 with 5 it goes to 00:00. It does not call Play or Pause itself.
        /// CheckPlaybackAfterSeek runs only after both the view model and the player hold the new
        /// position.
        /// </summary>
        private Task OnRewindDictationAsync(bool isMediaPlayerControllable)
        {
            try
            {
                PlaybackSettings playbackSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().PlaybackSettings;

                AttachVoiceCursorOnRewindAndFastForward(playbackSettings);

                TimeSpan newPosition = MainWindowViewModel.DictationPosition.Subtract(TimeSpan.FromSeconds(playbackSettings.RewindIntervalInSeconds ?? 0));
                if (newPosition < TimeSpan.Zero)
                {
                    newPosition = TimeSpan.Zero;
                }

                MainWindowViewModel.DictationPosition = newPosition;
                AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;

                CheckPlaybackAfterSeek(playbackSettings);

                return Task.FromResult(0);
            }
            catch (Exception ex)
            {
                OperationSubsystem.UpdateStatus("Unable to Rewind Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Moves forward by FastForwardIntervalInSeconds, clamped at DictationDuration: at 00:58
        /// with 5 on a one-minute recording it lands on 01:00. As with rewind, playback state is
        /// left to CheckPlaybackAfterSeek after the seek.
        /// </summary>
        private Task OnFastForwardDictationAsync(bool isMediaPlayerControllable)
        {
            try
            {
                PlaybackSettings playbackSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().PlaybackSettings;

                AttachVoiceCursorOnRewindAndFastForward(playbackSettings);

                TimeSpan newPosition = MainWindowViewModel.DictationPosition.Add(TimeSpan.FromSeconds(playbackSettings.FastForwardIntervalInSeconds ?? 0));
                if (newPosition > MainWindowViewModel.DictationDuration)
                {
                    newPosition = MainWindowViewModel.DictationDuration;
                }

                MainWindowViewModel.DictationPosition = newPosition;
                AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;

                CheckPlaybackAfterSeek(playbackSettings);

                return Task.FromResult(0);
            }
            catch (Exception ex)
            {
                OperationSubsystem.UpdateStatus("Unable to Fast Forward Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Searches patients by a known ID without first showing the search window (no
        /// ShowWindowBeforeSearching flag), then runs the related-artifact search for the chosen
        /// patient. Each stage can end early: no result, null rows, or the user going back.
        /// </summary>
        private async Task OnSearchPatientsByIDAsync(Session session, Job job, bool jobIsDone, Patient jobPatient, string patientId, HeaderConfigurationContainer headerConfiguration, Solridex.InScribe.Subsystems.Operation.Operation operation)
        {
            // Taken once before the try so every await in both stages observes the same job token.
            CancellationToken jobCancellationToken = GetJobCancellationToken();

            try
            {
                IProxy proxy = GetProxy();

                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // Grid settings are looked up per header configuration Id, so each configuration
                // keeps its own patient and artifact column layouts.
                HeaderConfigurationSettings headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);

                DataGridSettings patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
                DataGridSettings artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;

                // These tags are passed to RemoveArtifacts only when the matching search finds
                // nothing.
                Uri patientTag = headerConfiguration.Model.RemovedPatientTranscriptionTag;
                Uri artifactTag = headerConfiguration.Model.RemovedArtifactsTranscriptionTag;

                // ========== Patient Search ==========
                List<QueryParameterFieldData> patientFieldData = new List<QueryParameterFieldData>
                {
                    new QueryParameterFieldData
                    {
                        // The only criterion is the patient Id field, matched against the supplied
                        // text.
                        Field = new PatientField { Property = PatientFieldProperty.Id }.ToField(),
                        Data = new TextData { Data = patientId }
                    }
                };

                // Remove All is always offered. ShowSingleResult is added with |= only when the
                // selector returns true for the job's pool and the user's search settings.
                ArtifactSearchOptions artifactOptions = ArtifactSearchOptions.ShowRemoveAllButton;
                if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(job.PoolSettings, userSettings.SearchSettings)) artifactOptions |= ArtifactSearchOptions.ShowSingleResult;

                // The job's current patient, if any, is passed as the preselected row.
                ArtifactSearchResult selectedPatient = await SearchForArtifactsAsync(
                    proxy,
                    artifactOptions,
                    headerConfiguration.Model.PatientSearching,
                    patientFieldData,
                    GetArtifactSelections(job, "Patient"),
                    patientDataGridSettings,
                    job,
                    session,
                    jobCancellationToken);

                // -- Case: Search returned no results
                if (selectedPatient.DidNotFindResult)
                {
                    // When no patient is found, artifacts for the patient target are removed using
                    // patientTag and the operation reports "not found". The appointment stage is
                    // skipped.
                    RemoveArtifacts(job, headerConfiguration.Model.PatientSearching.Target, patientTag);
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);

                    return;
                }

                // Null rows without DidNotFindResult report the same "not found" status but remove
                // nothing from the job.
                if (selectedPatient.Rows == null) {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                    return;
                }

                // These are the job's current selections for the appointment search target. They
                // are passed to that search as its preselected artifact IDs.
                IEnumerable<Uri> preselectedArtifactIds = GetArtifactSelections(job, headerConfiguration.Model.ArtifactSearching.Target);

                // Flags are combined independently, so the patient apply can carry neither, one or
                // both of the options.
                ArtifactApplyOptions patientApplyOptions = ArtifactApplyOptions.None;
                if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings)) patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, jobCancellationToken)) patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;

                // Assumes the apply returns at least one ClientPatient. An empty result makes
                // First throw, and the general catch below then reports "unable to search" and
                // rethrows.
                ClientPatient patientEntity = (await ApplyArtifactSearchSelectionsAsync(
                    session,
                    job,
                    headerConfiguration.Model.PatientSearching.Target,
                    jobCancellationToken,
                    proxy,
                    selectedPatient.Rows,
                    patientApplyOptions)).Cast<ClientPatient>().First();

                // ========== Appointment Search ==========
                IEnumerable<QueryParameterFieldData> appointmentSearchFieldData = CreateFieldDataForArtifactSearchByPatient(patientEntity);

                // The second window offers Go Back and hides Search, because its criteria are
                // fixed to the chosen patient.
                ArtifactSearchOptions appointmentSearchOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowGoBackButton | ArtifactSearchOptions.HideSearchButton;
                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings)) appointmentSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                // Only the exact, case-sensitive target "Order" enables multiple selections; other
                // targets keep a single choice.
                if (headerConfiguration.Model.ArtifactSearching.Target == "Order") appointmentSearchOptions |= ArtifactSearchOptions.AllowMultipleSelections;

                ArtifactSearchResult selectedAppointment = await SearchForArtifactsAsync(proxy, appointmentSearchOptions, headerConfiguration.Model.ArtifactSearching, appointmentSearchFieldData, preselectedArtifactIds, artifactDataGridSettings, job, session, jobCancellationToken);

                // Going back hands control to RestartPatientSearchAsync with the same settings,
                // tags, operation and token. This method then returns without setting a status.
                if (selectedAppointment.DidUserGoBack)
                {
                    await RestartPatientSearchAsync(userSettings.SearchSettings, proxy, headerConfiguration.Model.PatientSearching, patientDataGridSettings, headerConfiguration.Model.ArtifactSearching, artifactDataGridSettings,
                                                    headerConfiguration.Model.RemovedPatientTranscriptionTag, headerConfiguration.Model.RemovedArtifactsTranscriptionTag, operation, job, session, jobCancellationToken);
                    return;
                }

                if (selectedAppointment.DidNotFindResult)
                {
                    // The patient is already applied, so only artifacts of the related target are
                    // removed, using artifactTag. The general status line then reports that the
                    // patient was loaded.
                    RemoveArtifacts(job, headerConfiguration.Model.ArtifactSearching.Target, artifactTag);
                    OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);

                    return;
                }

                // Null rows leave the job's related artifacts untouched and report only that the
                // patient was loaded.
                if (selectedAppointment.Rows == null) {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
                    return;
                }

                // Unlike the patient apply, this apply never adds ApplyDenormalizedAppointment;
                // only the all-fields flag can be set.
                ArtifactApplyOptions appointmentApplyOptions = ArtifactApplyOptions.None;
                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, jobCancellationToken)) appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;

                await ApplyArtifactSearchSelectionsAsync(session, job, headerConfiguration.Model.ArtifactSearching.Target, jobCancellationToken, proxy, selectedAppointment.Rows, appointmentApplyOptions);

                // Reached only when both stages applied a selection.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
            }
            catch (OperationCanceledException)
            {
                // Rethrown before the general catch, so a cancelled search sets no failure status.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, including one from either apply step, marks the operation as
                // unable to search before rethrowing.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsUnableToSearch);
                throw;
            }
        }

        /// <summary>
        /// Same two-stage pipeline as the ID search, except that the patient stage starts with no
        /// criteria. The window opens before any search and stays open on empty results, so the
        /// user types the criteria.
        /// </summary>
        private async Task OnSearchPatientsByNameAsync(Session session, Job job, bool jobIsDone, HeaderConfigurationContainer headerConfiguration, Solridex.InScribe.Subsystems.Operation.Operation operation)
        {
            CancellationToken jobCancellationToken = GetJobCancellationToken();

            try
            {
                IProxy proxy = GetProxy();

                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                HeaderConfigurationSettings headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);

                DataGridSettings patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
                DataGridSettings artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;

                // ========== Patient Search ==========
                // Track any patient EMRs that were removed by the user. This is needed later when searching for appointments once the patient has been saved.
                Uri patientTag = headerConfiguration.Model.RemovedPatientTranscriptionTag;
                Uri artifactTag = headerConfiguration.Model.RemovedArtifactsTranscriptionTag;

                // Always need to show the patient search dialog since you need a patient.
                ArtifactSearchOptions patientOptions = ArtifactSearchOptions.ShowWindowBeforeSearching | ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowEmptyResults;
                // ShowSingleResult is decided by the same selector as in the ID search, so both
                // entry points treat a lone match alike.
                if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(job.PoolSettings, userSettings.SearchSettings)) patientOptions |= ArtifactSearchOptions.ShowSingleResult;

                // Null field data means there are no preset criteria; they come from what the user
                // enters in the window.
                ArtifactSearchResult selectedPatient = await SearchForArtifactsAsync(proxy, patientOptions, headerConfiguration.Model.PatientSearching, null, GetArtifactSelections(job, "Patient"), patientDataGridSettings, job, session, jobCancellationToken);

                // -- Case: Search returned no results
                if (selectedPatient.DidNotFindResult)
                {
                    // Remove EMRs in the appointment queue that were a result of the user removing the patient
                    RemoveArtifacts(job, headerConfiguration.Model.PatientSearching.Target, patientTag);
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);

                    return;
                }

                // Reports "not found" without removing artifacts, unlike the DidNotFindResult case
                // above.
                if (selectedPatient.Rows == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                    return;
                }

                // Read before the patient selection is applied, so it holds the job's related
                // selections as they were at that point.
                IEnumerable<Uri> preselectedArtifactIds = GetArtifactSelections(job, headerConfiguration.Model.ArtifactSearching.Target);

                ArtifactApplyOptions patientApplyOptions = ArtifactApplyOptions.None;
                if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings)) patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, jobCancellationToken)) patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;

                // First throws if the apply yields nothing, and a non-ClientPatient element makes
                // Cast throw. Both reach the general catch.
                ClientPatient patientEntity = (await ApplyArtifactSearchSelectionsAsync(
                    session,
                    job,
                    headerConfiguration.Model.PatientSearching.Target,
                    jobCancellationToken,
                    proxy,
                    selectedPatient.Rows,
                    patientApplyOptions)).Cast<ClientPatient>().First();

                // ========== Appointment Search ==========
                IEnumerable<QueryParameterFieldData> appointmentSearchFieldData = CreateFieldDataForArtifactSearchByPatient(patientEntity);

                ArtifactSearchOptions appointmentSearchOptions = ArtifactSearchOptions.ShowRemoveAllButton | ArtifactSearchOptions.ShowGoBackButton | ArtifactSearchOptions.HideSearchButton;
                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings)) appointmentSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                // As in the ID search, only the "Order" target allows several rows to be chosen.
                if (headerConfiguration.Model.ArtifactSearching.Target == "Order") appointmentSearchOptions |= ArtifactSearchOptions.AllowMultipleSelections;

                ArtifactSearchResult selectedAppointment = await SearchForArtifactsAsync(proxy, appointmentSearchOptions, headerConfiguration.Model.ArtifactSearching, appointmentSearchFieldData, preselectedArtifactIds, artifactDataGridSettings, job, session, jobCancellationToken);

                if (selectedAppointment.DidUserGoBack)
                {
                    // Restart uses the same token, so cancelling the job also ends the restarted
                    // search.
                    await RestartPatientSearchAsync(userSettings.SearchSettings, proxy, headerConfiguration.Model.PatientSearching, patientDataGridSettings, headerConfiguration.Model.ArtifactSearching, artifactDataGridSettings,
                                                    headerConfiguration.Model.RemovedPatientTranscriptionTag, headerConfiguration.Model.RemovedArtifactsTranscriptionTag, operation, job, session, jobCancellationToken);
                    return;
                }

                // -- Case: Search returned no results
                if (selectedAppointment.DidNotFindResult)
                {
                    // Remove EMRs in the appointment queue that were a result of the user removing the Appointments
                    RemoveArtifacts(job, headerConfiguration.Model.ArtifactSearching.Target, artifactTag);

                    // Did not find an appointment, but we still have the patient.
                    OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);

                    return;
                }

                // Null rows keep the applied patient and change no related artifacts.
                if (selectedAppointment.Rows == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
                    return;
                }

                ArtifactApplyOptions appointmentApplyOptions = ArtifactApplyOptions.None;
                // The all-fields check is repeated per stage, and each check awaits the document
                // type lookup with the job token.
                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(job.DocumentType, CachingSubsystem, DatabaseSubsystem, jobCancellationToken)) appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;

                await ApplyArtifactSearchSelectionsAsync(session, job, headerConfiguration.Model.ArtifactSearching.Target, jobCancellationToken, proxy, selectedAppointment.Rows, appointmentApplyOptions);

                // Same success status as the ID search, set only after both applies finish.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsUnableToSearch);
                throw;
            }
        }

        /// <summary>
        /// Creates field data appropriate for searching document artifacts based on a patient search result.
        /// </summary>
        /// <param name="patientEntity">The patient to search against.</param>
        private static List<QueryParameterFieldData> CreateFieldDataForArtifactSearchByPatient(ClientPatient patientEntity)
        {
            // Although the field is PatientFieldProperty.Id, its value is the patient's Code, so
            // the related search matches on Code. A new list is built on each call.
            List<QueryParameterFieldData> fieldData = new List<QueryParameterFieldData>
            {
                new QueryParameterFieldData
                {
                    Field = new PatientField { Property = PatientFieldProperty.Id }.ToField(),
                    Data = new TextData { Data = patientEntity.Code }
                }
            };

            return fieldData;
        }

        /// <summary>
        /// Maps a target name to the job's current selection IDs for preselection. Matching uses
        /// exact, case-sensitive strings. "Patient" and "PatientVisit" yield at most one Uri each.
        /// "Order" yields one Uri per order, so three orders give three Uris. A null selection or
        /// any other name yields an empty sequence.
        /// </summary>
        private static IEnumerable<Uri> GetArtifactSelections(Job job, string artifactType)
        {
            switch (artifactType)
            {
                case "Patient":
                    Patient patient = job.Patient;

                    return patient != null ? new[] { patient.Id } : Enumerable.Empty<Uri>();

                case "PatientVisit":
                    PatientVisit patientVisit = job.PatientVisit;

                    return patientVisit != null ? new[] { patientVisit.Id } : Enumerable.Empty<Uri>();

                case "Order":
                    ObservableCollection<PatientOrder> patientOrders = job.PatientOrders;

                    // ToList copies the IDs at call time, so later changes to the observable
                    // collection do not alter the returned sequence.
                    return patientOrders != null ? patientOrders.Select(i => i.Id).ToList() : Enumerable.Empty<Uri>();

                default:
                    return Enumerable.Empty<Uri>();
            }
        }
    }
}
