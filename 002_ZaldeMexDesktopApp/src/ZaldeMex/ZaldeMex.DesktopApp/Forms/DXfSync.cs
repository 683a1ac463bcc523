/*
 * Mirrors the application-wide sync manager's state in a DevExpress form. The constructor
 * subscribes to the manager's progress, init, sync and cancel events, and most control changes go
 * through SafeInvoke, so handlers can run on whichever thread raises them. Each progress snapshot
 * is copied into the form's own ProgressInfo. Its Items and Warnings lists are bound through
 * BindingSources to two grids, and the progress column uses a progress-bar editor. The start and
 * stop buttons hand control back to the manager. A timer that the sync events start and stop
 * refreshes the elapsed-duration label while a sync runs.
 */
using DevExpress.Data;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ZaldeMex.DesktopApp.Classes;
using static ZaldeMex.DesktopApp.Classes.Importer;
using ZaldeMex.DesktopApp.Helpers;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevLib = DevExpress.Utils;

namespace ZaldeMex.DesktopApp.Forms
{
    public partial class DXfSync : XtraForm
    {
        #region VARIABLES

        /// <summary>
        /// Holds the grid's top visible row, captured before DoProgressChange rebuilds the item
        /// list, so the scroll position can be restored afterwards.
        /// </summary>
        private int _gridRowIndex;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// DoProgressChange overwrites this object's fields and items in place rather than
        /// replacing it, so the BindingSources created in the constructor keep pointing at the same
        /// lists.
        /// </summary>
        public ProgressInfo Info { get; set; }
        protected override FormShowMode ShowMode => FormShowMode.AfterInitialization;

        #endregion

        #region CONSTRUCTOR

