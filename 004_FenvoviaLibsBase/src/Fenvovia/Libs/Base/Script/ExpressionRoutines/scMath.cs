/*
 * Exposes math and numeric conversion routines to scripts as methods of a scScriptObject, each a
 * direct pass to System.Math or System.Convert. Overloads for Int32, Int64, Double and Decimal let
 * the argument type pick the arithmetic, so Decimal inputs to Ceiling and Floor stay exact. No
 * member keeps state between calls.
 */
namespace Fenvovia.Libs.Base.Script.ExpressionRoutines
{
	using System;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using Fenvovia.Libs.Base.Script.Engine;

	public class scMath : scScriptObject
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public scMath(String variable) : base(variable)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Abs(Double val)
		{
			return Math.Abs(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 Abs(Int32 val)
		{
			// Math.Abs throws OverflowException for Int32.MinValue, whose positive value does not
			// fit in Int32.
			return Math.Abs(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Acos(Double val)
		{
			return Math.Acos(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Asin(Double val)
		{
			return Math.Asin(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Atn(Double val)
		{
			return Math.Atan(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Atn2(Double y, Double x)
		{
			// The argument order is y then x, and the sign of each picks the quadrant: Atn2(1, -1)
			// is about 2.356.
			return Math.Atan2(y, x);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Ceiling(Double val)
		{
			return Math.Ceiling(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Decimal Ceiling(Decimal val)
		{
			return Math.Ceiling(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Cos(Double val)
		{
			return Math.Cos(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Exp(Double val)
		{
			return Math.Exp(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Floor(Double val)
		{
			return Math.Floor(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Decimal Floor(Decimal val)
		{
			return Math.Floor(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Log(Double val)
		{
			return Math.Log(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Log(Double val, Double newBase)
		{
			// A zero val gives negative infinity and a negative val gives NaN.
			return Math.Log(val, newBase);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Max(Double val1, Double val2)
		{
			// If either argument is NaN the result is NaN.
			return Math.Max(val1, val2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 Max(Int32 val1, Int32 val2)
		{
			return Math.Max(val1, val2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int64 Max(Int64 val1, Int64 val2)
		{
			return Math.Max(val1, val2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Min(Double val1, Double val2)
		{
			return Math.Min(val1, val2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 Min(Int32 val1, Int32 val2)
		{
			return Math.Min(val1, val2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int64 Min(Int64 val1, Int64 val2)
		{
			return Math.Min(val1, val2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Power(Double x, Double y)
		{
			return Math.Pow(x, y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Rnd()
		{
			// A new Random is built on each call, and NextDouble returns a value at least 0.0 and
			// below 1.0.
			Random rnd = new Random();
			return rnd.NextDouble();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 Round(Double val)
		{
			// Math.Round sends midpoints to the even neighbour before the cast to Int32, so
			// Round(2.5) is 2 and Round(3.5) is 4.
			return (Int32)(Math.Round(val, 0));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Round(Double val, Int32 precision)
		{
			// precision must be 0 to 15 or Math.Round throws ArgumentOutOfRangeException;
			// Round(1.2345, 2) gives 1.23.
			return Math.Round(val, precision);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Sin(Double val)
		{
			return Math.Sin(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Sqr(Double val)
		{
			return Math.Sqrt(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double Tan(Double val)
		{
			return Math.Tan(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Decimal ToDecimal(Object val)
		{
			// Convert returns zero for a null val, parses strings with the current culture, and
			// throws InvalidCastException or FormatException for values it cannot convert.
			return Convert.ToDecimal(val);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Double ToDouble(Object val)
		{
			return Convert.ToDouble(val);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Single ToFloat(Object val)
		{
			return Convert.ToSingle(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int32 ToInt(Object val)
		{
			// From a Double, Convert rounds to the nearest even value rather than truncating, so
			// ToInt(2.5) is 2 and ToInt(2.7) is 3; values outside the Int32 range throw
			// OverflowException.
			return Convert.ToInt32(val);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int64 ToLong(Object val)
		{
			return Convert.ToInt64(val);
		}
	}
}
