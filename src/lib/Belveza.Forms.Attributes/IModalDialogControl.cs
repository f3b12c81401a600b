using System;
using System.Windows.Forms;

namespace Belveza.Forms.Attributes
{
    /// <summary>
    /// A control hosted as the main control of a ModalDialog: it enables the dialog's OK button and
    /// has the last word on closing.
    /// </summary>
    public interface IModalDialogControl
    {
        bool OkEnabled { get; }

        event EventHandler OkEnabledChanged;

        /// <summary>
        /// Called when the dialog is about to close with the result; the control may change the
        /// result, and returning false keeps the dialog open.
        /// </summary>
        bool OnDialogClose(ref DialogResult result);
    }
}
