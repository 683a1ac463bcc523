using PropertyCopyGenerators;
using Newtonsoft.Json;
using Fenvovia.Libs.Base.SqlOM;
using System.Linq;
using System.Security.Cryptography;
namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Copies between two existing instances; the copying for each TSource/TTarget pair is handed
    /// to PropertyCopyGeneratorQueue.
    /// </summary>
    public static class PropertyCopy
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>
        /// Utility method for copying properties from a source object to a target object.
        /// </summary>
        public static void Copy<TSource, TTarget>(TSource source, TTarget target)
            where TSource : class
            where TTarget : class
        {
            PropertyCopyGeneratorQueue<TSource, TTarget>.Copy(source, target);
        }
    }

    /// <summary>
    /// TTarget needs a public parameterless constructor (new()), because CopyFrom returns a newly
    /// created target rather than filling an existing one.
    /// </summary>
    public static class PropertyCopy<TTarget>
        where TTarget : class, new()
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        /// <summary>
        /// Utility method for copying properties from a source object to a new target object of the specified type.
        /// </summary>
        public static TTarget CopyFrom<TSource>(TSource source)
            where TSource : class
        {
            return PropertyCopyGeneratorQueue<TSource, TTarget>.CopyFrom(source);
        }
    }
}
