/*
 * Writes the tables of a DataSet into an .xlsx workbook through EPPlus and returns the path of the
 * file written. ExportData works out the file name first. Depending on options.MasterDetailLayout,
 * it then gives each table its own worksheet, or it flattens master and detail tables into one
 * table on a single sheet. In both layouts the column options are applied to the table before
 * ConfigExcelSheet sets date number formats on the cells the data will fill. Only after that is
 * the data loaded from A1 and the columns auto-fitted.
 */
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.AppExports
{
    public class poAppExportExcel : poAppExport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            base.Init();
            FileExtension = ".xlsx";
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ExportData(DataSet ds, poAppExportOptions options, string expFileName)
        {
            // Missing input gives null instead of an exception, so the caller gets no path and no
            // file.
            if (ds == null || ds.Tables.Count == 0 || options == null)
            {
                return null;
            }

            var fileName = string.IsNullOrEmpty(expFileName) ? CreateFileName(options.ExportFilename) : expFileName;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new poException(poExceptionType.Application, poTranslator.GlobalDictionary.poGL_errInvalidFileName1.poLocalize());
            }
            // The folder is created before the extension is added, and appending a suffix never
            // changes the directory.
            Directory.CreateDirectory(new FileInfo(fileName).Directory.FullName);
            // Any occurrence of the extension counts, so 'report' becomes 'report.xlsx' but
            // 'report.xlsx.bak' is kept as it is.
            if (fileName.LastIndexOf(FileExtension) < 0)
            {
                fileName += FileExtension;
            }


            // Only the two layouts below produce a workbook; any other value writes nothing but
            // still returns the name.
            switch (options.MasterDetailLayout)
            {
                case poMasterDetailLayout.NewSheetOrFile:
                    // Opening the package on a FileInfo loads an existing workbook at that path,
                    // so sheets with other names are kept and saved back.
                    using (var excelPackage = new ExcelPackage(new FileInfo(fileName)))
                    {
                        foreach (DataTable tbl in ds.Tables)
                        {
                            if (options != null && options.ColumnsOptions != null && options.ColumnsOptions.Count > 0)
                            {
                                poExportColumnsProcessor.ApplyExportColOptions(tbl, null, options);
                            }

                            // A sheet named like the table is removed first because Add throws on
                            // a duplicate name, so exporting again replaces that table's sheet.
                            if (excelPackage.Workbook.Worksheets.FirstOrDefault((s) => s.Name == tbl.TableName) != null)
                            {
                                excelPackage.Workbook.Worksheets.Delete(tbl.TableName);
                            }
                            var sheet = excelPackage.Workbook.Worksheets.Add(tbl.TableName);
                            if (options.ExportColCaptions || tbl.Rows.Count > 0)
                            {
                                if (tbl.Columns != null && tbl.Columns.Count > 0)
                                {
                                    ConfigExcelSheet(ref sheet, tbl.Rows.Count, tbl.Columns, options);
                                    sheet.Cells["A1"].LoadFromDataTable(tbl, options.ExportColCaptions);
                                    sheet.Cells.AutoFitColumns();
                                }
                            }
                        }
                        excelPackage.Save();
                    }
                    break;

                case poMasterDetailLayout.Default:
                    // merge details tables in with their masters
                    var tblMerger = new poMasterDetailTableMerger();
                    // ColAliases maps each source (table, upper-case column) pair to its name in
                    // the merged table, which lets the option steps find their columns.
                    var mergedMainTable = tblMerger.MergeMasterDetailTables(ds, options.ColumnsOptions, true);
                    if (options != null && options.ColumnsOptions != null && options.ColumnsOptions.Count > 0)
                    {
                        poExportColumnsProcessor.ApplyExportColOptions(mergedMainTable, tblMerger.ColAliases, options);
                    }
                    using (var excelPackage = new ExcelPackage(new FileInfo(fileName)))
                    {
                        // The sheet name counts the existing sheets; a file that already holds two
                        // sheets gets 'Sheet3'.
                        var sheet = excelPackage.Workbook.Worksheets.Add("Sheet" + (excelPackage.Workbook.Worksheets.Count + 1));
                        if (options.ExportColCaptions || mergedMainTable.Rows.Count > 0)
                        {
                            if (mergedMainTable.Columns != null && mergedMainTable.Columns.Count > 0)
                            {
                                ConfigExcelSheet(ref sheet, mergedMainTable.Rows.Count, mergedMainTable.Columns, options, tblMerger.ColAliases);
                                sheet.Cells["A1"].LoadFromDataTable(mergedMainTable, options.ExportColCaptions);
                                sheet.Cells.AutoFitColumns();
                            }
                        }
                        excelPackage.Save();
                    }


                    break;
            }

            return fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigExcelSheet(ref ExcelWorksheet sheet, int rowsCount, System.Data.DataColumnCollection columns, poAppExportOptions options, Dictionary<Tuple<string, string>, string> colAliases = null)
        {
            // With no rows there are no cells to format, so a sheet with captions only keeps the
            // default formats.
            if (sheet == null || options == null || rowsCount == 0)
            {
                return;
            }

            // EPPlus addresses are 1-based and the row range covers exactly the data rows. For
            // example, 10 rows with captions give rows 2 to 11, and without captions rows 1 to 10.
            int fromR = 1, fromC = 1, toR = rowsCount, toC = 1;

            // 1. Adjust for column captions - shifting data 1 row down
            if (options.ExportColCaptions)
            {
                fromR++; toR++; 
            }

            // 2. Configure column data types
            foreach (var col in columns.Cast<DataColumn>().Where((c) => c.DataType == typeof(DateTime)).ToArray())
            {
                // Each DateTime column is formatted as a one-column range; Ordinal 0 maps to sheet
                // column 1 (A).
                fromC = toC = col.Ordinal + 1;
                poAppExpColumnOptions colOption = null;
                
                if (colAliases != null && colAliases.Count > 0)
                {
                    // Merged columns carry alias names, so an option matches when its alias equals
                    // the column name, ignoring case. Every option's (table, upper-case column)
                    // pair must be a key of colAliases, or the indexer throws.
                    colOption = options.ColumnsOptions?
                        .FirstOrDefault(co => colAliases[Tuple.Create(co.TableName, co.ColumnName.ToUpper())].ToUpper() == col.ColumnName.ToUpper());
                }
                else
                {
                    colOption = options.ColumnsOptions?
                        .FirstOrDefault(co => co.TableName == col.Table.TableName && co.ColumnName.ToUpper() == col.ColumnName.ToUpper());
                }
                
                // Format date columns as date
                if (colOption != null && colOption.DateFormat != null)
                {
                    // The .NET 'tt' designator becomes Excel's 'AM/PM', so 'MM/dd/yyyy hh:mm tt'
                    // turns into 'MM/dd/yyyy hh:mm AM/PM'.
                    sheet.Cells[fromR, fromC, toR, toC].Style.Numberformat.Format = colOption.DateFormat.Replace("tt","AM/PM");
                }
                else
                {
                    // Without an option, the current UI culture's short date pattern is used,
                    // which shows no time part.
                    sheet.Cells[fromR, fromC, toR, toC].Style.Numberformat.Format = Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportExcel(DataTable dtTable, string Path, bool outputHeaders)
        {
            // Writes one table, with no column options or date formats, onto a sheet named after
            // it; a workbook already at Path is loaded first.
            using (var excelPackage = new ExcelPackage(new FileInfo(Path)))
            {
                var ws = excelPackage.Workbook.Worksheets.Add(dtTable.TableName);
                ws.Cells["A1"].LoadFromDataTable(dtTable, outputHeaders);

                excelPackage.Save();
            }
        }
    }
}
