using System.Runtime.CompilerServices;
using EvriVex.Helpers.Classic;
using EvriVex.Repositories;

namespace EvriVex.Site
{
    /// <summary>
    /// The site's application context: each session gets its own application server under the key acAppContext reads.
    /// </summary>
    public class acSiteAppContext : acAppContext, IacAppContext
    {
        private string _serviceUrl;
        private string _appName;
        private string _dbName;
        private string _extras;
        private string _sessionKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public acSiteAppContext(string serviceURL, string appName, string dbName, string extras)
            : base(serviceURL, appName, dbName, extras)
        {
            _serviceUrl = serviceURL;
            _appName = appName;
            _dbName = dbName;
            _extras = extras;
            _sessionKey = Encode.ToMD5(_serviceUrl + _appName + _dbName + _extras);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void RegisterServices()
        {
            var appserver = GetAppServer;
            var membership = GetMembership;
        }

        public new acSiteAppServer GetAppServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (acDualContext.Current.Session[_sessionKey + "GetAppServer"] == null)
                {
                    acDualContext.Current.Session[_sessionKey + "GetAppServer"] = new acSiteAppServer(_serviceUrl, _appName, _dbName, _extras);
                }
                return (acSiteAppServer)acDualContext.Current.Session[_sessionKey + "GetAppServer"];
            }
        }
    }
}
