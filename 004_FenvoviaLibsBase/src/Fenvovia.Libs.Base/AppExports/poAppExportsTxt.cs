/*
 * Writes the tables of a DataSet as delimited text files and returns the path of the first or only
 * file. ExportData works out the file name, then either writes each table to its own file or
 * flattens master and detail tables into one table in a single file. Before writing, DateTime
 * values become formatted strings and column options are applied. Any DateTime columns still
 * without an option are then reformatted with the UI culture's short date pattern.
 * DataTableToTextFile builds the whole text in memory, quoting fields through Quote, and writes it
 * at once; poAppExportCsv reuses all of it with another extension.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.AppExports
{
    public class poAppExportTxt : poAppExport
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            base.Init();
            FileExtension = ".txt";
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ExportData(DataSet ds, poAppExportOptions options, string expFileName)
        {
            // Missing input gives null and writes nothing.
            if (ds == null || ds.Tables.Count == 0 || options == null)
            {
                return null;
            }            

            var fileName = string.IsNullOrEmpty(expFileName) ? CreateFileName(options.ExportFilename) : expFileName;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new poException(poExceptionType.Application, poTranslator.GlobalDictionary.poGL_errInvalidFileName1.poLocalize());
            }
            Directory.CreateDirectory(new FileInfo(fileName).Directory.FullName);
            // Any occurrence of the extension counts, so 'data' becomes 'data.txt' while
            // 'data.txt.old' stays unchanged.
            if (fileName.LastIndexOf(FileExtension) < 0)
            {
                fileName += FileExtension;
            }

            // Only the two layouts below write files; any other value still returns the name.
            switch (options.MasterDetailLayout)
            {
                case poMasterDetailLayout.NewSheetOrFile:
                    string fn = null;
                    for (int tableOrder = 0; tableOrder < ds.Tables.Count; tableOrder++)
                    {
                        // The first table takes the resolved name, and each later one inserts '_'
                        // plus its table name before the extension. For example, 'out\data.txt'
                        // with tables Orders and Lines gives 'out\data.txt' and
                        // 'out\data_Lines.txt'. LastIndexOf finds the extension here because it
                        // was appended above.
                        if (tableOrder > 0)
                        {
                            fn = fileName.Substring(0, fileName.LastIndexOf(FileExtension)) + string.Format("_{0}{1}", ds.Tables[tableOrder].TableName, FileExtension);
                        }
                        else
                        {
                            fn = fileName;
                        }

                        var tbl = ds.Tables[tableOrder];
                        // A table without columns skips every conversion and ends up as an empty
                        // file.
                        if (tbl.Columns != null && tbl.Columns.Count > 0)
                        {
                            // DateTime column values must be converted into strings with proper DateTime format.
                            // If this is not done, all DateTime column values will be written to the text file in ISO 8601 format:
                            // ISO 8601:  2010-02-24T12:08:32.2550406+02:00

                            // 1. create table copy with DateTime column types replaced with String and table column values properly formatted
                            tbl = poExportColumnsProcessor.CreateTblForDataTransformations(
                                ds.Tables[tableOrder],
                                options.ColumnsOptions,
                                new List<Type>() { typeof(DateTime) });

                            // 2. Apply export options if there are columns to export specifications
                            if (options != null && options.ColumnsOptions != null && options.ColumnsOptions.Count > 0)
                            {
                                poExportColumnsProcessor.ApplyExportColOptions(tbl, null, options);
                            }

                            // 3. Format DateTime columns that are imported as string columns in expanded
                            FormatDateTimeStringColsWithoutOpts(tbl, options != null ? options.ColumnsOptions : null, null);
                        }
                        this.DataTableToTextFile(tbl, options.Delimiter, fn, options.TextEncoding, options.ExportColCaptions);
                    }
                    break;

                case poMasterDetailLayout.Default:
                    // merge details tables in with their masters
                    var tblMerger = new poMasterDetailTableMerger();
                    // ColAliases maps each source (table, upper-case column) pair to its merged
                    // column name and is handed to both later steps so that options find their
                    // columns.
                    var mergedMainTable = tblMerger.MergeMasterDetailTables(ds, options.ColumnsOptions, false);
                    if (mergedMainTable.Columns != null && mergedMainTable.Columns.Count > 0)
                    {
                        if (options != null && options.ColumnsOptions != null && options.ColumnsOptions.Count > 0)
                        {
                            poExportColumnsProcessor.ApplyExportColOptions(mergedMainTable, tblMerger.ColAliases, options);
                        }
                        FormatDateTimeStringColsWithoutOpts(mergedMainTable, options != null ? options.ColumnsOptions : null, tblMerger.ColAliases);
                    }
                    // The merged table is written even when it has no columns, which gives an
                    // empty file.
                    this.DataTableToTextFile(mergedMainTable, options.Delimiter, fileName, options.TextEncoding, options.ExportColCaptions);
                    break;
            }

            return fileName;
        }

        /// <summary>
        /// Formats DateTime columns that are imported as string columns in expanded - and DataTable columns cannot be changed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void FormatDateTimeStringColsWithoutOpts(DataTable tbl, List<poAppExpColumnOptions> colOptions, Dictionary<Tuple<string, string>, string> colAliases)
        {
            // Without rows there is nothing to convert.
            if (tbl == null || tbl.Rows == null || tbl.Rows.Count == 0)
            {
                return;
            }
            DataColumn[] dtCols = null;
            if (colAliases != null && colAliases.Count > 0)
            {
                // A column qualifies when its 'DataType' extended property records DateTime and no
                // column option targets it. A column without that property casts to null and is
                // skipped. Every option's (table, upper-case column) pair must be a key of
                // colAliases, or the indexer throws.
                dtCols = tbl.Columns.Cast<DataColumn>()
                    .Where(
                        col => (Type)col.ExtendedProperties["DataType"] == typeof(DateTime)
                            && 
                                (
                                    (colOptions == null || colOptions.Count == 0)
                                    ||
                                    (colOptions.FirstOrDefault(co => (colAliases[Tuple.Create(co.TableName, co.ColumnName.ToUpper())].ToUpper() == col.ColumnName.ToUpper())) == null)

                                )
                    ).ToArray();

            }
            else
            {
                // Without aliases, an option targets a column by exact table name and
                // case-insensitive column name.
                dtCols = tbl.Columns.Cast<DataColumn>().Where(
                    col => (Type)col.ExtendedProperties["DataType"] == typeof(DateTime)
                            && 
                                (
                                    (colOptions == null || colOptions.Count == 0)
                                    ||
                                    (colOptions.FirstOrDefault(co => (co.TableName == col.Table.TableName && co.ColumnName.ToUpper() == col.ColumnName.ToUpper())) == null)

                                )
                ).ToArray();
            }
            if (dtCols == null || dtCols.Length == 0)
            {
                return;
            }
            // Converting readonly datetime values to string values with certain formatting - otherwise they are exported in ISO 8601 format
            foreach(var ro in dtCols.Where( c => c.ReadOnly)){
                // Read-only columns are unlocked because the loop below assigns to their cells.
                ro.ReadOnly = false;
            }
            DateTime convDate;
            foreach (DataRow r in tbl.Rows)
            {
                foreach (var col in dtCols)
                {
                    string val = r[col].ToString();
                    if (!string.IsNullOrWhiteSpace(val))
                    {
                        // Only non-blank values that parse as dates are rewritten; the rest stay
                        // as they are. Parsing uses the current culture, while the formatting
                        // below uses the current UI culture.
                        if (DateTime.TryParse(val, out convDate))
                        {
                            // For example, with a UI short date pattern of 'M/d/yyyy',
                            // '2010-02-24T12:08:32' becomes '2/24/2010' and the time part is
                            // dropped.
                            r[col] = Convert.ToDateTime(r[col]).ToString(Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A value holding the delimiter, a double quote or a line break is written in double quotes (inner quotes doubled)
        /// </summary>
        private static string Quote(string value, string delimiter)
        {
            // For example, with delimiter ';' the value a;"b" becomes "a;""b""" and plain text
            // passes through unchanged. A null or empty delimiter turns quoting off altogether.
            return !string.IsNullOrEmpty(delimiter) && (value.Contains(delimiter) || value.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0) ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void DataTableToTextFile(DataTable dtTable, string delimiter, string filePath, string encStr, bool outputHeaders)
        {
            // The whole output is built before the file is opened, so an exception while
            // formatting leaves any existing file as it was.
            var sb = new StringBuilder();
            if (dtTable.Columns != null && dtTable.Columns.Count > 0)
            {
                if (outputHeaders)
                {
                    for (int i = 0; i < dtTable.Columns.Count; i++)
                    {
                        // Headers use each column's Caption, which can differ from its ColumnName.
                        sb.Append(Quote(dtTable.Columns[i].Caption, delimiter));
                        if (i < dtTable.Columns.Count - 1)
                        {
                            // Delimiters go only between fields, never after the last one, and
                            // each line ends with Environment.NewLine.
                            sb.Append(delimiter);
                        }
                    }
                    sb.AppendLine();
                }
                for (int i = 0; i < dtTable.Rows.Count; i++)
                {
                    for (int j = 0; j < dtTable.Columns.Count; j++)
                    {
                        // DBNull turns into an empty string, so null cells become empty fields.
                        sb.Append(Quote(dtTable.Rows[i][j].ToString(), delimiter));
                        if (j < dtTable.Columns.Count - 1)
                        {
                            sb.Append(delimiter);
                        }
                    }
                    sb.AppendLine();
                }
            }

            // The file is overwritten, not appended to. An empty encoding name falls back to
            // Encoding.Default, while an unknown name makes Encoding.GetEncoding throw before the
            // file is opened.
            using (var sw = new StreamWriter(filePath, false, string.IsNullOrEmpty(encStr) ? Encoding.Default : Encoding.GetEncoding(encStr)))
            {
                sw.Write(sb.ToString());
            }
        }
    }

    /// <summary>
    /// Works the same as the text export except for the extension; the field separator still comes
    /// from options.Delimiter.
    /// </summary>
    public class poAppExportCsv : poAppExportTxt
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Init()
        {
            base.Init();
            FileExtension = ".csv";
        }
    }
}
