/*
 * Serializable settings for a scheduled report: report kind, report identifier, view, print code,
 * email recipients, default subject and recipient info. The constructor creates an empty Emails
 * list, so callers can add addresses at once, while RecipientInfo gets no list.
 */
using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Helpers;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Scheduler
{
    [Serializable]
    public class poSchedulerReportParams
    {
        private poReportKind _kind;
        private string _reportId;
        private string _view;
        private string _printCode;
        private List<poSchedulerReportEmail> _emails;
        private string _emailSubject;
        private List<poRecipientInfo> _recipientInfo;

        public poReportKind Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public string ReportID
        {
            get { return _reportId; }
            set { _reportId = value; }
        }

        public string View
        {
            get { return _view; }
            set { _view = value; }
        }

        public string PrintCode
        {
            get { return _printCode; }
            set { _printCode = value; }

        }

        public List<poSchedulerReportEmail> Emails
        {
            get { return _emails; }
            // The setter replaces the list outright and accepts null, dropping the empty list made
            // by the constructor.
            set { _emails = value; }
        }
    
        /// <summary>
        /// Email Subject Default
        /// </summary>
        public string EmailSubject
        {
            get { return _emailSubject; }
            set { _emailSubject = value; }
        }

        /// <summary>
        /// Stays null until assigned, unlike Emails, so readers must check for null before
        /// iterating.
        /// </summary>
        public List<poRecipientInfo> RecipientInfo
        {
            get { return _recipientInfo; }
            set { _recipientInfo = value; }
        }


        public poSchedulerReportParams()
        {
            Emails = new List<poSchedulerReportEmail>();
        }
    }
}
