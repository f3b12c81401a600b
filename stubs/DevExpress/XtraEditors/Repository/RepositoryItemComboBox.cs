// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// combo box editor.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        private bool m_sorted;

        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection(OnPropertiesChanged);
        }

        public ComboBoxItemCollection Items { get; }

        /// <summary>
        /// True lists the items in the popup sorted by their text.
        /// </summary>
        public bool Sorted
        {
            get => m_sorted;
            set { m_sorted = value; OnPropertiesChanged(); }
        }

        public event EventHandler SelectedIndexChanged;

        public override BaseEdit CreateEditor()
        {
            return new ComboBoxEdit(this);
        }

        /// <summary>
        /// The items in the order the popup lists them.
        /// </summary>
        internal IList<object> GetDisplayItems()
        {
            if (!m_sorted)
                return Items.ToList();
            return Items.OrderBy(i => Convert.ToString(i), StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        internal void RaiseSelectedIndexChanged(BaseEdit sender, EventArgs e)
        {
            SelectedIndexChanged?.Invoke(sender, e);
        }
    }
}
