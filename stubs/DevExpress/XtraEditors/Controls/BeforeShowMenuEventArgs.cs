// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Controls): raised before a
// text editor shows its context menu.
using System;
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    public class BeforeShowMenuEventArgs : EventArgs
    {
        public BeforeShowMenuEventArgs(Point location)
        {
            Location = location;
        }

        public Point Location { get; }
    }

    public delegate void BeforeShowMenuEventHandler(object sender, BeforeShowMenuEventArgs e);
}
