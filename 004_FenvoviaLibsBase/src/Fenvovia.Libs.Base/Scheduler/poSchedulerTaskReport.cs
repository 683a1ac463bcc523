/*
 * Base for report actions with a fixed Name. It adds a default ReportParams entry when that entry
 * is missing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Scheduler
{
    public abstract class poSchedulerTaskReport : poSchedulerTaskActionBase
    {
        public override string Name
        {
            get { return "Fenvovia.ReportAction"; }
        }

        protected override void Init()
        {
            base.Init();
        }

        public override void UpdateStorageExtendedProperties(poSchedulerStorageTaskBase storage)
        {
            base.UpdateStorageExtendedProperties(storage);

            if (!storage.ExtendedProperties.ContainsKey("ReportParams"))
                storage.ExtendedProperties["ReportParams"] = new poSchedulerReportParams();
        }

        /// <summary>
        /// Does nothing, so a scheduled report run that reaches this method completes without any
        /// effect.
        /// </summary>
        protected internal override void InvokeCore(poSchedulerStorageTaskBase storage, Dictionary<string, object> namedArgs)
        {

        }
    }
}
