using System.Diagnostics;
using System.Windows.Controls;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for TranscriptionCCsControl.xaml
    /// </summary>
    public partial class TranscriptionCCsControl : UserControl
    {
        private TraceSource traceSource = null;

        public TranscriptionCCsControl()
        {
            // Instantiate the TraceSource (for tracing events)
            traceSource = new TraceSource(this.GetType().FullName);

            InitializeComponent();
        }

        /// <summary>
        /// Moves keyboard focus to the associate name box. Focus returns false if the box cannot
        /// take focus, and that result is discarded.
        /// </summary>
        public void FocusTextBox()
        {
            this.associateNameTextBox.Focus();
        }
    }
}
