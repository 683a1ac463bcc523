/*
 * Tracks processes as rows of the poProcessLocks table, built as SqlOM queries and run on the
 * database of the context passed to Init. StartProcess first expires overdue status-2 rows and
 * refuses a second status-2 row of the same kind. It then inserts a row and returns its
 * poProcessID. The caller passes that ID to UpdateProcess, AppendProcess or UpdateProcessCurrent,
 * and finally to FinishProcess, ExceptionProcess or CloseProcess; each rewrites the row matched by
 * poProcessID. Rows from ProcessPermanentLock carry status -1 and timeout -1, so expiry leaves
 * them alone.
 */
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Reeb.SqlOM;
using System;
using System.Collections.Generic;
using System.Data;

namespace ProcessLocking
{
    internal abstract class ProcessLocksBase : IpoProcessLocks, IpoAppContextInit
    {
        /// <summary>
        /// Subclasses decide how the list is fetched; the ones shown route the call through
        /// AppContext instead of querying the table here.
        /// </summary>
        public abstract List<poProcessLocksItem> GetItems();

        /// <summary>
        /// Init must run before any other member, because every query reads AppContext.Db or
        /// AppContext.Info and this is the only place the private setter is used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void IpoAppContextInit.Init(IpoAppContext a) { AppContext = a; }

