/*
 * Declares the COM Range interface, with calls sent through IDispatch by the DispId numbers, so
 * each id must match the server's. Cells, Columns and Rows each return another Range, which lets
 * callers chain steps such as UsedRange.Rows.Count.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// TypeIdentifier with this Guid makes the runtime treat this interface as the same type as any
	/// other declaration carrying that GUID.
	/// </summary>
	[ComImport]
	[Guid("00020846-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Range : IEnumerable
	{
		[DispId(238)]
		Range Cells { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(238)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(241)]
		Range Columns { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(241)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(118)]
		int Count { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(118)] get; }

		/// <summary>
		/// DispId 0 maps this indexer to the COM default member. It returns a dynamic VARIANT
		/// because a cell can hold any value type.
		/// </summary>
		[IndexerName("_Default")]
		[DispId(0)]
		dynamic this[[In][Optional][MarshalAs(UnmanagedType.Struct)] object RowIndex, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: Optional]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		[DispId(258)]
		Range Rows { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(258)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	}
}
