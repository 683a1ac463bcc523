using System;

namespace Fenvovia.Libs.Base.ReportGenerator
{
    /// <summary>
    /// A mini layout within the design.  Especially useful for pivot reports.
    /// </summary>
    [Serializable]
    public class poReportGeneratorDesignDetail
    {
        private int _orderID;
        private string _caption;
        private poReportGeneratorDesign _detail;

        public int OrderID
        {
            get { return _orderID; }
            set { _orderID = value; }
        }
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        /// <summary>
        /// The mini layout - with no database information and the layout of a column.
        /// </summary>
        public poReportGeneratorDesign Detail
        {
            get { return _detail; }
            set { _detail = value; }
        }
    }
}
