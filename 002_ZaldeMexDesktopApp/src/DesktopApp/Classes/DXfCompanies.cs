/*
 * Shows a borderless dialog where the user picks a company or branch and a scanner, then hands the
 * choice back through ReturnVal, ScannerID, ReviewVal, IsCheckConcurrentUsers and the
 * DialogResult. The constructor opens the Log database, checks whether table CMP has an OCRREVIEW
 * column, loads company and branch rows into the grid, and lists the devices reported by
 * ScannerHelper. A copy of the loaded rows is kept so the start button can compare each row's
 * stored review flag with the checkbox the user may have changed. While a ledger transfer runs,
 * the scheduler event disables the start button.
 */
#region Επιλογή Εταιρίας & Scanner

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.DesktopApp.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WIA;

namespace ZaldeMex.DesktopApp.Forms
{
    public class DXfCompanies : DevExpress.XtraEditors.XtraForm
    {
        //Init
        private bool _hasModule79520;
        private bool _hasModuleDigitalAccount;
        /// <summary>
        /// Snapshot of the loaded company rows. Grid edits change only the SelectionItem objects,
        /// so this copy still holds the OCRREVIEW value as read from the database.
        /// </summary>
        private DataSet dsOcrReview;
        private string _ReturnVal;
        /// <summary>
        /// Code of the chosen row, such as "12" for a company or "12_3" for its inner branch 3. Set
        /// to empty when the dialog is closed, aborted or retried.
        /// </summary>
        public string ReturnVal
        {
            get
            {
                return _ReturnVal;
            }
            set
            {
                _ReturnVal = value;
            }
        }

        private string _ScannerId;

        public string ScannerID
        {
            get { return _ScannerId; }
            set { _ScannerId = value; }
        }
        /// <summary>
        /// True only when the module flag was passed and the OCRREVIEW column exists. It decides
        /// whether Review is read from each row and which path the start button takes.
        /// </summary>
        private bool _hasConcurrentUserAccess;
        private bool _checkAllowConcurrentUsers;
        private bool? _ReviewVal;
        /// <summary>
        /// Null means there is no review change to report, either because the module path does not
        /// apply or because the user left the stored value as it was. Otherwise it carries the new
        /// checkbox value.
        /// </summary>
        public bool? ReviewVal
        {
            get
            {
                return _ReviewVal;
            }
            set
            {
                _ReviewVal = value;
            }
        }
        public bool IsCheckConcurrentUsers
        {
            get
            {
                return _checkAllowConcurrentUsers;
            }
            set
            {
                _checkAllowConcurrentUsers = value;
            }
        }

        private IContainer components = null;
        private DevExpress.XtraEditors.ListBoxControl lstCompanies;
        private System.Windows.Forms.Label lblSelectCompany;
        private DevExpress.XtraGrid.GridControl gridControlCompanies;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCompanies;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnText;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblInformationMessage;
        private System.Windows.Forms.Label lblSelectScanner;
        private DevExpress.XtraEditors.ListBoxControl lstScanners;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton btnCloseDialog;
        private DevExpress.XtraEditors.SimpleButton btnSelectCompany;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnReview;
        private RepositoryItemCheckEdit repositoryItemCheckEditReview;
        private ToolTipController toolTipController1;

        #region Navigation

        protected override FormShowMode ShowMode
        {
            get { return FormShowMode.AfterInitialization; }
        }

        /// <summary>
        /// Order matters here. InitializeComponent must create the controls before the labels,
        /// layout and data binding below can touch them. The module flags are stored only at the
        /// end, so nothing earlier in the constructor may read the fields.
        /// </summary>
        public DXfCompanies(bool HasModule79520, bool HasModuleDigitalAccount, bool firstTimeCompaniesForm = true)
        {
            InitializeComponent();

            AppHelper.Application.DigitalAccountingManager.LedgerScehdulerEvent += LedgerScehdulerEvent;

            //Sets Custom Labels
            SetCustomLabels();

            SetFirstTimeCompaniesForm(firstTimeCompaniesForm);

            DbConnection dbLogWizard;

            // A logged-in member uses the importer's Log connection settings. Otherwise the
            // application's own database settings are used.
            if (AppHelper.AppContext.GetMembership.Member().IsLoggedIn)
            {
                dbLogWizard = DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log).Attach(new ecDbSettingModel()
                {
                    ecHost = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Host,
                    ecDatabase = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Database,
                    ecUsername = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Username,
                    ecPassword = AppHelper.Application.Importer.Connections[ProductTypeEnum.Log].Password,
                    ecProductCode = ProductTypeEnum.Log
                }, true, true);
            }
            else
            {
                dbLogWizard = DbConnectionFactory.GetDbConnection(ProductTypeEnum.Log).Attach(new ecDbSettingModel()
                {
                    ecHost = AppHelper.Application.DbHost,
                    ecDatabase = AppHelper.Application.DbName,
                    ecUsername = AppHelper.Application.DbUser,
                    ecPassword = AppHelper.Application.DbPass,
                    ecProductCode = ProductTypeEnum.Log
                }, true, true);
            }

