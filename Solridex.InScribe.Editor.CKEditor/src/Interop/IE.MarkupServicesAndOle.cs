/*
 * Declares managed views of native COM interfaces from the MSHTML editing engine, the OLE
 * embedding protocol and the WebBrowser control, plus the enums their methods take. Nothing here
 * runs by itself. Each interface is bound by its Guid, and IUnknown-based calls go through the
 * native vtable in the order the methods are declared, so declaration order is the binary
 * contract. Markup pointers come from CreateMarkupPointer and are then passed in pairs, as start
 * and finish, to the services and selection methods. Methods without PreserveSig turn a failing
 * HRESULT into an exception, while the PreserveSig ones return the raw HRESULT.
 */
namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    public static partial class IE
    {
        /// <summary>
        /// Values are implicit, counting from 0 in declaration order, so MIMETYPEPROP is 0 and
        /// POPUPLEVELPROP is 4. They reach IMonikerProp.PutProperty as the native enum, so
        /// inserting or reordering members changes what the native side receives.
        /// </summary>
        public enum MONIKERPROPERTY
        {
            MIMETYPEPROP,
            USE_SRC_URL,
            CLASSIDPROP,
            TRUSTEDDOWNLOADPROP,
            POPUPLEVELPROP
        }

        /// <summary>
        /// Implicit values 0 to 3 are passed to ExecWB as the native option, so the member order
        /// must stay as it is.
        /// </summary>
        public enum OLECMDEXECOPT
        {
            OLECMDEXECOPT_DODEFAULT,
            OLECMDEXECOPT_PROMPTUSER,
            OLECMDEXECOPT_DONTPROMPTUSER,
            OLECMDEXECOPT_SHOWHELP
        }

        /// <summary>
        /// These are bit flags returned by QueryStatusWB, and a result combines them: 3 is
        /// OLECMDF_SUPPORTED | OLECMDF_ENABLED. Values are explicit, so member order does not
        /// matter. The enum has no [Flags] attribute, so test bits with &amp; rather than comparing
        /// for equality or reading ToString.
        /// </summary>
        public enum OLECMDF
        {
            OLECMDF_DEFHIDEONCTXTMENU = 32,
            OLECMDF_ENABLED = 2,
            OLECMDF_INVISIBLE = 16,
            OLECMDF_LATCHED = 4,
            OLECMDF_NINCHED = 8,
            OLECMDF_SUPPORTED = 1
        }

        /// <summary>
        /// Repeats every IMarkupServices method in the same order, then appends ParseGlobalEx,
        /// ValidateElements and SaveSegmentsToClipboard. An IUnknown-based interop interface
        /// describes its vtable from its own member list, so dropping a repeated method would shift
        /// the appended ones onto the wrong slots.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3050F682-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IMarkupServices2 : IUnknown
        {
            void CreateMarkupPointer(out IMarkupPointer ppPointer);
            void CreateMarkupContainer(out IMarkupContainer ppMarkupContainer);
            /// <summary>
            /// pchAttributes is passed by reference, so the native side receives the address of
            /// this ushort and reads from it as the start of a wide-character attribute string.
            /// </summary>
            void CreateElement([In] _ELEMENT_TAG_ID tagID, [In] ref ushort pchAttributes, out IHTMLElement ppElement);
            void CloneElement([In] IHTMLElement pElemCloneThis, out IHTMLElement ppElementTheClone);
            void InsertElement([In] IHTMLElement pElementInsert, [In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void RemoveElement([In] IHTMLElement pElementRemove);
            void Remove([In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void Copy([In] IMarkupPointer pPointerSourceStart, [In] IMarkupPointer pPointerSourceFinish, [In] IMarkupPointer pPointerTarget);
            void Move([In] IMarkupPointer pPointerSourceStart, [In] IMarkupPointer pPointerSourceFinish, [In] IMarkupPointer pPointerTarget);
            /// <summary>
            /// pchText is marshalled as a null-terminated UTF-16 string rather than a BSTR, and cch
            /// gives the number of its characters to insert.
            /// </summary>
            void InsertText([In, MarshalAs(UnmanagedType.LPWStr)] string pchText, [In] int cch, [In] IMarkupPointer pPointerTarget);
            void ParseString([In, MarshalAs(UnmanagedType.LPWStr)] string pchHTML, [In] uint dwFlags, out IMarkupContainer ppContainerResult, [In] IMarkupPointer ppPointerStart, [In] IMarkupPointer ppPointerFinish);
            /// <summary>
            /// hglobalHTML is a raw global-memory handle that the marshaller neither allocates nor
            /// frees, so the caller owns it across the call.
            /// </summary>
            void ParseGlobal([In] IntPtr hglobalHTML, [In] uint dwFlags, out IMarkupContainer ppContainerResult, [In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void IsScopedElement([In] IHTMLElement pElement, out int pfScoped);
            void GetElementTagId([In] IHTMLElement pElement, out _ELEMENT_TAG_ID ptagId);
            /// <summary>
            /// Without MarshalAs, string parameters here use the COM default, BSTR, unlike the
            /// LPWStr parameters above. The runtime allocates and frees the BSTR for bstrName, and
            /// it converts and frees the returned BSTR for the out pbstrName in GetNameForTagID.
            /// </summary>
            void GetTagIDForName([In] string bstrName, out _ELEMENT_TAG_ID ptagId);
            void GetNameForTagID([In] _ELEMENT_TAG_ID tagID, out string pbstrName);
            /// <summary>
            /// Both directions work on pointers and a range that already exist. They are
            /// repositioned in place rather than returned, so the pointers must be created with
            /// CreateMarkupPointer first.
            /// </summary>
            void MovePointersToRange([In] IHTMLTxtRange pIRange, [In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void MoveRangeToPointers([In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish, [In] IHTMLTxtRange pIRange);
            /// <summary>
            /// BeginUndoUnit and EndUndoUnit form a pair that groups the edits between them into
            /// one undo step titled pchTitle. Any code between them that can throw needs a finally
            /// that calls EndUndoUnit to keep the pair balanced.
            /// </summary>
            void BeginUndoUnit([In, MarshalAs(UnmanagedType.LPWStr)] string pchTitle);
            void EndUndoUnit();
            void ParseGlobalEx([In] IntPtr hglobalHTML, [In] uint dwFlags, [In] IMarkupContainer pContext, out IMarkupContainer ppContainerResult, [In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void ValidateElements([In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish, [In] IMarkupPointer pPointerTarget, [In] IMarkupPointer pPointerStatus, [Out] out IHTMLElement ppElemFailBottom, [Out] out IHTMLElement ppElemFailTop);
            void SaveSegmentsToClipboard([In] ISegmentList pSegmentList, [In] uint dwFlags);
        }

        /// <summary>
        /// mkp selects which moniker property to set, and val is passed as a null-terminated UTF-16
        /// string.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("a5ca5f7f-1847-4d87-9c5b-918509f7511d")]
        public interface IMonikerProp : IUnknown
        {
            void PutProperty([In] MONIKERPROPERTY mkp, [In, MarshalAs(UnmanagedType.LPWStr)] string val);
        }

        /// <summary>
        /// A pointer has no position until it is moved with MoveAdjacentToElement, MoveToPointer or
        /// MoveToContainer, and Unposition clears it again. IsPositioned reports an int BOOL where
        /// nonzero means positioned, as do the other int out-flags here.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3050F49F-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IMarkupPointer : IUnknown
        {
            void OwningDoc(out IHTMLDocument2 ppDoc);
            void Gravity(out _POINTER_GRAVITY pGravity);
            void SetGravity([In] _POINTER_GRAVITY Gravity);
            void Cling(out int pfCling);
            void SetCling([In] int fCLing);
            void Unposition();
            void IsPositioned(out int pfPositioned);
            void GetContainer(out IMarkupContainer ppContainer);
            void MoveAdjacentToElement([In] IHTMLElement pElement, [In] _ELEMENT_ADJACENCY eAdj);
            void MoveToPointer([In] IMarkupPointer pPointer);
            void MoveToContainer([In] IMarkupContainer pContainer, [In] int fAtStart);
            /// <summary>
            /// SizeParamIndex counts parameters from zero, so 3 names pcch. The marshaller takes
            /// the length of pchText from pcch, which tells the native side how many characters the
            /// buffer can hold. A nonzero fMove moves the pointer past what it reports, and zero
            /// only peeks.
            /// </summary>
            void Left([In] int fMove, out _MARKUP_CONTEXT_TYPE pContext, out IHTMLElement ppElement, [In] ref int pcch, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U2, SizeParamIndex = 3)] char[] pchText);
            void Right([In] int fMove, out _MARKUP_CONTEXT_TYPE pContext, out IHTMLElement ppElement, [In] ref int pcch, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U2, SizeParamIndex = 3)] char[] pchText);
            void CurrentScope(out IHTMLElement ppElemCurrent);
            void IsLeftOf(IMarkupPointer pPointerThat, out int pfResult);
            void IsLeftOfOrEqualTo(IMarkupPointer pPointerThat, out int pfResult);
            void IsRightOf(IMarkupPointer pPointerThat, out int pfResult);
            void IsRightOfOrEqualTo(IMarkupPointer pPointerThat, out int pfResult);
            void IsEqualTo([In] IMarkupPointer pPointerThat, [Out] out int pfAreEqual);
            void MoveUnit([In] _MOVEUNIT_ACTION muAction);
            void FindText([In, MarshalAs(UnmanagedType.LPWStr)] string pchFindText, [In] uint dwFlags, [In] IMarkupPointer pIEndMatch, [In] IMarkupPointer pIEndSearch);
        }

        /// <summary>
        /// Restates the methods of IMarkupPointer in the same order before its own, for the same
        /// vtable reason as IMarkupServices2. Its parameters still take IMarkupPointer, so an
        /// object is cast to this interface to reach the appended methods.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3050F675-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IMarkupPointer2 : IUnknown
        {
            void OwningDoc(out IHTMLDocument2 ppDoc);
            void Gravity(out _POINTER_GRAVITY pGravity);
            void SetGravity([In] _POINTER_GRAVITY Gravity);
            void Cling(out int pfCling);
            void SetCling([In] int fCLing);
            void Unposition();
            void IsPositioned(out int pfPositioned);
            void GetContainer(out IMarkupContainer ppContainer);
            void MoveAdjacentToElement([In] IHTMLElement pElement, [In] _ELEMENT_ADJACENCY eAdj);
            void MoveToPointer([In] IMarkupPointer pPointer);
            void MoveToContainer([In] IMarkupContainer pContainer, [In] int fAtStart);
            void Left([In] int fMove, out _MARKUP_CONTEXT_TYPE pContext, out IHTMLElement ppElement, [In] ref int pcch, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U2, SizeParamIndex = 3)] char[] pchText);
            void Right([In] int fMove, out _MARKUP_CONTEXT_TYPE pContext, out IHTMLElement ppElement, [In] ref int pcch, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U2, SizeParamIndex = 3)] char[] pchText);
            void CurrentScope(out IHTMLElement ppElemCurrent);
            void IsLeftOf(IMarkupPointer pPointerThat, out int pfResult);
            void IsLeftOfOrEqualTo(IMarkupPointer pPointerThat, out int pfResult);
            void IsRightOf(IMarkupPointer pPointerThat, out int pfResult);
            void IsRightOfOrEqualTo(IMarkupPointer pPointerThat, out int pfResult);
            void IsEqualTo([In] IMarkupPointer pPointerThat, [Out] out int pfAreEqual);
            void MoveUnit([In] _MOVEUNIT_ACTION muAction);
            void FindText([In, MarshalAs(UnmanagedType.LPWStr)] string pchFindText, [In] uint dwFlags, [In] IMarkupPointer pIEndMatch, [In] IMarkupPointer pIEndSearch);
            void IsAtWordBreak([Out] out int pfAtBreak);
            /// <summary>
            /// GetMarkupPosition and MoveToMarkupPosition work as a round trip: the int saved from
            /// one, used with the same container, restores the position through the other.
            /// </summary>
            void GetMarkupPosition([Out] out int plMP);
            void MoveToMarkupPosition([In] IMarkupContainer pContainer, [In] int lMP);
            void MoveUnitBounded([In] _MOVEUNIT_ACTION muAction, [In] IMarkupPointer pIBoundary);
            void IsInsideURL([In] IMarkupPointer pRight, [Out] out int pfResult);
            void MoveToContent([In] IHTMLElement pIElement, [In] int fAtStart);
        }

        /// <summary>
        /// Order must match the native vtable exactly. IMarkupServices2 mirrors this list, so any
        /// change here must also be made there.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3050F4A0-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IMarkupServices : IUnknown
        {
            void CreateMarkupPointer(out IMarkupPointer ppPointer);
            void CreateMarkupContainer(out IMarkupContainer ppMarkupContainer);
            void CreateElement([In] _ELEMENT_TAG_ID tagID, [In] ref ushort pchAttributes, out IHTMLElement ppElement);
            void CloneElement([In] IHTMLElement pElemCloneThis, out IHTMLElement ppElementTheClone);
            void InsertElement([In] IHTMLElement pElementInsert, [In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void RemoveElement([In] IHTMLElement pElementRemove);
            void Remove([In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void Copy([In] IMarkupPointer pPointerSourceStart, [In] IMarkupPointer pPointerSourceFinish, [In] IMarkupPointer pPointerTarget);
            void Move([In] IMarkupPointer pPointerSourceStart, [In] IMarkupPointer pPointerSourceFinish, [In] IMarkupPointer pPointerTarget);
            void InsertText([In, MarshalAs(UnmanagedType.LPWStr)] string pchText, [In] int cch, [In] IMarkupPointer pPointerTarget);
            void ParseString([In, MarshalAs(UnmanagedType.LPWStr)] string pchHTML, [In] uint dwFlags, out IMarkupContainer ppContainerResult, [In] IMarkupPointer ppPointerStart, [In] IMarkupPointer ppPointerFinish);
            void ParseGlobal([In] IntPtr hglobalHTML, [In] uint dwFlags, out IMarkupContainer ppContainerResult, [In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void IsScopedElement([In] IHTMLElement pElement, out int pfScoped);
            void GetElementTagId([In] IHTMLElement pElement, out _ELEMENT_TAG_ID ptagId);
            void GetTagIDForName([In] string bstrName, out _ELEMENT_TAG_ID ptagId);
            void GetNameForTagID([In] _ELEMENT_TAG_ID tagID, out string pbstrName);
            void MovePointersToRange([In] IHTMLTxtRange pIRange, [In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish);
            void MoveRangeToPointers([In] IMarkupPointer pPointerStart, [In] IMarkupPointer pPointerFinish, [In] IHTMLTxtRange pIRange);
            void BeginUndoUnit([In, MarshalAs(UnmanagedType.LPWStr)] string pchTitle);
            void EndUndoUnit();
        }

        /// <summary>
        /// Fragments are addressed by the index iFrag, and GetTextFragCount gives how many exist.
        /// FindTextFragFromMarkupPointer maps a pointer to an index and reports a match through the
        /// int BOOL pfFragFound.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3050F5FA-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IMarkupTextFrags : IUnknown
        {
            void GetTextFragCount(out int pcFrags);
            void GetTextFrag(int iFrag, [Out] out string pbstrFrag, [In] IMarkupPointer pPointerFrag);
            void RemoveTextFrag(int iFrag);
            void InsertTextFrag(int iFrag, string bstrInsert, IMarkupPointer pPointerInsert);
            void FindTextFragFromMarkupPointer([In] IMarkupPointer pPointerFind, [Out] out int piFrag, [Out] out int pfFragFound);
        }

        /// <summary>
        /// A selection's segments are read by creating an iterator over them, and IsEmpty reports
        /// an int BOOL.
        /// </summary>
        [Guid("3050F605-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface ISegmentList : IUnknown
        {
            void CreateIterator(out ISegmentListIterator ppIIter);
            /// <summary>
            /// This overload takes an out parameter, so a plain GetType() call on the interface
            /// still binds to object.GetType. Pass an out argument to reach the native method.
            /// </summary>
            void GetType(out _SELECTION_TYPE peType);
            void IsEmpty([Out] out int pfEmpty);
        }

        [Guid("3050F683-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface ISegment : IUnknown
        {
            /// <summary>
            /// The caller creates both pointers beforehand, and the segment positions them on its
            /// start and end; nothing new is returned.
            /// </summary>
            void GetPointers([In] IMarkupPointer pIStart, [Out] IMarkupPointer pIEnd);
        }

        /// <summary>
        /// Walk the list by calling First, then loop while IsDone returns nonzero, reading Current
        /// and calling Advance each time.
        /// </summary>
        [Guid("3050F692-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface ISegmentListIterator : IUnknown
        {
            void Current(out ISegment ppISegment);
            void First();
            /// <summary>
            /// PreserveSig keeps the raw HRESULT. The end of the list is signalled by S_OK (0) and
            /// more segments by S_FALSE (1), both success codes, which a converted void method
            /// could not tell apart.
            /// </summary>
            [PreserveSig]
            int IsDone();
            void Advance();
        }

        /// <summary>
        /// Segments are added as pointer pairs or as whole elements, and each is removed through
        /// the ISegment returned when it was added. SetSelectionType also passes the listener that
        /// receives selection callbacks.
        /// </summary>
        [Guid("3050F684-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface ISelectionServices : IUnknown
        {
            void SetSelectionType([In] _SELECTION_TYPE eType, [In] ISelectionServicesListener pIListener);
            void GetMarkupContainer([Out] out IMarkupContainer ppIContainer);
            void AddSegment([In] IMarkupPointer pIStart, [In] IMarkupPointer pIEnd, out ISegment ppISegmentAdded);
            void AddElementSegment([In] IHTMLElement pIElement, out IElementSegment ppISegmentAdded);
            void RemoveSegment([In] ISegment pISegment);
            void GetSelectionServicesListener([Out] out ISelectionServicesListener ppISelectionServicesListener);
        }

        /// <summary>
        /// These are callbacks raised around selection changes, and GetTypeDetail returns its
        /// string as a BSTR.
        /// </summary>
        [Guid("3050F699-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface ISelectionServicesListener : IUnknown
        {
            void BeginSelectionUndo();
            void EndSelectionUndo();
            void OnSelectedElementExit([In] IMarkupPointer pIElementStart, [In] IMarkupPointer pIElementEnd, [In] IMarkupPointer pIElementContentStart, [In] IMarkupPointer pIElementContentEnd);
            void OnChangeType(_SELECTION_TYPE eType, ISelectionServicesListener pIListener);
            void GetTypeDetail(out string pTypeDetail);
        }

        /// <summary>
        /// As a dual interface, its members are reached through IDispatch by the listed DispIds as
        /// well as through the vtable, so both the DispIds and the order matter. back, forward and
        /// go take their distance as a by-reference VARIANT, hence ref object.
        /// </summary>
        [ComImport, Guid("FECEAAA2-8405-11CF-8BA1-00AA00476DA6"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IOmHistory : IDispatch
        {
            [DispId(1)]
            short length { get; }
            [DispId(2)]
            void back(ref object pvargdistance);
            [DispId(3)]
            void forward(ref object pvargdistance);
            [DispId(4)]
            void go(ref object pvargdistance);
        }

        /// <summary>
        /// Every method has PreserveSig, so an implementation returns its HRESULT directly and a
        /// failure code passes back without an exception. GetMoniker and GetContainer return raw
        /// interface pointers as IntPtr, which the runtime neither wraps nor releases.
        /// </summary>
        [Guid("00000118-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface IOleClientSite : IUnknown
        {
            [PreserveSig]
            int SaveObject();
            [PreserveSig]
            int GetMoniker(uint dwAssign, uint dwWhichMoniker, out IntPtr ppmk);
            [PreserveSig]
            int GetContainer(out IntPtr ppContainer);
            [PreserveSig]
            int ShowObject();
            [PreserveSig]
            int OnShowWindow(int fShow);
            [PreserveSig]
            int RequestNewObjectLayout();
        }

        /// <summary>
        /// GetWindow returns the window handle as an IntPtr, and fEnterMode is an int BOOL.
        /// </summary>
        [Guid("00000114-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface IOleWindow : IUnknown
        {
            void GetWindow(out IntPtr phwnd);
            void ContextSensitiveHelp(int fEnterMode);
        }

        /// <summary>
        /// SetSite hands the object its site. The IUnknown MarshalAs attributes pass and return
        /// plain IUnknown pointers rather than a specific interface.
        /// </summary>
        [Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface IObjectWithSite : IUnknown
        {
            void SetSite([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkSite);
            /// <summary>
            /// The method is not PreserveSig, so the native trailing out pointer becomes this
            /// return value and a failing HRESULT becomes an exception.
            /// </summary>
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object GetSite(ref Guid riid);
        }

        /// <summary>
        /// COM rules require a single InitNew or Load before any other use of the object. Save
        /// writes into the given stream and, when fClearDirty is true, resets the dirty state that
        /// IsDirty reports.
        /// </summary>
        [ComImport, Guid("7FD52380-4E07-101B-AE2D-08002B2EC713"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IPersistStreamInit : IUnknown
        {
            void GetClassID(out Guid pClassID);
            /// <summary>
            /// IsDirty answers through the HRESULT itself, S_OK (0) for changed and S_FALSE (1) for
            /// unchanged, so PreserveSig is needed to see the difference.
            /// </summary>
            [PreserveSig]
            int IsDirty();
            void Load(IStream pstm);
            void Save(IStream pstm, [In, MarshalAs(UnmanagedType.Bool)] bool fClearDirty);
            /// <summary>
            /// I8 matches the 8-byte size the native method writes.
            /// </summary>
            void GetSizeMax([Out, MarshalAs(UnmanagedType.I8)] out long pcbSize);
            void InitNew();
        }

        /// <summary>
        /// Many arguments that carry structures or other interfaces are IntPtr, so they pass
        /// unmarshalled. For an out IntPtr the caller receives a referenced pointer and must
        /// release it.
        /// </summary>
        [Guid("00000112-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface IOleObject : IUnknown
        {
            void SetClientSite(IOleClientSite pClientSite);
            void GetClientSite(out IOleClientSite site);
            void SetHostNames([In, MarshalAs(UnmanagedType.LPWStr)] string szContainerApp, [In, MarshalAs(UnmanagedType.LPWStr)] string szContainerObj);
            /// <summary>
            /// PreserveSig returns Close's HRESULT, so a refusal can be handled without an
            /// exception, and dwSaveOption selects whether to save.
            /// </summary>
            [PreserveSig]
            int Close(uint dwSaveOption);
            void SetMoniker([In] uint dwWhichMoniker, [In] IntPtr pmk);
            void GetMoniker([In] uint dwAssign, [In] uint dwWhichMoniker, [Out] out IntPtr moniker);
            void InitFromData([In] IntPtr pDataObject, [In, MarshalAs(UnmanagedType.Bool)] bool fCreation, [In] uint dwReserved);
            void GetClipboardData([In] uint dwReserved, [Out] out IntPtr data);
            /// <summary>
            /// iVerb selects the verb, while hwndParent and lprcPosRect give the window and a raw
            /// pointer to the rectangle to activate into.
            /// </summary>
            void DoVerb([In] int iVerb, [In] IntPtr lpmsg, [In, MarshalAs(UnmanagedType.Interface)] IOleClientSite pActiveSite, [In] int lindex, [In] IntPtr hwndParent, [In] IntPtr lprcPosRect);
            void EnumVerbs([Out] out IntPtr p);
            void Update();
            /// <summary>
            /// As with IsDirty, the answer is carried in the HRESULT, so it is preserved.
            /// </summary>
            [PreserveSig]
            int IsUpToDate();
            void GetUserClassID([In, Out] ref Guid pClsid);
            void GetUserType([In] uint dwFormOfType, [Out] out IntPtr userType);
            void SetExtent([In] uint dwDrawAspect, [In] IntPtr pSizel);
            void GetExtent([In] uint dwDrawAspect, [Out] out IntPtr pSizel);
            /// <summary>
            /// Unadvise takes the cookie that Advise returned to end that connection.
            /// </summary>
            void Advise([In] IntPtr pAdvSink, out int cookie);
            void Unadvise([In] int dwConnection);
            void EnumAdvise([Out] out IntPtr p);
            void GetMiscStatus([In] uint dwAspect, [Out] out int misc);
            void SetColorScheme([In] IntPtr pLogpal);
        }

        /// <summary>
        /// A callback sink in which DispId names the property that changed or is about to be
        /// edited.
        /// </summary>
        [Guid("9BFBBC02-EFF1-101A-84ED-00AA00341D07"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
        public interface IPropertyNotifySink : IUnknown
        {
            void OnChanged(int DispId);
            void OnRequestEdit(int DispId);
        }

        /// <summary>
        /// Late binding reaches this dual interface by DispId and early binding by declaration
        /// order. The DispIds must stay as listed, and the members must not be reordered.
        /// </summary>
        [ComImport, Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IWebBrowser2 : IDispatch
        {
            [DispId(100)]
            void GoBack();
            [DispId(101)]
            void GoForward();
            [DispId(102)]
            void GoHome();
            [DispId(103)]
            void GoSearch();
            [DispId(104)]
            void Navigate([In] string URL, [Optional, In] ref object Flags, [Optional, In] ref object TargetFrameName, [Optional, In] ref object PostData, [Optional, In] ref object Headers);
            /// <summary>
            /// -550 is the standard DISPID_REFRESH, and Refresh2 adds a level argument passed as a
            /// VARIANT.
            /// </summary>
            [DispId(-550)]
            void Refresh();
            [DispId(105)]
            void Refresh2([Optional, In] ref object Level);
            [DispId(106)]
            void Stop();
            [DispId(200)]
            IDispatch Application { get; }
            [DispId(201)]
            IDispatch Parent { get; }
            [DispId(202)]
            IDispatch Container { get; }
            [DispId(203)]
            IDispatch Document { get; }
            [DispId(204)]
            bool TopLevelContainer { get; }
            [DispId(205)]
            string Type { get; }
            [DispId(206)]
            int Left { get; set; }
            [DispId(207)]
            int Top { get; set; }
            [DispId(208)]
            int Width { get; set; }
            [DispId(209)]
            int Height { get; set; }
            [DispId(210)]
            string LocationName { get; }
            [DispId(211)]
            string LocationURL { get; }
            [DispId(212)]
            bool Busy { get; }
            [DispId(300)]
            void Quit();
            [DispId(301)]
            void ClientToWindow(ref int pcx, ref int pcy);
            [DispId(302)]
            void PutProperty([In] string Property, [In] object vtValue);
            [DispId(303)]
            object GetProperty([In] string Property);
            [DispId(0)]
            string Name { get; }
            /// <summary>
            /// -515 is the standard DISPID_HWND, and the handle comes back as an IntPtr.
            /// </summary>
            [DispId(-515)]
            IntPtr HWND { get; }
            [DispId(400)]
            string FullName { get; }
            [DispId(401)]
            string Path { get; }
            [DispId(402)]
            bool Visible { get; set; }
            [DispId(403)]
            bool StatusBar { get; set; }
            [DispId(404)]
            string StatusText { get; set; }
            [DispId(405)]
            int ToolBar { get; set; }
            [DispId(406)]
            bool MenuBar { get; set; }
            [DispId(407)]
            bool FullScreen { get; set; }
            /// <summary>
            /// Unlike Navigate's string, URL here is a by-reference VARIANT, so it can carry forms
            /// other than text.
            /// </summary>
            [DispId(500)]
            void Navigate2([In] ref object URL, [Optional, In] ref object Flags, [Optional, In] ref object TargetFrameName, [Optional, In] ref object PostData, [Optional, In] ref object Headers);
            /// <summary>
            /// Returns the OLECMDF bits for cmdID, which should be tested with &amp; as noted on
            /// the enum.
            /// </summary>
            [DispId(501)]
            OLECMDF QueryStatusWB([In] OLECMDID cmdID);
            /// <summary>
            /// pvaOut is both In and Out, so the command can write a result back into the caller's
            /// variable.
            /// </summary>
            [DispId(502)]
            void ExecWB([In] OLECMDID cmdID, [In] OLECMDEXECOPT cmdexecopt, [Optional, In] ref object pvaIn, [Optional, In, Out] ref object pvaOut);
            [DispId(503)]
            void ShowBrowserBar([In] ref object pvaClsid, [Optional, In] ref object pvarShow, [Optional, In] ref object pvarSize);
            /// <summary>
            /// -525 is the standard DISPID_READYSTATE.
            /// </summary>
            [DispId(-525)]
            tagREADYSTATE ReadyState { get; }
            [DispId(550)]
            bool Offline { get; set; }
            [DispId(551)]
            bool Silent { get; set; }
            [DispId(552)]
            bool RegisterAsBrowser { get; set; }
            [DispId(553)]
            bool RegisterAsDropTarget { get; set; }
            [DispId(554)]
            bool TheaterMode { get; set; }
            [DispId(555)]
            bool AddressBar { get; set; }
            [DispId(556)]
            bool Resizable { get; set; }

        }
    }
}
