/*
 * Builds the main window's commands in one setup pass. It first derives condition flows from the
 * session, current job, main view model and audio player containers, mostly by reading one
 * property and testing it. It then assigns command properties on MainWindowViewModel through
 * CreateCommand or CreateCommandWithParameter. Each call takes a name string, the flows whose
 * element types match its generic arguments in order, an async handler, and often an Operation
 * carrying a status description. The view-model source and the audio player, operation and jump
 * containers are filled only at the very end, after all the assignments.
 */
namespace Solridex.InScribe.Windows.Main
{
    using Solridex.InScribe.Subsystems.AudioPlayer;
    using System;
    using Solridex.DataFlow;
    using Solridex.DataFlow.Flows;
    using Subsystems.Database;
    using Subsystems.Database.Entities;
    using Subsystems.Job;
    using Subsystems.Jump;
    using Subsystems.Operation;
    using Subsystems.Session;
    using System.Linq;
    using System.Windows;
    using System.Collections.ObjectModel;
    using Subsystems.Transfer;
    using ViewModels;
    using Controls;
    using Subsystems.Settings;
    using ServiceProxy.Containers;

    public partial class MainWindow
    {
        /// <summary>
        /// Reads the container fields and assigns MainWindowViewModel properties directly, so
        /// MainWindowViewModel must already be non-null when this runs, or the first assignment
        /// throws a NullReferenceException. There is no guard against a second call: another call
        /// creates a fresh view-model source, reassigns each command property and fills the
        /// containers again.
        /// </summary>
        private void InitializeCommandBindings()
        {
            // Decides whether a dictation media type string is playable. Only two values pass,
            // compared without regard to case. For example "audio/mpeg" becomes "AUDIO/MPEG" and
            // passes, "Audio/X-Wav" passes, while "audio/wav" and "audio/mpeg; rate=8000" fail,
            // because the check is exact string equality after upper-casing.
            Func<string, bool> mediaTypeIsValid = mediaType =>
            {
                // A null media type returns false here instead of reaching ToUpperInvariant, which
                // would throw on null.
                if (mediaType == null)
                    return false;
                // ToUpperInvariant keeps the comparison independent of the current UI culture, so
                // culture-specific casing rules cannot turn a valid type into a mismatch.
                var upperMediaType = mediaType.ToUpperInvariant();
                return upperMediaType == "AUDIO/MPEG" || upperMediaType == "AUDIO/X-WAV";
            };
            // Assumes a non-null session, since it dereferences it with no check. The null check
            // on the settings it returns happens in the two flows further down.
            Func<Session, CompanyUserSettings> companyUserSettingsFunc = session => session.CompanyUserSettings;

            // Source flow for the window's view model. It is created with no argument, and
            // MainWindowViewModel is pushed into it by Fill only after all the commands below are
            // assigned, so the view-model based conditions get their first value at the end of
            // setup.
            var mainWindowViewModelContainer = new Source<MainWindowViewModel>();
            // Holds the session field through the IFlow<Session> interface type, so the
            // session-derived conditions and the command inputs below all start from this one
            // local.
            IFlow<Session> sessionSubsystemContainer = __sessionContainer;
            // Two conditions on the same IsTrainingMode property with opposite expected values, so
            // for any given session at most one of them matches. The true one feeds
            // SelectTrainingLessons and the false one feeds ViewFeedback.
            var isTrainingModeTrue = sessionSubsystemContainer.PropertyEquals(nameof(Session.IsTrainingMode), s => s.IsTrainingMode, true);
            var isTrainingModeFalse = sessionSubsystemContainer.PropertyEquals(nameof(Session.IsTrainingMode), s => s.IsTrainingMode, false);
            // A non-null ShortcutKeys view model is the second input of ShowShortcutKeyList.
            var shortcutKeysVmContainer = mainWindowViewModelContainer.PropertyNotNull(nameof(MainWindowViewModel.ShortcutKeys), mwvm => mwvm.ShortcutKeys);
            // CanViewPool must both have a value and be true. A null CanViewPool and an explicit
            // false are treated the same way by ShowPool.
            var canViewPoolContainer = mainWindowViewModelContainer.PropertyHasValue(nameof(MainWindowViewModel.CanViewPool), vm => vm.CanViewPool).IsTrue();
            // Projects the session onto its company user settings. NewTranscription and
            // ViewPriorTranscriptions take their conditions from this flow.
            var companyUserSettingsContainer = sessionSubsystemContainer.Select(session => companyUserSettingsFunc(session));
            // Both flows check for null, so a session without company user settings disables
            // NewTranscription and ViewPriorTranscriptions instead of throwing.
            var canCreateNewTranscriptionContainer = companyUserSettingsContainer.Select(settings => settings != null && settings.CanCreateNewTranscriptions == true).IsTrue();
            var canViewPriorTranscriptionsContainer = companyUserSettingsContainer.Select(i => i != null && i.CanViewPriorTranscriptions == true).IsTrue();
            IFlow<Job> jobContainer = __jobContainer;
            // Condition shared by most editing commands: the current job's IsDone must equal
            // false. Commands that omit it, such as Find, PreviewTranscription or
            // CompleteTranscription, still receive a job that is done.
            var isJobNotDone = jobContainer.PropertyEquals(nameof(Job.IsDone), i => i.IsDone, false);
            // Job flow derived by TransferSubsystem from the plain job flow. LockTranscription,
            // the Copy commands, SplitTranscription and CompleteTranscription take their Job from
            // this flow instead of from jobContainer.
            var groundedJobContainer = TransferSubsystem.CreateGroundedJobFlow(jobContainer);
            // Pool-level permission to view prior transcriptions. The chain passes only when
            // PoolSettings is non-null, CanViewPrior has a value and that value is true.
            // ViewPriorTranscriptions also needs the company-level permission, so both settings
            // must allow it.
            var jobCanViewPrior =
                jobContainer
                    .PropertyNotNull(nameof(Job.PoolSettings), i => i.PoolSettings)
                    .PropertyHasValue(nameof(PoolSettings.CanViewPrior), i => i.CanViewPrior)
                    .IsTrue();
            // Header configuration flow. It is passed as the last input of the patient and
            // appointment search commands.
            IFlow<HeaderConfigurationContainer> headerConfigurationContainerContainer = __headerConfigurationContainer;
            // Non-null patient of the current job. It is the base for the patient name and code
            // conditions and a direct input of several patient commands.
            var patientContainer = jobContainer.PropertyNotNull(nameof(Job.Patient), i => i.Patient);
            // True when the job's pool offers a choice of quality levels and the job has no
            // correction transcription. Example: QAIsOptional null, CanChooseQALevel true and
            // CorrectionTranscriptionID null give hasQualityLevels true and correctionExists
            // false, so the result is true. The same pool with CorrectionTranscriptionID 42 gives
            // false. Only MarkForQA uses this flow, through IsTrue().
            var jobQALevel = jobContainer.Select(job =>
            {
                // A job without pool settings yields false here rather than dereferencing null in
                // the checks below.
                var poolSettings = job.PoolSettings;
                if (poolSettings == null)
                    return false;
                // GetValueOrDefault treats an unset flag as false, and either flag being true is
                // enough.
                var hasQualityLevels =
                        (poolSettings.QAIsOptional.GetValueOrDefault())
                        || (poolSettings.CanChooseQALevel.GetValueOrDefault());
                // A null CorrectionTranscriptionID and an ID of 0 both count as "no correction".
                // Any other value, positive or negative, blocks the QA choice.
                var correctionExists = (job.CorrectionTranscriptionID.GetValueOrDefault() != 0);
                return hasQualityLevels && !correctionExists;
            });
            // Present only while the job has a DictationIndex. Its TimeSpan value is an input of
            // JumpToDictationIndex and ClearDictationIndex.
            var jobDictationIndexContainer = jobContainer.PropertyHasValue(nameof(Job.DictationIndex), i => i.DictationIndex);
            // The filter rejects both null and empty comments, so ClearComments gets a comment
            // string only when there is text to clear.
            var containerComments = jobContainer
                .Property(nameof(Job.Comments), i => i.Comments)
                .Filter(i => string.IsNullOrEmpty(i) == false);
            // Selected canned comment text. Null and empty selections are filtered out before it
            // reaches InsertCannedComment.
            var containerCannedComment = mainWindowViewModelContainer
                .Property(nameof(MainWindowViewModel.SelectedCannedComment), i => i.SelectedCannedComment)
                .Filter(i => string.IsNullOrEmpty(i) == false);
            // Selected auto-text item. It gets the same null-or-empty filtering before it reaches
            // InsertAutoText.
            var containerInsertAutoText = mainWindowViewModelContainer
                .Property(nameof(MainWindowViewModel.SelectedAutoTextItem), i => i.SelectedAutoTextItem)
                .Filter(i => string.IsNullOrEmpty(i) == false);
            // Selected comment tag on the view model. It must be non-null for DeleteCommentTag.
            var containerSelectedCurrentCommentTag = mainWindowViewModelContainer.PropertyNotNull(nameof(MainWindowViewModel.SelectedCurrentCommentTag), i => i.SelectedCurrentCommentTag);
            // A job without pool settings, or an unset CanInvalidate, counts as false, so only
            // pools that set it to true allow invalidation.
            var jobCanInvalidate = jobContainer.Select(i => i.PoolSettings != null && i.PoolSettings.CanInvalidate.GetValueOrDefault()).IsTrue();
            // TranscriptionID must have a value. Its int feeds RepoolTranscription and
            // FindExistingTranscription.
            var jobTranscriptionIDHavingValue = jobContainer.PropertyHasValue(nameof(Job.TranscriptionID), i => i.TranscriptionID);
            // Session admin flag reduced to a true-only condition for EditPatient.
            var sessionIsAdminContainer = sessionSubsystemContainer.Select(session => session.IsAdmin).IsTrue();
            // Order number must be neither null nor empty for SearchAppointmentsByOrderNumber.
            var jobOrderNumberIsNotNullOrEmptyContainer = jobContainer.Property(nameof(Job.OrderNumber), i => i.OrderNumber).IsNotNullOrEmpty();
            // Selected authenticator. It is an input of DeleteAuthenticator and both move
            // commands, and it is the item whose position is tracked in
            // authenticatorPositionContainer.
            var mainWindowViewModelSelectedAuthenticator = mainWindowViewModelContainer.PropertyNotNull(nameof(MainWindowViewModel.SelectedAuthenticator), i => i.SelectedAuthenticator);
            // Selected associate, which EditCC and MakeAssociatePrimary take as their
            // AssociateViewModel.
            var mainWindowViewModelSelectedCurrentAssociate = mainWindowViewModelContainer.PropertyNotNull(nameof(MainWindowViewModel.SelectedCurrentAssociate), i => i.SelectedCurrentAssociate);
            // Associate name text typed by the user. Null or empty text is filtered out before
            // SearchAssociateByFullName receives it.
            var availableAssociateNameContainer = mainWindowViewModelContainer
                .Property(nameof(MainWindowViewModel.AvailableAssociateName), i => i.AvailableAssociateName)
                .Filter(i => string.IsNullOrEmpty(i) == false);
            // Selected discrete data field, shared by EditDiscreteData and DeleteDiscreteData.
            var mainWindowViewModelSelectedDiscreteDataField = mainWindowViewModelContainer.PropertyNotNull(nameof(MainWindowViewModel.SelectedDiscreteDataField), i => i.SelectedDiscreteDataField);
            // The `as` cast yields null when SelectedQARating is not a QARatingViewModel, and
            // PropertyNotNull then discards it. So this flow carries only selections of that type,
            // for AddQARating and AddOrSelectQARating.
            var ratingSelectedContainer = mainWindowViewModelContainer.PropertyNotNull(nameof(MainWindowViewModel.SelectedQARating), i => i.SelectedQARating as QARatingViewModel);
            // Same property as the flow above, cast to QAFeedbackRatingViewModel instead.
            // RemoveQARating and SelectQARating receive only selections of that type.
            var feedbackRatingLoadedContainer = mainWindowViewModelContainer.PropertyNotNull(nameof(MainWindowViewModel.SelectedQARating), i => i.SelectedQARating as QAFeedbackRatingViewModel);

            // Job author as a Uri. It feeds the template commands and the author appointment
            // search.
            var authorContainer = jobContainer.PropertyNotNull(nameof(Job.Author), i=>i.Author);
            // Reads Job.DocumentType. GetDocumentTemplates receives it as its second Uri, after
            // the author.
            var appointmentAuthorContainer = jobContainer.PropertyNotNull(nameof(Job.DocumentType), i => i.DocumentType);
            // AppointmentDate must have a value. Its DateTime is an input of
            // SearchAppointmentsByAuthor.
            var jobAppointmentDateContainer = jobContainer.PropertyHasValue(nameof(Job.AppointmentDate), i=>i.AppointmentDate);

            // Patient full name, passed through without a null check. IsNotNullOrEmpty is applied
            // where SearchPatientsByFullName consumes it.
            var patientNameContainer = patientContainer.Property(nameof(Patient.FullName), i => i.FullName);

            // Patient code must be non-empty. It is shared by InsertProblemList, EditProblemList,
            // SearchPatientsByID and SearchAppointmentsByPatient.
            var patientCodeContainer = patientContainer
                                            .Property(nameof(Patient.Code), i => i.Code).IsNotNullOrEmpty();

            // True only when the job has a Client whose OriginalString is non-empty. A null Client
            // is dropped by PropertyNotNull before the string check. Only InsertProblemList uses
            // it.
            var clientContainer = jobContainer.PropertyNotNull(nameof(Job.Client), i => i.Client)
                .Select(client => !string.IsNullOrEmpty(client.OriginalString)).IsTrue();

            // Available job list, re-read through CollectionChanged and kept only while it holds
            // more than one entry. With 0 or 1 jobs, SelectNextJob and SelectPreviousJob lack this
            // input; with 2 jobs it passes.
            var availableJobsContainer = mainWindowViewModelContainer
                .PropertyNotNull(nameof(MainWindowViewModel.AvailableJobs), i => i.AvailableJobs)
                .CollectionChanged()
                .Filter(i => i.Count > 1);
            // Both zoom predicates are strict. At 1.0 the decrease check fails and at 5.0 the
            // increase check fails, while at 3.0 both pass.
            var containerZoomLevelIsGreater = mainWindowViewModelContainer.FilterProperty(nameof(MainWindowViewModel.ZoomLevel), i => i.ZoomLevel, i => i > 1.0);
            var containerZoomLevelIsLess = mainWindowViewModelContainer.FilterProperty(nameof(MainWindowViewModel.ZoomLevel), i => i.ZoomLevel, i => i < 5.0);
            // A dictation of exactly one second fails the strict comparison, and a null length is
            // dropped by PropertyHasValue first.
            var jobDictationLengthIsValidContainer = jobContainer.PropertyHasValue(nameof(Job.DictationLength), i => i.DictationLength).Filter(i => i > TimeSpan.FromSeconds(1));
            var jobDictationMediaTypeIsValid = jobContainer.PropertyNotNull(nameof(Job.DictationMediaType), i => i.DictationMediaType).Filter(mediaType => mediaTypeIsValid(mediaType));
            // First of three conditions that the correction playback validity check joins.
            var jobHasCorrectionDictation = jobContainer.PropertyEquals(nameof(Job.HasCorrectionDictation), i => i.HasCorrectionDictation, true);
            // Correction dictation length must exist and be longer than one second. A value of
            // exactly TimeSpan.FromSeconds(1) is rejected.
            var jobCorrectionDictationLengthIsValidContainer = jobContainer.PropertyHasValue(nameof(Job.CorrectionDictationLength), i => i.CorrectionDictationLength).Filter(i => i > TimeSpan.FromSeconds(1));
            // Correction media type must be non-null and one of the two accepted types checked by
            // mediaTypeIsValid.
            var jobCorrectionDictationMediaTypeIsValid = jobContainer.PropertyNotNull(nameof(Job.CorrectionDictationMediaType), i => i.CorrectionDictationMediaType).Filter(mediaType => mediaTypeIsValid(mediaType));
            // Joins the three correction checks and maps the joined value to true, so the result
            // has the bool element type that ToggleCorrectionPlayback expects as its third
            // argument.
            var jobCorrectionDictationMediaFileIsValidContainer = FlowFactory.Join(jobHasCorrectionDictation, jobCorrectionDictationLengthIsValidContainer, jobCorrectionDictationMediaTypeIsValid).Select(i => true);

            // Audio player condition: CanUseMediaControls must equal true. It gates the dictation
            // index commands, SetVolume and the transport commands near the end of this method.
            var hasMediaPlayer = _AudioPlayerSubsystemContainer.PropertyEquals(nameof(AudioPlayerSubsystem.CanUseMediaControls), i => i.CanUseMediaControls, true);
            // IsASR must be true on the view model for the two voice-cursor commands.
            var isASRContainer = mainWindowViewModelContainer.PropertyEquals(nameof(MainWindowViewModel.IsASR), i => i.IsASR, true);
            // Non-null MTNotesEntry, typed input of ShowMTNotes.
            var jobMTNotesEntry = jobContainer.PropertyNotNull(nameof(Job.MTNotesEntry), i => i.MTNotesEntry);

            // Tracks where the selected authenticator sits in CurrentJobAuthenticators. The
            // resulting CollectionPosition exposes an Index and a Count, which the two move
            // conditions below test.
            var authenticatorPositionContainer = mainWindowViewModelContainer
                .PropertyNotNull(nameof(MainWindowViewModel.CurrentJobAuthenticators), i => i.CurrentJobAuthenticators)
                .CollectionChanged()
                .Position(mainWindowViewModelSelectedAuthenticator);
            // Move-up condition. With Count 3, Index 0 fails and Indexes 1 and 2 pass.
            var containerAuthenticatorPositionGreaterZero = authenticatorPositionContainer.Filter(i => i.Index > 0);
            // Move-down condition. With Count 3, Index 2 fails because 2 < 2 is false. With Count
            // 1, Index 0 fails both this check and the move-up check.
            var containerAuthenticatorPositionSmallerCollectionCount = authenticatorPositionContainer.Filter(i => i.Index < i.Count - 1);

            // All returns true on an empty sequence, so a job with no associates at all counts as
            // having no patient associate. The final Select turns the collection into a bool for
            // CreatePatientAssociate.
            var jobHasNoPatientAssociateContainer = mainWindowViewModelContainer
                .PropertyNotNull(nameof(MainWindowViewModel.CurrentJobAssociates), i => i.CurrentJobAssociates)
                .Filter(i => i.All(j => j.AssociateCreationType != AssociateCreationType.Patient))
                .Select(i => true);

            // GetValueOrDefault makes a null ShowRatingsTab compare as false, so only an explicit
            // true feeds JumpToRatings.
            var mainWindowViewModelShowRatingsTabContainer = mainWindowViewModelContainer.PropertyEquals(nameof(MainWindowViewModel.ShowRatingsTab), i => i.ShowRatingsTab.GetValueOrDefault(), true);

            // Dictation volume. It is the shared source of the louder and softer conditions.
            var voiceVolumeContainer = mainWindowViewModelContainer.Property(nameof(MainWindowViewModel.DictationVolume), i => i.DictationVolume);

            // Strictly above MinimumVolume: once the volume sits at the minimum, SetVolumeSofter
            // loses its input.
            var voiceVolumeIsSofterContainer = voiceVolumeContainer.Filter(i => i > PlaybackAndZoomSteps.MinimumVolume);
            // Strictly below MaximumVolume, mirroring the softer check at the top of the range.
            var voiceVolumeIsLouderContainer = voiceVolumeContainer.Filter(i => i < PlaybackAndZoomSteps.MaximumVolume);

            // Dictation speed. The faster and slower conditions are derived from it.
            var voiceSpeedContainer = mainWindowViewModelContainer.Property(nameof(MainWindowViewModel.DictationSpeed), i => i.DictationSpeed);
            // Strictly above MinimumPlaybackRate, so at the minimum rate SetPlaybackRateSlower has
            // no value.
            var voiceSpeedIsSlowerContainer = voiceSpeedContainer.Filter(i => i > PlaybackAndZoomSteps.MinimumPlaybackRate);
            // Strictly below MaximumPlaybackRate, so at the maximum rate SetPlaybackRateFaster has
            // no value.
            var voiceSpeedIsFasterContainer = voiceSpeedContainer.Filter(i => i < PlaybackAndZoomSteps.MaximumPlaybackRate);

            // Takes no input flows and no Operation, only a name and a handler.
            MainWindowViewModel.Exit =
              CreateCommand("Exit", OnExitAsync);

            // Session is the only input, and no Operation is passed.
            MainWindowViewModel.ExplorePersonalFiles =
               CreateCommand<Session>("ExplorePersonalFiles", sessionSubsystemContainer, OnExplorePersonalFilesAsync);

            // Session is the only input. The status description comes from the localization
            // subsystem.
            MainWindowViewModel.BackupPersonalFiles =
                CreateCommand<Session>(
                    "BackupPersonalFiles",
                    sessionSubsystemContainer,
                    OnBackupPersonalFilesAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesBackupOperation
                    });

