// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a search box that passes its
// text to the control it filters (its Client).
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// What a search box filters; a grid implements it.
    /// </summary>
    public interface ISearchControlClient
    {
        void ApplyFindFilter(SearchInfoBase searchInfo);
    }

    public class SearchInfoBase
    {
        public SearchInfoBase(string searchText)
        {
            SearchText = searchText;
        }

        public string SearchText { get; }
    }

    /// <summary>
    /// Every change of the text applies it as find filter to the Client, when that is an
    /// ISearchControlClient.
    /// </summary>
    public class SearchControl : TextEdit
    {
        public SearchControl() : this(new RepositoryItemSearchControl())
        {
        }

        protected internal SearchControl(RepositoryItemSearchControl properties) : base(properties)
        {
        }

        public new RepositoryItemSearchControl Properties => (RepositoryItemSearchControl)base.Properties;

        public object Client
        {
            get => Properties.Client;
            set => Properties.Client = value;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            (Client as ISearchControlClient)?.ApplyFindFilter(new SearchInfoBase(Text));
        }
    }
}
