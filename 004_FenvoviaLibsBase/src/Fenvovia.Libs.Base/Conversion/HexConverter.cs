/*
 * Converts bytes to uppercase hex text and back, two characters per byte; parse failures go to
 * ASError and return null.
 */
using Fenvovia.Libs.Base.Mail;
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace Fenvovia.Libs.Base.Conversion
{
	internal class HexConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ToHex(byte[] a)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (byte b in a)
			{
				// "X2" pads each byte to two uppercase digits, so 10 becomes "0A".
				stringBuilder.Append(b.ToString("X2"));
			}
			return stringBuilder.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] FromHex(string a)
		{
			int length = a.Length;
			byte[] array = null;
			// An empty string skips parsing and returns null, not an empty array.
			if (length > 0)
			{
				try
				{
					array = new byte[length / 2];
					for (int i = 0; i < length; i += 2)
					{
						// With an odd length, the last Substring throws, so the catch returns
						// null.
						array[i / 2] = Convert.ToByte(a.Substring(i, 2), 16);
					}
				}
				catch (Exception err)
				{
					ASError.ReportException(err);
					return null;
				}
			}
			return array;
		}
	}
}
