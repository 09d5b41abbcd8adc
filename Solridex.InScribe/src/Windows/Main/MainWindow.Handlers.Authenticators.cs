using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solridex.DataFlow;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The authenticators panel: the clinicians who sign the job besides its author, added from
    /// the client's list, deleted and put in order. Each change is synced into the job at once.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// As with comment tags: a chosen authenticator the job lacks is added and the focus goes
        /// back to the list to pick the next; with nothing (new) chosen the keyboard moves on.
        /// </summary>
        private Task OnAddAuthenticatorAsync(Job job, bool isJobDone, Operation operation)
        {
            try
            {
                var chosen = MainWindowViewModel.SelectedAvailableAuthenticator;
                if (chosen != null && SidePanelRules.TryAddAuthenticator(MainWindowViewModel.CurrentJobAuthenticators, chosen))
                {
                    SyncAdditionalAuthenticators(job);
                    MainWindowViewModel.SelectedAvailableAuthenticator = null;
                    additionalAuthenticatorsControl.FocusTextBox();
                    return Task.CompletedTask;
                }

                (Keyboard.FocusedElement as UIElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Add Authenticator.");
                throw;
            }
        }

        private Task OnDeleteAuthenticatorAsync(Job job, bool isJobDone, AuthenticatorViewModel authenticator, Operation operation)
        {
            try
            {
                MainWindowViewModel.CurrentJobAuthenticators.Remove(authenticator);
                SyncAdditionalAuthenticators(job);
                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Delete Authenticator.");
                throw;
            }
        }

        private Task OnMoveAuthenticatorUpAsync(Job job, bool isJobDone, AuthenticatorViewModel authenticator, CollectionPosition position, Operation operation)
        {
            return MoveAuthenticatorAsync(job, authenticator, -1);
        }

        private Task OnMoveAuthenticatorDownAsync(Job job, bool isJobDone, AuthenticatorViewModel authenticator, CollectionPosition position, Operation operation)
        {
            return MoveAuthenticatorAsync(job, authenticator, 1);
        }

        /// <summary>
        /// The signing order is the job's list order, so the job takes the moved list; the moved
        /// authenticator stays selected.
        /// </summary>
        private Task MoveAuthenticatorAsync(Job job, AuthenticatorViewModel authenticator, int offset)
        {
            try
            {
                SidePanelRules.MoveAuthenticator(MainWindowViewModel.CurrentJobAuthenticators, authenticator, offset);
                SyncAdditionalAuthenticators(job);
                MainWindowViewModel.SelectedAuthenticator = authenticator;
                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Move Authenticator.");
                throw;
            }
        }
    }
}
