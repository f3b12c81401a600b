// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): the base of the editors with
// a drop-down popup, shown in a borderless window below the editor.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The first button (or F4, Alt+Down, or a click on a read-only text box) raises QueryPopUp and,
    /// unless a handler cancels, opens the popup that CreatePopupControl makes. Escape or a click
    /// outside closes it; ClosePopup(true) takes its value first.
    /// </summary>
    public abstract class PopupBaseEdit : ButtonEdit
    {
        private PopupForm m_popup;
        private DateTime m_closedAt;

        protected internal PopupBaseEdit(RepositoryItemPopupBase properties) : base(properties)
        {
            TextBox.Click += (s, e) =>
            {
                if (!TextBox.ReadOnly || Properties.ReadOnly)
                    return;
                if (IsPopupOpen)
                    ClosePopup(false);
                else
                    ShowPopup();
            };
        }

        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;

        public event CancelEventHandler QueryPopUp
        {
            add => Properties.QueryPopUp += value;
            remove => Properties.QueryPopUp -= value;
        }

        protected bool IsPopupOpen => m_popup != null;

        /// <summary>
        /// Taken from a click outside the popup: true when that click keeps the popup's changes.
        /// </summary>
        protected virtual bool AcceptsOnClickOutside => false;

        public void ShowPopup()
        {
            if (m_popup != null || Properties.ReadOnly || !Enabled || IsDisposed)
                return;
            var args = new CancelEventArgs();
            Properties.RaiseQueryPopUp(this, args);
            if (args.Cancel || IsDisposed || m_popup != null)
                return;
            Control content = CreatePopupControl();
            if (content == null)
                return;

            // The size is taken before the popup window docks the control to its own size.
            Size size = GetPopupSize(content);
            size = new Size(Math.Max(size.Width, Properties.PopupFormMinSize.Width) + 2, Math.Max(size.Height, Properties.PopupFormMinSize.Height) + 2);
            m_popup = new PopupForm(this, content);
            Point location = PointToScreen(new Point(0, Height));
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            if (location.Y + size.Height > screen.Bottom)
                location.Y = Math.Max(screen.Top, PointToScreen(Point.Empty).Y - size.Height);
            if (location.X + size.Width > screen.Right)
                location.X = Math.Max(screen.Left, screen.Right - size.Width);
            m_popup.Bounds = new Rectangle(location, size);
            Form owner = FindForm();
            if (owner != null)
                m_popup.Show(owner);
            else
                m_popup.Show();
            m_popup.Activate();
            content.Focus();
        }

        /// <summary>
        /// Closes the popup; with accept, AcceptPopupValue takes its value first.
        /// </summary>
        protected void ClosePopup(bool accept)
        {
            ClosePopup(accept, true);
        }

        private void ClosePopup(bool accept, bool focusEditor)
        {
            PopupForm popup = m_popup;
            if (popup == null)
                return;
            m_popup = null;
            m_closedAt = DateTime.UtcNow;
            Control content = popup.Content;
            if (accept)
                AcceptPopupValue(content);
            popup.Controls.Remove(content);
            OnPopupClosed(content);
            popup.Close();
            popup.Dispose();
            if (focusEditor && !IsDisposed && Visible)
                InnerControl?.Focus();
        }

        /// <summary>
        /// Makes the control the popup shows; null keeps the popup closed.
        /// </summary>
        protected abstract Control CreatePopupControl();

        protected virtual Size GetPopupSize(Control content)
        {
            return new Size(Math.Max(Width, content.Width), content.Height);
        }

        /// <summary>
        /// Takes the value the user chose in the popup.
        /// </summary>
        protected virtual void AcceptPopupValue(Control content)
        {
        }

        /// <summary>
        /// Called with the popup's control after it was taken out of the closed popup; disposes it.
        /// </summary>
        protected virtual void OnPopupClosed(Control content)
        {
            content.Dispose();
        }

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            if (!Properties.IsActionButton(buttonInfo.Button))
            {
                base.OnClickButton(buttonInfo);
                return;
            }
            // A click on the button first closes an open popup (the popup loses the focus).
            if (IsPopupOpen)
                ClosePopup(AcceptsOnClickOutside);
            else if ((DateTime.UtcNow - m_closedAt).TotalMilliseconds > 250)
                ShowPopup();
        }

        protected override void OnTextBoxKeyDown(KeyEventArgs e)
        {
            base.OnTextBoxKeyDown(e);
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                ShowPopup();
                e.Handled = true;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
                ClosePopup(false, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ClosePopup(false, false);
            base.Dispose(disposing);
        }

        /// <summary>
        /// The borderless window that shows a popup editor's control. It closes when it loses the
        /// activation or, as not every window manager activates windows, when a mouse button is
        /// pressed on a window outside it.
        /// </summary>
        private sealed class PopupForm : Form, IMessageFilter
        {
            private const int WM_LBUTTONDOWN = 0x0201;
            private const int WM_RBUTTONDOWN = 0x0204;
            private const int WM_MBUTTONDOWN = 0x0207;
            private const int WM_NCLBUTTONDOWN = 0x00A1;

            private readonly PopupBaseEdit m_owner;

            public PopupForm(PopupBaseEdit owner, Control content)
            {
                m_owner = owner;
                Content = content;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                KeyPreview = true;
                BackColor = SystemColors.ControlDark;
                Padding = new Padding(1);
                content.Dock = DockStyle.Fill;
                Controls.Add(content);
            }

            public Control Content { get; }

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_LBUTTONDOWN && m.Msg != WM_RBUTTONDOWN && m.Msg != WM_MBUTTONDOWN && m.Msg != WM_NCLBUTTONDOWN)
                    return false;
                Control target = Control.FromHandle(m.HWnd);
                if (ShowsDialog || m_owner.m_popup != this || (target != null && (target == this || Contains(target))))
                    return false;
                // A press on the editor's own popup button is left to the button, which closes.
                if (target != null && m_owner.Contains(target) && target is Button)
                    return false;
                m_owner.BeginInvoke(new Action(() =>
                {
                    if (m_owner.m_popup == this)
                        m_owner.ClosePopup(m_owner.AcceptsOnClickOutside);
                }));
                return false;
            }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                Application.AddMessageFilter(this);
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                Application.RemoveMessageFilter(this);
                base.OnFormClosed(e);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    Application.RemoveMessageFilter(this);
                base.Dispose(disposing);
            }

            /// <summary>
            /// True while the popup shows a dialog of its own, so losing the focus keeps it open.
            /// </summary>
            public static bool ShowsDialog { get; set; }

            protected override void OnDeactivate(EventArgs e)
            {
                base.OnDeactivate(e);
                if (!ShowsDialog && m_owner.m_popup == this && m_owner.IsHandleCreated)
                {
                    m_owner.BeginInvoke(new Action(() =>
                    {
                        if (m_owner.m_popup == this)
                            m_owner.ClosePopup(m_owner.AcceptsOnClickOutside);
                    }));
                }
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                if (e.KeyCode == Keys.Escape && m_owner.m_popup == this)
                {
                    e.Handled = true;
                    m_owner.ClosePopup(false);
                }
            }
        }

        /// <summary>
        /// Runs a dialog from inside a popup without closing the popup.
        /// </summary>
        protected static DialogResult ShowDialogFromPopup(CommonDialog dialog, IWin32Window owner)
        {
            PopupForm.ShowsDialog = true;
            try
            {
                return dialog.ShowDialog(owner);
            }
            finally
            {
                PopupForm.ShowsDialog = false;
            }
        }
    }
}
