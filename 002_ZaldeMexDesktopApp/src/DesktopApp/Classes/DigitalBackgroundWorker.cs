/*
 * Links a BackgroundWorker's lifecycle to DigitalAccountingLogger. StartAsync registers a task and
 * stores its Id, and the DoWork, ProgressChanged and RunWorkerCompleted overrides then report the
 * start, the percentage and the outcome for that Id before raising the usual events. Subclasses
 * set only TaskType. Callers must start through StartAsync instead of RunWorkerAsync, or the log
 * calls get whatever Id was set before.
 */
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Models;
using System;
using System.ComponentModel;

namespace ZaldeMex.DesktopApp.Classes
{
    public abstract class DigitalBackgroundWorker : BackgroundWorker
    {
        public Guid Id { get; set; }
        public DigitalAccountingTaskStartKindEnum StartKind { get; set; }
        public DigitalAccountingTaskTypeEnum TaskType { get; set; }

        public DigitalBackgroundWorker() : base()
        {
            StartKind = DigitalAccountingTaskStartKindEnum.Manual;
            TaskType = DigitalAccountingTaskTypeEnum.Other;
            // Both flags are required: without them, BackgroundWorker throws on ReportProgress and
            // CancelAsync.
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            DigitalAccountingLogger.Get().StartTask(Id);
            base.OnDoWork(e);
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            // Error and Cancelled let the logger record a failed, cancelled or completed outcome.
            DigitalAccountingLogger.Get().FinishTask(Id, e.Error, e.Cancelled);
            base.OnRunWorkerCompleted(e);
        }
        protected override void OnProgressChanged(ProgressChangedEventArgs e)
        {
            DigitalAccountingLogger.Get().UpdateProgress(Id, e.ProgressPercentage);
            base.OnProgressChanged(e);
        }

        public void StartAsync(bool scheduled)
        {
            StartKind = scheduled ?
                    DigitalAccountingTaskStartKindEnum.Scheduled :
                    DigitalAccountingTaskStartKindEnum.Manual;
            // Id is set before RunWorkerAsync so the overrides log under the new task.
            Id = DigitalAccountingLogger.Get().CreateTask(TaskType, StartKind);
            RunWorkerAsync();
        }

        public void StartAsync(bool scheduled, Object arguments)
        {
            StartKind = scheduled ?
                    DigitalAccountingTaskStartKindEnum.Scheduled :
                    DigitalAccountingTaskStartKindEnum.Manual;
            Id = DigitalAccountingLogger.Get().CreateTask(TaskType, StartKind);
            RunWorkerAsync(arguments);
        }

    }
}
