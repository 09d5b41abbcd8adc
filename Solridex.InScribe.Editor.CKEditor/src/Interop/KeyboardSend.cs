/*
 * Synthesizes single key presses through user32: each call maps the virtual-key code to its scan
 * code and sends one down or up event, so a caller builds a chord by pressing modifiers first and
 * releasing them last.
 */
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Unicode)]
    public static class KeyboardSend
    {
        const int KEYEVENTF_EXTENDEDKEY = 0x0001;
        const int KEYEVENTF_KEYUP = 0x0002;
        const uint MAPVK_VK_TO_VSC = 0;

        public const uint VK_HOME = 0x24;
        public const uint VK_END = 0x23;
        public const uint VK_SHIFT = 0x10;
        public const uint VK_CONTROL = 0x11;
        public const uint VK_A = 0x41;

        [DllImport("user32.dll", EntryPoint = "keybd_event", CharSet = CharSet.Unicode)]
        static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        [DllImport("user32.dll", EntryPoint = "MapVirtualKey", CharSet = CharSet.Unicode)]
        static extern uint MapVirtualKey(uint uCode, uint uMapType);

        public static void KeyDown(uint vKey, bool extended = false)
        {
            // The scan code from MapVirtualKey is cut to a byte, because keybd_event takes the key
            // and the scan code as bytes.
            byte scanCode = (byte)MapVirtualKey(vKey, MAPVK_VK_TO_VSC);
            keybd_event((byte)vKey, scanCode, extended ? KEYEVENTF_EXTENDEDKEY : 0, 0);
        }

        public static void KeyUp(uint vKey, bool extended = false)
        {
            byte scanCode = (byte)MapVirtualKey(vKey, MAPVK_VK_TO_VSC);
            // The flags combine by OR: an extended key release sends 0x0001 | 0x0002 = 0x0003,
            // while a plain release sends 0x0002.
            keybd_event((byte)vKey, scanCode, (extended ? KEYEVENTF_EXTENDEDKEY : 0) | KEYEVENTF_KEYUP, 0);
        }
    }
}
