/*
 * Passes each storage operation to a DBStorage object created through AppContext: lookup by ID,
 * name lookup, lookup by domain, name and two keys, save, listing by domain and keys, name-clash
 * check, and delete. Each call invokes a named method on that object with the caller's arguments
 * and disposes the object afterwards. Null or empty keys are replaced by Empty before the call. No
 * state is kept between calls.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Config;
using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poDBStorageServer : poDBStorageBase
    {
        public override poDBStorageData Get(string ID)
        {
            // The using block disposes the created object even when the invoked method throws.
            using (IpoObject obj = AppContext.CreateObject("Fenvovia", "DBStorage"))
            {
                return obj.InvokeMethod<poDBStorageData>("GetByID", ID);
            }
        }

        public override string GetName(string ID)
        {
            using (IpoObject obj = AppContext.CreateObject("Fenvovia", "DBStorage"))
            {
                return obj.InvokeMethod<string>("GetName", ID);
            }
        }

        /// <summary>
        /// Because null and empty keys both become Empty, Get(d, n, null, null) and Get(d, n, "",
        /// "") send identical arguments and so look up the same entry.
        /// </summary>
        public override poDBStorageData Get(string domain, string name, string key1, string key2)
        {
            if (string.IsNullOrEmpty(key1))
            {
                key1 = Empty;
            }
            if (string.IsNullOrEmpty(key2))
            {
                key2 = Empty;
            }
            using (IpoObject obj = AppContext.CreateObject("Fenvovia", "DBStorage"))
            {
                return obj.InvokeMethod<poDBStorageData>("Get", domain, name, key1, key2);
            }
        }

        public override string Save(string ID, string domain, string name, string userID, string key1, string key2,
            poDBStorageData data)
        {
            if (string.IsNullOrEmpty(key1))
            {
                key1 = Empty;
            }
            if (string.IsNullOrEmpty(key2))
            {
                key2 = Empty;
            }
            // A blank userID falls back to the current context's user, so callers may leave it
            // out. The returned string is whatever the invoked Save returns.
            if (string.IsNullOrEmpty(userID))
            {
                userID = AppContext.Info.UserID;
            }
            using (IpoObject obj = AppContext.CreateObject("Fenvovia", "DBStorage"))
            {
                return obj.InvokeMethod<string>("Save", ID, domain, name, userID, key1, key2, data);
            }
        }

        public override poDBStorageInfoList GetDataByDomainAndKey(string domain, string key1, string key2)
        {
            if (string.IsNullOrEmpty(key1))
            {
                key1 = Empty;
            }
            if (string.IsNullOrEmpty(key2))
            {
                key2 = Empty;
            }
            using (IpoObject obj = AppContext.CreateObject("Fenvovia", "DBStorage"))
            {
                return obj.InvokeMethod<poDBStorageInfoList>("GetDataByDomainAndKey", domain, key1, key2);
            }
        }

        public override poDBStorageInfo ExistsSameName(string excludeID, string domain, string name, string key1, string key2)
        {
            if (string.IsNullOrEmpty(key1))
            {
                key1 = Empty;
            }
            if (string.IsNullOrEmpty(key2))
            {
                key2 = Empty;
            }
            // Unlike the other methods, this one obtains its object through CreateObjectProxy
            // rather than CreateObject.
            using (IpoObject obj = AppContext.CreateObjectProxy("Fenvovia", "DBStorage"))
            {
                return obj.InvokeMethod<poDBStorageInfo>("ExistsSameName", excludeID, domain, name, key1, key2);
            }
        }

        public override void Delete(string ID)
        {
            using (IpoObject obj = AppContext.CreateObject("Fenvovia", "DBStorage"))
            {
                // Delete yields no result, so the untyped InvokeMethod is used and nothing is
                // returned to the caller.
                obj.InvokeMethod("Delete", ID);
            }
        }
    }
}
