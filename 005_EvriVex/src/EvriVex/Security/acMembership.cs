/*
 * Manages one session's sign-in state against an IacAppServer. acMembership logs in by
 * credentials, cookie or as guest, and it registers, activates, resets passwords and renews the
 * token, keeping the current AuthObject. Any operation that swaps that object or the active
 * account sets MemberIsStale, and the next Member() call builds a fresh acMembershipUser from the
 * current AuthObject and server version. acMembershipUser loads details, profiles, permissions and
 * roles from the server on first read and caches each result for the life of that instance. The
 * active account ID is shared through the app context's session storage under "userAccountID",
 * written by ChangeActiveUserAccount and read by ActiveAccountDetails.
 */
using Fenvovia.Libs.Base;
using EvriVex.Config;
using EvriVex.Helpers;
using EvriVex.ModelObjects;
using EvriVex.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web;

namespace EvriVex.Security {
    public class acMembership {
        /// <summary>
        /// Server facade that every operation calls; only TryCookieLogin and Logout guard against
        /// it being null.
        /// </summary>
        private IacAppServer _appServer;
        /// <summary>
        /// Set after every successful credential login, and by a renewal only while still
        /// DateTime.MinValue; handed to each acMembershipUser, where IsLoggedIn uses it to choose
        /// local or UTC time.
        /// </summary>
        private DateTime _serverVersion;
        /// <summary>
        /// Current auth result, whose cookie is the token; replaced by login, cookie login, Confirm
        /// and successful renewals.
        /// </summary>
        private AuthObject _authObject;
        /// <summary>
        /// Read-once values: Register and ForgotPassword fill them, and their getters clear them
        /// after returning.
        /// </summary>
        private string _forgotKey;
        private string _forgotID;
        /// <summary>
        /// Instance returned by Member(); replaced only when MemberIsStale is set.
        /// </summary>
        private acMembershipUser _acMembershipUser;

        /// <summary>
        /// Raised by each call that changes the auth object or active account, and cleared by
        /// Member() once it rebuilds the user.
        /// </summary>
        protected bool MemberIsStale;
        public bool IsCookieLogin {
            get {
                // Checks only that the cookie named by the current dual-context session is
                // present, not what it holds.
                return HttpContext.Current.Request.Cookies[acDualContext.Current.Session.CookieName] != null;
            }
        }
        public DateTime _ServerVersion {
            get { return _serverVersion; }
            set { _serverVersion = value; }
        }
        public AuthObject AuthObject {
            get {
                // A missing object or empty token triggers a guest login, which sets _authObject
                // as a side effect; if that login returns false the getter returns whatever is
                // held, possibly null.
                if (_authObject == null || (_authObject != null && _authObject.cookie == "")) {
                    GuestLogin();
                }
                return _authObject;
            }
        }
        public string AuthToken {
            get {
                return AuthObject.cookie;
            }
        }
        public TimeSpan TimeOut {
            get {
                // Token lifetime as expiry minus creation, e.g. created 10:00 and expiring 10:20
                // gives 20 minutes; any exception here, such as a null AuthObject, yields one
                // minute instead.
                try { return (AuthObject.expired - AuthObject.created); }
                catch { return new TimeSpan(0, 1, 0); }
            }
        }
        public string ForgotKey {
            get {
                // Returns the stored key and blanks it, so a second read on the same instance
                // gives an empty string.
                string f = _forgotKey;
                _forgotKey = "";
                return f;
            }
        }
        public string ForgotID {
            get {
                string f = _forgotID;
                _forgotID = "";
                return f;
            }
        }
        //*********************************************************************
        //
        // Constructor
        //
        //*********************************************************************
        public acMembership(IacAppServer appServer) {

            // Temporary use
            _forgotKey = "";
            _forgotID = "";
            // Member user
            _acMembershipUser = new acMembershipUser();
            // Starts stale so the first Member() call replaces the empty user with one built from
            // the server.
            MemberIsStale = true;
            _appServer = appServer;
        }

