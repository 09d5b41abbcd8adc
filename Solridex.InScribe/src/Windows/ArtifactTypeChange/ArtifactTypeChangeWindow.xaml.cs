using System;
using System.Diagnostics;
using System.Windows;

namespace Solridex.InScribe.Windows.ArtifactTypeChange
{
	public partial class ArtifactTypeChangeWindow : Window
	{
		private TraceSource traceSource;

		public ArtifactTypeChangeWindow()
		{
			this.traceSource = new TraceSource(this.GetType().FullName);
			this.InitializeComponent();
		}

		public static readonly DependencyProperty ArtifactTypeChangeViewModelProperty = DependencyProperty.Register("ArtifactTypeChangeViewModel", typeof(ArtifactTypeChangeViewModel), typeof(ArtifactTypeChangeWindow), new PropertyMetadata(null));

		public ArtifactTypeChangeViewModel ArtifactTypeChangeViewModel
		{
			get { return (ArtifactTypeChangeViewModel)GetValue(ArtifactTypeChangeViewModelProperty); }
			set { SetValue(ArtifactTypeChangeViewModelProperty, value); }
		}


		/// <summary>
		/// Closing without a choice leaves Result at None, so it becomes Keep and the document
		/// type stays as it was. Handlers of Closed run inside base.OnClosed and still see None.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

			try
			{
				if (this.ArtifactTypeChangeViewModel.Result == ArtifactTypeChangeAction.None)
					this.ArtifactTypeChangeViewModel.Result = ArtifactTypeChangeAction.Keep;
			}
			catch (Exception ex)
			{
				// A missing view model throws here; it is only logged, so closing never fails.
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
