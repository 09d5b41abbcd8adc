/*
 * Dialog for editing one field's value, which reports its outcome through a FieldDetailsViewModel
 * rather than through the window. CurrentField holds the field being edited, and HasField follows
 * it because the view model's OnPropertyChanged recomputes HasField after each CurrentField
 * change. Saving sets IsDone and leaves CurrentField in place. The button handler and an unsaved
 * close both clear CurrentField before setting IsDone, so IsDone true with a null CurrentField
 * means nothing was saved. Handlers trace a Start and a Stop event around their work and log
 * exceptions instead of letting them escape.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Fields
{
    /// <summary>
    /// View model of the dialog; each setter compares with != before storing and raises
    /// PropertyChanged only when the value differs, so assigning the same value again sends no
    /// notification.
    /// </summary>
    public class FieldDetailsViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// Starts with no field and not done; CurrentField stays null until a caller assigns it,
        /// and setting HasField from null to false already raises one notification.
        /// </summary>
        public FieldDetailsViewModel()
        {
             HasField = false;
             IsDone = false;
        }

        #region Public Properties
        public string Caption
        {
            get
            {
                return _Caption;
            }
            set
            {
                if (_Caption != value)
                {
                    _Caption = value;
                    OnPropertyChanged("Caption");
                }
            }
        }
        /// <summary>
        /// The edited field; its Value is what the dialog produces, and a null here after IsDone is
        /// how cancellation is reported.
        /// </summary>
        public FieldViewModel CurrentField
        {
            get
            {
                return _CurrentField;
            }
            set
            {
                if (_CurrentField != value)
                {
                    _CurrentField = value;
                    OnPropertyChanged("CurrentField");
                }
            }
        }
        /// <summary>
        /// Nullable, but set here only to true or false: by the constructor and by
        /// OnPropertyChanged from CurrentField != null. SaveField_CanExecute compares with == true,
        /// so null would disable saving just as false does.
        /// </summary>
        public bool? HasField
        {
            get
            {
                return _HasField;
            }
            set
            {
                if (_HasField != value)
                {
                    _HasField = value;
                    OnPropertyChanged("HasField");
                }
            }
        }
        /// <summary>
        /// True if the dialog is done.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return _IsDone;
            }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }
        public string StatusMessage
        {
            get
            {
                return _StatusMessage;
            }
            set
            {
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }
        #endregion

        #region Fields

        private string _Caption;
        private FieldViewModel _CurrentField;
        private bool? _HasField;
        private bool _IsDone;
        private string _StatusMessage;
        #endregion

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Raises PropertyChanged, then keeps derived state in step: after a CurrentField change it
        /// reassigns HasField, which re-enters this method with "HasField". Example: setting
        /// CurrentField from null to a field raises "CurrentField" then "HasField"; switching to
        /// another non-null field raises only "CurrentField", since HasField stays true.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from making the call fail.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
            if (propertyName == "CurrentField")
            {
                HasField = CurrentField != null;
            }
        }
    }

    /// <summary>
    /// Interaction logic for FieldDetailsWindow.xaml
    /// </summary>
    public partial class FieldDetailsWindow : Window
    {
        #region Constructor

        public FieldDetailsWindow()
        {
            // The trace source is named after the runtime type's full name, so trace output and
            // listener settings are per window type.
            traceSource = new TraceSource(GetType().FullName);

            InitializeComponent();
        }
        #endregion

        #region Public Properties
        public FieldDetailsViewModel FieldDetailsViewModel { get { return (FieldDetailsViewModel)GetValue(FieldDetailsViewModelProperty); } set { SetValue(FieldDetailsViewModelProperty, value); } }
        #endregion

        #region Overrides
        /// <summary>
        /// Every way of closing ends here, including the title-bar button. base.OnClosed runs
        /// first, so Closed listeners still see the view model before this method updates it.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                if (!FieldDetailsViewModel.IsDone)
                {
                    // user must have closed the window other than by clicking the OK button
                    FieldDetailsViewModel.CurrentField = null;
                    // IsDone is set after CurrentField so a listener reacting to IsDone already
                    // finds the cleared field and HasField false.
                    FieldDetailsViewModel.IsDone = true;
                }
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exc);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        #region Fields
        private TraceSource traceSource;
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Registered with a null default; the view model has to be assigned from outside before
        /// the handlers below can do more than trace an exception.
        /// </summary>
        public static readonly DependencyProperty FieldDetailsViewModelProperty = DependencyProperty.Register(
            "FieldDetailsViewModel", typeof(FieldDetailsViewModel), typeof(FieldDetailsWindow), new PropertyMetadata(null));
        #endregion

        #region Event Handlers
        /// <summary>
        /// Cancel path: clears the field and marks the dialog done without closing the window
        /// itself. If that throws, Close() is called so the dialog still goes away, and OnClosed
        /// then applies its own IsDone check.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
            try
            {
                FieldDetailsViewModel.CurrentField = null;
                FieldDetailsViewModel.IsDone = true;
            }
            catch(Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exc);
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
            try
            {
                // focus on the field value text box
                fieldValue.Focus();
            }
            catch(Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", exc);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion

        #region Command Handlers

        #region SaveField
        /// <summary>
        /// Static routed command owned by this window type; the two handlers below supply its
        /// availability and its action.
        /// </summary>
        public static RoutedCommand SaveField = new RoutedCommand("Save Field", typeof(FieldDetailsWindow));

        /// <summary>
        /// Enabled only with a view model, HasField exactly true and a non-null Value; &amp;&amp;
        /// stops before CurrentField.Value when HasField is not true, so a null field is not read.
        /// Any exception disables the command.
        /// </summary>
        private void SaveField_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = FieldDetailsViewModel != null && FieldDetailsViewModel.HasField == true && FieldDetailsViewModel.CurrentField.Value != null;
            }
            catch (Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveField_CanExecute: {0}", exc);
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Marks the dialog done and keeps CurrentField, so the edited value is what a caller
        /// reads; it is the only handler here that ends the dialog with the field intact.
        /// </summary>
        private void SaveField_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SaveField_Executed");
            try
            {
                FieldDetailsViewModel.IsDone = true;
            }
            catch(Exception exc)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveField_Executed: {0}", exc);
                // A failure is shown through StatusMessage instead of closing, so the user stays
                // in the dialog.
                FieldDetailsViewModel.StatusMessage = "Unable to Save Field.";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion
        #endregion
    }
}
