using System.Diagnostics;
using System.Windows.Controls;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Interaction logic for DiscreteDataControl.xaml
    /// </summary>
    public partial class DiscreteDataControl : UserControl
    {
        /// <summary>
        /// Named after the runtime type, so subclasses trace under their own name.
        /// </summary>
        private TraceSource traceSource = null;

        public DiscreteDataControl()
        {
            // Instantiate the TraceSource (for tracing events)
            traceSource = new TraceSource(this.GetType().FullName);
            InitializeComponent();
        }
    }
}
