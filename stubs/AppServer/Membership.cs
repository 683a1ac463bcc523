// Part of the application-server stand-in (see Server.cs): sign-in, sessions, users, their accounts, profiles, roles and
// the subscription check. Tables: acAUsers, sessions, acUserAccounts, acProfiles, acPermissions (an account's roles),
// acRoles, acRolesDetails, acResources, acOperations, acUsernameChanges.
using System;
using System.Collections.Generic;
using System.Linq;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;

namespace AppServer
{
    public partial class Server
    {
        /// <summary>A user: the details the callers read, with the password and the PIN that verifies the user</summary>
        public class acAUser : UserDetails
        {
            public string Password { get; set; }
            public string acVerificationPin { get; set; }
        }

        public class acUsernameChange
        {
            public string acID { get; set; }
            public string acUserID { get; set; }
            public string acNewUsername { get; set; }
        }

        private static readonly TimeSpan SessionTime = TimeSpan.FromHours(1);

        #region sign-in and sessions

        private object Login(Dictionary<string, object> args)
        {
            string username = Arg(args, "username");
            var user = store.Rows<acAUser>("acAUsers").FirstOrDefault(u => SameName(u, username) && u.Password == Arg(args, "password"));
            if (user == null)
            {
                throw new AppServerException("902 The username or the password is wrong");
            }
            return NewSession(user);
        }

        // sensitivedata can't be read without the product's private key: the first active user is signed in
        private object SecureLogin2(Dictionary<string, object> args)
        {
            var user = store.Rows<acAUser>("acAUsers").FirstOrDefault(u => u.poActive >= 1 && u.poIsGuest == 0);
            if (user == null)
            {
                throw new AppServerException("902 There is no active user to sign in");
            }
            return NewSession(user);
        }

        private object Renewal(Dictionary<string, object> args)
        {
            string cookie = Session(args).cookie;
            var sessions = store.Rows<AuthObject>("sessions");
            var session = sessions.First(s => s.cookie == cookie);
            session.created = DateTime.UtcNow;
            session.expired = session.created + SessionTime;
            store.Write("sessions", sessions);
            return session;
        }

        private AuthObject NewSession(acAUser user)
        {
            var session = new AuthObject()
            {
                administrator = user.poIsAdministrator,
                guest = user.poIsGuest,
                created = DateTime.UtcNow,
                expired = DateTime.UtcNow + SessionTime,
                username = user.poUsername,
                cookie = Guid.NewGuid().ToString("N")
            };
            var sessions = store.Rows<AuthObject>("sessions").Where(s => s.expired > DateTime.UtcNow).ToList();
            sessions.Add(session);
            store.Write("sessions", sessions);
            return session;
        }

        /// <summary>The session of the call's cookie: "909 …" when there is none or it expired</summary>
        private AuthObject Session(Dictionary<string, object> args)
        {
            string cookie = Arg(args, "cookie");
            var session = store.Rows<AuthObject>("sessions").FirstOrDefault(s => s.cookie == cookie);
            if (session == null || session.expired < DateTime.UtcNow)
            {
                throw new AppServerException("909 The session is not valid");
            }
            return session;
        }

        /// <summary>The signed-in user of the call; the guest only where guest is true</summary>
        private acAUser CurrentUser(Dictionary<string, object> args, bool guest = false)
        {
            var user = UserByName(Session(args).username);
            if (user.poIsGuest == 1 && !guest)
            {
                throw new AppServerException("909 Sign in first");
            }
            return user;
        }

        private acAUser UserByName(string username)
        {
            var user = store.Rows<acAUser>("acAUsers").FirstOrDefault(u => SameName(u, username));
            if (user == null)
            {
                throw new AppServerException("904 Unknown user " + username);
            }
            return user;
        }

