/*
 * Base for app import actions; it adds a default AppImportParams entry to a storage that lacks
 * one.
 */
using Newtonsoft.Json;

namespace Fenvovia.Libs.Base.Scheduler
{
    public abstract class poSchedulerTaskAppImport : poSchedulerTaskActionBase
    {
        public override void UpdateStorageExtendedProperties(poSchedulerStorageTaskBase storage)
        {
            base.UpdateStorageExtendedProperties(storage);

            if (!storage.ExtendedProperties.ContainsKey("AppImportParams"))
                storage.ExtendedProperties["AppImportParams"] = new poSchedulerAppImportParams();
        }
    }
}
