/*
 * Hosts any control in a modal dialog. The MainControl setter fills the group with it and sizes
 * the window from its original size. When it is an IModalDialogControl, the setter subscribes to
 * OkEnabledChanged so the OK button follows OkEnabled. The same control is asked through
 * OnDialogClose whether a close may go ahead and with which result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belveza.Forms.Attributes;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    /// <summary>
    /// Hosts a control in a captioned group above OK and Cancel. When the control is an
    /// IModalDialogControl, it enables OK and may change the result or keep the dialog open when
    /// it closes.
    /// </summary>
    public class ModalDialog : XtraForm
    {
        private readonly GroupControl m_group;
        /// <summary>
        /// Kept so its Enabled state can be switched; the Cancel button is only needed once, as the
        /// form's CancelButton.
        /// </summary>
        private readonly SimpleButton m_btnOK;
        private Control m_mainControl;

        public ModalDialog()
        {
            SuspendLayout();
            Padding = new Padding(10);
            ShowInTaskbar = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            m_group = new GroupControl { Name = "gcMain", Dock = DockStyle.Fill, Padding = new Padding(4) };

            var buttons = Belveza.Forms.DialogTools.CreateOkCancelBar(out m_btnOK, out SimpleButton btnCancel);

            Controls.Add(m_group);
            Controls.Add(buttons);
            CancelButton = btnCancel;
            ClientSize = new Size(640, 480);
            ResumeLayout(false);
        }

        /// <summary>
        /// The hosted control; it fills the group, and the dialog is sized to show it.
        /// </summary>
        [Browsable(false)]
        public Control MainControl
        {
            get { return m_mainControl; }
            set
            {
                // Assigning the current control again returns here, so its handler is never
                // subscribed twice.
                if (m_mainControl == value)
                    return;
                var oldModal = m_mainControl as IModalDialogControl;
                if (oldModal != null)
                    oldModal.OkEnabledChanged -= MainControl_OkEnabledChanged;
                // This only detaches the old control from the group without disposing it, so the
                // caller keeps ownership.
                if (m_mainControl != null)
                    m_group.Controls.Remove(m_mainControl);

                m_mainControl = value;
                if (m_mainControl != null)
                {
                    // The size is read before docking, since Fill would resize the control to the
                    // group. For a 400x300 control with 10-pixel padding, the width is
                    // max(400+20+16, 320) = 436 and the height is max(300+20+38+40, 200) = 398.
                    Size size = m_mainControl.Size;
                    m_mainControl.Dock = DockStyle.Fill;
                    m_group.Controls.Add(m_mainControl);
                    ClientSize = new Size(
                        Math.Max(size.Width + Padding.Horizontal + 16, 320),
                        Math.Max(size.Height + Padding.Vertical + 38 + 40, 200));
                }
                var modal = m_mainControl as IModalDialogControl;
                if (modal != null)
                    modal.OkEnabledChanged += MainControl_OkEnabledChanged;
                UpdateOkEnabled();
            }
        }

        /// <summary>
        /// The caption of the group around the hosted control.
        /// </summary>
        public string TextGroupControl
        {
            get { return m_group.Text; }
            set { m_group.Text = value ?? string.Empty; }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Base runs first so FormClosing handlers can cancel; a close cancelled there never
            // reaches OnDialogClose.
            base.OnFormClosing(e);
            var modal = m_mainControl as IModalDialogControl;
            if (e.Cancel || modal == null)
                return;

            DialogResult result = DialogResult;
            // The control may replace the result through ref, or return false to refuse the close.
            if (!modal.OnDialogClose(ref result))
            {
                e.Cancel = true;
                // Reset to None so the refused close is not taken as the dialog's answer.
                DialogResult = DialogResult.None;
                return;
            }
            DialogResult = result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing stops a control that outlives the dialog from keeping it reachable
                // through the event.
                var modal = m_mainControl as IModalDialogControl;
                if (modal != null)
                    modal.OkEnabledChanged -= MainControl_OkEnabledChanged;
            }
            base.Dispose(disposing);
        }

        private void MainControl_OkEnabledChanged(object sender, EventArgs e)
        {
            // The event may come from a worker thread; BeginInvoke moves the update to the UI
            // thread without blocking the raiser.
            if (InvokeRequired)
                BeginInvoke(new System.Action(UpdateOkEnabled));
            else
                UpdateOkEnabled();
        }

        private void UpdateOkEnabled()
        {
            var modal = m_mainControl as IModalDialogControl;
            m_btnOK.Enabled = modal == null || modal.OkEnabled;
        }
    }
}
