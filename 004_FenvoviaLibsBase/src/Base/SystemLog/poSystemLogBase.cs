/*
 * Provides system-log operations (start, update, end, read) through an abstract base and two
 * concrete variants, a client one and a server one. The base stores the application context given
 * to Init, and every operation reads that context, so Init must run first or any call fails with a
 * NullReferenceException. The client variant reaches the "SystemLog" object through
 * CreateObjectProxy, and the server variant creates it with CreateObject. Both invoke the same
 * method names with the same argument arrays, so either can stand behind poSystemLogBase or
 * IpoSystemLog.
 */
using System;
using System.Data;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.SystemLog
{
    /// <summary>
    /// Base for System Log
    /// </summary>
    public abstract class poSystemLogBase : IpoAppContextInit, IpoSystemLog
    {
        /// <summary>
        /// AppContext
        /// </summary>
        public IpoAppContext AppContext { get; private set; }

        /// <summary>
        /// Initialize AppContext
        /// </summary>
        public void Init(IpoAppContext appContext)
        {
            // The context is held only here and can be replaced by a later Init call, since the
            // setter is private but Init is public.
            this.AppContext = appContext;
        }

        /// <summary>
        /// Start log
        /// </summary>
        public abstract void StartLog(string logID, string name, long totalRecs);

        /// <summary>
        /// End log
        /// </summary>
        public abstract void EndLog(string logID);

        /// <summary>
        /// Update log 
        /// </summary>
        public abstract void UpdateLog(string logID, long recNo, bool replace);

        /// <summary>
        /// Get log
        /// </summary>
        public abstract DataSet GetLog(string logID);
    }

    /// <summary>
    /// Client Implementation of Sytem Log
    /// </summary>
    public class poSystemLogBaseClient : poSystemLogBase
    {
        /// <summary>
        /// Start log
        /// </summary>
        public override void StartLog(string logID, string name, long totalRecs)
        {
            // A new proxy is created and disposed for each call, so no proxy is shared between
            // StartLog, UpdateLog and EndLog. The only thing that ties those calls to the same log
            // is the logID passed each time.
            using (var obj = this.AppContext.CreateObjectProxy("Fenvovia","SystemLog"))
            {
                // The arguments go by position in an object array, and totalRecs is boxed as a
                // long.
                obj.InvokeMethod("StartLog", new object[] { logID, name, totalRecs });
            }
        }

        /// <summary>
        /// End log
        /// </summary>
        public override void EndLog(string logID)
        {
            using (var obj = this.AppContext.CreateObjectProxy("Fenvovia","SystemLog"))
            {
                obj.InvokeMethod("EndLog", new object[] { logID });
            }
        }

        /// <summary>
        /// Update log 
        /// </summary>
        public override void UpdateLog(string logID, long recNo, bool replace)
        {
            using (var obj = this.AppContext.CreateObjectProxy("Fenvovia","SystemLog"))
            {
                obj.InvokeMethod("UpdateLog", new object[] { logID, recNo, replace });
            }
        }

        /// <summary>
        /// Get log
        /// </summary>
        public override DataSet GetLog(string logID)
        {
            using (var obj = this.AppContext.CreateObjectProxy("Fenvovia","SystemLog"))
            {
                // The return statement sits inside the using block, so the typed DataSet is
                // obtained before the proxy is disposed.
                return obj.InvokeMethod<DataSet>("GetLog", new object[] { logID });
            }
        }
    }

    /// <summary>
    /// Server implement of SystemLog
    /// </summary>
    public class poSystemLogBaseServer : poSystemLogBase
    {
        /// <summary>
        /// Start log
        /// </summary>
        public override void StartLog(string logID, string name, long totalRecs)
        {
            // Unlike the client variant, this creates the object directly through the context
            // rather than through a proxy. It is still disposed at the end of every call.
            using (var obj = this.AppContext.CreateObject("Fenvovia","SystemLog"))
            {
                obj.InvokeMethod("StartLog", new object[] { logID, name, totalRecs });
            }
        }

        /// <summary>
        /// End log
        /// </summary>
        public override void EndLog(string logID)
        {
            using (var obj = this.AppContext.CreateObject("Fenvovia","SystemLog"))
            {
                obj.InvokeMethod("EndLog", new object[] { logID });
            }
        }

        /// <summary>
        /// Update log 
        /// </summary>
        public override void UpdateLog(string logID, long recNo, bool replace)
        {
            using (var obj = this.AppContext.CreateObject("Fenvovia","SystemLog"))
            {
                obj.InvokeMethod("UpdateLog", new object[] { logID, recNo, replace });
            }
        }

        /// <summary>
        /// Get log
        /// </summary>
        public override DataSet GetLog(string logID)
        {
            using (var obj = this.AppContext.CreateObject("Fenvovia","SystemLog"))
            {
                // As in the client variant, the result is read before the object is disposed.
                return obj.InvokeMethod<DataSet>("GetLog", new object[] { logID });
            }
        }
    }
}
