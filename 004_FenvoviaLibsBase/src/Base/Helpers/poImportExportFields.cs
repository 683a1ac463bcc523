/*
 * Abstract parser row, read and written per field; SetValue also carries an excelRow number.
 */
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    public abstract class poParserRow
    {
        public abstract object GetValue(poImportExportField field);
        public abstract void SetValue(poImportExportField field, object value, int excelRow);
    }
}
