/*
 * Loads and saves the tables of a collection's DataSet against the database, driven by tree-shaped
 * path objects. Fill runs one SELECT per node of a get-path, depth first, into an empty copy of
 * the storage schema, then merges the result into storage. Each child query is inner-joined up its
 * chain of ancestor queries, so it returns only rows whose parents passed the ancestors' filters.
 * Save writes deletes, then updates, then inserts, walking a save-path tree. When the database
 * reports multi-process support, inserts and most updates are rendered to SQL text and sent in
 * batches instead of one command per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.Interfaces;
using System.Data;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using poDataObjectFieldKind = Fenvovia.Libs.Base.Schema.poSchemaDbFieldKind;

namespace Fenvovia.Libs.Base.DataObjects
{
    /// <summary>
    /// Static helper; all work goes through the public Fill and Save methods, which hand off to the
    /// recursive private ones.
    /// </summary>
    public class poDataObjectsDb
    {

        /// <summary>
        /// Private constructor, so the class is used only through its static members.
        /// </summary>
        private poDataObjectsDb()
        {
        }

        /// <summary>
        /// Loads every table named in the path tree for the collection. The clear flag is passed on
        /// unchanged to the storage merge.
        /// </summary>
        public static void Fill(poDataObjectsCollection col, poDataObjectsGetPath path, bool clear = false)
        {
            // Merge copies schema and rows from storage, Clear drops the rows, and AcceptChanges
            // leaves no pending changes, so the copy holds the storage tables' shape but only rows
            // that the queries below load.
            DataSet tempDataSet = new DataSet();
            tempDataSet.Merge(col.Storage.Data);
            tempDataSet.Clear();
            tempDataSet.AcceptChanges();
            _Fill(col, tempDataSet, path, null, null, 1);
            col.Storage.Merge(tempDataSet, clear);
        }

        /// <summary>
        /// Builds and runs the SELECT for one path node, then recurses into its Details. bq is the
        /// already executed query of the parent node, null at the root, and paranetPath is that
        /// parent's path. parameterIndex only feeds the table alias.
        /// </summary>
        private static void _Fill(poDataObjectsCollection col, DataSet ds, poDataObjectsGetPath path, poDataObjectsGetPath paranetPath, _poSelectQuery bq, int parameterIndex)
        {
            int mode = 0;
            IpoDb db = col.AppContext.GetService<IpoDb>();
            // The upper-cased path table name keys both the DataSet table and its structure entry,
            // so both must exist under that name or the indexers fail.
            DataTable dt = ds.Tables[path.TableName.ToUpper()];
            poDataObjectStructure dtStruct = col.StorageStructure.TablesStruct[dt.TableName.ToUpper()];
            // Alias is "a" plus the index. Root gets a1. Its first child gets a2, that child's own
            // child gets a3, and the root's second child also gets a3. That reuse is harmless
            // because a query joins only its own ancestors, whose indexes strictly increase down
            // the chain.
            _poSelectQuery q = new _poSelectQuery(path.TableName, "a" + parameterIndex.ToString());
            q.ReadUncommitted = true;
            q.BaseQuery = bq;
            q.ParentPath = paranetPath;
            q.Path = path;
            // Parent filters are copied into this query's join conditions below, so their
            // parameter values must travel with this query's arguments.
            if (bq != null) { q.Args.Merge(bq.Args); }
            q.Args.TableName = path.TableName.ToUpper();
            // Only fields of kind Normal are selected. Other kinds of column stay in the table but
            // are left empty by the fill.
            foreach (DataColumn column in dt.Columns)
            {
                if (dtStruct.DbFields[column.ColumnName.ToUpper()].Kind == poDataObjectFieldKind.Normal)
                {
                    q.Columns.Add(new SelectColumn(column.ColumnName.ToUpper(), q.BaseTable));
                }
            }
            // Each filter's FieldName is mapped through the table structure to the database field
            // name before it goes into the WHERE clause, and all filters are ANDed.
            foreach (poDataObjectsGetPathFilter filter in path.Filters)
            {
                switch (filter.Kind)
                {
                    case poDataObjectsGetPathFilterKind.Equal:
                        // Comparison filters bind the value as a query parameter rather than
                        // inlining it.
                        q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), q.ParameterValue(filter.Value), CompareOperator.Equal));
                        break;
                    case poDataObjectsGetPathFilterKind.NotEqual:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), q.ParameterValue(filter.Value), CompareOperator.NotEqual));
                        break;
                    case poDataObjectsGetPathFilterKind.In:
                        // In and NotIn inline the list items as SQL constants instead of
                        // parameters. The filter value is read as an IList.
                        q.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), SqlConstantCollection.FromList(filter.Value as System.Collections.IList)));
                        break;
                    case poDataObjectsGetPathFilterKind.NotIn:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateNotIn(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), SqlConstantCollection.FromList(filter.Value as System.Collections.IList)));
                        break;
                    case poDataObjectsGetPathFilterKind.IsNull:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateIsNull(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable)));
                        break;
                    case poDataObjectsGetPathFilterKind.IsNotNull:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateIsNotNull(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable)));
                        break;
                    case poDataObjectsGetPathFilterKind.GreaterOrEqual:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), q.ParameterValue(filter.Value), CompareOperator.GreaterOrEqual));
                        break;
                    case poDataObjectsGetPathFilterKind.LessOrEqual:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), q.ParameterValue(filter.Value), CompareOperator.LessOrEqual));
                        break;
                    case poDataObjectsGetPathFilterKind.Greater:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), q.ParameterValue(filter.Value), CompareOperator.Greater));
                        break;
                    case poDataObjectsGetPathFilterKind.Less:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), q.ParameterValue(filter.Value), CompareOperator.Less));
                        break;
                    case poDataObjectsGetPathFilterKind.Like:
                        q.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), q.ParameterValue(filter.Value), CompareOperator.Like));
                        break;
                    case poDataObjectsGetPathFilterKind.InTempRecsWithProcessID:
                        // Builds an EXISTS subquery on poTempRecs that matches poProcessID to the
                        // filter value and poRecID to this row's field, which keeps only records
                        // listed under that process id.
                        var q2 = new poSelectQuery();
                        var tempRecsTable = FromTerm.Table("poTempRecs");
                        q2.FromClause.BaseTable = tempRecsTable;
                        q2.Columns.Add(new SelectColumn("poID", tempRecsTable));
                        q2.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID", tempRecsTable), q.ParameterValue(filter.Value), CompareOperator.Equal));
                        q2.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poRecID", tempRecsTable), SqlExpression.Field(dtStruct.Fields[filter.FieldName.ToUpper()].FieldName, q.BaseTable), CompareOperator.Equal));
                        // The subquery is rendered to text right away. Its process id parameter
                        // was registered on q through ParameterValue, so the value is bound when q
                        // runs.
                        var inTempRecsWithProcessIDClause = db.SqlOmRender.RenderSelect(q2);
                        q.WherePhrase.Terms.Add(WhereTerm.CreateExists(inTempRecsWithProcessIDClause));
                        break;
                }
            }
            switch (mode)
            {
                case 0: //Normal
                    // Walks from this query up through every ancestor query and adds one inner
                    // join per level. For a grandchild a3 this joins a2 on a3.field =
                    // a2.parentField, then a1 on a2.field = a1.parentField, together with a1's and
                    // a2's own WHERE terms.
                    var tempQ = q;
                    while (tempQ.BaseQuery != null)
                    {
                        // Left side of the join is the current level's FieldName; the right side
                        // is the ParentFieldName on the parent table. Both are mapped to database
                        // names through the structure.
                        string tempQ_fname = col.StorageStructure.TablesStruct[tempQ.Path.TableName.ToUpper()].Fields[tempQ.Path.FieldName.ToUpper()].FieldName.ToUpper();
                        string tempQBaseQ_iname = col.StorageStructure.TablesStruct[tempQ.ParentPath.TableName.ToUpper()].Fields[tempQ.Path.ParentFieldName.ToUpper()].FieldName.ToUpper();
                        // The ancestor query already ran before this recursion reached the child,
                        // so clearing its columns leaves the loaded data untouched; only its table
                        // and filters are reused here.
                        tempQ.BaseQuery.Columns.Clear();
                        var whereClause = new WhereClause(WhereClauseRelationship.And);
                        var whereTerm = WhereTerm.CreateCompare(SqlExpression.Field(tempQ_fname, tempQ.BaseTable), SqlExpression.Field(tempQBaseQ_iname, tempQ.BaseQuery.BaseTable), CompareOperator.Equal);
                        whereClause.Terms.Add(whereTerm);
                        // Copying the ancestor's WHERE terms into the ON clause limits child rows
                        // to parents that matched the ancestor's filters, not just to any parent
                        // row in the table.
                        foreach (WhereTerm term in tempQ.BaseQuery.WherePhrase.Terms)
                        {
                            whereClause.Terms.Add(term);
                        }
                        q.FromClause.Join(Reeb.SqlOM.JoinType.InnerJoin, q.BaseTable, tempQ.BaseQuery.BaseTable, whereClause);
                        tempQ = tempQ.BaseQuery;
                    }
                    break;
                case 1: //Exists
                    if (bq != null)
                    {
                        string p_fname = col.StorageStructure.TablesStruct[path.TableName.ToUpper()].Fields[path.FieldName.ToUpper()].FieldName.ToUpper();
                        string bq_iname = col.StorageStructure.TablesStruct[paranetPath.TableName.ToUpper()].Fields[path.ParentFieldName.ToUpper()].FieldName.ToUpper();
                        bq.Columns.Clear();
                        bq.Columns.Add(new SelectColumn(SqlExpression.Raw("1")));
                        WhereTerm wt = WhereTerm.CreateCompare(SqlExpression.Field(p_fname, q.BaseTable), SqlExpression.Field(bq_iname, bq.BaseTable), CompareOperator.Equal);
                        bq.WherePhrase.Terms.Insert(0, wt);
                        var subQuery = db.SqlOmRender.RenderSelect(bq);
                        bq.WherePhrase.Terms.Remove(wt);
                        q.WherePhrase.Terms.Add(WhereTerm.CreateExists(subQuery));
                    }
                    break;
                case 2: //Sub Query
                    if (bq != null)
                    {
                        string p_fname = col.StorageStructure.TablesStruct[path.TableName.ToUpper()].Fields[path.FieldName.ToUpper()].FieldName.ToUpper();
                        string bq_iname = col.StorageStructure.TablesStruct[paranetPath.TableName.ToUpper()].Fields[path.ParentFieldName.ToUpper()].FieldName.ToUpper();
                        bq.Columns.Clear();
                        bq.Columns.Add(new SelectColumn(bq_iname, bq.BaseTable));
                        var subQuery = db.SqlOmRender.RenderSelect(bq);
                        q.WherePhrase.Terms.Add(WhereTerm.CreateIn(SqlExpression.Field(p_fname), subQuery));
                    }
                    break;
            }
            // The finished query is handed to the collection twice, once alone and once with its
            // path, before it runs.
            col.ProcessFillPath(q);
            col.ProcessFillPath(q, path);
            // Rows are filled before the children are visited. Each child reuses this query
            // object, with its joins and arguments, as its base query.
            db.SqlOmFillDataSet(ds, q);
            foreach (poDataObjectsGetPath childPath in path.Details)
            {
                _Fill(col, ds, childPath, path, q, ++parameterIndex);
            }
        }

        /// <summary>
        /// Saves rows of a single table in a single row state, with no rule check and no recursion
        /// into child paths.
        /// </summary>
        public static void Save(poDataObjectsCollection col, string tableName, DataRowState dataRowState)
        {
            _Save(col, null, dataRowState, tableName);
        }

        /// <summary>
        /// Saves the whole path tree. Deletes run first, then updates, then inserts, and each pass
        /// walks the full tree.
        /// </summary>
        public static void Save(poDataObjectsCollection col, poDataObjectsSavePath path)
        {
            // A non-null CheckRules result aborts the save before any SQL runs, and that result
            // becomes the exception message.
            if (col.CheckRules() != null)
            {
                throw new poException(poExceptionType.System, col.CheckRules());
            }
            _Save(col, path, DataRowState.Deleted, null);
            _Save(col, path, DataRowState.Modified, null);
            _Save(col, path, DataRowState.Added, null);
        }

        /// <summary>
        /// Saves one table, chosen by tableName or else by path.TableName, for one row state. Path
        /// recursion happens only when tableName is null.
        /// </summary>
        private static void _Save(poDataObjectsCollection col, poDataObjectsSavePath path, DataRowState dataRowState, string tableName)
        {
            // On the delete pass the children are handled before this table, so child rows are
            // removed before their parent rows.
            if (tableName == null && dataRowState == DataRowState.Deleted)
            {
                foreach (poDataObjectsSavePath childPath in path.Details)
                {
                    _Save(col, childPath, dataRowState, tableName);
                }
            }
            IpoDb db = null;
            db = col.AppContext.GetService<IpoDb>();
            // On the insert pass with multi-process support, the batching routine handles this
            // table and all its child paths, so returning here skips the child loop at the end.
            if (db.MultiProcessSupported == true && dataRowState == DataRowState.Added)
            {
                __SaveWithProcessInsertOnly(col, path, tableName);
                return;
            }
            // On the update pass with multi-process support, batching is used only when the table
            // has no revision column. A revision column forces the per-row path below, where each
            // update's affected row count can be checked.
            if (db.MultiProcessSupported == true && dataRowState == DataRowState.Modified)
            {
                DataTable tempDataTable2 = null;
                if (tableName == null)
                {
                    tempDataTable2 = col.Storage.Data.Tables[path.TableName];
                }
                else
                {
                    tempDataTable2 = col.Storage.Data.Tables[tableName];
                }
                if (col.Structure.Flags.ContainsKey(poDataObjectFlags.RevisionField) && tempDataTable2.Columns.Contains(col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()))
                {
                    //Do Not Use With Process
                }
                else
                {
                    __SaveWithProcessUpdateOnly(col, path, tableName);
                    return;
                }
            }
            // GetChanges returns only the rows in the requested state, or null when there are
            // none. In that case no SQL runs, but child paths are still visited.
            DataTable tempDataTable;
            if (tableName == null)
            {
                tempDataTable = col.Storage.Data.Tables[path.TableName].GetChanges(dataRowState);
            }
            else
            {
                tempDataTable = col.Storage.Data.Tables[tableName].GetChanges(dataRowState);
            }
            if (tempDataTable != null)
            {
                poDataObjectStructure oStruct = col.StorageStructure.TablesStruct[tempDataTable.TableName.ToUpper()];
                switch (dataRowState)
                {
                    case DataRowState.Added:
                        // One INSERT per added row. Null values, values equal to the field's
                        // DefaultValue and fields that are not Normal are left out of the INSERT.
                        foreach (DataRow row in tempDataTable.Rows)
                        {
                            var q = new poInsertQuery(tempDataTable.TableName.ToUpper());
                            foreach (DataColumn column in tempDataTable.Columns)
                            {
                                if (!poSys.IsNull(row[column]) && !poSys.IsEquals(oStruct.DbFields[column.ColumnName.ToUpper()].DefaultValue, row[column]) && oStruct.DbFields[column.ColumnName.ToUpper()].Kind == poDataObjectFieldKind.Normal)
                                {
                                    q.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), SqlExpression.Parameter(q.Args.AddValue(row[column]))));
                                }
                            }
                            // A row whose every column is null, defaulted or not Normal produces
                            // no terms, and no INSERT is sent for it.
                            if (q.Terms.Count > 0)
                            {
                                db.SqlOmExecuteNonQuery(q);
                            }
                        }
                        break;
                    case DataRowState.Deleted:
                        // Deleted rows expose only their Original values, so the key and the
                        // revision are read from that version.
                        foreach (DataRow row in tempDataTable.Rows)
                        {
                            var q = new poDeleteQuery(tempDataTable.TableName.ToUpper());
                            foreach (DataColumn column in tempDataTable.PrimaryKey)
                            {
                                q.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(column.ColumnName.ToUpper()), SqlExpression.Parameter(q.Args.AddValue(row[column, DataRowVersion.Original])), CompareOperator.Equal));
                            }
                            // When the structure flags name a revision column present in this
                            // table, its original value joins the WHERE, so the DELETE matches
                            // only an unchanged row. The affected row count is not checked here.
                            if (col.Structure.Flags.ContainsKey(poDataObjectFlags.RevisionField) && row.Table.Columns.Contains(col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()))
                            {
                                DataColumn revisionColumn = row.Table.Columns[col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()];
                                q.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(revisionColumn.ColumnName.ToUpper()), SqlExpression.Parameter(q.Args.AddValue(row[revisionColumn, DataRowVersion.Original])), CompareOperator.Equal));
                            }
                            db.SqlOmExecuteNonQuery(q);
                        }
                        break;
                    case DataRowState.Modified:
                        // One UPDATE per modified row, matched on the original primary key values
                        // plus the original revision value when a revision column exists.
                        foreach (DataRow row in tempDataTable.Rows)
                        {
                            var q = new poUpdateQuery(tempDataTable.TableName.ToUpper());
                            foreach (DataColumn column in tempDataTable.PrimaryKey)
                            {
                                q.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(column.ColumnName.ToUpper()), SqlExpression.Parameter(q.Args.AddValue(row[column, DataRowVersion.Original])), CompareOperator.Equal));
                            }
                            if (col.Structure.Flags.ContainsKey(poDataObjectFlags.RevisionField) && row.Table.Columns.Contains(col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()))
                            {
                                DataColumn revisionColumn = row.Table.Columns[col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()];
                                q.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(revisionColumn.ColumnName.ToUpper()), SqlExpression.Parameter(q.Args.AddValue(row[revisionColumn, DataRowVersion.Original])), CompareOperator.Equal));
                            }
                            foreach (DataColumn column in tempDataTable.Columns)
                            {
                                // Only Normal columns whose current value differs from the
                                // original are SET. A null new value is written as SQL NULL
                                // instead of a parameter.
                                if (!poSys.IsEquals(row[column], row[column, DataRowVersion.Original]) && oStruct.DbFields[column.ColumnName.ToUpper()].Kind == poDataObjectFieldKind.Normal)
                                {
                                    if (poSys.IsNull(row[column])) { q.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), SqlExpression.Null())); }
                                    else q.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), SqlExpression.Parameter(q.Args.AddValue(row[column]))));
                                }
                            }
                            // The UPDATE is skipped when nothing changed or the table has no
                            // primary key and no revision column. Without either, the WHERE would
                            // be empty.
                            if (q.Terms.Count > 0 && q.WhereClause.Terms.Count > 0)
                            {
                                var updateResult = db.SqlOmExecuteNonQuery(q);
                                // Zero affected rows on a revision-checked update means the stored
                                // row no longer matches the original key and revision, so a
                                // translated "dataIsChanged" error is thrown. The UPDATEs already
                                // sent for earlier rows are not undone here.
                                if (col.Structure.Flags.ContainsKey(poDataObjectFlags.RevisionField) && row.Table.Columns.Contains(col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()) && updateResult == 0)
                                {
                                    throw new poException(poExceptionType.System, new MessageCenter.MessageData().Translate("dataIsChanged", "Data is changed!"));
                                }
                            }
                        }
                        break;
                }
            }
            // Updates and inserts visit the children after this table, so parent rows are written
            // first.
            if (tableName == null)
            {
                if (dataRowState == DataRowState.Added || dataRowState == DataRowState.Modified)
                {
                    foreach (poDataObjectsSavePath childPath in path.Details)
                    {
                        _Save(col, childPath, dataRowState, tableName);
                    }
                }
            }
        }

        /// <summary>
        /// Batched insert of the added rows of one table. It then recurses into child paths through
        /// itself, not through _Save.
        /// </summary>
        private static void __SaveWithProcessInsertOnly(poDataObjectsCollection col, poDataObjectsSavePath path, string tableName)
        {
            poDbCommandArgs codeArgs = new poDbCommandArgs();
            string codeText = null;
            // Number of statements in the current batch. codeText holds their concatenated SQL,
            // and codeArgs holds all of their parameters together.
            int processLen = 0;
            IpoDb db = col.AppContext.GetService<IpoDb>();
            DataTable tempDataTable;
            if (tableName == null)
            {
                tempDataTable = col.Storage.Data.Tables[path.TableName].GetChanges(DataRowState.Added);
            }
            else
            {
                tempDataTable = col.Storage.Data.Tables[tableName].GetChanges(DataRowState.Added);
            }
            if (tempDataTable != null)
            {
                poDataObjectStructure oStruct = col.StorageStructure.TablesStruct[tempDataTable.TableName.ToUpper()];
                foreach (DataRow row in tempDataTable.Rows)
                {
                    var q = new poInsertQuery(tempDataTable.TableName.ToUpper());
                    foreach (DataColumn column in tempDataTable.Columns)
                    {
                        // Same column selection as the per-row insert: no nulls, no default
                        // values, and only Normal fields.
                        if (!poSys.IsNull(row[column]) && !poSys.IsEquals(oStruct.DbFields[column.ColumnName.ToUpper()].DefaultValue, row[column]) && oStruct.DbFields[column.ColumnName.ToUpper()].Kind == poDataObjectFieldKind.Normal)
                        {
                            q.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), SqlExpression.Parameter(q.Args.AddValue(row[column]))));
                        }
                    }
                    if (q.Terms.Count > 0)
                    {
                        if (codeText != null)
                        {
                            // Each rendered INSERT ends with the database's MultiProcessSeparator,
                            // and statements are joined with newlines.
                            codeText += Environment.NewLine + db.SqlOmRender.RenderInsert(q) + db.MultiProcessSeparator;
                        }
                        else
                        {
                            codeText = db.SqlOmRender.RenderInsert(q) + db.MultiProcessSeparator;
                        }
                        // Parameters from every statement in the batch are collected into one
                        // argument list for the single combined command.
                        codeArgs.AddRange(q.Args);
                        processLen++;
                        // The batch is sent once it reaches MultiProcessCount. With a count of 50
                        // and 120 rows, three commands go out with 50, 50 and 20 statements. A
                        // count of 1 or less sends each row alone.
                        if (processLen >= db.MultiProcessCount)
                        {
                            db.ExecuteNonQuery(db.MultiProcessFormatCommandText(codeText), codeArgs);
                            codeText = null;
                            codeArgs = new poDbCommandArgs();
                            processLen = 0;
                        }
                    }
                }
                // Sends the last partial batch. If no row produced terms, nothing is executed.
                if (processLen > 0)
                {
                    db.ExecuteNonQuery(db.MultiProcessFormatCommandText(codeText), codeArgs);
                }
            }
            if (tableName == null)
            {
                foreach (poDataObjectsSavePath childPath in path.Details)
                {
                    __SaveWithProcessInsertOnly(col, childPath, tableName);
                }
            }

        }

        /// <summary>
        /// Batched update of the modified rows of one table, using the same WHERE and SET rules as
        /// the per-row update. It does not check affected row counts. Child paths return to _Save
        /// for the update pass.
        /// </summary>
        private static void __SaveWithProcessUpdateOnly(poDataObjectsCollection col, poDataObjectsSavePath path, string tableName)
        {
            poDbCommandArgs codeArgs = new poDbCommandArgs();
            string codeText = null;
            int processLen = 0;
            IpoDb db = col.AppContext.GetService<IpoDb>();
            DataTable tempDataTable;
            if (tableName == null)
            {
                tempDataTable = col.Storage.Data.Tables[path.TableName].GetChanges(DataRowState.Modified);
            }
            else
            {
                tempDataTable = col.Storage.Data.Tables[tableName].GetChanges(DataRowState.Modified);
            }
            if (tempDataTable != null)
            {
                poDataObjectStructure oStruct = col.StorageStructure.TablesStruct[tempDataTable.TableName.ToUpper()];
                foreach (DataRow row in tempDataTable.Rows)
                {
                    var q = new poUpdateQuery(tempDataTable.TableName.ToUpper());
                    foreach (DataColumn column in tempDataTable.PrimaryKey)
                    {
                        q.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(column.ColumnName.ToUpper()), SqlExpression.Parameter(q.Args.AddValue(row[column, DataRowVersion.Original])), CompareOperator.Equal));
                    }
                    if (col.Structure.Flags.ContainsKey(poDataObjectFlags.RevisionField) && row.Table.Columns.Contains(col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()))
                    {
                        DataColumn revisionColumn = row.Table.Columns[col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()];
                        q.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(revisionColumn.ColumnName.ToUpper()), SqlExpression.Parameter(q.Args.AddValue(row[revisionColumn, DataRowVersion.Original])), CompareOperator.Equal));
                    }
                    foreach (DataColumn column in tempDataTable.Columns)
                    {
                        if (!poSys.IsEquals(row[column], row[column, DataRowVersion.Original]) && oStruct.DbFields[column.ColumnName.ToUpper()].Kind == poDataObjectFieldKind.Normal)
                        {
                            if (poSys.IsNull(row[column])) { q.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), SqlExpression.Null())); }
                            else q.Terms.Add(new UpdateTerm(column.ColumnName.ToUpper(), SqlExpression.Parameter(q.Args.AddValue(row[column]))));
                        }
                    }
                    // Rows with no changed Normal columns, or with no key and no revision column,
                    // are left out of the batch.
                    if (q.Terms.Count > 0 && q.WhereClause.Terms.Count > 0)
                    {
                        if (codeText != null)
                        {
                            codeText += Environment.NewLine + db.SqlOmRender.RenderUpdate(q) + db.MultiProcessSeparator;
                        }
                        else
                        {
                            codeText = db.SqlOmRender.RenderUpdate(q) + db.MultiProcessSeparator;
                        }
                        codeArgs.AddRange(q.Args);
                        processLen++;
                        if (processLen >= db.MultiProcessCount)
                        {
                            db.ExecuteNonQuery(db.MultiProcessFormatCommandText(codeText), codeArgs);
                            codeText = null;
                            codeArgs = new poDbCommandArgs();
                            processLen = 0;
                        }
                    }
                }
                if (processLen > 0)
                {
                    db.ExecuteNonQuery(db.MultiProcessFormatCommandText(codeText), codeArgs);
                }
            }
            if (tableName == null)
            {
                foreach (poDataObjectsSavePath childPath in path.Details)
                {
                    // Child tables go through _Save, so each child table again picks batched or
                    // per-row updates based on its own revision column.
                    _Save(col, childPath, DataRowState.Modified, tableName);
                }
            }
        }

        /// <summary>
        /// Select query that also remembers the parent query it was built from and the get-paths of
        /// its own node and of the parent node. This lets _Fill walk the chain of ancestors when
        /// adding joins.
        /// </summary>
        private class _poSelectQuery : poSelectQuery
        {
            private _poSelectQuery _baseQuery = null;
            private poDataObjectsGetPath _parentPath = null;
            private poDataObjectsGetPath _path = null;

            public _poSelectQuery(string tableName, string tableAlias)
                : base(tableName, tableAlias)
            {
            }

            /// <summary>
            /// Null for the root query. This is the link that the join loop in _Fill follows
            /// upward.
            /// </summary>
            public _poSelectQuery BaseQuery
            {
                get { return _baseQuery; }
                set { _baseQuery = value; }
            }

            public poDataObjectsGetPath ParentPath
            {
                get { return _parentPath; }
                set { _parentPath = value; }
            }

            public poDataObjectsGetPath Path
            {
                get { return _path; }
                set { _path = value; }
            }

        }

    }
}
