/*
 * Groups nullable date bounds and an optional trace domain with entity, computer and account
 * strings; any criterion left unset stays null.
 */
using System;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable()]
    public class poEmailTraceArgs
    {
        public DateTime? From { get; set; }
        
        public DateTime? To { get; set; }

        public poEmailTraceDomain? Domain { get; set; }

        public string EntityID { get; set; }

        public string ComputerName { get; set; }

        public string EmailAccount { get; set; }
    }
}
