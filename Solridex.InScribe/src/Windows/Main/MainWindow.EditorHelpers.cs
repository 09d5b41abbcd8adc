using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Editor.Common.VoiceCursor;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The editor's helpers the fragments call: dictation templates, the first field, the voice
    /// cursor that follows playback, and the company user's web addresses.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Inserts the chosen dictation template into the current job's transcription (its notes
        /// shown when it has any). Nothing is inserted without a template or a job open for
        /// editing.
        /// </summary>
        private async Task InsertDictationTemplateIntoTranscriptionAsync(TemplateViewModel template, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "InsertDictationTemplateIntoTranscriptionAsync");
            try
            {
                Job job = JobSubsystem.GetCurrentJob();
                Session session = SessionSubsystem.GetCurrentSession();
                if (template == null || job == null || job.IsDone || session == null)
                {
                    return;
                }

                // The list was filled by the template search, which keeps each template it found.
                ClientUserDictationTemplate templateEntity;
                if (!DatabaseSubsystem.TryGetClientUserDictationTemplate(template.Id, out templateEntity))
                {
                    templateEntity = new ClientUserDictationTemplate
                    {
                        Id = template.Id,
                        Code = template.Name,
                        EditMediaURL = template.EditMediaURL,
                        DictationTemplateURL = template.TemplateURL,
                        CanDismiss = template.CanDismiss,
                        MTNotes = template.MTNotes,
                        LastMTNotesUpdate = template.LastMTNotesUpdate
                    };
                }

                IProxy proxy = GetProxy();
                await InsertDictationTemplateAsync(templateEntity, job, proxy, session, cancellationToken);
                await SetEditorFocusAsync();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Fills the document's fields from its start, as the next-field jump does from the caret.
        /// </summary>
        private async Task JumpToFirstFieldAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "JumpToFirstFieldAsync");
            try
            {
                editorControl.MoveToStart();
                await JumpToNextFieldAsync(cancellationToken);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The company user's address for a page (the selector picks it from their settings), else
        /// the given default.
        /// </summary>
        private Uri GetWebsiteFromSettings(Session session, Func<CompanyUserSettings, Uri> selector, Uri defaultAddress)
        {
            CompanyUser companyUser;
            CompanyUserSettings companyUserSettings;
            if (session != null
                && DatabaseSubsystem.TryGetCompanyUser(session.Identity, out companyUser)
                && DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUser.Id, out companyUserSettings))
            {
                return selector(companyUserSettings) ?? defaultAddress;
            }

            return defaultAddress;
        }

        #region Voice cursor

        /// <summary>
        /// Play attaches the voice cursor to playback when the user asks for it and the document
        /// is speech-recognised.
        /// </summary>
        private void AttachVoiceCursorOnPlay(PlaybackSettings playbackSettings)
        {
            if (playbackSettings != null && playbackSettings.AttachVoiceCursorOnPlay.GetValueOrDefault())
            {
                AttachVoiceCursor();
            }
        }

        /// <summary>
        /// Rewind and fast forward attach the voice cursor the same way, by their own setting.
        /// </summary>
        private void AttachVoiceCursorOnRewindAndFastForward(PlaybackSettings playbackSettings)
        {
            if (playbackSettings != null && playbackSettings.AttachVoiceCursorOnRewindAndFastForward.GetValueOrDefault())
            {
                AttachVoiceCursor();
            }
        }

        private void AttachVoiceCursor()
        {
            if (editorControl.IsASR)
            {
                // A new attachment moves the cursor at the next position, however close.
                voiceCursorPosition = null;
                editorControl.IsVoiceCursorAttached = true;
            }
        }

        /// <summary>
        /// Moves the attached voice cursor to the word being played. The editor is asked again only
        /// once playback has moved on by the refresh rate, or gone back.
        /// </summary>
        private void MoveVoiceCursorToPlaybackPosition()
        {
            if (!editorControl.IsASR || !editorControl.IsVoiceCursorAttached)
            {
                return;
            }

            TimeSpan position = MainWindowViewModel.DictationPosition;
            if (voiceCursorPosition.HasValue
                && position >= voiceCursorPosition.Value
                && position - voiceCursorPosition.Value < TimeSpan.FromMilliseconds(VOICE_CURSOR_REFRESH_RATE))
            {
                return;
            }

            voiceCursorPosition = position;
            editorControl.MoveVoiceCursor(position);
        }

        /// <summary>
        /// Playback goes to the start of the recognised fragment the user double-clicked.
        /// </summary>
        private void MovePlaybackToCursor(VoiceCursorFragment voiceCursorFragment)
        {
            if (voiceCursorFragment == null || !MainWindowViewModel.CanUseMediaControls)
            {
                return;
            }

            TimeSpan position = TimeSpan.FromMilliseconds(voiceCursorFragment.Start);
            voiceCursorPosition = position;
            MainWindowViewModel.DictationPosition = position;
            AudioPlayerSubsystem.Position = position;
        }

        #endregion
    }
}
