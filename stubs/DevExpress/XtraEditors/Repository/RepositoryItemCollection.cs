// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the repository
// items a control (a grid, a ribbon) keeps for its in-place editors.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }
    }
}
