/*
 * Defines the client surface for the remote app server: login in several forms, account
 * maintenance, loading of permissions, roles and profiles, notifications, generic array and method
 * calls, and table schema lookup. Results come wrapped in ServerResponse<T>, except
 * SetAutoLoginCookie, RemoveAutoLoginCookie, the two ArrayPost methods and GetServerVersion, which
 * return bool, void or DateTime directly. By the doc comments, a login is followed by
 * SetAutoLoginCookie, and later requests try TryCookieLogin. Read calls take a Cache.CacheType and
 * an expiry value; array reads default to Session with 3600, while MethodGetSingle defaults to
 * None.
 */
using System;
using System.Collections.Generic;
using EvriVex.ModelObjects;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects.TableScehma;

namespace EvriVex.Repositories
{
    public interface IacAppServer
    {
        /// <summary>
        /// Activates User Account
        /// </summary>
        /// <param name="forgotKey"></param>
        /// <param name="lastname"></param>
        /// <param name="firstname"></param>
        /// <param name="phonenumber"></param>
        /// <param name="cellnumber"></param>
        /// <param name="vat"></param>
        /// <param name="addressLine1"></param>
        /// <param name="addressLine2"></param>
        /// <param name="postcode"></param>
        /// <param name="city"></param>
        /// <param name="region"></param>
        /// <param name="countryID"></param>
        /// <returns></returns>
        ServerResponse<AuthObject> ActivateUser(String forgotKey, String lastname, String firstname, String phonenumber, String cellnumber, String vat, String addressLine1, String addressLine2, string postcode, string city, string region, string countryID);
        /// <summary>
        /// The untyped ArrayGet returns lists of rows as name-to-value dictionaries, grouped under
        /// string keys. The generic overloads take no name or domain, so the target data is
        /// identified by the type arguments alone.
        /// </summary>
        ServerResponse<Dictionary<string, List<Dictionary<string, object>>>> ArrayGet(String name, String domain, Cache.CacheType cacheType = Cache.CacheType.Session, int cacheExpires = 3600);
        ServerResponse<Dictionary<string, List<T>>> ArrayGet<T>(Cache.CacheType cacheType = Cache.CacheType.Session, int cacheExpires = 3600) where T : BaseModelObject;
        /// <summary>
        /// Reads rows as Tdb, which must be a BaseModelObject, and returns them as Tui, which has
        /// no constraint.
        /// </summary>
        ServerResponse<Dictionary<string, List<Tui>>> ArrayGet<Tdb, Tui>(Cache.CacheType cacheType = Cache.CacheType.Session, int cacheExpires = 3600)
            where Tdb : BaseModelObject;

        /// <summary>
        /// The Single variants return one flat list instead of the keyed dictionary of lists that
        /// ArrayGet returns.
        /// </summary>
        ServerResponse<List<Dictionary<string, object>>> ArrayGetSingle(String name, String domain, Cache.CacheType cacheType = Cache.CacheType.Session, int cacheExpires = 3600);
        ServerResponse<List<T>> ArrayGetSingle<T>(Cache.CacheType cacheType = Cache.CacheType.Session, int cacheExpires = 3600) where T : BaseModelObject;

        ServerResponse<List<Tui>> ArrayGetSingle<Tdb, Tui>(Cache.CacheType cacheType = Cache.CacheType.Session, int cacheExpires = 3600)
            where Tdb : BaseModelObject;

        /// <summary>
        /// Both post methods return void, so callers get no ServerResponse to inspect.
        /// </summary>
        void ArrayPost(String name, Object value, String domain);
        void ArrayPostSingle(String name, object value, String domain);
        ServerResponse<Dictionary<String, object>> ChangeUserForgotPassword(String userID, String forgotKey, String newPassword);
        ServerResponse<Dictionary<String, object>> ChangeUserPassword(String oldpassword, String newpassword);
        ServerResponse<String> ChangeUserName(String oldusername, String newusername);
        ServerResponse<string> ConfirmChangeUserName(string userid, string usernamechangeid);
        /// <summary>
        /// T is picked by the caller as the payload type of the response; the same holds for
        /// MarkReadNotificationItem and GetCounters.
        /// </summary>
        ServerResponse<T> DeleteNotificationItem<T>(String ID);

        /// <summary>
        /// Helper method to be used after calling securelogin2 and login
        /// if we are on a mobile we use tokens embaded in the requested url
        /// to automatically login the next time
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="permanent"></param>
        /// <returns></returns>
        bool SetAutoLoginCookie(String username, String password, Boolean permanent);

