/*
 * Exposes string routines to scripts as methods of a scScriptObject, mostly direct calls on
 * System.String with the string passed first. Positions are zero-based, and a null val makes most
 * members throw, since they call an instance method on it.
 */
namespace Fenvovia.Libs.Base.Script.ExpressionRoutines
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Runtime.CompilerServices;
	using Fenvovia.Libs.Base.Script.Engine;

	public class scString : scScriptObject
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public scString(String variable) : base(variable)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 Ascii(String val)
		{
			// Characters outside ASCII encode as '?' (63), and only the first character counts:
			// Ascii("Ab") is 65. An empty string leaves no byte, so result[0] throws
			// IndexOutOfRangeException.
			byte[] result = System.Text.Encoding.ASCII.GetBytes(val);
			return result[0];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Char Char(Int32 ascii)
		{
			// The cast keeps the low 16 bits as a UTF-16 code unit: Char(65) is 'A'.
			return (Char)ascii;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 CharIndex(String val, String search)
		{
			// Returns -1 when search is absent; CharIndex("abc", "c") is 2.
			return val.IndexOf(search);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 CharIndex(String val, String search, Int32 start)
		{
			return val.IndexOf(search, start);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Concat(params String[] vals)
		{
			return String.Concat(vals);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean Contains(String val, String search)
		{
			return val.Contains(search);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean EndsWith(String val, String search)
		{
			return val.EndsWith(search);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Insert(String val1, Int32 start, String val2)
		{
			// Insert("abc", 1, "X") gives "aXbc".
			return val1.Insert(start, val2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 Len(String val)
		{
			return val.Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Lower(String val)
		{
			// ToLower and ToUpper use the current culture's casing rules.
			return val.ToLower();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Upper(String val)
		{
			return val.ToUpper();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String PadLeft(String val, Int32 len)
		{
			// When len is not greater than the current length the string comes back unchanged; the
			// fill defaults to a space, so PadLeft("7", 3) is "  7".
			return val.PadLeft(len);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String PadLeft(String val, Int32 len, Char fill)
		{
			return val.PadLeft(len, fill);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String PadRight(String val, Int32 len)
		{
			return val.PadRight(len);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String PadRight(String val, Int32 len, Char fill)
		{
			return val.PadRight(len, fill);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Remove(String val, Int32 start)
		{
			// Drops everything from start to the end: Remove("abcdef", 2) is "ab".
			return val.Remove(start);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Remove(String val, Int32 start, Int32 len)
		{
			return val.Remove(start, len);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Replace(String val, String oldstr, String newstr)
		{
			return val.Replace(oldstr, newstr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Reverse(String val)
		{
			char[] charArray = val.ToCharArray();
			// Reverses UTF-16 code units one by one: Reverse("abc") is "cba".
			Array.Reverse(charArray);
			return new String(charArray);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean StartsWith(String val, String search)
		{
			return val.StartsWith(search);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Substring(String val, Int32 start)
		{
			return val.Substring(start);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Substring(String val, Int32 start, Int32 len)
		{
			return val.Substring(start, len);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String ToStr(Object val)
		{
			// A null val throws NullReferenceException.
			return val.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public String Trim(String val)
		{
			return val.Trim();
		}
	}
}
