using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Fenvovia.Libs.Base;
using EvriVex.Config;

namespace EvriVex.Site
{
    /// <summary>
    /// The site (Global.asax): the library's filters and routes, the app context from appSettings, and per session
    /// its application server, membership, auto-login cookie and global vars.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            acFilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            acRouteConfig.RegisterIgnoreRoutes(RouteTable.Routes);
            acRouteConfig.RegisterDefaultRoutes(RouteTable.Routes);
            new acSiteAppContext(Setting("baseServiceURL", "http://localhost:7001/json/"), Setting("applicationName", "EvriVex"), Setting("database", "dev4SQL"), Setting("extras", "{}"));
        }

        // RegisterGlobalVars reads the session: it can't run in Application_Start.
        protected void Session_Start()
        {
            var context = acConfig.AppContext<acSiteAppContext>();
            context.RegisterServices();
            try
            {
                context.GetMembership.TryCookieLogin(true, true);
            }
            catch (poException)
            {
                // the cookie's user no longer signs in (password or username changed)
                context.GetAppServer.RemoveAutoLoginCookie();
            }
            acConfig.RegisterGlobalVars(Setting("baseServiceURL", "http://localhost:7001/json/"), Setting("applicationName", "EvriVex"), Setting("database", "dev4SQL"), Setting("extras", "{}"));
        }

        private static string Setting(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }
    }
}
