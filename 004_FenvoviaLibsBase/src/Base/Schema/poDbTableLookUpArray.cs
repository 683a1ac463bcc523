/*
 * Serves a lookup's rows, either from a fixed in-memory enum table or from a database query that
 * subclasses supply through SelectQuery, and keeps the queried rows in the application cache under
 * the concrete type's full name. GetData runs the query on first use, passes the table to
 * AfterGetData and stores it together with CacheKey. The NeededPreload, GetPreloadSQL and
 * SetPreloadData members let an outside caller fill that same cache entry from a batch it runs
 * itself. The static helpers accept a "domain;alias;lookupArrayAlias" string, resolve the lookup
 * through the schema factory and search its data for display values, field values, key values or
 * whole rows. Each cached item listens for data-change broker messages that carry its CacheKey and
 * answers with a delayed refresh message.
 */
using System.Data;
using System.Linq;

namespace Fenvovia.Libs.Base.Schema
{

    // ************************************************************************
    /// <summary>
    /// LookUp Tablo Bildirim Arayüzü
    /// </summary>
    public abstract class poDbTableLookUpArray : Interfaces.IpoAppContextInit, Interfaces.IpoUniqueName
    {
        #region Public Comment

        /// <summary>
        /// Called anew each time GetPreloadSQL, GetData, GetFieldInfo or the static GetQuery needs
        /// the query. GetPreloadSQL and GetData may set SchemaOnly on the Args of the returned
        /// query before rendering or executing it.
        /// </summary>
        public abstract SqlOM.poSelectQuery SelectQuery();

        /// <summary>
        /// Used only when EnumDefinition is true: GetData returns this table as it is, and GetEnum
        /// reads its Value and Description columns row by row, so it has to be filled before
        /// GetEnum is called on an enum lookup.
        /// </summary>
        internal System.Data.DataTable __EnumDataTable;

        /// <summary>
        /// Holds the schema info of the query's base table only, filled lazily by GetFieldInfo;
        /// info for joined tables is fetched from the schema factory on each call.
        /// </summary>
        private poDbTableInfo __DbTableInfoCache;

        #endregion
        #region Ctor Comment

        // ////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Ctor
        /// </summary>
        public poDbTableLookUpArray()
        {
            // Favorites start enabled, while every other bool property keeps its default of false.
            AllowFavorites = true;
            // The list is created here and its setter is private, so callers never see a null
            // Columns; subclasses add column names to it.
            Columns = new System.Collections.Generic.List<string>(); 
        }
        #endregion
        #region AppContext Comment

        // ///////////////////////////////////////////////////////////////////
        /// <summary>
        /// AppContext Inıt
        /// </summary>
        /// <param name="appContext"></param>
        void Interfaces.IpoAppContextInit.Init(Interfaces.IpoAppContext appContext)
        {
            // Every data method reads AppContext.Cache or AppContext.Db, so this interface Init
            // has to run before them, and AppContext is set before the virtual Init so overrides
            // can already use it.
            AppContext = appContext;
            Init();
        }
        // ////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Ctor'dan sonraki ilk Çalışan Metot - Gerekli alanlar burada set edilmeli
        /// </summary>
        protected virtual void Init()
        {
        }
        #endregion
        #region Properties Comment
        // ///////////////////////////////////////////////////////////////////
        /// <summary>
        /// AppContext
        /// </summary>
        protected Interfaces.IpoAppContext AppContext { get; private set; }
        /// <summary>
        /// Lookup Tanımlayıcı
        /// </summary>
        public string LogicalObjectName { get; protected set; }
        /// <summary>
        /// CLR Object Type
        /// </summary>
        public System.Type CollectionType { get; protected set; }
        /// <summary>
        /// KeyField
        /// </summary>
        public string KeyField { get; protected set; }
        /// <summary>
        /// DisplayField
        /// </summary>
        public string DisplayField { get; protected set; }
        /// <summary>
        /// Tree Type = Parent
        /// </summary>
        public string ParentField { get; protected set; }
        /// <summary>
        /// Tree Type = OutLine
        /// </summary>
        public string OutlineField { get; protected set; }
        /// <summary>
        /// SortField
        /// </summary>
        public string SortField { get; protected set; }
        /// <summary>
        /// Editlenebilir mi?
        /// </summary>
        public bool AllowEdit { get; set; }
        /// <summary>
        /// Inline Edit Edilebilir mi?
        /// </summary>
        public bool AllowQuickEdit { get; set; }
        /// <summary>
        /// Cache Denetim Alanı
        /// </summary>
        public string CacheKey { get; set; }
        /// <summary>
        /// UseDynamicData
        /// </summary>
        public bool UseDynamicData { get; set; }
        /// <summary>
        /// Filtered
        /// </summary>
        public bool IsFiltered { get; set; }
        /// <summary>
        /// Enum Definition ?
        /// </summary>
        public bool EnumDefinition { get; set; }

