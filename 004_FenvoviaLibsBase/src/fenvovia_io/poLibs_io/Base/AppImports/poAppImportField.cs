/*
 * Describes one import field: its order, description, Excel cell name and ID, plus a public
 * properties field.
 */
using System;

namespace Fenvovia.Libs.Base.AppImports
{
    [Serializable]
    public partial class poAppImportField
    {
        public int OrderID { get; set; }
        public string FieldDescription { get; set; }
        public string ExcelCellName { get; set; }
        public string ExcelCellID { get; set; }
        public poAppImportFieldProperties fieldProperties;
    }
}
