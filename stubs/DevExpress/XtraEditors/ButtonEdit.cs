// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a text editor with buttons
// (System.Windows.Forms buttons beside the text box) that raise ButtonPressed and ButtonClick.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        private readonly List<Control> m_buttonControls = new List<Control>();
        private int m_buttonsVersion = -1;

        public ButtonEdit() : this(new RepositoryItemButtonEdit())
        {
        }

        protected internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties)
        {
        }

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        public event ButtonPressedEventHandler ButtonClick
        {
            add => Properties.ButtonClick += value;
            remove => Properties.ButtonClick -= value;
        }

        public event ButtonPressedEventHandler ButtonPressed
        {
            add => Properties.ButtonPressed += value;
            remove => Properties.ButtonPressed -= value;
        }

        protected override bool IsTextEditable => base.IsTextEditable && Properties.TextEditStyle == TextEditStyles.Standard;

        /// <summary>
        /// Called when a button is clicked; raises ButtonClick.
        /// </summary>
        protected virtual void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(buttonInfo.Button));
        }

        /// <summary>
        /// Called when a button is pressed down; raises ButtonPressed.
        /// </summary>
        protected virtual void OnPressButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            Properties.RaiseButtonPressed(this, new ButtonPressedEventArgs(buttonInfo.Button));
        }

        /// <summary>
        /// Makes the control that shows one of the Properties' buttons.
        /// </summary>
        protected virtual Control CreateButtonControl(EditorButton button)
        {
            var control = new Button
            {
                TabStop = false,
                Enabled = button.Enabled,
                Image = button.ImageOptions.Image,
                Text = button.ImageOptions.Image != null && button.Caption.Length == 0 ? string.Empty : GetButtonText(button)
            };
            control.Width = button.Width > 0 ? button.Width
                : button.Caption.Length > 0 ? TextRenderer.MeasureText(button.Caption, control.Font).Width + 12 : 22;
            control.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                    OnPressButton(new EditorButtonObjectInfoArgs(button, null));
            };
            control.Click += (s, e) => OnClickButton(new EditorButtonObjectInfoArgs(button, null));
            ControlToolTips.Set(control, button.ToolTip);
            return control;
        }

        protected override void UpdateDisplay()
        {
            base.UpdateDisplay();
            var p = Properties;
            // A drop-down without its text editor still shows its value, read-only.
            TextBox.Visible = p.TextEditStyle != TextEditStyles.HideTextEditor || this is PopupBaseEdit;
            if (m_buttonsVersion == p.ButtonsVersion)
                return;
            m_buttonsVersion = p.ButtonsVersion;

            foreach (var control in m_buttonControls)
            {
                Controls.Remove(control);
                control.Dispose();
            }
            m_buttonControls.Clear();
            // Docking places the controls added last outermost: the right-hand buttons are added
            // in their order so the first stays next to the text box.
            foreach (var button in p.Buttons)
            {
                if (!button.Visible)
                    continue;
                var control = CreateButtonControl(button);
                control.Dock = button.IsLeft ? DockStyle.Left : DockStyle.Right;
                m_buttonControls.Add(control);
            }
            if (!TextBox.Visible && m_buttonControls.Count > 0)
                m_buttonControls[0].Dock = DockStyle.Fill;
            foreach (var control in m_buttonControls)
                Controls.Add(control);
            // The fill control is docked last, so it must stay first in the z-order.
            Controls.SetChildIndex(TextBox, 0);
            if (m_buttonControls.Count > 0 && m_buttonControls[0].Dock == DockStyle.Fill)
                Controls.SetChildIndex(m_buttonControls[0], 0);
        }

        private static string GetButtonText(EditorButton button)
        {
            if (button.Caption.Length > 0)
                return button.Caption;
            switch (button.Kind)
            {
                case ButtonPredefines.Ellipsis:
                    return "...";
                case ButtonPredefines.Combo:
                case ButtonPredefines.DropDown:
                case ButtonPredefines.Down:
                    return "\u25BE";
                case ButtonPredefines.Left:
                    return "\u25C2";
                case ButtonPredefines.Close:
                case ButtonPredefines.Delete:
                    return "\u00D7";
                case ButtonPredefines.Minus:
                    return "\u2212";
                case ButtonPredefines.Search:
                    return "\u2315";
                default:
                    return "\u2022";
            }
        }
    }
}
