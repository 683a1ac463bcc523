using System;

namespace Fenvovia.Libs.Base.Scheduler
{
    /// <summary>
    /// Base of the trigger parameters kept with a Windows scheduler task (poWinSchedulerStorageTask.WinSchedulerTaskParams)
    /// </summary>
    [Serializable]
    public abstract class poWinSchedulerTriggerParamsBase
    {
    }
}
