using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using EvriVex.Repositories;
using ZaldeMex.DesktopApp;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using Xunit;

namespace Enterprise.Tests.Part002
{
    /// <summary>
    /// A small server on this machine: the application server's methods (POST …/json/&lt;method&gt;, answered
    /// {Status, TResult}) and plain GETs (answered with the JSON of the answer), by the last segment of the path; a method
    /// it doesn't know gets an empty table, an answer that throws gives the server error of its message ("902 …"). It
    /// records the calls.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        public readonly string Url;
        public readonly Dictionary<string, Func<Dictionary<string, object>, object>> Answers = new Dictionary<string, Func<Dictionary<string, object>, object>>();
        private readonly List<KeyValuePair<string, Dictionary<string, object>>> calls = new List<KeyValuePair<string, Dictionary<string, object>>>();
        private readonly HttpListener listener = new HttpListener();

        public LocalServer(string url = null)
        {
            if (url == null)
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
                free.Stop();
            }
            Url = url;
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The arguments of each call of a method, in order</summary>
        public List<Dictionary<string, object>> Calls(string method)
        {
            lock (calls)
            {
                return calls.Where(c => c.Key == method).Select(c => c.Value).ToList();
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Close();
            }
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                try { Answer(context); } catch (Exception) { }  // the client went away
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string method = context.Request.Url.Segments.Last();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var args = body.Length == 0 ? new Dictionary<string, object>() : JSON.FromJSON<Dictionary<string, object>>(body);
            lock (calls)
            {
                calls.Add(new KeyValuePair<string, Dictionary<string, object>>(method, args));
            }
            Func<Dictionary<string, object>, object> answer;
            object response;
            try
            {
                response = Answers.TryGetValue(method, out answer) ? answer(args) : Table();
                if (context.Request.Url.AbsolutePath.Contains("/json/"))
                {
                    response = new ServerResponse<object>() { Status = "OK", TResult = response };
                }
            }
            catch (Exception e)
            {
                response = new ServerResponse<object>() { Status = "ERROR", Error = e.Message };
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JSON.ToJSON(response));
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The answer of a method the program reads as a table of rows</summary>
        public static Dictionary<string, object> Table(params object[] rows)
        {
            return new Dictionary<string, object>() { { "Table", rows } };
        }
    }

    /// <summary>
    /// A test of the program as a new process would run it, beside a LocalServer as its application server that signs
    /// in User; the program's files in CommonApplicationData/ZaldeMex are put back as they were afterwards
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.FOLDER_NAME);
        protected readonly LocalServer Server = new LocalServer();
        protected readonly string User = "test" + Guid.NewGuid().ToString("N").Substring(0, 8);
        protected readonly UserDetails Details;
        private readonly Dictionary<string, byte[]> files;

        protected ProgramTest()
        {
            files = Directory.Exists(Folder) ? Directory.GetFiles(Folder).ToDictionary(f => f, File.ReadAllBytes) : null;
            NewProcess();
            AppHelper.Application.backgroundWorkerStarted = true;  // no notifications polling beside the tests
            ecConfig.GetAppContext(Server.Url + "json/", Consts.applicationName, Consts.database, Consts.scheduledSplitLetters).RegisterServices();

            Details = new UserDetails() { poUserID = "u1", poUsername = User, acUserAccountID = "a1", acTermsAccepted = 1 };
            Server.Answers["login"] = a => new AuthObject() { guest = 1, username = "guest", cookie = "guest" };
            Server.Answers["SecureLogin2"] = a => new AuthObject() { username = User, cookie = "token", created = DateTime.UtcNow, expired = DateTime.UtcNow.AddHours(1) };
            Server.Answers["getServerVersion"] = a => new DateTime(2020, 1, 1);
            Server.Answers["acAUsers_LoadDetails"] = a => new Dictionary<string, object>() { { "acAUsers", new[] { Details } } };
            Server.Answers["ecAccountData_CheckExpiredUser"] = a => true;
        }

        // the program's state as a new process has it
        private static void NewProcess()
        {
            typeof(AppHelper).GetField("_application", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            acDualContext.Current.Application["AppContext"] = null;
        }

        /// <summary>
        /// Signs User in as the login screen does; on success the sync session starts and loads the profile's database
        /// connections in the background: that is waited for
        /// </summary>
        protected UserManager.LoginState Login()
        {
            var app = AppHelper.Application;
            var connections = app.Importer.Connections;
            var state = (UserManager.LoginState)Call(app.UserManager, "LoginUserBase", User, "secret");
            if (state == UserManager.LoginState.Success)
            {
                WaitFor(() => app.Importer.Connections != connections);
            }
            return state;
        }

        protected static void WaitFor(Func<bool> condition)
        {
            for (var watch = Stopwatch.StartNew(); !condition(); Thread.Sleep(10))
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                Application.DoEvents();
            }
        }

        /// <summary>Calls a method (or property getter get_…) the program keeps internal or private; target is a Type for a static one</summary>
        protected static object Call(object target, string method, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                    .Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public virtual void Dispose()
        {
            var app = AppHelper.Application;
            if (typeof(CustomApplicationContext).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app) != null)
            {
                app.CloseMainForm();
            }
            app.StopAllJobs();
            AppHelper.ForceOpenMainForm = false;
            NewProcess();
            Server.Dispose();

            foreach (var file in Directory.Exists(Folder) ? Directory.GetFiles(Folder) : new string[0])
            {
                if (files == null || !files.ContainsKey(file))
                {
                    File.Delete(file);
                }
            }
            if (files == null)
            {
                if (Directory.Exists(Folder))
                {
                    Directory.Delete(Folder, true);
                }
            }
            else
            {
                foreach (var file in files)
                {
                    File.WriteAllBytes(file.Key, file.Value);
                }
            }
        }
    }
}
