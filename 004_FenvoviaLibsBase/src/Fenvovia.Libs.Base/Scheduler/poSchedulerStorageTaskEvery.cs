/*
 * Runs an action repeatedly at a fixed interval of Seconds seconds, with a default of one hour.
 * The first Invoke call only schedules a run one interval ahead. Each later run sets the next one
 * to an interval after the action has finished, so the action's own run time adds to the spacing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Scheduler
{
    [Serializable]
    public class poSchedulerStorageTaskEvery : poSchedulerStorageTaskBase
    {
        private int seconds;

        public poSchedulerStorageTaskEvery()
        {
            this.Seconds = 3600;
        }

        public override poSchedulerTaskKind Kind
        {
            get { return poSchedulerTaskKind.Every; }
        }

        public int Seconds
        {
            get
            {
                return this.seconds;
            }
            set
            {
                this.seconds = value;
            }
        }

        internal override bool Invoke(poSchedulerTaskActionBase action, Dictionary<string, object> namedArgs, out Exception taskEx)
        {
            taskEx = null;

            if (this.NextExecution == DateTime.MinValue)
            {
                // A new task waits a full interval before its first run rather than running at
                // once.
                this.NextExecution = DateTime.Now.Add(TimeSpan.FromSeconds(Seconds));
            }

            if (DateTime.Now < this.NextExecution)
            {
                return false;
            }
            poSys.WriteLog(poSysLogScale.Normal, "Scheduler Every: {0},  Action: {1}", this.Seconds, this.ActionName);

            try
            {
                action.InvokeCore(this, namedArgs);
            }
            catch (Exception ex)
            {
                // The exception is handed back through taskEx and the next run is still scheduled.
                taskEx = ex;
                poSys.SilentException(ex);
                poSys.WriteLog(poSysLogScale.Normal, ex.Message);
            }
            this.NextExecution = DateTime.Now.Add(TimeSpan.FromSeconds(Seconds));

            return true;
        }
    }
}
