/*
 * Wraps the base app server so that failed single-method calls are written to the log before the
 * exception continues to the caller. It also adds a compatibility check against a version stored
 * on the server. The non-generic MethodGetSingle funnels into the generic one, so both share the
 * logging path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ZaldeMex.DesktopApp.Helpers;
using Newtonsoft.Json;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using EvriVex.Repositories;

namespace ZaldeMex.DesktopApp.Repositories
{
    public class ecAppServer : acAppServer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ecAppServer(string serviceURL, string appName, string db, string extras)
            : base(serviceURL, appName, db, extras)
        {

        }

        /// <summary>
        /// Because new hides the base method rather than overriding it, the logging applies only
        /// when the call is made through an ecAppServer-typed reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new ServerResponse<List<T>> MethodGetSingle<T>(string domain, string methodName,
            Dictionary<string, object> methodArgs, Cache.CacheType cacheType = Cache.CacheType.NoCache,
            int cacheExpires = 3600)
        {
            try
            {
                return base.MethodGetSingle<T>(domain, methodName, methodArgs, cacheType, cacheExpires);
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
                // throw; rethrows the same exception with its original stack trace after logging.
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public new ServerResponse<List<Dictionary<string, object>>> MethodGetSingle(string domain, string methodName,
            Dictionary<string, object> methodArgs, Cache.CacheType cacheType = Cache.CacheType.NoCache,
            int cacheExpires = 3600)
        {
            // Rows come back as name-to-value dictionaries, and the call goes through the generic
            // overload so that it gets the same logging.
            return this.MethodGetSingle<Dictionary<string, object>>(domain, methodName, methodArgs, cacheType, cacheExpires);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetCompatibility(long? currentVersion)
        {
            var vr = this.ArrayGetSingle<acParams>();
            // A response that is not "OK", or that holds no rows, counts as compatible.
            if (vr.Status == "OK" && vr.TResult.Count > 0)
            {
                // Takes acInteger from the first "ConnectorVersion" row, or null when no such row
                // exists.
                var connectorVersion = vr.TResult.Where(x => x.acKey == "ConnectorVersion").Select(x => x.acInteger).FirstOrDefault();

                if (connectorVersion.HasValue)
                {
                    try
                    {
                        var version = Convert.ToInt64(connectorVersion);
                        // For example, server version 5 against currentVersion 4 gives false,
                        // while 4 against 4 or 3 against 4 gives true. If currentVersion is null,
                        // the lifted comparison is false and the method returns true.
                        if (version > currentVersion)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    catch (FormatException ex)
                    {
                        // Each conversion failure is logged, written to the console with the
                        // offending value, and rethrown.
                        Logging.Log(ex);
                        Console.WriteLine("'{0}' is not in the correct format for a Int64 number.", connectorVersion);
                        throw;
                    }
                    catch (OverflowException ex)
                    {
                        Logging.Log(ex);
                        Console.WriteLine("'{0}' is outside the range of an Int64.", connectorVersion);
                        throw;
                    }
                    catch (ArgumentOutOfRangeException ex)
                    {
                        Logging.Log(ex);
                        Console.WriteLine("'{0}' is invalid Int64 number.", connectorVersion);
                        throw;
                    }
                }
                else return true;
            }
            return true;
        }

        #region public events

        /// <summary>
        /// This is a separate type from ecAppContext.DisconnectedEventArgs despite the same name;
        /// it holds one text message in Msg.
        /// </summary>
        public class DisconnectedEventArgs : EventArgs
        {
            private string _msg;

            public string Msg
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _msg; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _msg = value; }
            }
        }

        #endregion
    }
}
