/*
 * Declares managed views of the MSHTML COM object model so the editor can drive an Internet
 * Explorer document from .NET: element and body members, DOM events and listeners, selectors, tree
 * traversal, and the display-pointer and caret services used to place the caret. The interfaces
 * hold no code; the runtime builds call proxies from their attributes, so behaviour rests entirely
 * on GUIDs, DispIds, interface kinds and, for vtable-bound kinds, member order. Dispatch-only
 * interfaces bind by DispId, dual ones by vtable position, and IUnknown ones by vtable order
 * alone. Objects pass between them: IDisplayServices creates display pointers and hands out the
 * caret, and the caret's move methods take those pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    public static partial class IE
    {

        /// <summary>
        /// Late-bound view of an HTML element. InterfaceIsIDispatch sends every call through
        /// IDispatch::Invoke with the member's DispId, so names and declaration order do not decide
        /// which member runs. Reordering or removing members here changes nothing at run time, but
        /// changing a DispId calls a different member or makes the call fail with a COMException.
        /// </summary>
        [ComImport]
        [Guid("00020400-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface DispHtmlElement : IE.IDispatch
        {
            /// <summary>
            /// The flags value travels as the third positional dispatch argument; the ie8_ and ie9_
            /// members further down take no flags and use their own DispIds, so they reach separate
            /// members of the same object.
            /// </summary>
            [DispId(-2147417611)]
            void setAttribute(string strAttributeName, object AttributeValue, int flags);

            /// <summary>
            /// The VARIANT result is converted to a .NET object: a VT_NULL result arrives as
            /// DBNull.Value and VT_EMPTY as null, so callers should test for both before casting to
            /// string or a number.
            /// </summary>
            [DispId(-2147417610)]
            object getAttribute(string strAttributeName, int flags);

            /// <summary>
            /// The VARIANT_BOOL result is converted to bool, so a false result comes back without
            /// an exception.
            /// </summary>
            [DispId(-2147417609)]
            bool removeAttribute(string strAttributeName, int flags);

            [DispId(-2147417111)]
            string className { get; set; }

            [DispId(-2147417110)]
            string id { get; set; }

            [DispId(-2147417108)]
            string tagName { get; }

            /// <summary>
            /// Null when the element has no parent element, for example when it is detached or is
            /// the root.
            /// </summary>
            [DispId(-2147418104)]
            IE.IHTMLElement parentElement { get; }

            /// <summary>
            /// Inline style only; computed values come from currentStyle.
            /// </summary>
            [DispId(-2147418038)]
            IE.IHTMLStyle style { get; }

            /// <summary>
            /// Returned as a bare IDispatch, so callers cast it to whichever document interface
            /// they need.
            /// </summary>
            [DispId(-2147417094)]
            IE.IDispatch document { get; }

            [DispId(-2147418043)]
            string title { get; set; }

            [DispId(-2147413012)]
            string language { get; set; }

            [DispId(-2147417092)]
            bool contains(IE.IHTMLElement pChild);

            [DispId(-2147417088)]
            int sourceIndex { get; }

            [DispId(-2147413103)]
            string lang { get; set; }

            /// <summary>
            /// Pixel offset from offsetParent, not from the page; summing offsetLeft while walking
            /// offsetParent until it is null gives page position, e.g. 10 inside a parent at 20
            /// yields 30.
            /// </summary>
            [DispId(-2147417104)]
            int offsetLeft { get; }

            [DispId(-2147417103)]
            int offsetTop { get; }

            [DispId(-2147417102)]
            int offsetWidth { get; }

            [DispId(-2147417101)]
            int offsetHeight { get; }

            [DispId(-2147417100)]
            IE.IHTMLElement offsetParent { get; }

            /// <summary>
            /// Setting this parses the string as markup and replaces all children of the element.
            /// </summary>
            [DispId(-2147417086)]
            string innerHTML { get; set; }

            [DispId(-2147417085)]
            string innerText { get; set; }

            /// <summary>
            /// Setting this replaces the element itself, so the reference held afterwards points at
            /// a node that is no longer in the document.
            /// </summary>
            [DispId(-2147417084)]
            string outerHTML { get; set; }

            [DispId(-2147417083)]
            string outerText { get; set; }

            /// <summary>
            /// where takes the DOM position names beforeBegin, afterBegin, beforeEnd or afterEnd;
            /// the html string is parsed as markup, unlike insertAdjacentText.
            /// </summary>
            [DispId(-2147417082)]
            void insertAdjacentHTML(string where, string html);

            [DispId(-2147417081)]
            void insertAdjacentText(string where, string text);

            [DispId(-2147417080)]
            IE.IHTMLElement parentTextEdit { get; }

            [DispId(-2147417078)]
            bool isTextEdit { get; }

            [DispId(-2147417076)]
            string toString();

            /// <summary>
            /// Collections are returned as bare IDispatch objects and must be enumerated or indexed
            /// through dispatch.
            /// </summary>
            [DispId(-2147417075)]
            IE.IDispatch children { get; }

            [DispId(-2147417074)]
            IE.IDispatch all { get; }

            [DispId(-2147417073)]
            string scopeName { get; }

            [DispId(-2147417070)]
            string componentFromPoint(int x, int y);

            [DispId(-2147417069)]
            void doScroll(object component);

            [DispId(-2147417105)]
            IE.IHTMLCurrentStyle currentStyle { get; }

            [DispId(-2147417068)]
            IE.IHTMLRectCollection getClientRects();

            /// <summary>
            /// Coordinates are relative to the viewport, unlike the offset members, which are
            /// relative to offsetParent.
            /// </summary>
            [DispId(-2147417067)]
            IE.IHTMLRect getBoundingClientRect();

            /// <summary>
            /// Marshalled as a 16-bit value, so values outside -32768..32767 cannot be represented.
            /// </summary>
            [DispId(-2147418097)]
            short tabIndex { get; set; }

            [DispId(-2147416112)]
            void focus();

            [DispId(-2147416107)]
            string accessKey { get; set; }

            [DispId(-2147416110)]
            void blur();

            /// <summary>
            /// The client size excludes borders and scrollbars while offsetHeight includes them;
            /// e.g. offsetHeight 100 with 1px top and bottom borders and no scrollbar gives
            /// clientHeight 98.
            /// </summary>
            [DispId(-2147416093)]
            int clientHeight { get; }

            [DispId(-2147416092)]
            int clientWidth { get; }

            [DispId(-2147416091)]
            int clientTop { get; }

            [DispId(-2147416090)]
            int clientLeft { get; }

            /// <summary>
            /// The listener object is marshalled as IDispatch, and the returned bool reports
            /// whether it was attached; event names here carry the on prefix, for example onclick.
            /// </summary>
            [DispId(-2147417605)]
            bool attachEvent(string @event, [MarshalAs(UnmanagedType.IDispatch)] object pdisp);

            /// <summary>
            /// Detaching only works when the very same object and event name that were attached are
            /// passed again.
            /// </summary>
            [DispId(-2147417604)]
            void detachEvent(string @event, [MarshalAs(UnmanagedType.IDispatch)] object pdisp);

            /// <summary>
            /// readyState comes back as a VARIANT object, while readyStateValue below gives the
            /// same state as an int.
            /// </summary>
            [DispId(-2147412996)]
            object readyState { get; }

            [DispId(-2147412995)]
            string dir { get; set; }

            [DispId(-2147417056)]
            IE.IDispatch createControlRange();

            [DispId(-2147417055)]
            int scrollHeight { get; }

            [DispId(-2147417054)]
            int scrollWidth { get; }

            /// <summary>
            /// Scrolling positions range from 0 to scrollHeight minus clientHeight; e.g.
            /// scrollHeight 500 and clientHeight 200 allow scrollTop 0 to 300.
            /// </summary>
            [DispId(-2147417053)]
            int scrollTop { get; set; }

            [DispId(-2147417052)]
            int scrollLeft { get; set; }

            [DispId(-2147417050)]
            void clearAttributes();

            /// <summary>
            /// Returns the element that was inserted, so callers can keep working with it.
            /// </summary>
            [DispId(-2147417043)]
            IE.IHTMLElement insertAdjacentElement(string where, IE.IHTMLElement insertedElement);

            [DispId(-2147417047)]
            IE.IHTMLElement applyElement(IE.IHTMLElement apply, string where);

            [DispId(-2147417042)]
            string getAdjacentText(string where);

            [DispId(-2147417041)]
            string replaceAdjacentText(string where, string newText);

            [DispId(-2147417040)]
            bool canHaveChildren { get; }

            [DispId(-2147417048)]
            IE.IHTMLStyle runtimeStyle { get; }

            [DispId(-2147417028)]
            int readyStateValue { get; }

            [DispId(-2147417027)]
            IE.IHTMLElementCollection getElementsByTagName(string v);

            /// <summary>
            /// The [Optional] ref parameter can be omitted from C#; the runtime then passes a
            /// missing-argument marker, which the dispatch target treats as not supplied.
            /// </summary>
            [DispId(-2147417016)]
            void mergeAttributes(IE.IHTMLElement mergeThis, [Optional] ref object pvarFlags);

            [DispId(-2147417015)]
            bool isMultiLine { get; }

            [DispId(-2147417014)]
            bool canHaveHTML { get; }

            [DispId(-2147417012)]
            bool inflateBlock { get; set; }

            [DispId(-2147417011)]
            void setActive();

            /// <summary>
            /// A string property, not a bool; the resolved yes/no state is read from
            /// isContentEditable below.
            /// </summary>
            [DispId(-2147412950)]
            string contentEditable { get; set; }

            [DispId(-2147417010)]
            bool isContentEditable { get; }

            [DispId(-2147412949)]
            bool hideFocus { get; set; }

            [DispId(-2147418036)]
            bool disabled { get; set; }

            [DispId(-2147417007)]
            bool isDisabled { get; }

            /// <summary>
            /// Takes the event name with the on prefix; the optional ref argument may be left out
            /// in the same way as for mergeAttributes.
            /// </summary>
            [DispId(-2147417006)]
            bool FireEvent(string bstrEventName, [Optional] ref object pvarEventObject);

            [DispId(-2147417005)]
            bool dragDrop();

            [DispId(-2147417004)]
            int glyphMode { get; }

            [DispId(-2147417000)]
            void normalize();

            [DispId(-2147417003)]
            IE.IHTMLDOMAttribute getAttributeNode(string bstrName);

            [DispId(-2147417002)]
            IE.IHTMLDOMAttribute setAttributeNode(IE.IHTMLDOMAttribute pattr);

            [DispId(-2147417001)]
            IE.IHTMLDOMAttribute removeAttributeNode(IE.IHTMLDOMAttribute pattr);

            [DispId(-2147417058)]
            int uniqueNumber { get; }

            [DispId(-2147417057)]
            string uniqueID { get; }

            [DispId(-2147417066)]
            int nodeType { get; }

            /// <summary>
            /// Node members live on the same dispatch object as the element members, so no cast to
            /// a separate node type is needed to reach them.
            /// </summary>
            [DispId(-2147417065)]
            IE.IHTMLDOMNode parentNode { get; }

            [DispId(-2147417064)]
            bool hasChildNodes();

            [DispId(-2147417063)]
            IE.IDispatch childNodes { get; }

            [DispId(-2147417062)]
            IE.IDispatch attributes { get; }

            /// <summary>
            /// refChild is an optional VARIANT, so it may be omitted or given an existing child
            /// node.
            /// </summary>
            [DispId(-2147417061)]
            IE.IHTMLDOMNode insertBefore(IE.IHTMLDOMNode newChild, [Optional] object refChild);

            [DispId(-2147417060)]
            IE.IHTMLDOMNode removeChild(IE.IHTMLDOMNode oldChild);

            [DispId(-2147417059)]
            IE.IHTMLDOMNode replaceChild(IE.IHTMLDOMNode newChild, IE.IHTMLDOMNode oldChild);

            /// <summary>
            /// fDeep true copies all descendants as well; false copies only the element itself.
            /// </summary>
            [DispId(-2147417051)]
            IE.IHTMLDOMNode cloneNode(bool fDeep);

            [DispId(-2147417046)]
            IE.IHTMLDOMNode removeNode(bool fDeep);

            [DispId(-2147417044)]
            IE.IHTMLDOMNode swapNode(IE.IHTMLDOMNode otherNode);

            [DispId(-2147417045)]
            IE.IHTMLDOMNode replaceNode(IE.IHTMLDOMNode replacement);

            [DispId(-2147417039)]
            IE.IHTMLDOMNode appendChild(IE.IHTMLDOMNode newChild);

            [DispId(-2147417038)]
            string nodeName { get; }

            [DispId(-2147417037)]
            object nodeValue { get; set; }

            [DispId(-2147417036)]
            IE.IHTMLDOMNode firstChild { get; }

            [DispId(-2147417035)]
            IE.IHTMLDOMNode lastChild { get; }

            [DispId(-2147417034)]
            IE.IHTMLDOMNode previousSibling { get; }

            [DispId(-2147417033)]
            IE.IHTMLDOMNode nextSibling { get; }

            [DispId(-2147416999)]
            IE.IDispatch ownerDocument { get; }

            /// <summary>
            /// These prefixed members have DispIds distinct from the unprefixed ones above, so each
            /// call reaches its own member even where the names overlap.
            /// </summary>
            [DispId(-2147416912)]
            IE.IHTMLDOMAttribute2 ie8_getAttributeNode(string bstrName);

            [DispId(-2147416911)]
            IE.IHTMLDOMAttribute2 ie8_setAttributeNode(IE.IHTMLDOMAttribute2 pattr);

            [DispId(-2147416910)]
            IE.IHTMLDOMAttribute2 ie8_removeAttributeNode(IE.IHTMLDOMAttribute2 pattr);

            [DispId(-2147416909)]
            bool hasAttribute(string name);

            [DispId(-2147416894)]
            object ie8_getAttribute(string strAttributeName);

            [DispId(-2147416893)]
            void ie8_setAttribute(string strAttributeName, object AttributeValue);

            [DispId(-2147416892)]
            bool ie8_removeAttribute(string strAttributeName);

            [DispId(-2147416891)]
            IE.IHTMLAttributeCollection3 ie8_attributes { get; }

            [DispId(-2147416878)]
            bool hasAttributes();

            /// <summary>
            /// pvarNS is passed by reference, so callers need a local variable holding the
            /// namespace value even when it is null.
            /// </summary>
            [DispId(-2147416859)]
            object getAttributeNS(ref object pvarNS, string strAttributeName);

            [DispId(-2147416858)]
            void setAttributeNS(ref object pvarNS, string strAttributeName, ref object pvarAttributeValue);

            [DispId(-2147416857)]
            void removeAttributeNS(ref object pvarNS, string strAttributeName);

            [DispId(-2147416862)]
            IE.IHTMLDOMAttribute2 getAttributeNodeNS(ref object pvarNS, string bstrName);

            [DispId(-2147416861)]
            IE.IHTMLDOMAttribute2 setAttributeNodeNS(IE.IHTMLDOMAttribute2 pattr);

            [DispId(-2147416860)]
            bool hasAttributeNS(ref object pvarNS, string name);

            [DispId(-2147416852)]
            object ie9_getAttribute(string strAttributeName);

            [DispId(-2147416851)]
            void ie9_setAttribute(string strAttributeName, ref object pvarAttributeValue);

            [DispId(-2147416850)]
            void ie9_removeAttribute(string strAttributeName);

            [DispId(-2147416856)]
            IE.IHTMLDOMAttribute2 ie9_getAttributeNode(string strAttributeName);

            [DispId(-2147416855)]
            IE.IHTMLDOMAttribute2 ie9_setAttributeNode(IE.IHTMLDOMAttribute2 pattr);

            [DispId(-2147416854)]
            IE.IHTMLDOMAttribute2 ie9_removeAttributeNode(IE.IHTMLDOMAttribute2 pattr);

            [DispId(-2147416853)]
            bool ie9_hasAttribute(string name);

            [DispId(-2147416849)]
            IE.IHTMLElementCollection getElementsByTagNameNS(ref object varNS, string bstrLocalName);

            [DispId(-2147416847)]
            string ie9_tagName { get; }

            [DispId(-2147416846)]
            string ie9_nodeName { get; }

            [DispId(-2147416845)]
            IE.IHTMLElementCollection getElementsByClassName(string v);

            /// <summary>
            /// Returns true when the element matches the CSS selector text; a selector the engine
            /// cannot parse fails with a COMException.
            /// </summary>
            [DispId(-2147416834)]
            bool msMatchesSelector(string v);

            [DispId(-2147416833)]
            bool ie9_hasAttributes();

            [DispId(-2147417603)]
            IE.IDispatch constructor { get; }

            /// <summary>
            /// pointerId must be the identifier reported by a pointer event for capture and release
            /// to refer to the same pointer.
            /// </summary>
            [DispId(-2147416826)]
            void msSetPointerCapture(int pointerId);

            [DispId(-2147416825)]
            void msReleasePointerCapture(int pointerId);

            [DispId(-2147416814)]
            string msAcceleratorKey { get; set; }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147412741)]
            object spellcheck { get; set; }
        }

        /// <summary>
        /// Dual interface: the runtime binds it by vtable position, so member declaration order
        /// must match the native interface and must not be changed. Accessors repeat their DispId
        /// so dispatch-based callers resolve the same members.
        /// </summary>
        [ComImport]
        [Guid("305104ba-98b5-11cf-bb82-00aa00bdce0b")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IDOMEvent : IE.IDispatch
        {
            /// Return Type: VARIANT_BOOL->short
            [DispId(1001)]
            bool bubbles
            {
                [DispId(1001)]
                get;
            }

            /// Return Type: VARIANT_BOOL->short
            [DispId(1002)]
            bool cancelable
            {
                [DispId(1002)]
                get;
            }

            /// Return Type: IEventTarget*
            [DispId(1003)]
            IE.IEventTarget currentTarget
            {
                // The node whose listener is running at this moment, which differs from target
                // while the event is captured or bubbled.
                [DispId(1003)]
                get;
            }

            /// Return Type: VARIANT_BOOL->short
            [DispId(1004)]
            bool defaultPrevented
            {
                [DispId(1004)]
                get;
            }

            /// Return Type: USHORT->unsigned short
            [DispId(1005)]
            ushort eventPhase
            {
                // DOM event phase: 1 while capturing, 2 at the target, 3 while bubbling.
                [DispId(1005)]
                get;
            }

            /// Return Type: IEventTarget*
            [DispId(1006)]
            IE.IEventTarget target
            {
                [DispId(1006)]
                get;
            }

            /// Return Type: unsigned long long
            [DispId(1007)]
            ulong timeStamp
            {
                // Unsigned 64-bit value taken straight from the event; no unit conversion is
                // applied here.
                [DispId(1007)]
                get;
            }

            /// Return Type: BSTR->unsigned short*
            [DispId(1008)]
            string type
            {
                // The event name without the on prefix, for example click, unlike the names used
                // with attachEvent.
                [DispId(1008)]
                get;
            }

            /// Return Type: HRESULT->Anonymous_919bd5ee_dda8_454f_ae7d_56a592fdf7f1*
            ///eventType: BSTR->unsigned short*
            ///canBubble: VARIANT_BOOL->short
            ///cancelable: VARIANT_BOOL->short
            [DispId(1009)]
            void initEvent([In, MarshalAs(UnmanagedType.BStr)] string eventType, bool canBubble, bool cancelable);

            /// Return Type: void
            [DispId(1010)]
            void preventDefault();

            /// Return Type: void
            [DispId(1011)]
            void stopPropagation();

            /// Return Type: void
            [DispId(1012)]
            void stopImmediatePropagation();

            /// Return Type: VARIANT_BOOL->short
            [DispId(1013)]
            bool isTrusted
            {
                // False for events built with initEvent and sent with dispatchEvent.
                [DispId(1013)]
                get;
            }

            /// Return Type: VARIANT_BOOL->short
            [DispId(1014)]
            bool cancelBubble
            {
                // Reading returns whether propagation has been stopped for this event.
                [DispId(1014)]
                get;

                // Setting true stops further propagation in the same way as stopPropagation.
                [DispId(1014)]
                [param: In]
                set;
            }

            /// Return Type: IHTMLElement*
            [DispId(1015)]
            IE.IHTMLElement srcElement
            {
                // The element the event originated at, typed as an element rather than as an event
                // target.
                [DispId(1015)]
                get;
            }
        }

        /// <summary>
        /// Dispatch-only tree walker whose root, whatToShow, filter and expandEntityReferences are
        /// fixed when it is created. Following the DOM TreeWalker model, each navigation method
        /// moves currentNode and returns the new node, or returns null and leaves currentNode
        /// unchanged when no matching node exists.
        /// </summary>
        [ComImport]
        [Guid("30510748-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IDOMTreeWalker : IE.IDispatch
        {
            ///Return Type: IDOMNode*
            [DispId(1000)]
            IE.IDispatch root
            {
                [DispId(1000)]
                get;
            }

            ///Return Type: ULONG->unsigned int
            [DispId(1001)]
            uint whatToShow
            {
                // Bit mask of node kinds visible to the walker, as passed to createTreeWalker.
                [DispId(1001)]
                get;
            }

            ///Return Type: VARIANT->tagVARIANT
            [DispId(1002)]
            IE.IDispatch filter
            {
                [DispId(1002)]
                get;
            }

            ///Return Type: VARIANT_BOOL->short
            [DispId(1003)]
            bool expandEntityReferences 
            {
                [DispId(1003)]
                get;
            }

            ///Return Type: IDOMNode*
            [DispId(1020)]
            IE.IDispatch currentNode
            {
                // Reading gives the node the walker is positioned on.
                [DispId(1020)]
                get;

                // The setter marshals the node as IDispatch; assigning a node moves the walker so
                // the next navigation call starts from it.
                [DispId(1020)]
                [param: In, MarshalAs(UnmanagedType.IDispatch)]
                set;
            }

            ///Return Type: IDOMNode*
            [DispId(1021)]
            IE.IDispatch parentNode();

            ///Return Type: IDOMNode*
            [DispId(1022)]
            IE.IDispatch firstChild();

            ///Return Type: IDOMNode*
            [DispId(1023)]
            IE.IDispatch lastChild();

            ///Return Type: IDOMNode*
            [DispId(1024)]
            IE.IDispatch previousSibling();

            ///Return Type: IDOMNode*
            [DispId(1025)]
            IE.IDispatch nextSibling();

            ///Return Type: IDOMNode*
            [DispId(1026)]
            IE.IDispatch previousNode();

            ///Return Type: IDOMNode*
            [DispId(1027)]
            IE.IDispatch nextNode();
        }

        /// <summary>
        /// IUnknown-only interface: calls bind purely by vtable slot, so no method may be
        /// reordered, inserted or removed. Failing HRESULTs surface as COMException because
        /// signatures are not marked PreserveSig, and native BOOL results arrive as out int where
        /// any nonzero value means true. Instances come from IDisplayServices.CreateDisplayPointer;
        /// a pointer can be placed with MoveToPoint, mapped to markup through
        /// PositionMarkupPointer, and handed to the caret.
        /// </summary>
        [ComImport]
        [Guid("3050F69E-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IDisplayPointer : IE.IUnknown
        {
            /// HRESULT MoveToPoint(POINT ptPoint, _COORD_SYSTEM eCoordSystem, IHTMLElement* pElementContext, DWORD dwHitTestOptions, DWORD* pdwHitTestResults);
            void MoveToPoint(
                            [In]
                            IE.tagPOINT ptPoint,
                            IE._COORD_SYSTEM eCoordSystem,
                            [MarshalAs(UnmanagedType.Interface)] IE.IHTMLElement pElementContext,
                            uint dwHitTestOptions,
                            [MarshalAs(UnmanagedType.U4)] out uint pdwHitTestResults);

            /// HRESULT MoveUnit(_DISPLAY_MOVEUNIT eMoveUnit, LONG lXPos);
            void MoveUnit(
                            IE._DISPLAY_MOVEUNIT eMoveUnit,
                            int lXPos);

            /// HRESULT PositionMarkupPointer(IMarkupPointer* pMarkupPointer);
            void PositionMarkupPointer(
                            [MarshalAs(UnmanagedType.Interface)] IE.IMarkupPointer pMarkupPointer);

            /// HRESULT MoveToPointer(IDisplayPointer* pDispPointer);
            void MoveToPointer(
                            [MarshalAs(UnmanagedType.Interface)] IE.IDisplayPointer pDispPointer);

            /// HRESULT SetPointerGravity(_POINTER_GRAVITY eGravity);
            void SetPointerGravity(IE._POINTER_GRAVITY eGravity);

            /// HRESULT GetPointerGravity(_POINTER_GRAVITY* peGravity);
            void GetPointerGravity(out IE._POINTER_GRAVITY peGravity);

            /// HRESULT SetDisplayGravity(_DISPLAY_GRAVITY eGravity);
            void SetDisplayGravity(IE._DISPLAY_GRAVITY eGravity);

            /// HRESULT GetDisplayGravity(_DISPLAY_GRAVITY* peGravity);
            void GetDisplayGravity(out IE._DISPLAY_GRAVITY peGravity);

            /// HRESULT IsPositioned(int* pfPositioned);
            void IsPositioned(
                            out int pfPositioned);

            /// HRESULT Unposition();
            void Unposition();

            /// HRESULT IsEqualTo(IDisplayPointer* pDispPointer, int* pfIsEqual);
            void IsEqualTo(
                            [MarshalAs(UnmanagedType.Interface)] IE.IDisplayPointer pDispPointer,
                            out int pfIsEqual);

            /// HRESULT IsLeftOf(IDisplayPointer* pDispPointer, int* pfIsLeftOf);
            void IsLeftOf(
                            [MarshalAs(UnmanagedType.Interface)] IE.IDisplayPointer pDispPointer,
                            out int pfIsLeftOf);

            /// HRESULT IsRightOf(IDisplayPointer* pDispPointer, int* pfIsRightOf);
            void IsRightOf(
                            [MarshalAs(UnmanagedType.Interface)] IE.IDisplayPointer pDispPointer,
                            out int pfIsRightOf);

            /// HRESULT IsAtBOL(int* pfBOL);
            void IsAtBOL(out int pfBOL);

            /// HRESULT MoveToMarkupPointer(IMarkupPointer* pPointer, IDisplayPointer* pDispLineContext);
            void MoveToMarkupPointer(
                            [MarshalAs(UnmanagedType.Interface)] IE.IMarkupPointer pPointer,
                            [MarshalAs(UnmanagedType.Interface)] IE.IDisplayPointer pDispLineContext);

            /// HRESULT ScrollIntoView();
            void scrollIntoView();

            /// HRESULT GetLineInfo(ILineInfo** ppLineInfo);
            void GetLineInfo([MarshalAs(UnmanagedType.Interface)] out IE.ILineInfo ppLineInfo);

            /// HRESULT GetFlowElement(IHTMLElement** ppLayoutElement);
            void GetFlowElement([MarshalAs(UnmanagedType.Interface)] out IE.IHTMLElement ppLayoutElement);

            /// HRESULT QueryBreaks(DWORD* pdwBreaks);
            void QueryBreaks([MarshalAs(UnmanagedType.U4)] out uint pdwBreaks);
        }

        /// <summary>
        /// IUnknown-only service interface, vtable-bound like IDisplayPointer. CreateDisplayPointer
        /// is the factory for display pointers; TransformRect and TransformPoint take their struct
        /// by ref and overwrite it in place with coordinates converted from eSource to eDestination
        /// relative to the given element, so callers read the result from the same variable.
        /// HasFlowLayout reports its answer as an out int, nonzero meaning true.
        /// </summary>
        [ComImport]
        [Guid("3050F69D-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IDisplayServices : IE.IUnknown
        {
            /// HRESULT CreateDisplayPointer(IDisplayPointer** ppDispPointer);
            void CreateDisplayPointer(
                            [MarshalAs(UnmanagedType.Interface)] out IE.IDisplayPointer ppDispPointer);

            /// HRESULT TransformRect(RECT* pRect, _COORD_SYSTEM eSource, _COORD_SYSTEM eDestination, IHTMLElement* pIElement);
            void TransformRect(
                            ref tagRECT pRect, 
                            IE._COORD_SYSTEM eSource, 
                            IE._COORD_SYSTEM eDestination, 
                            [MarshalAs(UnmanagedType.Interface)] IE.IHTMLElement pIElement);

            /// HRESULT TransformPoint(POINT* pPoint, _COORD_SYSTEM eSource, _COORD_SYSTEM eDestination, IHTMLElement* pIElement);
            void TransformPoint(
                            ref tagPOINT pPoint,
                            IE._COORD_SYSTEM eSource,
                            IE._COORD_SYSTEM eDestination,
                            [MarshalAs(UnmanagedType.Interface)] IE.IHTMLElement pIElement);

            /// HRESULT GetCaret(IHTMLCaret** ppCaret);
            void GetCaret([MarshalAs(UnmanagedType.Interface)] out IE.IHTMLCaret ppCaret);

            /// HRESULT getComputedStyle(IMarkupPointer* pPointer, IHTMLComputedStyle** ppComputedStyle);
            void getComputedStyle(
                            [MarshalAs(UnmanagedType.Interface)] IE.IMarkupPointer pPointer,
                            [MarshalAs(UnmanagedType.Interface)] out IE.IHTMLComputedStyle ppComputedStyle);

            /// HRESULT ScrollRectIntoView(IHTMLElement* pIElement, RECT rect);
            void ScrollRectIntoView(
                            [MarshalAs(UnmanagedType.Interface)] IE.IHTMLElement pIElement,
                            [MarshalAs(UnmanagedType.Struct)] tagRECT rect);

            /// HRESULT HasFlowLayout(IHTMLElement* pIElement, int* pfHasFlowLayout);
            void HasFlowLayout(
                            [MarshalAs(UnmanagedType.Interface)] IE.IHTMLElement pIElement,
                            out int pfHasFlowLayout);
        }

        /// <summary>
        /// Dispatch-only selector access. querySelector returns the first matching element or null
        /// when none matches; querySelectorAll returns a static list that does not update when the
        /// document later changes. Selector text the engine rejects fails with a COMException.
        /// </summary>
        [ComImport]
        [Guid("30510462-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IDocumentSelector : IE.IDispatch
        {

            /// Return Type: IHTMLElement*
            [DispId(1105)]
            IE.IHTMLElement querySelector([MarshalAs(UnmanagedType.BStr)] string v);

            /// Return Type: IDOMStaticNodeList*
            [DispId(1106)]
            IE.IHTMLDOMChildrenCollection querySelectorAll([MarshalAs(UnmanagedType.BStr)] string v);
        }

        /// <summary>
        /// Dispatch-only factory for traversal objects. ulWhatToShow is a DOM NodeFilter bit mask
        /// passed as int: showing elements (1) and text (4) is 1 | 4 = 5, while showing all nodes
        /// needs the all-bits value, which as an int is -1. pFilter is by ref, so callers need a
        /// local variable even when it holds null.
        /// </summary>
        [ComImport]
        [Guid("30510744-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IDocumentTraversal : IE.IDispatch
        {

            /// Return Type: IDOMNodeIterator*
            ///pRootNode: IDOMNode*
            ///ulWhatToShow: ULONG->unsigned int
            ///pFilter: VARIANT->tagVARIANT
            ///fEntityReferenceExpansion: VARIANT_BOOL->short
            [DispId(1121)]
            IE.IDOMNodeIterator createNodeIterator(
                                [MarshalAs(UnmanagedType.IDispatch)] IE.IDispatch pRootNode, 
                                int ulWhatToShow, 
                                ref object pFilter, 
                                bool fEntityReferenceExpansion);

            /// Return Type: IDOMTreeWalker*
            ///pRootNode: IDOMNode*
            ///ulWhatToShow: ULONG->unsigned int
            ///pFilter: VARIANT->tagVARIANT
            ///fEntityReferenceExpansion: VARIANT_BOOL->short
            [DispId(1122)]
            IE.IDOMTreeWalker createTreeWalker(
                                [MarshalAs(UnmanagedType.IDispatch)] IE.IDispatch pRootNode, 
                                int ulWhatToShow, 
                                ref object pFilter,
                                bool fEntityReferenceExpansion);
        }

        /// <summary>
        /// IUnknown-only, vtable-bound. GetPointers takes two markup pointer references by value,
        /// so the caller must supply existing pointer objects rather than receive new ones.
        /// SetPrimary takes an int used as a BOOL (0 or nonzero) and IsPrimary answers through an
        /// out int in the same form.
        /// </summary>
        [ComImport]
        [Guid("3050F68F-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IElementSegment : IE.IUnknown
        {
            /// HRESULT GetPointers(IMarkupPointer** pIStart, IMarkupPointer** pIEnd);
            void GetPointers(
                            [MarshalAs(UnmanagedType.Interface)] IE.IMarkupPointer pIStart,
                            [MarshalAs(UnmanagedType.Interface)] IE.IMarkupPointer pIEnd);

            /// HRESULT GetElement(IHTMLElement** ppIElement);
            void GetElement(
                            [MarshalAs(UnmanagedType.Interface)] out IE.IHTMLElement ppIElement);

            /// HRESULT SetPrimary(BOOL fPrimary);
            void SetPrimary(
                            int fPrimary);

            /// HRESULT IsPrimary(int* pfPrimary);
            void IsPrimary(
                            out int pfPrimary);
        }

        /// <summary>
        /// Dual interface for DOM-level listeners. Listeners are marshalled as IDispatch, so the
        /// object passed must be reachable through COM dispatch. Event type names carry no on
        /// prefix. removeEventListener only removes a listener when both the same object and the
        /// same useCapture value are given. dispatchEvent returns false when a listener called
        /// preventDefault on a cancelable event.
        /// </summary>
        [ComImport]
        [Guid("305104B9-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IEventTarget : IE.IDispatch
        {

            /// Return Type: HRESULT->Anonymous_919bd5ee_dda8_454f_ae7d_56a592fdf7f1*
            ///type: BSTR->unsigned short*
            ///listener: IDispatch*
            ///useCapture: VARIANT_BOOL->short
            [DispId(-2147417602)]
            void addEventListener([In, MarshalAs(UnmanagedType.BStr)] string type, [In, MarshalAs(UnmanagedType.IDispatch)] object listener, bool useCapture);

            /// Return Type: HRESULT->Anonymous_919bd5ee_dda8_454f_ae7d_56a592fdf7f1*
            ///type: BSTR->unsigned short*
            ///listener: IDispatch*
            ///useCapture: VARIANT_BOOL->short
            [DispId(-2147417601)]
            void removeEventListener([In, MarshalAs(UnmanagedType.BStr)] string type, [In, MarshalAs(UnmanagedType.IDispatch)] object listener, bool useCapture);

            /// Return Type: VARIANT_BOOL->short
            ///evt: IDOMEvent*
            [DispId(-2147417600)]
            bool dispatchEvent([In, MarshalAs(UnmanagedType.Interface)] IE.IDOMEvent evt);
        }

        /// <summary>
        /// Dual interface, so vtable slots follow declaration order, not DispId values; item (1154)
        /// is declared before length (1153) and that order must be kept. Items are indexed from 0
        /// to length minus 1; e.g. a length of 3 allows indexes 0, 1 and 2.
        /// </summary>
        [ComImport]
        [Guid("30510469-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLAttributeCollection3 : IE.IDispatch
        {

            /// Return Type: IHTMLDOMAttribute*
            [DispId(1150)]
            IE.IHTMLDOMAttribute getNamedItem([MarshalAs(UnmanagedType.BStr)] string bstrName);

            /// Return Type: IHTMLDOMAttribute*
            [DispId(1151)]
            IE.IHTMLDOMAttribute setNamedItem([MarshalAs(UnmanagedType.Interface)] IE.IHTMLDOMAttribute pNodeIn);

            /// Return Type: IHTMLDOMAttribute*
            [DispId(1152)]
            IE.IHTMLDOMAttribute removeNamedItem([MarshalAs(UnmanagedType.BStr)] string bstrName);

            /// Return Type: IHTMLDOMAttribute*
            [DispId(1154)]
            IE.IHTMLDOMAttribute item([MarshalAs(UnmanagedType.I4)] int index);

            /// Return Type: int
            [DispId(1153)]
            int length
            {
                // Count of attributes in the collection, read through its own DispId.
                [DispId(1153)]
                get;
            }
        }

        /// <summary>
        /// Dispatch-only view of the body element. Most properties are VARIANTs marshalled with
        /// UnmanagedType.Struct, so a setter accepts a string or a number and a getter returns
        /// whatever variant type the body currently holds. The on-named properties hold handler
        /// objects as VARIANTs, and createTextRange returns a text range over the body.
        /// </summary>
        [ComImport]
        [Guid("3050F1D8-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IHTMLBodyElement : IE.IDispatch
        {

            /// Return Type: BSTR->unsigned short*
            [DispId(-2147413111)]
            string background
            {
                // Accessors repeat the property's DispId so the getter and setter both reach the
                // same member.
                [DispId(-2147413111)]
                get;

                [DispId(-2147413111)]
                set;
            }

            /// Return Type: BSTR->unsigned short*
            [DispId(-2147413067)]
            string bgProperties
            {
                [DispId(-2147413067)]
                get;

                [DispId(-2147413067)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147413072)]
            object leftMargin
            {
                [DispId(-2147413072)]
                get;

                // The value is sent as a VARIANT, so a C# string becomes VT_BSTR and an int
                // becomes VT_I4 before the body sees it.
                [DispId(-2147413072)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147413075)]
            object topMargin
            {
                [DispId(-2147413075)]
                get;

                [DispId(-2147413075)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147413074)]
            object rightMargin
            {
                [DispId(-2147413074)]
                get;

                [DispId(-2147413074)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147413073)]
            object bottomMargin
            {
                [DispId(-2147413073)]
                get;

                [DispId(-2147413073)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT_BOOL->short
            [DispId(-2147413107)]
            bool noWrap
            {
                [DispId(-2147413107)]
                get;

                // Sent as VARIANT_BOOL, so true travels as -1 and false as 0.
                [DispId(-2147413107)]
                [param: MarshalAs(UnmanagedType.VariantBool)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-501)]
            object bgColor
            {
                // Colour values go across as VARIANTs, so either a string or a number can be
                // assigned.
                [DispId(-501)]
                get;

                [DispId(-501)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147413110)]
            object text
            {
                [DispId(-2147413110)]
                get;

                [DispId(-2147413110)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(2010)]
            object link
            {
                [DispId(2010)]
                get;

                [DispId(2010)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(2012)]
            object vLink
            {
                [DispId(2012)]
                get;

                [DispId(2012)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(2011)]
            object aLink
            {
                [DispId(2011)]
                get;

                [DispId(2011)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147412080)]
            object onload
            {
                // Assigning a handler object here stores it as the body's load handler VARIANT;
                // reading returns the stored value.
                [DispId(-2147412080)]
                get;

                [DispId(-2147412080)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147412079)]
            object onunload
            {
                [DispId(-2147412079)]
                get;

                [DispId(-2147412079)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: BSTR->unsigned short*
            [DispId(-2147413033)]
            string scroll
            {
                // A plain string property, unlike the VARIANT-typed margins and colours.
                [DispId(-2147413033)]
                get;

                [DispId(-2147413033)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147412102)]
            object onselect
            {
                [DispId(-2147412102)]
                get;

                [DispId(-2147412102)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: VARIANT->tagVARIANT
            [DispId(-2147412073)]
            object onbeforeunload
            {
                // Handler VARIANT for the unload confirmation event, set and read the same way as
                // onload.
                [DispId(-2147412073)]
                get;

                [DispId(-2147412073)]
                [param: MarshalAs(UnmanagedType.Struct)]
                set;
            }

            /// Return Type: IHTMLTxtRange*
            [DispId(2013)]
            IE.IHTMLTxtRange createTextRange();
        }

        /// <summary>
        /// IUnknown-only caret interface, vtable-bound, so method order must not change; it is
        /// obtained from IDisplayServices.GetCaret. The Move methods take display pointers, and
        /// BOOL flags such as fScrollIntoView and fVisible are ints where any nonzero value means
        /// true. InsertText takes a ref to the first UTF-16 unit and a length: because the
        /// element's address is passed directly, the ref must point into a buffer, e.g. for "hi" a
        /// ushort array of two units passed as ref buffer[0] with lLen 2.
        /// </summary>
        [ComImport]
        [Guid("3050F604-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IHTMLCaret : IE.IUnknown
        {
            /// HRESULT MoveCaretToPointer(IDisplayPointer* pDispPointer, BOOL fScrollIntoView, _CARET_DIRECTION eDir);
            void MoveCaretToPointer(
                            [MarshalAs(UnmanagedType.Interface)] IE.IDisplayPointer pDispPointer,
                            int fScrollIntoView,
                            IE._CARET_DIRECTION eDir);

            /// HRESULT MoveCaretToPointerEx(IDisplayPointer* pDispPointer, BOOL fVisible, BOOL fScrollIntoView, _CARET_DIRECTION eDir);
            void MoveCaretToPointerEx(
                            [MarshalAs(UnmanagedType.Interface)] IE.IDisplayPointer pDispPointer,
                            int fVisible,
                            int fScrollIntoView,
                            IE._CARET_DIRECTION eDir);

            /// HRESULT MoveMarkupPointerToCaret(IMarkupPointer* pIMarkupPointer);
            void MoveMarkupPointerToCaret(
                            [MarshalAs(UnmanagedType.Interface)] IE.IMarkupPointer pIMarkupPointer);

            /// HRESULT MoveDisplayPointerToCaret(IDisplayPointer* pDispPointer);
            void MoveDisplayPointerToCaret(
                            [MarshalAs(UnmanagedType.Interface)] IE.IDisplayPointer pDispPointer);

            /// HRESULT IsVisible(int* pIsVisible);
            void IsVisible(out int pIsVisible);

            /// HRESULT Show(BOOL fScrollIntoView);
            void Show(int fScrollIntoView);

            /// HRESULT Hide();
            void Hide();

            /// HRESULT InsertText(WCHAR* pText, LONG lLen);
            void InsertText(ref System.UInt16 pText, int lLen);

            /// HRESULT ScrollIntoView();

            void scrollIntoView();

            /// HRESULT GetLocation(POINT* pPoint, int fTranslate);
            void GetLocation(out IE.tagPOINT pPoint, int fTranslate);

            /// HRESULT GetCaretDirection(_CARET_DIRECTION* peDir);
            void GetCaretDirection(out IE._CARET_DIRECTION peDir);

            /// HRESULT SetCaretDirection(_CARET_DIRECTION eDir);
            void SetCaretDirection(IE._CARET_DIRECTION eDir);
        }
    }
}
