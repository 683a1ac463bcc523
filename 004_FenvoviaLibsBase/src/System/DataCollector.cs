/*
 * Defines the abstract base for report data tables, each of which builds a select query, runs it
 * through the IpoDbParser service and merges the result into the collector's shared DataSet.
 * LoadData works through the tree of tables from the top down. Each table adds stored extra joined
 * fields, sorting, filters, its own custom processing and an IN subquery that limits rows to those
 * the parent's filtered query returns, and then loads its detail tables. An optional
 * previous-totals query loads into a sibling table named with the "_PREVTOTALS" suffix and is
 * related to the parent in the same way. LoadInfoFromDatabase fills TableName and RelationName,
 * which the loading and relation code read. Stored layout settings can later replace columns,
 * grouping and sorting, and DatasetDataUpdate evaluates script columns row by row in parallel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Linq;
using System.Reflection;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Script;
using Fenvovia.Libs.Base.Reports;
using Reeb.SqlOM;
using System.Threading.Tasks;

namespace Fenvovia.Libs.Base.DataCollector
{
    /// <summary>
    /// Base class for all table data collectors
    /// </summary>
    public abstract class poDataCollectorTable: poDataCollectorBase
    {
        /// <summary>
        /// Appended to TableName to name the previous-totals DataTable and to RelationName to name
        /// its relation, so table "ORDERS" gets a companion "ORDERS_PREVTOTALS".
        /// GetPREVTOTALSsuffix also returns it.
        /// </summary>
        protected const string sPrevTotalsSuffix = "_PREVTOTALS";

        #region Members

        /// <summary>
        /// When true, ApplyParentTalbeExists calls RemoveUnusedParams on the parent query once it
        /// is cut down to the relation column, before that query is rendered as a subquery. It is
        /// false unless a subclass sets it.
        /// </summary>
        protected bool CheckParentExistsQryArgs;
        /// <summary>
        /// Every read of Columns wraps this list in a new poDataCollectorTableColumns. AddColumn
        /// numbers entries from 1, while LoadReportLayoutSettings swaps in a whole new list
        /// numbered from 0.
        /// </summary>
        private List<poDataCollectorTableColumn> mColumns;
        /// <summary>
        /// Wrapped afresh by Sorting on each read. ApplySortingFromStorage turns these items into
        /// ORDER BY terms after the grouping items.
        /// </summary>
        private List<poDataCollectorTableSortingItem> mSorting;
        /// <summary>
        /// Wrapped afresh by Grouping on each read. Grouping fields are added to ORDER BY ahead of
        /// the sorting items, always ascending.
        /// </summary>
        private List<poDataCollectorTableGroupingItem> mGrouping;
        /// <summary>
        /// Wrapped afresh by Hyperlinks on each read. It is only created here and never changed in
        /// this class.
        /// </summary>
        private List<poDataCollectorTableHyperlinkItem> mHyperlinks;

        #endregion

        #region Properties
        
        /// <summary>
        /// The constructor sets this to the concrete type name. It is the key used to find this
        /// table's entry in storage.Tables, and it is also the filter key when the runtime type is
        /// exactly poDataCollector.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Filled by LoadInfoFromDatabase when empty. It names the DataTable that relations and the
        /// field checks look up, and it is the filter key for poReportGeneratorDataCollectorTable.
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// LoadInfoFromDatabase fills this from the schema caption of the first column's table that
        /// it finds, but only while it is still empty.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// A semicolon-separated list of parent column names, paired by position with
        /// RelationFieldNames, for example "ID;YEAR" with "ORDERID;YEAR". ApplyParentTalbeExists
        /// looks the whole string up as one column alias.
        /// </summary>
        public string RelationParentFieldNames { get; protected set; }
        /// <summary>
        /// A semicolon-separated list of this table's columns matching RelationParentFieldNames.
        /// When it is empty, LoadDataTableStructOnly builds no relation for this table.
        /// </summary>
        public string RelationFieldNames { get; protected set; }
        /// <summary>
        /// LoadInfoFromDatabase sets this as "REL_" + parent TableName + "_" + TableName, both
        /// upper-cased. Parent "orders" and table "items" give "REL_ORDERS_ITEMS".
        /// </summary>
        public string RelationName { get; set; }

        /// <summary>
        /// Copied from the stored layout entry in LoadReportLayoutSettings and not read anywhere
        /// else in this class.
        /// </summary>
        public poColCaptionsInReportEnum ColumnCaptions { get; set; }
        public string CustomCaption { get; set; }
        /// <summary>
        /// Set to 1 by the constructor and overwritten by the stored layout when one exists.
        /// </summary>
        public short Visible { get; set; }
        public short StartNewPage { get; set; }
        public short PrintHeadersOnEveryPage { get; set; }
        public string GroupStyleID { get; set; }
        public string BandStyleID { get; set; }
        public string HeaderStyleID { get; set; }
        public string FooterStyleID { get; set; }
        /// <summary>
        /// Computed on each read, so it follows any later change to TableName, for example from
        /// LoadInfoFromDatabase.
        /// </summary>
        public string PreviousTotalsTableName { get { return TableName + sPrevTotalsSuffix; } }
        /// <summary>
        /// Returns a new wrapper each time. After LoadReportLayoutSettings swaps mColumns, later
        /// reads see the new list.
        /// </summary>
        public poDataCollectorTableColumns Columns { get { return new poDataCollectorTableColumns(mColumns); } }
        public poDataCollectorTableSorting Sorting { get { return new poDataCollectorTableSorting(mSorting); } }
        public poDataCollectorTableGrouping Grouping { get { return new poDataCollectorTableGrouping(mGrouping); } }
        public poDataCollectorTableHyperlinks Hyperlinks { get { return new poDataCollectorTableHyperlinks(mHyperlinks); } }
        /// <summary>
        /// <para>This property defines whether report should be printed or not if this DetaTable does not contain any records</para>
        /// <para>1 - Print</para>
        /// <para>2 - Print info that no records has been found for the report</para>
        /// <para>Any other value - Do not display this table</para>
        /// </summary>
        public Int16? PrintIfDetailEmpty { get; set; }
        /// <summary>
        /// Copied as raw bytes from the stored layout and not read by this class.
        /// </summary>
        public byte[] GridStyles { get; set; }

        #endregion

        #region Ctor
        /// <summary>
        /// Sets up the four empty item lists and the defaults. TableName and RelationName stay null
        /// until LoadInfoFromDatabase or a subclass sets them.
        /// </summary>
        public poDataCollectorTable() : base()
        {
            mColumns = new List<poDataCollectorTableColumn>();
            mSorting = new List<poDataCollectorTableSortingItem>();
            mGrouping = new List<poDataCollectorTableGroupingItem>();
            mHyperlinks = new List<poDataCollectorTableHyperlinkItem>();

            // A subclass named OrderLines gets Name "OrderLines". Changing Name breaks the storage
            // lookups that match on it.
            this.Name = this.GetType().Name;
            this.Visible = 1;
            // The default of 1 prints the table even when it has no rows, as the property's own
            // description explains.
            this.PrintIfDetailEmpty = (short)1;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Create select query for datatable without any filter settings
        /// </summary>
        public abstract poSelectQuery CreateQuery();
        /// <summary>
        /// Create select query for datatable with extra query fields (using from storage)
        /// </summary>
        public poSelectQuery GetQueryWithExtraQueryFields(poDataCollectorStorage storage)
        {
            // Gives the bare query plus any stored extra joined fields, with no sorting, filters,
            // custom processing or parent restriction applied.
            poSelectQuery qry = CreateQuery();
            QueryAddExtraQueryFieldsFromStorage(qry, storage);
            return qry;
        }
        /// <summary>
        /// Get query for collecting previous totals
        /// </summary>
        protected virtual poSelectQuery PreviousTotalsQuery(poDataCollectorStorage storage) { return null; }
        /// <summary>
        /// Register new datatable
        /// </summary>
        protected poDataCollectorTable RegisterTable<T>(string relationParentFieldNames, string relationFieldNames) where T: poDataCollectorTable
        {
            // The table that AddTable returns gets both relation lists. The two strings must hold
            // the same number of semicolon-separated names, because LoadDataTableStructOnly pairs
            // them by position into one DataRelation.
            poDataCollectorTable t = AddTable<T>(this);
            t.RelationParentFieldNames = relationParentFieldNames;
            t.RelationFieldNames = relationFieldNames;
            return t;
        }
        /// <summary>
        /// Load static datatable (do not use queries)
        /// </summary>
        internal void LoadDataTableStructOnly()
        {
            //Gets datatable structure by query results

            poSelectQuery qry = CreateQuery();
            // SchemaOnly asks the parser for structure only, so this path builds the DataSet
            // layout, relations and checks without loading report data.
            qry.Args.TableName = qry.TableName;
            qry.Args.SchemaOnly = true;

            // Reads the database through the owning collector, so the whole table tree uses the
            // same connection object.
            var db = this.DataCollector.GetDb();
            // Only the first table of the result set is used. Merge then adds it, or extends an
            // existing table of the same name, in the collector's DataSet.
            var tbLoad = AppContext.GetService<IpoDbParser>().ExecuteResultSet(db, db.SqlOmRender.RenderSelect(qry), qry.Args).Tables[0];

            //Load resultset into data
            this.DataCollector.Data.Merge(tbLoad);

            //Preprocess previous totals table

            DataTable tbPrevTotals = null;

            // The storage argument is null on this path, so an override of PreviousTotalsQuery
            // must handle a null storage.
            poSelectQuery prevQry = PreviousTotalsQuery(null);

            if (prevQry != null)
            {
                // Only the structure of the previous-totals result is requested here as well.
                prevQry.Args.SchemaOnly = true;

                //Gets previous totals datatable structure by query results

                tbPrevTotals = AppContext.GetService<IpoDbParser>().ExecuteResultSet(db, db.SqlOmRender.RenderSelect(prevQry), prevQry.Args).Tables[0];
                // The table is renamed before the merge so it lands in its own DataSet table
                // rather than adding columns to the main table.
                tbPrevTotals.TableName = this.PreviousTotalsTableName;

                //Load previous totals table into dataset

                this.DataCollector.Data.Merge(tbPrevTotals);
            }

            //Relation parent
            if (!string.IsNullOrEmpty(this.RelationFieldNames))
            {
                var parentKeys = new List<DataColumn>();
                var relationKeys = new List<DataColumn>();
                var prevTotalsRelKeys = new List<DataColumn>();

                // Each parent field must already exist in the parent's DataTable. This holds
                // because a parent merges its own structure before it recurses into its details at
                // the end of this method.
                foreach (var fkey in this.RelationParentFieldNames.Split(';'))
                {
                    // An unknown parent field stops the whole structure load with a system
                    // poException that names the field and the parent table.
                    if (this.DataCollector.Data.Tables[this.ParentDataTable.TableName].Columns.IndexOf(fkey) == -1)
                    {
                        throw new poException(poExceptionType.System, string.Format("Parent field '{0}' not found in '{1}'", fkey, this.ParentDataTable.TableName));
                    }
                    else
                    {
                        // The order of the collected keys follows the order in
                        // RelationParentFieldNames and must line up with the child keys below.
                        parentKeys.Add(this.DataCollector.Data.Tables[this.ParentDataTable.TableName].Columns[fkey]);
                    }
                }
                // The child fields are split the same way. DataRelation requires the parent and
                // child key arrays to have the same length and matching column types.
                foreach (var fkey in this.RelationFieldNames.Split(';'))
                {
                    if (this.DataCollector.Data.Tables[this.TableName].Columns.IndexOf(fkey) == -1)
                    {
                        // Same rule as for parent fields: every relation field must appear in this
                        // table's loaded structure.
                        throw new poException(poExceptionType.System, string.Format("Relation field '{0}' not found in '{1}'", fkey, this.TableName));
                    }
                    else
                    {
                        relationKeys.Add(this.DataCollector.Data.Tables[this.TableName].Columns[fkey]);

                        // Only relation fields that also exist in the previous-totals table are
                        // collected. Fields it lacks are skipped without an error.
                        if (tbPrevTotals != null && this.DataCollector.Data.Tables[tbPrevTotals.TableName].Columns.IndexOf(fkey) >= 0) {
                            prevTotalsRelKeys.Add(this.DataCollector.Data.Tables[tbPrevTotals.TableName].Columns[fkey]);
                        }
                    }
                }

                //Add table relation
                this.DataCollector.Data.Relations.Add(new DataRelation(this.RelationName, parentKeys.ToArray(), relationKeys.ToArray(), true));

                //Add table relation for previous totals table
                if (tbPrevTotals != null && prevTotalsRelKeys.Count > 0)
                {
                    // Created only when a previous-totals table was loaded and at least one
                    // relation field was found in it. With createConstraints true, ADO.NET also
                    // adds a unique constraint on the parent keys and a foreign key on the child.
                    this.DataCollector.Data.Relations.Add(new DataRelation(this.RelationName + sPrevTotalsSuffix, parentKeys.ToArray(), prevTotalsRelKeys.ToArray(), true));
                }

            }

            #region Check report fields -> whether they have their related database column
            // Every declared report column must come back from the query. Names starting with
            // "_User_" or "DBUser" are exempt from this check.
            foreach (poDataCollectorTableColumn f in mColumns)
            {
                // Checks against tbLoad, the freshly loaded result, not the merged DataSet table,
                // so only columns the query itself returns count here.
                if (!tbLoad.Columns.Contains(f.FieldName) && !f.FieldName.StartsWith("_User_") && !f.FieldName.StartsWith("DBUser"))
                { // DATA has not field defined in report field
                    throw new poException(poExceptionType.System, String.Format("Field '{0}' not found in '{1}'", f.FieldName, tbLoad.TableName));
                }
            }
            #endregion Check report fields


            //Preprocess detail tables

            foreach (var tb in this.Tables)
            {
                // Detail tables are processed after this table and its relations exist, which
                // their parent-field lookup above depends on.
                tb.LoadDataTableStructOnly();
            }
        }

        /// <summary>
        /// An override that returns true takes over loading entirely. LoadData then skips the
        /// query, the previous totals and the detail tables.
        /// </summary>
        protected virtual bool ManualLoadData(poDataCollectorStorage storage) { return false; }

        /// <summary>
        /// Load data for this datatable
        /// </summary>
        internal void LoadData(poDataCollectorStorage storage)
        {
            //Manual data load
            if (this.ManualLoadData(storage))
            {
                // Because the early return also skips LoadDetailTables, an override that loads
                // manually has to call it itself if details should be filled.
                return;
            }

            // A fresh query is built on every load, so the filters and terms added below never
            // pile up across calls.
            poSelectQuery qry = CreateQuery();

            //Query add extra fields from storage (=is there any)
            this.QueryAddExtraQueryFieldsFromStorage(qry, storage);

            // The query's table name goes into the arguments, and the merged table is found below
            // under tbLoad.TableName.
            qry.Args.TableName = qry.TableName;

            //Apply client filter and sorting settings

            ApplySortingFromStorage(qry);
            // Filters run after sorting and before CustomProcessQuery, so an override sees a query
            // that already holds the user's filters.
            ApplyFiltersFromStorage(qry, storage);
            // The hook for subclasses to change the query before the parent restriction is added.
            CustomProcessQuery(qry, storage);
            // This runs last so the relation column lookup by alias sees the columns and FROM
            // terms as left by the extra fields and CustomProcessQuery.
            ApplyParentTalbeExists(storage, qry);

            // With the LimitData option set to 1, the row count is capped at TopLimitRecs. Any
            // other value loads all rows.
            if (storage != null && storage.Options.LimitData == 1)
            {
                // The cap applies only to this table's query. Detail tables apply their own cap
                // from the same storage options.
                qry.Top = TopLimitRecs;
            }

            //Execute query and load results into datatable

            IpoDb db = this.DataCollector.GetDb();
            // Same execution path as the structure-only load, but with real rows and with every
            // restriction above applied.
            var tbLoad = AppContext.GetService<IpoDbParser>().ExecuteResultSet(db, db.SqlOmRender.RenderSelect(qry), qry.Args).Tables[0];

            //Merge loaded data into dataset
            this.DataCollector.Data.Merge(tbLoad);

            //Add user defined columns into datatable structure (columns with calculating expression)
            AddUserDefinedColumns(this.DataCollector.Data.Tables[tbLoad.TableName]);

            //Preprocess previous totals executing user query

            DataTable tbPrevTotals = null;

            // The previous-totals query gets the storage but none of the sorting or filter steps.
            // Only the parent restriction below is added, and anything more is up to the override.
            poSelectQuery prevQry = PreviousTotalsQuery(storage);

            if (prevQry != null)
            {
                // This keeps previous-totals rows to those whose relation key appears in the
                // parent's filtered query, as for the main table.
                ApplyParentTalbeExists(storage, prevQry);

                //Execute query and Load previous totals table into dataset

                tbPrevTotals = AppContext.GetService<IpoDbParser>().ExecuteResultSet(db, db.SqlOmRender.RenderSelect(prevQry), prevQry.Args).Tables[0];
                // The rename keeps these rows apart from the main table's rows in the DataSet.
                tbPrevTotals.TableName = this.PreviousTotalsTableName;
                this.DataCollector.Data.Merge(tbPrevTotals);
            }

            //Load detail tables

            LoadDetailTables(storage);
        }

        /// <summary>
        /// Does nothing when CanCustomizeQuery is false or storage is null. Otherwise it finds this
        /// table's stored entry by Name and walks its extra fields as a tree.
        /// </summary>
        internal void QueryAddExtraQueryFieldsFromStorage(poSelectQuery qry, poDataCollectorStorage storage)
        {
            if (!CanCustomizeQuery() || storage == null) { return; }

            // Prepare custom fields from main fields
            var customQueryFields = storage.Tables.FirstOrDefault(x => x.Name == Name);

            // An entry with no extra fields leaves the query unchanged.
            if (customQueryFields == null || customQueryFields.ExtraQueryFields == null || customQueryFields.ExtraQueryFields.Count == 0)
                return;

            // Apply
            foreach (var item in customQueryFields.ExtraQueryFields.Where(p => p.ParentID == null).ToArray())
            {
                // Each root item, one with no ParentID, anchors a subtree. The root itself adds
                // nothing; only its descendants add joins or columns, resolved against the root's
                // TableUniqueName.
                this.RecursiveExtraQueryFieldsRead(customQueryFields.ExtraQueryFields, item, qry);
            }
        }

        /// <summary>
        /// Items link to their parent through ParentID and ID. A child with an empty FieldName is a
        /// table node that gets left-joined, and a child with a FieldName is a column taken from
        /// the table of its parent node.
        /// </summary>
        private void RecursiveExtraQueryFieldsRead(List<poCustSelectQueryAddedField> list, poCustSelectQueryAddedField root, poSelectQuery qry)
        {
            // Get childs
            var childs = list.Where(p => p.ParentID == root.ID).ToArray();

            // Read once on entry. When the query already has GROUP BY terms, each added column is
            // also grouped so the query stays valid SQL.
            bool grouped = qry.GroupByTerms.Count > 0;

            // Recursive process of each child
            foreach (var child in childs)
            {
                if (string.IsNullOrEmpty(child.FieldName))
                {
                    // TableUniqueName is expected as "TABLE_ALIAS". With fewer than two
                    // underscore-separated parts the method returns, which also skips any
                    // remaining siblings.
                    if (root.TableUniqueName.Split('_').Count() < 2)
                        return;

                    // Takes the second segment as the alias, or the table name when that segment
                    // is "NoAlias": "CUSTOMERS_C1" gives "C1" and "CUSTOMERS_NoAlias" gives
                    // "CUSTOMERS". Only the first two segments are read.
                    var rootTableAlias = root.TableUniqueName.Split('_')[1] != "NoAlias" ? root.TableUniqueName.Split('_')[1] : root.TableUniqueName.Split('_')[0];

                    // A fresh random alias per joined table lets the same table be joined several
                    // times in one query without alias clashes.
                    string childRandomAlias = poSys.UniqueString10();

                    FromTerm own = FromTerm.Table(child.TableName, childRandomAlias);

                    // This rewrites the stored child item, so its own children find this join's
                    // alias through the same split in the recursive call.
                    child.TableUniqueName = child.TableName + "_" + childRandomAlias;

                    // The root's table is looked up among the query's FROM terms by that alias.
                    FromTerm parent = qry.FromClause.GetFromTerm(rootTableAlias);

                    // A single key joins on plain field names. Several keys build an AND clause
                    // pairing the lists by index, so "A;B" with "X;Y" gives parent.A = own.X AND
                    // parent.B = own.Y.
                    if (child.ParentKeyFields.Split(';').Count() == 1)
                    {
                        qry.FromClause.Join(JoinType.Left, parent, own, child.ParentKeyFields, child.TableKeyFields);
                    }
                    else
                    {
                        var parentFields = child.ParentKeyFields.Split(';').ToList();
                        var childFields = child.TableKeyFields.Split(';').ToList();

                        
                        WhereClause jwhere = new WhereClause(WhereClauseRelationship.And);

                        for (int i = 0; i < parentFields.Count; i++)
                        {
                            var p = parentFields[i];
                            // TableKeyFields must have at least as many entries as
                            // ParentKeyFields, since it is indexed with the same counter.
                            var c = childFields[i];

                            jwhere.Terms.Add(WhereTerm.CreateCompare(
                                SqlExpression.Field(p, parent),
                                SqlExpression.Field(c, own),
                                CompareOperator.Equal));
                        }
                        // Left joins keep the main rows even when the joined table has no match,
                        // so adding extra fields does not drop records.
                        qry.FromClause.Join(JoinType.Left, parent, own, jwhere);
                    }

                    // The recursion runs after the join exists, so grandchildren can join to or
                    // read from this child's table.
                    RecursiveExtraQueryFieldsRead(list, child, qry);
                }
                else
                {
                    var rootTableAlias = root.TableUniqueName.Split('_')[1] != "NoAlias" ? root.TableUniqueName.Split('_')[1] : root.TableUniqueName.Split('_')[0];
                    var initTable = qry.FromClause.GetFromTerm(rootTableAlias);
                    // The column is read from the root's table and exposed under the child's
                    // Alias, which is the name the loaded DataTable will use.
                    qry.AddColumn(child.FieldName, initTable, child.Alias);

                    if (grouped)
                    {
                        // Added so the new non-aggregated column does not break a query that is
                        // already grouped.
                        qry.GroupByTerms.Add(new GroupByTerm(child.FieldName, initTable));
                    }
                }
            }
        }

        /// <summary>
        /// Narrows this table's rows to keys returned by the parent's filtered and custom-processed
        /// query, added as "column IN (subquery)". It does nothing when there is no parent, when
        /// the relation column is not found by alias on either side, or when its table is not in
        /// the FROM clause.
        /// </summary>
        protected void ApplyParentTalbeExists(poDataCollectorStorage storage, poSelectQuery qry)
        {
            // Apply filtering by relationship parent | like 'CompanyId IN (SELECT POLOZKY.CompanyId FROM POLOZKY)'
            // Child datatable gets filtered by master query - data in the child table would have to meet master query first fulfilled records)

            if (this.ParentDataTable != null)
            {
                string ftXAlias = null;
                string ftXFieldName = null;

                // The parent query gets the parent's filters and custom processing but not its
                // sorting or its own parent restriction, so only the direct parent narrows this
                // table.
                var parentqry = this.ParentDataTable.CreateQuery();
                this.ParentDataTable.ApplyFiltersFromStorage(parentqry, storage);
                this.ParentDataTable.CustomProcessQuery(parentqry, storage);

                // The whole RelationParentFieldNames string is used as one alias, so a multi-field
                // value such as "ID;YEAR" finds no column and no restriction is added.
                SelectColumn ftX = parentqry.Columns.FindColumnByAlias(this.RelationParentFieldNames);

                if (ftX != null)
                {
                    // With no table alias on the column, the parent's TableName is assumed. With
                    // no real field, the child's RelationFieldNames is used as the field name.
                    ftXAlias = ftX.GetTableAlias();
                    if (string.IsNullOrEmpty(ftXAlias))
                    {
                        ftXAlias = this.ParentDataTable.TableName;
                    }
                    ftXFieldName = ftX.GetRealField();
                    if (string.IsNullOrEmpty(ftXFieldName))
                    {
                        ftXFieldName = this.RelationFieldNames;
                    }

                    // The parent query is trimmed only when the resolved alias is really one of
                    // its FROM terms.
                    if (parentqry.FromClause.GetFromTerm(ftXAlias) != null)
                    {
                        // Delete all columns but the relation column
                        parentqry.Columns.Clear();
                        // Keeps only the relation column, because an IN subquery must return a
                        // single column.
                        parentqry.Columns.Add(ftX);

                        // Remove unused params
                        if (this.CheckParentExistsQryArgs)
                        {
                            // Runs only after the columns are cleared, so parameters used just by
                            // the removed columns can be dropped.
                            parentqry.RemoveUnusedParams(AppContext);
                        }

                        // Add hard filter - detail datatable can return data only in the master's query filters
                        SelectColumn ffX = qry.Columns.FindColumnByAlias(this.RelationFieldNames);

                        // If this table's query has no column aliased as RelationFieldNames,
                        // nothing is added and the table is not narrowed by its parent.
                        if (ffX != null)
                        {
                            // The same two variables are reused for the child side, with this
                            // table's TableName as the alias fallback.
                            ftXAlias = ffX.GetTableAlias();
                            if (string.IsNullOrEmpty(ftXAlias))
                            {
                                ftXAlias = this.TableName;
                            }
                            ftXFieldName = ffX.GetRealField();
                            if (string.IsNullOrEmpty(ftXFieldName))
                            {
                                // A computed column has no real field, so the IN test is applied
                                // to its raw SQL expression instead.
                                string rawExpr = ffX.GetRawExpression();
                                if (!string.IsNullOrEmpty(rawExpr))
                                {
                                    qry.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Raw(rawExpr), parentqry.Render(AppContext)));
                                    // The parent's parameter values must be merged, or the
                                    // placeholders in the rendered subquery would have no values
                                    // at execution.
                                    qry.Args.Merge(parentqry.Args);
                                    return;
                                }
                                // With neither a real field nor an expression, the relation field
                                // name is tried against this table's own FROM term.
                                ftXFieldName = this.RelationFieldNames;

                                FromTerm from = qry.FromClause.GetFromTerm(ftXAlias);
                                if (from != null)
                                {
                                    qry.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Field(ftXFieldName, from), parentqry.Render(AppContext)));
                                    qry.Args.Merge(parentqry.Args);
                                    return;
                                }

                            }
                            else
                            {
                                // When the alias is not a FROM term of this query, no restriction
                                // is added.
                                FromTerm from = qry.FromClause.GetFromTerm(ftXAlias);
                                if (from != null)
                                {
                                    qry.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Field(ftXFieldName, from), parentqry.Render(AppContext)));
                                    qry.Args.Merge(parentqry.Args);
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Apply filter items from storage to query
        /// </summary>
        protected void ApplyFiltersFromStorage(poSelectQuery qry, poDataCollectorStorage storage, bool applyCustomFilters = true)
        {
            // Returns at once when there is no storage or no filter item, and custom filters are
            // then skipped as well.
            if (storage == null || storage.FilterItems == null || storage.FilterItems.Count == 0)
            {
                return;
            }

            // Apply User settings FilterItems to query
            var allFilterItems = new List<poDataCollectorStorageFilterItem>();

            // The key that a filter's CollectorTable must match depends on the exact runtime type:
            // Name for poDataCollector, TableName for poReportGeneratorDataCollectorTable, and the
            // type name otherwise. Subclasses of those two types fall through to the type-name
            // branch.
            if (this.GetType() == typeof(poDataCollector))
            {
                allFilterItems = storage.FilterItems.FindAll(p => p.CollectorTable == this.Name && p.Behavior == poFilterItemBehavior.Default);
            }
            else if (this.GetType() == typeof(poReportGeneratorDataCollectorTable))
            {
                allFilterItems = storage.FilterItems.FindAll(p => p.CollectorTable == this.TableName && p.Behavior == poFilterItemBehavior.Default);
            }
            else
            {
                allFilterItems = storage.FilterItems.FindAll(p => p.CollectorTable == this.GetType().Name && p.Behavior == poFilterItemBehavior.Default);
            }

            foreach (poDataCollectorStorageFilterItem fItem in allFilterItems)
            {
                if (fItem.Behavior == poFilterItemBehavior.Default)
                {
                    // A filter's TableName must be the alias or name of a FROM term in this query,
                    // otherwise that filter is ignored for this table.
                    FromTerm from = qry.FromClause.GetFromTerm(fItem.TableName);
                    if (from != null)
                    {
                        // SqlExpression or Simple field?
                        string rawExpr = string.Empty;
                        // Expression filters reuse the raw SQL of the select column aliased with
                        // the filter's FieldName, so that column must exist in the query.
                        if (fItem.FieldKind == poFilterFieldKindEnum.Expression)
                        {
                            // In query exists rested field AS calculation
                            rawExpr = qry.Columns.FindColumnByAlias(fItem.FieldName).GetRawExpression();
                        }

                        // Where condition creation acc active user filter rules
                        if (fItem.WhereKind == poFilterItemWhereKindEnum.In)
                        {
                            // "In" becomes an OR group of equality tests with one parameter per
                            // value: ["A","B"] gives (F = @p1 OR F = @p2). Only List<string> and
                            // List<short> values produce terms.
                            WhereClause wcIn = new WhereClause(WhereClauseRelationship.Or);
                            if (fItem.Value is List<string>)
                            {
                                // Each list item must be separatelly declared
                                foreach (string val in (fItem.Value as List<string>))
                                {
                                    if (fItem.FieldKind == poFilterFieldKindEnum.Field)
                                    {
                                        wcIn.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fItem.FieldName, from), qry.ParameterValue(val), CompareOperator.Equal));
                                    }
                                    else if (fItem.FieldKind == poFilterFieldKindEnum.Expression)
                                    {
                                        wcIn.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Raw(rawExpr), qry.ParameterValue(val), CompareOperator.Equal));
                                    }
                                }
                            }
                            else if (fItem.Value is List<short>)
                            {
                                foreach (short val in (fItem.Value as List<short>))
                                {
                                    if (fItem.FieldKind == poFilterFieldKindEnum.Field)
                                    {
                                        wcIn.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fItem.FieldName, from), qry.ParameterValue(val), CompareOperator.Equal));
                                    }
                                    else if (fItem.FieldKind == poFilterFieldKindEnum.Expression)
                                    {
                                        wcIn.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Raw(rawExpr), qry.ParameterValue(val), CompareOperator.Equal));
                                    }
                                }
                            }
                            qry.WherePhrase.SubClauses.Add(wcIn);
                        }
                        else if (fItem.WhereKind == poFilterItemWhereKindEnum.InLike)
                        {
                            // "InLike" builds one OR group over string values. The pattern form of
                            // each token is chosen by the first flag that is set, checked in this
                            // order: LikeOnlyRight, LikeOnlyLeft, StringEquals, then the default
                            // form.
                            WhereClause wcIn = new WhereClause(WhereClauseRelationship.Or);
                            if (fItem.Value is List<string>)
                            {
                                // Each list item must be separatelly declared
                                foreach (string val in (fItem.Value as List<string>))
                                {
                                    string token = val;

                                    // Determine %Like TO-BE token form
                                    if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.LikeOnlyRight) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.LikeOnlyRight]))
                                    {
                                        token = poSys.DbFixStringToLike(val, (short)2);
                                    }
                                    else if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.LikeOnlyLeft) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.LikeOnlyLeft]))
                                    {
                                        token = poSys.DbFixStringToLike(val, (short)3);
                                    }
                                    else if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.StringEquals) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.StringEquals]))
                                    {
                                        // With StringEquals the value is kept unchanged and
                                        // compared with = below instead of LIKE.
                                        token = val;
                                    }
                                    else
                                    {
                                        token = poSys.DbFixStringToLike(val);
                                    }

                                    // Render LIKE relation to query
                                    if (fItem.FieldKind == poFilterFieldKindEnum.Field)
                                    {
                                        if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.StringEquals) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.StringEquals]))
                                        {
                                            wcIn.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fItem.FieldName, from), qry.ParameterValue(token), CompareOperator.Equal));
                                        }
                                        else
                                        {
                                            wcIn.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fItem.FieldName, from), qry.ParameterValue(token), CompareOperator.Like));
                                        }

                                    }
                                    else if (fItem.FieldKind == poFilterFieldKindEnum.Expression)
                                    {
                                        // For expression filters the raw value is compared with =,
                                        // and the token built above is not used.
                                        wcIn.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Raw(rawExpr), qry.ParameterValue(val), CompareOperator.Equal));
                                    }
                                }
                            }
                            qry.WherePhrase.SubClauses.Add(wcIn);
                        }

                        else
                        {
                            // Single-value kinds map to one comparison. Greater maps to >= and
                            // Less to <=, so both bounds are inclusive, and Like wraps the value
                            // into a pattern.
                            CompareOperator cmpOp = CompareOperator.Equal;
                            object fValue = fItem.Value;

                            switch (fItem.WhereKind)
                            {
                                case poFilterItemWhereKindEnum.Equal:
                                    cmpOp = CompareOperator.Equal;

                                    if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.SuggestDateRange) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.SuggestDateRange]))
                                    {
                                        // Inside a switch, continue applies to the enclosing
                                        // foreach, so an Equal filter flagged SuggestDateRange
                                        // adds no condition here.
                                        continue;
                                    }
                                    break;
                                case poFilterItemWhereKindEnum.Greater:
                                    cmpOp = CompareOperator.GreaterOrEqual;
                                    break;
                                case poFilterItemWhereKindEnum.Less:
                                    cmpOp = CompareOperator.LessOrEqual;
                                    break;
                                case poFilterItemWhereKindEnum.Like:
                                    cmpOp = CompareOperator.Like;
                                    fValue = poSys.DbFixStringToLike(Convert.ToString(fItem.Value));
                                    break;
                                default:
                                    // Any other WhereKind is skipped and adds no condition.
                                    continue;
                            }

                            if (fItem.FieldKind == poFilterFieldKindEnum.Field)
                            {
                                qry.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(fItem.FieldName, from), qry.ParameterValue(fValue), cmpOp));
                            }
                            else if (fItem.FieldKind == poFilterFieldKindEnum.Expression)
                            {
                                qry.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Raw(rawExpr), qry.ParameterValue(fValue), cmpOp));
                            }
                        }
                    }
                }
            }

            // Custom filters are passed to ApplyCustomFilter no matter which CollectorTable they
            // name. Each override decides whether a rule applies to its table.
            if (applyCustomFilters)
            {
                // Process custom filters (to work child tables (children tables do not get any filterfields api, => custom filters methods are expected to notice, whether certain filter rule should be applied to this particular datatable or not)
                allFilterItems = storage.FilterItems.FindAll(p => p.Behavior == poFilterItemBehavior.Custom);
                // Every item with Custom behavior reaches the hook, including items aimed at other
                // tables.
                foreach (poDataCollectorStorageFilterItem fItem in allFilterItems)
                {
                    this.ApplyCustomFilter(qry, storage, fItem);
                }
            }
        }

        /// <summary>
        /// A helper for ApplyCustomFilter overrides. It applies an InLike filter to an expression
        /// the caller supplies, using the same token rules as ApplyFiltersFromStorage, and returns
        /// early for User behavior, other kinds, or null values.
        /// </summary>
        protected void ApplyCustomTextFilter(poSelectQuery qry, SqlExpression filterField, poDataCollectorStorageFilterItem fItem)
        {
            if (fItem.Behavior == poFilterItemBehavior.User || fItem.WhereKind != poFilterItemWhereKindEnum.InLike || poSys.IsNull(fItem.Value) || poSys.IsNull(filterField))
            {
                return;
            }

            // Only List<string> values are handled. Any other value type adds no condition.
            if (fItem.Value is List<string>)
            {
                WhereClause wcIn = new WhereClause(WhereClauseRelationship.Or);
                // Each list item must be separatelly declared
                foreach (string val in (fItem.Value as List<string>))
                {
                    string token = val;

                    // Determine %Like TO-BE token form
                    if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.LikeOnlyRight) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.LikeOnlyRight]))
                    {
                        token = poSys.DbFixStringToLike(val, (short)2);
                    }
                    else if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.LikeOnlyLeft) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.LikeOnlyLeft]))
                    {
                        token = poSys.DbFixStringToLike(val, (short)3);
                    }
                    else if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.StringEquals) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.StringEquals]))
                    {
                        token = val;
                    }
                    else
                    {
                        token = poSys.DbFixStringToLike(val);
                    }

                    // Render LIKE relation to query
                    if (fItem.FieldKind == poFilterFieldKindEnum.Field)
                    {

                        if (fItem.Flags != null && fItem.Flags.ContainsKey(poFilterItemFlags.StringEquals) && Convert.ToBoolean(fItem.Flags[poFilterItemFlags.StringEquals]))
                        {
                            wcIn.Terms.Add(WhereTerm.CreateCompare(filterField, qry.ParameterValue(token), CompareOperator.Equal));
                        }
                        else
                        {
                            wcIn.Terms.Add(WhereTerm.CreateCompare(filterField, qry.ParameterValue(token), CompareOperator.Like));
                        }

                    }
                    else if (fItem.FieldKind == poFilterFieldKindEnum.Expression)
                    {
                        // For expression kinds the raw value is compared with =, as in the
                        // standard filter path.
                        wcIn.Terms.Add(WhereTerm.CreateCompare(filterField, qry.ParameterValue(val), CompareOperator.Equal));
                    }
                }
                qry.WherePhrase.SubClauses.Add(wcIn);
            }
        }

        /// <summary>
        /// Custom processing of the query
        /// </summary>
        protected virtual void CustomProcessQuery(poSelectQuery qry, poDataCollectorStorage storage) { 
            
        }

        /// <summary>
        /// <para>Custom datatable filter support, works for all child tables, thru inheritage can be applied custom filter setting</para>
        /// </summary>
        protected virtual void ApplyCustomFilter(poSelectQuery qry, poDataCollectorStorage storage, poDataCollectorStorageFilterItem fItem) { }

        /// <summary>
        /// Apply sorting to query
        /// </summary>
        protected void ApplySortingFromStorage(poSelectQuery qry)
        {
            // Returns when there are no grouping and no sorting items. Otherwise grouping fields
            // are added first in ascending order, then sorting fields, each ordered by its Order
            // value.
            if ((Sorting == null || Sorting.Count == 0) && (Grouping == null || Grouping.Count == 0))
            { return; }

            poDataCollectorTableGroupingItem gi;
            poDataCollectorTableSortingItem si;

            foreach (poDataCollectorTableGroupingItem grp in Grouping.OrderBy(p => p.Order))
            {
                gi = grp;

                // Fields prefixed "_User_" are left out of ORDER BY.
                if (gi.FieldName.StartsWith("_User_")) { 
                    continue;
                }

                // Matches on exact string equality of the field name. A field already ordered
                // keeps its first direction, so with grouping CUSTOMER and sorting CUSTOMER DESC,
                // DATE DESC the result is CUSTOMER ASC, DATE DESC.
                OrderByTerm ob = qry.OrderByTerms.OfType<OrderByTerm>().FirstOrDefault(p => p.Field == gi.FieldName);

                if (ob == null || string.IsNullOrEmpty(ob.Field)) {
                    qry.OrderByTerms.Add(new OrderByTerm(gi.FieldName, OrderByDirection.Ascending));
                }
            }

            foreach (poDataCollectorTableSortingItem srt in Sorting.OrderBy(p => p.Order))
            {
                si = srt;

                if (si.FieldName.StartsWith("_User_"))
                {
                    continue;
                }

                OrderByTerm ob = qry.OrderByTerms.OfType<OrderByTerm>().FirstOrDefault(p => p.Field == si.FieldName);
                if (ob == null || string.IsNullOrEmpty(ob.Field))
                {
                    OrderByDirection dir = OrderByDirection.Ascending;
                    // Any direction other than Descending sorts ascending.
                    if (si.Direction == poSortingItemDirection.Descending)
                    {
                        dir = OrderByDirection.Descending;
                    }
                    qry.OrderByTerms.Add(new OrderByTerm(si.FieldName, dir));
                }
            }
        }
        /// <summary>
        /// Add custom user defined columns
        /// </summary>
        /// <param name="tb"></param>
        protected void AddUserDefinedColumns(DataTable tb)
        {
            // Script columns are added empty, in CustomExecutionLevel order, and DatasetDataUpdate
            // fills their values later. Columns that already exist are left as they are.
            foreach (poDataCollectorTableColumn col in this.Columns.Where(p => p.UserDefined && !poSys.IsNull(p.Script)).OrderBy(p => p.CustomExecutionLevel).ToArray())
            {
                if (tb.Columns.IndexOf(col.FieldName) < 0)
                {
                    poSys.AddDataTableColumn(tb, col.CustomFieldDataType, col.FieldName, col.CustomFieldSize, true);
                }
            }

            // Columns with CalcInfo become ADO.NET expression columns, processed in OrderID order.
            // ADO.NET rejects an expression that names a column not yet in the table, so this
            // order matters when one expression uses another.
            foreach (poDataCollectorTableColumn col in this.Columns.Where(p => p.UserDefined && !poSys.IsNull(p.CalcInfo)).OrderBy(p => p.OrderID).ToArray())
            {
                DataColumn dataColumn = null;

                // These columns are named in upper case. An existing column of that name has its
                // data type and expression replaced rather than being added again.
                if (tb.Columns.IndexOf(col.FieldName.ToUpper()) < 0)
                {
                    dataColumn = new DataColumn(col.FieldName.ToUpper(), col.CalcInfo.ColumnType, col.CalcInfo.Expression);
                    tb.Columns.Add(dataColumn);
                }
                else
                {
                    dataColumn = tb.Columns[col.FieldName.ToUpper()];
                    dataColumn.DataType = col.CalcInfo.ColumnType;
                    dataColumn.Expression = col.CalcInfo.Expression;
                }
            }
        }
        /// <summary>
        /// Calculates values of script based user defined columns for all rows
        /// </summary>
        internal void DatasetDataUpdate(DataTable tb)
        {
            // Script columns are processed one level after another in CustomExecutionLevel order,
            // so a script at a later level can read values written by an earlier level.
            var filedList = this.Columns.Where(p => p.UserDefined && !poSys.IsNull(p.Script)).OrderBy(p => p.CustomExecutionLevel).ToArray();

            // Custom field script context and deserialization
            var custColumnsContext = new Dictionary<poDataCollectorTableColumn, byte[]>();
            foreach (poDataCollectorTableColumn col in filedList)
            {
                // Column in dataset exist?
                if (tb.Columns.IndexOf(col.FieldName) < 0)
                {
                    // Makes sure the target column exists before any row is written to it.
                    poSys.AddDataTableColumn(tb, col.CustomFieldDataType, col.FieldName, col.CustomFieldSize, true);
                }

                // Keeps the serialized script bytes. They are deserialized inside the per-row work
                // so that no script object is shared between threads.
                custColumnsContext[col] = col.Script;
            }

            // Thread synchronization object
            object syncupd = new object();

            // Takes a fixed array of the rows so the parallel loops do not enumerate the live row
            // collection while it is written.
            var rows = tb.AsEnumerable().ToArray();


            // BeginLoadData suspends notifications, index maintenance and constraints during the
            // bulk writes. EndLoadData turns them back on.
            tb.BeginLoadData();


            Exception ex = null;

            // On Firebird the rows are evaluated one at a time; on other databases up to eight
            // rows run at once.
            int degree = AppContext.Db.DbType == poDbType.Firebird ? 1 : 8;

            foreach (var c in filedList)
            {
                // The parallel loop for one column finishes before the next column starts, which
                // keeps the level order described above.
                poSys.ParallelForEach(rows, new ParallelOptions { MaxDegreeOfParallelism = degree }, r =>
                {

                    try
                    {
                        // Quit any calculations in case of exception (fail toher threads)
                        if (ex != null) { return; }

                        // Each row gets its own cloned application context, which is disposed when
                        // the row is done.
                        using (IpoAppContext ctx = AppContext.Clone())
                        {
                            poScriptContext sctx = poSys.Deserialize<poScript>(custColumnsContext[c], true).GetContext(ctx);

                            // Build and evaluate pre-deserialized script
                            Dictionary<string, object> svars = new System.Collections.Generic.Dictionary<string, object>();
                            // The script sees the row as CurrentRow and the active storage's
                            // filter items as ReportFilters.
                            svars["CurrentRow"] = r;
                            svars["ReportFilters"] = this.DataCollector.ActiveStorage.FilterItems;

                            object colvalue = sctx.Evaluate(svars);

                            // Assign calculated value to current row
                            if (!poSys.IsNull(colvalue)) {
                                // Writes go through one lock because a DataTable is not safe for
                                // concurrent writes. A null result leaves the cell unchanged.
                                lock (syncupd)
                                {
                                    r[c.FieldName] = colvalue;
                                }
                            }
                        }
                    }
                    catch (Exception eex) // plain exception assigment is intentional, because we are calling from different thread, if exception happen it needs to be treated identically as if it occured directly in this thread
                    {
                        // Keeps the failure so it can be thrown on the calling thread once the
                        // loops end.
                        ex = eex;
                    }
                });
            }
            tb.EndLoadData();

            // Accepting changes marks the computed values as the rows' current state rather than
            // pending modifications.
            tb.AcceptChanges();

            // The recorded exception is thrown only after the table has left load mode.
            if (ex != null) { throw ex; }
        }
        /// <summary>
        /// Update custom columns definitions and values
        /// </summary>
        public void UpdateUserDefinedColumns()
        {
            // Recomputes script columns for this table, then recurses into the detail tables. A
            // table missing from the DataSet is skipped, but its detail tables are still visited.
            var tb = this.GetDataTable(this.TableName);
            if (tb != null)
            {
                this.DatasetDataUpdate(tb);
            }
            foreach (var dt in this.Tables)
            {
                dt.UpdateUserDefinedColumns();
            }
        }
        /// <summary>
        /// Returns datatable from dataset by it's name
        /// </summary>
        public DataTable GetDataTable(string tableName)
        {
            // Returns null instead of throwing when the DataSet has no table of that name.
            if (this.DataCollector.Data.Tables.IndexOf(tableName) >= 0)
            {
                return this.DataCollector.Data.Tables[tableName];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Runs LoadData method for each detail table
        /// </summary>
        protected void LoadDetailTables(poDataCollectorStorage storage)
        {
            // Each detail table runs the full LoadData, so the whole subtree loads with the same
            // storage.
            foreach (var dt in this.Tables)
            {
                dt.LoadData(storage);
            }
        }
        /// <summary>
        /// Adds columns with no caption and zero width. LoadInfoFromDatabase later fills both from
        /// the schema when they are still empty.
        /// </summary>
        protected void AddColumns(bool visible, params string[] fieldNames) {
            foreach (string fName in fieldNames)
            {
                this.AddColumn(fName, null, 0, visible);
            }
        }
        /// <summary>
        /// Add new column into the report
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="description">Column description (caption)</param>
        /// <param name="width">Column width</param>
        protected poDataCollectorTableColumn AddColumn(string fieldName, string description, int width)
        {
            // Every AddColumn overload builds a column and hands it to AddColumn(column), which
            // appends it and assigns its OrderID.
            poDataCollectorTableColumn col = new poDataCollectorTableColumn();
            col.FieldName = fieldName;
            col.Description = description;
            col.Width = width;
            this.AddColumn(col);
            return col;
        }
        /// <summary>
        /// Add new column into the report
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="description">Column description (caption)</param>
        /// <param name="width">Column width</param>
        /// <param name="visible">Column visibility</param>
        protected poDataCollectorTableColumn AddColumn(string fieldName, string description, int width, bool visible)
        {
            poDataCollectorTableColumn col = new poDataCollectorTableColumn();
            col.FieldName = fieldName;
            col.Description = description;
            col.Width = width;
            // The bool becomes 1 or 0, matching the short Visible flags used elsewhere.
            col.Visible = Convert.ToInt16(visible);
            this.AddColumn(col);
            return col;
        }
        /// <summary>
        /// Add new column into the report
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="summaryType">Method of totals computation for this column</param>
        protected poDataCollectorTableColumn AddColumn(string fieldName, poSummaryTypeEnum summaryType)
        {
            poDataCollectorTableColumn col = new poDataCollectorTableColumn();
            col.FieldName = fieldName;
            col.SummaryType = summaryType;
            this.AddColumn(col);
            return col;
        }
        /// <summary>
        /// Add new column into the report
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="summaryType">Method of totals computation for this column</param>
        /// <param name="runTotal">Mode of groups totals (related to totals computation method)</param>
        protected poDataCollectorTableColumn AddColumn(string fieldName, poSummaryTypeEnum summaryType, poRunningTotalEnum runTotal)
        {
            poDataCollectorTableColumn col = new poDataCollectorTableColumn();
            col.FieldName = fieldName;
            col.SummaryType = summaryType;
            col.RunningTotal = runTotal;
            this.AddColumn(col);
            return col;
        }
        /// <summary>
        /// Add new column into the report with possibility to use previous totals
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="summaryType">Method of totals computation for this column</param>
        /// <param name="prevTotalSum">Behavior of previous totals involved in global total sum computation rather than groups totals</param>
        protected poDataCollectorTableColumn AddColumn(string fieldName, poSummaryTypeEnum summaryType, poPrevTotalSumBehaviorEnum prevTotalSum)
        {
            poDataCollectorTableColumn col = new poDataCollectorTableColumn();
            col.FieldName = fieldName;
            col.SummaryType = summaryType;
            // The previous-totals overloads mark the column with PreviousTotals = 1 and record how
            // previous totals enter the grand sums.
            col.PreviousTotals = 1;
            col.PreviousTotalsInSums = prevTotalSum;
            this.AddColumn(col);
            return col;
        }
        /// <summary>
        /// Add new column into the report with possibility to use previous totals
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="summaryType">Method of totals computation for this column</param>
        /// <param name="runTotal">Mode of groups totals (related to totals computation method)</param>
        /// <param name="prevTotalSum">Behavior of previous totals involved in global total sum computation rather than groups totals</param>
        protected poDataCollectorTableColumn AddColumn(string fieldName, poSummaryTypeEnum summaryType, poRunningTotalEnum runTotal, poPrevTotalSumBehaviorEnum prevTotalSum)
        {
            poDataCollectorTableColumn col = new poDataCollectorTableColumn();
            col.FieldName = fieldName;
            col.SummaryType = summaryType;
            col.RunningTotal = runTotal;
            col.PreviousTotals = 1;
            col.PreviousTotalsInSums = prevTotalSum;
            this.AddColumn(col);
            return col;
        }
        /// <summary>
        /// Add new column into the report
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="description">Column description (caption)</param>
        /// <param name="width">Column width</param>
        /// <param name="summaryType">Method of totals computation for this column</param>
        protected poDataCollectorTableColumn AddColumn(string fieldName, string description, int width, poSummaryTypeEnum summaryType)
        {
            poDataCollectorTableColumn col = new poDataCollectorTableColumn();
            col.FieldName = fieldName;
            col.Description = description;
            col.Width = width;
            col.SummaryType = summaryType;
            this.AddColumn(col);
            return col;
        }
        /// <summary>
        /// Set method of totals computation for existing column
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="summaryType">Method of totals computation for this column</param>
        protected void SetColumnSummary(string fieldName, poSummaryTypeEnum summaryType)
        {
            // Looks the column up by exact FieldName in the current column list.
            poDataCollectorTableColumn col = this.Columns.First(p => p.FieldName == fieldName);

            if (col != null)
            {
                col.SummaryType = summaryType;
            }
        }
        /// <summary>
        /// Set method of groups totals for existing column
        /// </summary>
        /// <param name="fieldName">Column name (field name)</param>
        /// <param name="runningTotal">Mode of groups totals (related to totals computation method)</param>
        protected void SetColumnRunningTotal(string fieldName, poRunningTotalEnum runningTotal)
        {
            // Uses the same exact-name lookup as SetColumnSummary.
            poDataCollectorTableColumn col = this.Columns.First(p => p.FieldName == fieldName);

            if (col != null)
            {
                col.RunningTotal = runningTotal;
            }
        }
        /// <summary>
        /// Add new column into the report
        /// </summary>
        protected void AddColumn(poDataCollectorTableColumn column)
        {
            this.mColumns.Add(column);
            // OrderID is the count after adding, so the first column gets 1 and the third gets 3.
            column.OrderID = this.mColumns.Count;
        }
        /// <summary>
        /// Load columns captions and real table name from database
        /// </summary>
        internal override void LoadInfoFromDatabase()
        {
            // The base load runs first, then this table's column captions, widths, types and
            // formats come from the schema of the query's tables.
            base.LoadInfoFromDatabase();

            poSelectQuery qry = this.CreateQuery();

            // Load table details
            foreach (var col in this.Columns)
            {
                // Each report column is matched to a query column through IsColumn. Unmatched
                // columns are skipped entirely, including UpdateColumnInfo.
                SelectColumn sql = qry.Columns.OfType<SelectColumn>().FirstOrDefault(p => p.IsColumn(col.FieldName));

                if (sql == null) { continue; }

                poDbTableFieldInfo fi = null;
                string tableAlias = null;
                string columnName = null;
                // info
                sql.GetInfo(qry, out tableAlias, out columnName);
                // When the column's real name cannot be resolved, the report field name is used
                // for the schema lookup.
                if (string.IsNullOrEmpty(columnName))
                {
                    columnName = col.FieldName;
                }

                if (!string.IsNullOrEmpty(tableAlias))
                {
                    // Schema details are read only when the query column resolves to a table
                    // alias. The first table caption found becomes the table Description while
                    // that is still empty.
                    poDbTableInfo ti = poSchemaManager.Instance.Get<poSchemaDbTableInfoAttribute, poDbTableInfo>(null, tableAlias, this.AppContext);
                    if (ti != null)
                    {
                        if (string.IsNullOrEmpty(this.Description))
                        {
                            this.Description = ti.Caption;
                        }
                        fi = ti.GetField(columnName);
                    }

                    if (fi != null)
                    {
                        if (string.IsNullOrEmpty(col.Description) && !string.IsNullOrEmpty(fi.Caption))
                        {
                            string caption = "";
                            // A column from a joined table, whose alias differs case-insensitively
                            // from the base table, gets the table's RefCaption as a prefix, for
                            // example "Customer - Name".
                            if (string.Compare(tableAlias, qry.FromClause.BaseTable.Expr.ToString(), true) != 0)
                            {
                                caption = ti.RefCaption + " - ";
                            }

                            col.Description = caption + fi.Caption;
                        }

                        // A width of 0 means unset and is taken from the schema. Widths given in
                        // code are kept.
                        if (col.Width == 0)
                        {
                            col.Width = fi.Width;
                        }

                        // Type and size are always taken from the schema and override values set
                        // in code.
                        col.CustomFieldDataType = fi.FieldType;
                        col.CustomFieldSize = fi.Size;

                        if (fi.FieldType == poSchemaDbFieldType.Decimal && !string.IsNullOrEmpty(fi.DecimalsDriver))
                        {
                            // A null result from the decimals driver leaves the column's Decimals
                            // unchanged.
                            short? d = this.AppContext.GetService<IpoDecimalsDriver>().GetDecimals(fi.DecimalsDriver);
                            if (d != null) { col.Decimals = (Int16)d; } // else use default
                        }

                        // Maps the schema display format to standard .NET format strings: "d" is
                        // short date, "g" is short date and time, and "t" is short time.
                        if (fi.FieldType == poSchemaDbFieldType.DateTime && fi.Flags.ContainsKey(poDbTableFieldInfoFlags.DisplayFormat) && (poDbTableFieldInfoFlags_DisplayFormat)fi.Flags[poDbTableFieldInfoFlags.DisplayFormat] == poDbTableFieldInfoFlags_DisplayFormat.Date)
                        {
                            col.DateFormat = "d";
                        }
                        else if (fi.FieldType == poSchemaDbFieldType.DateTime && fi.Flags.ContainsKey(poDbTableFieldInfoFlags.DisplayFormat) && (poDbTableFieldInfoFlags_DisplayFormat)fi.Flags[poDbTableFieldInfoFlags.DisplayFormat] == poDbTableFieldInfoFlags_DisplayFormat.DateTime)
                        {
                            col.DateFormat = "g";
                        }
                        else if (fi.FieldType == poSchemaDbFieldType.DateTime && fi.Flags.ContainsKey(poDbTableFieldInfoFlags.DisplayFormat) && (poDbTableFieldInfoFlags_DisplayFormat)fi.Flags[poDbTableFieldInfoFlags.DisplayFormat] == poDbTableFieldInfoFlags_DisplayFormat.Time)
                        {
                            col.DateFormat = "t";
                        }
                    }
                }
                // Called for every column that matched a query column, after the schema values are
                // applied, so an override can replace them.
                this.UpdateColumnInfo(col);
            }

            // Ensure TableName of datatable
            if (string.IsNullOrEmpty(this.TableName))
            {
                // With no TableName set, the base table's alias is used, or its expression when
                // there is no alias.
                if (!string.IsNullOrEmpty(qry.BaseTable.RefName))
                {
                    this.TableName = qry.BaseTable.RefName;
                }
                else
                {
                    this.TableName = qry.BaseTable.Expr;
                }
            }

            // Define relation name
            if (this.ParentDataTable != null)
            {
                // Reads the parent's TableName. A parent that relies on the fallback above has it
                // set only after its own LoadInfoFromDatabase has run.
                this.RelationName = "REL_" + this.ParentDataTable.TableName.ToUpper() + "_" + this.TableName.ToUpper();
            }
        }
        /// <summary>
        /// After the column captions are loaded from database this method will allow override caption for custom columns
        /// </summary>
        protected virtual void UpdateColumnInfo(poDataCollectorTableColumn column) { }
        /// <summary>
        /// Load report layout designer settings for this datatable
        /// </summary>
        internal void LoadReportLayoutSettings(poDataCollectorStorage storage)
        {
            // With no stored entry for this Name, nothing is changed and this table's detail
            // tables are not visited either.
            var st = storage.Tables.FirstOrDefault(p => p.Name == this.Name);
            if (st == null) { return; } // No custom settings

            //Set object properties
            this.ColumnCaptions = st.ColumnCaptions;
            this.CustomCaption = st.CustomCaption;
            this.Visible = st.Visible;
            this.StartNewPage = st.StartNewPage;
            this.PrintHeadersOnEveryPage = st.PrintHeadersOnEveryPage;
            this.PrintIfDetailEmpty = st.PrintIfDetailEmpty;
            this.HeaderStyleID = st.HeaderStyleID;
            this.FooterStyleID = st.FooterStyleID;
            this.BandStyleID = st.BandStyleID;
            this.GroupStyleID = st.GroupStyleID;
            this.GridStyles = st.GridStyles;

            // Columns
            List<poDataCollectorTableColumn> colNew = new List<poDataCollectorTableColumn>();

            // Rebuilds the column list in stored order. Columns defined in code but absent from
            // storage, and stored non-user columns with no matching field, are dropped.
            foreach (var scol in st.Columns.OrderBy(p => p.OrderID))
            {
                poDataCollectorTableColumn col = null;

                if (!scol.UserDefined)
                {
                    // Matching uses poSys.IsEquals on field names, and the stored values overwrite
                    // the column's layout settings.
                    col = this.Columns.FirstOrDefault(p => poSys.IsEquals(p.FieldName,scol.FieldName));

                    if (!poSys.IsNull(col))
                    {
                        col.Description = scol.Description;
                        col.Width = scol.Width;
                        col.Decimals = scol.Decimals;
                        col.Visible = scol.Visible;
                        col.RunningTotal = scol.RunningTotal;
                        col.SummaryType = scol.SummaryType;
                        col.SummaryInGrandTotals = scol.SummaryInGrandTotals;
                        col.PivotArea = scol.PivotArea;
                        col.PivotAreaIndex = scol.PivotAreaIndex;
                        col.PivotAreaExpanded = scol.PivotAreaExpanded;
                        col.PreviousTotals = scol.PreviousTotals;
                        col.PreviousTotalsInSums = scol.PreviousTotalsInSums;
                        col.LineNum = scol.LineNum;
                        col.CaptionWidth = scol.CaptionWidth;
                        col.LeftPadding = scol.LeftPadding;
                        col.ShowCondition = scol.ShowCondition;
                        col.Duplicates = scol.Duplicates;
                        col.HorizontalAlign = scol.HorizontalAlign;
                        col.ProxySortFieldName = scol.ProxySortFieldName;
                        col.CaptionWordWrap = scol.CaptionWordWrap;
                        col.DateFormat = scol.DateFormat;

                        if (scol.PivotProperties != null)
                        {
                            // A new pivot properties object is created, so the column does not
                            // share the stored object.
                            col.PivotProperties = new poDataCollectorTableColumnPivotProperties();
                            col.PivotProperties.IsTreeColumn = scol.PivotProperties.IsTreeColumn;
                            col.PivotProperties.GroupID = scol.PivotProperties.GroupID;
                            col.PivotProperties.StarTableName = scol.PivotProperties.StarTableName;
                            col.PivotProperties.StarKeyFieldName = scol.PivotProperties.StarKeyFieldName;
                            col.PivotProperties.StarResultFieldNames = scol.PivotProperties.StarResultFieldNames;
                        }
                    }
                }
                else
                {
                    // User-defined columns are taken directly as the stored objects.
                    col = scol;
                }

                //Column shadow exists
                if (!poSys.IsNull(col))
                {
                    // Renumbers from 0 in the new order, unlike AddColumn, which numbers from 1.
                    col.OrderID = colNew.Count;
                    colNew.Add(col);
                }
            }

            // Replaces the list reference, so Columns wrappers created from now on see only the
            // stored layout.
            this.mColumns = colNew;

            // Grouping
            this.Grouping.Clear();

            // Group items
            foreach (var grp in st.Grouping.OrderBy(p => p.Order).ToArray())
            {
                // Grouping is rebuilt from storage in Order sequence after being cleared, so
                // grouping defined in code is discarded whenever a stored entry exists.
                this.Grouping.AddItem(grp.FieldName, 
                    grp.Order, 
                    grp.StartNewPage, 
                    grp.TotalsOfBand, 
                    grp.DisplayFieldName, 
                    grp.GroupsGrandTotal, 
                    grp.HeaderHorizAlign, 
                    grp.HeaderFormat, 
                    grp.TotalsFormat);
            }

            // Sorting
            this.Sorting.InternalClear();

            // Sorting is likewise replaced by the stored items in Order sequence.
            foreach (var srt in st.Sorting.OrderBy(p => p.Order).ToArray())
            {
                this.Sorting.AddItem(srt.FieldName, srt.Direction);
            }

            // Detail tables apply their own stored entries, each looked up by its own Name.
            foreach (var tb in this.Tables)
            {
                tb.LoadReportLayoutSettings(storage);
            }
        }
        /// <summary>
        /// Returns report style for this DataTable
        /// </summary>
        public poReportStyle GetReportStyle(poReportStyle.StyleKind kind)
        {
            // The style ID is chosen by kind. Kinds not listed leave it null, which falls back to
            // the default style.
            poReportStyle reportStyle = null;
            string colId = null;

            switch (kind)
            {
                case poReportStyle.StyleKind.Band:
                    colId = this.BandStyleID;
                    break;
                case poReportStyle.StyleKind.BandHeader:
                    colId = this.HeaderStyleID;
                    break;
                case poReportStyle.StyleKind.BandFooter:
                    colId = this.FooterStyleID;
                    break;
                case poReportStyle.StyleKind.Group:
                    colId = this.GroupStyleID;
                    break;
            }

            if (!string.IsNullOrEmpty(colId))
            {
                // On the server the style is fetched by calling the method directly; elsewhere the
                // same method is called through a proxy, with the same name and arguments.
                if (this.AppContext.IsServer == true)
                {
                    reportStyle = AppContext.CallObjectMethod<poReportStyle>("Fenvovia", "Generic", "GetReportStyleByID", new object[] { colId });
                }
                else
                {
                    reportStyle = AppContext.CallObjectProxyMethod<poReportStyle>("Fenvovia", "Generic", "GetReportStyleByID", new object[] { colId });
                }
            }
            else
            {
                // An empty style ID falls back to the default style for the requested kind.
                reportStyle = poReportStyle.GetDefaultStyle(AppContext, kind);
            }

            return reportStyle;
        }
        /// <summary>
        /// Returns original table name from database (without any report aliases)
        /// </summary>
        public virtual string GetRealTableName()
        {
            // Returns TableName unless a subclass overrides it.
            return this.TableName;
        }
        /// <summary>
        /// If true, FilterItem from Storage can use DataCollectorTable.CreateQuery to customize query (Datacollectortable does not need to parse it's statement to add extra fields)
        /// </summary>
        /// <returns></returns>
        public virtual bool CanCustomizeQuery() { return true; }

        /// <summary>
        /// Helper method to get suffix of additional datatable with query closed at end of previous period 
        /// / designed primary to be used by IN predicates when mimick closed query through ParentDataTable
        /// </summary>
        /// <returns></returns>
        internal string GetPREVTOTALSsuffix() { return sPrevTotalsSuffix; }

        #endregion

    }
}
