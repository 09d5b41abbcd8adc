#pragma warning disable 1591

namespace Solridex.InScribe.Windows.IncompleteTranscription {
    
    
    /// <summary>
    /// IncompleteTranscriptionWindow
    /// </summary>
    public partial class IncompleteTranscriptionWindow : System.Windows.Window {
        
        /// <summary>
        /// Each outcome of this dialog is a routed command. Its Executed handler stores the
        /// matching Result and then sets IsDone.
        /// </summary>
        public static System.Windows.Input.RoutedCommand CompleteTranscription = new System.Windows.Input.RoutedCommand("Complete Transcription", typeof(IncompleteTranscriptionWindow));

        public static System.Windows.Input.RoutedCommand RemoveTranscription = new System.Windows.Input.RoutedCommand("Remove Transcription", typeof(IncompleteTranscriptionWindow));

        public static System.Windows.Input.RoutedCommand KeepTranscription = new System.Windows.Input.RoutedCommand("Keep Transcription", typeof(IncompleteTranscriptionWindow));

        public static System.Windows.Input.RoutedCommand CheckInAllTranscriptions = new System.Windows.Input.RoutedCommand("Check in All Transcriptions", typeof(IncompleteTranscriptionWindow));

        public static System.Windows.Input.RoutedCommand Cancel = new System.Windows.Input.RoutedCommand("Cancel", typeof(IncompleteTranscriptionWindow));

        /// <summary>
        /// IncompleteTranscriptionViewModelProperty dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty IncompleteTranscriptionViewModelProperty = System.Windows.DependencyProperty.Register("IncompleteTranscriptionViewModel", typeof(IncompleteTranscriptionViewModel), typeof(IncompleteTranscriptionWindow), new System.Windows.PropertyMetadata(null));
        /// <summary>
        /// Named after the window's full type name, so trace settings for this window are
        /// configured under that name.
        /// </summary>
        private System.Diagnostics.TraceSource traceSource;
        
        public IncompleteTranscriptionWindow() {
            // Created before InitializeComponent, so every trace call in the handlers has a source
            // even if a command is queried while the window is being built.
            this.traceSource = new System.Diagnostics.TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }
        public IncompleteTranscriptionViewModel IncompleteTranscriptionViewModel {
            // Null until assigned, as registered. Every CanExecute except Cancel disables its
            // command while it is null.
            get { return (IncompleteTranscriptionViewModel)this.GetValue(IncompleteTranscriptionViewModelProperty); }
            set { this.SetValue(IncompleteTranscriptionViewModelProperty, value); }
        }
        
        /// <summary>
        /// Closing the window without choosing a command counts as Cancel: Result becomes null and
        /// IsDone becomes true.
        /// </summary>
        protected override void OnClosed(System.EventArgs e) {
            base.OnClosed(e);
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "OnClosed");
            // Exceptions are traced and not rethrown, so the close always completes.
            try {
                // When IsDone is already true, a command has already chosen a Result, and that
                // Result is kept.
                if ((this.IncompleteTranscriptionViewModel.IsDone == false)) {
                    this.IncompleteTranscriptionViewModel.Result = null;
                    this.IncompleteTranscriptionViewModel.IsDone = true;
                }
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
            }
            finally {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
        
        private void CompleteTranscription_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            try {
                // Disabled while there is no view model, so Executed never runs against null.
                if ((this.IncompleteTranscriptionViewModel == null)) {
                    e.CanExecute = false;
                }
                else {
                    e.CanExecute = true;
                }
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in CompleteTranscription_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }
        
        private void CompleteTranscription_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "CompleteTranscription_Executed");
            try {
                // Result is set before IsDone, so anything reacting to IsDone already finds the
                // chosen action.
                this.IncompleteTranscriptionViewModel.Result = IncompleteTranscriptionAction.Complete;
                this.IncompleteTranscriptionViewModel.IsDone = true;
            }
            catch (System.Exception ex) {
                // On failure the error is traced and shown, and the window is not closed here.
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in CompleteTranscription_Executed: {0}", ex);
                System.Windows.MessageBox.Show("Complete Transcription Failed.", "Complete Transcription Failed.", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
        
        private void RemoveTranscription_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            try {
                if ((this.IncompleteTranscriptionViewModel == null)) {
                    e.CanExecute = false;
                }
                else {
                    e.CanExecute = true;
                }
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in RemoveTranscription_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }
        
        private void RemoveTranscription_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "RemoveTranscription_Executed");
            try {
                // Result is set before IsDone, so anything reacting to IsDone already finds the
                // chosen action.
                this.IncompleteTranscriptionViewModel.Result = IncompleteTranscriptionAction.Remove;
                this.IncompleteTranscriptionViewModel.IsDone = true;
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in RemoveTranscription_Executed: {0}", ex);
                System.Windows.MessageBox.Show("Remove Transcription Failed.", "Remove Transcription Failed.", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
        
        private void KeepTranscription_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            try {
                if ((this.IncompleteTranscriptionViewModel == null)) {
                    e.CanExecute = false;
                }
                else if ((this.IncompleteTranscriptionViewModel.CanKeepTranscription == false)) {
                    e.CanExecute = false;
                }
                else {
                    e.CanExecute = true;
                }
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in KeepTranscription_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }
        
        private void KeepTranscription_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "KeepTranscription_Executed");
            try {
                // Result is set before IsDone, so anything reacting to IsDone already finds the
                // chosen action.
                this.IncompleteTranscriptionViewModel.Result = IncompleteTranscriptionAction.Keep;
                this.IncompleteTranscriptionViewModel.IsDone = true;
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in KeepTranscription_Executed: {0}", ex);
                System.Windows.MessageBox.Show("Keep Transcription Failed.", "Keep Transcription Failed.", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
        
        private void CheckInAllTranscriptions_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            try {
                if ((this.IncompleteTranscriptionViewModel == null)) {
                    e.CanExecute = false;
                }
                else {
                    e.CanExecute = true;
                }
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in CheckInAllTranscripitons_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }
        
        private void CheckInAllTranscriptions_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "CheckInAllTranscriptions_Executed");
            try {
                // Result is set before IsDone, so anything reacting to IsDone already finds the
                // chosen action.
                this.IncompleteTranscriptionViewModel.Result = IncompleteTranscriptionAction.CheckInAll;
                this.IncompleteTranscriptionViewModel.IsDone = true;
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in CheckInAllTranscriptions_Executed: {0}", ex);
                System.Windows.MessageBox.Show("Check in All Transcriptions Failed.", "Check in All Transcriptions Failed.", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
        
        private void Cancel_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            try {
                // Cancel is always enabled, even with no view model, so the dialog can always be
                // left.
                e.CanExecute = true;
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in Cancel_CanExecute: {0}", ex);
                e.CanExecute = false;
            }
        }
        
        private void Cancel_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "Button_Click");
            try {
                // A null Result means no action was chosen, the same outcome as closing the
                // window.
                this.IncompleteTranscriptionViewModel.Result = null;
                this.IncompleteTranscriptionViewModel.IsDone = true;
            }
            catch (System.Exception ex) {
                // Unlike the other commands, a failure here closes the window. OnClosed then tries
                // again to record a null Result if IsDone is still false.
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                this.Close();
            }
            finally {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
    }
}

#pragma warning restore 1591
