/*
 * Records one email trace entry: its time, domain, platform, host, optional port and account, plus
 * the machine and user it came from.
 */
using System;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable()]
    public class poEmailTraceObject
    {
        public const string SyncActionsID = "fc48b58c-5a2d-48db-bc0b-46551efa6e95";
        public const string SyncContactsID = "fc48b58c-5a2d-48db-bc0b-46551efa6e95";

        public string ID { get; set; }
        public long RefNumber { get; set; }
        public DateTime Date { get; set; }
        public poEmailTraceDomain Domain { get; set; }
        public poEmailTracePlatform Platform { get; set; }
        public string Host { get; set; }
        public short? Port { get; set; }
        public string EmailAccount { get; set; }
        public string ComputerName { get; set; }
        public string ComputerUserName { get; set; }
        public string EntityID { get; set; }
        public string Message { get; set; }
        public string UserID { get; set; }
        
        public poEmailTraceObject()
            : base()
        {
            // The constructor stamps each new instance with the current machine and OS user name,
            // so callers only need to set the remaining fields.
            this.ComputerName = Environment.MachineName;
            this.ComputerUserName = Environment.UserName;
        }
    }
}
