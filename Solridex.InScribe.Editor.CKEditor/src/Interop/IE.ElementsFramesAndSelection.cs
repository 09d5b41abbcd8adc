/*
 * Declares COM interop interfaces for the Internet Explorer DOM, nested in the static IE class.
 * They cover elements, element collections, event objects, frames and iframes, popups, rectangles,
 * render style and selection, and none of them holds any logic; every call goes through the
 * runtime's COM interop. Types link to each other through return values: an element's
 * getClientRects yields an IHTMLRectCollection whose items are rectangles, getElementsByTagName
 * yields an IHTMLElementCollection, frame interfaces lead to a content window or document, and a
 * selection leads to ranges. Most interfaces are dual, so calls bind by vtable slot in declaration
 * order; IHTMLElement4 is dispatch-only and binds by DispId.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
    /// <summary>
    /// Used to access and edit the Internet Explorer DOM
    /// </summary>
    public static partial class IE
    {
        /// <summary>
        /// Because this interface is dual, the runtime maps members to native vtable slots in the
        /// order they are declared, with a property's getter and setter each taking a slot.
        /// Reordering, inserting or removing a member shifts every later slot and makes calls land
        /// on the wrong native method.
        /// </summary>
        [Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
        public interface IHTMLElement2 : IDispatch
        {
            [DispId(-2147417073)]
            string scopeName { get; }

            /// <summary>
            /// The default of true only applies when a C# caller omits the argument. Each capture
            /// set here is meant to be ended with releaseCapture below.
            /// </summary>
            [DispId(-2147417072)]
            void setCapture([In] bool containerCapture = true);

            [DispId(-2147417071)]
            void releaseCapture();

            [DispId(-2147412066)]
            object onlosecapture { get; set; }

            [DispId(-2147417070)]
            string componentFromPoint(int x, int y);

            /// <summary>
            /// MarshalAs Struct sends the argument as a VARIANT, so any boxed value the native side
            /// accepts can be passed.
            /// </summary>
            [DispId(-2147417069)]
            void doScroll([In, MarshalAs(UnmanagedType.Struct)] object component);

            [DispId(-2147412081)]
            object onscroll { get; set; }

            [DispId(-2147412063)]
            object ondrag { get; set; }

            [DispId(-2147412062)]
            object ondragend { get; set; }

            [DispId(-2147412061)]
            object ondragenter { get; set; }

            [DispId(-2147412060)]
            object ondragover { get; set; }

            [DispId(-2147412059)]
            object ondragleave { get; set; }

            [DispId(-2147412058)]
            object ondrop { get; set; }

            [DispId(-2147412054)]
            object onbeforecut { get; set; }

            [DispId(-2147412057)]
            object oncut { get; set; }

            [DispId(-2147412053)]
            object onbeforecopy { get; set; }

            [DispId(-2147412056)]
            object oncopy { get; set; }

            [DispId(-2147412052)]
            object onbeforepaste { get; set; }

            [DispId(-2147412055)]
            object onpaste { get; set; }

            /// <summary>
            /// currentStyle is read-only and typed to the computed-style interface, while
            /// runtimeStyle further down returns a settable IHTMLStyle.
            /// </summary>
            [DispId(-2147417105)]
            IHTMLCurrentStyle currentStyle { get; }

            [DispId(-2147412065)]
            object onpropertychange { get; set; }

            /// <summary>
            /// Returns the rectangle collection declared later in this class; read its length and
            /// fetch each rectangle through its item method.
            /// </summary>
            [DispId(-2147417068)]
            IHTMLRectCollection getClientRects();

            [DispId(-2147417067)]
            IHTMLRect getBoundingClientRect();

            /// <summary>
            /// setExpression, getExpression and removeExpression all key on the same property name,
            /// so removal needs exactly the propname used when setting.
            /// </summary>
            [DispId(-2147417608)]
            void setExpression(string propname, string expression, string language = "");

            [DispId(-2147417607)]
            object getExpression(string propname);

            [DispId(-2147417606)]
            bool removeExpression(string propname);

            /// <summary>
            /// Declared as short, so only values from -32768 to 32767 can be read or written
            /// through this property.
            /// </summary>
            [DispId(-2147418097)]
            short tabIndex { get; set; }

            [DispId(-2147416112)]
            void focus();

            [DispId(-2147416107)]
            string accessKey { get; set; }

            [DispId(-2147412097)]
            object onblur { get; set; }

            [DispId(-2147412098)]
            object onfocus { get; set; }

            [DispId(-2147412076)]
            object onresize { get; set; }

            [DispId(-2147416110)]
            void blur();

            [DispId(-2147416095)]
            void addFilter([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);

            [DispId(-2147416094)]
            void removeFilter([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);

            [DispId(-2147416093)]
            int clientHeight { get; }

            [DispId(-2147416092)]
            int clientWidth { get; }

            [DispId(-2147416091)]
            int clientTop { get; }

            [DispId(-2147416090)]
            int clientLeft { get; }

            /// <summary>
            /// The handler is marshalled as an IDispatch, so it must be a COM-visible object. Keep
            /// a reference to it, because detachEvent needs the same object and event name to undo
            /// the attach.
            /// </summary>
            [DispId(-2147417605)]
            bool attachEvent([In] string @event, [In, MarshalAs(UnmanagedType.IDispatch)] object pdisp);

            [DispId(-2147417604)]
            void detachEvent([In] string @event, [In, MarshalAs(UnmanagedType.IDispatch)] object pdisp);

            /// <summary>
            /// Typed as object here, while IHTMLFrameBase2 declares the same DispId as a string.
            /// </summary>
            [DispId(-2147412996)]
            object readyState { get; }

            [DispId(-2147412087)]
            object onreadystatechange { get; set; }

            [DispId(-2147412050)]
            object onrowsdelete { get; set; }

            [DispId(-2147412049)]
            object onrowsinserted { get; set; }

            [DispId(-2147412048)]
            object oncellchange { get; set; }

            [DispId(-2147412995)]
            string dir { get; set; }

            /// <summary>
            /// Returns a bare IDispatch, so callers must query it for whatever range interface they
            /// need.
            /// </summary>
            [DispId(-2147417056)]
            IDispatch createControlRange();

            [DispId(-2147417055)]
            int scrollHeight { get; }

            [DispId(-2147417054)]
            int scrollWidth { get; }

            /// <summary>
            /// The maximum useful scrollTop is scrollHeight minus clientHeight; for a scrollHeight
            /// of 500 and a clientHeight of 200, scrollTop runs from 0 to 300.
            /// </summary>
            [DispId(-2147417053)]
            int scrollTop { get; set; }

            [DispId(-2147417052)]
            int scrollLeft { get; set; }

            [DispId(-2147417050)]
            void clearAttributes();

            [DispId(-2147417049)]
            void mergeAttributes(IHTMLElement mergeThis);

            [DispId(-2147412047)]
            object oncontextmenu { get; set; }

            /// <summary>
            /// The where string takes the DOM positions beforeBegin, afterBegin, beforeEnd or
            /// afterEnd, and the element is passed as a native interface pointer.
            /// </summary>
            [DispId(-2147417043)]
            IHTMLElement insertAdjacentElement([In] string @where, [In, MarshalAs(UnmanagedType.Interface)] IHTMLElement insertedElement);

            /// <summary>
            /// Argument order is the reverse of insertAdjacentElement: the element comes first and
            /// the position string second.
            /// </summary>
            [DispId(-2147417047)]
            IHTMLElement applyElement([In, MarshalAs(UnmanagedType.Interface)] IHTMLElement apply, [In] string @where);

            [DispId(-2147417042)]
            string getAdjacentText([In] string @where);

            [DispId(-2147417041)]
            string replaceAdjacentText([In] string @where, [In] string newText);

            [DispId(-2147417040)]
            bool canHaveChildren { get; }

            /// <summary>
            /// pvarFactory is passed in and out by reference as a VARIANT, so the caller must
            /// supply a variable, not a value.
            /// </summary>
            [DispId(-2147417032)]
            int addBehavior([In] string bstrUrl, [In, Out] ref object pvarFactory);

            /// <summary>
            /// Pass the int that addBehavior returned; removeBehavior reports through its bool
            /// whether a behavior was removed.
            /// </summary>
            [DispId(-2147417031)]
            bool removeBehavior([In] int cookie);

            [DispId(-2147417048)]
            IHTMLStyle runtimeStyle { get; }

            [DispId(-2147417030)]
            IDispatch behaviorUrns { get; }

            [DispId(-2147417029)]
            string tagUrn { get; set; }

            [DispId(-2147412043)]
            object onbeforeeditfocus { get; set; }

            [DispId(-2147417028)]
            int readyStateValue { get; }

            /// <summary>
            /// Results come back as the IHTMLElementCollection declared below, which offers item,
            /// tags and an enumerator.
            /// </summary>
            [DispId(-2147417027)]
            IHTMLElementCollection getElementsByTagName(string v);
        }

        /// <summary>
        /// Exposes events of IHTMLElement
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("3050F80F-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLElement4 : IE.IDispatch
        {
            /// <summary>
            /// This interface is declared dispatch-only, so calls go through IDispatch invocation
            /// by DispId and member order here does not matter.
            /// </summary>
            [DispId(-2147412036)]
            object onmousewheel { get; set; }

            [DispId(-2147417000)]
            void normalize();

            /// <summary>
            /// getAttributeNode, setAttributeNode and removeAttributeNode all exchange
            /// IHTMLDOMAttribute objects rather than strings, so attribute values are reached
            /// through the node.
            /// </summary>
            [DispId(-2147417003)]
            IE.IHTMLDOMAttribute getAttributeNode([In] string bstrName);

            [DispId(-2147417002)]
            IE.IHTMLDOMAttribute setAttributeNode([In] IE.IHTMLDOMAttribute pattr);

            [DispId(-2147417001)]
            IE.IHTMLDOMAttribute removeAttributeNode([In] IE.IHTMLDOMAttribute pattr);

            [DispId(-2147412022)]
            object onbeforeactivate { get; set; }

            [DispId(-2147412021)]
            object onfocusin { get; set; }

            [DispId(-2147412020)]
            object onfocusout { get; set; }
        }

        /// <summary>
        /// Represents a collection of HTML elements
        /// </summary>
        [ComImport, DefaultMember("item"), InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLElementCollection : IE.IDispatch
        {
            [DispId(1501)]
            string toString();

            [DispId(1500)]
            int length { get; set; }

            /// <summary>
            /// DispId -4 is the standard COM enumerator id; the enumerator comes back as a raw
            /// IUnknown rather than a .NET enumerator.
            /// </summary>
            [DispId(-4)]
            IE.IUnknown _newEnum { get; }

            /// <summary>
            /// DispId 0 is the default member, matching DefaultMember("item") on the interface.
            /// index is optional; when omitted, interop passes a missing-argument marker rather
            /// than null.
            /// </summary>
            [DispId(0)]
            IE.IDispatch item(object name, [Optional] object index);

            /// <summary>
            /// Returns a bare IDispatch holding the elements with the given tag name.
            /// </summary>
            [DispId(1502)]
            IE.IDispatch tags(object tagName);
        }

        /// <summary>
        /// Unlike IHTMLElementCollection, items here come back already typed, and indexes are plain
        /// ints.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("30510425-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLElementCollection4 : IE.IDispatch
        {
            [DispId(1150)]
            int length { get; }

            /// <summary>
            /// Valid indexes run from 0 to length minus 1; with length 3, item(2) is the last
            /// element.
            /// </summary>
            [DispId(1152)]
            IE.IHTMLElement2 item(int index);

            [DispId(1153)]
            IE.IHTMLElement2 namedItem(string name);
        }

        /// <summary>
        /// Describes one event as handed to a handler; it carries key modifiers, mouse positions
        /// and the elements involved.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050F32D-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLEventObj : IE.IDispatch
        {
            [DispId(1001)]
            IE.IHTMLElement srcElement { get; }

            [DispId(1002)]
            bool altKey { get; }

            [DispId(1003)]
            bool ctrlKey { get; }

            [DispId(1004)]
            bool shiftKey { get; }

            /// <summary>
            /// Setting returnValue to false asks the browser to cancel the event's default action.
            /// </summary>
            [DispId(1007)]
            object returnValue { get; set; }

            /// <summary>
            /// Setting cancelBubble to true stops the event from bubbling up to ancestor elements.
            /// </summary>
            [DispId(1008)]
            bool cancelBubble { get; set; }

            /// <summary>
            /// For mouse-over and mouse-out events, fromElement and toElement name the element the
            /// pointer left and the one it entered.
            /// </summary>
            [DispId(1009)]
            IE.IHTMLElement fromElement { get; }

            [DispId(1010)]
            IE.IHTMLElement toElement { get; }

            [DispId(1011)]
            int keyCode { get; set; }

            [DispId(1012)]
            int button { get; }

            [DispId(1013)]
            string type { get; }

            [DispId(1014)]
            string qualifier { get; }

            [DispId(1015)]
            int reason { get; }

            [DispId(1005)]
            int x { get; }

            [DispId(1006)]
            int y { get; }

            /// <summary>
            /// clientX and clientY are relative to the window's client area, offsetX and offsetY to
            /// the target element, and screenX and screenY to the screen.
            /// </summary>
            [DispId(1020)]
            int clientX { get; }

            [DispId(1021)]
            int clientY { get; }

            [DispId(1022)]
            int offsetX { get; }

            [DispId(1023)]
            int offsetY { get; }

            [DispId(1024)]
            int screenX { get; }

            [DispId(1025)]
            int screenY { get; }

            [DispId(1026)]
            IE.IDispatch srcFilter { get; }
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050F311-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLFrameBase : IE.IDispatch
        {
            [DispId(-2147415112)]
            string src { get; set; }

            [DispId(-2147418112)]
            string name { get; set; }

            [DispId(-2147415110)]
            object border { get; set; }

            [DispId(-2147415109)]
            string frameBorder { get; set; }

            [DispId(-2147415108)]
            object frameSpacing { get; set; }

            [DispId(-2147415107)]
            object marginWidth { get; set; }

            [DispId(-2147415106)]
            object marginHeight { get; set; }

            [DispId(-2147415105)]
            bool noResize { get; set; }

            [DispId(-2147415104)]
            string scrolling { get; set; }
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050F6DB-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLFrameBase2 : IE.IDispatch
        {
            /// <summary>
            /// contentWindow leads into the frame's own window, from which its document can be
            /// reached.
            /// </summary>
            [DispId(-2147415103)]
            IE.IHTMLWindow2 contentWindow { get; }

            [DispId(-2147412080)]
            object onload { get; set; }

            /// <summary>
            /// Uses the same DispId as IHTMLElement2.onreadystatechange; here readyState below is
            /// typed as a string.
            /// </summary>
            [DispId(-2147412087)]
            object onreadystatechange { get; set; }

            [DispId(-2147412996)]
            string readyState { get; }

            [DispId(-2147412906)]
            bool allowTransparency { get; set; }
        }

        /// <summary>
        /// Exposes the &lt;FRAME&gt; element
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050F313-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLFrameElement : IE.IDispatch
        {
            [DispId(-2147414111)]
            object borderColor { get; set; }
        }

        [ComImport, Guid("3050F7F5-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLFrameElement2 : IE.IDispatch
        {
            [DispId(-2147418106)]
            object height { get; set; }

            [DispId(-2147418107)]
            object width { get; set; }
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3051042D-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLFrameElement3 : IE.IDispatch
        {
            /// <summary>
            /// contentDocument comes back as a bare IDispatch, so callers must query it for a
            /// document interface.
            /// </summary>
            [DispId(-2147413992)]
            IE.IDispatch contentDocument { get; }

            [DispId(-2147413991)]
            string src { get; set; }

            [DispId(-2147413990)]
            string longDesc { get; set; }

            [DispId(-2147413989)]
            string frameBorder { get; set; }
        }

        /// <summary>
        /// Represents how IFrames are represented in the DOM
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("332c4426-26cb-11d0-b483-00c04fd90119")]
        public interface IHTMLFramesCollection2 : IE.IDispatch
        {
            /// <summary>
            /// pvarIndex is passed by reference as a VARIANT, so the caller must hold the index in
            /// an object variable; the result is an untyped object.
            /// </summary>
            [DispId(0)]
            object item([In, MarshalAs(UnmanagedType.Struct)] ref object pvarIndex);

            [DispId(1001)]
            int length { get; }
        }

        /// <summary>
        /// Provides access to the IFrame interface
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050F315-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLIFrameElement : IE.IDispatch
        {
            [DispId(-2147414111)]
            int vspace { get; set; }

            [DispId(-2147414110)]
            int hspace { get; set; }

            [DispId(-2147418039)]
            string align { get; set; }
        }

        /// <summary>
        /// height and width use the same DispIds as IHTMLFrameElement2 and are object-typed, so
        /// they accept numbers or strings.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050F4E6-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLIFrameElement2 : IE.IDispatch
        {
            [DispId(-2147418106)]
            object height { get; set; }

            [DispId(-2147418107)]
            object width { get; set; }
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("30510433-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLIFrameElement3 : IE.IDispatch
        {
            [DispId(-2147413992)]
            IDispatch contentDocument { get; }

            [DispId(-2147413991)]
            string src { get; set; }

            [DispId(-2147413990)]
            string longDesc { get; set; }

            [DispId(-2147413989)]
            string frameBorder { get; set; }
        }

        /// <summary>
        /// Represents an HTML popup window created by the createPopup method. 
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050F666-98B5-11CF-BB82-00AA00BDCE0B")]
        public interface IHTMLPopup : IE.IDispatch
        {
            /// <summary>
            /// x, y, w and h give the popup's position and size; pElement is a VARIANT passed by
            /// reference, so it must be a variable.
            /// </summary>
            [DispId(27001)]
            void show(int x, int y, int w, int h, ref object pElement);

            [DispId(27002)]
            void hide();

            [DispId(27003)]
            IE.IHTMLDocument document { get; }

            /// <summary>
            /// Reports whether the popup is currently shown, which lets callers avoid calling hide
            /// twice.
            /// </summary>
            [DispId(27004)]
            bool isOpen { get; }
        }

        /// <summary>
        /// Edges are in pixels, and size is derived from them: for left 10, right 110, top 20 and
        /// bottom 70, the width is 100 and the height is 50.
        /// </summary>
        [ComImport, Guid("3050f4a3-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLRect : IE.IDispatch
        {
            [DispId(1001)]
            int left { get; set; }

            [DispId(1002)]
            int top { get; set; }

            [DispId(1003)]
            int right { get; set; }

            [DispId(1004)]
            int bottom { get; set; }
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3050f4a4-98b5-11cf-bb82-00aa00bdce0b")]
        public interface IHTMLRectCollection : IE.IDispatch
        {
            [DispId(1500)]
            int length { get; }

            [DispId(-4)]
            IUnknown _newEnum { get; }

            /// <summary>
            /// The index goes by reference as a VARIANT; the returned object is untyped and has to
            /// be queried for IHTMLRect.
            /// </summary>
            [DispId(0)]
            object item([In, MarshalAs(UnmanagedType.Struct)] ref object pvarIndex);
        }

        /// <summary>
        /// Exposes the current render style of an HTML Element object, including the current font, color, and rendering modes.
        /// </summary>
        [ComImport, Guid("3050f6ae-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLRenderStyle : IE.IDispatch
        {
            /// <summary>
            /// The text styles here are strings, while the colors below are object-typed so they
            /// accept color names or numeric values.
            /// </summary>
            [DispId(-2147412946)]
            string textLineThroughStyle { get; set; }

            [DispId(-2147412945)]
            string textUnderlineStyle { get; set; }

            [DispId(-2147412944)]
            string textEffect { get; set; }

            [DispId(-2147412922)]
            object textColor { get; set; }

            [DispId(-2147412943)]
            object textBackgroundColor { get; set; }

            [DispId(-2147412923)]
            object textDecorationColor { get; set; }

            [DispId(-2147412942)]
            int renderingPriority { get; set; }

            [DispId(-2147412924)]
            string defaultTextSelection { get; set; }

            [DispId(-2147412921)]
            string textDecoration { get; set; }
        }

        /// <summary>
        /// Represents a selection of content within the DOM document. 
        /// </summary>
        [ComImport, Guid("305104B6-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLSelection : IE.IDispatch
        {
            /// <summary>
            /// The anchor is where the selection started and the focus is where it ends; each is a
            /// node plus an offset within that node.
            /// </summary>
            [DispId(1001)]
            IHTMLDOMNode anchorNode { get; }

            [DispId(1002)]
            int anchorOffset { get; }

            [DispId(1003)]
            IHTMLDOMNode focusNode { get; }

            [DispId(1004)]
            int focusOffset { get; }

            /// <summary>
            /// True when anchor and focus coincide, meaning the selection is a caret with no
            /// selected content.
            /// </summary>
            [DispId(1005)]
            bool isCollapsed { get; }

            /// <summary>
            /// Collapses the selection to a single point at the given offset inside parentNode;
            /// both arguments are passed as IDispatch.
            /// </summary>
            [DispId(1006)]
            void collapse([In, MarshalAs(UnmanagedType.IDispatch)] IDispatch parentNode, [In] int offfset);

            [DispId(1007)]
            void collapseToStart();

            [DispId(1008)]
            void collapseToEnd();

            [DispId(1009)]
            void selectAllChildren([In, MarshalAs(UnmanagedType.IDispatch)] IDispatch parentNode);

            [DispId(1010)]
            void deleteFromDocument();

            [DispId(1011)]
            int rangeCount { get; }

            /// <summary>
            /// Valid indexes run from 0 to rangeCount minus 1; with rangeCount 0 there is no range
            /// to fetch.
            /// </summary>
            [DispId(1012)]
            IHTMLDOMRange getRangeAt([In] int index);

            /// <summary>
            /// addRange and removeRange take the range as an IDispatch, so the IHTMLDOMRange from
            /// getRangeAt can be passed straight back.
            /// </summary>
            [DispId(1013)]
            void addRange([In, MarshalAs(UnmanagedType.IDispatch)] IDispatch range);

            [DispId(1014)]
            void removeRange([In, MarshalAs(UnmanagedType.IDispatch)] IDispatch range);

            [DispId(1015)]
            void removeAllRanges();

            [DispId(1016)]
            string toString();
        }

        /// <summary>
        /// This object is for VBScript support only! 
        /// </summary>
        [ComImport, Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLSelectionObject : IE.IDispatch
        {
            /// <summary>
            /// Returns an untyped IDispatch range that must be queried for a text or control range
            /// interface.
            /// </summary>
            [DispId(1001)]
            IDispatch createRange();

            /// <summary>
            /// empty only drops the selection and leaves the document untouched, whereas clear
            /// removes the selected content.
            /// </summary>
            [DispId(1002)]
            void empty();

            [DispId(1003)]
            void clear();

            /// <summary>
            /// Reports the kind of selection, such as none, text or control, as a string.
            /// </summary>
            [DispId(1004)]
            string type { get; }
        }
    }
}
