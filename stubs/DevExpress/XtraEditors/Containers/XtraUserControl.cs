// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): the user-control base, a
// plain System.Windows.Forms UserControl.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }
}
