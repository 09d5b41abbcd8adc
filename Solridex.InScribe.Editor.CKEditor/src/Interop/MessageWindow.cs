/*
 * Runs managed callbacks on one STA thread through a hidden message-only window whose window
 * procedure is a managed delegate. Callbacks wait in a dictionary keyed by ids: PostCallback posts
 * WM_CALLBACK with the id, and WndProc takes the entry out under the lock and runs it outside it.
 * Timers reuse the callback id as the native timer id, so each WM_TIMER finds its callback and
 * leaves it in place until KillTimer. Dispose sends WM_DISPOSING so the window destroys itself in
 * its own procedure, then unregisters the class and frees the delegate handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    [Obsolete]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public class MessageWindow : IDisposable
    {
        /// <summary>
        /// The singleton is built by the static initializer, so the type must first be touched on
        /// an STA thread, and that thread becomes the owner that SetTimer, KillTimer and Dispose
        /// require.
        /// </summary>
        public static readonly MessageWindow Singleton = new MessageWindow();

        /// <summary>
        /// Private message numbers above WM_USER (0x0400): 0x0401 delivers posted callbacks and
        /// 0x0402 asks the window to destroy itself.
        /// </summary>
        const uint WM_CALLBACK = 0x0400 + 1;
        const uint WM_DISPOSING = 0x0400 + 2;

        public const int USER_TIMER_MINIMUM = 10;

        /// <summary>
        /// Keeps the WndProc delegate reachable so the function pointer given to RegisterClass
        /// stays valid; it is freed only after the window is gone.
        /// </summary>
        readonly GCHandle _wndProcHandle;

        Win32.WNDCLASS _class;
        UInt16 _atom;
        IntPtr _hWnd;

        readonly object _lock = new object();
        /// <summary>
        /// Posted callbacks leave this map when they are delivered, while timer callbacks stay
        /// until KillTimer or KillCallback removes them.
        /// </summary>
        readonly Dictionary<IntPtr, Action> _callbacks = new Dictionary<IntPtr, Action>();
        readonly int _owningThread = Thread.CurrentThread.ManagedThreadId;

        IntPtr _nextId = IntPtr.Zero;


        public MessageWindow()
        {
            // Both the window and its message dispatch are tied to this thread, so construction
            // demands an STA thread.
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
                throw new InvalidOperationException(GetType().Name);

            _wndProcHandle = GCHandle.Alloc(new Win32.WndProc(WndProc));

            _class = new Win32.WNDCLASS();
            // A fresh GUID as the class name lets every instance register its own class without
            // colliding with another one.
            _class.lpszClassName = Guid.NewGuid().ToString();
            _class.hInstance = Win32.GetModuleHandle(null);
            _class.lpfnWndProc = Marshal.GetFunctionPointerForDelegate((Win32.WndProc) _wndProcHandle.Target);

            _atom = Win32.RegisterClass(ref _class);
            if (_atom == 0)
                throw new Win32Exception(Marshal.GetLastWin32Error());

            // HWND_MESSAGE as parent makes a message-only window, which is never shown and only
            // handles messages posted or sent to it.
            _hWnd = Win32.CreateWindowEx(0, _class.lpszClassName, String.Empty, 0, 0, 0, 0, 0, Win32.HWND_MESSAGE, IntPtr.Zero, _class.hInstance, IntPtr.Zero);
            if (_hWnd == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        ~MessageWindow()
        {
            Dispose(true);
        }

        #region Invokation

        public int ManagedThreadId
        {
            get { return _owningThread; }
        }

        public Boolean IsOwningThread
        {
            get { return _owningThread == Thread.CurrentThread.ManagedThreadId; }
        }

        #endregion

        #region Callbacks

        private IntPtr RegisterCallback(Action callback)
        {
            // Callers hold _lock. Ids count up from the last one handed out, so after 5 the next
            // is 6, and the wrap goes to 1, never 0, which keeps IntPtr.Zero free to mean no id.
            UInt32 id = (UInt32)(int)_nextId;
            this._nextId = new IntPtr(id < UInt32.MaxValue ? (id + 1) : 1);
            this._callbacks[this._nextId] = callback;

            return this._nextId;
        }

        private bool IsValidCallback(IntPtr id)
        {
            return this._callbacks.ContainsKey(id);
        }

        private bool ClearCallback(IntPtr id)
        {
            return this._callbacks.Remove(id);
        }

        /// <summary>
        /// Any thread may call this; the callback later runs on the window's thread when its
        /// message loop dispatches the message. The atom travels in wParam so WndProc can tell this
        /// instance's messages apart, and the returned id lets KillCallback cancel the callback
        /// before delivery.
        /// </summary>
        public IntPtr PostCallback(Action callback)
        {
            lock (this._lock)
            {
                if (this._hWnd == IntPtr.Zero)
                    throw new ObjectDisposedException(GetType().Name);

                IntPtr id = RegisterCallback(callback);
                Win32.PostMessage(this._hWnd, WM_CALLBACK, new IntPtr(this._atom), id);

                return id;
            }
        }

        /// <summary>
        /// This gives a one-shot delayed call on the owning thread. The closure reads timerId only
        /// when WM_TIMER arrives, which is after SetTimer has returned and assigned it, and it
        /// kills the timer before running the callback so the callback cannot fire twice.
        /// </summary>
        public IntPtr PostTimerCallback(Action callback, int timeout = USER_TIMER_MINIMUM)
        {
            IntPtr timerId = IntPtr.Zero;

            timerId = this.SetTimer(() =>
            {
                KillTimer(timerId);
                callback();
            }, timeout);

            return timerId;
        }

        public Boolean KillCallback(IntPtr id)
        {
            lock (this._lock)
            {
                return ClearCallback(id);
            }
        }

        #endregion

        #region Window Interface

        private IntPtr WndProc(IntPtr hWnd, UInt32 msg, IntPtr wParam, IntPtr lParam)
        {
            Action callback;

            switch (msg)
            {
                case WM_CALLBACK:
                    callback = null;
                    lock (this._lock)
                    {
                        // Messages are checked against this window and this class atom before any
                        // lookup. The entry is removed before it runs, so each posted callback
                        // runs at most once, and running it outside the lock keeps other threads'
                        // posts from waiting on it.
                        if (hWnd != IntPtr.Zero
                            && hWnd == this._hWnd
                            && (UInt16)(int)wParam == this._atom)
                        {
                            IntPtr id = lParam;
                            if (this._callbacks.TryGetValue(id, out callback))
                                this._callbacks.Remove(id);
                        }
                    }
                    if (callback != null)
                        callback();
                    break;

                case Win32.WM_TIMER:
                    callback = null;
                    lock (this._lock)
                    {
                        if (hWnd != IntPtr.Zero
                            && hWnd == this._hWnd)
                        {
                            // wParam holds the timer id, which is the callback id because SetTimer
                            // passed it as the event id. The entry is not removed, so it fires on
                            // every interval.
                            IntPtr id = wParam;
                            this._callbacks.TryGetValue(id, out callback);
                        }
                    }
                    if (callback != null)
                        callback();
                    break;

                case WM_DISPOSING:
                    // lParam carries the handle. Sending this message makes DestroyWindow run
                    // inside the window procedure, on the thread that owns the window.
                    Win32.DestroyWindow(lParam);
                    break;

                default:
                    return Win32.DefWindowProc(hWnd, msg, wParam, lParam);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns the callback id, which also serves as the timer id. When the native call fails,
        /// the error code is read before the cleanup lock so it is not lost, and the registration
        /// is rolled back.
        /// </summary>
        public IntPtr SetTimer(Action callback, int timeout)
        {
            if (timeout < 0)
                throw new ArgumentException("timeout");
            if (!this.IsOwningThread)
                throw new InvalidOperationException("Thread");

            IntPtr id, timerId;

            lock (this._lock)
            {
                if (this._hWnd == IntPtr.Zero)
                    throw new ObjectDisposedException(GetType().Name);

                id = this.RegisterCallback(callback);
                // A null timer procedure means expiry arrives as WM_TIMER to this window's
                // WndProc.
                timerId = Win32.SetTimer(this._hWnd, id, (UInt32)timeout, null);
            }

            if (timerId == IntPtr.Zero)
            {
                var e = new Win32Exception(Marshal.GetLastWin32Error());
                lock (this._lock)
                {
                    this.ClearCallback(id);
                }

                throw e;
            }

            return id;
        }

        public void KillTimer(IntPtr id)
        {
            if (!this.IsOwningThread)
                throw new InvalidOperationException("Thread");

            // Zero is rejected because RegisterCallback never hands it out. The callback is
            // dropped only if the native timer was really killed.
            if (id == IntPtr.Zero)
                throw new ArgumentException();

            lock (this._lock)
            {
                if (this._hWnd == IntPtr.Zero)
                    throw new ObjectDisposedException(GetType().Name);

                if (Win32.KillTimer(this._hWnd, id))
                {
                    this.ClearCallback(id);
                    return;
                }

                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// The handle and atom are zeroed under the lock, so a second call returns early and later
        /// posts or timers throw ObjectDisposedException. Only an explicit Dispose clears the
        /// callbacks and suppresses finalization.
        /// </summary>
        private void Dispose(Boolean finalizing)
        {
            IntPtr hWnd;
            UInt16 atom;

            lock (this._lock)
            {
                if (this._atom == 0 && this._hWnd == IntPtr.Zero)
                    return;

                atom = this._atom;
                this._atom = 0;
                hWnd = this._hWnd;
                this._hWnd = IntPtr.Zero;

                if (!finalizing)
                {
                    this._callbacks.Clear();
                    GC.SuppressFinalize(this);
                }
            }

            if (hWnd != IntPtr.Zero
                && Win32.IsWindow(hWnd))
            {
                Win32.SendMessage(hWnd, WM_DISPOSING, IntPtr.Zero, hWnd);
            }

            // The class is unregistered and the delegate handle freed only after the window is
            // destroyed, because the window needs the procedure pointer while it exists.
            if (atom != 0)
            {
                Win32.UnregisterClass(this._class.lpszClassName, this._class.hInstance);
                this._wndProcHandle.Free();
            }
        }

        public void Dispose()
        {
            // An explicit Dispose must come from the owning thread; the finalizer path skips this
            // check.
            if (!this.IsOwningThread)
                throw new InvalidOperationException("Thread");

            this.Dispose(false);
        }

        #endregion
    }
}
