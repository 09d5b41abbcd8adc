/*
 * Exposes the user32 RegisterHotKey and UnregisterHotKey calls, the modifier flag values to
 * combine by bitwise OR for fsModifiers, and the WM_HOTKEY message id.
 */
using System;
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Subsystems.HotKeys
{
    public class PInvokeHotKeys
    {
        public const int NOMOD = 0x0000, ALT = 0x0001, CTRL = 0x0002,
          SHIFT = 0x0004, WIN = 0x0008, WM_HOTKEY_MSG_ID = 0x0312;

        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id,
           int fsModifiers, int vk);

        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }
}
