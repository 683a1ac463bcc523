// Stand-in for the outside EvriVex / ZaldeMex application server (POST <baseServiceURL><method>, JSON arguments, answered
// with the ServerResponse envelope and the header e9xxEnabled: 1) and for the update and IP server (GET
// <updateServiceURL>/es/...), which are not in the repository. It answers only the methods the repo's code calls (005's
// acAppServer and part 002), doing the work their callers expect on JSON files of its data folder (Store). Sign-in is a
// plain stand-in: `login` checks the stored password; `SecureLogin2` carries only data encrypted with the product's
// public key, whose private key is not in the repository, so it signs in the first active user. The subscription check
// (ecAccountData_CheckExpiredUser) answers "not active" for every user; only a test that hosts this class may mark a
// user active (MarkActive).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using ZaldeMex.DesktopApp.Classes;

namespace AppServer
{
    public partial class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Uri appServer;
        private readonly Uri updateServer;
        private readonly Store store;
        private readonly Dictionary<string, Func<Dictionary<string, object>, object>> methods;
        private readonly HashSet<string> activeUserIDs = new HashSet<string>();
        private readonly object locker = new object();

        /// <param name="dataFolder">the data folder, created with the shipped data (Seed beside the exe) when missing</param>
        /// <param name="appServerPrefix">where the application server answers, e.g. http://localhost:7001/json/</param>
        /// <param name="updateServerPrefix">where the update and IP server answers, e.g. http://localhost:7002/es3/</param>
        public Server(string dataFolder, string appServerPrefix, string updateServerPrefix)
        {
            store = new Store(dataFolder, Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "Seed"));
            appServer = new Uri(appServerPrefix);
            updateServer = new Uri(updateServerPrefix);
            listener.Prefixes.Add(appServerPrefix);
            listener.Prefixes.Add(updateServerPrefix);