        public DXfSync()
        {
            InitializeComponent();

            // Handlers are attached only when a sync manager exists. Each lambda captures this
            // form, so the manager keeps calling into it for as long as it raises these events.
            if (Helpers.AppHelper.Application.SyncManager != null)
            {
                Helpers.AppHelper.Application.SyncManager.OnProgressChange += SyncManager_OnProgressChange;
                // OnBeforeInit and OnBeforeSync both switch the header to the progress panel and
                // the footer to the stop button. Only OnBeforeSync also starts countTimer.
                Helpers.AppHelper.Application.SyncManager.OnBeforeInit += (sm, ev) =>
                {
                    // Header
                    this.panelNextSync.SafeInvoke(p => p.Visible = false);
                    this.panelProgress.SafeInvoke(p => p.Visible = true);

                    // Footer
                    this.btnStartSync.SafeInvoke(b => b.Visible = false);
                    this.btnStopSync.SafeInvoke(b => b.Visible = true);
                };
                Helpers.AppHelper.Application.SyncManager.OnCompleteInit += (sm, ev) =>
                {
                    // Header
                    this.panelNextSync.SafeInvoke(p => p.Visible = true);
                    this.panelProgress.SafeInvoke(p => p.Visible = false);

                    // Footer
                    this.btnStopSync.SafeInvoke(b => b.Visible = false);
                    this.btnStartSync.SafeInvoke(b => b.Visible = true);
                };
                Helpers.AppHelper.Application.SyncManager.OnBeforeSync += (sm, ev) =>
                {
                    this.SafeInvoke(f => f.countTimer.Start());

                    // Header
                    this.panelNextSync.SafeInvoke(p => p.Visible = false);
                    this.panelProgress.SafeInvoke(p => p.Visible = true);

                    // Footer
                    this.btnStartSync.SafeInvoke(b => b.Visible = false);
                    this.btnStopSync.SafeInvoke(b => b.Visible = true);
                };
                // Stops the duration timer and hides the wait image shown by the stop button or
                // OnCancelInit. It then recomputes the next-sync time as now plus
                // Consts.SyncInterval milliseconds; for example, an interval of 600000 with a sync
                // ending at 14:05 shows 14:15.
                Helpers.AppHelper.Application.SyncManager.OnCompleteSync += (sm, ev) =>
                {
                    this.SafeInvoke(f => f.countTimer.Stop());
                    this.imgWait.SafeInvoke(i => i.Visible = false);

                    // Header
                    this.panelProgress.SafeInvoke(p => p.Visible = false);
                    this.panelNextSync.SafeInvoke(p => p.Visible = true);

                    // Footer
                    this.btnStopSync.SafeInvoke(b => b.Visible = false);
                    this.btnStartSync.SafeInvoke(b => b.Visible = true);
                    this.lblNextSyncValue.SafeInvoke(l => l.Text = DateTime.Now.AddMilliseconds(Consts.SyncInterval).ToString("dd/MM/yyyy, HH:mm"));
                };
                // Clears only the item list, which empties the bound grid. The header start and
                // end labels keep their last values.
                Helpers.AppHelper.Application.SyncManager.OnCancelSync += (sm, ev) =>
                {
                    Info.ClearItems();
                };
                Helpers.AppHelper.Application.SyncManager.OnCancelInit += OnCancelInit;
            }

            // The BindingSource wraps Info.Items, so later Clear and Add calls on that list reach
            // the grid through the binding.
            Info = new ProgressInfo();
            var bsSyncedEntities = new BindingSource();
            bsSyncedEntities.DataSource = Info.Items;
            gridSyncedEntities.SafeInvoke(gridSyncedEntities => gridSyncedEntities.DataSource = bsSyncedEntities);

            var ritem = new RepositoryItemProgressBar();
            ritem.Minimum = 0;
            ritem.Maximum = 100;
            ritem.LookAndFeel.UseDefaultLookAndFeel = false;
            ritem.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            ritem.StartColor = Color.FromArgb(255, 47, 204, 113);
            ritem.EndColor = Color.FromArgb(255, 47, 204, 113);
            ritem.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            ritem.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            ritem.ShowTitle = true;
            ritem.PercentView = true;
            // Looks up the designer column named cProgressBar and gives it the 0–100 percent-view
            // editor, so each row's value renders as a green bar. The lookup needs a column with
            // exactly that name.
            this.SafeInvoke(f => gViewSyncedEntities.Columns.Where(x => x.Name == "cProgressBar").FirstOrDefault().ColumnEdit = ritem);
            this.SafeInvoke(f => gViewSyncedEntities.UserCellPadding = new Padding(4));
            this.SafeInvoke(f => gViewSyncedEntities.Columns.Where(x => x.Name == "cProgressBar").FirstOrDefault().AppearanceCell.TextOptions.HAlignment = DevLib.HorzAlignment.Center);
            this.SafeInvoke(f => gViewSyncedEntities.Columns.Where(x => x.Name == "cProgressBar").FirstOrDefault().AppearanceCell.Options.UseTextOptions = true);
            this.SafeInvoke(f => gViewSyncedEntities.Columns.Where(x => x.Name == "cProgressBar").FirstOrDefault().AppearanceCell.Options.UseFont = true);

            // WARNINGS GRID
            var bsWarnings = new BindingSource();
            bsWarnings.DataSource = Info.Warnings;
            this.gridSyncWarnings.SafeInvoke(x => x.DataSource = bsWarnings);

            // HEADER
            this.lblHeaderStartValue.SafeInvoke(l => l.Text = Info.Percentage > 0 ? Info.Start.ToString("HH:mm:ss") : "-");
            this.lblHeaderEndValue.SafeInvoke(l => l.Text = !Info.End.HasValue ? "-" : Info.End.Value.ToString("HH:mm:ss"));
            this.lblNextSyncValue.SafeInvoke(l => l.Text = DateTime.Now.AddMilliseconds(Consts.SyncInterval).ToString("dd/MM/yyyy, HH:mm"));
            this.lblDurationValue.SafeInvoke(l => l.Text = "");
            this.prgbSyncing.Visible = false;

            // FOOTER
            if (Helpers.AppHelper.Application.SyncManager.IsSyncing && Helpers.AppHelper.Application.SyncManager.LatestSyncingProgressInfo != null)
            {
                var progressInfo = Helpers.AppHelper.Application.SyncManager.LatestSyncingProgressInfo;
                SyncManager_OnProgressChange(null, new SyncManager.SyncManagerEventArgs() { ProgressInfo = progressInfo });

                // Start
                this.panelNextSync.SafeInvoke(p => p.Visible = false);
                this.panelProgress.SafeInvoke(p => p.Visible = true);

                // Footer
                this.btnStartSync.SafeInvoke(b => b.Visible = false);
                this.btnStopSync.SafeInvoke(b => b.Visible = true);
            }
        }

        #endregion

        #region SUPPLEMENTAL EVENTS

