using System.Web.Mvc;
using EvriVex.Attributes;
using EvriVex.Bases;
using EvriVex.Config;
using EvriVex.Repositories;
using EvriVex.Security;

namespace EvriVex.Site.Controllers
{
    /// <summary>
    /// The member's pages: the global acAuthorize lets only a logged-in member in.
    /// </summary>
    public class HomeController : BaseController
    {
        private static acMembership Membership
        {
            get { return acConfig.AppContext<acAppContext>().GetMembership; }
        }

        public ActionResult Index()
        {
            return Content("Welcome, " + Server.HtmlEncode(Membership.Member().Username));
        }

        [acAuthorize(ResourceKey = "Invoices", OperationKey = "Delete")]
        public ActionResult Invoices()
        {
            return Content(Server.HtmlEncode(Membership.Member().Username) + " may delete invoices");
        }

        [acSessionRenewal(ForceReload = true)]
        public ActionResult Renew()
        {
            return Content("Session of " + Server.HtmlEncode(Membership.Member().Username) + " renewed until " + Membership.Member().AuthExpires.ToString("u"));
        }
    }
}