            // When the connection is not OK, the grid stays unbound and empty. A later click on
            // start then finds no focused row and returns Abort.
            if (dbLogWizard.Active == DbConnection.ConnectionStatusEnum.OK)
            {
                // Any row returned means CMP already has an OCRREVIEW column. The select query
                // below may only reference that column when this is so.
                DataSet dsFeachureEntry = new Query(@"SELECT *
	FROM INFORMATION_SCHEMA.COLUMNS
	WHERE TABLE_NAME = 'CMP'

	AND COLUMN_NAME = 'OCRREVIEW'", dbLogWizard).Execute();


                DataSet ds = null;

                // Each query yields one head row per company plus one row per inner branch. The
                // VAT is left-padded to 9 digits, so a 7-digit VAT 1234567 gets LEFT('000000000',
                // 2) = "00" and shows as "001234567". ORDER BY the numeric CODE keeps a company's
                // branches next to it.
                if (!HasModule79520 || dsFeachureEntry == null || dsFeachureEntry.Tables[0] == null || dsFeachureEntry.Tables[0].Rows.Count <= 0)
                {
                    _hasConcurrentUserAccess = false;

                    //Είσοδος χωρίς το module του Scan4you
                    ds = new Query(@"   SELECT T.CMPCODE,T.CMPFULLNAME
                                        FROM (
                                        SELECT c.CMPCODE AS CODE,CONVERT(varchar(20),c.CMPCODE) AS CMPCODE, c.CMPNAME + ' ('+LEFT( '000000000',9-LEN(c.VAT))+ CONVERT(varchar(10),c.VAT) +')'+' - '+ N'Κεντρικό'  CMPFULLNAME
                                        FROM CMP c
                                        UNION
                                        SELECT c.CMPCODE  AS CODE,CONVERT(varchar(20),c.CMPCODE)+'_'+CONVERT(varchar(20),b.inbrcode) AS CMPCODE, c.CMPNAME + ' ('+LEFT( '000000000',9-LEN(c.VAT))+ CONVERT(varchar(10),c.VAT) +')'+' - '+ b.NAME  CMPFULLNAME
                                        FROM CMP c
                                        join BRANCH_INNER b on c.CMPCODE = b.CMPCODE
                                        ) T ORDER BY CODE", dbLogWizard).Execute();
                }
                else
                {
                    _hasConcurrentUserAccess = true;

                        //Είσοδος με το module και έλεγχο για την στήλη των εταιριών OCRREVIEW
                        ds = new Query(@"   SELECT T.CMPCODE,T.CMPFULLNAME,T.OCRREVIEW
                                        FROM (
                                        SELECT c.CMPCODE AS CODE,CONVERT(varchar(20),c.CMPCODE) AS CMPCODE, c.CMPNAME + ' ('+LEFT( '000000000',9-LEN(c.VAT))+ CONVERT(varchar(10),c.VAT) +')'+' - '+ N'Κεντρικό'  CMPFULLNAME, OCRREVIEW
                                        FROM CMP c
                                        UNION
                                        SELECT c.CMPCODE  AS CODE,CONVERT(varchar(20),c.CMPCODE)+'_'+CONVERT(varchar(20),b.inbrcode) AS CMPCODE, c.CMPNAME + ' ('+LEFT( '000000000',9-LEN(c.VAT))+ CONVERT(varchar(10),c.VAT) +')'+' - '+ b.NAME  CMPFULLNAME, OCRREVIEW
                                        FROM CMP c
                                        join BRANCH_INNER b on c.CMPCODE = b.CMPCODE
                                        ) T ORDER BY CODE", dbLogWizard).Execute();

                    
                }


                // Copied so the comparison at click time does not depend on the bound list.
                dsOcrReview = ds.Copy();

                List<SelectionItem> companiesList = new List<SelectionItem>();

                SelectionItem company = new SelectionItem();



                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    company = new SelectionItem();
                    company.Text = row["CMPFULLNAME"].ToString();
                    company.Value = row["CMPCODE"].ToString();

                    if (_hasConcurrentUserAccess)
                    {

                        // Read only on the path whose query selected OCRREVIEW. On the other path,
                        // Review stays null.
                        company.Review = Convert.ToBoolean(row["OCRREVIEW"]);
                    }
                    else
                    {

                        company.Review = null;
                    }
                    companiesList.Add(company);
                }


                // The grid is the visible picker. The list box is bound to the same items but is
                // hidden by the designer.
                gridControlCompanies.DataSource = companiesList;
                lstCompanies.DataSource = companiesList;
                if (lstCompanies.Items.Count > 0)
                {
                    lstCompanies.SelectedItem = lstCompanies.Items[0];
                }
            }

            #region Υπάρχοντες σαρωτές

            // Each device's name is shown and its DeviceID becomes the value returned in
            // ScannerID. The first device is preselected, so a single scanner needs no click.
            SelectionItem scannerItem = new SelectionItem();
            List<ScannerHelper.ScannerDevice> scanners = ScannerHelper.Get().GetScanners
                ();
            List<SelectionItem> scannerList = new List<SelectionItem>();
            foreach (ScannerHelper.ScannerDevice scanner in scanners)
            {
                scannerItem = new SelectionItem();
                scannerItem.Text = scanner.Name;
                scannerItem.Value = scanner.DeviceID;
                scannerList.Add(scannerItem);

            }
            lstScanners.DataSource = scannerList;
            if (lstScanners.Items.Count > 0)
            {
                lstScanners.SelectedItem = lstScanners.Items[0];
            }
            #endregion

            _hasModule79520 = HasModule79520;
            _hasModuleDigitalAccount = HasModuleDigitalAccount;
            bool check = false;

            // The Scan4you checkbox column is shown only when both module flags are true. This
            // matches the only click path that reads the user's checkbox value.
            if (HasModule79520 == true && HasModuleDigitalAccount == true)
            {
                check = true;
            }
            else
            {
                check = false;
            }
            gridViewCompanies.Columns["Review"].Visible = check;

        }


        /// <summary>
        /// On the first showing, the message and close button are hidden and the start button fills
        /// the panel. The form is then shortened by the label's height (40 px in the designer) so
        /// no empty band remains.
        /// </summary>
        private void SetFirstTimeCompaniesForm(bool firstTimeCompaniesForm)
        {
            if (firstTimeCompaniesForm)
            {
                lblInformationMessage.Hide();
                this.btnCloseDialog.Hide();

                btnSelectCompany.Dock = DockStyle.Fill;

                this.Height = this.Height - lblInformationMessage.Height;
            }
            else
            {

                btnSelectCompany.Dock = DockStyle.Left;
                lblInformationMessage.Show();
                this.btnCloseDialog.Show();

            }

        }

        /// <summary>
        /// Replaces the designer's texts with the values in Consts, so it must run after
        /// InitializeComponent.
        /// </summary>
        private void SetCustomLabels()
        {
            this.lblInformationMessage.Text = Consts.SelectNewCompanyAndScannerMessage;
            this.lblSelectCompany.Text = Consts.LastCompany;
            this.lblSelectScanner.Text = Consts.SelectScannerNew;
            this.btnSelectCompany.Text = Consts.Start;
            this.btnCloseDialog.Text = Consts.CloseButton;

        }



        #endregion

        #region Events

        /// <summary>
        /// Outcomes are decided as follows. With no module or no OCRREVIEW column, ReviewVal is
        /// null and concurrent-user checking is on. With the module but without digital accounting,
        /// ReviewVal is true and checking is off. With both, the grid value is compared to the
        /// stored one. For example, stored false and ticked gives ReviewVal true and checking off,
        /// while an unchanged false gives ReviewVal null and checking on.
        /// </summary>
        private void btnSelectCompany_Click(object sender, EventArgs e)
        {
            //Επιστρέφει τον κωδικό της επιλεγμένης εταιρίας
            var selectedItem = gridViewCompanies.GetRow(gridViewCompanies.FocusedRowHandle);

            //Επιστρέφει τον κωδικό του επιλεγμενου σαρωτή
            bool? review;
            // A focused grid row and exactly one selected scanner are both required. Otherwise the
            // dialog closes with Abort or Retry instead of OK.
            if (selectedItem != null && lstScanners.SelectedItems.Count == 1)
            {
                ReturnVal = ((SelectionItem)selectedItem).Value.ToString();
                ScannerID = ((SelectionItem)lstScanners.SelectedItem).GetValueText();

                if (!_hasModule79520 || !_hasConcurrentUserAccess)// -------[Δεν έχει το Module]
                {
                    review = null;

                    ReviewVal = review;
                    _checkAllowConcurrentUsers = true;
                }
                else if (_hasModule79520 && _hasConcurrentUserAccess && !_hasModuleDigitalAccount)
                    {

                        ReviewVal = true;

                        _checkAllowConcurrentUsers = false;
                    }
                    else
                    {


                        // Matches on the code string, so branch rows such as "12_3" find their own
                        // snapshot row.
                        DataRow drOcrReview = dsOcrReview.Tables[0].AsEnumerable().FirstOrDefault(item => item["CMPCODE"].ToString() == ReturnVal);

                        if (drOcrReview == null)
                        {
                            //Δεν βρέθηκε εγγραφή στον πίνακα για την εταιρία -- > Εκ νέου εισαγωγή(Δεν πρεπει να συμβεί)
                            ReviewVal = null;

                            _checkAllowConcurrentUsers = true;
                        }
                        else
                        {

                            ReviewVal = ((SelectionItem)selectedItem).Review;//true-false
                            // Worked out before ReviewVal may be set to null below. The
                            // concurrent-user flag therefore follows the checkbox even when the
                            // value did not change.
                            _checkAllowConcurrentUsers = !Convert.ToBoolean(ReviewVal);

                            // If the user left the checkbox at its stored value, null tells the
                            // caller that nothing needs updating.
                            if (Convert.ToBoolean(drOcrReview["OCRREVIEW"]) == ReviewVal)
                            {
                                review = null;

                                ReviewVal = review;

                            }

                        }


                    }


                // Setting DialogResult before Close lets a ShowDialog caller read OK and then the
                // properties set above.
                DialogResult = DialogResult.OK;
                this.Close();


            }
            else
            {
                //Δεν έχει επιλεχθεί εταιρία
                if (selectedItem == null)
                {
                    // With no focused row, which happens when the grid is empty, the results are
                    // cleared and the dialog returns Abort. IsCheckConcurrentUsers keeps its
                    // previous value.
                    ReturnVal = string.Empty;
                    ScannerID = string.Empty;
                    review = null;

                    ReviewVal = review;
                    DialogResult = DialogResult.Abort;
                    this.Close();

                }

                //Δεν έχει επιλεχθεί σαρωτής
                else if (lstScanners.SelectedItems.Count != 1)
                {
                    // Zero or several selected scanners clear the results and return Retry, so the
                    // caller can tell this case apart from a missing company.
                    ReturnVal = string.Empty;
                    ScannerID = string.Empty;
                    review = null;

                    ReviewVal = review;
                    DialogResult = DialogResult.Retry;
                    this.Close();

                }


            }
        }

        /// <summary>
        /// Clears the company and scanner codes and returns Cancel. ReviewVal and
        /// IsCheckConcurrentUsers keep their previous values.
        /// </summary>
        private void btnCloseDialog_Click(object sender, EventArgs e)
        {
            ReturnVal = string.Empty;
            ScannerID = string.Empty;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The change is run through the main form's SafeInvoke, because the button may only be
        /// touched on its UI thread. The button is disabled while StartTransfer is true and enabled
        /// again otherwise.
        /// </summary>
        private void LedgerScehdulerEvent(object sender, LedgerSchehdulerEventArgs args)
        {
            AppHelper.Application.MainForm.SafeInvoke(ee =>
            {
                if (args.StartTransfer) btnSelectCompany.Enabled = false;
                else btnSelectCompany.Enabled = true;
            });
        }


        /// <summary>
        /// Supplies an HTML tooltip only when no other info has been set and the mouse is over a
        /// cell of the review column. The title is the row handle and column text. Any exception is
        /// swallowed, so the result is simply no tooltip.
        /// </summary>
        private void gridViewCompanies_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                if (e.Info == null & e.SelectedControl == gridControlCompanies)
                {
                    var view = gridControlCompanies.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(e.ControlMousePosition);
                    // Matches the column's designer Name, not its FieldName, so renaming the
                    // column in the designer silently turns this tooltip off.
                    if (info.InRowCell && info.Column.Name == "gridColumnReview")
                    {
                        object maText = "Με την ενεργοποίηση της επιλογής, τα παραστατικά <b>της συγκεκριμένης σάρωσης</b> " +
                                    "\r\nθα αποσταλούν στην Northwind Data για έλεγχο και τυχόν διορθώσεις. Τα παραστατικά θα " +
                                    "\r\nληφθούν <b>αυτόματα</b> από την εφαρμογή της Λογιστικής, μετά την ολοκλήρωση της" +
                                    "\r\nδιαδικασίας.";
                        object maTitle =
                             info.RowHandle.ToString() + " - " + info.Column.ToString();
                        e.Info = new ToolTipControlInfo(maTitle, maText.ToString());

                    }
                }
            }
            catch { }
        }


