/*
 * Event data for mail operations, carrying one exception, a string-keyed error map and a flag, all
 * settable.
 */
namespace Fenvovia.Libs.Base.Mail
{
    using System;
    using System.Collections.Generic;

    public class poMailEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public Dictionary<string, string> Errors { get; set; }

        public bool ClonedAppContext { get; set; }
    }
}
