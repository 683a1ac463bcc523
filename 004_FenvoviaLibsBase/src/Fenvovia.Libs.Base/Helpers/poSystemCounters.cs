/*
 * Collects per-session and per-call profiling data in memory and writes it to a profiler SQL
 * Server database from a background thread. Public hooks (KeepAliveSession, CreateServerCall, the
 * InvokeMethod family and the Dispose methods) update the Sessions and Calls dictionaries under
 * their own locks and push work items into three concurrent queues. A single low-priority worker
 * thread takes at most one item from each queue per pass and writes it through a connection made
 * by CreateDb. Session snapshots rebuild this server's rows in posessions, login/update/logout
 * events go to posessionshistory, and call records are upserted into pocalls. ProfilerLevel gates
 * everything: below 1 nothing is recorded, call rows need 2 or more, and a worker error drops it
 * to 0 for at least five minutes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Config;
using Reeb.SqlOM;
using Fenvovia.Libs.Base.SqlOM;

namespace Fenvovia.Libs.Base.Helpers
{
    public partial class poSystemCounters
    {
        /// <summary>
        /// Open server calls keyed by PerformanceCounterID, guarded by CallsSync. CreateServerCall
        /// adds entries, DisposeServerCall removes them, and entries with no activity for two hours
        /// are dropped.
        /// </summary>
        private SortedDictionary<string, CallInfo> Calls;
        private object CallsSync;
        private DateTime LastCallsCleanupTime;
        private DateTime LastCallsStatisticsCleanupTime;
        /// <summary>
        /// Minutes between pocalls purges, 20 to 29, drawn once per instance.
        /// </summary>
        private int CallsStatisticsCleanupRandomOffset;

        /// <summary>
        /// Live sessions keyed by session ID, guarded by SessionsSync. Snapshots copy the values
        /// into an array while the lock is held, so the worker never enumerates the dictionary
        /// itself.
        /// </summary>
        private SortedDictionary<string, SessionInfo> Sessions;
        private object SessionsSync;
        private DateTime LastSessionsCleanupTime;
        /// <summary>
        /// Timer for the worker-side stale-session sweep in DoSessionsCleanup, separate from
        /// LastSessionsCleanupTime used by KeepAliveSession.
        /// </summary>
        private DateTime LastUserCleanupTime;
        /// <summary>
        /// Time of the last queued snapshot; RefreshSession compares it with ProfilerInterval
        /// seconds to throttle snapshots.
        /// </summary>
        private DateTime LastSessionsRefreshTime;

        /// <summary>
        /// volatile because the worker thread sets it to 0 on errors and later restores it, while
        /// request threads read it in every hook. 0 disables recording, 1 records sessions, and 2
        /// or more also records calls.
        /// </summary>
        private volatile int ProfilerLevel;
        /// <summary>
        /// When the last worker error happened; the worker reloads ProfilerLevel from config only
        /// after more than five minutes have passed since then.
        /// </summary>
        private DateTime LastErrorUtc;

        /// <summary>
        /// Producer/consumer queues: request threads enqueue and only the worker thread dequeues.
        /// Each user entry pairs an action string (Login, Update or Logout) with the session.
        /// </summary>
        private ConcurrentQueue<CallInfo> workerCallsQueue;
        private ConcurrentQueue<SessionInfo[]> workerSessionsQueue;
        private ConcurrentQueue<Tuple<string, SessionInfo>> workerUsersQueue;

        /// <summary>
        /// History purge timer and its 20 to 29 minute interval, used only by DoUsersWork.
        /// </summary>
        private DateTime LoginHistoryCleanupTime;
        private int LoginHistoryCleanupRandomOffset;

        private Thread workerThread;
        /// <summary>
        /// Cached reflection handle for the factory's CreateDb, resolved on first use by the worker
        /// thread.
        /// </summary>
        private MethodInfo CreateDbMI;

        /// <summary>
        /// Set once by the static constructor; the instance constructor is private.
        /// </summary>
        public static poSystemCounters Instance { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static poSystemCounters()
        {
            Instance = new poSystemCounters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private poSystemCounters()
        {
            Calls = new SortedDictionary<string, CallInfo>();
            CallsSync = new object();
            // Starting five days back makes the first timed cleanup in each path fire on its first
            // check.
            LastCallsCleanupTime = DateTime.UtcNow.AddDays(-5);
            LastCallsStatisticsCleanupTime = DateTime.UtcNow.AddDays(-5);
            // Random.Next(0, 10) yields 0 to 9, so the interval is 20 to 29 minutes. Each instance
            // draws its own value, so intervals are spread over that range rather than shared.
            CallsStatisticsCleanupRandomOffset = 20 + new Random().Next(0, 10);

            Sessions = new SortedDictionary<string, SessionInfo>();
            SessionsSync = new object();
            LastSessionsCleanupTime = DateTime.UtcNow.AddDays(-5);
            LastUserCleanupTime = DateTime.UtcNow.AddDays(-5);
            LastSessionsRefreshTime = DateTime.UtcNow.AddDays(-5);
            LastErrorUtc = DateTime.UtcNow;

            workerCallsQueue = new ConcurrentQueue<CallInfo>();
            workerSessionsQueue = new ConcurrentQueue<SessionInfo[]>();
            workerUsersQueue = new ConcurrentQueue<Tuple<string, SessionInfo>>();

            LoginHistoryCleanupTime = DateTime.UtcNow.AddDays(-5);
            LoginHistoryCleanupRandomOffset = 20 + new Random().Next(0, 10);

            // When profiling is off in config (level 0 or less, or an interval under 10 seconds),
            // no worker thread starts and ProfilerLevel stays 0. Only the worker ever changes it,
            // so every public hook then returns at once for the life of the process.
            if (poSystemConfig.Instance.ProfilerLevel <= 0)
                return;

            if (poSystemConfig.Instance.ProfilerInterval < 10)
                return;

            ProfilerLevel = poSystemConfig.Instance.ProfilerLevel;

            // IsBackground lets the process exit while this endless loop is still running.
            workerThread = new Thread(new ThreadStart(DoWorkerThread));
            workerThread.Priority = ThreadPriority.Lowest;
            workerThread.IsBackground = true;
            workerThread.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoWorkerThread()
        {
            while (true)
            {
                Thread.Sleep(1);

                try
                {
                    // After an error the level is 0 and the hooks stop recording. Once more than
                    // five minutes have passed since LastErrorUtc, the configured level is
                    // restored; for example, an error at 10:00 keeps recording off until the first
                    // pass after 10:05.
                    if (ProfilerLevel <= 0)
                    {
                        if (DateTime.UtcNow - LastErrorUtc > TimeSpan.FromMinutes(5))
                        {
                            ProfilerLevel = poSystemConfig.Instance.ProfilerLevel;
                        }
                    }

                    // Runs before the connection is opened, so the sweep still happens when the
                    // database cannot be reached, and its snapshot waits in the queue.
                    DoSessionsCleanup();


                    using (IpoDb db = CreateDb())
                    {
                        DoCallsWork(db);
                        DoUsersWork(db);
                        DoSessionsWork(db);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including one in CreateDb, switches recording off and stamps
                    // the time. Each pass calls CreateDb again, so while the database stays
                    // unreachable, LastErrorUtc keeps moving forward and recording stays off.
                    ProfilerLevel = 0;
                    LastErrorUtc = DateTime.UtcNow;
                    poSys.SilentException(ex);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoSessionsCleanup()
        {
            SessionInfo[] workerSessions = null;

            bool hasChanges = false;
            lock (SessionsSync)
            {
                if (DateTime.UtcNow - LastUserCleanupTime > TimeSpan.FromMinutes(5))
                {
                    LastUserCleanupTime = DateTime.UtcNow;
                    // ToArray runs before the removals because the dictionary cannot change while
                    // it is being enumerated. A session whose LastCall is null gives a null
                    // difference, so the comparison is false and the session is kept.
                    foreach (SessionInfo item in Sessions.Values.ToArray().Where(p => (DateTime.UtcNow - p.LastCall) > TimeSpan.FromMinutes(10)).ToArray())
                    {
                        Sessions.Remove(item.Info.ID);
                        hasChanges = true;
                    }
                }

                if (hasChanges)
                {
                    LastSessionsRefreshTime = DateTime.UtcNow;
                    workerSessions = Sessions.Values.ToArray();
                }
            }

            // Enqueued after the lock is released; the array itself was built while the lock was
            // held.
            if (workerSessions != null)
                workerSessionsQueue.Enqueue(workerSessions);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoUsersWork(IpoDb db)
        {
            Tuple<string, SessionInfo> nextUserItem;
            if (!workerUsersQueue.TryDequeue(out nextUserItem))
                return;

            if (!AllowMin1)
            {
                return;
            }
            
            switch (nextUserItem.Item1)
            {
                case "Login":
                    
                    {
                        // Only non-null values become columns; omitted columns are left to
                        // whatever the table supplies for them.
                        poInsertQuery insertQuery = new poInsertQuery("posessionshistory");
                        
                        if (!poSys.IsNull(nextUserItem.Item2.Info.UserID))
                            insertQuery.Terms.Add(new UpdateTerm("pouserid", insertQuery.ParameterValue(nextUserItem.Item2.Info.UserID)));

                        if (!poSys.IsNull(nextUserItem.Item2.Info.Username))
                            insertQuery.Terms.Add(new UpdateTerm("pousername", insertQuery.ParameterValue(nextUserItem.Item2.Info.Username)));

                        if (!poSys.IsNull(nextUserItem.Item2.GetCallsCount()))
                            insertQuery.Terms.Add(new UpdateTerm("pocallscount", insertQuery.ParameterValue(nextUserItem.Item2.GetCallsCount())));

                        if (!poSys.IsNull(nextUserItem.Item2.Info.SerialNumber))
                            insertQuery.Terms.Add(new UpdateTerm("poserialnumber", insertQuery.ParameterValue(nextUserItem.Item2.Info.SerialNumber)));

                        if (!poSys.IsNull(nextUserItem.Item2.Info.ApplicationName))
                            insertQuery.Terms.Add(new UpdateTerm("poapplicationname", insertQuery.ParameterValue(nextUserItem.Item2.Info.ApplicationName)));

                        if (!poSys.IsNull(nextUserItem.Item2.Info.UICulture))
                            insertQuery.Terms.Add(new UpdateTerm("pouiculture", insertQuery.ParameterValue(nextUserItem.Item2.Info.UICulture)));

                        if (!poSys.IsNull(nextUserItem.Item2.Info.Culture))
                            insertQuery.Terms.Add(new UpdateTerm("poculture", insertQuery.ParameterValue(nextUserItem.Item2.Info.Culture)));

                        if (!poSys.IsNull(nextUserItem.Item2.Info.DatabaseAlias))
                            insertQuery.Terms.Add(new UpdateTerm("podatabasealias", insertQuery.ParameterValue(nextUserItem.Item2.Info.DatabaseAlias)));

                        if (!poSys.IsNull(nextUserItem.Item2.Info.StationName))
                            insertQuery.Terms.Add(new UpdateTerm("postationname", insertQuery.ParameterValue(nextUserItem.Item2.Info.ClientMachineName)));

                        if (!poSys.IsNull(nextUserItem.Item2.GetClientIpNum()))
                            insertQuery.Terms.Add(new UpdateTerm("poclientip", insertQuery.ParameterValue(nextUserItem.Item2.GetClientIpNum())));

                        // pokind 0 marks an open session, and Logout later sets it to 1.
                        // poappserver is the domain and machine name joined by a dot, such as
                        // DOMAIN.HOST.
                        insertQuery.Terms.Add(new UpdateTerm("pokind", insertQuery.ParameterValue(0)));
                        insertQuery.Terms.Add(new UpdateTerm("posessionid", insertQuery.ParameterValue(nextUserItem.Item2.Info.ID)));
                        insertQuery.Terms.Add(new UpdateTerm("poappserver", insertQuery.ParameterValue(Environment.UserDomainName + "." + Environment.MachineName)));
                        insertQuery.Terms.Add(new UpdateTerm("poconnecttime", insertQuery.ParameterValue(nextUserItem.Item2.Info.Created.ToUniversalTime())));
                        // LastCall.Value relies on KeepAliveSession setting the last call before
                        // it queues Login.
                        insertQuery.Terms.Add(new UpdateTerm("polastcalltime", insertQuery.ParameterValue(nextUserItem.Item2.LastCall.Value.ToUniversalTime())));
                        insertQuery.Terms.Add(new UpdateTerm("poconstarttime", insertQuery.ParameterValue(DateTime.UtcNow)));

                        // Rendered first, so the insert SQL and its arguments are complete before
                        // the text is wrapped.
                        string sql = db.SqlOmRender.RenderInsert(insertQuery);

                        insertQuery.Args.Insert(0, new poDbCommandArg("@sessionid", nextUserItem.Item2.Info.ID));// clone parameter for repeated result request

                        // Wrapping the insert in IF NOT EXISTS on @sessionid keeps one history row
                        // per session ID; a second Login for the same ID inserts nothing.
                        sql = @"
                            BEGIN
                               IF NOT EXISTS (select * from posessionshistory with (nolock) where posessionid=@sessionid)
                               BEGIN
                            " + sql + @"
                               END
                            END
                            ";
                        
                        db.ExecuteNonQuery(sql, insertQuery.Args);
                        
                        break;
                    }

                case "Update":
                    {
                        // Unlike the Login insert, UserID and Username are set without the null
                        // check; SerialNumber is written only when present.
                        poUpdateQuery updateQuery = new poUpdateQuery("posessionshistory");
                        updateQuery.Terms.Add(new UpdateTerm("pousername", updateQuery.ParameterValue(nextUserItem.Item2.Info.Username)));
                        updateQuery.Terms.Add(new UpdateTerm("pouserid", updateQuery.ParameterValue(nextUserItem.Item2.Info.UserID)));
                        if (!poSys.IsNull(nextUserItem.Item2.Info.SerialNumber))
                            updateQuery.Terms.Add(new UpdateTerm("poserialnumber", updateQuery.ParameterValue(nextUserItem.Item2.Info.SerialNumber)));
                        updateQuery.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("posessionid"), updateQuery.ParameterValue(nextUserItem.Item2.Info.ID), CompareOperator.Equal));
                        db.SqlOmExecuteNonQuery(updateQuery);
                        break;
                    }

                case "Logout":
                {
                    // Sets pokind to 1 and stamps the end time on every history row with this
                    // session ID.
                    poUpdateQuery updateQuery = new poUpdateQuery("posessionshistory");
                    updateQuery.Terms.Add(new UpdateTerm("pokind", updateQuery.ParameterValue(1)));
                    updateQuery.Terms.Add(new UpdateTerm("poconendtime", updateQuery.ParameterValue(DateTime.UtcNow)));
                    updateQuery.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("posessionid"), updateQuery.ParameterValue(nextUserItem.Item2.Info.ID), CompareOperator.Equal));
                    db.SqlOmExecuteNonQuery(updateQuery);
                    break;
                }
            }

            // Purges posessionshistory at most every 20 to 29 minutes, and only on passes that
            // handled a user event while recording was on. It keeps the newest 1,000,000 rows by
            // poid and deletes the rest. Its errors are logged without turning recording off.
            if (DateTime.UtcNow - LoginHistoryCleanupTime > TimeSpan.FromMinutes(LoginHistoryCleanupRandomOffset))
            {
                LoginHistoryCleanupTime = DateTime.UtcNow;
                try
                {
                    db.ExecuteNonQuery(@"
                                            delete posessionshistory
                                            from posessionshistory 
                                            where poid not in ( select top 1000000 poid from posessionshistory with (nolock) order by poid desc)
                                         ", new poDbCommandArgs());
                }
                catch (Exception ex)
                {
                    poSys.SilentException(ex);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoSessionsWork(IpoDb db)
        {
            SessionInfo[] workerSessions;
            if (!workerSessionsQueue.TryDequeue(out workerSessions))
                return;

            if (!AllowMin1)
            {
                return;
            }

            poDeleteQuery delQuery = new poDeleteQuery("posessions");
            // The delete is scoped to poappserver, so rows carrying another server name are
            // untouched.
            delQuery.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("poappserver"), delQuery.ParameterValue(Environment.UserDomainName + "." + Environment.MachineName), CompareOperator.Equal));
            db.SqlOmExecuteNonQuery(delQuery);

            foreach (SessionInfo sess in workerSessions)
            {
                poInsertQuery insertQuery = new poInsertQuery("posessions");


                if (!poSys.IsNull(sess.Info.UserID))
                    insertQuery.Terms.Add(new UpdateTerm("pouserid", insertQuery.ParameterValue(sess.Info.UserID)));

                if (!poSys.IsNull(sess.Info.Username))
                    insertQuery.Terms.Add(new UpdateTerm("pousername", insertQuery.ParameterValue(sess.Info.Username)));

                if (!poSys.IsNull(sess.GetCallsCount()))
                    insertQuery.Terms.Add(new UpdateTerm("pocallscount", insertQuery.ParameterValue(sess.GetCallsCount())));

                if (!poSys.IsNull(sess.Info.SerialNumber))
                    insertQuery.Terms.Add(new UpdateTerm("poserialnumber", insertQuery.ParameterValue(sess.Info.SerialNumber)));

                if (!poSys.IsNull(sess.Info.ApplicationName))
                    insertQuery.Terms.Add(new UpdateTerm("poapplicationname", insertQuery.ParameterValue(sess.Info.ApplicationName)));

                if (!poSys.IsNull(sess.Info.UICulture))
                    insertQuery.Terms.Add(new UpdateTerm("pouiculture", insertQuery.ParameterValue(sess.Info.UICulture)));

                if (!poSys.IsNull(sess.Info.Culture))
                    insertQuery.Terms.Add(new UpdateTerm("poculture", insertQuery.ParameterValue(sess.Info.Culture)));

                if (!poSys.IsNull(sess.Info.DatabaseAlias))
                    insertQuery.Terms.Add(new UpdateTerm("podatabasealias", insertQuery.ParameterValue(sess.Info.DatabaseAlias)));

                if (!poSys.IsNull(sess.Info.StationName))
                    insertQuery.Terms.Add(new UpdateTerm("postationname", insertQuery.ParameterValue(sess.Info.ClientMachineName)));

                if (!poSys.IsNull(sess.GetClientIpNum()))
                    insertQuery.Terms.Add(new UpdateTerm("poclientip", insertQuery.ParameterValue(sess.GetClientIpNum())));


                insertQuery.Terms.Add(new UpdateTerm("pokind", insertQuery.ParameterValue(0)));
                insertQuery.Terms.Add(new UpdateTerm("poappserver", insertQuery.ParameterValue(Environment.UserDomainName + "." + Environment.MachineName)));
                insertQuery.Terms.Add(new UpdateTerm("poconnecttime", insertQuery.ParameterValue(sess.Info.Created.ToUniversalTime())));
                // LastCall.Value: sessions are added only in KeepAliveSession, which sets LastCall
                // under the same lock, so snapshot entries have it.
                insertQuery.Terms.Add(new UpdateTerm("polastcalltime", insertQuery.ParameterValue(sess.LastCall.Value.ToUniversalTime())));

                db.SqlOmExecuteNonQuery(insertQuery);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoCallsWork(IpoDb db)
        {
            CallInfo r;
            if (!workerCallsQueue.TryDequeue(out r))
                return;

            // The dequeued call is dropped, not requeued, when the level has fallen below 2 since
            // queuing, for example after an error set it to 0.
            if (ProfilerLevel <= 1)
            {
                return;
            }

            poUpdateQuery updateQuery = new poUpdateQuery("pocalls");

            if (!poSys.IsNull(r.Info.UserID))
                updateQuery.Terms.Add(new UpdateTerm("pouserid", updateQuery.ParameterValue(r.Info.UserID)));

            if (!poSys.IsNull(r.Info.Username))
                updateQuery.Terms.Add(new UpdateTerm("pousername", updateQuery.ParameterValue(r.Info.Username)));

            if (!poSys.IsNull(r.MethodName))
                updateQuery.Terms.Add(new UpdateTerm("pocallmethod", updateQuery.ParameterValue(r.MethodName)));

            if (!poSys.IsNull(r.MethodStartTime))
                updateQuery.Terms.Add(new UpdateTerm("pocallmethodTime", updateQuery.ParameterValue(r.MethodStartTime)));

            if (!poSys.IsNull(r.MethodSeconds))
                updateQuery.Terms.Add(new UpdateTerm("pocallmethodSecs", updateQuery.ParameterValue(r.MethodSeconds)));

            if (!poSys.IsNull(r.MethodArgs))
                updateQuery.Terms.Add(new UpdateTerm("pocallmethodArgs", updateQuery.ParameterValue(r.MethodArgs)));

            if (!poSys.IsNull(r.Info.SerialNumber))
                updateQuery.Terms.Add(new UpdateTerm("poserialnumber", updateQuery.ParameterValue(r.Info.SerialNumber)));

            if (!poSys.IsNull(r.Info.ApplicationName))
                updateQuery.Terms.Add(new UpdateTerm("poapplicationname", updateQuery.ParameterValue(r.Info.ApplicationName)));

            if (!poSys.IsNull(r.Info.UICulture))
                updateQuery.Terms.Add(new UpdateTerm("pouiculture", updateQuery.ParameterValue(r.Info.UICulture)));

            if (!poSys.IsNull(r.Info.Culture))
                updateQuery.Terms.Add(new UpdateTerm("poculture", updateQuery.ParameterValue(r.Info.Culture)));

            if (!poSys.IsNull(r.Info.DatabaseAlias))
                updateQuery.Terms.Add(new UpdateTerm("podatabasealias", updateQuery.ParameterValue(r.Info.DatabaseAlias)));

            if (!poSys.IsNull(r.Info.StationName))
                updateQuery.Terms.Add(new UpdateTerm("postationname", updateQuery.ParameterValue(r.Info.ClientMachineName)));

            updateQuery.WhereClause.Terms.Add(WhereTerm.CreateCompare(SqlExpression.Field("pocallid"), updateQuery.ParameterValue(r.ID), CompareOperator.Equal));
            // The affected-row count picks update or insert; 0 means no row for this call ID
            // exists yet.
            if ((short)db.SqlOmExecuteNonQuery(updateQuery) == 0)
            {
                poInsertQuery insertQuery = new poInsertQuery("pocalls");

                if (!poSys.IsNull(r.ID))
                    insertQuery.Terms.Add(new UpdateTerm("pocallid", insertQuery.ParameterValue(r.ID)));

                if (!poSys.IsNull(r.Info.UserID))
                    insertQuery.Terms.Add(new UpdateTerm("pouserid", insertQuery.ParameterValue(r.Info.UserID)));

                if (!poSys.IsNull(r.Info.Username))
                    insertQuery.Terms.Add(new UpdateTerm("pousername", insertQuery.ParameterValue(r.Info.Username)));

                if (!poSys.IsNull(r.MethodName))
                    insertQuery.Terms.Add(new UpdateTerm("pocallmethod", insertQuery.ParameterValue(r.MethodName)));

                if (!poSys.IsNull(r.MethodStartTime))
                    insertQuery.Terms.Add(new UpdateTerm("pocallmethodTime", insertQuery.ParameterValue(r.MethodStartTime)));

                if (!poSys.IsNull(r.MethodSeconds))
                    insertQuery.Terms.Add(new UpdateTerm("pocallmethodSecs", insertQuery.ParameterValue(r.MethodSeconds)));

                if (!poSys.IsNull(r.MethodArgs))
                    insertQuery.Terms.Add(new UpdateTerm("pocallmethodArgs", insertQuery.ParameterValue(r.MethodArgs)));

                if (!poSys.IsNull(r.Info.SerialNumber))
                    insertQuery.Terms.Add(new UpdateTerm("poserialnumber", insertQuery.ParameterValue(r.Info.SerialNumber)));

                if (!poSys.IsNull(r.Info.ApplicationName))
                    insertQuery.Terms.Add(new UpdateTerm("poapplicationname", insertQuery.ParameterValue(r.Info.ApplicationName)));

                if (!poSys.IsNull(r.Info.UICulture))
                    insertQuery.Terms.Add(new UpdateTerm("pouiculture", insertQuery.ParameterValue(r.Info.UICulture)));

                if (!poSys.IsNull(r.Info.Culture))
                    insertQuery.Terms.Add(new UpdateTerm("poculture", insertQuery.ParameterValue(r.Info.Culture)));

                if (!poSys.IsNull(r.Info.DatabaseAlias))
                    insertQuery.Terms.Add(new UpdateTerm("podatabasealias", insertQuery.ParameterValue(r.Info.DatabaseAlias)));

                if (!poSys.IsNull(r.Info.StationName))
                    insertQuery.Terms.Add(new UpdateTerm("postationname", insertQuery.ParameterValue(r.Info.ClientMachineName)));

                insertQuery.Terms.Add(new UpdateTerm("pokind", insertQuery.ParameterValue(0)));
                insertQuery.Terms.Add(new UpdateTerm("poappserver", insertQuery.ParameterValue(Environment.UserDomainName + "." + Environment.MachineName)));

                db.SqlOmExecuteNonQuery(insertQuery);

            }

            // Statistics purge, at most every 20 to 29 minutes and only on passes that handled a
            // call. First, the 10,000 slowest calls over one second get pokind 1. Then rows are
            // deleted unless they are among the newest 1,000,000 with pokind 0 or the newest
            // 10,000 with pokind 1. A slow call can therefore outlive the million-row window while
            // it stays among those marked rows.
            if (DateTime.UtcNow - LastCallsStatisticsCleanupTime > TimeSpan.FromMinutes(CallsStatisticsCleanupRandomOffset))
            {
                LastCallsStatisticsCleanupTime = DateTime.UtcNow;
                try
                {
                    db.ExecuteNonQuery(@"
                                            update pocalls set pokind = 1 
                                            from pocalls 
                                            where poid in (select top 10000 poid from pocalls with (nolock) where pocallmethodsecs>1 order by pocallmethodsecs desc, poid desc)
                                        ", new poDbCommandArgs());

                    db.ExecuteNonQuery(@"
                                            delete pocalls
                                            from pocalls 
                                            where poid not in ( select top 1000000 poid from pocalls  with (nolock) where pokind=0 order by poid desc)
                                            and poid not in ( select  top 10000 poid from pocalls with (nolock) where pokind=1 order by poid desc)
                                         ", new poDbCommandArgs());
                }
                catch (Exception ex)
                {
                    poSys.SilentException(ex);
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private IpoDb CreateDb()
        {
            if (CreateDbMI == null)
            {
                Type t = poSys.LoadType("Fenvovia.Libs.Db", "Fenvovia.Libs.Db.poDbFactory");
                CreateDbMI = t.GetMethod("CreateDb");

            }
            return (IpoDb)CreateDbMI.Invoke(null, new object[] { "SQL Server", poSystemConfig.Instance.ProfilerDB, 30, 600 });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshSession(IpoAppContext appContext, bool incRequeryCount)
        {
            SessionInfo[] workerSessions = null;
            lock (SessionsSync)
            {
                if (Sessions.TryGetValue(appContext.Info.ID, out SessionInfo sess))
                {
                    Sessions[appContext.Info.ID].SetLastCall(DateTime.UtcNow);
                    if (incRequeryCount)
                    {
                        var v = Sessions[appContext.Info.ID];
                        long requerycount = v.GetCallsCount();
                        v.SetCallsCount(requerycount + 1);
                    }
                }
                if (AllowMin1)
                {
                    if (DateTime.UtcNow - LastSessionsRefreshTime > TimeSpan.FromSeconds(poSystemConfig.Instance.ProfilerInterval))
                    {
                        LastSessionsRefreshTime = DateTime.UtcNow;
                        workerSessions = Sessions.Values.ToArray();
                    }
                }
            }
            if (workerSessions != null)
                workerSessionsQueue.Enqueue(workerSessions);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ProfilerLevelIsOn()
        {
            // Gate used by every public hook. ProfilerInterval is read from config on each call,
            // alongside the current level.
            return ProfilerLevel > 0 && poSystemConfig.Instance.ProfilerInterval >= 10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ProfilerLevel3IsOn()
        {
            // True at level 2 or higher; only then are call records queued.
            return ProfilerLevel >= 2;
        }

        private bool AllowMin1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Same condition as ProfilerLevelIsOn for an integer level; it also decides
                // whether dequeued user and session work is written.
                return ProfilerLevel >= 1 && poSystemConfig.Instance.ProfilerInterval >= 10;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void KeepAliveSession(IpoAppContext appContext)
        {
            if (!ProfilerLevelIsOn())
                return;

            SessionInfo[] workerSessions = null;

            bool hasChanges = false;
            lock (SessionsSync)
            {
                if (!Sessions.TryGetValue(appContext.Info.ID, out SessionInfo sess))
                {
                    Sessions[appContext.Info.ID] = new SessionInfo()
                    {
                        StartTime = DateTime.UtcNow
                    };
                    Sessions[appContext.Info.ID].SetClientIp(poSys.ThreadContext.ClientIP);
                    hasChanges = true;
                }

                if (!hasChanges)
                {
                    // object.Equals treats two nulls as equal, so a session that stays without a
                    // user ID queues nothing.
                    if (!object.Equals(Sessions[appContext.Info.ID].Info.UserID, appContext.Info.UserID))
                    {
                        workerUsersQueue.Enqueue(new Tuple<string, SessionInfo>("Update", Sessions[appContext.Info.ID]));
                    }
                }

                Sessions[appContext.Info.ID].SetUserInfo(appContext.Info);
                Sessions[appContext.Info.ID].SetLastCall(DateTime.UtcNow);

                // Login is queued only after SetUserInfo and SetLastCall, because DoUsersWork
                // reads the user fields and LastCall.Value from the queued entry.
                if (hasChanges)
                {
                    workerUsersQueue.Enqueue(new Tuple<string, SessionInfo>("Login", Sessions[appContext.Info.ID]));
                }

                // Same ten-minute stale rule as DoSessionsCleanup, on its own five-minute timer;
                // removals here do not queue a snapshot by themselves.
                if ((DateTime.UtcNow - LastSessionsCleanupTime > TimeSpan.FromMinutes(5)))
                {
                    LastSessionsCleanupTime = DateTime.UtcNow;
                    foreach (SessionInfo item in Sessions.Values.ToArray().Where(p => (DateTime.UtcNow - p.LastCall) > TimeSpan.FromMinutes(10)).ToArray())
                    {
                        Sessions.Remove(item.Info.ID);
                    }
                }

                // A new session triggers a snapshot at once, without waiting for ProfilerInterval.
                if (AllowMin1 && hasChanges)
                {
                    LastSessionsRefreshTime = DateTime.UtcNow;
                    workerSessions = Sessions.Values.ToArray();
                }
            }

            if (workerSessions != null)
                workerSessionsQueue.Enqueue(workerSessions);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisposeSession(IpoAppContext appContext)
        {
            if (!ProfilerLevelIsOn())
                return;

            SessionInfo[] workerSessions = null;
            lock (SessionsSync)
            {
                if (Sessions.ContainsKey(appContext.Info.ID))
                {
                    workerUsersQueue.Enqueue(new Tuple<string, SessionInfo>("Logout", Sessions[appContext.Info.ID]));
                    Sessions.Remove(appContext.Info.ID);
                }

                if (AllowMin1)
                {
                    LastSessionsRefreshTime = DateTime.UtcNow;
                    workerSessions = Sessions.Values.ToArray();
                }

            }

            if (workerSessions != null)
                workerSessionsQueue.Enqueue(workerSessions);

        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateServerCall(IpoAppContext appContext)
        {
            if (!ProfilerLevelIsOn())
                return;

            lock (CallsSync)
            {

                Calls[appContext.PerformanceCounterID] = new CallInfo()
                {
                    Info = appContext.Info,
                    ID = appContext.PerformanceCounterID

                };

                Calls[appContext.PerformanceCounterID].SetReceiveTime(DateTime.UtcNow);

                Calls[appContext.PerformanceCounterID].StartTime = DateTime.UtcNow;

                if (ProfilerLevel3IsOn())
                {
                    workerCallsQueue.Enqueue(Calls[appContext.PerformanceCounterID]);
                }

                // Every five minutes, calls with no activity for more than two hours are dropped.
                // InvokeMethodStart moves the receive time forward, so only inactive calls expire.
                if ((DateTime.UtcNow - LastCallsCleanupTime > TimeSpan.FromMinutes(5)))
                {
                    LastCallsCleanupTime = DateTime.UtcNow;
                    foreach (CallInfo item in Calls.Values.ToArray().Where(p => (DateTime.UtcNow - p.GetReceiveTime()) > TimeSpan.FromHours(2)).ToArray())
                    {
                        Calls.Remove(item.ID);
                    }
                }

            }

            // Runs after CallsSync is released, so this method never holds both locks at once;
            // true adds one to the session's call count.
            RefreshSession(appContext, true);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisposeServerCall(IpoAppContext appContext)
        {
            if (!ProfilerLevelIsOn())
                return;

            lock (CallsSync)
            {
                if (Calls.ContainsKey(appContext.PerformanceCounterID))
                {
                    var call = Calls[appContext.PerformanceCounterID];
                    // Convert.ToInt64 rounds to the nearest whole number, with halves going to
                    // even: 2.6 s gives 3, 2.5 s gives 2, and calls under half a second record 0.
                    call.SetSeconds(Convert.ToInt64((DateTime.UtcNow - call.StartTime).TotalSeconds));
                    if (ProfilerLevel3IsOn())
                    {
                        workerCallsQueue.Enqueue(call);
                    }
                    Calls.Remove(appContext.PerformanceCounterID);
                }
            }

            RefreshSession(appContext, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvokeMethodArgs(IpoAppContext appContext, object obj, string args)
        {
            if (!ProfilerLevelIsOn())
                return;

            if (appContext.IsServer)
            {
                lock (CallsSync)
                {
                    if (Calls.TryGetValue(appContext.PerformanceCounterID, out CallInfo call))
                    {
                        if (!poSys.IsNull(args))
                        {
                            // Text longer than 290 characters is cut to its first 250, so 300
                            // characters become 250 while 290 stay as they are. The IsNull check
                            // keeps a null away from Length; a null is still stored.
                            if (args.Length > 290)
                            {
                                args = args.Substring(0, 250);
                            }

                        }
                        call.SetMethodArgs(args);
                        if (ProfilerLevel3IsOn())
                        {
                            workerCallsQueue.Enqueue(call);
                        }
                    }
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvokeMethodStart(IpoAppContext appContext, object obj, string name, params object[] args)
        {
            if (!ProfilerLevelIsOn())
                return;

            if (appContext.IsServer)
            {
                lock (CallsSync)
                {
                    if (Calls.TryGetValue(appContext.PerformanceCounterID, out CallInfo call))
                    {
                        call.SetReceiveTime(DateTime.UtcNow);
                        if (call.MethodName == null)
                        {
                            call.MethodName = "[" + name + "] " + poSys.ObjectUniqueName(obj);
                            call.MethodStartTime = DateTime.UtcNow;
                            if (ProfilerLevel3IsOn())
                            {
                                workerCallsQueue.Enqueue(call);
                            }
                        }
                    }
                }
            }

            RefreshSession(appContext, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvokeMethodEnd(IpoAppContext appContext, object obj, string name, params object[] args)
        {
            if (!ProfilerLevelIsOn())
                return;

            if (appContext.IsServer)
            {
                RefreshSession(appContext, false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvokeMethod(IpoAppContext appContext, object obj, string name, params object[] args)
        {
            if (!ProfilerLevelIsOn())
                return;

            if (appContext.IsServer)
            {
                RefreshSession(appContext, false);
            }
        }
    }

}
