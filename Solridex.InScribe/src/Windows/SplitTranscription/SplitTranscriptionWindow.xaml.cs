/*
 * Code-behind for a dialog that asks whether to split a transcription and records the answer on
 * its view model. The split and cancel commands set ShouldContinue to true or false and then
 * IsDone to true, and closing the window without an answer leaves ShouldContinue false. Each
 * handler logs its start, stop and any exception through one TraceSource named after the window's
 * type.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.SplitTranscription
{
	/// <summary>
	/// Interaction logic for SplitTranscriptionWindow.xaml
	/// </summary>
	public partial class SplitTranscriptionWindow : Window
	{
		#region Private Members
		// Private
		private TraceSource traceSource;
		#endregion

		#region Public Properties
		public SplitTranscriptionViewModel SplitTranscriptionViewModel
		{
			get { return (SplitTranscriptionViewModel)GetValue(SplitTranscriptionViewModelProperty); }
			set { SetValue(SplitTranscriptionViewModelProperty, value); }
		}

		// Using a DependencyProperty as the backing store for SplitTranscriptionViewModel.
		// This enables animation, styling, binding, etc...
		public static readonly DependencyProperty SplitTranscriptionViewModelProperty =
			DependencyProperty.Register("SplitTranscriptionViewModel", typeof(SplitTranscriptionViewModel), typeof(SplitTranscriptionWindow), new PropertyMetadata(null));
		#endregion


		#region Constructors
		public SplitTranscriptionWindow()
		{
			traceSource = new TraceSource(GetType().FullName);

			InitializeComponent();
		}
		#endregion

		#region Window Events
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			// base.OnClosed runs first, so Closed handlers still see ShouldContinue as null; an
			// exception here, including one from a missing view model, is only logged.
			try
			{
				// Make sure the result is not Default
				if (SplitTranscriptionViewModel.ShouldContinue == null)
				{
					// Only an unanswered dialog is defaulted; a true or false already set by a
					// command is kept.
					SplitTranscriptionViewModel.ShouldContinue = false;
					SplitTranscriptionViewModel.IsDone = true;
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

		#region Cancel Handlers
		/// <summary>
		/// Static commands owned by this window type; the first argument is the command's name.
		/// </summary>
		public static RoutedCommand SplitTranscription = new RoutedCommand("Split Transcription", typeof(SplitTranscriptionWindow));
		public static RoutedCommand Cancel = new RoutedCommand("Cancel", typeof(SplitTranscriptionWindow));

		private void SplitTranscription_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				// Both commands are disabled until a view model is assigned, and any exception
				// while deciding also leaves them disabled.
				if (SplitTranscriptionViewModel == null)
				{
					e.CanExecute = false;
				}
				else
				{
					e.CanExecute = true;
				}
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SplitTranscription_CanExecuted: {0}", ex);

				e.CanExecute = false;
			}
		}

		private void SplitTranscription_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "SplitTranscription_Executed");
			try
			{
				// ShouldContinue is set before IsDone, so whatever reacts to IsDone already reads
				// the chosen answer. On failure the window stays open and shows an error.
				SplitTranscriptionViewModel.ShouldContinue = true;
				SplitTranscriptionViewModel.IsDone = true;
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SplitTranscription_Executed: {0}", ex);

				MessageBox.Show("Unable to Split Transcription.", "Split Transcription", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (SplitTranscriptionViewModel == null)
				{
					e.CanExecute = false;
				}
				else
				{
					e.CanExecute = true;
				}
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Cancel_CanExecuted: {0}", ex);

				e.CanExecute = false;
			}
		}

		private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Cancel_Executed");
			try
			{
				SplitTranscriptionViewModel.ShouldContinue = false;
				SplitTranscriptionViewModel.IsDone = true;
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Cancel_Executed: {0}", ex);

				// On failure the window is closed instead; OnClosed then sets ShouldContinue to
				// false if it is still null.
				Close();
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
		#endregion
	}
}
