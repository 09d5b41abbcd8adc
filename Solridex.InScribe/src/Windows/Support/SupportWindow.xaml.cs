using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace Solridex.InScribe.Windows.Support
{
	/// <summary>
	/// Interaction logic for SupportWindow.xaml
	/// </summary>
	public partial class SupportWindow : Window
	{
		#region Private Members
		// Private
		private TraceSource traceSource;
		/// <summary>
		/// Stays false until the first page has finished navigating, so the initial Navigate call
		/// from Window_Loaded reaches the embedded browser and every later navigation is
		/// intercepted.
		/// </summary>
		private bool isLoaded = false;
		#endregion

		#region Public Properties
		// Public
		public SupportViewModel SupportViewModel
		{
			get { return (SupportViewModel)GetValue(SupportViewModelProperty); }
			set { SetValue(SupportViewModelProperty, value); }
		}

		// Using a DependencyProperty as the backing store for SupportViewModel.
		// This enables animation, styling, binding, etc...
		public static readonly DependencyProperty SupportViewModelProperty =
			DependencyProperty.Register("SupportViewModel", typeof(SupportViewModel), typeof(SupportWindow), new PropertyMetadata(null));
		#endregion

		#region Constructors
		public SupportWindow()
		{
			traceSource = new TraceSource(GetType().FullName);

			InitializeComponent();
		}
		#endregion

		#region Window Events
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
			try
			{
				// Nothing is loaded unless there is a view model, a URL and a non-empty session
				// token; otherwise the browser stays blank and no status is set.
				if (SupportViewModel != null
					&& SupportViewModel.InScribeSupportNotesURL != null && string.IsNullOrEmpty(SupportViewModel.SessionToken) == false)
				{
					// The session token goes into an Authorization header on this first request
					// only; links followed later are handed to the system without it.
					String headers = string.Format("Authorization: SolridexSession {0}", SupportViewModel.SessionToken);
					contentBrowser.Navigate(SupportViewModel.InScribeSupportNotesURL, null, null, headers);
				}
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);

				SupportViewModel.StatusMessage = "Unable to load Support Information.";
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Closing by the title bar also marks the view model done, so whoever watches IsDone
		/// learns the window has gone.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try
			{
				// Make sure the view model is marked as done
				if (!SupportViewModel.IsDone)
				{
					SupportViewModel.IsDone = true;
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

		#region Control Events
		private void contentBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "contentBrowser_Navigating");
			try
			{
				// Only open up another browser if it was initiated by the user and the location is valid
				if (isLoaded && e.Uri != null)
				{
					// Launch the browser for web and mail links
					if (IsExternalLink(e.Uri))
					{
						// Shell execute opens the URI with the default handler; any other scheme,
						// or a relative URI, is only cancelled.
						System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
					}
					// Cancel the internal browser
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in contentBrowser_Navigating: {0}", ex);

				SupportViewModel.StatusMessage = "Unable to load Support Information.";
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void closeButton_Click(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "closeButton_Click");
			try
			{
				// This handler closes the window itself only when setting IsDone throws.
				SupportViewModel.IsDone = true;
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in closeButton_Click: {0}", ex);

				Close();
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}
		#endregion

		/// <summary>
		/// IsAbsoluteUri is checked first because reading Scheme on a relative Uri throws.
		/// </summary>
		private static bool IsExternalLink(Uri uri)
		{
			return uri.IsAbsoluteUri
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto);
		}

		private void contentBrowser_Navigated(object sender, NavigationEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "contentBrowser_Navigated");

			// Set after every completed navigation; only the first one changes it.
			isLoaded = true;

			traceSource.TraceEvent(TraceEventType.Stop, 0);
		}
	}
}
