// Part of the application-server stand-in (see Server.cs): the program's data (part 002), kept per profile of the
// signed-in user: its ERP database connections (ecCfgProfileDbSettings), the connector queries (ecCfgConnectorQueries,
// a file of the data folder with Queries and DateFilter that ships empty), the synced versions per query
// (ecCfgProfileQueries), the uploaded entities (ecAbstract, each row with the server's revision number), the Excel uploads
// (ecExcelPort), the pings (ecIAmAlive) and the sharing of companies' data with other users (ecAccountData).
using System;
using System.Collections.Generic;
using System.Linq;
using EvriVex.Helpers.Classic;
using EvriVex.ModelObjects;
using Newtonsoft.Json.Linq;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.ECService.Contracts;

namespace AppServer
{
    public partial class Server
    {
        public class ecCfgProfileDbSetting : ecDbSettingModel
        {
            public string ecProfileID { get; set; }
        }

        public class ecCfgProfileQuery : ecCfgProfileQueryModel
        {
            public string ecProfileID { get; set; }
            public string ecQueryID { get; set; }
            public long? ecLatestSyncVersion { get; set; }
        }

        public class ecCfgConnectorQueries
        {
            public List<ecConnectorQueryModel> Queries { get; set; }
            public string DateFilter { get; set; }
        }

        /// <summary>A company's data (by VAT) shared by its owner with a user's account, or with one not registered yet</summary>
        public class ecAccountData
        {
            public string ecID { get; set; }
            public string ecOwnerID { get; set; }
            public string ecCompanyVat { get; set; }
            public string ecUserAccountID { get; set; }
            public string ecUnregUserAccID { get; set; }
            public string ecUnregUsernameOrVat { get; set; }
            public string ecVerificationPin { get; set; }
        }

        // the user's active profile
        private string ProfileID(acAUser user)
        {
            return store.Rows<acProfiles>("acProfiles").Where(p => p.acUserID == user.poUserID).OrderByDescending(p => p.acActive == 1).Select(p => p.acID).FirstOrDefault() ?? user.poUserID;
        }

        #region database settings

        private object GetDbSettings(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            return Table("Table", store.Rows<ecCfgProfileDbSetting>("ecCfgProfileDbSettings").Where(s => s.ecProfileID == profile));
        }

        // one connection a product
        private object SaveDbSetting(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            var product = (ProductTypeEnum)Enum.Parse(typeof(ProductTypeEnum), Arg(args, "ProductCode"));
            ecCfgProfileDbSetting setting = null;
            Change<ecCfgProfileDbSetting>("ecCfgProfileDbSettings", rows =>
            {
                setting = rows.FirstOrDefault(s => s.ecProfileID == profile && s.ecProductCode == product);
                if (setting == null)
                {
                    rows.Add(setting = new ecCfgProfileDbSetting() { ecID = NewID(), ecProfileID = profile, ecProductCode = product });
                }
                setting.ecHost = Arg(args, "Host");
                setting.ecDatabase = Arg(args, "Database");
                setting.ecUsername = Arg(args, "Username");
                setting.ecPassword = Arg(args, "Password");
                setting.ecProductVersion = LongArg(args, "ProductVersion");
                setting.ecActive = Convert.ToBoolean(Arg(args, "Active") ?? "false");
                setting.ecAllowSync = Arg(args, "AllowSync") == null ? (bool?)null : Convert.ToBoolean(Arg(args, "AllowSync"));
            });
            return Table("Table", new[] { setting });
        }

        private object DeleteDbSettings(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            var deleted = store.Rows<ecCfgProfileDbSetting>("ecCfgProfileDbSettings").Where(s => s.ecProfileID == profile).ToList();
            Change<ecCfgProfileDbSetting>("ecCfgProfileDbSettings", rows => rows.RemoveAll(s => s.ecProfileID == profile));
            return Table("Table", deleted);
        }

        #endregion

        #region connector queries and synced versions

        // the queries of the products sent (ecProductVersion of a query: the product's lowest version it reads), with the
        // profile's synced version of each
        private object GetConnectorQueries(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            var products = JSON.FromJSON<List<ecProductVersionPair>>(Arg(args, "ProductVersions") ?? "[]");
            var synced = store.Rows<ecCfgProfileQuery>("ecCfgProfileQueries").Where(q => q.ecProfileID == profile).ToList();
            var queries = (store.Read<ecCfgConnectorQueries>("ecCfgConnectorQueries") ?? new ecCfgConnectorQueries()).Queries ?? new List<ecConnectorQueryModel>();
            var answer = queries.Where(q => products.Any(p => p.ecProductCode == q.ecProductCode && (string.IsNullOrEmpty(q.ecProductVersion) || Convert.ToInt64(q.ecProductVersion) <= p.ecProductVersion))).ToList();
            foreach (var query in answer)
            {
                var state = synced.FirstOrDefault(s => s.ecQueryID == query.ecID);
                query.ecProfileQueryID = state != null ? state.ecProfileQueryID : null;
                query.ecLatestSyncVersion = state != null ? state.ecLatestSyncVersion : null;
            }
            return Table("Table", answer);
        }

