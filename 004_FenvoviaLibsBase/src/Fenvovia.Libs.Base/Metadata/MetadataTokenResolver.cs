/*
 * Resolves metadata tokens into runtime type and field handles, always looking them up in the
 * first module of the assembly that declares this class.
 */
using System;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Metadata
{
	internal class MetadataTokenResolver
	{
		/// <summary>
		/// Set once when the class is initialised. It is internal and not readonly, so other code
		/// in the assembly can replace it. A token that is invalid in that module makes the lookups
		/// throw.
		/// </summary>
		internal static ModuleHandle moduleHandle = typeof(MetadataTokenResolver).Assembly.GetModules()[0].ModuleHandle;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle ResolveFieldHandle(int token)
		{
			return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataTokenResolver()
		{
		}
	}
}