        #endregion

        /// <summary>
        /// The components container owns the tooltip controller created in InitializeComponent, so
        /// disposing it also releases the controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The controls that dock to the top stack in reverse order of the
        /// Controls.Add calls at the end. The last one added, lblInformationMessage, sits highest
        /// and panel2 sits lowest, so reordering those calls changes the vertical order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstCompanies = new DevExpress.XtraEditors.ListBoxControl();
            this.lblSelectCompany = new System.Windows.Forms.Label();
            this.gridControlCompanies = new DevExpress.XtraGrid.GridControl();
            this.gridViewCompanies = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnReview = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditReview = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblInformationMessage = new System.Windows.Forms.Label();
            this.lblSelectScanner = new System.Windows.Forms.Label();
            this.lstScanners = new DevExpress.XtraEditors.ListBoxControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCloseDialog = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectCompany = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.lstCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditReview)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstScanners)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstCompanies
            // 
            this.lstCompanies.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstCompanies.IncrementalSearch = true;
            this.lstCompanies.Location = new System.Drawing.Point(13, 77);
            this.lstCompanies.Margin = new System.Windows.Forms.Padding(4);
            this.lstCompanies.Name = "lstCompanies";
            this.lstCompanies.Size = new System.Drawing.Size(408, 220);
            this.lstCompanies.TabIndex = 0;
            this.lstCompanies.Visible = false;
            // 
            // lblSelectCompany
            // 
            this.lblSelectCompany.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelectCompany.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSelectCompany.Location = new System.Drawing.Point(12, 52);
            this.lblSelectCompany.Name = "lblSelectCompany";
            this.lblSelectCompany.Size = new System.Drawing.Size(410, 23);
            this.lblSelectCompany.TabIndex = 16;
            this.lblSelectCompany.Text = "Επιλεγμένη Εταιρία";
            this.lblSelectCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gridControlCompanies
            // 
            this.gridControlCompanies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlCompanies.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlCompanies.Location = new System.Drawing.Point(0, 0);
            this.gridControlCompanies.MainView = this.gridViewCompanies;
            this.gridControlCompanies.MinimumSize = new System.Drawing.Size(408, 220);
            this.gridControlCompanies.Name = "gridControlCompanies";
            this.gridControlCompanies.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditReview});
            this.gridControlCompanies.Size = new System.Drawing.Size(410, 243);
            this.gridControlCompanies.TabIndex = 18;
            this.gridControlCompanies.ToolTipController = this.toolTipController1;
            this.gridControlCompanies.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCompanies});
            // 
            // gridViewCompanies
            // 
            this.gridViewCompanies.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnValue,
            this.gridColumnText,
            this.gridColumnReview});
            this.gridViewCompanies.GridControl = this.gridControlCompanies;
            this.gridViewCompanies.Name = "gridViewCompanies";
            this.gridViewCompanies.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCompanies.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCompanies.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCompanies.OptionsBehavior.AllowGroupExpandAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCompanies.OptionsBehavior.AllowPartialGroups = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCompanies.OptionsBehavior.AllowSortAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewCompanies.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewCompanies.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewCompanies.OptionsCustomization.AllowGroup = false;
            this.gridViewCompanies.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewCompanies.OptionsCustomization.AllowSort = false;
            this.gridViewCompanies.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewCompanies.OptionsView.ShowAutoFilterRow = true;
            this.gridViewCompanies.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewCompanies.OptionsView.ShowGroupPanel = false;
            this.gridViewCompanies.OptionsView.ShowIndicator = false;
            // 
            // gridColumnValue
            // 
            this.gridColumnValue.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnValue.Caption = "Κωδικός";
            this.gridColumnValue.FieldName = "Value";
            this.gridColumnValue.MaxWidth = 406;
            this.gridColumnValue.MinWidth = 50;
            this.gridColumnValue.Name = "gridColumnValue";
            this.gridColumnValue.OptionsColumn.AllowEdit = false;
            this.gridColumnValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnValue.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnValue.OptionsColumn.AllowMove = false;
            this.gridColumnValue.OptionsColumn.AllowShowHide = false;
            this.gridColumnValue.OptionsColumn.AllowSize = false;
            this.gridColumnValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnValue.Visible = true;
            this.gridColumnValue.VisibleIndex = 0;
            this.gridColumnValue.Width = 100;
            // 
            // gridColumnText
            // 
            this.gridColumnText.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnText.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnText.Caption = "Εταιρία";
            this.gridColumnText.FieldName = "Text";
            this.gridColumnText.MaxWidth = 406;
            this.gridColumnText.MinWidth = 50;
            this.gridColumnText.Name = "gridColumnText";
            this.gridColumnText.OptionsColumn.AllowEdit = false;
            this.gridColumnText.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnText.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnText.OptionsColumn.AllowMove = false;
            this.gridColumnText.OptionsColumn.AllowShowHide = false;
            this.gridColumnText.OptionsColumn.AllowSize = false;
            this.gridColumnText.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnText.Visible = true;
            this.gridColumnText.VisibleIndex = 1;
            this.gridColumnText.Width = 300;
            // 
            // gridColumnReview
            // 
            this.gridColumnReview.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnReview.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnReview.Caption = "Scan4you";
            this.gridColumnReview.ColumnEdit = this.repositoryItemCheckEditReview;
            this.gridColumnReview.FieldName = "Review";
            this.gridColumnReview.Name = "gridColumnReview";
            this.gridColumnReview.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnReview.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnReview.OptionsColumn.AllowMove = false;
            this.gridColumnReview.OptionsColumn.AllowShowHide = false;
            this.gridColumnReview.OptionsColumn.AllowSize = false;
            this.gridColumnReview.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnReview.Visible = true;
            this.gridColumnReview.VisibleIndex = 2;
            // 
            // repositoryItemCheckEditReview
            // 
            this.repositoryItemCheckEditReview.AutoHeight = false;
            this.repositoryItemCheckEditReview.Name = "repositoryItemCheckEditReview";
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.gridViewCompanies_GetActiveObjectInfo);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Location = new System.Drawing.Point(25, 91);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.flowLayoutPanel1.TabIndex = 19;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridControlCompanies);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(12, 75);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(410, 243);
            this.panel1.TabIndex = 20;
            // 
            // lblInformationMessage
            // 
            this.lblInformationMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInformationMessage.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblInformationMessage.Location = new System.Drawing.Point(12, 12);
            this.lblInformationMessage.Name = "lblInformationMessage";
            this.lblInformationMessage.Size = new System.Drawing.Size(410, 40);
            this.lblInformationMessage.TabIndex = 21;
            this.lblInformationMessage.Text = "Επιλέξτε νέα Εταιρία και Έναρξη για να συνεχίζετε ή επιλέξτε Κλείσιμο αν έχετε ολοκλυρώσει τις εργασίες σας.";
            // 
            // lblSelectScanner
            // 
            this.lblSelectScanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelectScanner.Font = new System.Drawing.Font("Verdana", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSelectScanner.Location = new System.Drawing.Point(12, 318);
            this.lblSelectScanner.Name = "lblSelectScanner";
            this.lblSelectScanner.Size = new System.Drawing.Size(410, 23);
            this.lblSelectScanner.TabIndex = 28;
            this.lblSelectScanner.Text = "Επιλεγμένο Scanner";
            this.lblSelectScanner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lstScanners
            // 
            this.lstScanners.Cursor = System.Windows.Forms.Cursors.Default;
            this.lstScanners.Dock = System.Windows.Forms.DockStyle.Top;
            this.lstScanners.Location = new System.Drawing.Point(12, 341);
            this.lstScanners.Margin = new System.Windows.Forms.Padding(4);
            this.lstScanners.Name = "lstScanners";
            this.lstScanners.Size = new System.Drawing.Size(410, 41);
            this.lstScanners.TabIndex = 30;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCloseDialog);
            this.panel2.Controls.Add(this.btnSelectCompany);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(12, 382);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.panel2.Size = new System.Drawing.Size(410, 61);
            this.panel2.TabIndex = 31;
            // 
            // btnCloseDialog
            // 
            this.btnCloseDialog.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnCloseDialog.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnCloseDialog.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(77)))), ((int)(((byte)(67)))));
            this.btnCloseDialog.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.btnCloseDialog.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnCloseDialog.Appearance.Options.UseBackColor = true;
            this.btnCloseDialog.Appearance.Options.UseBorderColor = true;
            this.btnCloseDialog.Appearance.Options.UseFont = true;
            this.btnCloseDialog.Appearance.Options.UseForeColor = true;
            this.btnCloseDialog.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnCloseDialog.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCloseDialog.Location = new System.Drawing.Point(241, 10);
            this.btnCloseDialog.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCloseDialog.Margin = new System.Windows.Forms.Padding(4);
            this.btnCloseDialog.Name = "btnCloseDialog";
            this.btnCloseDialog.Size = new System.Drawing.Size(169, 51);
            this.btnCloseDialog.TabIndex = 28;
            this.btnCloseDialog.Text = "Κλείσιμο";
            this.btnCloseDialog.Click += new System.EventHandler(this.btnCloseDialog_Click);
            // 
            // btnSelectCompany
            // 
            this.btnSelectCompany.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnSelectCompany.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnSelectCompany.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.btnSelectCompany.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.btnSelectCompany.Appearance.ForeColor = System.Drawing.Color.White;
            this.btnSelectCompany.Appearance.Options.UseBackColor = true;
            this.btnSelectCompany.Appearance.Options.UseBorderColor = true;
            this.btnSelectCompany.Appearance.Options.UseFont = true;
            this.btnSelectCompany.Appearance.Options.UseForeColor = true;
            this.btnSelectCompany.AppearanceDisabled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSelectCompany.AppearanceDisabled.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSelectCompany.AppearanceDisabled.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(171)))), ((int)(((byte)(174)))));
            this.btnSelectCompany.AppearanceDisabled.Options.UseBackColor = true;
            this.btnSelectCompany.AppearanceDisabled.Options.UseBorderColor = true;
            this.btnSelectCompany.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.btnSelectCompany.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSelectCompany.Location = new System.Drawing.Point(0, 10);
            this.btnSelectCompany.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSelectCompany.Margin = new System.Windows.Forms.Padding(4);
            this.btnSelectCompany.Name = "btnSelectCompany";
            this.btnSelectCompany.Size = new System.Drawing.Size(169, 51);
            this.btnSelectCompany.TabIndex = 27;
            this.btnSelectCompany.Text = "Έναρξη";
            this.btnSelectCompany.Click += new System.EventHandler(this.btnSelectCompany_Click);
            // 
            // DXfCompanies
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 451);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lstScanners);
            this.Controls.Add(this.lblSelectScanner);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lblSelectCompany);
            this.Controls.Add(this.lstCompanies);
            this.Controls.Add(this.lblInformationMessage);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DXfCompanies";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Επιλογή Εταιρίας & Scanner";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.lstCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditReview)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstScanners)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Row object bound to the grid and the hidden list. The grid columns bind to its Value,
        /// Text and Review properties by FieldName, and ToString supplies the text the list box
        /// displays.
        /// </summary>
        private class SelectionItem
        {
            public string Text { get; set; }
            public object Value { get; set; }
            public bool? Review { get; set; }
            public override string ToString()
            {
                return this.Text;
            }

            /// <summary>
            /// Returns Value as text. This is how the selected scanner's DeviceID reaches
            /// ScannerID.
            /// </summary>
            public string GetValueText()
            {
                return this.Value.ToString();
            }
        }
    }
}
#endregion
