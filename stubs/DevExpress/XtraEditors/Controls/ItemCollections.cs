// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Controls): the item lists of
// the combo box, radio group and checked combo box editors, and the columns of a lookup editor.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// A list that tells its owner (the repository item) of every change.
    /// </summary>
    public abstract class NotifyingCollection<T> : Collection<T>
    {
        private readonly Action m_changed;
        private int m_updateCount;

        internal NotifyingCollection(Action changed)
        {
            m_changed = changed;
        }

        public void AddRange(T[] items)
        {
            BeginUpdate();
            try
            {
                foreach (var item in items)
                    Add(item);
            }
            finally
            {
                EndUpdate();
            }
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0 && --m_updateCount == 0)
                m_changed();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            if (m_updateCount == 0)
                m_changed();
        }
    }

    /// <summary>
    /// The items of a combo box; any objects, shown by their ToString().
    /// </summary>
    public class ComboBoxItemCollection : NotifyingCollection<object>
    {
        internal ComboBoxItemCollection(Action changed) : base(changed)
        {
        }

        public void AddRange(ICollection items)
        {
            BeginUpdate();
            try
            {
                foreach (var item in items)
                    Add(item);
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; }

        public string Description { get; }
    }

    public class RadioGroupItemCollection : NotifyingCollection<RadioGroupItem>
    {
        internal RadioGroupItemCollection(Action changed) : base(changed)
        {
        }
    }

    /// <summary>
    /// Every property here is fixed at construction, whereas the suite's CheckedListBoxItem lets
    /// its value, description, check state and enabled state be set.
    /// </summary>
    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled)
        {
            Value = value;
            Description = description;
            CheckState = checkState;
            Enabled = enabled;
        }

        public object Value { get; }

        public string Description { get; }

        /// <summary>
        /// The state a new editor starts with; the editor's EditValue then decides.
        /// </summary>
        public CheckState CheckState { get; }

        public bool Enabled { get; }

        public override string ToString()
        {
            return Description ?? Convert.ToString(Value);
        }
    }

    public class CheckedListBoxItemCollection : NotifyingCollection<CheckedListBoxItem>
    {
        internal CheckedListBoxItemCollection(Action changed) : base(changed)
        {
        }

        public void Add(object value, string description, CheckState checkState, bool enabled)
        {
            Add(new CheckedListBoxItem(value, description, checkState, enabled));
        }
    }

    /// <summary>
    /// A column of a lookup editor's popup: a field of the data source's rows.
    /// </summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption)
            : this(fieldName, caption, 0)
        {
        }

        public LookUpColumnInfo(string fieldName, int width, string caption)
            : this(fieldName, caption, width)
        {
        }

        public LookUpColumnInfo(string fieldName, string caption, int width)
            : this(fieldName, caption, width, FormatType.None, string.Empty, true, HorzAlignment.Default,
                ColumnSortOrder.None, DefaultBoolean.Default)
        {
        }

        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString,
            bool visible, HorzAlignment alignment, ColumnSortOrder sortOrder, DefaultBoolean allowSort)
        {
            // The formatType, alignment and allowSort arguments are ignored in this stub, whereas
            // the suite's LookUpColumnInfo keeps them as its FormatType, Alignment and AllowSort
            // properties.
            FieldName = fieldName;
            Caption = caption;
            Width = width;
            FormatString = formatString;
            Visible = visible;
            SortOrder = sortOrder;
        }

        public string FieldName { get; }

        public string Caption { get; }

        /// <summary>
        /// The column width in pixels; 0 lets the popup size the column.
        /// </summary>
        public int Width { get; }

        public string FormatString { get; }

        public bool Visible { get; }

        public ColumnSortOrder SortOrder { get; }
    }

    public class LookUpColumnInfoCollection : NotifyingCollection<LookUpColumnInfo>
    {
        internal LookUpColumnInfoCollection(Action changed) : base(changed)
        {
        }
    }
}
