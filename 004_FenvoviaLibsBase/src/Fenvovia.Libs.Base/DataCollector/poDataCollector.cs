/*
 * Loads data for a report or export into one shared DataSet, using a tree of poDataCollectorTable
 * objects, then filters rows in memory, prunes master rows that have no detail rows and reshapes
 * columns for export. Init loads field info for every table and applies a storage object that
 * supplies the report template, layout settings and filter items. GetData builds the schema, loads
 * each top-level table against the active storage, runs the AfterLoadData hook, then applies user
 * filters, master-row pruning and user-defined columns. When a remoting URL and factory name are
 * set, an IpoDb is created by reflection for one load and disposed afterwards; GetDb returns it in
 * preference to the context service. SetFilterValue and FixDateRangesFilters edit the storage's
 * filter items, and GetExportData reuses GetData, then orders, captions and drops columns
 * according to the storage's column settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Interfaces;
using System.Runtime.Serialization;
using Fenvovia.Libs.Base.AppExports;
using Fenvovia.Libs.Base.Reports;

namespace Fenvovia.Libs.Base.DataCollector
{
    /// <summary>
    /// Implements IDeserializationCallback so that an instance rebuilt by deserialization always
    /// ends up with a report template, even when none was stored with it.
    /// </summary>
    public class poDataCollector : poDataCollectorBase, IDeserializationCallback
    {
        /// <summary>
        /// Database created by CreateDb for the length of one GetData or GetSchema call.
        /// CleanDataCollector disposes it and sets it back to null, and GetDb returns it instead of
        /// the context service while it is set.
        /// </summary>
        internal IpoDb _ExternalDb;
        /// <summary>
        /// Passed to the factory by CreateDb. GetData creates an external database only when both
        /// this and _RemotingUrl are non-empty, while GetSchema checks only this field.
        /// </summary>
        internal string _FactoryName;
        internal string _RemotingUrl;

        /// <summary>
        /// Collects the filter definitions made by RegisterFilter and RegisterCustomFilter.
        /// SetFilterValue and FixDateRangesFilters use them as the template for new storage filter
        /// items.
        /// </summary>
        private poDataCollectorFilterModel _FilterModel;
        private string _Description;
        /// <summary>
        /// Single DataSet shared by all tables. Tables load into it, and its relations decide which
        /// master rows are pruned.
        /// </summary>
        private DataSet _Data;
        Dictionary<string, string> _Languages = null;

        /// <summary>
        /// Storage handed to each table's LoadData and read by ApplyUserFilters and GetExportData.
        /// Init, ApplyCustomizationStorage and ApplyStorage replace it.
        /// </summary>
        private poDataCollectorStorage _ActiveStorage = null;
        /// <summary>
        /// Set to true just before the table load loop in GetData and back to false right after it.
        /// </summary>
        private bool _IsLoadingData = false;
        /// <summary>
        /// GetExportData returns an empty result unless these options are set, and copies them into
        /// the result.
        /// </summary>
        protected internal poAppExportOptions _AppExpOptions = null;

        public poDataCollectorFilterModel FilterModel
        {
            get { return _FilterModel; }
            private set { _FilterModel = value; }
        }
        public string Description
        {
            get { return _Description; }
            // Also copies the text into the report template's title so the two stay the same. The
            // constructor creates the template before setting Description, so the default text
            // becomes the default title as well.
            set
            {
                _Description = value;
                if (ReportTemplate != null)
                    ReportTemplate.Title = _Description;
            }
        }
        protected internal DataSet Data
        {
            get { return _Data; }
            private set { _Data = value; }
        }
        public Dictionary<string, string> Languages
        {
            get { return _Languages; }
            protected set
            {
                _Languages = value;
            }
        }
        public poDataCollectorStorage ActiveStorage
        {
            get { return _ActiveStorage; }
        }
        public bool IsLoadingData
        {
            get { return _IsLoadingData; }
        }

        /// <summary>
        /// ReportTemplate is assigned before Description so the Description setter can copy the
        /// default text into the new template's title.
        /// </summary>
        public poDataCollector()
        {
            FilterModel = new poDataCollectorFilterModel();
            ReportTemplate = new poReportTemplate();
            Description = "Data Collector";
            Data = new DataSet();
            // EnforceConstraints is turned off so that keys and relations do not reject rows while
            // the tables fill the DataSet one at a time.
            Data.RemotingFormat = SerializationFormat.Binary;
            Data.EnforceConstraints = false;
        }


        /// <summary>
        /// Calls the base Init with this instance and a null second argument, and takes the
        /// storage's template before the tables load their field info. ApplyCustomizationStorage
        /// then sets the template again and loads layout settings. With a null storage it returns
        /// early, so the template from the constructor is kept and _ActiveStorage stays null.
        /// </summary>
        internal void Init(IpoAppContext appContext, poDataCollectorStorage storage)
        {
            this.Init(this, null, appContext);
            if (storage != null)
                ReportTemplate = storage.ReportTemplate;
            InitTableFields(Tables);
            _ActiveStorage = storage;
            ApplyCustomizationStorage(storage);
        }
        /// <summary>
        /// Walks the table tree depth first, so each table loads its info from the database before
        /// its child tables do.
        /// </summary>
        private void InitTableFields(List<poDataCollectorTable> tables)
        {
            foreach (poDataCollectorTable table in tables)
            {
                table.LoadInfoFromDatabase();
                InitTableFields(table.Tables);
            }
        }

        /// <summary>
        /// The order of steps matters. The schema is built before any rows are loaded.
        /// AcceptChanges runs after AfterLoadData so that every row is Unchanged, and the deletions
        /// made later by filtering and pruning are then committed by their own AcceptChanges calls.
        /// ApplyUserFilters reads the active storage's filter items, so an active storage must be
        /// set before this call.
        /// </summary>
        public poDataCollectorResult GetData()
        {
            poDataCollectorResult result = new poDataCollectorResult();
            // The external database is created before the try block, so GetDb returns it while the
            // tables load. When either string is empty, GetDb falls back to the application
            // context's IpoDb service.
            if (!string.IsNullOrEmpty(_RemotingUrl) && !string.IsNullOrEmpty(_FactoryName))
                _ExternalDb = CreateDb();

            try
            {
                GetDataSchema();
                _IsLoadingData = true;
                foreach (poDataCollectorTable table in Tables)
                    table.LoadData(_ActiveStorage);
                _IsLoadingData = false;
                AfterLoadData(_ActiveStorage, Data);
                Data.AcceptChanges();
                ApplyUserFilters(_ActiveStorage, Data);
                RemoveMasterRowsIfEmptyDetails(Tables);
                UpdateUserDefinedColumns();
                // The result refers to the collector's own Data set, so later changes to the
                // collector show up in it.
                result.Data = Data;

            }
            catch (Exception e)
            {
                // The external database is disposed before the exception is rethrown. The finally
                // block calls CleanDataCollector again, but by then the field is null and the
                // second call does nothing.
                CleanDataCollector();
                throw e;
            }
            finally
            {
                CleanDataCollector();
            }
            return result;
        }

        /// <summary>
        /// Loads the factory type by assembly and type name through poSys.LoadType. It then calls
        /// the type's static CreateDb with the URL, the factory name and two fixed integers, and
        /// casts the result to IpoDb. Because this goes through reflection, a missing type or
        /// method shows up only at run time, as an exception.
        /// </summary>
        private IpoDb CreateDb()
        {
            var divType = poSys.LoadType("Fenvovia.Libs.Db", "Fenvovia.Libs.Db.poDbFactory");
            object db = divType.GetMethod("CreateDb").Invoke(null, new object[] { _RemotingUrl, _FactoryName, 30, 600 });
            return (IpoDb)db;
        }
        private void CleanDataCollector()
        {
            // After disposing, the field is set to null so that GetDb falls back to the context
            // service and a repeated call does nothing.
            if (!poSys.IsNull(_ExternalDb))
            {
                _ExternalDb.Dispose();
                _ExternalDb = null;
            }
        }
        public IpoDb GetDb()
        {
            if (poSys.IsNull(_ExternalDb))
                return AppContext.GetService<IpoDb>();
            else
                return _ExternalDb;
        }

        /// <summary>
        /// Builds only the table structures, with no rows. Unlike GetData, it creates the external
        /// database whenever a factory name is set, even when there is no remoting URL.
        /// </summary>
        public poDataCollectorResult GetSchema()
        {
            poDataCollectorResult result = new poDataCollectorResult();
            if (!string.IsNullOrEmpty(_FactoryName))
                _ExternalDb = CreateDb();

            try
            {
                GetDataSchema();
            }
            catch (Exception ex)
            {
                CleanDataCollector();
                throw ex;
            }
            finally
            {
                CleanDataCollector();
            }

            result.Data = Data;
            return result;
        }

        /// <summary>
        /// A null table is ignored. Otherwise DataSet.Merge adds the table, or merges its rows into
        /// the table of the same name that is already in Data.
        /// </summary>
        public void MergeTable(DataTable tbl)
        {
            if (tbl != null)
                Data.Merge(tbl);
        }
        /// <summary>
        /// Asks each top-level collector table to create its DataTable structure without loading
        /// rows.
        /// </summary>
        protected void GetDataSchema()
        {
            foreach (poDataCollectorTable ptbl in this.Tables)
                ptbl.LoadDataTableStructOnly();
        }
        /// <summary>
        /// Hook that runs after every table has loaded, but before AcceptChanges and user
        /// filtering. Any rows it adds or changes are committed and then pass through the user
        /// filters like loaded rows.
        /// </summary>
        protected virtual void AfterLoadData(poDataCollectorStorage storage, DataSet ds)
        {

        }
        /// <summary>
        /// Only filter items with User behavior apply, grouped by table name. Tables missing from
        /// the DataSet are skipped. A row is deleted as soon as one filter on a column that exists
        /// rejects it, and filters whose field has no matching column are ignored. For example,
        /// filters A Equal 5 and B Greater 10 delete the row A=5, B=3 on the second test.
        /// </summary>
        protected void ApplyUserFilters(poDataCollectorStorage storage, DataSet ds)
        {
            List<poDataCollectorStorageFilterItem> tblfilters = storage.FilterItems.FindAll(p => p.Behavior == poFilterItemBehavior.User);
            if (tblfilters.Count == 0)
                return;

            List<DataTable> changedTables = new List<DataTable>();
            var groupedFilterItems = tblfilters.GroupBy(p => p.TableName);
            foreach (var fgItem in groupedFilterItems)
            {
                if (ds.Tables.IndexOf(fgItem.Key) >= 0)
                {
                    DataTable tbl = ds.Tables[fgItem.Key];
                    changedTables.Add(tbl);
                    // Walks backwards so that rows removed from the collection cannot shift the
                    // indexes still to be visited.
                    for (int i = tbl.Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow row = tbl.Rows[i];
                        foreach (poDataCollectorStorageFilterItem filterItem in fgItem)
                        {
                            // Columns are looked up by the upper-cased field name.
                            if (tbl.Columns.IndexOf(filterItem.FieldName.ToUpper()) >= 0)
                            {
                                DataColumn col = tbl.Columns[filterItem.FieldName.ToUpper()];
                                if (!FilterRecordItem(filterItem, row[col]))
                                {
                                    row.Delete();
                                    break;
                                }
                            }
                        }
                    }
                    // Commits this table's deletions, so the rows marked as deleted leave the
                    // DataSet before the next table is filtered.
                    ds.AcceptChanges();
                }
            }
        }
        /// <summary>
        /// Returns true to keep the row. A null column value is rejected whatever the kind of
        /// filter. Any case the code does not handle leaves status at true and keeps the row: an
        /// unknown kind, a column type other than short, int, long, decimal, string or DateTime for
        /// Greater or Less, or a value type that In does not handle.
        /// </summary>
        private bool FilterRecordItem(poDataCollectorStorageFilterItem filterItem, object colValue)
        {
            bool status = true;
            if (poSys.IsNull(colValue))
                return false;

            if (filterItem.WhereKind == poFilterItemWhereKindEnum.Equal)
            {
                status = poSys.IsEquals(colValue, filterItem.Value);
            }
            else if (filterItem.WhereKind == poFilterItemWhereKindEnum.Greater)
            {
                // Greater is inclusive: with a value of 10, an int column holding 10 passes
                // because 10 >= 10. Numbers are compared as decimal, strings with string.Compare,
                // and dates with DateTime.Compare.
                if (poSys.IsNull(colValue))
                    status = false;
                else if (colValue is short || colValue is int || colValue is long || colValue is decimal)
                    status = Convert.ToDecimal(colValue) >= Convert.ToDecimal(filterItem.Value);
                else if (colValue is string)
                    status = string.Compare(Convert.ToString(colValue), Convert.ToString(filterItem.Value)) >= 0;
                else if (colValue is DateTime)
                    status = DateTime.Compare(Convert.ToDateTime(colValue), Convert.ToDateTime(filterItem.Value)) >= 0;

            }
            else if (filterItem.WhereKind == poFilterItemWhereKindEnum.Less)
            {
                // Less is the inclusive mirror of Greater: with a value of 10, a column holding 10
                // or less passes.
                if (colValue is short || colValue is int || colValue is long || colValue is decimal)
                    status = Convert.ToDecimal(colValue) <= Convert.ToDecimal(filterItem.Value);
                else if (colValue is string)
                    status = string.Compare(Convert.ToString(colValue), Convert.ToString(filterItem.Value)) <= 0;
                else if (colValue is DateTime)
                    status = DateTime.Compare(Convert.ToDateTime(colValue), Convert.ToDateTime(filterItem.Value)) <= 0;
            }
            else if (filterItem.WhereKind == poFilterItemWhereKindEnum.Like)
            {
                // The pattern is first normalized by DbFixStringToLike. "%abc" then means ends
                // with "abc", "abc%" means starts with "abc", and "%abc%" means contains "abc".
                // These tests are case-sensitive. A pattern with no % at either end matches
                // nothing here, so status stays true and the row is kept.
                string strVal = poSys.DbFixStringToLike(Convert.ToString(filterItem.Value));
                if (strVal.StartsWith("%") && !strVal.EndsWith("%"))
                    status = Convert.ToString(colValue).EndsWith(strVal.Substring(1));
                else if (!strVal.StartsWith("%") && strVal.EndsWith("%"))
                    status = Convert.ToString(colValue).StartsWith(strVal.Substring(0, strVal.Length - 1));
                else if (strVal.StartsWith("%") && strVal.EndsWith("%"))
                    status = Convert.ToString(colValue).Contains(strVal.Substring(1, strVal.Length - 2));
            }
            else if (filterItem.WhereKind == poFilterItemWhereKindEnum.In)
            {
                // A List<string> is compared against the column's string form, and a List<Int16>
                // against the column converted to Int16. Any other value type keeps the row.
                if (filterItem.Value is List<string>)
                    status = (filterItem.Value as List<string>).Contains(Convert.ToString(colValue));
                else if (filterItem.Value is List<Int16>)
                    status = (filterItem.Value as List<Int16>).Contains(Convert.ToInt16(colValue));
            }
            else if (filterItem.WhereKind == poFilterItemWhereKindEnum.InLike)
            {
                // Each pattern is normalized according to the item's flags. LikeOnlyRight passes
                // mode 2 and LikeOnlyLeft passes mode 3. A true StringEquals flag leaves the
                // pattern unchanged. Without any of these, the default normalization applies. A
                // pattern with no % must equal the column's string exactly.
                if (filterItem.Value is List<string>)
                {

                    List<string> strValues = filterItem.Value as List<string>;
                    for (int i = 0; i < strValues.Count; i++)
                    {
                        string strVal = strValues[i];
                        if (filterItem.Flags != null &&
                            filterItem.Flags.ContainsKey(poFilterItemFlags.LikeOnlyRight) &&
                            Convert.ToBoolean(filterItem.Flags[poFilterItemFlags.LikeOnlyRight]))
                            strVal = poSys.DbFixStringToLike(strVal, 2);
                        else if (filterItem.Flags != null &&
                            filterItem.Flags.ContainsKey(poFilterItemFlags.LikeOnlyLeft) &&
                            Convert.ToBoolean(filterItem.Flags[poFilterItemFlags.LikeOnlyLeft]))
                            strVal = poSys.DbFixStringToLike(strVal, 3);
                        else if (filterItem.Flags == null ||
                            !filterItem.Flags.ContainsKey(poFilterItemFlags.StringEquals) ||
                            !Convert.ToBoolean(filterItem.Flags[poFilterItemFlags.StringEquals]))
                            strVal = poSys.DbFixStringToLike(strVal);

                        if (strVal.StartsWith("%") && !strVal.EndsWith("%"))
                            status = Convert.ToString(colValue).EndsWith(strVal.Substring(1));
                        else if (!strVal.StartsWith("%") && strVal.EndsWith("%"))
                            status = Convert.ToString(colValue).StartsWith(strVal.Substring(0, strVal.Length - 1));
                        else if (strVal.StartsWith("%") && strVal.EndsWith("%"))
                            status = Convert.ToString(colValue).Contains(strVal.Substring(1, strVal.Length - 2));
                        else if (!strVal.StartsWith("%") && !strVal.EndsWith("%"))
                            status = Convert.ToString(colValue).Equals(strVal);
                        // Stops at the first pattern that matches, so a row is kept when any
                        // pattern matches. An empty list never runs the loop, so status stays true
                        // and the row is kept.
                        if (status)
                            break;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Walks the table tree. Tables without child tables are skipped. PrintIfDetailEmpty equal
        /// to 1 keeps the table's master rows and also skips its whole subtree. Otherwise the table
        /// is pruned by its name, through the string overload, and then its children are visited.
        /// </summary>
        protected void RemoveMasterRowsIfEmptyDetails(List<poDataCollectorTable> tables)
        {
            foreach (poDataCollectorTable tbl in tables)
            {
                if (tbl.Tables.Count == 0)
                    continue;
                if (tbl.PrintIfDetailEmpty != 1)
                {
                    RemoveMasterRowsIfEmptyDetails(tbl.TableName);
                    RemoveMasterRowsIfEmptyDetails(tbl.Tables);
                }
            }
        }

        /// <summary>
        /// Prunes the parent table of a single named relation. An empty or unknown relation name
        /// does nothing.
        /// </summary>
        protected void RemoveMasterRowsIfEmptyDetail(string relationName)
        {
            if (string.IsNullOrEmpty(relationName))
                return;
            if (Data.Relations.IndexOf(relationName) < 0)
                return;

            DataTable parentTbl = Data.Relations[relationName].ParentTable;
            RemoveMasterRows(parentTbl, new DataRelation[] { Data.Relations[relationName] }.ToArray());
        }


        /// <summary>
        /// The parent table is taken from the first name. Names not found in Data.Relations are
        /// dropped from the list. A parent row survives when any of the remaining relations gives
        /// it at least one child row.
        /// </summary>
        protected void RemoveMasterRowsIfEmptyDetails(string[] relationNames)
        {
            if (relationNames == null || relationNames.Length == 0)
                return;

            DataTable parentTbl = Data.Relations[relationNames[0]].ParentTable;
            List<DataRelation> relations = new List<DataRelation>();
            foreach (string relName in relationNames)
                if (Data.Relations.IndexOf(relName) >= 0)
                    relations.Add(Data.Relations[relName]);
            RemoveMasterRows(parentTbl, relations.ToArray());
        }

        /// <summary>
        /// Collects every relation whose parent is this table, so a master row survives when it has
        /// a child row under any of them. If the table is the parent of no relation, the array is
        /// empty and RemoveMasterRows deletes all of its rows.
        /// </summary>
        protected void RemoveMasterRowsIfEmptyDetails(string parentTableName)
        {
            if (parentTableName == null)
                return;

            DataTable parentTbl = Data.Tables[parentTableName];
            var relations = Data.Relations.Cast<DataRelation>().Where(r => { return r.ParentTable.TableName == parentTableName; }).ToArray();
            RemoveMasterRows(parentTbl, relations);
        }

        /// <summary>
        /// Adds up the child rows a parent row has across all the given relations, and deletes the
        /// row when the total is 0. For example, 0 children under relation A and 2 under relation B
        /// give a total of 2, so the row is kept. The loop runs backwards so that deleting a row
        /// does not shift the indexes still to be visited.
        /// </summary>
        private void RemoveMasterRows(DataTable parentTbl, DataRelation[] relations)
        {
            bool changed = false;
            for (int i = parentTbl.Rows.Count - 1; i >= 0; i--)
            {
                DataRow pRow = parentTbl.Rows[i];
                int childRowCount = 0;
                foreach (DataRelation rel in relations)
                {
                    // Relations that are no longer part of the DataSet are skipped and count no
                    // children.
                    if (Data.Relations.IndexOf(rel) >= 0)
                    {
                        DataRow[] cRows = pRow.GetChildRows(rel);
                        if (cRows != null && cRows.Length > 0)
                            childRowCount += cRows.Length;
                    }
                }
                if (childRowCount == 0)
                {
                    pRow.Delete();
                    changed = true;
                }
            }
            // AcceptChanges runs only when at least one row was deleted, and it removes the
            // deleted rows for good.
            if (changed)
            {
                parentTbl.AcceptChanges();
                Data.AcceptChanges();
            }
        }

        /// <summary>
        /// Registers a top-level table by passing null as the parent to AddTable.
        /// </summary>
        protected poDataCollectorTable RegisterTable<T>() where T : poDataCollectorTable
        {
            return AddTable<T>(null);
        }
        /// <summary>
        /// A null item is ignored. The item is filed under the type name of the first table of type
        /// T found anywhere in the tree. If none is found, it goes under the type name of the first
        /// top-level table, and with no tables at all under the empty string.
        /// </summary>
        protected void RegisterFilter<T>(poDataCollectorFilterModelItem filterItem) where T : poDataCollectorTable
        {
            if (filterItem == null)
                return;
            string coll = string.Empty;
            var tbl = FindTableByType<T>(Tables);
            if (tbl != null)
                coll = tbl.GetType().Name;
            else if (Tables.Count > 0)
                coll = Tables[0].GetType().Name;

            FilterModel.AddItem(coll, filterItem);
        }
        /// <summary>
        /// Builds a filter item with Custom behavior, no table name and the filter name used as the
        /// field name, and files it like RegisterFilter does. The callback runs after the item is
        /// in the model, so any changes it makes apply to the registered item.
        /// </summary>
        protected void RegisterCustomFilter<T>(string filterName, poSchemaDbFieldType filterType, poDbTableInfoControlType ctrlType, string caption, int width, Action<poDataCollectorFilterModelItem> callBack) where T : poDataCollectorTable
        {
            poDataCollectorFilterModelItem filterItem = new poDataCollectorFilterModelItem();
            filterItem.Behavior = poFilterItemBehavior.Custom;
            filterItem.Name = filterName;
            filterItem.Caption = caption;
            filterItem.FieldType = filterType;
            filterItem.ControlType = ctrlType;
            filterItem.Width = width;
            filterItem.TableName = null;
            filterItem.FieldName = filterName;

            string coll = string.Empty;
            var tbl = FindTableByType<T>(Tables);
            if (tbl != null)
                coll = tbl.GetType().Name;
            else if (Tables.Count > 0)
                coll = Tables[0].GetType().Name;

            FilterModel.AddItem(coll, filterItem);

            if (callBack != null)
                callBack(filterItem);
        }
        /// <summary>
        /// Matches the exact type only, not subclasses. Each level is searched first, then the
        /// search goes depth first into each table's children. Returns null when no table matches.
        /// </summary>
        private T FindTableByType<T>(List<poDataCollectorTable> collectorTables) where T : poDataCollectorTable
        {
            var tbl = collectorTables.Find(p => p.GetType() == typeof(T));
            if (tbl != null)
                return tbl as T;
            else
            {
                foreach (poDataCollectorTable colTable in collectorTables)
                {
                    tbl = FindTableByType<T>(colTable.Tables);
                    if (tbl != null)
                        return tbl as T;
                }
            }
            return null;
        }
        /// <summary>
        /// Searches the given level by table name first, then recurses into each child list that is
        /// not null, and stops at the first match. Returns null when the name is not found
        /// anywhere.
        /// </summary>
        public poDataCollectorTable FindTable(List<poDataCollectorTable> collectorTables, string tableName)
        {
            poDataCollectorTable tbl = collectorTables.Find(p => p.TableName == tableName);
            if (tbl == null)
            {
                foreach (poDataCollectorTable colTable in collectorTables)
                {
                    if (colTable.Tables != null)
                    {
                        tbl = FindTable(colTable.Tables, tableName);
                        if (tbl != null)
                            break;
                    }
                }
            }
            return tbl;
        }

        /// <summary>
        /// Matches the short type name without its namespace, so the first table found wins when
        /// two types share a name.
        /// </summary>
        public poDataCollectorTable FindTableByTypeName(List<poDataCollectorTable> collectorTables, string tableTypeName)
        {
            poDataCollectorTable tbl = collectorTables.Find(p => p.GetType().Name == tableTypeName);
            if (tbl == null)
            {
                foreach (poDataCollectorTable colTable in collectorTables)
                {
                    if (colTable.Tables != null)
                    {
                        tbl = FindTableByTypeName(colTable.Tables, tableTypeName);
                        if (tbl != null)
                            break;
                    }
                }
            }
            return tbl;
        }
        /// <summary>
        /// A null storage is ignored. Otherwise the storage becomes the active one, its report
        /// template replaces the current template, each top-level table loads its layout settings
        /// from it, and then the hook runs.
        /// </summary>
        public void ApplyCustomizationStorage(poDataCollectorStorage custStorage)
        {
            if (custStorage == null)
                return;

            _ActiveStorage = custStorage;
            ReportTemplate = custStorage.ReportTemplate;

            foreach (poDataCollectorTable collectorTable in Tables)
                collectorTable.LoadReportLayoutSettings(custStorage);
            AfterApplyCustomizationStorage(custStorage);
        }

        /// <summary>
        /// Only switches the active storage. The template and the table layout settings are left as
        /// they are, and null is accepted.
        /// </summary>
        public void ApplyStorage(poDataCollectorStorage storage)
        {
            _ActiveStorage = storage;
        }

        protected virtual void AfterApplyCustomizationStorage(poDataCollectorStorage custStorage)
        {

        }

        private poReportTemplate _ReportTemplate = null;
        public poReportTemplate ReportTemplate
        {
            get { return _ReportTemplate; }
            set
            {
                _ReportTemplate = value;
            }
        }

        /// <summary>
        /// By default there is no additional title. Overrides can return true with the title text
        /// and font size for the requested line.
        /// </summary>
        public virtual bool GetAdditionalTitle(poDataCollectorStorage storage, int line, out string title, out int fontSize)
        {
            title = null;
            fontSize = 10;
            return false;
        }

        public virtual void ApplyFilterDefaultValues(poDataCollectorStorage storage)
        {

        }

        /// <summary>
        /// Sets the value only when the matching storage filter does not have a value yet.
        /// </summary>
        public void SetFilterDefaultValue(poDataCollectorStorage storage, string tableName, string fieldName, poFilterItemWhereKindEnum valueKind, object value)
        {
            SetFilterValue(storage, tableName, fieldName, valueKind, value, true);
        }

        public void SetFilterValue(poDataCollectorStorage storage, string tableName, string fieldName, poFilterItemWhereKindEnum valueKind, object value)
        {
            SetFilterValue(storage, tableName, fieldName, valueKind, value, false);
        }

        /// <summary>
        /// Equal, Like, In and InLike share the storage's Equal slot, while Greater and Less have
        /// their own slots. If the slot is empty, a new item is built from the model filter with
        /// the same table and field, and its name gets a suffix: _1 for the Equal group, _2 for
        /// Greater and _3 for Less. For example, "Amount" with Greater becomes "Amount_2". Without
        /// a model definition nothing happens.
        /// </summary>
        private void SetFilterValue(poDataCollectorStorage storage, string tableName, string fieldName, poFilterItemWhereKindEnum valueKind, object value, bool defaultValueOnly)
        {
            //Find equal filter
            poDataCollectorStorageFilterItem eFilter = null;
            var fDict = storage.GetFilterByFieldName(tableName, fieldName);
            if (fDict.Count > 0)
            {
                switch (valueKind)
                {
                    case poFilterItemWhereKindEnum.Equal:
                    case poFilterItemWhereKindEnum.Like:
                    case poFilterItemWhereKindEnum.In:
                    case poFilterItemWhereKindEnum.InLike:
                        if (fDict.ContainsKey(poFilterItemCtrlEnum.Equal))
                            eFilter = fDict[poFilterItemCtrlEnum.Equal];
                        break;
                    case poFilterItemWhereKindEnum.Greater:
                        if (fDict.ContainsKey(poFilterItemCtrlEnum.Greater))
                            eFilter = fDict[poFilterItemCtrlEnum.Greater];
                        break;
                    case poFilterItemWhereKindEnum.Less:
                        if (fDict.ContainsKey(poFilterItemCtrlEnum.Less))
                            eFilter = fDict[poFilterItemCtrlEnum.Less];
                        break;
                }
            }

            if (eFilter == null)
            {
                poDataCollectorFilterModelItem modelFilter = FilterModel.Items.FirstOrDefault(p => p.TableName == tableName && p.FieldName == fieldName);
                if (modelFilter != null)
                {
                    //Create item a filter item is not found and the filter definition is correct
                    eFilter = new poDataCollectorStorageFilterItem();
                    string filterName = modelFilter.GetFilterName();
                    switch (valueKind)
                    {
                        case poFilterItemWhereKindEnum.Equal:
                        case poFilterItemWhereKindEnum.Like:
                        case poFilterItemWhereKindEnum.In:
                        case poFilterItemWhereKindEnum.InLike:
                            filterName += "_1";
                            break;
                        case poFilterItemWhereKindEnum.Greater:
                            filterName += "_2";
                            break;
                        case poFilterItemWhereKindEnum.Less:
                            filterName += "_3";
                            break;
                    }
                    eFilter.Name = filterName;
                    eFilter.Behavior = modelFilter.Behavior;
                    eFilter.CollectorTable = modelFilter.CollectorTable;
                    eFilter.FieldKind = modelFilter.FieldKind;
                    eFilter.TableName = tableName;
                    eFilter.FieldName = fieldName;
                    eFilter.Flags = poSys.CloneObject(modelFilter.Flags);
                    storage.FilterItems.Add(eFilter);
                }
            }

            if (eFilter != null)
            {
                // A plain set always overwrites WhereKind and Value. A default-only set writes
                // them only while Value is null.
                if (!defaultValueOnly || (defaultValueOnly && poSys.IsNull(eFilter.Value)))
                {
                    eFilter.WhereKind = valueKind;
                    eFilter.Value = value;
                }
            }
        }

        /// <summary>
        /// When the template has no title, the first top-level table's description is used.
        /// ReportTemplate must not be null here.
        /// </summary>
        internal void CheckReportTitle()
        {
            if (string.IsNullOrEmpty(ReportTemplate.Title) && Tables.Count > 0)
                ReportTemplate.Title = Tables[0].Description;
        }


        /// <summary>
        /// Gives a deserialized instance a fresh template when none was stored, so code that reads
        /// ReportTemplate finds an object.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            if (ReportTemplate == null)
                ReportTemplate = new poReportTemplate();
        }


        /// <summary>
        /// Header and Footer take their style IDs from the template. Any other kind, or an empty
        /// ID, falls back to the default style for that kind. The same remote method is called
        /// either directly on a server or through a proxy otherwise.
        /// </summary>
        public poReportStyle GetReportStyle(poReportStyle.StyleKind kind)
        {
            poReportStyle style = null;
            string styleId = null;
            switch (kind)
            {
                case poReportStyle.StyleKind.Header:
                    styleId = ReportTemplate.HeaderStyleID;
                    break;
                case poReportStyle.StyleKind.Footer:
                    styleId = ReportTemplate.FooterStyleID;
                    break;
            }
            if (!string.IsNullOrEmpty(styleId))
            {
                if (AppContext.IsServer)
                    style = AppContext.CallObjectMethod<poReportStyle>("Fenvovia", "Generic", "GetReportStyleByID", new object[] { styleId });
                else
                    style = AppContext.CallObjectProxyMethod<poReportStyle>("Fenvovia", "Generic", "GetReportStyleByID", new object[] { styleId });
            }
            else
                style = poReportStyle.GetDefaultStyle(AppContext, kind);
            return style;
        }


        /// <summary>
        /// Both permissions default to allowed, and subclasses may override them.
        /// </summary>
        public virtual bool AllowAddUserColumns() { return true; }
        public virtual bool AllowCustomization() { return true; }

        #region Fix filters
        /// <summary>
        /// Runs two passes over the storage's filter items. In the first, Equal items flagged
        /// SuggestDateRange hold an int range code, which GetDateRangeValues turns into a start
        /// date and an end date. These become the Greater and Less filters, created with the _2 and
        /// _3 suffixes or updated in place; the Equal item itself stays. In the second pass, items
        /// with a ProposeDate flag get their Equal filter set to the proposed date. ToList takes a
        /// snapshot, so neither loop is affected if UpdateFilterItem changes FilterItems.
        /// </summary>
        public void FixDateRangesFilters(poDataCollectorStorage storage)
        {
            if (storage == null)
                return;

            foreach (poDataCollectorStorageFilterItem fItem in storage.FilterItems.Where(p => p.Flags != null && p.Flags.ContainsKey(poFilterItemFlags.SuggestDateRange) && Convert.ToBoolean(p.Flags[poFilterItemFlags.SuggestDateRange]) && p.WhereKind == poFilterItemWhereKindEnum.Equal).ToList())
            {
                // The unboxing cast requires Value to hold a boxed int.
                int dateRange = (int)fItem.Value;
                DateTime pDate1 = DateTime.Now;
                DateTime pDate2 = DateTime.Now;
                if (poDataCollectorFilterModel.GetDateRangeValues(AppContext, dateRange, out pDate1, out pDate2))
                {
                    poDataCollectorFilterModelItem filterModelItem = this.FilterModel.Items.FirstOrDefault(p => p.TableName == fItem.TableName && p.FieldName == fItem.FieldName);
                    if (filterModelItem.Flags.ContainsKey(poFilterItemFlags.SuggestTime) && Convert.ToBoolean(filterModelItem.Flags[poFilterItemFlags.SuggestTime]))
                    {
                        // With SuggestTime, the end moves to one second before the next midnight,
                        // so the whole last day passes the inclusive Less test.
                        pDate2 = pDate2.AddDays(1).AddSeconds(-1);
                    }
                    var fDict = storage.GetFilterByFieldName(fItem.TableName, fItem.FieldName);
                    if (!fDict.ContainsKey(poFilterItemCtrlEnum.Greater))
                        storage.UpdateFilterItem(filterModelItem.GetFilterName() + "_2", filterModelItem, pDate1, poFilterItemWhereKindEnum.Greater, null, pDate1.ToShortDateString());
                    else
                    {
                        fDict[poFilterItemCtrlEnum.Greater].Value = pDate1;
                        fDict[poFilterItemCtrlEnum.Greater].DisplayValue = pDate1.ToShortDateString();
                    }
                    if (!fDict.ContainsKey(poFilterItemCtrlEnum.Less))
                        storage.UpdateFilterItem(filterModelItem.GetFilterName() + "_3", filterModelItem, pDate2, poFilterItemWhereKindEnum.Less, null, pDate2.ToShortDateString());
                    else
                    {
                        fDict[poFilterItemCtrlEnum.Less].Value = pDate2;
                        fDict[poFilterItemCtrlEnum.Less].DisplayValue = pDate2.ToShortDateString();
                    }
                }
            }

            foreach (poDataCollectorStorageFilterItem fItem in storage.FilterItems.Where(p => p.Flags != null && p.Flags.ContainsKey(poFilterItemFlags.ProposeDate) && !poSys.IsNull(p.Flags[poFilterItemFlags.ProposeDate])).ToList())
            {
                // The flag's value is a propose-date code, resolved as described for
                // GetProposedDateValue.
                int proposeDate = Convert.ToInt32(fItem.Flags[poFilterItemFlags.ProposeDate]);
                DateTime? pDate = GetProposedDateValue(proposeDate);
                if (pDate != null)
                {
                    poDataCollectorFilterModelItem filterModelItem = this.FilterModel.Items.FirstOrDefault(p => p.TableName == fItem.TableName && p.FieldName == fItem.FieldName);
                    var fDict = storage.GetFilterByFieldName(fItem.TableName, fItem.FieldName);
                    if (!fDict.ContainsKey(poFilterItemCtrlEnum.Equal))
                        storage.UpdateFilterItem(filterModelItem.GetFilterName() + "_1", filterModelItem, pDate, poFilterItemWhereKindEnum.Equal, null, pDate.Value.ToShortDateString());
                    else
                    {
                        fDict[poFilterItemCtrlEnum.Equal].Value = pDate.Value;
                        fDict[poFilterItemCtrlEnum.Equal].DisplayValue = pDate.Value.ToShortDateString();
                    }
                }
            }
        }


        /// <summary>
        /// A code of 0 gives the session work date. Any other code finds the business period whose
        /// Item1 equals the absolute value of the code, and returns that period's Item3 for a
        /// negative code or its Item4 for a positive one. For example, -3 gives period 3's Item3.
        /// An unknown period or a null period list returns null. Any time of day is stripped.
        /// </summary>
        protected internal DateTime? GetProposedDateValue(int proposeDate)
        {
            DateTime? retValue = null;
            if (proposeDate == 0)
                retValue = AppContext.SchemaApplication.SessionWorkDate(AppContext);
            else
            {
                var periods = AppContext.SchemaApplication.GetBussinessPeriods();
                if (periods != null)
                {
                    var period = periods.Find(p => p.Item1 == Math.Abs(proposeDate));
                    if (period != null)
                    {
                        if (proposeDate < 0)
                            retValue = period.Item3;
                        else
                            retValue = period.Item4;
                    }
                }
            }
            if (retValue != null)
                retValue = retValue.Value.Date;
            return retValue;
        }
        #endregion


        #region UserDefinedColumns
        /// <summary>
        /// Asks each top-level table to update its user-defined columns.
        /// </summary>
        public void UpdateUserDefinedColumns()
        {
            foreach (poDataCollectorTable tbl in Tables)
                tbl.UpdateUserDefinedColumns();
        }

        #endregion

        /// <summary>
        /// Without export options it returns an empty result and loads nothing. Otherwise it loads
        /// through GetData, so ds and Data are the same set. Every data table with both a collector
        /// table and a storage table is reshaped: captions and order come from the storage columns,
        /// and columns that are hidden or have no storage entry are dropped. Relation key columns
        /// are always kept. This changes the active storage's column list and OrderIDs.
        /// </summary>
        public poDataCollectorExportResult GetExportData()
        {
            poDataCollectorExportResult result = new poDataCollectorExportResult();
            if (_AppExpOptions == null)
                return result;

            DataSet ds = this.GetData().Data;
            foreach (DataTable dTbl in Data.Tables)
            {
                poDataCollectorTable cTable = FindTable(Tables, dTbl.TableName);
                if (cTable != null)
                {
                    // The storage table is matched by the collector table's real table name, not
                    // by the DataTable's name.
                    poDataCollectorStorageTable sTable = ActiveStorage.Tables.FirstOrDefault(p => p.Name == cTable.GetRealTableName());
                    if (sTable != null)
                    {
                        #region relation names
                        // Columns used by any parent or child relation are gathered so they can be
                        // kept, because removing a column that belongs to a relation would fail.
                        List<string> relationColumnNames = new List<string>();
                        foreach (DataRelation rel in dTbl.ParentRelations)
                        {
                            relationColumnNames.AddRange(rel.ChildColumns.Select(p => p.ColumnName));
                            relationColumnNames.AddRange(rel.ParentColumns.Select(p => p.ColumnName));
                        }
                        foreach (DataRelation rel in dTbl.ChildRelations)
                        {
                            relationColumnNames.AddRange(rel.ParentColumns.Select(p => p.ColumnName));
                            relationColumnNames.AddRange(rel.ChildColumns.Select(p => p.ColumnName));
                        }
                        #endregion

                        #region sections
                        int colIndex = -1;
                        int userColumnCounter = 0;
                        //count the data columns that have no description in the storage
                        foreach (DataColumn col in dTbl.Columns)
                        {
                            // Field names are compared case-insensitively by upper-casing both
                            // sides.
                            colIndex = sTable.Columns.FindIndex(c => c.FieldName.ToUpper() == col.ColumnName.ToUpper());
                            if (colIndex < 0)
                                userColumnCounter++;
                        }

                        //remove storage columns that have no data column
                        for (int dColIdx = sTable.Columns.Count - 1; dColIdx >= 0; dColIdx--)
                        {
                            poDataCollectorTableColumn sCol = sTable.Columns[dColIdx];
                            DataColumn foundCol = dTbl.Columns.Cast<DataColumn>().FirstOrDefault(c => c.ColumnName.ToUpper() == sCol.FieldName.ToUpper());
                            if (foundCol == null)
                                sTable.Columns.RemoveAt(dColIdx);
                        }

                        // Storage columns are sorted by OrderID, with visible columns first among
                        // equal OrderIDs, then numbered from userColumnCounter on. For example, 2
                        // user columns and 3 storage columns give OrderIDs 2, 3 and 4.
                        List<poDataCollectorTableColumn> orderedStorageColumns = sTable.Columns.OrderBy(p => p.OrderID).ThenByDescending(p => p.Visible).ToList();
                        for (int i = 0; i < orderedStorageColumns.Count; i++)
                        {
                            orderedStorageColumns[i].OrderID = userColumnCounter + i;
                        }
                        colIndex = -1;
                        foreach (poDataCollectorTableColumn sCol1 in orderedStorageColumns)
                        {
                            // Only visible columns get a caption, an ExportOrder and a new
                            // position. Hidden columns keep their renumbered OrderID but are
                            // dropped below.
                            if (sCol1.Visible == 1)
                            {
                                colIndex = dTbl.Columns.IndexOf(sCol1.FieldName.ToUpper());
                                if (colIndex > -1)
                                {
                                    DataColumn dCol = dTbl.Columns[colIndex];
                                    dCol.Caption = sCol1.Description;
                                    dCol.ExtendedProperties["ExportOrder"] = sCol1.OrderID;
                                    if (dCol.Ordinal != sCol1.OrderID)
                                        dCol.SetOrdinal(sCol1.OrderID);
                                }
                            }
                        }

                        // After a removal, colIndex is set to the new column count so the scan
                        // starts again from the last column. The columns visited again are either
                        // relation columns or visible storage columns, and both are skipped.
                        // Relation columns are kept with an ExportOrder of -1.
                        for (colIndex = dTbl.Columns.Count - 1; colIndex >= 0; colIndex--)
                        {
                            DataColumn col = dTbl.Columns[colIndex];
                            if (relationColumnNames.Contains(col.ColumnName))
                            {
                                col.ExtendedProperties["ExportOrder"] = -1;
                                continue;
                            }

                            poDataCollectorTableColumn sCol = sTable.Columns.Find(p => p.FieldName.ToUpper() == col.ColumnName.ToUpper());
                            if (sCol == null || sCol.Visible == 0)
                            {
                                dTbl.Columns.Remove(col);
                                colIndex = dTbl.Columns.Count;
                            }
                        }
                        #endregion

                    }
                }
            }
            // The result carries the reshaped DataSet, which is the collector's own Data, together
            // with the export options.
            ds.AcceptChanges();
            result.Data = ds;
            result.ExportOptions = _AppExpOptions;
            return result;
        }
    }
}
