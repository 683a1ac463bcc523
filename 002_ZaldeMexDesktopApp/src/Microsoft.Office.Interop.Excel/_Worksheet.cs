/*
 * Declares the worksheet COM interface for reading UsedRange, a Range whose Rows and Columns give
 * the sheet's used extent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport]
	[Guid("000208D8-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	public interface _Worksheet
	{
		[DispId(412)]
		Range UsedRange { [MethodImpl(MethodImplOptions.InternalCall)] [LCIDConversion(0)] [DispId(412)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	}
}
