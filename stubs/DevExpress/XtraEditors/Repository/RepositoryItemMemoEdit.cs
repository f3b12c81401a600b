// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// multi-line text editor.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private bool m_wordWrap = true;
        private ScrollBars m_scrollBars = ScrollBars.Vertical;
        private bool m_acceptsTab;
        private bool m_acceptsReturn = true;

        public bool WordWrap
        {
            get => m_wordWrap;
            set { m_wordWrap = value; OnPropertiesChanged(); }
        }

        public ScrollBars ScrollBars
        {
            get => m_scrollBars;
            set { m_scrollBars = value; OnPropertiesChanged(); }
        }

        public bool AcceptsTab
        {
            get => m_acceptsTab;
            set { m_acceptsTab = value; OnPropertiesChanged(); }
        }

        public bool AcceptsReturn
        {
            get => m_acceptsReturn;
            set { m_acceptsReturn = value; OnPropertiesChanged(); }
        }

        public override BaseEdit CreateEditor()
        {
            return new MemoEdit(this);
        }
    }
}
