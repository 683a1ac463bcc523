using System.Linq;
using System.Web.Mvc;
using EvriVex.Attributes;
using EvriVex.Bases;
using EvriVex.Config;
using EvriVex.Repositories;
using EvriVex.Security;
using EvriVex.Site.Models;

namespace EvriVex.Site.Controllers
{
    /// <summary>
    /// Sign-in and the membership jobs. The example sends no mail: where a site mails a key or a link, it is shown.
    /// </summary>
    public class AccountController : BaseController
    {
        private static acMembership Membership
        {
            get { return acConfig.AppContext<acAppContext>().GetMembership; }
        }

        private ContentResult Answer(int status, string text)
        {
            Response.StatusCode = status;
            return Content(text);
        }

        private ContentResult Answer(string result, string done)
        {
            return result == "OK" ? Content(done) : Answer(400, "Refused: " + result);
        }

        [AllowAnonymous, HttpGet]
        public ActionResult Login()
        {
            return Content("Sign in: POST username, password and rememberMe to /Account/Login");
        }

        [AllowAnonymous, HttpPost, acSessionFixation]
        public ActionResult Login(string username, string password, bool rememberMe = false)
        {
            if (!Membership.Login(username, password, rememberMe))
                return Answer(401, "Wrong username or password");
            return RedirectToAction("Index", "Home");
        }

        [AllowAnonymous]
        public ActionResult Logout()
        {
            Membership.Logout();
            return RedirectToAction("Login");
        }

        [AllowAnonymous]
        public ActionResult NotAuthorized()
        {
            return Answer(403, Server.HtmlEncode(Membership.Member().Username) + " is not authorized");
        }

        [AllowAnonymous, HttpGet]
        public ActionResult PasswordReset(string id, string forgotKey)
        {
            return Content("New password: POST newPassword to /Account/PasswordReset/" + id + "?forgotKey=" + forgotKey, "text/plain");
        }

        [AllowAnonymous, HttpPost]
        public ActionResult PasswordReset(string id, string forgotKey, string newPassword)
        {
            return Answer(Membership.ForgotPasswordReset(id, forgotKey, newPassword), "Password reset");
        }

        [AllowAnonymous, HttpPost]
        public ActionResult Register(string username, string password)
        {
            return Answer(Membership.Register(username, password), "Registered " + Server.HtmlEncode(username) + "; confirmation key: " + Membership.ForgotKey);
        }

        [AllowAnonymous, HttpPost]
        public ActionResult Confirm(ConfirmModel model)
        {
            if (!ModelState.IsValid)
                return Answer(400, string.Join("; ", ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            return Answer(Membership.Confirm(model.Key, model.LastName, model.FirstName, model.PhoneNumber, model.CellNumber, model.Vat, model.AddressLine1, model.AddressLine2, model.PostCode, model.City, model.Region, model.CountryID), "Confirmed " + Server.HtmlEncode(Membership.Member().Username));
        }

        [AllowAnonymous, HttpPost]
        public ActionResult Validate(string pin)
        {
            return Answer(Membership.Validate(pin), "Validated " + Server.HtmlEncode(Membership.Member().Username));
        }

        [AllowAnonymous, HttpPost]
        public ActionResult ForgotPassword(string username)
        {
            string result = Membership.ForgotPassword(username);
            return Answer(result, "Reset link: /Account/PasswordReset/" + Membership.ForgotID + "?forgotKey=" + Membership.ForgotKey);
        }

        [HttpPost]
        public ActionResult ChangePassword(string oldPassword, string newPassword)
        {
            return Answer(Membership.ChangePassword(oldPassword, newPassword), "Password changed");
        }

        [HttpPost]
        public ActionResult ChangeUserName(string newUserName)
        {
            var result = Membership.ChangeUserName(Membership.Member().Username, newUserName);
            return Answer(result.Status == "OK" ? "OK" : result.Error, "Confirmation link: /Account/ConfirmChangeUserName?userid=" + Membership.Member().Details.poUserID + "&usernamechangeid=" + result.TResult);
        }

        [AllowAnonymous]
        public ActionResult ConfirmChangeUserName(string userid, string usernamechangeid)
        {
            var result = Membership.ConfirmChangeUserName(userid, usernamechangeid);
            return Answer(result.Status == "OK" ? "OK" : result.Error, "Username changed");
        }

        [acUserAccountActionFilter]
        public ActionResult ChangeActiveUserAccount(string userAccountID)
        {
            Membership.ChangeActiveUserAccount(userAccountID);
            return Content("Active account: " + Membership.Member().ActiveAccountDetails.acUserAccountID);
        }
    }
}
