/*
 * Keeps customization records addressed by an id plus an object key, group, user, three further
 * keys and a name, in front of an abstract store that derived classes implement through GetDbRecs,
 * GetCore, SaveCore and DeleteCore. For each id, EnsureLoaded reads the stored rows once and keeps
 * both the table and a list of flat string keys built by BuildKey. Existence checks and listings
 * read that in-memory copy, while the customization data itself goes through the per-context
 * IpoCache. Empty optional parts are replaced by one fixed EMPTY marker string before keys are
 * built or the store is called, and listings turn the marker back into null. Init must run first,
 * since it sets AppContext and Cache, and on a server it swaps in a dictionary taken from a static
 * cache; Save, Delete and the Clear methods drop an id's loaded rows so the next read reloads
 * them.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fenvovia.Libs.Base.Helpers
{
    public abstract class poCustomizationBase : IpoCustomization, IpoAppContextInit
    {
        /// <summary>
        /// Process-wide store for server-side row dictionaries, built once in the static
        /// constructor with the arguments 200 and ten minutes; only Init on a server reads it.
        /// </summary>
        static poCache<SharedRecords> sharedRecordStore;

        static poCustomizationBase()
        {
            sharedRecordStore = new poCache<SharedRecords>(200, TimeSpan.FromMinutes(10));
        }

        /// <summary>
        /// Cache item wrapping one id-to-rows dictionary; when the factory in Init runs, it wraps
        /// the calling instance's current dictionary rather than a new one.
        /// </summary>
        private class SharedRecords : poCacheItem
        {
            public Dictionary<string, Tuple<List<string>, DataTable>> Records;
            public SharedRecords()
            {
                Records = new Dictionary<string, Tuple<List<string>, DataTable>>();

            }
        }

        /// <summary>
        /// Core methods called from Get, Save and Delete receive group, user, key3, key4 and key5
        /// already replaced by the EMPTY marker when null or empty; id, objectKey and name arrive
        /// as given.
        /// </summary>
        protected abstract void DeleteCore(string id, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name);
        /// <summary>
        /// The first table of the returned DataSet must have the columns poobjectkey, pogroupid,
        /// pouserid, pokey3, pokey4, pokey5 and poname, because EnsureLoaded and the listing
        /// methods read them by name.
        /// </summary>
        protected abstract DataSet GetDbRecs(string id);

        protected abstract poCustomizationData GetCore(string id, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name);
        protected abstract void SaveCore(string id, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name, poCustomizationData data);
        /// <summary>
        /// Per id, the built keys of all stored rows and the table they came from; on clients each
        /// instance owns one, on servers Init replaces it with the shared dictionary. Only
        /// EnsureLoaded adds entries, while Save, Delete, ClearObject and ClearAll remove them to
        /// force a reload.
        /// </summary>
        private Dictionary<string, Tuple<List<string>, DataTable>> records = new Dictionary<string, Tuple<List<string>, DataTable>>();

        /// <summary>
        /// Needs Init first, because the service is created with AppContext and then tied back to
        /// this instance through its Customization property.
        /// </summary>
        public T GetService<T>() where T : poCustomizationService
        {
            T t = poSys.Create<T>(AppContext);
            t.Customization = this;
            return t;
        }

        private IpoAppContext appContextValue;
        public IpoAppContext AppContext
        {
            get { return appContextValue; }
            set { appContextValue = value; }
        }
        /// <summary>
        /// On a server, records and syncRoot are switched to the same dictionary from the static
        /// store, so instances that receive that item share rows and lock on one object. AppContext
        /// is set before Cache because poSys.Create receives it.
        /// </summary>
        public void Init(IpoAppContext appContext)
        {
            if (appContext.IsServer)
            {
                records = sharedRecordStore.GetOrCreateItem(appContext, () => new SharedRecords() { Records = records }).Records;
                syncRoot = records;
            }
            AppContext = appContext;
            Cache = poSys.Create<poCache>(AppContext);
        }

        private IpoCache cacheValue;
        public IpoCache Cache
        {
            get { return cacheValue; }
            private set { cacheValue = value; }
        }
        /// <summary>
        /// Guards records; on servers Init replaces it with the shared dictionary itself.
        /// </summary>
        private object syncRoot = new object();

        /// <summary>
        /// Builds the flat key used both in the per-id key lists and as the data cache key. Null or
        /// empty optional parts become the marker, parts are joined with no separator, and
        /// already-marked values give the same key. Example: id "F", objectKey "grid", group null,
        /// user "u1", key3 to key5 empty, name "n" gives "F.grid(" + marker + "u1" + marker +
        /// marker + marker + "n)".
        /// </summary>
        private string BuildKey(string id, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
        {
            if (string.IsNullOrEmpty(groupID))
            {
                groupID = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(userID))
            {
                userID = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key3))
            {
                key3 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key4))
            {
                key4 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key5))
            {
                key5 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            return id + "." + objectKey + "(" + groupID + userID + key3 + key4 + key5 + name + ")";
        }

        /// <summary>
        /// Loads an id's rows once and expects callers to hold syncRoot. Column values go through
        /// ToString, so a DBNull column becomes an empty string, which BuildKey then turns into the
        /// marker for the optional parts.
        /// </summary>
        private void EnsureLoaded(string id)
        {
            if (!records.ContainsKey(id))
            {
                List<string> keys = new List<string>();
                try
                {
                    // While the application is in the DatabaseCreate state the store is not
                    // queried, and the id gets an entry with no keys and an empty table.
                    if ((AppContext.Info.State & poAppContextState.DatabaseCreate) != poAppContextState.DatabaseCreate)
                    {
                        DataTable table = GetDbRecs(id).Tables[0];
                        foreach (DataRow row in table.Rows)
                        {
                            keys.Add(BuildKey(id, row["poobjectkey"].ToString(),
                                row["pogroupid"].ToString(), row["pouserid"].ToString(),
                                row["pokey3"].ToString(), row["pokey4"].ToString(),
                                row["pokey5"].ToString(), row["poname"].ToString()));
                        }
                        records[id] = new Tuple<List<string>, DataTable>(keys, table);
                    }
                    else
                    {
                        records[id] = new Tuple<List<string>, DataTable>(keys, new DataTable());
                    }
                }
                catch
                {
                    // Any exception during loading still records an entry for the id, holding the
                    // keys built so far and an empty table, so later calls do not query again
                    // until something removes the id.
                    records[id] = new Tuple<List<string>, DataTable>(keys, new DataTable());
                }
            }
        }

        /// <summary>
        /// True only when the built key matches a row loaded for the id; loads the id first if
        /// needed.
        /// </summary>
        internal bool Exists(string id, string objectKey, string groupID, string userID,
            string key3, string key4, string key5, string name)
        {
            lock (syncRoot)
            {
                EnsureLoaded(id);
                return records[id].Item1.Contains(BuildKey(id, objectKey, groupID, userID, key3, key4, key5, name));
            }
        }

        /// <summary>
        /// Returns null without touching the data cache when no loaded row matches. Otherwise the
        /// optional parts are marked, and the data comes from Cache under the built key, with
        /// GetCore called on a miss.
        /// </summary>
        protected internal poCustomizationData Get(string id, string objectKey, string groupID,
            string userID, string key3, string key4, string key5, string name, bool orDefault)
        {
            string id2 = id;
            string objectKey2 = objectKey;
            string groupID2 = groupID;
            string userID2 = userID;
            string key32 = key3;
            string key42 = key4;
            string key52 = key5;
            string name2 = name;
            if (!Exists(id2, objectKey2, groupID2, userID2, key32, key42, key52, name2))
            {
                return null;
            }

            if (string.IsNullOrEmpty(groupID2))
            {
                groupID2 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(userID2))
            {
                userID2 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key32))
            {
                key32 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key42))
            {
                key42 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key52))
            {
                key52 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            string key = BuildKey(id2, objectKey2, groupID2, userID2, key32, key42, key52, name2);
            // The lambda captures the marked copies, so GetCore sees the marker instead of null or
            // empty.
            var data = Cache.Get<poCustomizationData>(key, appContext => GetCore(id2, objectKey2, groupID2, userID2, key32, key42, key52, name2));
            // With orDefault set, a null from the cache is returned directly; otherwise the value,
            // null or not, is passed through poSys.CloneObject.
            if (orDefault && data == null)
            {
                return null;
            }
            return poSys.CloneObject(data);
        }

        /// <summary>
        /// After SaveCore, the cached data for this exact key and the loaded rows of the whole id
        /// are dropped under the lock, so the next Exists or Get reloads from the store and sees
        /// the saved row.
        /// </summary>
        protected internal void Save(string id, string objectKey, string groupID,
            string userID, string key3, string key4, string key5, string name, poCustomizationData data)
        {
            if (string.IsNullOrEmpty(groupID))
            {
                groupID = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(userID))
            {
                userID = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key3))
            {
                key3 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key4))
            {
                key4 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key5))
            {
                key5 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            string key = BuildKey(id, objectKey, groupID, userID, key3, key4, key5, name);
            // The result is not used; on a miss this loads the stored value through GetCore into
            // the data cache, and that entry is cleared again below.
            Cache.Get<poCustomizationData>(key, appContext => GetCore(id, objectKey, groupID, userID, key3, key4, key5, name));

            // Runs outside the lock; only the invalidation afterwards is locked.
            SaveCore(id, objectKey, groupID, userID, key3, key4, key5, name, data);

            lock (syncRoot)
            {
                // Only the entry for this exact key is cleared; other keys under the same id keep
                // their cached data.
                Cache.Clear<poCustomizationData>((k, itm) => k == key);
                records.Remove(id);
            }
        }

        /// <summary>
        /// Removes the row through DeleteCore and drops the id's loaded rows. The data cache entry
        /// stays, but Get checks Exists against the reloaded key list first and so returns null for
        /// the deleted key.
        /// </summary>
        internal void Delete(string id, string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
        {
            if (string.IsNullOrEmpty(groupID))
            {
                groupID = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(userID))
            {
                userID = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key3))
            {
                key3 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key4))
            {
                key4 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(key5))
            {
                key5 = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            DeleteCore(id, objectKey, groupID, userID, key3, key4, key5, name);
            lock (syncRoot)
            {
                records.Remove(id);
            }
        }

        /// <summary>
        /// Lists every loaded row of the id as (objectKey, user, group, key3, key4, key5, name),
        /// with user before group, the reverse of BuildKey's order. Marker values become null,
        /// while an empty column stays an empty string.
        /// </summary>
        internal List<Tuple<string, string, string, string,
            string, string, string>> GetAll(string id)
        {
            List<Tuple<string, string, string, string, string, string, string>> result = new List<Tuple<string, string, string, string, string, string, string>>();
            lock (syncRoot)
            {
                EnsureLoaded(id);
                foreach (DataRow row in records[id].Item2.Rows)
                {
                    result.Add(new Tuple<string, string, string, string, string, string, string>(
                        row["poobjectkey"].ToString(),
                        row["pouserid"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pouserid"].ToString(),
                        row["pogroupid"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pogroupid"].ToString(),
                        row["pokey3"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey3"].ToString(),
                        row["pokey4"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey4"].ToString(),
                        row["pokey5"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey5"].ToString(),
                        row["poname"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["poname"].ToString()));
                }
            }
            return result;
        }

        /// <summary>
        /// Same tuples as GetAll, limited to rows whose object key equals the given one.
        /// </summary>
        internal List<Tuple<string, string, string, string,
            string, string, string>> GetByObjectKey(string id, string objectKey)
        {
            List<Tuple<string, string, string, string, string, string, string>> result = new List<Tuple<string, string, string, string, string, string, string>>();
            lock (syncRoot)
            {
                EnsureLoaded(id);
                foreach (DataRow row in records[id].Item2.Rows)
                {
                    // string.Compare with ignoreCase false is a case-sensitive comparison under
                    // the current culture.
                    if (string.Compare(row["poobjectkey"].ToString(), objectKey, false) == 0)
                    {
                        result.Add(new Tuple<string, string, string, string, string, string, string>(
                        row["poobjectkey"].ToString(),
                        row["pouserid"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pouserid"].ToString(),
                        row["pogroupid"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pogroupid"].ToString(),
                        row["pokey3"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey3"].ToString(),
                        row["pokey4"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey4"].ToString(),
                        row["pokey5"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey5"].ToString(),
                        row["poname"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["poname"].ToString()));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For callers that are not administrators or system users, a row for the object key is
        /// kept when its user is Guid.Empty, equals userID, or its group equals groupID;
        /// administrators and system users get every row for the object key. Null or empty userID
        /// and groupID are marked first, so for example a null userID matches rows whose user
        /// column holds the marker.
        /// </summary>
        internal List<Tuple<string, string, string, string,
            string, string, string>> GetVisible(string id, string objectKey, string groupID, string userID)
        {
            if (string.IsNullOrEmpty(groupID))
            {
                groupID = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            if (string.IsNullOrEmpty(userID))
            {
                userID = "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}";
            }
            List<Tuple<string, string, string, string, string, string, string>> result = new List<Tuple<string, string, string, string, string, string, string>>();
            lock (syncRoot)
            {
                EnsureLoaded(id);
                foreach (DataRow row in records[id].Item2.Rows)
                {
                    if (string.Compare(row["poobjectkey"].ToString(), objectKey, false) == 0)
                    {
                        if (!AppContext.SystemParams.IsAdministratorOrSystemUser)
                        {
                            // Guid.Empty.ToString() is "00000000-0000-0000-0000-000000000000", so
                            // rows stored with that user are visible to every caller.
                            if (string.Compare(row["pouserid"].ToString(), Guid.Empty.ToString(), false) != 0)
                            {
                                if (string.Compare(row["pouserid"].ToString(), userID, false) != 0)
                                {
                                    if (string.Compare(row["pogroupid"].ToString(), groupID, false) != 0)
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                        result.Add(new Tuple<string, string, string, string, string, string, string>(
                            row["poobjectkey"].ToString(),
                            row["pouserid"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pouserid"].ToString(),
                            row["pogroupid"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pogroupid"].ToString(),
                            row["pokey3"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey3"].ToString(),
                            row["pokey4"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey4"].ToString(),
                            row["pokey5"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["pokey5"].ToString(),
                            row["poname"].ToString() == "EMPTY - {1F1604F9-4573-481D-8A58-9504EE0E04C2}" ? null : row["poname"].ToString()));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Matches on the key prefix BuildKey produces; the "(" keeps id "F" with objectKey "grid"
        /// from matching keys of object "grid2".
        /// </summary>
        internal bool HasObjectKey(string id, string objectKey)
        {
            lock (syncRoot)
            {
                EnsureLoaded(id);
                string key = id + "." + objectKey + "(";
                return records[id].Item1.Count(p => p.StartsWith(key)) > 0;
            }
        }

        /// <summary>
        /// Empties the whole data cache and every loaded id; on a server this clears the shared
        /// dictionary for all instances using it. On a client it then calls ClearAll on the
        /// customization service of each joined app context.
        /// </summary>
        public void ClearAll()
        {
            Cache.Clear<poCustomizationData>();
            records.Clear();
            if (AppContext != null)
            {
                if (AppContext.IsServer == false)
                {
                    var joined = ((IpoObjectServices)AppContext).GetService<poJoinedAppContexts>();
                    if (joined != null)
                    {
                        foreach (IpoAppContext context in joined.GetAppContexts())
                        {
                            var customization = ((IpoObjectServices)context).GetService<IpoCustomization>();
                            if (customization != null)
                            {
                                customization.ClearAll();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears cached data whose key starts with "id." or, with an objectKey, "id.objectKey(",
        /// but drops the loaded rows of the whole id either way. Example: id "F" with objectKey
        /// null clears every key starting "F.".
        /// </summary>
        internal void ClearObject(string id, string objectKey)
        {
            lock (syncRoot)
            {
                string recKey = id + ".";
                if (!string.IsNullOrEmpty(objectKey))
                {
                    recKey += objectKey + "(";
                }
                Cache.Clear<poCustomizationData>((key, itm) => key.StartsWith(recKey));
                records.Remove(id);
            }
            // Joined contexts are cleared after the lock is released, and each joined
            // customization must be a poCustomizationBase, since it is cast to one.
            if (AppContext != null)
            {
                if (AppContext.IsServer == false)
                {
                    var joined = ((IpoObjectServices)AppContext).GetService<poJoinedAppContexts>();
                    if (joined != null)
                    {
                        foreach (IpoAppContext context in joined.GetAppContexts())
                        {
                            var customization = ((IpoObjectServices)context).GetService<IpoCustomization>();
                            if (customization != null)
                            {
                                ((poCustomizationBase)customization).ClearObject(id, objectKey);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Warms the caches for an id. Get runs Exists, which loads the id's rows, and if a row
        /// exists for poSys.EmptyGUID with no other parts, its data is loaded into the cache too;
        /// the result is discarded.
        /// </summary>
        void IpoCustomization.Preload(string id)
        {
            Get(id, poSys.EmptyGUID, null, null, null, null, null, null, false);
        }
    }
}
