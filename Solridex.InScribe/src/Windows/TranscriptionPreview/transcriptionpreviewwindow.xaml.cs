/*
 * Shows a transcription preview in a hosted WPF WebBrowser, driven by the
 * TranscriptionPreviewViewModel dependency property. When the view model is set, or its Address,
 * ViewWithTemplate or Content changes, the window either navigates to Address (with a no-printing
 * argument when printing is off, plus a script that forces the page's template URL once loading
 * completes) or streams Content as UTF-8 HTML. The nested WebBrowserHostUIHandler registers itself
 * on each completed load and uses the view model's CanPrint to allow or block the context menu and
 * the print accelerator. As a job subsystem sink, the window acts only on deactivation, which
 * marks the view model done; the button and closing the window do the same. Each navigation sets
 * IsLoading to true and browser_Navigated sets it back to false, and the RefreshPreview command is
 * enabled only while IsLoading is false.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using Solridex.InScribe.Subsystems.Job;
using System.Threading.Tasks;
using System.Threading;

namespace Solridex.InScribe.Windows.TranscriptionPreview
{
	/// <summary>
	/// Interaction logic for TranscriptionPreviewWindow.xaml
	/// </summary>
	public partial class TranscriptionPreviewWindow : Window, Solridex.InScribe.Subsystems.Job.IJobSubsystemSink
	{
		/// <summary>
		/// RefreshPreview_CanExecute keeps this command disabled while no view model is set or a
		/// load is pending, and RefreshPreview_Executed hands the request to the view model's
		/// RefreshPreviewCommand.
		/// </summary>
		public static RoutedCommand RefreshPreview = new RoutedCommand("Refresh Preview", typeof(TranscriptionPreviewWindow));

		/// <summary>
		/// Appended verbatim to the address in Navigate(Uri) when wbHandler.IsPrintingEnabled is
		/// false; no separator is added, so the text supplies its own '&amp;'.
		/// </summary>
		private static readonly string DisablePrintingUrlArg = "&noprinting=1";

		/// <summary>
		/// Named after the window's full type name; each handler brackets its work with Start and
		/// Stop events on it.
		/// </summary>
		private TraceSource traceSource;
		private WebBrowserHostUIHandler wbHandler;

		/// <summary>
		/// Notifications the window does not act on return already-completed tasks, so any caller
		/// awaiting them continues at once.
		/// </summary>
		Task IJobSubsystemSink.AddingJobAsync(JobSubsystem subsystem, Job job)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.RemovingJobAsync(JobSubsystem subsystem, Job job)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatingJobAsync(JobSubsystem subsystem, Job job, System.Threading.CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, System.Threading.CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.ActivatedJobAsync(JobSubsystem subsystem, Job job, System.Threading.CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}

		/// <summary>
		/// Marks the view model done when the job is deactivated; if that throws, for instance
		/// because no view model is set, the error is traced and the window is closed instead, and
		/// the exception never reaches the job subsystem.
		/// </summary>
		Task IJobSubsystemSink.DeactivatingJobAsync(JobSubsystem subsystem, Job job)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "DeactivatingJobAsync");
			try
			{
				this.TranscriptionPreviewViewModel.IsDone = true;
			}
			catch (System.Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in DeactivatingJobAsync: {0}", ex);
				Close();
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
			return Task.FromResult(0);
		}

		/// <summary>
		/// Returns true without looking at the job or the token.
		/// </summary>
		Task<bool> IJobSubsystemSink.CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
		{
			return Task.FromResult(true);
		}

		Task IJobSubsystemSink.CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
		{
			return Task.FromResult(0);
		}

		Task IJobSubsystemSink.UncompletedJobAsync(JobSubsystem jobSubsystem, Job job)
		{
			return Task.FromResult(0);
		}

		/// <summary>
		/// Returns true without looking at the job or the token.
		/// </summary>
		Task<bool> IJobSubsystemSink.QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken)
		{
			return Task.FromResult(true);
		}

		public TranscriptionPreviewWindow()
		{
			traceSource = new TraceSource(this.GetType().FullName);

			this.InitializeComponent();

			// The handler needs the browser field, which is assigned only once InitializeComponent
			// has built the XAML tree.
			this.wbHandler = new WebBrowserHostUIHandler(this.browser);
		}

		/// <summary>
		/// Defaults to null; every change goes through OnPropertyChanged, which moves the
		/// PropertyChanged subscription.
		/// </summary>
		public static readonly DependencyProperty TranscriptionPreviewViewModelProperty =
			DependencyProperty.Register("TranscriptionPreviewViewModel", typeof(TranscriptionPreviewViewModel), typeof(TranscriptionPreviewWindow), new PropertyMetadata(null));

		public TranscriptionPreviewViewModel TranscriptionPreviewViewModel
		{
			get { return (TranscriptionPreviewViewModel)this.GetValue(TranscriptionPreviewViewModelProperty); }
			set { this.SetValue(TranscriptionPreviewViewModelProperty, value); }
		}

		/// <summary>
		/// Unsubscribes from the old view model before subscribing to the new one, so only the
		/// current view model drives the browser; setting null only unsubscribes and navigates
		/// nowhere.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			if (e.Property == TranscriptionPreviewViewModelProperty)
			{
				TranscriptionPreviewViewModel oldViewModel = e.OldValue as TranscriptionPreviewViewModel;
				if (oldViewModel != null)
				{
					oldViewModel.PropertyChanged -= viewModel_PropertyChanged;
				}

				TranscriptionPreviewViewModel newViewModel = e.NewValue as TranscriptionPreviewViewModel;
				if (newViewModel != null)
				{
					newViewModel.PropertyChanged += viewModel_PropertyChanged;
					// Pushes the new view model's state at once, but it navigates only if the
					// browser is already loaded; before that, Window_Loaded does the first
					// navigation.
					UpdateBrowserFromViewModel();
				}
			}
		}

		/// <summary>
		/// Copies CanPrint into both handler flags on every call, then navigates only once the
		/// browser is loaded. In template mode it navigates only when Address differs from
		/// browser.Source, so repeated notifications with the same address cause no reload. In
		/// content mode it streams Content again on every call. It catches nothing itself:
		/// viewModel_PropertyChanged traces its exceptions.
		/// </summary>
		private void UpdateBrowserFromViewModel()
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "UpdateBrowserFromViewModel");
			try
			{
				this.wbHandler.IsPrintingEnabled = this.TranscriptionPreviewViewModel.CanPrint;
				this.wbHandler.IsWebBrowserContextMenuEnabled = this.TranscriptionPreviewViewModel.CanPrint;

				if (this.browser != null && this.browser.IsLoaded)
				{
					if (this.TranscriptionPreviewViewModel.ViewWithTemplate)
					{
						if (this.TranscriptionPreviewViewModel.Address != null)
						{
							if (this.browser.Source != this.TranscriptionPreviewViewModel.Address)
							{
								this.Navigate(this.TranscriptionPreviewViewModel.Address);
							}
						}
					}
					else
					{
						if (this.TranscriptionPreviewViewModel.Content != null)
						{
							this.Navigate(this.TranscriptionPreviewViewModel.Content);
						}
					}
				}
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Only Address, ViewWithTemplate and Content trigger an update. A change to CanPrint alone
		/// does not reach wbHandler until one of these three changes or the view model is replaced.
		/// </summary>
		void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Address" || e.PropertyName == "ViewWithTemplate" || e.PropertyName == "Content")
			{
				traceSource.TraceEvent(TraceEventType.Start, 0, "ViewModel_PropertyChanged");
				try
				{
					this.UpdateBrowserFromViewModel();
				}
				catch (System.Exception ex)
				{
					traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in ViewModel_PropertyChanged: {0}", ex);
					// The failure is shown to the user as a status message instead of propagating
					// out of the view model's event.
					this.TranscriptionPreviewViewModel.StatusMessage = "Unable to Refresh Preview.";
				}
				finally
				{
					traceSource.TraceEvent(TraceEventType.Stop, 0);
				}
			}
		}

		/// <summary>
		/// Runs base.OnClosed first, then marks the view model done if it is not already; a failure
		/// is only traced, since the window is already closed.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			traceSource.TraceEvent(TraceEventType.Start, 0, "OnClosed");
			try
			{
				if (!this.TranscriptionPreviewViewModel.IsDone)
				{
					this.TranscriptionPreviewViewModel.IsDone = true;
				}
			}
			catch (System.Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in OnClosed: {0}", ex);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Signals completion through the view model rather than closing the window directly; Close
		/// is the fallback only when setting IsDone throws.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Button_Click");
			try
			{
				this.TranscriptionPreviewViewModel.IsDone = true;
			}
			catch (System.Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Button_Click: {0}", ex);
				Close();
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Does the first navigation. Unlike UpdateBrowserFromViewModel, it checks neither Address
		/// nor Content for null, so a null Address throws inside Navigate(Uri) and ends up as the
		/// "Unable to Load Preview" status message.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Window_Loaded");
			try
			{
				if (this.TranscriptionPreviewViewModel.ViewWithTemplate)
				{
					Navigate(this.TranscriptionPreviewViewModel.Address);
				}
				else
				{
					Navigate(this.TranscriptionPreviewViewModel.Content);
				}
			}
			catch (System.Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in Window_Loaded: {0}", ex);
				this.TranscriptionPreviewViewModel.StatusMessage = "Unable to Load Preview";
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void browser_Navigated(object sender, NavigationEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "browser_Navigated");
			try
			{
				// Clearing IsLoading is what lets RefreshPreview_CanExecute enable the refresh
				// command again.
				this.TranscriptionPreviewViewModel.IsLoading = false;
			}
			catch (System.Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in browser_Navigated: {0}", ex);
				this.TranscriptionPreviewViewModel.StatusMessage = "Unable to Refresh Preview.";
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		private void Navigate(Uri address)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Navigate");
			try
			{
				this.TranscriptionPreviewViewModel.IsLoading = true;
				// Each call adds its own LoadCompleted handler, which removes itself the first
				// time it runs: the script is injected once, on the first load that completes
				// after this call, and handlers do not pile up over refreshes.
				LoadCompletedEventHandler injectTemplate = null;
				injectTemplate = (a, b) =>
				{
					this.browser.LoadCompleted -= injectTemplate;
					// Backslashes are doubled so the value survives being placed inside a
					// single-quoted JavaScript string literal: a\b becomes a\\b here, which the
					// script reads back as a\b.
					var cleanPtUrl = PreviewTemplateHelper.GetPtUrl().Replace("\\", "\\\\");
						// The script saves the page's top.printing.sx.set and Preview functions
						// and wraps them. After any set call, and before each preview, templateURL
						// is set again to the local pt_main.htm URL. setTimeout with 1 ms runs the
						// wrapping on a later turn of the page's event loop instead of inside this
						// eval call.
						this.browser.InvokeScript("eval", "setTimeout(function() {" +
						"   var newPtUrl = '" + cleanPtUrl + "';" +
						"   var oldSet = top.printing.sx.set;" +
						"   var oldPreview = top.printing.sx.Preview;" +
						"   top.printing.sx.set = function(props) {" +
						"        oldSet(props); oldSet({templateURL: newPtUrl});" +
						"   };" +
						"   top.printing.sx.Preview = function(frame) {" +
						"        oldSet({templateURL: newPtUrl});" +
						"       oldPreview(frame);" +
						"   };" +
						"}, 1);");
				};
				this.browser.LoadCompleted += injectTemplate;
				// The address is built by plain string concatenation, for example x?a=1 becomes
				// x?a=1&noprinting=1 when printing is disabled. The flag is the value
				// UpdateBrowserFromViewModel last copied from CanPrint.
				this.browser.Navigate(address.ToString() + (this.wbHandler.IsPrintingEnabled ? String.Empty : DisablePrintingUrlArg));
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Serves raw HTML from memory. No LoadCompleted script is added here, so the template
		/// override applies only when navigating to an address.
		/// </summary>
		private void Navigate(string content)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "Navigate");
			try
			{
				this.TranscriptionPreviewViewModel.IsLoading = true;
				var stream = new MemoryStream();
				// leaveOpen is true, so disposing the writer flushes the text into the stream
				// without closing it; Encoding.UTF8 writes its byte-order mark first.
				using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8, 512, true))
				{
					writer.Write(content);
				}
				// Rewinds to the start; otherwise the browser would read from the end of the
				// written data and get nothing.
				stream.Seek(0, SeekOrigin.Begin);

				this.browser.NavigateToStream(stream);
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		internal static class PreviewTemplateHelper
		{
			public static string GetPtUrl()
			{
				var uri = new Uri(Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "pt\\pt_main.htm"));
				return uri.AbsoluteUri;
			}
		}

		/// <summary>
		/// A missing view model, a pending load or any exception all leave the command disabled, so
		/// no refresh can be requested while a navigation is still in progress.
		/// </summary>
		private void RefreshPreview_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			try
			{
				if (this.TranscriptionPreviewViewModel == null || this.TranscriptionPreviewViewModel.IsLoading)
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
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RefreshPreview_CanExecute: {0}", ex);
				e.CanExecute = false;
			}
		}

		private void RefreshPreview_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			traceSource.TraceEvent(TraceEventType.Start, 0, "RefreshPreview_Executed");
			try
			{
				// The window itself is passed as the command parameter.
				this.TranscriptionPreviewViewModel.RefreshPreviewCommand.Execute(this);
			}
			catch (Exception ex)
			{
				traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RefreshPreview_Executed: {0}", ex);
				this.TranscriptionPreviewViewModel.StatusMessage = "Unable to Refresh Preview.";
			}
			finally
			{
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#region WebBrowserHostUIHandler

		/// <summary>
		/// Implements the MSHTML host UI callbacks. It registers itself through
		/// ICustomDoc.SetUIHandler after every completed load, reading Browser.Document again each
		/// time, and the window sets its two boolean properties from CanPrint.
		/// </summary>
		internal class WebBrowserHostUIHandler : Native.IDocHostUIHandler
		{
			public WebBrowserHostUIHandler(WebBrowser browser)
			{
				if (browser == null) { throw new ArgumentNullException("browser"); }
				this.Browser = browser;
				this.Browser.LoadCompleted += OnLoadCompleted;
				this.Browser.Navigated += OnNavigated;

				// The context menu starts enabled; ENABLE_REDIRECT_NOTIFICATION is ORed into
				// Flags, which GetHostInfo later hands to the browser.
				this.IsWebBrowserContextMenuEnabled = true;
				this.Flags |= HostUIFlags.ENABLE_REDIRECT_NOTIFICATION;
			}

			#region Properties
			public WebBrowser Browser { get; private set; }
			public HostUIFlags Flags { get; set; }
			public bool IsWebBrowserContextMenuEnabled { get; set; }
			public bool IsPrintingEnabled { get; set; }
			#endregion // Properties

			/// <summary>
			/// HRESULTs returned as-is because of PreserveSig: S_OK tells MSHTML the host handled
			/// the call, S_FALSE asks for the default behaviour, and E_NOTIMPL also leaves the
			/// default in place.
			/// </summary>
			private const uint E_NOTIMPL = 0x80004001;
			private const uint S_OK = 0x00000000;
			private const uint S_FALSE = 0x00000001;
			private const uint IDM_PRINT = 27;

			private void OnNavigated(object sender, NavigationEventArgs e)
			{
			}

			private void OnLoadCompleted(object sender, NavigationEventArgs e)
			{
				// The cast yields null when the document does not expose ICustomDoc, and then no
				// handler is registered for that load.
				Native.ICustomDoc customDoc = this.Browser.Document as Native.ICustomDoc;
				if (customDoc != null)
				{
					customDoc.SetUIHandler(this);
				}
			}

			#region IDocHostUIHandler
			/// <summary>
			/// S_FALSE lets the browser show its own menu; S_OK claims the event as handled, so no
			/// menu appears. With CanPrint false the menu is suppressed.
			/// </summary>
			uint Native.IDocHostUIHandler.ShowContextMenu(int dwID, Native.POINT pt, object pcmdtReserved, object pdispReserved)
			{
				return this.IsWebBrowserContextMenuEnabled ? S_FALSE : S_OK;
			}

			/// <summary>
			/// Writes only the flags and the double-click field; 0 leaves double-click behaviour at
			/// its default, and cbSize keeps the value the caller set.
			/// </summary>
			uint Native.IDocHostUIHandler.GetHostInfo(ref Native.DOCHOSTUIINFO info)
			{
				info.dwFlags = (int)this.Flags;
				info.dwDoubleClick = 0;
				return S_OK;
			}

			uint Native.IDocHostUIHandler.ShowUI(int dwID, object activeObject, object commandTarget, object frame, object doc)
			{
				return E_NOTIMPL;
			}

			uint Native.IDocHostUIHandler.HideUI()
			{
				return E_NOTIMPL;
			}

			uint Native.IDocHostUIHandler.UpdateUI()
			{
				return E_NOTIMPL;
			}

			uint Native.IDocHostUIHandler.EnableModeless(bool fEnable)
			{
				return E_NOTIMPL;
			}

			uint Native.IDocHostUIHandler.OnDocWindowActivate(bool fActivate)
			{
				return E_NOTIMPL;
			}

			uint Native.IDocHostUIHandler.OnFrameWindowActivate(bool fActivate)
			{
				return E_NOTIMPL;
			}

			uint Native.IDocHostUIHandler.ResizeBorder(Native.COMRECT rect, object doc, bool fFrameWindow)
			{
				return E_NOTIMPL;
			}

			/// <summary>
			/// Only the print command is filtered. With printing disabled, nCmdID 27 returns S_OK,
			/// so the key press is consumed and no print dialog opens; every other accelerator
			/// returns S_FALSE and MSHTML processes it.
			/// </summary>
			uint Native.IDocHostUIHandler.TranslateAccelerator(ref System.Windows.Forms.Message msg, ref Guid group, int nCmdID)
			{
				if (nCmdID == IDM_PRINT)
				{
					return this.IsPrintingEnabled ? S_FALSE : S_OK;
				}
				return S_FALSE; // process all else
			}

			uint Native.IDocHostUIHandler.GetOptionKeyPath(string[] pbstrKey, int dw)
			{
				return E_NOTIMPL;
			}

			uint Native.IDocHostUIHandler.GetDropTarget(object pDropTarget, out object ppDropTarget)
			{
				ppDropTarget = null;
				return E_NOTIMPL;
			}

			/// <summary>
			/// Exposes the WebBrowser's ObjectForScripting to page script as window.external.
			/// </summary>
			uint Native.IDocHostUIHandler.GetExternal(out object ppDispatch)
			{
				ppDispatch = this.Browser.ObjectForScripting;
				return S_OK;
			}

			uint Native.IDocHostUIHandler.TranslateUrl(int dwTranslate, string strURLIn, out string pstrURLOut)
			{
				pstrURLOut = null;
				return E_NOTIMPL;
			}

			uint Native.IDocHostUIHandler.FilterDataObject(IDataObject pDO, out IDataObject ppDORet)
			{
				ppDORet = null;
				return E_NOTIMPL;
			}
			#endregion // IDocHostUIHandler
		}

		/// <summary>
		/// Bit values for the host UI flags passed through GetHostInfo; the handler's constructor
		/// sets only ENABLE_REDIRECT_NOTIFICATION.
		/// </summary>
		[Flags]
		internal enum HostUIFlags
		{
			DIALOG = 0x00000001,
			DISABLE_HELP_MENU = 0x00000002,
			NO3DBORDER = 0x00000004,
			SCROLL_NO = 0x00000008,
			DISABLE_SCRIPT_INACTIVE = 0x00000010,
			OPENNEWWIN = 0x00000020,
			DISABLE_OFFSCREEN = 0x00000040,
			FLAT_SCROLLBAR = 0x00000080,
			DIV_BLOCKDEFAULT = 0x00000100,
			ACTIVATE_CLIENTHIT_ONLY = 0x00000200,
			// [0x00000400 .. 0x00001000] used for compat with IE 4.
			OVERRIDEBEHAVIORFACTORY = 0x00000400,
			CODEPAGELINKEDFONTS = 0x00000800,
			URL_ENCODING_DISABLE_UTF8 = 0x00001000,
			URL_ENCODING_ENABLE_UTF8 = 0x00002000,
			ENABLE_FORMS_AUTOCOMPLETE = 0x00004000,
			ENABLE_INPLACE_NAVIGATION = 0x00010000,
			IME_ENABLE_RECONVERSION = 0x00020000,
			THEME = 0x00040000,
			NOTHEME = 0x00080000,
			NOPICS = 0x00100000,
			NO3DOUTERBORDER = 0x00200000,
			DISABLE_EDIT_NS_FIXUP = 0x00400000,
			LOCAL_MACHINE_ACCESS_CHECK = 0x00800000,
			DISABLE_UNTRUSTEDPROTOCOL = 0x01000000,
			HOST_NAVIGATES = 0x02000000,
			ENABLE_REDIRECT_NOTIFICATION = 0x04000000,

			USE_WINDOWLESS_SELECTCONTROL = 0x08000000,
			USE_WINDOWED_SELECTCONTROL = 0x10000000,
			ENABLE_ACTIVEX_INACTIVATE_MODE = 0x20000000,
			DPI_AWARE = 0x40000000
		}

		/// <summary>
		/// COM interop declarations. InterfaceIsIUnknown interfaces bind by vtable slot, so the
		/// GUIDs and the order of the methods must match the native interfaces exactly; reordering
		/// members would call the wrong native method.
		/// </summary>
		internal static class Native
		{
			[ComImport]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			[Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A")]
			internal interface IDocHostUIHandler
			{
				/// <summary>
				/// PreserveSig returns the native HRESULT as the uint result instead of turning
				/// failures into exceptions.
				/// </summary>
				[PreserveSig]
				uint ShowContextMenu(
					[In] int dwID,
					[In] POINT pt,
					[In, MarshalAs(UnmanagedType.Interface)] object pcmdtReserved,
					[In, MarshalAs(UnmanagedType.Interface)] object pdispReserved
				);

				[PreserveSig]
				uint GetHostInfo([In, Out] ref DOCHOSTUIINFO info);

				[PreserveSig]
				uint ShowUI(
					[In] int dwID,
					[In, MarshalAs(UnmanagedType.Interface)] object activeObject,
					[In, MarshalAs(UnmanagedType.Interface)] object commandTarget,
					[In, MarshalAs(UnmanagedType.Interface)] object frame,
					[In, MarshalAs(UnmanagedType.Interface)] object doc
				);

				[PreserveSig]
				uint HideUI();

				[PreserveSig]
				uint UpdateUI();

				[PreserveSig]
				uint EnableModeless(bool fEnable);

				[PreserveSig]
				uint OnDocWindowActivate(bool fActivate);

				[PreserveSig]
				uint OnFrameWindowActivate(bool fActivate);

				[PreserveSig]
				uint ResizeBorder(COMRECT rect, [In, MarshalAs(UnmanagedType.Interface)] object doc, bool fFrameWindow);

				[PreserveSig]
				uint TranslateAccelerator(ref System.Windows.Forms.Message msg, ref Guid group, int nCmdID);

				[PreserveSig]
				uint GetOptionKeyPath([Out, MarshalAs(UnmanagedType.LPArray)] string[] pbstrKey, int dw);

				[PreserveSig]
				uint GetDropTarget([In, MarshalAs(UnmanagedType.Interface)] object pDropTarget, [Out, MarshalAs(UnmanagedType.Interface)] out object ppDropTarget);

				[PreserveSig]
				uint GetExternal([Out, MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch);

				[PreserveSig]
				uint TranslateUrl(int dwTranslate, [MarshalAs(UnmanagedType.LPWStr)] string strURLIn, [MarshalAs(UnmanagedType.LPWStr)] out string pstrURLOut);

				[PreserveSig]
				uint FilterDataObject(IDataObject pDO, out IDataObject ppDORet);
			}

			/// <summary>
			/// Only SetUIHandler is declared; OnLoadCompleted uses it to install the host handler
			/// on the document.
			/// </summary>
			[ComImport]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			[Guid("3050F3F0-98B5-11CF-BB82-00AA00BDCE0B")]
			internal interface ICustomDoc
			{
				[PreserveSig]
				int SetUIHandler(IDocHostUIHandler pUIHandler);
			}

			[ComImport]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			[Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
			internal interface IOleServiceProvider
			{
				[PreserveSig]
				uint QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
			}

			/// <summary>
			/// Sequential layout keeps the field order identical to the native rectangle.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			internal struct COMRECT
			{
				public int left;
				public int top;
				public int right;
				public int bottom;
			}	
			
			/// <summary>
			/// Field order and sizes must match the native structure; the two reserved fields are
			/// pointer-sized, so the struct size differs between 32-bit and 64-bit processes.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			internal struct DOCHOSTUIINFO
			{
				public int cbSize;
				public int dwFlags;
				public int dwDoubleClick;
				public IntPtr dwReserved1;
				public IntPtr dwReserved2;
			}
			
			/// <summary>
			/// Declared as a class, so the marshaller passes it to native code by reference.
			/// </summary>
			[StructLayout(LayoutKind.Sequential)]
			internal class POINT
			{
				public POINT()
				{
				}

				public int x;
				public int y;
			}
		}
		#endregion // WebBrowserHostUIHandler
	}
}
