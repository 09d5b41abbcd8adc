/*
 * Disables the WPF main window's native window while an instance is alive, and Dispose enables it
 * again. While the window is disabled, ComponentDispatcher thread-modal events are tracked:
 * entering the first modal session enables the window, and leaving the last one disables it again
 * on a later dispatcher turn. If the window was already disabled at construction, nothing is
 * hooked and Dispose does nothing. A focus window saved by the constructor gets focus back after
 * the window is re-enabled.
 */
using Solridex.InScribe.Editor.CKEditor.Interop;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Interop;

namespace Solridex.InScribe.Editor.CKEditor
{
    public class DisableMainWindow : IDisposable
    {
        /// <summary>
        /// Stays IntPtr.Zero unless the constructor disabled the window. Dispose and the posted
        /// callback treat zero as meaning that this instance no longer controls the window.
        /// </summary>
        IntPtr _hwnd;
        IntPtr _hwndFocus;
        /// <summary>
        /// Depth of nested thread-modal sessions. Only the changes from 0 to 1 and from 1 to 0
        /// alter the window state.
        /// </summary>
        int _threadModal;
        EventHandler _enterThreadModal;
        EventHandler _leaveThreadModal;

        /// <summary>
        /// Requires Application.Current.MainWindow. The leave handler also uses
        /// SynchronizationContext.Current, which must be non-null on the thread that raises
        /// LeaveThreadModal.
        /// </summary>
        public DisableMainWindow(bool saveFocus = false)
        {
            var helper = new WindowInteropHelper(Application.Current.MainWindow);

            var hwnd = helper.Handle;

            if (saveFocus)
            {
                _hwndFocus = Win32.GetFocus();
            }

            if (Win32.IsWindowEnabled(hwnd))
            {
                _enterThreadModal = (s, e) =>
                {
                    // Example: with two nested modal sessions the count reaches 2. Only the first
                    // step enables the window, and it is disabled again only when the count
                    // returns to 0.
                    if (++_threadModal == 1)
                    {
                        Win32.EnableWindow(_hwnd, true);
                    }
                };

                _leaveThreadModal = (s, e) =>
                {
                    if (--_threadModal == 0)
                    {
                        // HACK: Enabling the window while in the thread modal event doesn't work
                        SynchronizationContext.Current.Post(_ =>
                        {
                            // check state again
                            if (_threadModal == 0 && _hwnd != IntPtr.Zero)
                            {
                                // Rechecked inside the posted callback because, before it runs,
                                // another modal session may have started or Dispose may have set
                                // _hwnd to zero.
                                Win32.EnableWindow(_hwnd, false);
                            }
                        }, null);
                    }
                };

                // Assigned before the window is disabled and the handlers are hooked, because both
                // handlers read _hwnd.
                _hwnd = hwnd;

                Win32.EnableWindow(_hwnd, false);

                ComponentDispatcher.EnterThreadModal += _enterThreadModal;
                ComponentDispatcher.LeaveThreadModal += _leaveThreadModal;
            }
        }

        /// <summary>
        /// Explicit implementation, so callers need a using block or a cast to IDisposable. _hwnd
        /// is zeroed first so that a disable callback already posted skips its work.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_hwnd != IntPtr.Zero)
            {
                var hwnd = _hwnd;
                _hwnd = IntPtr.Zero;

                ComponentDispatcher.EnterThreadModal -= _enterThreadModal;
                ComponentDispatcher.LeaveThreadModal -= _leaveThreadModal;

                Win32.EnableWindow(hwnd, true);

                if (_hwndFocus != IntPtr.Zero)
                {
                    Win32.SetFocus(_hwndFocus);
                }
            }
        }
    }
}
