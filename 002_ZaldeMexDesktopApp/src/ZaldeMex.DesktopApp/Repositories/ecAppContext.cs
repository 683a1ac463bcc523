/*
 * Holds the connection settings and hands out one ecAppServer per settings combination, cached in
 * the session store reached through acDualContext.Current. The constructor derives a session key
 * by hashing the four settings. GetAppServer creates the server on its first read under that key
 * and returns the cached one afterwards.
 */
using System;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Interfaces;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using EvriVex.Repositories;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base;

namespace ZaldeMex.DesktopApp.Repositories
{
    /// <summary>
    /// Το application context του fenvovia.
    /// </summary>
    public class ecAppContext : acAppContext, IacAppContext
    {
        private string _serviceUrl;
        private string _appName;
        private string _dbName;
        private string _extras;
        private string _sessionKey;

        #region public events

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
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ecAppContext(string serviceURL, string appName, string dbName, string extras)
            : base(serviceURL, appName, dbName, extras)
        {
            _serviceUrl = Consts.DefaultServiceUrl;
            _appName = Consts.DefaultAppName;
            _dbName = Consts.DefaultDbName;
            _extras = Consts.DefaultExtras;
            _sessionKey = System.Guid.NewGuid().ToString();

            _serviceUrl = serviceURL;
            _appName = appName;
            _dbName = dbName;
            _extras = extras;
            // The key is a hash of the concatenated settings, so two contexts built with the same
            // four values share one cached server.
            _sessionKey = Encode.ToMD5(_serviceUrl + _appName + _dbName + _extras);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterServices()
        {
            // Reading the properties runs their getters; for GetAppServer this creates and caches
            // the server ahead of its first use.
            var appserver = GetAppServer;
            var membership = GetMembership;
        }

        #region GetAppServer()

        public ecAppServer GetAppServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Null means there is no server yet for this key in the current session; the
                // "GetAppServer" suffix keeps this entry apart from other values stored under the
                // same key prefix.
                if (EvriVex.Repositories.acDualContext.Current.Session[_sessionKey + "GetAppServer"] == null)
                {
                    var obj = new ecAppServer(_serviceUrl, _appName, _dbName, _extras);
                    EvriVex.Repositories.acDualContext.Current.Session[_sessionKey + "GetAppServer"] = obj;
                }
                return (ecAppServer)EvriVex.Repositories.acDualContext.Current.Session[_sessionKey + "GetAppServer"];
            }
        }

        #endregion
    }
}
