/*
 * Imports scanned documents from company and branch subfolders of a scan folder into the OCRPORT
 * table, and moves each imported file into a Processed subfolder. DoOcr walks the subfolders.
 * ValidateFolder turns each folder name into a company code and an optional branch code, and
 * checks both against the database. DoOcrFile handles one file: it renames the file to a .tmp
 * name, gets a DocumentResult either by running DigitalDocument or by decrypting a sibling .result
 * file, and hands both to HandleDocument. HandleDocument builds the insert from the columns the
 * database actually has and encodes the extracted fields through getOCR; after a successful insert
 * it moves the files and reports progress. Progress events are fed by three shared values:
 * _totalDocumentsCount, the elapsed-time stopwatch and the application-wide ProcessedDocuments.
 */
using Calnenia.API.Digital;
using Calnenia.API.Digital.Models;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvriVex.Helpers.Classic;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZaldeMex.DesktopApp.Classes
{
    public sealed class OcrImport
    {
        /// <summary>
        /// Accumulates time across StartProcessTime/StopProcessTime pairs, because Start resumes
        /// without resetting. HandleDocument divides this total by the application-wide processed
        /// count to get the mean time per document.
        /// </summary>
        private readonly Stopwatch _ocrImportProcessTime;
        /// <summary>
        /// Supplies the Id under which HandleDocument logs each moved file; the parameterless
        /// constructor leaves it unset.
        /// </summary>
        private TransferToLedgerWorker _Worker;
        public event EventHandler<ProcessDocumentEventArgs> ProcessedDocumentEvent;
        public event EventHandler<ProcessFolderEventArgs> ProcessFolderEvent;
        /// <summary>
        /// Holds the remaining documents as last counted by GetTotalDocumentsToProcess, which
        /// resets it to zero on every count.
        /// </summary>
        private int _totalDocumentsCount;
        /// <summary>
        /// Set true by start and false by stop. DoOcrFile checks it before calling start, so it
        /// stays true while a file is in progress and any call made meanwhile returns without work.
        /// </summary>
        private bool _cancelRequested;

        public OcrImport(TransferToLedgerWorker worker)
        {
            _Worker = worker;
            _ocrImportProcessTime = new Stopwatch();
        }

        public OcrImport()
        {

            _ocrImportProcessTime = new Stopwatch();
        }

        /// <summary>
        /// Total running time over all start/stop pairs, not just the latest DoOcr run.
        /// </summary>
        public TimeSpan ProcessTime => _ocrImportProcessTime.Elapsed;

        public void StartProcessTime()
        {
            _ocrImportProcessTime.Start();
        }

        public void StopProcessTime()
        {
            _ocrImportProcessTime.Stop();
        }

        /// <summary>
        /// Serializes the fields of a DocumentResult into "KEY;value" lines, each ending in
        /// Environment.NewLine, and returns the text encrypted with Elib. Absent fields are left
        /// out, except TYPE, which every path through the switch writes.
        /// </summary>
        private string getOCR(DocumentResult result, string inbrCode, string imageDescription, SqlConnection connection)
        {
            string ocrStr = "";
            if (inbrCode != null)
            {
                ocrStr += "INBRCODE;" + inbrCode + Environment.NewLine;
            }
            if (imageDescription != null)
            {
                ocrStr += "IMGDSCR;" + imageDescription + Environment.NewLine;
            }
            // The date line appears only when the promoted date converts to something later than
            // DateTime.MinValue, and it is written as yyyyMMdd.
            if (result.PromotedDate != null && result.PromotedDate.ToDate() > DateTime.MinValue)
            {
                ocrStr += "DATE;" + result.PromotedDate?.ToDate().ToString("yyyyMMdd") + Environment.NewLine;
            }
            if (result.PromotedNumber != null)
            {
                ocrStr += "INVOICE;" + result.PromotedNumber.Number + Environment.NewLine;
            }
            if (result.PublisherTIN != null)
            {
                ocrStr += "PUBL_VAT;" + result.PublisherTIN?.TIN + Environment.NewLine;
            }
            if (result.CustomerTIN != null)
            {
                ocrStr += "CUST_VAT;" + result.CustomerTIN?.TIN + Environment.NewLine;
            }
            if (result.PromotedDetailType != null)
            {
                // The detail type enum is written as its numeric value through the short cast.
                ocrStr += "DETAIL_TYPE;" + (short)(result.PromotedDetailType?.DocDetailType).Value + Environment.NewLine;
            }
            // Document types map to fixed codes 0 to 3. SimplifiedInvoice gets 4 only when the
            // database version check passes and falls back to 0 otherwise; any unlisted or null
            // type also gets 0.
            switch (result.PromotedType?.DocType)
            {
                case Calnenia.API.Digital.Models.eDocumentType.Msg:
                    ocrStr += "TYPE;0" + Environment.NewLine;
                    break;
                case Calnenia.API.Digital.Models.eDocumentType.Receipt:
                    ocrStr += "TYPE;1" + Environment.NewLine;
                    break;
                case Calnenia.API.Digital.Models.eDocumentType.RetailPackingAccount:
                    ocrStr += "TYPE;2" + Environment.NewLine;
                    break;
                case Calnenia.API.Digital.Models.eDocumentType.RetailReceipt:
                    ocrStr += "TYPE;3" + Environment.NewLine;
                    break;
                case Calnenia.API.Digital.Models.eDocumentType.SimplifiedInvoice:
                    if (HasDbColumn(connection, "19.10.1.509"))
                    {
                        ocrStr += "TYPE;4" + Environment.NewLine;
                    }
                    else
                    {
                        ocrStr += "TYPE;0" + Environment.NewLine;
                    }
                    break;
                default:
                    ocrStr += "TYPE;0" + Environment.NewLine;
                    break;
            }
            if (result.PromotedCash != null)
            {
                // Writes 1 only when the cash type is ProofOfPayment; any other cash type gives 0.
                ocrStr += "ISCASH;" + ((((result.PromotedCash == null) ? false : (result.PromotedCash.CashType == Calnenia.API.Digital.Models.eDocumentCash.ProofOfPayment))) ? "1" : "0") + Environment.NewLine;
            }
            // Each amount set produces three lines sharing a 1-based suffix, so the second set
            // gives VAT_PRCNT_2, VAT_AMT_2 and NET_AMT_2. A null list yields no amount lines.
            int amountCounter = 0;
            foreach (DocumentAmountSet amounts in result.PromotedAmounts ?? new System.Collections.Generic.List<DocumentAmountSet>())
            {
                amountCounter++;
                // el-GR uses a comma as decimal separator, and "#" drops a zero integer part: 24
                // becomes "24,00" and 0 becomes ",00".
                ocrStr = ocrStr + "VAT_PRCNT_" + amountCounter + ";" + amounts.VatPercent.ToString("#.00", CultureInfo.GetCultureInfo("el-GR")) + Environment.NewLine;
                ocrStr = ocrStr + "VAT_AMT_" + amountCounter + ";" + amounts.VatAmount.ToString("#.00", CultureInfo.GetCultureInfo("el-GR")) + Environment.NewLine;
                ocrStr = ocrStr + "NET_AMT_" + amountCounter + ";" + amounts.Net.ToString("#.00", CultureInfo.GetCultureInfo("el-GR")) + Environment.NewLine;
            }
            return Elib.Encrypt(ocrStr);
        }

        /// <summary>
        /// Splits the last path segment at underscores into a company code and an optional branch
        /// code. A folder named "12_3" gives "12" and "3", "12" gives "12" and null, and parts
        /// after the second are ignored.
        /// </summary>
        private void splitFileName(string path, out string cmpCode, out string branchCode)
        {
            // Trailing separators are trimmed first, so a path ending in a separator still yields
            // the folder name rather than an empty string.
            string fileName = Path.GetFileName(path.Trim(new char[1]
            {
                Path.DirectorySeparatorChar
            }));
            string[] searchInfo = fileName.Split('_');
            cmpCode = searchInfo[0];
            branchCode = ((searchInfo.Length > 1) ? searchInfo[1] : null);
        }

        /// <summary>
        /// Returns true only when the company code from the folder name exists in CMP and, if a
        /// branch code is present, BRANCH_INNER has a row for that branch and company. The out
        /// codes are set from the name even when the result is false.
        /// </summary>
        public bool ValidateFolder(string folder, out string cmpcode, out string branchcode)
        {
            splitFileName(folder, out cmpcode, out branchcode);
            // A non-numeric code makes Convert.ToInt32 throw; that and any database error are
            // swallowed, so the folder is reported invalid.
            try
            {
                int iCmpCode = Convert.ToInt32(cmpcode);
                using (SqlConnection conn = new SqlConnection("Server=" + AppHelper.Application.DbHost + ";Database=" + AppHelper.Application.DbName + ";User Id=" + AppHelper.Application.DbUser + ";Password=" + AppHelper.Application.DbPass + ";"))
                {
                    SqlCommand cmdCompany = new SqlCommand("SELECT CMPCODE FROM CMP WHERE CMPCODE = " + iCmpCode, conn)
                    {
                        CommandTimeout = 180
                    };
                    conn.Open();
                    if (cmdCompany.ExecuteScalar() != null)
                    {
                        if (branchcode != null)
                        {
                            int branchCode = Convert.ToInt32(branchcode);
                            if (new SqlCommand("SELECT CMPCODE FROM BRANCH_INNER WHERE INBRCODE = " + branchCode + " AND CMPCODE = " + iCmpCode, conn).ExecuteScalar() != null)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                    conn.Close();
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// DoOcrFile drives start and stop itself: it calls start after its own flag check and stop
        /// in its finally block.
        /// </summary>
        public void start()
        {
            _cancelRequested = true;
            Logging.Log("Process started");
        }

        public void stop()
        {
            _cancelRequested = false;
            Logging.Log("Process stopped");
        }

        /// <summary>
        /// Processes one scanned file. It acts only on JPG, JPEG, TIF, TIFF or PDF files that exist
        /// and have no .tmp working copy yet.
        /// </summary>
        public void DoOcrFile(string file, string cmpcode, string branchcode, bool increaseProcessedDocuments = true, string imgdescr = null)
        {
            if (_cancelRequested)
            {
                return;
            }
            try
            {
                start();
                Stopwatch fileProcessTimer = new Stopwatch();
                fileProcessTimer.Start();
                // ToUpper makes the extension check case-insensitive.
                string fileext = Path.GetExtension(file).ToUpper();
                if (!fileext.Equals(".JPG") && !fileext.Equals(".JPEG") && !fileext.Equals(".TIF") && !fileext.Equals(".TIFF") && !fileext.Equals(".PDF"))
                {
                    return;
                }
                if (!File.Exists(file))
                {
                    return;
                }
                string currentFilename = file;
                // For "12_3/inv.pdf" this gives the sidecar "12_3/inv.result", working names
                // "12_3/inv.tmp.pdf" and "12_3/inv.tmp.result", and final names
                // "12_3/Processed/inv.pdf" and "12_3/Processed/inv.result".
                string currentOcrFilename = Path.ChangeExtension(currentFilename, ".result");
                string newFilename = Path.GetDirectoryName(currentFilename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(currentFilename) + ".tmp" + Path.GetExtension(currentFilename);
                string newFilenameProcessed = Path.GetDirectoryName(newFilename) + Path.DirectorySeparatorChar + "Processed" + Path.DirectorySeparatorChar + Path.GetFileName(currentFilename);
                string newOcrFilename = Path.GetDirectoryName(newFilename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(currentOcrFilename) + ".tmp" + Path.GetExtension(currentOcrFilename);
                string newOcrFilenameProcessed = Path.GetDirectoryName(newOcrFilename) + Path.DirectorySeparatorChar + "Processed" + Path.DirectorySeparatorChar + Path.GetFileName(currentOcrFilename);
                // A file whose .tmp name already exists is treated as in progress and skipped.
                if (File.Exists(newFilename))
                {
                    return;
                }
                // Empty files are not imported and get no database row. They move to Processed, or
                // are deleted when Processed already holds a file of that name.
                if (new FileInfo(currentFilename).Length == 0)
                {
                    if (File.Exists(currentFilename) && !File.Exists(newFilenameProcessed))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(newFilenameProcessed));
                        File.Move(currentFilename, newFilenameProcessed);
                    }
                    else if (File.Exists(currentFilename))
                    {
                        File.Delete(currentFilename);
                    }
                    return;
                }
                if (File.Exists(newFilename))
                {
                    File.Delete(newFilename);
                }
                if (File.Exists(newOcrFilename))
                {
                    File.Delete(newOcrFilename);
                }
                // Renaming to the .tmp names marks the files as in progress. Both branches below
                // and the catch block rely on the files being under these names.
                if (File.Exists(currentFilename))
                {
                    File.Move(currentFilename, newFilename);
                }
                if (File.Exists(currentOcrFilename))
                {
                    File.Move(currentOcrFilename, newOcrFilename);
                }
                try
                {
                    DocumentResult result = null;
                    // The DigitalDocument is created for the .tmp file in both branches, because
                    // HandleDocument takes the thumbnail and file type from it even when the
                    // result comes from a .result file.
                    DigitalDocument ddocument = new DigitalDocument("023-10981-700", newFilename);
                    // Without a sidecar .result file, the document goes through Process here; with
                    // one, the stored result is used and Process is not called.
                    if (!File.Exists(newOcrFilename))
                    {
                        ddocument.Process();
                        result = ddocument.GetDocument();
                        HandleDocument(cmpcode, branchcode, newFilename, newFilenameProcessed, string.Empty, string.Empty, imgdescr, ddocument, result, fileProcessTimer, increaseProcessedDocuments);
                    }
                    else
                    {
                        using (StreamReader reader = new StreamReader(newOcrFilename))
                        {
                            string allText = reader.ReadToEnd();
                            reader.Close();
                            // The sidecar text is decrypted with DecryptStringAES and then read as
                            // JSON of a DocumentResult.
                            string decryptedText = Fenvovia.Libs.Base.Helpers.poCrypto.DecryptStringAES(allText);
                            // DateParseHandling.None stops the reader from turning date-like JSON
                            // strings into DateTime values while parsing.
                            JsonSerializerSettings settings = new JsonSerializerSettings
                            {
                                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                                DateParseHandling = DateParseHandling.None
                            };
                            JObject obj = JObject.Parse(decryptedText);
                            result = JsonConvert.DeserializeObject<DocumentResult>(decryptedText, settings);
                            HandleDocument(cmpcode, branchcode, newFilename, newFilenameProcessed, newOcrFilename, newOcrFilenameProcessed, imgdescr, ddocument, result, fileProcessTimer, increaseProcessedDocuments);
                        }
                    }
                }
                catch (Exception e)
                {
                    // On failure the .tmp files are renamed back to their original names,
                    // replacing any file that reappeared under those names, so a later pass picks
                    // them up again. The message, the inner exception and the exception itself are
                    // then logged.
                    if (File.Exists(currentFilename))
                    {
                        File.Delete(currentFilename);
                    }
                    if (File.Exists(currentOcrFilename))
                    {
                        File.Delete(currentOcrFilename);
                    }
                    if (File.Exists(newFilename))
                    {
                        File.Move(newFilename, currentFilename);
                    }
                    if (File.Exists(newOcrFilename))
                    {
                        File.Move(newOcrFilename, currentOcrFilename);
                    }
                    Logging.Log("Scanner Problem: " + e.Message);
                    if (e.InnerException != null)
                    {
                        Logging.Log("Scanner Problem Inner Exception: " + e.InnerException.ToString());
                    }
                    Logging.Log(e);
                }
            }
            finally
            {
                // Clears the flag set by start, so the next call is not skipped.
                stop();
            }
        }

        /// <summary>
        /// Processes every file directly inside each valid subfolder of scanFolder.
        /// ProcessFolderEvent is raised first with the full count, then again before each file with
        /// an updated total.
        /// </summary>
        public void DoOcr(string scanFolder, bool increaseProcessedDocuments = true)
        {
            StartProcessTime();
            GetTotalDocumentsToProcess(scanFolder);
            ProcessFolderEvent?.Invoke(this, new ProcessFolderEventArgs
            {
                TotalDocumentsCount = _totalDocumentsCount
            });
            // Folders whose names fail ValidateFolder are skipped along with all their files.
            string[] directories = Directory.GetDirectories(scanFolder);
            foreach (string folder in directories)
            {
                if (!ValidateFolder(folder, out string cmpcode, out string branchcode))
                {
                    continue;
                }
                // Every top-level file is passed on, including .result files; DoOcrFile ignores
                // anything that is not an image or PDF.
                string[] files = Directory.GetFiles(folder, "*.*", SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {
                    // Recounting before each file excludes files already moved into Processed, so
                    // ProcessedDocuments plus the remaining count stays near the overall total.
                    // The event asks listeners to update only that total.
                    GetTotalDocumentsToProcess(scanFolder);
                    ProcessFolderEvent?.Invoke(this, new ProcessFolderEventArgs
                    {
                        TotalDocumentsCount = Helpers.AppHelper.Application.ProcessedDocuments + _totalDocumentsCount,
                        UpdateTotalOnly = true
                    });
                    // break leaves only this folder's file loop. The outer loop still validates
                    // the remaining folders, but each stops again before its first file.
                    if (AppHelper.Application.ClosingApplication || Helpers.AppHelper.Application.DigitalAccountingManager.TransferToLedgerIsCancelling())
                    {
                        break;
                    }
                    DoOcrFile(file, cmpcode, branchcode, increaseProcessedDocuments);
                }
            }
            // Pauses the stopwatch between runs; the next DoOcr resumes it.
            StopProcessTime();
        }

        /// <summary>
        /// Counts top-level files minus .result files over valid subfolders only. For example, a
        /// folder holding inv.pdf, inv.result and a.jpg counts 3 - 1 = 2.
        /// </summary>
        public int GetTotalDocumentsToProcess(string scanFolder)
        {
            _totalDocumentsCount = 0;
            string[] directories = Directory.GetDirectories(scanFolder);
            foreach (string folder in directories)
            {
                if (!ValidateFolder(folder, out string _, out string _))
                {
                    continue;
                }
                string[] files = Directory.GetFiles(folder, "*.*", SearchOption.TopDirectoryOnly);
                string[] ocrFiles = Directory.GetFiles(folder, "*.result", SearchOption.TopDirectoryOnly);
                _totalDocumentsCount += files.Length;
                _totalDocumentsCount -= ocrFiles.Length;
            }
            return _totalDocumentsCount;
        }

        /// <summary>
        /// Checks sys.columns for a column on a table, with both names passed as parameters.
        /// SqlDataAdapter.Fill opens a closed connection and closes it again, so this can run
        /// before the caller opens the connection.
        /// </summary>
        private bool HasDbColumn(SqlConnection connection, string columnName, string tableName)
        {
            SqlCommand command = new SqlCommand("SELECT 1 FROM sys.columns WHERE Name = @COLUMNNAME AND Object_ID = Object_ID(@TABLENAME)", connection);
            command.Parameters.Add("@COLUMNNAME", SqlDbType.NVarChar, 128).Value = (object)columnName ?? DBNull.Value;
            command.Parameters.Add("@TABLENAME", SqlDbType.NVarChar, 256).Value = (object)tableName ?? DBNull.Value;
            SqlDataAdapter adapter = new SqlDataAdapter(command);
            DataTable table = new DataTable();
            adapter.Fill(table);
            return table.Rows.Count > 0;
        }

        private bool HasDbColumn(SqlConnection connection, string requiredVersion)
        {
            try
            {
                SqlCommand command = new SqlCommand("SELECT VERSION FROM APP", connection);
                string[] currentVersion = command.ExecuteScalar().ToString().Split('.');
                string[] requireVersion = requiredVersion.Split('.');
                if (currentVersion.Length == 0 || requireVersion.Length == 0)
                {
                    return false;
                }
                string fullCurrent = "";
                for (int i = 0; i <= currentVersion.Length - 1; i++)
                {
                    fullCurrent += currentVersion[i].PadLeft(5, '0');
                }
                string fullRequired = "";
                for (int j = 0; j <= requireVersion.Length - 1; j++)
                {
                    fullRequired += requireVersion[j].PadLeft(5, '0');
                }
                // A query error or a missing APP row ends in the catch, which logs it and reports
                // false.
                return fullCurrent.CompareTo(fullRequired) >= 0;
            }
            catch (Exception e)
            {
                Logging.Log(e);
                return false;
            }
        }

        /// <summary>
        /// Returns currentValue unchanged when it already has a value, so a flag in the image
        /// overrides the company setting. Otherwise it returns false if CMP has no OCRREVIEW
        /// column; if the column exists, it returns whether the company's value is non-zero, with a
        /// missing row giving false.
        /// </summary>
        private bool HasDbOcrReview(string cmpcode, bool? currentValue, SqlConnection connection)
        {
            if (!currentValue.HasValue)
            {
                SqlCommand command = new SqlCommand("SELECT case when count(1) > 0 then 1 else 0 end as counter FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CMP' AND COLUMN_NAME = 'OCRREVIEW'", connection)
                {
                    CommandTimeout = 180
                };
                object obj = command.ExecuteScalar();
                if (obj == null || Convert.ToInt32(obj) == 0)
                {
                    currentValue = false;
                    return currentValue.Value;
                }
                SqlCommand command2 = new SqlCommand("Select ocrreview from cmp where CMPCODE = @CMPCODE", connection)
                {
                    CommandTimeout = 180
                };
                command2.Parameters.Add("@CMPCODE", SqlDbType.Int).Value = cmpcode;
                obj = command2.ExecuteScalar();
                if (obj != null)
                {
                    currentValue = ((Convert.ToInt32(obj) != 0) ? true : false);
                }
                else
                {
                    currentValue = false;
                }
            }
            return currentValue.Value;
        }

        /// <summary>
        /// Obtains an OcrScanHelper through an OLE DB connection string; a failure to get the
        /// helper is logged and reported as false.
        /// </summary>
        private bool HasOcrModule()
        {
            OcrScanHelper helper = null;
            try
            {
                helper = OcrScanHelper.Get("Provider=SQLOLEDB.1;Data Source=" + AppHelper.Application.DbHost + ";Initial Catalog=" + AppHelper.Application.DbName + ";User Id=" + AppHelper.Application.DbUser + ";Password=" + AppHelper.Application.DbPass + ";Persist Security Info=True;");
            }
            catch (Exception e)
            {
                Logging.Log(e);
            }
            if (helper == null)
            {
                return false;
            }
            return helper.HasModule79520();
        }

        /// <summary>
        /// Follows the same pattern as HasOcrModule but asks the helper for the digital account
        /// module.
        /// </summary>
        private bool HasDigitalAccountModule()
        {
            OcrScanHelper helper = null;
            try
            {
                helper = OcrScanHelper.Get("Provider=SQLOLEDB.1;Data Source=" + AppHelper.Application.DbHost + ";Initial Catalog=" + AppHelper.Application.DbName + ";User Id=" + AppHelper.Application.DbUser + ";Password=" + AppHelper.Application.DbPass + ";Persist Security Info=True;");
            }
            catch (Exception e)
            {
                Logging.Log(e);
            }
            if (helper == null)
            {
                return false;
            }
            return helper.HasModuleDigitalAccount();
        }

        /// <summary>
        /// Writes one OCRPORT row for the document. Only if a row was inserted does it move the
        /// working files into Processed and update progress. The row carries the encrypted field
        /// text, the encrypted raw pass texts, a thumbnail and the final Processed path.
        /// </summary>
        private void HandleDocument(string cmpcode, string branchcode, string newFilename, string newFilenameProcessed, string newOcrFilename, string newOcrFilenameProcessed, string imgdescr, DigitalDocument ddocument, DocumentResult result, Stopwatch fileProcessTimer, bool increaseProcessedDocuments)
        {
            using (SqlConnection conn = new SqlConnection("Server=" + AppHelper.Application.DbHost + ";Database=" + AppHelper.Application.DbName + ";User Id=" + AppHelper.Application.DbUser + ";Password=" + AppHelper.Application.DbPass + ";"))
            {
                string sql = "INSERT INTO OCRPORT (CMPCODE, STATE, CREATEDATE, ELOG, OCR, IMAGE, OCRRAW, PATH, WORKSTATION) VALUES (@CMPCODE, @STATE, @CREATEDATE, @ELOG, @OCR, @IMAGE, @OCRRAW, @PATH, @WORKSTATION)";
                // These probes run before conn.Open because Fill opens and closes the connection
                // itself. Each optional column found adds both its name and its parameter to the
                // insert.
                bool newColumnFilehashExist = HasDbColumn(conn, "FILEHASH", "OCRPORT");
                bool newColumnVerExist = HasDbColumn(conn, "VER", "OCRPORT");
                bool newColumnDurationExist = HasDbColumn(conn, "DURATION", "OCRPORT");
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("INSERT INTO OCRPORT (CMPCODE, STATE, CREATEDATE, ELOG, OCR, IMAGE, OCRRAW, PATH, WORKSTATION");
                if (newColumnFilehashExist)
                {
                    stringBuilder.Append(", FILEHASH");
                }
                if (newColumnVerExist)
                {
                    stringBuilder.Append(", VER");
                }
                if (newColumnDurationExist)
                {
                    stringBuilder.Append(", DURATION");
                }
                stringBuilder.Append(") VALUES (@CMPCODE, @STATE, @CREATEDATE, @ELOG, @OCR, @IMAGE, @OCRRAW, @PATH, @WORKSTATION");
                if (newColumnFilehashExist)
                {
                    stringBuilder.Append(", @FILEHASH");
                }
                if (newColumnVerExist)
                {
                    stringBuilder.Append(", @VER");
                }
                if (newColumnDurationExist)
                {
                    stringBuilder.Append(", @DURATION");
                }
                stringBuilder.Append(")");
                sql = stringBuilder.ToString();
                int affected = 0;
                conn.Open();
                // asyncOcr stays null without the OCR module. With the module, a picture may carry
                // its own review flag, and HasDbOcrReview supplies the company setting when it
                // does not.
                bool? asyncOcr = null;
                if (HasOcrModule())
                {
                    if (ddocument.FileType == eMediaType.Picture)
                    {
                        asyncOcr = HasImageSendForReviewParams(ddocument.FilePath);
                    }
                    asyncOcr = HasDbOcrReview(cmpcode, asyncOcr, conn);
                }
                // STATE is -1 when review is requested, or when the OCR module is present without
                // the digital account module; otherwise it is 0. For example, with both modules,
                // no flag in the picture and OCRREVIEW 0, status stays 0.
                int status = 0;
                if (asyncOcr == true || HasOcrModule() && !HasDigitalAccountModule())
                {
                    status = -1;
                }
                // The configured thumbnail quality is kept only if it is NoResize, MaximumQuality
                // or MinimumStorage; anything else falls back to NoResize. A document sent for
                // review is forced to MinimumStorage.
                eDigitalThumbnailQuality imageQuality = (eDigitalThumbnailQuality)Consts.DigitalThumbnailQuality;
                if (imageQuality != Calnenia.API.Digital.eDigitalThumbnailQuality.NoResize && imageQuality != Calnenia.API.Digital.eDigitalThumbnailQuality.MaximumQuality && imageQuality != Calnenia.API.Digital.eDigitalThumbnailQuality.MinimumStorage)
                {
                    imageQuality = Calnenia.API.Digital.eDigitalThumbnailQuality.NoResize;
                }
                if (asyncOcr == true)
                {
                    imageQuality = Calnenia.API.Digital.eDigitalThumbnailQuality.MinimumStorage;
                }
                try
                {
                    SqlCommand command = new SqlCommand(sql, conn)
                    {
                        CommandTimeout = 180
                    };
                    command.Parameters.Add("@CMPCODE", SqlDbType.Int).Value = cmpcode;
                    command.Parameters.Add("@STATE", SqlDbType.SmallInt).Value = status;
                    command.Parameters.Add("@CREATEDATE", SqlDbType.DateTime).Value = DateTime.Now;
                    command.Parameters.Add("@ELOG", SqlDbType.Text).Value = "";
                    // getOCR runs here while the connection is open, which its version query
                    // needs. A null result stores empty strings in OCR and OCRRAW.
                    command.Parameters.Add("@OCR", SqlDbType.Text).Value = ((result != null) ? getOCR(result, branchcode, imgdescr, conn) : string.Empty);
                    command.Parameters.Add("@IMAGE", SqlDbType.VarBinary, -1).Value = ddocument.GetThumbnail(imageQuality);
                    command.Parameters.Add("@OCRRAW", SqlDbType.Text).Value = ((result != null) ? Elib.Encrypt(string.Join("\n", result.PassTexts.ToArray())) : string.Empty);
                    command.Parameters.Add("@PATH", SqlDbType.Text).Value = newFilenameProcessed;
                    command.Parameters.Add("@WORKSTATION", SqlDbType.Text).Value = Environment.MachineName;
                    if (newColumnFilehashExist)
                    {
                        // The hash is computed from the .tmp file, which still exists at this
                        // point.
                        command.Parameters.Add("@FILEHASH", SqlDbType.Text).Value = DTHasher.GetSHA256Hash(newFilename);
                    }
                    if (newColumnVerExist)
                    {
                        command.Parameters.Add("@VER", SqlDbType.Text).Value = DigitalDocument.DigitalVersion;
                    }
                    if (newColumnDurationExist)
                    {
                        // Duration is the result's value when a result exists, otherwise 0.
                        command.Parameters.Add("@DURATION", SqlDbType.Int).Value = ((result != null) ? result.Duration : 0L);
                    }
                    affected = command.ExecuteNonQuery();
                }
                finally
                {
                    conn.Close();
                }
                // When no row was inserted, the files are left under their .tmp names.
                if (affected <= 0)
                {
                    return;
                }
                // Any file of the same name already in Processed is deleted first, so the moves do
                // not fail.
                if (!Directory.Exists(Path.GetDirectoryName(newFilename) + Path.DirectorySeparatorChar + "Processed"))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(newFilename) + Path.DirectorySeparatorChar + "Processed");
                }
                if (File.Exists(newFilenameProcessed))
                {
                    File.Delete(newFilenameProcessed);
                }
                File.Move(newFilename, newFilenameProcessed);
                // The .result file is moved only when the result came from it; in the other case
                // the caller passes empty names.
                if (newOcrFilename != string.Empty && newOcrFilenameProcessed != string.Empty)
                {
                    if (File.Exists(newOcrFilenameProcessed))
                    {
                        File.Delete(newOcrFilenameProcessed);
                    }
                    File.Move(newOcrFilename, newOcrFilenameProcessed);
                }
                // For a PDF, a JPEG with the same name beside it is deleted; for example,
                // inv.tmp.pdf removes inv.tmp.jpg.
                if (Path.GetExtension(newFilename).ToUpper().Equals(".PDF"))
                {
                    string currentFilenamePreProcessedJpeg = Regex.Replace(newFilename, ".pdf", ".jpg", RegexOptions.IgnoreCase);
                    if (File.Exists(currentFilenamePreProcessedJpeg))
                    {
                        File.Delete(currentFilenamePreProcessedJpeg);
                    }
                }
                // Progress is counted only when the caller asks for it. ProcessedDocuments is
                // shared across the application.
                if (increaseProcessedDocuments)
                {
                    fileProcessTimer.Stop();
                    Helpers.AppHelper.Application.ProcessedDocuments++;
                    // Whole seconds are divided by the count using integer division: 95.4 s over 4
                    // documents gives 95 / 4 = 23 s.
                    int meanProcessTimeInSeconds = Convert.ToInt32(_ocrImportProcessTime.Elapsed.TotalSeconds) / Helpers.AppHelper.Application.ProcessedDocuments;
                    // Logs the move under the worker's Id. A missing branch code is replaced by a
                    // fixed label, and PreProcessed marks documents read from a .result file.
                    DigitalAccountingLogger.Get().AddMoveToLedgerDetail(_Worker.Id, new MoveToLedgerResult
                    {
                        Filename = Path.GetFileName(newFilenameProcessed),
                        Duration = fileProcessTimer.Elapsed,
                        Cmpcode = cmpcode,
                        BranchCode = ((!string.IsNullOrEmpty(branchcode)) ? branchcode : "[Κεντρικό]"),
                        PreProcessed = !string.IsNullOrEmpty(newOcrFilename)
                    });
                    ProcessedDocumentEvent?.Invoke(this, new ProcessDocumentEventArgs
                    {
                        TotalDocuments = _totalDocumentsCount,
                        ProcessedDocuments = Helpers.AppHelper.Application.ProcessedDocuments,
                        ProcessElapsed = fileProcessTimer.Elapsed,
                        OcrProcessElapsed = _ocrImportProcessTime.Elapsed,
                        MeanProcessTime = TimeSpan.FromSeconds(meanProcessTimeInSeconds),
                        Worker = _Worker
                    });
                }
            }
        }

        /// <summary>
        /// Reads image property id 270 as UTF-8 text. A value starting with "sendForReview:" gives
        /// true only for "sendForReview:true" after trailing NUL characters are trimmed, and false
        /// for anything else. If there is no such value or the image fails to load, it returns null
        /// and the company setting decides.
        /// </summary>
        private bool? HasImageSendForReviewParams(string filePath)
        {
            string propertyValue = string.Empty;
            try
            {
                using (Bitmap myBitmap = Image.FromFile(filePath) as Bitmap)
                {
                    int[] props = myBitmap.PropertyIdList;
                    if (Array.IndexOf(props, 270) > -1)
                    {
                        propertyValue = Encoding.UTF8.GetString(myBitmap.GetPropertyItem(270).Value);
                    }
                }
            }
            catch
            {
            }
            if (!string.IsNullOrEmpty(propertyValue) && propertyValue.StartsWith("sendForReview:"))
            {
                return propertyValue.TrimEnd('\0').Equals("sendForReview:true");
            }
            return null;
        }
    }
}
