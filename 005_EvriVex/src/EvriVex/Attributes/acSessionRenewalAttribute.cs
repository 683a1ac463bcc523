/*
 * Before each action, refreshes the membership state, passing ForceReload, and logs the member out
 * when Refresh returns 909.
 */
using System;
using System.Web.Mvc;
using System.Runtime.CompilerServices;


namespace EvriVex.Attributes
{
    /// <summary>
    /// AllowMultiple means class-level and method-level uses each run their own refresh.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public class acSessionRenewalAttribute : ActionFilterAttribute
    {
        bool forceReload = false;
        public bool ForceReload { [MethodImpl(MethodImplOptions.NoInlining)] get { return forceReload; } [MethodImpl(MethodImplOptions.NoInlining)] set { forceReload = value; } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            int refreshResult = Config.acConfig.AppContext<Repositories.acAppContext>().GetMembership.Refresh(forceReload);
            // Any other result leaves the session untouched.
            if ( refreshResult == 909)
            {
                Config.acConfig.AppContext<Repositories.acAppContext>().GetMembership.Logout();
            }
        }
    }
}
