/*
 * Handlers and helper types for the digital accounting form. Worker and update callbacks disable
 * the save buttons, switch the selected tab page and refresh the Google and Microsoft service
 * panels. Task log grid handlers show a row's error in a message box that can copy it, expand and
 * zoom a double-clicked master row after loading its results through DigitalAccountingLogger, and
 * offer a context menu to delete, copy an error or export. A custom flat tab painter fills the
 * header background only as wide as the visible tab pages. A small class pairs a display text with
 * a value.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using DevExpress.XtraTab.Drawing;
using DevExpress.XtraTab.Registrator;
using DevExpress.XtraTab.ViewInfo;
using DevExpress.XtraWaitForm;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using EvriVex;
using EvriVex.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using static ZaldeMex.DesktopApp.Helpers.AppHelper;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfDigitalAccounting : DevExpress.XtraEditors.XtraForm
    {
        #region ================================== Worker callbacks ======================================

        private void bBackupDB_ProgressChanged(DXfMain e)
        {
            // Convert.ToInt32 rounds, so 59.6 elapsed minutes becomes 60 and already uses
            // hh:mm:ss. At 75 minutes the label reads 01:15:00, and at 12.5 minutes it reads
            // 12:30.
            lblStatsTotalTime.Text = Convert.ToInt32(stopwatch.Elapsed.TotalMinutes) < 60 ? stopwatch.Elapsed.ToString(@"mm\:ss") : stopwatch.Elapsed.ToString(@"hh\:mm\:ss");
        }

        private void bCleanUpFats_RunWorkerCompleted(DXfMain e)
        {
            // The argument is unused; completion only triggers a fresh service status check.
            CheckServicesStatus();
        }

        private void bRecalcPoints_RunWorkerCompleted(DXfMain e)
        {
            CheckServicesStatus();
        }

        private void gvResults_CustomDrawGroupRow(object sender, EventArgs e)
        {
            // Despite the EventArgs signature, the sender must be a GridControl whose default view
            // is a GridView, or nothing happens.
            if (sender is GridControl gc)
            {
                if (gc.DefaultView is GridView view)
                {
                    if (view != null && view.IsZoomedView == false)
                    {
                        // Detail rows are collapsed only while the view is not zoomed into a
                        // detail.
                        gridViewTaskLogger.CollapseAllDetails();
                    }
                }
            }
        }

        private void gvResults_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            // This only reacts to the HasError column, and only to a left-button double-click on a
            // non-null cell.
            if (e.Column.FieldName == nameof(DigitalAccountingLogModel.HasError))
            {
                if (e.Button == MouseButtons.Left && e.Clicks > 1 && e.CellValue != null)
                {
                    // A click that another handler already consumed is ignored, so the dialog is
                    // not shown twice.
                    if (e.Handled)
                        return;

                    var currentRow = gridViewTaskLogger.GetRow(e.RowHandle) as DigitalAccountingLogModel;
                    // Rows whose Error is null show no dialog.
                    if (currentRow.Error == null)
                        return;

                    string message = currentRow.Error.ToString();

                    // The Yes and No results are reused as copy and close buttons.
                    // DefaultButtonIndex 1 makes close the default, so pressing Enter does not
                    // copy.
                    var messageArgs = new XtraMessageBoxArgs()
                    {
                        Caption = "Σφάλμα",
                        Text = message,
                        Icon = SystemIcons.Error,                        
                        Buttons = new[] { DialogResult.Yes, DialogResult.No},
                        Owner = AppHelper.Application.MainForm,                        
                        DefaultButtonIndex = 1
                    };
                    // Showing runs on the created dialog before display. Here it enables the close
                    // box, sets a 400 pixel minimum width and relabels the two buttons.
                    messageArgs.Showing += (ss, ee) =>
                    {
                        ee.Form.CloseBox = true;
                        ee.Form.MinimumSize = new Size(400, 0);
                        ee.Buttons[DialogResult.Yes].Text = "Αντιγραφή";
                        ee.Buttons[DialogResult.No].Text = "Κλείσιμο";
                    };
                    // ButtonsAlignment is set on the XtraMessageBox type, so right alignment also
                    // applies to every later message box.
                    XtraMessageBox.ButtonsAlignment = HorizontalAlignment.Right;

                    if (XtraMessageBox.Show(messageArgs) == DialogResult.Yes)
                    {
                        Clipboard.SetText(message);
                    }

                    // The click is marked as handled so the grid does no further processing of
                    // this double-click.
                    e.Handled = true;
                }
            }
        }

        private void gvResults_MasterRowClick(object sender, RowClickEventArgs e)
        {
            // Only non-negative handles, meaning data rows, are expanded.
            if (e.RowHandle >= 0)
            {
                if (e.Button == MouseButtons.Left && e.Clicks > 1)
                {
                    if (e.Handled)
                        return;

                    if (sender is GridView row)
                    {
                        // A double-click on a non-null HasError cell is left to the cell click
                        // handler, so the error dialog does not also expand the row.
                        if (row.FocusedColumn.FieldName == nameof(DigitalAccountingLogModel.HasError)
                            && row.GetRowCellValue(e.RowHandle, row.FocusedColumn) != null)
                        {
                            return;
                        }
                    }

                    // Expansion is skipped while the grid is showing a zoomed detail.
                    if(gridViewTaskLogger.IsZoomedView == false)
                    {
                        gridViewTaskLogger.SetMasterRowExpanded(e.RowHandle, true);
                    }
                    
                    e.Handled = true;
                }
            }
        }

        private void gvResults_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            // The detail view for this relation is fetched. Only a non-zoomed detail gets loaded
            // and zoomed, which stops re-entry once the zoom has happened.
            var view = gridViewTaskLogger.GetDetailView(e.RowHandle, e.RelationIndex) as GridView;
            if (view != null && view.IsZoomedView == false)
            {
                var row = gridViewTaskLogger.GetRow(e.RowHandle);
                if (row != null)
                {
                    var oRow = row as DigitalAccountingLogModel;
                    // Results are filled into the row before BestFitColumns, so column widths are
                    // fitted to the loaded data.
                    DigitalAccountingLogger.Get().FillResults(oRow);                    
                }

                view.BestFitColumns();
                view.ZoomView();
            }
        }

        private void gvResults_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Only the user menu type is replaced. The menu is cleared and rebuilt with three
            // items each time it opens.
            if (e.MenuType == GridMenuType.User)
            {
                e.Menu.Items.Clear();
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Διαγραφή εργασίας", (ss, ee)=>
                {                    
                    // Deletion needs confirmation, using the prompt text from the resources.
                    if(XtraMessageBox.Show(Properties.Resources.Resource.replies_delete, "Ερώτηση", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Both delete and copy act on the focused row, not on a row taken from the
                        // menu event.
                        if (gridViewTaskLogger.GetFocusedRow() is DigitalAccountingLogModel row)
                        {
                            DigitalAccountingLogger.Get().DeleteTask(row.Id);
                        }
                    }
                }));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Αντιγραφή σφάλματος", (ss, ee) => 
                {
                    if (gridViewTaskLogger.GetFocusedRow() is DigitalAccountingLogModel row && row.Error != null)
                    {
                        Clipboard.SetText(row.Error.ToString());
                    }
                }));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Εξαγωγή σε Excel", (ss, ee) => 
                {
                    // The export runs inside a started task. Grid and visibility changes are
                    // routed through the main form's SafeInvoke.
                    Task.Factory.StartNew(() =>
                    {
                        AppHelper.Application.MainForm.SafeInvoke(f =>
                        {
                            // Data updates are suspended and the grid is hidden, then restored in
                            // the second SafeInvoke call before exporting.
                            this.gridViewTaskLogger.BeginDataUpdate();
                            this.gridControlTaskLogger.Visible = false;                            
                        });

                        string fileName = Consts.ExportsFilename;
                        // Despite its name, this variable holds the full export file path inside
                        // the temp folder.
                        string directory = Path.Combine(Path.GetTempPath(), fileName);

                        AppHelper.Application.MainForm.SafeInvoke(f =>
                        {
                            this.gridViewTaskLogger.EndDataUpdate();
                            this.gridControlTaskLogger.Visible = true;
                            this.ExportTaskLogger(directory);
                        });
                        // The exported file's path is handed to Process.Start so the system opens
                        // it.
                        System.Diagnostics.Process.Start(directory);
                    });
                }));
            }
        }

        private void bDeleteDB_ProgressChanged()
        {
            // This ends a data update begun elsewhere. Begin and end must stay paired, or the grid
            // stays locked.
            gridViewTaskLogger.EndDataUpdate();
            this.gridProgressPanel.Visible = false;
        }

        private void bFixDB_UpdateFinished()
        {
            // The Google panel is refreshed with true, and its connect button is enabled again.
            UpdateGoogleServices(true);
            this.btnConnectGoogleAccount.Enabled = true;
        }

        private void bHealthCheck_UpdateFinished()
        {
            // The Microsoft panel is refreshed with true, and its connect button is enabled again.
            UpdateMicrosoftServices(true);
            this.btnConnectMicrosoftAccount.Enabled = true;
        }

        private void bMaintenance_UpdateStarted()
        {
            // Both save buttons are disabled before the tab switch, then the main tab buttons are
            // recomputed.
            this.btnSettingsSave.Enabled = false;
            this.btnSchedulerSettingsSave.Enabled = false;
            this.tabControlDigitalAccounting.SelectedTabPage = tabTransferLedger;
            UpdateMainTabButtons();
        }

        private void bMessages_UpdateStarted()
        {
            this.btnSettingsSave.Enabled = false;
            this.btnSchedulerSettingsSave.Enabled = false;
            this.tabControlDigitalAccounting.SelectedTabPage = tabPageServices;
            UpdateMainTabButtons();

            // The service panels are set to false only when none of the Drive, Mail or OneDrive
            // workers is running.
            if (AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning() == false &&
                AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning() == false &&
                AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning() == false)
            {
                UpdateGoogleServices(false);
                UpdateMicrosoftServices(false);
            }
        }

        private void bPrintouts_UpdateStarted()
        {
            this.btnSettingsSave.Enabled = false;
            this.btnSchedulerSettingsSave.Enabled = false;
            // This disables the same save buttons, selects the scheduler tab and refreshes the
            // main tab buttons.
            this.tabControlDigitalAccounting.SelectedTabPage = tabLedgerScheduler;
            UpdateMainTabButtons();
        }

        private void bResults_UpdateStarted()
        {
            // The RowCount check guarantees that row handle 0 exists before it is focused.
            if (gridViewTaskLogger.RowCount > 0)
            {
                this.gridViewTaskLogger.FocusedRowHandle = 0; //To prevent: https://www.devexpress.com/Support/Center/Question/Details/Q584319 / DevEx.GrDetailHandler.cs:244/DevEx.ParserHelpers.cs:4066
            }

            // Tasks are reloaded before the log tab is selected.
            LoadTasks();            
            this.btnSettingsSave.Enabled = false;
            this.btnSchedulerSettingsSave.Enabled = false;
            this.tabControlDigitalAccounting.SelectedTabPage = tabLog;
            UpdateMainTabButtons();
        }

        private void bBackupDB_UpdateFinished()
        {
            gridViewTaskLogger.EndDataUpdate();
            this.gridProgressPanel.Visible = false;
        }

        #endregion

        #region ================================== XtraTabControl Registrator ================================

        /// <summary>
        /// This registers the "MyFlat" view name so a tab control using it is drawn by
        /// MyFlatTabPainter.
        /// </summary>
        public class CustomFlatViewInfoRegistrator : FlatViewInfoRegistrator
        {
            public override string ViewName { get { return "MyFlat"; } }
            public override DevExpress.XtraTab.Drawing.BaseTabPainter CreatePainter(IXtraTab tabControl)
            {
                return new MyFlatTabPainter(tabControl);
            }
        }
        #region TabControl Header background fix
        /// <summary>
        ///  Absolute fix for bug: https://supportcenter.devexpress.com/ticket/details/t671506/xtratabcontrol-holes-as-the-tab-headers-background
        /// </summary>
        class MyFlatTabPainter : FlatTabPainter
        {
            public MyFlatTabPainter(IXtraTab a) : base(a)
            {
            }

            /// <summary>
            /// The width is the sum of the visible page widths, and the height is the header client
            /// height. For example, pages 80, 120 and 100 wide give a 300 wide rectangle at the
            /// client origin.
            /// </summary>
            protected virtual Rectangle CalculateHeaderBackgroundBounds(TabDrawArgs args)
            {
                BaseTabHeaderViewInfo headerVI = args.ViewInfo.HeaderInfo;
                int v = 0;
                foreach (BaseTabPageViewInfo pageVI in headerVI.VisiblePages)
                {
                    v += pageVI.Bounds.Width;
                }
                return new Rectangle(headerVI.Client.Location, new Size(v, headerVI.Client.Height));
            }

            protected override void DrawHeaderBackground(TabDrawArgs args)
            {
                // The border covers the whole header bounds, but the fill uses only the width of
                // the tabs, so the area past the last tab is not filled.
                args.ViewInfo.HeaderBorderPainter.DrawObject(new DevExpress.XtraTab.ViewInfo.TabBorderObjectInfoArgs(args.ViewInfo, args.Cache, args.ViewInfo.HeaderInfo.PaintAppearance, args.ViewInfo.HeaderInfo.Bounds));
                BaseTabHeaderViewInfo hvi = args.ViewInfo.HeaderInfo;
                Rectangle r = CalculateHeaderBackgroundBounds(args);
                hvi.PaintAppearance.FillRectangle(args.Cache, r);
            }

            protected override void DrawHeaderRowBackground(TabDrawArgs args, BaseTabRowViewInfo trvi)
            {
                // The row border is drawn around the same tab-width rectangle, not the full header
                // row.
                Rectangle r = CalculateHeaderBackgroundBounds(args);
                args.ViewInfo.HeaderRowBorderPainter.DrawObject(new DevExpress.XtraTab.ViewInfo.TabBorderObjectInfoArgs(args.ViewInfo, args.Cache, args.ViewInfo.HeaderInfo.PaintAppearance, r));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// This pairs a display Text with an arbitrary Value object.
        /// </summary>
        private class TextValueItem
        {
            private string _text;
            public string Text
            {
                get
                {
                    return _text;
                }
                set
                {
                    _text = value;
                }
            }

            private object _value;
            public object Value
            {
                get
                {
                    return _value;
                }
                set
                {
                    _value = value;
                }
            }

            public override string ToString()
            {
                // ToString returns the Value's text, not Text, so controls that display items
                // through ToString show the value.
                return Value.ToString();
            }
        }
    }
}
