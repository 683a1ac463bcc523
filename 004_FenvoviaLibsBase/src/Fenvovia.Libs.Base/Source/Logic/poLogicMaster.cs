/*
 * Provides the generic logic for a master collection of data objects of type T: it registers
 * default workflow actions and runs the New and Delete pipelines. Each pipeline calls its steps by
 * name through InvokeMethod and shares one argument dictionary among them, so subclasses change
 * behaviour by overriding the virtual hooks. Steps tagged with the same name, such as "Delete" or
 * "DoDeleteFixData", are declared once with Server kind and once with Client kind. On the client,
 * DoDelete sends the storage through a proxy to "Delete". The server delete fixes data and
 * validates, then deletes every loaded object. It requires exactly one deleted row and can check a
 * revision column against the database before saving.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Logic
{
    /// <summary>
    /// T is the concrete collection type, and poDataObjectsFactory builds every working collection
    /// here from it.
    /// </summary>
    public class poObjectLogicMaster<T> : poObjectLogicData<T>, IpoObjectLogicMaster where T : poDataObjectsCollection
    {
        #region Public Methods


        #region Workflow



        /// <summary>
        /// Registers three workflow actions after the base registrations. Each one maps hook method
        /// names to display labels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            // Base registrations run first, so these actions are added after any the base class
            // added.
            base.Init();

            poLogicWorkflowAction action;

            // Default New
            action = new poLogicWorkflowAction() { Name = "New" };
            // The keys carry the cs prefix of the hook methods below, and the values are only
            // labels.
            action.Methods["csDoBeforeNew"] = "Before New";
            action.Methods["csDoNew"] = "New";
            action.Methods["csDoAfterNew"] = "After New";
            ((IpoLogicWorkflows)this).WorkflowActions.Add(action);

            // Default Delete
            action = new poLogicWorkflowAction() { Name = "Server Delete" };
            // These keys name the server hooks in the order sDelete invokes them.
            action.Methods["sDoDeleteFixData"] = "Fix Data";
            action.Methods["sDoDeleteValidations"] = "Validations";
            action.Methods["sDoBeforeDelete"] = "Before Delete";
            action.Methods["sDoDelete"] = "Delete";
            action.Methods["sDoAfterDelete"] = "After Delete";
            action.Methods["sDoWriteLog"] = "WriteLog";
            ((IpoLogicWorkflows)this).WorkflowActions.Add(action);

            // Default Client Delete
            action = new poLogicWorkflowAction() { Name = "Client Delete" };
            // The client list has no WriteLog entry, and cDelete likewise invokes no DoWriteLog.
            action.Methods["cDoDeleteFixData"] = "Fix Data";
            action.Methods["cDoDeleteValidations"] = "Validations";
            action.Methods["cDoBeforeDelete"] = "Before Delete";
            action.Methods["cDoDelete"] = "Delete";
            action.Methods["cDoAfterDelete"] = "After Delete";
            ((IpoLogicWorkflows)this).WorkflowActions.Add(action);
        }



        #region New



        /// <summary>
        /// Builds a brand-new record. It starts from an empty collection with null storage, lets
        /// the hooks fill it, and returns only the storage.
        /// </summary>
        [poObjectMethod("New", poObjectMethodKind.Both)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected poDataObjectsStorage csNew()
        {
            // Create Empty Collection
            var col = poDataObjectsFactory.Create<T>(this.AppContext, (poDataObjectsStorage)null);
            // Constraints are disabled before any hook adds a row, and nothing in this method
            // enables them again.
            col.Logic.DisableConstraints();

            // The same dictionary goes to all three hooks, so values set in DoBeforeNew are
            // visible to DoNew and DoAfterNew.
            var methodArgs = new Dictionary<string, object>();

            // Do
            this.InvokeMethod("DoBeforeNew", col, methodArgs);
            this.InvokeMethod("DoNew", col, methodArgs);
            // Custom details load after DoNew, when the default hook has already added the new
            // object.
            this.CustomDetails_Load(col);
            this.InvokeMethod("DoAfterNew", col, methodArgs);

            // Done
            col.Logic.IsDirty = false;
            // IsDirty is cleared just before this, so the freshly built record does not count as
            // unsaved changes.
            return col.Storage;
        }



        [poObjectMethod("DoBeforeNew", poObjectMethodKind.Both)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void csDoBeforeNew(T col, Dictionary<string, object> namedArgs)
        {
        }

        [poObjectMethod("DoAfterNew", poObjectMethodKind.Both)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void csDoAfterNew(T col, Dictionary<string, object> namedArgs)
        {
        }



        /// <summary>
        /// The default adds exactly one new object. An override that skips the base call leaves the
        /// collection empty unless it adds objects itself.
        /// </summary>
        [poObjectMethod("DoNew", poObjectMethodKind.Both)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void csDoNew(T col, Dictionary<string, object> namedArgs)
        {
            col.BaseAdd(col.BaseNew());
        }



        #endregion
        #region Delete



        #region PrimaryKey


        /// <summary>
        /// Every read builds a new empty collection just to find the property mapped to the
        /// primary-key column.
        /// </summary>
        protected virtual string PrimaryKeyField
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var col = this.GetEmptyCollection();
                // The primary-key name is upper-cased before the lookup, so DbFields is looked up
                // by the upper-case column name.
                return col.Structure.DbFields[col.Structure.PrimaryKey.ToUpper()].RefPropertyName;
            }
        }
        #endregion
        #region By ID


        /// <summary>
        /// Loads the record whose primary-key property equals ID and sends it to "Delete" with a
        /// null path, so sDelete falls back to the default SavePath.
        /// </summary>
        [poObjectMethod("DeleteByID", poObjectMethodKind.Server, true)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected poActionLogger sDeleteByID(string ID)
        {
            // Create Path
            var path = this.InvokeMethod<poDataObjectsGetPath>("GetPath");
            // This equality filter on the mapped property limits the load to the requested ID. If
            // the ID matches nothing, sDelete finds no deleted row and throws.
            path.Filters.Add(new poDataObjectsGetPathFilter(poDataObjectsGetPathFilterKind.Equal, this.PrimaryKeyField, ID));

            // Get collection
            var storage = this.InvokeMethod<poDataObjectsStorage>("Get", path);

            // Delete
            return this.InvokeMethod<poActionLogger>("Delete", storage, null);
        }



        /// <summary>
        /// Calls DeleteByID for each ID and merges the loggers. An exception on one ID stops the
        /// loop, and earlier IDs stay processed.
        /// </summary>
        [poObjectMethod("DeleteByIDs", poObjectMethodKind.Server, true)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected poActionLogger sDeleteByIDs(List<string> IDs)
        {
            poActionLogger logger = new poActionLogger();

            foreach (string ID in IDs)
                logger.Merge(this.InvokeMethod<poActionLogger>("DeleteByID", ID));

            return logger;
        }


        /// <summary>
        /// Has the same body as DeleteByIDs and differs only in the attribute, which lacks the
        /// third argument.
        /// </summary>
        [poObjectMethod("DeleteByIDsIndividually", poObjectMethodKind.Server)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected poActionLogger sDeleteByIDsIndividually(List<string> IDs)
        {
            poActionLogger logger = new poActionLogger();

            foreach (string ID in IDs)
                logger.Merge(this.InvokeMethod<poActionLogger>("DeleteByID", ID));

            return logger;
        }
        #endregion
        #region Server



        [poObjectMethod("Delete", poObjectMethodKind.Server, true)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected poActionLogger sDelete(poDataObjectsStorage storage, poDataObjectsSavePath path)
        {
            // Default SavePath
            if (poSys.IsNull(path))
                path = this.InvokeMethod<poDataObjectsSavePath>("SavePath");

            // Store
            var col = poDataObjectsFactory.Create<T>(this.AppContext, storage);
            // This shared dictionary is passed to every hook in the delete pipeline.
            var methodArgs = new Dictionary<string, object>();

            // Do
            var logger = new poActionLogger();
            // Fix-data and validation hooks run before anything is deleted, and both can record
            // into the same logger.
            this.InvokeMethod("DoDeleteFixData", col, path, methodArgs, logger);
            this.InvokeMethod("DoDeleteValidations", col, path, methodArgs, logger);

            // Validate is called only when those two hooks logged errors, and still before any
            // object is deleted.
            if (logger.HasErrors())
                logger.Validate();

            this.InvokeMethod("DoBeforeDelete", col, path, methodArgs, logger);
            // The loop always removes index 0 and stops only when Count reaches 0. So it relies on
            // each Delete removing the object from DataObjects.
            while (col.DataObjects.Count > 0)
                col.DataObjects[0].Delete();

            // Check Deleted collection
            var changeTable = col.Storage.Data.Tables[col.Structure.TableName].GetChanges(System.Data.DataRowState.Deleted);
            // DataTable.GetChanges returns null when no row is in Deleted state, for example when
            // the loaded storage was empty.
            if (changeTable == null)
                throw new poException(poExceptionType.System, ML.Message.Delete.NoDeletedRecord());

            // Exactly one row may be deleted per call. Loading two records makes the call throw
            // before custom details or the database save run.
            if (changeTable.Rows.Count != 1)
                throw new poException(poExceptionType.System, ML.Message.Delete.MoreThanOneRecord());

            // Check Revision field
            if (col.Structure.Flags.ContainsKey(poDataObjectFlags.RevisionField) && col.Storage.Data.Tables[col.Structure.TableName].Columns.Contains(col.Structure.Flags[poDataObjectFlags.RevisionField].ToString()))
            {
                // The revision check runs only when the structure names a revision field and the
                // table has that column.
                string revisionFieldName = col.Structure.Flags[poDataObjectFlags.RevisionField].ToString();

                // Both values come from the Original row version, since a deleted DataRow has no
                // current values to read.
                var id = changeTable.Rows[0][col.Structure.PrimaryKey, System.Data.DataRowVersion.Original];
                var revNo = changeTable.Rows[0][revisionFieldName, System.Data.DataRowVersion.Original];

                // Builds a parameterized SELECT of the primary key where both the key and the
                // revision equal the loaded values. A null scalar means the stored row no longer
                // has that revision, or no longer exists.
                var testQuery = new poSelectQuery(col.Structure.TableName);
                testQuery.Columns.Add(new SelectColumn(col.Structure.PrimaryKey));
                testQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(col.Structure.PrimaryKey), testQuery.ParameterValue(id), CompareOperator.Equal));
                testQuery.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field(revisionFieldName), testQuery.ParameterValue(revNo), CompareOperator.Equal));
                var testRecordNo = this.AppContext.Db.SqlOmExecuteScalar(testQuery);
                if (poSys.IsNull(testRecordNo))
                    throw new poException(poExceptionType.System, ML.Message.Delete.RecordModified());
            }

            // Custom Details
            this.CustomDetails_Save(col, System.Data.DataRowState.Deleted);

            // DoDelete...
            this.InvokeMethod("DoDelete", col, path, methodArgs, logger);
            // The after-delete and write-log hooks receive only the collection and arguments, not
            // the path or logger.
            this.InvokeMethod("DoAfterDelete", col, methodArgs);
            this.InvokeMethod("DoWriteLog", col, methodArgs);

            // Done
            return logger;
        }



        [poObjectMethod("DoDeleteFixData", poObjectMethodKind.Server)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void sDoDeleteFixData(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
        }
        [poObjectMethod("DoDeleteValidations", poObjectMethodKind.Server)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void sDoDeleteValidations(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
        }

        [poObjectMethod("DoBeforeDelete", poObjectMethodKind.Server)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void sDoBeforeDelete(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
        }


        /// <summary>
        /// The default DoDelete writes the collection through poDataObjectsDb.Save with the save
        /// path. This is where the deleted rows reach the database.
        /// </summary>
        [poObjectMethod("DoDelete", poObjectMethodKind.Server)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void sDoDelete(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs, poActionLogger actionLogger)
        {
            poDataObjectsDb.Save(col, path);
        }


        [poObjectMethod("DoAfterDelete", poObjectMethodKind.Server)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void sDoAfterDelete(T col, Dictionary<string, object> namedArgs)
        {
        }



        #endregion
        #region Client



        /// <summary>
        /// The client-side delete runs the client hooks around DoDelete and returns the logger that
        /// DoDelete produces.
        /// </summary>
        [poObjectMethod("Delete", poObjectMethodKind.Client)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected poActionLogger cDelete(poDataObjectsStorage storage, poDataObjectsSavePath path)
        {
            // Default SavePath
            if (poSys.IsNull(path))
                path = this.InvokeMethod<poDataObjectsSavePath>("SavePath");

            // Store
            var col = poDataObjectsFactory.Create<T>(this.AppContext, storage);
            var methodArgs = new Dictionary<string, object>();

            // Do
            this.InvokeMethod("DoDeleteFixData", col, path, methodArgs);
            this.InvokeMethod("DoDeleteValidations", col, path, methodArgs);
            this.InvokeMethod("DoBeforeDelete", col, path, methodArgs);
            // The client hooks receive no logger, and the logger returned here comes from the
            // proxy call in cDoDelete.
            poActionLogger logger = this.InvokeMethod<poActionLogger>("DoDelete", col, path, methodArgs);
            this.InvokeMethod("DoAfterDelete", col, methodArgs);

            // Done
            return logger;
        }



        [poObjectMethod("DoDeleteFixData", poObjectMethodKind.Client)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void cDoDeleteFixData(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs)
        {
        }
        [poObjectMethod("DoDeleteValidations", poObjectMethodKind.Client)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void cDoDeleteValidations(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs)
        {
        }

        [poObjectMethod("DoBeforeDelete", poObjectMethodKind.Client)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void cDoBeforeDelete(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs)
        {
        }


        /// <summary>
        /// After a client delete, cached entries related to this logic are cleared.
        /// </summary>
        [poObjectMethod("DoAfterDelete", poObjectMethodKind.Client)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void cDoAfterDelete(T col, Dictionary<string, object> namedArgs)
        {
            this.ClearRelatedCacheKeys();
        }


        [poObjectMethod("DoDelete", poObjectMethodKind.Client)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual poActionLogger cDoDelete(T col, poDataObjectsSavePath path, Dictionary<string, object> namedArgs)
        {
            // The proxy is disposed when the using block ends, once the remote "Delete" has
            // returned the logger.
            using (var proxy = this.CreateLogicalObjectProxy())
                return proxy.InvokeMethod<poActionLogger>("Delete", col.Storage, path);
        }



        #endregion
        #endregion


        #endregion
        #endregion
    }
}
