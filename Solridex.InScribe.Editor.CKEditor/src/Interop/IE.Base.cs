using System;
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    /// <summary>
    /// The base interfaces, enums, structs and cast helpers that the other IE fragments name.
    /// Enum values are MSHTML's own; only the members the code uses are listed where the full
    /// native list is long.
    /// </summary>
    public static partial class IE
    {
        #region Base interfaces

        /// <summary>
        /// Member-less on purpose: a [ComImport] base interface contributes no vtable slots, so every
        /// interface deriving from it re-declares its full member list. Being ComImport with the
        /// IDispatch IID, a cast of any page object to it succeeds.
        /// </summary>
        [ComImport]
        [Guid("00020400-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IDispatch
        {
        }

        /// <summary>
        /// Member-less for the same reason as IDispatch; managed classes handed to the page (the
        /// undo manager) implement it as a marker.
        /// </summary>
        [ComImport]
        [Guid("00000000-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IUnknown
        {
        }

        #endregion

        #region Cast helpers

        /// <summary>
        /// A QueryInterface through the runtime callable wrapper: null when the object does not
        /// implement T. The plain form is for callers that import IE with using static, which
        /// does not bring in extension methods as static ones.
        /// </summary>
        public static T As<T>(IDispatch comObject) where T : class
        {
            return comObject as T;
        }

        public static T As<T>(this object comObject) where T : class
        {
            return comObject as T;
        }

        public static IHTMLElement AsElement(IHTMLBodyElement body)
        {
            return (IHTMLElement)(object)body;
        }

        #endregion

        #region Document dispinterface

        /// <summary>
        /// The document members newer than IHTMLDocument4, called late-bound like
        /// DispHtmlElement. The selectors carry the DispIds IDocumentSelector declares; the two
        /// mode properties carry none, so the runtime asks the document for their ids by name.
        /// </summary>
        [ComImport]
        [Guid("00020400-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface DispHtmlDocument : IE.IDispatch
        {
            string compatMode { get; }

            object documentMode { get; }

            [DispId(1105)]
            IE.IHTMLElement querySelector([MarshalAs(UnmanagedType.BStr)] string v);

            [DispId(1106)]
            IE.IHTMLDOMChildrenCollection querySelectorAll([MarshalAs(UnmanagedType.BStr)] string v);
        }

        #endregion

        #region Interfaces named only as member types

        [ComImport, Guid("163BB1E0-6E00-11CF-837A-48DC04C10000"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IHTMLLocation : IE.IDispatch
        {
        }

        [ComImport, Guid("3050F37E-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IHTMLStyleSheetsCollection : IE.IDispatch
        {
        }

        [ComImport, Guid("3050F2E3-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IHTMLStyleSheet : IE.IDispatch
        {
        }

        [ComImport, Guid("3050F3EE-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IHTMLFiltersCollection : IE.IDispatch
        {
        }

        [ComImport, Guid("30510746-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IDOMNodeIterator : IE.IDispatch
        {
        }

        #endregion

        #region Enums and structs

        public enum _ELEMENT_TAG_ID
        {
            TAGID_NULL = 0,
            TAGID_UNKNOWN = 1,
            TAGID_B = 7,
            TAGID_BR = 16,
            TAGID_CITE = 20,
            TAGID_EM = 33,
            TAGID_FONT = 36,
            TAGID_I = 50,
            TAGID_SPAN = 86,
            TAGID_STRONG = 88,
            TAGID_SUB = 90,
            TAGID_SUP = 91,
            TAGID_U = 103
        }

        public enum _ELEMENT_ADJACENCY
        {
            ELEM_ADJ_BeforeBegin = 0,
            ELEM_ADJ_AfterBegin = 1,
            ELEM_ADJ_BeforeEnd = 2,
            ELEM_ADJ_AfterEnd = 3
        }

        public enum _MARKUP_CONTEXT_TYPE
        {
            CONTEXT_TYPE_None = 0,
            CONTEXT_TYPE_Text = 1,
            CONTEXT_TYPE_EnterScope = 2,
            CONTEXT_TYPE_ExitScope = 3,
            CONTEXT_TYPE_NoScope = 4
        }

        public enum _MOVEUNIT_ACTION
        {
            MOVEUNIT_PREVCHAR = 0,
            MOVEUNIT_NEXTCHAR = 1,
            MOVEUNIT_PREVCLUSTERBEGIN = 2,
            MOVEUNIT_NEXTCLUSTERBEGIN = 3,
            MOVEUNIT_PREVCLUSTEREND = 4,
            MOVEUNIT_NEXTCLUSTEREND = 5,
            MOVEUNIT_PREVWORDBEGIN = 6,
            MOVEUNIT_NEXTWORDBEGIN = 7,
            MOVEUNIT_PREVWORDEND = 8,
            MOVEUNIT_NEXTWORDEND = 9,
            MOVEUNIT_PREVPROOFWORD = 10,
            MOVEUNIT_NEXTPROOFWORD = 11,
            MOVEUNIT_NEXTURLBEGIN = 12,
            MOVEUNIT_PREVURLBEGIN = 13,
            MOVEUNIT_NEXTURLEND = 14,
            MOVEUNIT_PREVURLEND = 15,
            MOVEUNIT_PREVSENTENCE = 16,
            MOVEUNIT_NEXTSENTENCE = 17,
            MOVEUNIT_PREVBLOCK = 18,
            MOVEUNIT_NEXTBLOCK = 19
        }

        public enum _POINTER_GRAVITY
        {
            POINTER_GRAVITY_Left = 0,
            POINTER_GRAVITY_Right = 1
        }

        public enum _DISPLAY_GRAVITY
        {
            DISPLAY_GRAVITY_PreviousLine = 1,
            DISPLAY_GRAVITY_NextLine = 2
        }

        public enum _DISPLAY_MOVEUNIT
        {
            DISPLAY_MOVEUNIT_PreviousLine = 1,
            DISPLAY_MOVEUNIT_NextLine = 2,
            DISPLAY_MOVEUNIT_CurrentLineStart = 3,
            DISPLAY_MOVEUNIT_CurrentLineEnd = 4,
            DISPLAY_MOVEUNIT_TopOfWindow = 5,
            DISPLAY_MOVEUNIT_BottomOfWindow = 6
        }

        public enum _COORD_SYSTEM
        {
            COORD_SYSTEM_GLOBAL = 0,
            COORD_SYSTEM_PARENT = 1,
            COORD_SYSTEM_CONTAINER = 2,
            COORD_SYSTEM_CONTENT = 3,
            COORD_SYSTEM_FRAME = 4,
            COORD_SYSTEM_CLIENT = 5
        }

        public enum _CARET_DIRECTION
        {
            CARET_DIRECTION_INDETERMINATE = 0,
            CARET_DIRECTION_SAME = 1,
            CARET_DIRECTION_BACKWARD = 2,
            CARET_DIRECTION_FORWARD = 3
        }

        public enum _SELECTION_TYPE
        {
            SELECTION_TYPE_None = 0,
            SELECTION_TYPE_Caret = 1,
            SELECTION_TYPE_Text = 2,
            SELECTION_TYPE_Control = 3
        }

        public enum OLECMDID
        {
            OLECMDID_OPEN = 1,
            OLECMDID_NEW = 2,
            OLECMDID_SAVE = 3,
            OLECMDID_SAVEAS = 4,
            OLECMDID_SAVECOPYAS = 5,
            OLECMDID_PRINT = 6,
            OLECMDID_PRINTPREVIEW = 7,
            OLECMDID_PAGESETUP = 8,
            OLECMDID_SPELL = 9,
            OLECMDID_PROPERTIES = 10,
            OLECMDID_CUT = 11,
            OLECMDID_COPY = 12,
            OLECMDID_PASTE = 13,
            OLECMDID_PASTESPECIAL = 14,
            OLECMDID_UNDO = 15,
            OLECMDID_REDO = 16,
            OLECMDID_SELECTALL = 17,
            OLECMDID_CLEARSELECTION = 18,
            OLECMDID_ZOOM = 19,
            OLECMDID_GETZOOMRANGE = 20,
            OLECMDID_UPDATECOMMANDS = 21,
            OLECMDID_REFRESH = 22,
            OLECMDID_STOP = 23,
            OLECMDID_OPTICAL_ZOOM = 63
        }

        public enum tagREADYSTATE
        {
            READYSTATE_UNINITIALIZED = 0,
            READYSTATE_LOADING = 1,
            READYSTATE_LOADED = 2,
            READYSTATE_INTERACTIVE = 3,
            READYSTATE_COMPLETE = 4
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct tagPOINT
        {
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct tagRECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        #endregion
    }
}
