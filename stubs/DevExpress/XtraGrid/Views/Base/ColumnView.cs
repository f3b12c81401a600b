// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.Base): a view that shows
// its rows in columns, over a System.Windows.Forms.DataGridView in virtual mode; cells are edited
// by in-place editors made from the columns' repository items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Rows come from the bound list (an IList, a BindingSource, a DataTable's view ...); fields are
    /// read and written through the rows' property descriptors. Without sorting or a find filter
    /// the row handles are the list indexes and rows are read live from the list, so a plain list
    /// that changed shows its new rows as soon as the grid is painted again.
    /// </summary>
    public abstract class ColumnView : BaseView
    {
        private readonly ColumnViewOptionsBehavior m_optionsBehavior;
        private readonly ColumnViewOptionsSelection m_optionsSelection;
        private readonly ColumnViewOptionsView m_optionsView;

        private object m_dataSource;
        private IList m_list;
        private IBindingList m_bindingList;
        private PropertyDescriptorCollection m_itemProperties;
        private List<int> m_map;
        private int m_dataRowCount;
        private string m_findText = string.Empty;
        private readonly Dictionary<object, Dictionary<GridColumn, object>> m_unboundValues =
            new Dictionary<object, Dictionary<GridColumn, object>>(ReferenceComparer.Instance);
        private readonly Dictionary<GridColumn, RepositoryItem> m_defaultEditors = new Dictionary<GridColumn, RepositoryItem>();
        private readonly Dictionary<GridColumn, RepositoryItem> m_shownEditorItems = new Dictionary<GridColumn, RepositoryItem>();

        private int m_focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn m_focusedColumn;
        private bool m_rowModified;
        private HashSet<int> m_lastSelection = new HashSet<int>();

        private object m_newRow;
        private bool m_newRowInList;
        private int m_listChangeLock;

        private BaseEdit m_editor;
        private GridColumn m_editorColumn;
        private int m_editorRowHandle;
        private bool m_editorModified;

        /// <summary>
        /// DevExpress views paint their own rows and cells; in this stub a ViewGrid (a DataGridView
        /// subclass) shows them instead, so its row indexes are translated to and from row handles
        /// by GridIndexOf and RowHandleOf, with the new-item row counted among them.
        /// </summary>
        private ViewGrid m_grid;
        private int m_columnsUpdate;
        private bool m_columnsDirty;
        private bool m_sortDirty;
        private bool m_newItemRowShown;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            m_optionsBehavior = CreateOptionsBehavior();
            m_optionsSelection = CreateOptionsSelection();
            m_optionsView = CreateOptionsView();
            m_optionsBehavior.Changed += (s, e) => OnBehaviorChanged();
            m_optionsSelection.Changed += (s, e) => OnBehaviorChanged();
            m_optionsView.Changed += (s, e) => OnColumnLayoutChanged();
        }

        #region settings

        public GridColumnCollection Columns { get; }

        public GridColumnSortInfoCollection SortInfo { get; }

        public ColumnViewOptionsBehavior OptionsBehavior => m_optionsBehavior;

        public ColumnViewOptionsSelection OptionsSelection => m_optionsSelection;

        public ColumnViewOptionsView OptionsView => m_optionsView;

        protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior() => new ColumnViewOptionsBehavior();

        protected virtual ColumnViewOptionsSelection CreateOptionsSelection() => new ColumnViewOptionsSelection();

        protected virtual ColumnViewOptionsView CreateOptionsView() => new ColumnViewOptionsView();

        /// <summary>
        /// Where the row for new rows shows; None when the view has none.
        /// </summary>
        internal virtual NewItemRowPosition NewItemRowPlace => NewItemRowPosition.None;

        internal virtual string NewItemRowPrompt => string.Empty;

        internal virtual bool MultiSelectCore => m_optionsSelection.MultiSelect;

        internal virtual bool CheckBoxSelectorCore => false;

        /// <summary>
        /// False when the column widths are taken as they are rather than filling the view.
        /// </summary>
        internal virtual bool AutoWidthCore => true;

        internal virtual int RowHeightCore => 0;

        /// <summary>
        /// A column the view keeps its rows together by, before any other sorting.
        /// </summary>
        internal virtual GridColumn GroupColumnCore => null;

        #endregion

        #region events

        public event CustomColumnDataEventHandler CustomUnboundColumnData;

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        public event CellValueChangedEventHandler CellValueChanged;

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event SelectionChangedEventHandler SelectionChanged;

        public event CancelEventHandler ShowingEditor;

        public event EventHandler ShownEditor;

        public event InitNewRowEventHandler InitNewRow;

        public event RowObjectEventHandler RowUpdated;

        #endregion

        #region rows

        public int DataRowCount => m_dataRowCount;

        public override object GetRow(int rowHandle)
        {
            if (rowHandle == GridControl.NewItemRowHandle)
                return m_newRow;
            int listIndex = GetDataSourceRowIndex(rowHandle);
            return listIndex < 0 || m_list == null || listIndex >= m_list.Count ? null : m_list[listIndex];
        }

        public object GetFocusedRow()
        {
            return GetRow(m_focusedRowHandle);
        }

        /// <summary>
        /// The handle of the row at a list index; InvalidRowHandle when the view does not show it.
        /// </summary>
        public int GetRowHandle(int dataSourceRowIndex)
        {
            if (m_map == null)
                return dataSourceRowIndex >= 0 && dataSourceRowIndex < m_dataRowCount ? dataSourceRowIndex : GridControl.InvalidRowHandle;
            int handle = m_map.IndexOf(dataSourceRowIndex);
            return handle < 0 ? GridControl.InvalidRowHandle : handle;
        }

        internal int GetDataSourceRowIndex(int rowHandle)
        {
            if (rowHandle < 0 || rowHandle >= m_dataRowCount)
                return GridControl.InvalidRowHandle;
            return m_map == null ? rowHandle : m_map[rowHandle];
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return (rowHandle >= 0 && rowHandle < m_dataRowCount) || (rowHandle == GridControl.NewItemRowHandle && HasNewItemRow);
        }

        public bool IsNewItemRow(int rowHandle)
        {
            return rowHandle == GridControl.NewItemRowHandle;
        }

        public override void RefreshData()
        {
            RefreshRows(true);
        }

        internal void RefreshRow(int rowHandle)
        {
            int index = GridIndexOf(rowHandle);
            if (m_grid != null && index >= 0 && index < m_grid.RowCount)
                m_grid.InvalidateRow(index);
        }

        public void PopulateColumns()
        {
            BeginColumnsUpdate();
            try
            {
                Columns.Clear();
                PropertyDescriptorCollection properties = m_itemProperties;
                if (properties == null)
                    return;
                int visibleIndex = 0;
                foreach (PropertyDescriptor property in properties)
                {
                    if (typeof(IList).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(byte[]))
                        continue;
                    if (!property.IsBrowsable)
                        continue;
                    var column = new GridColumn { FieldName = property.Name, Caption = property.DisplayName == property.Name ? string.Empty : property.DisplayName };
                    Columns.Add(column);
                    column.VisibleIndex = visibleIndex++;
                }
            }
            finally
            {
                EndColumnsUpdate();
            }
        }

        #endregion

        #region focus and selection

        public int FocusedRowHandle
        {
            get => m_focusedRowHandle;
            set
            {
                if (!CloseEditorForMove())
                    return;
                if (m_newRow != null && value != GridControl.NewItemRowHandle)
                    CommitNewRow();
                SetFocusedRow(IsValidRowHandle(value) ? value : GridControl.InvalidRowHandle, true);
            }
        }

        public GridColumn FocusedColumn
        {
            get => m_focusedColumn ?? GetVisibleColumns().FirstOrDefault();
            set
            {
                if (value == m_focusedColumn || !CloseEditorForMove())
                    return;
                m_focusedColumn = value;
                SyncCurrentCell();
            }
        }

        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(m_focusedRowHandle, column);

        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(m_focusedRowHandle, fieldName);

        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(m_focusedRowHandle, column, value);

        /// <summary>
        /// The selected data rows in ascending order; with single selection, the focused row.
        /// </summary>
        public int[] GetSelectedRows()
        {
            return CurrentSelection().OrderBy(h => h).ToArray();
        }

        public bool IsRowSelected(int rowHandle)
        {
            return CurrentSelection().Contains(rowHandle);
        }

        private void SelectAll()
        {
            if (m_grid == null || !MultiSelectCore)
                return;
            for (int handle = 0; handle < m_dataRowCount; handle++)
                m_grid.Rows[GridIndexOf(handle)].Selected = true;
            RaiseSelectionChange();
        }

        private void ClearSelection()
        {
            if (m_grid == null)
                return;
            m_grid.ClearSelection();
            RaiseSelectionChange();
        }

        #endregion

        #region cell values

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn column = Columns.ColumnByFieldName(fieldName);
            if (column != null)
                return GetRowCellValue(rowHandle, column);
            object row = GetRow(rowHandle);
            return row == null ? null : GetProperty(row, fieldName)?.GetValue(row);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            object row = GetRow(rowHandle);
            if (row == null || column == null)
                return null;
            return GetCellValue(row, column);
        }

        /// <summary>
        /// Writes a cell and raises CellValueChanged; a value of another type is converted to the
        /// field's (a ", "-joined text to a flags enum, say).
        /// </summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column == null)
                return;
            if (rowHandle == GridControl.NewItemRowHandle && m_newRow == null && !BeginNewRow())
                return;
            WriteCell(rowHandle, column, value);
        }

        #endregion

        #region editing

        public BaseEdit ActiveEditor => m_editor;

        public override bool IsEditing => m_editor != null;

        public override void ShowEditor()
        {
            if (m_editor != null || m_grid == null)
                return;
            int handle = m_focusedRowHandle;
            GridColumn column = FocusedColumn;
            if (column == null || !CanEditCell(handle, column, out bool readOnly))
                return;
            var showing = new CancelEventArgs();
            ShowingEditor?.Invoke(this, showing);
            if (showing.Cancel)
                return;
            if (handle == GridControl.NewItemRowHandle && m_newRow == null && !BeginNewRow())
                return;
            if (m_editor != null)
                return;

            RepositoryItem item = (column.ColumnEdit ?? GetDefaultEditor(column)).CloneForEditor();
            m_shownEditorItems[column] = item;
            if (readOnly)
                item.ReadOnly = true;
            if (item is RepositoryItemCheckEdit check && check.Caption == "Check")
                check.Caption = string.Empty;
            BaseEdit editor = item.CreateEditor();
            editor.InitEditValue(GetRowCellValue(handle, column));
            m_editor = editor;
            m_editorColumn = column;
            m_editorRowHandle = handle;
            m_editorModified = false;
            editor.EditValueChanged += OnEditorValueChanged;
            PlaceEditor();
            m_grid.Controls.Add(editor);
            editor.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        public override bool PostEditor()
        {
            if (m_editor == null || !m_editorModified)
                return true;
            int rowHandle = m_editorRowHandle;
            GridColumn column = m_editorColumn;
            bool stored;
            object written;
            try
            {
                stored = StoreCell(rowHandle, column, m_editor.EditValue, out written);
            }
            catch (Exception ex) when (!(ex is OutOfMemoryException))
            {
                // A value that does not convert, or that the row's setter refuses, is not taken:
                // the user corrects it or drops the edit.
                string reason = (ex as System.Reflection.TargetInvocationException)?.InnerException?.Message ?? ex.Message;
                string message = "Invalid value: " + reason + Environment.NewLine + "Do you want to correct the value?";
                if (XtraMessageBox.Show(m_grid?.FindForm(), message, "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
                    HideEditor();
                else
                    m_editor?.Focus();
                return false;
            }
            m_editorModified = false;
            if (stored)
                OnCellWritten(rowHandle, column, written);
            return true;
        }

        public override void CloseEditor()
        {
            if (m_editor != null && PostEditor())
                HideEditor();
        }

        /// <summary>
        /// Closes the editor without taking its value.
        /// </summary>
        internal void HideEditor()
        {
            HideEditor(true);
        }

        private void HideEditor(bool refocusGrid)
        {
            BaseEdit editor = m_editor;
            if (editor == null)
                return;
            bool hadFocus = editor.ContainsFocus;
            m_editor = null;
            m_editorColumn = null;
            m_editorModified = false;
            editor.EditValueChanged -= OnEditorValueChanged;
            editor.Visible = false;
            editor.Parent?.Controls.Remove(editor);
            // The editor may be closed from one of its own handlers (a popup's), so it is disposed
            // once they have returned.
            if (m_grid != null && m_grid.IsHandleCreated)
                m_grid.BeginInvoke(new Action(editor.Dispose));
            else
                editor.Dispose();
            if (refocusGrid && hadFocus && m_grid != null && m_grid.CanFocus)
                m_grid.Focus();
        }

        /// <summary>
        /// Closes the editor and ends the edit of the focused row: a new row goes into the list.
        /// </summary>
        public override bool UpdateCurrentRow()
        {
            CloseEditor();
            if (m_editor != null)
                return false;
            if (m_newRow != null)
            {
                object row = CommitNewRow();
                int handle = GetRowHandleOf(row);
                if (handle >= 0)
                    SetFocusedRow(handle, true);
                return true;
            }
            EndRowEdit();
            return true;
        }

        /// <summary>
        /// Starts a new row (InitNewRow is raised for it) and focuses it; without a new-item row the
        /// row goes into the list at once.
        /// </summary>
        public void AddNewRow()
        {
            if (!CloseEditorForMove())
                return;
            if (m_newRow != null)
                CommitNewRow();
            if (!HasNewItemRow)
            {
                if (!BeginNewRow())
                    return;
                object row = CommitNewRow();
                int handle = GetRowHandleOf(row);
                if (handle >= 0)
                    SetFocusedRow(handle, true);
                return;
            }
            SetFocusedRow(GridControl.NewItemRowHandle, true);
            BeginNewRow();
        }

        public void DeleteRow(int rowHandle)
        {
            if (rowHandle == GridControl.NewItemRowHandle)
            {
                CancelNewRow();
                return;
            }
            object row = GetRow(rowHandle);
            if (row == null || m_list == null)
                return;
            if (m_editor != null && m_editorRowHandle == rowHandle)
                HideEditor();
            RemoveRows(new[] { row });
        }

        public void DeleteSelectedRows()
        {
            if (m_list == null)
                return;
            HideEditor();
            RemoveRows(GetSelectedRows().Select(GetRow).Where(r => r != null).ToList());
        }

        #endregion

        #region find filter and sorting

        internal void ApplyFindFilter(string text)
        {
            text = text?.Trim() ?? string.Empty;
            if (text == m_findText)
                return;
            m_findText = text;
            RefreshRows(true);
        }

        internal void OnSortChanged()
        {
            if (m_columnsUpdate > 0)
            {
                m_sortDirty = true;
                return;
            }
            m_sortDirty = false;
            if (m_list != null && !IsInitializing)
                RefreshRows(true);
        }

        private List<(GridColumn Column, bool Descending)> GetSortColumns()
        {
            var result = new List<(GridColumn, bool)>();
            if (GroupColumnCore != null)
                result.Add((GroupColumnCore, GroupColumnCore.SortOrder == ColumnSortOrder.Descending));
            // Grouped columns only put the rows in order here, ahead of the other sort columns;
            // unlike DevExpress, the stub shows no group rows with negative handles, and
            // GetVisibleColumns leaves the grouped columns out.
            foreach (var column in Columns.Where(c => c.GroupIndex >= 0 && c != GroupColumnCore).OrderBy(c => c.GroupIndex))
                result.Add((column, column.SortOrder == ColumnSortOrder.Descending));
            foreach (var info in SortInfo.Effective())
            {
                if (Columns.Contains(info.Column) && !result.Any(r => r.Item1 == info.Column))
                    result.Add((info.Column, info.SortOrder == ColumnSortOrder.Descending));
            }
            foreach (var column in Columns.Where(c => c.SortOrder != ColumnSortOrder.None))
            {
                if (!result.Any(r => r.Item1 == column))
                    result.Add((column, column.SortOrder == ColumnSortOrder.Descending));
            }
            return result;
        }

        private bool MatchesFindText(object row)
        {
            foreach (var column in GetVisibleColumns())
            {
                string text = GetDisplayText(column, GetCellValue(row, column));
                if (text.IndexOf(m_findText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        private static int CompareValues(object a, object b)
        {
            bool aNull = a == null || a is DBNull;
            bool bNull = b == null || b is DBNull;
            if (aNull || bNull)
                return aNull == bNull ? 0 : aNull ? -1 : 1;
            if (a is string sa && b is string sb)
                return string.Compare(sa, sb, StringComparison.CurrentCultureIgnoreCase);
            if (a.GetType() == b.GetType() && a is IComparable comparable)
                return comparable.CompareTo(b);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion

        #region data binding

        protected override object GetDataSource() => m_dataSource;

        internal IList List => m_list;

        internal override void Bind(object dataSource)
        {
            // An edit in progress ends as when the user leaves the row.
            if (m_editor != null && !PostEditor())
                HideEditor(false);
            if (m_editor != null)
                HideEditor(false);
            if (m_newRow != null)
                CommitNewRow();
            object previousRow = GetRow(m_focusedRowHandle);
            if (m_bindingList != null)
                m_bindingList.ListChanged -= OnListChanged;
            m_dataSource = dataSource;
            m_list = ResolveList(dataSource);
            m_bindingList = m_list as IBindingList;
            if (m_bindingList != null)
                m_bindingList.ListChanged += OnListChanged;
            m_itemProperties = m_list == null ? null : ListBindingHelper.GetListItemProperties(m_list);
            m_unboundValues.Clear();
            // As in DevExpress, a grid takes its columns from the data source once it has ended its
            // initialization or is created (GridControl.OnHandleCreated), so columns added after
            // DataSource are not doubled.
            if (Columns.Count == 0 && m_itemProperties != null && m_itemProperties.Count > 0 && !IsInitializing
                && (GridControl == null || (!GridControl.IsInitializingCore && GridControl.IsInitializedCore)))
            {
                PopulateColumns();
            }
            if (m_grid != null)
                RebuildGridColumns();
            BuildMap();
            SyncRowCount();
            // A new data source is shown from its first row.
            SetFocusedRow(m_dataRowCount > 0 ? 0 : GridControl.InvalidRowHandle, true, previousRow);
            m_grid?.Invalidate();
            GridControl?.OnViewDataChanged(this);
        }

        private static IList ResolveList(object dataSource)
        {
            if (dataSource == null)
                return null;
            object list = ListBindingHelper.GetList(dataSource);
            if (list is IList ilist)
                return ilist;
            if (list is IEnumerable enumerable && !(list is string))
                return enumerable.Cast<object>().ToList();
            return null;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (m_listChangeLock > 0)
                return;
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    if (m_map == null)
                        RefreshRow(e.NewIndex);
                    else
                        m_grid?.Invalidate();
                    break;
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorChanged:
                case ListChangedType.PropertyDescriptorDeleted:
                    m_itemProperties = ListBindingHelper.GetListItemProperties(m_list);
                    RefreshRows(true);
                    break;
                default:
                    if (e.ListChangedType == ListChangedType.Reset)
                        m_itemProperties = ListBindingHelper.GetListItemProperties(m_list);
                    RefreshRows(true);
                    break;
            }
        }

        /// <summary>
        /// Reads the rows again: applies the find filter and the sorting, sets the grid's row count
        /// and keeps the focus on the row it was on.
        /// </summary>
        private void RefreshRows(bool keepFocus)
        {
            if (m_grid != null && m_grid.IsInEvent)
            {
                m_grid.RunLater(() => RefreshRows(keepFocus));
                return;
            }
            object focusedRow = keepFocus ? GetRow(m_focusedRowHandle) : null;
            int previousHandle = m_focusedRowHandle;
            if (m_editor != null && m_editorRowHandle != GridControl.NewItemRowHandle)
            {
                object editedRow = GetRow(m_editorRowHandle);
                BuildMap();
                if (editedRow == null || GetRowHandleOf(editedRow) != m_editorRowHandle)
                    HideEditor();
            }
            else
            {
                BuildMap();
            }
            SyncRowCount();

            int handle;
            if (previousHandle == GridControl.NewItemRowHandle && HasNewItemRow)
                handle = GridControl.NewItemRowHandle;
            else if (focusedRow != null && GetRowHandleOf(focusedRow) >= 0)
                handle = GetRowHandleOf(focusedRow);
            else if (m_dataRowCount == 0)
                handle = GridControl.InvalidRowHandle;
            else if (previousHandle >= 0)
                handle = Math.Min(previousHandle, m_dataRowCount - 1);
            else
                handle = 0;
            SetFocusedRow(handle, true, focusedRow);
            m_grid?.Invalidate();
            GridControl?.OnViewDataChanged(this);
        }

        private void BuildMap()
        {
            int count = m_list?.Count ?? 0;
            int newIndex = m_newRowInList && m_list != null ? m_list.IndexOf(m_newRow) : -1;
            var sortColumns = m_list == null ? new List<(GridColumn, bool)>() : GetSortColumns();
            bool filter = m_findText.Length > 0;
            if (!filter && sortColumns.Count == 0 && (newIndex < 0 || newIndex == count - 1))
            {
                m_map = null;
                m_dataRowCount = newIndex < 0 ? count : count - 1;
                return;
            }
            var indexes = new List<int>(count);
            for (int i = 0; i < count; i++)
            {
                if (i == newIndex)
                    continue;
                object row = m_list[i];
                if (filter && !MatchesFindText(row))
                    continue;
                indexes.Add(i);
            }
            if (sortColumns.Count > 0)
            {
                var keys = indexes.ToDictionary(i => i, i => sortColumns.Select(s => GetCellValue(m_list[i], s.Item1)).ToArray());
                indexes = indexes.OrderBy(i => i, Comparer<int>.Create((x, y) =>
                {
                    for (int k = 0; k < sortColumns.Count; k++)
                    {
                        int result = CompareValues(keys[x][k], keys[y][k]);
                        if (result != 0)
                            return sortColumns[k].Item2 ? -result : result;
                    }
                    return x.CompareTo(y);
                })).ToList();
            }
            m_map = indexes;
            m_dataRowCount = indexes.Count;
        }

        /// <summary>
        /// Rows are read live from a plain list; when its count no longer matches, the rows are
        /// read again.
        /// </summary>
        internal void CheckListCount()
        {
            if (ListCountChanged)
                RefreshRows(true);
        }

        internal bool ListCountChanged => m_list != null && m_map == null && m_bindingList == null
            && m_list.Count - (m_newRowInList ? 1 : 0) != m_dataRowCount;

        private int GetRowHandleOf(object row)
        {
            if (row == null || m_list == null)
                return GridControl.InvalidRowHandle;
            if (ReferenceEquals(row, m_newRow))
                return GridControl.NewItemRowHandle;
            for (int handle = 0; handle < m_dataRowCount; handle++)
            {
                if (ReferenceEquals(GetRow(handle), row))
                    return handle;
            }
            return GridControl.InvalidRowHandle;
        }

        internal PropertyDescriptor GetProperty(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName))
                return null;
            int dot = fieldName.IndexOf('.');
            if (dot > 0 && FindProperty(row, fieldName) == null)
            {
                // A path like "Parent.Name" reads through the properties on the way.
                PropertyDescriptor first = FindProperty(row, fieldName.Substring(0, dot));
                object inner = first?.GetValue(row);
                return inner == null ? null : new NestedPropertyDescriptor(first, GetProperty(inner, fieldName.Substring(dot + 1)), fieldName);
            }
            return FindProperty(row, fieldName);
        }

        private PropertyDescriptor FindProperty(object row, string name)
        {
            PropertyDescriptor property = m_itemProperties?.Find(name, true);
            if (property != null && (property.ComponentType == null || property.ComponentType.IsInstanceOfType(row) || row is ICustomTypeDescriptor))
                return property;
            return TypeDescriptor.GetProperties(row).Find(name, true);
        }

        private object GetCellValue(object row, GridColumn column)
        {
            if (column.IsUnbound)
            {
                object stored = null;
                if (m_unboundValues.TryGetValue(row, out var values))
                    values.TryGetValue(column, out stored);
                var args = new CustomColumnDataEventArgs(column, row, stored, true);
                CustomUnboundColumnData?.Invoke(this, args);
                return args.Value;
            }
            try
            {
                return GetProperty(row, column.FieldName)?.GetValue(row);
            }
            catch (Exception ex) when (!(ex is OutOfMemoryException))
            {
                return null;
            }
        }

        private string GetDisplayText(GridColumn column, object value)
        {
            string text;
            RepositoryItem edit = column.ColumnEdit;
            // A lookup whose list lacks the value takes its text from the list that its in-place
            // editor was given last (one filled in ShownEditor, say).
            if (edit is RepositoryItemLookUpEdit lookUp && lookUp.GetDataSourceRowByKeyValue(value) == null && m_shownEditorItems.TryGetValue(column, out RepositoryItem shown))
                edit = shown;
            if (edit != null)
                text = value == null || value is DBNull ? string.Empty : edit.GetDisplayText(value);
            else if (value is bool b)
                text = b ? "Checked" : "Unchecked";
            else
                text = column.DisplayFormat.GetDisplayText(value);
            if (CustomColumnDisplayText != null)
            {
                var args = new CustomColumnDisplayTextEventArgs(column, value, text);
                CustomColumnDisplayText(this, args);
                text = args.DisplayText ?? string.Empty;
            }
            return text;
        }

        private void WriteCell(int rowHandle, GridColumn column, object value)
        {
            if (StoreCell(rowHandle, column, value, out object written))
                OnCellWritten(rowHandle, column, written);
        }

        /// <summary>
        /// Stores a cell's value in its row (or, for an unbound column, through
        /// CustomUnboundColumnData); throws when the value does not fit the field.
        /// </summary>
        private bool StoreCell(int rowHandle, GridColumn column, object value, out object written)
        {
            written = value;
            object row = GetRow(rowHandle);
            if (row == null)
                return false;
            if (column.IsUnbound)
            {
                var args = new CustomColumnDataEventArgs(column, row, value, false);
                CustomUnboundColumnData?.Invoke(this, args);
                if (!m_unboundValues.TryGetValue(row, out var values))
                    m_unboundValues[row] = values = new Dictionary<GridColumn, object>();
                values[column] = args.Value;
                return true;
            }
            PropertyDescriptor property = GetProperty(row, column.FieldName);
            if (property == null || property.IsReadOnly)
                return false;
            written = ConvertValue(value, property.PropertyType, row);
            m_listChangeLock++;
            try
            {
                property.SetValue(row, written);
            }
            finally
            {
                m_listChangeLock--;
            }
            return true;
        }

        private void OnCellWritten(int rowHandle, GridColumn column, object written)
        {
            if (rowHandle == m_focusedRowHandle)
                m_rowModified = true;
            RefreshRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, written is DBNull ? null : written));
        }

        /// <summary>
        /// Converts an editor's value to a field's type: text to numbers, dates and enums (a flags
        /// enum from its ", "-joined names), no value to null or DBNull.
        /// </summary>
        internal static object ConvertValue(object value, Type targetType, object row)
        {
            if (targetType == typeof(object))
                return value;
            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            bool empty = value == null || value is DBNull || (value is string s && s.Length == 0 && type != typeof(string));
            if (empty)
            {
                if (row is DataRowView)
                    return DBNull.Value;
                if (!targetType.IsValueType || Nullable.GetUnderlyingType(targetType) != null)
                    return null;
                throw new FormatException("The field needs a value.");
            }
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
            {
                if (value is string text)
                    return Enum.Parse(type, text.Trim(), true);
                return Enum.ToObject(type, value);
            }
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (value is string str)
            {
                if (type == typeof(Guid))
                    return Guid.Parse(str);
                if (type == typeof(TimeSpan))
                    return TimeSpan.Parse(str, CultureInfo.CurrentCulture);
                if (type == typeof(bool))
                    return RepositoryItemCheckEdit.IsChecked(str);
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(value.GetType()))
                return converter.ConvertFrom(null, CultureInfo.CurrentCulture, value);
            throw new InvalidCastException("A " + value.GetType().Name + " cannot be stored as " + type.Name + ".");
        }

        internal Type GetColumnType(GridColumn column)
        {
            switch (column.UnboundType)
            {
                case UnboundColumnType.Boolean:
                    return typeof(bool);
                case UnboundColumnType.DateTime:
                    return typeof(DateTime);
                case UnboundColumnType.Decimal:
                    return typeof(decimal);
                case UnboundColumnType.Integer:
                    return typeof(int);
                case UnboundColumnType.String:
                    return typeof(string);
                case UnboundColumnType.Object:
                    return typeof(object);
            }
            PropertyDescriptor property = m_itemProperties?.Find(column.FieldName, true);
            if (property == null && m_list != null && m_dataRowCount > 0)
                property = GetProperty(GetRow(0), column.FieldName);
            return property == null ? typeof(object) : Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
        }

        #endregion

        #region new rows

        /// <summary>
        /// True when the view shows the new-item row; while the grid is shown, as it was when its
        /// rows were last counted.
        /// </summary>
        internal bool HasNewItemRow => m_grid != null ? m_newItemRowShown : WantsNewItemRow();

        private bool WantsNewItemRow()
        {
            return NewItemRowPlace != NewItemRowPosition.None && m_optionsBehavior.Editable && CanAddRows();
        }

        private bool CanAddRows()
        {
            if (m_list == null || m_list.IsFixedSize || m_list.IsReadOnly)
                return false;
            if (m_bindingList != null && m_bindingList.AllowNew)
                return true;
            Type itemType = ListBindingHelper.GetListItemType(m_list);
            return itemType != null && !itemType.IsAbstract && !itemType.IsInterface && itemType.GetConstructor(Type.EmptyTypes) != null;
        }

        /// <summary>
        /// Makes the row the new-item row edits (through the list's AddNew where it has one) and
        /// raises InitNewRow for it.
        /// </summary>
        private bool BeginNewRow()
        {
            if (m_newRow != null)
                return true;
            if (m_list == null || !CanAddRows())
                return false;
            object row;
            m_listChangeLock++;
            try
            {
                if (m_bindingList != null && m_bindingList.AllowNew)
                {
                    row = m_bindingList.AddNew();
                    m_newRowInList = true;
                }
                else
                {
                    row = Activator.CreateInstance(ListBindingHelper.GetListItemType(m_list));
                    m_newRowInList = false;
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is MissingMethodException || ex is NotSupportedException
                || ex is System.Reflection.TargetInvocationException)
            {
                return false;
            }
            finally
            {
                m_listChangeLock--;
            }
            if (row == null)
                return false;
            m_newRow = row;
            BuildMap();
            SyncRowCount();
            m_rowModified = true;
            InitNewRow?.Invoke(this, new InitNewRowEventArgs(GridControl.NewItemRowHandle));
            RefreshRow(GridControl.NewItemRowHandle);
            return true;
        }

        /// <summary>
        /// Puts the new row into the list for good and raises RowUpdated; returns the row.
        /// </summary>
        private object CommitNewRow()
        {
            object row = m_newRow;
            if (row == null)
                return null;
            if (m_editor != null && m_editorRowHandle == GridControl.NewItemRowHandle)
                HideEditor();
            m_newRow = null;
            m_listChangeLock++;
            try
            {
                if (m_newRowInList)
                {
                    int index = m_list.IndexOf(row);
                    if (m_list is ICancelAddNew cancelAddNew && index >= 0)
                        cancelAddNew.EndNew(index);
                    if (row is DataRowView dataRowView)
                        dataRowView.EndEdit();
                }
                else
                {
                    m_list.Add(row);
                }
            }
            finally
            {
                m_newRowInList = false;
                m_listChangeLock--;
            }
            m_rowModified = false;
            bool wasFocused = m_focusedRowHandle == GridControl.NewItemRowHandle;
            BuildMap();
            SyncRowCount();
            int handle = GetRowHandleOf(row);
            RowUpdated?.Invoke(this, new RowObjectEventArgs(handle, row));
            // The focus stays on the row, now a row of the list.
            if (wasFocused)
                SetFocusedRow(handle >= 0 ? handle : GridControl.NewItemRowHandle, true);
            m_grid?.Invalidate();
            GridControl?.OnViewDataChanged(this);
            return row;
        }

        private void CancelNewRow()
        {
            object row = m_newRow;
            if (row == null)
                return;
            if (m_editor != null && m_editorRowHandle == GridControl.NewItemRowHandle)
                HideEditor();
            m_newRow = null;
            m_rowModified = false;
            if (m_newRowInList)
            {
                m_listChangeLock++;
                try
                {
                    int index = m_list.IndexOf(row);
                    if (m_list is ICancelAddNew cancelAddNew && index >= 0)
                        cancelAddNew.CancelNew(index);
                    else if (row is DataRowView dataRowView)
                        dataRowView.CancelEdit();
                    index = m_list.IndexOf(row);
                    if (index >= 0)
                        m_list.RemoveAt(index);
                }
                finally
                {
                    m_newRowInList = false;
                    m_listChangeLock--;
                }
            }
            m_unboundValues.Remove(row);
            BuildMap();
            SyncRowCount();
            SyncCurrentCell();
            m_grid?.Invalidate();
        }

        private void EndRowEdit()
        {
            if (!m_rowModified)
                return;
            m_rowModified = false;
            object row = GetRow(m_focusedRowHandle);
            if (row != null)
                RowUpdated?.Invoke(this, new RowObjectEventArgs(m_focusedRowHandle, row));
        }

        private void RemoveRows(IList<object> rows)
        {
            if (rows.Count == 0)
                return;
            m_listChangeLock++;
            try
            {
                foreach (object row in rows)
                {
                    int index = m_list.IndexOf(row);
                    if (index >= 0)
                        m_list.RemoveAt(index);
                    m_unboundValues.Remove(row);
                }
            }
            finally
            {
                m_listChangeLock--;
            }
            m_rowModified = false;
            RefreshRows(true);
        }

        #endregion

        #region presentation

        internal override Control Presentation => EnsureGrid();

        internal ViewGrid Grid => m_grid;

        private ViewGrid EnsureGrid()
        {
            if (m_grid == null)
            {
                m_grid = new ViewGrid(this);
                RebuildGridColumns();
                SyncRowCount();
                SyncCurrentCell();
            }
            return m_grid;
        }

        internal void BeginColumnsUpdate()
        {
            m_columnsUpdate++;
        }

        internal void EndColumnsUpdate()
        {
            if (m_columnsUpdate > 0)
                m_columnsUpdate--;
            if (m_columnsUpdate > 0)
                return;
            if (m_columnsDirty)
                OnColumnLayoutChanged();
            if (m_sortDirty)
                OnSortChanged();
        }

        internal void OnColumnLayoutChanged()
        {
            if (m_columnsUpdate > 0)
            {
                m_columnsDirty = true;
                return;
            }
            m_columnsDirty = false;
            if (m_grid == null)
                return;
            if (m_grid.IsInEvent)
            {
                m_grid.RunLater(RebuildGridColumns);
                return;
            }
            RebuildGridColumns();
        }

        internal void OnColumnEditChanged(GridColumn column)
        {
            if (m_grid == null)
                return;
            ViewGrid.CellKind kind = GetCellKind(column);
            DataGridViewColumn gridColumn = m_grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
            if (gridColumn != null && ViewGrid.KindOf(gridColumn) != kind)
                OnColumnLayoutChanged();
            else
                m_grid.Invalidate();
        }

        private void OnBehaviorChanged()
        {
            if (m_grid == null)
                return;
            m_grid.MultiSelect = MultiSelectCore;
            if (m_editor != null && !m_optionsBehavior.Editable)
                HideEditor();
            if (m_grid.IsInEvent)
                m_grid.RunLater(RebuildGridColumns);
            else
                RebuildGridColumns();
        }

        internal virtual IList<GridColumn> GetVisibleColumns()
        {
            return Columns.Where(c => c.Visible && c.GroupIndex < 0)
                .Select((c, i) => (Column: c, Order: i))
                .OrderBy(p => p.Column.VisibleIndex < 0 ? int.MaxValue : p.Column.VisibleIndex)
                .ThenBy(p => p.Order)
                .Select(p => p.Column)
                .ToList();
        }

        internal virtual ViewGrid.CellKind GetCellKind(GridColumn column)
        {
            if (column.ColumnEdit is RepositoryItemCheckEdit)
                return ViewGrid.CellKind.Check;
            if (column.ColumnEdit is RepositoryItemImageEdit)
                return ViewGrid.CellKind.Image;
            if (column.ColumnEdit != null)
                return ViewGrid.CellKind.Text;
            Type type = GetColumnType(column);
            if (type == typeof(bool))
                return ViewGrid.CellKind.Check;
            if (typeof(Image).IsAssignableFrom(type))
                return ViewGrid.CellKind.Image;
            return ViewGrid.CellKind.Text;
        }

        private void RebuildGridColumns()
        {
            if (m_grid == null)
                return;
            if (m_editor != null)
                CloseEditor();
            m_grid.BuildColumns(GetVisibleColumns(), CheckBoxSelectorCore);
            if (m_focusedColumn != null && !GetVisibleColumns().Contains(m_focusedColumn))
                m_focusedColumn = null;
            SyncRowCount();
            SyncCurrentCell();
        }

        private void SyncRowCount()
        {
            if (m_grid == null)
                return;
            m_newItemRowShown = WantsNewItemRow();
            int count = m_grid.ColumnCount == 0 ? 0 : m_dataRowCount + (m_newItemRowShown ? 1 : 0);
            m_grid.SetRowCount(count);
            m_lastSelection = CurrentSelection();
        }

        private bool IsNewItemRowOnTop => NewItemRowPlace == NewItemRowPosition.Top;

        internal int GridIndexOf(int rowHandle)
        {
            bool newItemRow = HasNewItemRow;
            if (rowHandle == GridControl.NewItemRowHandle)
                return newItemRow ? (IsNewItemRowOnTop ? 0 : m_dataRowCount) : -1;
            if (rowHandle < 0 || rowHandle >= m_dataRowCount)
                return -1;
            return newItemRow && IsNewItemRowOnTop ? rowHandle + 1 : rowHandle;
        }

        internal int RowHandleOf(int gridIndex)
        {
            if (gridIndex < 0)
                return GridControl.InvalidRowHandle;
            if (HasNewItemRow)
            {
                if (IsNewItemRowOnTop)
                    return gridIndex == 0 ? GridControl.NewItemRowHandle : gridIndex - 1;
                if (gridIndex == m_dataRowCount)
                    return GridControl.NewItemRowHandle;
            }
            return gridIndex < m_dataRowCount ? gridIndex : GridControl.InvalidRowHandle;
        }

        /// <summary>
        /// What a cell of the grid shows: text, a check state or an image.
        /// </summary>
        internal object GetCellDisplayValue(int gridIndex, GridColumn column, ViewGrid.CellKind kind)
        {
            int handle = RowHandleOf(gridIndex);
            object row = GetRow(handle);
            if (row == null)
            {
                if (handle == GridControl.NewItemRowHandle && kind == ViewGrid.CellKind.Text && column == GetVisibleColumns().FirstOrDefault())
                    return NewItemRowPrompt;
                return kind == ViewGrid.CellKind.Check ? (object)false : kind == ViewGrid.CellKind.Image ? null : string.Empty;
            }
            object value = GetCellValue(row, column);
            switch (kind)
            {
                case ViewGrid.CellKind.Check:
                    return RepositoryItemCheckEdit.IsChecked(value);
                case ViewGrid.CellKind.Image:
                    return ToImage(value);
                default:
                    return value is Image ? string.Empty : GetDisplayText(column, value);
            }
        }

        internal static Image ToImage(object value)
        {
            switch (value)
            {
                case Image image:
                    return image;
                case byte[] bytes when bytes.Length > 0:
                    try
                    {
                        using (var stream = new System.IO.MemoryStream(bytes))
                            return new Bitmap(Image.FromStream(stream));
                    }
                    catch (ArgumentException)
                    {
                        return null;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Lets a view style a cell before it is drawn (GridView raises CustomDrawCell).
        /// </summary>
        internal virtual void StyleCell(int rowHandle, GridColumn column, DataGridViewCellFormattingEventArgs e)
        {
        }

        internal virtual void OnRowClick(int rowHandle, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Called when the user asks for a context menu at a point of the GridControl.
        /// </summary>
        internal virtual void OnContextMenu(Point point)
        {
        }

        /// <summary>
        /// A view's own keys; true when the view took the key.
        /// </summary>
        internal virtual bool OnGridKey(KeyEventArgs e)
        {
            return false;
        }

        internal bool IsNewItemPromptCell(int gridIndex, GridColumn column)
        {
            return RowHandleOf(gridIndex) == GridControl.NewItemRowHandle && m_newRow == null && column == GetVisibleColumns().FirstOrDefault();
        }

        #endregion

        #region focus plumbing

        /// <summary>
        /// Closes the editor before the focus moves; false when its value is not valid and the user
        /// keeps editing.
        /// </summary>
        internal bool CloseEditorForMove()
        {
            if (m_editor == null)
                return true;
            CloseEditor();
            return m_editor == null;
        }

        private void SetFocusedRow(int handle, bool raise, object previousRow = null)
        {
            int previous = m_focusedRowHandle;
            if (handle != previous && previous >= 0)
                EndRowEdit();
            m_focusedRowHandle = handle;
            SyncCurrentCell();
            if (handle != previous || (previousRow != null && !ReferenceEquals(previousRow, GetRow(handle))))
            {
                m_rowModified = false;
                if (raise)
                    RaiseFocusedRowChanged(previous, handle);
            }
        }

        private void RaiseFocusedRowChanged(int previous, int handle)
        {
            SyncCurrencyManager();
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, handle));
            GridControl?.OnFocusedRowChanged(this);
        }

        private void SyncCurrencyManager()
        {
            if (ParentView != null || GridControl == null || m_dataSource == null || m_focusedRowHandle < 0)
                return;
            try
            {
                if (GridControl.BindingContext?[m_dataSource] is CurrencyManager manager)
                {
                    int index = GetDataSourceRowIndex(m_focusedRowHandle);
                    if (index >= 0 && index < manager.Count && manager.Position != index)
                        manager.Position = index;
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException || ex is InvalidOperationException)
            {
            }
        }

        internal void SyncGridState()
        {
            SyncRowCount();
            SyncCurrentCell();
        }

        private void SyncCurrentCell()
        {
            if (m_grid == null)
                return;
            int index = GridIndexOf(m_focusedRowHandle);
            m_grid.SetCurrentCell(index, m_focusedColumn ?? GetVisibleColumns().FirstOrDefault());
            RaiseSelectionChange();
        }

        /// <summary>
        /// Called by the grid when the user moved its current cell.
        /// </summary>
        internal void OnGridCurrentCellChanged(int gridIndex, GridColumn column)
        {
            if (column != null)
                m_focusedColumn = column;
            int handle = RowHandleOf(gridIndex);
            if (handle == m_focusedRowHandle)
                return;
            if (m_newRow != null && m_focusedRowHandle == GridControl.NewItemRowHandle)
            {
                // The row count cannot change inside the grid's own event; the move takes effect
                // once the new row is in the list.
                object target = GetRow(handle);
                m_grid.RunLater(() =>
                {
                    object row = CommitNewRow();
                    int targetHandle = target != null ? GetRowHandleOf(target) : GetRowHandleOf(row);
                    SetFocusedRow(targetHandle >= 0 ? targetHandle : GridControl.NewItemRowHandle, true);
                });
                return;
            }
            int previous = m_focusedRowHandle;
            if (previous >= 0)
                EndRowEdit();
            m_focusedRowHandle = handle;
            m_rowModified = false;
            RaiseFocusedRowChanged(previous, handle);
        }

        internal void OnGridSelectionChanged()
        {
            RaiseSelectionChange();
        }

        private HashSet<int> CurrentSelection()
        {
            var result = new HashSet<int>();
            if (m_grid == null || !MultiSelectCore)
            {
                if (m_focusedRowHandle >= 0 && m_focusedRowHandle < m_dataRowCount)
                    result.Add(m_focusedRowHandle);
                return result;
            }
            foreach (DataGridViewRow row in m_grid.SelectedRows)
            {
                int handle = RowHandleOf(row.Index);
                if (handle >= 0)
                    result.Add(handle);
            }
            return result;
        }

        internal void ToggleRowSelected(int gridIndex)
        {
            if (gridIndex < 0 || gridIndex >= m_grid.RowCount || RowHandleOf(gridIndex) < 0)
                return;
            m_grid.Rows[gridIndex].Selected = !m_grid.Rows[gridIndex].Selected;
            RaiseSelectionChange();
        }

        internal void ToggleSelectAll()
        {
            if (CurrentSelection().Count == m_dataRowCount)
                ClearSelection();
            else
                SelectAll();
        }

        /// <summary>
        /// Raises SelectionChanged (multi-selection only) when the selected rows differ from the
        /// last ones: for one row with its handle, for more with Refresh.
        /// </summary>
        private void RaiseSelectionChange()
        {
            if (m_grid == null || m_grid.IsSyncing)
                return;
            HashSet<int> current = CurrentSelection();
            if (current.SetEquals(m_lastSelection))
                return;
            var added = current.Except(m_lastSelection).ToList();
            var removed = m_lastSelection.Except(current).ToList();
            m_lastSelection = current;
            m_grid.InvalidateSelector();
            if (!MultiSelectCore || SelectionChanged == null)
                return;
            SelectionChangedEventArgs args;
            if (added.Count == 1 && removed.Count == 0)
                args = new SelectionChangedEventArgs(CollectionChangeAction.Add, added[0]);
            else if (removed.Count == 1 && added.Count == 0)
                args = new SelectionChangedEventArgs(CollectionChangeAction.Remove, removed[0]);
            else
                args = new SelectionChangedEventArgs(CollectionChangeAction.Refresh, GridControl.InvalidRowHandle);
            SelectionChanged(this, args);
        }

        #endregion

        #region editor plumbing

        private bool CanEditCell(int handle, GridColumn column, out bool readOnly)
        {
            readOnly = m_optionsBehavior.ReadOnly || column.OptionsColumn.ReadOnly;
            if (!m_optionsBehavior.Editable || !column.OptionsColumn.AllowEdit)
                return false;
            if (handle == GridControl.NewItemRowHandle)
                return HasNewItemRow;
            if (handle < 0 || handle >= m_dataRowCount)
                return false;
            if (!column.IsUnbound)
            {
                object row = GetRow(handle);
                PropertyDescriptor property = GetProperty(row, column.FieldName);
                if (property == null)
                    return false;
                readOnly |= property.IsReadOnly;
            }
            return true;
        }

        /// <summary>
        /// The editor of a column without ColumnEdit: a check box for yes/no fields, a pick list for
        /// enums, else a text box.
        /// </summary>
        private RepositoryItem GetDefaultEditor(GridColumn column)
        {
            if (m_defaultEditors.TryGetValue(column, out var item))
                return item;
            Type type = GetColumnType(column);
            if (type == typeof(bool))
            {
                item = new RepositoryItemCheckEdit();
            }
            else if (type.IsEnum)
            {
                var combo = new RepositoryItemComboBox { TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor };
                combo.Items.AddRange(Enum.GetValues(type));
                item = combo;
            }
            else if (typeof(Image).IsAssignableFrom(type))
            {
                item = new RepositoryItemImageEdit();
            }
            else
            {
                item = new RepositoryItemTextEdit();
            }
            m_defaultEditors[column] = item;
            return item;
        }

        private void OnEditorValueChanged(object sender, EventArgs e)
        {
            if (sender != m_editor)
                return;
            m_editorModified = true;
        }

        /// <summary>
        /// Places the active editor over its cell; closes it when the cell scrolled out of view.
        /// </summary>
        internal void PlaceEditor()
        {
            if (m_editor == null || m_grid == null)
                return;
            int rowIndex = GridIndexOf(m_editorRowHandle);
            int columnIndex = m_grid.ColumnIndexOf(m_editorColumn);
            Rectangle bounds = rowIndex < 0 || columnIndex < 0 ? Rectangle.Empty : m_grid.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                CloseEditor();
                return;
            }
            m_editor.Bounds = bounds;
        }

        /// <summary>
        /// Starts editing from a typed character: the editor opens and takes the character.
        /// </summary>
        internal void ShowEditorWithChar(char c)
        {
            ShowEditor();
            if (c == ' ')
                ToggleCheckEditor();
            if (m_editor == null || m_editor is CheckEdit)
                return;
            TextBox textBox = FindTextBox(m_editor);
            if (textBox != null && !textBox.ReadOnly)
            {
                textBox.Focus();
                textBox.Text = c.ToString();
                textBox.SelectionStart = textBox.TextLength;
            }
        }

        private static TextBox FindTextBox(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is TextBox textBox && textBox.Visible)
                    return textBox;
                TextBox inner = FindTextBox(child);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        /// <summary>
        /// Toggles the check box of a check cell that the user clicked.
        /// </summary>
        internal void ToggleCheckEditor()
        {
            if (m_editor is CheckEdit check && !check.Properties.ReadOnly)
                check.Checked = !check.Checked;
        }

        internal bool EditorRowIsNew => m_editor != null && m_editorRowHandle == GridControl.NewItemRowHandle;

        internal bool HasPendingNewRow => m_newRow != null;

        internal void CommitPendingNewRow()
        {
            if (m_newRow != null)
                CommitNewRow();
        }

        internal void CancelPendingNewRow()
        {
            CancelNewRow();
        }

        internal bool CanEditFocusedCell => FocusedColumn != null && CanEditCell(m_focusedRowHandle, FocusedColumn, out _);

        /// <summary>
        /// Called when the grid loses the focus: the editor's value and a new row are kept.
        /// </summary>
        internal void OnGridLeave()
        {
            if (m_editor != null && PostEditor())
                HideEditor(false);
            if (m_editor == null && m_newRow != null)
                CommitNewRow();
        }

        #endregion

        protected override void OnEndInit()
        {
            base.OnEndInit();
            OnColumnLayoutChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_bindingList != null)
                    m_bindingList.ListChanged -= OnListChanged;
                m_bindingList = null;
                m_editor?.Dispose();
                m_editor = null;
                m_grid?.Dispose();
                m_grid = null;
            }
            base.Dispose(disposing);
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }

        /// <summary>
        /// A property reached through another ("Parent.Name").
        /// </summary>
        private sealed class NestedPropertyDescriptor : PropertyDescriptor
        {
            private readonly PropertyDescriptor m_outer;
            private readonly PropertyDescriptor m_inner;

            public NestedPropertyDescriptor(PropertyDescriptor outer, PropertyDescriptor inner, string name) : base(name, null)
            {
                m_outer = outer;
                m_inner = inner;
            }

            public override Type ComponentType => m_outer.ComponentType;

            public override bool IsReadOnly => m_inner == null || m_inner.IsReadOnly;

            public override Type PropertyType => m_inner?.PropertyType ?? typeof(object);

            public override bool CanResetValue(object component) => false;

            public override object GetValue(object component)
            {
                object inner = m_outer.GetValue(component);
                return inner == null || m_inner == null ? null : m_inner.GetValue(inner);
            }

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                object inner = m_outer.GetValue(component);
                if (inner != null)
                    m_inner?.SetValue(inner, value);
            }

            public override bool ShouldSerializeValue(object component) => false;
        }
    }

    /// <summary>
    /// What the user may do with a view's rows: Editable and ReadOnly are honoured by the cells'
    /// editors, AllowAddRows decides on the new-item row (Default follows the view).
    /// </summary>
    public class ColumnViewOptionsBehavior
    {
        private bool m_editable = true;
        private bool m_readOnly;
        private DefaultBoolean m_allowAddRows = DefaultBoolean.Default;
        private DefaultBoolean m_allowDeleteRows = DefaultBoolean.Default;

        public bool Editable
        {
            get => m_editable;
            set { m_editable = value; OnChanged(); }
        }

        public bool ReadOnly
        {
            get => m_readOnly;
            set { m_readOnly = value; OnChanged(); }
        }

        public DefaultBoolean AllowAddRows
        {
            get => m_allowAddRows;
            set { m_allowAddRows = value; OnChanged(); }
        }

        public DefaultBoolean AllowDeleteRows
        {
            get => m_allowDeleteRows;
            set { m_allowDeleteRows = value; OnChanged(); }
        }

        internal event EventHandler Changed;

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ColumnViewOptionsSelection
    {
        private bool m_multiSelect;

        public bool MultiSelect
        {
            get => m_multiSelect;
            set { m_multiSelect = value; OnChanged(); }
        }

        internal event EventHandler Changed;

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// This stub's view options hold no settings, so nothing ever raises Changed and the handler
    /// that the ColumnView constructor attaches never runs; DevExpress's ColumnViewOptionsView
    /// holds the view's display settings.
    /// </summary>
    public class ColumnViewOptionsView
    {
        internal event EventHandler Changed;

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