        //*********************************************************************
        //
        // Membership functions
        //
        //*********************************************************************
        public bool TryCookieLogin(bool rememberme, bool ignoreSession = false) {
            // Without a server it reports false and leaves all state untouched.
            if (_appServer == null)
                return false;

            var result = _appServer.TryCookieLogin(rememberme, ignoreSession);
            // A non-OK response throws poException with the server's code; a null response falls
            // through, sets _authObject to null and still returns true, so the next AuthObject
            // read does a guest login.
            if (result != null && result.Status != "OK")
                throw new poException(poExceptionType.Fenvovia, result.Error, (int)result.Code);

            _authObject = result?.TResult;
            MemberIsStale = true;
            return true;
        }
        public bool Login(string username, string password, bool rememberme, string publicKey = null) {
            ServerResponse<AuthObject> loginResult = null;
            // Without a public key, exceptions from the server are swallowed, loginResult stays
            // null and the method returns false; with a key they propagate.
            if (string.IsNullOrEmpty(publicKey)) {
                try {
                    loginResult = _appServer.Login(username, password);
                }
                catch { }
            } else {
                loginResult = _appServer.Login(username, password, publicKey);
            }
            if (loginResult != null && loginResult.Status != "OK") {
                // Code 902 is reported as a plain false return; every other non-OK code throws
                // poException carrying the server error.
                if (loginResult.Code != 902) {
                    throw new poException(poExceptionType.Fenvovia, loginResult.Error, (int)loginResult.Code);
                } else {
                    return false;
                }
            }
            if (loginResult == null)
                return false;

            // Version is fetched before the new auth object is stored, so each successful login
            // refreshes it.
            _ServerVersion = _appServer.GetServerVersion();
            _authObject = loginResult.TResult;
            MemberIsStale = true;

            // Guests never get an auto-login cookie; for other users rememberme is passed through
            // to the server.
            if (username != "guest")
                _appServer.SetAutoLoginCookie(username, password, rememberme);

            return true;
        }
        public bool Login(string username, string password, string publicKey = null) {
            return Login(username, password, false, publicKey);
        }
        public bool GuestLogin() {
            // Goes through the overload without rememberme, so it is false, and the guest username
            // skips the auto-login cookie.
            return Login("guest", "1", null);
        }
        public acMembershipUser Member() {
            // The new user captures the current AuthObject, which may itself trigger a guest
            // login, and starts with empty caches, so details and roles are re-fetched after every
            // state change.
            if (MemberIsStale) {
                _acMembershipUser = new acMembershipUser(_appServer, AuthObject, _ServerVersion);
                MemberIsStale = false;
            }
            return _acMembershipUser;
        }
        public string Register(string username, string password) {
            // The username is also sent as the third argument; on success an activation token is
            // requested, its ForgotKey stored for one read through ForgotKey, and the token
            // response's status returned; otherwise the registration code is returned as text.
            var result = _appServer.RegisterUser(username, password, username);
            if (result.Status == "OK") {
                ServerResponse<Dictionary<string, object>> forgotToken = _appServer.GetActivationToken(username);
                _forgotKey = forgotToken.TResult["ForgotKey"].ToString();
                return forgotToken.Status;
            }
            return result.Code.ToString();
        }
        public string Confirm(string confirmationCode, string lastname, string firstname, string phonenumber, string cellnumber, string VAT, string addressLine1, string addressLine2, string postcode, string city, string region, string selectedCountry) {
            var result = _appServer.ActivateUser(confirmationCode, lastname, firstname, phonenumber, cellnumber, VAT, addressLine1, addressLine2, postcode, city, region, selectedCountry);
            // A successful activation returns an auth object that replaces the current one,
            // signing the user in and marking the member stale.
            if (result.Status == "OK") {
                _authObject = result.TResult;
                MemberIsStale = true;
                return "OK";
            }
            return result.Code.ToString();
        }
        public string Validate(string verificationCode) {
            // Changes no local state; returns "OK" or the server code as text.
            var result = _appServer.VerifyUser(verificationCode);
            if (result.Status == "OK") {
                return "OK";
            }
            return result.Code.ToString();
        }

        public string ForgotPassword(string username) {
            var result = _appServer.ForgotByUsername(username);
            // The key and ID are captured whenever readable, even when Status is not OK; a missing
            // entry or null TResult is ignored, and any value not read keeps its earlier content.
            try {
                _forgotKey = result.TResult["ForgotKey"].ToString();
                _forgotID = result.TResult["Id"].ToString();
            }
            catch { }
            if (result.Status == "OK") {
                return "OK";
            }
            return result.Code.ToString();
        }

