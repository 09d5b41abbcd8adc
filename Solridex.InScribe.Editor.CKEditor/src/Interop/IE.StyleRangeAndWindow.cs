/*
 * Declares COM interop interfaces that let managed code work with an HTML engine's object model:
 * read and change inline styles, move and edit text ranges, drive windows and frames, track markup
 * changes and draw highlight segments. Each interface is a ComImport declaration with a fixed
 * GUID. Casting a wrapped COM object to one of them queries that object for the GUID. Dual and
 * IUnknown-based interfaces are called through vtable slots, so member order fixes which slot each
 * call uses. The IDispatch-only metrics interface is called by DispId instead. Objects pass
 * between interfaces: a window yields its document, a range yields its parent element, and markup
 * and highlight calls return cookies, pointers and segments that later calls must receive
 * unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
#pragma warning disable

    public static partial class IE
    {
        /// <summary>
        /// An element's style object, declared dual, so the runtime binds each member by its
        /// position in declaration order and members must not be reordered. Properties typed object
        /// carry a VARIANT whose runtime type the engine chooses, either a string or a number, so
        /// test the type before converting it.
        /// </summary>
        [ComImport]
        [Guid("3050F25E-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLStyle : IE.IDispatch
        {
            [DispId(-2147413094)]
            string fontFamily { get; set; }

            [DispId(-2147413088)]
            string fontStyle { get; set; }

            [DispId(-2147413087)]
            string fontVariant { get; set; }

            [DispId(-2147413085)]
            string fontWeight { get; set; }

            [DispId(-2147413093)]
            object fontSize { get; set; }

            [DispId(-2147413071)]
            string font { get; set; }

            [DispId(-2147413110)]
            object color { get; set; }

            [DispId(-2147413080)]
            string background { get; set; }

            [DispId(-501)]
            object backgroundColor { get; set; }

            [DispId(-2147413111)]
            string backgroundImage { get; set; }

            [DispId(-2147413068)]
            string backgroundRepeat { get; set; }

            [DispId(-2147413067)]
            string backgroundAttachment { get; set; }

            [DispId(-2147413066)]
            string backgroundPosition { get; set; }

            [DispId(-2147413079)]
            object backgroundPositionX { get; set; }

            [DispId(-2147413078)]
            object backgroundPositionY { get; set; }

            [DispId(-2147413065)]
            object wordSpacing { get; set; }

            [DispId(-2147413104)]
            object letterSpacing { get; set; }

            [DispId(-2147413077)]
            string textDecoration { get; set; }

            [DispId(-2147413089)]
            bool textDecorationNone { get; set; }

            [DispId(-2147413091)]
            bool textDecorationUnderline { get; set; }

            [DispId(-2147413043)]
            bool textDecorationOverline { get; set; }

            [DispId(-2147413092)]
            bool textDecorationLineThrough { get; set; }

            [DispId(-2147413090)]
            bool textDecorationBlink { get; set; }

            [DispId(-2147413064)]
            object verticalAlign { get; set; }

            [DispId(-2147413108)]
            string textTransform { get; set; }

            [DispId(-2147418040)]
            string textAlign { get; set; }

            [DispId(-2147413105)]
            object textIndent { get; set; }

            [DispId(-2147413106)]
            object lineHeight { get; set; }

            [DispId(-2147413075)]
            object marginTop { get; set; }

            [DispId(-2147413074)]
            object marginRight { get; set; }

            [DispId(-2147413073)]
            object marginBottom { get; set; }

            [DispId(-2147413072)]
            object marginLeft { get; set; }

            [DispId(-2147413076)]
            string margin { get; set; }

            [DispId(-2147413100)]
            object paddingTop { get; set; }

            [DispId(-2147413099)]
            object paddingRight { get; set; }

            [DispId(-2147413098)]
            object paddingBottom { get; set; }

            [DispId(-2147413097)]
            object paddingLeft { get; set; }

            [DispId(-2147413101)]
            string padding { get; set; }

            [DispId(-2147413063)]
            string border { get; set; }

            [DispId(-2147413062)]
            string borderTop { get; set; }

            [DispId(-2147413061)]
            string borderRight { get; set; }

            [DispId(-2147413060)]
            string borderBottom { get; set; }

            [DispId(-2147413059)]
            string borderLeft { get; set; }

            [DispId(-2147413058)]
            string borderColor { get; set; }

            [DispId(-2147413057)]
            object borderTopColor { get; set; }

            [DispId(-2147413056)]
            object borderRightColor { get; set; }

            [DispId(-2147413055)]
            object borderBottomColor { get; set; }

            [DispId(-2147413054)]
            object borderLeftColor { get; set; }

            [DispId(-2147413053)]
            string borderWidth { get; set; }

            [DispId(-2147413052)]
            object borderTopWidth { get; set; }

            [DispId(-2147413051)]
            object borderRightWidth { get; set; }

            [DispId(-2147413050)]
            object borderBottomWidth { get; set; }

            [DispId(-2147413049)]
            object borderLeftWidth { get; set; }

            [DispId(-2147413048)]
            string borderStyle { get; set; }

            [DispId(-2147413047)]
            string borderTopStyle { get; set; }

            [DispId(-2147413046)]
            string borderRightStyle { get; set; }

            [DispId(-2147413045)]
            string borderBottomStyle { get; set; }

            [DispId(-2147413044)]
            string borderLeftStyle { get; set; }

            [DispId(-2147418107)]
            object width { get; set; }

            [DispId(-2147418106)]
            object height { get; set; }

            [DispId(-2147413042)]
            string styleFloat { get; set; }

            [DispId(-2147413096)]
            string clear { get; set; }

            [DispId(-2147413041)]
            string display { get; set; }

            [DispId(-2147413032)]
            string visibility { get; set; }

            [DispId(-2147413040)]
            string listStyleType { get; set; }

            [DispId(-2147413039)]
            string listStylePosition { get; set; }

            [DispId(-2147413038)]
            string listStyleImage { get; set; }

            [DispId(-2147413037)]
            string listStyle { get; set; }

            [DispId(-2147413036)]
            string whiteSpace { get; set; }

            [DispId(-2147418108)]
            object top { get; set; }

            [DispId(-2147418109)]
            object left { get; set; }

            /// <summary>
            /// Only a getter is declared here, so C# code cannot assign position through this
            /// interface.
            /// </summary>
            [DispId(-2147413022)]
            string position { get; }

            [DispId(-2147413021)]
            object zIndex { get; set; }

            [DispId(-2147413102)]
            string overflow { get; set; }

            [DispId(-2147413035)]
            string pageBreakBefore { get; set; }

            [DispId(-2147413034)]
            string pageBreakAfter { get; set; }

            /// <summary>
            /// The whole inline style as one text. Assigning it replaces every individual property
            /// at once, so set it before setting single properties, not after.
            /// </summary>
            [DispId(-2147413013)]
            string cssText { get; set; }

            /// <summary>
            /// The pixel group reads and writes int and the pos group float, both as plain numbers,
            /// unlike the VARIANT-typed top, left, width and height above.
            /// </summary>
            [DispId(-2147414112)]
            int pixelTop { get; set; }

            [DispId(-2147414111)]
            int pixelLeft { get; set; }

            [DispId(-2147414110)]
            int pixelWidth { get; set; }

            [DispId(-2147414109)]
            int pixelHeight { get; set; }

            [DispId(-2147414108)]
            float posTop { get; set; }

            [DispId(-2147414107)]
            float posLeft { get; set; }

            [DispId(-2147414106)]
            float posWidth { get; set; }

            [DispId(-2147414105)]
            float posHeight { get; set; }

            [DispId(-2147413010)]
            string cursor { get; set; }

            [DispId(-2147413020)]
            string clip { get; set; }

            [DispId(-2147413030)]
            string filter { get; set; }

            /// <summary>
            /// The flag defaults are C# optional parameters compiled into each call site when the
            /// caller omits them. Passing the argument explicitly overrides the default.
            /// </summary>
            [DispId(-2147417611)]
            void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);

            [DispId(-2147417610)]
            object getAttribute(string strAttributeName, int lFlags = 0);

            [DispId(-2147417609)]
            bool removeAttribute(string strAttributeName, int lFlags = 1);

            [DispId(-2147414104)]
            string toString();
        }

        /// <summary>
        /// A text range over the document, with a start point and an end point that can be moved,
        /// compared, selected and rewritten. Like the style interface it is dual, so vtable order
        /// matters, while the DispIds serve late-bound callers.
        /// </summary>
        [ComImport]
        [Guid("3050F220-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLTxtRange : IE.IDispatch
        {
            [DispId(1003)]
            string htmlText { get; }

            /// <summary>
            /// Assigning text replaces the range's contents with plain text. pasteHTML below does
            /// the same with markup.
            /// </summary>
            [DispId(1004)]
            string text { get; set; }

            [DispId(1006)]
            IHTMLElement parentElement();

            /// <summary>
            /// Returns a separate range at the same position. Moving the copy leaves this range
            /// where it was, so take a duplicate before trial moves.
            /// </summary>
            [DispId(1008)]
            IHTMLTxtRange duplicate();

            [DispId(1010)]
            bool inRange(IHTMLTxtRange range);

            [DispId(1011)]
            bool isEqual(IHTMLTxtRange range);

            [DispId(1012)]
            void scrollIntoView(bool start);

            /// <summary>
            /// collapse(true) shrinks the range to its start point and collapse(false) to its end
            /// point. The result is an empty range that move or expand can then grow.
            /// </summary>
            [DispId(1013)]
            void collapse(bool start);

            [DispId(1014)]
            bool expand(string Unit);

            /// <summary>
            /// move, moveStart and moveEnd take a unit name and a signed count. They return the
            /// count actually moved, which can be smaller than requested at the document edges, so
            /// compare it with the request to detect an edge.
            /// </summary>
            [DispId(1015)]
            int move(string Unit, int count);

            [DispId(1016)]
            int moveStart(string Unit, int count);

            [DispId(1017)]
            int moveEnd(string Unit, int count);

            [DispId(1024)]
            void select();

            [DispId(1026)]
            void pasteHTML(string html);

            [DispId(1001)]
            void moveToElementText(IHTMLElement element);

            /// <summary>
            /// The how string names which end of this range and which end of sourceRange take part,
            /// for example StartToEnd. compareEndPoints uses the same strings and returns a
            /// negative, zero or positive result.
            /// </summary>
            [DispId(1025)]
            void setEndPoint(string how, IHTMLTxtRange sourceRange);

            [DispId(1018)]
            int compareEndPoints(string how, IHTMLTxtRange sourceRange);

            /// <summary>
            /// On success the range moves onto the matched text. The count and flags defaults apply
            /// only when those arguments are omitted.
            /// </summary>
            [DispId(1019)]
            bool findText(string String, int count = 1073741823, int flags = 0);

            [DispId(1020)]
            void moveToPoint(int x, int y);

            /// <summary>
            /// getBookmark returns an opaque string meant only for moveToBookmark within the same
            /// document. Never parse it or build one by hand.
            /// </summary>
            [DispId(1021)]
            string getBookmark();

            [DispId(1009)]
            bool moveToBookmark(string Bookmark);

            /// <summary>
            /// These query an editing command scoped to this range. execCommand then runs it, with
            /// value passed as a VARIANT and showUI choosing whether the engine may show its own
            /// dialog.
            /// </summary>
            [DispId(1027)]
            bool queryCommandSupported(string cmdID);

            [DispId(1028)]
            bool queryCommandEnabled(string cmdID);

            [DispId(1029)]
            bool queryCommandState(string cmdID);

            [DispId(1030)]
            bool queryCommandIndeterm(string cmdID);

            [DispId(1031)]
            string queryCommandText(string cmdID);

            [DispId(1032)]
            object queryCommandValue(string cmdID);

            [DispId(1033)]
            bool execCommand(string cmdID, bool showUI, object value);

            [DispId(1034)]
            bool execCommandShowHelp(string cmdID);
        }

        /// <summary>
        /// A window or frame object covering navigation, timers, dialogs, scrolling, event handlers
        /// and access to the document. Being dual, its long member list must keep the native slot
        /// order.
        /// </summary>
        [ComImport]
        [Guid("332C4427-26CB-11D0-B483-00C04FD90119")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLWindow2 : IE.IDispatch
        {
            /// <summary>
            /// Indexes child frames. The index is a VARIANT passed by reference, so the caller
            /// needs a local object variable holding either a number or a name.
            /// </summary>
            [DispId(0)]
            object item(ref object pvarIndex);

            [DispId(1001)]
            int length { get; }

            [DispId(1100)]
            IDispatch frames { get; }

            [DispId(1101)]
            string defaultStatus { get; set; }

            [DispId(1102)]
            string status { get; set; }

            /// <summary>
            /// Schedules script text to run after msec milliseconds and returns an ID to pass to
            /// clearTimeout. language is a ref VARIANT, so it must be a variable. setInterval and
            /// clearInterval below follow the same pattern.
            /// </summary>
            [DispId(1172)]
            int setTimeout(string expression, int msec, ref object language);

            [DispId(1104)]
            void clearTimeout(int timerID);

            /// <summary>
            /// The optional message defaults are filled in at the call site, so alert() shows an
            /// empty message. prompt's second default is the literal text given in its attribute.
            /// </summary>
            [DispId(1105)]
            void alert([Optional, DefaultParameterValue("")] string message);

            [DispId(1110)]
            bool confirm([Optional, DefaultParameterValue("")] string message);

            [DispId(1111)]
            object prompt([Optional, DefaultParameterValue("")] string message, [Optional, DefaultParameterValue("undefined")] string defstr);

            [DispId(1125)]
            IDispatch Image { get; }

            [DispId(14)]
            IHTMLLocation location { get; }

            [DispId(2)]
            IOmHistory history { get; }

            [DispId(3)]
            void close();

            [DispId(4)]
            object opener { get; set; }

            [DispId(5)]
            IDispatch navigator { get; }

            [DispId(11)]
            string name { get; set; }

            /// <summary>
            /// parent, self, top and window all return this same interface, so code can walk up
            /// through nested frames. At the outermost window, parent and top lead back to the
            /// window itself.
            /// </summary>
            [DispId(12)]
            IHTMLWindow2 parent { get; }

            [DispId(13)]
            IHTMLWindow2 open([Optional, DefaultParameterValue("")] string url, [Optional, DefaultParameterValue("")] string name, [Optional, DefaultParameterValue("")] string features, [Optional, DefaultParameterValue(false)] bool replace);

            [DispId(20)]
            IHTMLWindow2 self { get; }

            [DispId(21)]
            IHTMLWindow2 top { get; }

            [DispId(22)]
            IHTMLWindow2 window { get; }

            [DispId(25)]
            void navigate(string url);

            /// <summary>
            /// Each handler property takes and returns a VARIANT. Assigning one replaces any
            /// earlier handler, whereas attachEvent on IHTMLWindow3 adds a handler alongside
            /// others.
            /// </summary>
            [DispId(-2147412098)]
            object onfocus { get; set; }

            [DispId(-2147412097)]
            object onblur { get; set; }

            [DispId(-2147412080)]
            object onload { get; set; }

            [DispId(-2147412073)]
            object onbeforeunload { get; set; }

            [DispId(-2147412079)]
            object onunload { get; set; }

            [DispId(-2147412099)]
            object onhelp { get; set; }

            [DispId(-2147412083)]
            object onerror { get; set; }

            [DispId(-2147412076)]
            object onresize { get; set; }

            [DispId(-2147412081)]
            object onscroll { get; set; }

            [DispId(1151)]
            IHTMLDocument2 document { get; }

            /// <summary>
            /// The @ prefix lets the C# keyword serve as the member name. The value describes the
            /// event currently being handled, so it is meaningful only inside a handler.
            /// </summary>
            [DispId(1152)]
            IHTMLEventObj @event { get; }

            [DispId(1153)]
            IUnknown _newEnum { get; }

            [DispId(1154)]
            object showModalDialog(string dialog, ref object varArgIn, ref object varOptions);

            [DispId(1155)]
            void showHelp(string helpURL, object helpArg, [Optional, DefaultParameterValue("")] string features);

            [DispId(1156)]
            IDispatch screen { get; }

            [DispId(1157)]
            IDispatch Option { get; }

            [DispId(1158)]
            void focus();

            [DispId(23)]
            bool closed { get; }

            [DispId(1159)]
            void blur();

            [DispId(1160)]
            void scroll(int x, int y);

            [DispId(1161)]
            IDispatch clientInformation { get; }

            [DispId(1173)]
            int setInterval(string expression, int msec, ref object language);

            [DispId(1163)]
            void clearInterval(int timerID);

            [DispId(1164)]
            object offscreenBuffering { get; set; }

            /// <summary>
            /// Runs code in the window's script context. When language is omitted, the string in
            /// the attribute is used.
            /// </summary>
            [DispId(1165)]
            object execScript(string code, [Optional, DefaultParameterValue("JScript")] string language);

            [DispId(1166)]
            string toString();

            /// <summary>
            /// scrollBy offsets from the current scroll position, while scrollTo and scroll place
            /// the document at absolute coordinates.
            /// </summary>
            [DispId(1167)]
            void scrollBy(int x, int y);

            [DispId(1168)]
            void scrollTo(int x, int y);

            /// <summary>
            /// moveTo, moveBy, resizeTo and resizeBy act on the window frame itself rather than on
            /// its content.
            /// </summary>
            [DispId(6)]
            void moveTo(int x, int y);

            [DispId(7)]
            void moveBy(int x, int y);

            [DispId(9)]
            void resizeTo(int x, int y);

            [DispId(8)]
            void resizeBy(int x, int y);

            [DispId(1169)]
            IDispatch external { get; }
        }

        /// <summary>
        /// Further window members, reached by casting an IHTMLWindow2, which queries the same COM
        /// object for this GUID.
        /// </summary>
        [ComImport]
        [Guid("3050F4AE-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLWindow3 : IE.IDispatch
        {
            [DispId(1170)]
            int screenLeft { get; }

            [DispId(1171)]
            int screenTop { get; }

            /// <summary>
            /// The handler is marshaled as an IDispatch pointer, so the engine calls it through
            /// IDispatch. To remove it, pass the same object and the same event name to
            /// detachEvent. The bool result reports whether the engine accepted the handler.
            /// </summary>
            [DispId(-2147417605)]
            bool attachEvent(string @event, [MarshalAs(UnmanagedType.IDispatch)] object pdisp);

            [DispId(-2147417604)]
            void detachEvent(string @event, [MarshalAs(UnmanagedType.IDispatch)] object pdisp);

            /// <summary>
            /// Unlike the IHTMLWindow2 version, expression is a VARIANT, so it can carry a script
            /// function object as well as a string. Both VARIANT arguments are by reference and
            /// need variables.
            /// </summary>
            [DispId(1103)]
            int setTimeout(ref object expression, int msec, ref object language);

            [DispId(1162)]
            int setInterval(ref object expression, int msec, ref object language);

            [DispId(1174)]
            void print();

            [DispId(-2147412046)]
            object onbeforeprint { get; set; }

            [DispId(-2147412045)]
            object onafterprint { get; set; }

            [DispId(1175)]
            IDispatch clipboardData { get; }

            /// <summary>
            /// Returns the new dialog's window, so the caller can drive the dialog while its own
            /// code keeps running. options is optional but still passed by reference.
            /// </summary>
            [DispId(1176)]
            IHTMLWindow2 showModelessDialog(string url, ref object varArgIn, [System.Runtime.InteropServices.Optional] ref object options);
        }

        /// <summary>
        /// frameElement gives the element hosting this window when the window lives in a frame.
        /// createPopup takes its argument by reference.
        /// </summary>
        [ComImport]
        [Guid("3050F6CF-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        public interface IHTMLWindow4 : IE.IDispatch
        {
            [DispId(1180)]
            IDispatch createPopup(ref object varArgIn);

            [DispId(1181)]
            IHTMLFrameBase frameElement { get; }
        }

        /// <summary>
        /// Declared IDispatch-only, so every call goes through Invoke by DispId. The DispIds must
        /// match the native ones, while member order has no effect. Obtained by casting a text
        /// range object.
        /// </summary>
        [ComImport]
        [Guid("3050F4A6-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IHTMLTextRangeMetrics2 : IE.IDispatch
        {
            /// <summary>
            /// getClientRects returns one rectangle per line box the range covers.
            /// getBoundingClientRect returns a single box enclosing them all.
            /// </summary>
            [DispId(1041)]
            IHTMLRectCollection getClientRects();

            [DispId(1042)]
            IHTMLRect getBoundingClientRect();
        }

        [ComImport]
        [Guid("3050F5F9-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IMarkupContainer : IE.IUnknown
        {
            void OwningDoc(out IHTMLDocument2 ppDoc);
        }

        /// <summary>
        /// Declared on IUnknown rather than on IMarkupContainer, so OwningDoc is repeated first to
        /// keep every later method in the slot that follows it. Removing it would shift every call
        /// here by one slot.
        /// </summary>
        [ComImport]
        [Guid("3050F648-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IMarkupContainer2 : IE.IUnknown
        {
            void OwningDoc(out IHTMLDocument2 ppDoc);

            void CreateChangeLog(IHTMLChangeSink pChangeSink, out IHTMLChangeLog ppChangeLog, int fForward, int fBackward);

            /// <summary>
            /// The cookie from RegisterForDirtyRange identifies one registration. Pass it to
            /// GetAndClearDirtyRange to read and reset the changed region, and to
            /// UnRegisterForDirtyRange when finished.
            /// </summary>
            void RegisterForDirtyRange(IHTMLChangeSink pChangeSink, out uint pdwCookie);

            void UnRegisterForDirtyRange(uint dwCookie);

            /// <summary>
            /// Both pointers are created by the caller. The call positions them around the changed
            /// region and then clears that region for the given cookie.
            /// </summary>
            void GetAndClearDirtyRange(uint dwCookie, IMarkupPointer pIPointerBegin, IMarkupPointer pIPointerEnd);

            /// <summary>
            /// PreserveSig returns the raw int as is instead of turning a failing result into an
            /// exception.
            /// </summary>
            [PreserveSig]
            int GetVersionNumber();

            void GetMasterElement(out IHTMLElement ppElementMaster);
        }

        /// <summary>
        /// Draws highlights between display pointers using a render style. The segment returned by
        /// AddSegment must be kept, because MoveSegmentToPointers and RemoveSegment identify the
        /// highlight only through it.
        /// </summary>
        [ComImport]
        [Guid("3050F606-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IHighlightRenderingServices : IE.IUnknown
        {
            void AddSegment(IDisplayPointer pDispPointerStart, IDisplayPointer pDispPointerEnd, IHTMLRenderStyle pIRenderStyle, out IHighlightSegment ppISegment);

            void MoveSegmentToPointers(IHighlightSegment pISegment, IDisplayPointer pDispPointerStart, IDisplayPointer pDispPointerEnd);

            void RemoveSegment(IHighlightSegment pISegment);
        }

        /// <summary>
        /// Read-only line metrics. The interface is IUnknown-based, so the five getters are reached
        /// by slot in the order declared.
        /// </summary>
        [ComImport]
        [Guid("3050F7E2-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface ILineInfo : IE.IUnknown
        {
            [DispId(1001)]
            int x { get; }

            [DispId(1002)]
            int baseLine { get; }

            [DispId(1003)]
            int textDescent { get; }

            [DispId(1004)]
            int textHeight { get; }

            [DispId(1005)]
            int lineDirection { get; }
        }

        /// <summary>
        /// GetPointers fills two caller-created markup pointers with the segment's current ends
        /// rather than returning new pointers.
        /// </summary>
        [ComImport]
        [Guid("3050F690-98B5-11CF-BB82-00AA00BDCE0B")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IHighlightSegment : IE.IUnknown
        {
            void GetPointers(IMarkupPointer pIStart, IMarkupPointer pIEnd);
        }

        /// <summary>
        /// A private dispatch interface declared on IUnknown, so each method is called by slot.
        /// This gives direct control over DISPPARAMS, the result VARIANT and the error pointers,
        /// which callers may pass as IntPtr.Zero.
        /// </summary>
        [ComImport]
        [Guid("00020400-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ILowLevelDispatch
        {
            [PreserveSig]
            int GetTypeInfoCount();

            void GetTypeInfo(int iTInfo, uint lcid, out ComTypes.ITypeInfo ppTInfo);

            /// <summary>
            /// rgDispId receives a single int, so only one name can be looked up per call and
            /// cNames must be 1.
            /// </summary>
            void GetIDsOfNames([MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] rgszNames, uint cNames, uint lcid, out int rgDispId);

            /// <summary>
            /// wFlags selects the kind of call, such as a method call or a property get or set. The
            /// result VARIANT comes back in pVarResult, which is passed by reference.
            /// </summary>
            void Invoke(int dispIdMember, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, uint lcid, ushort wFlags, ref ComTypes.DISPPARAMS pDispParams, [MarshalAs(UnmanagedType.Struct)] ref object pVarResult, IntPtr pExcepInfo, IntPtr pArgErr);
        }

        /// <summary>
        /// Extends the low-level dispatch interface with members that look up, call, delete and
        /// enumerate members by name, for objects whose members can change at run time.
        /// </summary>
        [ComImport]
        [Guid("A6EF9860-C720-11D0-9337-00A0C90DCAA9")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ILowLevelDispatchEx
        {
            [PreserveSig]
            int GetTypeInfoCount();

            void GetTypeInfo(int iTInfo, uint lcid, out ComTypes.ITypeInfo ppTInfo);

            void GetIDsOfNames([MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] rgszNames, uint cNames, uint lcid, out int rgDispId);

            /// <summary>
            /// Unlike the plain interface's Invoke, exception details come back in a managed
            /// EXCEPINFO passed by reference, so the caller must supply a variable for it.
            /// </summary>
            void Invoke(int dispIdMember, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, uint lcid, ushort wFlags, ref ComTypes.DISPPARAMS pDispParams, [MarshalAs(UnmanagedType.Struct)] ref object pVarResult, ref ComTypes.EXCEPINFO pExcepInfo, IntPtr[] pArgErr);

            /// <summary>
            /// grfdex flags control how the name is looked up. The resulting pid is what InvokeEx
            /// and the other by-ID members expect.
            /// </summary>
            void GetDispID([MarshalAs(UnmanagedType.BStr)] string bstrName, uint grfdex, out int pid);

            void InvokeEx(int id, uint lcid, ushort wFlags, ref ComTypes.DISPPARAMS pdp, [MarshalAs(UnmanagedType.Struct)] ref object pvarRes, IntPtr pei, [MarshalAs(UnmanagedType.IUnknown)] object pspCaller);

            void DeleteMemberByName([MarshalAs(UnmanagedType.BStr)] string bstrName, uint grfdex);

            void DeleteMemberByDispID(int id);

            void GetMemberProperties(int id, uint grfdexFetch, out uint pgrfdex);

            void GetMemberName(int id, out string pbstrName);

            /// <summary>
            /// PreserveSig keeps the raw result so an enumeration loop can see its end. Each call
            /// passes the last id and receives the next one in pid, and the loop stops when the
            /// result signals no further member, without an exception being raised.
            /// </summary>
            [PreserveSig]
            int GetNextDispID(uint grfdex, int id, ref int pid);

            void GetNameSpaceParent([MarshalAs(UnmanagedType.IUnknown)] out object ppunk);
        }
    }
#pragma warning restore
}
