/*
 * Wraps a JSON-over-HTTP application server behind typed methods for login and auto-login cookies,
 * table CRUD, named arrays, notifications, permissions and user details. Most calls build an
 * argument dictionary, usually with the session cookie read from the lazily filled authentication
 * object, and funnel into InvokeJson. InvokeJson can encrypt the arguments with a public key,
 * answer from a per-instance cache, or POST the JSON and deserialize a ServerResponse.
 * MethodGetSingle and the ArrayGet family then unwrap the server's name-to-list payloads into one
 * list or one value. Login, ActivateUser and the renewal calls overwrite the stored authentication
 * that every later call reads, and a guest login runs on its own whenever no usable cookie is
 * held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using EvriVex.ModelObjects;
using System.Net;
using System.IO;
using EvriVex.Helpers.Classic;
using System.Dynamic;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Schema;
using System.Text;

namespace EvriVex.Repositories
{
    /// <summary>
    /// Each instance holds its own connection settings, cache and authentication state; derived
    /// classes reach the server through the protected InvokeJson overloads.
    /// </summary>
    public abstract class acAppServer : IacAppServer
    {
        /// <summary>
        /// Uses the built-in defaults for every setting and creates the cache with an empty name.
        /// </summary>
        public acAppServer()
        {
            serviceURL = "http://localhost:7001/json/";
            applicationName = "EvriVex";
            databaseAlias = "dev4SQL";
            configExtras = "{}";

            _cache = new Cache("");
        }

        /// <summary>
        /// An empty argument keeps the default, but a null argument is not empty and replaces the
        /// default with null. The cache name is joined from the arguments as passed, not from the
        /// settings they resolve to.
        /// </summary>
        public acAppServer(string serviceURL, string appName, string db, string extras)
        {
            this.serviceURL = "http://localhost:7001/json/";
            applicationName = "EvriVex";
            databaseAlias = "dev4SQL";
            configExtras = "{}";

            if (serviceURL != "") { this.serviceURL = serviceURL; }
            if (appName != "") { applicationName = appName; }
            if (db != "") { databaseAlias = db; }
            if (extras != "") { configExtras = extras; }

            _cache = new Cache(serviceURL + appName + db + extras);
        }
        
        #region Application
        /// <summary>
        /// Reads the memory-cached parameter array and returns the acString of the first entry
        /// whose acKey is "AppScope". When the list is null or has no such key it returns
        /// "default". Status and Error are copied either way, so an error still yields "default" as
        /// the value.
        /// </summary>
        public ServerResponse<string> ApplicationScope()
        {
            var serverResponse = ArrayGetSingle<acParams>(Cache.CacheType.MemoryCache);
            if (serverResponse.TResult != null)
            {
                if(serverResponse.TResult.Where(x => x.acKey == "AppScope").Count() > 0)
                {
                    return new ServerResponse<string>()
                    {
                        Status = serverResponse.Status,
                        Error = serverResponse.Error,
                        TResult = serverResponse.TResult.Where(x => x.acKey == "AppScope").First().acString
                    };
                }
            }
            return new ServerResponse<string>()
            {
                Status = serverResponse.Status,
                Error = serverResponse.Error,
                TResult = "default"
            };
        }
        #endregion

        #region Simplified Table API
        /// <summary>
        /// Never cached, so each call reaches the server. Reading authentication.cookie while
        /// building the arguments may first run a guest login.
        /// </summary>
        public ServerResponse<ModelObjects.TableScehma.Table> TableSchema(string name, string domain = "EvriVex")
        {
            Dictionary<string, object> args = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain },
                { "tablename", name }
            };
            return InvokeJson<ModelObjects.TableScehma.Table>("getdbtableschema", args, Cache.CacheType.None);
        }
        #endregion
        #region CRUD API

        /// <summary>
        /// Unlike the other CRUD calls, SELECT goes through MethodGetSingle, which adds cookie and
        /// domain itself; putting either key here would collide during the merge and throw. The
        /// order and filter lists become JSON strings inside the request, which is then serialized
        /// again as a whole. Paging starts at index 1 by default.
        /// </summary>
        public ServerResponse<List<T>> CRUD_SELECT<T>(string domain, string TableName, List<GridOrderDescription> orderfields, List<GridFilterDescription> filterparams, int pageindex = 1, int pagesize = 10)
        {
            Dictionary<string, object> args = new Dictionary<string, object>()
            {
                { "tablename", TableName },
                { "orderfields", JSON.ToJSON(orderfields) },
                { "filterparams", JSON.ToJSON(filterparams) },
                { "pageindex", pageindex },
                { "pagesize", pagesize }
            };
            return MethodGetSingle<T>(domain, "acAdmin_SELECT", args, Cache.CacheType.None);
        }

        /// <summary>
        /// The field map is sent as one JSON string, and the server's string result is returned
        /// unchanged.
        /// </summary>
        public ServerResponse<string> CRUD_INSERT(string domain, string TableName, Dictionary<string, object> Fields)
        {
            Dictionary<string, object> args = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain },
                { "tablename", TableName },
                { "fields", JSON.ToJSON(Fields) }
            };
            return InvokeJson<string>("acAdmin_INSERT", args, Cache.CacheType.None);
        }

        /// <summary>
        /// Rows are chosen by one column name and value pair. The server's int result is returned
        /// as is.
        /// </summary>
        public ServerResponse<int> CRUD_UPDATE(string domain, string TableName, string WhereColumnName, string WhereColumnValue, Dictionary<string, object> Fields)
        {
            Dictionary<string, object> args = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain },
                { "tablename", TableName },
                { "fields", JSON.ToJSON(Fields) },
                { "wherecolumnname", WhereColumnName },
                { "wherecolumnvalue", WhereColumnValue }
            };
            return InvokeJson<int>("acAdmin_UPDATE", args, Cache.CacheType.None);
        }

        /// <summary>
        /// Uses the same single column and value selection as CRUD_UPDATE, without any field map.
        /// </summary>
        public ServerResponse<int> CRUD_DELETE(string domain, string TableName, string WhereColumnName, string WhereColumnValue)
        {
            Dictionary<string, object> args = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain },
                { "tablename", TableName },
                { "wherecolumnname", WhereColumnName },
                { "wherecolumnvalue", WhereColumnValue }
            };
            return InvokeJson<int>("acAdmin_DELETE", args, Cache.CacheType.None);
        }
        #endregion
        #region Method            
        /// <summary>
        /// Passes an empty public key, so the request is sent unencrypted.
        /// </summary>
        public ServerResponse<List<T>> MethodGetSingle<T>(string domain, string methodName, Dictionary<string, object> methodArgs, Cache.CacheType cacheType = Cache.CacheType.None, int cacheExpires = 3600)
        {
            return MethodGetSingle<T>(domain, methodName, methodArgs, "", cacheType, cacheExpires);
        }
        /// <summary>
        /// The public key comes first here and moves to the fourth position for the private core,
        /// which is how these overloads stay distinct.
        /// </summary>
        public ServerResponse<List<T>> MethodGetSingle<T>(string publicKey, string domain, string methodName, Dictionary<string, object> methodArgs, Cache.CacheType cacheType = Cache.CacheType.None, int cacheExpires = 3600)
        {
            return MethodGetSingle<T>(domain, methodName, methodArgs, publicKey, cacheType, cacheExpires);
        }

        /// <summary>
        /// Untyped form: each row comes back as a column-name-to-value dictionary.
        /// </summary>
        public ServerResponse<List<Dictionary<string, object>>> MethodGetSingle(string domain, string methodName, Dictionary<string, object> methodArgs, Cache.CacheType cacheType = Cache.CacheType.None, int cacheExpires = 3600)
        {
            return MethodGetSingle<Dictionary<string, object>>(domain, methodName, methodArgs, "", cacheType, cacheExpires);
        }

        /// <summary>
        /// Merges cookie and domain into the arguments as MethodGetSingle does, but returns the
        /// server's TResult directly as T, with no list unwrapping and no Meta extraction.
        /// </summary>
        public ServerResponse<T> CallMethod<T>(string domain, string methodName, Dictionary<string, object> methodArgs, Cache.CacheType cacheType = Cache.CacheType.None, int cacheExpires = 3600)
        {
            Dictionary<string, object> modifiedArgs = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain }
            };

            // The merged order is cookie, domain, then the caller's keys. If methodArgs already
            // holds "cookie" or "domain", ToDictionary throws ArgumentException on the duplicate
            // key.
            Dictionary<string, object> _args = new List<Dictionary<string, object>>() { modifiedArgs, methodArgs }
            .SelectMany(dict => dict)
            .ToDictionary(pair => pair.Key, pair => pair.Value);

            return InvokeJson<T>(methodName, _args, "", cacheType, cacheExpires);
        }

        public ServerResponse<List<Dictionary<string, object>>> MethodGetSingle(string publicKey, string domain, string methodName, Dictionary<string, object> methodArgs, Cache.CacheType cacheType = Cache.CacheType.None, int cacheExpires = 3600)
        {
            return MethodGetSingle<Dictionary<string, object>>(domain, methodName, methodArgs, publicKey, cacheType, cacheExpires);
        }

        /// <summary>
        /// Expects the payload to be an object that maps names to lists. For a payload with a Meta
        /// list and one data list, meta becomes the first Meta item and TResult becomes the data
        /// list.
        /// </summary>
        private ServerResponse<List<T>> MethodGetSingle<T>(string domain, string methodName, Dictionary<string, object> methodArgs, string publicKey, Cache.CacheType cacheType, int cacheExpires)
        {
            Dictionary<string, object> modifiedArgs = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain }
            };

            // Same merge as CallMethod, so a caller-supplied cookie or domain key throws.
            Dictionary<string, object> _args = new List<Dictionary<string, object>>() { modifiedArgs, methodArgs }
            .SelectMany(dict => dict)
            .ToDictionary(pair => pair.Key, pair => pair.Value);

            var result = new ServerResponse<Dictionary<string, List<T>>>();
            result = InvokeJson<Dictionary<string, List<T>>>(methodName, _args, publicKey, cacheType, cacheExpires);
            
            //load meta data;
            Dictionary<string, object> meta = new Dictionary<string, object>();
            // Meta items were deserialized as T and may not fit a dictionary. The raw Result text
            // is therefore parsed again with dictionary types to pick out the first Meta row.
            if(result.TResult != null)
            {
                if(result.TResult.ContainsKey("Meta"))
                {
                    if(result.TResult["Meta"].Count > 0)
                    {
                        try
                        {
                            meta = JSON.FromJSON<Dictionary<string, List<Dictionary<string, object>>>>(result.Result)["Meta"][0];
                            // Removing Meta leaves the data list as the entry that First picks
                            // below.
                            result.TResult.Remove("Meta");
                        }
                        catch (Exception)
                        {
                            // On a parse failure meta becomes null and the Meta entry stays in
                            // TResult. Without any Meta, meta is an empty dictionary instead.
                            meta = null;
                        }
                    }
                }
            }

            // A null TResult gives an empty list, an empty dictionary gives null, and otherwise
            // the first remaining list in enumeration order is returned.
            var _result = new List<T>();
            if (result.TResult != null)
            {
                if(result.TResult.Count > 0) {
                    _result = result.TResult.Values.First();
                }
                else
                {
                    _result = null;
                }
            }

            return new ServerResponse<List<T>>()
            {
                Status = result.Status,
                Error = result.Error,
                Meta = meta,
                TResult = _result
            };
        }
        #endregion

        #region Array
        
        /// <summary>
        /// The same type both locates the table, through its attribute, and receives the rows.
        /// </summary>
        public ServerResponse<List<T>> ArrayGetSingle<T>(Cache.CacheType cacheType = Cache.CacheType.MemoryCache, int cacheExpires = 3600) where T : BaseModelObject
        {
            return ArrayGetSingle<T, T>(cacheType, cacheExpires);
        }

        /// <summary>
        /// Tdb only supplies the domain and name attribute, and Tui is the element type the rows
        /// are read into. An empty result dictionary makes First throw InvalidOperationException,
        /// while a null TResult gives null.
        /// </summary>
        public ServerResponse<List<Tui>> ArrayGetSingle<Tdb, Tui>(Cache.CacheType cacheType = Cache.CacheType.MemoryCache, int cacheExpires = 3600) where Tdb : BaseModelObject
        {
            var cacheResponse = ArrayGet<Tdb, Tui>(cacheType, cacheExpires);
            
            return new ServerResponse<List<Tui>>()
            {
                Status = cacheResponse.Status,
                Error = cacheResponse.Error,
                TResult = cacheResponse.TResult != null ? cacheResponse.TResult.Values.First() : null
            };

        }

        /// <summary>
        /// Takes the array name and domain directly instead of reading them from a type attribute.
        /// First throws if the server returns an empty dictionary.
        /// </summary>
        public ServerResponse<List<T>> ArrayGetSingle<T>(string name, string domain, Cache.CacheType cacheType = Cache.CacheType.MemoryCache, int cacheExpires = 3600)
        {
            Dictionary<string, object> _args = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain },
                { "name", name }
            };

            var cacheResponse = InvokeJson<Dictionary<string, List<T>>>("arrayget", _args, cacheType, cacheExpires);

            return new ServerResponse<List<T>>()
            {
                Status = cacheResponse.Status,
                Error = cacheResponse.Error,
                TResult = cacheResponse.TResult != null ? cacheResponse.TResult.Values.First() : null
            };
        }

        /// <summary>
        /// Untyped form of the single-list lookup. The same First rule applies: an empty dictionary
        /// throws.
        /// </summary>
        public ServerResponse<List<Dictionary<string, object>>> ArrayGetSingle(string name, string domain, Cache.CacheType cacheType = Cache.CacheType.MemoryCache, int cacheExpires = 3600)
        {
            var cacheResponse = ArrayGet(name, domain, cacheType, cacheExpires);

            return new ServerResponse<List<Dictionary<string, object>>>()
            {
                Status = cacheResponse.Status,
                Error = cacheResponse.Error,
                TResult = cacheResponse.TResult != null ? cacheResponse.TResult.Values.First() : null
            };
        }

        public ServerResponse<Dictionary<string, List<T>>> ArrayGet<T>(Cache.CacheType cacheType = Cache.CacheType.MemoryCache, int cacheExpires = 3600) where T : BaseModelObject
        {
            return ArrayGet<T, T>(cacheType, cacheExpires);
        }

        public ServerResponse<Dictionary<string, List<Tui>>> ArrayGet<Tdb, Tui>(Cache.CacheType cacheType = Cache.CacheType.MemoryCache, int cacheExpires = 3600) where Tdb : BaseModelObject
        {
            // Takes the first poSchemaDbTableAttribute on Tdb, inherited ones included. If Tdb has
            // no such attribute, attrs[0] throws IndexOutOfRangeException.
            poSchemaDbTableAttribute[] attrs = typeof(Tdb).GetCustomAttributes(typeof(poSchemaDbTableAttribute), true) as poSchemaDbTableAttribute[];
            // NamedArgs must be a Dictionary holding "Domain" and "Name"; otherwise the cast or
            // the key lookup throws.
            string domain = ((Dictionary<string, object>)attrs[0].NamedArgs)["Domain"].ToString();
            // Drops the first two characters of Name, so "abOrders" is sent as "Orders". A Name
            // shorter than two characters throws ArgumentOutOfRangeException.
            string name = ((Dictionary<string, object>)attrs[0].NamedArgs)["Name"].ToString().Substring(2);

            Dictionary<string, object> _args = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain },
                { "name", name }
            };

            return InvokeJson<Dictionary<string, List<Tui>>>("arrayget", _args, cacheType, cacheExpires);
        }

        public ServerResponse<Dictionary<string, List<Dictionary<string, object>>>> ArrayGet(string name, string domain, Cache.CacheType cacheType = Cache.CacheType.MemoryCache, int cacheExpires = 3600)
        {
            Dictionary<string, object> _args = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain },
                { "name", name }
            };

            return InvokeJson<Dictionary<string, List<Dictionary<string, object>>>>("arrayget", _args, cacheType, cacheExpires);
        }

        /// <summary>
        /// Wraps the value under its own name, so the server receives {name: value} in extras,
        /// whereas ArrayPost sends the value unwrapped.
        /// </summary>
        public void ArrayPostSingle(string name, object value, string domain)
        {

            Dictionary<string, object> _value = new Dictionary<string, object>()
            {
                { name, value }
            };
            ArrayPost(name, _value, domain);
        }

        /// <summary>
        /// The response is discarded, but InvokeJson still throws on an ERROR response without a
        /// code and on HTTP failures.
        /// </summary>
        public void ArrayPost(string name, object value, string domain)
        {
            Dictionary<string, object> _args = new Dictionary<string, object>()
            {
                { "cookie", authentication.cookie },
                { "domain", domain },
                { "name", name },
                { "extras", JSON.ToJSON(value) }
            };
            InvokeJson<object>("arraypost", _args, Cache.CacheType.None);
        }
        #endregion

        /// <summary>
        /// Sends only the cookie, with no domain, and returns the server's counters as T.
        /// </summary>
        public ServerResponse<T> GetCounters<T>()
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie },
            };
            return InvokeJson<T>("acNotifications_GetCounters", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// Deletes one notification by ID and returns the server's result as T.
        /// </summary>
        public ServerResponse<T> DeleteNotificationItem<T>(string ID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "ID", ID },
                { "cookie", authentication.cookie },
            };
            return InvokeJson<T>("acNotifications_DeleteNotificationItem", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// The force flag is passed through unchanged, along with the cookie.
        /// </summary>
        public ServerResponse<T> MarkReadNotificationItem<T>(string ID, bool force)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "ID", ID },
                { "force", force},
                { "cookie", authentication.cookie },
            };
            return InvokeJson<T>("acNotifications_MarkReadNotificationItem", _args, Cache.CacheType.None);
        }

        #region Login

        /// <summary>
        /// The result replaces the stored authentication. If TResult is null, the next read of
        /// authentication starts a guest login.
        /// </summary>
        public ServerResponse<AuthObject> ActivateUser(string forgotKey, string lastname, string firstname, string phonenumber, string cellnumber, string vat, string addressLine1, string addressLine2, string postcode, string city, string region, string countryID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "forgotKey", forgotKey },
                { "lastname", lastname },
                { "firstname", firstname },
                { "phonenumber", phonenumber },
                { "cellnumber", cellnumber },
                { "vat", vat },
                { "addressLine1", addressLine1 },
                { "addressLine2", addressLine2 },
                { "postcode", postcode },
                { "city", city },
                { "region", region },
                { "countryID", countryID },
                { "cookie", authentication.cookie },
            };
            var result = InvokeJson<AuthObject>("acAUsers_ActivateUser", _args, Cache.CacheType.None);
            _authentication = result.TResult;
            return result;
        }

        /// <summary>
        /// Registration runs under whatever cookie is current, typically a guest one.
        /// </summary>
        public ServerResponse<Dictionary<string, Object>> RegisterUser(string username, string password, string email)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie },
                { "username", username },
                { "password", password },
                { "email", email }                
            };
            return InvokeJson<Dictionary<string, Object>>("registeruser", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// The PIN is sent with the current cookie, and the server's result is returned as a
        /// dictionary.
        /// </summary>
        public ServerResponse<Dictionary<string, Object>> VerifyUser(string pin)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie },
                { "pin", pin }
            };
            return InvokeJson<Dictionary<string, Object>>("acAUsers_VerifyUser", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// Calls the same server method with the same arguments as GetActivationToken.
        /// </summary>
        public ServerResponse<Dictionary<string, Object>> ForgotByUsername(string username)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie },
                { "username", username }
            };
            return InvokeJson<Dictionary<string, Object>>("userforgotpassword", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// The user ID and forgot key travel under the generic names key1 and key2.
        /// </summary>
        public ServerResponse<Dictionary<string, Object>> ChangeUserForgotPassword(string userID, string forgotKey, string newPassword)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie },
                { "key1", userID },
                { "key2", forgotKey },
                { "newpassword", newPassword }                
            };
            return InvokeJson<Dictionary<string, Object>>("ChangeUserForgotPassword", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// Both passwords are sent in the plain argument dictionary alongside the current cookie.
        /// </summary>
        public ServerResponse<Dictionary<string, Object>> ChangeUserPassword(string oldpassword, string newpassword)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie },
                { "oldpassword", oldpassword },
                { "newpassword", newpassword }
            };
            return InvokeJson<Dictionary<string, Object>>("ChangeUserPassword", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// Sends the old and new usernames; the server's string result is returned unchanged.
        /// </summary>
        public ServerResponse<string> ChangeUserName(string oldusername, string newusername)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie },
                { "oldusername", oldusername },
                { "newusername", newusername }
            };
            return InvokeJson<string>("acUsernameChanges_ChangeUserName", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// Sends the user ID and the username change ID, which ConfirmChangeUserName passes through
        /// with the current cookie.
        /// </summary>
        public ServerResponse<string> ConfirmChangeUserName(string userid, string usernamechangeid)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie },
                { "userid", userid },
                { "usernamechangeid", usernamechangeid }
            };
            return InvokeJson<string>("acUsernameChanges_ConfirmChangeUserName", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// Sends exactly the same request as ForgotByUsername, so both return the same kind of
        /// response.
        /// </summary>
        public ServerResponse<Dictionary<string, Object>> GetActivationToken(string username)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>()
            {
                { "cookie", authentication.cookie },
                { "username", username }
            };
            return InvokeJson<Dictionary<string, Object>>("userforgotpassword", _args, Cache.CacheType.None);
        }

        #region AutoLogin
        /// <summary>
        /// An empty value with an expiry one day in the past makes the browser drop the cookie. Any
        /// exception, such as a missing HTTP context, is caught and reported as false.
        /// </summary>
        public bool RemoveAutoLoginCookie()
        {
            try
            {
                HttpCookie authCookie = new HttpCookie(acDualContext.Current.Session.CookieName, "");
                authCookie.Expires = System.DateTime.Now.AddDays(-1d);
                HttpContext.Current.Response.Cookies.Add(authCookie);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SetAutoLoginCookie(string username, string password, bool isPermanent)
        {
            try
            {
                // Binds the credentials to the session ID, IP address and user agent so that
                // TryCookieLogin can check them later. The new Guid salt makes the plaintext
                // differ on every call.
                var value = JSON.ToJSON(new Dictionary<string, string>()
                {
                    { "username", username },
                    { "password", password },
                    { "salt", Guid.NewGuid().ToString() },
                    { "sessionID", acDualContext.Current.Session.SessionID },
                    { "ipAddress", acDualContext.Current.Session.IPAddress },
                    { "userAgent", acDualContext.Current.Session.UserAgent }
                });

                var encryptedString = poCrypto.EncryptStringAES(value);

                HttpCookie authCookie = new HttpCookie(acDualContext.Current.Session.CookieName, encryptedString);
                // A permanent cookie lasts 30 days; otherwise it lasts 30 minutes.
                if (isPermanent)
                {
                    authCookie.Expires = System.DateTime.Now.AddDays(30d);
                }
                else
                {
                    authCookie.Expires = System.DateTime.Now.AddMinutes(30d);
                }
                // Set replaces any same-named cookie already in the response rather than adding a
                // second one.
                HttpContext.Current.Response.Cookies.Set(authCookie);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only attempts a login while the current authentication is a guest, and reading it may
        /// itself run a guest login first. Returns null in every case where no login is attempted,
        /// so callers must check for null.
        /// </summary>
        public ServerResponse<AuthObject> TryCookieLogin(bool isPermanent, bool ignoreSession = false)
        {
            if (authentication.guest == 1)
            {
                HttpCookie cookie = HttpContext.Current.Request.Cookies[acDualContext.Current.Session.CookieName];
                if (cookie != null)
                {
                    var arrCookie = JSON.FromJSON<Dictionary<string, string>>(poCrypto.DecryptStringAES(cookie.Value));

                    // The stored IP address and user agent must equal the current session's, and
                    // the username must not be "guest". A missing key fails the check instead of
                    // throwing, because Contains is evaluated before each lookup.
                    if (arrCookie.Keys.Contains("ipAddress") && arrCookie["ipAddress"] == acDualContext.Current.Session.IPAddress
                        && arrCookie.Keys.Contains("userAgent") && arrCookie["userAgent"] == acDualContext.Current.Session.UserAgent
                        && arrCookie.Keys.Contains("username") && arrCookie["username"] != "guest")
                    {
                        // ignoreSession lets a cookie from an earlier session log in, but the IP
                        // address and user agent checks above still apply.
                        if (ignoreSession || (arrCookie.Keys.Contains("sessionID") && arrCookie["sessionID"] == acDualContext.Current.Session.SessionID ))
                        {                        
                            return Login(arrCookie["username"], arrCookie["password"]);
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        public ServerResponse<AuthObject> GuestLogin()
        {
            // Uses fixed guest credentials through the normal login path.
            return Login("guest", "1");
        }
        
        /// <summary>
        /// Sends no cookie, so it never reads the authentication property and cannot loop back into
        /// GuestLogin.
        /// </summary>
        public ServerResponse<AuthObject> Login(string username, string password)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "username", username },
                { "password", password }
            };
            return CallLogin("login", _args);
        }

        /// <summary>
        /// The public key makes InvokeJson encrypt all arguments into one sensitivedata field. The
        /// 60-second expiry has no effect because caching is off.
        /// </summary>
        public ServerResponse<AuthObject> Login(string username, string password, string publicKey)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "username", username },
                { "password", password },
                { "applicationname", this.applicationName },
                { "databasealias", this.databaseAlias },
                { "extras", this.configExtras }
            };
            var result = InvokeJson<AuthObject>("SecureLogin2", _args, publicKey, Cache.CacheType.None, 60);
            _authentication = result.TResult;
            return result;
        }

        /// <summary>
        /// Renews with the current cookie, and CallLogin stores the returned authentication.
        /// </summary>
        public ServerResponse<AuthObject> Renewal()
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie }
            };
            return CallLogin("renewal", _args);
        }

        /// <summary>
        /// Before renewing, re-issues the incoming auth cookie value as an HttpOnly cookie that
        /// expires at the current authentication's expiry, converted to local time. That expiry is
        /// read before the renewal replaces the authentication.
        /// </summary>
        public ServerResponse<AuthObject> RenewalZaldeMex()
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){
                { "cookie", authentication.cookie }
            };
            
            //localCookie
            HttpCookie localCookie = HttpContext.Current.Request.Cookies[acDualContext.Current.Session.CookieName];
            if (localCookie != null)
            {
                if (!String.IsNullOrEmpty(localCookie.Value))
                {
                    HttpCookie cookie = new HttpCookie(acDualContext.Current.Session.CookieName, localCookie.Value);
                    cookie.HttpOnly = true;
                    cookie.Expires = authentication.expired.ToLocalTime();
                    HttpContext.Current.Response.Cookies.Set(cookie);
                }
            }

            return CallLogin("renewal", _args);
        }

        /// <summary>
        /// The arguments are empty, but MethodGetSingle still adds the cookie and the default
        /// domain.
        /// </summary>
        public ServerResponse<List<Dictionary<string, object>>> GetForgotKey()
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>() { 
            
            };
            return MethodGetSingle<Dictionary<string, object>>("EvriVex", "acAUsers_GetForgotKey", _args, Cache.CacheType.None);
        }

        /// <summary>
        /// Writes the three configuration keys into the caller's dictionary with the indexer, so
        /// existing keys are overwritten instead of throwing. Whatever TResult comes back, null
        /// included, becomes the stored authentication.
        /// </summary>
        private ServerResponse<AuthObject> CallLogin(string method, Dictionary<string, Object> args)
        {
            args["applicationname"] = this.applicationName;
            args["databasealias"] = this.databaseAlias;
            args["extras"] = this.configExtras;

            var result = InvokeJson<AuthObject>(method, args, Cache.CacheType.None);
            _authentication = result.TResult;
            return result;
        }

        #region SharePIN

        /// <summary>
        /// Returns -1 when the result list is null or empty.
        /// </summary>
        public ServerResponse<int> GetSharePin(string userAccountID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>()
            {
                { "useraccountid", userAccountID }                
            };
            var response = MethodGetSingle<int>("EvriVex", "acUserAccounts_GetSharePin", _args, Cache.CacheType.None);
            return new ServerResponse<int>() 
            { 
                Status = response.Status,
                Error = response.Error,
                TResult = response.TResult != null ? response.TResult.Count > 0 ? response.TResult.First() : -1 : -1
            };
        }
        
        /// <summary>
        /// Returns false when the server gives no value.
        /// </summary>
        public ServerResponse<bool> VerifySharePin(string userAccountID, int pin)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>()
            {
                { "useraccountid", userAccountID },
                { "pin", pin }

            };
            var response = MethodGetSingle<bool>("EvriVex", "acUserAccounts_VerifySharePin", _args, Cache.CacheType.None);
            return new ServerResponse<bool>()
            {
                Status = response.Status,
                Error = response.Error,
                TResult = response.TResult != null ? response.TResult.Count > 0 ? response.TResult.First() : false : false
            };
        }

        /// <summary>
        /// Like VerifySharePin, returns false when the list is null or empty.
        /// </summary>
        public ServerResponse<bool> CheckAllowChangeAccount(string userAccountID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>()
            {
                { "useraccountid", userAccountID }
            };
            var response = MethodGetSingle<bool>("EvriVex", "acPermissions_CheckAllowChangeAccount", _args, Cache.CacheType.None);
            return new ServerResponse<bool>()
            {
                Status = response.Status,
                Error = response.Error,
                TResult = response.TResult != null ? response.TResult.Count > 0 ? response.TResult.First() : false : false
            };
        }

        #endregion
        #region Permissions
        /// <summary>
        /// Returns the unwrapped permission list from MethodGetSingle; the list can be null or
        /// empty according to that method's rules.
        /// </summary>
        public ServerResponse<List<UserPermissions>> LoadPermissions(string userAccountID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>() { 
                { "useraccountid", userAccountID } 
            };
            return MethodGetSingle<UserPermissions>("EvriVex", "acPermissions_LoadPermissions", _args, Cache.CacheType.None);            
        }
        #endregion
        #region Roles

        /// <summary>
        /// Returns the unwrapped role list, following the same null and empty rules as
        /// LoadPermissions.
        /// </summary>
        public ServerResponse<List<UserRoles>> LoadRoles(string userAccountID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>() { 
                { "useraccountid", userAccountID } 
            };
            return MethodGetSingle<UserRoles>("EvriVex", "acPermissions_LoadRoles", _args, Cache.CacheType.None);            
        }

        #endregion
        #region Profiles
        /// <summary>
        /// Sends the user ID under the key "ID" and returns the unwrapped profile list.
        /// </summary>
        public ServerResponse<List<UserProfile>> LoadProfile(string UserID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>()
            {
                { "ID", UserID } 
            };
            return MethodGetSingle<UserProfile>("EvriVex", "acAUsers_LoadProfiles", _args, Cache.CacheType.None);            
        }
        #endregion
        #region UserDetails

        /// <summary>
        /// Returns null details when the list is null or empty.
        /// </summary>
        public ServerResponse<UserDetails> LoadDetails(string authToken, string username)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>() {                 
                { "username", username } 
            };
            var response = MethodGetSingle<UserDetails>("EvriVex", "acAUsers_LoadDetails", _args, Cache.CacheType.None);
            return new ServerResponse<UserDetails>() 
            { 
                Status = response.Status,
                Error = response.Error,
                TResult = response.TResult != null ? response.TResult.Count > 0 ? response.TResult.First() : null : null
            };
        }

        /// <summary>
        /// Only null is checked here, so an empty list makes First throw InvalidOperationException.
        /// </summary>
        public ServerResponse<UserDetails> LoadDetailsByAccountID(string authToken, string userAccountID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>() {
                { "useraccountid", userAccountID }
            };
            var response =  MethodGetSingle<UserDetails>("EvriVex", "acAUsers_LoadDetailsByAccountID", _args, Cache.CacheType.None);
            return new ServerResponse<UserDetails>()
            {
                Status = response.Status,
                Error = response.Error,
                TResult = response.TResult != null ? response.TResult.First() : null
            };
        }

        /// <summary>
        /// Like LoadDetailsByAccountID, an empty result list makes First throw.
        /// </summary>
        public ServerResponse<UserDetails> SaveDetails(string authToken, string lastname, string firstname, string phonenumber, string cellnumber, string addressLine1, string addressLine2, string postcode, string city, string region, string countryID)
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>() {
                { "lastname", lastname },
                { "firstname", firstname },
                { "phonenumber", phonenumber },
                { "cellnumber", cellnumber },
                { "addressLine1", addressLine1 },
                { "addressLine2", addressLine2 },
                { "postcode", postcode },
                { "city", city },
                { "countryID", countryID }
            };
            var response = MethodGetSingle<UserDetails>("EvriVex", "acAUsers_SaveDetails", _args, Cache.CacheType.None);
            return new ServerResponse<UserDetails>() 
            { 
                Status = response.Status,
                Error = response.Error,
                TResult = response.TResult != null ? response.TResult.First() : null
            }; 
        }
        
        #endregion
        #region General

        /// <summary>
        /// Returns DateTime.MinValue when the server gives no value.
        /// </summary>
        public ServerResponse<DateTime> GetDateTime()
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){ };
            var response =  MethodGetSingle<DateTime>("EvriVex", "GetDateTime", _args, Cache.CacheType.None);
            return new ServerResponse<DateTime>() 
            { 
                Status = response.Status,
                Error = response.Error,
                TResult = response.TResult != null ? response.TResult.Count > 0 ? response.TResult.First() : DateTime.MinValue : DateTime.MinValue
            };
        }

        /// <summary>
        /// InvokeJson has already thrown on any status other than OK or a coded ERROR. A coded
        /// ERROR therefore ends up as DateTime.MinValue here.
        /// </summary>
        public DateTime GetServerVersion()
        {
            Dictionary<string, Object> _args = new Dictionary<string, Object>(){ };
            var response = InvokeJson<DateTime>("getServerVersion", _args, Cache.CacheType.None);
            if (response.Status == "OK")
            {
                return response.TResult;
            }
            else
            {
                return DateTime.MinValue;
            }
        }
        #endregion                        
        #endregion

        #region InvokeJSON
        /// <summary>
        /// Sends without encryption. The default expiry here is 3600 seconds, while the other
        /// overload defaults to 60.
        /// </summary>
        protected ServerResponse<T> InvokeJson<T>(string method, Dictionary<string, Object> args, Cache.CacheType cacheType, int cacheExpires = 3600)
        {
            return InvokeJson<T>(method, args, "", cacheType, cacheExpires);
        }

        protected ServerResponse<T> InvokeJson<T>(string method, Dictionary<string, Object> args, string publicKey, Cache.CacheType cacheType, int cacheExpires = 60)
        {
            // The salt is written into the caller's own dictionary before the whole dictionary is
            // encrypted.
            if (!string.IsNullOrWhiteSpace(publicKey))
            {
                args["salt"] = new poCryptoPasswordGenerator(4, 44).Generate();

                var jsonResult = JSON.ToJSON(poCryptoAsymmetric.Encrypt2(JSON.ToJSON(args), publicKey));
                
                // Only sensitivedata is sent, so the cookie and every other argument travel inside
                // the encrypted text.
                args = new Dictionary<string, Object>();
                args["sensitivedata"] = jsonResult;
            }

            // cacheKey stays null when caching is off, and that is what stops the response from
            // being stored later.
            string cacheKey = null;
            if (cacheType != Cache.CacheType.None)
            {
                // The key is the method name, then the arguments without the cookie, then the
                // username. For example, an arrayget call by user u yields "arrayget" followed by
                // the domain and name pairs and then "u". Calls with no stored authentication get
                // no suffix.
                cacheKey = method + JSON.ToJSON(args.Where(x => x.Key != "cookie"));
                if (_authentication != null)
                {
                    cacheKey += _authentication.username;
                }

                if (cacheType != Cache.CacheType.None)
                {
                    var response = _cache.FromCache<ServerResponse<T>>(cacheKey);
                    if (response != null)
                    {
                        // Returns a cached response unless it is null or equal to default(T).
                        if (!response.Equals(default(T)))
                        {
                            return response;
                        }
                    }
                }
            }

            // The method name is appended directly to the base URL, so the base must end with a
            // separator.
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(this.serviceURL + method);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            // The timeout is 240000 milliseconds, that is, four minutes.
            httpWebRequest.Timeout = 240000;
            // Bypasses any HTTP-level cache, so only this class's cache can answer repeated calls.
            httpWebRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
            httpWebRequest.Headers.Add("e9xxEnabled", "1");
            string jsonRequestSerialized = JSON.ToJSON(args);
            byte[] byteArray = Encoding.UTF8.GetBytes(jsonRequestSerialized);
            // ContentLength must be the UTF-8 byte count, not the string length: "é" is one
            // character but two bytes.
            httpWebRequest.ContentLength = byteArray.Length;

            using (var stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(byteArray, 0, byteArray.Length);
            }

            // HttpWebRequest throws WebException for a non-success HTTP status before any JSON is
            // read.
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (Stream dataStream = httpWebResponse.GetResponseStream())
                {
                    using (StreamReader streamReader = new StreamReader(dataStream))
                    {
                        string result = streamReader.ReadToEnd().ToString();
                        ServerResponse<T> serverResponse = JSON.FromJSON<ServerResponse<T>>(result);
                        // The status is compared in upper case, so "error" and "Error" match as
                        // well.
                        if (serverResponse.Status.ToUpper() == "ERROR")
                        {                            
                            // An error with a code is returned for the caller to handle and is
                            // never cached. An error without a code throws an Exception with
                            // Data["AppServerException"] set to true.
                            if (serverResponse.Code.HasValue)
                            {
                                return serverResponse;
                            }
                            else
                            {
                                throw new Exception("Application Server Exception (" + method + "):" + Environment.NewLine + serverResponse.Error.ToString()) { Data = { ["AppServerException"] = true } };
                            }
                        }
                        else
                        {
                            if (serverResponse.Status.ToUpper() == "OK")
                            {
                                // Only OK responses are stored, under the key built above and with
                                // the requested cache type and expiry.
                                if (!string.IsNullOrEmpty(cacheKey) && cacheType != Cache.CacheType.None)
                                {
                                    _cache.ToCache(cacheKey, serverResponse, cacheType, cacheExpires);
                                }
                                return serverResponse;
                            }
                            else
                            {
                                // Any status other than OK or ERROR throws, tagged the same way.
                                throw new NotImplementedException("Result must be OK or ERROR") { Data = { ["AppServerException"] = true } };
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Base URL that each method name is appended to.
        /// </summary>
        private string serviceURL;
        /// <summary>
        /// applicationName, databaseAlias and configExtras are sent with every login and renewal.
        /// </summary>
        private string applicationName;
        private string databaseAlias;
        private string configExtras;
        /// <summary>
        /// Per-instance cache, named at construction.
        /// </summary>
        private Cache _cache;
        /// <summary>
        /// Set by the login, activation and renewal calls. InvokeJson reads this field, not the
        /// property, so building a cache key never triggers a login.
        /// </summary>
        private AuthObject _authentication;

        /// <summary>
        /// Runs GuestLogin when no authentication is held or its cookie is empty. GuestLogin does
        /// not read this property, so there is no recursion. If the guest login leaves the field
        /// null, null is returned, and callers reading .cookie throw NullReferenceException.
        /// </summary>
        private AuthObject authentication
        {
            get
            {

                if (_authentication == null || (_authentication != null && _authentication.cookie == ""))
                {
                    GuestLogin();
                }

                return _authentication;
            }
        }
        #region Synchronized obj
        private static readonly object _locker = new object();
        #endregion
        #endregion
    }
}