        private object GetDateLimit(Dictionary<string, object> args)
        {
            CurrentUser(args);
            var queries = store.Read<ecCfgConnectorQueries>("ecCfgConnectorQueries");
            var rows = new List<Dictionary<string, object>>();
            if (queries != null && !string.IsNullOrEmpty(queries.DateFilter))
            {
                rows.Add(new Dictionary<string, object>() { { "ECDATEFILTER", queries.DateFilter } });
            }
            return Table("Table", rows);
        }

        private object SaveProfileQuery(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            string id = Arg(args, "ProfileQueryID");
            ecCfgProfileQuery query = null;
            Change<ecCfgProfileQuery>("ecCfgProfileQueries", rows =>
            {
                query = rows.FirstOrDefault(q => q.ecProfileID == profile && (!string.IsNullOrEmpty(id) ? q.ecProfileQueryID == id : q.ecQueryID == Arg(args, "QueryID")));
                if (query == null)
                {
                    rows.Add(query = new ecCfgProfileQuery() { ecProfileQueryID = NewID(), ecProfileID = profile, ecQueryID = Arg(args, "QueryID") });
                }
                query.ecLatestSyncVersion = LongArg(args, "LatestVersion");
            });
            return Table("Table", new[] { query });
        }

        // initial: nothing synced yet for the profile
        private object IsInitialSync(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            return Table("Table", new[] { new ecIsInitialSyncModel() { IsInitialSync = !store.Rows<ecCfgProfileQuery>("ecCfgProfileQueries").Any(q => q.ecProfileID == profile) } });
        }

        #endregion

        #region entities

        /// <summary>The profile's stored rows of an entity</summary>
        private List<Dictionary<string, object>> Entities(List<Dictionary<string, object>> rows, string profile, string entity)
        {
            return rows.Where(r => Arg(r, "ecProfileID") == profile && Arg(r, "ecSyncEntity") == entity).ToList();
        }

        // the rows of the entity in the uploaded document ({"ecAbstract": {"<entity>": row or [rows]}}), stored by their
        // syncid with a new revision number each; a row without syncid fails
        private object Import(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            string entity = Arg(args, "SyncEntity");
            var syncEvent = new ecSyncEventModel()
            {
                ecSyncEventID = NewID(), ecSyncQueryID = Arg(args, "QueryID"), ecSyncSessionID = Arg(args, "SyncSessionID"),
                ecSyncEntity = entity, ecStartDateTime = DateTime.Now, ecStatus = 1
            };
            var document = JSON.FromJSON<JToken>(Arg(args, "JsonData") ?? "{}") as JObject;
            var data = document != null ? document["ecAbstract"] as JObject : null;
            JToken items = data != null ? data[entity] : null;
            Change<Dictionary<string, object>>("ecAbstract", rows =>
            {
                long revision = rows.Select(r => LongArg(r, "ECREVISIONNUMBER") ?? 0).DefaultIfEmpty(0).Max();
                var stored = Entities(rows, profile, entity);
                foreach (var item in items is JArray ? items.Children<JObject>().ToList() : items is JObject ? new List<JObject>() { (JObject)items } : new List<JObject>())
                {
                    string syncid = (string)item["syncid"];
                    if (syncid == null)
                    {
                        syncEvent.ecFailedRecords++;
                        continue;
                    }
                    var row = stored.FirstOrDefault(r => Arg(r, "syncid") == syncid);
                    if (row == null)
                    {
                        rows.Add(row = new Dictionary<string, object>() { { "ecProfileID", profile }, { "ecSyncEntity", entity } });
                        syncEvent.ecInsRecords++;
                    }
                    else
                    {
                        syncEvent.ecUpdRecords++;
                    }
                    foreach (var field in item.Properties())
                    {
                        row[field.Name] = field.Value;
                    }
                    row["ECREVISIONNUMBER"] = ++revision;
                }
            });
            syncEvent.ecEndDateTime = DateTime.Now;
            return Table("Table", new[] { syncEvent });
        }

        // the revisions of the entity (MinMaxTable) stored after LatestVersion
        private object GetMinMaxVersions(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            long latest = LongArg(args, "LatestVersion") ?? -1;
            var revisions = Entities(store.Rows<Dictionary<string, object>>("ecAbstract"), profile, Arg(args, "MinMaxTable"))
                .Select(r => LongArg(r, "ECREVISIONNUMBER") ?? 0).Where(r => r > latest).ToList();
            var rows = new List<Dictionary<string, object>>();
            if (revisions.Count != 0)
            {
                rows.Add(new Dictionary<string, object>() { { "minVersion", revisions.Min() }, { "maxVersion", revisions.Max() } });
            }
            return Table("Table", rows);
        }

