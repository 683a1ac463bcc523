using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using EvriVex.Repositories;
using Xunit;

namespace Enterprise.Tests.Part005
{
    // Sessions as Mono's ASP.NET runs them: a small site whose web.config names acSessionIDManager, hosted in its own app domain.
    public class SessionSiteTests : IDisposable
    {
        private const string WebConfig = @"<configuration><system.web>
  <sessionState mode=""InProc"" sessionIDManagerType=""EvriVex.Security.acSessionIDManager, EvriVex"" />
  <httpHandlers><add verb=""*"" path=""session.ashx"" type=""Enterprise.Tests.Part005.SessionHandler, Enterprise.Tests"" /></httpHandlers>
</system.web></configuration>";

        private const string AcId = "^[aBdfIjloPrTuXz082165]{80}$";   // acSessionIDManager's ids (not read here: ConfigurationManager's first load races)

        private readonly string site = Path.Combine(Path.GetTempPath(), "evrivex-site-" + Guid.NewGuid().ToString("N"));
        private readonly SessionSite host;

        public SessionSiteTests()
        {
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            File.WriteAllText(Path.Combine(site, "web.config"), WebConfig);
            foreach (string assembly in new[] { "Enterprise.Tests.dll", "EvriVex.dll", "Fenvovia.Libs.Base.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assembly), Path.Combine(site, "bin", assembly));
            host = (SessionSite)ApplicationHost.CreateApplicationHost(typeof(SessionSite), "/", site);
        }

        public void Dispose()
        {
            host.Stop();
            Directory.Delete(site, true);
        }

        [Fact]
        public void RejectedSessionCookieGivesANewSession()
        {
            string[] answer = host.Get("session.ashx", "ASP.NET_SessionId=0123456789abcdef");

            Assert.Equal("200", answer[0]);
            string id = answer[2].Split('=', ';')[1];
            Assert.Matches(AcId, id);
            Assert.Equal(id + " ", answer[1]);
        }

        [Fact]
        public void SessionFixationGivesANewIdAndKeepsTheSession()
        {
            string[] first = host.Get("session.ashx", null);
            string oldId = first[2].Split('=', ';')[1];

            string[] answer = host.Get("session.ashx?fix=maria", "ASP.NET_SessionId=" + oldId);

            Assert.Equal("200", answer[0]);
            string newId = answer.Last().Split('=', ';')[1];
            Assert.NotEqual(oldId, newId);
            Assert.Matches(AcId, newId);
            Assert.Equal(newId + " maria", answer[1]);   // acDualContext's id and the session's items after the renewal
        }

        [Fact]
        public void DestroyExpiresTheClientsCookies()
        {
            string[] answer = host.Get("session.ashx?destroy=1", "theme=dark");

            Assert.Equal("200", answer[0]);
            Assert.Contains(answer.Skip(2), c => c.StartsWith("theme=;") && c.Contains("expires="));
        }
    }

    // Writes the session's id (as acDualContext gives it) and member; with ?fix= it stores the member and renews the session first.
    public class SessionHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.QueryString["destroy"] != null)
                acDualContext.Current.Session.Destroy();
            if (context.Request.QueryString["fix"] != null)
            {
                context.Session["member"] = context.Request.QueryString["fix"];
                acDualContext.Current.Session.SetRecreateSession();
            }
            context.Response.Write(acDualContext.Current.Session.SessionID + " " + context.Session["member"]);
        }
    }

    // Runs in the site's app domain: one request gives its status, body and Set-Cookie headers.
    public class SessionSite : MarshalByRefObject
    {
        private class Request : SimpleWorkerRequest
        {
            private readonly string cookie;
            private readonly StringWriter body;
            public readonly List<string> Answer = new List<string>() { "", "" };
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public Request(string page, string query, string cookie, StringWriter body) : base(page, query, body)
            {
                this.cookie = cookie;
                this.body = body;
            }

            public override string GetKnownRequestHeader(int index) { return index == HeaderCookie ? cookie : null; }
            public override void SendStatus(int statusCode, string statusDescription) { Answer[0] = statusCode.ToString(); }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                if (name == "Set-Cookie")
                    Answer.Add(value);
            }

            public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }

            public override void EndOfRequest()
            {
                Answer[1] = body.ToString();
                Done.Set();
            }
        }

        public string[] Get(string url, string cookie)
        {
            string[] parts = url.Split('?');
            var request = new Request(parts[0], parts.Length > 1 ? parts[1] : "", cookie, new StringWriter());
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne(10000);
            return request.Answer.ToArray();
        }

        public void Stop()
        {
            HttpRuntime.UnloadAppDomain();
        }
    }
}