        /// <summary>
        /// try to login using the cookie sent with the request
        /// used in conjuction with Site.AppFilter
        /// </summary>
        /// <param name="isPermanent">if logged on with the permanent checkbox checked</param>
        /// <param name="ignoreSession"> dont throw an exception, instead do a recursive call</param>
        /// <returns></returns>
        ServerResponse<AuthObject> TryCookieLogin(Boolean isPermanent, Boolean ignoreSession = false);
        bool RemoveAutoLoginCookie();


        ServerResponse<String> ApplicationScope();
        /// <summary>
        /// This Login overload also takes a public key; the two-argument overload appears further
        /// down.
        /// </summary>
        ServerResponse<AuthObject> Login(String username, String password, String publicKey);
        ServerResponse<Dictionary<String, object>> ForgotByUsername(String username);
        ServerResponse<Dictionary<string, object>> GetActivationToken(String username);
        ServerResponse<T> GetCounters<T>();
        ServerResponse<DateTime> GetDateTime();
        ServerResponse<List<Dictionary<String, object>>> GetForgotKey();
        ServerResponse<AuthObject> GuestLogin();

        /// <summary>
        /// Unlike most members, the LoadDetails pair and SaveDetails take the auth token as an
        /// explicit argument.
        /// </summary>
        ServerResponse<UserDetails> LoadDetails(String authToken, String username);
        ServerResponse<UserDetails> LoadDetailsByAccountID(String authToken, String userAccountID);
        /// <summary>
        /// LoadPermissions and LoadRoles are keyed by account ID, while LoadProfile below takes a
        /// user ID.
        /// </summary>
        ServerResponse<List<UserPermissions>> LoadPermissions(String userAccountID);
        ServerResponse<List<UserRoles>> LoadRoles(String userAccountID);
        ServerResponse<List<UserProfile>> LoadProfile(String UserID);
        ServerResponse<AuthObject> Login(String username, String password);
        ServerResponse<T> MarkReadNotificationItem<T>(String ID, Boolean force);
        /// <summary>
        /// Calls a named server method with an argument dictionary. Caching defaults to None here,
        /// whereas ArrayGet defaults to Session; the generic overload returns typed rows instead of
        /// dictionaries.
        /// </summary>
        ServerResponse<List<Dictionary<string, object>>> MethodGetSingle(string domain, string methodName, Dictionary<string, object> methodArgs, EvriVex.Helpers.Classic.Cache.CacheType cacheType = EvriVex.Helpers.Classic.Cache.CacheType.None, int cacheExpires = 3600);
        ServerResponse<List<T>> MethodGetSingle<T>(string domain, string methodName, Dictionary<string, object> methodArgs, EvriVex.Helpers.Classic.Cache.CacheType cacheType = EvriVex.Helpers.Classic.Cache.CacheType.None, int cacheExpires = 3600);
        ServerResponse<Dictionary<string, Object>> RegisterUser(String username, String password, String email);
        /// <summary>
        /// Both renewal methods return a fresh AuthObject, the same type that Login returns.
        /// </summary>
        ServerResponse<AuthObject> Renewal();
        ServerResponse<AuthObject> RenewalZaldeMex();
        /// <summary>
        /// Takes the same fields as ActivateUser, minus forgotKey and vat, with the auth token
        /// first.
        /// </summary>
        ServerResponse<UserDetails> SaveDetails(String authToken, String lastname, String firstname, String phonenumber, String cellnumber, String addressLine1, String addressLine2, string postcode, string city, string region, string countryID);

        /// <summary>
        /// The default domain is the const acConst.AppServer.EvriVex.Domain. A default parameter
        /// value is compiled into each calling site, so changing that constant requires rebuilding
        /// the callers.
        /// </summary>
        ServerResponse<Table> TableSchema(String name, String domain = EvriVex.Config.acConst.AppServer.EvriVex.Domain);
        ServerResponse<Dictionary<string, object>> VerifyUser(string pin);

        /// <summary>
        /// The int pin returned here is what VerifySharePin expects back, together with the same
        /// account ID; it answers with a Boolean result.
        /// </summary>
        ServerResponse<int> GetSharePin(string userAccountID);
        ServerResponse<Boolean> VerifySharePin(String userAccountID, int pin);


        /// <summary>
        /// Returns a bare DateTime rather than a ServerResponse, so there is no response status to
        /// check.
        /// </summary>
        DateTime GetServerVersion();
        
    }
}
