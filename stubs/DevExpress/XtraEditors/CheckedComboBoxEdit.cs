// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a combo box whose popup checks
// several of Properties.Items; the value is the checked values joined by ", ".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The items are checked in the popup only; OK or a click outside takes the checks, Cancel or
    /// Escape drops them.
    /// </summary>
    public class CheckedComboBoxEdit : PopupContainerEdit
    {
        public CheckedComboBoxEdit() : this(new RepositoryItemCheckedComboBoxEdit())
        {
        }

        protected internal CheckedComboBoxEdit(RepositoryItemCheckedComboBoxEdit properties) : base(properties)
        {
        }

        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;

        protected override bool IsTextEditable => false;

        protected override bool AcceptsOnClickOutside => true;

        protected override Control CreatePopupControl()
        {
            var list = new CheckedListBox { CheckOnClick = true, IntegralHeight = false, BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
            // Only Properties.Items are listed: no "(Select All)" entry is added, whereas
            // DevExpress shows one at the top of the list by default.
            foreach (var item in Properties.Items)
                list.Items.Add(item, Properties.IsChecked(item, EditValue));
            list.ItemCheck += (s, e) =>
            {
                if (!((CheckedListBoxItem)list.Items[e.Index]).Enabled)
                    e.NewValue = e.CurrentValue;
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 30 };
            // These captions are fixed English text, whereas DevExpress takes the popup button
            // texts from its localizer.
            var cancel = new Button { Text = "Cancel", Width = 75 };
            var ok = new Button { Text = "OK", Width = 75 };
            cancel.Click += (s, e) => ClosePopup(false);
            ok.Click += (s, e) => ClosePopup(true);
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            var panel = new Panel { BackColor = SystemColors.Window, Tag = list };
            panel.Controls.Add(list);
            panel.Controls.Add(buttons);
            panel.Size = new Size(Math.Max(Width, 200), Math.Max(1, Math.Min(Properties.Items.Count, 12)) * (list.ItemHeight + 2) + 40);
            panel.GotFocus += (s, e) => list.Focus();
            return panel;
        }

        protected override void AcceptPopupValue(Control content)
        {
            var list = (CheckedListBox)content.Tag;
            var checkedItems = new List<CheckedListBoxItem>();
            foreach (var item in list.CheckedItems)
                checkedItems.Add((CheckedListBoxItem)item);
            ChangeEditValue(RepositoryItemCheckedComboBoxEdit.JoinValues(checkedItems));
        }

        protected override void OnPopupClosed(Control content)
        {
            content.Dispose();
        }
    }
}
