using System;
using System.Linq;
using System.Threading;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Models;
using Xunit;

namespace Enterprise.Tests.Part002
{
    // J17: the Digital Accounting task log (SQLite da.db beside the exe, shown in the window's Logs tab)
    [Collection("Part002")]
    public class DigitalTaskLogTests
    {
        [Fact]
        public void A_task_goes_Created_Running_Completed_with_its_error_stored_and_the_log_lists_newest_first()
        {
            DigitalRun.Run(() =>
            {
                var log = DigitalAccountingLogger.Get();
                var waiting = log.CreateTask(DigitalAccountingTaskTypeEnum.TransferToLedger, DigitalAccountingTaskStartKindEnum.Scheduled);
                var scan = log.CreateTask(DigitalAccountingTaskTypeEnum.Scanner, DigitalAccountingTaskStartKindEnum.Manual);
                Assert.Equal(DigitalAccountingTaskStatusEnum.Created, log.Tasks.Single(t => t.Id == scan).Status);

                log.StartTask(scan);
                Assert.Equal(DigitalAccountingTaskStatusEnum.Running, log.Tasks.Single(t => t.Id == scan).Status);
                log.FinishTask(scan, new Exception("Paper jam"), false);
                log.FinishTask(waiting, null, true);

                // read back from the database
                var filled = new ManualResetEventSlim();
                log.FillTasks(() => filled.Set());
                Assert.True(DigitalRun.Until(() => filled.IsSet));
                var tasks = log.Tasks.Where(t => t.Id == scan || t.Id == waiting).ToList();
                Assert.Equal(new[] { scan, waiting }, tasks.Select(t => t.Id));
                Assert.Equal(DigitalAccountingTaskStatusEnum.Completed, tasks[0].Status);
                Assert.Equal(100, tasks[0].Progress);
                Assert.Equal("Paper jam", tasks[0].Error.Message);
                Assert.Equal(DigitalAccountingTaskStatusEnum.Cancelled, tasks[1].Status);
                Assert.True(tasks[1].Scheduled);
                Assert.Equal(default(DateTime), tasks[1].Started);  // never started
                Assert.Null(tasks[1].Error);
            });
        }
    }
}
