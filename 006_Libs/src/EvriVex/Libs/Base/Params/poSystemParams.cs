/*
 * Keeps per-context caches of auto-code settings and hands out reference numbers. Auto-code master
 * flags are fetched from the CodeSetup object for each table and company pair and then cached.
 * Auto-code array length and step are read from acAutoCodeArrays in one query on first use and
 * cached until cleared. Reference numbers come from the nested Server object, which is called
 * directly on the server or through a proxy on a client, and which uses either a database sequence
 * or a counter row in acRefNumbers. Init must run before the lookup and call methods, because they
 * all go through the context it stores.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using EvriVex.Libs.Base.DataObjects;

namespace EvriVex.Libs.Base
{
    [poServiceObjectServer("EvriVex")]
    [poServiceObjectClient("EvriVex")]
    public class acSystemParams : IpoAppContextInit
    {
        /// <summary>
        /// Caches the CodeSetup IsAutoCode answer, keyed by the upper-cased table name, a dot and
        /// the company ID. Only read or written under _AutoCodeMastersSync.
        /// </summary>
        Dictionary<string, short> _AutoCodeMasters = new Dictionary<string, short>();
        /// <summary>
        /// Two separate locks let the array cache and the master cache be filled and cleared
        /// independently of each other.
        /// </summary>
        object _AutoCodeArraysSync = new object();
        object _AutoCodeMastersSync = new object();

        private IpoAppContext _AppContext;

        public enum NameSplitMethodEnum
        {
            None,
            FirstAndLast,
            LastAndFirst
        }
        

        /// <summary>
        /// Holds the length and step for one table. Both are -1 when the table has auto-code
        /// switched off or has a non-positive length.
        /// </summary>
        private class acAutoCodeArraySize
        {
            public short Length { get; set; }
            public short Step { get; set; }
        }
        /// <summary>
        /// Null until the first read and again after ClearAutoCodeArrays. Keyed by upper-cased
        /// table name and only touched under _AutoCodeArraysSync.
        /// </summary>
        Dictionary<string, acAutoCodeArraySize> _AutoCodeArrays;
        Dictionary<string, object> _ApplicationParams;



        #region IpoAppContextInit Members

        /// <summary>
        /// Stores the context used by the other methods. Calling them before Init fails on the null
        /// context.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            _AppContext = appContext;
        }

        #endregion

        /// <summary>
        /// Asks the Session object to run SystemParams.LoadAllSubSystems, in-process on the server
        /// or via a proxy on a client. The returned dictionary is not kept.
        /// </summary>
        public void LoadAllSubSystems()
        {
            if (_AppContext.IsServer)
            {
                _AppContext.CallObjectMethod<Dictionary<string, object>>("EvriVex", "Session",
                        "SystemParams.LoadAllSubSystems");
            }
            else
            {
                _AppContext.CallObjectProxyMethod<Dictionary<string, object>>("EvriVex", "Session",
                        "SystemParams.LoadAllSubSystems");
            }
        }

        /// <summary>
        /// Answers from the cache and asks CodeSetup.IsAutoCode only once per key. The lock is held
        /// during that call, so concurrent callers wait instead of querying twice. Only a stored
        /// value of 1 counts as true. Example: ("items", "C1") builds the key ITEMS.C1 and passes
        /// "items" unchanged to IsAutoCode. A null or empty company ID uses the text of Guid.Empty
        /// instead, so all company-less lookups share one entry.
        /// </summary>
        public bool IsAutoCodeMaster(string tableName, string compID)
        {
            lock (_AutoCodeMastersSync)
            {
                string masterKey = tableName.ToUpper() + "." + (!string.IsNullOrEmpty(compID) ? System.Convert.ToString(compID) : System.Guid.Empty.ToString());
                if (!_AutoCodeMasters.ContainsKey(masterKey))
                {
                    using (IpoObject obj = _AppContext.CreateObject("EvriVex", "CodeSetup"))
                    {
                        _AutoCodeMasters[masterKey] = obj.InvokeMethod<short>("IsAutoCode", tableName, compID);
                    }
                }

                return _AutoCodeMasters[masterKey] == 1;
            }
        }

        /// <summary>
        /// Company-less overload; it shares the Guid.Empty-keyed cache entry for the table.
        /// </summary>
        public bool IsAutoCodeMaster(string tableName)
        {
            return IsAutoCodeMaster(tableName, null);
        }
        /// <summary>
        /// A table missing from acAutoCodeArrays counts as an auto-code array. A listed table
        /// counts only if its stored length is not the -1 marker.
        /// </summary>
        public bool IsAutoCodeArray(string tableName)
        {
            lock (_AutoCodeArraysSync)
            {
                InitAutoCodeArrays();

                if (_AutoCodeArrays.ContainsKey(tableName.ToUpper()))
                    return _AutoCodeArrays[tableName.ToUpper()].Length != -1;

                return true;
            }
        }
        /// <summary>
        /// Returns the stored length, -1 for a disabled table, or 6 when the table is not listed.
        /// </summary>
        public short AutoCodeArrayLength(string tableName)
        {
            lock (_AutoCodeArraysSync)
            {
                InitAutoCodeArrays();

                if (_AutoCodeArrays.ContainsKey(tableName.ToUpper()))
                    return _AutoCodeArrays[tableName.ToUpper()].Length;

                return 6;
            }
        }
        /// <summary>
        /// Returns the stored step, -1 for a disabled table, or 1 when the table is not listed.
        /// </summary>
        public short AutoCodeArrayStep(string tableName)
        {
            lock (_AutoCodeArraysSync)
            {
                InitAutoCodeArrays();

                if (_AutoCodeArrays.ContainsKey(tableName.ToUpper()))
                    return _AutoCodeArrays[tableName.ToUpper()].Step;

                return 1;
            }
        }
        /// <summary>
        /// Loads every acAutoCodeArrays row once, and callers must already hold
        /// _AutoCodeArraysSync. Example: a row with acAutoCode 1, length 8 and step 2 stores 8 and
        /// 2, while acAutoCode 0 or length 0 stores -1 and -1. A later row whose upper-cased name
        /// matches an earlier one replaces it.
        /// </summary>
        private void InitAutoCodeArrays()
        {
            if (_AutoCodeArrays == null)
            {
                _AutoCodeArrays = new Dictionary<string, acAutoCodeArraySize>();

                poSelectQuery query = new poSelectQuery("acAutoCodeArrays");
                query.AddColumns("acTableName", "acAutoCode", "acCodeLength", "acCodeStep");
                DataTable table;

                table = _AppContext.Db.SqlOmExecuteResultSet(query).Tables[0];

                foreach (DataRow row in table.Rows)
                {
                    acAutoCodeArraySize size = new acAutoCodeArraySize();

                    if (System.Convert.ToInt16(row["acAutoCode"]) == 1 && System.Convert.ToInt16(row["acCodeLength"]) > 0)
                    {
                        size.Length = System.Convert.ToInt16(row["acCodeLength"]);
                        size.Step = System.Convert.ToInt16(row["acCodeStep"]);
                    }
                    else
                    {
                        size.Length = -1;
                        size.Step = -1;
                    }
                    _AutoCodeArrays[System.Convert.ToString(row["acTableName"]).ToUpper()] = size;
                }
            }

        }

        /// <summary>
        /// Dropping the dictionary makes the next array lookup reload it from the database.
        /// </summary>
        public void ClearAutoCodeArrays()
        {
            lock (_AutoCodeArraysSync)
            {
                _AutoCodeArrays = null;
            }
        }
        /// <summary>
        /// Empties the master cache so that each key is asked of CodeSetup again.
        /// </summary>
        public void ClearAutoCodeMasters()
        {
            lock (_AutoCodeMastersSync)
            {
                _AutoCodeMasters.Clear();
            }
        }
        private void InitApplicationParams()
        {
            if (_ApplicationParams == null)
            {
                _ApplicationParams = new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Also empties the lazy-load cache, as each of the Clear methods below does.
        /// </summary>
        public void ClearApplicationParams()
        {
            _ApplicationParams = null;
            ClearLazyLoads();
        }
        public void ClearCompanySensitiveParams()
        {
            ClearCompanyParams();
            ClearLazyLoads();
        }
        public void ClearCompanyParams()
        {
            ClearLazyLoads();
        }


        public void ClearUserPreferences()
        {
            ClearLazyLoads();
        }

        internal void InitServerSession()
        {
        }
        /// <summary>
        /// Both branches invoke the Server method registered as GetRefNumber. The server creates
        /// the object locally and a client creates it through a proxy; either way the object is
        /// disposed after the call.
        /// </summary>
        public long GetRefNumber(string tableName, string fieldName)
        {
            if (_AppContext.IsServer)
            {
                using (IpoObject obj = _AppContext.CreateObject<Server>())
                {

                    return obj.InvokeMethod<long>("GetRefNumber", tableName, fieldName);
                }
            }
            else
            {
                using (IpoObject obj = _AppContext.CreateObjectProxy<Server>())
                {
                    return obj.InvokeMethod<long>("GetRefNumber", tableName, fieldName);
                }
            }
        }

        /// <summary>
        /// Guards _LazyLoads, which the Clear methods empty.
        /// </summary>
        private object _LazyLoadSync = new object();

        private Dictionary<string, object> _LazyLoads = new Dictionary<string, object>();
        public void ClearLazyLoads()
        {
            lock (_LazyLoadSync)
            {
                _LazyLoads.Clear();
            }
        }

        /// <summary>
        /// Server-side half of GetRefNumber, reached through its poObjectMethod registration.
        /// </summary>
        public class Server : poObject
        {
            [poObjectMethod("GetRefNumber", poObjectMethodKind.Server)]
            public long GetRefNumber(string tableName, string fieldName)
            {
                // PostgreSQL, MS SQL and Oracle take the next value of a sequence named after the
                // upper-cased table plus _RNM, for example ORDERS_RNM for "orders". Every other
                // database type falls back to the counter table.
                switch (AppContext.Db.DbType)
                {
                    case poDbType.PostgreSql:
                        return AppContext.Db.SequenceNext(tableName.ToUpper() + "_RNM", tableName, fieldName);
                    case poDbType.MsSQL:
                        return AppContext.Db.SequenceNext(tableName.ToUpper() + "_RNM", tableName, fieldName);

                    case poDbType.Oracle:
                        return AppContext.Db.SequenceNext(tableName.ToUpper() + "_RNM", tableName, fieldName);
                    default:
                        return GetRefNumber_FromTable(tableName, fieldName);
                }
            }
            /// <summary>
            /// Runs on a clone of the context database inside its own transaction. The counter row
            /// is incremented first, and it is created with a starting value of 1 only when that
            /// update touched no row. The value is then read back within the same transaction.
            /// Example: the first call for "orders" inserts ORDERS with 1 and returns 1, and the
            /// next call increments it to 2 and returns 2. Any failure rolls the work back and
            /// rethrows.
            /// </summary>
            private long GetRefNumber_FromTable(string tableName, string fieldName)
            {
                long resNumber;

                using (IpoDb db = AppContext.Db.Clone())
                {
                    db.BeginTransaction();
                    try
                    {
                        poUpdateQuery query = new poUpdateQuery("acRefNumbers");
                        query.Terms.Add(new UpdateTerm("acNumber", SqlExpression.FunctionField("acNumber", FunctionFieldType.Increment)));

                        query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acTableName"), query.ParameterValue(tableName.ToUpper()), CompareOperator.Equal));

                        if (db.SqlOmExecuteNonQuery(query) < 1)
                        {
                            poInsertQuery iquery = new poInsertQuery("acRefNumbers");
                            iquery.Terms.Add(new UpdateTerm("acID", iquery.ParameterValue(poSys.SequentialGuid())));
                            iquery.Terms.Add(new UpdateTerm("acTableName", iquery.ParameterValue(tableName.ToUpper())));
                            iquery.Terms.Add(new UpdateTerm("acNumber", iquery.ParameterValue(1)));
                            db.SqlOmExecuteNonQuery(iquery);
                        }
                        poSelectQuery selQuery = new poSelectQuery("acRefNumbers");
                        selQuery.Columns.Add(new SelectColumn("acNumber"));
                        selQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("acTableName"), selQuery.ParameterValue(tableName.ToUpper()), CompareOperator.Equal));
                        resNumber = db.SqlOmExecuteScalar<long>(selQuery);
                        db.Commit();
                    }
                    catch
                    {
                        db.RollBack();
                        throw;
                    }
                }
                return resNumber;
            }
        }
    }
}
