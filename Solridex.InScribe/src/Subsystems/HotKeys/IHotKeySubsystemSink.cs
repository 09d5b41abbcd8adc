/*
 * Supplies the window source and receives hot key notifications. Each failure except the general
 * one names the KeyGesture involved.
 */
using System.Windows.Input;
using System.Windows.Interop;

namespace Solridex.InScribe.Subsystems.HotKeys {

    public interface IHotKeySubsystemSink {

        HwndSource hwndSource { get; }

        void OnHotKey(KeyGesture key);

        void OnHotKeyFailed();

        void OnRegisterHotKeyFailed(KeyGesture key);

        void OnUnregisterHotKeyFailed(KeyGesture key);
    }
}
