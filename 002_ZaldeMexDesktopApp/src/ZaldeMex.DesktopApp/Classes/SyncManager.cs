/*
 * Drives the application's data synchronisation through two BackgroundWorkers: one runs the
 * importer's settings initialisation, the other runs the import itself. StartSession raises the
 * init events, and a handler wired in the constructor starts the init worker; when init succeeds
 * the manager marks itself initialised and schedules a recurring "sync" job that calls SyncData.
 * SyncData runs only when both workers are idle and init has succeeded, checks connections,
 * compatibility, process priority, updater state and busy connectors, then starts the sync worker
 * under a fresh session ID. While the import runs, the "sync" job is replaced by a "checklock"
 * job, and the completion handler swaps them back, clears the session ID and, after a non-error
 * run, notifies each sync-enabled connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Gma.System.MouseKeyHook;
using System.ComponentModel;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using System.Timers;

namespace ZaldeMex.DesktopApp.Classes
{
    public class SyncManager
    {
        /// <summary>
        /// Runs Importer.InitializeSettings; its successful completion is what sets HasSynced and
        /// first schedules the "sync" job.
        /// </summary>
        private BackgroundWorker BackgroundWorkerInit = new BackgroundWorker();

        /// <summary>
        /// Runs the import; SyncData will not start it while either worker is busy.
        /// </summary>
        private BackgroundWorker BackgroundWorkerSync = new BackgroundWorker();

        /// <summary>
        /// Backs IsSyncing: set true when the sync worker's DoWork begins the import and reset to
        /// false in its completion handler.
        /// </summary>
        private bool Synced = false;

        /// <summary>
        /// Backs HasInitialized; set true only when the init worker finishes without cancellation
        /// or error, and SyncData does nothing until then.
        /// </summary>
        private bool HasSynced = false;

        /// <summary>
        /// Cleared after the first sync run that does not end in an error.
        /// </summary>
        private bool FirstSync = true;

        private string _SyncSessionID = null;

        /// <summary>
        /// Last progress reported by the importer; reset to null when init completes.
        /// </summary>
        private Importer.ProgressInfo _LatestSyncingProgressInfo = default;

        /// <summary>
        /// One-shot override of the Idle-priority check in SyncData; read and cleared through
        /// ForceSyncOneTime.
        /// </summary>
        private bool _ForceSync = false;

        /// <summary>
        /// Passed as the event arguments to OnBeforeInit, OnStartInit, OnNoDbConnection and
        /// OnBeforeSync.
        /// </summary>
        public EventArgs e;

        public string SyncSessionID
        {
            get
            {
                return _SyncSessionID;
            }
            set
            {
                _SyncSessionID = value;
            }
        }

        public delegate void OnBeforeInitHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnStartInitHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnCompleteInitHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnSuccessInitHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnCancelInitHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnErrorInitHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnBeforeSyncHandler(SyncManager syncManager, EventArgs e);

        /// <summary>
        /// Uses the DoWork signature because it is raised from inside the sync worker's DoWork with
        /// the worker as sender, and those arguments are handed on to StartImport.
        /// </summary>
        public delegate void OnStartSyncHandler(object sender, DoWorkEventArgs e);

        public delegate void OnCompleteSyncHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnSuccessSyncHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnCancelSyncHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnErrorSyncHandler(SyncManager syncManager, EventArgs e);
        
        public delegate void OnNoDbConnectionHandler(SyncManager syncManager, EventArgs e);

        public delegate void OnProgressChangeHandler(object sender, SyncManagerEventArgs e);

        public delegate void OnSyncWarningHandler(SyncManager syncManager, SyncManagerEventArgs e);
        
        /// <summary>
        /// Init events fire as OnBeforeInit then OnStartInit from StartSession, then OnCompleteInit
        /// followed by one of OnCancelInit, OnErrorInit or OnSuccessInit from the init worker's
        /// completion.
        /// </summary>
        public event OnBeforeInitHandler OnBeforeInit;

        public event OnStartInitHandler OnStartInit;

        public event OnCompleteInitHandler OnCompleteInit;

        public event OnSuccessInitHandler OnSuccessInit;

        public event OnCancelInitHandler OnCancelInit;

        public event OnErrorInitHandler OnErrorInit;

        /// <summary>
        /// Sync events fire as OnBeforeSync from SyncData, OnStartSync from the worker's DoWork,
        /// then OnCompleteSync followed by one of the cancel, error or success events.
        /// </summary>
        public event OnBeforeSyncHandler OnBeforeSync;
       
        public event OnStartSyncHandler OnStartSync;

        public event OnCompleteSyncHandler OnCompleteSync;

        public event OnSuccessSyncHandler OnSuccessSync;

        public event OnCancelSyncHandler OnCancelSync;

        public event OnErrorSyncHandler OnErrorSync;

        public event OnNoDbConnectionHandler OnNoDbConnection;

        public event OnProgressChangeHandler OnProgressChange;

        public event OnSyncWarningHandler OnSyncWarning;

        public bool IsSyncing
        {
            get
            {
                return Synced;
            }
        }

        public Importer.ProgressInfo LatestSyncingProgressInfo
        {
            get
            {
                return _LatestSyncingProgressInfo;
            }
            private set
            {
                _LatestSyncingProgressInfo = value;
            }
        }

        public bool HasInitialized
        {
            get
            {
                return HasSynced;
            }
            set
            {
                HasSynced = value;
            }
        }

        public bool HasConnections
        {
            get
            {
                // True when any connection allows sync, or when the Log connection is usable even
                // if none allows sync.
                var connectionCount = AppHelper.Application.Importer.Connections.Any(x => x.Value.AllowSync) || HasDigitalAccounting;
                return connectionCount;
            }
        }

        public bool HasDigitalAccounting
        {
            get
            {
                return HasLogConnection();
            }
        }

        public bool HasBridgeFiles
        {
            get
            {
                return HasLogConnection();
            }
        }

        private bool HasLogConnection()
        {
            // A missing Log entry yields a default pair whose Value is null, so the first test
            // below returns false.
            var sql = AppHelper.Application.Importer.Connections.FirstOrDefault(c => c.Key == ProductTypeEnum.Log);
            if (sql.Value != null && sql.Value.Active == DbConnection.ConnectionStatusEnum.OK && !String.IsNullOrEmpty(sql.Value.Host) && !String.IsNullOrEmpty(sql.Value.Database) && !String.IsNullOrEmpty(sql.Value.Username))
            {
                return true;
            }
            return false;
        }

        public bool HasTaxPapers
        {
            get
            {
                // Same usability test as HasLogConnection, applied to the Tax connection.
                var sql = AppHelper.Application.Importer.Connections.FirstOrDefault(c => c.Key == ProductTypeEnum.Tax);
                if (sql.Value != null && sql.Value.Active == DbConnection.ConnectionStatusEnum.OK && !String.IsNullOrEmpty(sql.Value.Host) && !String.IsNullOrEmpty(sql.Value.Database) && !String.IsNullOrEmpty(sql.Value.Username))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Reading this property consumes the flag: the first read after it is set returns true and
        /// clears it, so later reads return false.
        /// </summary>
        public bool ForceSyncOneTime
        {
            get
            {
                if(_ForceSync)
                {
                    _ForceSync = false;
                    return true;
                }
                return false;
            }
            set
            {
                _ForceSync = value;
            }
        }

        /// <summary>
        /// Wires both workers and subscribes the manager's own handlers, so the init worker,
        /// session IDs and the import start are driven by these events even when no outside code
        /// subscribes.
        /// </summary>
        public SyncManager()
        {
            this.BackgroundWorkerInit.WorkerReportsProgress = true;
            this.BackgroundWorkerInit.WorkerSupportsCancellation = true;
            this.BackgroundWorkerInit.DoWork += new DoWorkEventHandler(this.BackgroundWorkerInitData_DoWork);
            this.BackgroundWorkerInit.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorkerInit_RunWorkerCompleted);

            this.BackgroundWorkerSync.WorkerReportsProgress = true;
            this.BackgroundWorkerSync.WorkerSupportsCancellation = true;
            this.BackgroundWorkerSync.DoWork += new DoWorkEventHandler(this.BackgroundWorkerSyncData_DoWork);
            this.BackgroundWorkerSync.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorkerSyncData_RunWorkerCompleted);

            OnStartInit += SyncManager_OnStartInit;
            OnBeforeSync += SyncManager_OnBeforeSync;
            OnStartSync += SyncManager_OnStartSync;
            OnCompleteSync += SyncManager_OnCompleteSync;
        }

        private void NewSyncSession()
        {
            // The session ID is a new GUID string, passed to StartImport for the run.
            SyncSessionID = Guid.NewGuid().ToString();
        }

        private void ClearSyncSession()
        {
            // An empty string, not null, marks that no sync run is in progress.
            SyncSessionID = "";
        }

        private void ResetSyncSession()
        {
            ClearSyncSession();
            NewSyncSession();
        }

        /// <summary>
        /// Starts the session
        /// </summary>
        public void StartSession()
        {
            if (OnBeforeInit != null)
            {
                OnBeforeInit(this, e);
            }

            if (OnStartInit != null)
            {
                OnStartInit(this, e);
            }
        }

        /// <summary>
        /// Stops the sync job
        /// </summary>
        public void StopSession()
        {
            // Stops only the recurring "sync" job; a worker that is already running is not
            // cancelled here.
            AppHelper.Application.StopJob("sync");
        }

        /// <summary>
        /// Cancel the session
        /// </summary>
        public void CancelSync()
        {
            // CancelAsync only sets the worker's CancellationPending flag; the sync worker and its
            // DoWork arguments are passed to StartImport, where a cancellation can be seen.
            if (BackgroundWorkerInit.IsBusy)
            {
                BackgroundWorkerInit.CancelAsync();
            }

            if (BackgroundWorkerSync.IsBusy)
            {
                BackgroundWorkerSync.CancelAsync();
            }

            // Reschedules the recurring "sync" job so periodic syncing carries on after a cancel.
            AppHelper.Application.StartJob("sync", Consts.SYNC_INTERVAL, SyncData, AppHelper.Application.MainForm, false);
        }

        /// <summary>
        /// Triggers the data sync
        /// </summary>
        public void SyncData(object sender, EventArgs e)
        {
            // Matches the event-handler shape expected by StartJob, so the recurring "sync" job
            // can call it.
            SyncData();
        }

        /// <summary>
        /// Start to sync
        /// </summary>
        public void SyncData()
        {
            // A call that arrives while either worker is busy, or before init has succeeded, is
            // silently ignored.
            if (!BackgroundWorkerSync.IsBusy && !BackgroundWorkerInit.IsBusy)
            {
                if (HasInitialized)
                {
                    // One args object per call; each check below adds at most one warning and
                    // returns, so a warning event carries a single message.
                    var eventArgs = new SyncManagerEventArgs();
                    eventArgs.ProgressInfo = new Importer.ProgressInfo();
                    eventArgs.ProgressInfo.Warnings = new List<string>();

                    // OnNoDbConnection receives the shared e field, not eventArgs.
                    if (!HasConnections)
                    {
                        if (OnNoDbConnection != null)
                        {
                            OnNoDbConnection(this, e);
                        }
                        return;
                    }

                    if (AppHelper.Application.IsCompatible == false)
                    {
                        // Warnings are added only when someone listens, but the sync is skipped
                        // either way.
                        if (OnSyncWarning != null)
                        {
                            eventArgs.ProgressInfo.Warnings.Add("Η έκδοση του connector δεν είναι συμβατή");
                            OnSyncWarning(this, eventArgs);
                        }
                        return;
                    }

                    // ForceSyncOneTime is evaluated first, so a pending force flag is consumed on
                    // any call that reaches this check, even when the priority is not Idle.
                    if (ForceSyncOneTime == false && AppHelper.Application.ProcessPriority.CurrentPriority == ProcessPriorityClass.Idle)
                    {
                        if (OnSyncWarning != null)
                        {
                            eventArgs.ProgressInfo.Warnings.Add("Η προτεραιότητα \"Idle\" δεν επιτρέπει συγχρονισμό");
                            OnSyncWarning(this, eventArgs);
                        }
                        return;
                    }

                    if (AppHelper.Application.Updater.IsUpdating == true)
                    {
                        if (OnSyncWarning != null)
                        {
                            eventArgs.ProgressInfo.Warnings.Add("Η εφαρμογή αναβαθμίζεται");
                            OnSyncWarning(this, eventArgs);
                        }
                        return;
                    }

                    // Only sync-enabled connections matter; the first one whose connector is not
                    // idle blocks the run.
                    foreach (var connection in AppHelper.Application.Importer.Connections)
                    {
                        if (connection.Value.AllowSync && !connection.Value.IsConnectorIdle())
                        {
                            if (OnSyncWarning != null)
                            {
                                eventArgs.ProgressInfo.Warnings.Add($"Υπάρχει ενεργός Connector στο προϊόν '{connection.Key}'");
                                OnSyncWarning(this, eventArgs);
                            }
                            return;
                        }
                    }

                    // The constructor's OnBeforeSync handler replaces the session ID here, before
                    // the worker starts.
                    if (OnBeforeSync != null)
                    {
                        OnBeforeSync(this, e);
                    }
                    AppHelper.Application.SystemTray.RefreshStatus();
                    BackgroundWorkerSync.RunWorkerAsync();
                }
            }
        }

        private void SyncManager_OnCompleteSync(SyncManager syncManager, EventArgs e)
        {
            // Runs before the cancel, error or success events, so their handlers see an empty
            // session ID.
            ClearSyncSession();
        }

        private void SyncManager_OnBeforeSync(SyncManager syncManager, EventArgs e)
        {
            ResetSyncSession();
        }

        private void SyncManager_OnStartInit(object sender, EventArgs e)
        {
            // Guards against RunWorkerAsync throwing when StartSession is called while init is
            // still running.
            if (BackgroundWorkerInit.IsBusy == false)
            {
                BackgroundWorkerInit.RunWorkerAsync();
            }
        }

        private void SyncManager_OnStartSync(object sender, DoWorkEventArgs e)
        {
            Logging.Ping("StartSync", "");
            AppHelper.Application.Importer.RefreshDocuments();
            // Removing before adding keeps one progress subscription on the shared importer across
            // repeated runs.
            AppHelper.Application.Importer.OnProgress -= Importer_OnProgress;
            AppHelper.Application.Importer.OnProgress += Importer_OnProgress;
            AppHelper.Application.Importer.StartImport(SyncSessionID, sender, e);
            // Holds the worker two seconds after StartImport returns; IsBusy stays true, so
            // SyncData ignores calls until completion runs.
            System.Threading.Thread.Sleep(2000);
        }

        /// <summary>
        /// When the importer has progress to report
        /// </summary>
        /// <param name="importer"></param>
        /// <param name="e"></param>
        private void Importer_OnProgress(Importer importer, Importer.ImporterEventArgs e)
        {
            // The fractional percentage is truncated to an int, e.g. 42.9 reports 42.
            BackgroundWorkerSync.ReportProgress((int)e.ProgressInfo.Percentage);
            LatestSyncingProgressInfo = e.ProgressInfo;

            if (OnProgressChange != null)
            {
                // Each change goes out in a new SyncManagerEventArgs wrapping the stored progress.
                OnProgressChange(this, new SyncManagerEventArgs() { ProgressInfo = LatestSyncingProgressInfo });
            }
        }

        private void BackgroundWorkerInitData_DoWork(object sender, DoWorkEventArgs e)
        {
            AppHelper.Application.Importer.InitializeSettings();
        }

        /// <summary>
        /// Triggered when init is done
        /// </summary>
        private void BackgroundWorkerInit_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LatestSyncingProgressInfo = null;

            if (OnCompleteInit != null)
            {
                OnCompleteInit(this, e);
            }

            // OnCompleteInit fires first in every case; after a cancel HasSynced stays false and
            // no "sync" job is scheduled.
            if (e.Cancelled)
            {
                if (OnCancelInit != null)
                {
                    OnCancelInit(this, e);
                }
            }
            else if (e.Error != null)
            {
                if (OnErrorInit != null)
                {
                    OnErrorInit(this, e);
                }
                // After notifying subscribers, the worker's exception is rethrown from the
                // completion handler; HasSynced stays false, so SyncData keeps ignoring calls.
                if (e.Error is System.Net.WebException)
                {
                    throw (System.Net.WebException)e.Error;
                }
                throw e.Error;
            }
            else
            {
                HasSynced = true;

                if (OnSuccessInit != null)
                {
                    OnSuccessInit(this, e);
                }

                // The first successful init is what starts the recurring "sync" job that calls
                // SyncData.
                AppHelper.Application.StartJob("sync", Consts.SYNC_INTERVAL, SyncData, AppHelper.Application.MainForm, false);

                // backgroundWorkerStarted keeps this block to a single run; the standalone
                // notification form starts its job and the reference is then dropped.
                if (!AppHelper.Application.backgroundWorkerStarted && !AppHelper.Application.IsSol)
                {
                    AppHelper.Application.backgroundWorkerStarted = true;
                    AppHelper.Application.NotificationFormStandalone.StartBackgroundJob();
                    AppHelper.Application.NotificationFormStandalone = null;
                }
            }
        }

        /// <summary>
        /// Actual import process
        /// Entry point after init
        /// </summary>
        private void BackgroundWorkerSyncData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Synced keeps a second DoWork from starting the import while one run is marked
            // active; the constructor subscribes OnStartSync, so the handler is normally present.
            if (Synced == false && OnStartSync != null)
            {
                Synced = true;
                AppHelper.Application.SystemTray.RefreshStatus();
                // The recurring "sync" job is paused for the run and replaced by a "checklock" job
                // on the importer's CheckLock; the completion handler reverses this.
                AppHelper.Application.StopJob("sync");
                AppHelper.Application.StartJob("checklock", Consts.CHECK_LOCK, AppHelper.Application.Importer.CheckLock, AppHelper.Application.MainForm, true);

                OnStartSync(sender, e);
            }
        }

        private void BackgroundWorkerSyncData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Logging.Ping("StopSync", "");
            Synced = false;
            AppHelper.Application.SystemTray.RefreshStatus();

            // Errors from the connections notice are swallowed so the rest of completion still
            // runs.
            try
            {
                // The notice is refreshed only when fewer than three connections exist and IsSol
                // is false.
                if (AppHelper.Application.Importer.Connections.Count < 3 && !AppHelper.Application.IsSol)
                {
                    AppHelper.Application.SystemTray.UpdateConnectionsNotice();
                }
            }
            catch { }

            AppHelper.Application.StopJob("checklock");

            if (OnCompleteSync != null)
            {
                OnCompleteSync(this, e);
            }

            // OnCompleteSync has already cleared the session ID; exactly one outcome branch
            // follows.
            if (e.Cancelled)
            {
                if (OnCancelSync != null)
                {
                    OnCancelSync(this, e);
                }
                AppHelper.Application.SystemTray.RefreshStatus();
            }
            else if (e.Error != null)
            {
                if (OnErrorSync != null)
                {
                    OnErrorSync(this, e);
                }
                // The "sync" job is restarted before rethrowing, because the throw skips the
                // connection callbacks and the reschedule at the end of this method.
                AppHelper.Application.StartJob("sync", Consts.SYNC_INTERVAL, SyncData, AppHelper.Application.MainForm, false);
                if (e.Error is System.Net.WebException)
                {
                    throw (System.Net.WebException)e.Error;
                }
                throw e.Error;
            }
            else
            {
                if (OnSuccessSync != null)
                {
                    OnSuccessSync(this, e);
                }
                AppHelper.Application.SystemTray.RefreshStatus();
            }

            if (FirstSync == true)
            {
                FirstSync = false;
            }

            // Each sync-enabled connection is told the run finished; this runs after a cancel or a
            // success.
            foreach (var connection in AppHelper.Application.Importer.Connections)
            {
                if (connection.Value.AllowSync)
                {
                    connection.Value.OnSyncCompleted();
                }
            }

            // Restores the recurring "sync" job that DoWork stopped, so the next periodic SyncData
            // call can start another run.
            AppHelper.Application.StartJob("sync", Consts.SYNC_INTERVAL, SyncData, AppHelper.Application.MainForm, false);
        }

        /// <summary>
        /// Carries an importer ProgressInfo; used both for progress updates and, with its Warnings
        /// list filled, for sync warnings.
        /// </summary>
        public class SyncManagerEventArgs : EventArgs
        {
            private Importer.ProgressInfo _ProgressInfo;

            public Importer.ProgressInfo ProgressInfo
            {
                get
                {
                    return _ProgressInfo;
                }
                set
                {
                    _ProgressInfo = value;
                }
            }
        }
    }
}
