/*
 * Sequential structs mirroring the native point and mouse-hook records, laid out in declaration
 * order so they can be marshaled to and from hook data.
 */
using System;
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct Point
    {
        public int X;
        public int Y;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MouseHookStruct
    {
        public Point pt;
        public IntPtr hwnd;
        public uint wHitTestCode;
        public IntPtr dwExtraInfo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MouseHookStructEx
    {
        public MouseHookStruct mouseHookStruct;
        /// <summary>
        /// The extended record starts with the plain one, so both share the same leading layout.
        /// </summary>
        public int MouseData;
    }
}
