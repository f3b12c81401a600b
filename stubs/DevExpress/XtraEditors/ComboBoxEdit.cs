// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a combo box editor; its value
// is the item picked from the popup list of Properties.Items or, when the text box is editable,
// the text typed.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : PopupBaseEdit
    {
        private int m_selectedIndex = -1;

        public ComboBoxEdit() : this(new RepositoryItemComboBox())
        {
        }

        protected internal ComboBoxEdit(RepositoryItemComboBox properties) : base(properties)
        {
        }

        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

        public event EventHandler SelectedIndexChanged
        {
            add => Properties.SelectedIndexChanged += value;
            remove => Properties.SelectedIndexChanged -= value;
        }

        /// <summary>
        /// The index in Properties.Items of the item that is the value; -1 when none is.
        /// </summary>
        public int SelectedIndex
        {
            get => Properties.Items.IndexOf(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
        }

        public object SelectedItem
        {
            get
            {
                int index = SelectedIndex;
                return index >= 0 ? Properties.Items[index] : null;
            }
            set => EditValue = value;
        }

        /// <summary>
        /// Typed text that matches an item's text picks that item.
        /// </summary>
        protected override bool ApplyTextInput(string text)
        {
            foreach (var item in Properties.Items)
            {
                if (Convert.ToString(item) == text)
                    return ChangeEditValue(item);
            }
            return ChangeEditValue(text);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index != m_selectedIndex)
            {
                m_selectedIndex = index;
                Properties.RaiseSelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnTextBoxKeyDown(KeyEventArgs e)
        {
            base.OnTextBoxKeyDown(e);
            if (e.Handled || e.Alt || Properties.ReadOnly || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down))
                return;
            // Up and Down step through the items, in the order the popup lists them.
            var items = Properties.GetDisplayItems();
            if (items.Count == 0)
                return;
            int index = items.IndexOf(EditValue);
            index = e.KeyCode == Keys.Down ? Math.Min(items.Count - 1, index + 1) : Math.Max(0, index - 1);
            ChangeEditValue(items[index]);
            e.Handled = true;
        }

        protected override Control CreatePopupControl()
        {
            var list = new ListBox { IntegralHeight = false, BorderStyle = BorderStyle.None, BackColor = SystemColors.Window };
            var items = Properties.GetDisplayItems();
            foreach (var item in items)
                list.Items.Add(item);
            list.SelectedIndex = items.IndexOf(EditValue);
            // The popup list here is always sized for at most 12 rows, with one row's height when
            // there are no items; the suite's ComboBoxEdit takes its row count from
            // Properties.DropDownRows, 7 by default, which this stub does not read.
            list.Height = Math.Max(1, Math.Min(items.Count, 12)) * list.ItemHeight + 4;
            list.MouseClick += (s, e) =>
            {
                if (list.IndexFromPoint(e.Location) >= 0)
                    ClosePopup(true);
            };
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;
                    ClosePopup(true);
                }
            };
            return list;
        }

        protected override void AcceptPopupValue(Control content)
        {
            var list = (ListBox)content;
            if (list.SelectedIndex >= 0)
                ChangeEditValue(list.SelectedItem);
        }
    }
}
