// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// search box.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSearchControl : RepositoryItemTextEdit
    {
        private object m_client;

        /// <summary>
        /// The control the search box filters: a grid (an ISearchControlClient).
        /// </summary>
        public object Client
        {
            get => m_client;
            set { m_client = value; OnPropertiesChanged(); }
        }

        public override BaseEdit CreateEditor()
        {
            return new SearchControl(this);
        }
    }
}
