using System;
using System.Collections.Generic;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class DigitalAccountingScheduler
    {
        private static DigitalAccountingScheduler instance;
        private List<System.Threading.Timer> timers;

        private DigitalAccountingScheduler()
        {
            timers = new List<System.Threading.Timer>();
        }

        public static DigitalAccountingScheduler Instance
        {
            get
            {
                return instance ?? (instance = new DigitalAccountingScheduler());
            }
        }

        public void ScheduleTask(int hour, int min, double intervalInHour, Action task)
        {
            var now = DateTime.Now;
            var schedule = new DateTime(now.Year, now.Month, now.Day, hour, min, 0);
            while (now > schedule && intervalInHour > 0)
            {
                schedule = schedule.AddHours(intervalInHour);
            }

            var initialDelay = schedule - now;

            // check for negitive value means time is passed for current day then set for next day
            if (initialDelay < TimeSpan.Zero)
            {
                initialDelay = schedule.AddDays(1) - now;
            }

            if (intervalInHour == 0)
            {
                intervalInHour = 24;
            }

            var t = new System.Threading.Timer(x => task.Invoke(), null, initialDelay, TimeSpan.FromHours(intervalInHour));
            timers.Add(t);

        }

        /// <summary>
        /// Method : Schedule job in seconds once in day
        /// </summary>
        /// <param name="hour">i.e. 12 for 12PM</param>
        /// <param name="sec">i.e. 0 for 00M</param>
        /// <param name="interval">Set interval in seconds</param>
        /// <param name="task">Action delegate method</param>
        public void IntervalInSeconds(int hour, int sec, double interval, Action task)
        {
            interval = interval / (60 * 60);
            Instance.ScheduleTask(hour, sec, interval, task);
        }

        /// <summary>
        /// Method : Schedule job in minutes once in day
        /// </summary>
        /// <param name="hour">i.e. 12 for 12PM</param>
        /// <param name="min">i.e. 0 for 00M</param>
        /// <param name="interval">Set interval in minutes</param>
        /// <param name="task">Action delegate method</param>
        public void IntervalInMinutes(int hour, int min, double interval, Action task)
        {
            interval = interval / 60;
            Instance.ScheduleTask(hour, min, interval, task);
        }

        /// <summary>
        /// Method : Schedule job in hours once in day
        /// </summary>
        /// <param name="hour">i.e. 12 for 12PM</param>
        /// <param name="min">i.e. 0 for 00M</param>
        /// <param name="interval">Set interval in hours</param>
        /// <param name="task">Action delegate method</param>
        public void IntervalInHours(int hour, int min, double interval, Action task)
        {
            Instance.ScheduleTask(hour, min, interval, task);
        }

        /// <summary>
        /// Method : Schedule job in days once in day
        /// </summary>
        /// <param name="hour">i.e. 12 for 12PM</param>
        /// <param name="min">i.e. 0 for 00M</param>
        /// <param name="interval">Set interval in days</param>
        /// <param name="task">Action delegate method</param>
        public void IntervalInDays(int hour, int min, double interval, Action task)
        {
            interval = interval * 24;
            Instance.ScheduleTask(hour, min, interval, task);
        }

        public void ClearTasks()
        {
            foreach (var timer in timers)
            {
                try
                {
                    timer.Change(-1, -1);
                    timer.Dispose();
                }
                catch { }
            }
            timers.Clear();
        }

    }
}
