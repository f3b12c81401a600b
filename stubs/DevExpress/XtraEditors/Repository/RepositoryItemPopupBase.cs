// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of an
// editor with a drop-down popup.
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public abstract class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        /// <summary>
        /// The smallest size of the popup window.
        /// </summary>
        public Size PopupFormMinSize { get; set; }

        /// <summary>
        /// Raised before the popup opens; cancelling it keeps the popup closed.
        /// </summary>
        public event CancelEventHandler QueryPopUp;

        /// <summary>
        /// The button that opens the popup (the first); the others raise ButtonClick.
        /// </summary>
        internal bool IsActionButton(EditorButton button)
        {
            return Buttons.Count > 0 && Buttons[0] == button;
        }

        protected override EditorButton CreateDefaultButton()
        {
            return new EditorButton(ButtonPredefines.Combo);
        }

        internal void RaiseQueryPopUp(BaseEdit sender, CancelEventArgs e)
        {
            QueryPopUp?.Invoke(sender, e);
        }
    }
}
