/*
 * Runs an action on a background thread behind a modal dialog and decides when that dialog closes.
 * OnShown starts the worker and a 100 ms timer. Both the timer ticks and the worker's last step
 * call CloseWhenDone on the UI thread, which reads the action's Finished flag and the error the
 * worker stored. ShowDialog then rethrows that stored error on the caller's thread. SetCaption and
 * SetDescription may be called from any thread because they go through RunOnUiThread.
 */
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Forms
{
    /// <summary>
    /// Shows a caption and a description with a running progress bar while an action runs on a
    /// background thread. The dialog closes with OK once the action is Finished; Esc closes it with
    /// Cancel and leaves the action running on its own. An exception thrown by the action closes
    /// the dialog and is thrown again by ShowDialog.
    /// </summary>
    public class WaitDialog : XtraForm
    {
        private readonly ActionBase m_action;
        private readonly LabelControl m_lblCaption;
        private readonly LabelControl m_lblDescription;
        private readonly MarqueeProgressBarControl m_progress;
        private readonly System.Windows.Forms.Timer m_timer;
        /// <summary>
        /// Null until the dialog is first shown; OnShown uses it to start the action only once.
        /// </summary>
        private Thread m_worker;
        /// <summary>
        /// Written by the worker and read on the UI thread, hence volatile. It is set before
        /// m_workerEnded, so once the UI thread sees the worker ended it also sees the error.
        /// </summary>
        private volatile Exception m_error;
        private volatile bool m_workerEnded;

        public WaitDialog(ActionBase action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            m_action = action;

            m_lblCaption = new LabelControl
            {
                Dock = DockStyle.Top,
                AutoSizeMode = LabelAutoSizeMode.Vertical,
                Font = new Font(Font, FontStyle.Bold),
                Padding = new Padding(0, 0, 0, 4),
                Text = "Please wait"
            };
            m_lblDescription = new LabelControl
            {
                Dock = DockStyle.Top,
                AutoSizeMode = LabelAutoSizeMode.Vertical,
                Padding = new Padding(0, 0, 0, 8),
                Text = string.Empty
            };
            m_progress = new MarqueeProgressBarControl { Dock = DockStyle.Top, Height = 18 };

            SuspendLayout();
            // With Dock Top the control added last sits highest, so this order puts the caption on
            // top and the progress bar at the bottom.
            Controls.Add(m_progress);
            Controls.Add(m_lblDescription);
            Controls.Add(m_lblCaption);
            Padding = new Padding(12);
            ClientSize = new Size(380, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            // Lets the form's OnKeyDown see Esc even while a child control has the focus.
            KeyPreview = true;
            Text = "Please wait";
            ResumeLayout(false);

            // A Windows Forms timer ticks on the UI thread. Polling every 100 ms catches a
            // Finished flag set later, closing the dialog within about a tenth of a second.
            m_timer = new System.Windows.Forms.Timer { Interval = 100 };
            m_timer.Tick += (s, e) => CloseWhenDone();
        }

        public void SetCaption(string caption)
        {
            // May be called from the action's thread; the window title follows the caption.
            RunOnUiThread(() =>
            {
                m_lblCaption.Text = caption ?? string.Empty;
                Text = caption ?? string.Empty;
            });
        }

        public void SetDescription(string description)
        {
            RunOnUiThread(() => m_lblDescription.Text = description ?? string.Empty);
        }

        /// <summary>
        /// These hide Form.ShowDialog with new, so only a call through a WaitDialog reference
        /// rethrows the action's error.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            if (owner != null)
                StartPosition = FormStartPosition.CenterParent;
            DialogResult result = base.ShowDialog(owner);
            // Rethrows with the original stack trace. The check ignores the result, so an error
            // stored before Esc closed the dialog is thrown too.
            if (m_error != null)
                ExceptionDispatchInfo.Capture(m_error).Throw();
            return result;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_worker != null)
                return;

            // A background thread does not keep the process alive when an action is left running
            // after Esc.
            m_worker = new Thread(RunAction) { IsBackground = true, Name = "WaitDialog action" };
            m_worker.Start();
            m_timer.Start();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                // Setting DialogResult closes the modal dialog; the worker is not stopped.
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_timer.Stop();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }

        private void RunAction()
        {
            try
            {
                m_action.Execute();
            }
            catch (Exception ex)
            {
                // Every exception is caught so that none escapes the thread; it is kept for
                // ShowDialog.
                m_error = ex;
            }
            m_workerEnded = true;
            // Checks at once instead of waiting for the next tick.
            RunOnUiThread(CloseWhenDone);
        }

        /// <summary>
        /// Closes once the action is Finished or has failed. An action whose Execute returned
        /// without setting Finished keeps the dialog open (it may finish on another thread).
        /// </summary>
        private void CloseWhenDone()
        {
            if (IsDisposed || !Visible)
                return;
            // Finished is checked first, so an action that sets Finished and then throws closes
            // with OK; ShowDialog still rethrows.
            if (m_action.Finished)
            {
                m_timer.Stop();
                DialogResult = DialogResult.OK;
            }
            else if (m_workerEnded && m_error != null)
            {
                m_timer.Stop();
                // ShowDialog rethrows m_error here, so Abort is never returned to the caller.
                DialogResult = DialogResult.Abort;
            }
        }

        private void RunOnUiThread(System.Action action)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                try
                {
                    // BeginInvoke does not wait, so the worker never blocks on the UI thread.
                    BeginInvoke(action);
                }
                catch (InvalidOperationException)
                {
                    // The dialog's window is gone; nothing is left to update.
                }
            }
            else
            {
                action();
            }
        }
    }
}
