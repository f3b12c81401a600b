// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a text editor whose popup
// shows Properties.PopupControl (a PopupContainerControl), which the program fills with its own
// controls.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupContainerEdit : PopupBaseEdit
    {
        public PopupContainerEdit() : this(new RepositoryItemPopupContainerEdit())
        {
        }

        protected internal PopupContainerEdit(RepositoryItemPopupContainerEdit properties) : base(properties)
        {
        }

        public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;

        protected override Control CreatePopupControl()
        {
            return Properties.PopupControl;
        }

        protected override Size GetPopupSize(Control content)
        {
            return new Size(Math.Max(Width, content.Width), content.Height);
        }

        /// <summary>
        /// The container belongs to the Properties and outlives the popup.
        /// </summary>
        protected override void OnPopupClosed(Control content)
        {
        }
    }
}
