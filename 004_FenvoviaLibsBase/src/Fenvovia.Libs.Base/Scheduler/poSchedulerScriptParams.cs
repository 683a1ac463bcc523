/*
 * Serializable parameter holder carrying a single script identifier string.
 */
using System;

namespace Fenvovia.Libs.Base.Scheduler
{
    [Serializable]
    public class poSchedulerScriptParams
    {
        public string ScriptID { get; set; }
    }
}
