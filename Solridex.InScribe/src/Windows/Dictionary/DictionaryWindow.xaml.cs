/*
 * Hosts the dictionary dialog on top of a DictionaryViewModel held in a dependency property. Six
 * routed commands are declared on the window. Each CanExecute handler enables its command only
 * when the view model, the matching view-model command and, where needed, the relevant selection
 * are present. Each Executed handler forwards to that view-model command with the window as its
 * parameter. The outcome goes back through the view model: Result true with IsDone after a save,
 * and Result false with IsDone on cancel or on a close that had not already finished. Every
 * handler traces Start and Stop events and catches exceptions, logging them and then showing a
 * status message or disabling the command.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Dictionary
{
	/// <summary>
	///  Interaction logic for DictionaryWindow.xaml
	/// </summary>
	public partial class DictionaryWindow : Window
	{
		/// <summary>
		/// Registered with no change callback, so assigning a new view model only stores it. The
		/// handlers read it afresh on each call through the DictionaryViewModel property.
		/// </summary>
		public static readonly DependencyProperty DictionaryViewModelProperty = DependencyProperty.Register("DictionaryViewModel",
																											typeof(DictionaryViewModel),
																											typeof(DictionaryWindow),
																											new PropertyMetadata((PropertyChangedCallback)null));

		/// <summary>
		/// Routed commands owned by this window type. The strings are display names; whether each
		/// command is enabled and what it does come from the _CanExecute and _Executed handlers
		/// named after it.
		/// </summary>
		public static RoutedCommand AddCompiledDictionary = new RoutedCommand("Add Compiled Dictionary", typeof(DictionaryWindow));
		public static RoutedCommand RemoveCompiledDictionary = new RoutedCommand("Remove Compiled Dictionary", typeof(DictionaryWindow));
		public static RoutedCommand AddUserDictionary = new RoutedCommand("Add User Dictionary", typeof(DictionaryWindow));
		public static RoutedCommand RemoveUserDictionary = new RoutedCommand("Remove User Dictionary", typeof(DictionaryWindow));
		public static RoutedCommand ViewUserDictionary = new RoutedCommand("View User Dictionary", typeof(DictionaryWindow));
		public static RoutedCommand SaveDictionaries = new RoutedCommand("Save Dictionaries", typeof(DictionaryWindow));
		/// <summary>
		/// Named after the runtime type's full name, so trace listeners configured for that name
		/// receive this window's Start, Stop and Error events.
		/// </summary>
		private TraceSource traceSource;

		public DictionaryWindow()
		{
			this.traceSource = new TraceSource(this.GetType().FullName);

			this.InitializeComponent();
		}

		public DictionaryViewModel DictionaryViewModel
		{
			get { return (DictionaryViewModel)GetValue(DictionaryViewModelProperty); }
			set { SetValue(DictionaryViewModelProperty, value); }
		}

		/// <summary>
		/// Runs after the base close logic. If nothing has already finished the dialog, closing it
		/// counts as a cancel: Result becomes false and IsDone true. When save or cancel already
		/// set IsDone, the earlier Result is kept unchanged. A null view model throws here and is
		/// only traced.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			this.traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");

			try
			{
				if (!this.DictionaryViewModel.IsDone)
				{
					this.DictionaryViewModel.Result = false;
					this.DictionaryViewModel.IsDone = true;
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
		/// Enabled only when all three are non-null: the view model, its
		/// AddCompliedDictionaryCommand and SelectedAvailableCompiledDictionary. For example, with
		/// nothing picked in the available list the command stays disabled. Any exception while
		/// reading these disables the command instead of escaping into the WPF command query.
		/// </summary>
		private void AddCompiledDictionary_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.DictionaryViewModel == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.AddCompliedDictionaryCommand == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.SelectedAvailableCompiledDictionary == null)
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
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AddCompiledDictionary_CanExecute: {0}", ex);
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Delegates to the view-model command, passing this window as the parameter. A failure is
		/// traced and reported through StatusMessage instead of propagating.
		/// </summary>
		private void AddCompiledDictionary_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "AddCompiledDictionary_Executed");

			try
			{
				this.DictionaryViewModel.AddCompliedDictionaryCommand.Execute(this);
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AddCompiledDictionary_Executed: {0}", ex);
				this.DictionaryViewModel.StatusMessage = "Unable to Add Dictionary.";
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Same three-step check as adding, but it tests SelectedCurrentCompiledDictionary, the
		/// current-list selection, in place of the available one.
		/// </summary>
		private void RemoveCompiledDictionary_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.DictionaryViewModel == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.RemoveCompliedDictionaryCommand == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.SelectedCurrentCompiledDictionary == null)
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
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RemoveCompiledDictionary: {0}", ex);
				e.CanExecute = false;
			}
		}

		private void RemoveCompiledDictionary_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveCompiledDictionary_Executed");

			try
			{
				this.DictionaryViewModel.RemoveCompliedDictionaryCommand.Execute(this);
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RemoveCompiledDictionary_Executed: {0}", ex);
				this.DictionaryViewModel.StatusMessage = "Unable to Remove Dictionary.";
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Mirrors the compiled-dictionary check for user dictionaries, keyed on
		/// SelectedAvailableUserDictionary.
		/// </summary>
		private void AddUserDictionary_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.DictionaryViewModel == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.AddUserDictionaryCommand == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.SelectedAvailableUserDictionary == null)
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
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AddUserDictionary_CanExecute: {0}", ex);
				e.CanExecute = false;
			}
		}

		private void AddUserDictionary_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "AddUserDictionary_Executed");

			try
			{
				this.DictionaryViewModel.AddUserDictionaryCommand.Execute(this);
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in AddUserDictionary_Executed: {0}", ex);
				this.DictionaryViewModel.StatusMessage = "Unable to Add Dictionary.";
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Uses the current user-dictionary selection, so removal is possible only for an entry
		/// picked in that list.
		/// </summary>
		private void RemoveUserDictionary_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.DictionaryViewModel == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.RemoveUserDictionaryCommand == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.SelectedCurrentUserDictionary == null)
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
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RemoveUserDictionary_CanExecute: {0}", ex);
				e.CanExecute = false;
			}
		}

		private void RemoveUserDictionary_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveUserDictionary_Executed");

			try
			{
				this.DictionaryViewModel.RemoveUserDictionaryCommand.Execute(this);
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RemoveUserDictionary_Executed: {0}", ex);
				this.DictionaryViewModel.StatusMessage = "Unable to Remove Dictionary.";
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Shares the selection test of RemoveUserDictionary. Both need
		/// SelectedCurrentUserDictionary, so the two commands enable and disable together whenever
		/// their view-model commands are set.
		/// </summary>
		private void ViewUserDictionary_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.DictionaryViewModel == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.ViewUserDictionaryCommand == null)
				{
					e.CanExecute = false;
				}
				else if (this.DictionaryViewModel.SelectedCurrentUserDictionary == null)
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
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ViewUserDictionary_CanExecute: {0}", ex);
				e.CanExecute = false;
			}
		}

		private void ViewUserDictionary_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "ViewUserDictionary_Executed");

			try
			{
				this.DictionaryViewModel.ViewUserDictionaryCommand.Execute(this);
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ViewUserDictionary_Executed: {0}", ex);
				this.DictionaryViewModel.StatusMessage = "Unable to View Dictionary.";
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Needs only a view model. No selection or view-model command is checked, because
		/// execution just sets flags.
		/// </summary>
		private void SaveDictionaries_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.DictionaryViewModel == null)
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
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveDictionaries_CanExecute: {0}", ex);
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Sets flags only: Result true, then IsDone. Neither Close nor any dictionary write is
		/// called in this method.
		/// </summary>
		private void SaveDictionaries_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "SaveDictionaries_Executed");

			try
			{
				this.DictionaryViewModel.Result = true;
				this.DictionaryViewModel.IsDone = true;
			}
			catch (Exception ex)
			{
				this.traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in SaveDictionaries_Executed: {0}", ex);
				this.DictionaryViewModel.StatusMessage = "Unable to Save Dictionaries.";
			}
			finally
			{
				this.traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Cancel path that sets Result false and IsDone true. If setting them throws, for example
		/// because the view model is null, the window closes itself instead. That runs OnClosed,
		/// which repeats the cancel step if IsDone was not reached.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");

			try
			{
				this.DictionaryViewModel.Result = false;
				this.DictionaryViewModel.IsDone = true;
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
	}
}
