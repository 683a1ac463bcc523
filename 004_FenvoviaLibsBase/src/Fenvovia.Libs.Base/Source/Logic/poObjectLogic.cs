/*
 * Base class for business-logic objects. It takes its schema domain and name from a
 * poSchemaObjectAttribute, and during Init it loads per-object customization scripts and custom
 * details. WriteLog writes one poDataChangesLog record per row of a changed table. ProcessLogInfo
 * and PrepareParentTables walk the DataSet relations recursively to gather child-row changes into
 * a serialized payload, and RemoveExcessLogInfoRows trims the oldest records after each insert.
 * Session identity used in the log is kept in a static cache shared by every instance and filled
 * lazily. InvokeMethod wraps a method call with Before, Replace and After scripts from the
 * customization data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Script;
using Fenvovia.Libs.Base.Customization;

using Reeb.SqlOM;

namespace Fenvovia.Libs.Base.Logic
{
    /// <summary>
    /// Subclasses get logging, customization hooks and extension initialization from Init. The
    /// schema attribute on the concrete type supplies the names used by CreateLogicalObjectProxy
    /// and OnObjectLogicInstance.
    /// </summary>
    public abstract class poObjectLogic : poObject, IpoObjectMethodsCustomization
    {
        /// <summary>
        /// Static, so entries are shared across all logic objects. The cache is built with a
        /// capacity argument of 200 and a ten-minute span. WriteLog fills an entry's fields under
        /// the cache's SyncRoot lock.
        /// </summary>
        private static poCache<DataChangesLogUserInfo> _DataChangesLogUserInfos = new poCache<DataChangesLogUserInfo>(200, TimeSpan.FromMinutes(10));

        /// <summary>
        /// Starts as a fresh instance so that IsEmpty and InvokeMethod have an object to read even
        /// when Init skips loading customization.
        /// </summary>
        private poCustomizationBusinessLogicData _CustomizationBusinessLogicData = new poCustomizationBusinessLogicData();

        /// <summary>
        /// Stays null unless Init runs with customization level II enabled for a non-system user
        /// outside database creation.
        /// </summary>
        protected internal List<poCustomDetailItem> _CustomDetails;

        /// <summary>
        /// Constructor for object
        /// </summary>
        public poObjectLogic()
        {
            // The true argument also finds the attribute when it is declared on a base class; only
            // the first match is used.
            poSchemaObjectAttribute[] oAttrs = this.GetType().GetCustomAttributes(typeof(poSchemaObjectAttribute), true) as poSchemaObjectAttribute[];
            if (oAttrs.Length > 0)
            {
                // Stored as "Domain;Name". For example, Domain "Sales" and Name "Order" give
                // "Sales;Order", which CreateLogicalObjectProxy splits back into its two parts.
                this.LogicalObjectName = oAttrs[0].NamedArgs["Domain"]?.ToString() + ";" + oAttrs[0].NamedArgs["Name"]?.ToString();
                // Convert.ToString turns a missing argument into an empty string, and
                // OnObjectLogicInstance then skips extension lookup.
                this.SchemaDomain = Convert.ToString(oAttrs[0].NamedArgs["Domain"]);
                this.SchemaName = Convert.ToString(oAttrs[0].NamedArgs["Name"]);
            }
        }

        /// <summary>
        /// AppContext logical object name
        /// </summary>
        protected internal string LogicalObjectName { get; set; }

        /// <summary>
        /// AppContext schema domain
        /// </summary>
        protected internal string SchemaDomain { get; private set; }

        /// <summary>
        /// AppContext schema name
        /// </summary>
        protected internal string SchemaName { get; private set; }

        /// <summary>
        /// Initializes object
        /// </summary>
        protected override void Init()
        {
            // Runs the base initialization before customization data is loaded.
            base.Init();

            // Customization is not loaded while the database is being created or when running as
            // the system user. In those cases the empty defaults remain.
            if ((AppContext.Info.State & poAppContextState.DatabaseCreate) != poAppContextState.DatabaseCreate &&
                !AppContext.SystemParams.IsSystemUser)
            {
                // The unique object name is the key for both customization lookups below.
                String oSchemmaName = poSys.ObjectUniqueName(this);

                if (AppContext.Info.CustomizationLvlII)
                {
                    // Business-logic scripts for this object are later consumed by InvokeMethod.
                    var oBl = ((IpoObjectServices)AppContext).GetService<IpoCustomization>().GetService<poCustomizationBusinessLogic>();
                    _CustomizationBusinessLogicData = oBl.Get(oSchemmaName);

                    var oCD = ((IpoObjectServices)AppContext).GetService<IpoCustomization>().GetService<poCustomizationCustomDetailObjects>();
                    _CustomDetails = oCD.Get(oSchemmaName);
                }
            }

            // インスタンス作成の通知
            poSys.ExtensionCall(AppContext, OnObjectLogicInstance);
        }

        /// <summary>
        /// Creates and returns new instance of logical object
        /// </summary>
        /// <returns></returns>
        protected IpoObject CreateLogicalObjectProxy()
        {
            // Requires the constructor to have found the schema attribute. Otherwise
            // LogicalObjectName is null and the split fails.
            var oDomain = this.LogicalObjectName.Split(';')[0];
            var oName = this.LogicalObjectName.Split(';')[1];

            return this.AppContext.CreateObjectProxy(oDomain, oName);
        }

        /// <summary>
        /// Balance indicator for activate logging writer
        /// </summary>
        protected virtual bool AllowWriteLog
        {
            // Subclasses override this to return false and suppress WriteLog for their tables.
            get { return true; }
        }

        /// <summary>
        /// Returns true if log writing is enabled
        /// </summary>
        protected bool LoggingIsEnabled
        {
            get
            {
                // Logging needs both the per-class switch and the absence of the context-wide
                // DisableLog flag.
                return this.AllowWriteLog &&
                       !AppContext.Info.Flags.HasFlag(poAppContextFlags.DisableLog);
            }
        }

        /// <summary>
        /// Recording changes in database of important tables
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="caption"></param>
        /// <param name="data"></param>
        /// <param name="ds"></param>
        protected virtual void WriteLog(string tableName, string caption, DataTable data, DataSet ds)
        {
            // Nothing is queried or written when logging is off.
            if (!this.LoggingIsEnabled) return;
            var DB = ((IpoObjectServices)AppContext).GetService<IpoDb>();
            var SystemParams = ((IpoObjectServices)AppContext).GetService<poSystemParams>();

            // Only the rows of data are logged, but the whole DataSet must hold pending changes.
            // ds is also needed later to follow relations to child tables.
            if (data != null && ds.GetChanges() != null)
            {
                var changes = data;

                // One user-info entry is kept per AppContext, so the session lookup below happens
                // only until names are resolved.
                var userInfo = poObjectLogic._DataChangesLogUserInfos.GetOrCreateItem(this.AppContext, () => new DataChangesLogUserInfo());
                if (userInfo.UserName == null)
                {
                    // The session row is found by the context ID. Its user and machine names are
                    // copied into the cached entry.
                    var oSession = DB.ExecuteResultSet("select * from posessions where posessionid=@sessionid", new poDbCommandArgs("@sessionid", AppContext.Info.ID)).Tables[0];
                    // Only an exact single match is used. Zero or several rows fall through to the
                    // context-based fallback.
                    if (oSession.Rows.Count == 1)
                    {
                        lock (poObjectLogic._DataChangesLogUserInfos.SyncRoot)
                        {
                            userInfo.UserName = Convert.ToString(oSession.Rows[0]["poUserName"]);
                            userInfo.ServerComputerName = Convert.ToString(oSession.Rows[0]["poServerComputerName"]);
                            userInfo.ServerUserName = Convert.ToString(oSession.Rows[0]["poServerUserName"]);
                            userInfo.ClientComputerName = Convert.ToString(oSession.Rows[0]["poClientComputerName"]);
                            userInfo.ClientUserName = Convert.ToString(oSession.Rows[0]["poClientUserName"]);
                        }
                    }
                    else if (!String.IsNullOrEmpty(AppContext.Info.UserID) &&
                             !poSys.Compare(AppContext.Info.UserID, Guid.Empty.ToString()))
                    {
                        // Fallback for a real user without a session row. The server side is taken
                        // from this process, and the client fields are set to "Undefined".
                        lock (poObjectLogic._DataChangesLogUserInfos.SyncRoot)
                        {
                            userInfo.UserName = AppContext.Info.Username;
                            userInfo.ServerComputerName = Environment.MachineName;
                            userInfo.ServerUserName = poSys.CurrentUserName;
                            userInfo.ClientComputerName = "Undefined";
                            userInfo.ClientUserName = "Undefined";
                        }
                    }
                }

                // If neither source resolved a user name, no log records are written for this
                // call.
                if (userInfo.UserName != null)
                {
                    // Every row in data gets its own insert query, but the insert only runs if
                    // ProcessLogInfo reports that something was recorded.
                    foreach (DataRow row in changes.Rows)
                    {
                        var logInsertQuery = new poInsertQuery("poDataChangesLog");
                        // Each log record gets a new sequential GUID as its key.
                        logInsertQuery.Terms.Add(new UpdateTerm("poID", SqlExpression.Parameter(logInsertQuery.Args.AddValue(poSys.SequentialGuid()))));
                        logInsertQuery.Terms.Add(new UpdateTerm("poTableName", SqlExpression.Parameter(logInsertQuery.Args.AddValue(tableName.ToUpper()))));
                        logInsertQuery.Terms.Add(new UpdateTerm("poCaption", SqlExpression.Parameter(logInsertQuery.Args.AddValue(caption))));
                        logInsertQuery.Terms.Add(new UpdateTerm("poUserName", SqlExpression.Parameter(logInsertQuery.Args.AddValue(userInfo.UserName))));
                        logInsertQuery.Terms.Add(new UpdateTerm("poServerComputerName", SqlExpression.Parameter(logInsertQuery.Args.AddValue(userInfo.ServerComputerName))));
                        logInsertQuery.Terms.Add(new UpdateTerm("poServerUserName", SqlExpression.Parameter(logInsertQuery.Args.AddValue(userInfo.ServerUserName))));
                        logInsertQuery.Terms.Add(new UpdateTerm("poClientComputerName", SqlExpression.Parameter(logInsertQuery.Args.AddValue(userInfo.ClientComputerName))));
                        logInsertQuery.Terms.Add(new UpdateTerm("poClientUserName", SqlExpression.Parameter(logInsertQuery.Args.AddValue(userInfo.ClientUserName))));
                        // The creation time is set by the database's own clock function, chosen
                        // per database type.
                        switch (DB.DbType)
                        {
                            case poDbType.MsSQL:
                            case poDbType.Firebird:
                                logInsertQuery.Terms.Add(new UpdateTerm("poCreated", SqlExpression.Raw("current_timestamp")));
                                break;
                            case poDbType.Oracle:
                                logInsertQuery.Terms.Add(new UpdateTerm("poCreated", SqlExpression.Raw("sysdate")));
                                break;
                            default:
                                // Any other database type throws before the insert is executed.
                                throw new NotSupportedException();
                        }

                        var messageData = new poDataChangesLog();
                        var processed = false;
                        // Action codes are 0 for added, 1 for modified or unchanged, and 2 for
                        // deleted. The record ID comes from the first primary-key column, so the
                        // table must have a primary key.
                        switch (row.RowState)
                        {
                            case DataRowState.Added:
                                {
                                    logInsertQuery.Terms.Add(new UpdateTerm("poAction", SqlExpression.Parameter(logInsertQuery.Args.AddValue(0))));
                                    logInsertQuery.Terms.Add(new UpdateTerm("poRecID", SqlExpression.Parameter(logInsertQuery.Args.AddValue(row[row.Table.PrimaryKey[0]]))));
                                    ProcessLogInfo(SystemParams, row, messageData, ds, ref processed);
                                    break;
                                }
                            case DataRowState.Modified:
                                {
                                    logInsertQuery.Terms.Add(new UpdateTerm("poAction", SqlExpression.Parameter(logInsertQuery.Args.AddValue(1))));
                                    // The original version is read because the key may have
                                    // changed since loading.
                                    logInsertQuery.Terms.Add(new UpdateTerm("poRecID", SqlExpression.Parameter(logInsertQuery.Args.AddValue(row[row.Table.PrimaryKey[0], DataRowVersion.Original]))));
                                    ProcessLogInfo(SystemParams, row, messageData, ds, ref processed);
                                    break;
                                }
                            case DataRowState.Deleted:
                                {
                                    logInsertQuery.Terms.Add(new UpdateTerm("poAction", SqlExpression.Parameter(logInsertQuery.Args.AddValue(2))));
                                    // Deleted rows have no current version, so the key is read
                                    // from the original values.
                                    logInsertQuery.Terms.Add(new UpdateTerm("poRecID", SqlExpression.Parameter(logInsertQuery.Args.AddValue(row[row.Table.PrimaryKey[0], DataRowVersion.Original]))));
                                    ProcessLogInfo(SystemParams, row, messageData, ds, ref processed);
                                    break;
                                }
                            case DataRowState.Unchanged:
                                {
                                    // An unchanged parent is logged only when its related child
                                    // rows carry changes that ProcessLogInfo records.
                                    logInsertQuery.Terms.Add(new UpdateTerm("poAction", SqlExpression.Parameter(logInsertQuery.Args.AddValue(1))));
                                    logInsertQuery.Terms.Add(new UpdateTerm("poRecID", SqlExpression.Parameter(logInsertQuery.Args.AddValue(row[row.Table.PrimaryKey[0], DataRowVersion.Original]))));
                                    ProcessLogInfo(SystemParams, row, messageData, ds, ref processed);
                                    break;
                                }
                        }

                        // Rows whose traversal recorded nothing produce no insert and no trimming.
                        if (processed)
                        {
                            logInsertQuery.Terms.Add(new UpdateTerm("poData", SqlExpression.Parameter(logInsertQuery.Args.AddValue(poSys.Serialize(messageData, true)))));
                            // The reference number comes from a sequence. RemoveExcessLogInfoRows
                            // orders by it to find the oldest records.
                            logInsertQuery.Terms.Add(new UpdateTerm("poRefNumber", SqlExpression.Parameter(logInsertQuery.Args.AddValue(DB.SequenceNext("poDataChangesLog_RNM", "poDataChangesLog", "poRefNumber")))));
                            DB.SqlOmExecuteNonQuery(logInsertQuery);
                            // Trimming runs after every insert, using the configured maximum
                            // record count.
                            this.RemoveExcessLogInfoRows(((IpoObjectServices)this.AppContext).GetService<poSystemParams>().MaxLogRecords);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one payload item per changed row and recurses into child rows through
        /// PrepareParentTables. messageDataHasBeenFilled becomes true once any added, modified or
        /// deleted row is recorded.
        /// </summary>
        private void ProcessLogInfo(poSystemParams SystemParams, DataRow row, poDataChangesLog messageData, DataSet ds, ref Boolean messageDataHasBeenFilled)
        {
            // Column values are captured only outside Firebird and only in the two field-level log
            // modes. Otherwise each item holds just its action and table name.
            var logInfoIsOn = (AppContext.Db.DbType != poDbType.Firebird &&
                               (SystemParams.DataChangesLogMode == poSystemParams.poDataChangesLogMode.AllChangesAndFields || SystemParams.DataChangesLogMode == poSystemParams.poDataChangesLogMode.LastChangeAndFields));

            switch (row.RowState)
            {
                case DataRowState.Added:
                    messageData.Items.Add(new poDataChangesLogItem() { Action = 0, TableName = row.Table.TableName } );
                    if (logInfoIsOn)
                    {
                        foreach (DataColumn col in row.Table.Columns)
                        {
                            // For added rows, only non-null values are kept, and binary columns
                            // are always skipped.
                            if (col.DataType != typeof(Byte[]) && !poSys.IsNull(row[col]))
                            {
                                messageData.Items[messageData.Items.Count - 1].Values.Add(new poDataChangesLogItemValues() { Name = col.ColumnName, Value = row[col], } );
                            }
                        }
                    }
                    // Children are processed before the flag is set, so their items follow the
                    // parent's item in the payload.
                    this.PrepareParentTables(SystemParams, row, messageData, ds, ref messageDataHasBeenFilled);
                    messageDataHasBeenFilled = true;
                    break;
                case DataRowState.Modified:
                    messageData.Items.Add(new poDataChangesLogItem() { Action = 1, TableName = row.Table.TableName } );
                    if (logInfoIsOn)
                    {
                        foreach (DataColumn col in row.Table.Columns)
                        {
                            // For modified rows, only columns whose current value differs from the
                            // original are kept, and both values are stored. For example, a Price
                            // column that goes from 10 to 12 yields Value 12 and PrevValue 10.
                            if (col.DataType != typeof(Byte[]) && !poSys.IsEquals(row[col], row[col, DataRowVersion.Original]))
                            {
                                messageData.Items[messageData.Items.Count - 1].Values.Add(new poDataChangesLogItemValues() { Name = col.ColumnName, Value = row[col], PrevValue = row[col, DataRowVersion.Original] } );
                            }
                        }
                    }
                    this.PrepareParentTables(SystemParams, row, messageData, ds, ref messageDataHasBeenFilled);
                    messageDataHasBeenFilled = true;
                    break;
                case DataRowState.Deleted:
                    messageData.Items.Add(new poDataChangesLogItem() { Action = 2, TableName = row.Table.TableName } );
                    if (logInfoIsOn)
                    {
                        foreach (DataColumn col in row.Table.Columns)
                        {
                            // For deleted rows, values come from the original version because no
                            // current version exists.
                            if (col.DataType != typeof(Byte[]) && !poSys.IsNull(row[col, DataRowVersion.Original]))
                            {

                                messageData.Items[messageData.Items.Count - 1].Values.Add(new poDataChangesLogItemValues() { Name = col.ColumnName, Value = row[col, DataRowVersion.Original] } );
                            }
                        }
                    }
                    this.PrepareParentTables(SystemParams, row, messageData, ds, ref messageDataHasBeenFilled);
                    messageDataHasBeenFilled = true;
                    break;
                // An unchanged row adds no item of its own and does not set the flag; it only
                // descends to its children.
                case DataRowState.Unchanged:
                    this.PrepareParentTables(SystemParams, row, messageData, ds, ref messageDataHasBeenFilled);
                    break;
            }
        }

        /// <summary>
        /// Considers only the DataSet relations whose parent table name matches the row's table.
        /// For each such relation it feeds related rows back into ProcessLogInfo.
        /// </summary>
        private void PrepareParentTables(poSystemParams SystemParams, DataRow row, poDataChangesLog messageData, DataSet ds, ref Boolean messageDataHasBeenFilled)
        {
            foreach (DataRelation relation in ds.Relations)
            {
                if (relation.ParentTable.TableName != row.Table.TableName)
                {
                    continue;
                }

                if (row.RowState != DataRowState.Deleted)
                {
                    // Child rows reached through the relation are processed with the same payload
                    // and flag.
                    foreach (var childRow in row.GetChildRows(relation.RelationName))
                    {
                        this.ProcessLogInfo(SystemParams, childRow, messageData, ds, ref messageDataHasBeenFilled);
                    }

                    // Deleted child rows are gathered by scanning the deleted-row changes of each
                    // table. A row matches when the original value of the relation's first child
                    // column equals the parent's value in the first parent column.
                    foreach (DataTable table in ds.Tables)
                    {
                        DataTable deletedTable = table.GetChanges(DataRowState.Deleted);

                        if (deletedTable != null)
                        {
                            foreach (DataRow chRow in deletedTable.Rows)
                            {
                                if (chRow.Table.TableName == relation.ChildTable.TableName &&
                                    poSys.IsEquals(chRow[relation.ChildColumns[0].ColumnName, DataRowVersion.Original], row[relation.ParentColumns[0].ColumnName]))
                                {
                                    this.ProcessLogInfo(SystemParams, chRow, messageData, ds, ref messageDataHasBeenFilled);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For a deleted parent, children are looked up through the original version of
                    // the relation.
                    foreach (var childRow in row.GetChildRows(relation.RelationName, DataRowVersion.Original))
                    {
                        this.ProcessLogInfo(SystemParams, childRow, messageData, ds, ref messageDataHasBeenFilled);
                    }
                }
            }
        }

        /// <summary>
        /// Counts the log table and, once it exceeds recordMaxCount by more than 500, deletes the
        /// 500 rows with the lowest reference numbers. For example, with a maximum of 10000 and
        /// 10501 rows, 500 are removed, leaving 10001.
        /// </summary>
        private void RemoveExcessLogInfoRows(Int32 recordMaxCount)
        {
            var logCountQuery = new poSelectQuery("poDataChangesLog");
            logCountQuery.Columns.Add(new SelectColumn(SqlExpression.Function(SqlAggregationFunction.Count, SqlExpression.Field("poID")), "ACount"));
            string selectLogCommandText = AppContext.Db.SqlOmRender.RenderSelect(logCountQuery);
            var logRecCount = AppContext.Db.ExecuteScalar(selectLogCommandText, logCountQuery.Args);
            // A null count result skips the delete.
            if (!poSys.IsNull(logRecCount) && Convert.ToInt32(logRecCount) > recordMaxCount + 500)
            {
                string selectLogDeleteText = String.Empty;
                // The same delete is written in each supported dialect: TOP for MsSQL, ROWNUM for
                // Oracle and ROWS for Firebird.
                switch (AppContext.Db.DbType)
                {
                    case poDbType.MsSQL:
                        selectLogDeleteText = "DELETE FROM PODATACHANGESLOG WHERE POID IN(SELECT TOP 500 POID FROM PODATACHANGESLOG A ORDER BY POREFNUMBER ASC);";
                        break;
                    case poDbType.Oracle:
                        selectLogDeleteText = "DELETE FROM PODATACHANGESLOG WHERE POID IN  (SELECT * FROM (SELECT POID FROM PODATACHANGESLOG A ORDER BY POREFNUMBER ASC) WHERE ROWNUM <= 500)";
                        break;
                    case poDbType.Firebird:
                        selectLogDeleteText = "DELETE FROM PODATACHANGESLOG WHERE POID IN (SELECT POID FROM PODATACHANGESLOG A ORDER BY POREFNUMBER ASC) ROWS 500";
                        break;
                    default:
                        throw new NotSupportedException();
                }

                AppContext.Db.ExecuteNonQuery(selectLogDeleteText, new poDbCommandArgs());
            }
        }

        /// <summary>
        /// True when no business-logic customization items were loaded for this object.
        /// </summary>
        bool IpoObjectMethodsCustomization.IsEmpty => this._CustomizationBusinessLogicData.Object.Count == 0;

        #region Class DataChangesLogUserInfo
        /// <summary>
        /// Session identity for log records. UserName stays null until WriteLog resolves it, and
        /// that null is the signal to look it up.
        /// </summary>
        private class DataChangesLogUserInfo : poCacheItem
        {
            public String UserName;
            public String ServerComputerName;
            public String ServerUserName;
            public String ClientComputerName;
            public String ClientUserName;
        }
        #endregion Class DataChangesLogUserInfo

        /// <summary>
        /// Returns method() directly when there is no customization. Otherwise it runs the first
        /// matching Before script, then either the first Replace script or the original method,
        /// then the first After script. The Before script's result is discarded.
        /// </summary>
        object IpoObjectMethodsCustomization.InvokeMethod(String methodName, MethodInfo methodInfo, Object[] methodArgs, Func<object> method)
        {
            if (this._CustomizationBusinessLogicData.Object.Count == 0)
            {
                return method();
            }

            var scriptArgs = new Dictionary<String, Object>();

            var beforedata = this._CustomizationBusinessLogicData.Object.FirstOrDefault(p => p.Method == methodName && p.Kind == poCustomizationBusinessLogicDataItemKind.Before);
            if (beforedata != null)
            {
                scriptArgs = new Dictionary<String, Object>();
                this.MethodCustomizationInitScriptCurrentMethodArg(scriptArgs, methodInfo, methodArgs, null);

                // Scripts are deserialized again on each call, and each evaluation context is
                // disposed after use.
                var before = poSys.Deserialize<poScript>(beforedata.Script, true);
                using (var beforeContext = before.GetContext(this.AppContext))
                {
                    beforeContext.Evaluate(scriptArgs);
                }
            }

            Object methodResult = null;
            var replacedata = this._CustomizationBusinessLogicData.Object.FirstOrDefault(p => p.Method == methodName && p.Kind == poCustomizationBusinessLogicDataItemKind.Replace);
            if (replacedata != null)
            {
                scriptArgs = new Dictionary<String, Object>();
                this.MethodCustomizationInitScriptCurrentMethodArg(scriptArgs, methodInfo, methodArgs, null);

                var replace = poSys.Deserialize<poScript>(replacedata.Script, true);
                using (var replaceContext = replace.GetContext(this.AppContext))
                {
                    // The Replace script's result stands in for the original method's return
                    // value.
                    methodResult = replaceContext.Evaluate(scriptArgs);
                }
            }
            else
            {
                methodResult = method();
            }

            var afterdata = this._CustomizationBusinessLogicData.Object.FirstOrDefault(p => p.Method == methodName && p.Kind == poCustomizationBusinessLogicDataItemKind.After);
            if (afterdata != null)
            {
                scriptArgs = new Dictionary<String, Object>();
                // Only the After script receives the method result, under the "##ReturnValue" key.
                this.MethodCustomizationInitScriptCurrentMethodArg(scriptArgs, methodInfo, methodArgs, methodResult);

                var after = poSys.Deserialize<poScript>(afterdata.Script, true);
                using (var afterContext = after.GetContext(this.AppContext))
                {
                    // The After script's result becomes the value returned to the caller, even
                    // when it is null.
                    methodResult = afterContext.Evaluate(scriptArgs);
                }
            }

            return methodResult;
        }

        /// <summary>
        /// Maps each parameter name to the argument at the same position, adds the return value,
        /// and exposes the map to scripts as "CurrentMethod". methodArgs must have at least as many
        /// entries as the method has parameters.
        /// </summary>
        private void MethodCustomizationInitScriptCurrentMethodArg(Dictionary<String, Object> scriptArgs, MethodInfo methodInfo, Object[] methodArgs, Object returnValue)
        {
            var paramsValues = new Dictionary<String, Object>();
            var paramsInfo = methodInfo.GetParameters();
            for (Int32 i = 0; i < paramsInfo.Length; i++)
            {
                paramsValues[paramsInfo[i].Name] = methodArgs[i];
            }
            paramsValues["##ReturnValue"] = returnValue;
            scriptArgs["CurrentMethod"] = paramsValues;
        }

        /// <summary>
        /// Runs through ExtensionCall at the end of Init. It finds extensions registered for this
        /// schema domain and name under "Fenvovia.ObjectLogicMethod" and initializes each one with
        /// this instance.
        /// </summary>
        private void OnObjectLogicInstance()
        {
            // Objects without a complete schema domain and name get no extensions.
            if (!String.IsNullOrWhiteSpace(this.SchemaDomain) && !String.IsNullOrWhiteSpace(this.SchemaName))
            {
                var objs = Extensibility.poExtensionsManager.Instance.GetList<Extensibility.poExtensionObjectLogic>(
                    this.AppContext.SchemaApplication.DomainKey,
                    this.SchemaDomain,
                    this.SchemaName,
                    "Fenvovia.ObjectLogicMethod",
                    this.AppContext);

                foreach (var obj in objs)
                {
                    obj.Init(this);
                }
            }
        }

    }

    /// <summary>
    /// Adds cache key properties on top of the base logic class.
    /// </summary>
    public class poObjectLogic<T> : poObjectLogic where T : poDataObjectsCollection
    {
        public poObjectLogic()
        {
            // Starts empty so that callers can add related keys without a null check.
            this.RelatedCacheKeys = new List<String>();
        }

        public String CacheKey { get; set; }
        public List<String> RelatedCacheKeys { get; set; }
    }
}
