// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a one-line text editor over
// a TextBox.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        private readonly TextBox m_textBox;

        public TextEdit() : this(new RepositoryItemTextEdit())
        {
        }

        protected internal TextEdit(RepositoryItemTextEdit properties) : base(properties)
        {
            m_textBox = CreateTextBox();
            m_textBox.TextChanged += (s, e) =>
            {
                if (!IsUpdatingDisplay)
                    ChangeEditValue(m_textBox.Text);
            };
            SetInnerControl(m_textBox);
        }

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        protected TextBox TextBox => m_textBox;

        protected virtual TextBox CreateTextBox()
        {
            return new TextBox();
        }

        protected override void UpdateDisplay()
        {
            var p = Properties;
            m_textBox.ReadOnly = p.ReadOnly;
            if (p.UseSystemPasswordChar)
                m_textBox.UseSystemPasswordChar = true;
            else if (p.PasswordChar != '\0')
                m_textBox.PasswordChar = p.PasswordChar;
            string text = GetDisplayText();
            if (m_textBox.Text != text)
                m_textBox.Text = text;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char m_passwordChar;
        private bool m_useSystemPasswordChar;

        public char PasswordChar
        {
            get => m_passwordChar;
            set { m_passwordChar = value; OnPropertiesChanged(); }
        }

        public bool UseSystemPasswordChar
        {
            get => m_useSystemPasswordChar;
            set { m_useSystemPasswordChar = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// The hint shown in an empty editor; styling only here.
        /// </summary>
        public string NullValuePrompt { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new TextEdit(this);
        }
    }
}
