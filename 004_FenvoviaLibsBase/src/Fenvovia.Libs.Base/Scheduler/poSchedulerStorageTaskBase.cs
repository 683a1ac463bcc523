using Fenvovia.Libs.Base.Scheduler;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Scheduler
{
    [Serializable]
    public abstract class poSchedulerStorageTaskBase
    {
        private string _id;
        private string _description;
        private string _actionName;
        private short _active;
        private Dictionary<string, object> _extendedProperties;
        private DateTime? _nextExecution;
        

        internal abstract bool Invoke(poSchedulerTaskActionBase action, Dictionary<string, object> namedArgs, out Exception taskEx);

        /// <summary>
        /// Membuat task aktif dengan ID berupa sequential guid.
        /// </summary>
        public poSchedulerStorageTaskBase()
        {
            ExtendedProperties = new Dictionary<string, object>();
            Active = 1;
            ID = poSys.SequentialGuid();
        }

        /// <summary>
        /// Scheduler ID
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Deskripsi dari task
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }    

        /// <summary>
        /// Nama aksi dari task
        /// </summary>
        public virtual string ActionName
        {
            get { return _actionName; }
            set { _actionName = value; }
        }

        /// <summary>
        /// Status task aktif, 0 untuk inactive, 1 untuk aktif.
        /// </summary>
        public short Active
        {
            get { return _active; }
            set { _active = value; }
        }
        

        /// <summary>
        /// Extended property for classes that inherit this object.
        /// </summary>
        public Dictionary<string, object> ExtendedProperties
        {
            get { return _extendedProperties; }
            set { _extendedProperties = value; }
        }

        /// <summary>
        /// Eksekusi task selanjutnya.
        /// </summary>
        public virtual DateTime? NextExecution
        {
            get { return _nextExecution; }
            set { _nextExecution = value; }
        }

        /// <summary>
        /// Tipe dari task.
        /// </summary>
        public abstract poSchedulerTaskKind Kind { get; }
    }
}
