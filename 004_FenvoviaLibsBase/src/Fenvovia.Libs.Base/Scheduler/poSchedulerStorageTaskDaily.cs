/*
 * Runs a scheduled action once per day slot: either every Days days, or on each weekday listed in
 * SpecificDays, at the time of day held in Time. UseSpecificDays chooses the mode, with 0 for the
 * day interval and 1 for the weekday list. Invoke is called repeatedly. On the first call it sets
 * NextExecution to today's slot through GetNextExecutionNow. Until that moment passes it returns
 * false; after that it runs the action and moves NextExecution forward with GetNextExecution.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvovia.Libs.Base.Scheduler
{
    /// <summary>
    /// Daily task storage; only the TimeOfDay part of Time is ever used to place a run.
    /// </summary>
    [Serializable]
    public class poSchedulerStorageTaskDaily : poSchedulerStorageTaskBase
    {
        private Int16 useSpecificDays;
        private int days;
        private List<DayOfWeek> specificDays;
        private DateTime time;

        public poSchedulerStorageTaskDaily()
        {
            // The defaults mean every day at 09:00, and only the clock part of this date matters.
            this.Days = 1;
            this.Time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 0, 0);
        }

        public override poSchedulerTaskKind Kind
        {
            get { return poSchedulerTaskKind.Daily; }
        }

        /// <summary>
        /// Setting this property resets Days and SpecificDays, so assign it before those two or it
        /// overwrites them. A value of 0 gives Days=1 and no list, and 1 gives Days=0 and a list
        /// holding only Monday. Any other value changes nothing else.
        /// </summary>
        public Int16 UseSpecificDays
        {
            get
            {
                return this.useSpecificDays;
            }
            set
            {
                this.useSpecificDays = value;

                if (this.useSpecificDays == 0)
                {
                    this.Days = 1;
                    this.SpecificDays = null;
                }
                else if (this.useSpecificDays == 1)
                {
                    this.Days = 0;
                    this.SpecificDays = new List<DayOfWeek>();
                    this.SpecificDays.Add(DayOfWeek.Monday);
                }
            }
        }

        public int Days
        {
            get
            {
                return this.days;
            }
            set
            {
                this.days = value;
            }
        }

        public List<DayOfWeek> SpecificDays
        {
            get
            {
                return this.specificDays;
            }
            set
            {
                this.specificDays = value;
            }
        }

        public DateTime Time
        {
            get
            {
                return this.time;
            }
            set
            {
                this.time = value;
            }
        }

        /// <summary>
        /// Computes the slot after a run has finished. For the day interval it is today plus Days
        /// at Time. For weekdays it picks the list entry after today's position, so it depends on
        /// the list order. With [Monday, Wednesday] on a Monday the result is 3-1=2 days ahead. On
        /// a Wednesday it wraps to entry 0, where 1-3=-2 becomes (7-2)%7=5, which is the next
        /// Monday.
        /// </summary>
        private DateTime GetNextExecution()
        {
            var result = DateTime.Now;

            if (this.UseSpecificDays == 0)
                result = DateTime.Now.Date.AddDays(this.Days).AddTicks(this.Time.TimeOfDay.Ticks);
            else if (this.UseSpecificDays == 1)
            {
                var thisDayOfWeek = DateTime.Now.DayOfWeek;
                var daysToAdd = 7;
                // If today is not in the list, IndexOf gives -1, so the next branch reads entry 0.
                var thisSpecificDayIndex = this.SpecificDays.IndexOf(thisDayOfWeek);

                // A single weekday repeats a week later.
                if (this.SpecificDays.Count <= 1)
                    daysToAdd = 7;
                else if (thisSpecificDayIndex + 1 <= this.SpecificDays.Count - 1)
                    daysToAdd = (int)this.SpecificDays[thisSpecificDayIndex + 1] - (int)thisDayOfWeek;
                else
                    daysToAdd = (int)this.SpecificDays[0] - (int)thisDayOfWeek;

                if (daysToAdd < 0)
                    daysToAdd = (7 + daysToAdd) % 7;

                result = DateTime.Now.Date.AddDays(daysToAdd).AddTicks(this.Time.TimeOfDay.Ticks);
            }

            return result;
        }

        /// <summary>
        /// Computes the first slot, which can be today. If today is a listed weekday, or the
        /// interval mode is on, the slot is today at Time even when that time has passed, so Invoke
        /// then runs at once. For any other UseSpecificDays value the result is the current moment.
        /// </summary>
        private DateTime GetNextExecutionNow()
        {
            var resultIsToday = DateTime.Now;

            if (this.UseSpecificDays == 0)
                resultIsToday = DateTime.Now.Date.AddTicks(this.Time.TimeOfDay.Ticks);
            else if (this.UseSpecificDays == 1)
            {
                var thisDayOfWeek = DateTime.Now.DayOfWeek;
                var daysToAdd = 0;
                if (this.SpecificDays.IndexOf(thisDayOfWeek) < 0)
                {
                    var countTillSunday = -1;
                    // Looks forward to Saturday first, then wraps to Sunday and the days after it.
                    // Example on a Friday (5) with only Monday listed: Saturday is not found, so
                    // the wrap finds Monday, giving countFromSunday=1 and daysToAdd=1+1+1=3.
                    for (var i = thisDayOfWeek + 1; i <= DayOfWeek.Saturday; i++)
                    {
                        countTillSunday = this.SpecificDays.IndexOf(i);
                        if (countTillSunday >= 0)
                        {
                            daysToAdd = (int)this.SpecificDays[countTillSunday] - (int)thisDayOfWeek;
                            break;
                        }
                    }

                    if (countTillSunday == -1)
                        for (var i = DayOfWeek.Sunday; i < thisDayOfWeek; i++)
                        {
                            countTillSunday = this.SpecificDays.IndexOf(i);

                            if (countTillSunday >= 0)
                            {
                                var countFromSunday = 6 - (int)thisDayOfWeek;
                                daysToAdd = countFromSunday + Convert.ToInt16(this.SpecificDays[countTillSunday]) + 1;
                                break;
                            }
                        }
                }
                resultIsToday = DateTime.Now.Date.AddDays(daysToAdd).AddTicks(this.Time.TimeOfDay.Ticks);
            }
            return resultIsToday;
        }

        internal override bool Invoke(poSchedulerTaskActionBase action, Dictionary<string, object> namedArgs, out Exception taskEx)
        {
            taskEx = null;

            // MinValue marks a task that has not been scheduled yet.
            if (this.NextExecution == DateTime.MinValue)
            {
                this.NextExecution = this.GetNextExecutionNow();
            }

            if (DateTime.Now < this.NextExecution)
            {
                return false;
            }

            // This text is only used for the log line.
            string scheduleInfo = string.Empty;

            if (this.UseSpecificDays==0)
                scheduleInfo = this.Days.ToString() + " " + this.Time.ToShortTimeString();
            else if (this.UseSpecificDays == 1)
            {
                scheduleInfo = this.SpecificDays != null ? string.Join(", ", this.SpecificDays) : string.Empty;
                scheduleInfo = scheduleInfo + " " + this.Time.ToShortTimeString();
            }
            poSys.WriteLog(poSysLogScale.Normal, "Scheduler Daily: {0},  Action: {1}", scheduleInfo, this.ActionName);

            // A failing action is reported through taskEx and the method still returns true, so
            // the schedule moves on.
            try
            {
                action.InvokeCore(this, namedArgs);
            }
            catch (Exception ex)
            {
                taskEx = ex;
                poSys.SilentException(ex);
                poSys.WriteLog(poSysLogScale.Normal, ex.Message);
            }
            this.NextExecution = this.GetNextExecution();

            return true;
        }
    }
}