            // Same inputs as BackupPersonalFiles, with its own localized description.
            MainWindowViewModel.RestorePersonalFiles =
                CreateCommand<Session>(
                    "RestorePersonalFiles",
                    sessionSubsystemContainer,
                    OnRestorePersonalFilesAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.PersonalFilesRestoreOperation
                    });

            // There is no isJobNotDone input here, so a preview is still available for a job that
            // is done.
            MainWindowViewModel.PreviewTranscription =
                CreateCommand<Session, Job>(
                    "PreviewTranscription",
                    sessionSubsystemContainer,
                    jobContainer,
                    OnPreviewTranscriptionAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.PreviewTranscriptionStatus
                    });

            // The name string "Knowledgebase" differs in casing from the property name, so a
            // search by property name will not find it.
            MainWindowViewModel.KnowledgeBase =
                CreateCommand<Session>(
                    "Knowledgebase",
                    sessionSubsystemContainer,
                    OnKnowledgeBaseAsync);

            // Session only, with no Operation.
            MainWindowViewModel.InScribeWebsite =
                CreateCommand<Session>(
                    "InScribeWebsite",
                    sessionSubsystemContainer,
                    OnInScribeWebsiteAsync);

            // The name string contains a space, and the description is a literal rather than a
            // localized string.
            MainWindowViewModel.AboutInScribe =
                CreateCommand<Session>(
                    "About InScribe",
                    sessionSubsystemContainer,
                    OnAboutInScribeAsync,
                    new Operation
                    {
                        Description = "About InScribe..."
                    });

            // Uses a literal description, like AboutInScribe.
            MainWindowViewModel.Support =
                CreateCommand<Session>(
                    "Support",
                    sessionSubsystemContainer,
                    OnSupportAsync,
                    new Operation
                    {
                        Description = "Support..."
                    });

            // Editor-lag handling requires a job that is not done.
            MainWindowViewModel.FixEditorLag =
                CreateCommand<Job, bool>(
                    "Fix Editor Lag",
                    jobContainer,
                    isJobNotDone,
                    OnFixEditorLagAsync,
                    new Operation
                    {
                        Description = "Fixing Editor Lag..."
                    });

            // Save needs a session, a job and a job that is not done, in that order, matching the
            // three generic arguments.
            MainWindowViewModel.Save =
                CreateCommand<Session, Job, bool>(
                    "Save",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    OnSaveAsync,
                    new Operation
                    {
                        Description = "Saving..."
                    });

            // Session only, with no Operation.
            MainWindowViewModel.StopDownloads =
                CreateCommand<Session>(
                    "StopDownloads",
                    sessionSubsystemContainer,
                    OnStopDownloadsAsync);

            // Needs an unfinished job and usable media controls. The Operation is created without
            // a description.
            MainWindowViewModel.MarkDictationIndex =
                CreateCommand<Job, bool, bool>(
                    "MarkDictationIndex",
                    jobContainer,
                    isJobNotDone,
                    hasMediaPlayer,
                    OnMarkDictationIndexAsync,
                    new Operation());

            // Same conditions as MarkDictationIndex.
            MainWindowViewModel.InsertDictationIndex =
                CreateCommand<Job, bool, bool>(
                    "InsertDictationIndex",
                    jobContainer,
                    isJobNotDone,
                    hasMediaPlayer,
                    OnInsertDictationIndexAsync,
                    new Operation());

            // The stored dictation index replaces isJobNotDone here, so jumping works on a done
            // job as long as an index exists and media controls are usable.
            MainWindowViewModel.JumpToDictationIndex =
                CreateCommand<Job, TimeSpan, bool>(
                    "JumpToDictationIndex",
                    jobContainer,
                    jobDictationIndexContainer,
                    hasMediaPlayer,
                    OnJumpToDictationIndexAsync,
                    new Operation());

            // The name string is "ClearIndex". Unlike the other index commands, it needs no media
            // controls, only an unfinished job with an index.
            MainWindowViewModel.ClearDictationIndex =
                CreateCommand<Job, bool, TimeSpan>(
                    "ClearIndex",
                    jobContainer,
                    isJobNotDone,
                    jobDictationIndexContainer,
                    OnClearDictationIndexAsync,
                    new Operation());

            // Built through CreateCommandWithParameter, the variant used for commands whose
            // handler takes a parameter besides the flow values.
            MainWindowViewModel.SetPlaybackRate =
                CreateCommandWithParameter<Session>(
                    "Set Playback Rate",
                    sessionSubsystemContainer,
                    OnSetPlaybackRateAsync);

            // Session only. The handler is OnResetPlaybackRateAsync.
            MainWindowViewModel.SetPlaybackRateToNormal =
                CreateCommand<Session>(
                    "SetPlaybackRateToNormal",
                    sessionSubsystemContainer,
                    OnResetPlaybackRateAsync);

            // The speed value itself is the only input, so the handler receives the current
            // decimal speed while it is still below the maximum.
            MainWindowViewModel.SetPlaybackRateFaster =
                CreateCommand<decimal>(
                    "IncreasePlaybackRate",
                    voiceSpeedIsFasterContainer,
                    OnIncreasePlaybackRateAsync);

            // Mirror of SetPlaybackRateFaster, using the above-minimum condition.
            MainWindowViewModel.SetPlaybackRateSlower =
                CreateCommand<decimal>("DecreasePlaybackRate",
                    voiceSpeedIsSlowerContainer,
                    OnDecreasePlaybackRateAsync);

            // Parameter-taking command. It needs media controls but not an unfinished job.
            MainWindowViewModel.SetVolume =
                CreateCommandWithParameter<Session, Job, bool>(
                    "SetVolume",
                    sessionSubsystemContainer,
                    jobContainer,
                    hasMediaPlayer,
                    OnSetVolumeAsync);

            // Receives the decimal volume only while it is below MaximumVolume.
            MainWindowViewModel.SetVolumeLouder =
                CreateCommand<decimal>(
                    "IncreaseVolume",
                    voiceVolumeIsLouderContainer,
                    OnIncreaseVolumeAsync);

            // Receives the decimal volume only while it is above MinimumVolume.
            MainWindowViewModel.SetVolumeSofter =
                CreateCommand<decimal>(
                    "DecreaseVolume",
                    voiceVolumeIsSofterContainer,
                    OnDecreaseVolumeAsync);

            // Combines the unfinished-job check with the joined correction-media check built
            // above.
            MainWindowViewModel.ToggleCorrectionPlayback =
                CreateCommand<Job, bool, bool>(
                    "ToggleCorrectionPlayback",
                    jobContainer,
                    isJobNotDone,
                    jobCorrectionDictationMediaFileIsValidContainer,
                    OnToggleCorrectionPlaybackAsync,
                    new Operation
                    {
                        Description = "Toggling correction playback..."
                    });

            // Depends only on the ASR flag. No job or session is passed.
            MainWindowViewModel.MoveVoiceToEditCursor =
                CreateCommand<bool>("MoveToEditCursor",
                    isASRContainer,
                    OnMoveVoiceToEditCursorAsync,
                    new Operation
                    {
                        Description = "Moving voice to cursor..."
                    });

            // Same ASR-only condition, without an Operation.
            MainWindowViewModel.AttachVoiceCursorToEditCursor =
                CreateCommand<bool>("AttachVoiceCursor",
                    isASRContainer,
                    OnAttachVoiceCursorToEditCursorAsync);

            // Find needs only a job, so it also works on a done job, unlike Replace below.
            MainWindowViewModel.Find =
                CreateCommand<Job>(
                    "Find",
                    jobContainer,
                    OnFindAsync);

            // Replace needs an unfinished job.
            MainWindowViewModel.Replace =
                CreateCommand<Job, bool>(
                    "Replace",
                    jobContainer,
                    isJobNotDone,
                    OnReplaceAsync);

            // Needs the company-level permission to create new transcriptions. The description is
            // taken from the NewTranscriptionWindow strings, not the CommandBindings strings.
            MainWindowViewModel.NewTranscription =
                CreateCommand<Session, bool>(
                    "NewTranscription",
                    sessionSubsystemContainer,
                    canCreateNewTranscriptionContainer,
                    OnNewTranscriptionAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.NewTranscriptionWindow.Status
                    });

            // The name string is "MarkForClientReview", not the property name.
            MainWindowViewModel.MarkForReview =
                CreateCommand<Job, bool>(
                    "MarkForClientReview",
                    jobContainer,
                    isJobNotDone,
                    OnMarkForReviewAsync,
                    new Operation
                    {
                        Description = "Marking for review..."
                    });

            // The QA override needs an unfinished job and a jobQALevel of true.
            MainWindowViewModel.MarkForQA =
                CreateCommand<Session, Job, bool, bool>(
                    "MarkForQA",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    jobQALevel.IsTrue(),
                    OnMarkForQAAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.WorkflowOverrideOperation
                    });

            // The grounded job flow is the only input.
            MainWindowViewModel.LockTranscription =
                CreateCommand<Job>(
                    "LockTranscription",
                    groundedJobContainer,
                    OnLockTranscriptionAsync);

            // Session plus the grounded job flow. The three copy commands and SplitTranscription
            // share this shape.
            MainWindowViewModel.CopyTranscription =
                CreateCommand<Session, Job>(
                    "CopyTranscription",
                    sessionSubsystemContainer,
                    groundedJobContainer,
                    OnCopyTranscriptionAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyTranscriptionOperation
                    });

            // Same inputs as CopyTranscription, with its own localized description.
            MainWindowViewModel.CopyDictation =
                CreateCommand<Session, Job>(
                    "CopyDictation",
                    sessionSubsystemContainer,
                    groundedJobContainer,
                    OnCopyDictationAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationOperation
                    });

            // Same inputs as CopyDictation.
            MainWindowViewModel.CopyDictationAndHeader =
                CreateCommand<Session, Job>(
                    "CopyDictationAndHeader",
                    sessionSubsystemContainer,
                    groundedJobContainer,
                    OnCopyDictationAndHeaderAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CopyDictationAndHeaderOperation
                    });

            // Split uses the grounded job flow as well.
            MainWindowViewModel.SplitTranscription =
                CreateCommand<Session, Job>(
                    "SplitTranscription",
                    sessionSubsystemContainer,
                    groundedJobContainer,
                    OnSplitTranscriptionAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SplitTranscriptionStatus
                    });

            // Needs an unfinished job and a pool whose CanInvalidate is true.
            MainWindowViewModel.InvalidateTranscription =
                CreateCommand<Session, Job, bool, bool>(
                    "InvalidateTranscription",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    jobCanInvalidate,
                    OnInvalidateTranscriptionAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InvalidateOperation
                    });

            // Needs a TranscriptionID but not an unfinished job, so repooling stays available
            // after the job is done.
            MainWindowViewModel.RepoolTranscription =
                CreateCommand<Session, Job, int>(
                    "Repool",
                    sessionSubsystemContainer,
                    jobContainer,
                    jobTranscriptionIDHavingValue,
                    OnRepoolTranscriptionAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.RepoolOperation
                    });

            // Unfinished job only, with a literal description.
            MainWindowViewModel.SpellCheck =
                CreateCommand<Job, bool>(
                    "SpellCheck",
                    jobContainer,
                    isJobNotDone,
                    OnSpellcheckAsync,
                    new Operation
                    {
                        Description = "Performing spellcheck..."
                    });

            // Takes the grounded job flow and no isJobNotDone input.
            MainWindowViewModel.CompleteTranscription =
                CreateCommand<Session, Job>(
                    "CompleteTranscription",
                    sessionSubsystemContainer,
                    groundedJobContainer,
                    OnCompleteTranscriptionAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CompleteJobStatus
                    });

            // The job list must hold at least two entries, and there must be a current job.
            MainWindowViewModel.SelectNextJob =
                CreateCommand<ObservableCollection<AvailableJobViewModel>, Job>(
                    "NextTranscription",
                    availableJobsContainer,
                    jobContainer,
                    OnSelectNextJobAsync,
                    new Operation
                    {
                        Description = "Selecting Next Job..."
                    });

            // Same inputs as SelectNextJob, with the previous-job handler.
            MainWindowViewModel.SelectPreviousJob =
                CreateCommand<ObservableCollection<AvailableJobViewModel>, Job>(
                    "PreviousTranscription",
                    availableJobsContainer,
                    jobContainer,
                    OnSelectPreviousJobAsync,
                    new Operation
                    {
                        Description = "Selecting Previous Job..."
                    });

            // Session only. The name string is "Upload".
            MainWindowViewModel.UploadJobs =
                CreateCommand<Session>(
                    "Upload",
                    sessionSubsystemContainer,
                    OnUploadJobsAsync,
                    new Operation
                    {
                        Description = "Uploading Jobs..."
                    });

            // The name string is "Next", and the description is localized.
            MainWindowViewModel.DownloadNextJob =
                CreateCommand<Session>(
                    "Next",
                    sessionSubsystemContainer,
                    OnDownloadNextJobAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetNext
                    });

            // Needs both an unfinished job and a TranscriptionID.
            MainWindowViewModel.FindExistingTranscription =
                CreateCommand<Session, Job, bool, int>(
                    "FindExistingTranscription",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    jobTranscriptionIDHavingValue,
                    OnFindExistingTranscriptionAsync,
                    new Operation
                    {
                        Description = "Finding Existing Transcription ..."
                    });

            // Unfinished job only.
            MainWindowViewModel.ClearRemainingFields =
                CreateCommand<Job, bool>(
                    "ClearRemainingFields",
                    jobContainer,
                    isJobNotDone,
                    OnClearRemainingFieldsAsync,
                    new Operation
                    {
                        Description = "Clearing fields..."
                    });

            // The name string is "NextField".
            MainWindowViewModel.JumpToNextField =
                CreateCommand<Job, bool>(
                    "NextField",
                    jobContainer,
                    isJobNotDone,
                    OnJumpToNextFieldAsync,
                    new Operation
                    {
                        Description = "Next field..."
                    });

            // Editing a patient additionally needs the session's admin flag to be true.
            MainWindowViewModel.EditPatient =
                CreateCommand<Session, Job, bool, bool>(
                    "EditPatient",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    sessionIsAdminContainer,
                    OnEditPatientAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.EditPatientOperation
                    });

            // Search by name needs no patient on the job, only an unfinished job and the header
            // configuration.
            MainWindowViewModel.SearchPatientsByName =
                CreateCommand<Session, Job, bool, HeaderConfigurationContainer>(
                    "PatientNameSearch",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    headerConfigurationContainerContainer,
                    OnSearchPatientsByNameAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatients
                    });

            // Parameter-taking command. It requires a patient and a non-empty full name, checked
            // with IsNotNullOrEmpty at this call site.
            MainWindowViewModel.SearchPatientsByFullName =
                CreateCommandWithParameter<Session, Job, bool, Patient, string, HeaderConfigurationContainer>(
                    "PatientsFullNameSearch",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    patientContainer,
                    patientNameContainer.IsNotNullOrEmpty(),
                    headerConfigurationContainerContainer,
                    OnSearchPatientsByFullNameAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatients
                    });

            // Has the largest input set here: an unfinished job, a patient, a non-empty patient
            // code and a client with a non-empty OriginalString.
            MainWindowViewModel.InsertProblemList =
                CreateCommand<Session, Job, bool, Patient, string, bool>(
                    "InsertProblemList",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    patientContainer,
                    patientCodeContainer,
                    clientContainer,
                    OnInsertProblemListAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListInserting
                    });

            // Needs only the patient code beyond the unfinished job. There is no patient or client
            // check, unlike InsertProblemList.
            MainWindowViewModel.EditProblemList =
                CreateCommand<Session, Job, bool, string>(
                    "EditProblemList",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    patientCodeContainer,
                    OnEditProblemListAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ProbListEditing
                    });

            // Requires the company-level permission and the pool-level permission together, plus
            // an unfinished job.
            MainWindowViewModel.ViewPriorTranscriptions =
                CreateCommand<Session, Job, bool, bool, bool>(
                    "ViewPriorTranscriptions",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    canViewPriorTranscriptionsContainer,
                    jobCanViewPrior,
                    OnViewPriorTranscriptionsAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewPriorOperation
                    });

            // Session only, with no Operation.
            MainWindowViewModel.ShowAutoText =
                CreateCommand<Session>(
                    "ShowAutoText",
                    sessionSubsystemContainer,
                    OnShowAutoTextAsync);

            // Needs the job author Uri.
            MainWindowViewModel.GetDictationTemplates =
                CreateCommand<Session, Job, bool, Uri>(
                    "GetDictationTemplates",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    authorContainer,
                    OnGetDictationTemplatesAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDictationTemplatesStatus
                    });

            // Needs the author and the document type, passed in that order as the two Uri
            // arguments.
            MainWindowViewModel.GetDocumentTemplates =
                CreateCommand<Session, Job, bool, Uri, Uri>(
                    "GetDocumentTemplates",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    authorContainer,
                    appointmentAuthorContainer,
                    OnGetDocumentTemplatesAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.GetDocTemplateOperation
                    });

            // The Operation is written with constructor parentheses here. It shares the same
            // localized SearchPatients description as the name searches.
            MainWindowViewModel.SearchPatientsByID =
                CreateCommand<Session, Job, bool, Patient, string, HeaderConfigurationContainer>("PatientIDSearch",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    patientContainer,
                    patientCodeContainer,
                    headerConfigurationContainerContainer,
                    OnSearchPatientsByIDAsync,
                    new Operation() { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatients });

            // Needs the author Uri and an appointment date.
            MainWindowViewModel.SearchAppointmentsByAuthor =
                CreateCommand<Session, Job, bool, Uri, DateTime, HeaderConfigurationContainer>("AppointmentAuthorSearch",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    authorContainer,
                    jobAppointmentDateContainer,
                    headerConfigurationContainerContainer,
                    OnSearchAppointmentsByAuthorAsync,
                    new Operation() { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsStatus });

            // Same inputs as SearchPatientsByID, with the appointment handler and description.
            MainWindowViewModel.SearchAppointmentsByPatient =
                CreateCommand<Session, Job, bool, Patient, string, HeaderConfigurationContainer>("AppointmentsPatientSearch",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    patientContainer,
                    patientCodeContainer,
                    headerConfigurationContainerContainer,
                    OnSearchAppointmentsByPatientAsync,
                    new Operation() { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsStatus });

            // Needs a non-empty order number.
            MainWindowViewModel.SearchAppointmentsByOrderNumber =
                CreateCommand<Session, Job, bool, string, HeaderConfigurationContainer>("AppointmentsOrderNumberSearch",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    jobOrderNumberIsNotNullOrEmptyContainer,
                    headerConfigurationContainerContainer,
                    OnSearchAppointmentsByOrderNumberAsync,
                    new Operation() { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsStatus });

            // Unfinished job only. The description is localized.
            MainWindowViewModel.InsertAuthor =
                CreateCommand<Session, Job, bool>("InsertAuthor",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    OnInsertAuthorAsync,
                    new Operation() { Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAuthorOperation });

            // Session only.
            MainWindowViewModel.ShowTranscriptionLog =
                CreateCommand<Session>(
                    "ShowTranscriptionLog",
                    sessionSubsystemContainer,
                    OnShowTranscriptionLogAsync);

            // Both inputs come from the operation and jump subsystem containers, which receive
            // their values in the final Fill calls.
            MainWindowViewModel.Jump =
                CreateCommand<OperationSubsystem, JumpSubsystem>(
                    "Jump",
                    _OperationSubsystemContainer,
                    _JumpSubsystemContainer,
                    OnJumpAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpOperation
                    });

            // Depends only on the view-model source, which is filled last.
            MainWindowViewModel.ResetPanelSizes =
                CreateCommand<MainWindowViewModel>(
                    "ResetPanelSizes",
                    mainWindowViewModelContainer,
                    OnResetPanelSizesAsync);

            // Needs the CanViewPool condition derived from the view model.
            MainWindowViewModel.ShowPool =
                CreateCommand<Session, bool>(
                    "ShowPool",
                    sessionSubsystemContainer,
                    canViewPoolContainer,
                    OnShowPoolAsync);

            // Session only, with a literal description.
            MainWindowViewModel.ConfigureFootPedal =
                CreateCommand<Session>(
                    "Configure Foot Pedal",
                    sessionSubsystemContainer,
                    OnConfigureFootPedalAsync,
                    new Operation
                    {
                        Description = "Configuring Foot Pedal..."
                    });

            // Available only outside training mode.
            MainWindowViewModel.ViewFeedback =
                CreateCommand<Session, bool>(
                    "ViewFeedback",
                    sessionSubsystemContainer,
                    isTrainingModeFalse,
                    OnViewFeedbackAsync);

            // Receives the zoom level while it is above 1.0.
            MainWindowViewModel.DecreaseEditorZoomLevel =
                CreateCommand<double>("DecreaseZoomLevel",
                    containerZoomLevelIsGreater,
                    OnDecreaseZoomLevelAsync);

            // Receives the zoom level while it is below 5.0.
            MainWindowViewModel.IncreaseEditorZoomLevel =
                CreateCommand<double>("IncreaseZoomLevel",
                    containerZoomLevelIsLess,
                    OnIncreaseZoomLevelAsync);

            // Resetting the zoom depends only on a job, not on the current zoom range.
            MainWindowViewModel.SetDefaultZoomLevel =
                CreateCommand<Job>("SetDefaultZoomLevel",
                    jobContainer,
                    OnSetDefaultZoomLevelAsync);

            // Takes no input flows.
            MainWindowViewModel.ShowCharacterMap =
                CreateCommand("ShowCharacterMap",
                    OnShowCharacterMapAsync);

            // Session and job, with no unfinished-job condition.
            MainWindowViewModel.GetCharacterCount =
                CreateCommand<Session, Job>("GetCharacterCount",
                    sessionSubsystemContainer,
                    jobContainer,
                    OnGetCharacterCountAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CharacterCountStatus
                    });

            // Session and job, with no Operation.
            MainWindowViewModel.ShowDictationDetails =
                CreateCommand<Session, Job>("ShowDictationDetails",
                    sessionSubsystemContainer,
                    jobContainer,
                    OnShowDictationDetailsAsync);

            // Needs a non-null MTNotesEntry on the job.
            MainWindowViewModel.ShowMTNotes =
                CreateCommand<Job, MTNotesEntry>("ShowMTNotes",
                    jobContainer,
                    jobMTNotesEntry,
                    OnShowMTNotesAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.NotesOperation
                    });

            // Needs the non-null ShortcutKeys view model.
            MainWindowViewModel.ShowShortcutKeyList =
                CreateCommand<Session, ShortcutKeysViewModel>("ShowShortcutKeyList",
                    sessionSubsystemContainer,
                    shortcutKeysVmContainer,
                    OnShowShortcutKeyListAsync);

            // Depends only on the view-model source.
            MainWindowViewModel.MaximizeEditor =
                CreateCommand<MainWindowViewModel>(
                    "MaximizeEditor",
                    mainWindowViewModelContainer,
                    OnMaximizeEditorAsync);

            // Parameter-taking zoom setter. It has no range condition, unlike the step commands.
            MainWindowViewModel.SetEditorZoomLevel =
                CreateCommandWithParameter<Session>(
                    "SetZoomLevel",
                    sessionSubsystemContainer,
                    OnSetEditorZoomLevelAsync);

            // Unfinished job only.
            MainWindowViewModel.ClearPatientLetter =
                CreateCommand<Job, bool>("Clear Patient Letter",
                    jobContainer,
                    isJobNotDone,
                    OnClearPatientLetterAsync,
                    new Operation
                    {
                        Description = "Clearing patient letter..."
                    });

            // Session only. The description is localized.
            MainWindowViewModel.ShowOptions =
                CreateCommand<Session>(
                    "ShowOptions",
                    sessionSubsystemContainer,
                    OnShowOptionsAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.UpdateOptionsOperation
                    });
            // Session only, with no Operation.
            MainWindowViewModel.ListDocumentTypesByDescriptionChanged =
                CreateCommand<Session>("ListDocumentTypesByDescriptionChanged",
                    sessionSubsystemContainer,
                    OnListDocumentTypesByDescriptionChangedAsync);

            // Available only in training mode.
            MainWindowViewModel.SelectTrainingLessons =
                CreateCommand<Session, bool>("SelectTrainingLessons",
                    sessionSubsystemContainer,
                    isTrainingModeTrue,
                    OnSelectTrainingLessonsAsync,
                    new Operation
                    {
                        Description = "Select Training Lessons..."
                    });
            // Parameter-taking command that needs an unfinished job. LocationChanged and
            // DocumentTypeChanged use the same shape.
            MainWindowViewModel.AuthorChanged =
                CreateCommandWithParameter<Session, Job, bool>("AuthorChanged",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    OnAuthorChangedAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeAuthorOperation
                    });
            // Same shape as AuthorChanged.
            MainWindowViewModel.LocationChanged =
                CreateCommandWithParameter<Session, Job, bool>("LocationChanged",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    OnLocationChangedAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeLocationOperation
                    });
            // Same shape as AuthorChanged.
            MainWindowViewModel.DocumentTypeChanged =
                CreateCommandWithParameter<Session, Job, bool>("DocumentTypeChanged",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    OnDocumentTypeChangedAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.ChangeDocTypeOperation
                    });
            // Session, job and unfinished-job check, with a localized description.
            MainWindowViewModel.AppendByTID =
                CreateCommand<Session, Job, bool>("AppendByTID",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    OnAppendByTIDAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionOperation
                    });
            // Session only, with no Operation.
            MainWindowViewModel.OpenBenchMarkKBWebsite =
                            CreateCommand<Session>(
                            "OpenBenchMarkKBWebsite",
                                sessionSubsystemContainer,
                                OnOpenBenchMarkKBWebsite);
            // Unfinished job only. The Operation has no description.
            MainWindowViewModel.QARatingNotesChanged =
                CreateCommand<Job, bool>("QARatingNotesChanged",
                    jobContainer,
                    isJobNotDone,
                    OnQARatingNotesChangedAsync,
                    new Operation());

            // Needs the selected rating cast as QARatingViewModel.
            MainWindowViewModel.AddQARating =
                CreateCommand<Job, bool, QARatingViewModel>("AddQARating",
                    jobContainer,
                    isJobNotDone,
                    ratingSelectedContainer,
                    OnAddQARatingAsync,
                    new Operation());

            // Needs the selected rating cast as QAFeedbackRatingViewModel. The handler is
            // OnDeleteQARatingAsync.
            MainWindowViewModel.RemoveQARating =
                CreateCommand<Job, bool, QAFeedbackRatingViewModel>("RemoveQARating",
                    jobContainer,
                    isJobNotDone,
                    feedbackRatingLoadedContainer,
                    OnDeleteQARatingAsync,
                    new Operation());

            // Same inputs as RemoveQARating.
            MainWindowViewModel.SelectQARating =
                CreateCommand<Job, bool, QAFeedbackRatingViewModel>("SelectQARating",
                    jobContainer,
                    isJobNotDone,
                    feedbackRatingLoadedContainer,
                    OnSelectQARatingAsync,
                    new Operation());

            // Same inputs as AddQARating.
            MainWindowViewModel.AddOrSelectQARating =
                CreateCommand<Job, bool, QARatingViewModel>("AddOrSelectQARating",
                    jobContainer,
                    isJobNotDone,
                    ratingSelectedContainer,
                    OnAddOrSelectQARatingAsync,
                    new Operation());

            // Job only.
            MainWindowViewModel.JumpToEditor =
                CreateCommand<Job>(
                    "JumpToEditor",
                    jobContainer,
                    OnJumpToEditorAsync);

            // Each demographic jump passes the demographics control and one field control to the
            // shared OnJumpToDemographicsFieldAsync. Only the second container differs between
            // these commands.
            MainWindowViewModel.JumpToPatientID =
                CreateCommand<UIElement, UIElement>("JumpToPatientID",
                    __demographicsControlContainer,
                    __patientIdControlContainer,
                    OnJumpToDemographicsFieldAsync);

            // Same shared handler, targeting the patient name control.
            MainWindowViewModel.JumpToPatientName =
                CreateCommand<UIElement, UIElement>("JumpToPatientName",
                    __demographicsControlContainer,
                    __patientNameControlContainer,
                    OnJumpToDemographicsFieldAsync);

            // Same shared handler, targeting the gender control.
            MainWindowViewModel.JumpToGender =
                CreateCommand<UIElement, UIElement>("JumpToGender",
                    __demographicsControlContainer,
                    __patientGenderControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToBirthdate =
                CreateCommand<UIElement, UIElement>("JumpToBirthdate",
                    __demographicsControlContainer,
                    __patientBirthdateControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToAppointmentDate =
                CreateCommand<UIElement, UIElement>("JumpToAppointmentDate",
                    __demographicsControlContainer,
                    __appointmentDateControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToOrderNumber =
                CreateCommand<UIElement, UIElement>("JumpToOrderNumber",
                    __demographicsControlContainer,
                    __orderNumberControlContainer,
                    OnJumpToDemographicsFieldAsync);


            // Same shared handler, targeting the author control.
            MainWindowViewModel.JumpToAuthor =
                CreateCommand<UIElement, UIElement>(
                    "JumpToAuthor",
                    __demographicsControlContainer,
                    __authorControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToDocumentType =
                CreateCommand<UIElement, UIElement>(
                    "JumpToDocumentType",
                    __demographicsControlContainer,
                    __documentTypeControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToLocation =
                CreateCommand<UIElement, UIElement>(
                    "JumpToLocation",
                    __demographicsControlContainer,
                    __locationControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToPatientLetter =
                CreateCommand<UIElement, UIElement>(
                    "JumpToPatientLetter",
                    __demographicsControlContainer,
                    __patientLetterControlContainer,
                    OnJumpToDemographicsFieldAsync);

            // Same shared handler, used for each of the five user fields.
            MainWindowViewModel.JumpToUserField1 =
                CreateCommand<UIElement, UIElement>("JumpToUserField1",
                    __demographicsControlContainer,
                    __userField1ControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToUserField2 =
                CreateCommand<UIElement, UIElement>("JumpToUserField2",
                    __demographicsControlContainer,
                    __userField2ControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToUserField3 =
                CreateCommand<UIElement, UIElement>("JumpToUserField3",
                    __demographicsControlContainer,
                    __userField3ControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToUserField4 =
                CreateCommand<UIElement, UIElement>("JumpToUserField4",
                    __demographicsControlContainer,
                    __userField4ControlContainer,
                    OnJumpToDemographicsFieldAsync);

            MainWindowViewModel.JumpToUserField5 =
                CreateCommand<UIElement, UIElement>("JumpToUserField5",
                    __demographicsControlContainer,
                    __userField5ControlContainer,
                    OnJumpToDemographicsFieldAsync);

            // Takes the associates control as its only input.
            MainWindowViewModel.JumpToAssociates =
                CreateCommand<TranscriptionCCsControl>("JumpToAssociates",
                    __ccControlContainer,
                    OnJumpToAssociatesFieldAsync);

            // Takes the authenticators control as its only input.
            MainWindowViewModel.JumpToSignatures =
                CreateCommand<AdditionalAuthenticatorsControl>("JumpToSignatures",
                    __additionalAuthenticatorsControlContainer,
                    OnJumpToSignaturesFieldAsync);

            // Takes the comment tags control as its only input.
            MainWindowViewModel.JumpToCommentTags =
                CreateCommand<CommentTagsControl>("JumpToCommentTags",
                    __commentTagsControlContainer,
                    OnJumpToCommentTagsFieldAsync);

            // Takes the comments control as its only input.
            MainWindowViewModel.JumpToComments =
                CreateCommand<CommentsControl>("JumpToComments",
                    __commentsControlContainer,
                    OnJumpToCommentsFieldAsync);

            // Available only while ShowRatingsTab is explicitly true.
            MainWindowViewModel.JumpToRatings =
                CreateCommand<bool>("JumpToRatings",
                    mainWindowViewModelShowRatingsTabContainer,
                    OnJumpToRatingsFieldAsync);

            // Unfinished job only, with no Operation.
            MainWindowViewModel.JumpToFirstDataCommand =
                CreateCommand<Job, bool>("JumpToFirstDataCommand",
                    jobContainer,
                    isJobNotDone,
                    OnJumpToFirstDataCommandAsync);

            // Needs an unfinished job and non-empty comment text.
            MainWindowViewModel.ClearComments =
                CreateCommand<Job, bool, string>(
                    "ClearComments",
                    jobContainer,
                    isJobNotDone,
                    containerComments,
                    OnClearCommentsAsync,
                    new Operation
                    {
                        Description = "Clearing comments..."
                    });

            // Takes no input flows.
            MainWindowViewModel.ShowDiscreteData =
                CreateCommand("ShowDiscreteData",
                    OnShowDiscreteDataAsync);

            // Needs a non-empty canned comment selection and an unfinished job.
            MainWindowViewModel.InsertCannedComment =
                CreateCommand<Job, bool, string>("InsertCannedComment",
                    jobContainer,
                    isJobNotDone,
                    containerCannedComment,
                    OnInsertCannedCommentAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertCannedCommentOperation
                    });

            // Needs a non-empty auto-text selection and an unfinished job.
            MainWindowViewModel.InsertAutoText =
                CreateCommand<Job, bool, string>("InsertAutoText",
                    jobContainer,
                    isJobNotDone,
                    containerInsertAutoText,
                    OnInsertAutoTextAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.InsertAutoTextOperation
                    });

            // Takes the comments control as its only input.
            MainWindowViewModel.OnFocusComments =
                CreateCommand<CommentsControl>(
                    "OnFocusComments",
                    __commentsControlContainer,
                    OnFocusCommentsAsync);

            MainWindowViewModel.AddCommentTag =
                CreateCommand<Job, bool>(
                    "AddCommentTag",
                    jobContainer,
                    isJobNotDone,
                    OnAddCommentTagAsync,
                    new Operation
                    {
                        Description = "Adding comment tag..."
                    });

            // Needs a selected comment tag.
            MainWindowViewModel.DeleteCommentTag =
                CreateCommand<Job, bool, CommentTagViewModel>("DeleteCommentTag",
                    jobContainer,
                    isJobNotDone,
                    containerSelectedCurrentCommentTag,
                    OnDeleteCommentTagAsync,
                    new Operation
                    {
                        Description = "Deleting comment tag..."
                    });

            MainWindowViewModel.OnFocusCommentTags =
                CreateCommand<CommentTagsControl>(
                    "OnFocusCommentTags",
                    __commentTagsControlContainer,
                    OnFocusCommentTagsAsync);

            // Needs a selected discrete data field. DeleteDiscreteData uses the same field
            // condition.
            MainWindowViewModel.EditDiscreteData =
                CreateCommand<Job, bool, FieldViewModel>("EditDiscreteData",
                    jobContainer,
                    isJobNotDone,
                    mainWindowViewModelSelectedDiscreteDataField,
                    OnEditDiscreteDataAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.DiscreteDataEditing
                    });

            MainWindowViewModel.DeleteDiscreteData =
                CreateCommand<Job, bool, FieldViewModel>("DeleteDiscreteData",
                    jobContainer,
                    isJobNotDone,
                    mainWindowViewModelSelectedDiscreteDataField,
                    OnDeleteDiscreteDataAsync,
                    new Operation
                    {
                        Description = "Deleting discrete data..."
                    });

            // Takes no input flows.
            MainWindowViewModel.ShowComments =
                CreateCommand("ShowComments",
                    OnShowCommentsAsync);

            MainWindowViewModel.OnFocusDiscreteData =
                CreateCommand<DiscreteDataControl>(
                    "OnFocusDiscreteData",
                    __discreteDataControlContainer,
                    OnFocusDiscreteDataAsync);

            // This and the transport commands below depend only on the media-controls condition.
            MainWindowViewModel.RestartDictation =
                CreateCommand<bool>("RestartDictation",
                    hasMediaPlayer,
                    OnRestartDictationAsync);

            MainWindowViewModel.Play =
                CreateCommand<bool>("Play",
                    hasMediaPlayer,
                    OnPlayDictationAsync);
            MainWindowViewModel.Pause =
                CreateCommand<bool>("Pause",
                    hasMediaPlayer,
                    OnPauseDictationAsync);
            MainWindowViewModel.Stop =
                CreateCommand<bool>("StopDictation",
                    hasMediaPlayer,
                    OnStopDictationAsync);
            MainWindowViewModel.Rewind =
                CreateCommand<bool>("Rewind",
                    hasMediaPlayer,
                    OnRewindDictationAsync);
            MainWindowViewModel.FastForward =
                CreateCommand<bool>("FastForward",
                    hasMediaPlayer,
                    OnFastForwardDictationAsync);

            // Name string "AddAssociate". It shares its localized description with InsertToWhom
            // and CreatePatientAssociate.
            MainWindowViewModel.AddCC =
                CreateCommand<Session, Job, bool>("AddAssociate",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    OnAddCCAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociate
                    });

            // Unfinished job only. There is no selected-associate input.
            MainWindowViewModel.DeleteCC =
                CreateCommand<Job, bool>("DeleteAssociate",
                    jobContainer,
                    isJobNotDone,
                    OnDeleteCCAsync,
                    new Operation
                    {
                        Description = "Deleting associate..."
                    });

            MainWindowViewModel.InsertToWhom =
                CreateCommand<Job, bool>("InsertToWhom",
                    jobContainer,
                    isJobNotDone,
                    OnInsertToWhomAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociate
                    });

            // Needs a selected associate.
            MainWindowViewModel.EditCC =
                    CreateCommand<Session, Job, bool, AssociateViewModel>("EditAssociate",
                        sessionSubsystemContainer,
                        jobContainer,
                        isJobNotDone,
                        mainWindowViewModelSelectedCurrentAssociate,
                        OnEditCCAsync,
                        new Operation
                        {
                            Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.CCEdit
                        });

            // Same inputs as EditCC.
            MainWindowViewModel.MakeAssociatePrimary =
                    CreateCommand<Session, Job, bool, AssociateViewModel>(
                        "MakeAssociatePrimary",
                        sessionSubsystemContainer,
                        jobContainer,
                        isJobNotDone,
                        mainWindowViewModelSelectedCurrentAssociate,
                        OnMakeAssociatePrimaryAsync,
                        new Operation
                        {
                            Description = "Setting primary associate..."
                        });

            // Needs a patient and no patient-created associate on the job. An empty associate list
            // satisfies the second condition.
            MainWindowViewModel.CreatePatientAssociate =
                CreateCommand<Job, bool, Patient, bool>("CreatePatientAssociate",
                    jobContainer,
                    isJobNotDone,
                    patientContainer,
                    jobHasNoPatientAssociateContainer,
                    OnCreatePatientAssociateAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.AddAssociate
                    });

            // Needs non-empty associate name text.
            MainWindowViewModel.SearchAssociateByFullName =
                CreateCommand<Session, Job, bool, string>(
                    "SearchAssociateByFullName",
                    sessionSubsystemContainer,
                    jobContainer,
                    isJobNotDone,
                    availableAssociateNameContainer,
                    OnSearchAssociateByFullNameAsync,
                    new Operation
                    {
                        Description = LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAssociate
                    });

            MainWindowViewModel.OnFocusAssociates =
                CreateCommand<TranscriptionCCsControl>(
                    "OnFocusAssociates",
                    __ccControlContainer,
                    OnFocusAssociatesAsync);

            MainWindowViewModel.AddAuthenticator =
                CreateCommand<Job, bool>(
                    "AddAuthenticator",
                    jobContainer,
                    isJobNotDone,
                    OnAddAuthenticatorAsync,
                    new Operation
                    {
                        Description = "Adding authenticator..."
                    });

            // Needs a selected authenticator.
            MainWindowViewModel.DeleteAuthenticator =
                CreateCommand<Job, bool, AuthenticatorViewModel>("DeleteAuthenticator",
                    jobContainer,
                    isJobNotDone,
                    mainWindowViewModelSelectedAuthenticator,
                    OnDeleteAuthenticatorAsync,
                    new Operation
                    {
                        Description = "Deleting authenticator..."
                    });

            // Needs the selection to sit above the first position in the list.
            MainWindowViewModel.MoveAuthenticatorUp =
                CreateCommand<Job, bool, AuthenticatorViewModel, CollectionPosition>(
                    "MoveAuthenticatorUp",
                    jobContainer,
                    isJobNotDone,
                    mainWindowViewModelSelectedAuthenticator,
                    containerAuthenticatorPositionGreaterZero,
                    OnMoveAuthenticatorUpAsync,
                    new Operation
                    {
                        Description = "Moving authenticator..."
                    });

            // Needs the selection to sit above the last position. Together with
            // MoveAuthenticatorUp, a single-item list disables both moves.
            MainWindowViewModel.MoveAuthenticatorDown =
                CreateCommand<Job, bool, AuthenticatorViewModel, CollectionPosition>(
                    "MoveAuthenticatorDown",
                    jobContainer,
                    isJobNotDone,
                    mainWindowViewModelSelectedAuthenticator,
                    containerAuthenticatorPositionSmallerCollectionCount,
                    OnMoveAuthenticatorDownAsync,
                    new Operation
                    {
                        Description = "Moving authenticator..."
                    });

            MainWindowViewModel.OnFocusAuthenticators =
                CreateCommand<AdditionalAuthenticatorsControl>(
                    "OnFocusAuthenticators",
                    __additionalAuthenticatorsControlContainer,
                    OnFocusAuthenticatorsAsync);

            // Unfinished job only, with a literal description.
            MainWindowViewModel.LoadJobFromDisk =
                CreateCommand<Job, bool>(
                    "LoadJobFromDisk",
                    jobContainer,
                    isJobNotDone,
                    OnLoadJobFromDiskAsync,
                    new Operation
                    {
                        Description = "Load Job Content From disk"
                    });

            // Pushes the view model into its source after all the command properties are set. The
            // view-model based conditions derived above get their first value here.
            mainWindowViewModelContainer.Fill(MainWindowViewModel);
            // Fills the audio player container that the media-controls condition reads.
            _AudioPlayerSubsystemContainer.Fill(AudioPlayerSubsystem);
            // Fills the operation container. Jump takes it as its first input.
            _OperationSubsystemContainer.Fill(OperationSubsystem);
            // Fills the jump container. Jump takes it as its second input.
            _JumpSubsystemContainer.Fill(JumpSubsystem);
        }
    }
}