        // a batch (BatchStart from 1) of the entity's rows with revisions from MinSyncVersion to MaxSyncVersion, each with the total
        private object GetDataToDownload(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            long min = LongArg(args, "MinSyncVersion") ?? 0;
            long max = LongArg(args, "MaxSyncVersion") ?? long.MaxValue;
            var rows = Entities(store.Rows<Dictionary<string, object>>("ecAbstract"), profile, Arg(args, "SyncEntity"))
                .Where(r => (LongArg(r, "ECREVISIONNUMBER") ?? 0) >= min && (LongArg(r, "ECREVISIONNUMBER") ?? 0) <= max)
                .OrderBy(r => LongArg(r, "ECREVISIONNUMBER")).ToList();
            int length = (int)(LongArg(args, "BatchLength") ?? 1000);
            int start = (int)(LongArg(args, "BatchStart") ?? 1);
            return Table("Table", rows.Skip((start - 1) * length).Take(length).Select(r =>
            {
                var row = r.Where(f => f.Key != "ecProfileID" && f.Key != "ecSyncEntity").ToDictionary(f => f.Key, f => f.Value);
                row["EvriVex_TotalRows"] = rows.Count;
                return row;
            }));
        }

        // the rows of an Excel file ({"Table": {"Table": {"Table": [rows]}}}) of a company's month, in place of the ones before
        private object ExcelPort(Dictionary<string, object> args)
        {
            string profile = ProfileID(CurrentUser(args));
            var document = JSON.FromJSON<JToken>(Arg(args, "JsonData") ?? "{}");
            var excelRows = document.SelectToken("Table.Table.Table") as JArray ?? new JArray();
            var upload = new Dictionary<string, object>()
            {
                { "CompanyVat", Arg(args, "CompanyVat") }, { "Year", Arg(args, "Year") }, { "Month", Arg(args, "Month") },
                { "IsologismosType", Arg(args, "IsologismosType") }, { "Rows", excelRows.Count }
            };
            Change<Dictionary<string, object>>("ecExcelPort", rows =>
            {
                rows.RemoveAll(r => Arg(r, "ecProfileID") == profile && new[] { "CompanyVat", "Year", "Month", "IsologismosType" }.All(k => Arg(r, k) == Arg(upload, k)));
                rows.Add(new Dictionary<string, object>(upload) { { "ecProfileID", profile }, { "ecDate", DateTime.Now }, { "Data", excelRows } });
            });
            return Table("Table", new[] { upload });
        }

        // the last ping of each user's machine
        private object Ping(Dictionary<string, object> args)
        {
            var ping = new Dictionary<string, object>() { { "username", CurrentUser(args, true).poUsername }, { "date", DateTime.Now } };
            foreach (string name in new[] { "machinename", "ipaddress", "version", "extras", "exceptions" })
            {
                ping[name] = Arg(args, name);
            }
            Change<Dictionary<string, object>>("ecIAmAlive", rows =>
            {
                rows.RemoveAll(r => Arg(r, "username") == Arg(ping, "username") && Arg(r, "machinename") == Arg(ping, "machinename"));
                rows.Add(ping);
            });
            return Table("Table", new[] { ping });
        }

        #endregion

        #region sharing

