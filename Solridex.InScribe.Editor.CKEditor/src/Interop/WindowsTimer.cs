/*
 * Wraps a native thread timer with no window: Start asks the system for a timer whose callback is
 * a pinned managed delegate, and each expiry raises Tick while the timer is enabled. Enabled is
 * derived from whether a timer id is held, so Start, Stop, Enabled and Interval all pivot on
 * _timerId. Ticks arrive through the message loop of the thread that called Start.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using Solridex.InScribe.Editor.CKEditor.Interop;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public class WindowsTimer : IDisposable
    {
        public const int TIMER_YIELD_INTERVAL = 1;

        /// <summary>
        /// Keeps the timer delegate alive for the native pointer. Once Dispose frees it, Start
        /// throws ObjectDisposedException.
        /// </summary>
        GCHandle _timerProcHandle;
        int _interval = TIMER_YIELD_INTERVAL;
        IntPtr _timerId = IntPtr.Zero;


        public WindowsTimer()
        {
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
                throw new InvalidOperationException("Thread");

            // Expiries that arrive after Stop are ignored, because Enabled is already false by
            // then.
            Win32.TimerProc timerProc = new Win32.TimerProc((p1, p2, p3, p4) =>
            {
                if (!Enabled)
                    return;

                if (Tick != null)
                    Tick(this, EventArgs.Empty);
            });

            this._timerProcHandle = GCHandle.Alloc(timerProc, GCHandleType.Normal);
        }

        public event EventHandler Tick;

        public int Interval
        {
            get { return this._interval; }
            set
            {
                if (value < 0)
                    throw new ArgumentException();

                // A new interval only takes effect on a fresh native timer, so a running timer is
                // stopped and restarted; a stopped one stays stopped.
                Boolean enabled = this.Enabled;
                this.Enabled = false;
                this._interval = value;
                this.Enabled = enabled;
            }
        }

        public Boolean Enabled
        {
            get { return this._timerId != IntPtr.Zero; }
            set
            {
                if (value != this.Enabled)
                {
                    if (value)
                        this.Start();
                    else
                        this.Stop();
                }
            }
        }

        public void Start()
        {
            if (this.Enabled)
                return;

            if (!this._timerProcHandle.IsAllocated)
                throw new ObjectDisposedException(GetType().Name);

            // With no window and a zero event id, the system picks the timer id and returns it,
            // and a zero return means failure.
            this._timerId = Win32.SetTimer(IntPtr.Zero, IntPtr.Zero, (UInt32)this._interval, (Win32.TimerProc)this._timerProcHandle.Target);
            if (this._timerId == IntPtr.Zero)
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        public void Stop()
        {
            if (!this.Enabled)
                return;

            // The id stays set if killing fails, so Enabled keeps reporting true.
            if (!Win32.KillTimer(IntPtr.Zero, this._timerId))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            this._timerId = IntPtr.Zero;
        }

        /// <summary>
        /// Stop has to run first, so no native timer is left pointing at the delegate that is freed
        /// next.
        /// </summary>
        public void Dispose()
        {
            this.Stop();

            if (this._timerProcHandle.IsAllocated)
                this._timerProcHandle.Free();
        }
    }
}
