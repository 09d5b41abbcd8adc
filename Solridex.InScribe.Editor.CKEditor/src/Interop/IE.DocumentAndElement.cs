/*
 * Declares managed COM interface definitions that let .NET code drive the browser engine's HTML
 * document object model and its editing services through runtime-callable wrappers. Casting a COM
 * object to one of these interfaces makes the wrapper call QueryInterface with the interface's
 * GUID, and the cast throws InvalidCastException if the object does not support it. The document
 * interfaces give access to the tree, commands and event hooks, and the element interface covers
 * attributes, markup and layout. The edit-services interfaces register designer objects that the
 * host then calls back during event handling. All of these types are nested in the static partial
 * IE class, next to the other IE types they refer to, such as IDispatch, IHTMLDOMNode and
 * IMarkupPointer.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    public static partial class IE
    {
        #region Interfaces

        #region Core Interfaces

        /// <summary>
        /// This is a dual interface, so early-bound managed calls reach native code through the
        /// vtable by declaration position, and late-bound calls reach it by DispId. Keep the member
        /// order and the ids as they are, because reordering would call the wrong native slot.
        /// </summary>
        [ComImport]
        [Guid("3051073E-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLDOMTextNode3 : IE.IDispatch
        {
            /// <summary>
            /// Offsets and counts are in UTF-16 code units of the node's text. For example, on a
            /// node holding "Hello", substringData(1, 3) returns "ell".
            /// </summary>
            [DispId(1010)]
            string substringData(int offset, int Count);
            [DispId(1011)]
            void insertData(int offset, string bstrstring);
            /// <summary>
            /// Under DOM rules, the Count characters starting at offset are removed. On "Hello",
            /// deleteData(1, 3) leaves "Ho".
            /// </summary>
            [DispId(1012)]
            void deleteData(int offset, int Count);
            [DispId(1013)]
            void replaceData(int offset, int Count, string bstrstring);
            /// <summary>
            /// Under DOM rules, the node keeps the text before offset, and a new sibling node
            /// holding the rest is returned. On "Hello", splitText(2) leaves "He" in this node and
            /// returns a node containing "llo".
            /// </summary>
            [DispId(1009)]
            IE.IHTMLDOMNode splitText(int offset);
            /// <summary>
            /// This is the concatenated text of this node and its logically adjacent text siblings.
            /// After the split above, either node reports "Hello" for as long as the two stay
            /// adjacent.
            /// </summary>
            [DispId(1014)]
            string wholeText { get; }

            /// <summary>
            /// Replaces the whole adjacent run of text that wholeText reports, and returns the node
            /// that now holds bstrText.
            /// </summary>
            [DispId(1015)]
            IE.IHTMLDOMNode replaceWholeText(string bstrText);

            [DispId(1017)]
            bool hasAttributes();

            /// <summary>
            /// Merges adjacent text nodes into one, which undoes the effect of splitText.
            /// </summary>
            [DispId(1019)]
            void normalize();
        }

        #region IHTMLDocument

        /// <summary>
        /// This interface has a single member. Its DispId 1001 is the same id that IHTMLDocument2
        /// uses for its Script getter, so both reach the same dispatch member.
        /// </summary>
        [ComImport]
        [Guid("626FC520-A41E-11CF-A731-00A0C9082637")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLDocument : IE.IDispatch
        {
            [DispId(1001)]
            IE.IDispatch GetScript();
        }

        #endregion

        #region IHTMLDocument2

        /// <summary>
        /// This is a dual interface, so managed calls use the vtable position of each member. The
        /// DispIds do not ascend in declaration order, so members must not be sorted or reordered
        /// to match them.
        /// </summary>
        [ComImport]
        [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLDocument2 : IE.IDispatch
        {
            [DispId(1001)]
            IE.IDispatch Script { get; }
            [DispId(1003)]
            IE.IHTMLElementCollection all { get; }
            [DispId(1004)]
            IE.IHTMLElement body { get; }
            [DispId(1005)]
            IE.IHTMLElement activeElement { get; }
            [DispId(1011)]
            IE.IHTMLElementCollection images { get; }
            [DispId(1008)]
            IE.IHTMLElementCollection applets { get; }
            [DispId(1009)]
            IE.IHTMLElementCollection links { get; }
            [DispId(1010)]
            IE.IHTMLElementCollection forms { get; }
            [DispId(1007)]
            IE.IHTMLElementCollection anchors { get; }
            [DispId(1012)]
            string title { get; set; }
            [DispId(1013)]
            IE.IHTMLElementCollection scripts { get; }
            /// <summary>
            /// The value is a string rather than a bool. Values such as "On" and "Off" are passed
            /// to the document as they are.
            /// </summary>
            [DispId(1014)]
            string designMode { get; set; }
            [DispId(1017)]
            IE.IHTMLSelectionObject selection { get; }
            [DispId(1018)]
            string readyState { get; }
            [DispId(1019)]
            IE.IDispatch frames { get; }
            [DispId(1015)]
            IE.IHTMLElementCollection embeds { get; }
            [DispId(1021)]
            IE.IHTMLElementCollection plugins { get; }
            /// <summary>
            /// Typed as object, so the value is marshaled as a VARIANT, and the caller must check
            /// the runtime type of whatever is read back.
            /// </summary>
            [DispId(1022)]
            object alinkColor { get; set; }
            [DispId(-501)]
            object bgColor { get; set; }
            [DispId(-2147413110)]
            object fgColor { get; set; }
            [DispId(1024)]
            object linkColor { get; set; }
            [DispId(1023)]
            object vlinkColor { get; set; }
            [DispId(1027)]
            string referrer { get; }
            [DispId(1026)]
            IE.IHTMLLocation location { get; }
            [DispId(1028)]
            string lastModified { get; }
            [DispId(1025)]
            string url { get; set; }
            [DispId(1029)]
            string domain { get; set; }
            [DispId(1030)]
            string cookie { get; set; }
            [DispId(1031)]
            bool expando { get; set; }
            [DispId(1032)]
            string charset { get; set; }
            [DispId(1033)]
            string defaultCharset { get; set; }
            [DispId(1041)]
            string mimeType { get; }
            [DispId(1042)]
            string fileSize { get; }
            [DispId(1043)]
            string fileCreatedDate { get; }
            [DispId(1044)]
            string fileModifiedDate { get; }
            [DispId(1045)]
            string fileUpdatedDate { get; }
            [DispId(1046)]
            string security { get; }
            [DispId(1047)]
            string protocol { get; }
            [DispId(1048)]
            string nameProp { get; }
            /// <summary>
            /// The params array is marshaled as a SAFEARRAY of VARIANTs. Any number of values can
            /// be passed, and each value becomes one element of the array.
            /// </summary>
            [DispId(1054)]
            void write([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] params object[] psarray);
            [DispId(1055)]
            void writeln([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] params object[] psarray);
            /// <summary>
            /// If the first argument is omitted, "text/html" is supplied. If the other [Optional]
            /// object parameters are left out, interop passes Type.Missing, which arrives as a
            /// VARIANT marking a missing parameter.
            /// </summary>
            [DispId(1056)]
            IE.IDispatch open([Optional, DefaultParameterValue("text/html")] string url, [Optional] object name, [Optional] object features, [Optional] object replace);
            [DispId(1057)]
            void close();
            [DispId(1058)]
            void clear();
            /// <summary>
            /// The queryCommand members take the same command identifier string as execCommand.
            /// They let a caller test whether a command is supported, enabled or currently active
            /// before running it.
            /// </summary>
            [DispId(1059)]
            bool queryCommandSupported(string cmdID);
            [DispId(1060)]
            bool queryCommandEnabled(string cmdID);
            [DispId(1061)]
            bool queryCommandState(string cmdID);
            [DispId(1062)]
            bool queryCommandIndeterm(string cmdID);
            [DispId(1063)]
            string queryCommandText(string cmdID);
            [DispId(1064)]
            object queryCommandValue(string cmdID);
            /// <summary>
            /// If showUI is omitted it defaults to false, and an omitted value is sent as a missing
            /// parameter. The bool result is the one the document reports for the command.
            /// </summary>
            [DispId(1065)]
            bool execCommand(string cmdID, [Optional, DefaultParameterValue(false)] bool showUI, [Optional] object value);
            [DispId(1066)]
            bool execCommandShowHelp(string cmdID);
            [DispId(1067)]
            IE.IHTMLElement createElement(string eTag);
            /// <summary>
            /// Event handler properties are typed object, so they marshal as VARIANTs. The DispIds
            /// are the same ones that IHTMLElement uses for the matching handlers.
            /// </summary>
            [DispId(-2147412099)]
            object onhelp { get; set; }
            [DispId(-2147412104)]
            object onclick { get; set; }
            [DispId(-2147412103)]
            object ondblclick { get; set; }
            [DispId(-2147412106)]
            object onkeyup { get; set; }
            [DispId(-2147412107)]
            object onkeydown { get; set; }
            [DispId(-2147412105)]
            object onkeypress { get; set; }
            [DispId(-2147412109)]
            object onmouseup { get; set; }
            [DispId(-2147412110)]
            object onmousedown { get; set; }
            [DispId(-2147412108)]
            object onmousemove { get; set; }
            [DispId(-2147412111)]
            object onmouseout { get; set; }
            [DispId(-2147412112)]
            object onmouseover { get; set; }
            [DispId(-2147412087)]
            object onreadystatechange { get; set; }
            [DispId(-2147412090)]
            object onafterupdate { get; set; }
            [DispId(-2147412094)]
            object onrowexit { get; set; }
            [DispId(-2147412093)]
            object onrowenter { get; set; }
            [DispId(-2147412077)]
            object ondragstart { get; set; }
            [DispId(-2147412075)]
            object onselectstart { get; set; }
            [DispId(1068)]
            IE.IHTMLElement elementFromPoint(int x, int y);
            [DispId(1034)]
            IE.IHTMLWindow2 parentWindow { get; }
            [DispId(1069)]
            IE.IHTMLStyleSheetsCollection styleSheets { get; }
            [DispId(-2147412091)]
            object onbeforeupdate { get; set; }
            [DispId(-2147412074)]
            object onerrorupdate { get; set; }
            [DispId(1070)]
            string toString();
            /// <summary>
            /// If either argument is omitted, the default from its DefaultParameterValue attribute
            /// is supplied.
            /// </summary>
            [DispId(1071)]
            IE.IHTMLStyleSheet createStyleSheet([Optional, DefaultParameterValue("")] string bstrHref, [Optional, DefaultParameterValue(-1)] int lIndex);
        }

        #endregion

        #region IHTMLDocument3

        /// <summary>
        /// This interface has no InterfaceType attribute, and the CLR treats a ComImport interface
        /// without one as dual. Declaration order therefore still fixes the vtable slots.
        /// </summary>
        [ComImport]
        [Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
        [TypeLibType(0x1040)]
        public interface IHTMLDocument3 : IE.IDispatch
        {
            [DispId(1072)]
            void releaseCapture();
            [DispId(1073)]
            void recalc([Optional, DefaultParameterValue(false)] bool fForce);
            [DispId(1074)]
            IE.IHTMLDOMNode createTextNode(string text);
            [DispId(1075)]
            IE.IHTMLElement documentElement { get; }
            [DispId(1077)]
            string uniqueID { get; }
            /// <summary>
            /// The handler is marshaled as an IDispatch pointer, so the managed object passed in
            /// must be exposable to COM through IDispatch.
            /// </summary>
            [DispId(-2147417605)]
            bool attachEvent(string @event, [MarshalAs(UnmanagedType.IDispatch)] object pdisp);
            /// <summary>
            /// To remove a handler, pass the same object that was given to attachEvent.
            /// </summary>
            [DispId(-2147417604)]
            void detachEvent(string @event, [MarshalAs(UnmanagedType.IDispatch)] object pdisp);
            [DispId(-2147412050)]
            object onrowsdelete { get; set; }
            [DispId(-2147412049)]
            object onrowsinserted { get; set; }
            [DispId(-2147412048)]
            object oncellchange { get; set; }
            [DispId(-2147412072)]
            object ondatasetchanged { get; set; }
            [DispId(-2147412071)]
            object ondataavailable { get; set; }
            [DispId(-2147412070)]
            object ondatasetcomplete { get; set; }
            [DispId(-2147412065)]
            object onpropertychange { get; set; }
            [DispId(-2147412995)]
            string dir { get; set; }
            [DispId(-2147412047)]
            object oncontextmenu { get; set; }
            [DispId(-2147412044)]
            object onstop { get; set; }
            /// <summary>
            /// The fragment is returned as IHTMLDocument2, so document members are called on it
            /// rather than node members.
            /// </summary>
            [DispId(1076)]
            IE.IHTMLDocument2 createDocumentFragment();
            [DispId(1078)]
            IE.IHTMLDocument2 parentDocument { get; }
            [DispId(1079)]
            bool enableDownload { get; set; }
            [DispId(1080)]
            string baseUrl { get; set; }
            [DispId(-2147417063)]
            IE.IDispatch childNodes { get; }
            [DispId(1082)]
            bool inheritStyleSheets { get; set; }
            [DispId(-2147412043)]
            object onbeforeeditfocus { get; set; }
            [DispId(1086)]
            IE.IHTMLElementCollection getElementsByName(string v);
            [DispId(1088)]
            IE.IHTMLElement getElementById(string v);
            [DispId(1087)]
            IE.IHTMLElementCollection getElementsByTagName(string v);
        }

        #endregion

        #region IHTMLDocument4

        /// <summary>
        /// This interface is IDispatch-only. Every call goes through IDispatch::Invoke by DispId,
        /// so binding depends on the ids being correct and not on the order of members.
        /// </summary>
        [ComImport]
        [Guid("3050F69A-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IHTMLDocument4 : IE.IDispatch
        {
            [DispId(1089)]
            void focus();
            [DispId(1090)]
            bool hasFocus();
            [DispId(-2147412032)]
            object onselectionchange { get; set; }
            [DispId(1091)]
            IE.IDispatch namespaces { get; }
            [DispId(1092)]
            IE.IHTMLDocument2 createDocumentFromUrl(string bstrURL, string bstrOptions);
            [DispId(1093)]
            string media { get; set; }
            /// <summary>
            /// The optional ref argument can be omitted, and the object is then passed to COM as a
            /// missing parameter.
            /// </summary>
            [DispId(1094)]
            IE.IHTMLEventObj createEventObject([Optional] ref object pvarEventObject);
            [DispId(1095)]
            bool FireEvent(string bstrEventName, [Optional] ref object pvarEventObject);
            [DispId(1096)]
            IE.IHTMLRenderStyle createRenderStyle(string v);
            [DispId(-2147412033)]
            object oncontrolselect { get; set; }
            [DispId(1097)]
            string URLUnencoded { get; }

        }

        #endregion

        #region IHTMLEditDesigner

        /// <summary>
        /// Managed classes implement this interface and register an instance through AddDesigner.
        /// Because it is IUnknown-based, it has no DispIds, and only the slot order links each
        /// method to the host.
        /// </summary>
        [ComImport]
        [Guid("3050F662-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IHTMLEditDesigner : IE.IUnknown
        {
            /// <summary>
            /// These methods are called by the host, not only by managed code. With an IUnknown
            /// interface, each slot is found by its position, so keep these four in this order. Each
            /// returns its own HRESULT: S_FALSE lets the host go on with its default handling, S_OK
            /// tells it the event was consumed.
            /// </summary>
            [PreserveSig]
            int PreHandleEvent(int inEvtDispId, IE.IHTMLEventObj pIEventObj);
            [PreserveSig]
            int PostHandleEvent(int inEvtDispId, IE.IHTMLEventObj pIEventObj);
            [PreserveSig]
            int TranslateAccelerator(int inEvtDispId, IE.IHTMLEventObj pIEventObj);
            [PreserveSig]
            int PostEditorEventNotify(int inEvtDispId, IE.IHTMLEventObj pIEventObj);
        }

        #endregion

        #region IHTMLEditServices

        /// <summary>
        /// This interface is IUnknown-based, so its slots follow declaration order. None of the
        /// methods use PreserveSig, so a failing HRESULT is thrown as an exception, and success
        /// codes cannot be told apart by the caller.
        /// </summary>
        [ComImport]
        [Guid("3050F663-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IHTMLEditServices : IE.IUnknown
        {
            /// <summary>
            /// RemoveDesigner is given the designer to remove, so a caller must keep a reference to
            /// each instance it registers.
            /// </summary>
            void AddDesigner(IE.IHTMLEditDesigner pIDesigner);
            void RemoveDesigner(IE.IHTMLEditDesigner pIDesigner);
            /// <summary>
            /// The selection services object comes back through the out parameter and is not a
            /// return value.
            /// </summary>
            void GetSelectionServices(IE.IMarkupContainer pIContainer, out IE.ISelectionServices ppSelSvc);
            void MoveToSelectionAnchor(IE.IMarkupPointer pIStartAnchor);
            void MoveToSelectionEnd(IE.IMarkupPointer pIEndAnchor);
            /// <summary>
            /// Selects the content between the two markup pointers, using the kind of selection
            /// given by eType.
            /// </summary>
            void SelectRange(IE.IMarkupPointer pStart, IE.IMarkupPointer pEnd, IE._SELECTION_TYPE eType);
        }

        #endregion

        #region IHTMLEditServices2

        /// <summary>
        /// This interface does not derive from IHTMLEditServices, and interop does not carry
        /// inherited members into a derived vtable. The first six methods are therefore declared
        /// again, in the same order, so that the four added methods land in the slots that follow
        /// them.
        /// </summary>
        [ComImport]
        [Guid("3050F812-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IHTMLEditServices2 : IE.IUnknown
        {
            void AddDesigner(IE.IHTMLEditDesigner pIDesigner);
            void RemoveDesigner(IE.IHTMLEditDesigner pIDesigner);
            void GetSelectionServices(IE.IMarkupContainer pIContainer, out IE.ISelectionServices ppSelSvc);
            void MoveToSelectionAnchor(IE.IMarkupPointer pIStartAnchor);
            void MoveToSelectionEnd(IE.IMarkupPointer pIEndAnchor);
            void SelectRange(IE.IMarkupPointer pStart, IE.IMarkupPointer pEnd, IE._SELECTION_TYPE eType);
            void MoveToSelectionAnchorEx(IE.IDisplayPointer pIStartAnchor);
            void MoveToSelectionEndEx(IE.IDisplayPointer pIEndAnchor);
            /// <summary>
            /// The flag is marshaled as a plain 32-bit int, not as a bool.
            /// </summary>
            void FreezeVirtualCaretPos(int fReCompute);
            void UnFreezeVirtualCaretPos(int fReset);
        }

        #endregion

        #region IHTMLElement

        /// <summary>
        /// This is a dual interface, so managed calls bind by vtable position. The region labels do
        /// not split properties from methods, so the member order matters more than the grouping.
        /// </summary>
        [ComImport]
        [Guid("3050f1ff-98b5-11cf-bb82-00aa00bdce0b")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLElement : IE.IDispatch
        {
            #region IHTMLElement Properties

            /// <summary>
            /// Both the flags value and the attribute value are passed through without any checks.
            /// The value is marshaled as a VARIANT.
            /// </summary>
            [DispId(-2147417611)]
            void setAttribute(string strAttributeName, object AttributeValue, int flags);

            /// <summary>
            /// The result is a VARIANT converted to object, so callers must check its runtime type
            /// before they use it.
            /// </summary>
            [DispId(-2147417610)]
            object getAttribute(string strAttributeName, int flags);

            [DispId(-2147417609)]
            bool removeAttribute(string strAttributeName, int flags);

            [DispId(-2147417111)]
            string className { get; set; }

            [DispId(-2147417110)]
            string id { get; set; }

            [DispId(-2147417108)]
            string tagName { get; }

            [DispId(-2147418104)]
            IE.IHTMLElement parentElement { get; }

            [DispId(-2147418038)]
            IE.IHTMLStyle style { get; }

            /// <summary>
            /// These handler DispIds match the ones on IHTMLDocument2, so the same event name
            /// resolves to the same id on elements and on documents.
            /// </summary>
            [DispId(-2147412099)]
            object onhelp { get; set; }

            [DispId(-2147412104)]
            object onclick { get; set; }

            [DispId(-2147412103)]
            object ondblclick { get; set; }

            [DispId(-2147412107)]
            object onkeydown { get; set; }

            [DispId(-2147412106)]
            object onkeyup { get; set; }

            [DispId(-2147412105)]
            object onkeypress { get; set; }

            [DispId(-2147412111)]
            object onmouseout { get; set; }

            [DispId(-2147412112)]
            object onmouseover { get; set; }

            [DispId(-2147412108)]
            object onmousemove { get; set; }

            [DispId(-2147412110)]
            object onmousedown { get; set; }

            [DispId(-2147412109)]
            object onmouseup { get; set; }

            /// <summary>
            /// The document is typed as IDispatch. Casting it to IHTMLDocument2 or IHTMLDocument3
            /// runs a QueryInterface to get that interface.
            /// </summary>
            [DispId(-2147417094)]
            IE.IDispatch document { get; }

            [DispId(-2147418043)]
            string title { get; set; }

            [DispId(-2147413012)]
            string language { get; set; }

            [DispId(-2147412075)]
            object onselectstart { get; set; }

            #endregion

            #region IHTMLElement methods

            [DispId(-2147417093)]
            void scrollIntoView(object varargStart);

            [DispId(-2147417092)]
            bool contains(IE.IHTMLElement pChild);

            [DispId(-2147417088)]
            int sourceIndex { get; }

            [DispId(-2147417087)]
            object recordNumber { get; }

            [DispId(-2147413103)]
            string lang { get; set; }

            /// <summary>
            /// The offset values are measured relative to offsetParent. To get a position relative
            /// to the document, add up the values along the offsetParent chain. For example, an
            /// element with an offsetLeft of 10 inside a parent with an offsetLeft of 20 sits 30
            /// from the grandparent.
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

            [DispId(-2147417086)]
            string innerHTML { get; set; }

            [DispId(-2147417085)]
            string innerText { get; set; }

            /// <summary>
            /// Setting outerHTML replaces this element itself, so this wrapper no longer refers to
            /// the node that is now in the tree.
            /// </summary>
            [DispId(-2147417084)]
            string outerHTML { get; set; }

            [DispId(-2147417083)]
            string outerText { get; set; }

            /// <summary>
            /// The where argument is one of the DOM positions beforeBegin, afterBegin, beforeEnd or
            /// afterEnd, and the html is parsed before it is inserted at that position.
            /// </summary>
            [DispId(-2147417082)]
            void insertAdjacentHTML(string @where, string html);

            [DispId(-2147417081)]
            void insertAdjacentText(string @where, string text);

            [DispId(-2147417080)]
            IE.IHTMLElement parentTextEdit { get; }

            [DispId(-2147417078)]
            bool isTextEdit { get; }

            [DispId(-2147417079)]
            void click();

            [DispId(-2147417077)]
            IE.IHTMLFiltersCollection filters { get; }

            [DispId(-2147412077)]
            object ondragstart { get; set; }

            [DispId(-2147417076)]
            string toString();

            [DispId(-2147412091)]
            object onbeforeupdate { get; set; }

            [DispId(-2147412090)]
            object onafterupdate { get; set; }

            [DispId(-2147412074)]
            object onerrorupdate { get; set; }

            [DispId(-2147412094)]
            object onrowexit { get; set; }

            [DispId(-2147412093)]
            object onrowenter { get; set; }

            [DispId(-2147412072)]
            object ondatasetchanged { get; set; }

            [DispId(-2147412071)]
            object ondataavailable { get; set; }

            [DispId(-2147412070)]
            object ondatasetcomplete { get; set; }

            [DispId(-2147412069)]
            object onfilterchange { get; set; }

            /// <summary>
            /// children lists only the direct child elements. all on the next member lists every
            /// descendant element.
            /// </summary>
            [DispId(-2147417075)]
            IE.IHTMLElementCollection children { get; }

            [DispId(-2147417074)]
            IE.IHTMLElementCollection all { get; }

            #endregion
        }

        #endregion

        #endregion

        #endregion
    }
}

#pragma warning restore 1591
