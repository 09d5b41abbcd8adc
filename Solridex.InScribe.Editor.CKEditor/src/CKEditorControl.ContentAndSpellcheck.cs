/*
 * Handles content replacement and spellcheck for the editor control. SetEditorContentAsync sends
 * HTML to the page script and awaits its callback, with a ten-second timeout. Around the load it
 * switches off SCAYT and read-only mode, and it restores both in finally blocks. ExecuteSpellcheck
 * runs one spellcheck at a time through a lazily created SpellcheckLogic and sends failures to
 * OnException. FixSlownessAsync reloads the current content through SetEditorContentAsync and
 * keeps the caret and scroll position.
 */
namespace Solridex.InScribe.Editor.CKEditor {
	using Solridex.InScribe.Editor.Common;
	using Solridex.InScribe.Editor.Common.Spellchecking;
	using Solridex.InScribe.Editor.CKEditor.Interop;
	using static Solridex.InScribe.Editor.CKEditor.Interop.IE;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;

	public partial class CKEditorControl : UserControl, IEditor, IJavaScriptBridge, IIgnoreWordsList {

		#region Public methods

		/// <summary>
		/// Replaces the editor content and waits until the editor confirms that the content was set.
		/// </summary>
		/// <param name="content">The HTML content to load into the editor.</param>
		/// <returns></returns>
		public async Task SetEditorContentAsync(string content) {
			traceSource.TraceEvent(TraceEventType.Start, 0, "SetEditorContentAsync");
			try {
				// A second call made while an earlier one still awaits the page callback is
				// rejected, so it cannot overwrite the pending completion source.
				if (IsSetEditorContentPending()) {
					throw new InvalidOperationException("SetEditorContentAsync is not reentrant");
				}

				using (var waitCursor = new WaitCursor()) {

					// SCAYT is switched off and the ignore-words list is reset for the load; the
					// previous SCAYT setting is put back in the outer finally, even when the load
					// fails.
					bool currentScaytValue = IsScaytEnabled;
					IsScaytEnabled = false;
					((IIgnoreWordsList)this).Reset();
					_activeElement = null;
					var tcs = new TaskCompletionSource<bool>();
					_setEditorContentCompletionSource = tcs;

					try {
						if (BeforeSetContent != null)
							BeforeSetContent(this, EventArgs.Empty);

						bool wasReadOnly = IsReadOnly;
						try {
							// Read-only is lifted so the script can replace the content, and the
							// finally below restores it; the cached DOM document is dropped
							// because the reload replaces it.
							IsReadOnly = false;
							_cachedCkeDomDocument = null;


							traceSource.TraceEvent(TraceEventType.Start, 0, "Before setEditorContent");
							try {
								this.DirectInvokeScript("setEditorContent", content,
									new JavaScriptCallback(response => {
										// Any response other than "setContent" completes the task
										// with false, which the await below turns into an
										// InvalidOperationException.
										tcs.TrySetResult(response == "setContent");

									}));
								// If no callback arrives within 10 seconds, the task is cancelled
								// and the await throws TaskCanceledException instead of hanging.
								using (var internalCancelSource = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(10))) {
									using (internalCancelSource.Token.Register(() => tcs.TrySetCanceled())) {
										if (!await tcs.Task)
											throw new InvalidOperationException("Set Editor Content Failed.");

									}
								}
							} finally {
								traceSource.TraceEvent(TraceEventType.Stop, 0, "After setEditorContent");
							}


							// Null or whitespace-only content skips the IE lag workaround.
							if (!string.IsNullOrWhiteSpace(content)) {
								await IeLagWorkaroundV2Async(true);
							}
							var htmlDocument = (DispHtmlDocument)webBrowser.Document;
							traceSource.TraceInformation("Editor main document mode: {0}, compat mode: {1}", htmlDocument.documentMode, htmlDocument.compatMode);

							// Freshly loaded content counts as unmodified.
							SetDirty(false);

							_isASR = GetIsASR();
						} finally {
							IsReadOnly = wasReadOnly;
						}

					} finally {
						// This runs on success and on failure: it clears the pending marker,
						// raises AfterSetContent and requeries command states.
						_setEditorContentCompletionSource = null;

						waitCursor.End();

						if (AfterSetContent != null)
							AfterSetContent(this, EventArgs.Empty);

						CommandManager.InvalidateRequerySuggested();
						IsScaytEnabled = currentScaytValue;
					}
				}
			}
			finally {
				traceSource.TraceEvent(TraceEventType.Stop, 0);
			}
		}

		#endregion

		#region IEditor Methods

		#region Spellcheck

		/// <summary>
		/// Start editor spell check
		/// </summary>
		/// <param name="consumer">Component that wants compiled spellcheck results</param>
		public async Task ExecuteSpellcheck(ISpellcheckConsumer consumer) {

			traceSource.TraceEvent(TraceEventType.Start, 0, "ExecuteSpellcheck");
			try {
				// This throw is caught by the outer catch and passed to OnException, so a
				// concurrent call never reaches OnSpellcheckDone and the caller's await does not
				// fault.
				if (_spellcheckTask != null)
					throw new ApplicationException("the spellcheck is already running.");

				try {
					if (_spellcheckLogic == null)
						_spellcheckLogic = new SpellcheckLogic(this);

					// The SpellcheckLogic instance is reused across runs, and focus is set only
					// after a run completes without an exception.
					_spellcheckTask = _spellcheckLogic.SpellcheckAsync(consumer, CancellationToken.None);
					await _spellcheckTask;
					_spellcheckLogic.SetFocus();

				}
				finally {
					_spellcheckTask = null;
					OnSpellcheckDone();
				}
			}
			catch (Exception ex) {
				OnException(ex);
			}
		}
		#endregion

		#endregion

		#region Others

		/// <summary>
		/// Reloads the content in place (keeping the caret through a bookmark and the scroll
		/// offsets), which clears the slowness IE builds up over a long editing session.
		/// </summary>
		public async Task FixSlownessAsync() {
			// A fresh braced GUID names the bookmark so it cannot clash with existing bookmarks;
			// the scroll offsets are read before the reload replaces the content.
			string bookmarkString = Guid.NewGuid().ToString("B");
			AddBookmark(bookmarkString);
			var htmlDocument = (IHTMLDocument2)CkeDomDocument;
			var win = htmlDocument.parentWindow;
			var body = ((IDispatch)htmlDocument.body).As<IHTMLElement2>();


			var scrollLeft = body.scrollLeft;
			var scrollTop = body.scrollTop;
			string current = GetEditorContent();
			await SetEditorContentAsync(current);
			GoToBookmark(bookmarkString);
			RemoveBookmark(bookmarkString);
			win.scrollTo(scrollLeft, scrollTop);
		}
		#endregion


	}
}
