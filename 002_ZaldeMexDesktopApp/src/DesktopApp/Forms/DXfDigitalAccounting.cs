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
using ZaldeMex.Classes;
using ZaldeMex.DesktopApp.ClassesHelper;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Collections;
using ZaldeMex.DesktopApp.Events;
using ZaldeMex.DesktopApp.Extensions;
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using EvriVex;
using EvriVex.Helpers;
using EvriVex.Modules.MSGraph.OneDrive.Classes;
using EvriVex.Services.OneDrive;
using EvriVex.Services.OneDrive.Classes;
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
            ScENnSYGKE.Text = Convert.ToInt32(pVPQXeBJgp.Elapsed.TotalMinutes) < 60 ? pVPQXeBJgp.Elapsed.ToString(@"mm\:ss") : pVPQXeBJgp.Elapsed.ToString(@"hh\:mm\:ss");
        }

        private void bCleanUpFats_RunWorkerCompleted(DXfMain e)
        {
            CheckStatus();
        }

        private void bRecalcPoints_RunWorkerCompleted(DXfMain e)
        {
            CheckStatus();
        }

        private void gvResults_CustomDrawGroupRow(object sender, EventArgs e)
        {
            if (sender is GridControl gc)
            {
                if (gc.DefaultView is GridView view)
                {
                    if (view != null && view.IsZoomedView == false)
                    {
                        HVwNwa1hH3.CollapseAllDetails();
                    }
                }
            }
        }

        private void gvResults_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Column.FieldName == nameof(DigitalAccountingLogModel.HasError))
            {
                if (e.Button == MouseButtons.Left && e.Clicks > 1 && e.CellValue != null)
                {
                    if (e.Handled)
                        return;

                    var currentRow = HVwNwa1hH3.GetRow(e.RowHandle) as DigitalAccountingLogModel;
                    if (currentRow.Error == null)
                        return;

                    string message = currentRow.Error.ToString();

                    var messageArgs = new XtraMessageBoxArgs()
                    {
                        Caption = "Σφάλμα",
                        Text = message,
                        Icon = SystemIcons.Error,                        
                        Buttons = new[] { DialogResult.Yes, DialogResult.No},
                        Owner = AppHelper.Application.MainForm,                        
                        DefaultButtonIndex = 1
                    };
                    messageArgs.Showing += (ss, ee) =>
                    {
                        ee.Form.CloseBox = true;
                        ee.Form.MinimumSize = new Size(400, 0);
                        ee.Buttons[DialogResult.Yes].Text = "Αντιγραφή";
                        ee.Buttons[DialogResult.No].Text = "Κλείσιμο";
                    };
                    XtraMessageBox.ButtonsAlignment = HorizontalAlignment.Right;

                    if (XtraMessageBox.Show(messageArgs) == DialogResult.Yes)
                    {
                        Clipboard.SetText(message);
                    }

                    e.Handled = true;
                }
            }
        }

        private void gvResults_MasterRowClick(object sender, RowClickEventArgs e)
        {
            if (e.RowHandle >= 0)
            {
                if (e.Button == MouseButtons.Left && e.Clicks > 1)
                {
                    if (e.Handled)
                        return;

                    if (sender is GridView row)
                    {
                        if (row.FocusedColumn.FieldName == nameof(DigitalAccountingLogModel.HasError)
                            && row.GetRowCellValue(e.RowHandle, row.FocusedColumn) != null)
                        {
                            return;
                        }
                    }

                    if(HVwNwa1hH3.IsZoomedView == false)
                    {
                        HVwNwa1hH3.SetMasterRowExpanded(e.RowHandle, true);
                    }
                    
                    e.Handled = true;
                }
            }
        }

        private void gvResults_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            var view = HVwNwa1hH3.GetDetailView(e.RowHandle, e.RelationIndex) as GridView;
            if (view != null && view.IsZoomedView == false)
            {
                var row = HVwNwa1hH3.GetRow(e.RowHandle);
                if (row != null)
                {
                    var oRow = row as DigitalAccountingLogModel;
                    DigitalAccountingLogger.Get().FillResults(oRow);                    
                }

                view.BestFitColumns();
                view.ZoomView();
            }
        }

        private void gvResults_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.User)
            {
                e.Menu.Items.Clear();
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Διαγραφή εργασίας", (ss, ee)=>
                {                    
                    if(XtraMessageBox.Show(Properties.Resources.Resource.replies_delete, "Ερώτηση", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (HVwNwa1hH3.GetFocusedRow() is DigitalAccountingLogModel row)
                        {
                            var logger = DigitalAccountingLogger.Get();
                            logger.AddOrUpdateRow(list =>
                            {
                                Func<DigitalAccountingLogModel, bool> predicate = null;
                                if (row.FolderType == AppHelper.Application.GMailProvider.ToString())
                                {
                                    predicate = m => m.FolderPath == row.FolderPath;
                                }else if(row.FolderType == AppHelper.Application.GDriveProvider.ToString())
                                {
                                    predicate = m => m.FolderPath == row.FolderPath;
                                }else if(row.FolderType == AppHelper.Application.OneDriveProvider.ToString())
                                {
                                    predicate = m => m.FolderPath == row.FolderPath;
                                }
                                else if (row.FolderType == nameof(DigitalAccountingRunTypes.Reanalyze))
                                {
                                    predicate = m => m.FolderProvider == row.FolderProvider;
                                }
                                else if (row.FolderType == nameof(DigitalAccountingRunTypes.PrintoutCreation))
                                {
                                    predicate = m => m.RunId == row.RunId;
                                }
                                else if (row.FolderType == nameof(DigitalAccountingRunTypes.FilesRename))
                                {
                                    predicate = m => m.RunId == row.RunId;
                                }
                                else
                                {
                                    predicate = m => m.FolderPath == row.FolderPath;
                                }

                                list.RemoveAll(x => predicate(x) &&
                                    x.ProcessID == row.ProcessID &&
                                    x.ProcessStart ==row.ProcessStart);
                            });
                            DigitalAccountingLogger.Get().Write();
                        }
                    }
                }));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Αντιγραφή σφάλματος", (ss, ee) => 
                {
                    if (HVwNwa1hH3.GetFocusedRow() is DigitalAccountingLogModel row)
                    {
                        Clipboard.SetText(row.Error.ToString());
                    }
                }));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Εξαγωγή σε Excel", (ss, ee) => 
                {
                    Task.Factory.StartNew(() =>
                    {
                        AppHelper.Application.SafeInvoke2(() =>
                        {
                            this.HVwNwa1hH3.BeginDataUpdate();
                            this.gcResults.Visible = false;                            
                        });

                        string fileName = Consts.ExportsFilename;
                        string directory = Path.Combine(Path.GetTempPath(), fileName);

                        using (var package = ExcelHelper.CreateExcelPackage())
                        {
                            ExcelHelper.SaveGridToPackage(package, HVwNwa1hH3, new List<GridColumn>());
                            ExcelHelper.OpenPackage(TempFileHelper.Instance.Create(package, directory));

                            AppHelper.Application.SafeInvoke2(() =>
                            {
                                this.HVwNwa1hH3.EndDataUpdate();
                                this.gcResults.Visible = true;                                
                            });
                        }
                    });
                }));
            }
        }

        private void bDeleteDB_ProgressChanged()
        {
            HVwNwa1hH3.EndDataUpdate();
            this.SSmJgcpIOD.Visible = false;
        }

        private void bFixDB_UpdateFinished()
        {
            EnableCancelButton(true);
            this.mbeNyWENVe.Enabled = true;
        }

        private void bHealthCheck_UpdateFinished()
        {
            DisableSavedData(true);
            this.eIHNvvgS1J.Enabled = true;
        }

        private void bMaintenance_UpdateStarted()
        {
            this.VIoNpmX9Tu.Enabled = false;
            this.XdnNK9UUxN.Enabled = false;
            this.TJwQouuBrK.SelectedTabPage = R9AQGkvunA;
            EnableDuringProcess();
        }

        private void bMessages_UpdateStarted()
        {
            this.VIoNpmX9Tu.Enabled = false;
            this.XdnNK9UUxN.Enabled = false;
            this.TJwQouuBrK.SelectedTabPage = Y5ZN7FBKLI;
            EnableDuringProcess();

            if (AppHelper.Application.DigitalAccountingManager.GDriveWorkerIsRunning() == false &&
                AppHelper.Application.DigitalAccountingManager.GMailWorkerIsRunning() == false &&
                AppHelper.Application.DigitalAccountingManager.OneDriveWorkerIsRunning() == false)
            {
                EnableCancelButton(false);
                DisableSavedData(false);
            }
        }

        private void bPrintouts_UpdateStarted()
        {
            this.VIoNpmX9Tu.Enabled = false;
            this.XdnNK9UUxN.Enabled = false;
            this.TJwQouuBrK.SelectedTabPage = iTINNlOoHo;
            EnableDuringProcess();
        }

        private void bResults_UpdateStarted()
        {
            if (HVwNwa1hH3.RowCount > 0)
            {
                this.HVwNwa1hH3.FocusedRowHandle = 0; //To prevent: https://www.devexpress.com/Support/Center/Question/Details/Q584319 / DevEx.GrDetailHandler.cs:244/DevEx.ParserHelpers.cs:4066
            }

            ApplyButtonCaption();            
            this.VIoNpmX9Tu.Enabled = false;
            this.XdnNK9UUxN.Enabled = false;
            this.TJwQouuBrK.SelectedTabPage = RWuNJuSBRn;
            EnableDuringProcess();
        }

        private void bBackupDB_UpdateFinished()
        {
            HVwNwa1hH3.EndDataUpdate();
            this.SSmJgcpIOD.Visible = false;
        }

        #endregion

        #region ================================== XtraTabControl Registrator ================================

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
                args.ViewInfo.HeaderBorderPainter.DrawObject(new DevExpress.XtraTab.ViewInfo.TabBorderObjectInfoArgs(args.ViewInfo, args.Cache, args.ViewInfo.HeaderInfo.PaintAppearance, args.ViewInfo.HeaderInfo.Bounds));
                BaseTabHeaderViewInfo hvi = args.ViewInfo.HeaderInfo;
                Rectangle r = CalculateHeaderBackgroundBounds(args);
                hvi.PaintAppearance.FillRectangle(args.Cache, r);
            }

            protected override void DrawHeaderRowBackground(TabDrawArgs args, BaseTabRowViewInfo trvi)
            {
                Rectangle r = CalculateHeaderBackgroundBounds(args);
                args.ViewInfo.HeaderRowBorderPainter.DrawObject(new DevExpress.XtraTab.ViewInfo.TabBorderObjectInfoArgs(args.ViewInfo, args.Cache, args.ViewInfo.HeaderInfo.PaintAppearance, r));
            }
        }
        #endregion
        #endregion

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
                return Value.ToString();
            }
        }
    }
}
