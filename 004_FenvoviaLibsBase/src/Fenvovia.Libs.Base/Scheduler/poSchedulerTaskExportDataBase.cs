/*
 * Base for data export actions; it adds a default DataExportParams entry to a storage that lacks
 * one.
 */
using Newtonsoft.Json;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Scheduler
{
    public abstract class poSchedulerTaskDataExport : poSchedulerTaskActionBase
    {
        public override void UpdateStorageExtendedProperties(poSchedulerStorageTaskBase storage)
        {
            base.UpdateStorageExtendedProperties(storage);

            if (!storage.ExtendedProperties.ContainsKey("DataExportParams"))
                storage.ExtendedProperties["DataExportParams"] = new poSchedulerDataExportParams();
        }
    }
}
