/*
 * Collects a name for an AutoText entry through a bound AutoTextNameViewModel and signals the end
 * of the dialog by setting IsDone on that model. Each Name change is passed through
 * RemoveInvalidFileCharacters. Cancelling clears Name to null before setting IsDone, while the
 * SelectName command keeps the typed Name. Errors are traced, and some of them also set
 * StatusMessage.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Extensions;

namespace Solridex.InScribe.Windows.AutoText
{
    /// <summary>
    /// Interaction logic for AutoTextNameWindow.xaml
    /// </summary>
    public partial class AutoTextNameWindow : Window
    {
        /// <summary>
        /// Created in the constructor and named after the window's full type name. Every handler
        /// uses it for start, stop and error tracing.
        /// </summary>
        private TraceSource traceSource;

        public AutoTextSubsystem AutoTextSubsystem { get; set; }

        public static readonly DependencyProperty AutoTextNameViewModelProperty = 
            DependencyProperty.Register("AutoTextNameViewModel", typeof(AutoTextNameViewModel), typeof(AutoTextNameWindow));

        /// <summary>
        /// The setter moves the PropertyChanged subscription from the old model to the new one. WPF
        /// bindings and XAML write the dependency property directly and bypass this wrapper, so the
        /// subscription is made only when code assigns through this property.
        /// </summary>
        public AutoTextNameViewModel AutoTextNameViewModel
        {
            get { return (AutoTextNameViewModel)GetValue(AutoTextNameViewModelProperty); }
            set 
            {
                var previousValue = (AutoTextNameViewModel)this.GetValue(AutoTextNameViewModelProperty);
                if (previousValue != null)
                {
                    previousValue.PropertyChanged -= AutoTextNameViewModel_PropertyChanged;
                }

                if (value != null)
                {
                    value.PropertyChanged += AutoTextNameViewModel_PropertyChanged;
                }

                SetValue(AutoTextNameViewModelProperty, value); 
            }
        }

        private void AutoTextNameViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The cleaned text is written back into Name. The null check matters because the
            // cancel paths assign null to Name, and that assignment also reaches this handler.
            if (e.PropertyName == "Name")
            {
                try
                {
                    if (AutoTextNameViewModel.Name != null) { AutoTextNameViewModel.Name = AutoTextNameViewModel.Name.RemoveInvalidFileCharacters(false); };
                }
                catch (Exception exception)
                {
                    this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AutoTextNameViewModel_PropertyChanged: {0}", exception);
                    AutoTextNameViewModel.StatusMessage = "Unable to Update AutoText Name.";
                }
            }
        }

        /// <summary>
        /// Routed command whose enablement and action are handled by SelectName_CanExecute and
        /// SelectName_Executed below.
        /// </summary>
        public static RoutedCommand SelectName = new RoutedCommand("Select Name", typeof(AutoTextNameWindow));

        public AutoTextNameWindow()
        {
            this.traceSource = new TraceSource(GetType().FullName);
            InitializeComponent();
        }

        /// <summary>
        /// Closing the window before IsDone is set counts as cancelling. Name is cleared before
        /// IsDone is set, so anything reacting to IsDone reads the null name.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                if (!AutoTextNameViewModel.IsDone)
                {
                    AutoTextNameViewModel.Name = null;
                    AutoTextNameViewModel.IsDone = true;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exception);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Cancels the dialog the same way as an early close. If that fails, the window is closed,
        /// and OnClosed repeats the cancel while IsDone is still false.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

            try
            {
                AutoTextNameViewModel.Name = null;
                AutoTextNameViewModel.IsDone = true;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exception);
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
                // Puts keyboard focus in the fieldValue element as soon as the window is loaded.
                this.fieldValue.Focus();
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", exception);
            } 
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #region Commands

        /// <summary>
        /// Enables the command only when the subsystem and model are set, Name is not null and the
        /// subsystem's IsValid accepts it. An exception thrown during these checks also leaves the
        /// command disabled.
        /// </summary>
        private void SelectName_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (AutoTextSubsystem == null) { e.CanExecute = false; }
                if (AutoTextNameViewModel == null) { e.CanExecute = false; }
                else if (AutoTextNameViewModel.Name == null) { e.CanExecute = false; }
                else if (!AutoTextSubsystem.IsValid(AutoTextNameViewModel.Name)) { e.CanExecute = false; }
                else
                {
                    e.CanExecute = true;
                }
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectName_CanExecute: {0}", exception);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Leaves Name as typed and only sets IsDone. A failure here is reported through
        /// StatusMessage.
        /// </summary>
        private void SelectName_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "SelectName_Executed");

            try
            {
                AutoTextNameViewModel.IsDone = true;
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectName_Executed: {0}", exception);
                AutoTextNameViewModel.StatusMessage = "Unable to Add AutoText.";
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion
    }
}
