// Short host of the example site (examples/EvriVex.Site) on Mono, where Debian's xsp4 aborts: serves the site's
// folder (the parent of this exe's bin/) through ASP.NET on an HttpListener prefix, the first argument or the
// appSetting "prefix" (default http://localhost:7080/). A build that changes bin/ unloads the site: start it again.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace EvriVex.Site.Host
{
    public class SiteHost : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["prefix"] ?? "http://localhost:7080/";
            string site = Path.GetDirectoryName(Path.GetDirectoryName(typeof(SiteHost).Assembly.Location));
            ((SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", site)).Serve(prefix);
        }

        // Runs in the site's app domain, until it is unloaded.
        public void Serve(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("EvriVex.Site: " + HttpRuntime.AppDomainAppPath + " on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(c => HttpRuntime.ProcessRequest(new ListenerWorkerRequest((HttpListenerContext)c)), context);
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    // One HttpListener request as ASP.NET sees it: method, URL, headers and body in; status, headers (cookies too) and body out.
    public class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext context;

        public ListenerWorkerRequest(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.Substring(1), context.Request.Url.Query.TrimStart('?'), null)
        {
            this.context = context;
        }

        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + context.Request.ProtocolVersion; }
        public override string GetRawUrl() { return context.Request.RawUrl; }
        public override string GetRemoteAddress() { return context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return context.Request.LocalEndPoint.Port; }
        public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }

        public override string[][] GetUnknownRequestHeaders()
        {
            return context.Request.Headers.AllKeys.Where(name => GetKnownRequestHeaderIndex(name) < 0).Select(name => new[] { name, context.Request.Headers[name] }).ToArray();
        }

        public override int ReadEntityBody(byte[] buffer, int size)
        {
            return context.Request.InputStream.Read(buffer, 0, size);
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            context.Response.StatusCode = statusCode;
            context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (name == "Content-Length")
                context.Response.ContentLength64 = long.Parse(value);
            else if (name != "Transfer-Encoding" && name != "Keep-Alive")
                context.Response.AppendHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            context.Response.OutputStream.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            byte[] data = File.ReadAllBytes(filename);
            context.Response.OutputStream.Write(data, (int)offset, (int)(length < 0 ? data.Length - offset : length));
        }

        public override void FlushResponse(bool finalFlush)
        {
            context.Response.OutputStream.Flush();
        }

        public override void EndOfRequest()
        {
            context.Response.Close();
        }
    }
}
