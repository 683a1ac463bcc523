using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfDigitalAccounting : DevExpress.XtraEditors.XtraForm
    {
        RepositoryItemProgressBar taskProgressRepo;
        RepositoryItemMarqueeProgressBar taskMarqueeProgressRepo;

        /// <summary>
        /// Η υπηρεσία πρέπει να ξαναπρογραμματιστεί (οι ρυθμίσεις της φόρμας διαφέρουν από τις αποθηκευμένες).
        /// </summary>
        bool rescheduleGDrive;
        bool rescheduleGMail;
        bool rescheduleOneDrive;

        private void btnStart_Click(object sender, EventArgs e)
        {
            StartScanning();
        }

        /// <summary>
        /// Σάρωση ή μεταφορά σε εξέλιξη (true): απενεργοποιεί ό,τι και το StartOCR και δείχνει την ένδειξη σάρωσης· με false τα επαναφέρει.
        /// </summary>
        private void HandleProcess(bool active)
        {
            btnDbEdit.Enabled = !active;
            btnDbCancel.Enabled = !active;
            btnDbSave.Enabled = !active;
            chkPreProcess.Enabled = !active;
            pbSelectFolder.Enabled = !active;
            btnStart.Enabled = !active;
            btnDoOcr.Enabled = !active;

            lblScanInProgress.Visible = active;
            imgSpinner.Visible = active;
        }

        /// <summary>
        /// Η στήλη σφάλματος δείχνει μόνο το εικονίδιο του σφάλματος (IDXDataErrorInfo), όχι την τιμή.
        /// </summary>
        private void FormatErrorDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            e.DisplayText = string.Empty;
        }
    }
}
