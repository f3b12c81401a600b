// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Columns): the columns of a grid
// view, which show one field (FieldName) of the rows, or an unbound value the view asks for.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        private string m_fieldName = string.Empty;
        private string m_caption = string.Empty;
        private bool m_visible;
        private int m_visibleIndex = -1;
        private int m_width = 75;
        private int m_minWidth = 20;
        private RepositoryItem m_columnEdit;
        private UnboundColumnType m_unboundType = UnboundColumnType.Bound;
        private ColumnSortOrder m_sortOrder = ColumnSortOrder.None;
        private int m_groupIndex = -1;
        private string m_toolTip = string.Empty;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn(OnLayoutChanged);
        }

        /// <summary>
        /// The view the column belongs to, once it is added to the view's Columns.
        /// </summary>
        internal ColumnView View { get; set; }

        public string Name { get; set; } = string.Empty;

        public string FieldName
        {
            get => m_fieldName;
            set { m_fieldName = value ?? string.Empty; OnLayoutChanged(); }
        }

        public string Caption
        {
            get => m_caption;
            set { m_caption = value ?? string.Empty; OnLayoutChanged(); }
        }

        /// <summary>
        /// A shown column; VisibleIndex places it (a column made visible without an index comes
        /// last).
        /// </summary>
        public bool Visible
        {
            get => m_visible;
            set
            {
                m_visible = value;
                if (!value)
                    m_visibleIndex = -1;
                OnLayoutChanged();
            }
        }

        /// <summary>
        /// The place among the shown columns; a negative index hides the column.
        /// </summary>
        public int VisibleIndex
        {
            get => m_visibleIndex;
            set
            {
                m_visibleIndex = value < 0 ? -1 : value;
                m_visible = value >= 0;
                OnLayoutChanged();
            }
        }

        public int Width
        {
            get => m_width;
            set { m_width = Math.Max(0, value); OnLayoutChanged(); }
        }

        public int MinWidth
        {
            get => m_minWidth;
            set { m_minWidth = Math.Max(0, value); OnLayoutChanged(); }
        }

        /// <summary>
        /// The in-place editor of the column's cells; without one, the view picks an editor for the
        /// field's type.
        /// </summary>
        public RepositoryItem ColumnEdit
        {
            get => m_columnEdit;
            set
            {
                m_columnEdit = value;
                View?.OnColumnEditChanged(this);
            }
        }

        /// <summary>
        /// Other than Bound, the column's values come from the view's CustomUnboundColumnData.
        /// </summary>
        public UnboundColumnType UnboundType
        {
            get => m_unboundType;
            set { m_unboundType = value; OnLayoutChanged(); }
        }

        public ColumnSortOrder SortOrder
        {
            get => m_sortOrder;
            set
            {
                m_sortOrder = value;
                View?.OnSortChanged();
            }
        }

        /// <summary>
        /// A grouped column (0 or more) sorts the rows before the sorted columns and is not shown
        /// as a column of its own.
        /// </summary>
        public int GroupIndex
        {
            get => m_groupIndex;
            set
            {
                m_groupIndex = value < 0 ? -1 : value;
                View?.OnSortChanged();
                OnLayoutChanged();
            }
        }

        public string ToolTip
        {
            get => m_toolTip;
            set { m_toolTip = value ?? string.Empty; OnLayoutChanged(); }
        }

        public OptionsColumn OptionsColumn { get; }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        /// <summary>
        /// Styling only here: the editor's buttons show while a cell is edited.
        /// </summary>
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>
        /// The header text: the Caption, or the FieldName split into words.
        /// </summary>
        internal string GetCaption()
        {
            if (!string.IsNullOrEmpty(m_caption))
                return m_caption;
            return SplitFieldName(m_fieldName);
        }

        public override string ToString()
        {
            return GetCaption();
        }

        internal bool IsUnbound => m_unboundType != UnboundColumnType.Bound;

        /// <summary>
        /// Takes the width the user dragged the column to.
        /// </summary>
        internal void SetWidthCore(int width)
        {
            m_width = width;
        }

        internal void SetSortOrderCore(ColumnSortOrder sortOrder)
        {
            m_sortOrder = sortOrder;
        }

        private void OnLayoutChanged()
        {
            View?.OnColumnLayoutChanged();
        }

        private static string SplitFieldName(string fieldName)
        {
            var text = new StringBuilder();
            for (int i = 0; i < fieldName.Length; i++)
            {
                char c = fieldName[i];
                bool wordStart = i > 0 && char.IsUpper(c)
                    && (char.IsLower(fieldName[i - 1]) || (i + 1 < fieldName.Length && char.IsLower(fieldName[i + 1]) && char.IsUpper(fieldName[i - 1])));
                if (wordStart)
                    text.Append(' ');
                text.Append(c == '_' ? ' ' : c);
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// What a column lets the user do. AllowEdit and ReadOnly are honoured by the view's in-place
    /// editing; FixedWidth keeps the user from resizing; ShowCaption hides the header text.
    /// </summary>
    public class OptionsColumn
    {
        private readonly Action m_changed;
        private bool m_fixedWidth;
        private bool m_showCaption = true;

        internal OptionsColumn(Action changed)
        {
            m_changed = changed;
        }

        public bool AllowEdit { get; set; } = true;

        public bool ReadOnly { get; set; }

        public bool FixedWidth
        {
            get => m_fixedWidth;
            set { m_fixedWidth = value; m_changed(); }
        }

        public bool ShowCaption
        {
            get => m_showCaption;
            set { m_showCaption = value; m_changed(); }
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView m_view;

        internal GridColumnCollection(ColumnView view)
        {
            m_view = view;
        }

        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);

        internal GridColumn ColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.Ordinal))
                ?? this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        public void AddRange(GridColumn[] columns)
        {
            m_view.BeginColumnsUpdate();
            try
            {
                foreach (var column in columns)
                    Add(column);
            }
            finally
            {
                m_view.EndColumnsUpdate();
            }
        }

        /// <summary>
        /// Adds a shown column for the field, after the shown columns.
        /// </summary>
        public GridColumn AddVisible(string fieldName, string caption)
        {
            var column = new GridColumn { FieldName = fieldName, Caption = caption };
            Add(column);
            column.VisibleIndex = this.Count(c => c.Visible && c != column);
            return column;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            item.View?.Columns.Remove(item);
            base.InsertItem(index, item);
            item.View = m_view;
            m_view.OnColumnLayoutChanged();
            m_view.OnSortChanged();
        }

        protected override void SetItem(int index, GridColumn item)
        {
            this[index].View = null;
            base.SetItem(index, item);
            item.View = m_view;
            m_view.OnColumnLayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            m_view.OnColumnLayoutChanged();
            m_view.OnSortChanged();
        }

        protected override void ClearItems()
        {
            foreach (var column in this)
                column.View = null;
            base.ClearItems();
            m_view.OnColumnLayoutChanged();
            m_view.OnSortChanged();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }

        public ColumnSortOrder SortOrder { get; }
    }

    /// <summary>
    /// The view's sorting: adding sort infos sets the columns' SortOrder, in that order.
    /// </summary>
    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly ColumnView m_view;

        internal GridColumnSortInfoCollection(ColumnView view)
        {
            m_view = view;
        }

        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (var info in sortInfos)
                Add(info);
        }

        internal IEnumerable<GridColumnSortInfo> Effective()
        {
            return this.Where(i => i.Column != null && i.SortOrder != ColumnSortOrder.None);
        }

        protected override void InsertItem(int index, GridColumnSortInfo item)
        {
            item.Column?.SetSortOrderCore(item.SortOrder);
            base.InsertItem(index, item);
            m_view.OnSortChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_view.OnSortChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_view.OnSortChanged();
        }
    }
}
