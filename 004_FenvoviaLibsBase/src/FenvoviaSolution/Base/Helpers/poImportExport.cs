/*
 * Defines serializable settings for importing or exporting a table. poModelImportExport holds the
 * options and the column list, and poEditListTableColumn describes one column. Its flag properties
 * are short values rather than bools.
 */
using Fenvovia.Libs.Base.Helpers.Readers;
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// The constructor's defaults are headers expected, same order, update existing rows, no search
    /// keys and no fixed header row. SheetName is left null.
    /// </summary>
    [Serializable]
    public class poModelImportExport
    {
        //columns to be exported
        public List<poEditListTableColumn> ColumnList;

        public bool HasHeaders { get; set; }
        public bool SameOrder { get; set; }

        public bool UpdateExisting { get; set; }
        public string SearchKeys { get; set; }
        public string SheetName { get; set; }
        public int? HeaderRow { get; set; }
        public poModelImportExport()
        {
            ColumnList = new List<poEditListTableColumn>();
            HasHeaders = true;
            SameOrder = true;
            UpdateExisting = true;
            SearchKeys = string.Empty;
            HeaderRow = null;
        }
    }
    /// <summary>
    /// Holds one column's caption, field name, order, width and short flags for visibility, search
    /// key and importability.
    /// </summary>
    [Serializable]
    public class poEditListTableColumn
    {
        //Caption   Field     Order   Visible Width   IsSearchKey CanImport
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int OrderID { get; set; }
        public short Visible { get; set; }
        public int Width { get; set; }

        public short IsSearchKey { get; set; }
        public short CanImport { get; set; }
    }
}