        public string ForgotPasswordReset(string forgotID, string forgotKey, string newPasswrod) {
            var result = _appServer.ChangeUserForgotPassword(forgotID, forgotKey, newPasswrod);
            if (result.Status == "OK") {
                return "OK";
            }
            return result.Code.ToString();
        }
        public string GetForgotKey() {
            var result = _appServer.GetForgotKey();
            // Reads POFORGOTKEY from the first row only; a non-OK status, a null or empty list, or
            // a missing column all give an empty string.
            if (result.Status == "OK" && result.TResult != null && result.TResult.Count != 0) {
                if (result.TResult.First().ContainsKey("POFORGOTKEY")) {
                    return result.TResult.First()["POFORGOTKEY"].ToString();
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Member has to be logged in to change the password
        /// </summary>
        public string ChangePassword(string oldpassword, string newpassword) {
            var result = _appServer.ChangeUserPassword(oldpassword, newpassword);
            if (result.Status == "OK") {
                return "OK";
            }
            return result.Code.ToString();
        }


        public ServerResponse<string> ChangeUserName(string oldusername, string newusername) {
            // Hands back the raw server response, so callers must check Status themselves.
            var result = _appServer.ChangeUserName(oldusername, newusername);
            return result;
        }
        public ServerResponse<string> ConfirmChangeUserName(string userid, string usernamechangeid) {
            var result = _appServer.ConfirmChangeUserName(userid, usernamechangeid);
            return result;
        }

        /// <summary>
        /// Causes premature refresh of the instance
        /// </summary>
        public void Reload() {
            // A hard refresh bypasses the 30-second threshold.
            Refresh(true);
        }
        /// <summary>
        /// Returns 0 when no renewal was due or it succeeded, 909 when there is no auth object or a
        /// signed-in session would turn into a guest one, otherwise the server's code. Example:
        /// AuthCreated 12:00:00 and now 12:00:20 skips renewal and returns 0; at 12:00:31 it
        /// renews.
        /// </summary>
        public int Refresh(bool bHard = false) {
            if (_authObject != null) {
                double dThreshhold = 30; // After this time {30 sec} a refresh is allowed
                // Member() may rebuild the user here; AuthCreated reflects the auth object that
                // user captured.
                if (bHard || Member().AuthCreated.AddSeconds(dThreshhold) < DateTime.UtcNow) {
                    var result = _appServer.Renewal();
                    if (result.Status == "OK") {
                        // A renewal that would turn a signed-in user into a guest is refused, and
                        // the previous auth object is kept.
                        if (_authObject.guest == 0 && result.TResult.guest == 1) {
                            return 909; //"acMember object with an invalid state. Error while communicatng with the Service!"
                        } else {
                            _authObject = result.TResult;
                            // Fetched only when no version is known yet, e.g. after a cookie
                            // login, which does not set it.
                            if (_ServerVersion == DateTime.MinValue) {
                                _ServerVersion = _appServer.GetServerVersion();
                            }
                            // Marked stale so the next Member() sees the renewed creation and
                            // expiry times.
                            MemberIsStale = true;
                        }
                    } else {
                        return (int)result.Code;
                    }
                }
            } else {
                return 909;//"acMember: Not Initialized";
            }
            return 0;
        }

        public void ReloadZaldeMex() {
            RefreshZaldeMex(true);
        }
        /// <summary>
        /// Same thresholds, guest check and return codes as Refresh, but renewal goes through
        /// RenewalZaldeMex.
        /// </summary>
        public int RefreshZaldeMex(bool bHard = false) {
            if (_authObject != null) {
                double dThreshhold = 30; // After this time {30 sec} a refresh is allowed
                if (bHard || Member().AuthCreated.AddSeconds(dThreshhold) < DateTime.UtcNow) {
                    var result = _appServer.RenewalZaldeMex();
                    if (result.Status == "OK") {
                        if (_authObject.guest == 0 && result.TResult.guest == 1) {
                            return 909; //"acMember object with an invalid state. Error while communicatng with the Service!"
                        } else {
                            _authObject = result.TResult;
                            if (_ServerVersion == DateTime.MinValue) {
                                _ServerVersion = _appServer.GetServerVersion();
                            }
                            MemberIsStale = true;
                        }
                    } else {
                        return (int)result.Code;
                    }
                }
            } else {
                return 909;//"acMember: Not Initialized";
            }
            return 0;
        }
        public bool Logout() {
            // The session is destroyed and the auto-login cookie removed before switching to
            // guest, so the new guest state starts from an empty session.
            acConfig.AppContext<acAppContext>().DestroySession();
            _appServer?.RemoveAutoLoginCookie();

            if (GuestLogin()) {
                return true;
            } else {
                // A failed guest login throws instead of returning false.
                throw new UnauthorizedAccessException("Login failed for guest!");
            }
        }
        public void ChangeActiveUserAccount(string UserAccountID) {
            // Only signed-in, non-guest, unexpired users may switch; others get
            // UnauthorizedAccessException.
            if (Member().IsLoggedIn) {
                if (!string.IsNullOrWhiteSpace(UserAccountID)) {
                    // ActiveAccountDetails reads this session key; a blank argument resets it to
                    // the user's own account ID.
                    acConfig.AppContext<acAppContext>().AddItem("userAccountID", UserAccountID, acAppContext.StorageLevel.Session);
                } else {
                    acConfig.AppContext<acAppContext>().AddItem("userAccountID", Member().Details.acUserAccountID, acAppContext.StorageLevel.Session);
                }
                // Stale so a fresh user drops the cached account details, permissions and roles of
                // the previous account.
                MemberIsStale = true;
            } else {
                throw new UnauthorizedAccessException("Login failed for guest!");
            }
        }

    }

    /// <summary>
    /// Snapshot of one auth object; each lazy property loads once on first successful read and is
    /// not cleared, so acMembership replaces the whole instance rather than refreshing it.
    /// </summary>
    public class acMembershipUser {
        private IacAppServer _appServer;
        private AuthObject _authObject;
        private DateTime _serverVersion;

        private List<UserProfile> _profiles;       // Lazy loaded
        private UserDetails _details;           // Lazy loaded
        private UserDetails _accountDetails;           // Lazy loaded
        private List<UserPermissions> _permissions;    // Lazy loaded
        private List<UserPermissions> _accountPermissions;    // Lazy loaded
        private List<UserRoles> _roles;            // Lazy loaded
        private List<UserRoles> _accountRoles;            // Lazy loaded

        public acMembershipUser(IacAppServer appServer, AuthObject authObject, DateTime serverVersion) {
            _appServer = appServer;
            _authObject = authObject;
            _serverVersion = serverVersion;
        }
        /// <summary>
        /// Leaves server and auth null: IsLoggedIn is false, Username is "Guest" and Details
        /// returns null.
        /// </summary>
        public acMembershipUser() {
        }

        //*********************************************************************
        //
        // Properties
        //
        //*********************************************************************
        public List<UserProfile> Profiles {
            get {
                // LoadProfile at call
                if (_profiles == null) {
                    // Keyed by Details.poUserID, so the first read may load details too; a non-OK
                    // response throws and leaves the cache null, so the next read tries again.
                    var result = _appServer.LoadProfile(Details.poUserID);
                    if (result.Status == "OK") {
                        _profiles = result.TResult;
                    } else {
                        throw new Exception("Cannot load Profiles: " + result.Error);
                    }
                }
                return _profiles;
            }
        }
        public UserProfile ActiveProfile {

            get {
                // First profile with acActive equal to 1, or null if none.
                return Profiles.Where(o => o.acActive == 1).FirstOrDefault();
            }
        }

        public UserDetails Details {
            get {
                // LoadDetails at call
                if (_details == null || _details.poUsername == null) {
                    if (_appServer == null)
                        return null;
                    var result = _appServer.LoadDetails(_authObject.cookie, Username);
                    if (result.Status == "OK") {
                        if (result.TResult != null) {
                            _details = result.TResult;
                        } else {
                            _details = new UserDetails();
                        }
                    }
                    else if (result.Error.Substring(0, 3) == "903") {
                        // no details yet
                        _details = new UserDetails();
                    }
                    else {
                        if (result.Error.Substring(0, 3) == "922" || result.Error.Substring(0, 3) == "923") {
                            throw new Exception(result.Error);
                        } else {
                            throw new Exception("Cannot load Details: " + result.Error);
                        }
                    }
                }
                return _details;
            }
        }


        public UserDetails ActiveAccountDetails {

            get {
                // LoadDetails at call

                string accountID = acConfig.AppContext<acAppContext>().GetItem<string>("userAccountID", acAppContext.StorageLevel.Session);
                // Falls back to the user's own account when no account was chosen in the session.
                if (accountID == null) { accountID = Details.acUserAccountID; }
                // The cache is keyed by account ID: with account A cached, a read after switching
                // to B loads again, while another read for A is served from the cache.
                if (_accountDetails != null && _accountDetails.acUserAccountID == accountID) {
                    return _accountDetails;
                }

                var result = _appServer.LoadDetailsByAccountID(_authObject.cookie, accountID);

                if (result.Status == "OK") {
                    _accountDetails = result.TResult;
                } else {
                    throw new Exception("Cannot load ActiveAccountDetails: " + result.Error);
                }
                return _accountDetails;
            }
        }

        public List<UserPermissions> Permissions {
            get {
                // LoadPermissions at call
                if (_permissions == null) {
                    // Uses the user's own account; the ActiveAccount variants use the account
                    // chosen through the session.
                    var result = _appServer.LoadPermissions(Details.acUserAccountID);
                    if (result.Status == "OK") {
                        _permissions = result.TResult;
                    } else {
                        throw new Exception("Cannot load Permissions: " + result.Error);
                    }
                }
                return _permissions;
            }
        }

        public List<UserPermissions> ActiveAccountPermissions {
            get {
                if (_accountPermissions == null) {
                    // Cached once per instance; after an account switch the member is stale, so
                    // the new account's permissions come from a fresh instance.
                    var result = _appServer.LoadPermissions(ActiveAccountDetails.acUserAccountID);
                    if (result.Status == "OK") {
                        _accountPermissions = result.TResult;
                    } else {
                        throw new Exception("Cannot load ActiveAccountPermissions: " + result.Error);
                    }
                }
                return _accountPermissions;
            }
        }

        public List<UserRoles> Roles {
            get {
                // LoadRoles at call
                if (_roles == null) {
                    var result = _appServer.LoadRoles(Details.acUserAccountID);
                    if (result.Status == "OK") {
                        _roles = result.TResult;
                    } else {
                        throw new Exception("Cannot load Roles: " + result.Error);
                    }
                }
                return _roles;
            }
        }

        public List<UserRoles> ActiveAccountRoles {
            get {
                // LoadRoles at call
                if (_accountRoles == null) {
                    var result = _appServer.LoadRoles(ActiveAccountDetails.acUserAccountID);
                    if (result.Status == "OK") {
                        _accountRoles = result.TResult;
                    } else {
                        throw new Exception("Cannot load ActiveAccountRoles: " + result.Error);
                    }
                }
                return _accountRoles;
            }
        }

        public bool HasAcceptedTerms {
            get {
                // A null value counts as 0, and only exactly 1 means accepted.
                int nTermsAccepted = Details.acTermsAccepted ?? 0;
                if (nTermsAccepted != 1) {
                    return false;
                }
                return true;
            }

        }

        public bool IsGuest {
            get {
                return _authObject.guest == 1;
            }
        }
        public bool IsVerified {
            // Only poActive 2 counts as verified, while IsConfirmed accepts 1 or above, so every
            // verified user is also confirmed.
            get { return (Details.poActive == 2); }                          // Get changes to _auth
        }
        public bool IsConfirmed {
            get { return (Details.poActive >= 1); }                          // Get changes to _auth
        }
        public bool IsLoggedIn {
            get {
                if (_authObject == null) {
                    return false;
                }
                if (_authObject.guest == 1) {
                    return false;
                }
                // Servers older than a fixed cut-off have expiry compared to local time and newer
                // ones to UTC; a version never fetched stays DateTime.MinValue and takes the
                // local-time branch.
                var dt = _serverVersion < new DateTime(2019, 12, 1) ? DateTime.Now : DateTime.UtcNow;
                if (_authObject.expired < dt) {
                    return false;
                }
                return true;
            }
        }


        public bool IsAdmin {
            get {
                // A god role implies admin; both checks load Roles on first use.
                if (IsGod) { return true; }
                UserRoles role = Roles.Where(o => o.role == "admin").FirstOrDefault();
                return (role != null);
            }
        }
        public bool IsGod {
            get {
                UserRoles role = Roles.Where(o => o.role == "god").FirstOrDefault();
                return (role != null);
            }
        }
        public bool IsUser {
            get {
                UserRoles role = Roles.Where(o => o.role == "user").FirstOrDefault();
                return (role != null);
            }
        }
        public bool IsVUser {
            get {
                UserRoles role = Roles.Where(o => o.role == "vuser").FirstOrDefault();
                return (role != null);
            }
        }
        public DateTime AuthCreated {
            get { return (_authObject == null ? DateTime.MinValue : _authObject.created); }                 // Get changes to _auth
        }
        public DateTime AuthExpires {
            get { return (_authObject == null ? DateTime.MinValue : _authObject.expired); }                 // Get changes to _auth
        }
        public string Username {
            // This value is what Details sends when loading, so a missing auth object loads
            // details for "Guest".
            get { return (_authObject == null ? "Guest" : _authObject.username); }                 // Get changes to _auth
        }


    }
}
