/*
 * Wraps Win32 calls that report, as system tick counts, when the user last gave input, which can
 * be compared with GetTickCount or GetMessageTime.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Solridex.InScribe.Editor.CKEditor
{
    internal class LastUserInput
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            /// <summary>
            /// Milliseconds since system start at the last input event, on the same clock as
            /// GetTickCount.
            /// </summary>
            public uint dwTime;
        }

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        public static extern uint GetMessageTime();

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern uint GetTickCount();

        public static uint GetLastInputTime()
        {
            var lastInputInfo = new LASTINPUTINFO();
            // GetLastInputInfo checks cbSize against the struct size, so it must be set before the
            // call or the call fails.
            lastInputInfo.cbSize = (uint) Marshal.SizeOf(lastInputInfo);
            if (!GetLastInputInfo(ref lastInputInfo))
            {
                // A failed call becomes an exception instead of returning a zero time.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            return lastInputInfo.dwTime;
        }
    }
}
