using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using EvriVex.Attributes;
using EvriVex.Config;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using EvriVex.Repositories;
using Xunit;

namespace Enterprise.Tests.Part005
{
    // acAuthorizeAttribute as MVC runs it, over acAppContext/acMembership/acAppServer and a small local application server.
    public class AuthorizeAttributeTests : IDisposable
    {
        private class WebAppServer : acAppServer
        {
            public WebAppServer(string url) : base(url, "EvriVex", "test", "{}") { }
        }

        private class WebAppContext : acAppContext
        {
            public WebAppContext(string url) : base(url, "EvriVex", "test", "{}")
            {
                acDualContext.Current.Session[Encode.ToMD5(url + "EvriVex" + "test" + "{}") + "GetAppServer"] = new WebAppServer(url);
            }
        }

        private class InvoicesController : Controller
        {
            public ActionResult Delete() { return null; }

            [AllowAnonymous]
            public ActionResult Login() { return null; }
        }

        private readonly HttpListener listener = new HttpListener();

        public AuthorizeAttributeTests()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/json/";
            free.Stop();
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();

            acDualContext.Current.Session.Destroy();
            new WebAppContext(url);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                var response = new ServerResponse<object>() { Status = "OK" };
                try
                {
                    var args = JSON.FromJSON<Dictionary<string, object>>(new StreamReader(context.Request.InputStream).ReadToEnd());
                    response.TResult = Answer(context.Request.Url.Segments.Last(), args);
                }
                catch (Exception e)
                {
                    response = new ServerResponse<object>() { Status = "ERROR", Error = "999 " + e.Message };
                }
                byte[] body = Encoding.UTF8.GetBytes(JSON.ToJSON(response));
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static object Answer(string method, Dictionary<string, object> args)
        {
            switch (method)
            {
                case "login":
                    string username = (string)args["username"];
                    return new AuthObject() { guest = username == "guest" ? 1 : 0, username = username, cookie = "token-" + username, created = DateTime.UtcNow, expired = DateTime.UtcNow.AddHours(1) };
                case "getServerVersion":
                    return new DateTime(2020, 1, 1);
                case "acAUsers_LoadDetails":
                    return new Dictionary<string, object>() { { "acAUsers", new[] { new UserDetails() { poUserID = "u1", poUsername = (string)args["username"], acUserAccountID = "a1" } } } };
                case "acPermissions_LoadPermissions":
                    return new Dictionary<string, object>() { { "acPermissions", new[] { new UserPermissions() { resource = "Invoices", operation = "Read" } } } };
            }
            throw new NotSupportedException(method);
        }

        private static ActionResult Authorize(acAuthorizeAttribute attribute, string action)
        {
            var http = new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://localhost/Invoices/" + action, ""), new HttpResponse(TextWriter.Null)));
            var controller = new InvoicesController();
            var descriptor = new ReflectedActionDescriptor(typeof(InvoicesController).GetMethod(action), action, new ReflectedControllerDescriptor(typeof(InvoicesController)));
            var context = new AuthorizationContext(new ControllerContext(http, new RouteData(), controller), descriptor);

            attribute.OnAuthorization(context);
            return context.Result;
        }

        private static void AssertRedirect(string action, ActionResult result)
        {
            var redirect = Assert.IsType<RedirectToRouteResult>(result);
            Assert.Equal("Account", redirect.RouteValues["Controller"]);
            Assert.Equal(action, redirect.RouteValues["Action"]);
        }

        [Fact]
        public void LoggedOutMemberIsSentToLogin()
        {
            AssertRedirect("Login", Authorize(new acAuthorizeAttribute(), "Delete"));
        }

        [Fact]
        public void AnonymousActionLetsLoggedOutMemberThrough()
        {
            Assert.Null(Authorize(new acAuthorizeAttribute(), "Login"));
        }

        [Fact]
        public void MemberWithoutThePermissionIsSentToNotAuthorized()
        {
            Assert.True(acConfig.AppContext<acAppContext>().GetMembership.Login("maria", "secret", false));

            AssertRedirect("NotAuthorized", Authorize(new acAuthorizeAttribute() { ResourceKey = "Invoices", OperationKey = "Delete" }, "Delete"));
        }

        [Fact]
        public void MemberWithThePermissionPasses()
        {
            Assert.True(acConfig.AppContext<acAppContext>().GetMembership.Login("maria", "secret", false));

            Assert.Null(Authorize(new acAuthorizeAttribute() { ResourceKey = "Invoices", OperationKey = "Read" }, "Delete"));
        }
    }
}