        /// <summary>
        /// Shows the wait image in place of the stop button while the manager cancels
        /// initialisation. OnCompleteSync hides it again.
        /// </summary>
        private void OnCancelInit(SyncManager sender, EventArgs e)
        {
            this.SafeInvoke(f => f.btnStopSync.Visible = false);
            this.SafeInvoke(f => f.imgWait.Visible = true);
        }

        private void SyncManager_OnProgressChange(object sender, SyncManager.SyncManagerEventArgs e)
        {
            this.DoProgressChange(e);
        }

        /// <summary>
        /// Copies the snapshot's times and percentage, then rebuilds Items by clearing it and
        /// adding each snapshot item in its own SafeInvoke call. Finally it restores the top row
        /// saved first, so the rebuilt grid does not jump back to the first row.
        /// </summary>
        private void DoProgressChange(SyncManager.SyncManagerEventArgs e)
        {
            #region GRID

            // Refresh data
            this.SafeInvoke(f => this._gridRowIndex = this.gViewSyncedEntities.TopRowIndex);
            this.SafeInvoke(f => this.Info.End = e.ProgressInfo.End);
            this.SafeInvoke(f => this.Info.Percentage = e.ProgressInfo.Percentage);
            this.SafeInvoke(f => this.Info.Start = e.ProgressInfo.Start);
            this.SafeInvoke(f =>
            {
                this.Info.Items.Clear();
            });

            foreach (var item in e.ProgressInfo.Items)
            {
                this.SafeInvoke(f =>
                {
                    this.Info.Items.Add(item);
                });
            }
            this.SafeInvoke(f => this.gViewSyncedEntities.TopRowIndex = this._gridRowIndex);

            #endregion

            #region HEADER

            // Uses the Start and End values copied just above, so the labels match the newest
            // snapshot.
            this.lblHeaderStartValue.SafeInvoke(l => l.Text = this.Info.Start.ToString("HH:mm:ss"));
            this.lblHeaderEndValue.SafeInvoke(l => l.Text = !this.Info.End.HasValue ? "-" : this.Info.End.Value.ToString("HH:mm:ss"));

            #endregion
        }

        private void FrmSyncStatus_Load(object sender, EventArgs e)
        {
            this.imgWait.Visible = false;
        }

        /// <summary>
        /// Hides the stop button and shows the wait image. DoEvents lets those changes paint before
        /// CancelSync runs on this thread. The wait image stays visible until OnCompleteSync hides
        /// it.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            Logging.Ping("ButtonStopSync", "");
            this.SafeInvoke(f => f.btnStopSync.Visible = false);
            this.SafeInvoke(f => f.imgWait.Visible = true);
            Application.DoEvents();
            Helpers.AppHelper.Application.SyncManager.CancelSync();
        }

        /// <summary>
        /// The flag is set before SyncData is called, so the manager sees it on the run this click
        /// starts.
        /// </summary>
        private void btnStartSync_Click(object sender, EventArgs e)
        {
            Logging.Ping("ButtonStartSync", "");
            Helpers.AppHelper.Application.SyncManager.ForceSyncOneTime = true;
            Helpers.AppHelper.Application.SyncManager.SyncData();
        }

        /// <summary>
        /// Replaces default header drawing: it paints the appearance background, then each visible
        /// inner element, then the caption. Setting Handled stops the grid from drawing the header
        /// a second time over this.
        /// </summary>
        private void gViewSyncedEntities_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            e.Appearance.DrawBackground(e.Cache, e.Bounds);
            foreach (DrawElementInfo info in e.Info.InnerElements)
            {
                if (info.Visible)
                {
                    ObjectPainter.DrawObject(e.Cache, info.ElementPainter, info.ElementInfo);
                }
            }
            e.Painter.DrawCaption(e.Info, e.Info.Caption, e.Appearance.Font, e.Appearance.GetForeBrush(e.Cache), e.Bounds, e.Appearance.GetStringFormat());
            e.Handled = true;
        }

        private void countTimer_Tick(object sender, EventArgs e)
        {
            // Elapsed time since Info.Start in days.hours:minutes:seconds. The backslashes escape
            // the separators, as custom TimeSpan formats require. For example, 1 h 2 min 5 s shows
            // 00.01:02:05.
            this.lblDurationValue.SafeInvoke(l => l.Text = (DateTime.Now.Subtract(this.Info.Start).ToString("dd\\.hh\\:mm\\:ss")));
        }
        #endregion
    }
}
