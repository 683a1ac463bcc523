/*
 * Maps stored key values of a lookup field to display text, maps typed text back to a key, and
 * opens a browser or an edit form to pick or change a record. The Browser string holds two
 * ';'-separated parts that select the query through IpoBrowser, and ActionAlias holds the domain
 * and form name in the same way. Rows fetched by key become upper-cased column dictionaries
 * wrapped in CachedData and stored in the app cache under "key.BROWSER"; PreloadCache,
 * GetDisplayText, OpenBrowser and UpdateCache all read or write that one key format. AppContext is
 * assigned only by IpoAppContextInit.Init, so that call must happen before any query method runs.
 */
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Helpers;
using Reeb.SqlOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

namespace Fenvovia.Libs.Base.Schema
{
    /// <summary>
    /// KeyField and DisplayField have protected setters, so only a subclass can assign them, for
    /// example from an Init override.
    /// </summary>
    public abstract class poDbTableLookUpMaster : IpoAppContextInit, IpoUniqueName
    {

        protected IpoAppContext AppContext { get; private set; }

        public poDbTableLookUpMaster()
        {
            SoundexFields = new List<string>();
        }

        /// <summary>
        /// AppContext is assigned before the virtual Init runs, so overrides can already use it.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            AppContext = appContext;
            Init();
        }

        protected virtual void Init()
        {

        }

