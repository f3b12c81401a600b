// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// text editor.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char m_passwordChar;
        private bool m_useSystemPasswordChar;
        private string m_nullValuePrompt;

        public RepositoryItemTextEdit()
        {
            MaskSettings = new MaskSettings(OnPropertiesChanged);
        }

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
        /// The hint an empty editor shows while it does not have the focus.
        /// </summary>
        public string NullValuePrompt
        {
            get => m_nullValuePrompt;
            set { m_nullValuePrompt = value; OnPropertiesChanged(); }
        }

        public MaskSettings MaskSettings { get; }

        public event BeforeShowMenuEventHandler BeforeShowMenu;

        public override BaseEdit CreateEditor()
        {
            return new TextEdit(this);
        }

        internal void RaiseBeforeShowMenu(BaseEdit sender, BeforeShowMenuEventArgs e)
        {
            BeforeShowMenu?.Invoke(sender, e);
        }
    }
}
