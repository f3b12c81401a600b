// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// lookup editor, which picks a row of DataSource, shows its DisplayMember and takes its
// ValueMember as value.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        private object m_dataSource;
        private string m_displayMember = string.Empty;
        private string m_valueMember = string.Empty;

        public RepositoryItemLookUpEdit()
        {
            Columns = new LookUpColumnInfoCollection(OnPropertiesChanged);
            NullText = "[EditValue is null]";
        }

        /// <summary>
        /// The rows: an IList, a BindingSource, a DataTable or another IListSource.
        /// </summary>
        public object DataSource
        {
            get => m_dataSource;
            set { m_dataSource = value; OnPropertiesChanged(); }
        }

        public string DisplayMember
        {
            get => m_displayMember;
            set { m_displayMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        public string ValueMember
        {
            get => m_valueMember;
            set { m_valueMember = value ?? string.Empty; OnPropertiesChanged(); }
        }

        /// <summary>
        /// The columns of the popup; without any, it lists the DisplayMember.
        /// </summary>
        public LookUpColumnInfoCollection Columns { get; }

        public bool ShowHeader { get; set; } = true;

        /// <summary>
        /// Styling only here.
        /// </summary>
        public bool ShowFooter { get; set; } = true;

        /// <summary>
        /// Styling only here: the popup sizes its columns to their content anyway.
        /// </summary>
        public BestFitMode BestFitMode { get; set; }

        /// <summary>
        /// The popup's width; 0 or less takes the editor's width or the columns' widths.
        /// </summary>
        public int PopupWidth { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new LookUpEdit(this);
        }

        /// <summary>
        /// The row of DataSource whose ValueMember is keyValue; null when none is.
        /// </summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            if (keyValue == null || keyValue is DBNull)
                return null;
            foreach (var row in GetRows())
            {
                if (KeysEqual(GetFieldValue(row, m_valueMember), keyValue))
                    return row;
            }
            return null;
        }

        /// <summary>
        /// The DisplayMember of the row the value picks; a value with no row shows as it is.
        /// </summary>
        public override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull)
                return base.GetDisplayText(editValue);
            object row = GetDataSourceRowByKeyValue(editValue);
            return row == null ? Convert.ToString(editValue) : GetRowDisplayText(row);
        }

        internal IList GetRows()
        {
            if (m_dataSource == null)
                return new object[0];
            if (ListBindingHelper.GetList(m_dataSource) is IList list)
                return list;
            if (m_dataSource is IEnumerable enumerable)
                return enumerable.Cast<object>().ToList();
            return new object[0];
        }

        internal string GetRowDisplayText(object row)
        {
            return Convert.ToString(GetFieldValue(row, m_displayMember));
        }

        internal object GetRowValue(object row)
        {
            return GetFieldValue(row, m_valueMember);
        }

        internal static object GetFieldValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName))
                return row;
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(fieldName, true);
            return property?.GetValue(row);
        }

        private static bool KeysEqual(object rowValue, object keyValue)
        {
            if (Equals(rowValue, keyValue))
                return true;
            // A key bound from a property of another type (an int against a long column, an
            // enum against its name) still finds its row.
            return rowValue != null && !(rowValue is DBNull) && Convert.ToString(rowValue) == Convert.ToString(keyValue);
        }
    }
}
