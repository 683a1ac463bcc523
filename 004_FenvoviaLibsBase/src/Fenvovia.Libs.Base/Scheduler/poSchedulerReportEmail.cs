/*
 * Serializable pair of an email address and its recipient kind; a new instance starts with kind
 * To, but the nullable kind can later be set to null.
 */
using System;

namespace Fenvovia.Libs.Base.Scheduler
{
    [Serializable]
    public class poSchedulerReportEmail
    {
        private poSchedulerReportEmailKind? _kind;
        private string _email;

        public poSchedulerReportEmail()
        {
            Kind = poSchedulerReportEmailKind.To;
        }
        
        public poSchedulerReportEmailKind? Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
    }
}
