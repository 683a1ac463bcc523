using Fenvovia.Libs.Base.Scheduler;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenvovia.Libs.Base.Scheduler
{
    /// <summary>
    /// Storage untuk scheduler.
    /// </summary>
    [Serializable]
    public class poSchedulerStorage
    {
        private List<poSchedulerStorageTaskBase> _tasks;

        /// <summary>
        /// Menginitialize instance baru dari storage.
        /// </summary>
        public poSchedulerStorage()
        {
            Tasks = new List<poSchedulerStorageTaskBase>();
        }

        /// <summary>
        /// Daftar task yang tersimpan di storage.
        /// </summary>
        public List<poSchedulerStorageTaskBase> Tasks
        {
            get { return _tasks; }
            set { _tasks = value; }
        }
    }
}
