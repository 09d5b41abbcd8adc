using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Session = Solridex.InScribe.Subsystems.Session.Session;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The editor's and the view's commands: find and replace (the editor's own dialogs, through
    /// its command bindings), the zoom (shown by the editor, its default kept in the user's
    /// settings), the editor maximized over the panels, the character map, and the jumps into the
    /// transcription.
    /// </summary>
    public partial class MainWindow
    {
        #region Find and replace

        private async Task OnFindAsync(Job job)
        {
            try
            {
                await SetEditorFocusAsync();
                ApplicationCommands.Find.Execute(null, editorControl);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.FindFailed);
                throw;
            }
        }

        private async Task OnReplaceAsync(Job job, bool isJobNotDone)
        {
            try
            {
                await SetEditorFocusAsync();
                ApplicationCommands.Replace.Execute(null, editorControl);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ReplaceFailed);
                throw;
            }
        }

        #endregion

        #region Zoom

        // The editor takes the zoom level through its binding to the view model.

        private Task OnIncreaseZoomLevelAsync(double zoomLevel)
        {
            MainWindowViewModel.ZoomLevel = PlaybackAndZoomSteps.GetLargerZoomLevel(MainWindowViewModel.ZoomLevels.Select(i => i.Value), zoomLevel);
            return Task.FromResult(0);
        }

        private Task OnDecreaseZoomLevelAsync(double zoomLevel)
        {
            MainWindowViewModel.ZoomLevel = PlaybackAndZoomSteps.GetSmallerZoomLevel(MainWindowViewModel.ZoomLevels.Select(i => i.Value), zoomLevel);
            return Task.FromResult(0);
        }

        /// <summary>
        /// The parameter is the level chosen in the zoom list.
        /// </summary>
        private Task OnSetEditorZoomLevelAsync(Session session, object parameter)
        {
            decimal zoomLevel;
            if (!PlaybackAndZoomSteps.TryGetNumber(parameter, out zoomLevel) || zoomLevel <= 0m)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ZoomLevelFailed);
                return Task.FromResult(0);
            }

            MainWindowViewModel.ZoomLevel = decimal.ToDouble(zoomLevel);
            return Task.FromResult(0);
        }

        /// <summary>
        /// The zoom shown becomes the user's default, which each session starts with.
        /// </summary>
        private async Task OnSetDefaultZoomLevelAsync(Job job)
        {
            try
            {
                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                userSettings.EditorZoomLevel = MainWindowViewModel.ZoomLevel;
                await SettingsSubsystem.SaveAsync();
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ZoomLevelSaved);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ZoomLevelFailed);
                throw;
            }
        }

        #endregion

        #region Layout and tools

        /// <summary>
        /// The editor covers the panels, or gives them back; the window's configuration, saved
        /// with the window, keeps the choice.
        /// </summary>
        private Task OnMaximizeEditorAsync(MainWindowViewModel mainWindowViewModel)
        {
            WindowConfigurationViewModel windowConfiguration = mainWindowViewModel.WindowConfiguration;
            windowConfiguration.MaximizeEditor = !windowConfiguration.MaximizeEditor.GetValueOrDefault();
            return Task.FromResult(0);
        }

        /// <summary>
        /// The system's character map, opened by the shell.
        /// </summary>
        private Task OnShowCharacterMapAsync()
        {
            try
            {
                Process.Start(new ProcessStartInfo("charmap.exe") { UseShellExecute = true });
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.CharacterMapFailed);
                throw;
            }
        }

        #endregion

        #region Jumps

        private Task OnJumpToEditorAsync(Job job)
        {
            return SetEditorFocusAsync();
        }

        /// <summary>
        /// The transcription's first field is selected, filled where it can be, as the next-field
        /// jump does from the caret.
        /// </summary>
        private async Task OnJumpToFirstDataCommandAsync(Job job, bool isJobNotDone)
        {
            try
            {
                await SetEditorFocusAsync();
                await JumpToFirstFieldAsync(GetJobCancellationToken());
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.FirstFieldFailed);
                throw;
            }
        }

        #endregion
    }
}
