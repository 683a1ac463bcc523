/*
 * Manages workflow tasks and their comments for one optional domain. Task-level operations
 * (create, recreate, delete, approve, reject) are forwarded to the "Tasks" object, either directly
 * when the context reports IsServer or through a proxy otherwise. Comment and action changes are
 * written straight to the poTaskComments, poTaskActions, poTaskActionMultiChecks and poTasks
 * tables as parameterized SqlOM queries. Batch methods turn exceptions into poActionLogger entries
 * instead of throwing, so one bad item does not stop the rest. AppContext is assigned by the
 * interface Init and must be set before any method runs. The optional callback, when set, receives
 * the result of an approval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.TaskManagement
{
    public class poTaskManagement : IpoTaskManagement, IpoAppContextInit
    {
        /// <summary>
        /// The field is public and can be written directly, while Domain only reads it. It stays
        /// null when the parameterless constructor is used, and its value is sent with every
        /// CreateTask call.
        /// </summary>
        public Nullable<short> _Domain;
        /// <summary>
        /// This stays null until SetCallback runs, and while it is null both CallCallback and
        /// ApproveTaskAction invoke nothing.
        /// </summary>
        protected Action<poTaskCallbackParams> _Callback;

        public Nullable<short> Domain
        {
            get
            {
                return this._Domain;
            }
        }

        protected IpoAppContext AppContext { get; private set; }

        /// <summary>
        /// Because this is an explicit interface implementation, it can only be reached through an
        /// IpoAppContextInit reference. The context is assigned before the virtual Init hook runs,
        /// so overrides of that hook can already use AppContext.
        /// </summary>
        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            this.AppContext = appContext;
            this.Init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public poTaskManagement()
        {
            this._Domain = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="domain">domain ID</param>
        public poTaskManagement(Nullable<short> domain)
        {
            this._Domain = domain;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        protected virtual void Init()
        {
        }

        /// <summary>
        /// Set callback
        /// </summary>
        protected virtual void SetCallback(Action<poTaskCallbackParams> callback)
        {
            this._Callback = callback;
        }

        /// <summary>
        /// Call callback
        /// </summary>
        public void CallCallback(poTaskCallbackParams res)
        {
            if (this._Callback != null)
                this._Callback(res);
        }

        /// <summary>
        /// Create massive tasks
        /// </summary>
        public poActionLogger CreateMassiveTasks(List<poTaskParams> ParamsList) 
        {
            var ret = new poActionLogger();

            // Each item is tried on its own. For example, with three items where the second
            // throws, the returned logger holds the results of the first and third plus the error
            // from the second. A null list throws before any item is processed.
            foreach (var item in ParamsList)
            {
                try
                {
                    ret.Merge(this.CreateTask(item));
                }
                catch (Exception ex)
                {
                    // GetFromException can return null, and in that case the raw exception message
                    // is recorded as an error with an empty second argument.
                    var ret1 = poActionLogger.GetFromException(ex);
                    if (ret1 == null)
                    {
                        ret1 = new poActionLogger();
                        ret1.AddError(ex.Message, "");
                    }
                    ret.Merge(ret1);
                }
            }

            return ret;
        }

        /// <summary>
        /// Recreate task
        /// </summary>
        public poActionLogger RecreateTask(string TaskID)
        {
            // IsServer picks between calling the object directly and calling it through a proxy.
            // The object name, method name and arguments are the same on both paths.
            if (this.AppContext.IsServer)
                return this.AppContext.CallObjectMethod<poActionLogger>("Fenvovia","Tasks", "RecreateTask", new object[] { TaskID });
            else
                return this.AppContext.CallObjectProxyMethod<poActionLogger>("Fenvovia","Tasks", "RecreateTask", new object[] { TaskID });
        }

        /// <summary>
        /// Create task
        /// </summary>
        public poActionLogger CreateTask(poTaskParams Params)
        {
            // Domain is passed as the second argument and may be null.
            if (this.AppContext.IsServer)
                return this.AppContext.CallObjectMethod<poActionLogger>("Fenvovia","Tasks", "CreateTask", new object[] { Params, this.Domain });
            else
                return this.AppContext.CallObjectProxyMethod<poActionLogger>("Fenvovia","Tasks", "CreateTask", new object[] { Params, this.Domain });
        }

        /// <summary>
        /// Delete task
        /// </summary>
        public poActionLogger DeleteTask(string TaskID)
        {
            if (this.AppContext.IsServer)
                return this.AppContext.CallObjectMethod<poActionLogger>("Fenvovia","Tasks", "DeleteTask", new object[] { TaskID });
            else
                return this.AppContext.CallObjectProxyMethod<poActionLogger>("Fenvovia","Tasks", "DeleteTask", new object[] { TaskID });
        }

        /// <summary>
        /// Approve task action
        /// </summary>
        public void ApproveTaskAction(poTaskApproveRejectParams Params)
        {
            poTaskCallbackParams ret = null;

            if (this.AppContext.IsServer)
                ret = this.AppContext.CallObjectMethod<poTaskCallbackParams>("Fenvovia","Tasks", "ApproveTaskAction", new object[] { Params });
            else
                ret = this.AppContext.CallObjectProxyMethod<poTaskCallbackParams>("Fenvovia","Tasks", "ApproveTaskAction", new object[] { Params });

            // The callback fires only when the call returned a non-null result and a callback has
            // been set.
            if (ret != null)
            {
                if (this._Callback != null)
                    this._Callback(ret);
            }
        }

        /// <summary>
        /// Reject task action
        /// </summary>
        public void RejectTaskAction(poTaskApproveRejectParams Params)
        {
            // The result of the rejection is discarded, so unlike approval no callback is raised.
            if (this.AppContext.IsServer)
                this.AppContext.CallObjectMethod<poTaskCallbackParams>("Fenvovia","Tasks", "RejectTaskAction", new object[] { Params });
            else
                this.AppContext.CallObjectProxyMethod<poTaskCallbackParams>("Fenvovia","Tasks", "RejectTaskAction", new object[] { Params });
        }

        /// <summary>
        /// Insert task comment
        /// </summary>
        public void InsertTaskComment(poTaskCommentParams Params)
        {
            var Query = new poInsertQuery("poTaskComments");

            // The new row's key comes from poSys.SequentialGuid.
            Query.Terms.Add(new Reeb.SqlOM.UpdateTerm("poID", Query.ParameterValue(poSys.SequentialGuid())));
            Query.Terms.Add(new Reeb.SqlOM.UpdateTerm("poTsksID", Query.ParameterValue(Params.TaskID)));
            Query.Terms.Add(new Reeb.SqlOM.UpdateTerm("poComment", Query.ParameterValue(Params.Comment)));
            Query.Terms.Add(new Reeb.SqlOM.UpdateTerm("poUsrsID", Query.ParameterValue(Params.UsrsID)));
            // The date column keeps only the date part while the time column gets the full value.
            // A null InsDateTime throws InvalidOperationException here through .Value.
            Query.Terms.Add(new Reeb.SqlOM.UpdateTerm("poInsDate", Query.ParameterValue(Params.InsDateTime.Value.Date)));
            Query.Terms.Add(new Reeb.SqlOM.UpdateTerm("poInsTime", Query.ParameterValue(Params.InsDateTime)));

            this.AppContext.Db.SqlOmExecuteNonQuery(Query);
        }

        /// <summary>
        /// Delete task comment
        /// </summary>
        public void DeleteTaskComment(string TcmmID)
        {
            var Query = new poDeleteQuery("poTaskComments");
            Query.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), Query.ParameterValue(TcmmID), Reeb.SqlOM.CompareOperator.Equal));

            this.AppContext.Db.SqlOmExecuteNonQuery(Query);
        }

        /// <summary>
        /// Applies a DataTable's pending changes in three passes: added rows, then modified rows,
        /// then deleted rows. Each pass adds an info message with its count. AcceptChanges is not
        /// called here, so the row states are left as they were.
        /// </summary>
        public poActionLogger AddUpdateTaskComments(DataTable dataTable)
        {
            var ret = new poActionLogger();

            var New = dataTable.AsEnumerable().Where(p => p.RowState == DataRowState.Added).ToList();
            int nrecs = 0;

            foreach (var k in New)
            {
                try
                {
                    // A row that fails validation has its errors merged and is skipped without
                    // being counted. For example, five added rows with one missing POCOMMENT
                    // produce one error and an inserted count of 4.
                    var sret = this.CheckIntegrity(k);
                    if (sret.HasErrors())
                    {
                        ret.Merge(sret);
                        continue;
                    }

                    var Params = new poTaskCommentParams()
                    {
                        Comment = Convert.ToString(k["POCOMMENT"]),
                        TaskID = Convert.ToString(k["POTSKSID"]),
                        UsrsID = Convert.ToString(k["POUSRSID"]),
                        InsDateTime = Convert.ToDateTime(k["POINSTIME"])
                    };

                    this.InsertTaskComment(Params);

                    nrecs++;
                }
                catch (Exception ex)
                {
                    var ret1 = poActionLogger.GetFromException(ex);
                    if (ret1 == null)
                    {
                        ret1 = new poActionLogger();
                        ret1.AddError(ex.Message, "");
                    }
                    ret.Merge(ret1);
                }
            }

            // The count fills the localized message's format placeholder. The message is added
            // only when at least one row succeeded.
            if (nrecs > 0)
                ret.AddInfo(string.Format(Globales.GetMsg("SELECCIONLISTADATASOURCE_INSERTED"), nrecs.ToString()));

            var Modified = dataTable.AsEnumerable().Where(p => p.RowState == DataRowState.Modified).ToList();
            nrecs = 0;

            foreach (var k in Modified)
            {
                try
                {
                    var sret = this.CheckIntegrity(k);
                    if (sret.HasErrors())
                    {
                        ret.Merge(sret);
                        continue;
                    }

                    // Modified rows are validated on all four columns, but only POCOMMENT is
                    // written back, matched on POID.
                    this.UpdateTaskComment(Convert.ToString(k["POID"]), Convert.ToString(k["POCOMMENT"]));

                    nrecs++;
                }
                catch (Exception ex)
                {
                    var ret1 = poActionLogger.GetFromException(ex);
                    if (ret1 == null)
                    {
                        ret1 = new poActionLogger();
                        ret1.AddError(ex.Message, "");
                    }
                    ret.Merge(ret1);
                }
            }

            if (nrecs > 0)
                ret.AddInfo(string.Format(Globales.GetMsg("SELECCIONLISTADATASOURCE_UPDATED"), nrecs.ToString()));

            // Deleted rows skip CheckIntegrity.
            var Deleted = dataTable.AsEnumerable().Where(p => p.RowState == DataRowState.Deleted).ToList();
            nrecs = 0;

            foreach (var k in Deleted)
            {
                try
                {
                    // A deleted DataRow has no current version, so POID must be read from
                    // DataRowVersion.Original or the access throws.
                    this.DeleteTaskComment(Convert.ToString(k["POID", DataRowVersion.Original]));
                    nrecs++;
                }
                catch (Exception ex)
                {
                    var ret1 = poActionLogger.GetFromException(ex);
                    if (ret1 == null)
                    {
                        ret1 = new poActionLogger();
                        ret1.AddError(ex.Message, "");
                    }
                    ret.Merge(ret1);
                }
            }

            if (nrecs > 0)
                ret.AddInfo(string.Format(Globales.GetMsg("SELECCIONLISTADATASOURCE_DELETED"), nrecs.ToString()));

            return ret;
        }

        /// <summary>
        /// Returns a logger with one error per missing required value and no errors when the row is
        /// complete. Convert.ToString turns DBNull into an empty string, so DBNull counts as
        /// missing in the three string checks.
        /// </summary>
        private poActionLogger CheckIntegrity(DataRow Row)
        {
            var ret = new poActionLogger();

            if (string.IsNullOrEmpty(Convert.ToString(Row["POCOMMENT"])))
                ret.AddError(Globales.GetMsg("POCOMMENT_PROPER_VALUE"));

            if (string.IsNullOrEmpty(Convert.ToString(Row["POTSKSID"])))
                ret.AddError(Globales.GetMsg("TASKLIST_TASK_ID"));

            if (string.IsNullOrEmpty(Convert.ToString(Row["POUSRSID"])))
                ret.AddError(Globales.GetMsg("TASKLIST_USER"));

            // POINSTIME is checked for null or DBNull directly because it is a date rather than a
            // string.
            if (Row["POINSTIME"] == null || Row["POINSTIME"] == DBNull.Value)
                ret.AddError(Globales.GetMsg("TASKLIST_USER"));

            return ret;
        }

        /// <summary>
        /// Update task action
        /// </summary>
        public poActionLogger UpdateTaskAction(poTaskActionApproveParams Params)
        {
            // On success an empty logger is returned. On failure the logger is built from the
            // exception instead.
            var ret = new poActionLogger();

            try
            {
                //Updateamos la tarea
                var queryUtc = new poUpdateQuery("poTaskActions");
                queryUtc.Terms.Add(new Reeb.SqlOM.UpdateTerm("poJobStatus", queryUtc.ParameterValue(Params.JobStatus)));

                // The comment is written only when IsFlowAdmin is 0, while the job status is
                // always written.
                if (Params.IsFlowAdmin == 0)
                    queryUtc.Terms.Add(new Reeb.SqlOM.UpdateTerm("poComment", queryUtc.ParameterValue(Params.Comment)));

                queryUtc.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"),
                    queryUtc.ParameterValue(Params.ObjectID), Reeb.SqlOM.CompareOperator.Equal));

                this.AppContext.Db.SqlOmExecuteNonQuery(queryUtc);

                //Updateamos las comprobaciones multichecks
                foreach (var item in Params.MultiCheckParams)
                {
                    queryUtc = new poUpdateQuery("poTaskActionMultiChecks");
                    queryUtc.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStatus", queryUtc.ParameterValue(item.Status)));
                    queryUtc.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"),
                        queryUtc.ParameterValue(item.ID), Reeb.SqlOM.CompareOperator.Equal));
                    this.AppContext.Db.SqlOmExecuteNonQuery(queryUtc);
                }
            }
            catch (Exception ex)
            {
                ret = poActionLogger.GetFromException(ex);
                if (ret == null)
                {
                    ret = new poActionLogger();
                    ret.AddError(ex.Message, "");
                }
            }

            return ret;
        }

        /// <summary>
        /// Update task comment
        /// </summary>
        public void UpdateTaskComment(string TcmmID, string Comment)
        {
            var Query = new poUpdateQuery("poTaskComments");

            // Only the comment text changes, and the task, user and insertion columns keep their
            // values.
            Query.Terms.Add(new Reeb.SqlOM.UpdateTerm("poComment", Query.ParameterValue(Comment)));
            Query.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), Query.ParameterValue(TcmmID), Reeb.SqlOM.CompareOperator.Equal));

            this.AppContext.Db.SqlOmExecuteNonQuery(Query);
        }

        /// <summary>
        /// Check task
        /// </summary>
        public poActionLogger CheckTask(string TaskID)
        {
            var ret = new poActionLogger();

            try
            {
                var Query = new poUpdateQuery("poTasks");
                // The flag is passed as a short with the value 1, and the row is matched on poID =
                // TaskID.
                Query.Terms.Add(new Reeb.SqlOM.UpdateTerm("poChecked", Query.ParameterValue((short)1)));
                Query.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"),
                    Query.ParameterValue(TaskID), Reeb.SqlOM.CompareOperator.Equal));

                this.AppContext.Db.SqlOmExecuteNonQuery(Query);
            }
            catch (Exception ex)
            {
                ret = poActionLogger.GetFromException(ex);
                if (ret == null)
                {
                    ret = new poActionLogger();
                    ret.AddError(ex.Message, "");
                }
            }

            return ret;
        }
    }
}
