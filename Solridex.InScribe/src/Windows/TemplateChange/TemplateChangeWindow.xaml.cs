using System;
using System.Diagnostics;
using System.Windows;

namespace Solridex.InScribe.Windows.TemplateChange
{
	/// <summary>
	/// Interaction logic for TemplateChangeWindow.xaml
	/// </summary>
	public partial class TemplateChangeWindow : Window
	{
		#region Private Members
		// Private
		private TraceSource traceSource;
		#endregion

		#region Public Properties
		// Public
		public TemplateChangeViewModel TemplateChangeViewModel
		{
			get { return (TemplateChangeViewModel)GetValue(TemplateChangeViewModelProperty); }
			set { SetValue(TemplateChangeViewModelProperty, value); }
		}

		// Using a DependencyProperty as the backing store for TemplateChangeViewModel.
		// This enables animation, styling, binding, etc...
		public static readonly DependencyProperty TemplateChangeViewModelProperty =
			DependencyProperty.Register("TemplateChangeViewModel", typeof(TemplateChangeViewModel), typeof(TemplateChangeWindow), new PropertyMetadata(null));
		#endregion

		#region Constructors
		public TemplateChangeWindow()
		{
			traceSource = new TraceSource(GetType().FullName);

			InitializeComponent();
		}
		#endregion

		#region Window Events
		/// <summary>
		/// Runs after the window has closed, however it was closed, so a caller reading Result
		/// afterwards never sees None; any other Result set before closing is kept.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			// base.OnClosed runs first, so handlers of the Closed event still see None before it
			// is turned into Cancel.
			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try
			{
				// Make sure the result is not None
				if (TemplateChangeViewModel.Result == TemplateChangeAction.None)
				{
					TemplateChangeViewModel.Result = TemplateChangeAction.Cancel;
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
	}
}
