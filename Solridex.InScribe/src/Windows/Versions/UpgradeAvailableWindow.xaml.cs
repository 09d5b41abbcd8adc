/*
 * Shows a dialog offering an optional upgrade and reports the user's choice through a shared
 * UpgradeViewModel rather than through a dialog result. The Upgrade command hands the view model
 * to the view model's own UpgradeCommand. Leaving the dialog by the button, or by closing the
 * window while IsDone is still false, sets Result to Continue and then IsDone to true. Each
 * handler brackets its work with Start and Stop trace events.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Versions
{
	/// <summary>
	/// Interaction logic for UpgradeAvailableWindow.xaml
	/// </summary>
	public partial class UpgradeAvailableWindow : Window
	{
		#region Fields

		/// <summary>
		/// Named after the runtime type's full name, so trace listeners configured under that name
		/// receive this window's events.
		/// </summary>
		private TraceSource traceSource;

		#endregion

		#region Commands

		public static RoutedCommand Upgrade = new RoutedCommand("Upgrade", typeof(UpgradeAvailableWindow));

		#endregion

		#region Constructors
        public UpgradeAvailableWindow()
        {
			traceSource = new TraceSource(GetType().FullName);
			InitializeComponent();
		}
		#endregion

		#region Dependency Properties

		/// <summary>
		/// Defaults to null until a caller assigns a view model; Upgrade_CanExecute reports the
		/// command as disabled in that case.
		/// </summary>
		public static readonly DependencyProperty UpgradeViewModelProperty = DependencyProperty.Register("UpgradeViewModel", typeof(UpgradeViewModel), typeof(UpgradeAvailableWindow), new PropertyMetadata(null));

		/// <summary>
		/// Backing property for the UpgradeViewModelProperty dependency property.
		/// </summary>
		/// <value>
		/// The UpgradeViewModel.
		/// </value>
		public UpgradeViewModel UpgradeViewModel
		{
			get {
				return (UpgradeViewModel)GetValue(UpgradeViewModelProperty);
			}
			set {
				SetValue(UpgradeViewModelProperty, value);
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Window.Closed"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnClosed(EventArgs e)
		{
			// The base call raises Closed first, so Closed subscribers run before the default
			// Result is filled in below.
			base.OnClosed(e);
			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try {
				// Example: a title-bar close with no earlier click finds IsDone false and sets
				// Result to Continue, while after Button_Click IsDone is already true and the
				// earlier Result stays.
				if (!UpgradeViewModel.IsDone) {
					UpgradeViewModel.Result = VersionCheckResult.Continue;
					UpgradeViewModel.IsDone = true;
				}
			} catch (Exception err) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", err);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#endregion

		#region Command Handlers
		private void Upgrade_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try {
				if (UpgradeViewModel == null) {
					e.CanExecute = false;
				}
				else if (UpgradeViewModel.UpgradeCommand == null || UpgradeViewModel.UpgradeURL == null) {
					e.CanExecute = false;
				}
				else {
					e.CanExecute = true;
				}
			} catch (Exception err) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Upgrade_CanExecute: {0}", err);
				e.CanExecute = false;
			}
		}

		private void Upgrade_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Upgrade_Executed");
			try {
				// The view model is passed as the command parameter. Any exception from the
				// command is logged and shown in a message box, and the window is not closed.
				UpgradeViewModel.UpgradeCommand.Execute(UpgradeViewModel);
			} catch (Exception err) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Upgrade_Executed: {0}", err);
				MessageBox.Show("Upgrade Failed.", "Upgrade Failed", MessageBoxButton.OK, MessageBoxImage.Error);
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
		#endregion
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
			try {
				// Result is assigned before IsDone, so anything reacting to IsDone already sees
				// the final Result. On success the window is not closed here; Close runs only if
				// these assignments throw, for example when no view model is set.
				UpgradeViewModel.Result = VersionCheckResult.Continue;
				UpgradeViewModel.IsDone = true;
			} catch (Exception err) {
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", err);
				Close();
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
	}
}
