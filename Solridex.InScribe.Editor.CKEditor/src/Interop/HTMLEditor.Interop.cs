/*
 * Declares managed COM interop views of Internet Explorer's HTML engine interfaces. Through them,
 * managed code can read computed and current styles, walk and edit DOM nodes, attributes and text
 * nodes, work with ranges, and replay change records. None of the members has a body, so every
 * call goes straight to the COM object through the runtime's interop marshaller. For
 * IUnknown-based interfaces the marshaller binds by vtable slot in declaration order. Dual
 * interfaces bind by vtable slot for early-bound calls and by dispatch id for late-bound ones.
 * Each Guid must equal the interface id the engine answers QueryInterface with, or casting an
 * engine object to the interface throws InvalidCastException.
 */
using Solridex.InScribe.Editor.CKEditor;
using Solridex.InScribe.Editor.CKEditor.Interop;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Solridex.InScribe.Editor.CKEditor.Interop
{
	using System;

	public static partial class IE
	{
		/// <summary>
		/// The interface is IUnknown-based, so its method is reached by vtable slot alone, and
		/// adding or reordering members would shift the slots so that calls land on a different
		/// native function.
		/// </summary>
		[ComImport, Guid("3050F649-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IHTMLChangeLog : IE.IUnknown
		{
			/// <summary>
			/// PreserveSig returns the raw HRESULT as the int result instead of throwing, so the
			/// caller must check it. pbBuffer is caller-owned unmanaged memory of nBufferSize
			/// bytes, and the record length comes back through pnRecordLength.
			/// </summary>
			[PreserveSig]
			int GetNextChange([In] IntPtr pbBuffer, [In] int nBufferSize, [Out] out int pnRecordLength);
		}
		[ComImport, Guid("3050f6e0-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IHTMLChangePlayback : IE.IUnknown
		{
			/// <summary>
			/// fForward is a plain int standing in for a COM BOOL, so pass nonzero for true and 0
			/// for false. As with GetNextChange, the HRESULT comes back as the result rather than
			/// as an exception.
			/// </summary>
			[PreserveSig]
			int ExecChange([In] IntPtr pbBuffer, [In] int fForward);
		}
		/// <summary>
		/// Without PreserveSig, the marshaller turns a failing HRESULT from Notify into a
		/// COMException raised in the caller.
		/// </summary>
		[ComImport, Guid("3050F64A-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IHTMLChangeSink : IE.IUnknown
		{
			void Notify();
		}
		/// <summary>
		/// Each property carries a DispId, but the interface is IUnknown-based, so the ids play no
		/// part in binding. Each getter is its own vtable slot, in declaration order from bold
		/// through OL, with isEqual last, so this order must be kept exactly.
		/// </summary>
		[ComImport, Guid("3050F6C3-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IHTMLComputedStyle : IE.IUnknown
		{
			/// <summary>
			/// The bool getters use the COM interop default of a two-byte VARIANT_BOOL. Changing a
			/// type or adding MarshalAs would change how the engine's value is read.
			/// </summary>
			[DispId(1001)]
			bool bold
			{
				get;
			}

			[DispId(1002)]
			bool italic
			{
				get;
			}

			[DispId(1003)]
			bool underline
			{
				get;
			}

			[DispId(1004)]
			bool overline
			{
				get;
			}

			[DispId(1005)]
			bool strikeOut
			{
				get;
			}

			[DispId(1006)]
			bool subScript
			{
				get;
			}

			[DispId(1007)]
			bool superScript
			{
				get;
			}

			[DispId(1008)]
			bool explicitFace
			{
				get;
			}

			[DispId(1009)]
			int fontWeight
			{
				get;
			}

			[DispId(1010)]
			int fontSize
			{
				get;
			}

			/// <summary>
			/// Despite the name, this arrives as a 16-bit unsigned number, not as text.
			/// </summary>
			[DispId(1011)]
			ushort fontName
			{
				get;
			}

			[DispId(1012)]
			bool hasBgColor
			{
				get;
			}

			/// <summary>
			/// Both colours come back as raw 32-bit unsigned values with no conversion here, so
			/// decoding their channel layout is left to the caller.
			/// </summary>
			[DispId(1013)]
			uint textColor
			{
				get;
			}

			[DispId(1014)]
			uint backgroundColor
			{
				get;
			}

			[DispId(1015)]
			bool preFormatted
			{
				get;
			}

			[DispId(1016)]
			bool direction
			{
				get;
			}

			[DispId(1017)]
			bool blockDirection
			{
				get;
			}

			[DispId(1018)]
			bool OL
			{
				get;
			}

			/// <summary>
			/// With a void return and no PreserveSig, the hidden HRESULT becomes an exception on
			/// failure, and the comparison result arrives only through pfEqual.
			/// </summary>
			void isEqual([In] IE.IHTMLComputedStyle pComputedStyle, [Out] out bool pfEqual);
		}

		/// <summary>
		/// This is a dual interface. Early-bound C# calls go through the vtable, so member order
		/// must match the engine's; the DispIds serve late-bound IDispatch calls and must equal the
		/// engine's dispatch ids.
		/// </summary>
		[ComImport, Guid("3050f3db-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLCurrentStyle : IE.IDispatch
		{
			[DispId(-2147413022)]
			string position
			{
				get;
			}

			[DispId(-2147413042)]
			string styleFloat
			{
				get;
			}

			/// <summary>
			/// Properties typed object arrive as a VARIANT unpacked into whatever boxed type the
			/// engine chose, so callers must test the runtime type before casting rather than
			/// assume one.
			/// </summary>
			[DispId(-2147413110)]
			object color
			{
				get;
			}

			[DispId(-501)]
			object backgroundColor
			{
				get;
			}

			[DispId(-2147413094)]
			string fontFamily
			{
				get;
			}

			[DispId(-2147413088)]
			string fontStyle
			{
				get;
			}

			[DispId(-2147413087)]
			string fontVariant
			{
				get;
			}

			[DispId(-2147413085)]
			object fontWeight
			{
				get;
			}

			[DispId(-2147413093)]
			object fontSize
			{
				get;
			}

			[DispId(-2147413111)]
			string backgroundImage
			{
				get;
			}

			[DispId(-2147413079)]
			object backgroundPositionX
			{
				get;
			}

			[DispId(-2147413078)]
			object backgroundPositionY
			{
				get;
			}

			[DispId(-2147413068)]
			string backgroundRepeat
			{
				get;
			}

			[DispId(-2147413054)]
			object borderLeftColor
			{
				get;
			}

			[DispId(-2147413057)]
			object borderTopColor
			{
				get;
			}

			[DispId(-2147413056)]
			object borderRightColor
			{
				get;
			}

			[DispId(-2147413055)]
			object borderBottomColor
			{
				get;
			}

			[DispId(-2147413047)]
			string borderTopStyle
			{
				get;
			}

			[DispId(-2147413046)]
			string borderRightStyle
			{
				get;
			}

			[DispId(-2147413045)]
			string borderBottomStyle
			{
				get;
			}

			[DispId(-2147413044)]
			string borderLeftStyle
			{
				get;
			}

			[DispId(-2147413052)]
			object borderTopWidth
			{
				get;
			}

			[DispId(-2147413051)]
			object borderRightWidth
			{
				get;
			}

			[DispId(-2147413050)]
			object borderBottomWidth
			{
				get;
			}

			[DispId(-2147413049)]
			object borderLeftWidth
			{
				get;
			}

			[DispId(-2147418109)]
			object left
			{
				get;
			}

			[DispId(-2147418108)]
			object top
			{
				get;
			}

			[DispId(-2147418107)]
			object width
			{
				get;
			}

			[DispId(-2147418106)]
			object height
			{
				get;
			}

			[DispId(-2147413097)]
			object paddingLeft
			{
				get;
			}

			[DispId(-2147413100)]
			object paddingTop
			{
				get;
			}

			[DispId(-2147413099)]
			object paddingRight
			{
				get;
			}

			[DispId(-2147413098)]
			object paddingBottom
			{
				get;
			}

			[DispId(-2147418040)]
			string textAlign
			{
				get;
			}

			[DispId(-2147413077)]
			string textDecoration
			{
				get;
			}

			[DispId(-2147413041)]
			string display
			{
				get;
			}

			[DispId(-2147413032)]
			string visibility
			{
				get;
			}

			[DispId(-2147413021)]
			object zIndex
			{
				get;
			}

			[DispId(-2147413104)]
			object letterSpacing
			{
				get;
			}

			[DispId(-2147413106)]
			object lineHeight
			{
				get;
			}

			[DispId(-2147413105)]
			object textIndent
			{
				get;
			}

			[DispId(-2147413064)]
			object verticalAlign
			{
				get;
			}

			[DispId(-2147413067)]
			string backgroundAttachment
			{
				get;
			}

			[DispId(-2147413075)]
			object marginTop
			{
				get;
			}

			[DispId(-2147413074)]
			object marginRight
			{
				get;
			}

			[DispId(-2147413073)]
			object marginBottom
			{
				get;
			}

			[DispId(-2147413072)]
			object marginLeft
			{
				get;
			}

			[DispId(-2147413096)]
			string clear
			{
				get;
			}

			[DispId(-2147413040)]
			string listStyleType
			{
				get;
			}

			[DispId(-2147413039)]
			string listStylePosition
			{
				get;
			}

			[DispId(-2147413038)]
			string listStyleImage
			{
				get;
			}

			[DispId(-2147413019)]
			object clipTop
			{
				get;
			}

			[DispId(-2147413018)]
			object clipRight
			{
				get;
			}

			[DispId(-2147413017)]
			object clipBottom
			{
				get;
			}

			[DispId(-2147413016)]
			object clipLeft
			{
				get;
			}

			[DispId(-2147413102)]
			string overflow
			{
				get;
			}

			[DispId(-2147413035)]
			string pageBreakBefore
			{
				get;
			}

			[DispId(-2147413034)]
			string pageBreakAfter
			{
				get;
			}

			[DispId(-2147413010)]
			string cursor
			{
				get;
			}

			[DispId(-2147413014)]
			string tableLayout
			{
				get;
			}

			[DispId(-2147413028)]
			string borderCollapse
			{
				get;
			}

			/// <summary>
			/// Here direction is returned as text, unlike the bool direction of the computed-style
			/// interface above.
			/// </summary>
			[DispId(-2147412993)]
			string direction
			{
				get;
			}

			[DispId(-2147412997)]
			string behavior
			{
				get;
			}

			/// <summary>
			/// lFlags has a C# default of 0, which the caller's compiler inserts when the argument
			/// is omitted. The name crosses as a BSTR and the result is a boxed VARIANT. Its place
			/// between behavior and unicodeBidi is its vtable slot, so it must not be moved next to
			/// other methods.
			/// </summary>
			[DispId(-2147417610)]
			object getAttribute([In][MarshalAs(UnmanagedType.BStr)] string strAttributeName, [In] int lFlags = 0);

			[DispId(-2147412994)]
			string unicodeBidi
			{
				get;
			}

			[DispId(-2147418035)]
			object right
			{
				get;
			}

			[DispId(-2147418034)]
			object bottom
			{
				get;
			}

			[DispId(-2147412992)]
			string imeMode
			{
				get;
			}

			[DispId(-2147412991)]
			string rubyAlign
			{
				get;
			}

			[DispId(-2147412990)]
			string rubyPosition
			{
				get;
			}

			[DispId(-2147412989)]
			string rubyOverhang
			{
				get;
			}

			[DispId(-2147412980)]
			string textAutospace
			{
				get;
			}

			[DispId(-2147412979)]
			string lineBreak
			{
				get;
			}

			[DispId(-2147412978)]
			string wordBreak
			{
				get;
			}

			[DispId(-2147412977)]
			string textJustify
			{
				get;
			}

			[DispId(-2147412976)]
			string textJustifyTrim
			{
				get;
			}

			[DispId(-2147412975)]
			object textKashida
			{
				get;
			}

			[DispId(-2147412995)]
			string blockDirection
			{
				get;
			}

			[DispId(-2147412985)]
			object layoutGridChar
			{
				get;
			}

			[DispId(-2147412984)]
			object layoutGridLine
			{
				get;
			}

			[DispId(-2147412983)]
			string layoutGridMode
			{
				get;
			}

			[DispId(-2147412982)]
			string layoutGridType
			{
				get;
			}

			[DispId(-2147413048)]
			string borderStyle
			{
				get;
			}

			[DispId(-2147413058)]
			string borderColor
			{
				get;
			}

			[DispId(-2147413053)]
			string borderWidth
			{
				get;
			}

			[DispId(-2147413101)]
			string padding
			{
				get;
			}

			[DispId(-2147413076)]
			string margin
			{
				get;
			}

			[DispId(-2147412965)]
			string accelerator
			{
				get;
			}

			[DispId(-2147412973)]
			string overflowX
			{
				get;
			}

			[DispId(-2147412972)]
			string overflowY
			{
				get;
			}

			[DispId(-2147413108)]
			string textTransform
			{
				get;
			}
		}
		[ComImport, Guid("3050F4B0-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMAttribute : IE.IDispatch
		{
			[DispId(1000)]
			string nodeName
			{
				get;
			}

			/// <summary>
			/// nodeValue is writable; assigning it sends the boxed value back to the engine as a
			/// VARIANT, so the assigned type must be one the marshaller can convert.
			/// </summary>
			[DispId(1002)]
			object nodeValue
			{
				get;
				set;
			}

			[DispId(1001)]
			bool specified
			{
				get;
			}
		}
		/// <summary>
		/// Casting an engine attribute object to this view performs a fresh QueryInterface for this
		/// Guid. The view repeats node-style navigation and editing for the attribute itself.
		/// </summary>
		[ComImport, Guid("3050F810-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMAttribute2 : IE.IDispatch
		{
			[DispId(1003)]
			string name
			{
				get;
			}

			[DispId(1004)]
			string value
			{
				get;
				set;
			}

			[DispId(1005)]
			bool expando
			{
				get;
			}

			[DispId(1006)]
			int nodeType
			{
				get;
			}

			[DispId(1007)]
			IE.IHTMLDOMNode parentNode
			{
				get;
			}

			[DispId(1008)]
			object childNodes
			{
				get;
			}

			[DispId(1009)]
			IE.IHTMLDOMNode firstChild
			{
				get;
			}

			[DispId(1010)]
			IE.IHTMLDOMNode lastChild
			{
				get;
			}

			[DispId(1011)]
			IE.IHTMLDOMNode previousSibling
			{
				get;
			}

			[DispId(1012)]
			IE.IHTMLDOMNode nextSibling
			{
				get;
			}

			[DispId(1013)]
			IE.IDispatch attributes
			{
				get;
			}

			[DispId(1014)]
			IE.IDispatch ownerDocument
			{
				get;
			}

			/// <summary>
			/// refChild is Optional without a default, so a C# caller that omits it passes
			/// Type.Missing, which the marshaller sends as a VARIANT marking the argument as not
			/// supplied. MarshalAs Struct is what makes the object cross as a VARIANT at all.
			/// </summary>
			[DispId(1015)]
			IE.IHTMLDOMNode insertBefore([In] IE.IHTMLDOMNode newChild, [In][Optional][MarshalAs(UnmanagedType.Struct)] object refChild);

			[DispId(1016)]
			IE.IHTMLDOMNode replaceChild([In] IE.IHTMLDOMNode newChild, [In] IE.IHTMLDOMNode oldChild);

			[DispId(1017)]
			IE.IHTMLDOMNode removeChild([In] IE.IHTMLDOMNode oldChild);

			[DispId(1018)]
			IE.IHTMLDOMNode appendChild([In] IE.IHTMLDOMNode newChild);

			[DispId(1019)]
			bool hasChildNodes();

			/// <summary>
			/// Unlike the node interfaces, the clone is typed as the first attribute view rather
			/// than as a node, so reaching its node members requires another cast.
			/// </summary>
			[DispId(1020)]
			IE.IHTMLDOMAttribute cloneNode([In] bool fDeep);
		}
		[ComImport, Guid("30510468-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMAttribute3 : IE.IDispatch
		{
			/// <summary>
			/// nodeValue and value reappear here under new DispIds, so late-bound callers must use
			/// this interface's ids, not those of the earlier attribute views.
			/// </summary>
			[DispId(1153)]
			object nodeValue
			{
				get;
				set;
			}

			[DispId(1154)]
			string value
			{
				get;
				set;
			}

			[DispId(1150)]
			bool specified
			{
				get;
			}

			[DispId(1151)]
			IE.IHTMLElement2 ownerElement
			{
				get;
			}
		}
		/// <summary>
		/// specified is declared after normalize, and its vtable slot follows that declaration
		/// order, so it must stay after the methods.
		/// </summary>
		[ComImport, Guid("305106F9-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMAttribute4 : IE.IDispatch
		{
			[DispId(1159)]
			object nodeValue
			{
				get;
				set;
			}

			[DispId(1160)]
			string nodeName
			{
				get;
			}

			[DispId(1161)]
			string name
			{
				get;
			}

			[DispId(1162)]
			string value
			{
				get;
				set;
			}

			[DispId(1163)]
			IE.IHTMLDOMNode firstChild
			{
				get;
			}

			[DispId(1164)]
			IE.IHTMLDOMNode lastChild
			{
				get;
			}

			[DispId(1165)]
			object childNodes
			{
				get;
			}

			[DispId(1166)]
			bool hasAttributes();

			[DispId(1167)]
			bool hasChildNodes();

			[DispId(1170)]
			void normalize();

			[DispId(1171)]
			bool specified
			{
				get;
			}
		}
		/// <summary>
		/// DefaultMember names item for reflection-based and late-bound callers, matching DispId 0,
		/// the standard COM default-member id. DispId -4 on _newEnum is the standard enumerator id.
		/// Keep each index below length; nothing in the interface checks the range, so out-of-range
		/// behaviour is the engine's.
		/// </summary>
		[ComImport, Guid("3050F5AB-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual), DefaultMember("item")]
		public interface IHTMLDOMChildrenCollection : IE.IDispatch
		{
			[DispId(1500)]
			int length
			{
				get;
			}

			/// <summary>
			/// The enumerator comes back as a bare IE.IUnknown; turning it into something iterable
			/// is left to the caller.
			/// </summary>
			[DispId(-4)]
			IE.IUnknown _newEnum();

			[DispId(0)]
			IE.IDispatch item([In] int index);
		}
		[ComImport, Guid("30510791-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMChildrenCollection2 : IE.IDispatch
		{
			/// <summary>
			/// This item sits at DispId 1, not 0, so on this view it is not the dispatch default
			/// member.
			/// </summary>
			[DispId(1)]
			IE.IDispatch item([In] int index);
		}
		[ComImport, Guid("3050F5DA-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMNode : IE.IDispatch
		{
			[DispId(-2147417066)]
			int nodeType
			{
				get;
			}

			[DispId(-2147417065)]
			IE.IHTMLDOMNode parentNode
			{
				get;
			}

			/// <summary>
			/// hasChildNodes sits between properties because its vtable slot does; declaration
			/// order, not grouping by kind, must be kept.
			/// </summary>
			[DispId(-2147417064)]
			bool hasChildNodes();

			[DispId(-2147417063)]
			IE.IDispatch childNodes
			{
				get;
			}

			[DispId(-2147417062)]
			IE.IDispatch attributes
			{
				get;
			}

			[DispId(-2147417061)]
			IE.IHTMLDOMNode insertBefore([In] IE.IHTMLDOMNode newChild, [In][Optional][MarshalAs(UnmanagedType.Struct)] object refChild);

			[DispId(-2147417060)]
			IE.IHTMLDOMNode removeChild([In] IE.IHTMLDOMNode oldChild);

			[DispId(-2147417059)]
			IE.IHTMLDOMNode replaceChild([In] IE.IHTMLDOMNode newChild, [In] IE.IHTMLDOMNode oldChild);

			[DispId(-2147417051)]
			IE.IHTMLDOMNode cloneNode([In] bool deep);

			/// <summary>
			/// Optional together with DefaultParameterValue(false) means that a caller who omits
			/// deep passes false.
			/// </summary>
			[DispId(-2147417046)]
			IE.IHTMLDOMNode removeNode([In][Optional, DefaultParameterValue(false)] bool deep);

			/// <summary>
			/// Declaration order, not DispId order, fixes the vtable slots here: swapNode comes
			/// before replaceNode although its DispId is the larger. Do not sort these members by
			/// id.
			/// </summary>
			[DispId(-2147417044)]
			IE.IHTMLDOMNode swapNode([In] IE.IHTMLDOMNode otherNode);

			[DispId(-2147417045)]
			IE.IHTMLDOMNode replaceNode([In] IE.IHTMLDOMNode replacement);

			[DispId(-2147417039)]
			IE.IHTMLDOMNode appendChild([In] IE.IHTMLDOMNode newChild);

			[DispId(-2147417038)]
			string nodeName
			{
				get;
			}

			[DispId(-2147417037)]
			object nodeValue
			{
				get;
				set;
			}

			[DispId(-2147417036)]
			IE.IHTMLDOMNode firstChild
			{
				get;
			}

			[DispId(-2147417035)]
			IE.IHTMLDOMNode lastChild
			{
				get;
			}

			[DispId(-2147417034)]
			IE.IHTMLDOMNode previousSibling
			{
				get;
			}

			[DispId(-2147417033)]
			IE.IHTMLDOMNode nextSibling
			{
				get;
			}
		}
		[ComImport, Guid("3050F80B-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMNode2 : IE.IDispatch
		{
			/// <summary>
			/// ownerDocument is typed as plain IDispatch, so the caller must cast it to a document
			/// interface to use it early-bound.
			/// </summary>
			[DispId(-2147416999)]
			IE.IDispatch ownerDocument
			{
				get;
			}
		}
		[ComImport, Guid("305106E0-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMNode3 : IE.IDispatch
		{
			[DispId(-2147416992)]
			object prefix
			{
				get;
				set;
			}

			[DispId(-2147416994)]
			object localName
			{
				get;
			}

			[DispId(-2147416993)]
			object namespaceURI
			{
				get;
			}

			[DispId(-2147416985)]
			object textContent
			{
				get;
				set;
			}

			[DispId(-2147416991)]
			bool isEqualNode([In] IE.IHTMLDOMNode3 otherNode);

			/// <summary>
			/// The in/out VARIANT is passed by reference, so any value the engine writes back lands
			/// in the caller's variable.
			/// </summary>
			[DispId(-2147416990)]
			object lookupNamespaceURI([In][Out] ref object pvarPrefix);

			[DispId(-2147416989)]
			object lookupPrefix([In][Out] ref object pvarNamespaceURI);

			[DispId(-2147416988)]
			bool isDefaultNamespace([In][Out] ref object pvarNamespace);

			[DispId(-2147416844)]
			IE.IHTMLDOMNode appendChild([In] IE.IHTMLDOMNode newChild);

			[DispId(-2147416843)]
			IE.IHTMLDOMNode insertBefore([In] IE.IHTMLDOMNode newChild, [In][Optional][MarshalAs(UnmanagedType.Struct)] object refChild);

			[DispId(-2147416842)]
			IE.IHTMLDOMNode removeChild([In] IE.IHTMLDOMNode oldChild);

			[DispId(-2147416841)]
			IE.IHTMLDOMNode replaceChild([In] IE.IHTMLDOMNode newChild, [In] IE.IHTMLDOMNode oldChild);

			[DispId(-2147416987)]
			bool isSameNode([In] IE.IHTMLDOMNode3 otherNode);

			[DispId(-2147416986)]
			ushort compareDocumentPosition([In] IE.IHTMLDOMNode otherNode);

			[DispId(-2147416835)]
			bool isSupported([In][MarshalAs(UnmanagedType.BStr)] string feature, [In][Out][MarshalAs(UnmanagedType.Struct)] object version);
		}
		/// <summary>
		/// Each boundary is a container node plus an int offset. The setters take IE.IDispatch, so
		/// node objects from the engine can be passed to them directly.
		/// </summary>
		[ComImport, Guid("305104ae-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMRange : IE.IDispatch
		{
			[DispId(1001)]
			IE.IHTMLDOMNode startContainer
			{
				get;
			}

			[DispId(1002)]
			int startOffset
			{
				get;
			}

			[DispId(1003)]
			IE.IHTMLDOMNode endContainer
			{
				get;
			}

			[DispId(1004)]
			int endOffset
			{
				get;
			}

			[DispId(1005)]
			bool collapsed
			{
				get;
			}

			[DispId(1006)]
			IE.IHTMLDOMNode commonAncestorContainer
			{
				get;
			}

			/// <summary>
			/// The meaning and allowed bounds of offset are decided by the engine; the interface
			/// passes the int through unchanged.
			/// </summary>
			[DispId(1007)]
			void setStart([In] IE.IDispatch refNode, [In] int offset);

			[DispId(1008)]
			void setEnd([In] IE.IDispatch refNode, [In] int offset);

			[DispId(1009)]
			void setStartBefore([In] IE.IDispatch refNode);

			[DispId(1010)]
			void setStartAfter([In] IE.IDispatch refNode);

			[DispId(1011)]
			void setEndBefore([In] IE.IDispatch refNode);

			[DispId(1012)]
			void setEndAfter([In] IE.IDispatch refNode);

			[DispId(1013)]
			void collapse([In] bool toStart);

			[DispId(1014)]
			void selectNode([In] IE.IDispatch refNode);

			[DispId(1015)]
			void selectNodeContents([In] IE.IDispatch refNode);

			/// <summary>
			/// how crosses as a 16-bit short and sourceRange as the other range's dispatch object;
			/// the engine's int result is returned unchanged.
			/// </summary>
			[DispId(1016)]
			int compareBoundaryPoints([In] short how, [In] IE.IDispatch sourceRange);

			[DispId(1017)]
			void deleteContents();

			[DispId(1018)]
			IE.IDispatch extractContents();

			[DispId(1019)]
			IE.IDispatch cloneContents();

			[DispId(1020)]
			void insertNode([In] IE.IDispatch newNode);

			[DispId(1021)]
			void surroundContents([In] IE.IDispatch newParent);

			[DispId(1022)]
			IE.IHTMLDOMRange cloneRange();

			/// <summary>
			/// This COM method is lower-case toString and is distinct from Object.ToString. C# is
			/// case-sensitive, so calling ToString on the reference does not reach it.
			/// </summary>
			[DispId(1023)]
			string toString();

			[DispId(1024)]
			void Detach();

			/// <summary>
			/// Geometry comes back through the IE rect interfaces rather than as managed
			/// structures.
			/// </summary>
			[DispId(1025)]
			IE.IHTMLRectCollection getClientRects();

			[DispId(1026)]
			IE.IHTMLRect getBoundingClientRect();
		}
		[ComImport, Guid("3050F4B1-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMTextNode : IE.IDispatch
		{
			[DispId(1000)]
			string data
			{
				get;
				// Setting data sends a new BSTR to the engine, replacing the node's text.
				set;
			}

			[DispId(1001)]
			string toString();

			[DispId(1002)]
			int length
			{
				get;
			}

			/// <summary>
			/// splitText returns the new node as a generic IHTMLDOMNode, which must be cast back to
			/// a text-node view before calling text members on it.
			/// </summary>
			[DispId(1003)]
			IE.IHTMLDOMNode splitText(int offset);
		}
		/// <summary>
		/// The editing methods take int offsets and counts and apply no range checks here, so any
		/// bounds errors surface as COM exceptions or as whatever the engine does.
		/// </summary>
		[ComImport, Guid("3050F809-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
		public interface IHTMLDOMTextNode2 : IE.IDispatch
		{
			[DispId(1004)]
			string substringData(int offset, int Count);

			[DispId(1005)]
			void appendData(string bstrstring);

			[DispId(1006)]
			void insertData(int offset, string bstrstring);

			[DispId(1007)]
			void deleteData(int offset, int Count);

			[DispId(1008)]
			void replaceData(int offset, int Count, string bstrstring);
		}
	}
}
