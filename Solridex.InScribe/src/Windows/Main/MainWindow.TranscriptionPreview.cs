using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Windows.TranscriptionPreview;
using Solridex.InScribe.ZipArchives;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// Transcription previews: a prior transcription's content, the current job rendered by the
    /// service, and the window that shows either.
    /// </summary>
    public partial class MainWindow
    {
        private const string PREVIEW_ARCHIVE_MEDIA_TYPE = "application/zip";

        /// <summary>
        /// The preview window shown in place (not in a new window); null when none is open.
        /// </summary>
        private TranscriptionPreviewWindow transcriptionPreviewWindow;

        /// <summary>
        /// The content of a transcription's content version format: the format's entry, then the
        /// file it links for editing. Null when the service has neither.
        /// </summary>
        private async Task<string> RefreshContentVersionFormatContentAsync(Uri contentURL, IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshContentVersionFormatContentAsync");
            try
            {
                if (contentURL == null)
                {
                    return null;
                }

                TranscriptionContentVersionFormatContainer format = await proxy.GetTranscriptionContentVersionFormatAsync(contentURL, session.Token, cancellationToken);
                if (format == null || format.EditMediaURL == null)
                {
                    return null;
                }

                StringMediaContent content = await proxy.GetTranscriptionContentVersionFormatFileAsync(format.EditMediaURL, session.Token, cancellationToken);
                return content?.ContentString;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Has the service render the job as it stands: the job and its document packed as a
        /// preview archive and posted to the company user's previews. The caller deletes the
        /// preview when done with it.
        /// </summary>
        private async Task<TranscriptionPreviewContainer> RefreshTranscriptionPreviewAsync(Uri transcriptionPreviewsURL, Job job, IProxy proxy, Session session, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshTranscriptionPreviewAsync");
            try
            {
                if (transcriptionPreviewsURL == null)
                {
                    throw new InvalidOperationException("The company user has no transcription previews.");
                }

                using (var stream = new MemoryStream())
                {
                    // The archive writes its directory when disposed; the stream stays open.
                    using (var archive = new PreviewZipArchive(stream))
                    {
                        await archive.SaveJobAsync(job);
                    }

                    stream.Position = 0;
                    return await proxy.PostTranscriptionPreviewAsync(stream, new MediaTypeHeaderValue(PREVIEW_ARCHIVE_MEDIA_TYPE),
                        transcriptionPreviewsURL, session.Token, cancellationToken);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Shows a preview until it is done (closed, or its job ends), at the place and size last
        /// kept in the settings, which take the window's place afterwards. Unless the preview asks
        /// for a new window, a preview already open in place is ended first, so one shows at a
        /// time.
        /// </summary>
        private async Task ShowTranscriptionPreviewAsync(TranscriptionPreviewViewModel transcriptionPreviewViewModel,
            PreviewTranscriptionSettings previewTranscriptionSettings, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ShowTranscriptionPreviewAsync");
            try
            {
                PreviewTranscriptionSettings settings = previewTranscriptionSettings ?? new PreviewTranscriptionSettings();
                bool inPlace = !transcriptionPreviewViewModel.ViewInNewWindow;
                if (inPlace && transcriptionPreviewWindow != null)
                {
                    transcriptionPreviewWindow.TranscriptionPreviewViewModel.IsDone = true;
                }

                var window = new TranscriptionPreviewWindow
                {
                    TranscriptionPreviewViewModel = transcriptionPreviewViewModel,
                    Owner = this,
                    Language = Language
                };
                window.SetWindowState(settings);
                if (inPlace)
                {
                    transcriptionPreviewWindow = window;
                }

                JobSubsystem.AddListener(window);
                try
                {
                    window.Show();
                    try
                    {
                        await transcriptionPreviewViewModel.WaitUntilDoneAsync(cancellationToken);
                        window.UpdateWindowState(settings);
                    }
                    finally
                    {
                        window.Close();
                    }
                }
                finally
                {
                    JobSubsystem.RemoveListener(window);
                    if (transcriptionPreviewWindow == window)
                    {
                        transcriptionPreviewWindow = null;
                    }
                }

                SettingsSubsystem.Update(settings);
                await SettingsSubsystem.SaveAsync();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
