// Stand-in for DevExpress WinForms (commercial, not served): DevExpress.XtraGrid, a GridControl over a WinForms DataGridView
// driven by GridView/GridColumn (row handles = list indexes, focused row, cell values, clicks, the right-click menu,
// master–detail zoom through IRelationList, export to xlsx with EPPlus); only the members part 002 uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using OfficeOpenXml;

namespace DevExpress.XtraGrid
{
    public delegate void ViewChangedEventHandler(object sender, ViewChangedEventArgs e);

    public class ViewChangedEventArgs : EventArgs
    {
    }

    public class ControlNavigator : Control
    {
    }

    public class ViewRepositoryCollection : List<BaseView>
    {
    }

    /// <summary>Shows its <see cref="DefaultView"/> (the main view, or a zoomed detail view) in a DataGridView.</summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        internal readonly DataGridView Grid = new DataGridView();
        private readonly LinkLabel zoomBar = new LinkLabel { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
        private BaseView mainView, shownView;
        private object dataSource;
        private ToolTipController toolTipController;
        private int lockCount;

        public GridControl()
        {
            Grid.Dock = DockStyle.Fill;
            Grid.AutoGenerateColumns = false;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.MultiSelect = false;
            Grid.BorderStyle = BorderStyle.None;
            Controls.Add(Grid);
            Controls.Add(zoomBar);
            zoomBar.LinkClicked += (s, e) => ShowView((shownView as GridView)?.ParentView ?? mainView);
            Grid.CellMouseClick += (s, e) => Shown?.OnCellClick(e, 1);
            Grid.CellMouseDoubleClick += (s, e) => Shown?.OnCellClick(e, 2);
            Grid.MouseDown += (s, e) => Shown?.OnMouseDown(e);
            Grid.MouseUp += (s, e) => Shown?.OnMouseUp(e);
            Grid.CurrentCellChanged += (s, e) => Shown?.OnCurrentCellChanged();
            Grid.CellFormatting += (s, e) => Shown?.OnCellFormatting(e);
            Grid.CellPainting += (s, e) => Shown?.OnCellPainting(e);
            Grid.CellErrorTextNeeded += (s, e) => Shown?.OnCellErrorTextNeeded(e);
            Grid.DataError += (s, e) => e.ThrowException = false;
        }

        private GridView Shown => shownView as GridView;

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (mainView == null) MainView = new GridView();
                ShowView(mainView);
            }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null) value.GridControl = this;
                ShowView(value);
            }
        }

        public BaseView DefaultView => shownView ?? mainView;
        public BaseView FocusedView => DefaultView;
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set
            {
                toolTipController = value;
                value?.Attach(this, Grid);
            }
        }

        public event ViewChangedEventHandler DefaultViewChanged;

        internal bool Locked => lockCount > 0;

        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();

        public void BeginUpdate()
        {
            lockCount++;
        }

        public void EndUpdate()
        {
            if (lockCount > 0 && --lockCount == 0) Shown?.Attach();
        }

        /// <summary>Writes the rows of the shown view, its visible columns and their display texts, to an xlsx file.</summary>
        public void ExportToXlsx(string filePath)
        {
            Shown?.ExportToXlsx(filePath);
        }

        internal void ShowView(BaseView view)
        {
            BaseView old = shownView;
            shownView = view;
            var detail = view as GridView;
            zoomBar.Visible = detail?.ParentView != null;
            zoomBar.Text = "◄  " + detail?.RelationCaption;
            detail?.Attach();
            if (old != null && view != null && old != view) DefaultViewChanged?.Invoke(this, new ViewChangedEventArgs());
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public DefaultBoolean Printable { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>A grid column; it shows as a DataGridView column while its view is shown.</summary>
    public class GridColumn : Component
    {
        private string caption, fieldName;
        private int visibleIndex = -1, width = 75, minWidth = 20;
        private RepositoryItem columnEdit;

        public GridColumn()
        {
            AppearanceHeader.Changed += (s, e) => Update();
        }

        internal GridView View { get; set; }
        internal DataGridViewColumn GridViewColumn { get; set; }

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public string Name { get; set; }
        public int MaxWidth { get; set; }

        public string Caption { get { return caption; } set { caption = value; Update(); } }
        public string FieldName { get { return fieldName; } set { fieldName = value; View?.ColumnsChanged(); } }
        public int Width { get { return width; } set { width = value; Update(); } }
        public int MinWidth { get { return minWidth; } set { minWidth = value; Update(); } }

        /// <summary>The editor settings that decide how the cells show (check box, combo texts, progress bar).</summary>
        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set
            {
                columnEdit = value;
                View?.ColumnsChanged();
            }
        }

        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                visibleIndex = value ? (View == null ? 0 : View.Columns.Max(c => c.visibleIndex) + 1) : -1;
                View?.ColumnsChanged();
            }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                visibleIndex = Math.Max(-1, value);
                View?.ColumnsChanged();
            }
        }

        internal string HeaderText => !OptionsColumn.ShowCaption ? "" : !string.IsNullOrEmpty(caption) ? caption : Regex.Replace(fieldName ?? "", "(?<=[a-z])(?=[A-Z])", " ");

        public override string ToString()
        {
            return string.IsNullOrEmpty(caption) ? fieldName : caption;
        }

        internal DataGridViewColumn CreateGridViewColumn(PropertyDescriptor property)
        {
            Type type = property?.PropertyType;
            bool check = columnEdit is RepositoryItemCheckEdit || type == typeof(bool) || type == typeof(bool?);
            GridViewColumn = check ? new DataGridViewCheckBoxColumn { ThreeState = type == typeof(bool?) } : (DataGridViewColumn)new DataGridViewTextBoxColumn();
            GridViewColumn.DataPropertyName = fieldName;
            GridViewColumn.Name = Name ?? fieldName;
            GridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            Update();
            return GridViewColumn;
        }

        /// <summary>Sets this column's settings on its DataGridView column.</summary>
        internal void Update()
        {
            DataGridViewColumn column = GridViewColumn;
            if (column == null || column.DataGridView == null) return;
            column.HeaderText = HeaderText;
            column.Visible = Visible;
            column.MinimumWidth = Math.Max(2, minWidth);
            column.Width = Math.Max(column.MinimumWidth, width);
            column.FillWeight = Math.Max(1, width);
            bool fixedWidth = !OptionsColumn.AllowSize || OptionsColumn.FixedWidth;
            column.Resizable = fixedWidth ? DataGridViewTriState.False : DataGridViewTriState.True;
            column.AutoSizeMode = fixedWidth || !View.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill;
            column.ReadOnly = !OptionsColumn.AllowEdit || OptionsColumn.ReadOnly;
            column.HeaderCell.Style.Alignment = GridView.CellAlignment(AppearanceHeader, DataGridViewContentAlignment.MiddleLeft);
        }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> columns = new List<GridColumn>();
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public int Count => columns.Count;

        /// <summary>The column of that field name (or, failing that, of that name).</summary>
        public GridColumn this[string fieldName] => columns.FirstOrDefault(c => c.FieldName == fieldName) ?? columns.FirstOrDefault(c => c.Name == fieldName);

        public GridColumn AddVisible(string fieldName, string caption)
        {
            GridColumn column = AddField(fieldName);
            column.Caption = caption;
            column.Visible = true;
            return column;
        }

        public GridColumn AddField(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName, Name = "col" + fieldName };
            Add(column);
            return column;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns) Add(column);
        }

        internal void Add(GridColumn column)
        {
            column.View = view;
            columns.Add(column);
            view.ColumnsChanged();
        }

        public IEnumerator<GridColumn> GetEnumerator() => columns.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => columns.GetEnumerator();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }

    public class BaseView : Component, ISupportInitialize
    {
        private int lockCount, dataLockCount;

        public string Name { get; set; }
        public GridControl GridControl { get; set; }

        internal bool Locked => lockCount > 0 || (GridControl?.Locked ?? false);
        internal bool DataLocked => dataLockCount > 0;

        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();

        public void BeginUpdate()
        {
            lockCount++;
        }

        public void EndUpdate()
        {
            if (lockCount > 0 && --lockCount == 0) Refresh();
        }

        /// <summary>Stops showing data changes (the grid lets go of the data source) until EndDataUpdate.</summary>
        public void BeginDataUpdate()
        {
            if (dataLockCount++ == 0) Refresh();
        }

        public void EndDataUpdate()
        {
            if (dataLockCount > 0 && --dataLockCount == 0) Refresh();
        }

        internal virtual void Refresh()
        {
        }
    }

    public class ColumnView : BaseView
    {
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Menu;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowFixedGroups { get; set; }
        public DefaultBoolean AllowGroupExpandAnimation { get; set; }
        public DefaultBoolean AllowPartialGroups { get; set; }
        public bool AllowPartialRedrawOnScrolling { get; set; } = true;
        public DefaultBoolean AllowPixelScrolling { get; set; }
        public DefaultBoolean AllowSortAnimation { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public CacheRowValuesMode CacheValuesOnRowUpdating { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
        public bool Editable { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool KeepGroupExpandedOnSorting { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool SmartVertScrollBar { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool AllowExpandEmptyDetails { get; set; }
        public bool AllowOnlyOneMasterRowExpanded { get; set; }
        public bool ShowDetailTabs { get; set; } = true;
    }

    public class GridOptionsEditForm
    {
        public DefaultBoolean ShowOnDoubleClick { get; set; }
        public DefaultBoolean ShowOnEnterKey { get; set; }
        public DefaultBoolean ShowOnF2Key { get; set; }
        public DefaultBoolean ShowUpdateCancelPanel { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridOptionsNavigation
    {
        public bool UseOfficePageNavigation { get; set; } = true;
        public bool UseTabKey { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; } = true;
    }

    public class GridOptionsView
    {
        public GridAnimationType AnimationType { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowVerticalLines { get; set; }
    }

    /// <summary>
    /// Rows and columns of a data source shown in the grid control's DataGridView. A row handle is the row's index in
    /// the list. A view made by <see cref="SetMasterRowExpanded"/> shows a row's detail list (IRelationList) once zoomed.
    /// </summary>
    public class GridView : ColumnView
    {
        internal const int InvalidRowHandle = int.MinValue;

        private readonly Dictionary<int, GridView> details = new Dictionary<int, GridView>();
        private readonly int masterRowHandle;
        private IList detailList;
        private int focusedRowHandle;
        private GridColumn focusedColumn;
        private bool attaching;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        private GridView(GridView parent, int rowHandle, string caption) : this()
        {
            ParentView = parent;
            masterRowHandle = rowHandle;
            RelationCaption = caption;
            GridControl = parent.GridControl;
            OptionsBehavior.Editable = parent.OptionsBehavior.Editable;
        }

        internal GridView ParentView { get; }
        internal string RelationCaption { get; }

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridColumnCollection Columns { get; }
        public BorderStyles BorderStyle { get; set; }
        public int ColumnPanelRowHeight { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int RowHeight { get; set; }
        public Padding UserCellPadding { get; set; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomMasterRowEventHandler MasterRowExpanded;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellClickEventHandler RowCellClick;
        public event RowClickEventHandler RowClick;

        private object Source => ParentView != null ? detailList : GridControl?.DataSource;
        private IList List => Source == null ? null : ListBindingHelper.GetList(Source) as IList;
        private DataGridView Grid => GridControl != null && GridControl.DefaultView == this ? GridControl.Grid : null;

        public int RowCount => List?.Count ?? 0;

        public int FocusedRowHandle
        {
            get { return RowCount == 0 ? InvalidRowHandle : focusedRowHandle >= 0 && focusedRowHandle < RowCount ? focusedRowHandle : 0; }
            set
            {
                focusedRowHandle = value;
                ShowFocus();
            }
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn ?? VisibleColumns.FirstOrDefault(); }
            set
            {
                focusedColumn = value;
                ShowFocus();
            }
        }

        public int TopRowIndex
        {
            get { return Math.Max(0, Grid?.FirstDisplayedScrollingRowIndex ?? 0); }
            set
            {
                DataGridView grid = Grid;
                if (grid != null && value >= 0 && value < grid.Rows.Count)
                {
                    try { grid.FirstDisplayedScrollingRowIndex = value; }
                    catch (InvalidOperationException) { }
                }
            }
        }

        public bool IsZoomedView => ParentView != null && GridControl?.DefaultView == this;

        private IEnumerable<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        public object GetRow(int rowHandle)
        {
            IList list = List;
            return list != null && rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null;
        }

        public object GetFocusedRow() => GetRow(FocusedRowHandle);

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            object row = GetRow(rowHandle);
            PropertyDescriptor property = row == null || column == null ? null : Property(column.FieldName);
            return property?.GetValue(row);
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            DataGridView grid = GridControl?.Grid;
            if (grid == null) return new GridHitInfo(InvalidRowHandle, null, DataGridViewHitTestType.None);
            DataGridView.HitTestInfo hit = grid.HitTest(point.X - grid.Left, point.Y - grid.Top);
            return new GridHitInfo(hit.RowIndex >= 0 ? hit.RowIndex : InvalidRowHandle, ColumnAt(hit.ColumnIndex), hit.Type);
        }

        public void BestFitColumns()
        {
            Grid?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>Opens the detail of a master row: a view over the row's detail list; then MasterRowExpanded.</summary>
        public void SetMasterRowExpanded(int rowHandle, bool expanded)
        {
            IRelationList relations = Source as IRelationList ?? List as IRelationList;
            if (!expanded)
            {
                GridView detail;
                if (details.TryGetValue(rowHandle, out detail) && detail.IsZoomedView) GridControl.ShowView(this);
                details.Remove(rowHandle);
                return;
            }
            if (relations == null || relations.RelationCount == 0 || rowHandle < 0 || rowHandle >= RowCount || details.ContainsKey(rowHandle)) return;
            if (relations.IsMasterRowEmpty(rowHandle, 0) && !OptionsDetail.AllowExpandEmptyDetails) return;
            if (OptionsDetail.AllowOnlyOneMasterRowExpanded) details.Clear();
            string caption = (relations as IRelationListEx)?.GetRelationDisplayName(rowHandle, 0) ?? relations.GetRelationName(rowHandle, 0);
            details[rowHandle] = new GridView(this, rowHandle, caption) { detailList = relations.GetDetailList(rowHandle, 0) };
            MasterRowExpanded?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, 0));
        }

        public BaseView GetDetailView(int rowHandle, int relationIndex)
        {
            GridView detail;
            return relationIndex == 0 && details.TryGetValue(rowHandle, out detail) ? detail : null;
        }

        /// <summary>Shows this detail view in place of its master.</summary>
        public void ZoomView()
        {
            if (ParentView != null) GridControl?.ShowView(this);
        }

        public void CollapseAllDetails()
        {
            details.Clear();
            if ((GridControl?.DefaultView as GridView)?.ParentView == this) GridControl.ShowView(this);
        }

        internal override void Refresh()
        {
            Attach();
        }

        internal void ColumnsChanged()
        {
            if (!attaching) Attach();
        }

        /// <summary>Builds the DataGridView's columns and look from this view and binds it to the data, when this view is the one shown.</summary>
        internal void Attach()
        {
            DataGridView grid = Grid;
            if (grid == null || Locked) return;
            attaching = true;
            try
            {
                int focused = focusedRowHandle, top = TopRowIndex;
                if (ParentView != null)
                {
                    IRelationList relations = ParentView.Source as IRelationList ?? ParentView.List as IRelationList;
                    detailList = relations?.GetDetailList(masterRowHandle, 0);
                }
                grid.DataSource = null;
                grid.Columns.Clear();
                if (Source == null) return;
                if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns) PopulateColumns();
                ApplyLook(grid);
                foreach (GridColumn column in Columns) grid.Columns.Add(column.CreateGridViewColumn(Property(column.FieldName)));
                foreach (GridColumn column in Columns) column.Update();
                int index = 0;
                foreach (GridColumn column in VisibleColumns) column.GridViewColumn.DisplayIndex = index++;
                if (DataLocked) return;
                grid.DataSource = Source;
                focusedRowHandle = focused;
                ShowFocus();
                TopRowIndex = top;
            }
            finally
            {
                attaching = false;
            }
        }

        private PropertyDescriptor Property(string fieldName)
        {
            return fieldName == null || Source == null ? null : ListBindingHelper.GetListItemProperties(Source).Find(fieldName, false);
        }

        private void PopulateColumns()
        {
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(Source))
            {
                if (typeof(IList).IsAssignableFrom(property.PropertyType)) continue;  // lists are details, not columns
                Columns.AddVisible(property.Name, null);
            }
        }

        private void ApplyLook(DataGridView grid)
        {
            grid.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            grid.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            grid.BorderStyle = BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            bool horizontal = OptionsView.ShowHorizontalLines != DefaultBoolean.False, vertical = OptionsView.ShowVerticalLines != DefaultBoolean.False;
            grid.CellBorderStyle = horizontal && vertical ? DataGridViewCellBorderStyle.Single : horizontal ? DataGridViewCellBorderStyle.SingleHorizontal
                : vertical ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            grid.RowTemplate.Height = RowHeight > 0 ? RowHeight : grid.Font.Height + 9;
            grid.ColumnHeadersHeightSizeMode = ColumnPanelRowHeight > 0 ? DataGridViewColumnHeadersHeightSizeMode.DisableResizing : DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            if (ColumnPanelRowHeight > 0) grid.ColumnHeadersHeight = ColumnPanelRowHeight;
            grid.BackgroundColor = Appearance.Empty.BackColor.IsEmpty ? SystemColors.Window : Appearance.Empty.BackColor;

            var row = CellStyle(Appearance.Row, new DataGridViewCellStyle
            {
                BackColor = SystemColors.Window, ForeColor = SystemColors.ControlText, Font = grid.Font, Alignment = DataGridViewContentAlignment.MiddleLeft,
                SelectionBackColor = SystemColors.Highlight, SelectionForeColor = SystemColors.HighlightText, WrapMode = DataGridViewTriState.False, Padding = UserCellPadding
            });
            if (!OptionsSelection.EnableAppearanceFocusedRow)
            {
                row.SelectionBackColor = row.BackColor;
                row.SelectionForeColor = row.ForeColor;
            }
            grid.DefaultCellStyle = row;
            grid.RowsDefaultCellStyle = OptionsView.EnableAppearanceEvenRow ? CellStyle(Appearance.EvenRow, new DataGridViewCellStyle()) : new DataGridViewCellStyle();
            grid.AlternatingRowsDefaultCellStyle = OptionsView.EnableAppearanceOddRow ? CellStyle(Appearance.OddRow, new DataGridViewCellStyle()) : new DataGridViewCellStyle();
            if (!OptionsSelection.EnableAppearanceFocusedRow)
            {
                foreach (DataGridViewCellStyle style in new[] { grid.RowsDefaultCellStyle, grid.AlternatingRowsDefaultCellStyle })
                {
                    if (!style.BackColor.IsEmpty) style.SelectionBackColor = style.BackColor;
                    if (!style.ForeColor.IsEmpty) style.SelectionForeColor = style.ForeColor;
                }
            }
            AppearanceObject header = Appearance.HeaderPanel;
            grid.EnableHeadersVisualStyles = header.BackColor.IsEmpty && header.ForeColor.IsEmpty;
            grid.ColumnHeadersDefaultCellStyle = CellStyle(header, new DataGridViewCellStyle
            {
                BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText, Font = grid.Font, Alignment = DataGridViewContentAlignment.MiddleLeft,
                SelectionBackColor = SystemColors.Highlight, SelectionForeColor = SystemColors.HighlightText, WrapMode = DataGridViewTriState.True
            });
        }

        private static DataGridViewCellStyle CellStyle(AppearanceObject appearance, DataGridViewCellStyle style)
        {
            if (!appearance.BackColor.IsEmpty) style.BackColor = appearance.BackColor;
            if (!appearance.ForeColor.IsEmpty) style.ForeColor = appearance.ForeColor;
            if (appearance.Font != null) style.Font = appearance.Font;
            if (appearance.TextOptions.HAlignment != HorzAlignment.Default) style.Alignment = CellAlignment(appearance, style.Alignment);
            return style;
        }

        internal static DataGridViewContentAlignment CellAlignment(AppearanceObject appearance, DataGridViewContentAlignment current)
        {
            switch (appearance.TextOptions.HAlignment)
            {
                case HorzAlignment.Near: return DataGridViewContentAlignment.MiddleLeft;
                case HorzAlignment.Center: return DataGridViewContentAlignment.MiddleCenter;
                case HorzAlignment.Far: return DataGridViewContentAlignment.MiddleRight;
                default: return current;
            }
        }

        private GridColumn ColumnAt(int columnIndex)
        {
            DataGridView grid = GridControl?.Grid;
            return grid != null && columnIndex >= 0 && columnIndex < grid.Columns.Count ? Columns.FirstOrDefault(c => c.GridViewColumn == grid.Columns[columnIndex]) : null;
        }

        private void ShowFocus()
        {
            DataGridView grid = Grid;
            int row = FocusedRowHandle;
            GridColumn column = FocusedColumn;
            if (grid == null || grid.DataSource == null || row < 0 || row >= grid.Rows.Count || column?.GridViewColumn == null || !column.Visible) return;
            try
            {
                grid.CurrentCell = grid.Rows[row].Cells[column.GridViewColumn.Index];
            }
            catch (InvalidOperationException) { }
        }

        internal void OnCurrentCellChanged()
        {
            DataGridViewCell cell = GridControl.Grid.CurrentCell;
            if (attaching || cell == null) return;
            focusedRowHandle = cell.RowIndex;
            focusedColumn = ColumnAt(cell.ColumnIndex) ?? focusedColumn;
        }

        /// <summary>The editor settings of a cell: the column's, as CustomRowCellEdit handlers change them.</summary>
        private RepositoryItem CellEditor(int rowHandle, GridColumn column, object value)
        {
            if (CustomRowCellEdit == null) return column.ColumnEdit;
            var e = new CustomRowCellEditEventArgs(rowHandle, column, value, column.ColumnEdit);
            CustomRowCellEdit(this, e);
            return e.RepositoryItem;
        }

        internal string GetDisplayText(int rowHandle, GridColumn column, object value)
        {
            RepositoryItem editor = CellEditor(rowHandle, column, value);
            string text = (editor as RepositoryItemImageComboBox)?.Items.GetDescription(value)
                ?? column.DisplayFormat.Format(value) ?? (editor as RepositoryItemTextEdit)?.DisplayFormat.Format(value) ?? Convert.ToString(value);
            return editor != null ? editor.GetDisplayText(value, text) : text;
        }

        internal void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column == null || e.RowIndex < 0 || column.GridViewColumn is DataGridViewCheckBoxColumn) return;
            e.Value = GetDisplayText(e.RowIndex, column, e.Value);
            e.FormattingApplied = true;
            AppearanceObject cell = column.AppearanceCell;
            e.CellStyle.Alignment = CellAlignment(cell, e.CellStyle.Alignment);
            if (cell.Font != null) e.CellStyle.Font = cell.Font;
            if (!cell.ForeColor.IsEmpty) e.CellStyle.ForeColor = cell.ForeColor;
            if (!cell.BackColor.IsEmpty) e.CellStyle.BackColor = cell.BackColor;
        }

        /// <summary>Draws the cells whose editor is a progress bar.</summary>
        internal void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column == null || e.RowIndex < 0) return;
            object value = GetRowCellValue(e.RowIndex, column);
            RepositoryItem editor = CellEditor(e.RowIndex, column, value);
            var bar = editor as RepositoryItemBaseProgressBar;
            if (bar == null) return;
            e.PaintBackground(e.CellBounds, true);
            Rectangle box = Rectangle.Inflate(e.CellBounds, -3, -3);
            Color color = bar.StartColor.IsEmpty ? Color.FromArgb(47, 204, 113) : bar.StartColor;
            var progress = bar as RepositoryItemProgressBar;
            if (progress != null)
            {
                double number;
                double.TryParse(Convert.ToString(value), out number);
                double part = Math.Max(0, Math.Min(1, (number - progress.Minimum) / Math.Max(1, progress.Maximum - progress.Minimum)));
                using (var brush = new SolidBrush(color)) e.Graphics.FillRectangle(brush, box.X, box.Y, (int)(box.Width * part), box.Height);
                if (progress.ShowTitle)
                {
                    string text = progress.GetDisplayText(value, progress.PercentView ? (int)Math.Round(part * 100) + "%" : Convert.ToString(value));
                    TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, box, e.CellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
            else
            {
                using (var brush = new HatchBrush(HatchStyle.WideUpwardDiagonal, color, Color.Transparent)) e.Graphics.FillRectangle(brush, box);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
            e.Handled = true;
        }

        internal void OnCellErrorTextNeeded(DataGridViewCellErrorTextNeededEventArgs e)
        {
            var row = GetRow(e.RowIndex) as IDXDataErrorInfo;
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (row == null || column == null) return;
            var info = new ErrorInfo();
            row.GetPropertyError(column.FieldName, info);
            e.ErrorText = info.ErrorText;
        }

        internal void OnCellClick(DataGridViewCellMouseEventArgs e, int clicks)
        {
            if (e.RowIndex < 0) return;
            DataGridView grid = GridControl.Grid;
            Rectangle cell = grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            Point point = new Point(grid.Left + cell.X + e.X, grid.Top + cell.Y + e.Y);
            GridColumn column = ColumnAt(e.ColumnIndex);
            bool handled = false;
            if (column != null)
            {
                var cellArgs = new RowCellClickEventArgs(e.Button, clicks, point.X, point.Y, e.RowIndex, column, GetRowCellValue(e.RowIndex, column));
                RowCellClick?.Invoke(this, cellArgs);
                handled = cellArgs.Handled;
            }
            RowClick?.Invoke(this, new RowClickEventArgs(e.Button, clicks, point.X, point.Y, e.RowIndex) { Handled = handled });
        }

        internal void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            DataGridView.HitTestInfo hit = GridControl.Grid.HitTest(e.X, e.Y);
            if (hit.RowIndex < 0) return;
            focusedRowHandle = hit.RowIndex;
            focusedColumn = ColumnAt(hit.ColumnIndex) ?? focusedColumn;
            ShowFocus();
        }

        /// <summary>A right click raises PopupMenuShowing with an empty menu (type Column on the headers, User elsewhere) and shows what the handlers put in it.</summary>
        internal void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            DataGridView grid = GridControl.Grid;
            GridHitInfo hit = CalcHitInfo(new Point(grid.Left + e.X, grid.Top + e.Y));
            var menu = new GridViewMenu();
            var args = new PopupMenuShowingEventArgs(hit.InColumnPanel ? GridMenuType.Column : GridMenuType.User, hit, menu);
            PopupMenuShowing?.Invoke(this, args);
            menu.Show(grid, e.Location);
        }

        /// <summary>Writes the visible columns' captions and the rows' values (display texts where an editor or format applies) to an xlsx file.</summary>
        internal void ExportToXlsx(string filePath)
        {
            List<GridColumn> columns = VisibleColumns.ToList();
            using (var package = new ExcelPackage())
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Sheet");
                for (int c = 0; c < columns.Count; c++)
                {
                    sheet.Cells[1, c + 1].Value = columns[c].HeaderText;
                    sheet.Cells[1, c + 1].Style.Font.Bold = true;
                }
                for (int r = 0; r < RowCount; r++)
                {
                    for (int c = 0; c < columns.Count; c++)
                    {
                        object value = GetRowCellValue(r, columns[c]);
                        bool plain = (value is ValueType && !(value is Enum) && !(value is DateTime) && !(value is TimeSpan)) || value is string;
                        sheet.Cells[r + 2, c + 1].Value = plain && CellEditor(r, columns[c], value) == null && columns[c].DisplayFormat.Format(value) == null
                            ? value : GetDisplayText(r, columns[c], value);
                    }
                }
                package.SaveAs(new FileInfo(filePath));
            }
        }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(GridMenuType menuType, GridHitInfo hitInfo, GridViewMenu menu)
        {
            MenuType = menuType;
            HitInfo = hitInfo;
            Menu = menu;
        }

        public GridMenuType MenuType { get; }
        public GridHitInfo HitInfo { get; }
        public GridViewMenu Menu { get; }
    }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        internal CustomRowCellEditEventArgs(int rowHandle, GridColumn column, object cellValue, RepositoryItem repositoryItem)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            RepositoryItem = repositoryItem;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    /// <summary>Arguments of the custom header drawing; the stand-in draws headers itself and does not raise it.</summary>
    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public Rectangle Bounds { get; }
        public Utils.Drawing.GraphicsCache Cache { get; }
        public bool Handled { get; set; }
        public Drawing.GridColumnInfoArgs Info { get; } = new Drawing.GridColumnInfoArgs();
        public Drawing.HeaderObjectPainter Painter { get; } = new Drawing.HeaderObjectPainter();
    }

    public class RowClickEventArgs : MouseEventArgs
    {
        internal RowClickEventArgs(MouseButtons button, int clicks, int x, int y, int rowHandle) : base(button, clicks, x, y, 0)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
        public bool Handled { get; set; }
    }

    public class RowCellClickEventArgs : MouseEventArgs
    {
        internal RowCellClickEventArgs(MouseButtons button, int clicks, int x, int y, int rowHandle, GridColumn column, object cellValue) : base(button, clicks, x, y, 0)
        {
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public bool Handled { get; set; }
    }

    public class CustomMasterRowEventArgs : EventArgs
    {
        internal CustomMasterRowEventArgs(int rowHandle, int relationIndex)
        {
            RowHandle = rowHandle;
            RelationIndex = relationIndex;
        }

        public int RowHandle { get; }
        public int RelationIndex { get; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        internal GridHitInfo(int rowHandle, GridColumn column, DataGridViewHitTestType type)
        {
            RowHandle = rowHandle;
            Column = column;
            InRowCell = type == DataGridViewHitTestType.Cell && rowHandle >= 0;
            InDataRow = rowHandle >= 0 && (type == DataGridViewHitTestType.Cell || type == DataGridViewHitTestType.RowHeader);
            InColumnPanel = type == DataGridViewHitTestType.ColumnHeader || type == DataGridViewHitTestType.TopLeftHeader;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public bool InRowCell { get; }
        public bool InDataRow { get; }
        internal bool InColumnPanel { get; }
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgs : Utils.Drawing.ObjectInfoArgs
    {
        public string Caption { get; set; }
        public List<Utils.Drawing.DrawElementInfo> InnerElements { get; } = new List<Utils.Drawing.DrawElementInfo>();
    }

    public class HeaderObjectPainter : Utils.Drawing.ObjectPainter
    {
        public void DrawCaption(Utils.Drawing.ObjectInfoArgs info, string caption, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            info.Cache?.Graphics.DrawString(caption, font, brush, bounds, format);
        }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewMenu : Utils.Menu.DXPopupMenu
    {
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    internal class LayoutNamespace { }
}

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    internal class LayoutViewInfoNamespace { }
}

namespace DevExpress.XtraGrid.Views.Tile
{
    internal class TileNamespace { }
}
