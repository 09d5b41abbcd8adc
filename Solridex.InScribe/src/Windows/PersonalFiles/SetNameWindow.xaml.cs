/*
 * A modal dialog for entering a name, where a SetNameViewModel carries the result. Completion is
 * signalled by setting IsDone on the view model: a usable name stays in Name, while a cancel or an
 * early close sets Name to null first. The SaveName command is enabled only when the backup
 * subsystem accepts the current Name. Each handler traces its start, any error and its stop to a
 * TraceSource named after the window type.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Backup;

namespace Solridex.InScribe.Windows.PersonalFiles
{
    /// <summary>
    /// Interaction logic for SetNameWindow.xaml
    /// </summary>
    public partial class SetNameWindow: Window
    {
        public static RoutedCommand SaveName = new RoutedCommand("Save Name", typeof(SetNameWindow));
        /// <summary>
        /// Defaults to null, so the window must cope with having no view model until the caller
        /// assigns one.
        /// </summary>
        public static readonly DependencyProperty SetNameViewModelProperty = 
            DependencyProperty.Register("SetNameViewModel", typeof(SetNameViewModel), typeof(SetNameWindow), new PropertyMetadata(null));

        private TraceSource traceSource;
        /// <summary>
        /// Used only to validate the typed name while deciding whether SaveName can run.
        /// </summary>
        private BackupSubsystem backupSubsystem;

        public SetNameViewModel SetNameViewModel
        {
            get { return (SetNameViewModel)GetValue(SetNameViewModelProperty); }
            set { SetValue(SetNameViewModelProperty, value); }
        }

        public SetNameWindow(BackupSubsystem backupSubsystem)
        {
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.backupSubsystem = backupSubsystem;
            InitializeComponent();
        }

        /// <summary>
        /// Closing before IsDone is set counts as a cancel, so Name is cleared and IsDone is raised
        /// for whoever waits on it. If IsDone is already true, the entered name is kept.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                if (!this.SetNameViewModel.IsDone)
                {
                    this.SetNameViewModel.Name = null;
                    this.SetNameViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Reports a cancel the same way an early close does: a null Name and IsDone set to true.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

            try
            {
                this.SetNameViewModel.Name = null;
                this.SetNameViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                // Closing here runs OnClosed, which tries the null-name completion again if IsDone
                // is still false.
                this.Close();
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

            try
            {
                this.fieldValue.Focus();       
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// The checks run in order so that Name is never read from a null view model and IsValid
        /// never receives null. An empty string is not null, so it goes to IsValid. Any exception
        /// disables the command.
        /// </summary>
        private void SaveName_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.SetNameViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (this.SetNameViewModel.Name == null)
                {
                    e.CanExecute = false;
                }
                else if (!this.backupSubsystem.IsValid(this.SetNameViewModel.Name))
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveName_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Leaves Name as typed and only marks the dialog done. CanExecute has already checked the
        /// name.
        /// </summary>
        private void SaveName_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveName_Executed");

            try
            {
                this.SetNameViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveName_Executed: {0}", ex);
                this.SetNameViewModel.StatusMessage = "Unable to Add Backup.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

    }
}
