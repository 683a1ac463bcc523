/*
 * Acts as an MVC authorization filter that decides access from the membership object held by the
 * app context and sends refused requests to Account actions. AuthorizeCore admits a logged-in
 * member. When both ResourceKey and OperationKey are set, it also requires a permission entry that
 * matches both. When it returns false, MVC calls HandleUnauthorizedRequest, which chooses the
 * Login, PasswordReset or NotAuthorized route from the login state and the forced-password-change
 * flag. Each method fetches the membership again on every call rather than caching it on the
 * attribute.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web;
using System.Runtime.CompilerServices;
using EvriVex.Security;

namespace EvriVex.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public class acAuthorizeAttribute : AuthorizeAttribute
    {
        string resourceKey;
        public string ResourceKey { [MethodImpl(MethodImplOptions.NoInlining)]  get { return resourceKey; } [MethodImpl(MethodImplOptions.NoInlining)] set { resourceKey = value; } }

        string operationKey;
        public string OperationKey { [MethodImpl(MethodImplOptions.NoInlining)] get { return operationKey; } [MethodImpl(MethodImplOptions.NoInlining)] set { operationKey = value; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {
            acMembership
                   MembershipContext = Config.acConfig.AppContext<Repositories.acAppContext>().GetMembership;

            // A logged-out member whose flag is 0 goes to Login; a flag other than 0 or 1 falls
            // through to NotAuthorized.
            if (MembershipContext.Member().IsLoggedIn == false && MembershipContext.Member().Details.acForcePasswordChange == 0)
            {
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary { { "Controller", "Account" }, { "Action", "Login" } });
            }
            else if (MembershipContext.Member().IsLoggedIn == false && MembershipContext.Member().Details.acForcePasswordChange == 1)
            {
                // The user id and forgot key travel as route values so the reset action can tell
                // which account to reset.
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary { { "Controller", "Account" }, { "Action", "PasswordReset" }, { "id", MembershipContext.Member().Details.poUserID }, { "forgotKey", MembershipContext.Member().Details.poForgotKey } });
            }
            else
            {
                // Reached when a logged-in member lacks the required permission, or when a
                // logged-out member has a flag other than 0 or 1.
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary { { "Controller", "Account" }, { "Action", "NotAuthorized" } });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool AuthorizeCore(HttpContextBase httpContext)
        {
            try
            {
                acMembership
                    MembershipContext = Config.acConfig.AppContext<Repositories.acAppContext>().GetMembership;

                bool isLoggedIn = MembershipContext.Member().IsLoggedIn;

                // If only one of the two keys is set, the permission check is skipped and any
                // logged-in member passes.
                if (isLoggedIn && ResourceKey != null && OperationKey != null)
                {
                    // Both strings must match exactly, using ordinal, case-sensitive comparison;
                    // one matching entry is enough.
                    return MembershipContext.Member().Permissions.Where(c => c.operation == OperationKey && c.resource == ResourceKey).Count() > 0;
                }

                return isLoggedIn;
            }
            catch
            {
            }

            // Any exception while reading membership is swallowed and treated as a denial.
            return false;
        }
    }
}
