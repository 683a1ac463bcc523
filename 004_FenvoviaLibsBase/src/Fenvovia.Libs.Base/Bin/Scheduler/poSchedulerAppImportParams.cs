/*
 * Serializable holder for one app import identifier, which its property stores and returns without
 * checks.
 */
using Fenvovia.Libs.Base.DataCollector;
using System;

namespace Fenvovia.Libs.Base.Scheduler
{
    [Serializable]
    public class poSchedulerAppImportParams
    {
        private string _appImportId;

        public string AppImportID
        {
            get { return _appImportId; }
            set { _appImportId = value; }
        }
    }
}
