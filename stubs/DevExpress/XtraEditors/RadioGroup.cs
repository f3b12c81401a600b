// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a group of radio buttons,
// one per item of Properties.Items; EditValue is the Value of the checked item.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class RadioGroup : BaseEdit
    {
        private readonly Panel m_panel;
        private readonly List<RadioButton> m_buttons = new List<RadioButton>();
        private int m_selectedIndex = -1;

        public RadioGroup() : this(new RepositoryItemRadioGroup())
        {
        }

        protected internal RadioGroup(RepositoryItemRadioGroup properties) : base(properties)
        {
            m_panel = new Panel { BorderStyle = BorderStyle.FixedSingle };
            m_panel.Resize += (s, e) => LayoutButtons();
            SetInnerControl(m_panel);
        }

        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;

        public int SelectedIndex
        {
            get => Properties.IndexOf(EditValue);
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }

        public event EventHandler SelectedIndexChanged
        {
            add => Properties.SelectedIndexChanged += value;
            remove => Properties.SelectedIndexChanged -= value;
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

        protected override void UpdateDisplay()
        {
            var items = Properties.Items;
            bool rebuild = m_buttons.Count != items.Count;
            for (int i = 0; !rebuild && i < items.Count; i++)
                rebuild = m_buttons[i].Tag != items[i];
            if (rebuild)
            {
                foreach (var button in m_buttons)
                {
                    m_panel.Controls.Remove(button);
                    button.Dispose();
                }
                m_buttons.Clear();
                foreach (var item in items)
                {
                    var button = new RadioButton { Text = item.Description, Tag = item, AutoCheck = true };
                    button.CheckedChanged += OnButtonCheckedChanged;
                    m_buttons.Add(button);
                    m_panel.Controls.Add(button);
                }
                LayoutButtons();
            }
            int selected = SelectedIndex;
            for (int i = 0; i < m_buttons.Count; i++)
            {
                m_buttons[i].AutoCheck = !Properties.ReadOnly;
                m_buttons[i].Checked = i == selected;
            }
        }

        private void OnButtonCheckedChanged(object sender, EventArgs e)
        {
            var button = (RadioButton)sender;
            if (IsUpdatingDisplay || !button.Checked)
                return;
            if (!ChangeEditValue(((Controls.RadioGroupItem)button.Tag).Value))
                RefreshDisplay();
        }

        /// <summary>
        /// The items share the height evenly, one below the other.
        /// </summary>
        private void LayoutButtons()
        {
            if (m_buttons.Count == 0)
                return;
            int width = m_panel.ClientSize.Width - 8;
            int height = Math.Max(1, m_panel.ClientSize.Height / m_buttons.Count);
            for (int i = 0; i < m_buttons.Count; i++)
            {
                m_buttons[i].SetBounds(4, i * height, Math.Max(1, width), Math.Min(height, Math.Max(20, height)));
            }
        }
    }
}
