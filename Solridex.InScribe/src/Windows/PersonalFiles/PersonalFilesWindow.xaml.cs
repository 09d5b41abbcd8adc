/*
 * Hosts a personal-files backup window whose commands act on a PersonalFilesViewModel held in a
 * dependency property. Five static routed commands cover backup to a set, restore from a set,
 * delete a set, backup to a location and restore from a location. Each command has a CanExecute
 * handler that checks the view model's state, and an Executed handler that forwards to the
 * matching command object on the view model, passing the view model as the parameter. Execution
 * failures are traced and shown to the user in an error box. Both Button_Click and OnClosed end by
 * setting the view model's IsDone flag.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe.Windows.PersonalFiles
{
    /// <summary>
    /// Interaction logic for PersonalFilesWindow.xaml
    /// </summary>
    public partial class PersonalFilesWindow : Window
    {
        /// <summary>
        /// Named after the runtime type's full name, so listeners and switches are configured per
        /// window class. The Executed handlers, Button_Click and OnClosed bracket their work with
        /// Start and Stop events and log caught exceptions as Error.
        /// </summary>
        private TraceSource traceSource;

        #region Constructors

        public PersonalFilesWindow()
        {
            // The source is created before InitializeComponent, so it is already set if any
            // handler runs during component initialization.
            traceSource = new TraceSource(this.GetType().FullName);

            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// RoutedCommands carry no logic of their own; each gets a display name and this window
        /// type as owner. The _CanExecute and _Executed handler pair with the same name decides
        /// whether the command is available and does the work by delegating to the view model.
        /// </summary>
        public static RoutedCommand BackupToSet = new RoutedCommand("Backup to Set", typeof(PersonalFilesWindow));
        public static RoutedCommand RestoreFromSet = new RoutedCommand("Restore from Set", typeof(PersonalFilesWindow));
        public static RoutedCommand DeleteSet = new RoutedCommand("Delete Set", typeof(PersonalFilesWindow));
        public static RoutedCommand BackupToLocation = new RoutedCommand("Backup to Location", typeof(PersonalFilesWindow));
        public static RoutedCommand RestoreFromLocation = new RoutedCommand("Restore from Location", typeof(PersonalFilesWindow));


        /// <summary>
        /// Defaults to null, which is why every CanExecute handler first checks for a missing view
        /// model and reports the command as unavailable.
        /// </summary>
        public static readonly DependencyProperty PersonalFilesViewModelProperty =
            DependencyProperty.Register("PersonalFilesViewModel", typeof(PersonalFilesViewModel), typeof(PersonalFilesWindow), new PropertyMetadata(null));

        public PersonalFilesViewModel PersonalFilesViewModel
        {
            get { return (PersonalFilesViewModel)GetValue(PersonalFilesViewModelProperty); }
            set { SetValue(PersonalFilesViewModelProperty, value); }
        }

        #endregion Properties

        #region Window Methods

        /// <summary>
        /// Runs after base.OnClosed has raised the Closed event. IsDone is written only when it is
        /// still false, so it is not set again when Button_Click has already set it.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            // If no view model was ever assigned, reading IsDone throws a NullReferenceException,
            // which is caught and traced rather than escaping from the close path.
            try
            {
                if (!this.PersonalFilesViewModel.IsDone)
                {
                    this.PersonalFilesViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion Window Methods

        #region Event Handlers

        /// <summary>
        /// Enabled only when both the view model and its BackupToSetCommand are present. Any
        /// exception while checking is traced and the command is treated as disabled, so a faulty
        /// check disables the command instead of throwing into the routed-command system.
        /// </summary>
        private void BackupToSet_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.PersonalFilesViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (this.PersonalFilesViewModel.BackupToSetCommand == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in BackupToSet_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Any exception, whether from the backup itself or from a null view model or command, is
        /// traced in full. The user only sees the generic "Backup failed." box.
        /// </summary>
        private void BackupToSet_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "BackupToSet_Executed");

            try
            {
                this.PersonalFilesViewModel.BackupToSetCommand.Execute(this.PersonalFilesViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in BackupToSet_Executed: {0}", ex);
                MessageBox.Show("Backup failed.", "Backup Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Unlike backup, restoring from a set also needs a SelectedBackupSet. For example, with
        /// the view model and command present but SelectedBackupSet null, CanExecute is false.
        /// </summary>
        private void RestoreFromSet_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.PersonalFilesViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (this.PersonalFilesViewModel.RestoreFromSetCommand == null)
                {
                    e.CanExecute = false;
                }
                else if (this.PersonalFilesViewModel.SelectedBackupSet == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RestoreFromSet_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Same pattern as BackupToSet_Executed: the view model is the parameter, and any failure
        /// is traced and reported as "Restore failed.".
        /// </summary>
        private void RestoreFromSet_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RestoreFromSet_Executed");

            try
            {
                this.PersonalFilesViewModel.RestoreFromSetCommand.Execute(this.PersonalFilesViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RestoreFromSet_Executed: {0}", ex);
                MessageBox.Show("Restore failed.", "Restore Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Uses the same three conditions as RestoreFromSet_CanExecute, with DeleteSetCommand in
        /// place of the restore command, so a set must be selected before deletion is offered.
        /// </summary>
        private void DeleteSet_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.PersonalFilesViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (this.PersonalFilesViewModel.DeleteSetCommand == null)
                {
                    e.CanExecute = false;
                }
                else if (this.PersonalFilesViewModel.SelectedBackupSet == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeleteSet_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// A failure is traced with the exception and reported only as "Delete failed."; the window
        /// stays open either way.
        /// </summary>
        private void DeleteSet_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "DeleteSet_Executed");

            try
            {
                this.PersonalFilesViewModel.DeleteSetCommand.Execute(this.PersonalFilesViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeleteSet_Executed: {0}", ex);
                MessageBox.Show("Delete failed.", "Delete Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Like BackupToSet, backing up to a location needs no selected set, only the view model
        /// and its BackupToLocationCommand.
        /// </summary>
        private void BackupToLocation_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.PersonalFilesViewModel == null)
                {
                    e.CanExecute = false;
                }
                else if (this.PersonalFilesViewModel.BackupToLocationCommand == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in BackupToLocation_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void BackupToLocation_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "BackupToLocation_Executed");

            try
            {
                this.PersonalFilesViewModel.BackupToLocationCommand.Execute(this.PersonalFilesViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in BackupToLocation_Executed: {0}", ex);
                MessageBox.Show("Backup failed.", "Backup Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Checks only that the view model exists; no command or selected-set condition is tested,
        /// so the command is enabled as soon as a view model is assigned.
        /// </summary>
        private void RestoreFromLocation_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (this.PersonalFilesViewModel == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RestoreFromLocation_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Same as the other Executed handlers: the view model is the parameter, Start and Stop
        /// tracing wraps the call, and any exception produces a "Restore failed." box.
        /// </summary>
        private void RestoreFromLocation_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "RestoreFromLocation_Executed");

            try
            {
                this.PersonalFilesViewModel.RestoreFromLocationCommand.Execute(this.PersonalFilesViewModel);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RestoreFromLocation_Executed: {0}", ex);
                MessageBox.Show("Restore failed.", "Restore Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Marks the view model done without closing the window here. The window closes itself only
        /// if setting IsDone throws, for instance when no view model is assigned. Closing then runs
        /// OnClosed with its own guarded IsDone update.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

            try
            {
                this.PersonalFilesViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                this.Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion Event Handlers
    }
}
