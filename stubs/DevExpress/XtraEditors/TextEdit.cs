// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a one-line text editor over
// a TextBox.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        private readonly TextBox m_textBox;
        private bool m_inTextInput;
        private bool m_showsNullText;

        public TextEdit() : this(new RepositoryItemTextEdit())
        {
        }

        protected internal TextEdit(RepositoryItemTextEdit properties) : base(properties)
        {
            m_textBox = CreateTextBox();
            m_textBox.TextChanged += (s, e) =>
            {
                if (!IsUpdatingDisplay)
                    OnTextInput();
            };
            // Leave and Validating come only while the form is active; GotFocus and LostFocus always
            // come, so both pairs are taken (what they do may run twice).
            m_textBox.Enter += (s, e) => OnTextBoxEnter();
            m_textBox.GotFocus += (s, e) => OnTextBoxEnter();
            m_textBox.Leave += (s, e) => OnTextBoxLeave();
            m_textBox.LostFocus += (s, e) => OnTextBoxLeave();
            m_textBox.KeyDown += (s, e) => OnTextBoxKeyDown(e);
            m_textBox.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    Properties.RaiseBeforeShowMenu(this, new BeforeShowMenuEventArgs(e.Location));
            };
            SetInnerControl(m_textBox);
        }

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        public int SelectionStart
        {
            get => m_textBox.SelectionStart;
            set => m_textBox.SelectionStart = value;
        }

        public int SelectionLength
        {
            get => m_textBox.SelectionLength;
            set => m_textBox.SelectionLength = value;
        }

        protected TextBox TextBox => m_textBox;

        /// <summary>
        /// False when the text box only shows the value (read-only, or a pick-only editor).
        /// </summary>
        protected virtual bool IsTextEditable => !Properties.ReadOnly;

        protected virtual TextBox CreateTextBox()
        {
            return new TextBox();
        }

        /// <summary>
        /// Takes the text the user typed; false when the new value was refused. By default the text
        /// is the value.
        /// </summary>
        protected virtual bool ApplyTextInput(string text)
        {
            return ChangeEditValue(text);
        }

        /// <summary>
        /// Called when the text box loses the focus; shows the value again as the editor formats it.
        /// </summary>
        protected virtual void OnTextBoxLeave()
        {
            RefreshDisplay();
        }

        private void OnTextBoxEnter()
        {
            if (m_showsNullText)
                RefreshDisplay();
        }

        protected virtual void OnTextBoxKeyDown(KeyEventArgs e)
        {
        }

        protected override void UpdateDisplay()
        {
            var p = Properties;
            m_textBox.ReadOnly = !IsTextEditable;
            m_textBox.BackColor = p.ReadOnly ? SystemColors.Control : SystemColors.Window;
            if (p.UseSystemPasswordChar)
                m_textBox.UseSystemPasswordChar = true;
            else if (p.PasswordChar != '\0')
                m_textBox.PasswordChar = p.PasswordChar;

            // While the user types, the text box already holds what they typed.
            if (m_inTextInput)
                return;
            // An empty editor without the focus shows its prompt or NullText, greyed.
            object value = EditValue;
            string hint = string.IsNullOrEmpty(p.NullValuePrompt) ? p.NullText : p.NullValuePrompt;
            m_showsNullText = (value == null || value is DBNull || (value is string str && str.Length == 0))
                && !string.IsNullOrEmpty(hint) && !m_textBox.Focused;
            string text = m_showsNullText ? hint : GetDisplayText();
            m_textBox.ForeColor = m_showsNullText ? SystemColors.GrayText : SystemColors.WindowText;
            if (m_textBox.Text != text)
                m_textBox.Text = text;
        }

        private void OnTextInput()
        {
            bool accepted;
            m_inTextInput = true;
            try
            {
                accepted = ApplyTextInput(m_textBox.Text);
            }
            catch (ArgumentException)
            {
                // A binding that cannot parse the text (letters for a number) throws under Mono;
                // as with .NET's binding, the text stays in the box and is not written.
                accepted = true;
            }
            finally
            {
                m_inTextInput = false;
            }
            if (!accepted)
            {
                RefreshDisplay();
                m_textBox.SelectionStart = m_textBox.TextLength;
            }
        }
    }
}
