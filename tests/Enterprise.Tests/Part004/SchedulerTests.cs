using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Scheduler;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// Scheduler tasks: when an action is due and when it runs next
    /// </summary>
    public class SchedulerTests
    {
        private readonly Dictionary<string, object> args = new Dictionary<string, object>();

        [Fact]
        public void EveryTaskRunsWhenDueAndAgainAfterItsSeconds()
        {
            var action = new CountingAction();
            var task = new poSchedulerStorageTaskEvery { Seconds = 90 };
            Exception ex;

            DateTime before = DateTime.Now;
            Assert.True(action.Invoke(task, args, out ex));
            Assert.Equal(1, action.Runs);
            Assert.InRange(task.NextExecution.Value, before.AddSeconds(90), DateTime.Now.AddSeconds(90));

            Assert.False(action.Invoke(task, args, out ex));
            Assert.Equal(1, action.Runs);

            // a failing action is reported and the task still moves on
            action.Fail = true;
            task.NextExecution = DateTime.Now.AddSeconds(-1);
            Assert.True(action.Invoke(task, args, out ex));
            Assert.IsType<InvalidOperationException>(ex);
            Assert.True(task.NextExecution > DateTime.Now);

            // a task set to MinValue is scheduled first, not run
            task.NextExecution = DateTime.MinValue;
            Assert.False(action.Invoke(task, args, out ex));
            Assert.Equal(1, action.Runs);
            Assert.True(task.NextExecution > DateTime.Now.AddSeconds(60));
        }

        [Fact]
        public void DailyTaskRunsOnItsDaysAtItsTime()
        {
            var action = new CountingAction();
            DateTime nine = DateTime.Today.AddHours(9);
            DayOfWeek today = DateTime.Today.DayOfWeek;
            Exception ex;

            var everyTwoDays = new poSchedulerStorageTaskDaily { Days = 2, Time = nine };
            Assert.True(action.Invoke(everyTwoDays, args, out ex));
            Assert.Equal(nine.AddDays(2), everyTwoDays.NextExecution);

            // on given week days: after today's run the next listed day
            var weekDays = new poSchedulerStorageTaskDaily { UseSpecificDays = 1, Time = nine };
            weekDays.SpecificDays = new List<DayOfWeek> { today, (DayOfWeek)(((int)today + 2) % 7) };
            Assert.True(action.Invoke(weekDays, args, out ex));
            Assert.Equal(nine.AddDays(2), weekDays.NextExecution);

            // scheduled first (MinValue) on a day that is not today: waits for that day
            var later = new poSchedulerStorageTaskDaily { UseSpecificDays = 1, Time = nine, NextExecution = DateTime.MinValue };
            later.SpecificDays = new List<DayOfWeek> { (DayOfWeek)(((int)today + 3) % 7) };
            Assert.False(action.Invoke(later, args, out ex));
            Assert.Equal(nine.AddDays(3), later.NextExecution);
            Assert.Equal(2, action.Runs);
        }

        private class CountingAction : poSchedulerTaskActionBase
        {
            public int Runs;
            public bool Fail;

            public override string Description { get { return "Counts its runs"; } }
            public override string Name { get { return "Counting"; } }

            protected override void InvokeCore(poSchedulerStorageTaskBase storage, Dictionary<string, object> namedArgs)
            {
                if (Fail)
                {
                    throw new InvalidOperationException("failed");
                }
                Runs++;
            }
        }
    }
}
