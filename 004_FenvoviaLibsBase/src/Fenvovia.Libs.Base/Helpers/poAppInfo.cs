using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Security.Principal;
using System.Web;

namespace Fenvovia.Libs.Base.Sessions
{
    /// <summary>
    /// SessionInfo - Server side only.
    /// </summary>
    class SessionInfo
    {
        public Fenvovia.Libs.Base.Helpers.poAppContextInfo AppContextInfo { get; set; }
        /// <summary>
        /// The session ID
        /// </summary>
        public string SessionID { get; set; }
        /// <summary>
        /// Time of load of this session.
        /// </summary>
        public DateTime LoadTime { get; set; }
        /// <summary>
        /// Time of start of this session.
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// The user's gloabl unique identifier.
        /// </summary>
        public string guid { get; set; }
        /// <summary>
        /// The Session End Time.
        /// </summary>
        public DateTime? SessionEnd { get; set; }
        /// <summary>
        /// The total process time.
        /// </summary>
        public long? TotalProcessTime { get; set; }
        /// <summary>
        /// The name of the data area to use (by default will be the same as the user name, but sometimes
        /// as is the case with return admin it will be different.
        /// </summary>
        public string DataArea { get; set; }
        /// <summary>
        /// CTOR
        /// </summary>
        public SessionInfo()
        {
            TotalProcessTime = -1;
        }
    }
}
