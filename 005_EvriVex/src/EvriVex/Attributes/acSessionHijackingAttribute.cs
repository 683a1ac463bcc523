/*
 * After each action runs, logs the member out when a specific cookie is missing. Actions on
 * Account routes and actions carrying AllowAnonymous are skipped.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Runtime.CompilerServices;

namespace EvriVex.Attributes
{
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class acSessionHijackingAttribute : ActionFilterAttribute
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnActionExecuted(ActionExecutedContext actionContext)
        {
            base.OnActionExecuted(actionContext);

            // Every route value is checked, not just the controller, so any value equal to
            // "Account" skips the check.
            if (actionContext.RouteData.Values.Values.Contains("Account"))
                return;

            foreach (var checkAttribute in actionContext.ActionDescriptor.GetCustomAttributes(true))
            {
                // Matching is by type name only, and inherited attributes are included by
                // GetCustomAttributes(true).
                if (checkAttribute.GetType().Name == "AllowAnonymousAttribute")
                {
                    return;
                }

            }

            if (HttpContext.Current.Request.Cookies["_atrf09ugjc"] == null)
                Config.acConfig.AppContext<Repositories.acAppContext>().GetMembership.Logout();
        }
    }
}