            methods = new Dictionary<string, Func<Dictionary<string, object>, object>>()
            {
                // sign-in and users (Membership.cs)
                { "login", Login },
                { "SecureLogin2", SecureLogin2 },
                { "renewal", Renewal },
                { "getServerVersion", a => DateTime.UtcNow },
                { "GetDateTime", a => Table("Table", new List<DateTime>() { DateTime.Now }) },
                { "registeruser", RegisterUser },
                { "acAUsers_ActivateUser", ActivateUser },
                { "acAUsers_VerifyUser", VerifyUser },
                { "userforgotpassword", ForgotPassword },
                { "acAUsers_GetForgotKey", GetForgotKey },
                { "ChangeUserForgotPassword", ChangeUserForgotPassword },
                { "ChangeUserPassword", ChangeUserPassword },
                { "acUsernameChanges_ChangeUserName", ChangeUserName },
                { "acUsernameChanges_ConfirmChangeUserName", ConfirmChangeUserName },
                { "acAUsers_LoadDetails", LoadDetails },
                { "acAUsers_LoadDetailsByAccountID", LoadDetailsByAccountID },
                { "acAUsers_SaveDetails", SaveDetails },
                { "acAUsers_LoadProfiles", LoadProfiles },
                { "acPermissions_LoadPermissions", LoadPermissions },
                { "acPermissions_LoadRoles", LoadRoles },
                { "acPermissions_CheckAllowChangeAccount", CheckAllowChangeAccount },
                { "acUserAccounts_GetSharePin", GetSharePin },
                { "acUserAccounts_VerifySharePin", VerifySharePin },
                { "acUserAccounts_GetParentUserAccounts", GetParentUserAccounts },
                { "ecAccountData_CheckExpiredUser", CheckExpiredUser },
                // arrays, menu, schema, tables (General.cs)
                { "arrayget", ArrayGet },
                { "arraypost", ArrayPost },
                { "acMenuItems_GetMenuItems", GetMenuItems },
                { "getdbtableschema", GetTableSchema },
                { "acAdmin_SELECT", AdminSelect },
                { "acAdmin_INSERT", AdminInsert },
                { "acAdmin_UPDATE", AdminUpdate },
                { "acAdmin_DELETE", AdminDelete },
                // notifications (General.cs)
                { "acNotifications_GetCounters", GetCounters },
                { "acNotifications_GetNotifications", a => Table("acNotifications", Notifications(a, false)) },
                { "acNotifications_GetStickyNotifications", a => Table("acNotifications", Notifications(a, true)) },
                { "acNotifications_InsertNotification", InsertNotification },
                { "acNotifications_MarkReadNotificationItem", MarkReadNotificationItem },
                { "acNotifications_DeleteNotificationItem", DeleteNotificationItem },
                // the program's data (ProgramData.cs)
                { "ecCfgProfileDbSettings_GetItems", GetDbSettings },
                { "ecCfgProfileDbSettings_SaveItem", SaveDbSetting },
                { "ecCfgProfileDbSettings_DeleteItems", DeleteDbSettings },
                { "ecCfgConnectorQueries_GetItems", GetConnectorQueries },
                { "ecCfgConnectorQueries_GetDateLimit", GetDateLimit },
                { "ecCfgProfileQueries_SaveItem", SaveProfileQuery },
                { "ecCfgProfileQueries_IsInitialSync", IsInitialSync },
                { "ecCfgProfileQueries_GetMinMaxVersions", GetMinMaxVersions },
                { "ecAbstract_Import", Import },
                { "ecAbstract_GetDataToDownload", GetDataToDownload },
                { "ecAbstract_ExcelPort", ExcelPort },
                { "ecIAmAlive_Ping", Ping },
                { "ecAccountData_ShareAccountByCompanyVATWithEmailOrVat", ShareAccount },
                { "ecAccountData_GetChildren", a => Table("Table", Children(a, true)) },
                { "ecAccountData_UnregisteredGet", a => Table("Table", Children(a, false)) },
                { "ecAccountData_DelShareRelationWithUserID", a => DeleteShares(a, false) },
                { "ecAccountData_DelAccountDataWithUserID", a => DeleteShares(a, true) },
            };
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// For tests that host the stand-in: marks a user's subscription active (until the stand-in stops), so that
        /// ecAccountData_CheckExpiredUser answers true for that user
        /// </summary>
        public void MarkActive(string username)
        {
            lock (locker)
            {
                activeUserIDs.Add(UserByName(username).poUserID);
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
                ThreadPool.QueueUserWorkItem(c => Answer((HttpListenerContext)c), context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            try
            {
                Uri url = context.Request.Url;
                if (url.Port == appServer.Port && url.AbsolutePath.StartsWith(appServer.AbsolutePath))
                {
                    Invoke(context, url.AbsolutePath.Substring(appServer.AbsolutePath.Length));
                }
                else
                {
                    Update(context, url.AbsolutePath.Substring(Math.Min(url.AbsolutePath.Length, updateServer.AbsolutePath.Length)));
                }
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        /// <summary>
        /// A method of the application server: its answer in the envelope's Result; an AppServerException, or any other
        /// as "500 …", in its Error
        /// </summary>
        private void Invoke(HttpListenerContext context, string method)
        {
            var response = new ServerResponse<object>() { Status = "OK" };
            try
            {
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var args = JSON.FromJSON<Dictionary<string, object>>(body) ?? new Dictionary<string, object>();
                Func<Dictionary<string, object>, object> call;
                if (!methods.TryGetValue(method, out call))
                {
                    throw new AppServerException("404 Unknown method " + method);
                }
                lock (locker)
                {
                    response.TResult = call(args);
                }
            }
            catch (AppServerException e)
            {
                response = new ServerResponse<object>() { Status = "ERROR", Error = e.Message };
            }
            catch (Exception e)
            {
                response = new ServerResponse<object>() { Status = "ERROR", Error = "500 " + e.Message };
            }
            context.Response.Headers.Add("e9xxEnabled", "1");
            Write(context, "application/json", Encoding.UTF8.GetBytes(JSON.ToJSON(response)));
        }

        /// <summary>
        /// The update and IP server: es/UpdateFile/&lt;product&gt;/&lt;version&gt;/&lt;product&gt; offers the newest file of
        /// the data folder's updates/ whose name holds a version newer than the caller's, es/Files/&lt;name&gt; serves it,
        /// es/GetIp/… answers the caller's address
        /// </summary>
        private void Update(HttpListenerContext context, string path)
        {
            string[] parts = path.Trim('/').Split('/');
            string updates = Path.Combine(store.Folder, "updates");
            if (parts.Length == 5 && parts[0] == "es" && parts[1] == "UpdateFile")
            {
                Version current = ParseVersion(parts[3]) ?? new Version(0, 0);
                var newest = (Directory.Exists(updates) ? Directory.GetFiles(updates) : new string[0])
                    .Select(f => new { File = f, Version = ParseVersion(Path.GetFileName(f)) })
                    .Where(f => f.Version != null && f.Version > current)
                    .OrderByDescending(f => f.Version).FirstOrDefault();
                var answer = new Updater.Response() { Status = Updater.enumUpdateErrors.NoErrors, Version = parts[3] };
                if (newest != null)
                {
                    answer.Status = Updater.enumUpdateErrors.NewUpdateAvailable;
                    answer.Version = newest.Version.ToString();
                    answer.FileUrl = context.Request.Url.GetLeftPart(UriPartial.Authority) + updateServer.AbsolutePath + "es/Files/" + Uri.EscapeDataString(Path.GetFileName(newest.File));
                    answer.Length = (int)new FileInfo(newest.File).Length;
                }
                Write(context, "application/json", Encoding.UTF8.GetBytes(JSON.ToJSON(answer)));
            }
            else if (parts.Length == 3 && parts[0] == "es" && parts[1] == "Files" && File.Exists(Path.Combine(updates, Path.GetFileName(parts[2]))))
            {
                Write(context, "application/octet-stream", File.ReadAllBytes(Path.Combine(updates, Path.GetFileName(parts[2]))));
            }
            else if (parts.Length >= 2 && parts[0] == "es" && parts[1] == "GetIp")
            {
                Write(context, "application/json", Encoding.UTF8.GetBytes(JSON.ToJSON(context.Request.RemoteEndPoint.Address.ToString())));
            }
            else
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }

        private static Version ParseVersion(string text)
        {
            Match match = Regex.Match(text, @"\d+(\.\d+){1,3}");
            return match.Success ? new Version(match.Value) : null;
        }

        private static void Write(HttpListenerContext context, string contentType, byte[] bytes)
        {
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        #region helpers of the methods

        /// <summary>The answer of a method its caller reads as a table: {"&lt;key&gt;": [rows]}</summary>
        private static Dictionary<string, object> Table<T>(string key, IEnumerable<T> rows)
        {
            return new Dictionary<string, object>() { { key, rows.ToList() } };
        }

        private static string Arg(Dictionary<string, object> args, string name)
        {
            object value;
            return args.TryGetValue(name, out value) && value != null ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        private static long? LongArg(Dictionary<string, object> args, string name)
        {
            string value = Arg(args, name);
            return string.IsNullOrEmpty(value) ? (long?)null : Convert.ToInt64(value);
        }

        private static string NewID()
        {
            return Guid.NewGuid().ToString();
        }

        private static string NewPin(int digits)
        {
            var random = new Random(Guid.NewGuid().GetHashCode());
            return string.Concat(Enumerable.Range(0, digits).Select(i => random.Next(i == 0 ? 1 : 0, 10)));
        }

        #endregion
    }

    /// <summary>An error the stand-in answers: its message starts with the code ("902 …")</summary>
    public class AppServerException : Exception
    {
        public AppServerException(string message) : base(message)
        {
        }
    }
}
