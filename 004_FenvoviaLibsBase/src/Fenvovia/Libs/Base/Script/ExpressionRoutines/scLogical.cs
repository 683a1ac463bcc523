/*
 * Exposes a condition choice and two null tests as stateless script methods on a scScriptObject.
 */
namespace Fenvovia.Libs.Base.Script.ExpressionRoutines
{
	using System;
	using System.Runtime.CompilerServices;
	using Fenvovia.Libs.Base.Script.Engine;

	public class scLogical : scScriptObject
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public scLogical(String variable) : base(variable)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Object Iif(Boolean expr, Object var1, Object var2)
		{
			// Both values arrive already evaluated, so Iif only picks one: Iif(true, 1, 2) gives
			// 1.
			if (false == expr)
			{
				return var2;
			}
			return var1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean IsNull(Object val)
		{
			return poSys.IsNull(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Boolean IsNullOrEmpty(String val)
		{
			return String.IsNullOrEmpty(val);
		}
	}
}
