// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.Base): the
// System.Windows.Forms.DataGridView that presents a column view. It runs in virtual mode and never
// edits itself: the view gives it the cells' contents and edits them with its in-place editors.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    internal sealed class ViewGrid : DataGridView
    {
        internal enum CellKind { Text, Check, Image }

        private readonly ColumnView m_view;
        private DataGridViewCheckBoxColumn m_selectorColumn;
        private int m_syncing;
        private int m_inEvent;
        private bool m_disposing;
        private bool m_focusedBeforePress;

        public ViewGrid(ColumnView view)
        {
            m_view = view;
            Dock = DockStyle.Fill;
            VirtualMode = true;
            ReadOnly = true;
            EditMode = DataGridViewEditMode.EditProgrammatically;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AllowUserToOrderColumns = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = view.MultiSelectCore;
            RowHeadersWidth = 24;
            RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            StandardTab = false;
        }

        /// <summary>
        /// True while the grid runs one of its own events; the row count and current cell must
        /// not change then, so such changes are run once the event has returned.
        /// </summary>
        public bool IsInEvent => m_inEvent > 0;

        /// <summary>
        /// True while the view changes the grid; the grid's change events are then not the user's.
        /// </summary>
        public bool IsSyncing => m_syncing > 0 || m_disposing || IsDisposed;

        public void RunLater(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(action);
            else if (!IsDisposed)
                action();
        }

        public static CellKind KindOf(DataGridViewColumn column)
        {
            if (column is DataGridViewCheckBoxColumn)
                return CellKind.Check;
            if (column is DataGridViewImageColumn)
                return CellKind.Image;
            return CellKind.Text;
        }

        public int ColumnIndexOf(GridColumn column)
        {
            foreach (DataGridViewColumn gridColumn in Columns)
            {
                if (gridColumn.Tag == column)
                    return gridColumn.Index;
            }
            return -1;
        }

        public void BuildColumns(IList<GridColumn> columns, bool checkBoxSelector)
        {
            m_syncing++;
            try
            {
                RowCount = 0;
                Columns.Clear();
                if (m_view.RowHeightCore > 0)
                    RowTemplate.Height = m_view.RowHeightCore;
                AutoSizeColumnsMode = m_view.AutoWidthCore ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                MultiSelect = m_view.MultiSelectCore;
                m_selectorColumn = null;
                if (checkBoxSelector && m_view.MultiSelectCore)
                {
                    m_selectorColumn = new DataGridViewCheckBoxColumn
                    {
                        HeaderText = string.Empty,
                        Width = 28,
                        MinimumWidth = 28,
                        Resizable = DataGridViewTriState.False,
                        AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                        SortMode = DataGridViewColumnSortMode.NotSortable
                    };
                    Columns.Add(m_selectorColumn);
                }
                var sortOrders = new Dictionary<GridColumn, ColumnSortOrder>();
                foreach (var info in m_view.SortInfo.Effective())
                {
                    if (!sortOrders.ContainsKey(info.Column))
                        sortOrders[info.Column] = info.SortOrder;
                }
                foreach (var column in columns)
                {
                    DataGridViewColumn gridColumn;
                    switch (m_view.GetCellKind(column))
                    {
                        case CellKind.Check:
                            gridColumn = new DataGridViewCheckBoxColumn();
                            break;
                        case CellKind.Image:
                            gridColumn = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
                            gridColumn.DefaultCellStyle.NullValue = null;
                            break;
                        default:
                            gridColumn = new DataGridViewTextBoxColumn();
                            break;
                    }
                    gridColumn.Tag = column;
                    gridColumn.HeaderText = column.OptionsColumn.ShowCaption ? column.GetCaption() : string.Empty;
                    gridColumn.ToolTipText = column.ToolTip;
                    gridColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                    gridColumn.Width = Math.Max(gridColumn.MinimumWidth, column.Width);
                    gridColumn.FillWeight = Math.Max(1, column.Width);
                    gridColumn.Resizable = column.OptionsColumn.FixedWidth ? DataGridViewTriState.False : DataGridViewTriState.True;
                    if (column.OptionsColumn.FixedWidth)
                        gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    ColumnSortOrder order = sortOrders.TryGetValue(column, out var o) ? o : column.SortOrder;
                    if (order != ColumnSortOrder.None)
                    {
                        gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                        gridColumn.HeaderCell.SortGlyphDirection = order == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.Ascending;
                    }
                    else
                    {
                        gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    Columns.Add(gridColumn);
                }
            }
            finally
            {
                m_syncing--;
            }
        }

        public void SetRowCount(int count)
        {
            if (RowCount == count)
                return;
            m_syncing++;
            try
            {
                RowCount = count;
            }
            finally
            {
                m_syncing--;
            }
        }

        public void SetCurrentCell(int rowIndex, GridColumn column)
        {
            if (IsInEvent)
            {
                RunLater(() => SetCurrentCell(rowIndex, column));
                return;
            }
            m_syncing++;
            try
            {
                if (rowIndex < 0 || rowIndex >= RowCount || ColumnCount == 0)
                {
                    if (CurrentCell != null)
                        CurrentCell = null;
                    ClearSelection();
                    return;
                }
                int columnIndex = column == null ? -1 : ColumnIndexOf(column);
                if (columnIndex < 0)
                    columnIndex = CurrentCell != null && CurrentCell.ColumnIndex >= 0 && Columns[CurrentCell.ColumnIndex].Tag != null
                        ? CurrentCell.ColumnIndex : FirstDataColumnIndex();
                if (columnIndex < 0)
                    return;
                if (CurrentCell == null || CurrentCell.RowIndex != rowIndex || CurrentCell.ColumnIndex != columnIndex)
                    CurrentCell = Rows[rowIndex].Cells[columnIndex];
                if (!Rows[rowIndex].Selected)
                {
                    if (!MultiSelect || SelectedRows.Count == 0)
                        Rows[rowIndex].Selected = true;
                }
            }
            catch (InvalidOperationException)
            {
                // The grid refuses to move its current cell in some of its own states; the view
                // keeps its focused row and the grid follows at the next change.
            }
            finally
            {
                m_syncing--;
            }
        }

        public void InvalidateSelector()
        {
            if (m_selectorColumn != null && m_selectorColumn.DataGridView == this)
                InvalidateColumn(m_selectorColumn.Index);
        }

        private int FirstDataColumnIndex()
        {
            foreach (DataGridViewColumn gridColumn in Columns)
            {
                if (gridColumn.Tag is GridColumn)
                    return gridColumn.Index;
            }
            return -1;
        }

        /// <summary>
        /// A point of this grid in the coordinates of its GridControl, which the view's mouse
        /// events and CalcHitInfo use.
        /// </summary>
        public Point ToGridControlPoint(Point point)
        {
            GridControl gridControl = m_view.GridControl;
            if (gridControl == null)
                return point;
            if (IsHandleCreated && gridControl.IsHandleCreated)
                return gridControl.PointToClient(PointToScreen(point));
            for (Control control = this; control != null && control != gridControl; control = control.Parent)
                point.Offset(control.Left, control.Top);
            return point;
        }

        public Point FromGridControlPoint(Point point)
        {
            GridControl gridControl = m_view.GridControl;
            if (gridControl == null)
                return point;
            if (IsHandleCreated && gridControl.IsHandleCreated)
                return PointToClient(gridControl.PointToScreen(point));
            for (Control control = this; control != null && control != gridControl; control = control.Parent)
                point.Offset(-control.Left, -control.Top);
            return point;
        }

        private MouseEventArgs ToGridControlArgs(MouseEventArgs e)
        {
            Point point = ToGridControlPoint(e.Location);
            return new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta);
        }

        #region cells

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            m_inEvent++;
            try
            {
                base.OnCellValueNeeded(e);
                if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.ColumnIndex >= ColumnCount)
                    return;
                DataGridViewColumn gridColumn = Columns[e.ColumnIndex];
                if (gridColumn == m_selectorColumn)
                    e.Value = e.RowIndex < RowCount && Rows[e.RowIndex].Selected;
                else if (gridColumn.Tag is GridColumn column)
                    e.Value = m_view.GetCellDisplayValue(e.RowIndex, column, KindOf(gridColumn));
            }
            finally
            {
                m_inEvent--;
            }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            m_inEvent++;
            try
            {
                base.OnCellFormatting(e);
                if (e.ColumnIndex < 0 || e.RowIndex < 0 || !(Columns[e.ColumnIndex].Tag is GridColumn column))
                    return;
                if (m_view.IsNewItemPromptCell(e.RowIndex, column))
                {
                    e.CellStyle.ForeColor = SystemColors.GrayText;
                    e.CellStyle.SelectionForeColor = SystemColors.GrayText;
                    return;
                }
                int handle = m_view.RowHandleOf(e.RowIndex);
                if (handle >= 0)
                    m_view.StyleCell(handle, column, e);
            }
            finally
            {
                m_inEvent--;
            }
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (!RowHeadersVisible || m_view.RowHandleOf(e.RowIndex) != GridControl.NewItemRowHandle)
                return;
            var header = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, "*", Font, header, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            m_inEvent++;
            try
            {
                base.OnPaint(e);
            }
            finally
            {
                m_inEvent--;
            }
            if (m_view.ListCountChanged)
                RunLater(m_view.CheckListCount);
        }

        #endregion

        #region focus and selection

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            m_inEvent++;
            try
            {
                base.OnCurrentCellChanged(e);
                if (IsSyncing)
                    return;
                DataGridViewCell cell = CurrentCell;
                GridColumn column = cell == null ? null : Columns[cell.ColumnIndex].Tag as GridColumn;
                m_view.OnGridCurrentCellChanged(cell?.RowIndex ?? -1, column);
            }
            finally
            {
                m_inEvent--;
            }
        }

        /// <summary>
        /// With check boxes a row is selected only by ticking it, not when the grid moves its
        /// current cell on its own (new rows, a new window, the view's focused row).
        /// </summary>
        protected override void SetSelectedRowCore(int rowIndex, bool selected)
        {
            if (selected && m_selectorColumn != null && IsSyncing)
                return;
            base.SetSelectedRowCore(rowIndex, selected);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            m_inEvent++;
            try
            {
                base.OnSelectionChanged(e);
                if (!IsSyncing)
                    m_view.OnGridSelectionChanged();
            }
            finally
            {
                m_inEvent--;
            }
        }

        /// <summary>
        /// The grid moves its current cell when it creates its window or gets a binding context;
        /// the view's focused row stays and the grid is set back to it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            m_syncing++;
            try
            {
                base.OnHandleCreated(e);
            }
            finally
            {
                m_syncing--;
            }
            m_view.SyncGridState();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            m_syncing++;
            try
            {
                base.OnBindingContextChanged(e);
            }
            finally
            {
                m_syncing--;
            }
            m_view.SyncGridState();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            m_view.GridControl?.SetFocusedView(m_view);
        }

        #endregion

        #region layout

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            if (m_view.IsEditing)
                RunLater(m_view.PlaceEditor);
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (!IsSyncing && AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None && e.Column.Tag is GridColumn column)
                column.SetWidthCore(e.Column.Width);
            if (m_view.IsEditing)
                RunLater(m_view.PlaceEditor);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (m_view.IsEditing)
                RunLater(m_view.PlaceEditor);
        }

        #endregion

        #region mouse

        /// <summary>
        /// Notes whether the grid had the focus before a press, which the window gives it before
        /// OnMouseDown: a click into the grid only focuses, a click on its focused cell edits.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_LBUTTONDOWN = 0x0201;
            if (m.Msg == WM_LBUTTONDOWN)
                m_focusedBeforePress = Focused;
            base.WndProc(ref m);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo hit = HitTest(e.X, e.Y);
            bool onRow = hit.RowIndex >= 0 && (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader);
            if (!m_view.CloseEditorForMove())
                return;
            if (onRow && m_view.HasPendingNewRow && m_view.RowHandleOf(hit.RowIndex) != GridControl.NewItemRowHandle)
            {
                m_view.CommitPendingNewRow();
                hit = HitTest(e.X, e.Y);
            }

            if (m_selectorColumn != null && e.Button == MouseButtons.Left && hit.ColumnIndex == m_selectorColumn.Index)
            {
                if (hit.Type == DataGridViewHitTestType.ColumnHeader)
                    m_view.ToggleSelectAll();
                else if (hit.Type == DataGridViewHitTestType.Cell)
                    m_view.ToggleRowSelected(hit.RowIndex);
                m_view.RaiseMouseDown(ToGridControlArgs(e));
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                // Only the left button moves the focus; a right click leaves it to the context
                // menu's handler.
                m_view.RaiseMouseDown(ToGridControlArgs(e));
                return;
            }
            bool onFocusedCell = m_focusedBeforePress && hit.Type == DataGridViewHitTestType.Cell && CurrentCell != null
                && CurrentCell.RowIndex == hit.RowIndex && CurrentCell.ColumnIndex == hit.ColumnIndex;
            base.OnMouseDown(e);
            // Ending the edit in another view of the grid may have moved the focus away.
            if (!Focused && CanFocus)
                Focus();
            m_view.RaiseMouseDown(ToGridControlArgs(e));
            if (IsDisposed || hit.Type != DataGridViewHitTestType.Cell || hit.RowIndex < 0)
                return;

            int handle = m_view.RowHandleOf(hit.RowIndex);
            if (handle != GridControl.InvalidRowHandle)
                m_view.OnRowClick(handle, ToGridControlArgs(e));
            if (IsDisposed || m_view.IsEditing)
                return;
            if (e.Clicks != 1 || CurrentCell == null || CurrentCell.RowIndex != hit.RowIndex || CurrentCell.ColumnIndex != hit.ColumnIndex)
                return;
            bool checkCell = hit.ColumnIndex >= 0 && KindOf(Columns[hit.ColumnIndex]) == CellKind.Check;
            if (onFocusedCell || checkCell)
            {
                m_view.ShowEditor();
                if (checkCell)
                    m_view.ToggleCheckEditor();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
                m_view.OnContextMenu(ToGridControlPoint(e.Location));
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            m_view.RaiseDoubleClick(e);
        }

        #endregion

        #region keyboard

        protected override void OnKeyDown(KeyEventArgs e)
        {
            m_view.RaiseKeyDown(e);
            m_view.GridControl?.RaiseGridKeyDown(e);
            if (e.Handled)
                return;
            if (m_view.HasPendingNewRow && !m_view.IsEditing && IsRowMoveKey(e.KeyCode))
                m_view.CommitPendingNewRow();
            if (HandleKey(e.KeyData) || m_view.OnGridKey(e))
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            m_view.RaiseKeyUp(e);
            m_view.GridControl?.RaiseGridKeyUp(e);
            if (!e.Handled)
                base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!m_view.IsEditing && !char.IsControl(e.KeyChar) && m_view.CanEditFocusedCell)
            {
                e.Handled = true;
                m_view.ShowEditorWithChar(e.KeyChar);
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return HandleKey(keyData) || base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Enter, Escape and Tab in the in-place editor close it (Escape without its value). With
        /// no editor, Enter and F2 open it, Escape drops an unfinished new row, and otherwise Enter
        /// and Escape go to the form's accept and cancel buttons rather than moving the grid.
        /// </summary>
        private bool HandleKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            Keys modifiers = keyData & Keys.Modifiers;
            if (m_view.IsEditing)
            {
                switch (key)
                {
                    case Keys.Enter when modifiers == Keys.None:
                        // The grid takes the focus first, so an editor that takes typed text on
                        // leaving (a lookup, say) has done so.
                        Focus();
                        m_view.CloseEditor();
                        // In the new-item row Enter also posts the new row.
                        if (!m_view.IsEditing)
                            m_view.CommitPendingNewRow();
                        return true;
                    case Keys.Escape when modifiers == Keys.None:
                        m_view.HideEditor();
                        return true;
                    case Keys.Tab when modifiers == Keys.None || modifiers == Keys.Shift:
                        Focus();
                        m_view.CloseEditor();
                        return m_view.IsEditing;
                }
                return false;
            }
            switch (key)
            {
                case Keys.Enter when modifiers == Keys.None:
                    if (m_view.CanEditFocusedCell)
                    {
                        m_view.ShowEditor();
                        return true;
                    }
                    return ClickFormButton(FindForm()?.AcceptButton);
                case Keys.F2 when modifiers == Keys.None:
                    m_view.ShowEditor();
                    return true;
                case Keys.Escape when modifiers == Keys.None:
                    if (m_view.HasPendingNewRow)
                    {
                        m_view.CancelPendingNewRow();
                        return true;
                    }
                    return ClickFormButton(FindForm()?.CancelButton);
            }
            return false;
        }

        private static bool ClickFormButton(IButtonControl button)
        {
            if (button == null)
                return true;
            button.PerformClick();
            return true;
        }

        private static bool IsRowMoveKey(Keys key)
        {
            return key == Keys.Up || key == Keys.Down || key == Keys.PageUp || key == Keys.PageDown;
        }

        #endregion

        /// <summary>
        /// The grid clears its selection while it is disposed; that is not the user's.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_disposing = true;
            base.Dispose(disposing);
        }
    }
}
