/*
 * Hosts a single-word edit dialog around an EditWordViewModel, where Word carries the outcome.
 * Saving leaves Word as edited and sets IsDone, while cancelling or closing early clears Word to
 * null before setting IsDone. The SaveWord command is enabled only while a word exists, and the
 * value field gets keyboard focus once the window loads. Each handler traces Start and Stop events
 * and catches exceptions.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Dictionary
{
	/// <summary>
	/// Interaction logic for EditWordWindow.xaml
	/// </summary>
	public partial class EditWordWindow : Window
	{
		public EditWordViewModel EditWordViewModel
		{
			get { return (EditWordViewModel)GetValue(EditWordViewModelProperty); }
			set { SetValue(EditWordViewModelProperty, value); }
		}

		/// <summary>
		/// No change callback is registered, so the handlers read the current view model each time
		/// they run.
		/// </summary>
		public static readonly DependencyProperty EditWordViewModelProperty = DependencyProperty.Register("EditWordViewModel",
																											typeof(EditWordViewModel),
																											typeof(EditWordWindow),
																											new PropertyMetadata((PropertyChangedCallback)null));

		public static RoutedCommand SaveWord = new RoutedCommand("Save Word", typeof(EditWordWindow));

		private TraceSource traceSource;

		public EditWordWindow()
		{
			this.traceSource = new TraceSource(this.GetType().FullName);

			this.InitializeComponent();
		}

		/// <summary>
		/// After the base close logic, an unfinished dialog is treated as cancelled by setting Word
		/// to null. If SaveWord already set IsDone, Word is left as it was saved.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

			try
			{
				if (!this.EditWordViewModel.IsDone)
				{
					this.EditWordViewModel.Word = null;
					this.EditWordViewModel.IsDone = true;
				}
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Explicit cancel. On failure the window closes itself, and OnClosed repeats the
		/// null-and-done step if IsDone was not reached.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

			try
			{
				this.EditWordViewModel.Word = null;
				this.EditWordViewModel.IsDone = true;
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
				this.Close();
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Moves focus to fieldValue so typing goes straight into the value field.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loade");

			try
			{
				this.fieldValue.Focus();
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loade: {0}", ex);
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// A null Word disables saving, so after a cancel has cleared Word the dialog cannot be
		/// saved.
		/// </summary>
		private void SaveWord_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.EditWordViewModel == null)
				{
					e.CanExecute = false;
				}
				else if (this.EditWordViewModel.Word == null)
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
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveWord_CanExecute: {0}", ex);
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Only marks the dialog done. Word is not touched, so its current value is the saved
		/// result.
		/// </summary>
		private void SaveWord_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveWord_Executed");

			try
			{
				this.EditWordViewModel.IsDone = true;
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveWord_Executed: {0}", ex);
				this.EditWordViewModel.StatusMessage = "Unable to Save Word.";
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
