// Stand-in for the DevExpress WinForms suite (DevExpress.Data): the arguments of a change of the
// selected rows of a view.
using System.ComponentModel;

namespace DevExpress.Data
{
    public class SelectionChangedEventArgs : CollectionChangeEventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
            : base(action, null)
        {
            ControllerRow = controllerRow;
        }

        public int ControllerRow { get; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