        /// <summary>
        /// Popup Form Yükseklik
        /// </summary>
        public int? PopupFormHeight { get; set; }

        /// <summary>
        /// Popup Form Genişlik
        /// </summary>
        public int? PopupFormWidth { get; set; }

        /// <summary>
        /// Defaults to true from the constructor.
        /// </summary>
        public bool AllowFavorites { get; set; }

        /// <summary>
        /// Seçim Esnasında Opsiyonel Grup Filtresi Kullanılacak mı ?
        /// </summary>
        public bool AllowOptionalFilter { get; set; }
        /// <summary>
        /// Opsiyonel Filtre Başlığı
        /// </summary>
        public string OptionalFilterCaption { get; set; }
      
        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Lookup'ı Değer
        /// </summary>
        /// <param name="text"></param>
        public virtual void AddValue(string text)
        {
            // The base lookup does not take new values; a subclass that supports it overrides this
            // method.
            throw new System.NotSupportedException();
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// ENUM ise EnumDataTable getirr
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetEnum()
        {
            // A non-enum lookup returns its regular cached data unchanged, not the two-column
            // Value/Description shape built below.
            if (!EnumDefinition)
                return GetData();

            // Each call builds a new table named EnumDef, so a caller can change the result
            // without touching __EnumDataTable.
            System.Data.DataTable dt = new System.Data.DataTable("EnumDef");
            dt.Columns.Add("Value", typeof(System.Int16));
            dt.Columns.Add("Description", typeof(string));

            foreach (System.Data.DataRow rr in __EnumDataTable.Rows)
            {
                System.Data.DataRow r = dt.NewRow();
                // Convert.ToInt16 turns, for example, an int 5 into short 5; a value outside
                // -32768..32767 throws OverflowException and DBNull throws InvalidCastException.
                r["Value"] = System.Convert.ToInt16(rr["Value"]);
                r["Description"] = rr["Description"];
                dt.Rows.Add(r);
            }

            // AcceptChanges moves the copied rows from Added to Unchanged, so the returned table
            // reports no pending changes.
            dt.AcceptChanges();

            return dt;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Preload ediilecek mi ?
        /// </summary>
        /// <returns></returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual bool NeededPreload()
        {
            // Enum lookups take their rows from memory, so they never ask for a preload.
            if (EnumDefinition)
                return false;

            // A preload is needed only while the cache holds no item under UniqueName, which is
            // the concrete type's full name.
            return !AppContext.Cache.Exists<__LookUpCacheItem>(UniqueName);

        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Preload Query
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <param name="sql"></param>
        /// <param name="args"></param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void GetPreloadSQL(out string uniqueName, out string sql, out Interfaces.poDbCommandArgs args)
        {
            // Hands back the rendered SQL and its arguments so a caller can run them itself;
            // uniqueName lets that caller match the result set back to this lookup before calling
            // SetPreloadData.
            SqlOM.poSelectQuery q = SelectQuery();
            uniqueName = UniqueName;
            // Applies the same SchemaOnly rule as GetData, so preloaded and lazily loaded tables
            // come from equally configured queries.
            if (UseDynamicData)
                q.Args.SchemaOnly = true;
            sql = AppContext.Db.SqlOmRender.RenderSelect(q);
            args = q.Args;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Preload data set edilir.
        /// </summary>
        /// <param name="ds"></param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void SetPreloadData(System.Data.DataSet ds)
        {
            // Only the first table of the set is used, and AfterGetData runs on it before it is
            // cached, the same order GetData follows, so subclass changes end up in the cached
            // table.
            AfterGetData(ds.Tables[0]);
            // The item keeps CacheKey beside the table so its ReceiveWeakEvent can match later
            // data-change messages.
            AppContext.Cache.Set<__LookUpCacheItem>(
                UniqueName,
                new __LookUpCacheItem { Data = ds.Tables[0], CacheKey = CacheKey });
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Lookup data
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetData()
        {
            // The cache is asked for the item under UniqueName with a factory lambda that builds
            // it; because the key is the type name, all instances of the same subclass share one
            // cached table.
            if (!EnumDefinition)
                return AppContext.Cache.Get<__LookUpCacheItem>(
                    UniqueName,
                    (a =>
                    {
                        // The lambda runs the query through AppContext.Db, keeps only the first
                        // result table and passes it to AfterGetData before wrapping it with
                        // CacheKey.
                        SqlOM.poSelectQuery q = SelectQuery();
                        if (UseDynamicData)
                            q.Args.SchemaOnly = true;
                        System.Data.DataTable dt = AppContext.Db.SqlOmExecuteResultSet(q).Tables[0];
                        AfterGetData(dt);
                        return new __LookUpCacheItem { Data = dt, CacheKey = CacheKey };
                    })).Data;
            else
                return __EnumDataTable;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get Data Bittiği Zaman
        /// </summary>
        /// <param name="data"></param>
        protected virtual void AfterGetData(System.Data.DataTable data)
        {
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// FieldInfo Getirr
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public poDbTableFieldInfo GetFieldInfo(string fieldName)
        {
            // f stays null for enum lookups, which sends them straight to the generic fallback
            // further down.
            poDbTableFieldInfo f = null;
            if (!EnumDefinition)
            {
                // The subclass hook comes first; a non-null result is returned as it is, without
                // UpdateField and without any caption change.
                f = GetFieldInfoCore(fieldName);
                if (f != null)
                    return f;
                SqlOM.poSelectQuery q = SelectQuery();

                // OfType skips query columns that are not SelectColumn, and the first SelectColumn
                // whose IsColumn matches fieldName wins.
                Reeb.SqlOM.SelectColumn c = (from p in q.Columns.OfType<Reeb.SqlOM.SelectColumn>()
                                             where p.IsColumn(fieldName)
                                             select p).FirstOrDefault();
                // A field that is not among the query's columns yields null here, not the generic
                // fallback.
                if (c == null)
                    return null;
                string tn = null, fn = null;
                // GetInfo fills the source table name and field name; when no field name comes
                // back, the requested name is used instead.
                c.GetInfo(q, ref tn, ref fn);
                if (System.String.IsNullOrEmpty(fn))
                    fn = fieldName;

                
                // Tablo alanlarını bizden alırlar
                poDbTableInfo ti = __DbTableInfoCache;
                // The comparison ignores case, so table "customer" matches base table "Customer".
                // Cached base-table info is reused only when the column comes from the base table
                // and the cache has already been filled.
                if (System.String.Compare(tn, q.FromClause.BaseTable.Expr, true) != 0 || ti == null)
                {
                    // Only base-table info is stored in __DbTableInfoCache, so columns from joined
                    // tables go through the schema factory on every call.
                    ti = AppContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(tn);
                    if (System.String.Compare(tn, q.FromClause.BaseTable.Expr, true) == 0)
                        __DbTableInfoCache = ti;
                }

                // When the factory finds no table info, f stays null and the fallback below
                // supplies a field.
                if (ti != null)
                    f = ti.GetField(fn);

                if (f != null)
                {
                    // A column from a joined table gets its caption prefixed with that table's
                    // RefCaption, else its Caption, else its DbTable name. Example: RefCaption
                    // empty, Caption "City", field caption empty and field name "Name" gives "City
                    // - Name".
                    if (System.String.Compare(tn, q.FromClause.BaseTable.Expr, true) != 0)
                    {
                        string dsc = ti.DbTable.Name;
                        if (!poSys.IsNull(ti.RefCaption))
                            dsc = ti.RefCaption;
                        else if (!poSys.IsNull(ti.Caption))
                            dsc = ti.Caption;

                        if (poSys.IsNull(f.Caption))
                            f.Caption = f.Name;
                        f.Caption = dsc + " - " + f.Caption;
                    }

                    // The hook sees the field after its caption has been adjusted.
                    UpdateField(fieldName, f);
                }

            }

            // Reached for enum lookups and for query columns whose table info or field could not
            // be resolved: a VarChar field 150 wide, captioned with its own name, which still goes
            // through UpdateField.
            if (f == null)
            {
                f = new poDbTableFieldInfo
                {
                    Name = fieldName,
                    FieldType = poSchemaDbFieldType.VarChar,
                    Width = 150,
                    Caption = fieldName
                };
                UpdateField(fieldName, f);
            }

            return f;


        }


        // ////////////////////////////////////////////////////////////
        /// <summary>
        /// Ek Alan Ayarlamaları
        /// </summary>
        /// <param name="fld"></param>
        protected virtual void UpdateField(string fieldName, poDbTableFieldInfo fld)
        {
        }

        // ////////////////////////////////////////////////////////////
        /// <summary>
        /// FieldInfo Core
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        protected virtual poDbTableFieldInfo GetFieldInfoCore(string fieldName)
        {
            // The base returns null, so GetFieldInfo resolves fields through the query and schema.
            return null;
        }
        /// <summary>
        /// Lookup Kolonları
        /// </summary>
        public System.Collections.Generic.List<string> Columns { get; private set; }
        #endregion

        #region Static Comment

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Edit Formu Aç
        /// </summary>
        /// <param name="editValue"></param>
        public virtual void OpenEditForm(object editValue)
        {
            // The base lookup has no edit form; subclasses that have one override this method.
            throw new System.NotSupportedException();
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Edit Formu Aç
        /// </summary>
        /// <param name="editValue"></param>
        public virtual void OpenEditForm(object editValue, System.Collections.Generic.Dictionary<string, object> args)
        {
            // The base drops the extra arguments and opens the form with the value alone.
            OpenEditForm(editValue);
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Eşsiz Değer
        /// </summary>
        public string UniqueName
        {
            get
            {
                // This full type name is the cache key in NeededPreload, SetPreloadData, GetData
                // and ClearCache, so two lookups of the same class always share cached data.
                return this.GetType().FullName;
            }
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Hızlı Yeni Ekleme için Yetki Var mı?
        /// </summary>
        /// <returns></returns>
        public virtual bool HasAccessForQuickInsert()
        {
            // The base grants quick insert to everyone; overrides can restrict it.
            return true;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// QuickInsert
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual bool QuickInsert(object value, out object id)
        {
            // Unsupported in the base, so QuickInsert and ImportValue throw unless a subclass
            // overrides this overload.
            throw new System.NotSupportedException();
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// QuickInsert
        /// </summary>
        /// <param name="value"></param>
        /// <param name="id"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        public virtual bool QuickInsert(object value, out object id, System.Collections.Generic.Dictionary<string, object> dic)
        {
            // The dictionary is ignored in the base and the call goes to the two-argument
            // overload.
            return QuickInsert(value, out id);
        }

        // /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Excelden değer Import Edilir. 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual bool ImportValue(object value, out object id)
        {
            // Import reuses quick insert, so it throws NotSupportedException in the base unless
            // QuickInsert is overridden.
            return this.QuickInsert(value, out id);
        }

        // /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Datarow Filterlanabilir mi?
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public virtual bool FilterDataRow(object sender, System.Data.DataRow r)
        {
            // The base keeps every row.
            return true;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// DataRow Opsiyonel Olarak Filtrelenebilir mi?
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public virtual bool OptionalFilterDataRow(object sender, System.Data.DataRow r)
        {
            // The base keeps every row under the optional filter as well.
            return true;
        }
        /// <summary>
        /// LookupProvider
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetData(Interfaces.IpoAppContext appContext, string lookupProviderName)
        {
            if (System.String.IsNullOrEmpty(lookupProviderName))
                return null;

            // Split keeps empty parts, so "A;B;C" gives three parts, while "A;B" or "A;B;C;D" fail
            // the count test below and return null.
            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return null;

            // The parts are passed in order as domain, alias and lookupArrayAlias.
            return GetData(appContext, sq[0], sq[1], sq[2]);
        }
        /// <summary>
        /// LookupProvider
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="domain"></param>
        /// <param name="alias"></param>
        /// <param name="lookupArrayAlias"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetData(Interfaces.IpoAppContext appContext, string domain, string alias, string lookupArrayAlias)
        {
            // Any empty part, as in "A;;C", returns null before the schema factory is called.
            if (System.String.IsNullOrEmpty(domain) || System.String.IsNullOrEmpty(alias) || System.String.IsNullOrEmpty(lookupArrayAlias))
                return null;

            // Resolves table info by domain and alias, then the lookup by its alias, then its
            // data; for an enum lookup that is __EnumDataTable itself.
            return appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(domain, alias).GetLookUp(lookupArrayAlias).GetData();
        }
        /// <summary>
        /// Cache Temizler
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        public static void ClearCache(Interfaces.IpoAppContext appContext, string lookupProviderName)
        {
            if (System.String.IsNullOrEmpty(lookupProviderName))
                return;

            // Same three-part parsing as the static GetData; a malformed name quietly does
            // nothing.
            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return;

            ClearCache(appContext, sq[0], sq[1], sq[2]);
        }
        /// <summary>
        /// Cache Temizler
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="domain"></param>
        /// <param name="alias"></param>
        /// <param name="lookupArrayAlias"></param>

        public static void ClearCache(Interfaces.IpoAppContext appContext, string domain, string alias, string lookupArrayAlias)
        {

            if (System.String.IsNullOrEmpty(domain) || System.String.IsNullOrEmpty(alias) || System.String.IsNullOrEmpty(lookupArrayAlias))
                return;

            poDbTableLookUpArray source = appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(domain, alias).GetLookUp(lookupArrayAlias);
            // Only lookups that have a CacheKey are marked dirty here; for the others this call
            // leaves the cached item as it is.
            if (!poSys.IsNull(source.CacheKey))
                appContext.Cache.SetDirty<__LookUpCacheItem>(source.UniqueName);
        }
        /// <summary>
        /// Adlandırılmış Enımların Display Değerini Getirr
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static string GetEnumDisplayValue(Interfaces.IpoAppContext appContext, string lookupProviderName, short keyValue)
        {
            if (System.String.IsNullOrEmpty(lookupProviderName))
                return null;

            // Same three-part parsing as the other helpers; any other count returns null.
            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return null;

            return GetEnumDisplayValue(appContext, sq[0], sq[1], sq[2], keyValue);
        }
        /// <summary>
        /// Adlandırılmış Enımların Display Değerini Getirr
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="domain"></param>
        /// <param name="alias"></param>
        /// <param name="lookupArrayAlias"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static string GetEnumDisplayValue(Interfaces.IpoAppContext appContext, string domain, string alias, string lookupArrayAlias, short keyValue)
        {
            string v = null;
            if (System.String.IsNullOrEmpty(domain) || System.String.IsNullOrEmpty(alias) || System.String.IsNullOrEmpty(lookupArrayAlias))
                return v;

            poDbTableLookUpArray source = appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(domain, alias).GetLookUp(lookupArrayAlias);
            System.Data.DataTable data = source.GetData();
            if (data != null)
            {
                // The lookup's data is filtered on an OrderID column with the number written
                // unquoted, e.g. keyValue 2 gives "OrderID = 2", and the first match's
                // DisplayField is returned.
                System.Data.DataRow[] rr = data.Select(System.String.Format("OrderID = {0}", keyValue));
                if (rr != null && rr.Length > 0)
                    v = System.Convert.ToString(rr[0][source.DisplayField]);
            }
            return v;
        }
        /// <summary>
        /// Lookuptaki Display Adını Getirir.
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static string GetDisplayValue(Interfaces.IpoAppContext appContext, string lookupProviderName, string keyValue)
        {
            // An empty key returns null before the provider name is parsed.
            if (System.String.IsNullOrEmpty(lookupProviderName) || System.String.IsNullOrEmpty(keyValue))
                return null;

            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return null;

            return GetDisplayValue(appContext, sq[0], sq[1], sq[2], keyValue);
        }
        /// <summary>
        /// Lookuptaki Display Adını Getirir.
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="domain"></param>
        /// <param name="alias"></param>
        /// <param name="lookupArrayAlias"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static string GetDisplayValue(Interfaces.IpoAppContext appContext, string domain, string alias, string lookupArrayAlias, string keyValue)
        {
            string v = null;
            if (System.String.IsNullOrEmpty(keyValue) || System.String.IsNullOrEmpty(domain) || System.String.IsNullOrEmpty(alias) || System.String.IsNullOrEmpty(lookupArrayAlias))
                return v;

            poDbTableLookUpArray source = appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(domain, alias).GetLookUp(lookupArrayAlias);
            System.Data.DataTable data = source.GetData();
            if (data != null)
            {
                // Single quotes in the key are doubled for the DataTable filter syntax, so with
                // KeyField "Code" the key O'Neil gives "Code = 'O''Neil'"; the first matching row
                // is used.
                System.Data.DataRow[] rr = data.Select(System.String.Format("{0} = '{1}'", source.KeyField, keyValue.Replace("'", "''")));
                if (rr != null && rr.Length > 0)
                    v = System.Convert.ToString(rr[0][source.DisplayField]);
            }
            return v;
        }
        /// <summary>
        /// Lookuptaki Display Adını Getirir.
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static string GetDisplayValue(Interfaces.IpoAppContext appContext, string lookupProviderName, object keyValue)
        {
            // poSys.IsNull decides whether the object key counts as missing, in which case null
            // comes back.
            if (System.String.IsNullOrEmpty(lookupProviderName) || poSys.IsNull(keyValue))
                return null;

            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return null;

            // Unlike the string overloads, this one resolves the lookup inline from the three
            // parts without checking them for empty strings.
            poDbTableLookUpArray source = appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(sq[0], sq[1]).GetLookUp(sq[2]);
            System.Data.DataTable data = source.GetData();
            if (data != null)
            {
                System.Data.DataRow[] rr = null;
                // Enum lookups match OrderID against the key converted to short, so "3" becomes 3;
                // other lookups compare KeyField with the key as quoted, escaped text.
                if (source.EnumDefinition)
                    rr = data.Select(System.String.Format("OrderID = {0}", System.Convert.ToInt16(keyValue)));
                else
                    rr = data.Select(System.String.Format("{0} = '{1}'", source.KeyField, System.Convert.ToString(keyValue).Replace("'", "''")));

                // Exactly one row has to match; no match or several matches return null, whereas
                // the string overload takes the first of any matches.
                if (rr != null && rr.Length == 1)
                    return System.Convert.ToString(rr[0][source.DisplayField]);
            }
            return null;
        }
        /// <summary>
        /// Lookuptaki Alan Değerini Getirir.
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static object GetFieldValue(Interfaces.IpoAppContext appContext, string lookupProviderName, string keyValue, string fieldName)
        {
            // Provider name, key and field name all have to be non-empty, otherwise null comes
            // back.
            if (System.String.IsNullOrEmpty(lookupProviderName) || System.String.IsNullOrEmpty(keyValue) || System.String.IsNullOrEmpty(fieldName))
                return null;

            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return null;

            poDbTableLookUpArray source = appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(sq[0], sq[1]).GetLookUp(sq[2]);
            System.Data.DataTable data = source.GetData();
            // A field name that is not a column of the lookup data yields null rather than an
            // exception.
            if (data != null && data.Columns.Contains(fieldName))
            {
               System.Data.DataRow[] rr = data.Select(System.String.Format("{0} = '{1}'", source.KeyField, keyValue.Replace("'", "''")));
               // The stored value is returned as it is, so a database null comes back as
               // DBNull.Value rather than null.
               if (rr != null && rr.Length > 0)
                   return rr[0][fieldName];
            }
            return null;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Key Value Getirr
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public static object GetKeyValue(Interfaces.IpoAppContext appContext, string lookupProviderName, string fieldName, object fieldValue)
        {
            // Provider name, field name and value all have to be present, otherwise null comes
            // back.
            if (System.String.IsNullOrEmpty(lookupProviderName) || System.String.IsNullOrEmpty(fieldName) || poSys.IsNull(fieldValue))
                return null;

            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return null;

            poDbTableLookUpArray source = appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(sq[0], sq[1]).GetLookUp(sq[2]);
            System.Data.DataTable data = source.GetData();
            if (data != null && data.Columns.Contains(fieldName))
            {
                // Rows are compared with poSys.IsEquals over the whole table instead of a Select
                // filter, so the value needs no quoting or escaping.
                System.Collections.Generic.List<System.Data.DataRow> q = data.AsEnumerable().Where(p => poSys.IsEquals(p[fieldName], fieldValue)).ToList();
                // Exactly one row has to match; duplicates return null because the key would be
                // ambiguous.
                if (q != null && q.Count == 1)
                    return q[0][source.KeyField];
            }
            return null;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Datarow'u Getirr
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static System.Data.DataRow GetRow(Interfaces.IpoAppContext appContext, string lookupProviderName, string keyValue)
        {
            // r stays null when nothing matches, which is what this method returns then.
            System.Data.DataRow r = null;
            if (System.String.IsNullOrEmpty(lookupProviderName) || System.String.IsNullOrEmpty(keyValue))
                return r;

            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return null;

            poDbTableLookUpArray source = appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(sq[0], sq[1]).GetLookUp(sq[2]);
            System.Data.DataTable data = source.GetData();
            if (data != null)
            {
                // Same escaped KeyField filter as GetDisplayValue; the first matching row is
                // returned.
                System.Data.DataRow[] rr = data.Select(System.String.Format("{0} = '{1}'", source.KeyField, keyValue.Replace("'", "''")));
                if (rr != null && rr.Length > 0)
                    r = rr[0];
            }
            return r;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Lookup'taki Query
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="lookupProviderName"></param>
        /// <returns></returns>
        public static SqlOM.poSelectQuery GetQuery(Interfaces.IpoAppContext appContext, string lookupProviderName)
        {
            // Null is returned for an empty or malformed provider name.
            SqlOM.poSelectQuery q = null;
            if (System.String.IsNullOrEmpty(lookupProviderName))
                return q;

            System.Collections.Generic.List<string> sq = lookupProviderName.Split(';').ToList() as System.Collections.Generic.List<string>;

            if (sq == null || sq.Count != 3)
                return null;

            // The lookup's query is returned without running it, so the caller can change or
            // execute it.
            q = appContext.GetService<Interfaces.IpoDbSchemaFactory>().GetDbTableInfoFromCache(sq[0], sq[1]).GetLookUp(sq[2]).SelectQuery();
            return q;
        }

        // //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Preload Əməliyyatı
        /// </summary>
        private class __LookUpCacheItem : Interfaces.IpoCacheItemWeakEventListener, Fenvovia.Libs.Base.Interfaces.IpoCacheItem
        {
            #region Properties
            /// <summary>
            /// Hold Data
            /// </summary>
            public System.Data.DataTable Data { get; set; }

            #endregion
            #region IpoCacheItem

            // ////////////////////////////////////////////////////////
            /// <summary>
            /// Cache AnahtarıNı Bu Hazırlayan poDbTableLookUpArray'ın cache Key ini tutar
            /// Cache Dirty Tetikleyici Alan
            /// </summary>
            public string CacheKey { get; set; }

            #endregion
            #region Weak Event

            // ///////////////////////////////////////////////////////////
            public void ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs args, ref bool handled)
            {
                // The private cache item holds the lookup table and the CacheKey it was stored
                // with; an item stored without a CacheKey ignores every message.
                if (System.String.IsNullOrEmpty(CacheKey))
                    return;

                // Events that do not decode to a broker message are ignored.
                Helpers.poMessageBrokerArgs ag = Helpers.poMessageBrokerManager.DecodeMessage(managerType, sender, args);
                if (ag == null)
                    return;

                // Every cached item whose CacheKey equals the message data reacts, so lookups
                // sharing one CacheKey are all refreshed together.
                if (ag.Message == "Fenvovia.DataChange" && System.Object.Equals(CacheKey, ag.Data))
                {
                    // handled is set right away, on the thread that delivers the event, before the
                    // delayed task runs.
                    handled = true;

                    // Tetikleme Biraz Gecikmeli İletilmeli. Cache Alanın Dirty Edilmesi İçin
                    poSys.RunTask(
                        delegate()
                        {
                            // The 100 ms pause happens on the task, not on the thread that
                            // delivered the event.
                            System.Threading.Thread.Sleep(100);
                            // The refresh message carries the same data value the change message
                            // did, which is this item's CacheKey.
                            Helpers.poMessageBrokerManager.FireMessage("Fenvovia.RefreshControlsData", ag.Data);
                        });
                }
            }
            #endregion
        }

        #endregion
    }
};
