/*
 * Reads and writes an Excel workbook through an EPPlus ExcelPackage held over a FileStream,
 * working on one active worksheet at a time. OpenFile turns the scFileMode into a FileMode and
 * access, opens the stream, loads the package and picks or creates the worksheet. Every read,
 * write and format call after that works on that worksheet field. Typed writes format the value
 * with helpers from the base class, then pass it to a private ToCell method that sets the number
 * format and the cell value. Closing saves the package back into the stream when it is writable
 * and disposes it, and many public methods run that same cleanup on any exception before
 * rethrowing, which ends the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading;
using System.Windows;
using System.IO;

using OfficeOpenXml;
using OfficeOpenXml.Style;

using System.ComponentModel;
namespace Fenvovia.Libs.Base.Script.FileProviders
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scFileExcelProvider : scFileProvider
    {
        /// <summary>
        /// Owns the loaded workbook; created over fileStream in OpenFile and saved and disposed in
        /// CloseAndCleanUp.
        /// </summary>
        private ExcelPackage excelPackage;
        /// <summary>
        /// Workbook of excelPackage, kept for sheet lookup, adding sheets and named styles.
        /// </summary>
        private ExcelWorkbook workbook;
        /// <summary>
        /// Active sheet for every read, write and format call; it can be null after a sheet lookup
        /// by a name that does not exist.
        /// </summary>
        private ExcelWorksheet worksheet;
        /// <summary>
        /// Stream the package is loaded from and saved back into; its CanWrite decides whether
        /// closing saves.
        /// </summary>
        private FileStream fileStream;

        public scFileExcelProvider() : base()
        {
        }

        /// <summary>
        /// Base-class entry point; it has no sheet name, so it opens the default sheet.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override void OpenFile(string filePath, scFileMode? fileMode, bool? createDirectory, string encodingName)
        {
            // Passes null for both sheetName and encodingName, so encodingName is ignored. Read
            // mode then takes the sheet at index 1, and other modes use or create "Sheet1".
            this.OpenFile(filePath, fileMode, createDirectory, null, null);
        }

        public void OpenFile(string filePath, scFileMode? fileMode, bool? createDirectory, string sheetName, string encodingName)
        {
            try
            {
                FileMode fileOpenType;

                // Maps the mode to a FileMode. A null or unmatched mode falls to the last else,
                // giving FileMode.Create, and then takes the write branch below with
                // FileAccess.Write, so it truncates like Overwrite.
                if (fileMode == scFileMode.Create)
                {
                    // Create refuses an existing file before any stream is opened; the throw goes
                    // to the catch, which runs cleanup and rethrows.
                    if (File.Exists(filePath) == true)
                    {
                        throw new ApplicationException("File already exists.");
                    }

                    fileOpenType = FileMode.CreateNew;
                }
                else if (fileMode == scFileMode.Overwrite)
                {
                    fileOpenType = FileMode.Create;
                }
                else if (fileMode == scFileMode.Append)
                {
                    // OpenOrCreate keeps an existing file's bytes, so the package below can load
                    // the old workbook and add to it.
                    fileOpenType = FileMode.OpenOrCreate;
                }
                else  if (fileMode == scFileMode.Read)
                {
                    fileOpenType = FileMode.Open;
                }
                else
                {
                    fileOpenType = FileMode.Create;
                }

                // Only Read opens the stream read-only. Because CanWrite is false, closing never
                // saves in this mode.
                if (fileMode != null && fileMode == scFileMode.Read)
                {
                    this.fileStream = new FileStream(filePath, fileOpenType, FileAccess.Read);
                    this.excelPackage = new ExcelPackage(this.fileStream);

                    if (this.excelPackage != null)
                    {
                        this.workbook = this.excelPackage.Workbook;

                        if (sheetName != null)
                        {
                            // Throws nothing for an unknown name here. The worksheet field just
                            // becomes whatever the indexer returns, and later calls fail on it.
                            this.worksheet = this.workbook.Worksheets[sheetName];
                        }
                        else
                        {
                            this.worksheet = this.workbook.Worksheets[1];
                        }
                    }
                }
                else
                {
                    // Directory creation defaults to on when createDirectory is null.
                    bool tempCreateDir = createDirectory ?? true;
                    // Only a backslash counts as a separator. For "C:\out\a.xlsx" the index is 6,
                    // and "C:\out" is created. A path without a backslash, or with one only at
                    // position 0, skips directory creation.
                    int separatorIndex = filePath.LastIndexOf('\\');

                    if (!Directory.Exists(filePath) && tempCreateDir && separatorIndex > 0)
                    {
                        Directory.CreateDirectory(filePath.Remove(separatorIndex));
                    }

                    // Append needs ReadWrite so the package can read the existing workbook as well
                    // as save over it. Every other write mode only writes.
                    this.fileStream = new FileStream(filePath, fileOpenType, fileMode == scFileMode.Append ? FileAccess.ReadWrite : FileAccess.Write);
                    this.excelPackage = new ExcelPackage(this.fileStream);

                    if (this.excelPackage != null)
                    {
                        this.workbook = this.excelPackage.Workbook;

                        if (sheetName != null)
                        {
                            // Reuses a sheet of that name if the loaded workbook has one,
                            // otherwise adds it. This lets Append continue an existing sheet.
                            this.worksheet = this.workbook.Worksheets[sheetName] ?? this.workbook.Worksheets.Add(sheetName);
                        }
                        else
                        {
                            this.worksheet = this.workbook.Worksheets["Sheet1"] ?? this.workbook.Worksheets.Add("Sheet1");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening releases what was set up and then rethrows.
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        public override void CloseFile()
        {
            this.CloseAndCleanUp();
        }

        /// <summary>
        /// Saves only when the stream is writable. SetLength(0) empties the stream first, so the
        /// saved package replaces the old bytes and is not written after them. The finally block
        /// closes the stream and disposes the package even when SaveAs throws. On a second call the
        /// stream is already closed, so CanWrite is false and nothing is saved twice.
        /// </summary>
        protected internal override void CloseAndCleanUp()
        {
            if (this.excelPackage != null)
            {
                try
                {
                    if (this.fileStream.CanWrite == true)
                    {
                        this.fileStream.SetLength(0);
                        this.excelPackage.SaveAs(this.fileStream);
                    }
                }
                finally
                {
                    this.fileStream.Close();
                    this.fileStream.Dispose();

                    if (this.excelPackage.Stream != null)
                    {
                        this.excelPackage.Stream.Dispose();
                    }

                    this.excelPackage.Dispose();
                }
            }
        }

        /// <summary>
        /// The finalizer routes through Dispose and swallows every exception.
        /// </summary>
        ~scFileExcelProvider()
        {
            try
            {
                this.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set in Dispose's finally block, so cleanup is attempted once even if it fails.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Runs CloseAndCleanUp once and suppresses finalization. Any exception goes to
        /// poSys.SilentException instead of reaching the caller.
        /// </summary>
        public override void Dispose()
        {
            if (this.disposed == true)
            {
                return;
            }

            try
            {
                this.CloseAndCleanUp();
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
            finally
            {
                this.disposed = true;
            }
        }

        /// <summary>
        /// Returns the raw cell value as EPPlus stores it, with no conversion.
        /// </summary>
        public object ReadFromAddress(string address)
        {
            return this.worksheet.Cells[address].Value;
        }

        /// <summary>
        /// Builds a DataTable from a range. Each column's type comes from the first data row, which
        /// is the row after the header when hasHeader is true. Header text names the columns, and
        /// empty header text falls back to "Column" plus the sheet column number. For "B2:D10" with
        /// a header, names come from row 2, types from row 3, defaults are Column2 to Column4, and
        /// rows 3 to 10 give 8 rows. Duplicate header text makes Columns.Add throw.
        /// </summary>
        public DataTable ReadFromAddress(string address, bool hasHeader)
        {
            int rowStart = this.worksheet.Cells[address].Start.Row;
            int colStart = this.worksheet.Cells[address].Start.Column;
            int rowEnd = this.worksheet.Cells[address].End.Row;
            int colEnd = this.worksheet.Cells[address].End.Column;
            DataTable dt = new DataTable();
            object data = null;

            if (hasHeader == true)
            {
                for (int i = colStart; i <= colEnd; i++)
                {
                    data = this.worksheet.Cells[rowStart + 1, i].Value;

                    if (data != null)
                    {
                        dt.Columns.Add(
                            string.IsNullOrEmpty(this.worksheet.Cells[rowStart, i].Text)
                            ? string.Format("Column{0}", i)
                            : this.worksheet.Cells[rowStart, i].Text, data.GetType());
                    }
                    else
                    {
                        dt.Columns.Add(
                            string.IsNullOrEmpty(this.worksheet.Cells[rowStart, i].Text)
                            ? string.Format("Column{0}", i)
                            : this.worksheet.Cells[rowStart, i].Text, typeof(string));
                    }
                }
            }
            else
            {
                for (int i = colStart; i <= colEnd; i++)
                {
                    // Without a header, the first row of the range supplies both the column types
                    // and the first data row.
                    data = this.worksheet.Cells[rowStart, i].Value;

                    if (data != null)
                    {
                        dt.Columns.Add(string.Format("Column{0}", i), data.GetType());
                    }
                    else
                    {
                        dt.Columns.Add(string.Format("Column{0}", i), typeof(string));
                    }
                }
            }

            // Skips the header row when there is one; the end row and column stay as given by the
            // address.
            this.FillDataTable(dt, hasHeader == true ? rowStart + 1 : rowStart, colStart, rowEnd, colEnd);

            return dt;
        }

        /// <summary>
        /// Reads a named table on the active sheet. Column names come from the table definition
        /// when hasHeader is true, and otherwise are "Column" plus a 1-based position inside the
        /// table, not the sheet column number. For a table at C5:E20 with a header, types come from
        /// row 6 and rows 6 to 20 are read.
        /// </summary>
        public DataTable ReadTable(string excelTableName, bool hasHeader)
        {
            try
            {
                OfficeOpenXml.Table.ExcelTable excelTable = this.worksheet.Tables[excelTableName];

                if (excelTable == null)
                {
                    // A name that matches no table on the active sheet throws here. The catch
                    // below then closes the file.
                    throw new ApplicationException(string.Format(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.NcD0EFVOaD(), excelTableName));
                }

                ExcelAddressBase address = excelTable.Address;
                DataTable dt = new DataTable();
                object data = null;

                if (hasHeader == true)
                {
                    for (int i = 0; i < excelTable.Columns.Count; i++)
                    {
                        data = this.worksheet.Cells[address.Start.Row + 1, address.Start.Column + i].Value;

                        if (data != null)
                        {
                            dt.Columns.Add(excelTable.Columns[i].Name, data.GetType());
                        }
                        else
                        {
                            dt.Columns.Add(excelTable.Columns[i].Name, typeof(string));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < excelTable.Columns.Count; i++)
                    {
                        data = this.worksheet.Cells[address.Start.Row, address.Start.Column + i].Value;

                        if (data != null)
                        {
                            dt.Columns.Add(string.Format("Column{0}", i + 1), data.GetType());
                        }
                        else
                        {
                            dt.Columns.Add(string.Format("Column{0}", i + 1), typeof(string));
                        }
                    }
                }

                this.FillDataTable(dt,
                    hasHeader == true ? address.Start.Row + 1 : address.Start.Row,
                    address.Start.Column,
                    address.End.Row,
                    address.End.Column);

                return dt;
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        /// <summary>
        /// GetAddress turns a 1-based row and column into an A1 address; for example (2, 3) gives
        /// "C2".
        /// </summary>
        public string ReadText(int row, int col)
        {
            return this.ReadText(ExcelCellBase.GetAddress(row, col));
        }

        public string ReadText(int row, int col, int numOfChars)
        {
            return this.ReadText(ExcelCellBase.GetAddress(row, col), numOfChars);
        }

        public string ReadText(string cellAddress)
        {
            // Convert.ToString returns an empty string for an empty (null) cell.
            return Convert.ToString(this.worksheet.Cells[cellAddress].Value);
        }

        public string ReadText(string cellAddress, int numOfChars)
        {
            // Takes the first numOfChars characters. Substring throws when the cell text is
            // shorter, and these read methods do not close the file on failure.
            return this.ReadText(cellAddress).Substring(0, numOfChars);
        }

        public double ReadDecimal(int row, int col)
        {
            return this.ReadDecimal(ExcelCellBase.GetAddress(row, col));
        }

        public double ReadDecimal(int row, int col, int numOfChars)
        {
            return this.ReadDecimal(ExcelCellBase.GetAddress(row, col), numOfChars);
        }

        public double ReadDecimal(string cellAddress)
        {
            // An empty cell converts to 0; text that is not numeric makes Convert throw.
            return Convert.ToDouble(this.worksheet.Cells[cellAddress].Value);
        }

        public double ReadDecimal(string cellAddress, int numOfChars)
        {
            // Parses only the leading characters; a cell holding "12345" read with 3 characters
            // gives 123.
            return Convert.ToDouble(this.ReadText(cellAddress, numOfChars));
        }

        public int ReadInteger(int row, int col)
        {
            return this.ReadInteger(ExcelCellBase.GetAddress(row, col));
        }

        public int ReadInteger(int row, int col, int numOfChars)
        {
            return this.ReadInteger(ExcelCellBase.GetAddress(row, col), numOfChars);
        }

        public int ReadInteger(string cellAddress)
        {
            // An empty cell gives 0. Convert.ToInt32 rounds a fractional double to the nearest
            // integer, with halves going to the even number.
            return Convert.ToInt32(this.worksheet.Cells[cellAddress].Value);
        }

        public int ReadInteger(string cellAddress, int numOfChars)
        {
            return Convert.ToInt32(this.ReadText(cellAddress, numOfChars));
        }

        public DateTime ReadDateTime(int row, int col)
        {
            return this.ReadDateTime(ExcelCellBase.GetAddress(row, col));
        }

        public DateTime ReadDateTime(int row, int col, int numOfChars)
        {
            return this.ReadDateTime(ExcelCellBase.GetAddress(row, col), numOfChars);
        }

        public DateTime ReadDateTime(string cellAddress)
        {
            // An empty cell converts to DateTime.MinValue.
            return Convert.ToDateTime(this.worksheet.Cells[cellAddress].Value);
        }

        public DateTime ReadDateTime(string cellAddress, int numOfChars)
        {
            return Convert.ToDateTime(this.ReadText(cellAddress, numOfChars));
        }

        public void WriteText(int row, int col, object data)
        {
            this.WriteText(ExcelCellBase.GetAddress(row, col), data, null, null, null);
        }

        public void WriteText(int row, int col, object data, bool? padLeft, string paddingChar, int? totalLength)
        {
            this.WriteText(ExcelCellBase.GetAddress(row, col), data, padLeft, paddingChar, totalLength);
        }

        public void WriteText(string cellAddress, object data)
        {
            this.WriteText(cellAddress, data, null, null, null);
        }

        /// <summary>
        /// Converts data to a string or null, pads it with the base-class helper, and stores it as
        /// text.
        /// </summary>
        public void WriteText(string cellAddress, object data, bool? padLeft, string paddingChar, int? totalLength)
        {
            try
            {
                string newData = poSys.ConvertToStringOrNull(data);

                newData = this.PadStringWithChar(newData, padLeft, paddingChar, totalLength);

                this.WriteTextToCell(cellAddress, newData);
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        public void WriteDecimal(int row, int col, object data)
        {
            this.WriteDecimal(ExcelCellBase.GetAddress(row, col), data, null, null, null, null, null);
        }

        public void WriteDecimal(int row, int col, object data, int decimalPlaces)
        {
            this.WriteDecimal(ExcelCellBase.GetAddress(row, col), data, decimalPlaces, null, null, null, null);
        }

        public void WriteDecimal(int row, int col, object data, int? decimalPlaces, string decimalSeparator, bool? padLeft, string paddingChar, int? totalLength)
        {
            this.WriteDecimal(ExcelCellBase.GetAddress(row, col), data, decimalPlaces, decimalSeparator, padLeft, paddingChar, totalLength);
        }

        public void WriteDecimal(string cellAddress, object data)
        {
            this.WriteDecimal(cellAddress, data, null, null, null, null, null);
        }

        public void WriteDecimal(string cellAddress, object data, int decimalPlaces)
        {
            this.WriteDecimal(cellAddress, data, decimalPlaces, null, null, null, null);
        }

        /// <summary>
        /// When FormatDecimal returns null, nothing is written. Otherwise the value is formatted
        /// again with no separator and handed to WriteDecimalToCell, which parses it back to a
        /// decimal, so the cell holds a number with a number format rather than text.
        /// </summary>
        public void WriteDecimal(string cellAddress, object data, int? decimalPlaces, string decimalSeparator, bool? padLeft, string paddingChar, int? totalLength)
        {
            try
            {
                string newData = this.FormatDecimal(data, decimalPlaces, decimalSeparator);

                if (newData != null)
                {
                    newData = this.PadStringWithChar(newData, padLeft, paddingChar, totalLength);

                    this.WriteDecimalToCell(cellAddress, this.FormatDecimal(data, decimalPlaces, null), decimalPlaces);
                }
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        /// <summary>
        /// Integers go through WriteDecimal with 0 decimal places, so the cell gets format "0" and
        /// a decimal value.
        /// </summary>
        public void WriteInteger(int row, int col, object data)
        {
            this.WriteDecimal(ExcelCellBase.GetAddress(row, col), data, 0, null, null, null, null);
        }

        public void WriteInteger(int row, int col, object data, bool? padLeft, string paddingChar, int? totalLength)
        {
            this.WriteDecimal(ExcelCellBase.GetAddress(row, col), data, 0, null, padLeft, paddingChar, totalLength);
        }

        public void WriteInteger(string cellAddress, object data)
        {
            this.WriteDecimal(cellAddress, data, 0, null, null, null, null);
        }

        public void WriteInteger(string cellAddress, object data, bool? padLeft, string paddingChar, int? totalLength)
        {
            this.WriteDecimal(cellAddress, data, 0, null, padLeft, paddingChar, totalLength);
        }

        public void WriteDateTime(int row, int col, object data, string dateFormatString)
        {
            this.WriteDateTime(ExcelCellBase.GetAddress(row, col), data, dateFormatString, null, null, null);
        }

        public void WriteDateTime(int row, int col, object data, string dateFormatString, bool? padLeft, string paddingChar, int? totalLength)
        {
            this.WriteDateTime(ExcelCellBase.GetAddress(row, col), data, dateFormatString, padLeft, paddingChar, totalLength);
        }

        public void WriteDateTime(string cellAddress, object data, string dateFormatString)
        {
            this.WriteDateTime(cellAddress, data, dateFormatString, null, null, null);
        }

        /// <summary>
        /// When FormatDateTime returns null, nothing is written. Otherwise the cell gets the
        /// DateTime parsed from data, through a string round-trip, with dateFormatString as its
        /// number format.
        /// </summary>
        public void WriteDateTime(string cellAddress, object data, string dateFormatString, bool? padLeft, string paddingChar, int? totalLength)
        {
            try
            {
                string newData = this.FormatDateTime(data, dateFormatString);

                if (newData != null)
                {
                    newData = this.PadStringWithChar(newData, padLeft, paddingChar, totalLength);

                    this.WriteDateTimeToCell(cellAddress, Convert.ToString(Convert.ToDateTime(data)), dateFormatString);
                }
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        public void WriteTable(int row, int col, DataTable dt, string tableName, bool printHeaders)
        {
            this.WriteTable(ExcelCellBase.GetAddress(row, col), dt, tableName, printHeaders);
        }

        /// <summary>
        /// LoadFromDataTable fills cells starting at the address and returns the filled range,
        /// which becomes an Excel table. The name is tableName, or dt.TableName when tableName is
        /// null, and the same expression finds the table again to set ShowHeader.
        /// </summary>
        public void WriteTable(string address, DataTable dt, string tableName, bool printHeaders)
        {
            try
            {
                this.worksheet.Tables.Add(this.worksheet.Cells[address].LoadFromDataTable(dt, printHeaders), tableName != null ? tableName : dt.TableName);
                this.worksheet.Tables[tableName != null ? tableName : dt.TableName].ShowHeader = printHeaders;
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        public void WriteDataFromTable(int row, int col, DataTable dt, bool printHeaders)
        {
            this.WriteDataFromTable(ExcelCellBase.GetAddress(row, col), dt, printHeaders);
        }

        /// <summary>
        /// Copies values only; unlike WriteTable, it creates no table object.
        /// </summary>
        public void WriteDataFromTable(string address, DataTable dt, bool printHeaders)
        {
            try
            {
                this.worksheet.Cells[address].LoadFromDataTable(dt, printHeaders);
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        /// <summary>
        /// colName is a column letter such as "C". The method scans cells in the sheet's first used
        /// row and strips the row number from each address: with start row 1, "C1" becomes "C",
        /// compared case-insensitively. An empty sheet, where Dimension is null, or a letter with
        /// no match in that row throws. A match passes the column number to the int overload.
        /// </summary>
        public void FormatColumn(string colName, string colFormat, bool? isBold, bool? isItalic, bool? isUnderline, string fontName, double? fontSize, bool? wrapText, scExcelColumnAlignment? horAlignment)
        {
            try
            {
                int colId = -1;
                string startRowStr = null;
                ExcelRangeBase headerRow = null;

                if (this.worksheet.Dimension != null)
                {
                    startRowStr = Convert.ToString(this.worksheet.Dimension.Start.Row);

                    headerRow = this.worksheet.Cells[string.Format("{0}:{0}", startRowStr)]
                        .FirstOrDefault(c => c.Address.Remove(c.Address.IndexOf(startRowStr)).ToUpper() == colName.ToUpper());
                }

                if (headerRow != null)
                {
                    colId = headerRow.Start.Column;
                }
                else
                {
                    throw new ApplicationException(string.Format(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.uGL0e9rUFY(), colName));
                }

                this.FormatColumn(colId, colFormat, isBold, isItalic, isUnderline, fontName, fontSize, wrapText, horAlignment);
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        /// <summary>
        /// Applies only the options that are given; a null argument leaves that property of the
        /// whole column unchanged.
        /// </summary>
        public void FormatColumn(int colId, string colFormat, bool? isBold, bool? isItalic, bool? isUnderline, string fontName, double? fontSize, bool? wrapText, scExcelColumnAlignment? horAlignment)
        {
            try
            {
                if (colFormat != null)
                {
                    this.worksheet.Column(colId).Style.Numberformat.Format = colFormat;
                }

                if (isBold.HasValue == true)
                {
                    this.worksheet.Column(colId).Style.Font.Bold = isBold.Value;
                }

                if (isItalic.HasValue == true)
                {
                    this.worksheet.Column(colId).Style.Font.Italic = isItalic.Value;
                }

                if (isUnderline.HasValue == true)
                {
                    this.worksheet.Column(colId).Style.Font.UnderLine = isUnderline.Value;
                }

                if (fontName != null)
                {
                    this.worksheet.Column(colId).Style.Font.Name = fontName;
                }

                if (fontSize.HasValue == true)
                {
                    this.worksheet.Column(colId).Style.Font.Size = (float)fontSize.Value;
                }

                if (wrapText.HasValue == true)
                {
                    this.worksheet.Column(colId).Style.WrapText = wrapText.Value;
                }

                if (horAlignment.HasValue == true)
                {
                    // A plain cast, so the values of scExcelColumnAlignment must line up with the
                    // numbering of ExcelHorizontalAlignment.
                    this.worksheet.Column(colId).Style.HorizontalAlignment = (ExcelHorizontalAlignment)horAlignment.Value;
                }
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        /// <summary>
        /// Same option handling as FormatColumn, applied to a whole row by its number.
        /// </summary>
        public void FormatRow(int rowNumber, bool? isBold, bool? isItalic, bool? isUnderline, string fontName, double? fontSize, bool? wrapText, scExcelColumnAlignment? horAlignment)
        {
            try
            {
                if (isBold.HasValue == true)
                {
                    this.worksheet.Row(rowNumber).Style.Font.Bold = isBold.Value;
                }

                if (isItalic.HasValue == true)
                {
                    this.worksheet.Row(rowNumber).Style.Font.Italic = isItalic.Value;
                }

                if (isUnderline.HasValue == true)
                {
                    this.worksheet.Row(rowNumber).Style.Font.UnderLine = isUnderline.Value;
                }

                if (fontName != null)
                {
                    this.worksheet.Row(rowNumber).Style.Font.Name = fontName;
                }

                if (fontSize.HasValue == true)
                {
                    this.worksheet.Row(rowNumber).Style.Font.Size = (float)fontSize.Value;
                }

                if (wrapText.HasValue == true)
                {
                    this.worksheet.Row(rowNumber).Style.WrapText = wrapText.Value;
                }

                if (horAlignment.HasValue == true)
                {
                    this.worksheet.Row(rowNumber).Style.HorizontalAlignment = (ExcelHorizontalAlignment)horAlignment.Value;
                }
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        /// <summary>
        /// A null name targets Tables[0]; a name that matches no table leaves excTable null, and
        /// nothing changes.
        /// </summary>
        public void FormatTableHeader(string tableName, bool? isBold, bool? isItalic, bool? isUnderline, string fontName, double? fontSize, bool? wrapText, scExcelColumnAlignment? horAlignment)
        {
            try
            {
                OfficeOpenXml.Table.ExcelTable excTable = null;

                if (tableName != null)
                {
                    excTable = this.worksheet.Tables[tableName];
                }
                else
                {
                    excTable = this.worksheet.Tables[0];
                }

                if (excTable != null)
                {
                    // The workbook has a single "TableHeader" named style, created on first use
                    // and then reused. Changing it also restyles every table header already
                    // pointing at it.
                    var style = this.workbook.Styles.NamedStyles.FirstOrDefault(s => s.Name == "TableHeader") ?? this.workbook.Styles.CreateNamedStyle("TableHeader");

                    if (isBold.HasValue == true)
                    {
                        style.Style.Font.Bold = isBold.Value;
                    }

                    if (isItalic.HasValue == true)
                    {
                        style.Style.Font.Italic = isItalic.Value;
                    }

                    if (isUnderline.HasValue == true)
                    {
                        style.Style.Font.UnderLine = isUnderline.Value;
                    }

                    if (fontName != null)
                    {
                        style.Style.Font.Name = fontName;
                    }

                    if (fontSize.HasValue == true)
                    {
                        style.Style.Font.Size = (float)fontSize.Value;
                    }

                    if (wrapText.HasValue == true)
                    {
                        style.Style.WrapText = wrapText.Value;
                    }

                    if (horAlignment.HasValue == true)
                    {
                        style.Style.HorizontalAlignment = (ExcelHorizontalAlignment)horAlignment.Value;
                    }

                    excTable.HeaderRowCellStyle = "TableHeader";
                }
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        public void SetActiveSheet(string sheetName)
        {
            try
            {
                // An unknown name makes the worksheet null, so later writes throw from the null
                // check in the ToCell methods.
                this.worksheet = this.workbook.Worksheets[sheetName];
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        public void AddSheet(string sheetName)
        {
            try
            {
                // Adds the sheet without making it active; SetActiveSheet switches to it.
                this.workbook.Worksheets.Add(sheetName);
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        public void AutoFitColumns()
        {
            try
            {
                // Sizes every column of the active sheet to fit its content.
                this.worksheet.Cells.AutoFitColumns();
            }
            catch (Exception ex)
            {
                this.CloseAndCleanUp();

                throw ex;
            }
        }

        /// <summary>
        /// Adds one DataRow for each sheet row from rowStart to rowEnd inclusive, and reads as many
        /// cells from colStart as the table has columns. Each value is converted to its column's
        /// type, which was taken from the first data row. An empty cell becomes 0, or
        /// DateTime.MinValue for a date column, and text in a numeric column makes Convert throw.
        /// Types not listed are stored as read.
        /// </summary>
        private void FillDataTable(DataTable dt, int rowStart, int colStart, int rowEnd, int colEnd)
        {
            object data = null;

            for (int i = rowStart; i <= rowEnd; i++)
            {
                DataRow dr = dt.Rows.Add();

                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    data = this.worksheet.Cells[i, colStart + j].Value;

                    if (dt.Columns[j].DataType == typeof(DateTime))
                    {
                        dr[j] = Convert.ToDateTime(data);
                    }
                    else if (dt.Columns[j].DataType == typeof(double))
                    {
                        dr[j] = Convert.ToDouble(data);
                    }
                    else if (dt.Columns[j].DataType == typeof(float))
                    {
                        dr[j] = Convert.ToSingle(data);
                    }
                    else if (dt.Columns[j].DataType == typeof(decimal))
                    {
                        dr[j] = Convert.ToDecimal(data);
                    }
                    else if (dt.Columns[j].DataType == typeof(SByte))
                    {
                        dr[j] = Convert.ToSByte(data);
                    }
                    else if (dt.Columns[j].DataType == typeof(int))
                    {
                        dr[j] = Convert.ToInt32(data);
                    }
                    else if (dt.Columns[j].DataType == typeof(UInt64))
                    {
                        dr[j] = Convert.ToUInt64(data);
                    }
                    else
                    {
                        dr[j] = data;
                    }
                }
            }
        }

        private void WriteTextToCell(string cellAddress, string newData)
        {
            // Writes fail with an ApplicationException when no sheet is active.
            if (this.worksheet != null)
            {
                this.worksheet.Cells[cellAddress].Value = newData;
            }
            else
            {
                throw new ApplicationException(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.HHQyzd16fl());
            }
        }

        private void WriteDecimalToCell(string cellAddress, string newData, int? decimalPlaces)
        {
            if (this.worksheet != null)
            {
                // A null places count gives "0.00". For 3, "0" padded right to 3 characters gives
                // "000", so the format is "0.000". A count of 0 or less gives "0".
                if (decimalPlaces == null)
                {
                    this.worksheet.Cells[cellAddress].Style.Numberformat.Format = "0.00";
                }
                else if (decimalPlaces > 0)
                {
                    this.worksheet.Cells[cellAddress].Style.Numberformat.Format = string.Format("0.{0}", 0.ToString().PadRight(decimalPlaces.Value, '0'));
                }
                else
                {
                    this.worksheet.Cells[cellAddress].Style.Numberformat.Format = "0";
                }

                // Parsed with the current culture, so newData must use that culture's decimal
                // separator.
                this.worksheet.Cells[cellAddress].Value = Convert.ToDecimal(newData);
            }
            else
            {
                throw new ApplicationException(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.HHQyzd16fl());
            }
        }

        private void WriteDateTimeToCell(string cellAddress, string newData, string dateFormatString)
        {
            if(this.worksheet != null)
            {
                if (dateFormatString != null)
                {
                    this.worksheet.Cells[cellAddress].Style.Numberformat.Format = dateFormatString;
                }
                else
                {
                    // Without a format string, the cell uses the current UI culture's short date
                    // pattern.
                    this.worksheet.Cells[cellAddress].Style.Numberformat.Format = Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern;
                }

                this.worksheet.Cells[cellAddress].Value = Convert.ToDateTime(newData);
            }
            else
            {
                throw new ApplicationException(dds2eYY6XeLotWE327.rFYNeNNy4CmJctMO3o.HHQyzd16fl());
            }
        }
    }
}
