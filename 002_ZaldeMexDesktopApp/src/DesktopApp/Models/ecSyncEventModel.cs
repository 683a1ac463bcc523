/*
 * Auto-property record of one sync event, holding its ids, start and end times, status, per-kind
 * record counts, and skip and retry flags, with no logic of its own.
 */
using ZaldeMex.Libs.Base;
using System;

namespace ZaldeMex.DesktopApp.Models
{
    public class ecSyncEventModel
    {
        public string ecSyncEventID { get; set; }
        public string ecSyncQueryID { get; set; }
        public string ecSyncSessionID { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset time reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ecStartDateTime { get; set; }
        public DateTime ecEndDateTime { get; set; }
        public short ecStatus { get; set; }
        public int ecInsRecords { get; set; }
        public int ecDelRecords { get; set; }
        public int ecUpdRecords { get; set; }
        public int ecFailedRecords { get; set; }
        public string ecSyncEntity { get; set; }
        public bool ecSkip { get; set; }
        public bool ecRetry { get; set; }
    }
}