        // with the user whose username, email or VAT is UserNameOrVat: an account of theirs under the owner's, verified by
        // its PIN (acUserAccounts_VerifySharePin); with nobody registered: kept for the username or VAT
        private object ShareAccount(Dictionary<string, object> args)
        {
            var owner = CurrentUser(args);
            string vat = Arg(args, "CompanyVat");
            string who = Arg(args, "UserNameOrVat");
            var user = store.Rows<acAUser>("acAUsers").FirstOrDefault(u => u.poIsGuest == 0 && u.poUserID != owner.poUserID && (SameName(u, who) || (!string.IsNullOrEmpty(u.Vat) && u.Vat == who)));
            acUserAccounts account = null;
            if (user != null)
            {
                Change<acUserAccounts>("acUserAccounts", rows =>
                {
                    account = rows.FirstOrDefault(a => a.acUserID == user.poUserID && a.acParentUserAccountID == owner.acUserAccountID);
                    if (account == null)
                    {
                        rows.Add(account = new acUserAccounts() { acID = NewID(), acUserID = user.poUserID, acParentUserAccountID = owner.acUserAccountID, acStatus = 0, acVerificationPin = NewPin(4), acVerificationTrials = 0 });
                    }
                });
            }
            ecAccountData share = null;
            Change<ecAccountData>("ecAccountData", rows =>
            {
                share = rows.FirstOrDefault(d => d.ecOwnerID == owner.poUserID && d.ecCompanyVat == vat && (account != null ? d.ecUserAccountID == account.acID : d.ecUnregUsernameOrVat == who));
                if (share == null)
                {
                    rows.Add(share = new ecAccountData()
                    {
                        ecID = NewID(), ecOwnerID = owner.poUserID, ecCompanyVat = vat,
                        ecUserAccountID = account != null ? account.acID : null,
                        ecUnregUserAccID = account == null ? NewID() : null,
                        ecUnregUsernameOrVat = account == null ? who : null,
                        ecVerificationPin = account != null ? account.acVerificationPin : NewPin(4)
                    });
                }
            });
            return Table("Table", new[] { new ShareAccountDataResult()
            {
                STATUS = account != null ? "REGISTERED" : "UNREGISTERED",
                PIN = share.ecVerificationPin,
                OWNERID = owner.poUserID,
                USERID = user != null ? user.poUserID : null,
                UNREGUSERACCID = share.ecUnregUserAccID,
                CMPVAT = vat
            } });
        }

        // the owner's shares with registered users (registered) or with ones not registered
        private List<Child> Children(Dictionary<string, object> args, bool registered)
        {
            var owner = Details(CurrentUser(args));
            var users = store.Rows<acAUser>("acAUsers");
            var accounts = store.Rows<acUserAccounts>("acUserAccounts");
            var children = new List<Child>();
            foreach (var share in store.Rows<ecAccountData>("ecAccountData").Where(d => d.ecOwnerID == owner.poUserID && (d.ecUserAccountID != null) == registered))
            {
                var child = new Child()
                {
                    ECOWNERID = owner.poUserID, ECACCOUNTDATAID = share.ecID, ECCOMPANYVAT = share.ecCompanyVat, ACVERIFICATIONPIN = share.ecVerificationPin,
                    ECOWNERFIRSTNAME = owner.acFirstname, ECOWNERLASTNAME = owner.acLastName, ECOWNERVAT = owner.Vat,
                    ECOWNERPHONENUMBER = owner.acPhoneNumber, ECOWNERCELLNUMBER = owner.acCellNumber,
                    ECUNREGUSERACCSID = share.ecUnregUserAccID, CHILDEMAILUNREGISTERED = share.ecUnregUsernameOrVat
                };
                var account = accounts.FirstOrDefault(a => a.acID == share.ecUserAccountID);
                var user = account != null ? users.FirstOrDefault(u => u.poUserID == account.acUserID) : null;
                if (user != null)
                {
                    child.ACUSERACCOUNTID = account.acID;
                    child.ACSTATUS = account.acStatus ?? 0;
                    child.ACVERIFICATIONPIN = account.acVerificationPin;
                    child.CHILDUSERID = user.poUserID;
                    child.CHILDEMAIL = user.poEmail;
                    child.CHILDFIRSTNAME = user.acFirstname;
                    child.CHILDLASTNAME = user.acLastName;
                    child.CHILDVAT = user.Vat;
                    child.CHILDPHONENUMBER = user.acPhoneNumber;
                    child.CHILDCELLNUMBER = user.acCellNumber;
                }
                children.Add(child);
            }
            return children;
        }

        // the owner's shares with a user (UserID) or an unregistered one (UnregUserAccID), of one company where
        // byCompany; ending the whole relation also removes the user's account under the owner's
        private object DeleteShares(Dictionary<string, object> args, bool byCompany)
        {
            var owner = CurrentUser(args);
            string userID = Arg(args, "UserID");
            string unregistered = Arg(args, "UnregUserAccID");
            var accounts = store.Rows<acUserAccounts>("acUserAccounts").Where(a => !string.IsNullOrEmpty(userID) && a.acUserID == userID && a.acParentUserAccountID == owner.acUserAccountID).Select(a => a.acID).ToList();
            int count = 0;
            Change<ecAccountData>("ecAccountData", rows => count = rows.RemoveAll(d => d.ecOwnerID == owner.poUserID
                && (accounts.Contains(d.ecUserAccountID) || (!string.IsNullOrEmpty(unregistered) && d.ecUnregUserAccID == unregistered))
                && (!byCompany || d.ecCompanyVat == Arg(args, "CompanyVat"))));
            if (!byCompany)
            {
                Change<acUserAccounts>("acUserAccounts", rows => rows.RemoveAll(a => accounts.Contains(a.acID)));
            }
            return Table("Table", new[] { new Dictionary<string, object>() { { "Deleted", count } } });
        }

        #endregion
    }
}
