using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZaldeMex.DesktopApp.Helpers;

namespace ZaldeMex.DesktopApp.Forms
{
    /// <summary>
    /// SOL: ανέβασμα ισοζυγίου από αρχείο excel (.xlsx) για μια περίοδο (έτος, μήνας).
    /// </summary>
    public partial class DXfUpload : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Ο τύπος ισοζυγίου (IsologismosType) που στέλνεται μαζί με τα δεδομένα.
        /// </summary>
        private const int IsologismosType = 1;

        /// <summary>
        /// Αν η τελευταία εκτέλεση έκανε μόνο έλεγχο του αρχείου (btnCheck), χωρίς ανέβασμα.
        /// </summary>
        private bool _onlyValidate;

        protected override DevExpress.XtraEditors.FormShowMode ShowMode => DevExpress.XtraEditors.FormShowMode.AfterInitialization;

        #region ctor
        public DXfUpload()
        {
            InitializeComponent();

            DateTime period = DateTime.Now.AddMonths(-1);
            numYear.Value = period.Year;
            numMonth.Value = period.Month;
            txtCompanyVat.Text = AppHelper.AppContext.GetMembership.Member().Details.Vat;
            imgSpinner.Visible = false;
            lblResult.Text = "";

            AppHelper.Application.ExcelFile.OnStartUpload += ExcelFile_OnStartUpload;
            AppHelper.Application.ExcelFile.OnCompleteUpload += ExcelFile_OnCompleteUpload;
            AppHelper.Application.ExcelFile.OnSuccessUpload += ExcelFile_OnSuccessUpload;
            AppHelper.Application.ExcelFile.OnErrorUpload += ExcelFile_OnErrorUpload;
            FormClosed += DXfUpload_FormClosed;
        }
        #endregion

        #region Events
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Excel (*.xlsx)|*.xlsx";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = dialog.FileName;
                }
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFile.Text))
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε το αρχείο excel.", "Ανέβασμα Δεδομένων");
                return;
            }

            Logging.Ping("ButtonUpload", "");
            _onlyValidate = sender == btnCheck;
            AppHelper.Application.ExcelFile.ProccessData(_onlyValidate, txtFile.Text, txtCompanyVat.Text.Trim(), (int)numYear.Value, (int)numMonth.Value, IsologismosType);
        }

        private void ExcelFile_OnStartUpload(object sender, EventArgs e)
        {
            this.SafeInvoke(x =>
            {
                x.btnUpload.Enabled = false;
                x.imgSpinner.Visible = true;
                x.lblResult.ForeColor = System.Drawing.Color.Gray;
                x.lblResult.Text = "Γίνεται ανέβασμα των δεδομένων...";
            });
        }

        private void ExcelFile_OnCompleteUpload(object sender, EventArgs e)
        {
            this.SafeInvoke(x =>
            {
                x.btnUpload.Enabled = true;
                x.imgSpinner.Visible = false;
            });
        }

        private void ExcelFile_OnSuccessUpload(object sender, EventArgs e)
        {
            this.SafeInvoke(x =>
            {
                x.lblResult.ForeColor = System.Drawing.Color.FromArgb(47, 204, 113);
                x.lblResult.Text = (_onlyValidate ? "Ο έλεγχος ολοκληρώθηκε: " : "Το ανέβασμα ολοκληρώθηκε: ") + AppHelper.Application.ExcelFile.GetSuccessMsg();
            });
        }

        private void ExcelFile_OnErrorUpload(object sender, AsyncCompletedEventArgs e)
        {
            this.SafeInvoke(x =>
            {
                x.lblResult.ForeColor = System.Drawing.Color.FromArgb(225, 77, 67);
                x.lblResult.Text = e.Error.Message;
            });
        }

        private void DXfUpload_FormClosed(object sender, FormClosedEventArgs e)
        {
            AppHelper.Application.ExcelFile.OnStartUpload -= ExcelFile_OnStartUpload;
            AppHelper.Application.ExcelFile.OnCompleteUpload -= ExcelFile_OnCompleteUpload;
            AppHelper.Application.ExcelFile.OnSuccessUpload -= ExcelFile_OnSuccessUpload;
            AppHelper.Application.ExcelFile.OnErrorUpload -= ExcelFile_OnErrorUpload;
        }
        #endregion
    }
}
