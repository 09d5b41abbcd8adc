/*
 * A window that displays line counts through the same MTCountsViewModel as the character-count
 * window and follows the same completion pattern. Pressing the button or closing the window sets
 * IsDone. Failures are traced as errors inside Start and Stop events and are never thrown to the
 * caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.Subsystems.Job;
using System.Diagnostics;

namespace Solridex.InScribe.Windows.MTCounts
{
	/// <summary>
	/// Interaction logic for MTLineCountWindow.xaml
	/// </summary>
	public partial class MTLineCountWindow : Window
	{
		private TraceSource traceSource;

		public MTLineCountWindow()
		{
			// The source name comes from GetType, so a subclass would trace under its own name.
			this.traceSource = new TraceSource(this.GetType().FullName);

			InitializeComponent();
		}

		public MTCountsViewModel MTCountsViewModel
		{
			get { return (MTCountsViewModel)GetValue(MTCountsViewModelProperty); }
			set { SetValue(MTCountsViewModelProperty, value); }
		}

		/// <summary>
		/// Registered with this window as owner, so it is separate from the identically named
		/// property on the character-count window.
		/// </summary>
		public static readonly DependencyProperty MTCountsViewModelProperty =
			DependencyProperty.Register("MTCountsViewModel", typeof(MTCountsViewModel), typeof(MTLineCountWindow));

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try
			{
				// If the model was not marked done through the button, closing marks it.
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
				// Closing on failure still ends the window. OnClosed then retries IsDone inside
				// its own try block.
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
