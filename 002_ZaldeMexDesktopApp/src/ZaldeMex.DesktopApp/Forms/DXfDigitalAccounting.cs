/*
 * Holds the database and scanning settings for the Log product and runs document scans from a
 * background worker. The constructor creates an optional ActiveX scanner control and then fills
 * the settings fields. LoadSettings both saves edited connection fields and refreshes the text
 * boxes from the shared AppHelper.Application state, and the edit, save and cancel handlers switch
 * the fields between read-only and editable. A successful connection test calls
 * HandleProcess(true). The worker then scans into a per-cmpid subfolder, and its completion
 * handler reports the count, calls HandleProcess(false) and logs scanner details. cmpid and scnid
 * must be set before a scan runs.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Drawing;
using System.Management;
using WIA;
using System.Timers;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfDigitalAccounting : XtraForm
    {
        /// <summary>
        /// When set, showMessage disconnects through it after every scan message.
        /// </summary>
        OcrScanHelper _ocrHelper;

        bool stopProcess;
        bool isActiveProcess;
        bool isStopProcess;

        Stopwatch stopwatch;

        System.Timers.Timer timer;
        public bool HasModule79520;

        /// <summary>
        /// Used as the subfolder name under the scan folder, so each scan lands in its own
        /// directory for this value.
        /// </summary>
        public string cmpid;
        /// <summary>
        /// Key passed to ScannerHelper.GetScanner to pick the device for both the scan and the
        /// completion log.
        /// </summary>
        public string scnid;
        /// <summary>
        /// Passed to ScannerHelper.Scan only on the non-ActiveX scan path.
        /// </summary>
        public bool? reviewVal;
        public bool alreadyConnected;

        /// <summary>
        /// Passed to ScanFujitsu with the ActiveX control; it starts at 0 and nothing shown here
        /// changes it.
        /// </summary>
        private int scanWindowHandle = 0;

        /// <summary>
        /// Stays null when the COM class is not available or creating the control throws, which
        /// makes scannerWorkerDoWork use ScannerHelper.Scan instead.
        /// </summary>
        AxFiScnLib.AxFiScn axFiScan;

        Panel panel1;
        Label label1;
        XtraTabControl xtraTabControl1;
        XtraTabPage xtraTabPage1;
        TableLayoutPanel tableLayoutPanel1;
        Panel panel2;
        SimpleButton cbSaveDb;
        SimpleButton cbUpdateDb;
        Label label2;
        SimpleButton cbSyncDb;
        Panel panel3;
        TextEdit txtDbUser;
        TextEdit txtDbPass;
        Label label3;
        Label label4;
        Label label5;
        Panel panel4;
        PictureBox pictureBox1;
        TextBox txtScanFolder;
        Label label7;
        Panel panel5;
        Label label8;
        Label lblProgress;
        PictureBox pictureBox2;
        Label label9;
        Label label10;
        Label label11;
        Label label12;
        Label label13;
        Label label14;
        Label label15;
        ProgressBarControl progressScan;
        Label label16;
        Panel panel6;
        SimpleButton simpleButton1;
        SimpleButton simpleButton2;
        XtraTabPage xtraTabPage2;
        XtraTabPage xtraTabPage3;
        DevExpress.XtraGrid.GridControl gridControl1;
        GridView gridView1;
        XtraTabPage xtraTabPage4;
        SimpleButton simpleButton3;
        XtraTabControl xtraTabControl2;
        XtraTabPage xtraTabPage5;
        XtraTabPage xtraTabPage6;
        SimpleButton simpleButton4;
        SimpleButton simpleButton5;
        Label label17;
        SimpleButton simpleButton6;
        SimpleButton simpleButton7;
        SimpleButton simpleButton8;
        SimpleButton simpleButton9;
        GroupControl groupControl1;
        SimpleButton simpleButton10;
        TimeSpanEdit timeSpanEdit1;
        GroupControl groupControl2;
        CheckBox checkBox1;
        CheckBox checkBox2;
        SimpleButton simpleButton11;
        TimeSpanEdit timeSpanEdit2;
        GroupControl groupControl3;
        SimpleButton simpleButton12;
        TimeSpanEdit timeSpanEdit3;
        LabelControl labelControl11;
        SimpleButton simpleButton13;
        SimpleButton simpleButton14;
        CheckBox checkBox3;
        CheckBox checkBox4;
        SimpleButton simpleButton15;
        GroupControl groupControl4;
        CheckBox checkBox5;
        CheckBox checkBox6;
        CheckBox checkBox7;
        CheckBox checkBox8;
        CheckBox checkBox9;
        CheckBox checkBox10;
        CheckBox checkBox11;
        TimeSpanEdit timeSpanEdit4;
        LabelControl labelControl17;
        LabelControl labelControl18;
        DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        TextEdit textEdit1;
        LabelControl labelControl19;
        TextEdit textEdit2;
        LabelControl labelControl20;
        TextEdit textEdit3;
        LabelControl labelControl21;
        PictureEdit pictureEdit3;
        LabelControl labelControl22;
        LabelControl labelControl23;
        ComboBox comboBox1;
        PanelControl panelControl1;
        LabelControl labelControl24;
        PictureBox pictureBox4;

        protected override FormShowMode ShowMode
        {
            get
            {
                return FormShowMode.AfterInitialization;
            }
        }

        public DXfDigitalAccounting()
        {
            InitializeComponent();

            stopwatch = new Stopwatch();
            timer = new System.Timers.Timer();
            if (axFiScan == null)
            {
                // The control is created only when the class ID in clsid_fujitsu resolves to a
                // type. Any exception while building it is ignored, so the form still opens
                // without it.
                Guid clsid_fujitsu = new Guid("bec23da4-2e5b-3132-9998-afec920fe889");
                if (Type.GetTypeFromCLSID(clsid_fujitsu) != null)
                {
                    try
                    {
                        axFiScan = new AxFiScnLib.AxFiScn();
                        this.axFiScan.Name = "fjScan";
                        // The saved control state is read from this form's resources under
                        // "fjScan.OcxState", the key that matches the Name set just above.
                        this.axFiScan.OcxState = ((System.Windows.Forms.AxHost.State)(new System.ComponentModel.ComponentResourceManager(typeof(DXfDigitalAccounting)).GetObject("fjScan.OcxState")));
                        this.axFiScan.ScanToFile += Scanner_ScanToFile;
                    }
                    catch
                    {
                    }
                }
            }
            // Runs after InitializeComponent because it writes into designer-created controls such
            // as txtSelectFolder and chkPreProcess.
            LoadDbAndScanSettings();
        }

        private void LoadDbAndScanSettings()
        {
            LoadSettings();

            // A stored folder made only of whitespace counts as empty and falls back to
            // Consts.DefaultScanFolder.
            if (AppHelper.Application.ScanFolder.Trim().Length > 0)
            {
                txtSelectFolder.Text = AppHelper.Application.ScanFolder;
            }
            else
            {
                txtSelectFolder.Text = Consts.DefaultScanFolder;
            }
            chkPreProcess.Checked = AppHelper.Application.PreProcessEnabled;
        }

        /// <summary>
        /// Works in two phases. With save set, it checks the typed fields and tries to connect, and
        /// only a live connection updates the stored values. Both modes then reload the stored
        /// values into the text boxes. For example, saving with a blank host returns false without
        /// connecting, and phase two then puts the previous host back into txtDbHost. Called
        /// without arguments, it always returns true.
        /// </summary>
        private bool LoadSettings(bool save = false)
        {
            bool responseCode = true;

            if (save == true)
            {
                // The password may be blank; only host, database name and user name are required.
                if (!string.IsNullOrEmpty(txtDbHost.Text.Trim()) && !string.IsNullOrEmpty(txtDbName.Text.Trim()) && !string.IsNullOrEmpty(txtDbUsername.Text.Trim()))
                {
                    // Keeps the AllowSync value of an existing Log connection when the user is
                    // logged in. Otherwise it passes null.
                    bool? sync = null;
                    if (AppHelper.AppContext.GetMembership.Member().IsLoggedIn && AppHelper.Application.Importer.Connections.ContainsKey(ProductTypeEnum.Log)) {
                        sync = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].AllowSync;
                    }
                    var targetConnection = (DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log)).Attach(new ecDbSettingModel
                    {
                        ecHost = txtDbHost.Text.Trim(),
                        ecDatabase = txtDbName.Text.Trim(),
                        ecUsername = txtDbUsername.Text.Trim(),
                        ecPassword = txtDbPassword.Text.Trim(),
                        ecProductCode = ProductTypeEnum.Log,
                        ecAllowSync = sync
                    }, true, true);
                
                    // Only an OK status registers the connection with the importer and stores the
                    // typed values. Any other status leaves the stored values untouched and
                    // returns false.
                    if (targetConnection.Active == DbConnection.ConnectionStatusEnum.OK)
                    {
                        AppHelper.Application.Importer.AddDbConnection(targetConnection);

                        AppHelper.Application.DbHost = txtDbHost.Text.Trim();
                        AppHelper.Application.DbName = txtDbName.Text.Trim();
                        AppHelper.Application.DbUser = txtDbUsername.Text.Trim();
                        AppHelper.Application.DbPass = txtDbPassword.Text.Trim();
                        AppHelper.Application.DbType = '2'.ToString();
                    }
                    else
                    {
                        responseCode = false;
                    }
                }
                else
                {
                    responseCode = false;
                }
            }

            // Phase two picks the source of the values. A logged-out user reads the local setting
            // only when no host is stored yet. A logged-in user takes the importer's Log
            // connection first and falls back to the local setting under the same empty-host rule.
            if (!AppHelper.AppContext.GetMembership.Member().IsLoggedIn)
            {
                if (string.IsNullOrEmpty(AppHelper.Application.DbHost))
                {
                    GetLocalDbSetting();
                }
            }
            else
            {
                if (AppHelper.Application.Importer.Connections.ContainsKey(Models.ProductTypeEnum.Log))
                {
                    AppHelper.Application.DbHost = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Host;
                    AppHelper.Application.DbName = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Database;
                    AppHelper.Application.DbUser = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Username;
                    AppHelper.Application.DbPass = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Password;
                }
                else if (string.IsNullOrEmpty(AppHelper.Application.DbHost))
                {
                    GetLocalDbSetting();
                }

            }

            // Refilling from AppHelper.Application makes the boxes show what was stored, not what
            // was typed, so a failed save visibly discards the edits.
            txtDbHost.Text = AppHelper.Application.DbHost;
            txtDbName.Text = AppHelper.Application.DbName;
            txtDbUsername.Text = AppHelper.Application.DbUser;
            txtDbPassword.Text = AppHelper.Application.DbPass;
            AppHelper.Application.DbType = '2'.ToString();
            AppHelper.Application.SetScanDbSettings("", "", "", "", "");

            return responseCode;
        }

        /// <summary>
        /// Reads the saved local Log setting. When none exists, the stored values stay as they
        /// were.
        /// </summary>
        private void GetLocalDbSetting() {
            var model = AppHelper.Application.Importer.GetLocalSetting(Models.ProductTypeEnum.Log);
            if (model != null)
            {
                AppHelper.Application.DbHost = model.ecHost;
                AppHelper.Application.DbName = model.ecDatabase;
                AppHelper.Application.DbUser = model.ecUsername;
                AppHelper.Application.DbPass = model.ecPassword;
                AppHelper.Application.DbType = '2'.ToString();
            }
        }

        /// <summary>
        /// Enters edit mode: the four fields unlock and Edit is swapped for Save and Cancel.
        /// </summary>
        private void BtnEditDb_Click(object sender, EventArgs e)
        {
            txtDbHost.Enabled = true;
            txtDbName.Enabled = true;
            txtDbUsername.Enabled = true;
            txtDbPassword.Enabled = true;

            btnDbEdit.Visible = false;
            btnDbSave.Visible = true;
            btnDbCancel.Visible = true;
        }

        /// <summary>
        /// The fields lock and the buttons reset whether or not the save worked. Only the message
        /// box tells the two outcomes apart.
        /// </summary>
        private void BtnSaveDb_Click(object sender, EventArgs e)
        {
            var result = LoadSettings(true);

            txtDbHost.Enabled = false;
            txtDbName.Enabled = false;
            txtDbUsername.Enabled = false;
            txtDbPassword.Enabled = false;
            
            btnDbEdit.Visible = true;
            btnDbSave.Visible = false;
            btnDbCancel.Visible = false;

            if (result)
            {
                MessageBox.Show(Consts.DbSettingsSaved);
            }
            else
            {
                MessageBox.Show(Consts.DbSettingsNotSaved);
            }
        }

        /// <summary>
        /// Acts as cancel. Calling LoadSettings without saving overwrites the edited boxes with the
        /// stored values.
        /// </summary>
        private void BtnUpdateDb_Click(object sender, EventArgs e)
        {
            txtDbHost.Enabled = false;
            txtDbName.Enabled = false;
            txtDbUsername.Enabled = false;
            txtDbPassword.Enabled = false;
            
            LoadSettings();
            btnDbEdit.Visible = true;
            btnDbSave.Visible = false;
            btnDbCancel.Visible = false;
        }

        /// <summary>
        /// Tests the connection before a scan. A logged-in user is tested against the importer's
        /// Log connection and a logged-out user against the values in AppHelper.Application. Only
        /// an OK status goes on to HandleProcess(true).
        /// </summary>
        private void btnTestConnDb_Click(object sender, EventArgs e)
        {
            DbConnection targetConnection;
            if (AppHelper.AppContext.GetMembership.Member().IsLoggedIn)
            {
                // If the importer has no Log connection, the dictionary lookup throws. The catch
                // then reports a failed connection instead of crashing.
                try
                {
                    targetConnection = (DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log)).Attach(new ecDbSettingModel
                    {
                        ecHost = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Host,
                        ecDatabase = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Database,
                        ecUsername = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Username,
                        ecPassword = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Password,
                        ecProductCode = ProductTypeEnum.Log
                    }, true, true);
                }
                catch
                {
                    MessageBox.Show(Consts.DbConnectionFailed);
                    return;
                }
            }
            else {
                try
                {
                    targetConnection = (DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log)).Attach(new ecDbSettingModel
                    {
                        ecHost = AppHelper.Application.DbHost,
                        ecDatabase = AppHelper.Application.DbName,
                        ecUsername = AppHelper.Application.DbUser,
                        ecPassword = AppHelper.Application.DbPass,
                        ecProductCode = ProductTypeEnum.Log
                    }, true, true);
                }
                catch
                {
                    MessageBox.Show(Consts.DbConnectionFailed);
                    return;
                }
            }

            if (targetConnection.Active == DbConnection.ConnectionStatusEnum.OK)
            {
                HandleProcess(true);
            }
            else
            {
                MessageBox.Show(Consts.DbConnectionFailed);
            }
        }

        /// <summary>
        /// Runs on the background worker. Any exception is caught, and its message is passed back
        /// through e.Result, which the completion handler reads as a failed scan.
        /// </summary>
        private void scannerWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                WIA.ScannerHelper scanner = WIA.ScannerHelper.Get();

                // Trim removes the leading space that btnFolder_Click adds to the box. For
                // example, " C:\Scans" with cmpid "A1" gives "C:\Scans\A1\".
                var destination = txtSelectFolder.Text.Trim() + "\\" + cmpid + "\\";

                if (!System.IO.Directory.Exists(destination))
                {
                    // CreateDirectory also creates any missing parent folders, so a new scan
                    // folder works too.
                    System.IO.Directory.CreateDirectory(destination);
                }

                (sender as ZaldeMex.DesktopApp.Classes.ScannerWorker).ReportProgress(-1);

                var dev = scanner.GetScanner(scnid);
                // The ActiveX path is taken only when the control exists and the device's
                // UseFujitsuSDK flag is set. Otherwise ScannerHelper.Scan runs with reviewVal,
                // 300, three false flags and the Color data type.
                if (axFiScan != null && dev.UseFujitsuSDK)
                {
                    scanner.ScanFujitsu(sender as ScannerWorker, scanner.GetScanner(scnid), destination, axFiScan, scanWindowHandle);
                }
                else
                {
                    scanner.Scan(sender as ScannerWorker, scanner.GetScanner(scnid), destination, this.reviewVal, 300, false, false, false, WIA.ScannerHelper.DataType.Color);
                }
            }
            catch (Exception ex)
            {
                Logging.Log("Scanner Thread InnerException: " + ex.InnerException);
                Logging.Log("Scanner Thread StackTrace: " + ex.StackTrace);
                (sender as DigitalBackgroundWorker).CancelAsync();
                e.Result = ex.Message;
            }
        }

        /// <summary>
        /// Builds the user message from the shared scanned-document count, resets the process state
        /// and writes a scanner log entry tied to the worker's Id.
        /// </summary>
        private void scannerWorkerRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            int fileCount = AppHelper.Application.ScannedDocuments;
            // Any count other than 1 uses the number plus a suffix: 0 gives "0" plus the suffix
            // and 3 gives "3" plus the suffix. Exactly 1 uses Consts.SingleDocumentScanned.
            var batchModeText = fileCount != 1 ? fileCount + Consts.DocumentsScannedSuffix : Consts.SingleDocumentScanned;

            // A string result marks a failure. If some pages were already saved, the message
            // includes both the error and the count; otherwise it shows only the error.
            if (e.Result != null && e.Result is string) {
                if (fileCount > 0)
                {
                    showMessage(string.Format(Consts.ScanFailedFormat, e.Result.ToString(), batchModeText));
                }
                else
                {
                    showMessage(e.Result.ToString());
                }
            }
            else
            {
                showMessage(string.Format(Consts.ScanCompletedFormat, batchModeText));
            }


            HandleProcess(false);

            // If the device lookup throws, the name stays empty and the log entry is still
            // written.
            string scanner="";
            try
            {
                scanner = WIA.ScannerHelper.Get().GetScanner(scnid).Name;
            }
            catch
            {
            }
            // The batch flag, DPI and folder are taken from ScannerHelper's last-used values, not
            // from this form's settings.
            DigitalAccountingLogger.Get().AddScannerDetail((sender as ZaldeMex.DesktopApp.Classes.DigitalBackgroundWorker).Id, new ScannerResult
            {
                BatchMode = WIA.ScannerHelper.Get().IsBatch(scanner),
                Count = fileCount,
                Dpi = WIA.ScannerHelper.Get().LastUsedDpi,
                Scanner = scanner,
                Folder = WIA.ScannerHelper.Get().LastUsedSaveFolder
            });
        }

        /// <summary>
        /// Lets the user pick the scan folder. Cancelling or picking a blank path changes nothing.
        /// A valid path is stored in AppHelper.Application.ScanFolder and written out through
        /// SetScanFolderSettings.
        /// </summary>
        private void btnFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();

            folderDialog.SelectedPath = AppHelper.Application.ScanFolder;


            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                if (!string.IsNullOrWhiteSpace(folderDialog.SelectedPath))
                {
                    txtSelectFolder.Text = " " + folderDialog.SelectedPath;
                    AppHelper.Application.ScanFolder = folderDialog.SelectedPath;
                    AppHelper.Application.SetScanFolderSettings();
                }
            }
        }

        /// <summary>
        /// Clears the shared AlreadyConnected and ScanInProgress flags before anything else, even
        /// when no message is shown. The message is shown through MainForm.SafeInvoke.
        /// </summary>
        private void showMessage(string msg, bool showMessage = true)
        {
            ZaldeMex.DesktopApp.Helpers.AppHelper.Application.AlreadyConnected = false;
            ZaldeMex.DesktopApp.Helpers.AppHelper.Application.ScanInProgress = false;

            ZaldeMex.DesktopApp.Helpers.AppHelper.Application.MainForm.SafeInvoke(frm =>
            {
                Control btn = null;
                // The switch value is the constant Log, so btn is always this form and showMessage
                // alone decides whether the box appears.
                switch (Models.ProductTypeEnum.Log)
                {
                    case ProductTypeEnum.Log:
                        btn = this;
                        break;
                    default:
                        break;
                }
                if (btn != null)
                {

                    if (showMessage)
                    {
                        XtraMessageBox.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            });
            // Runs after SafeInvoke returns, and only when an OCR helper has been set.
            if (_ocrHelper != null)
            {
                _ocrHelper.OCRUserDisconnect(19771990);
            }
        }
    }
}
