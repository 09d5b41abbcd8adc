/*
 * A WPF window that shows counts from an MTCountsViewModel and signals that it is finished by
 * setting the model's IsDone to true. The button handler and closing the window both lead to that
 * assignment. Each handler is bracketed by Start and Stop trace events, and any exception is
 * logged rather than propagated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.Subsystems.Job;
using System.Diagnostics;

namespace Solridex.InScribe.Windows.MTCounts
{
	/// <summary>
	/// Interaction logic for MTCharacterCountWindow.xaml
	/// </summary>
	public partial class MTCharacterCountWindow : Window
	{
		private TraceSource traceSource;

		public MTCharacterCountWindow()
		{
			// Naming the trace source after the runtime type's full name lets tracing for this
			// window be configured on its own.
			this.traceSource = new TraceSource(this.GetType().FullName);

			InitializeComponent();
		}

		public MTCountsViewModel MTCountsViewModel
		{
			get { return (MTCountsViewModel)GetValue(MTCountsViewModelProperty); }
			set { SetValue(MTCountsViewModelProperty, value); }
		}

		/// <summary>
		/// The value lives in the WPF property system, so code or a binding can set it. Until it is
		/// set it is null, and the handlers below then throw, which their catch blocks log.
		/// </summary>
		public static readonly DependencyProperty MTCountsViewModelProperty =
			DependencyProperty.Register("MTCountsViewModel", typeof(MTCountsViewModel), typeof(MTCharacterCountWindow));

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try
			{
				// After the button has already marked the model done, closing skips the second
				// write.
				if (!this.MTCountsViewModel.IsDone)
				{
					this.MTCountsViewModel.IsDone = true;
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

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
			try
			{
				this.MTCountsViewModel.IsDone = true;
			}
			catch (Exception exc)
			{
				// If marking done fails, the window closes instead. That runs OnClosed, which
				// tries the same assignment again under its own catch.
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", exc);
				Close();
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