        /// <summary>
        /// Built from the runtime type, so each subclass gets its own name, while two instances of
        /// the same subclass share one.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return this.GetType().FullName;
            }
        }

        /// <summary>
        /// Must split on ';' into at least two parts, or splt[1] throws in every query method; its
        /// upper-cased form is also the suffix of each cache key.
        /// </summary>
        public string Browser { get; set; }
        public string KeyField { get; protected set; }
        public string DisplayField { get; protected set; }
        public bool AllowEdit { get; set; }
        /// <summary>
        /// Tags every CachedData this master stores, so Clear and ReceiveWeakEvent can match
        /// entries by it.
        /// </summary>
        public string CacheKey { get; set; }
        public string ActionAlias { get; set; }
        /// <summary>
        /// Compared case-insensitively against fieldName + "SOUNDEX" in ResolveValue, so entries
        /// name the soundex column, e.g. "NAMESOUNDEX" for field "Name".
        /// </summary>
        public List<string> SoundexFields { get; set; }

        /// <summary>
        /// Null keys are skipped and not counted, and the rest are sent in batches of 100, one
        /// query each; e.g. 250 non-null keys give batches of 100, 100 and 50. An empty array does
        /// nothing.
        /// </summary>
        public void PreloadCache(object[] keyfields)
        {
            if (keyfields.Length > 0)
            {
                var values = new SqlConstantCollection();
                var i = 0;
                foreach (var keyfield in keyfields)
                {
                    if (!poSys.IsNull(keyfield))
                    {
                        i++;
                        values.Add(keyfield);
                        if (i >= 100)
                        {
                            preloadCache(values);
                            values = new SqlConstantCollection();
                            i = 0;
                        }
                    }
                }
                // Sends the final partial batch, which the in-loop check never reaches.
                if (values.Count > 0)
                {
                    preloadCache(values);
                }
            }
        }

        /// <summary>
        /// Each value is bound to its own '@'-prefixed generated parameter, and the IN list holds
        /// those parameter names prefixed with '^' instead of the raw values.
        /// </summary>
        private void preloadCache(SqlConstantCollection values)
        {
            var splt = Browser.Split(';');
            var q = AppContext.GetService<IpoBrowser>().GetBrowserQuery(splt[0], splt[1]);
            var c = new SqlConstantCollection();
            foreach (SqlConstant cvalue in values)
            {
                var pname = '@' + poSys.UniqueString10();
                q.Args.Add(pname, cvalue.Value);
                c.Add("^" + pname);
            }
            q.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Field(KeyField), c));
            var rs = AppContext.Db.SqlOmExecuteResultSet(q);
            var rows = rs.Tables[0].Rows.Cast<DataRow>().ToArray();
            foreach (DataRow row in rows)
            {
                // Same key format as GetDisplayText and UpdateCache; e.g. key 42 with Browser
                // "Sales;Customers" gives "42.SALES;CUSTOMERS". Keys with no matching row get no
                // entry.
                var key = row[KeyField].ToString() + "." + Browser.ToUpper();
                var dict = new Dictionary<string, object>();
                foreach (DataColumn column in rs.Tables[0].Columns)
                {
                    // Column names are upper-cased so later lookups with fieldName.ToUpper() match
                    // whatever casing the caller uses.
                    dict[column.ColumnName.ToUpper()] = row[column];
                }
                CachedData cdata = new CachedData
                {
                    Data = dict,
                    CacheKey = this.CacheKey
                };
                AppContext.Cache.Set(key, cdata);
            }
        }

        /// <summary>
        /// A null value gives null. Otherwise the cache is asked for the key's entry, with a loader
        /// that queries that single key; fieldName must be a column of the browser query, or the
        /// dictionary lookup throws.
        /// </summary>
        public string GetDisplayText(object value, string fieldName)
        {
            if (poSys.IsNull(value))
            {
                return null;
            }

            var key = value.ToString() + "." + Browser.ToUpper();
            CachedData citem = AppContext.Cache.Get<CachedData>(key,
                (appContext) =>
                {
                    var splt = Browser.Split(';');
                    var q = AppContext.GetService<IpoBrowser>().GetBrowserQuery(splt[0], splt[1]);
                    q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(KeyField), q.ParameterValue(value), CompareOperator.Equal));
                    var rs = appContext.Db.SqlOmExecuteResultSet(q);
                    // Only an exact single match is cached; zero or several rows make the loader
                    // return null.
                    if (rs.Tables[0].Rows.Count == 1)
                    {
                        var dict = new Dictionary<string, object>();
                        foreach (DataColumn column in rs.Tables[0].Columns)
                        {
                            dict[column.ColumnName.ToUpper()] = rs.Tables[0].Rows[0][column];
                        }
                        CachedData cdata = new CachedData
                        {
                            Data = dict,
                            CacheKey = this.CacheKey
                        };
                        return cdata;
                    }
                    return null;
                }
                );
            if (citem != null)
            {
                return Convert.ToString(citem.Data[fieldName.ToUpper()]);
            }
            // With no entry the raw value is shown as text, so an unknown key still displays.
            return Convert.ToString(value);
        }

        /// <summary>
        /// The value is a ';'-separated list of keys, cached under a ".MULTI" suffix so it never
        /// collides with the single-key entry of the same text. Result texts are joined with ';' in
        /// result-set order, not input order; e.g. "3;7" with display values A and B gives "A;B".
        /// </summary>
        public string GetMultiDisplayText(object value, string fieldName)
        {
            if (poSys.IsNull(value))
            {
                return null;
            }

            var key = value.ToString() + "." + Browser.ToUpper() + ".MULTI";
            CachedData citem = AppContext.Cache.Get<CachedData>(key,
                (appContext) =>
                {
                    var splt = Browser.Split(';');
                    var q = AppContext.GetService<IpoBrowser>().GetBrowserQuery(splt[0], splt[1]);

                    System.Collections.Generic.List<string> values = value.ToString().Split(';').ToList();

                    // Unlike preloadCache, the split keys go into the IN list directly as
                    // constants, not as parameters.
                    q.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Field(KeyField), SqlConstantCollection.FromList(values)));
                    var rs = appContext.Db.SqlOmExecuteResultSet(q);
                    if (rs.Tables[0].Rows.Count > 0)
                    {
                        var dictFields = new Dictionary<int, Dictionary<string, object>>();
                        var ii = 0;
                        foreach (DataRow r in rs.Tables[0].Rows)
                        {
                            var dict = new Dictionary<string, object>();
                            foreach (DataColumn column in rs.Tables[0].Columns)
                            {
                                dict[column.ColumnName.ToUpper()] = r[column];
                            }
                            dictFields[ii] = dict;
                            ii++;
                        };

                        CachedData cdata = new CachedData
                        {
                            MultiData = dictFields,
                            CacheKey = this.CacheKey
                        };
                        return cdata;
                    }
                    return null;
                }
                );
            if (citem != null)
            {
                string retValue = null;
                foreach (var d in citem.MultiData)
                {
                    string dValue = d.Value[fieldName.ToUpper()].ToString();
                    if (!poSys.IsNull(retValue))
                    {
                        retValue = retValue + ";";
                    }
                    retValue = retValue + dValue;
                }
                return retValue;
            }
            return Convert.ToString(value);
        }


        /// <summary>
        /// Reverse lookup from a non-key field to the key, queried every time without the cache; it
        /// returns null unless exactly one row matches.
        /// </summary>
        public string GetKeyValue(object value, string fieldName)
        {
            if (poSys.IsNull(value) || string.IsNullOrEmpty(fieldName))
            {
                return null;
            }
            var splt = Browser.Split(';');
            var q = AppContext.GetService<IpoBrowser>().GetBrowserQuery(splt[0], splt[1]);
            q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName), q.ParameterValue(value), CompareOperator.Equal));
            var rs = AppContext.Db.SqlOmExecuteResultSet(q);
            if (rs.Tables[0].Rows.Count == 1)
            {
                return Convert.ToString(rs.Tables[0].Rows[0][KeyField.ToUpper()]);
            }
            return null;
        }

        /// <summary>
        /// Default does nothing and returns false with a null value; subclasses can override it.
        /// </summary>
        public virtual bool CustomResolveValue(
            poDbTableLookUpMasterCustomResolveKind kind,
            object control,
            string fieldName,
            object fieldValue,
            out object value
            )
        {
            value = null;
            return false;
        }

        /// <summary>
        /// Turns user-typed text into a key. Text with wildcards uses LIKE; when soundex is enabled
        /// in system params and fieldName has a soundex column listed in SoundexFields, that LIKE
        /// is OR-ed with a LIKE on the soundex column. Text without wildcards uses equality. It
        /// succeeds only when exactly one row matches.
        /// </summary>
        public bool ResolveValue(object control, string fieldName, object fieldValue, out object value)
        {
            // The cast yields null for controls that are not browser callbacks, and the extra
            // filters are then skipped.
            IpoBrowserCallback bcallBack = control as IpoBrowserCallback;

            var splt = Browser.Split(';');
            var q = AppContext.GetService<IpoBrowser>().GetBrowserQuery(splt[0], splt[1]);

            string strValue = Convert.ToString(fieldValue);

            if (poSys.DbContainsWildcard(strValue) &&
                AppContext.SystemParams.SndxMasterSelector != poSndxMasterSelector.Off &&
                SoundexFields.Where((p) =>
                    {
                        return p.ToUpper() == fieldName.ToUpper() + "SOUNDEX";
                    }
                ).ToArray().Length > 0
                )
            {
                // Both terms sit in one OR subclause, so a row matches on either the plain text or
                // its soundex form while other WHERE terms still apply.
                var wc = new WhereClause(WhereClauseRelationship.Or);
                wc.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName), q.ParameterValue(poSys.DbFixWildcards(strValue)), CompareOperator.Like));
                wc.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName.ToUpper() + "SOUNDEX"), q.ParameterValue(poSys.DbFixStringToLike(poSoundex.ConvertSqlLike(AppContext, strValue))), CompareOperator.Like));
                q.WherePhrase.SubClauses.Add(wc);
            }
            else
            {
                if (poSys.DbContainsWildcard(strValue))
                {
                    q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName), q.ParameterValue(poSys.DbFixWildcards(strValue)), CompareOperator.Like));
                }
                else
                {
                    q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fieldName), q.ParameterValue(strValue), CompareOperator.Equal));
                }
            }

            if (bcallBack != null)
            {
                // Filters are added after the value terms, so they narrow the match and can turn
                // several rows into one.
                bcallBack.SetFilters(q);
            }

            var rs = AppContext.Db.SqlOmExecuteResultSet(q);
            if (rs.Tables[0].Rows.Count == 1)
            {
                value = rs.Tables[0].Rows[0][KeyField];
                return true;
            }
            else
            {
                value = null;
                return false;
            }
        }

        /// <summary>
        /// Delegates the dialog to IpoBrowser; on success the chosen row is cached, so a following
        /// GetDisplayText for that key needs no query.
        /// </summary>
        public bool OpenBrowser(
            IpoForm owner,
            IpoBrowserCallback callBack,
            Action<poSelectQuery> suggestedFilters,
            Action<poSelectQuery> filters,
            out DataRow row
            )
        {
            var splt = Browser.Split(';');
            bool lookupres = AppContext.GetService<IpoBrowser>().OpenBrowser(
                splt[0], 
                splt[1],
                owner,
                callBack,
                suggestedFilters,
                filters,
                out row
                );
            if (lookupres)
            {
                UpdateCache(row);
            }
            return lookupres;
        }

        /// <summary>
        /// Overwrites any existing entry for the row's key with all of its columns, upper-cased,
        /// tagged with this master's CacheKey.
        /// </summary>
        public void UpdateCache(DataRow row)
        {
            var key = row[KeyField].ToString() + "." + Browser.ToUpper();
            var dict = new Dictionary<string, object>();
            foreach (DataColumn column in row.Table.Columns)
            {
                dict[column.ColumnName.ToUpper()] = row[column];
            }

            CachedData cdata = new CachedData
            {
                Data = dict,
                CacheKey = this.CacheKey
            };
            AppContext.Cache.Set(key, cdata);

        }

        /// <summary>
        /// Either Data (single key) or MultiData (row index to columns) is filled; the other stays
        /// an empty dictionary.
        /// </summary>
        private class CachedData : IpoCacheItemWeakEventListener, IpoCacheItem
        {
            public Dictionary<int, Dictionary<string, object>> MultiData = new Dictionary<int, Dictionary<string, object>>();
            public Dictionary<string, object> Data = new Dictionary<string, object>();
            public string CacheKey;

            /// <summary>
            /// Only entries with a non-empty CacheKey react. A "Fenvovia.DataChange" message whose
            /// data equals CacheKey under object.Equals, so case- and type-sensitive, sets count
            /// and, after a 100 ms sleep on a task, broadcasts "Fenvovia.RefreshControlsData" with
            /// the same data. The entry itself is not removed here.
            /// </summary>
            public void ReceiveWeakEvent(Type managerType, object sender, EventArgs e, ref bool count)
            {
                if (!string.IsNullOrEmpty(CacheKey)) 
                {
                    var args = poMessageBrokerManager.DecodeMessage(managerType, sender, e);
                    if (args != null && args.Message == "Fenvovia.DataChange" && object.Equals(CacheKey, args.Data) )
                    {
                        count = true;
                        poSys.RunTask(delegate{
                            Thread.Sleep(100);
                            poMessageBrokerManager.FireMessage("Fenvovia.RefreshControlsData", args.Data);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Uses a fresh poFormArgs, so nothing from earlier calls leaks into the form.
        /// </summary>
        public bool OpenForm(IpoForm owner, object value, out object newValue)
        {
            return OpenForm(owner, new poFormArgs(), value, out newValue);
        }

        /// <summary>
        /// fargs is the caller's args object, so its OpenMode and EditValue are changed in place. A
        /// non-null value locates that record and a null one opens a new record; newValue stays the
        /// input unless the dialog succeeds. ActionAlias needs two ';'-separated parts.
        /// </summary>
        public bool OpenForm(IpoForm owner, poFormArgs args, object value, out object newValue)
        {
            object evalue = null;
            newValue = value;
            var strings = ActionAlias.Split(';');
            var fargs = args;
            if (!poSys.IsNull(value))
            {
                fargs.OpenMode = poFormOpenMode.LocateRecord;
                fargs.EditValue = value;
            }
            else
            {
                fargs.OpenMode = poFormOpenMode.NewRecord;
            }
            var res = ShowFormDialog(strings[0], strings[1], fargs, out evalue);
            if (res)
            {
                newValue = evalue;
            }
            return res;
        }

        /// <summary>
        /// The form is created from the factory and disposed by the using block. The result is read
        /// back from fargs.EditValue, so the form reports the saved key through the same args it
        /// received. Subclasses can override this to show the form another way.
        /// </summary>
        protected virtual bool ShowFormDialog(string domain, string formName, poFormArgs fargs, out object resValue)
        {
            bool res = false;
            resValue = null;
            using (var f = AppContext.GetService<IpoActionsFactory>().FormCreate(
                    domain,
                    formName,
                    fargs
                ))
            {
                if (f.ShowDialog())
                {
                    resValue = fargs.EditValue;
                    res = true;
                }
            }
            return res;
        }

        public static void Clear(IpoAppContext appContext, string key)
        {
            // The predicate returns true for null items and for entries whose CacheKey equals key,
            // ignoring case, so all masters sharing that tag are matched at once.
            appContext.Cache.Clear<CachedData>((akey, citem) =>
                {
                    if (citem == null)
                    {
                        return true;
                    }
                    return (string.Compare(citem.CacheKey, key, true) == 0);
                });
        }

        /// <summary>
        /// providerName must split into exactly three parts, "domain;alias;lookupMasterAlias"; any
        /// other count gives null.
        /// </summary>
        public static string GetDisplayText(IpoAppContext appContext, string providerName, object value)
        {
            if (poSys.IsNull(value))
            {
                return null;
            }
            var s = providerName.Split(';').ToList();
            if (s == null || s.Count != 3)
            {
                return null;
            }
            return GetDisplayText(appContext, s[0], s[1], s[2], value);
        }

        public static string GetDisplayText(IpoAppContext appContext, string domain, string alias, string lookupMasterAlias, object value)
        {
            if (string.IsNullOrEmpty(domain) || string.IsNullOrEmpty(alias) || string.IsNullOrEmpty(lookupMasterAlias))
            {
                return null;
            }
            // The master is taken from the cached schema of the table and renders the value
            // through its own DisplayField, so its cache and Browser apply.
            var tinfo = appContext.GetService<IpoDbSchemaFactory>().GetDbTableInfoFromCache(
                    domain,
                    alias
                );
            var lmaster = tinfo.GetMaster(lookupMasterAlias);
            if (lmaster != null)
            {
                return lmaster.GetDisplayText(value, lmaster.DisplayField);
            }
            return null;
        }
    }
}
