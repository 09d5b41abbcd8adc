using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Fields;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The commands of the job's side panels: a panel taking the focus is widened, the jumps move
    /// the keyboard into a panel, comments and discrete data share one place, and a discrete data
    /// field is edited in the field dialog or deleted.
    /// </summary>
    public partial class MainWindow
    {
        #region Focus

        /// <summary>
        /// Each side panel runs its OnFocus command when the keyboard enters it (the panels'
        /// IsKeyboardFocusWithinChanged in MainWindow.xaml); the command is idle while its panel's
        /// flow is empty.
        /// </summary>
        private void ListPanel_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                return;
            }

            ICommand command =
                sender == trancriptionCCsControl ? MainWindowViewModel.OnFocusAssociates :
                sender == additionalAuthenticatorsControl ? MainWindowViewModel.OnFocusAuthenticators :
                sender == commentTagsControl ? MainWindowViewModel.OnFocusCommentTags :
                sender == discreteDataControl ? MainWindowViewModel.OnFocusDiscreteData :
                sender == commentsControl ? MainWindowViewModel.OnFocusComments :
                null;

            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        private Task OnFocusCommentsAsync(CommentsControl control)
        {
            return MaximizeCommentsPanelAsync(control);
        }

        private Task OnFocusCommentTagsAsync(CommentTagsControl control)
        {
            return MaximizeCommentTagsPanel(control);
        }

        private Task OnFocusDiscreteDataAsync(DiscreteDataControl control)
        {
            return MaximizeDiscreteDataPanel(control);
        }

        private Task OnFocusAssociatesAsync(TranscriptionCCsControl control)
        {
            return MaximizeTranscriptionCCPanel(control);
        }

        private Task OnFocusAuthenticatorsAsync(AdditionalAuthenticatorsControl control)
        {
            return MaximizeAuthorizersPanelAsync(control);
        }

        #endregion

        #region Jumps

        // The jumps go where the jump key tips of the same panels go (SelectTargetAsync), so a
        // shortcut key and a key tip land on the same control.

        private Task OnJumpToAssociatesFieldAsync(TranscriptionCCsControl control)
        {
            return SelectTargetAsync(new[] { "CC" });
        }

        private Task OnJumpToSignaturesFieldAsync(AdditionalAuthenticatorsControl control)
        {
            return SelectTargetAsync(new[] { "Authenticators" });
        }

        private Task OnJumpToCommentTagsFieldAsync(CommentTagsControl control)
        {
            return SelectTargetAsync(new[] { "Tags" });
        }

        private Task OnJumpToCommentsFieldAsync(CommentsControl control)
        {
            return SelectTargetAsync(new[] { "Comments" });
        }

        private Task OnJumpToRatingsFieldAsync(bool showRatingsTab)
        {
            return SelectTargetAsync(new[] { "Ratings Tab", "Ratings" });
        }

        #endregion

        #region Comments and discrete data

        /// <summary>
        /// The reverse of ShowDiscreteData: the comments take the shared place again.
        /// </summary>
        private Task OnShowCommentsAsync()
        {
            this.MainWindowViewModel.WindowConfiguration.ShowDiscreteData = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The field's value is edited in the field dialog, as a template field is filled; OK
        /// writes it back into the job's discrete data, Cancel leaves it.
        /// </summary>
        private async Task OnEditDiscreteDataAsync(Job job, bool isJobDone, FieldViewModel field, Operation operation)
        {
            var cancellationToken = GetJobCancellationToken();
            try
            {
                var viewModel = new FieldDetailsViewModel
                {
                    Caption = string.Format("Fill {0} with:", (field.Name ?? string.Empty).Replace("_", "__")),
                    CurrentField = new FieldViewModel { Name = field.Name, Value = field.Value }
                };
                var window = new FieldDetailsWindow
                {
                    FieldDetailsViewModel = viewModel,
                    WindowStartupLocation = WindowStartupLocation.Manual,
                    Owner = this
                };
                window.AlignToWindow(this, AlignLocation.TopCenter);
                await window.ShowDialogAsync(viewModel, cancellationToken);

                if (viewModel.CurrentField == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation, "Discrete Data Editing Cancelled.");
                    return;
                }

                field.Value = viewModel.CurrentField.Value;
                SyncDiscreteData(job);
                OperationSubsystem.UpdateOperationStatus(operation, "Discrete Data Updated.");
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception e)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "EditDiscreteData Failed: {0}", e);
                OperationSubsystem.UpdateOperationStatus(operation, "Unable to Edit Discrete Data.");
                throw;
            }
        }

        private Task OnDeleteDiscreteDataAsync(Job job, bool isJobDone, FieldViewModel field, Operation operation)
        {
            try
            {
                MainWindowViewModel.CurrentJobDiscreteDataFields.Remove(field);
                SyncDiscreteData(job);
                return Task.CompletedTask;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Delete Discrete Data.");
                throw;
            }
        }

        #endregion
    }
}
