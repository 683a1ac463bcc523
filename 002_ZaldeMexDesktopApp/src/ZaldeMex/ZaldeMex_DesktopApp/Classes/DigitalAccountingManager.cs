/*
 * Coordinates the digital-accounting background jobs: the Google Drive, Gmail and OneDrive
 * downloaders, a looping pre-processing (OCR) worker that scans the scan folder, and an on-demand
 * ledger-transfer worker. Each downloader follows the same path. A timer or caller starts it,
 * DoWork re-arms its timer and marks it running, the matching helper moves remote files into a
 * session and downloads them to a temporary folder, and ProcessFolder moves them into per-company
 * subfolders of the scan folder. Progress callbacks become progress events that write per-result
 * details to the task log. The shared _onTransferring flag keeps OCR pre-processing from starting
 * or scanning while a ledger transfer or a single-file OCR is in progress. State changes reach the
 * UI through the public events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Calnenia.API.Digital;
using Calnenia.API.Digital.Models;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Forms;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Helpers;
using Timer = System.Timers.Timer;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class DigitalAccountingManager
    {
        #region Props
        /// <summary>
        /// True while the Google Drive or OneDrive downloader is busy or still has a cancellation
        /// pending. The completion handlers use it to raise OnCompleteDASyncEvent only when none of
        /// these is still running.
        /// </summary>
        public bool IsSyncing =>
            _gdriveDownloaderWorker.IsBusy ||
            _gdriveDownloaderWorker.CancellationPending ||
            _gdriveDownloaderWorker.IsBusy ||
            _gdriveDownloaderWorker.CancellationPending ||
            _onedriveDownloaderWorker.IsBusy ||
            _onedriveDownloaderWorker.CancellationPending;
        /// <summary>
        /// False until the first TransferToLedger call creates the worker; after that it follows
        /// the latest worker's busy or cancelling state.
        /// </summary>
        public bool IsTransferringToLedger => _transferToLedgerWorker != null && (_transferToLedgerWorker.IsBusy || _transferToLedgerWorker.CancellationPending);
        #endregion Props

        #region Fiels
        private readonly GDriveDownloaderWorker _gdriveDownloaderWorker;
        private readonly GMailDownloaderWorker _gmailDownloaderWorker;
        private readonly OneDriveDownloaderWorker _onedriveDownloaderWorker;
        private readonly BackgroundWorker _preProcessFilesWorker;
        /// <summary>
        /// Replaced with a new instance on every TransferToLedger call, so it always refers to the
        /// most recent transfer.
        /// </summary>
        private TransferToLedgerWorker _transferToLedgerWorker;


        private readonly OcrImport _ocrImport;
        private readonly GDriveHelper _gdrive;
        private readonly GMailHelper _gmail;
        private readonly OneDriveHelper _onedrive;

        /// <summary>
        /// Shared gate between ledger transfer, single-file OCR and the pre-processing loop. While
        /// it is true, StartPreProcessFilesWorker does nothing and the OCR DoWork skips the folder
        /// scan.
        /// </summary>
        private bool _onTransferring;

        private readonly Timer _timerTransferToLedgerWorker;
        private readonly Timer _timerGDriveDownloaderWorker;
        private readonly Timer _timerGMailDownloaderWorker;
        private readonly Timer _timerOneDriveDownloaderWorker;
        private readonly Timer _timerPreProcessFilesWorker;
        /// <summary>
        /// Remembers the Elapsed handler that ScheduleWork attached to each timer, so rescheduling
        /// can detach the old one and a timer never fires more than one callback.
        /// </summary>
        private readonly Dictionary<Timer, System.Timers.ElapsedEventHandler> _timerHandlers = new Dictionary<Timer, System.Timers.ElapsedEventHandler>();
        #endregion Fields

        #region Events
        public event EventHandler<GDriveDownloaderWorkerEventArgs> GDriveDownloaderWorkerEvent;
        public event EventHandler<GMailDownloaderWorkerEventArgs> GMailDownloaderWorkerEvent;
        public event EventHandler<OneDriveDownloaderWorkerEventArgs> OneDriveDownloaderWorkerEvent;

        public event EventHandler<LedgerSchehdulerEventArgs> LedgerScehdulerEvent;
        public event EventHandler<DigitalAccountingFormEventArgs> DigitalAccountingFormEvent;

        public event EventHandler<GDriveProgressEventArgs> GDriveProgressEvent;
        public event EventHandler<GMailProgressEventArgs> GMailProgressEvent;
        public event EventHandler<OneDriveProgressEventArgs> OneDriveProgressEvent;

        public event EventHandler<OnCompleteDASyncEventArgs> OnCompleteDASyncEvent;
        public event EventHandler<OnCompleteTransferToLedgerEventArgs> OnCompleteTransferToLedgerEvent;
        #endregion Events

        #region Ctor
        /// <summary>
        /// Creates the workers and timers and wires their handlers. The three progress events are
        /// also subscribed by the manager itself, so every helper progress callback reaches
        /// ReportProgress and the task log even when no UI is listening. Only the pre-processing
        /// worker is configured here for progress and cancellation; the downloader worker types are
        /// used as constructed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DigitalAccountingManager()
        {
            _gdriveDownloaderWorker = new GDriveDownloaderWorker();
            _gmailDownloaderWorker = new GMailDownloaderWorker();
            _onedriveDownloaderWorker = new OneDriveDownloaderWorker();
            _preProcessFilesWorker = new BackgroundWorker();
            _ocrImport = new OcrImport();
            _timerTransferToLedgerWorker = new Timer();
            _timerGDriveDownloaderWorker = new Timer();
            _timerGMailDownloaderWorker = new Timer();
            _timerOneDriveDownloaderWorker = new Timer();
            _timerPreProcessFilesWorker = new Timer();
            _gdrive = GDriveHelper.Get();

            _gdriveDownloaderWorker.DoWork += _gdriveDownloaderWorker_DoWork;
            _gdriveDownloaderWorker.RunWorkerCompleted += _gdriveDownloaderWorker_RunWorkerCompleted;
            _gdriveDownloaderWorker.ProgressChanged += _gdriveDownloaderWorker_ProgressChanged;
            GDriveProgressEvent += DigitalAccountingManager_GDriveProgressEvent;

            _gmail = GMailHelper.Get();

            _gmailDownloaderWorker.DoWork += _gmailDownloaderWorker_DoWork;
            _gmailDownloaderWorker.RunWorkerCompleted += _gmailDownloaderWorker_RunWorkerCompleted;
            _gmailDownloaderWorker.ProgressChanged += _gmailDownloaderWorker_ProgressChanged;
            GMailProgressEvent += DigitalAccountingManager_GMailProgressEvent;

            _onedrive = OneDriveHelper.Get();

            _onedriveDownloaderWorker.DoWork += _onedriveDownloaderWorker_DoWork;
            _onedriveDownloaderWorker.RunWorkerCompleted += _onedriveDownloaderWorker_RunWorkerCompleted;
            _onedriveDownloaderWorker.ProgressChanged += _onedriveDownloaderWorker_ProgressChanged;
            OneDriveProgressEvent += DigitalAccountingManager_OneDriveProgressEvent;

            _preProcessFilesWorker.WorkerReportsProgress = true;
            _preProcessFilesWorker.WorkerSupportsCancellation = true;
            _preProcessFilesWorker.DoWork += _ocrFilesWorker_DoWork;
            _preProcessFilesWorker.RunWorkerCompleted += _ocrFilesWorker_RunWorkerCompleted;
            _preProcessFilesWorker.ProgressChanged += _ocrFilesWorker_ProgressChanged;
        }
        #endregion Ctor

        #region Methods

        /// <summary>
        /// Raises DigitalAccountingFormEvent with the requested transfer-button state. It checks
        /// the application-wide manager instance rather than this one, and stays silent while a
        /// ledger transfer is running so the button is not re-enabled mid-transfer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TriggerDigitalAccountingFormEvent(bool value)
        {

            if (!AppHelper.Application.DigitalAccountingManager.IsTransferringToLedger)
            {
                DigitalAccountingFormEvent?.Invoke(this, new DigitalAccountingFormEventArgs { TransferToLedgerEnabled = value });
            }
        }

        /// <summary>
        /// Every message is logged. The dialog is optional and is shown through SafeInvoke on the
        /// main form, so it can be called from worker or timer threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowMessage(string message, bool showMessage)
        {
            Logging.Log(message);
            if (showMessage)
            {
                AppHelper.Application.MainForm.SafeInvoke(frm => { DXMessageBox.Show(message); });
            }
        }

        /// <summary>
        /// Arms the downloader and pre-processing jobs first, then the ledger scheduler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            StartWorkers();
            StartLedgerScheduler();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            StopWorkers();
            StopLedgerScheduler();
        }

        /// <summary>
        /// Synchronized locks on the instance, so concurrent calls run one at a time. Existing
        /// scheduler tasks are cleared before one is added, which keeps repeated calls from
        /// stacking duplicate jobs. The interval is divided by 60000 as a double, so 1800000
        /// becomes 30.0 and 90000 becomes 1.5. Any exception is logged and swallowed; when the
        /// scheduler is disabled, existing tasks are left untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public void StartLedgerScheduler(bool force = false)
        {
            try
            {
                if (AppHelper.Application.LedgerSchedulerEnabled)
                {
                    DigitalAccountingScheduler.Instance.ClearTasks();
                    DigitalAccountingScheduler.Instance.IntervalInMinutes(AppHelper.Application.LedgerSchedulerStartTime, 0, AppHelper.Application.LedgerSchedulerInterval / (double)60000, () => { DoSchedulerJob(); });
                }
            }
            catch (Exception ex)
            {
                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Clears every task on the shared scheduler instance, not only the one this manager added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopLedgerScheduler()
        {
            DigitalAccountingScheduler.Instance.ClearTasks();
        }

        /// <summary>
        /// Runs on each scheduler tick. DayOfWeek casts to 0 for Sunday through 6 for Saturday and
        /// indexes the per-day settings array; only an entry equal to 1 enables that day, and
        /// nothing happens while a transfer is already in progress. When nothing listens to
        /// LedgerScehdulerEvent, the form that handles it is not open. The method sets the two
        /// AppHelper flags and loads the DigitalAccounting form on the UI thread, leaving that form
        /// to start the transfer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoSchedulerJob(bool force = false)
        {
            var dayOfWeek = (int)DateTime.Now.DayOfWeek;
            if (AppHelper.Application.LedgerSchedulerEnabledOnDays[dayOfWeek] == 1 && !_onTransferring)
            {
                if (LedgerScehdulerEvent == null)
                {
                    AppHelper.ForceOpenMainForm = true;
                    AppHelper.InvokeLedgerScehdulerEvent = true;
                    AppHelper.Application.MainForm.SafeInvoke(x => x.LoadForm(AppHelper.UI_ChildForms.DigitalAccounting, true, false));
                }
                else
                {
                    TriggerLedgerSchedulerEvent();
                }
            }
        }

        /// <summary>
        /// Listeners receive StartTransfer = true; the transfer completion handler raises the same
        /// event with false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TriggerLedgerSchedulerEvent()
        {
            LedgerScehdulerEvent?.Invoke(this, new LedgerSchehdulerEventArgs { StartTransfer = true });
        }

        #region GDrive
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartGDriveWorker(bool force = false)
        {
        }

        /// <summary>
        /// Records the next run time, arms the Google Drive timer with StartGDriveWorker as its
        /// callback, and publishes the worker's current running and cancelling state to listeners.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScheduleGDriveWorker()
        {
            var nextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GDriveInterval);
            AppHelper.Application.GDriveNextRun = nextRun;
            ScheduleWork(_timerGDriveDownloaderWorker, AppHelper.Application.GDriveInterval, StartGDriveWorker);
            GDriveDownloaderWorkerEvent?.Invoke(this,
                new GDriveDownloaderWorkerEventArgs
                {
                    IsRunning = GDriveWorkerIsRunning(),
                    IsCancelling = _gdriveDownloaderWorker.CancellationPending
                });
        }

        /// <summary>
        /// Stops only the timer; a download already in progress keeps running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DescheduleGDriveWorker()
        {
            _timerGDriveDownloaderWorker.Stop();
        }

        /// <summary>
        /// Does nothing if the worker is idle. Listeners are told the worker is cancelling before
        /// CancelAsync is requested, and CancelAsync is issued only once even if this is called
        /// repeatedly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopGDriveWorker()
        {
            if (_gdriveDownloaderWorker.IsBusy)
            {
                GDriveDownloaderWorkerEvent?.Invoke(this,
                    new GDriveDownloaderWorkerEventArgs
                    {
                        IsRunning = true,
                        IsCancelling = true
                    });
                if (!_gdriveDownloaderWorker.CancellationPending)
                {
                    _gdriveDownloaderWorker.CancelAsync();
                }
            }
        }
        #endregion GDrive

        #region GMail
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartGMailWorker(bool force = false)
        {
        }

        /// <summary>
        /// Same steps as the Google Drive version, using the Gmail interval, timer and worker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScheduleGMailWorker()
        {
            var nextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GMailInterval);
            AppHelper.Application.GMailNextRun = nextRun;
            ScheduleWork(_timerGMailDownloaderWorker, AppHelper.Application.GMailInterval, StartGMailWorker);
            GMailDownloaderWorkerEvent?.Invoke(this,
                new GMailDownloaderWorkerEventArgs
                {
                    IsRunning = GMailWorkerIsRunning(),
                    IsCancelling = _gmailDownloaderWorker.CancellationPending
                });
        }

        /// <summary>
        /// Stops only the Gmail timer; a run in progress is unaffected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DescheduleGMailWorker()
        {
            _timerGMailDownloaderWorker.Stop();
        }

        /// <summary>
        /// Requests cancellation only when the Gmail worker is busy and no cancellation is already
        /// pending, after notifying listeners.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopGMailWorker()
        {
            if (_gmailDownloaderWorker.IsBusy)
            {
                GMailDownloaderWorkerEvent?.Invoke(this,
                    new GMailDownloaderWorkerEventArgs
                    {
                        IsRunning = true,
                        IsCancelling = true
                    });

                if (!_gmailDownloaderWorker.CancellationPending)
                {
                    _gmailDownloaderWorker.CancelAsync();
                }
            }
        }
        #endregion GMail

        #region OneDrive
        /// <summary>
        /// The OneDrive helper is initialized on every call, even when OneDrive is disabled. The
        /// flag is inverted on the way in: a timer tick passes force = false, so StartAsync
        /// receives true, while a forced manual start passes false. A busy worker is not restarted;
        /// the tick is simply skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartOneDriveWorker(bool force = false)
        {
            _onedrive.Init();
            if (AppHelper.Application.OneDriveEnabled)
            {
                if (!_onedriveDownloaderWorker.IsBusy)
                {
                    _onedriveDownloaderWorker.StartAsync(!force);
                }
            }
            else
            {
                OneDriveDownloaderWorkerEvent?.Invoke(this,
                    new OneDriveDownloaderWorkerEventArgs
                    {
                        IsRunning = false,
                        IsCancelling = true //SI ESTA DESHABILITADO TAMBIEN ESTA VISTO COMO QUE SE ESTA DETENIENDO
                    });
            }
        }

        /// <summary>
        /// Records the next OneDrive run, re-arms its timer and reports the worker's current state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScheduleOneDriveWorker()
        {
            var nextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.OneDriveInterval);
            AppHelper.Application.OneDriveNextRun = nextRun;
            ScheduleWork(_timerOneDriveDownloaderWorker, AppHelper.Application.OneDriveInterval, StartOneDriveWorker);
            OneDriveDownloaderWorkerEvent?.Invoke(this,
                new OneDriveDownloaderWorkerEventArgs
                {
                    IsRunning = OneDriveWorkerIsRunning(),
                    IsCancelling = _onedriveDownloaderWorker.CancellationPending
                });
        }

        /// <summary>
        /// Stops only the OneDrive timer; StopOneDriveWorker is needed to cancel a run in progress.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DescheduleOneDriveWorker()
        {
            _timerOneDriveDownloaderWorker.Stop();
        }

        /// <summary>
        /// Only a busy worker is cancelled, after listeners are told it is cancelling; CancelAsync
        /// is not repeated while one is pending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopOneDriveWorker()
        {
            if (_onedriveDownloaderWorker.IsBusy)
            {
                OneDriveDownloaderWorkerEvent?.Invoke(this,
                    new OneDriveDownloaderWorkerEventArgs
                    {
                        IsRunning = true,
                        IsCancelling = true
                    });

                if (!_onedriveDownloaderWorker.CancellationPending)
                {
                    _onedriveDownloaderWorker.CancelAsync();
                }
            }
        }
        #endregion OneDrive

        #region OCR
        /// <summary>
        /// The single entry point for the pre-processing loop. It starts nothing while
        /// _onTransferring is set or a pass is already running; RunWorkerAsync would throw on a
        /// busy worker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartPreProcessFilesWorker(bool force = false)
        {
            if (!_onTransferring && !_preProcessFilesWorker.IsBusy)
            {
                _preProcessFilesWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Cancellation is cooperative: the running pass stops at its next cancellation check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopPreProcessFilesWorker()
        {
            if (_preProcessFilesWorker.IsBusy)
            {
                _preProcessFilesWorker.CancelAsync();
            }
        }
        #endregion OCR

        /// <summary>
        /// Only OneDrive gets a timer here, and its first run comes one interval from now rather
        /// than immediately. The next-run stamp and an idle state event let the UI show the
        /// schedule. Pre-processing starts at once when it is enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartWorkers()
        {
            if (AppHelper.Application.OneDriveEnabled)
            {
                ScheduleWork(_timerOneDriveDownloaderWorker, AppHelper.Application.OneDriveInterval, StartOneDriveWorker);
                AppHelper.Application.OneDriveNextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.OneDriveInterval);
                OneDriveDownloaderWorkerEvent?.Invoke(this,
                    new OneDriveDownloaderWorkerEventArgs
                    {
                        IsRunning = false,
                        IsCancelling = false
                    });
            }
            if (AppHelper.Application.PreProcessEnabled)
            {
                StartPreProcessFilesWorker();
            }
        }

        /// <summary>
        /// Re-arms a timer with a new interval and callback. The timer is stopped first. Any
        /// handler attached by an earlier call is detached under the lock, so rescheduling replaces
        /// the callback instead of adding another. AutoReset makes the timer keep firing every
        /// interval, calling callback(false) on a thread-pool thread. The returned task completes
        /// on the first tick only, because later TrySetResult calls do nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task ScheduleWork(Timer timer, double milliseconds, Action<bool> callback)
        {
            var tcs = new TaskCompletionSource<bool>();
            timer.Stop();
            System.Timers.ElapsedEventHandler handler = (obj, args) =>
            {
                tcs.TrySetResult(true);
                callback?.Invoke(false);
            };
            lock (_timerHandlers)
            {
                System.Timers.ElapsedEventHandler previous;
                if (_timerHandlers.TryGetValue(timer, out previous))
                {
                    timer.Elapsed -= previous;
                }
                _timerHandlers[timer] = handler;
                timer.Elapsed += handler;
            }
            timer.Interval = milliseconds;
            timer.AutoReset = true;
            timer.Start();

            return tcs.Task;
        }

        /// <summary>
        /// Cancels the Google Drive and Gmail runs in progress, stops the OneDrive timer before
        /// cancelling its run so a tick cannot restart it, and then cancels pre-processing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopWorkers()
        {
            StopGDriveWorker();
            StopGMailWorker();
            DescheduleOneDriveWorker();
            StopOneDriveWorker();
            StopPreProcessFilesWorker();
        }

        /// <summary>
        /// Also counts a pending cancellation as running, so the UI does not treat a stopping
        /// worker as idle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GDriveWorkerIsRunning()
        {
            return _gdriveDownloaderWorker.IsBusy || _gdriveDownloaderWorker.CancellationPending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GDriveWorkerIsCancelling()
        {
            return _gdriveDownloaderWorker.CancellationPending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GMailWorkerIsRunning()
        {
            return _gmailDownloaderWorker.IsBusy || _gmailDownloaderWorker.CancellationPending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GMailWorkerIsCancelling()
        {
            return _gmailDownloaderWorker.CancellationPending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OneDriveWorkerIsRunning()
        {
            return _onedriveDownloaderWorker.IsBusy || _onedriveDownloaderWorker.CancellationPending;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OneDriveWorkerIsCancelling()
        {
            return _onedriveDownloaderWorker.CancellationPending;
        }

        #region TransferToLedger
        /// <summary>
        /// Records a ledger-scheduler failure as a task that is created, started and finished at
        /// once with e wrapped in a DigitalWorkerException. The task is always created with the
        /// Scheduled start kind; the scheduled argument is passed only to FinishTask.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateLedgerSchedulerError(string e, bool scheduled = false)
        {
            var id = DigitalAccountingLogger.Get().CreateTask(DigitalAccountingTaskTypeEnum.TransferToLedger, DigitalAccountingTaskStartKindEnum.Scheduled);
            DigitalAccountingLogger.Get().StartTask(id);
            DigitalAccountingLogger.Get().FinishTask(id, new DigitalWorkerException(e), scheduled);
        }

        /// <summary>
        /// Pre-processing is cancelled and _onTransferring is set before the worker starts, so the
        /// OCR loop neither restarts nor scans during the transfer. The caller's completion handler
        /// is subscribed before the manager's, so it runs first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TransferToLedger(DoWorkEventHandler DoWork, RunWorkerCompletedEventHandler RunWorkerCompleted, bool scheduled)
        {
            StopPreProcessFilesWorker();

            _onTransferring = true;

            _transferToLedgerWorker = new TransferToLedgerWorker();
            _transferToLedgerWorker.WorkerSupportsCancellation = true;
            _transferToLedgerWorker.DoWork += DoWork;
            _transferToLedgerWorker.RunWorkerCompleted += RunWorkerCompleted;
            _transferToLedgerWorker.RunWorkerCompleted += _transferToLedgerWorker_RunWorkerCompleted;

            _transferToLedgerWorker.StartAsync(scheduled);
        }

        /// <summary>
        /// Recomputes _onTransferring from the worker's state instead of clearing it outright. It
        /// then tells listeners the transfer stopped, resumes the pre-processing loop if enabled,
        /// and raises OnCompleteTransferToLedgerEvent once no transfer is active.
        /// </summary>
        private void _transferToLedgerWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _onTransferring = IsTransferringToLedger;
            LedgerScehdulerEvent?.Invoke(this, new LedgerSchehdulerEventArgs { StartTransfer = false });

            if (AppHelper.Application.PreProcessEnabled)
            {
                StartPreProcessFilesWorker();
            }

            //Esto se usa para finalizar el transfer desde el Dashboard donde no esta el formulario de DigitalAccounting instanciado y en el evento se desabilita el boton de Transferir.
            if (!IsTransferringToLedger)
            {
                OnCompleteTransferToLedgerEvent?.Invoke(this, new OnCompleteTransferToLedgerEventArgs { });
            }
        }

        /// <summary>
        /// Does nothing if no transfer has started or the last one already finished.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopTransferToLedger()
        {
            if (_transferToLedgerWorker != null && _transferToLedgerWorker.IsBusy)
            {
                _transferToLedgerWorker.CancelAsync();
            }
        }

        /// <summary>
        /// True once a transfer worker exists and it has either stopped or has a cancellation
        /// pending; false before any transfer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TransferToLedgerIsCancelling()
        {
            return _transferToLedgerWorker != null && (!_transferToLedgerWorker.IsBusy || _transferToLedgerWorker.CancellationPending);
        }
        #endregion TransferToLedger
        #endregion Methods

        #region Ocr
        /// <summary>
        /// OCRs one file synchronously on the calling thread. Pre-processing is stopped and
        /// _onTransferring is raised for the duration. The cmpcode and branchcode arguments are
        /// overwritten by the values ValidateFolder derives from the file's folder, and the file is
        /// processed only when that folder validates. Afterwards the flag is restored from the
        /// ledger worker's state, so it stays set if a transfer is still running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessFile(string filePath, string cmpcode, string branchcode,
        bool increaseProcessedDocuments = true, string imgdescr = null)
        {
            StopPreProcessFilesWorker();
            _onTransferring = true;
            var folder = Path.GetDirectoryName(filePath);

            //Devido a que los archivos pueden venir de diferentes argen (google drive, one drive)
            //Debe determinarse la argen en base a la carpeta.

            if (ValidateFolder(folder, out cmpcode, out branchcode))
            {
                _ocrImport.DoOcrFile(filePath, cmpcode, branchcode, false, imgdescr);
            }

            _onTransferring = IsTransferringToLedger;
        }

        /// <summary>
        /// Delegates to the OCR import, which decides whether a folder is valid and yields its
        /// company and branch codes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ValidateFolder(string folderPath, out string cmpcode, out string branchcode)
        {
            return _ocrImport.ValidateFolder(folderPath, out cmpcode, out branchcode);
        }

        /// <summary>
        /// One pass of the pre-processing loop. It returns early when cancelled, when the scan
        /// folder does not exist, when pre-processing is disabled or when a transfer holds
        /// _onTransferring. Otherwise every immediate subfolder of the scan folder that
        /// ValidateFolder accepts is OCR'd, with the subfolder name passed as the company code. A
        /// pending cancellation at the end sets e.Cancel, so the completed event reports the pass
        /// as cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _ocrFilesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Func<bool> canceled = () => { return sender is BackgroundWorker && (sender as BackgroundWorker).CancellationPending; };

            if (canceled())
            {
                return;
            }

            if (!Directory.Exists(AppHelper.Application.ScanFolder))
            {
                return;
            }

            if (AppHelper.Application.PreProcessEnabled)
            {
                if (!_onTransferring)
                {
                    var directoriesInRoot = Directory.GetDirectories(AppHelper.Application.ScanFolder);
                    foreach (var folder in directoriesInRoot)
                    {
                        var fileInfo = new DirectoryInfo(folder);
                        string cmpcode, branchcode;
                        var isValid = AppHelper.Application.DigitalAccountingManager.ValidateFolder(folder, out cmpcode, out branchcode);
                        if (isValid)
                        {
                            ProcessFolderOcr(folder, canceled, fileInfo.Name);
                        }
                    }

                }
            }

            if (sender != null &&
                (sender as BackgroundWorker).CancellationPending)
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Keeps the loop going: after every pass, cancelled or not, it waits five seconds and
        /// starts the next one while pre-processing stays enabled. StartPreProcessFilesWorker still
        /// refuses while _onTransferring is set, which is what actually halts the loop during a
        /// transfer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void _ocrFilesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (AppHelper.Application.PreProcessEnabled)
            {
                //EL RETRASO ES PARA QUE COJAN LOS DEMAS SERVICIOS.
                await Task.Delay(5000);
                StartPreProcessFilesWorker();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _ocrFilesWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
        #endregion Ocr

        #region GDrive
        /// <summary>
        /// The timer is re-armed at the start of the run, so the next interval is counted from when
        /// this run began. An overlapping tick is skipped because StartGDriveWorker checks IsBusy.
        /// The last and next run times are stored and saved through SetSyncServicesSettings before
        /// listeners hear the worker is running. The worker's StartKind is copied onto the helper
        /// so the helper knows how the run was started, and a pending cancellation at the end marks
        /// the result as cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _gdriveDownloaderWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            AppHelper.Application.GDriveLastRun = DateTime.Now;
            var nextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GDriveInterval);
            AppHelper.Application.GDriveNextRun = nextRun;
            ScheduleWork(_timerGDriveDownloaderWorker, AppHelper.Application.GDriveInterval, StartGDriveWorker);
            AppHelper.Application.SetSyncServicesSettings();
            GDriveDownloaderWorkerEvent?.Invoke(this,
                new GDriveDownloaderWorkerEventArgs
                {
                    IsRunning = true,
                    IsCancelling = false
                });

            var backgroundWorker =
               sender as BackgroundWorker;

            var backgroundId = Guid.NewGuid().ToString();
            _gdrive.StartKind = (sender as DigitalBackgroundWorker).StartKind;
            MoveGDriveFilesToSession(backgroundId, sender);

            if (sender != null && (sender as DigitalBackgroundWorker).CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Failure is read from the helper rather than from e.Error, because
        /// MoveGDriveFilesToSession swallows exceptions. The helper's exception is logged when
        /// there is one; otherwise its error text is wrapped in a DigitalWorkerException. The
        /// sync-complete event fires only when no other tracked download is still active, and the
        /// idle state is always published last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _gdriveDownloaderWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!_gdrive.Succeed)
            {
                if (_gdrive.Exception != null)
                {
                    DigitalAccountingLogger.Get().FinishTask((sender as DigitalBackgroundWorker).Id, _gdrive.Exception, false);
                }
                else
                {
                    DigitalAccountingLogger.Get().FinishTask((sender as DigitalBackgroundWorker).Id, new DigitalWorkerException(_gdrive.Error), false);
                }
            }

            if (!IsSyncing)
            {
                OnCompleteDASyncEvent?.Invoke(this, new OnCompleteDASyncEventArgs { });
            }
            GDriveDownloaderWorkerEvent?.Invoke(this,
                new GDriveDownloaderWorkerEventArgs
                {
                    IsRunning = false,
                    IsCancelling = false
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _gdriveDownloaderWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Downloads run in a fixed order: files are first moved into a session on the remote side,
        /// and only if that returns true are they downloaded into the local temp folder,
        /// RollbackFiles is called and each company subfolder is moved into the scan folder. Each
        /// helper callback becomes a GDriveProgressEvent carrying processed and total counts and
        /// the per-file result; the bool argument is ignored. Exceptions are logged and not
        /// rethrown, so the worker always completes normally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveGDriveFilesToSession(string backgroundId, object sender)
        {
            Func<bool> canceled = () => { return sender is BackgroundWorker && (sender as BackgroundWorker).CancellationPending; };

            if (canceled())
            {
                return;
            }

            var tempFolder = AppHelper.Application.ExecutableFolder + Path.DirectorySeparatorChar + GDriveHelper.GDRIVE_LOCAL_TEMP_DA_FOLDER;
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            Action<int> loopProcessStarted = (c) => { };
            Action<int, int, bool, GDriveResult> loopProcess = (c, t, f, r) =>
            {
                GDriveProgressEvent?.Invoke(this,
                               new GDriveProgressEventArgs
                               {
                                   ProcessedDocuments = c,
                                   TotalDocuments = t,
                                   Worker = _gdriveDownloaderWorker,
                                   Result = r
                               });
            };

            try
            {

                if (_gdrive.MoveDigitalFilesToSession(canceled, loopProcess, loopProcessStarted))
                {

                    _gdrive.DownloadDigitalFiles(tempFolder,
                        canceled,
                        loopProcess, loopProcessStarted);

                    _gdrive.RollbackFiles();

                    var directoriesInRoot = Directory.GetDirectories(tempFolder);

                    foreach (var companyFolder in directoriesInRoot)
                    {
                        var fileInfo = new DirectoryInfo(companyFolder);
                        ProcessFolder(companyFolder, fileInfo.Name);
                    }

                }
            }
            catch (Exception ex)
            {

                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Converts counts to an integer percentage, with a zero total treated as 1 to avoid
        /// division by zero. For example, 3 of 8 gives 300 / 8 = 37. A non-null per-file result is
        /// added to the task log under the worker's Id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DigitalAccountingManager_GDriveProgressEvent(object sender, GDriveProgressEventArgs e)
        {
            var total = e.TotalDocuments != 0 ? e.TotalDocuments : 1;
            if (e.Worker != null)
            {
                e.Worker.ReportProgress(e.ProcessedDocuments * 100 / total);
                if (e.Result != null)
                {
                    DigitalAccountingLogger.Get().AddGDriveDetail(e.Worker.Id, e.Result);
                }
            }
        }
        #endregion GDrive

        #region GMail
        /// <summary>
        /// Mirrors the Google Drive DoWork: it re-arms the Gmail timer, stamps the last and next
        /// run times, saves settings, reports running and copies StartKind to the Gmail helper
        /// before downloading.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _gmailDownloaderWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            AppHelper.Application.GMailLastRun = DateTime.Now;
            var nextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.GMailInterval);
            AppHelper.Application.GMailNextRun = nextRun;
            ScheduleWork(_timerGMailDownloaderWorker, AppHelper.Application.GMailInterval, StartGMailWorker);
            AppHelper.Application.SetSyncServicesSettings();
            GMailDownloaderWorkerEvent?.Invoke(this,
                new GMailDownloaderWorkerEventArgs
                {
                    IsRunning = true,
                    IsCancelling = false
                });

            var backgroundWorker =
                sender as DigitalBackgroundWorker;

            var backgroundId = Guid.NewGuid().ToString();
            _gmail.StartKind = (sender as DigitalBackgroundWorker).StartKind;
            MoveDigitalMessagesToSession(backgroundId, sender);

            if (sender != null && backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Logs a failed run from the Gmail helper's Exception or Error, raises the sync-complete
        /// event if no tracked download is active, then publishes the idle state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _gmailDownloaderWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!_gmail.Succeed)
            {
                if (_gmail.Exception != null)
                {
                    DigitalAccountingLogger.Get().FinishTask((sender as DigitalBackgroundWorker).Id, _gmail.Exception, false);
                }
                else
                {
                    DigitalAccountingLogger.Get().FinishTask((sender as DigitalBackgroundWorker).Id, new DigitalWorkerException(_gmail.Error), false);
                }
            }

            if (!IsSyncing)
            {
                OnCompleteDASyncEvent?.Invoke(this, new OnCompleteDASyncEventArgs { });
            }

            GMailDownloaderWorkerEvent?.Invoke(this,
                new GMailDownloaderWorkerEventArgs
                {
                    IsRunning = false,
                    IsCancelling = false
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _gmailDownloaderWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Same sequence as the Google Drive path: move messages into a session, and on success
        /// download attachments to the Gmail temp folder, call RollbackFiles and move each company
        /// folder into the scan folder. Errors are logged and swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveDigitalMessagesToSession(string backgroundId, object sender)
        {
            Func<bool> canceled = () => { return sender is BackgroundWorker && (sender as BackgroundWorker).CancellationPending; };

            if (canceled())
            {
                return;
            }

            var tempFolder = AppHelper.Application.ExecutableFolder + Path.DirectorySeparatorChar + GMailHelper.GMAIL_LOCAL_TEMP_DA_FOLDER;
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            Action<int> loopProcessStarted = (c) => { };
            Action<int, int, bool, GMailResult> loopProcess = (c, t, f, r) =>
            {
                GMailProgressEvent?.Invoke(this,
                               new GMailProgressEventArgs
                               {
                                   ProcessedDocuments = c,
                                   TotalDocuments = t,
                                   Worker = _gmailDownloaderWorker,
                                   Result = r
                               });
            };

            try
            {

                if (_gmail.MoveDigitalMessagesToSession(canceled,
                loopProcess, loopProcessStarted))
                {

                    _gmail.DownloadDigitalFiles(tempFolder,
                        canceled,
                        loopProcess, loopProcessStarted);

                    _gmail.RollbackFiles();

                    var directoriesInRoot = Directory.GetDirectories(tempFolder);

                    foreach (var companyFolder in directoriesInRoot)
                    {
                        var fileInfo = new DirectoryInfo(companyFolder);
                        ProcessFolder(companyFolder, fileInfo.Name);
                    }

                }
            }
            catch (System.Exception ex)
            {

                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Same percentage rule as the other progress handlers; for example, 0 of 0 becomes 0 * 100
        /// / 1 = 0. Gmail results are stored as Gmail details in the task log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DigitalAccountingManager_GMailProgressEvent(object sender, GMailProgressEventArgs e)
        {
            var total = e.TotalDocuments != 0 ? e.TotalDocuments : 1;
            if (e.Worker != null)
            {
                e.Worker.ReportProgress(e.ProcessedDocuments * 100 / total);
                if (e.Result != null)
                {
                    DigitalAccountingLogger.Get().AddGMailDetail(e.Worker.Id, e.Result);
                }
            }
        }
        #endregion GMail

        #region OneDrive
        /// <summary>
        /// Same run bookkeeping as the other downloaders, using the OneDrive interval, timer and
        /// helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _onedriveDownloaderWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            AppHelper.Application.OneDriveLastRun = DateTime.Now;
            var nextRun = DateTime.Now.AddMilliseconds(AppHelper.Application.OneDriveInterval);
            AppHelper.Application.OneDriveNextRun = nextRun;
            ScheduleWork(_timerOneDriveDownloaderWorker, AppHelper.Application.OneDriveInterval, StartOneDriveWorker);
            AppHelper.Application.SetSyncServicesSettings();
            OneDriveDownloaderWorkerEvent?.Invoke(this,
                new OneDriveDownloaderWorkerEventArgs
                {
                    IsRunning = true,
                    IsCancelling = false
                });

            var backgroundWorker =
                sender as BackgroundWorker;

            var backgroundId = Guid.NewGuid().ToString();
            _onedrive.StartKind = (sender as DigitalBackgroundWorker).StartKind;

            MoveOneDriveFilesToSession(backgroundId, sender);

            if (sender != null && (sender as DigitalBackgroundWorker).CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After logging any failure, the helper is initialized again before the completion events,
        /// so the next run starts from a freshly initialized helper even if it was started some
        /// other way than StartOneDriveWorker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _onedriveDownloaderWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!_onedrive.Succeed)
            {
                if (_onedrive.Exception != null)
                {
                    DigitalAccountingLogger.Get().FinishTask((sender as DigitalBackgroundWorker).Id, _onedrive.Exception, false);
                }
                else
                {
                    DigitalAccountingLogger.Get().FinishTask((sender as DigitalBackgroundWorker).Id, new DigitalWorkerException(_onedrive.Error), false);
                }
            }

            _onedrive.Init();

            if (!IsSyncing)
            {
                OnCompleteDASyncEvent?.Invoke(this, new OnCompleteDASyncEventArgs { });
            }

            OneDriveDownloaderWorkerEvent?.Invoke(this,
                new OneDriveDownloaderWorkerEventArgs
                {
                    IsRunning = false,
                    IsCancelling = false
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _onedriveDownloaderWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Same move, download, RollbackFiles and ProcessFolder sequence as the other providers,
        /// using the OneDrive temp folder. Exceptions are logged and swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveOneDriveFilesToSession(string backgroundId, object sender)
        {
            Func<bool> canceled = () => { return sender is BackgroundWorker && (sender as BackgroundWorker).CancellationPending; };

            if (canceled())
            {
                return;
            }

            var tempFolder = AppHelper.Application.ExecutableFolder + Path.DirectorySeparatorChar + OneDriveHelper.ONEDRIVE_LOCAL_TEMP_DA_FOLDER;
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            Action<int> loopProcessStarted = (c) => { };
            Action<int, int, bool, OneDriveResult> loopProcess = (c, t, f, r) =>
            {
                OneDriveProgressEvent?.Invoke(this,
                               new OneDriveProgressEventArgs
                               {
                                   ProcessedDocuments = c,
                                   TotalDocuments = t,
                                   Worker = _onedriveDownloaderWorker,
                                   Result = r
                               });
            };

            try
            {

                if (_onedrive.MoveDigitalFilesToSession(canceled,
                loopProcess, loopProcessStarted))
                {

                    _onedrive.DownloadDigitalFiles(tempFolder,
                        canceled,
                        loopProcess, loopProcessStarted);

                    _onedrive.RollbackFiles();

                    var directoriesInRoot = Directory.GetDirectories(tempFolder);

                    foreach (var companyFolder in directoriesInRoot)
                    {
                        var fileInfo = new DirectoryInfo(companyFolder);
                        ProcessFolder(companyFolder, fileInfo.Name);
                    }
                }
            }
            catch (System.Exception ex)
            {

                Logging.Log(ex);
            }
        }

        /// <summary>
        /// Reports the OneDrive percentage with the same zero-total guard and logs each non-null
        /// result as a OneDrive detail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DigitalAccountingManager_OneDriveProgressEvent(object sender, OneDriveProgressEventArgs e)
        {
            var total = e.TotalDocuments != 0 ? e.TotalDocuments : 1;
            if (e.Worker != null)
            {
                e.Worker.ReportProgress(e.ProcessedDocuments * 100 / total);
                if (e.Result != null)
                {
                    DigitalAccountingLogger.Get().AddOneDriveDetail(e.Worker.Id, e.Result);
                }
            }
        }
        #endregion OneDrive

        #region Common
        #region OCR
        /// <summary>
        /// Every file in the folder is OCR'd unless a .result file already exists for it, and that
        /// file is what marks it as done. For example, a file inv.pdf in subfolder C01 maps to
        /// ScanFolder\C01\inv.pdf with marker ScanFolder\C01\inv.result. The serialized document
        /// result is passed through poCrypto.EncryptStringAES before it is written. Cancellation is
        /// checked before, during and after each file, so a pass stops between steps rather than
        /// mid-OCR. If processing throws, the file is still moved and the error is logged; no
        /// marker is written, so the file is tried again on a later pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessFolderOcr(string folderPath, Func<bool> canceled,
        string cmpcode, string branchcode = "")
        {
            var filesInCompanyFolder = Directory.GetFiles(folderPath);

            if (filesInCompanyFolder.Length == 0) { return; }

            var watchFolder = AppHelper.Application.ScanFolder;
            if (!Directory.Exists(watchFolder))
            {
                Directory.CreateDirectory(watchFolder);
            }

            for (int i = 0; i < filesInCompanyFolder.Length; i++)
            {
                if (canceled()) { return; }
                var fullFilePath = filesInCompanyFolder[i];
                var fileName = Path.GetFileNameWithoutExtension(fullFilePath);
                if (File.Exists(fullFilePath))
                {
                    if (canceled()) { return; }

                    var companyCode = new DirectoryInfo(folderPath).Name;
                    var companyPath = watchFolder + Path.DirectorySeparatorChar + companyCode;
                    var filePath = companyPath + Path.DirectorySeparatorChar + Path.GetFileName(fullFilePath);
                    var resultPath = System.IO.Path.ChangeExtension(filePath, ".result");

                    if (!File.Exists(resultPath))
                    {
                        if (!Directory.Exists(companyPath))
                        {
                            Directory.CreateDirectory(companyPath);
                        }

                        try
                        {
                            DocumentResult result = null;
                            var digital = new DigitalDocument("000-00000-000",
                                fullFilePath);
                            digital.Process(eProcessCountryCode.AR, configurationParams: null, token: null);
                            result = digital.GetDocument(eProcessCountryCode.AR);
                            if (File.Exists(fullFilePath))
                            {
                                //Hay que renombrar el archivo antes de escribir el texto, para evitar que se descargue nuevamente.
                                File.Move(fullFilePath, filePath);
                                var json = poCrypto.EncryptStringAES(JsonConvert.SerializeObject(result));
                                File.WriteAllText(resultPath, json);
                            }
                        }
                        catch (Exception ex)
                        {
                            if (File.Exists(fullFilePath))
                            {
                                File.Move(fullFilePath, filePath); //Se debe mover el archivo asi falle el procesamiento.
                            }
                            Logging.Log(ex);
                        }
                    }
                }
                if (canceled()) { return; }
            }
        }
        #endregion OCR

        #region Drive
        /// <summary>
        /// Moves every file from a downloaded company folder into ScanFolder\&lt;folder name&gt;,
        /// creating the target folder as needed. The target name is passed through
        /// AppHelper.GetSafeFileName, and any file already there is deleted first, so a new
        /// download replaces an older copy of the same name. A failed move is logged and the file
        /// stays in the temp folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessFolder(string folderPath, string cmpcode, string branchcode = "")
        {
            var filesInCompanyFolder = Directory.GetFiles(folderPath);

            if (filesInCompanyFolder.Length == 0) { return; }

            var watchFolder = AppHelper.Application.ScanFolder;
            if (!Directory.Exists(watchFolder))
            {
                Directory.CreateDirectory(watchFolder);
            }

            for (int i = 0; i < filesInCompanyFolder.Length; i++)
            {
                var fullFilePath = filesInCompanyFolder[i];
                var fileName = Path.GetFileNameWithoutExtension(fullFilePath);
                if (File.Exists(fullFilePath))
                {
                    var companyCode = new DirectoryInfo(folderPath).Name;
                    var companyPath = watchFolder + Path.DirectorySeparatorChar + companyCode;
                    var filePath = companyPath + Path.DirectorySeparatorChar + Path.GetFileName(fullFilePath);

                    if (!Directory.Exists(companyPath))
                    {
                        Directory.CreateDirectory(companyPath);
                    }

                    filePath = AppHelper.GetSafeFileName(filePath);

                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                    try
                    {
                        File.Move(fullFilePath, filePath);
                    }
                    catch (Exception e)
                    {
                        Logging.Log(e);
                    }
                }
            }
        }
        #endregion Drive
        #endregion Common
    }
}
