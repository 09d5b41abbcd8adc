using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using Solridex.InScribe.Editor.Common;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Windows.Spellcheck;

// The main window imports this namespace for the factory, beside the window's own.
namespace Solridex.InScribe.Spellcheck
{
    /// <summary>
    /// Starts the editor's interactive spell check with the spell-check window as its UI.
    /// </summary>
    public static class SpellcheckFactory
    {
        private static readonly TraceSource traceSource = new TraceSource(typeof(SpellcheckFactory).FullName);

        /// <summary>
        /// Runs until the check is over: done, cancelled in the window, or stopped by the end of
        /// the session. A check that failed is thrown as an error with its message. The spell
        /// check keeps no settings of its own; the engine's are the editor's.
        /// </summary>
        public static async Task SpellCheckAsync(IEditor editor, Window owner, SessionSubsystem sessionSubsystem, SettingsSubsystem settingsSubsystem)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SpellCheckAsync");

            try
            {
                var viewModel = new SpellcheckViewModel();
                var window = new SpellcheckWindow
                {
                    SpellcheckViewModel = viewModel,
                    CancellationToken = sessionSubsystem.ActiveSessionCancellationToken,
                    Owner = owner,
                    Language = owner.Language
                };

                await editor.SpellCheckAsync(window);

                if (viewModel.ErrorText != null)
                {
                    throw new ApplicationException(viewModel.ErrorText);
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
