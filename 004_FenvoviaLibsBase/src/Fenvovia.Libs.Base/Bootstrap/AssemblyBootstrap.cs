/*
 * Internal class with an empty Initialize method and empty instance and static constructors. Each
 * is marked NoInlining, so the JIT keeps it a separate call rather than folding it into callers.
 */
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Bootstrap
{
	internal class AssemblyBootstrap
	{
		private static bool initialized;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AssemblyBootstrap()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static AssemblyBootstrap()
		{
		}
	}
}
