/*
 * Keeps one row per long-running process in the poProcesses table, keyed by a sequential GUID
 * string that the start methods return and later calls pass back. A row starts with status 0 and
 * zero progress, is advanced by percent, step or count updates, and is closed by FinishProcess
 * (status 1) or ExceptionProcess (status 2), both of which stamp poEnd and can store a serialized
 * payload in poData. Readers fetch columns by id and treat status 0 as running. Every query goes
 * through AppContext, so IpoAppContextInit.Init must run before any other member, and subclasses
 * supply GetItems.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.Processes
{
    /// <summary>
    /// Abstract so that each subclass decides how GetItems is fetched; every other operation here
    /// builds its own SqlOM query against poProcesses.
    /// </summary>
    internal abstract class poProcessesStorageBase : IpoProcessesStorage, IpoAppContextInit
    {
        /// <summary>
        /// Each subclass supplies this, and nothing else in this class calls it.
        /// </summary>
        public abstract List<poProcessesStorageItem> GetItems();

        /// <summary>
        /// This is the only place AppContext is assigned; until it runs, every method below throws
        /// a NullReferenceException when it reaches AppContext.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IpoAppContextInit.Init(IpoAppContext appContext) => AppContext = appContext;

        IpoAppContext _AppContext;
        public IpoAppContext AppContext { [MethodImpl(MethodImplOptions.NoInlining)] get => _AppContext; [MethodImpl(MethodImplOptions.NoInlining)] private set => _AppContext = value; }

        /// <summary>
        /// Runs the same insert as the five-argument overload with no step, so poStep is left out
        /// of the row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string StartProcess(string kind, poAsyncHandle asyncHandle, string description, short percent) => StartProcess(kind, asyncHandle, description, percent, null);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string StartProcess(string kind, poAsyncHandle asyncHandle, string description, short percent, string step)
        {
            // A null handle leaves handleId null, and the poAsyncHandle column is then left out of
            // the insert instead of being written.
            string handleId = null;
            if (asyncHandle != null) handleId = asyncHandle.ID;
            // The new id becomes the row's poID, the value every later method filters on.
            string id = poSys.SequentialGuid();
            poInsertQuery q = new poInsertQuery("poProcesses");
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poID", q.ParameterValue(id)));
            if (!poSys.IsNull(handleId)) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poAsyncHandle", q.ParameterValue(handleId)));
            // The owner is the current context user; DeleteAll later filters on this same column.
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poUsrsID", q.ParameterValue(AppContext.Info.UserID)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poDescription", q.ParameterValue(description)));
            // poStart and poEnd both take the insert time; FinishProcess and ExceptionProcess
            // later move poEnd forward.
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStart", q.ParameterValue(DateTime.Now)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poEnd", q.ParameterValue(DateTime.Now)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poKind", q.ParameterValue(kind)));
            // Status 0 is what RunningProcess and RunningProcessCheck match as running, and it is
            // the status DeleteAll keeps.
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStatus", q.ParameterValue(0)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poPerc", q.ParameterValue(0)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poMode", q.ParameterValue(0)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poCurrentNo", q.ParameterValue(0)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poTotalNo", q.ParameterValue(0)));
            // A null or empty step is not written, so poStep gets whatever the table supplies on
            // insert.
            if (!string.IsNullOrEmpty(step)) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStep", q.ParameterValue(step)));
            AppContext.Db.SqlOmExecuteNonQuery(q);
            return id;
        }

        /// <summary>
        /// Count-based start that writes mode 1; StartProcessWithTotal2 differs only by writing
        /// mode 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string StartProcessWithTotal(string kind, poAsyncHandle asyncHandle, string description, long total)
        {
            return StartProcessWithTotal(1, kind, asyncHandle, description, total);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string StartProcessWithTotal2(string kind, poAsyncHandle asyncHandle, string description, long total)
        {
            return StartProcessWithTotal(2, kind, asyncHandle, description, total);
        }

        /// <summary>
        /// Shared by both count-based starts. It runs the same insert as StartProcess, except that
        /// poMode takes the caller's mode, poTotalNo takes total and no step is written. Progress
        /// is then tracked as poCurrentNo against poTotalNo, for example 25 of 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string StartProcessWithTotal(short mode, string kind, poAsyncHandle asyncHandle, string description, long total)
        {
            string handleId = null;
            if (asyncHandle != null) handleId = asyncHandle.ID;
            string id = poSys.SequentialGuid();
            poInsertQuery q = new poInsertQuery("poProcesses");
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poID", q.ParameterValue(id)));
            if (!poSys.IsNull(handleId)) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poAsyncHandle", q.ParameterValue(handleId)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poUsrsID", q.ParameterValue(AppContext.Info.UserID)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poDescription", q.ParameterValue(description)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStart", q.ParameterValue(DateTime.Now)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poEnd", q.ParameterValue(DateTime.Now)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poKind", q.ParameterValue(kind)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStatus", q.ParameterValue(0)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poPerc", q.ParameterValue(0)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poMode", q.ParameterValue(mode)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poCurrentNo", q.ParameterValue(0)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poTotalNo", q.ParameterValue(total)));
            AppContext.Db.SqlOmExecuteNonQuery(q);
            return id;
        }

        /// <summary>
        /// Adds percent to the stored poPerc inside the SQL statement, so a row at 30 that receives
        /// 10 ends at 40. A zero percent or an empty step leaves that column alone, and the row is
        /// chosen by poID only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateProcess(string processId, short percent, string step)
        {
            poUpdateQuery q = new poUpdateQuery("poProcesses");
            // The increment is written into the SQL text instead of being passed as a parameter;
            // for percent 10 this gives the expression poProcesses.poPerc+10.
            if (percent != 0) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poPerc", Reeb.SqlOM.SqlExpression.Raw(string.Format("poProcesses.poPerc+{0}", percent))));
            if (!string.IsNullOrEmpty(step)) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStep", q.ParameterValue(step)));
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Unlike UpdateProcess, this sets poPerc to percent outright, so a row at 30 given 10 ends
        /// at 10. Because 0 skips the term, poPerc cannot be reset to 0 here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendProcess(string processId, short percent, string step)
        {
            poUpdateQuery q = new poUpdateQuery("poProcesses");
            if (percent != 0) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poPerc", q.ParameterValue(percent)));
            if (!string.IsNullOrEmpty(step)) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStep", q.ParameterValue(step)));
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Increments poCurrentNo in SQL by current, the same way UpdateProcess does for percent:
        /// calls with 5 and then 3 move it from 0 to 8. A zero current or an empty step leaves that
        /// column unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateProcessCurrent(string processId, long current, string step)
        {
            poUpdateQuery q = new poUpdateQuery("poProcesses");
            if (current != 0) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poCurrentNo", Reeb.SqlOM.SqlExpression.Raw(string.Format("poProcesses.poCurrentNo+{0}", current))));
            if (!string.IsNullOrEmpty(step)) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStep", q.ParameterValue(step)));
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Clears the current user's rows whose status is not 0, which in this class means finished
        /// (1) or failed (2) rows. Rows still running and rows of other users stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteAll()
        {
            poDeleteQuery q = new poDeleteQuery("poProcesses");
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poUsrsID"), q.ParameterValue(AppContext.Info.UserID), Reeb.SqlOM.CompareOperator.Equal));
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poStatus"), q.ParameterValue(0), Reeb.SqlOM.CompareOperator.NotEqual));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Removes the row by id alone, whatever its status or owner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteProcess(string processId)
        {
            poDeleteQuery q = new poDeleteQuery("poProcesses");
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Returns the row's poData, which holds what PostData wrote or the serialized result or
        /// exception stored by FinishProcess or ExceptionProcess.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetData(string processId)
        {
            poSelectQuery q = new poSelectQuery("poProcesses");
            q.AddColumns(new string[] { "poData" });
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            return (byte[])AppContext.Db.SqlOmExecuteScalar(q);
        }


        /// <summary>
        /// Overwrites poData with the given bytes. A later FinishProcess with a non-null result, or
        /// any ExceptionProcess, replaces them again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PostData(string processId, byte[] data)
        {
            poUpdateQuery q = new poUpdateQuery("poProcesses");
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poData", q.ParameterValue(data)));
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Returns the poUsrsID written at start, passed through poSys.ConvertToStringOrNull.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetProcessUser(string processId)
        {
            poSelectQuery q = new poSelectQuery("poProcesses");
            q.AddColumns(new string[] { "poUsrsID" });
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            return poSys.ConvertToStringOrNull(AppContext.Db.SqlOmExecuteScalar(q));
        }

        /// <summary>
        /// Reads poStatus as a short; in this class 0 means running, 1 finished and 2 failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public short GetProcessStatus(string processId)
        {
            poSelectQuery q = new poSelectQuery("poProcesses");
            q.AddColumns(new string[] { "poStatus" });
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            return Convert.ToInt16(AppContext.Db.SqlOmExecuteScalar(q));
        }

        /// <summary>
        /// Returns step, current count, total and status together in one DataSet row, for polling
        /// by id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet GetProcessState(string processId)
        {
            poSelectQuery q = new poSelectQuery("poProcesses");
            // Only this reader asks for uncommitted reads; the other select methods keep the
            // query's default.
            q.ReadUncommitted = true;
            q.AddColumns(new string[] { "poStep", "poCurrentNo", "poTotalNo", "poStatus" });
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            return AppContext.Db.SqlOmExecuteResultSet(q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetProcessAsyncHandle(string processId)
        {
            poSelectQuery q = new poSelectQuery("poProcesses");
            q.AddColumns(new string[] { "poAsyncHandle" });
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            return poSys.ConvertToStringOrNull(AppContext.Db.SqlOmExecuteScalar(q));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RunningProcess(string kind) => RunningProcess(kind, null);
        /// <summary>
        /// Finds the id of a row of this kind that is still at status 0, optionally at exactly the
        /// given step; an empty step drops that filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RunningProcess(string kind, string step)
        {
            poSelectQuery q = new poSelectQuery("poProcesses");
            q.AddColumns(new string[] { "poID" });
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poKind"), q.ParameterValue(kind), Reeb.SqlOM.CompareOperator.Equal));
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poStatus"), q.ParameterValue(0), Reeb.SqlOM.CompareOperator.Equal));
            if (!string.IsNullOrEmpty(step))
                q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poStep"), q.ParameterValue(step), Reeb.SqlOM.CompareOperator.Equal));
            // No ordering is added, so when several rows match, this query does not fix which id
            // comes back.
            return poSys.ConvertToStringOrNull(AppContext.Db.SqlOmExecuteScalar(q));
        }

        /// <summary>
        /// Returns true only while a row with this id exists at status 0; a finished, failed,
        /// deleted or unknown id gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RunningProcessCheck(string processId)
        {
            poSelectQuery q = new poSelectQuery("poProcesses");
            q.AddColumns(new string[] { "poID" });
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poStatus"), q.ParameterValue(0), Reeb.SqlOM.CompareOperator.Equal));
            bool found = false;
            // The DataSet is disposed as soon as the row count of its first table has been read.
            using (DataSet ds = AppContext.Db.SqlOmExecuteResultSet(q))
                found = ds.Tables[0].Rows.Count > 0;
            return found;
        }

        /// <summary>
        /// Marks the row finished by setting status 1, poPerc to 100, poEnd to now and poStep to
        /// NULL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FinishProcess(string processId, object result)
        {
            poUpdateQuery q = new poUpdateQuery("poProcesses");
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStatus", q.ParameterValue(1)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poPerc", q.ParameterValue(100)));
            // Copies poTotalNo into poCurrentNo within the row, so a count-based process with
            // total 50 reads 50 of 50; for percent-only rows both values stay 0.
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poCurrentNo", Reeb.SqlOM.SqlExpression.Field("poTotalNo")));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poEnd", q.ParameterValue(DateTime.Now)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStep", Reeb.SqlOM.SqlExpression.Null()));
            // The result is serialized into poData only when it is not null; a null result leaves
            // any bytes posted earlier in place.
            if (!poSys.IsNull(result)) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poData", q.ParameterValue(poSys.Serialize(result, true))));
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Marks the row failed with status 2, stamps poEnd, clears poStep and stores the exception
        /// in poData, leaving poPerc and poCurrentNo where they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExceptionProcess(string processId, Exception exception)
        {
            poUpdateQuery q = new poUpdateQuery("poProcesses");
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStatus", q.ParameterValue(2)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poEnd", q.ParameterValue(DateTime.Now)));
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStep", Reeb.SqlOM.SqlExpression.Null()));
            // An exception that poSys reports as not serializable is replaced by a plain Exception
            // carrying only the message of its innermost InnerException. For A wrapping B wrapping
            // C, C's message is stored, and the types and stack traces are dropped.
            if (!poSys.ExceptionIsSerializable(exception))
            {
                Exception ex = exception;
                while (ex != null)
                {
                    if (ex.InnerException == null) break;
                    ex = ex.InnerException;
                }
                q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poData", q.ParameterValue(poSys.Serialize(new Exception(ex.Message), true))));
            }
            else
                q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poData", q.ParameterValue(poSys.Serialize(exception, true))));

            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Sets poTotalNo to total, replacing the value written at start rather than adding to it;
        /// poCurrentNo is left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendProcessTotal(string processId, long total)
        {
            poUpdateQuery q = new poUpdateQuery("poProcesses");
            q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poTotalNo", q.ParameterValue(total)));
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// Sets poPerc and poCurrentNo to the given values outright, not as increments the way
        /// UpdateProcessCurrent does. A zero percent, a zero current or an empty step each leave
        /// their column untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendProcessWithTotal(string processId, short percent, string step, long current)
        {
            poUpdateQuery q = new poUpdateQuery("poProcesses");
            if (percent != 0) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poPerc", q.ParameterValue(percent)));
            if (!string.IsNullOrEmpty(step)) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poStep", q.ParameterValue(step)));
            if (current != 0) q.Terms.Add(new Reeb.SqlOM.UpdateTerm("poCurrentNo", q.ParameterValue(current)));
            q.WhereClause.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(q);
        }

        /// <summary>
        /// The outputs are zeroed first, so an id with no row yields 0 and 0; otherwise both values
        /// come from the first row returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetProcessWithTotal(string processId, out long current, out long total)
        {
            current = 0;
            total = 0;
            poSelectQuery q = new poSelectQuery("poProcesses");
            q.AddColumns(new string[] { "poCurrentNo", "poTotalNo" });
            q.WherePhrase.Terms.Add(Reeb.SqlOM.WhereTerm.CreateCompare(Reeb.SqlOM.SqlExpression.Field("poID"), q.ParameterValue(processId), Reeb.SqlOM.CompareOperator.Equal));
            using (DataTable table = AppContext.Db.SqlOmExecuteResultSet(q).Tables[0])
            {
                if (table.Rows.Count > 0)
                {
                    current = Convert.ToInt64(table.Rows[0]["poCurrentNo"]);
                    total = Convert.ToInt64(table.Rows[0]["poTotalNo"]);
                }
            }
        }

        /// <summary>
        /// Only subclasses construct this class, and AppContext stays null until Init is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected poProcessesStorageBase()
        {
        }
    }
}
