using System;

namespace Fenvovia.Libs.Base.AppImports
{
    [Serializable]
    public class poAppImportField
    {
        public int OrderID { get; set; }
        public string FieldName { get; set; }
        public string FieldDescription { get; set; }
        public string ExcelCellName { get; set; }
        public string ExcelCellID { get; set; }
        public poAppImportFieldProperties fieldProperties;

        public poAppImportField()
        {
            this.fieldProperties = new poAppImportFieldProperties();
        }
    }
}
