/*
 * Serializable record naming what a data export runs: the report kind, report identifier and view,
 * each kept in a field and returned as stored.
 */
using Fenvovia.Libs.Base.DataCollector;
using System;

namespace Fenvovia.Libs.Base.Scheduler
{
    [Serializable]
    public class poSchedulerDataExportParams
    {
        private poReportKind _kind;
        private string _reportId;
        /// <summary>
        /// No setter checks its input, so null or empty strings are kept as given.
        /// </summary>
        private string _view;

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
    }
}
