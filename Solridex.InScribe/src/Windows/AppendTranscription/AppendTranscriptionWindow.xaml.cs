/*
 * Code-behind for the dialog that asks which transcription to append to. The view model arrives
 * through a dependency property, and the dialog reports its outcome only by writing to it: IsDone
 * true with TranscriptionID kept means a choice, and IsDone true with TranscriptionID null means
 * cancel. Handlers log and swallow their own exceptions, so none reach WPF.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.AppendTranscription
{
	public partial class AppendTranscriptionWindow : Window
	{
		private TraceSource traceSource;

		public AppendTranscriptionWindow()
		{
			// Listeners are configured under the window's full runtime type name.
			this.traceSource = new TraceSource(this.GetType().FullName);
			this.InitializeComponent();
		}

		public static RoutedCommand SelectTranscription = new RoutedCommand("Select Transcription", typeof(AppendTranscriptionWindow));

		/// <summary>
		/// The default is null, so handlers that use the view model before the owner sets it throw,
		/// and only the exception is logged.
		/// </summary>
		public static readonly DependencyProperty AppendTranscriptionViewModelProperty = DependencyProperty.Register("AppendTranscriptionViewModel", typeof(AppendTranscriptionViewModel), typeof(AppendTranscriptionWindow), new PropertyMetadata(null));

		public AppendTranscriptionViewModel AppendTranscriptionViewModel
		{
			get { return (AppendTranscriptionViewModel)GetValue(AppendTranscriptionViewModelProperty); }
			set { SetValue(AppendTranscriptionViewModelProperty, value); }
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");

			try
			{
				// Focusing the number box lets the user type at once.
				txtTranscriptionID.Focus();
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

			try
			{
				// A close with no prior choice is turned into a cancel. A choice already made
				// keeps its ID. Closed subscribers run inside base.OnClosed and still see the
				// values from before this step.
				if (!this.AppendTranscriptionViewModel.IsDone)
				{
					this.AppendTranscriptionViewModel.TranscriptionID = null;
					this.AppendTranscriptionViewModel.IsDone = true;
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


		private void SelectTranscription_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.AppendTranscriptionViewModel == null)
				{
					e.CanExecute = false;
					return;
				}

				// An empty number disables the command.
				if (!this.AppendTranscriptionViewModel.TranscriptionID.HasValue)
				{
					e.CanExecute = false;
				}
				else
				{
					int transcriptionID;
					// With a value present, it is formatted and parsed back, and the command is
					// enabled when that parse succeeds.
					if (!int.TryParse(this.AppendTranscriptionViewModel.TranscriptionID.ToString(), out transcriptionID))
						e.CanExecute = false;
					else
						e.CanExecute = true;
				}
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectTranscription_CanExecute: {0}", ex);
				e.CanExecute = false;
			}
		}

		private void SelectTranscription_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "SelectTranscription_Executed");

			try
			{
				// TranscriptionID is left as entered, which marks this as a choice rather than a
				// cancel.
				this.AppendTranscriptionViewModel.IsDone = true;
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SelectTranscription_Executed: {0}", ex);
				MessageBox.Show("Unable to Append Transcription.", "Append Failed", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}



		private void Button_Click(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

			try
			{
				// Clearing the ID before setting IsDone means anything reacting to the IsDone
				// change already sees null.
				this.AppendTranscriptionViewModel.TranscriptionID = null;
				this.AppendTranscriptionViewModel.IsDone = true;
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
				// After a failure, closing lets OnClosed retry the cancel marking if IsDone is
				// still false.
				this.Close();
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
