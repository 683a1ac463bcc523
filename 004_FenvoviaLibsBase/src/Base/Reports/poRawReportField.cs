/*
 * One caption-to-column-name pair used to resolve template field names.
 */
using System;

namespace Fenvovia.Libs.Base.Reports
{
    [Serializable]
    public class poRawReportField
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
    }
}
