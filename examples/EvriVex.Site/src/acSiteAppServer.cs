using System.Runtime.CompilerServices;
using EvriVex.Repositories;

namespace EvriVex.Site
{
    /// <summary>
    /// The site's client of the application server: acAppServer on the site's settings.
    /// </summary>
    public class acSiteAppServer : acAppServer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public acSiteAppServer(string serviceURL, string appName, string db, string extras)
            : base(serviceURL, appName, db, extras)
        {
        }
    }
}
