using System;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    public partial class poTrace
    {
        private static readonly ConditionalWeakTable<Object[], IpoAppContext> logLinks = new ConditionalWeakTable<Object[], IpoAppContext>();

        /// <summary>
        /// Links an object method call's log entry (from poSys.WriteLogStart) to the calling context, so that its end is written with the context's user and machine.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LinklogObjectMethodCall(Object[] data, IpoAppContext appContext)
        {
            if ((data == null) || (appContext == null))
            {
                return;
            }
            lock (logLinks)
            {
                logLinks.Remove(data);
                logLinks.Add(data, appContext);
            }
        }

        /// <summary>
        /// The context linked to a log entry, or null.
        /// </summary>
        internal static IpoAppContext LinkedAppContext(Object[] data)
        {
            IpoAppContext appContext = null;
            if (data != null)
            {
                logLinks.TryGetValue(data, out appContext);
            }
            return appContext;
        }
    }
}
