using ZaldeMex.DesktopApp.Repositories;
using EvriVex.Repositories;
using System;
using System.Windows;
using EvriVex.Config;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp
{
    public class ecConfig : acConfig
    {
        /// <summary>
        /// Hides, not overrides, the base method, so calls made through acConfig do not reach this
        /// one.
        /// </summary>
        public static new void RegisterGlobalVars()
        {
            GetAppContext(Consts.baseServiceURL, Consts.applicationName, Consts.database, Consts.scheduledSplitLetters).RegisterServices();
            acConfig.RegisterGlobalVars(Consts.baseServiceURL, Consts.applicationName, Consts.licenseKey, Consts.scheduledSplitLetters);
        }

        /// <summary>
        /// Gets the AppContext instance of the current DualContext. 
        /// </summary>
        /// <param name="serviceURL">The base service URL for constructing the API service URL.</param>
        /// <param name="appName">A short unique name given to the service e.g. PACS.</param>
        /// <param name="extras">Extra information required by the service inside a string.</param>
        /// <returns></returns>
        public static ecAppContext GetAppContext(string serviceURL, string appName, string db, string extras)
        {
            // Created only once; later calls get the existing context and their arguments are
            // ignored.
            if (acDualContext.Current.Application["AppContext"] == null)
            {
                // The new instance is not kept here; the read below only finds it if construction
                // stores it under "AppContext", otherwise the cast yields null.
                new ecAppContext(serviceURL, appName, db, extras);
            }
            return (ecAppContext)acDualContext.Current.Application["AppContext"];
        }


        private static void appContext_Disconnected(ecAppContext sender, ecAppContext.DisconnectedEventArgs e)
        {
            ((ecAppContext)acDualContext.Current.Application["AppContext"]).DestroySession();
        }
    }
}
