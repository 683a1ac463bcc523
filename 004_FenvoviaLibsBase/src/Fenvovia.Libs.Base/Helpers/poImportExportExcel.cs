/*
 * Reads and writes Excel workbooks through the OfficeOpenXml (EPPlus) package, using a file path
 * taken from the first init argument. Public methods that touch the file open it afresh and
 * dispose the package before returning, so no workbook stays open between calls. Imports walk
 * sheet rows from the first data row until a row whose mapped cells are all empty. For each row
 * they look up or create a parser row and push the cell values into it; Import does this twice,
 * first a preview pass and then a real pass. Exports create the file anew, write an optional bold
 * header row, set column formats by field type, and write each parser row below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OfficeOpenXml;
using System.IO;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poImportExportExcel : poImportExport
    {
        /// <summary>
        /// Path of the workbook that every read and write uses; it is set only in Init and not
        /// changed anywhere else in this class.
        /// </summary>
        string _filePath;

        #region Constructors
        
        protected poImportExportExcel() { }

        protected override void Init()
        {
            base.Init();
            // Only the first argument is used, and its ToString text becomes the workbook path for
            // every later call.
            _filePath = Args[0].ToString();
        }

        /// <summary>
        /// Maps anything poSys.IsNull treats as null to an empty string, so all five slots of a
        /// search key are filled even when there are fewer key fields. For example, two key values
        /// X and Y give the key (X, Y, "", "", "").
        /// </summary>
        private object Fixnull(object value)
        {
            if (poSys.IsNull(value)) return string.Empty;
            return value;
        }

        #endregion

        #region Functions        
        
        /// <summary>
        /// Picks an Excel number-format code from the field's CLR type by matching the full type
        /// name that Type.ToString yields; for example typeof(int) gives System.Int32 and so #,##0.
        /// Types not listed, such as Double or Boolean, fall through to an empty format string,
        /// which Export still assigns to the column.
        /// </summary>
        private string GetFormat(poImportExportField field)
        {            
            switch (field.DataType.ToString())
            {
                case "System.String":
                    // @ is Excel's text format, so strings that look numeric stay text.
                    return "@";

                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                    return "#,##0";

                case "System.DateTime":
                    return "mm-dd-yy";

                case "System.Decimal":
                    return "#,##0.00";               
          }           
            
            return string.Empty;
        }

        /// <summary>
        /// Turns a one-based column number into Excel column letters. Numbers 1 to 26 index the
        /// alphabet directly. Larger numbers are built right to left in a seven-character buffer,
        /// with one subtracted before each modulo so that Z is reachable without a zero digit. Zero
        /// or a negative index makes alphabetic[index - 1] throw.
        /// </summary>
        private string GetAlphabetic(int index)
        {
            const int alphabetSize = 26;
            const int maxLength = 7;
            string alphabetic = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            if (index <= alphabetSize) return alphabetic[index - 1].ToString();

            StringBuilder sb = new StringBuilder().Append(' ', maxLength);
            int current = index;
            int i = maxLength;

            while (current > 0)
            {
                // Trace for 28: current becomes 27, and 27 % 26 = 1 gives B, then 27 / 26 = 1.
                // Next, current becomes 0, which gives A, and 0 / 26 ends the loop, so the result
                // is AB. For 52 the steps give Z and then A, which is AZ.
                sb[--i] = alphabetic[--current % alphabetSize];
                current /= alphabetSize;
            }
            // i has moved left once per letter, so the substring from i holds only the letters,
            // without the leading spaces.
            return sb.ToString(i, maxLength - i);
        }

        /// <summary>
        /// Lists sheet names in workbook order; a workbook with no sheets gives an empty array
        /// instead of the exception the other readers throw.
        /// </summary>
        public string[] GetWorksheets()
        {
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(_filePath)))
            {
                return excelPackage.Workbook.Worksheets.Count > 0 ?  excelPackage.Workbook.Worksheets.Select(x => x.Name).ToArray() :  new string[0];
            }
        }

        /// <summary>
        /// Builds the column captions for a sheet. With headers it reads each cell across the used
        /// range on model.HeaderRow, or on the first used row when HeaderRow is null. Without
        /// headers it generates the letter names A, B, C and so on, from column 1 up to the last
        /// used column. A sheet with no used range (null Dimension) yields an empty list.
        /// </summary>
        private List<string> GetHeaders(ExcelWorksheet worksheet, poModelImportExport model)
        {
            var headers = new List<string>();

            if (worksheet.Dimension == null) return headers;

            if (model.HasHeaders)
            {                
                foreach (var firstRowCell in
                    worksheet.Cells[model.HeaderRow ?? worksheet.Dimension.Start.Row, worksheet.Dimension.Start.Column,
                                    model.HeaderRow ?? worksheet.Dimension.Start.Row, worksheet.Dimension.End.Column])
                {
                    // Text is the formatted display text, so a numeric caption comes back as Excel
                    // shows it, not as the raw value.
                    headers.Add(firstRowCell.Text);
                }
            }
            else
                for (int i = 1; i <= worksheet.Dimension.End.Column; i++) headers.Add(GetAlphabetic(i));

            return headers;
        }

        /// <summary>
        /// Return header and column address
        /// </summary>        
        private Dictionary<string, string> GetHeadersAndColumnAddress(ExcelWorksheet worksheet, poModelImportExport model)
        {
            // Keys are column letters and values are caption text, so callers can map a caption
            // back to its column; without headers, both key and value are the generated letters.
            var headers = new Dictionary<string, string>();

            if (worksheet.Dimension == null) return headers;

            if (model.HasHeaders)
            {
                foreach (var firstRowCell in
                    worksheet.Cells[model.HeaderRow ?? worksheet.Dimension.Start.Row, worksheet.Dimension.Start.Column,
                                    model.HeaderRow ?? worksheet.Dimension.Start.Row, worksheet.Dimension.End.Column])
                {                   
                    // The regex strips digits and hyphens from the cell address, so C1 becomes C.
                    // Letters are unique within one row, so Add meets no duplicate key here.
                    headers.Add(System.Text.RegularExpressions.Regex.Replace(firstRowCell.Address, "[\\d-]", string.Empty), firstRowCell.Text);                    
                }
            }
            else
                for (int i = 1; i <= worksheet.Dimension.End.Column; i++) headers.Add(GetAlphabetic(i), GetAlphabetic(i));

            return headers;
        }

        /// <summary>
        /// Finds the sheet by name, ignoring case. A workbook with no sheets throws, while a
        /// missing sheet just gives an empty array.
        /// </summary>
        public string[] GetHeaders(string workSheetName, poModelImportExport model)
        {
            using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(_filePath)))
            {
                if (excelPackage.Workbook.Worksheets.Count == 0)
                    throw new poException(poExceptionType.Application, "No data to load");

                var worksheet = excelPackage.Workbook.Worksheets.FirstOrDefault(p => p.Name.Equals(workSheetName, StringComparison.OrdinalIgnoreCase));
                
                if (worksheet != null) return GetHeaders(worksheet, model).ToArray();                
            }
            return new string[0];
        }

        /// <summary>
        /// Works like the named overload but uses the sheet at index 1, which the inline comment
        /// calls the first worksheet.
        /// </summary>
        public string[] GetHeaders(poModelImportExport model)
        {
            using (var excelPackage = new ExcelPackage(new FileInfo(_filePath)))
            {
                if (excelPackage.Workbook.Worksheets.Count == 0)
                    throw new poException(poExceptionType.Application, "No data to load");

                //get the first worksheet today
                var worksheet = excelPackage.Workbook.Worksheets[1];

                if (worksheet != null) return GetHeaders(worksheet, model).ToArray();
            }
            return new string[0];
        }

        /// <summary>
        /// A null sheet name makes the overload below use the sheet at index 1.
        /// </summary>
        public int GetLinesCount(poModelImportExport model)
        {
            return GetLinesCount(null, model);
        }

        /// <summary>
        /// Counts data rows as the height of the used range, minus one when the model has headers,
        /// and never below zero. For example, a used range of A1:D11 gives 11 rows, or 10 with
        /// headers; an empty sheet or an unknown sheet name gives 0. Blank rows inside the used
        /// range are counted, while the import loops stop at the first blank row, so the two
        /// figures can differ.
        /// </summary>
        public int GetLinesCount(string workSheetName, poModelImportExport model)
        {
            using (var excelPackage = new ExcelPackage(new FileInfo(_filePath)))
            {
                if (excelPackage.Workbook.Worksheets.Count == 0)
                    throw new poException(poExceptionType.Application, "No data to load");

                var worksheet = (string.IsNullOrEmpty(workSheetName) ? excelPackage.Workbook.Worksheets[1] : excelPackage.Workbook.Worksheets
                                                                                         .FirstOrDefault(p => string.Equals(p.Name, workSheetName, StringComparison.OrdinalIgnoreCase)));

                if (worksheet != null)
                {
                    int recordNo = worksheet.Dimension == null ? 0 : (Convert.ToBoolean(model.HasHeaders) ? worksheet.Dimension.Rows - 1 : worksheet.Dimension.Rows);

                    return recordNo < 0 ? 0 : recordNo;
                }
            }
            return 0;
        }

        /// <summary>
        /// An empty name makes the overload below pick the sheet at index 1.
        /// </summary>
        public Dictionary<string, string> GetHeaderCaptionAndText(poModelImportExport model)
        {            
            return GetHeaderCaptionAndText(string.Empty, model);
        }

        /// <summary>
        /// Return column address, text
        /// </summary>
        public Dictionary<string, string> GetHeaderCaptionAndText(string workSheetName, poModelImportExport model)
        {
            // Returns column-letter to caption pairs for the named sheet (case-insensitive) or for
            // the sheet at index 1. An unknown name gives an empty dictionary, and a workbook
            // without sheets throws.
            using (var excelPackage = new ExcelPackage(new FileInfo(_filePath)))
            {
                if (excelPackage.Workbook.Worksheets.Count == 0)
                    throw new poException(poExceptionType.Application, "No data to load");

                var worksheet = (string.IsNullOrEmpty(workSheetName) ? excelPackage.Workbook.Worksheets[1] : excelPackage.Workbook.Worksheets.FirstOrDefault(p => p.Name.Equals(workSheetName, StringComparison.OrdinalIgnoreCase)));

                if (worksheet != null) return GetHeadersAndColumnAddress(worksheet, model);
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Runs the import in two passes over the sheet at index 1, with the same fields and keys.
        /// The first pass has IsPreview set and no progress callback; afterwards the parser
        /// supplies a preview list. When that list has entries, the user sees it in a dialog and
        /// can cancel. The second pass clears IsPreview and reports progress through readRowsCount.
        /// </summary>
        public override void Import(poImportParser parser, poModelImportExport model, Action<int> readRowsCount)
        {
            base.Import(parser, model, readRowsCount);

            using (var excelPackage = new ExcelPackage(new FileInfo(_filePath)))
            {
                if (excelPackage.Workbook.Worksheets.Count == 0)
                    throw new poException(poExceptionType.Application, "No data to load");

                var worksheet = excelPackage.Workbook.Worksheets[1];

                List<poImportExportField> fields = parser.Fields();

                // Search-key fields are sorted by Name so that each key value lands in the same
                // slot of the five-part tuple built per row. More than five key fields would
                // overrun the five-slot array in the row loops and throw.
                List<poImportExportField> keys = fields.FindAll(p => p.IsSearchKey == 1).OrderBy(p => p.Name).ToList();

                parser.IsPreview = true;

                // Preview pass: readRowsCount is held back here so progress is reported only once,
                // during the real pass.
                ProcessData(parser, model, null, worksheet, fields, keys);

                poImportPreviewResList result = parser.GetSatelliteImportList();

                if (result.Count > 0)
                {
                    /** Preview **/
                    using (var form = AppContext.GetService<IpoFormsFactory>().Create("Fenvovia", "ImportExportPreview", new poFormArgs("PreviewResultList", result)))
                    {
                        // A false dialog result returns before the second pass runs.
                        if (!form.ShowDialog()) return;
                    }
                    // The wait form appears only after a confirmed preview; when the preview list
                    // is empty, the second pass starts directly.
                    AppContext.GetService<IpoExplorer>().InvokeMethod("ShowWaitForm");
                }

                parser.IsPreview = false;
                ProcessData(parser, model, readRowsCount, worksheet, fields, keys);                
            }
        }

        /// <summary>
        /// Loads a sheet into a DataTable, with one column per parser field and one row per sheet
        /// row, up to the first row whose cells in columns 1 to fields.Count are all empty. The
        /// sheet is model.SheetName when an exact, case-sensitive match exists; otherwise it is the
        /// sheet at index 1. Cell values are assigned by position, so field order must match the
        /// column order in the sheet.
        /// </summary>
        public System.Data.DataTable GetXlsToDataTable(poImportParser parser, poModelImportExport model, Action<int> readRowsCount)
        {
            var fileInfo = new FileInfo(_filePath);
            System.Data.DataTable dt = new System.Data.DataTable();

            using (var excelPackage = new ExcelPackage(fileInfo))
            {
                if (excelPackage.Workbook.Worksheets.Count == 0)
                    throw new poException(poExceptionType.Application, "No data to load");

                ExcelWorksheet worksheet;

                if (poSys.IsNull(model.SheetName) || excelPackage.Workbook.Worksheets.FirstOrDefault(x => x.Name == model.SheetName) == null)
                    worksheet = excelPackage.Workbook.Worksheets[1];
                else
                    worksheet = excelPackage.Workbook.Worksheets.FirstOrDefault(x => x.Name == model.SheetName);

                var fields = parser.Fields();

                // Without parser fields, the columns come from the sheet's captions, each typed as
                // string and indexed from 1; GetHeaders reopens the file by sheet name to read
                // them.
                if (fields == null || fields.Count == 0)
                {
                    if (fields == null) fields = new List<poImportExportField>();
                    string[] headers = GetHeaders(worksheet.Name, model);
                    short index = 1;
                    if (headers != null)
                        foreach (string caption in headers)
                        {
                            fields.Add(new poImportExportField { Name = caption, Caption = caption, Index = index, DataType = typeof(string)});
                            index += 1;
                        }
                }

                foreach (poImportExportField field in fields)
                {
                    // Column names are captions with spaces removed, so duplicate captions, or
                    // captions that differ only by spaces, make Columns.Add throw.
                    System.Data.DataColumn col = new System.Data.DataColumn(field.Caption.Replace(" ", ""), field.DataType);
                    col.AllowDBNull = true;
                    dt.Columns.Add(col);
                }

                int read = 0;

                // The first data row is fixed at 2 with headers and 1 without, whatever
                // model.HeaderRow says.
                int i = model.HasHeaders ? 2 : 1;

                while (true)
                {
                    bool hasRecord = false;

                    List<ExcelRangeBase> cells = new List<ExcelRangeBase>();

                    System.Data.DataRow dr = dt.NewRow();

                    for (int j = 1; j <= fields.Count; j++)
                    {
                        cells.Add(worksheet.Cells[i, j]);

                        if (!poSys.IsNull(worksheet.Cells[i, j].Value)) hasRecord = true;

                        // Empty cells become DBNull; a value that cannot be converted to the
                        // column's DataType makes the assignment throw.
                        if (!poSys.IsNull(worksheet.Cells[i, j].Value))
                            dr[j - 1] = worksheet.Cells[i, j].Value;
                        else
                            dr[j - 1] = DBNull.Value;

                    }

                    if (!hasRecord) break;

                    dt.Rows.Add(dr);

                    // AcceptChanges after each add leaves every row Unchanged, so the returned
                    // table shows no pending changes.
                    dt.AcceptChanges();

                    // The callback receives the running count of added rows, starting at 1.
                    if (readRowsCount != null) readRowsCount(++read);

                    i++;
                }
            }

            return dt;
        }

        #region Process Data 

        /// <summary>
        /// Walks the sheet from the first data row and turns each non-blank row into a parser row,
        /// copying its cells in. A row whose cells in columns 1 to fields.Count are all empty ends
        /// the walk, so a blank row in the middle hides every row below it. Through FindRow and
        /// NextRow, the parser decides whether a row updates an existing entry or starts a new one.
        /// </summary>
        private void ProcessData(poImportParser parser, poModelImportExport model, Action<int> readCount, ExcelWorksheet worksheet, List<poImportExportField> fields, List<poImportExportField> keys)
        {                        
            int read = 0;
                    
            int i = model.HasHeaders ? 2 : 1;
            while (true)
            {
                bool hasRecord = false;
                bool newRecord = false;

                List<ExcelRangeBase> cells = new List<ExcelRangeBase>();

                for (int j = 1; j <= fields.Count; j++)
                {
                    cells.Add(worksheet.Cells[i, j]);

                    if (!poSys.IsNull(worksheet.Cells[i, j].Value)) hasRecord = true;
                }

                if (!hasRecord) break;

                poParserRow poRow = null;
                // With UpdateExisting, the key cells are read as strings and padded to five with
                // empty strings. A match from FindRow makes this an update; otherwise NextRow
                // supplies a fresh row.
                if (model.UpdateExisting)
                {
                    var cols = new object[5];
                    int j = 0;
                    // field.Index is one-based, so Index - 1 picks the matching cell from this
                    // row's cells list.
                    foreach (poImportExportField field in keys) cols[j++] = cells[field.Index - 1].GetValue<string>();
                    var key = new poTupleKeys5<object, object, object, object, object>(Fixnull(cols[0]), Fixnull(cols[1]), Fixnull(cols[2]), Fixnull(cols[3]), Fixnull(cols[4]));                    
                    poRow = parser.FindRow(key);
                    if (poRow == null)
                    {
                        poRow = parser.NextRow();
                        newRecord = true;
                    }
                }
                else
                {
                    poRow = parser.NextRow();
                    newRecord = true;
                }

                // Progress counts every non-blank row, whether it updates an entry, adds one, or
                // NextRow returned null.
                if (readCount != null) readCount(++read);

                if (poRow != null)
                {
                    int j = 1;
                    foreach (ExcelRangeBase excelCell in cells)
                    {
                        // On new rows, empty cells are skipped, leaving whatever the parser row
                        // already holds. On updated rows they are passed on as DBNull instead.
                        object value = excelCell.Value;

                        //new && value null
                        if (poSys.IsNull(value) & newRecord)
                        {
                            j++;
                            continue;
                        }                        

                        if (poSys.IsNull(value)) value = DBNull.Value;

                        // With SameOrder, the n-th column maps to the field whose Index is n.
                        // Otherwise the caption in row 1 names the field by exact match, and a
                        // missing or unknown caption throws. Only fields with CanImport == 1 are
                        // written.
                        if (model.SameOrder)
                        {
                            poImportExportField field = fields.Find(p => p.Index == j);                            
                            // SetValue gets the sheet row number i, for example 2 for the first
                            // data row under a header.
                            if (field.CanImport == 1) poRow.SetValue(field, value, i);
                        }                        
                        else                        
                            {
                            // Caption matching needs a header row, so a model without headers and
                            // without SameOrder throws at the first cell that is not skipped.
                            if (!model.HasHeaders) throw new poException(poExceptionType.Application, "Settings error");
                            
                            // Captions are always read from row 1, whatever model.HeaderRow says.
                            object headerValue = worksheet.Cells[1, j].Value;

                            if (poSys.IsNull(headerValue)) throw new poException(poExceptionType.Application, "Incompatible captions");

                            string caption = Convert.ToString(headerValue);
                            /// get field by field caption ///
                            poImportExportField field = fields.Find(p => p.Caption == caption);                                 
                            
                            if (string.IsNullOrEmpty(caption) || field == null) throw new poException(poExceptionType.Application, "Incompatible captions");                               
                            
                            object vValue = excelCell.Value;

                            if (poSys.IsNull(vValue)) vValue = DBNull.Value;
                            
                            if (field.CanImport == 1) poRow.SetValue(field, value, i);
                        }
                        j++;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Variant of the row walk that starts at rowIndex and writes every mapped field, without
        /// the CanImport check or progress reporting. It returns the index of the first blank row;
        /// for example, starting at 2 with data in rows 2 to 5, it returns 6.
        /// </summary>
        private int PreProcessData(poImportParser parser, poModelImportExport model, ExcelWorksheet worksheet, int rowIndex, List<poImportExportField> fields, List<poImportExportField> keys)
        {
            while (true)
            {
                bool hasRecord = false;
                bool newRecord = false;
                List<ExcelRangeBase> cells = new List<ExcelRangeBase>();
                for (int j = 1; j <= fields.Count; j++)
                {
                    cells.Add(worksheet.Cells[rowIndex, j]);
                    if (!poSys.IsNull(worksheet.Cells[rowIndex, j].Value)) hasRecord = true;
                }
                if (!hasRecord) break;
                poParserRow poRow = null;
                if (model.UpdateExisting)
                {
                    var cols = new object[5];
                    int k = 0;
                    foreach (poImportExportField keyField in keys) cols[k++] = cells[keyField.Index - 1].GetValue<string>();
                    var key = new poTupleKeys5<object, object, object, object, object>(Fixnull(cols[0]), Fixnull(cols[1]), Fixnull(cols[2]), Fixnull(cols[3]), Fixnull(cols[4]));
                    poRow = parser.FindRow(key);
                    if (poRow == null)
                    {
                        poRow = parser.NextRow();
                        newRecord = true;
                    }
                }
                else
                {
                    poRow = parser.NextRow();
                    newRecord = true;
                }
                
                if (poRow != null)
                {
                    int j = 1;
                    foreach (var excelCell in cells)
                    {
                        object value = excelCell.Value;
                        if (poSys.IsNull(value) & newRecord)
                        {
                            j++;
                            continue;
                        }
                        if (poSys.IsNull(value)) value = DBNull.Value;
                        if (model.SameOrder)
                        {
                            poImportExportField field = fields.Find(s => s.Index == j);
                            poRow.SetValue(field, value, rowIndex);
                        }
                        else
                        {
                            if (!model.HasHeaders) throw new poException(poExceptionType.Application, "Settings error");
                            object headerValue = worksheet.Cells[1, j].Value;
                            if (poSys.IsNull(headerValue)) throw new poException(poExceptionType.Application, "Incompatible captions");
                            string caption = Convert.ToString(headerValue);
                            poImportExportField field = fields.Find(s => s.Caption == caption);
                            if (string.IsNullOrEmpty(caption) || field == null) throw new poException(poExceptionType.Application, "Incompatible captions");
                            object vValue = excelCell.Value;
                            if (poSys.IsNull(value)) value = DBNull.Value;
                            poRow.SetValue(field, value, rowIndex);
                        }
                        j++;
                    }
                }
                rowIndex++;
            }
            return rowIndex;
        }

        /// <summary>
        /// Imports one packet of at most packetSize rows, mapping columns by caption. Each field's
        /// Caption is looked up in the sheet's header list, and fields with no matching header are
        /// left out. startRow 0 means the first data row: 2 with headers, 1 without. Returns
        /// whether the row just after the packet still has data, and sets readRows to the stopping
        /// row index minus startRow.
        /// </summary>
        private bool ProcessPackageData(poImportParser parser, poModelImportExport model, int startRow, int packetSize, Action<int> readCount, ExcelWorksheet worksheet, List<poImportExportField> fields, List<poImportExportField> keys, ref int readRows)
        {
            bool hasRecord = false;

            int read = 0;

            int rowIndex = startRow == 0 ? (model.HasHeaders ? 2 : 1) : startRow;
            while (true)
            {
                // The caption list is rebuilt on every pass of the loop, although it depends only
                // on worksheet and model.
                var headers = GetHeaders(worksheet, model);                

                hasRecord = false;

                bool newRecord = false;

                List<ExcelRangeBase> cells = new List<ExcelRangeBase>();

                var cellFields = new List<poImportExportField>();
                for (int j = 0; j < fields.Count; j++)
                {
                    int column = headers.IndexOf(fields[j].Caption);

                    if (column != -1)
                    {
                        // The header list starts at the used range's first column, so position + 1
                        // equals the sheet column when the used range begins in column A.
                        column = column + 1;

                        cells.Add(worksheet.Cells[rowIndex, column]);
                        // cellFields stays parallel to cells, so position k in both lists refers
                        // to the same column.
                        cellFields.Add(fields[j]);

                        if (!poSys.IsNull(worksheet.Cells[rowIndex, column].Value)) hasRecord = true;
                    }
                }

                // The packet check comes after the row is read, so when the packet is full,
                // hasRecord tells whether the next row has data and becomes the return value.
                if (!hasRecord || read == packetSize) break;

                poParserRow poRow = null;
                if (model.UpdateExisting)
                {
                    var cols = new object[5];
                    int j = 0;
                    foreach (poImportExportField keyField in keys)
                    {
                        // A key field missing from the header list gives null, which Fixnull turns
                        // into an empty string in the key.
                        int keyPos = cellFields.IndexOf(keyField);
                        cols[j++] = keyPos == -1 ? null : cells[keyPos].GetValue<string>();
                    }
                    var key = new poTupleKeys5<object, object, object, object, object>(Fixnull(cols[0]), Fixnull(cols[1]), Fixnull(cols[2]), Fixnull(cols[3]), Fixnull(cols[4]));                    
                    poRow = parser.FindRow(key);
                    if (poRow == null)
                    {
                        poRow = parser.NextRow();   
                        newRecord = true;
                    }
                }
                else
                {
                    poRow = parser.NextRow();                   
                    newRecord = true;
                }

                // read counts rows within this call, so the callback's figure restarts at 1 for
                // every packet.
                if (readCount != null) readCount(++read);

                if (poRow != null)
                {
                    int j = 1;
                    foreach (ExcelRangeBase excelCell in cells)
                    {
                        object value = excelCell.Value;
                        if (poSys.IsNull(value) & newRecord)
                        {
                            j++;
                            continue;
                        }
                        if (poSys.IsNull(value)) value = DBNull.Value;
                        if (model.SameOrder)
                        {
                            poImportExportField field = fields.Find(x => x.Index == j);
                            if (field.CanImport == 1) poRow.SetValue(field, value, rowIndex);
                        }
                        else
                        {
                            // Outside SameOrder, the field comes from the parallel cellFields
                            // list, so here no caption lookup or caption exception happens, unlike
                            // in ProcessData.
                            poImportExportField field = cellFields[j - 1];
                            if (field != null)
                            {
                                object vValue = excelCell.Value;
                                if (poSys.IsNull(value)) value = DBNull.Value;
                                if (field.CanImport == 1) poRow.SetValue(field, value, rowIndex);
                            }
                        }
                        j++;
                    }
                }
                rowIndex++;
            }
            // Worked example with headers, startRow 0 and packetSize 100: rows 2 to 101 are
            // processed, the loop stops at 102, and readRows is 102. Passed back as startRow, 102
            // resumes at the next unread row; the next full packet stops at 202 with readRows 100.
            readRows = rowIndex - startRow;
            return hasRecord;
        }

        #endregion

        /// <summary>
        /// Imports the given worksheets in packets of rows
        /// </summary>
        /// <param name="workSheetNames"></param>
        /// <param name="packetSize"></param>        
        /// <param name="incrementalImport"></param>
        /// <param name="handleData"></param>
        /// <param name="readRowsCount"></param>
        public void IncrementalImport(string[] workSheetNames, int packetSize, IncrementalImportHandler incrementalImport, HandleDataHandler handleData, Action<int> readRowsCount)
        {
            // Without the per-sheet handler there is no parser or model, so the method returns
            // before opening the file.
            if (incrementalImport == null) return; //nothing to do

            using (var excelPackage = new ExcelPackage(new FileInfo(_filePath)))
            {
                if (excelPackage.Workbook.Worksheets.Count == 0)
                    throw new poException(poExceptionType.Application, "No data to load");

                ExcelWorksheet worksheet = null;
                poImportParser parser = null;
                poModelImportExport model = null;

                // Sheets are processed in the given order; an unknown name throws after the
                // earlier sheets have already been imported.
                foreach (var ws in workSheetNames)
                {
                    worksheet = excelPackage.Workbook.Worksheets.FirstOrDefault(p => p.Name.Equals(ws, StringComparison.OrdinalIgnoreCase));

                    if (worksheet != null)
                    {
                        // The handler supplies this sheet's parser and model by ref. The same
                        // variables carry over to the next sheet, so the handler sees the previous
                        // sheet's objects.
                        incrementalImport(worksheet.Name, ref parser, ref model);

                        List<poImportExportField> fields = parser.Fields();

                        List<poImportExportField> keys = fields.FindAll(p => p.IsSearchKey == 1).OrderBy(p => p.Name).ToList();

                        parser.IsPreview = false;

                        // read holds the next start row for ProcessPackageData, not a count of
                        // data rows, because the first readRows includes the rows above the data.
                        int read = 0;
                        bool noErrors = true;

                        do
                        {
                            int read2 = 0;

                            bool continueRead = ProcessPackageData(parser, model, read, packetSize, readRowsCount, worksheet, fields, keys, ref read2);

                            // handleData runs only for packets that read rows and can swap the
                            // parser through ref. A false result clears noErrors, which stops
                            // further packets for this sheet only, since noErrors is reset per
                            // sheet.
                            if (handleData != null && read2 != 0) noErrors &= handleData(worksheet.Name, ref parser);

                            read += read2;

                            // Stops when the row after the packet is empty.
                            if (!continueRead) break;

                        } while (noErrors); //dowork flag
                    }
                    else
                        throw new poException(poExceptionType.Application, "No worksheet found");
                }
            }
        }

        /// <summary>
        /// Writes all parser rows to a new sheet named Data, in a file created over any existing
        /// one. Each field's Index is its one-based column. With headers, row 1 carries the
        /// captions in bold with a thin top border and data starts on row 2; without headers, data
        /// starts on row 1. Null values leave cells empty.
        /// </summary>
        public override void Export(poExportParser parser, poModelImportExport model, Action<int> writeRowsCount)
        {
            base.Export(parser, model, writeRowsCount);

            // The work runs as a delegate handed to poSys.WriteLog, together with the label
            // Export.
            poSys.WriteLog(poSysLogScale.Normal, () =>            
                {                   
                    // FileMode.Create truncates an existing file, so the workbook is rebuilt
                    // rather than edited.
                    using (var fs = File.Open(_filePath, FileMode.Create))
                    {
                        using (BufferedStream bws = new BufferedStream(fs, (1024 * 1024)))
                        {
                            using (var excelPackage = new ExcelPackage(fs))
                            {
                                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("Data");

                                poParserRow row = null;

                                List<poImportExportField> fields = parser.Fields();

                                int rowNo = model.HasHeaders ? 1 : 0;

                                foreach (poImportExportField field in fields)
                                {                                
                                    if (model.HasHeaders)
                                    {
                                        worksheet.Cells[rowNo, field.Index].Value = field.Caption;

                                        worksheet.Row(rowNo).Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                                        worksheet.Row(rowNo).Style.Font.Bold = true;                                    
                                    }
                                    // Formats are set on whole columns from the field type, so
                                    // they also apply to every data cell below the header.
                                    worksheet.Column(field.Index).Style.Numberformat.Format = GetFormat(field);
                                }

                                while ((row = parser.NextRow()) != null) /** While rows ***/
                                {
                                    rowNo++;
                                    // The callback gets the sheet row number, not a data-row
                                    // count: with headers, the first data row reports 2.
                                    if (writeRowsCount != null) writeRowsCount(rowNo);

                                    foreach (poImportExportField field in fields)
                                    {                                    
                                        object val = row.GetValue(field);
                                        if (!poSys.IsNull(val)) worksheet.Cells[rowNo, field.Index].Value = val;
                                    }
                                }
                                // Save writes the package into the file stream before the using
                                // blocks dispose it.
                                excelPackage.Save();
                            }
                        }
                    }
                }/*method*/, "Export"/*param*/);    
        }

        /// <summary>
        /// Exports the given worksheets, each in one or more packages
        /// </summary>
        /// <param name="workSheetNames"></param>
        /// <param name="incrementalExport"></param>
        /// <param name="packageParser"></param>
        /// <param name="writeRowsCount"></param>
        public void IncrementalExport(string[] workSheetNames, 
                                      IncrementalExportHandler incrementalExport,
                                      Func<string, int, poExportParser> packageParser,
                                      Action<string, int> writeRowsCount)
        {                     
            // Builds one workbook with a sheet per requested name, each filled from one or more
            // packets of rows written directly below each other. For each sheet, the handler
            // supplies the parser, the model and the packet count. packageParser, when given, then
            // provides a parser for each packet from 1 to packages. The field list and header row
            // come from the handler's parser.
            poSys.WriteLog(poSysLogScale.Normal, () =>
                {
                    using (var fs = File.Open(_filePath, FileMode.Create))
                    {
                        using (BufferedStream bws = new BufferedStream(fs, (1024 * 1024)))
                        {
                            using (var excelPackage = new ExcelPackage(fs))
                            {
                                ExcelWorksheet worksheet = null;

                                if (incrementalExport != null)
                                {                                    
                                    int packages = 1; 
                                    poExportParser parser = null;
                                    poModelImportExport model = null;

                                    foreach (string ws in workSheetNames)
                                    {
                                        worksheet = excelPackage.Workbook.Worksheets.FirstOrDefault(p => p.Name.Equals(ws, StringComparison.OrdinalIgnoreCase));

                                        // An existing sheet of that name is cleared and reused;
                                        // otherwise a new sheet is added.
                                        if (worksheet == null) worksheet = excelPackage.Workbook.Worksheets.Add(ws);
                                        else worksheet.Cells.Clear();
                                        
                                        // packages is passed by ref and not reset between sheets,
                                        // so a handler that leaves it alone keeps the previous
                                        // sheet's count.
                                        incrementalExport(ws, ref parser, ref model, ref packages);
                                       
                                        poParserRow row = null;

                                        // If the handler leaves parser or model null, the sheet
                                        // stays in the workbook with no content.
                                        if (parser != null && model != null)
                                        {                                         
                                            List<poImportExportField> fields = parser.Fields();

                                            int rowNo = model.HasHeaders ? 1 : 0;

                                            foreach (poImportExportField field in fields)
                                            {
                                                if (model.HasHeaders)
                                                {
                                                    worksheet.Cells[rowNo, field.Index].Value = field.Caption;

                                                    worksheet.Row(rowNo).Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                                                    worksheet.Row(rowNo).Style.Font.Bold = true;
                                                }
                                                worksheet.Column(field.Index).Style.Numberformat.Format = GetFormat(field);
                                            }
                                            
                                            for (int i = 1; i <= packages; i++)
                                            {
                                                // Without packageParser, the handler's parser is
                                                // used for every packet number.
                                                if (packageParser != null) parser = packageParser(ws, i);
                                                
                                                if (parser != null)
                                                {
                                                    while ((row = parser.NextRow()) != null) /** While rows ***/
                                                    {
                                                        // rowNo keeps counting across packets, so each
                                                        // packet continues below the previous one.
                                                        rowNo++;
                                                        if (writeRowsCount != null) writeRowsCount(ws, rowNo);

                                                        foreach (poImportExportField field in fields)
                                                        {
                                                            object val = row.GetValue(field);
                                                            if (!poSys.IsNull(val)) worksheet.Cells[rowNo, field.Index].Value = val;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // Save runs once, after all sheets, including when
                                // incrementalExport is null.
                                excelPackage.Save();
                            }
                        }
                    }
                } /*method*/, "Export"/*param*/);            
        }
        #endregion

        #region delegates
        /// <summary>
        /// Called once per found sheet before any packet is read; leaving parser null makes the
        /// parser.Fields call right after it throw.
        /// </summary>
        public delegate void IncrementalImportHandler(string name, ref poImportParser parser, ref poModelImportExport model);
        /// <summary>
        /// Returning false stops further packets for the current sheet only.
        /// </summary>
        public delegate bool HandleDataHandler(string name, ref poImportParser parser);
        /// <summary>
        /// numOfPackages sets how many times the export asks packageParser for a parser for this
        /// sheet.
        /// </summary>
        public delegate void IncrementalExportHandler(string name, ref poExportParser parser, ref poModelImportExport model, ref int numOfPackages);

        #endregion
    }
}
