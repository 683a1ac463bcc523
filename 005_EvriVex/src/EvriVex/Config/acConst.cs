/*
 * Holds compile-time constants shared across the app: the selected SQL dialect, the URL key for a
 * user account, and the vocabulary used to talk to the remote app server, meaning method names,
 * argument keys and this application's connection defaults. Callers build a request by pairing a
 * Methods name with Arguments keys, so each string must match exactly what the server expects.
 * Because every value is const, code in other assemblies embeds the value when it is compiled and
 * must be rebuilt after any edit here.
 */
using System;

namespace EvriVex.Config
{
    public static class acConst
    {

        #region General Configuration
        
        /// <summary>
        /// Lists the SQL dialects a renderer could target; the constant below picks one of them.
        /// </summary>
        public enum SqlEngineRendererEnum
        {
            Firebird,
            MySQL,
            Oracle,
            SqlServer
        }
        
        /// <summary>
        /// Fixed at SqlServer at compile time, so code that branches on this value always takes the
        /// SqlServer path unless this line is changed and the code is rebuilt.
        /// </summary>
        public const SqlEngineRendererEnum SqlEngineRenderer = SqlEngineRendererEnum.SqlServer;

        public static class UrlParams
        {
            /// <summary>
            /// Query-string key under which a user account ID travels in URLs; readers and writers
            /// of that URL must use this same key.
            /// </summary>
            public const String UserAccount = "userAccountID";
        }

        public static class AppServer
        {

            public const String Exception = "AppServerException";

            /// <summary>
            /// Name of the locally stored cookie; it must stay identical wherever the cookie is
            /// written and read, or cookies that already exist stop being recognised.
            /// </summary>
            public const string LocalCookieName = "_atrf09ugjc";

            /// <summary>
            /// Fixed guest credentials, compiled into the application.
            /// </summary>
            public static class GuestLogin
            {
                public const string Username = "guest";
                public const string Password = "1";
            }

            #region acAppServer methods & arguments naming conventions
            /// <summary>
            /// Method names sent to the app server. Casing is mixed (for example "securelogin"
            /// beside "SecureLogin2"), so copy each value exactly rather than normalising its case.
            /// </summary>
            public static class Methods
            {
                public const String Login = "login";
                public const String SecureLogin = "securelogin";
                public const String SecureLogin2 = "SecureLogin2";
                public const String Renewal = "renewal";
                public const String ArrayGet = "arrayget";
                public const String ArrayPost = "arraypost";
                public const String TableSchema = "getdbtableschema";

                /// <summary>
                /// From here on each constant's identifier matches its string value; renaming an
                /// identifier does not change what is sent, but editing a value does.
                /// </summary>
                public const String acPermissions_CheckAllowChangeAccount = "acPermissions_CheckAllowChangeAccount";
                public const String acPermissions_LoadPermissions = "acPermissions_LoadPermissions";
                public const String acPermissions_LoadRoles = "acPermissions_LoadRoles";
                public const String acAUsers_LoadDetails = "acAUsers_LoadDetails";
                public const String acAUsers_LoadProfiles = "acAUsers_LoadProfiles";
                public const String acAUsers_GetForgotKey = "acAUsers_GetForgotKey";
                public const String acAUsers_LoadDetailsByAccountID = "acAUsers_LoadDetailsByAccountID";
                public const String acAUsers_ActivateUser = "acAUsers_ActivateUser";
                public const String acAUsers_VerifyUser = "acAUsers_VerifyUser";
                public const String acAUsers_SaveDetails = "acAUsers_SaveDetails";
                public const String acNotifications_GetNotifications = "acNotifications_GetNotifications";
                public const String acNotifications_GetStickyNotifications = "acNotifications_GetStickyNotifications";
                public const String acNotifications_DeleteNotificationItem = "acNotifications_DeleteNotificationItem";
                public const String acNotifications_MarkReadNotificationItem = "acNotifications_MarkReadNotificationItem";
                public const String acNotifications_InsertNotification = "acNotifications_InsertNotification";
                public const String acNotifications_GetCounters = "acNotifications_GetCounters";
                public const String acMenuItems_GetMenuItems = "acMenuItems_GetMenuItems";