        public IpoAppContext AppContext { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private set; }
        /// <summary>
        /// Returns the new row's poProcessID (subPID), not its poID; that value is the key the
        /// update, finish and delete methods filter on. Throws when a status-2 row of the same
        /// poKind survives the expiry step.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string StartProcess(string processKind, short timeoutInMinutes, string description, short initPerc)
        {
            try
            {
                // Runs before the check so that a lapsed row no longer blocks it. For example,
                // with timeout 30 and last update 10:00 UTC, at 10:31 the row moves to status 7
                // and a new process of that kind may start.
                CloseOldProcesses();

                if (ProcessIsRunning(processKind))
                    throw new Exception("Process already running");

                // One timestamp fills poStart, poEnd and poLastUpdate so they match exactly.
                // poLastUpdate plus poTimeout minutes is what CloseOldProcesses compares with the
                // clock.
                DateTime date = DateTime.UtcNow;
                string pID = poSys.SequentialGuid();
                string subPID = poSys.SequentialGuid();
                poInsertQuery query = new poInsertQuery("poProcessLocks");
                query.Terms.Add(new UpdateTerm("poID", query.ParameterValue(pID)));
                query.Terms.Add(new UpdateTerm("poProcessID", query.ParameterValue(subPID)));
                query.Terms.Add(new UpdateTerm("poUserID", query.ParameterValue(AppContext.Info.UserID)));
                query.Terms.Add(new UpdateTerm("poDescription", query.ParameterValue(description)));
                query.Terms.Add(new UpdateTerm("poTimeout", query.ParameterValue((object)timeoutInMinutes)));
                query.Terms.Add(new UpdateTerm("poStart", query.ParameterValue((object)date)));
                query.Terms.Add(new UpdateTerm("poEnd", query.ParameterValue((object)date)));
                query.Terms.Add(new UpdateTerm("poLastUpdate", query.ParameterValue((object)date)));
                query.Terms.Add(new UpdateTerm("poKind", query.ParameterValue(processKind)));
                // Status 2 is the value that ProcessIsRunning, RunningProcess and
                // CloseOldProcesses select on.
                query.Terms.Add(new UpdateTerm("poStatus", query.ParameterValue((object)2)));
                query.Terms.Add(new UpdateTerm("poPerc", query.ParameterValue((object)0)));

                AppContext.Db.SqlOmExecuteNonQuery(query);
                return subPID;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Unlike StartProcess, the caller's pID goes into poProcessID and the fresh GUID into
        /// poID, so PermanentLockExists and ProcessUnlockPermanent find the row by the caller's
        /// value. A repeat call with the same pID inserts nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ProcessPermanentLock(string pID, string processKind, string description)
        {
            try
            {
                if (PermanentLockExists(pID))
                    return;

                DateTime date = DateTime.UtcNow;
                string subPID = poSys.SequentialGuid();
                poInsertQuery query = new poInsertQuery("poProcessLocks");
                query.Terms.Add(new UpdateTerm("poID", query.ParameterValue(subPID)));
                query.Terms.Add(new UpdateTerm("poProcessID", query.ParameterValue(pID)));
                query.Terms.Add(new UpdateTerm("poUserID", query.ParameterValue(AppContext.Info.UserID)));
                query.Terms.Add(new UpdateTerm("poDescription", query.ParameterValue(description)));
                // Timeout -1 and status -1 keep this row out of CloseOldProcesses and
                // ProcessIsRunning, which look only at status 2.
                query.Terms.Add(new UpdateTerm("poTimeout", query.ParameterValue((object)(-1))));
                query.Terms.Add(new UpdateTerm("poStart", query.ParameterValue((object)date)));
                query.Terms.Add(new UpdateTerm("poEnd", query.ParameterValue((object)date)));
                query.Terms.Add(new UpdateTerm("poLastUpdate", query.ParameterValue((object)date)));
                query.Terms.Add(new UpdateTerm("poKind", query.ParameterValue(processKind)));
                query.Terms.Add(new UpdateTerm("poStatus", query.ParameterValue((object)(-1))));
                query.Terms.Add(new UpdateTerm("poPerc", query.ParameterValue((object)0)));

                AppContext.Db.SqlOmExecuteNonQuery(query);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The argument is compared with poProcessID, not poKind, and only status -1 rows count. A
        /// null or empty scalar result means no lock.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool PermanentLockExists(string processKind)
        {
            poSelectQuery query = new poSelectQuery("poProcessLocks");
            query.AddColumns("poProcessID");
            query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(processKind), CompareOperator.Equal));
            query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poStatus"), query.ParameterValue((object)(-1)), CompareOperator.Equal));
            return !string.IsNullOrEmpty(AppContext.Db.SqlOmExecuteScalar<string>(query));
        }

        /// <summary>
        /// Removes only the status -1 row whose poProcessID equals the argument; any other rows
        /// with that ID stay.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ProcessUnlockPermanent(string processKind)
        {
            try
            {
                poDeleteQuery query = new poDeleteQuery("poProcessLocks");
                query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(processKind), CompareOperator.Equal));
                query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poStatus"), query.ParameterValue((object)(-1)), CompareOperator.Equal));

                AppContext.Db.SqlOmExecuteNonQuery(query);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sets status 7 on each status-2 row whose last update plus its timeout in minutes is
        /// earlier than the current UTC time. Rows of all users and kinds are affected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CloseOldProcesses()
        {
            poUpdateQuery query = new poUpdateQuery("poProcessLocks");
            query.Terms.Add(new UpdateTerm("poStatus", query.ParameterValue((object)7)));
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poStatus"), query.ParameterValue((object)2), CompareOperator.Equal));
            // The date arithmetic is raw SQL per database. MsSQL and Firebird use DATEADD. Oracle
            // adds POTIMEOUT times one minute, written as a day fraction (1/24/60), to the stored
            // date.
            switch (AppContext.Db.DbType)
            {
                case poDbType.MsSQL:
                case poDbType.Firebird:
                    query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Raw("DATEADD(MINUTE, POTIMEOUT, POLASTUPDATE)"), query.ParameterValue((object)DateTime.UtcNow), CompareOperator.Less));
                    break;
                case poDbType.Oracle:
                    query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Raw("(POLASTUPDATE + (POTIMEOUT * (1/24/60)))"), query.ParameterValue((object)DateTime.UtcNow), CompareOperator.Less));
                    break;
            }

