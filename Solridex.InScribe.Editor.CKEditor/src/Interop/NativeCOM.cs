/*
 * Declares the OLE undo interfaces as IUnknown-based COM imports under their fixed interface
 * GUIDs. This lets the runtime cast native objects to them and call through the vtable, so member
 * order must stay exactly as the native interface lists it. Parent units nest: an open parent
 * collects added units until Close commits or discards them.
 */
using System;
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    #region Undo Manager Interfaces

    [ComImport, Guid("894AD3B0-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleUndoUnit
    {
        /// <summary>
        /// Performs the unit's action, and the manager passed in receives the opposite unit.
        /// </summary>
        void Do(IOleUndoManager undoManager);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetDescription();
        void GetUnitType(out Guid clsid, out Int32 plID);
        void OnNextAdd();
    }


    [ComImport, Guid("A1FAF330-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleParentUndoUnit : IOleUndoUnit
    {
        void Open(IOleParentUndoUnit parentUnit);
        void Close(IOleParentUndoUnit parentUnit, Boolean fCommit);
        void Add(IOleUndoUnit undoUnit);
        void FindUnit(IOleUndoUnit undoUnit);
        [return: MarshalAs(UnmanagedType.U4)]
        UInt32 GetParentState();
    }


    [ComImport, Guid("D001F200-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleUndoManager
    {
        /// <summary>
        /// Open starts a parent unit that collects later Adds, and Close with fCommit false
        /// discards what it gathered.
        /// </summary>
        void Open(IOleParentUndoUnit parentUndo);
        void Close(IOleParentUndoUnit parentUndo, [MarshalAs(UnmanagedType.Bool)] Boolean fCommit);
        void Add(IOleUndoUnit undoUnit);
        /// <summary>
        /// Returns the open parent's state flags as an unsigned 32-bit value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U4)]
        UInt32 GetOpenParentState();
        void DiscardFrom(IOleUndoUnit undoUnit);
        void UndoTo(IOleUndoUnit undoUnit);
        void RedoTo(IOleUndoUnit undoUnit);
        IEnumOleUndoUnits EnumUndoable();
        IEnumOleUndoUnits EnumRedoable();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetLastUndoDescription();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetLastRedoDescription();
        void Enable([MarshalAs(UnmanagedType.Bool)] Boolean fEnable);
    }


    [ComImport, Guid("B3E7C340-EF97-11CE-9BC9-00AA00608E01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumOleUndoUnits
    {
        /// <summary>
        /// SizeParamIndex 0 ties the array length to cElt, and numReceived reports how many slots
        /// were filled.
        /// </summary>
        void Next(UInt32 cElt, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] IOleUndoUnit[] rgElt, out UInt32 numReceived);
        void Skip(UInt32 cElt);
        void Reset();
        void Clone(out IEnumOleUndoUnits ppEnum);
    }

    #endregion
}
