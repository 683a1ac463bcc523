/*
 * Event handlers for a digital-accounting form react to background OneDrive, Google Drive, Gmail,
 * ledger-scheduler and digital-accounting events. Each handler wraps its UI work in
 * Util.ExecuteOnMainThread, which lets the workers raise events while the form's controls are
 * updated from inside that callback. The handlers share the form's start/stop buttons and last-run
 * labels, and they read run times from AppHelper.Application. The task-log grid gets a user
 * context menu for delete, copy and export. A per-cell editor choice lets rows with an unknown
 * progress show an indeterminate bar.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using ZaldeMex.Libs.Base;
using EvriVex.Helpers;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfDigitalAccounting : DevExpress.XtraEditors.XtraForm

    {
        private void oneDriveDownloader_OneDriveFormEvent(object sender, OneDriveDownloaderWorkerEventArgs args)
        {

            Util.ExecuteOnMainThread((d) =>
            {
                #region One Drive
                // Nothing is refreshed while OneDrive is disabled, so the labels and button keep
                // whatever they last showed.
                if (AppHelper.Application.OneDriveEnabled)
                {
                    this.lblOneDriveLastRun.Text = AppHelper.Application.OneDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                    this.lblOneDriveNextRun.Text = AppHelper.Application.OneDriveNextRun.ToString("dd/MM/yyyy HH:mm:ss");
                    // The cancelling case is checked first, so the button stays disabled with the
                    // wait text until an event arrives with IsCancelling false, whatever IsRunning
                    // says.
                    if (!args.IsCancelling)
                    {
                        // While running, the button offers Stop on a red background. Otherwise it
                        // offers Sync now on DodgerBlue, and both gradient colours are kept equal.
                        this.btnStartStopOneDrive.Text = args.IsRunning ? "Διακοπή" : "Συγχρονισμός τώρα";
                        this.btnStartStopOneDrive.Appearance.BackColor = args.IsRunning ? Color.FromArgb(225, 77, 67) : Color.DodgerBlue;
                        this.btnStartStopOneDrive.Appearance.BackColor2 = args.IsRunning ? Color.FromArgb(225, 77, 67) : Color.DodgerBlue;
                        this.btnStartStopOneDrive.Appearance.BorderColor = args.IsRunning ? Color.MistyRose : Color.LightCyan;
                        this.btnStartStopOneDrive.Enabled = true;
                    }
                    else
                    {
                        this.btnStartStopOneDrive.Enabled = false;
                        this.btnStartStopOneDrive.Text = "Περιμένετε...";
                    }
                }
                #endregion
            });
        }
        /// <summary>
        /// The OCR button's enabled state simply mirrors TransferToLedgerEnabled on each event.
        /// </summary>
        private void digitalAccountingManager_DigitalAccountingFormEvent(object sender, DigitalAccountingFormEventArgs args)
        {
            Util.ExecuteOnMainThread((d) =>
            {

                this.btnDoOcr.Enabled = args.TransferToLedgerEnabled;

            });
        }

        private void ledgerSchehduler_DigitalAccountingFormEvent(object sender, LedgerSchehdulerEventArgs args)
        {
            Util.ExecuteOnMainThread((d) =>
            {
                // A scheduler event either starts a ledger transfer, passing true, or calls
                // HandleProcess(false) when StartTransfer is false.
                if (args.StartTransfer)
                    this.BeginTransferToLedger(true);
                else
                    this.HandleProcess(false);
            });
        }

        private void googleDriveDownloader_GDriveFormEvent(object sender, GDriveDownloaderWorkerEventArgs args)
        {
            Util.ExecuteOnMainThread((d) =>
            {
                // In this nested conditional, cancelling wins over running. For example,
                // IsCancelling true with IsRunning true still shows the wait text. Unlike
                // OneDrive, there is no enabled check and no next-run label.
                this.btnStartStopGDrive.Text = args.IsCancelling ? "Περιμένετε..." : args.IsRunning ? "Διακοπή" : "Συγχρονισμός τώρα";
                this.lblGDriveLastRun.Text = AppHelper.Application.GDriveLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                this.btnStartStopGDrive.Enabled = !args.IsCancelling;
            });
        }

        private void googleMailDownloader_GMailFormEvent(object sender, GMailDownloaderWorkerEventArgs args)
        {
            Util.ExecuteOnMainThread((d) =>
            {
                // The Gmail handler uses the same text and enable rule as Google Drive: the button
                // is disabled exactly while IsCancelling is true.
                this.btnStartStopGMail.Text = args.IsCancelling ? "Περιμένετε..." : args.IsRunning ? "Διακοπή" : "Συγχρονισμός τώρα";
                this.lblGMailLastRun.Text = AppHelper.Application.GMailLastRun.ToString("dd/MM/yyyy HH:mm:ss");
                this.btnStartStopGMail.Enabled = !args.IsCancelling;
            });
        }
        
        #region Google Drive
        private void googleAuthHelper_GoogleFormEvent(object sender, GoogleEventArgs args)
        {
            // An empty or null message is dropped before anything is dispatched, so no box appears
            // for it.
            if (!String.IsNullOrEmpty(args.message))
            {
                Util.ExecuteOnMainThread((d) =>
                {
                    DXMessageBox.Show(args.message, "Προσοχή", System.Windows.Forms.MessageBoxButtons.OK);
                });
            }
        }

        private void columnViewSettings_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Three new items are built each time a user-type menu opens. Their click handlers
            // capture this e and the sender grid, and they check the hit info only when clicked.
            if (e.MenuType == GridMenuType.User)
            {
                DevExpress.Utils.Menu.DXMenuItem menuDeleteAll = new DevExpress.Utils.Menu.DXMenuItem("Διαγραφή", (s, ee) =>
                {
                    // MessageBoxDefaultButton.Button2 makes No the default answer, so pressing
                    // Enter does not delete.
                    if (MessageBox.Show("Θέλετε να διαγραφεί οριστικά η εργασία;", "Επιβεβαίωση", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // A negative row handle means a non-data row such as a group row, so only
                        // real data rows are passed to GetRow.
                        if (e.HitInfo.InDataRow && e.HitInfo.RowHandle >= 0)
                        {

                            object row = (sender as GridView).GetRow(e.HitInfo.RowHandle);
                            if (row != null)
                            {
                                // The row is cast to DigitalAccountingLogModel, and the task is
                                // deleted by its Id through the logger instance from Get().
                                DigitalAccountingLogger.Get().DeleteTask(((DigitalAccountingLogModel)row).Id);
                            }
                        }
                    }
                });
                e.Menu.Items.Add(menuDeleteAll);

                DevExpress.Utils.Menu.DXMenuItem menuCopy = new DevExpress.Utils.Menu.DXMenuItem("Copy to clipboard", (s, ee) =>
                {
                    if (e.HitInfo.InDataRow && e.HitInfo.RowHandle >= 0)
                    {
                        object row = (sender as GridView).GetRow(e.HitInfo.RowHandle);
                        // Copying happens only when the row has an Error, and the text placed on
                        // the clipboard is Error.ToString().
                        if (row != null && ((DigitalAccountingLogModel)row).Error != null)
                        {
                            Clipboard.SetText(((DigitalAccountingLogModel)row).Error.ToString());
                        }
                    }
                });
                e.Menu.Items.Add(menuCopy);


                DevExpress.Utils.Menu.DXMenuItem menuExport = new DevExpress.Utils.Menu.DXMenuItem("Εξαγωγή σε Excel", (s, ee) =>
                {
                    // A data-row hit is required here, but ExportTaskLogger receives only the
                    // chosen file name and no row.
                    if (e.HitInfo.InDataRow && e.HitInfo.RowHandle >= 0)
                    {
                        using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                        {
                            saveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                this.ExportTaskLogger(saveFileDialog.FileName);
                            }
                        }
                    }
                });
                e.Menu.Items.Add(menuExport);
            }
        }

        private void taskLoggerView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column.FieldName == "Progress")
            {
                // A null or negative Progress, for example -1, gets the marquee editor. A value of
                // 0 or more, for example 40, gets taskProgressRepo. The (int) cast expects a boxed
                // int.
                if (e.CellValue == null || ((int)e.CellValue) < 0)
                {
                    e.RepositoryItem = taskMarqueeProgressRepo;
                }
                else
                {
                    e.RepositoryItem = taskProgressRepo;
                }
            }
        }
        #endregion
    }
}
