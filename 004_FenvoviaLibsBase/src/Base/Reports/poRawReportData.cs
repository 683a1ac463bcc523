/*
 * Holds the serializable report design: template lines, a DataSet of sources and per-table caption
 * mappings. The constructor sets all three to empty, non-null values.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Fenvovia.Libs.Base.Reports
{
    [Serializable]
    public class poRawReportData
    {
        public List<string> Lines { get; set; }
        public DataSet DataSources { get; set; }
        public List<poRawReportTable> Tables { get; set; }

        public poRawReportData()
        {
            this.Lines = new List<string>();
            this.DataSources = new DataSet();
            this.Tables = new List<poRawReportTable>();
        }
    }
}
