/*
 * Records background accounting tasks in a SQLite TASKS table in da.db beside the executable and
 * mirrors each change into a bindable in-memory list, Tasks. Every public change first writes the
 * row through its own short-lived connection, then applies the same change to the matching entry
 * of Tasks. That second step is passed to the main form whenever the caller runs on a background
 * thread. Callers get a Guid from CreateTask, then use it with StartTask, UpdateProgress, the
 * Add...Detail methods and FinishTask; when no row has that Guid those update methods return
 * without effect. FillTasks reloads the list on a BackgroundWorker without result details, and
 * FillResults loads them for one task. Database errors are logged through the Log extension and
 * not rethrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using Newtonsoft.Json;
using SQLiteCommand = Mono.Data.Sqlite.SqliteCommand;
using SQLiteConnection = Mono.Data.Sqlite.SqliteConnection;
using SQLiteException = Mono.Data.Sqlite.SqliteException;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Classes
{
    /// <summary>
    /// Single shared instance reached through Get(); the constructor is private, so every caller
    /// works on the same Tasks list and the same database file.
    /// </summary>
    public sealed class DigitalAccountingLogger
    {
        /// <summary>
        /// Epoch used by both date conversions; STARTED and ENDED hold whole seconds counted from
        /// it, with 0 meaning a date not set.
        /// </summary>
        private static readonly DateTime UNIX = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly object locker = new object();
        /// <summary>
        /// Connection string for the da.db file in the executable's folder; each database method
        /// opens and closes its own connection with it rather than keeping one open.
        /// </summary>
        private static readonly string context = $"data source={AppHelper.Application.ExecutableFolder}{Path.DirectorySeparatorChar}da.db;version=3";
        /// <summary>
        /// Created by Get() on its first call and kept for the rest of the process.
        /// </summary>
        private static DigitalAccountingLogger current;

        /// <summary>
        /// A task's date as stored: seconds since 1970, 0 for a date not set
        /// </summary>
        private static int ToUnixSeconds(DateTime date)
        {
            // Subtract works on ticks without converting between local time and UTC, so a
            // DateTime.Now value is stored by its wall-clock reading; the int cast drops the
            // fraction, e.g. 00:01:40.9 on 1970-01-01 gives 100. The result must fit in an int.
            return date == default(DateTime) ? 0 : (int)date.Subtract(UNIX).TotalSeconds;
        }

        /// <summary>
        /// Inverse of ToUnixSeconds: 0 gives default(DateTime), any other value the epoch plus that
        /// many seconds, e.g. 100 gives 1970-01-01 00:01:40. The result has Kind Utc, so a stored
        /// local time comes back with the same clock reading but marked as UTC.
        /// </summary>
        private static DateTime FromUnixSeconds(int seconds)
        {
            return seconds != 0 ? UNIX.AddSeconds(seconds) : default(DateTime);
        }
        /// <summary>
        /// Worker of the most recent FillTasks call, kept so a later call can see that a fill is
        /// still running and cancel it first.
        /// </summary>
        private BackgroundWorker filler;

        /// <summary>
        /// List bound to the UI; the methods below insert, update and remove its entries on the
        /// main form's thread.
        /// </summary>
        public volatile DigitalAccountingTasks Tasks;

        /// <summary>
        /// Returns the shared instance, creating it, and the TASKS table if absent, on the first
        /// call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DigitalAccountingLogger Get()
        {
            if (current == null)
            {
                current = new DigitalAccountingLogger();
            }

            return current;
        }

        /// <summary>
        /// Inserts a new task row and list entry with status Created, progress -1 and both dates
        /// unset (stored as 0), and returns the new Guid that every later call for this task needs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Guid CreateTask(DigitalAccountingTaskTypeEnum taskType, DigitalAccountingTaskStartKindEnum startKind)
        {
            var model = new DigitalAccountingLogModel
            {
                Id = Guid.NewGuid(),
                StartKind = startKind,
                TaskType = taskType,
                Status = DigitalAccountingTaskStatusEnum.Created,
                Progress = -1,
                Started = default(DateTime),
                Ended = default(DateTime)
            };

            // The UPDATE inside Push finds no row for a fresh Guid, so Push falls through to its
            // INSERT and then adds the entry at the top of Tasks.
            Push(model);

            return model.Id;
        }

        /// <summary>
        /// Marks a task Running at progress 0 and sets both Started and Ended to now;
        /// UpdateProgress and FinishTask move Ended forward again later.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartTask(Guid id)
        {
            // The row is read first so the fields not set here, such as type, start kind and
            // error, are written back unchanged by Push.
            var model = Get(id);

            if (model == null)
            {
                return;
            }

            model.Started = DateTime.Now;
            model.Ended = DateTime.Now;
            model.Progress = 0;
            model.Status = DigitalAccountingTaskStatusEnum.Running;

            Push(model);
        }

        /// <summary>
        /// Marks a task finished: progress 100, Ended now, status Cancelled when cancelled is true
        /// and Completed otherwise. An error leaves the status choice unchanged, so a failed task
        /// that was not cancelled is stored as Completed with Error set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FinishTask(Guid id, Exception error, bool cancelled)
        {
            var model = Get(id);

            if (model == null)
            {
                return;
            }

            model.Ended = DateTime.Now;
            model.Progress = 100;
            model.Status = cancelled ? DigitalAccountingTaskStatusEnum.Cancelled : DigitalAccountingTaskStatusEnum.Completed;

            if (error != null)
            {
                // The exception is wrapped into DigitalAccountingTaskError, which SetError stores
                // in ERROR and on the list entry, and which the Push below writes again with the
                // other fields.
                model.Error = new DigitalAccountingTaskError(error);

                SetError(model.Id, model.Error);
            }

            Push(model);
        }

        /// <summary>
        /// Deletes the task's row, then removes its entry from Tasks. An unknown Guid deletes
        /// nothing and finds no entry, so the call then has no effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteTask(Guid id)
        {
            try
            {
                // Failures in the database stage are logged and do not stop the list entry from
                // being removed below.
                using (var connection = new SQLiteConnection(context))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(connection))
                    {
                        command.CommandText = "DELETE FROM TASKS WHERE ID = @ID";
                        command.Prepare();

                        command.Parameters.AddWithValue("@ID", id.ToString());

                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (SQLiteException e)
                        {
                            e.Log();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception e)
            {
                e.Log();
            }

            // The list entry is looked up on its own, since the row and the entry are kept in step
            // only by these methods.
            var task = this.Tasks.Where(t => t.Id.Equals(id)).FirstOrDefault();

            if (task != null)
            {
                // Tasks is bound to controls, so removal from a background thread is passed to the
                // main form through SafeInvoke; ResetBindings makes bound controls re-read the
                // whole list.
                if (Thread.CurrentThread.IsBackground)
                {
                    AppHelper.Application.MainForm.SafeInvoke(inv => 
                    {
                        Tasks.Remove(task);
                        Tasks.ResetBindings();
                    });
                }
                else
                {
                    Tasks.Remove(task);
                    Tasks.ResetBindings();
                }
            }
        }

        /// <summary>
        /// Stores a new progress value and moves Ended to now. Status stays as it is and the value
        /// is written as given, with no range check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateProgress(Guid id, int progress)
        {
            var model = Get(id);

            if (model == null)
            {
                return;
            }

            model.Ended = DateTime.Now;
            model.Progress = progress;

            Push(model);
        }

        /// <summary>
        /// Appends one ledger-transfer result to the task. Get with includeResultDetails loads the
        /// list already saved, the detail is added to it, and Push&lt;T&gt; writes the whole list
        /// back, so RESULT holds every detail so far: two stored results plus this one are saved as
        /// three.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddMoveToLedgerDetail(Guid id, MoveToLedgerResult detail)
        {
            var task = Get(id, true);

            if (task == null)
            {
                return;
            }

            task.MoveToLedgerResults.Add(detail);

            Push(task, detail);
        }

        /// <summary>
        /// Scanner counterpart of AddMoveToLedgerDetail; the detail reaches RESULT only when the
        /// task's TaskType is Scanner, because Push&lt;T&gt; picks the collection to save by type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddScannerDetail(Guid id, ScannerResult detail)
        {
            var task = Get(id, true);

            if (task == null)
            {
                return;
            }

            task.ScannerResults.Add(detail);

            Push(task, detail);
        }

        /// <summary>
        /// GMail counterpart; the detail reaches RESULT only for SyncFromGMail tasks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddGMailDetail(Guid id, GMailResult detail)
        {
            var task = Get(id, true);

            if (task == null)
            {
                return;
            }

            task.GMailResults.Add(detail);

            Push(task, detail);
        }

        /// <summary>
        /// GDrive counterpart; the detail reaches RESULT only for SyncFromGDrive tasks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddGDriveDetail(Guid id, GDriveResult detail)
        {
            var task = Get(id, true);

            if (task == null)
            {
                return;
            }

            task.GDriveResults.Add(detail);

            Push(task, detail);
        }

        /// <summary>
        /// OneDrive counterpart; the detail reaches RESULT only for the OneDrive sync task type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddOneDriveDetail(Guid id, OneDriveResult detail)
        {
            var task = Get(id, true);

            if (task == null)
            {
                return;
            }

            task.OneDriveResults.Add(detail);

            Push(task, detail);
        }

        /// <summary>
        /// Reloads Tasks from the table on a BackgroundWorker and calls completed when that run
        /// ends. If a fill is still running, this call cancels it and returns at once, and the
        /// handler added to the old worker starts a new fill once that run reports Cancelled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FillTasks(Action completed)
        {
            if (this.filler != null && this.filler.IsBusy)
            {
                // When a cancellation is already pending, nothing is scheduled for this call and
                // its completed callback is not invoked.
                if (!this.filler.CancellationPending)
                {
                    // This handler is added after the one from the earlier call, so on that run's
                    // end the earlier completed callback runs first and then the new fill starts.
                    this.filler.RunWorkerCompleted += (s, e) => 
                    {
                        if (e.Cancelled)
                        {
                            this.FillTasks(completed);
                        }
                    };

                    this.filler.CancelAsync();
                }

                return;
            }

            // The list is emptied before loading starts, so bound controls show no tasks until
            // rows arrive.
            if (Thread.CurrentThread.IsBackground)
            {
                AppHelper.Application.MainForm.SafeInvoke(inv => Tasks.Clear());
            }
            else
            {
                Tasks.Clear();
            }

            // A new worker for each fill; cancellation support lets a later FillTasks stop it
            // between rows.
            this.filler = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };

            // Fill runs on a thread-pool thread and passes each row to the main form. completed is
            // raised through RunWorkerCompleted whether the run finished, was cancelled or logged
            // an error.
            this.filler.DoWork += (s, e) => this.Fill((BackgroundWorker)s, e);
            this.filler.RunWorkerCompleted += (s, e) => completed();
            this.filler.RunWorkerAsync();
        }

        /// <summary>
        /// Loads the stored RESULT list of one task into the collection for its TaskType, replacing
        /// what it held. Rows loaded by Fill carry no results, so this is how they are filled in.
        /// It runs on the main form's thread and re-dispatches itself there when called from a
        /// background thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FillResults(DigitalAccountingLogModel task)
        {
            if (Thread.CurrentThread.IsBackground)
            {
                AppHelper.Application.MainForm.SafeInvoke(inv => FillResults(task));
                return;
            }

            try
            {
                using (var connection = new SQLiteConnection(context))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(connection))
                    {
                        command.CommandText = "SELECT ID, RESULT FROM TASKS WHERE ID = @ID";
                        command.Prepare();

                        command.Parameters.AddWithValue("@ID", task.Id.ToString());

                        try
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                // No row, or a NULL RESULT for a task with no detail yet, leaves
                                // the collections as they were.
                                if (reader.HasRows && reader.Read())
                                {
                                    if (!reader.IsDBNull(1))
                                    {
                                        switch (task.TaskType)
                                        {
                                            case DigitalAccountingTaskTypeEnum.Scanner:
                                                var scannerResult = JsonConvert.DeserializeObject<BindingList<ScannerResult>>(reader.GetString(1));
                                                // Items are copied into the existing collection
                                                // instead of replacing it, so the task keeps the
                                                // same collection instance.
                                                task.ScannerResults.Clear();
                                                foreach (var detail in scannerResult)
                                                {
                                                    task.ScannerResults.Add(detail);
                                                }
                                                break;
                                            case DigitalAccountingTaskTypeEnum.TransferToLedger:
                                                var moveToLedgerResult = JsonConvert.DeserializeObject<BindingList<MoveToLedgerResult>>(reader.GetString(1));
                                                task.MoveToLedgerResults.Clear();
                                                foreach (var detail in moveToLedgerResult)
                                                {
                                                    task.MoveToLedgerResults.Add(detail);
                                                }
                                                break;
                                            case DigitalAccountingTaskTypeEnum.SyncFromGDrive:
                                                var gDriveResult = JsonConvert.DeserializeObject<BindingList<GDriveResult>>(reader.GetString(1));
                                                task.GDriveResults.Clear();
                                                foreach (var detail in gDriveResult)
                                                {
                                                    task.GDriveResults.Add(detail);
                                                }
                                                break;
                                            case DigitalAccountingTaskTypeEnum.SyncFromGMail:
                                                var gMailResult = JsonConvert.DeserializeObject<BindingList<GMailResult>>(reader.GetString(1));
                                                task.GMailResults.Clear();
                                                foreach (var detail in gMailResult)
                                                {
                                                    task.GMailResults.Add(detail);
                                                }
                                                break;
                                            case DigitalAccountingTaskTypeEnum.SyncFromΟneDrive:
                                                var oneDriveResult = JsonConvert.DeserializeObject<BindingList<OneDriveResult>>(reader.GetString(1));
                                                task.OneDriveResults.Clear();
                                                foreach (var detail in oneDriveResult)
                                                {
                                                    task.OneDriveResults.Add(detail);
                                                }
                                                break;
                                        }
                                    }
                                }

                                reader.Close();
                            }
                        }
                        catch (SQLiteException e)
                        {
                            e.Log();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception e)
            {
                e.Log();
            }
        }

        /// <summary>
        /// Creates the empty list and makes sure the TASKS table exists; it runs once, from Get().
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DigitalAccountingLogger()
        {
            this.Tasks = new DigitalAccountingTasks();

            this.CreateTable();
        }

        /// <summary>
        /// Applies a saved row to the list on the UI thread. A task not yet listed is inserted at
        /// index 0, so new tasks appear at the top. A listed one gets its scalar fields copied onto
        /// the existing instance, which stays bound and keeps its result collections untouched.
        /// ResetItem raises a change for that one index so the bound row redraws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PushInternal(DigitalAccountingLogModel model)
        {
            var task = Tasks.Where(t => t.Id.Equals(model.Id)).FirstOrDefault();

            if (task == null)
            {
                Tasks.Insert(0, model);
                Tasks.ResetItem(Tasks.IndexOf(model));

                return;
            }

            task.Started = model.Started;
            task.Ended = model.Ended;
            task.StartKind = model.StartKind;
            task.TaskType = model.TaskType;
            task.Status = model.Status;
            task.Progress = model.Progress;
            task.Error = model.Error;

            Tasks.ResetItem(Tasks.IndexOf(task));
        }

        /// <summary>
        /// Adds one detail to the collection picked by the listed task's TaskType. The model passed
        /// in is the separate copy built by Get, so the detail is added here to the listed instance
        /// as well; `as` yields null when the detail's type does not match that collection. Tasks
        /// not in the list are skipped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PushInternal<T>(DigitalAccountingLogModel model, T result)
        {
            var task = Tasks.Where(t => t.Id.Equals(model.Id)).FirstOrDefault();

            if (task == null)
            {
                return;
            }

            switch (task.TaskType)
            {
                case DigitalAccountingTaskTypeEnum.Scanner:
                    task.ScannerResults.Add(result as ScannerResult);
                    break;
                case DigitalAccountingTaskTypeEnum.TransferToLedger:
                    task.MoveToLedgerResults.Add(result as MoveToLedgerResult);
                    break;
                case DigitalAccountingTaskTypeEnum.SyncFromGDrive:
                    task.GDriveResults.Add(result as GDriveResult);
                    break;
                case DigitalAccountingTaskTypeEnum.SyncFromGMail:
                    task.GMailResults.Add(result as GMailResult);
                    break;
                case DigitalAccountingTaskTypeEnum.SyncFromΟneDrive:
                    task.OneDriveResults.Add(result as OneDriveResult);
                    break;
            }

            Tasks.ResetItem(Tasks.IndexOf(task));
        }

        /// <summary>
        /// Creates TASKS when sqlite_master shows no such table. ID holds the Guid text, STARTED
        /// and ENDED the seconds from ToUnixSeconds, STARTKIND, TASKTYPE and STATUS the enum values
        /// as integers, and ERROR and RESULT JSON text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateTable()
        {
            try
            {
                using (var connection = new SQLiteConnection(context))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(connection))
                    {
                        command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND UPPER(name)='TASKS'";
                        command.Prepare();

                        try
                        {
                            var reader = command.ExecuteReader();
                            var found = false;

                            while (reader.Read())
                            {
                                if (reader[0].ToString().Equals("TASKS"))
                                {
                                    found = true;
                                }
                            }

                            reader.Close();

                            if (!found)
                            {
                                command.CommandText = "CREATE TABLE \"TASKS\"(\"ID\" VARCHAR(64) PRIMARY KEY,\"STARTED\" BIGINT, \"ENDED\" BIGINT, \"STARTKIND\" INTEGER, \"TASKTYPE\" INTEGER, \"STATUS\" INTEGER, \"PROGRESS\" INTEGER, \"ERROR\" TEXT, \"RESULT\" TEXT)";
                                command.Prepare();

                                command.ExecuteNonQuery();
                            }
                        }
                        catch (SQLiteException e)
                        {
                            e.Log();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception e)
            {
                e.Log();
            }
        }

        /// <summary>
        /// Saves a task's scalar fields as an upsert: an UPDATE by ID, then an INSERT when the
        /// UPDATE changed no row or failed. RESULT is in neither statement, so saved details
        /// survive an update and a new row starts with RESULT NULL. The list entry is then updated
        /// through PushInternal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Push(DigitalAccountingLogModel model)
        {
            try
            {
                using (var connection = new SQLiteConnection(context))
                {
                    connection.Open();

                    var updated = false;

                    using (var command = new SQLiteCommand(connection))
                    {
                        command.CommandText = "UPDATE TASKS SET STARTED = @STARTED, ENDED = @ENDED, STARTKIND = @STARTKIND, TASKTYPE = @TASKTYPE, STATUS = @STATUS, PROGRESS = @PROGRESS, ERROR = @ERROR WHERE ID = @ID";
                        command.Prepare();

                        command.Parameters.AddWithValue("@ID", model.Id.ToString());
                        command.Parameters.AddWithValue("@STARTED", ToUnixSeconds(model.Started));
                        command.Parameters.AddWithValue("@ENDED", ToUnixSeconds(model.Ended));
                        command.Parameters.AddWithValue("@STARTKIND", model.StartKind);
                        command.Parameters.AddWithValue("@TASKTYPE", model.TaskType);
                        command.Parameters.AddWithValue("@STATUS", model.Status);
                        command.Parameters.AddWithValue("@PROGRESS", model.Progress);
                        // A missing error is written as NULL; otherwise the error object is stored
                        // as JSON, which Get and Fill read back.
                        command.Parameters.AddWithValue("@ERROR", model.Error != null ? JsonConvert.SerializeObject(model.Error) : null);

                        try
                        {
                            // ExecuteNonQuery returns the number of changed rows; zero means no
                            // row has this ID yet.
                            updated = command.ExecuteNonQuery() > 0;
                        }
                        catch (SQLiteException e)
                        {
                            e.Log();
                        }
                    }

                    if (!updated)
                    {
                        using (var command = new SQLiteCommand(connection))
                        {
                            command.CommandText = "INSERT INTO TASKS(ID, STARTED, ENDED, STARTKIND, TASKTYPE, STATUS, PROGRESS, ERROR) VALUES (@ID, @STARTED, @ENDED, @STARTKIND, @TASKTYPE, @STATUS, @PROGRESS, @ERROR)";
                            command.Prepare();

                            command.Parameters.AddWithValue("@ID", model.Id.ToString());
                            command.Parameters.AddWithValue("@STARTED", ToUnixSeconds(model.Started));
                            command.Parameters.AddWithValue("@ENDED", ToUnixSeconds(model.Ended));
                            command.Parameters.AddWithValue("@STARTKIND", model.StartKind);
                            command.Parameters.AddWithValue("@TASKTYPE", model.TaskType);
                            command.Parameters.AddWithValue("@STATUS", model.Status);
                            command.Parameters.AddWithValue("@PROGRESS", model.Progress);
                            command.Parameters.AddWithValue("@ERROR", model.Error != null ? JsonConvert.SerializeObject(model.Error) : null);

                            try
                            {
                                command.ExecuteNonQuery();
                            }
                            catch (SQLiteException e)
                            {
                                e.Log();
                            }
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception e)
            {
                e.Log();
            }

            // Tasks is bound to UI controls, so list changes from a background thread, such as the
            // one running the task, go through the main form's SafeInvoke.
            if (Thread.CurrentThread.IsBackground)
            {
                AppHelper.Application.MainForm.SafeInvoke(inv => PushInternal(model));
            }
            else
            {
                PushInternal(model);
            }
        }

        /// <summary>
        /// Reads one task row into a new model, or returns null when no row has this Guid. With
        /// includeResultDetails it also loads the RESULT JSON into the collection for the row's
        /// TaskType. On a database error the error is logged and the model holding only the Id and
        /// default values is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DigitalAccountingLogModel Get(Guid id, bool includeResultDetails = false)
        {
            var log = new DigitalAccountingLogModel()
            {
                Id = id
            };

            try
            {
                using (var connection = new SQLiteConnection(context))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(connection))
                    {
                        // RESULT holds a whole JSON list, so it is selected only when asked for,
                        // and plain reads skip it.
                        if (includeResultDetails)
                        {
                            command.CommandText = "SELECT ID, STARTED, ENDED, STARTKIND, TASKTYPE, STATUS, PROGRESS, ERROR, RESULT FROM TASKS WHERE ID = @ID";
                        }
                        else
                        {
                            command.CommandText = "SELECT ID, STARTED, ENDED, STARTKIND, TASKTYPE, STATUS, PROGRESS, ERROR FROM TASKS WHERE ID = @ID";
                        }

                        command.Prepare();

                        command.Parameters.AddWithValue("@ID", log.Id.ToString());

                        try
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                if (reader.HasRows && reader.Read())
                                {
                                    // Column indexes follow the SELECT list: 1 STARTED, 2 ENDED, 3
                                    // to 5 the enum values, 6 PROGRESS, 7 ERROR, 8 RESULT.
                                    log.Started = FromUnixSeconds(reader.GetInt32(1));
                                    log.Ended = FromUnixSeconds(reader.GetInt32(2));
                                    log.StartKind = (DigitalAccountingTaskStartKindEnum)reader.GetInt16(3);
                                    log.TaskType = (DigitalAccountingTaskTypeEnum)reader.GetInt16(4);
                                    log.Status = (DigitalAccountingTaskStatusEnum)reader.GetInt16(5);
                                    log.Progress = reader.GetInt32(6);
                                    log.Error = reader.IsDBNull(7) ? null : JsonConvert.DeserializeObject<DigitalAccountingTaskError>(reader.GetString(7));

                                    // RESULT stays NULL until the first detail is saved, so for
                                    // such tasks the collections stay as the model created them.
                                    if (includeResultDetails && !reader.IsDBNull(8))
                                    {
                                        switch (log.TaskType)
                                        {
                                            case DigitalAccountingTaskTypeEnum.Scanner:
                                                var scannerResult = JsonConvert.DeserializeObject<BindingList<ScannerResult>>(reader.GetString(8));
                                                log.ScannerResults.Clear();
                                                foreach (var detail in scannerResult)
                                                {
                                                    log.ScannerResults.Add(detail);
                                                }
                                                break;
                                            case DigitalAccountingTaskTypeEnum.TransferToLedger:
                                                var moveToLedgerResult = JsonConvert.DeserializeObject<BindingList<MoveToLedgerResult>>(reader.GetString(8));
                                                log.MoveToLedgerResults.Clear();
                                                foreach (var detail in moveToLedgerResult)
                                                {
                                                    log.MoveToLedgerResults.Add(detail);
                                                }
                                                break;
                                            case DigitalAccountingTaskTypeEnum.SyncFromGDrive:
                                                var gDriveResult = JsonConvert.DeserializeObject<BindingList<GDriveResult>>(reader.GetString(8));
                                                log.GDriveResults.Clear();
                                                foreach (var detail in gDriveResult)
                                                {
                                                    log.GDriveResults.Add(detail);
                                                }
                                                break;
                                            case DigitalAccountingTaskTypeEnum.SyncFromGMail:
                                                var gMailResult = JsonConvert.DeserializeObject<BindingList<GMailResult>>(reader.GetString(8));
                                                log.GMailResults.Clear();
                                                foreach (var detail in gMailResult)
                                                {
                                                    log.GMailResults.Add(detail);
                                                }
                                                break;
                                            case DigitalAccountingTaskTypeEnum.SyncFromΟneDrive:
                                                var oneDriveResult = JsonConvert.DeserializeObject<BindingList<OneDriveResult>>(reader.GetString(8));
                                                log.OneDriveResults.Clear();
                                                foreach (var detail in oneDriveResult)
                                                {
                                                    log.OneDriveResults.Add(detail);
                                                }
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // No row: callers get null and the update methods return
                                    // without writing.
                                    log = null;
                                }

                                reader.Close();
                            }
                        }
                        catch (SQLiteException e)
                        {
                            e.Log();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception e)
            {
                e.Log();
            }

            return log;
        }

        /// <summary>
        /// DoWork body for FillTasks: reads every row, newest STARTED first, without RESULT, and
        /// adds each to Tasks. Rows already added stay in the list when a cancellation stops the
        /// loop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Fill(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                using (var connection = new SQLiteConnection(context))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(connection))
                    {
                        command.CommandText = "SELECT ID, STARTED, ENDED, STARTKIND, TASKTYPE, STATUS, PROGRESS, ERROR FROM TASKS ORDER BY STARTED DESC";
                        command.Prepare();

                        try
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        // Checked before each row; setting e.Cancel makes
                                        // RunWorkerCompleted report Cancelled, which is what
                                        // FillTasks waits for before starting again.
                                        if (worker.CancellationPending)
                                        {
                                            e.Cancel = true;
                                            return;
                                        }

                                        // The ID text written by Push is parsed back to a Guid,
                                        // and both dates come back through FromUnixSeconds.
                                        var model = new DigitalAccountingLogModel
                                        {
                                            Id = Guid.Parse(reader.GetString(0)),
                                            StartKind = (DigitalAccountingTaskStartKindEnum)reader.GetInt16(3),
                                            TaskType = (DigitalAccountingTaskTypeEnum)reader.GetInt16(4),
                                            Status = (DigitalAccountingTaskStatusEnum)reader.GetInt16(5),
                                            Progress = reader.GetInt32(6),
                                            Started = FromUnixSeconds(reader.GetInt32(1)),
                                            Ended = FromUnixSeconds(reader.GetInt32(2)),
                                            Error = reader.IsDBNull(7) ? null : JsonConvert.DeserializeObject<DigitalAccountingTaskError>(reader.GetString(7))
                                        };

                                        // On the worker thread this is true, so each row is passed
                                        // to the main form on its own.
                                        if (Thread.CurrentThread.IsBackground)
                                        {
                                            AppHelper.Application.MainForm.SafeInvoke(inv => Tasks.Add(model));
                                        }
                                        else
                                        {
                                            Tasks.Add(model);
                                        }
                                    }
                                }

                                reader.Close();
                            }
                        }
                        catch (SQLiteException ex)
                        {
                            ex.Log();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                ex.Log();
            }
        }

        /// <summary>
        /// Writes the error JSON into ERROR for one row and sets it on the listed task, leaving
        /// every other field as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetError(Guid id, DigitalAccountingTaskError error)
        {
            try
            {
                using (var connection = new SQLiteConnection(context))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(connection))
                    {
                        command.CommandText = "UPDATE TASKS SET ERROR = @ERROR WHERE ID = @ID";
                        command.Prepare();

                        command.Parameters.AddWithValue("@ID", id.ToString());
                        command.Parameters.AddWithValue("@ERROR", JsonConvert.SerializeObject(error));

                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (SQLiteException e)
                        {
                            e.Log();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception e)
            {
                e.Log();
            }

            // The listed task is updated even when the database write was logged as failed.
            var task = this.Tasks.Where(t => t.Id.Equals(id)).FirstOrDefault();

            if (task != null)
            {
                if (Thread.CurrentThread.IsBackground)
                {
                    AppHelper.Application.MainForm.SafeInvoke(inv =>
                    {
                        task.Error = error;
                        Tasks.ResetItem(Tasks.IndexOf(task));
                    });
                }
                else
                {
                    task.Error = error;
                    Tasks.ResetItem(Tasks.IndexOf(task));
                }
            }
        }

        /// <summary>
        /// Saves the task's current collection for its TaskType as JSON into RESULT, replacing what
        /// was there, then adds the single new detail to the listed task through PushInternal.
        /// model must already hold every earlier detail, as the Add...Detail methods arrange
        /// through Get, or those details drop out of RESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Push<T>(DigitalAccountingLogModel model, T result)
        {
            try
            {
                using (var connection = new SQLiteConnection(context))
                {
                    connection.Open();

                    using (var command = new SQLiteCommand(connection))
                    {
                        command.CommandText = "UPDATE TASKS SET RESULT = @RESULT WHERE ID = @ID";
                        command.Prepare();

                        command.Parameters.AddWithValue("@ID", model.Id.ToString());

                        // Only the collection matching TaskType is serialised; the other
                        // collections of model are not stored.
                        switch (model.TaskType)
                        {
                            case DigitalAccountingTaskTypeEnum.Scanner:
                                command.Parameters.AddWithValue("@RESULT", JsonConvert.SerializeObject(model.ScannerResults));
                                break;
                            case DigitalAccountingTaskTypeEnum.TransferToLedger:
                                command.Parameters.AddWithValue("@RESULT", JsonConvert.SerializeObject(model.MoveToLedgerResults));
                                break;
                            case DigitalAccountingTaskTypeEnum.SyncFromGDrive:
                                command.Parameters.AddWithValue("@RESULT", JsonConvert.SerializeObject(model.GDriveResults));
                                break;
                            case DigitalAccountingTaskTypeEnum.SyncFromGMail:
                                command.Parameters.AddWithValue("@RESULT", JsonConvert.SerializeObject(model.GMailResults));
                                break;
                            case DigitalAccountingTaskTypeEnum.SyncFromΟneDrive:
                                command.Parameters.AddWithValue("@RESULT", JsonConvert.SerializeObject(model.OneDriveResults));
                                break;
                        }

                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (SQLiteException e)
                        {
                            e.Log();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception e)
            {
                e.Log();
            }

            // Same thread rule as Push: list changes from a background thread go through the main
            // form.
            if (Thread.CurrentThread.IsBackground)
            {
                AppHelper.Application.MainForm.SafeInvoke(inv => PushInternal(model, result));
            }
            else
            {
                PushInternal(model, result);
            }
        }
    }
}
