/*
 * Hosts the format-change dialog and exposes its view model through a dependency property so XAML
 * can bind to it. The view model is assigned from outside; the window reads it only while closing.
 * On close, a ShouldContinue still null is set to false, so closing the window without an answer
 * counts as not continuing. Start and Stop trace events bracket that step, and any exception is
 * logged instead of escaping OnClosed.
 */
using System;
using System.Diagnostics;
using System.Windows;

using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe.Windows.TranscriptionFormatChange
{
    /// <summary>
    /// Interaction logic for TranscriptionFormatChangeWindow.xaml
    /// </summary>
    public partial class TranscriptionFormatChangeWindow : Window
    {
        #region Member Fields

        /// <summary>
        /// Named after the window's full type name, so listeners can be configured for this window
        /// type alone.
        /// </summary>
        TraceSource traceSource;

        #endregion

        #region Public Data Properties

        /// <summary>
        /// Registered with default metadata: no default value and no change callback.
        /// </summary>
        public static readonly DependencyProperty TranscriptionFormatChangeViewModelProperty = DependencyProperty.Register(
            name: "TranscriptionFormatChangeViewModel",
            propertyType: typeof(TranscriptionFormatChangeViewModel),
            ownerType: typeof(TranscriptionFormatChangeWindow),
            typeMetadata: new PropertyMetadata()
            );

        public TranscriptionFormatChangeViewModel TranscriptionFormatChangeViewModel
        {
            get
            {
                return (TranscriptionFormatChangeViewModel)this.GetValue(TranscriptionFormatChangeViewModelProperty);
            }
            set
            {
                this.SetValue(TranscriptionFormatChangeViewModelProperty, value);
            }
        }

        #endregion Public Data Properties

        #region Constructor Block

        public TranscriptionFormatChangeWindow()
        {
            this.traceSource = new TraceSource(this.GetType().FullName);

            InitializeComponent();
        }

        #endregion Constructor Block

        #region Protected Functions

        protected override void OnClosed(EventArgs e)
        {
            // The base call raises Closed first, so Closed subscribers still see a null
            // ShouldContinue before it is defaulted below.
            base.OnClosed(e);

            this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

            try
            {
                // If no view model was ever assigned, this dereference throws
                // NullReferenceException, which the catch traces rather than rethrows.
                if (this.TranscriptionFormatChangeViewModel.ShouldContinue == null)
                {
                    this.TranscriptionFormatChangeViewModel.ShouldContinue = false;
                }
            }
            catch (Exception exc)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", exc);
            }
            finally
            {
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        #endregion Protected Functions
    }
}