                public const String acAdmin_SELECT = "acAdmin_SELECT";
                public const String acAdmin_INSERT = "acAdmin_INSERT";
                public const String acAdmin_UPDATE = "acAdmin_UPDATE";
                public const String acAdmin_DELETE = "acAdmin_DELETE";

                public const String acUserAccounts_GetParentUserAccounts = "acUserAccounts_GetParentUserAccounts";

                
                public const String acUserAccounts_GetSharePin = "acUserAccounts_GetSharePin";
                public const String acUserAccounts_VerifySharePin = "acUserAccounts_VerifySharePin";

                public const String GetDateTime = "GetDateTime";

                public const String etSeminars_GetSeminarsForRss = "etSeminars_GetSeminarsForRss";


                /// <summary>
                /// Keys for the argument set that goes with a method call. Most are lowercase, but
                /// some, such as "ID", "forgotKey" and "addressLine1", are mixed case and must be
                /// matched exactly.
                /// </summary>
                public static class Arguments
                {
                    /// <summary>
                    /// The auth token argument goes out under the key "cookie", not "token".
                    /// </summary>
                    public const string Token = "cookie";
                    public const string Domain = "domain";
                    public const string Name = "name";
                    public const string SensitiveData = "sensitivedata";
                    public const string Salt = "salt";

                    public const string Credentials = "credentials";
                    public const string Username = "username";
                    public const string Password = "password";

                    public const string AppName = "applicationname";
                    public const string Db = "databasealias";
                    public const string Extras = "extras";
                    public const string Data = "data";
                    public const string Email = "email";
                    public const string TableName = "tablename";
                    public const string SQL = "sql";
                    public const string SqlParams = "prms";
                    public const string SqlArgs = "args";
                    public const string UserAccountID = "useraccountid";
                    public const string ID = "ID";
                    public const string Force = "force";
                    public const string Pin = "pin";
                    public const string Key1 = "key1";
                    public const string Key2 = "key2";
                    public const string NewPassword = "newpassword";
                    public const string OldPassword = "oldpassword";
                    public const string OldUsername = "oldusername";
                    public const string NewUsername = "newusername";
                    public const string UsernameChangeID = "usernamechangeid";
                    public const string UserID = "userid";

                    /// <summary>
                    /// These twelve keys match, in the same order, the parameters of
                    /// IacAppServer.ActivateUser, from forgotKey through countryID.
                    /// </summary>
                    public const string ForgotKey = "forgotKey";
                    public const string Lastname = "lastname";
                    public const string Firstname = "firstname";
                    public const string Phonenumber = "phonenumber";
                    public const string Cellnumber = "cellnumber";//extra
                    public const string VAT = "vat";//extra
                    public const string AddressLine1 = "addressLine1";//extra
                    public const string AddressLine2 = "addressLine2";//extra
                    public const string Postcode = "postcode";//extra
                    public const string City = "city";//extra
                    public const string Region = "region";//extra
                    public const string CountryID = "countryID";//extra
                    /// <summary>
                    /// Paging keys, sent alongside the query-shaping keys below.
                    /// </summary>
                    public const string PageSize = "pagesize";
                    public const string PageIndex = "pageindex";

                    public const string OrderFields = "orderfields";
                    public const string Fields = "fields";
                    public const string WhereColumnName = "wherecolumnname";
                    public const string WhereColumnValue = "wherecolumnvalue";
                    public const string FilterParams = "filterparams";
                    public const string Columns = "columns";
                }
            }
            #endregion

            /// <summary>
            /// Connection defaults for this application: service endpoint, application name,
            /// domain, database alias and extras. Domain is also the default domain argument of
            /// IacAppServer.TableSchema.
            /// </summary>
            public static class EvriVex
            {
                /// <summary>
                /// The endpoint base is a compile-time constant, so pointing the app at another
                /// server requires a rebuild.
                /// </summary>
                public const string ServiceURL = "http://localhost:7001/json/";
                public const string AppName = "EvriVex";
                public const string Domain = "EvriVex";
                public const string DB = "dev4SQL";
                /// <summary>
                /// Extras is the text of an empty JSON object, not an empty string.
                /// </summary>
                public const string Extras = "{}";
            }
        }
        #endregion
    }
}
