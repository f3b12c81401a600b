// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// combo box whose popup checks several items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The value is the checked items' values as text, joined by ", " (so a flags enum's value
    /// reads the same way).
    /// </summary>
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupContainerEdit
    {
        private const string Separator = ", ";

        public RepositoryItemCheckedComboBoxEdit()
        {
            Items = new CheckedListBoxItemCollection(OnPropertiesChanged);
        }

        public CheckedListBoxItemCollection Items { get; }

        public override BaseEdit CreateEditor()
        {
            return new CheckedComboBoxEdit(this);
        }

        /// <summary>
        /// The descriptions of the checked items; a value with no known item shows as it is.
        /// </summary>
        public override string GetDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull)
                return base.GetDisplayText(editValue);
            var values = SplitValue(editValue);
            var items = Items.Where(i => values.Contains(Convert.ToString(i.Value))).ToList();
            if (items.Count == 0)
                return Convert.ToString(editValue);
            return string.Join(Separator, items.Select(i => i.ToString()));
        }

        internal bool IsChecked(CheckedListBoxItem item, object editValue)
        {
            if (editValue == null || editValue is DBNull)
                return item.CheckState == System.Windows.Forms.CheckState.Checked;
            return SplitValue(editValue).Contains(Convert.ToString(item.Value));
        }

        internal static string JoinValues(IEnumerable<CheckedListBoxItem> checkedItems)
        {
            return string.Join(Separator, checkedItems.Select(i => Convert.ToString(i.Value)));
        }

        private static HashSet<string> SplitValue(object editValue)
        {
            IEnumerable<string> parts = editValue is IEnumerable list && !(editValue is string)
                ? list.Cast<object>().Select(v => Convert.ToString(v))
                : Convert.ToString(editValue).Split(',');
            return new HashSet<string>(parts.Select(p => p.Trim()).Where(p => p.Length > 0));
        }
    }
}
