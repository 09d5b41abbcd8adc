#pragma warning disable 1591

namespace Solridex.InScribe.Windows.IncompleteTranscription {
    
    
    /// <summary>
    /// IncompleteTranscriptionWindow
    /// </summary>
    public class IncompleteTranscriptionWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        #line 42 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
        public static System.Windows.Input.RoutedCommand CompleteTranscription = new System.Windows.Input.RoutedCommand("Complete Transcription", typeof(IncompleteTranscriptionWindow));
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
        public static System.Windows.Input.RoutedCommand RemoveTranscription = new System.Windows.Input.RoutedCommand("Remove Transcription", typeof(IncompleteTranscriptionWindow));
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
        public static System.Windows.Input.RoutedCommand KeepTranscription = new System.Windows.Input.RoutedCommand("Keep Transcription", typeof(IncompleteTranscriptionWindow));
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
        public static System.Windows.Input.RoutedCommand CheckInAllTranscriptions = new System.Windows.Input.RoutedCommand("Check in All Transcriptions", typeof(IncompleteTranscriptionWindow));
        
        #line default
        #line hidden
        
        
        #line 46 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
        public static System.Windows.Input.RoutedCommand Cancel = new System.Windows.Input.RoutedCommand("Cancel", typeof(IncompleteTranscriptionWindow));
        
        #line default
        #line hidden
        
        /// <summary>
        /// IncompleteTranscriptionViewModelProperty dependency property
        /// </summary>
        public static readonly System.Windows.DependencyProperty IncompleteTranscriptionViewModelProperty = System.Windows.DependencyProperty.Register("IncompleteTranscriptionViewModel", typeof(IncompleteTranscriptionViewModel), typeof(IncompleteTranscriptionWindow), new System.Windows.PropertyMetadata(null));
        private System.Diagnostics.TraceSource traceSource;
        private bool _contentLoaded;
        
        public IncompleteTranscriptionWindow() {
            this.traceSource = new System.Diagnostics.TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }
        public IncompleteTranscriptionViewModel IncompleteTranscriptionViewModel {
            get { return (IncompleteTranscriptionViewModel)this.GetValue(IncompleteTranscriptionViewModelProperty); }
            set { this.SetValue(IncompleteTranscriptionViewModelProperty, value); }
        }
        
        protected override void OnClosed(System.EventArgs e) {
            base.OnClosed(e);
            traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "OnClosed");
            try {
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
                this.IncompleteTranscriptionViewModel.Result = IncompleteTranscriptionAction.Complete;
                this.IncompleteTranscriptionViewModel.IsDone = true;
            }
            catch (System.Exception ex) {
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
                this.IncompleteTranscriptionViewModel.Result = null;
                this.IncompleteTranscriptionViewModel.IsDone = true;
            }
            catch (System.Exception ex) {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
                this.Close();
            }
            finally {
                traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
            }
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/InScribe6;component/windows/incompletetranscription/incompletetranscriptionwi" +
                    "ndow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="commandBinding")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            System.Windows.Input.CommandBinding CompleteTranscriptionCommandBinding = ((System.Windows.Input.CommandBinding)(target));
            
            #line 49 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            CompleteTranscriptionCommandBinding.CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CompleteTranscription_CanExecute);
            
            #line default
            #line hidden
            
            #line 50 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            CompleteTranscriptionCommandBinding.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.CompleteTranscription_Executed);
            
            #line default
            #line hidden
            return;
            case 2:
            System.Windows.Input.CommandBinding RemoveTranscriptionCommandBinding = ((System.Windows.Input.CommandBinding)(target));
            
            #line 52 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            RemoveTranscriptionCommandBinding.CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.RemoveTranscription_CanExecute);
            
            #line default
            #line hidden
            
            #line 53 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            RemoveTranscriptionCommandBinding.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.RemoveTranscription_Executed);
            
            #line default
            #line hidden
            return;
            case 3:
            System.Windows.Input.CommandBinding KeepTranscriptionCommandBinding = ((System.Windows.Input.CommandBinding)(target));
            
            #line 55 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            KeepTranscriptionCommandBinding.CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.KeepTranscription_CanExecute);
            
            #line default
            #line hidden
            
            #line 56 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            KeepTranscriptionCommandBinding.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.KeepTranscription_Executed);
            
            #line default
            #line hidden
            return;
            case 4:
            System.Windows.Input.CommandBinding CheckInAllTranscriptionsCommandBinding = ((System.Windows.Input.CommandBinding)(target));
            
            #line 58 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            CheckInAllTranscriptionsCommandBinding.CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.CheckInAllTranscriptions_CanExecute);
            
            #line default
            #line hidden
            
            #line 59 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            CheckInAllTranscriptionsCommandBinding.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.CheckInAllTranscriptions_Executed);
            
            #line default
            #line hidden
            return;
            case 5:
            System.Windows.Input.CommandBinding CancelCommandBinding = ((System.Windows.Input.CommandBinding)(target));
            
            #line 60 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            CancelCommandBinding.CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.Cancel_CanExecute);
            
            #line default
            #line hidden
            
            #line 61 "..\..\..\..\..\Windows\Solridex.InScribe.Windows.IncompleteTranscription\IncompleteTranscriptionWindow.xaml"
            CancelCommandBinding.Executed += new System.Windows.Input.ExecutedRoutedEventHandler(this.Cancel_Executed);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