        private static bool SameName(acAUser user, string name)
        {
            return string.Equals(user.poUsername, name, StringComparison.OrdinalIgnoreCase) || (!string.IsNullOrEmpty(user.poEmail) && string.Equals(user.poEmail, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Changes the stored row of a user</summary>
        private acAUser ChangeUser(string userID, Action<acAUser> change)
        {
            var users = store.Rows<acAUser>("acAUsers");
            var user = users.First(u => u.poUserID == userID);
            change(user);
            store.Write("acAUsers", users);
            return user;
        }

        /// <summary>A user's details as the callers read them (without the password)</summary>
        private static UserDetails Details(acAUser user, string userAccountID = null)
        {
            var details = JSON.FromJSON<UserDetails>(JSON.ToJSON(user));
            details.acUserAccountID = userAccountID ?? details.acUserAccountID;
            return details;
        }

        private object CheckExpiredUser(Dictionary<string, object> args)
        {
            return activeUserIDs.Contains(CurrentUser(args, true).poUserID);
        }

        #endregion

        #region registration and passwords

        private object RegisterUser(Dictionary<string, object> args)
        {
            Session(args);
            string username = Arg(args, "username");
            var users = store.Rows<acAUser>("acAUsers");
            if (string.IsNullOrEmpty(username) || users.Any(u => SameName(u, username) || SameName(u, Arg(args, "email"))))
            {
                throw new AppServerException("905 The username is taken");
            }
            var user = new acAUser()
            {
                poUserID = NewID(), poUsername = username, poEmail = Arg(args, "email"), Password = Arg(args, "password"),
                acUserAccountID = NewID(), poForgotKey = NewID(), acVerificationPin = NewPin(4), acTermsAccepted = 0
            };
            users.Add(user);
            store.Write("acAUsers", users);
            Change<acUserAccounts>("acUserAccounts", rows => rows.Add(new acUserAccounts() { acID = user.acUserAccountID, acUserID = user.poUserID, acStatus = 1 }));
            Change<acProfiles>("acProfiles", rows => rows.Add(new acProfiles() { acID = NewID(), acUserID = user.poUserID, acDescription = username, acActive = 1 }));
            string role = store.Rows<acRoles>("acRoles").Where(r => r.acKey == "user").Select(r => r.acID).FirstOrDefault();
            if (role != null)
            {
                Change<acPermissions>("acPermissions", rows => rows.Add(new acPermissions() { acID = NewID(), acUserAccountID = user.acUserAccountID, acRoleID = role, acFromDate = DateTime.UtcNow }));
            }
            // the mail of the real server
            Console.WriteLine("registeruser: {0}, verification PIN {1}", username, user.acVerificationPin);
            return new Dictionary<string, object>() { { "Id", user.poUserID } };
        }

        // the activation token, also asked for by GetActivationToken
        private object ForgotPassword(Dictionary<string, object> args)
        {
            Session(args);
            string key = NewID();
            var user = ChangeUser(UserByName(Arg(args, "username")).poUserID, u => u.poForgotKey = key);
            Console.WriteLine("userforgotpassword: {0}, key {1}", user.poUsername, key);
            return new Dictionary<string, object>() { { "Id", user.poUserID }, { "ForgotKey", key } };
        }

        private object ActivateUser(Dictionary<string, object> args)
        {
            Session(args);
            string key = Arg(args, "forgotKey");
            var user = store.Rows<acAUser>("acAUsers").FirstOrDefault(u => !string.IsNullOrEmpty(key) && u.poForgotKey == key);
            if (user == null)
            {
                throw new AppServerException("906 The activation key is not valid");
            }
            user = ChangeUser(user.poUserID, u =>
            {
                SetDetails(u, args);
                u.Vat = Arg(args, "vat");
                u.acRegion = Arg(args, "region");
                u.poActive = Math.Max(1, u.poActive);
                u.acTermsAccepted = 1;
                u.poForgotKey = null;
            });
            return NewSession(user);
        }

        private object VerifyUser(Dictionary<string, object> args)
        {
            var user = CurrentUser(args);
            if (user.acVerificationPin != Arg(args, "pin"))
            {
                throw new AppServerException("906 The PIN is wrong");
            }
            ChangeUser(user.poUserID, u => u.poActive = 2);
            return new Dictionary<string, object>() { { "Id", user.poUserID } };
        }

        private object GetForgotKey(Dictionary<string, object> args)
        {
            var user = CurrentUser(args);
            var rows = new List<Dictionary<string, object>>();
            if (!string.IsNullOrEmpty(user.poForgotKey))
            {
                rows.Add(new Dictionary<string, object>() { { "POFORGOTKEY", user.poForgotKey } });
            }
            return Table("acAUsers", rows);
        }

        private object ChangeUserForgotPassword(Dictionary<string, object> args)
        {
            Session(args);
            string key = Arg(args, "key2");
            var user = store.Rows<acAUser>("acAUsers").FirstOrDefault(u => u.poUserID == Arg(args, "key1") && !string.IsNullOrEmpty(key) && u.poForgotKey == key);
            if (user == null)
            {
                throw new AppServerException("906 The key is not valid");
            }
            ChangeUser(user.poUserID, u => { u.Password = Arg(args, "newpassword"); u.poForgotKey = null; u.acForcePasswordChange = 0; });
            return new Dictionary<string, object>() { { "Id", user.poUserID } };
        }

        private object ChangeUserPassword(Dictionary<string, object> args)
        {
            var user = CurrentUser(args);
            if (user.Password != Arg(args, "oldpassword"))
            {
                throw new AppServerException("902 The password is wrong");
            }
            ChangeUser(user.poUserID, u => { u.Password = Arg(args, "newpassword"); u.acForcePasswordChange = 0; });
            return new Dictionary<string, object>() { { "Id", user.poUserID } };
        }

        private object ChangeUserName(Dictionary<string, object> args)
        {
            var user = CurrentUser(args);
            string name = Arg(args, "newusername");
            if (!SameName(user, Arg(args, "oldusername")))
            {
                throw new AppServerException("902 The username is wrong");
            }
            if (string.IsNullOrEmpty(name) || store.Rows<acAUser>("acAUsers").Any(u => SameName(u, name)))
            {
                throw new AppServerException("905 The username is taken");
            }
            var change = new acUsernameChange() { acID = NewID(), acUserID = user.poUserID, acNewUsername = name };
            Change<acUsernameChange>("acUsernameChanges", rows => rows.Add(change));
            Console.WriteLine("acUsernameChanges_ChangeUserName: {0} to {1}, confirmation {2}", user.poUsername, name, change.acID);
            return change.acID;
        }

        private object ConfirmChangeUserName(Dictionary<string, object> args)
        {
            Session(args);
            var change = store.Rows<acUsernameChange>("acUsernameChanges").FirstOrDefault(c => c.acID == Arg(args, "usernamechangeid") && c.acUserID == Arg(args, "userid"));
            if (change == null)
            {
                throw new AppServerException("906 The confirmation is not valid");
            }
            string old = null;
            ChangeUser(change.acUserID, u => { old = u.poUsername; u.poUsername = change.acNewUsername; });
            Change<AuthObject>("sessions", rows => rows.Where(s => s.username == old).ToList().ForEach(s => s.username = change.acNewUsername));
            Change<acUsernameChange>("acUsernameChanges", rows => rows.RemoveAll(c => c.acID == change.acID));
            return change.acNewUsername;
        }

        #endregion

        #region details, profiles, accounts, roles

        private object LoadDetails(Dictionary<string, object> args)
        {
            Session(args);
            string username = Arg(args, "username");
            return Table("acAUsers", store.Rows<acAUser>("acAUsers").Where(u => SameName(u, username)).Select(u => Details(u)));
        }

        // an account is its user's, or, shared (a parent account), the parent account's user's
        private object LoadDetailsByAccountID(Dictionary<string, object> args)
        {
            Session(args);
            return Table("acAUsers", new[] { AccountDetails(Account(Arg(args, "useraccountid"))) });
        }

        private UserDetails AccountDetails(acUserAccounts account)
        {
            var owner = string.IsNullOrEmpty(account.acParentUserAccountID) ? account : Account(account.acParentUserAccountID);
            return Details(store.Rows<acAUser>("acAUsers").First(u => u.poUserID == owner.acUserID), account.acID);
        }

        private acUserAccounts Account(string id)
        {
            var account = store.Rows<acUserAccounts>("acUserAccounts").FirstOrDefault(a => a.acID == id);
            if (account == null)
            {
                throw new AppServerException("904 Unknown account " + id);
            }
            return account;
        }

        private object SaveDetails(Dictionary<string, object> args)
        {
            var user = ChangeUser(CurrentUser(args).poUserID, u => SetDetails(u, args));
            return Table("acAUsers", new[] { Details(user) });
        }

        private static void SetDetails(acAUser user, Dictionary<string, object> args)
        {
            user.acLastName = Arg(args, "lastname");
            user.acFirstname = Arg(args, "firstname");
            user.acPhoneNumber = Arg(args, "phonenumber");
            user.acCellNumber = Arg(args, "cellnumber");
            user.acAddressLine1 = Arg(args, "addressLine1");
            user.acAddressLine2 = Arg(args, "addressLine2");
            user.acPostCode = Arg(args, "postcode");
            user.acCity = Arg(args, "city");
            user.acCountryID = Arg(args, "countryID");
        }

        private object LoadProfiles(Dictionary<string, object> args)
        {
            Session(args);
            return Table("acProfiles", store.Rows<UserProfile>("acProfiles").Where(p => p.acUserID == Arg(args, "ID")));
        }

        /// <summary>The roles given to an account now (acPermissions), with their dates</summary>
        private List<acPermissions> Grants(string userAccountID)
        {
            return store.Rows<acPermissions>("acPermissions")
                .Where(p => p.acUserAccountID == userAccountID && (p.acFromDate ?? DateTime.MinValue) <= DateTime.UtcNow && (p.acToDate ?? DateTime.MaxValue) >= DateTime.UtcNow).ToList();
        }

        private object LoadRoles(Dictionary<string, object> args)
        {
            Session(args);
            var roles = store.Rows<acRoles>("acRoles");
            return Table("acRoles", Grants(Arg(args, "useraccountid")).Join(roles, p => p.acRoleID, r => r.acID, (p, r) => new UserRoles()
            {
                role = r.acKey,
                from = p.acFromDate ?? DateTime.MinValue,
                to = p.acToDate ?? DateTime.MaxValue
            }));
        }

        // the operations on resources the account's roles allow (acRolesDetails)
        private object LoadPermissions(Dictionary<string, object> args)
        {
            Session(args);
            var roles = Grants(Arg(args, "useraccountid")).Select(p => p.acRoleID).ToList();
            var resources = store.Rows<acResources>("acResources");
            var operations = store.Rows<acOperations>("acOperations");
            return Table("acPermissions", store.Rows<acRolesDetails>("acRolesDetails").Where(d => roles.Contains(d.acRoleID)).Select(d => new UserPermissions()
            {
                resource = resources.Where(r => r.acID == d.acResourceID).Select(r => r.acKey).FirstOrDefault(),
                operation = operations.Where(o => o.acID == d.acOperationID).Select(o => o.acKey).FirstOrDefault()
            }));
        }

        // the user may work in an account of theirs that is active (a shared one once its PIN is verified)
        private object CheckAllowChangeAccount(Dictionary<string, object> args)
        {
            var user = CurrentUser(args);
            return Table("Table", new[] { store.Rows<acUserAccounts>("acUserAccounts").Any(a => a.acID == Arg(args, "useraccountid") && a.acUserID == user.poUserID && a.acStatus == 1) });
        }

        private object GetSharePin(Dictionary<string, object> args)
        {
            Session(args);
            string id = Account(Arg(args, "useraccountid")).acID;
            string pin = null;
            Change<acUserAccounts>("acUserAccounts", rows =>
            {
                var account = rows.First(a => a.acID == id);
                pin = account.acVerificationPin = account.acVerificationPin ?? NewPin(4);
            });
            return Table("Table", new[] { int.Parse(pin) });
        }

        private object VerifySharePin(Dictionary<string, object> args)
        {
            Session(args);
            string id = Account(Arg(args, "useraccountid")).acID;
            bool verified = false;
            Change<acUserAccounts>("acUserAccounts", rows =>
            {
                var account = rows.First(a => a.acID == id);
                verified = account.acVerificationPin == Arg(args, "pin");
                account.acStatus = verified ? (short)1 : account.acStatus;
                account.acVerificationTrials = verified ? 0 : (account.acVerificationTrials ?? 0) + 1;
            });
            return Table("Table", new[] { verified });
        }

        // the accounts shared with the user: the details of the account's parent, under the user's account id
        private object GetParentUserAccounts(Dictionary<string, object> args)
        {
            var user = CurrentUser(args);
            return Table("acUserAccounts", store.Rows<acUserAccounts>("acUserAccounts")
                .Where(a => a.acUserID == user.poUserID && !string.IsNullOrEmpty(a.acParentUserAccountID) && a.acStatus == 1).Select(AccountDetails));
        }

        #endregion

        /// <summary>Changes the stored rows of a table</summary>
        private void Change<T>(string table, Action<List<T>> change)
        {
            var rows = store.Rows<T>(table);
            change(rows);
            store.Write(table, rows);
        }
    }
}
