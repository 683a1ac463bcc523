/*
 * Buffers trace entries in memory and writes them one at a time to a SQL Server table on a
 * background thread. The single static instance reads its settings from poSystemConfig when the
 * type is initialized. It checks the database and its schema version, and starts the worker when
 * tracing is enabled and that check succeeded. The static Write, BeginWrite/EndWrite and log
 * methods build poTraceEntry objects and append them to a list guarded by queueLock. The worker
 * drains that list, drops entries whose kind or level is not enabled, and inserts the rest. A
 * failure on either side moves state to a fault value, after which Active is false and new entries
 * are ignored.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Data.SqlClient;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Config;


namespace Fenvovia.Libs.Base.Helpers
{
    public partial class poTrace
    {
        /// <summary>
        /// Background thread running ProcessQueue. It is null until Start runs and again after
        /// Stop, and that null is how Start avoids launching a second worker.
        /// </summary>
        private Thread workerThread;

        /// <summary>
        /// Copied from configuration in the constructor. Active requires it together with an Opened
        /// state.
        /// </summary>
        private Boolean traceEnabled;
        /// <summary>
        /// The configured connection string as rewritten by the builder in the constructor. It is
        /// null when the configuration has none or the builder rejects it, and then every
        /// OpenConnection call fails.
        /// </summary>
        private String connectionString;
        /// <summary>
        /// Schema version the code expects. openQueue runs an upgrade step for each version above
        /// the stored one, up to this value.
        /// </summary>
        private int databaseVersion;
        /// <summary>
        /// Set by Stop. The worker checks it at the end of each pass of its outer loop.
        /// </summary>
        private Boolean stopRequested;
        /// <summary>
        /// Guards every read and write of queue, which calling threads and the worker share.
        /// </summary>
        private Object queueLock;
        /// <summary>
        /// Pending entries in arrival order. The worker removes from index 0, so rows are inserted
        /// first-in first-out.
        /// </summary>
        private List<poTraceEntry> queue;
        private String processName;
        private String computerName;
        private String userName;

        /// <summary>
        /// Filled from semicolon-separated configuration in the constructor. An entry is written
        /// only when both its kind and its level appear in these lists, so an empty list suppresses
        /// all output.
        /// </summary>
        private List<int> enabledKinds;
        private List<int> enabledLevels;

        /// <summary>
        /// Volatile because the worker and caller threads both write it, and Active reads it
        /// without taking a lock.
        /// </summary>
        private volatile poTraceState state;


        private static poTrace instance;


        private static poTrace Instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /////////////////////////////
        //Class constructors
        ///////////////////////////
        static poTrace()
        {
            // Runs once, on first use of any static member. The first Write call therefore pays
            // for the configuration read and the database check in the constructor.
            Instance = new poTrace();
        }

        /// <summary>
        /// Kosntructor
        /// </summary>
        private poTrace()
        {
            // Target schema version. Raising it needs a matching step in openQueue's upgrade loop.
            databaseVersion = 1;

            queueLock = new Object();
            queue = new List<poTraceEntry>();

            enabledKinds = new List<int>();
            enabledLevels = new List<int>();

            // Process, user and machine names are captured once and written on every row.
            processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            userName = poSys.CurrentUserName;
            computerName = Environment.MachineName;

            traceEnabled = poSystemConfig.Instance.TraceEnabled;
            if (!String.IsNullOrWhiteSpace(poSystemConfig.Instance.TraceConnectionString))
            {
                connectionString = poSystemConfig.Instance.TraceConnectionString;
                try
                {
                    // Adjusts the configured string: a 5-second connect timeout, a pool of up to
                    // 500 connections, no enlistment in ambient transactions, and the local
                    // machine as workstation id. A string the builder cannot parse leaves
                    // connectionString null.
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
                    builder.ConnectTimeout = Convert.ToInt32(TimeSpan.FromSeconds(5.0).TotalSeconds);
                    builder.MultipleActiveResultSets = true;
                    builder.MaxPoolSize = 500;
                    builder.ApplicationName = "Pylon Platform Trace";
                    builder.Enlist = false;
                    builder.AsynchronousProcessing = true;
                    builder.WorkstationID = Environment.MachineName;
                    connectionString = builder.ToString();
                }
                catch
                {
                    connectionString = null;
                }
            }
            if (traceEnabled)
            {
                // Levels and kinds are semicolon-separated integers, and pieces that do not parse
                // are skipped. For example, "1;3;x" gives enabledLevels [1, 3].
                if (!String.IsNullOrWhiteSpace(poSystemConfig.Instance.TraceLevels))
                {
                    foreach (String level in poSystemConfig.Instance.TraceLevels.Split(new Char[] { ';' }))
                    {
                        int parsedLevel;
                        if (Int32.TryParse(level, out parsedLevel))
                        {
                            enabledLevels.Add(parsedLevel);
                        }
                    }
                }
                if (!String.IsNullOrWhiteSpace(poSystemConfig.Instance.TraceKinds))
                {
                    foreach (String kind in poSystemConfig.Instance.TraceKinds.Split(new Char[] { ';' }))
                    {
                        int parsedKind;
                        if (Int32.TryParse(kind, out parsedKind))
                        {
                            enabledKinds.Add(parsedKind);
                        }
                    }
                }
                // openQueue catches its own exceptions. This outer catch also sets Fault if
                // anything escapes.
                try
                {
                    openQueue();
                }
                catch
                {
                    state = poTraceState.Fault;
                }
            }
            // Start is skipped when tracing is disabled or the database check failed, so no worker
            // runs.
            if (Active)
            {
                Start();
            }
        }

        /////////////////////////////
        //Public Properties
        ///////////////////////////
        public Boolean Active
        {
            get
            {
                // Fault and TemporaryFault both make this false, which stops new entries from
                // being queued.
                return traceEnabled && state == poTraceState.Opened;
            }
        }

        /// <summary>
        /// Checks the trace database, upgrades its structure if needed and marks the trace as opened.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void openQueue()
        {
            try
            {
                using (SqlConnection connection = OpenConnection())
                {
                    using (SqlCommand cmdobj = CreateCommand(connection))
                    {
                        // Round-trip probe that throws early if the server is unreachable or the
                        // connection string is unusable, which leaves state at Fault.
                        cmdobj.CommandText = "SELECT CURRENT_TIMESTAMP";
                        Convert.ToDateTime(cmdobj.ExecuteScalar());
                    }

                    // Stored schema version. It stays 0 when the trsys lookup throws, for example
                    // when the table does not exist yet. A missing row makes ExecuteScalar return
                    // null, and Convert.ToInt32(null) is also 0.
                    int currentVersion = 0;
                    try
                    {
                        using (SqlCommand cmdobj = CreateCommand(connection))
                        {
                            cmdobj.CommandText = "select trvalint from trsys where trkey=@trkey";
                            cmdobj.Parameters.Add("trkey", SqlDbType.VarChar).Value = "version";
                            currentVersion = Convert.ToInt32(cmdobj.ExecuteScalar());
                        }
                    }
                    catch { }

                    // Applies each step from the stored version up to databaseVersion. With stored
                    // 0 and target 1, the loop runs once with nextVersion 1 and calls
                    // CreateDatabase. With stored 1 it does not run.
                    for (int nextVersion = currentVersion + 1; nextVersion <= databaseVersion; nextVersion++)
                    {
                        if (nextVersion == 1)
                        {
                            CreateDatabase();
                        }
                    }

                    // Reached only after the probe and any upgrade succeeded. Opened is what makes
                    // Active true.
                    state = poTraceState.Opened;
                }
            }
            catch
            {
                state = poTraceState.Fault;
            }
        }

        /// <summary>
        /// Start the background trace thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void Start()
        {
            // Because of the null check, a call made while a worker already exists does nothing.
            if (workerThread == null)
            {
                workerThread = new Thread(ProcessQueue);
                // A background thread does not keep the process alive when the application exits.
                workerThread.IsBackground = true;
                workerThread.Start();
            }
        }

        /// <summary>
        /// Drains the queue entry by entry and inserts each enabled one over its own pooled
        /// connection. It then sleeps 1 ms and repeats until stopRequested is set.
        /// </summary>
        private void ProcessQueue()
        {
            do
            {
                try
                {
                    poTraceEntry entry = null;
                    String outQuery;

                    do
                    {
                        entry = null;

                        // Only the removal runs under the lock. The database insert happens
                        // outside it, so callers queueing new entries are not blocked by slow
                        // writes.
                        lock (queueLock)
                        {
                            if (queue.Count > 0)
                            {
                                entry = queue[0];
                                queue.RemoveAt(0);
                            }
                        }

                        // Entries whose kind or level is not enabled are dequeued and discarded
                        // here, not at Enqueue.
                        if ((entry != null) && (enabledKinds.Contains((int)entry.Kind)) && (enabledLevels.Contains((int)entry.Level)))
                        {
                            using (SqlConnection connection = OpenConnection())
                            {
                                using (SqlCommand command = CreateCommand(connection))
                                {
                                    // {0} and {1} are filled later with the optional context
                                    // column names and parameter names, which must appear in the
                                    // same order.
                                    outQuery = "insert into trtrace(trtext,trprocessname,trlevel,trkind,trkindname,trlevelname,trduration,trcomputername,trusername{0}) \r\n                                                   values(@trtext,@trprocessname,@trlevel,@trkind,@trkindname,@trlevelname,@trduration,@trcomputername,@trusername{1})";

                                    // Texts shorter than 960 characters are stored whole, and
                                    // longer ones are cut to their first 950. A 1200-character
                                    // text therefore stores 950 characters.
                                    command.Parameters.Add("trtext", SqlDbType.VarChar).Value = entry.Text.Length < 960 ? entry.Text : entry.Text.Substring(0, 950);
                                    command.Parameters.Add("trprocessname", SqlDbType.VarChar).Value = processName;
                                    command.Parameters.Add("trkindname", SqlDbType.VarChar).Value = entry.Kind.ToString();
                                    command.Parameters.Add("trkind", SqlDbType.Int).Value = (Int32)entry.Kind;
                                    command.Parameters.Add("trlevelname", SqlDbType.VarChar).Value = entry.Level.ToString();
                                    command.Parameters.Add("trlevel", SqlDbType.Int).Value = (Int32)entry.Level;
                                    // Convert.ToInt64 rounds the millisecond total, so 2.6 ms is
                                    // stored as 3 and a zero duration as 0.
                                    command.Parameters.Add("trduration", SqlDbType.BigInt).Value = Convert.ToInt64(entry.Duration.TotalMilliseconds);
                                    command.Parameters.Add("trcomputername", SqlDbType.VarChar).Value = computerName;
                                    command.Parameters.Add("trusername", SqlDbType.VarChar).Value = userName;

                                    //Kontext informacio
                                    String contextColumns = "";
                                    String contextValues = "";
                                    // Each context value is added only when it is not blank. With
                                    // both present, the columns gain
                                    // ",trctxmachinename,trctxusername" plus the matching
                                    // parameters. With neither, the statement is the base insert.
                                    if (entry.HasContext)
                                    {
                                        if (!String.IsNullOrWhiteSpace(entry.MachineName))
                                        {
                                            contextColumns += ",trctxmachinename";
                                            contextValues += ",@trctxmachinename";
                                            command.Parameters.Add("trctxmachinename", SqlDbType.VarChar).Value = entry.MachineName;
                                        }

                                        if (!String.IsNullOrWhiteSpace(entry.UserName))
                                        {
                                            contextColumns += ",trctxusername";
                                            contextValues += ",@trctxusername";
                                            command.Parameters.Add("trctxusername", SqlDbType.VarChar).Value = entry.UserName;
                                        }
                                    }

                                    command.CommandText = String.Format(outQuery, contextColumns, contextValues);
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                    } while (entry != null);
                }
                catch
                {
                    // Any insert failure sets TemporaryFault, which makes Active false, and
                    // discards every pending entry. The loop itself keeps running.
                    state = poTraceState.TemporaryFault;
                    lock (queueLock)
                    {
                        queue.Clear();
                    }
                }
                // The short pause between drains keeps the idle loop from spinning at full speed.
                Thread.Sleep(1);
            } while (!stopRequested);
        }

        /// <summary>
        /// Stop the background trace thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void Stop()
        {
            if (workerThread != null)
            {
                // Sets the flag before ending the worker and waits up to five seconds for it. It
                // then clears the field so a later Start creates a fresh thread.
                stopRequested = true;
                workerThread.Abort();
                workerThread.Join(TimeSpan.FromSeconds(5.0));
                workerThread = null;
            }
        }

        /// <summary>
        /// Trace rogzites koztes feladatainak vegrehajtasara szolgalo SqlConnection erteke.
        /// </summary>
        private SqlConnection OpenConnection()
        {
            // Each caller gets a new, already opened connection and must dispose it. If Open
            // throws, the connection is disposed before the exception is rethrown.
            DbConnection connection = SqlClientFactory.Instance.CreateConnection();

            try
            {
                connection.ConnectionString = connectionString;
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }


            return connection as SqlConnection;
        }

        /// <summary>
        /// Csak az SqlConnection-nel egyutt hasznalhato.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SqlCommand CreateCommand(SqlConnection connection)
        {
            SqlCommand cmdobj = connection.CreateCommand();
            // Each command gets a 10-second timeout. The connection must already be open and must
            // outlive the command.
            cmdobj.CommandTimeout = Convert.ToInt32(TimeSpan.FromSeconds(10.0).TotalSeconds);
            return cmdobj;
        }


        /// <summary>
        /// Megepiti a datbaase strukturat v1
        /// </summary>
        private void CreateDatabase()
        {
            // Runs the four statements whose texts come from the
            // bIbpASLQkqe6LKAvIb.jn6PYTvRTfoqsNYrD1 calls, in order, on one connection. It then
            // records version 1 in trsys. A failure in any step propagates to the caller.
            using (SqlConnection connection = OpenConnection())
            {
                using (SqlCommand cmdobj = CreateCommand(connection))
                {
                    cmdobj.CommandText = bIbpASLQkqe6LKAvIb.jn6PYTvRTfoqsNYrD1.desuNT4t7();
                    cmdobj.ExecuteNonQuery();
                }

                using (SqlCommand cmdobj = CreateCommand(connection))
                {
                    cmdobj.CommandText = bIbpASLQkqe6LKAvIb.jn6PYTvRTfoqsNYrD1.CWa4T90GZ();
                    cmdobj.ExecuteNonQuery();
                }

                using (SqlCommand cmdobj = CreateCommand(connection))
                {
                    cmdobj.CommandText = bIbpASLQkqe6LKAvIb.jn6PYTvRTfoqsNYrD1.uPolKV5B2();
                    cmdobj.ExecuteNonQuery();
                }

                using (SqlCommand cmdobj = CreateCommand(connection))
                {
                    cmdobj.CommandText = bIbpASLQkqe6LKAvIb.jn6PYTvRTfoqsNYrD1.VOLOy8wgK();
                    cmdobj.ExecuteNonQuery();
                }

                using (SqlCommand cmdobj = CreateCommand(connection))
                {
                    // The "version" key and the trvalint column are what openQueue reads back, so
                    // the next start finds the schema current.
                    cmdobj.CommandText = "insert into trsys(trid,trkey,trvalint) values(@trid,@trkey,@trvalint)";
                    cmdobj.Parameters.Add("trid", SqlDbType.VarChar).Value = poSys.SequentialGuid();
                    cmdobj.Parameters.Add("trkey", SqlDbType.VarChar).Value = "version";
                    cmdobj.Parameters.Add("trvalint", SqlDbType.Int).Value = 1;
                    cmdobj.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Recreate the database.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RecreateDatabase()
        {
            // Does not check Active, so it runs whenever a connection can be opened, even with
            // tracing disabled.
            if (Instance == null)
            {
                return;
            }
            Instance.RecreateDatabaseInternal();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RecreateDatabaseInternal()
        {
            // Each drop is passed separately to poSys.SafeCall. This connection is disposed before
            // CreateDatabase opens its own, and the queue and state are left as they are.
            using (SqlConnection c = OpenConnection())
            {
                poSys.SafeCall(delegate()
                {
                        using (SqlCommand cmdobj = CreateCommand(c))
                        {
                            cmdobj.CommandText = "drop table trsys";
                            cmdobj.ExecuteNonQuery();
                        }
                });
                poSys.SafeCall(delegate()
                {
                        using (SqlCommand cmdobj = CreateCommand(c))
                        {
                            cmdobj.CommandText = "drop table trtrace";
                            cmdobj.ExecuteNonQuery();
                        }
                });
            }
            CreateDatabase();
        }

        /// <summary>
        /// Read defined number of records.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataSet ReadRecs(Int64 fromPos, Int64 count)
        {
            if (Instance == null)
            {
                return null;
            }
            return Instance.ReadRecords(fromPos, count);

        }

        /// <summary>
        /// Read defined number of records after the given record ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DataSet ReadRecords(Int64 fromPos, Int64 numrec)
        {
            // Pages by id, returning up to numrec rows with trid above fromPos in ascending order.
            // With fromPos 100 and numrec 50 it returns at most 50 rows after id 100, and passing
            // the last id received fetches the next page. NOLOCK reads without waiting on writers,
            // so uncommitted rows can appear.
            String cmdText = "select top (@numrec) * from trtrace with (NOLOCK) where trid>@fromPos order by trid asc";

            using (SqlConnection connection = OpenConnection())
            {
                using (SqlDataAdapter sqlcommand = new SqlDataAdapter(cmdText, connection))
                {
                    sqlcommand.SelectCommand.Parameters.Add("numrec", SqlDbType.BigInt).Value = numrec;
                    sqlcommand.SelectCommand.Parameters.Add("fromPos", SqlDbType.BigInt).Value = fromPos;
                    DataSet dataset = new DataSet();
                    // Rows go into a table named Data inside the returned DataSet.
                    sqlcommand.Fill(dataset, "Data");
                    return dataset;
                }
            }
        }

        /// <summary>
        /// Read the last record's ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Int64 MaxRecID()
        {
            if (Instance == null)
            {
                return 0;
            }
            return Instance.ReadMaxRecID();
        }


        /// <summary>
        /// Read the last record's ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Int64 ReadMaxRecID()
        {
            using (SqlConnection connection = OpenConnection())
            {
                using (SqlCommand cmdobj = CreateCommand(connection))
                {
                    // An empty table makes max return NULL. When poSys.IsNull reports that, the
                    // method returns 0, the same value MaxRecID gives without an instance.
                    cmdobj.CommandText = "select max(trID) from trtrace with (NOLOCK)";
                    Object ret = cmdobj.ExecuteScalar();
                    if (poSys.IsNull(ret))
                    {
                        return 0;
                    }
                    else
                    {
                        return Convert.ToInt64(ret);
                    }
                }
            }
        }



        /// <summary>
        /// Returns before building an entry when tracing is inactive or the text is blank, so
        /// disabled tracing allocates nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteInternal(poTraceLevel level, poTraceKind kind, String text, TimeSpan duration, IpoAppContext appContext)
        {
            if (!Active)
            {
                return;
            }

            if (String.IsNullOrWhiteSpace(text))
            {
                return;
            }

            Enqueue(CreateEntry(level, kind, text, duration, appContext));
        }

        /// <summary>
        /// Shared by WriteInternal and EndWrite. It re-checks Active and the text because EndWrite
        /// reaches it without going through WriteInternal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Enqueue(poTraceEntry entry)
        {
            if (!Active)
            {
                return;
            }

            if (String.IsNullOrWhiteSpace(entry.Text))
            {
                return;
            }

            try
            {
                // Entries whose text contains this marker substring are dropped without queueing.
                if (entry.Text.Contains("Fenvovia.AdditionalCommands"))
                {
                    //Az ugyfelkritraltak nem kellenek.
                    return;
                }
                lock (queueLock)
                {
                    queue.Add(entry);
                }
            }
            catch
            {
                // Any failure while queueing puts the trace into TemporaryFault and discards what
                // is pending, as the worker does.
                state = poTraceState.TemporaryFault;
                lock (queueLock)
                {
                    queue.Clear();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static poTraceEntry CreateEntry(poTraceLevel level, poTraceKind kind, String text, TimeSpan duration, IpoAppContext appContext)
        {
            // A null context and a context with null Info both produce an entry without context
            // columns.
            if ((appContext == null) || (appContext.Info == null))
            {
                return CreateEntryFromInfo(level, kind, text, duration, (poAppContextInfo)null);
            }

            return CreateEntryFromInfo(level, kind, text, duration, appContext.Info);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static poTraceEntry CreateEntryFromInfo(poTraceLevel level, poTraceKind kind, String text, TimeSpan duration, poAppContextInfo info)
        {
            poTraceEntry entry = new poTraceEntry()
            {
                Text = text,
                HasContext = false,
                Kind = kind,
                Level = level,
                Duration = duration,
            };

            // HasContext is set for any non-null info, even if both names are blank. ProcessQueue
            // then adds only the non-blank ones.
            if (info != null)
            {
                entry.HasContext = true;
                entry.UserName = info.Username;
                entry.MachineName = info.ClientMachineName;
            }

            return entry;
        }


        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Write(poTraceLevel level, poTraceKind kind, String text, IpoAppContext appContext = null)
        {
            // Untimed entries carry a zero duration, which is stored as 0.
            Write(level, kind, text, TimeSpan.Zero, appContext);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Write(poTraceLevel level, poTraceKind kind, String text, TimeSpan duration, IpoAppContext appContext)
        {
            if (Instance == null)
            {
                return;
            }
            Instance.WriteInternal(level, kind, text, duration, appContext);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Object[] BeginWrite(poTraceLevel level, poTraceKind kind, String text, IpoAppContext appContext)
        {
            // Timing token for EndWrite: index 0 is the prepared entry and index 1 the UTC start
            // time. There is no Active check here, because EndWrite's Enqueue does it.
            return new Object[] { CreateEntry(level, kind, text, TimeSpan.Zero, appContext), DateTime.UtcNow };
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Object[] BeginWriteInfo(poTraceLevel level, poTraceKind kind, String text, poAppContextInfo appContextInfo)
        {
            return new Object[] { CreateEntryFromInfo(level, kind, text, TimeSpan.Zero, appContextInfo), DateTime.UtcNow };
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void EndWrite(Object[] data)
        {
            poSys.SafeCall(delegate ()
            {
                if (Instance == null)
                {
                    return;
                }
                // The array must have the layout that BeginWrite or BeginWriteInfo returns.
                poTraceEntry entry = data[0] as poTraceEntry;
                DateTime start = (DateTime)data[1];

                // Elapsed time since the UTC start, with an exact zero replaced by 1 ms. For a
                // start 25 ms earlier, the entry gets 25 ms.
                TimeSpan ts = DateTime.UtcNow - start;
                if (ts == TimeSpan.Zero)
                {
                    ts = TimeSpan.FromMilliseconds(1);
                }
                entry.Duration = ts;

                Instance.Enqueue(entry);
            });
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteLog(poSysLogScale scale, TimeSpan duration, String text, Object[] args)
        {
            poSys.SafeCall(delegate ()
            {
                // Only the Database and Proxy scales produce an entry, both at Info level and with
                // no context. Any other scale writes nothing.
                switch (scale)
                {
                    case poSysLogScale.Database:
                        Write(poTraceLevel.Info, poTraceKind.Database, String.Format(text, args), duration, null);
                        break;
                    case poSysLogScale.Proxy:
                        Write(poTraceLevel.Info, poTraceKind.Proxy, String.Format(text, args), duration, null);
                        break;
                }
            });
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void EndWriteLog(Object[] data, IpoAppContext appContext)
        {
            try
            {
                // Expected layout: scale, start time, format text, then its arguments. A different
                // layout throws a cast error, which the empty catch ignores.
                poSysLogScale scale = (poSysLogScale)data[0];
                DateTime start = (DateTime)data[1];
                String text = (String)data[2];
                Object[] args = (Object[])data[3];

                // Elapsed time uses local DateTime.Now, so data[1] must hold a local time. A zero
                // span becomes 1 ms.
                TimeSpan ts = DateTime.Now - start;
                if (ts == TimeSpan.Zero)
                {
                    ts = TimeSpan.FromMilliseconds(1);
                }

                // Written at Info level with Method kind and the caller's context, whatever the
                // scale in data[0].
                Write(poTraceLevel.Info, poTraceKind.Method, String.Format(text, args), ts, appContext);
            }
            catch { }
        }
    }
}
