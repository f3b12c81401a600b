using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Belveza.Forms
{
    /// <summary>
    /// Lets the user pick one item of DataSource, shown as a radio button each (the item's
    /// DisplayMember property, or its text). The first item is picked until the user picks
    /// another; OK is enabled only while an item is picked.
    /// </summary>
    public class RadioButtonDialog : XtraForm
    {
        private const int OptionHeight = 26;

        private readonly GroupControl m_group;
        private readonly RadioGroup m_radioGroup;
        private readonly SimpleButton m_btnOK;
        private readonly List<object> m_items = new List<object>();
        private object m_dataSource;
        private string m_displayMember = string.Empty;

        public RadioButtonDialog()
        {
            SuspendLayout();
            Text = "Choose an option";
            Padding = new Padding(10);
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterParent;

            m_radioGroup = new RadioGroup { Name = "rgOptions", Dock = DockStyle.Fill };
            m_radioGroup.SelectedIndexChanged += (s, e) => UpdateOkEnabled();
            m_group = new GroupControl { Name = "gcOptions", Dock = DockStyle.Fill, Text = "Options", Padding = new Padding(6) };
            m_group.Controls.Add(m_radioGroup);

            var buttons = DialogTools.CreateOkCancelBar(out m_btnOK, out SimpleButton btnCancel);
            m_btnOK.Enabled = false;

            Controls.Add(m_group);
            Controls.Add(buttons);
            AcceptButton = m_btnOK;
            CancelButton = btnCancel;
            MinimumSize = new Size(260, 160);
            ClientSize = new Size(360, 160);
            ResumeLayout(false);
        }

        /// <summary>
        /// The items to pick from: any list or enumeration.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                RebuildOptions();
            }
        }

        /// <summary>
        /// The property of the items whose value an option shows; empty shows the item's text.
        /// </summary>
        public string DisplayMember
        {
            get { return m_displayMember; }
            set
            {
                m_displayMember = value ?? string.Empty;
                RebuildOptions();
            }
        }

        /// <summary>
        /// The index of the picked item in DataSource; -1 when none is picked.
        /// </summary>
        public int SelectedOptionIndex
        {
            get
            {
                object value = m_radioGroup.EditValue;
                return value is int ? (int)value : -1;
            }
            set
            {
                m_radioGroup.EditValue = value >= 0 && value < m_items.Count ? (object)value : null;
                UpdateOkEnabled();
            }
        }

        /// <summary>
        /// The picked item itself; null when none is picked.
        /// </summary>
        public object SelectedOptionValue
        {
            get
            {
                int index = SelectedOptionIndex;
                return index >= 0 && index < m_items.Count ? m_items[index] : null;
            }
        }

        /// <summary>
        /// The text above the options.
        /// </summary>
        internal void SetGroupCaption(string caption)
        {
            m_group.Text = caption ?? string.Empty;
        }

        /// <summary>
        /// The values of the radio items are the item indexes, so equal items stay apart.
        /// </summary>
        private void RebuildOptions()
        {
            object picked = SelectedOptionValue;
            m_items.Clear();
            if (m_dataSource is IEnumerable && !(m_dataSource is string))
            {
                foreach (object item in (IEnumerable)m_dataSource)
                    m_items.Add(item);
            }
            else if (m_dataSource != null)
            {
                m_items.Add(m_dataSource);
            }

            m_radioGroup.Properties.Items.Clear();
            for (int i = 0; i < m_items.Count; i++)
                m_radioGroup.Properties.Items.Add(new RadioGroupItem(i, GetDisplayText(m_items[i])));

            int index = picked == null ? -1 : m_items.IndexOf(picked);
            SelectedOptionIndex = index >= 0 ? index : (m_items.Count > 0 ? 0 : -1);

            int rows = Math.Max(1, Math.Min(m_items.Count, 16));
            ClientSize = new Size(ClientSize.Width, Padding.Vertical + 38 + 36 + rows * OptionHeight);
        }

        private string GetDisplayText(object item)
        {
            if (item == null)
                return string.Empty;
            if (!string.IsNullOrEmpty(m_displayMember))
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(m_displayMember, true);
                if (property != null)
                    return Convert.ToString(property.GetValue(item));
            }
            return item.ToString();
        }

        private void UpdateOkEnabled()
        {
            m_btnOK.Enabled = SelectedOptionIndex >= 0;
        }
    }
}
