/*
 * Cuts a string to at most maxLength characters, and passes null and empty strings back unchanged.
 */
using System;
using Fenvovia.Libs.Base;


namespace ZaldeMex.Libs.Base.Helpers
{
	public static class StringExt
	{
		[System.Diagnostics.DebuggerNonUserCode()]
		public static string Truncate(this string value, int maxLength)
		{
			if (String.IsNullOrEmpty(value)) return value;
			return value.Length <= maxLength ? value : value.Substring(0, maxLength);
		}
	}
}
