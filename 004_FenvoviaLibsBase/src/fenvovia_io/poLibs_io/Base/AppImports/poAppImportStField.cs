/*
 * Describes one import field, with a field name and a query field name besides the Excel cell
 * data.
 */
using System;

namespace Fenvovia.Libs.Base.AppImports
{
    [Serializable]
    public class poAppImportStField
    {
        public int OrderID { get; set; }
        public string FieldName { get; set; }
        public string FieldDescription { get; set; }
        public string QueryFieldName { get; set; }
        public string ExcelCellName { get; set; }
        public string ExcelCellID { get; set; }
        public poAppImportFieldProperties fieldProperties;

        /// <summary>
        /// Creating the properties object here means a fresh instance never starts with a null
        /// fieldProperties.
        /// </summary>
        public poAppImportStField()
        {
            this.fieldProperties = new poAppImportFieldProperties();
        }
    }
}
