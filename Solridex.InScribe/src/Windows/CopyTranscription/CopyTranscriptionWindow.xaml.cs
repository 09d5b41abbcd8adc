/*
 * Code-behind for a dialog offering three outcomes for copying a transcription: copy with tags,
 * copy without tags, or cancel. Each outcome is a static routed command, and its CanExecute
 * handler enables it only when a view model has been assigned through the dependency property. The
 * Executed handlers write the chosen CopyTranscriptionAction, or null for cancel, into the view
 * model's Result and then set IsDone, whose change notification a caller can watch. OnClosed
 * treats closing the window before IsDone is set as a cancel, leaving Result null in that case.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.CopyTranscription
{
    /// <summary>
    /// Interaction logic for CopyTranscriptionWindow.xaml
    /// </summary>
    public partial class CopyTranscriptionWindow : Window
    {
        #region PrivateData
        /// <summary>
        /// One trace source per window type; Start and Stop events bracket each Executed handler
        /// and OnClosed, so a trace shows where an exception interrupted one.
        /// </summary>
        private TraceSource traceSource;
        #endregion
        #region Public-Commands
        /// <summary>
        /// Static, so each command object is shared by every instance of this window; the instance
        /// handlers below act on this window's own view model.
        /// </summary>
        public static RoutedCommand ContinueCopyWithTags = new RoutedCommand("Continue Copy with Tags", typeof(CopyTranscriptionWindow));
        public static RoutedCommand ContinueCopyWithoutTags = new RoutedCommand("Continue Copy without Tags", typeof(CopyTranscriptionWindow));
        public static RoutedCommand CancelCopy = new RoutedCommand("Cancel Copy", typeof(CopyTranscriptionWindow));
        #endregion

        #region DependencyProerties

        /// <summary>
        /// The default value is null, which the CanExecute handlers use to keep every command
        /// disabled until the caller sets a view model.
        /// </summary>
        public static readonly DependencyProperty CopyTranscriptionViewModelProperty = DependencyProperty.Register("CopyTranscriptionViewModel", typeof(CopyTranscriptionViewModel), typeof(CopyTranscriptionWindow));

        #endregion
        #region PublicProperties

        public CopyTranscriptionViewModel CopyTranscriptionViewModel
        {
            get
            {
                return (CopyTranscriptionViewModel)GetValue(CopyTranscriptionViewModelProperty);
            }
            set
            {
                SetValue(CopyTranscriptionViewModelProperty, value);
            }
        }

        #endregion

        #region Constructor

        public CopyTranscriptionWindow()
        {
            traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }
        #endregion
        #region Protected-Methods-Overrides
        /// <summary>
        /// Records a cancel only when no command finished first; a Result already written by a copy
        /// command is kept, because IsDone is then true and the branch is skipped.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
            try
            {
                if (CopyTranscriptionViewModel.IsDone == false)
                {
                    CopyTranscriptionViewModel.Result = null;
                    CopyTranscriptionViewModel.IsDone = true;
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
        #endregion
        #region Private-Methods
        /// <summary>
        /// Enables the command as soon as the view model exists; HasTags and CopyTranscriptionType
        /// are not consulted, so both copy commands are offered together.
        /// </summary>
        private void ContinueCopyWithTags_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (CopyTranscriptionViewModel == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ContinueCopyWithTags_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void ContinueCopyWithTags_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ContinueCopyWithTagsExecuted");
            try
            {
                // Result is set before IsDone because the IsDone notification fires inside its
                // setter, and a listener reading Result at that moment must see CopyWithTags
                // rather than the previous value.
                CopyTranscriptionViewModel.Result = CopyTranscriptionAction.CopyWithTags;
                CopyTranscriptionViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ContinueCopyWithTagsExecuted: {0}", ex);
                // This handler does not close the window; the error box is the only feedback, and
                // the user can choose again.
                MessageBox.Show("Copy Failed.", "Copy Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same rule as the other two CanExecute handlers: enabled only while a view model is
        /// assigned.
        /// </summary>
        private void ContinueCopyWithOutTags_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (CopyTranscriptionViewModel == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ContinueCopyWithOutTags_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void ContinueCopyWithOutTags_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "ContiueCopyWithOutTags_Executed");
            try
            {
                // Same order as the tagged path, with CopyWithoutTags as the recorded action.
                CopyTranscriptionViewModel.Result = CopyTranscriptionAction.CopyWithoutTags;
                CopyTranscriptionViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ContiueCopyWithOutTags_Executed: {0}", ex);
                MessageBox.Show("Copy Failed.", "Copy Failed", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private void CancelCopy_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                if (CopyTranscriptionViewModel == null)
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
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CancelCopy_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }

        private void CancelCopy_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CancelCopy_Executed");
            try
            {
                // Cancel is expressed as a null Result, the same value OnClosed writes when the
                // window is closed without a choice.
                CopyTranscriptionViewModel.Result = null;
                CopyTranscriptionViewModel.IsDone = true;
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in CancelCopy_Executed: {0}", ex);
                // Closing after a failure hands the outcome to OnClosed, which writes null and
                // sets IsDone if IsDone is still false, so a failed cancel still resolves to a
                // cancel there.
                Close();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        #endregion
    }
}
