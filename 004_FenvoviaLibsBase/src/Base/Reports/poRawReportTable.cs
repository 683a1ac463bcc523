/*
 * Groups caption mappings under a name that findColumn compares with DataTable.TableName; Fields
 * starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Reports
{
    [Serializable]
    public class poRawReportTable
    {
        public string TableName { get; set; }
        public List<poRawReportField> Fields { get; set; }
        public poRawReportTable()
        {
            this.Fields = new List<poRawReportField>();
        }
    }
}
