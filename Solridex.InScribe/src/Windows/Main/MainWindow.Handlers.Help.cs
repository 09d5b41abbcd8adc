using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Windows.About;
using Solridex.InScribe.Windows.Support;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The help menu's commands (MainWindow.CommandBindings): the knowledge base and the websites, opened in the
    /// user's browser, the about window and the company's support notes.
    /// </summary>
    public partial class MainWindow
    {
        private Task OnKnowledgeBaseAsync(Session session)
        {
            OpenWebsite(SettingsSubsystem.GetKnowledgebaseAddress());
            return Task.CompletedTask;
        }

        /// <summary>
        /// The company user's software page where the company gives one, else the product's site.
        /// </summary>
        private Task OnInScribeWebsiteAsync(Session session)
        {
            OpenWebsite(GetWebsiteFromSettings(session, i => i.SoftwareURL, SettingsSubsystem.GetInScribeWebsiteAddress()));
            return Task.CompletedTask;
        }

        private Task OnOpenBenchMarkKBWebsite(Session session)
        {
            OpenBenchmarkKBWebsite();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The versions of the program, the browser and the editor, with the current
        /// transcription's content to copy; a diagnostics ticket sends the trace logs alone.
        /// </summary>
        private async Task OnAboutInScribeAsync(Session session, Operation operation)
        {
            CancellationToken cancellationToken = GetSessionCancellationToken();
            DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUser);

            var viewModel = new AboutViewModel
            {
                ApplicationVersion = ApplicationVersion,
                IEVersion = IEVersion,
                EditorVersion = editorControl.GetEditorVersion(),
                TranscriptionContent = JobSubsystem.GetCurrentJob() == null ? string.Empty : await GetEditorContentAsync(),
                IsReadOnly = true
            };
            viewModel.CopyToClipboardCommand = CreateCopyToClipboardCommand(viewModel);
            viewModel.SubmitDiagnosticsCommand = CreateSubmitDiagnosticsCommand(viewModel, session, companyUser, operation, cancellationToken);

            await AskForAboutInScribeAsync(viewModel, cancellationToken);
        }

        /// <summary>
        /// The support notes the company keeps for the product, read with the session's key.
        /// </summary>
        private async Task OnSupportAsync(Session session, Operation operation)
        {
            CancellationToken cancellationToken = GetSessionCancellationToken();
            try
            {
                CompanySupportInformationContainer supportInformation = session.Token.SupportInformationURL == null
                    ? null
                    : await GetProxy().GetCompanySupportInformationAsync(session.Token.SupportInformationURL, session.Token, cancellationToken);

                var viewModel = new SupportViewModel
                {
                    InScribeSupportNotesURL = supportInformation?.InScribeSupportNotesURL,
                    SessionToken = session.Token.Key
                };
                if (viewModel.InScribeSupportNotesURL == null)
                {
                    viewModel.StatusMessage = "No Support Information available.";
                }

                await AskForSupportAsync(viewModel, cancellationToken);
            }
            catch (OperationCanceledException) { throw; }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to load Support Information.");
                throw;
            }
        }

        /// <summary>
        /// The editor's document as the job would save it.
        /// </summary>
        private async Task<string> GetEditorContentAsync()
        {
            using (var stream = new MemoryStream())
            {
                await editorControl.SaveDocumentAsync(stream, new UTF8Encoding(false));
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// An address opens in the user's browser, through the shell.
        /// </summary>
        private static void OpenWebsite(Uri address)
        {
            Process.Start(new ProcessStartInfo(address.ToString()) { UseShellExecute = true });
        }
    }
}
