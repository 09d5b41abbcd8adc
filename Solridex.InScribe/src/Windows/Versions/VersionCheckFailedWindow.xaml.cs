/*
 * Shows a notice that the version check failed. The only outcome it records on the shared
 * UpgradeViewModel is Result = Exit followed by IsDone = true. This is set either by the button
 * or, if nothing has set IsDone yet, when the window closes.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace Solridex.InScribe.Windows.Versions
{
	/// <summary>
	/// Interaction logic for VersionCheckFailedWindow.xaml
	/// </summary>
	public partial class VersionCheckFailedWindow : Window
	{
		#region Fields

		private TraceSource traceSource;

		#endregion

		#region Constructors
        public VersionCheckFailedWindow()
        {
			// The trace source takes the runtime type's full name, which keeps this window's
			// events separate from the other version dialogs.
			traceSource = new TraceSource(GetType().FullName);
			InitializeComponent();
		}
		#endregion

		#region Dependency Properties

		/// <summary>
		/// Null until assigned; reading IsDone or Result while it is unset throws, and the
		/// surrounding catch blocks log that.
		/// </summary>
		public static readonly DependencyProperty UpgradeViewModelProperty = DependencyProperty.Register("UpgradeViewModel", typeof(UpgradeViewModel), typeof(VersionCheckFailedWindow), new PropertyMetadata(null));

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
			base.OnClosed(e);
			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try {
				// The IsDone guard keeps a Result that was set earlier; otherwise closing the
				// window records Exit.
				if (!UpgradeViewModel.IsDone) {
					UpgradeViewModel.Result = VersionCheckResult.Exit;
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
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
			try {
				// Setting Result before IsDone means observers of IsDone already see Exit. Close
				// is called only on the failure path.
				UpgradeViewModel.Result = VersionCheckResult.Exit;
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
