/*
 * Event data carrying two string-keyed dictionaries, entry IDs and errors.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Mail
{
    public class poOutlookEventArgs : EventArgs
    {
        public Dictionary<String, string> OutlookEntryID { get; set; }
        public Dictionary<String, string> Errors { get; set; }

        /// <summary>
        /// Creates both dictionaries empty so handlers can add entries without null checks.
        /// </summary>
        public poOutlookEventArgs()
           : base()
        {
            OutlookEntryID = new Dictionary<string, string>();
            Errors = new Dictionary<string, string>();
        }
    }
}
