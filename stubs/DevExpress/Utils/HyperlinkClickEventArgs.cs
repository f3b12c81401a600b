// Stand-in for the DevExpress WinForms suite (DevExpress.Utils): the arguments of a click on a
// link in a label's HTML text.
using System;

namespace DevExpress.Utils
{
    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
}
