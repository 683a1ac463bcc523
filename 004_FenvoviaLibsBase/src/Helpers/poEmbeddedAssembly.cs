/*
 * Loads assemblies from the embedded manifest resources of a given assembly and caches them in a
 * process-wide dictionary keyed by a caller-chosen file name. Load fills the cache and Get reads
 * it. Both lock on the same static object, so each name is loaded at most once, even under
 * concurrent calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poEmbeddedAssembly
    {
        #region Private Variables Declaration
        private static Dictionary<String, Assembly> poAssemblyDic;
        private static Object obj;
        #endregion

         #region Constructor Implemenation
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static poEmbeddedAssembly()
        {
            poAssemblyDic = null;
            obj = new Object();
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Load(Assembly curAsm, String embeddedResource, String fileName)
        {
            // Quick exit before locking. The check is repeated inside the lock because another
            // thread may add the name in between.
            if (Get(fileName) != null) return;

            lock (obj)
            {
                if (poAssemblyDic == null)
                {
                    poAssemblyDic = new Dictionary<string, Assembly>();
                }

                if (poAssemblyDic.ContainsKey(fileName)) return;

                Byte[] assemblyData = null;
                Assembly asm = null;

                // The resource read and assembly load run while the lock is held, so concurrent
                // loads of different names wait for each other.
                using (Stream stream = curAsm.GetManifestResourceStream(embeddedResource))
                {
                    if (stream == null)
                    {
                        throw new Exception(embeddedResource + " is not found in Embedded Resources.");
                    }
                    assemblyData = new Byte[stream.Length];
                    stream.Read(assemblyData, 0, assemblyData.Length);

                    try
                    {
                        // Add runs only after a successful load, so a failed load caches nothing
                        // and a later call tries again.
                        asm = Assembly.Load(assemblyData);
                        poAssemblyDic.Add(fileName, asm);
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }

            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Assembly Get(String fileName)
        {
            lock (obj)
            {
                // Returns null both before any load and for unknown names. Keys use the
                // dictionary's default ordinal, case-sensitive comparison.
                if (poAssemblyDic == null || poAssemblyDic.Count == 0)
                {
                    return null;
                }

               if (poAssemblyDic.ContainsKey(fileName))
                {
                    return poAssemblyDic[fileName];
                }

                return null;
            }
        }
    }
}
