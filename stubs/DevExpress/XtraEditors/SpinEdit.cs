// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a numeric editor with spin
// buttons; its value is a decimal.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The first button of Properties shows as the up and down spin buttons; the Up and Down keys
    /// and the mouse wheel spin too. Typed text is taken as the value at once and kept within
    /// MinValue..MaxValue when the editor is left.
    /// </summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit() : this(new RepositoryItemSpinEdit())
        {
        }

        protected internal SpinEdit(RepositoryItemSpinEdit properties) : base(properties)
        {
            TextBox.MouseWheel += (s, e) => Spin(e.Delta > 0 ? 1 : -1);
            ChangeEditValue(0m);
            IsModified = false;
        }

        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        /// <summary>
        /// A decimal, or null when the editor is empty; a value of another type is converted.
        /// </summary>
        [Bindable(true)]
        public override object EditValue
        {
            get => base.EditValue;
            set => base.EditValue = RepositoryItemSpinEdit.ToDecimal(value);
        }

        public decimal Value
        {
            get => RepositoryItemSpinEdit.ToDecimal(EditValue) ?? 0m;
            set => EditValue = value;
        }

        public event EventHandler ValueChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override bool ApplyTextInput(string text)
        {
            if (text.Trim().Length == 0)
                return Properties.AllowNullInput != DefaultBoolean.True || ChangeEditValue(null);
            decimal? value = RepositoryItemSpinEdit.ToDecimal(text);
            // Text that is no number yet (a lone minus sign) waits for more typing.
            return value == null || ChangeEditValue(Properties.IsFloatValue ? value.Value : decimal.Truncate(value.Value));
        }

        protected override void OnTextBoxLeave()
        {
            decimal? value = RepositoryItemSpinEdit.ToDecimal(EditValue);
            if (value != null)
                ChangeEditValue(Properties.Constrain(value.Value));
            base.OnTextBoxLeave();
        }

        protected override void OnTextBoxKeyDown(KeyEventArgs e)
        {
            base.OnTextBoxKeyDown(e);
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Spin(e.KeyCode == Keys.Up ? 1 : -1);
                e.Handled = true;
            }
        }

        protected override Control CreateButtonControl(EditorButton button)
        {
            if (Properties.Buttons.Count == 0 || Properties.Buttons[0] != button)
                return base.CreateButtonControl(button);
            var panel = new Panel { Width = button.Width > 0 ? button.Width : 18 };
            var down = new SpinButton(ScrollButton.Down) { Dock = DockStyle.Bottom };
            var up = new SpinButton(ScrollButton.Up) { Dock = DockStyle.Fill };
            panel.Resize += (s, e) => down.Height = panel.Height / 2;
            up.Click += (s, e) => Spin(1);
            down.Click += (s, e) => Spin(-1);
            panel.Controls.Add(up);
            panel.Controls.Add(down);
            return panel;
        }

        /// <summary>
        /// One half of the spin button pair, painted as a scroll button with its arrow.
        /// </summary>
        private sealed class SpinButton : Button
        {
            private readonly ScrollButton m_direction;
            private bool m_pushed;

            public SpinButton(ScrollButton direction)
            {
                m_direction = direction;
                TabStop = false;
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                m_pushed = true;
                base.OnMouseDown(e);
                Invalidate();
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                m_pushed = false;
                base.OnMouseUp(e);
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                ControlPaint.DrawScrollButton(e.Graphics, ClientRectangle, m_direction,
                    !Enabled ? ButtonState.Inactive : m_pushed ? ButtonState.Pushed : ButtonState.Normal);
            }
        }

        private void Spin(int steps)
        {
            if (Properties.ReadOnly || !Enabled)
                return;
            ChangeEditValue(Properties.Constrain(Value + steps));
            RefreshDisplay();
        }
    }
}
