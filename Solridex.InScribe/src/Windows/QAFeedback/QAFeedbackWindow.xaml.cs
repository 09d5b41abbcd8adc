using System;
using System.Diagnostics;
using System.Windows;

namespace Solridex.InScribe.Windows.QAFeedback
{
    /// <summary>
    /// Shows the QA ratings tree beside the main window, which keeps it open until the view model
    /// is done and keeps its place in the QA feedback settings.
    /// </summary>
    public partial class QAFeedbackWindow : Window
    {
        public static readonly DependencyProperty QAFeedbackViewModelProperty = DependencyProperty.Register("QAFeedbackViewModel", typeof(QAFeedbackViewModel), typeof(QAFeedbackWindow), new PropertyMetadata(null));

        private TraceSource traceSource;

        public QAFeedbackWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);
            this.InitializeComponent();
        }

        public QAFeedbackViewModel QAFeedbackViewModel
        {
            get { return (QAFeedbackViewModel)GetValue(QAFeedbackViewModelProperty); }
            set { SetValue(QAFeedbackViewModelProperty, value); }
        }

        /// <summary>
        /// Closing from the title bar ends the view model as Close does, so the main window stops
        /// waiting.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.Finish();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Finish();
        }

        private void Finish()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Finish");

            try
            {
                if (this.QAFeedbackViewModel != null)
                {
                    this.QAFeedbackViewModel.IsDone = true;
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Finish: {0}", ex);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
