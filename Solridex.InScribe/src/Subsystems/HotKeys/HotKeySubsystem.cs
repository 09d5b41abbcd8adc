using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;

namespace Solridex.InScribe.Subsystems.HotKeys
{
    /// <summary>
    /// Makes the given gestures (the function keys whose action is a valid hot key,
    /// ModelFactory.CreateHotKeys) hot keys of the whole system, so that they reach the sink's
    /// window while another program has the focus. Windows posts WM_HOTKEY to that window for each
    /// press; the hook on its HwndSource hands it to the sink as a key gesture.
    /// </summary>
    public class HotKeySubsystem
    {
        private readonly TraceSource traceSource;
        private readonly List<HotKey> hotKeys = new List<HotKey>();
        private IHotKeySubsystemSink sink;
        private HwndSource hwndSource;

        public HotKeySubsystem()
        {
            traceSource = new TraceSource(GetType().FullName);
        }

        /// <summary>
        /// A key another program holds already, or every key while the sink's window has no
        /// handle yet, is reported to the sink and left out.
        /// </summary>
        public void RegisterHotKeys(IHotKeySubsystemSink sink, IEnumerable<KeyGesture> keyGestures)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RegisterHotKeys));
            try
            {
                UnregisterHotKeys();

                this.sink = sink;
                this.hwndSource = sink.hwndSource;
                this.hwndSource?.AddHook(WndProc);

                foreach (KeyGesture keyGesture in keyGestures)
                {
                    var hotKey = new HotKey { Id = this.hotKeys.Count + 1, Key = (Keys)KeyInterop.VirtualKeyFromKey(keyGesture.Key), Modifiers = (int)keyGesture.Modifiers };
                    if (this.hwndSource != null && PInvokeHotKeys.RegisterHotKey(this.hwndSource.Handle, hotKey.Id, hotKey.Modifiers, (int)hotKey.Key))
                    {
                        this.hotKeys.Add(hotKey);
                    }
                    else
                    {
                        this.sink.OnRegisterHotKeyFailed(keyGesture);
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        public void UnregisterHotKeys()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(UnregisterHotKeys));
            try
            {
                if (this.hwndSource == null)
                {
                    return;
                }

                foreach (var hotKey in this.hotKeys)
                {
                    if (!PInvokeHotKeys.UnregisterHotKey(this.hwndSource.Handle, hotKey.Id))
                    {
                        this.sink.OnUnregisterHotKeyFailed(CreateKeyGesture(hotKey));
                    }
                }

                this.hotKeys.Clear();
                this.hwndSource.RemoveHook(WndProc);
                this.hwndSource = null;
                this.sink = null;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == PInvokeHotKeys.WM_HOTKEY_MSG_ID)
            {
                try
                {
                    var hotKey = this.hotKeys.FirstOrDefault(i => i.Id == wParam.ToInt32());
                    if (hotKey != null)
                    {
                        handled = true;
                        this.sink.OnHotKey(CreateKeyGesture(hotKey));
                    }
                }
                catch (Exception exc)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Hot key not handled: {0}", exc);
                    this.sink.OnHotKeyFailed();
                }
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// The modifier flags of RegisterHotKey have the values of WPF's ModifierKeys.
        /// </summary>
        private static KeyGesture CreateKeyGesture(HotKey hotKey)
        {
            return new KeyGesture(KeyInterop.KeyFromVirtualKey((int)hotKey.Key), (ModifierKeys)hotKey.Modifiers);
        }
    }
}
