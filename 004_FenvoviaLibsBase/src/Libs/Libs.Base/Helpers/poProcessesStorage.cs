/*
 * Holds one process record as plain serializable auto-properties with no logic of its own; callers
 * set and read every value.
 */
using System;
using System.Collections.Concurrent;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Serialization copies each auto-property's hidden backing field, so any field added later
    /// must itself be serializable.
    /// </summary>
    [Serializable]
    public class poProcessesStorageItem
    {

        #region "PUBLIC PROPERTIES"

        public String ID {
            get;
            set;
        }

        public String AsyncHandle {
            get;
            set;
        }

        public String UsrsID {
            get;
            set;
        }

        public String Description {
            get;
            set;
        }

        public String Step {
            get;
            set;
        }

        /// <summary>
        /// Start and End stay DateTime.MinValue until set, and nothing checks that End follows
        /// Start.
        /// </summary>
        public DateTime Start {
            get;
            set;
        }

        public DateTime End {
            get;
            set;
        }

        public String Kind {
            get;
            set;
        }

        public short Status {
            get;
            set;
        }

        public short Perc {
            get;
            set;
        }

        public short Mode {
            get;
            set;
        }

        #endregion "PUBLIC PROPERTIES"

    }

}
