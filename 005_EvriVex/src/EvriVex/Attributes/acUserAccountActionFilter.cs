/*
 * For logged-in members, keeps a userAccountID in session and feeds it to the action's
 * userAccountID parameter. An id supplied with the request is stored and left in place. Otherwise,
 * the session value, seeded from the member's own account id, is injected. Anonymous requests are
 * not changed.
 */
using System.Web.Mvc;
using System.Runtime.CompilerServices;

namespace EvriVex.Attributes
{
    public class acUserAccountActionFilter : ActionFilterAttribute
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (Config.acConfig.AppContext<Repositories.acAppContext>().GetMembership.Member().IsLoggedIn)
            {
                object
                objisIdPresent;

                // The parameter is expected to be a string; a null or empty value counts as
                // absent.
                if (filterContext.ActionParameters.TryGetValue("userAccountID", out objisIdPresent) && !string.IsNullOrEmpty((string)objisIdPresent))
                {
                    Config.acConfig.AppContext<Repositories.acAppContext>().AddItem("userAccountID", objisIdPresent.ToString(), Repositories.acAppContext.StorageLevel.Session);
                    // Returning here keeps the incoming value for the action.
                    return;
                }

                // The session is seeded only once, so later requests without an id reuse the last
                // stored id, including one set by an earlier request.
                if (!Config.acConfig.AppContext<Repositories.acAppContext>().ContainsItem("userAccountID", Repositories.acAppContext.StorageLevel.Session))
                    Config.acConfig.AppContext<Repositories.acAppContext>().AddItem("userAccountID", Config.acConfig.AppContext<Repositories.acAppContext>().GetMembership.Member().Details.acUserAccountID, Repositories.acAppContext.StorageLevel.Session);

                // The dictionary indexer adds the key if the action's parameters did not already
                // hold it.
                filterContext.ActionParameters["userAccountID"] = Config.acConfig.AppContext<Repositories.acAppContext>().GetItem<string>("userAccountID", Repositories.acAppContext.StorageLevel.Session);
            }
        }
    }
}
