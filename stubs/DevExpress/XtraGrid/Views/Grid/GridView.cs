// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.Grid): the table view of a
// grid, with its new-item row, master-detail options, context menu and cell drawing events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public class GridView : ColumnView
    {
        public GridView()
        {
        }

        public GridView(GridControl ownerGrid) : this()
        {
            GridControl = ownerGrid;
        }

        public new GridOptionsView OptionsView => (GridOptionsView)base.OptionsView;

        public new GridOptionsSelection OptionsSelection => (GridOptionsSelection)base.OptionsSelection;

        public new GridOptionsBehavior OptionsBehavior => (GridOptionsBehavior)base.OptionsBehavior;

        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();

        /// <summary>
        /// The prompt the empty new-item row shows.
        /// </summary>
        public string NewItemRowText { get; set; } = string.Empty;

        /// <summary>
        /// The height of the detail grid that shows the focused master row's detail rows.
        /// </summary>
        public int DetailHeight { get; set; } = 350;

        public string ChildGridLevelName { get; set; } = string.Empty;

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        public event RowClickEventHandler RowClick;

        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public event GridMenuEventHandler ShowGridMenu;

        protected override ColumnViewOptionsView CreateOptionsView() => new GridOptionsView();

        protected override ColumnViewOptionsSelection CreateOptionsSelection() => new GridOptionsSelection();

        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() => new GridOptionsBehavior();

        internal override NewItemRowPosition NewItemRowPlace =>
            OptionsBehavior.AllowAddRows == DefaultBoolean.False ? NewItemRowPosition.None : OptionsView.NewItemRowPosition;

        internal override string NewItemRowPrompt => NewItemRowText;

        internal override bool CheckBoxSelectorCore => OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect;

        internal override bool AutoWidthCore => OptionsView.ColumnAutoWidth;

        /// <summary>
        /// What is at a point of the GridControl: a row (and its cell) or a column header.
        /// </summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo();
            ViewGrid grid = Grid;
            if (grid == null || !grid.Visible)
                return info;
            Point local = grid.FromGridControlPoint(point);
            if (!grid.ClientRectangle.Contains(local))
                return info;
            DataGridView.HitTestInfo hit = grid.HitTest(local.X, local.Y);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    info.Set(RowHandleOf(hit.RowIndex), hit.ColumnIndex >= 0 && grid.Columns[hit.ColumnIndex].Tag is GridColumn ? GridHitTest.RowCell : GridHitTest.Row);
                    break;
                case DataGridViewHitTestType.RowHeader:
                    info.Set(RowHandleOf(hit.RowIndex), GridHitTest.RowIndicator);
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    info.Set(GridControl.InvalidRowHandle, GridHitTest.Column);
                    break;
                case DataGridViewHitTestType.TopLeftHeader:
                    info.Set(GridControl.InvalidRowHandle, GridHitTest.ColumnPanel);
                    break;
                default:
                    info.Set(GridControl.InvalidRowHandle, GridHitTest.EmptyRow);
                    break;
            }
            return info;
        }

        public GridHitInfo CalcHitInfo(int x, int y)
        {
            return CalcHitInfo(new Point(x, y));
        }

        /// <summary>
        /// Sizes the columns to their contents.
        /// </summary>
        public void BestFitColumns()
        {
            ViewGrid grid = Grid;
            if (grid == null)
                return;
            foreach (DataGridViewColumn gridColumn in grid.Columns)
            {
                if (gridColumn.Tag is GridColumn column && !column.OptionsColumn.FixedWidth)
                    column.SetWidthCore(Math.Max(column.MinWidth, gridColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true)));
            }
            OnColumnLayoutChanged();
        }

        internal override void StyleCell(int rowHandle, GridColumn column, DataGridViewCellFormattingEventArgs e)
        {
            if (CustomDrawCell == null)
                return;
            var args = new RowCellCustomDrawEventArgs(rowHandle, column);
            CustomDrawCell(this, args);
            AppearanceObject appearance = args.Appearance;
            if (!appearance.ForeColor.IsEmpty)
            {
                e.CellStyle.ForeColor = appearance.ForeColor;
                e.CellStyle.SelectionForeColor = appearance.ForeColor;
            }
            if (!appearance.BackColor.IsEmpty)
                e.CellStyle.BackColor = appearance.BackColor;
            if (appearance.Font != null)
                e.CellStyle.Font = appearance.Font;
        }

        internal override void OnRowClick(int rowHandle, MouseEventArgs e)
        {
            RowClick?.Invoke(this, new RowClickEventArgs(e, rowHandle));
        }

        internal override void OnContextMenu(Point point)
        {
            ShowGridMenu?.Invoke(this, new GridMenuEventArgs(point));
            PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(point));
        }
    }

    public class GridOptionsView : ColumnViewOptionsView
    {
        private NewItemRowPosition m_newItemRowPosition = NewItemRowPosition.None;
        private bool m_columnAutoWidth = true;

        /// <summary>
        /// Styling only here: the view has no grouping panel.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;

        public NewItemRowPosition NewItemRowPosition
        {
            get => m_newItemRowPosition;
            set { m_newItemRowPosition = value; OnChanged(); }
        }

        /// <summary>
        /// True: the columns share the view's width by their Width; false: they keep their Width.
        /// </summary>
        public bool ColumnAutoWidth
        {
            get => m_columnAutoWidth;
            set { m_columnAutoWidth = value; OnChanged(); }
        }
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        private GridMultiSelectMode m_multiSelectMode = GridMultiSelectMode.RowSelect;

        /// <summary>
        /// Styling only here.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;

        /// <summary>
        /// CheckBoxRowSelect adds a column of check boxes that select the rows (with MultiSelect).
        /// </summary>
        public GridMultiSelectMode MultiSelectMode
        {
            get => m_multiSelectMode;
            set { m_multiSelectMode = value; OnChanged(); }
        }
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
    }

    /// <summary>
    /// With EnableMasterViewMode and a level in the GridControl's LevelTree, the grid shows the
    /// focused row's detail rows below the view.
    /// </summary>
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;

        /// <summary>
        /// The detail grid shows also when the master row has no detail rows; kept as set.
        /// </summary>
        public bool AllowExpandEmptyDetails { get; set; }
    }

    /// <summary>
    /// Styling only here: the view offers no grouping by the user.
    /// </summary>
    public class GridOptionsCustomization
    {
        public bool AllowGroup { get; set; } = true;
    }

    public class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    /// <summary>
    /// Raised on a right click; Point is in the GridControl's coordinates.
    /// </summary>
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(Point point)
        {
            Point = point;
        }

        public Point Point { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridMenuEventArgs : PopupMenuShowingEventArgs
    {
        public GridMenuEventArgs(Point point) : base(point)
        {
        }
    }

    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
}
