/*
 * Reads a trial-balance sheet from an Excel workbook on a BackgroundWorker, turning each usable
 * row into an ExcelRow, and either only validates it or posts it as JSON to the application
 * server. A caller subscribes to the events and then calls ProccessData, which stores its
 * arguments in fields and starts the worker. worker_DoWork reads those fields, fills lstExcelRow
 * and rowCount, and throws on invalid data or a failed request. BackgroundWorker passes any such
 * exception to worker_RunWorkerCompleted, which raises the start, complete, cancel, error or
 * success events. GetSuccessMsg reads rowCount only after a run has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using ZaldeMex.Libs.Base;
using Excel = Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Fenvovia.Libs.Base;

namespace ZaldeMex.DesktopApp.Classes
{
    public class ExcelFile
    {
        // public structures
        public class ExcelRow
        {
            public string Account { get; set; }

            public string Description { get; set; }

            /// <summary>
            /// Null when the third column is blank; a row also keeps null Credits when only charges
            /// are present, but never has both null.
            /// </summary>
            public decimal? Charges { get; set; }

            public decimal? Credits { get; set; }
        }

        // public delegates
        public delegate void OnStartUploadHandler(object sender, EventArgs e);
        public delegate void OnCompleteUploadHandler(object sender, EventArgs e);
        public delegate void OnSuccessUploadHandler(object sender, EventArgs e);
        public delegate void OnCancelUploadHandler(object sender, EventArgs e);
        public delegate void OnErrorUploadHandler(object sender, AsyncCompletedEventArgs e);

        // private fields
        private List<ExcelRow> lstExcelRow;
        /// <summary>
        /// When true, the worker parses the sheet and reports errors but sends nothing to the
        /// server.
        /// </summary>
        private bool blOnlyValidate;
        private string excelFilePath;
        private string companyVAT;
        private int year;
        private int month;
        private int type;
        /// <summary>
        /// Holds the used-range row count of the last parsed sheet, header included, and is read by
        /// GetSuccessMsg.
        /// </summary>
        private int rowCount;
        BackgroundWorker worker = new BackgroundWorker();

        // public events
        public event OnStartUploadHandler OnStartUpload;
        public event OnCompleteUploadHandler OnCompleteUpload;
        public event OnSuccessUploadHandler OnSuccessUpload;
        public event OnCancelUploadHandler OnCancelUpload;
        public event ExcelFile.OnErrorUploadHandler OnErrorUpload;

        // public eventArgs
        public EventArgs e = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExcelFile()
        {
            // The constructor wires both worker handlers once, so every ProccessData call on this
            // instance reuses the same handlers and events.
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Process data
        /// </summary>
        /// <param name="onlyValidate"></param>
        /// <param name="excelFilePath"></param>
        public void ProccessData(bool onlyValidate, string excelFilePath, string CompanyVat, int Year, int Month, int Type)
        {
            // The fields are assigned before the busy check, so a call made while the worker is
            // running replaces the values the running work reads, but starts no second run.
            lstExcelRow = new List<ExcelRow>();
            blOnlyValidate = onlyValidate;
            this.excelFilePath = excelFilePath;
            this.companyVAT = CompanyVat;
            this.year = Year;
            this.month = Month;
            this.type = Type;

            // start async process
            if (!worker.IsBusy)
            {
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Before work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // raised start event
            if (this.OnStartUpload != null) { this.OnStartUpload(this, e); }

            // Excel file validation
            bool validationOk = false;
            // The workbook opens read-only, and only the first sheet (Sheets is 1-based) is read.
            Excel.Application excelApp = new Excel.Application();
            Excel.Workbook excelWorkbook = excelApp.Workbooks.Open(excelFilePath, ReadOnly: true);
            Excel._Worksheet xlWorksheet = excelWorkbook.Sheets[1];
            Excel.Range _xlWorksheet = xlWorksheet.UsedRange;
            // Counts come from UsedRange, so a sheet whose data ends at row 11 gives totalRows 11,
            // and cell indexes below are relative to the used range's top-left cell.
            int totalRows = _xlWorksheet.Rows.Count;
            int colCount = _xlWorksheet.Columns.Count;
            string errorMsq = string.Empty;
            // Stays -1 only if the loop never runs; otherwise the catch reports the row that
            // failed.
            int rowNumber = -1;
            try
            {
                // start for loop
                for (int i = 2; i <= totalRows; i++) // START from row 2. 
                {
                    // Row 1 is taken as a header, so parsing starts at row 2.
                    rowNumber = i; // we keep current row number if exception rised
                    // read cells
                    var firstRowCell = _xlWorksheet.Cells[i, 1].Value2;

                    // rows without account are skipped
                    bool hasAccount = firstRowCell != null && Convert.ToString(firstRowCell).Trim().Length > 0;
                    // Column 1 is the account: a null or whitespace-only cell skips the row
                    // silently rather than failing validation.
                    if (!hasAccount)
                    {
                        continue;
                    }

                    var secondRowCell = _xlWorksheet.Cells[i, 2].Value2;
                    var thirdRowCell = _xlWorksheet.Cells[i, 3].Value2;
                    var fourthRowCell = _xlWorksheet.Cells[i, 4].Value2;

                    // rows without charges and credits are skipped
                    bool hasCharges = thirdRowCell != null && Convert.ToString(thirdRowCell).Trim().Length > 0;
                    bool hasCredits = fourthRowCell != null && Convert.ToString(fourthRowCell).Trim().Length > 0;
                    // A row with an account but blank third and fourth columns is skipped, so it
                    // is not treated as invalid.
                    if (!hasCharges && !hasCredits)
                    {
                        continue;
                    }

                    bool hasDescription = secondRowCell != null && Convert.ToString(secondRowCell).Trim().Length > 0;

                    // if all is ok, we adding this row in list
                    ExcelRow row = new ExcelRow();
                    row.Account = Convert.ToString(firstRowCell);
                    row.Description = (hasDescription ? Convert.ToString(secondRowCell).Trim() : null);
                    // The amount text is trimmed and converted with the current culture; a value
                    // such as "abc" throws here, which the catch turns into an error naming this
                    // row.
                    row.Charges = (hasCharges ? Convert.ToDecimal(Convert.ToString(thirdRowCell).Trim()) : (decimal?)null);
                    row.Credits = (hasCredits ? Convert.ToDecimal(Convert.ToString(fourthRowCell).Trim()) : (decimal?)null);
                    lstExcelRow.Add(row);
                }

                // Excel file validation OK
                validationOk = true;
            }
            catch (Exception ex)
            {
                // if any exception raised we have to clear lstExcelRow list
                lstExcelRow = new List<ExcelRow>();

                // and we keep the message error
                errorMsq = "(σφάλμα στη γραμμή " + rowNumber.ToString() + ") - " + ex.GetAllMessages();
            }

            // keep the row count of the sheet
            rowCount = totalRows;

            // if setting for only validation is true, we throw exception from here
            if (blOnlyValidate)
            {
                // Validation-only mode throws just on a parse failure, which BackgroundWorker
                // turns into e.Error, so success means the sheet parsed without error.
                if (!validationOk)
                {
                    throw new Exception("Το αρχείο excel δεν έχει έγκυρα δεδομένα! " + errorMsq, new Exception("Το αρχείο excel δεν έχει έγκυρα δεδομένα!" + errorMsq));
                }
            }
            else
            {
                // Upload mode sends only when parsing succeeded, which can include an empty list
                // if no row qualified.
                if (validationOk)
                {
                    // serialize to json
                    Dictionary<string, List<ExcelRow>> table1 = new Dictionary<string, List<ExcelRow>> { { "Table", lstExcelRow } };
                    // The rows are nested three dictionaries deep, each level keyed "Table",
                    // before serialization.
                    Dictionary<string, Dictionary<string, List<ExcelRow>>> mainTable = new Dictionary<string, Dictionary<string, List<ExcelRow>>> { { "Table", table1 } };
                    Dictionary<string, Dictionary<string, Dictionary<string, List<ExcelRow>>>> mainDataSet = new Dictionary<string, Dictionary<string, Dictionary<string, List<ExcelRow>>>> { { "Table", mainTable } };
                    string jsonData = EvriVex.Helpers.Classic.JSON.ToJSON(mainDataSet);

                    // request
                    try
                    {
                        // The returned dictionary is discarded; only whether the call throws
                        // decides success or failure.
                        Helpers.AppHelper.AppContext.GetAppServer.MethodGetSingle<Dictionary<string, object>>("ZaldeMex",
                            "ecAbstract_ExcelPort", new Dictionary<string, object>() { { "JsonData", jsonData },
                                                                                       { "CompanyVat", companyVAT },
                                                                                       { "Year", year },
                                                                                       { "Month", month},
                                                                                       { "IsologismosType", type } });
                    }
                    catch
                    {
                        // Any exception from the server call is replaced by a generic save-failure
                        // message, so the original error text does not reach OnErrorUpload.
                        throw new Exception("Αποτυχία αποθήκευσης των δεδομένων του αρχείου excel στο SOL Cloud!", new Exception("Αποτυχία αποθήκευσης των δεδομένων του αρχείου excel στο SOL Cloud!"));
                    }
                }
                else
                {
                    // In upload mode a parse failure also becomes the worker's error, with the row
                    // number and exception messages appended.
                    throw new Exception("Το αρχείο excel δεν έχει έγκυρα δεδομένα! " + errorMsq, new Exception("Το αρχείο excel δεν έχει έγκυρα δεδομένα!" + errorMsq));
                }
            }
        }

        /// <summary>
        /// After work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // raised complete event
            if (this.OnCompleteUpload != null) { this.OnCompleteUpload(this, e); }

            // call receipt
            if (e.Cancelled)
            {
                // call cancel event
                if (this.OnCancelUpload != null) { this.OnCancelUpload(this, e); return; }
            }
            else if (e.Error != null)
            {
                // call error event
                if (this.OnErrorUpload != null) { this.OnErrorUpload(this, e); return; }
            }
            else
            {
                // call success event
                if (this.OnSuccessUpload != null) { this.OnSuccessUpload(this, e); }
            }
        }

        /// <summary>
        /// Succeded entries.
        /// </summary>
        /// <returns></returns>
        public string GetSuccessMsg()
        {
            // Subtracts the header row from the used-range count, so 11 used rows give "10
            // εγγραφές"; skipped rows are still counted, so this is not the number of rows in
            // lstExcelRow.
            return (this.rowCount - 1).ToString() + " εγγραφές";
        }
    }
}
