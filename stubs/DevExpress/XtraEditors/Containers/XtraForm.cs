// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): the form base, a plain
// System.Windows.Forms Form.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
