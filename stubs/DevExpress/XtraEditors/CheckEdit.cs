// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a check box editor over a
// CheckBox; EditValue is a bool, Text is the caption.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox m_checkBox;
        private bool m_checked;

        public CheckEdit() : this(new RepositoryItemCheckEdit())
        {
        }

        protected internal CheckEdit(RepositoryItemCheckEdit properties) : base(properties)
        {
            m_checkBox = new CheckBox { AutoCheck = true };
            m_checkBox.CheckedChanged += (s, e) =>
            {
                if (IsUpdatingDisplay)
                    return;
                // Checked editors of a radio group are unchecked only by checking another one.
                if (!m_checkBox.Checked && Properties.RadioGroupIndex >= 0)
                {
                    RefreshDisplay();
                    return;
                }
                ChangeEditValue(m_checkBox.Checked);
            };
            SetInnerControl(m_checkBox);
            ChangeEditValue(false);
            IsModified = false;
        }

        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        [Bindable(true)]
        public bool Checked
        {
            get => RepositoryItemCheckEdit.IsChecked(EditValue);
            set => EditValue = value;
        }

        /// <summary>
        /// The caption (Properties.Caption).
        /// </summary>
        public override string Text
        {
            get => Properties.Caption;
            set => Properties.Caption = value;
        }

        public event EventHandler CheckedChanged
        {
            add => Properties.CheckedChanged += value;
            remove => Properties.CheckedChanged -= value;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            bool isChecked = Checked;
            if (isChecked == m_checked)
                return;
            m_checked = isChecked;
            if (isChecked)
                UncheckRadioGroup();
            Properties.RaiseCheckedChanged(this, EventArgs.Empty);
        }

        protected override void UpdateDisplay()
        {
            m_checkBox.Text = Properties.Caption;
            m_checkBox.AutoCheck = !Properties.ReadOnly;
            m_checkBox.Checked = Checked;
        }

        private void UncheckRadioGroup()
        {
            int group = Properties.RadioGroupIndex;
            if (group < 0 || Parent == null)
                return;
            // The group is looked for in the whole user control or form, as a layout control may
            // place its editors in panels of their own.
            Control root = Parent;
            while (root.Parent != null && !(root is ContainerControl))
                root = root.Parent;
            UncheckRadioGroup(root, group);
        }

        private void UncheckRadioGroup(Control parent, int group)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is CheckEdit other && other != this && other.Properties.RadioGroupIndex == group && other.Checked)
                    other.Checked = false;
                else if (!(control is BaseEdit))
                    UncheckRadioGroup(control, group);
            }
        }
    }
}