            AppContext.Db.SqlOmExecuteNonQuery(query);
        }

        /// <summary>
        /// Does not expire rows itself, so an overdue status-2 row still counts until
        /// CloseOldProcesses runs, as StartProcess does first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ProcessIsRunning(string processKind)
        {
            poSelectQuery query = new poSelectQuery("poProcessLocks");
            query.AddColumns("poProcessID");
            query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poKind"), query.ParameterValue(processKind), CompareOperator.Equal));
            query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poStatus"), query.ParameterValue((object)2), CompareOperator.Equal));
            return !string.IsNullOrEmpty(AppContext.Db.SqlOmExecuteScalar<string>(query));
        }

        /// <summary>
        /// Increments rather than sets: perc is added to the stored poPerc inside the SQL, so
        /// stored 40 and perc 15 give 55. A zero perc or an empty step leaves that column alone.
        /// poLastUpdate is refreshed on every call, which postpones expiry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateProcess(string pID, short perc, string step)
        {
            poUpdateQuery query = new poUpdateQuery("poProcessLocks");
            if (perc != 0)
            {
                string percentageExpression = $"poProcessLocks.poPerc+{perc}";
                query.Terms.Add(new UpdateTerm("poPerc", SqlExpression.Raw(percentageExpression)));
            }
            if (!string.IsNullOrEmpty(step))
                query.Terms.Add(new UpdateTerm("poStep", query.ParameterValue(step)));

            query.Terms.Add(new UpdateTerm("poLastUpdate", query.ParameterValue((object)DateTime.UtcNow)));
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));

            AppContext.Db.SqlOmExecuteNonQuery(query);
        }

        /// <summary>
        /// Unlike UpdateProcess, poPerc is overwritten, so stored 40 and perc 15 give 15. Because a
        /// perc of 0 skips the column, this method cannot set poPerc back to zero. poLastUpdate is
        /// refreshed on every call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AppendProcess(string pID, short perc, string step)
        {
            poUpdateQuery query = new poUpdateQuery("poProcessLocks");
            if (perc != 0)
                query.Terms.Add(new UpdateTerm("poPerc", query.ParameterValue((object)perc)));
            if (!string.IsNullOrEmpty(step))
                query.Terms.Add(new UpdateTerm("poStep", query.ParameterValue(step)));

            query.Terms.Add(new UpdateTerm("poLastUpdate", query.ParameterValue((object)DateTime.UtcNow)));
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));

            AppContext.Db.SqlOmExecuteNonQuery(query);
        }

        /// <summary>
        /// Sets status 4 on the row keyed by pID and stamps poEndDate with the current UTC time;
        /// poPerc, poStep and poData keep their values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CloseProcess(string pID)
        {
            poUpdateQuery query = new poUpdateQuery("poProcessLocks");
            query.Terms.Add(new UpdateTerm("poStatus", query.ParameterValue((object)4)));
            query.Terms.Add(new UpdateTerm("poEndDate", query.ParameterValue((object)DateTime.UtcNow)));
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));

            AppContext.Db.SqlOmExecuteNonQuery(query);
        }

        /// <summary>
        /// Adds currentProcessedNo to the stored poCurrentNo in SQL, so 1200 plus 300 gives 1500.
        /// Zero skips that column, and poLastUpdate is refreshed either way so the row does not
        /// expire.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateProcessCurrent(string pID, long currentProcessedNo, string step)
        {
            poUpdateQuery query = new poUpdateQuery("poProcessLocks");

            if (currentProcessedNo != 0)
            {
                string currentNoExpression = $"poProcessLocks.poCurrentNo+{currentProcessedNo}";
                query.Terms.Add(new UpdateTerm("poCurrentNo", SqlExpression.Raw(currentNoExpression)));
            }
            if (!string.IsNullOrEmpty(step))
                query.Terms.Add(new UpdateTerm("poStep", query.ParameterValue(step)));

            query.Terms.Add(new UpdateTerm("poLastUpdate", query.ParameterValue((object)DateTime.UtcNow)));
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));

            AppContext.Db.SqlOmExecuteNonQuery(query);
        }

        /// <summary>
        /// Deletes the current user's rows whose status is anything but 2. That includes rows left
        /// by FinishProcess, ExceptionProcess, CloseProcess, expiry and ProcessPermanentLock;
        /// running rows and other users' rows remain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteAll()
        {
            poDeleteQuery query = new poDeleteQuery("poProcessLocks");
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poUserID"), query.ParameterValue(AppContext.Info.UserID), CompareOperator.Equal));
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poStatus"), query.ParameterValue((object)2), CompareOperator.NotEqual));
            AppContext.Db.SqlOmExecuteNonQuery(query);
        }

        /// <summary>
        /// Deletes every row whose poProcessID equals pID, whatever its status or user, so a
        /// permanent lock keyed by the same value is removed too.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteProcess(string pID)
        {
            poDeleteQuery query = new poDeleteQuery("poProcessLocks");
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(query);
        }

        /// <summary>
        /// Returns poData as written by FinishProcess or ExceptionProcess through poSys.Serialize;
        /// turning the bytes back into an object is left to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetData(string pID)
        {
            poSelectQuery query = new poSelectQuery("poProcessLocks");
            query.AddColumns("poData");
            query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));
            return (byte[])AppContext.Db.SqlOmExecuteScalar(query);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetProcessUser(string pID)
        {
            poSelectQuery query = new poSelectQuery("poProcessLocks");
            query.AddColumns("poUserID");
            query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));
            return poSys.ConvertToStringOrNull(AppContext.Db.SqlOmExecuteScalar(query));
        }

        /// <summary>
        /// Uses the same filter as ProcessIsRunning but returns the matching poProcessID, which can
        /// then be passed to the update and finish methods.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string RunningProcess(string processKind)
        {
            poSelectQuery query = new poSelectQuery("poProcessLocks");
            query.AddColumns("poProcessID");
            query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poKind"), query.ParameterValue(processKind), CompareOperator.Equal));
            query.WherePhrase.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poStatus"), query.ParameterValue((object)2), CompareOperator.Equal));
            return poSys.ConvertToStringOrNull(AppContext.Db.SqlOmExecuteScalar(query));
        }

        /// <summary>
        /// Sets status 6 and poPerc 100, stamps poEnd and clears poStep. o is serialized into
        /// poData only when poSys.IsNull reports it present; otherwise any earlier poData stays.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FinishProcess(string pID, object o)
        {
            poUpdateQuery query = new poUpdateQuery("poProcessLocks");
            query.Terms.Add(new UpdateTerm("poStatus", query.ParameterValue((object)6)));
            query.Terms.Add(new UpdateTerm("poPerc", query.ParameterValue((object)100)));
            query.Terms.Add(new UpdateTerm("poEnd", query.ParameterValue((object)DateTime.UtcNow)));
            query.Terms.Add(new UpdateTerm("poStep", SqlExpression.Null()));
            if (!poSys.IsNull(o))
                query.Terms.Add(new UpdateTerm("poData", query.ParameterValue(poSys.Serialize(o, true))));
            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(query);
        }
        /// <summary>
        /// Sets status 5, stamps poEnd, clears poStep and serializes the exception into poData for
        /// GetData to return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExceptionProcess(string pID, Exception e)
        {
            poUpdateQuery query = new poUpdateQuery("poProcessLocks");
            query.Terms.Add(new UpdateTerm("poStatus", query.ParameterValue((object)5)));
            query.Terms.Add(new UpdateTerm("poEnd", query.ParameterValue((object)DateTime.UtcNow)));
            query.Terms.Add(new UpdateTerm("poStep", SqlExpression.Null()));
            // When poSys.ExceptionIsSerializable rejects e, the chain is walked to its innermost
            // exception and only that message is kept in a plain Exception. For example,
            // Outer(Middle(Root)) stores new Exception(Root.Message), so the outer messages and
            // stack traces are dropped.
            if (!poSys.ExceptionIsSerializable(e))
            {
                while (e != null)
                {
                    if (e.InnerException == null)
                        break;

                    e = e.InnerException;
                }

                Exception ex = new Exception(e.Message);
                query.Terms.Add(new UpdateTerm("poData", query.ParameterValue(poSys.Serialize(ex, true))));
            }
            else
                query.Terms.Add(new UpdateTerm("poData", query.ParameterValue(poSys.Serialize(e, true))));

            query.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poProcessID"), query.ParameterValue(pID), CompareOperator.Equal));
            AppContext.Db.SqlOmExecuteNonQuery(query);
        }
    }
}
