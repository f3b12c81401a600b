// Stand-in for the DevExpress WinForms suite (DevExpress.XtraWizard): a wizard that shows one page at
// a time under its title, with Back / Next (Finish on the last page) / Cancel buttons below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    /// <summary>
    /// Wizard pages are shown one at a time: AddRange makes each page a child control and calls
    /// UpdatePages, which puts the current page in the area between title and buttons and hides the
    /// rest. When no page has been selected, the first page is current. OnLayout re-runs
    /// UpdatePages on every resize, and the current page's Text is painted as the title. This
    /// stub's WizardStyle has only WizardAero; DevExpress also offers Wizard97.
    /// </summary>
    public enum WizardStyle
    {
        WizardAero
    }

    public class WizardPageValidatingEventArgs : EventArgs
    {
        internal WizardPageValidatingEventArgs()
        {
        }

        public bool Valid { get; set; } = true;

        public string ErrorText { get; set; }

        public MessageBoxIcon ErrorIconType { get; set; } = MessageBoxIcon.Error;
    }

    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);

    /// <summary>
    /// These arguments carry nothing in this stub, while DevExpress's WizardPageChangedEventArgs
    /// give the new page, the previous page and the direction of the move.
    /// </summary>
    public class WizardPageChangedEventArgs : EventArgs
    {
        internal WizardPageChangedEventArgs()
        {
        }
    }

    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    /// <summary>
    /// A page of a wizard. Leaving it forward (Next or Finish) raises PageValidating, which may
    /// keep the wizard on the page (its ErrorText is then shown), and then PageCommit.
    /// </summary>
    public abstract class BaseWizardPage : Panel
    {
        protected BaseWizardPage()
        {
            Visible = false;
        }

        public event EventHandler PageCommit;

        public event WizardPageValidatingEventHandler PageValidating;

        internal WizardControl Wizard => Parent as WizardControl;

        internal WizardPageValidatingEventArgs RaisePageValidating()
        {
            var args = new WizardPageValidatingEventArgs();
            PageValidating?.Invoke(this, args);
            return args;
        }

        internal void RaisePageCommit()
        {
            PageCommit?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Wizard?.Invalidate();
        }
    }

    public class WizardPage : BaseWizardPage
    {
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
    }

    public class CompletionWizardPage : BaseWizardPage
    {
    }

    public class WizardPageCollection : IEnumerable<BaseWizardPage>
    {
        private readonly WizardControl m_wizard;
        private readonly List<BaseWizardPage> m_pages = new List<BaseWizardPage>();

        internal WizardPageCollection(WizardControl wizard)
        {
            m_wizard = wizard;
        }

        public void AddRange(BaseWizardPage[] pages)
        {
            foreach (var page in pages)
            {
                if (!m_pages.Contains(page))
                    m_pages.Add(page);
                if (page.Parent != m_wizard)
                    m_wizard.Controls.Add(page);
            }
            m_wizard.UpdatePages();
        }

        public IEnumerator<BaseWizardPage> GetEnumerator()
        {
            return m_pages.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal int Count => m_pages.Count;

        internal BaseWizardPage this[int index] => m_pages[index];

        internal int IndexOf(BaseWizardPage page)
        {
            return m_pages.IndexOf(page);
        }
    }

    /// <summary>
    /// Next validates and commits the current page, then shows the next one and raises
    /// SelectedPageChanged; Back shows the previous page without validating. On the last page
    /// Finish validates and commits it and raises FinishClick; unless a handler cancels, the
    /// wizard's form is then closed with DialogResult.OK (if the handler has not closed it).
    /// Cancel closes the form with DialogResult.Cancel.
    /// </summary>
    public class WizardControl : Control, ISupportInitialize
    {
        private const int ButtonAreaHeight = 46;

        private readonly WizardPageCollection m_pages;
        private readonly Button m_backButton;
        private readonly Button m_nextButton;
        private readonly Button m_cancelButton;
        private BaseWizardPage m_selectedPage;

        public WizardControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            m_pages = new WizardPageCollection(this);
            m_backButton = CreateButton("< Back", (s, e) => GoBack());
            m_nextButton = CreateButton("Next >", (s, e) => GoForward());
            m_cancelButton = CreateButton("Cancel", (s, e) => CloseForm(DialogResult.Cancel));
            Controls.AddRange(new Control[] { m_backButton, m_nextButton, m_cancelButton });
        }

        public WizardPageCollection Pages => m_pages;

        /// <summary>
        /// The value is stored but nothing reads it, so the stub looks the same for every style,
        /// while in DevExpress this property changes the wizard's appearance.
        /// </summary>
        public WizardStyle WizardStyle { get; set; }

        public event WizardPageChangedEventHandler SelectedPageChanged;

        public event CancelEventHandler FinishClick;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            UpdatePages();
        }

        private BaseWizardPage CurrentPage
        {
            get
            {
                if (m_selectedPage != null && m_pages.IndexOf(m_selectedPage) >= 0)
                    return m_selectedPage;
                return m_pages.Count > 0 ? m_pages[0] : null;
            }
        }

        private bool IsLastPage => m_pages.Count > 0 && m_pages.IndexOf(CurrentPage) == m_pages.Count - 1;

        private int TitleHeight => Font.Height * 2 + 24;

        private Button CreateButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, Size = new Size(85, 26) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Shows the current page in the page area, hides the others and sets up the buttons.
        /// </summary>
        internal void UpdatePages()
        {
            var current = CurrentPage;
            int index = m_pages.IndexOf(current);
            var pageArea = new Rectangle(12, TitleHeight + 8, Math.Max(Width - 24, 0), Math.Max(Height - TitleHeight - ButtonAreaHeight - 16, 0));
            foreach (var page in m_pages)
            {
                if (page == current)
                {
                    page.Bounds = pageArea;
                    page.Visible = true;
                }
                else
                {
                    page.Visible = false;
                }
            }
            int y = Height - ButtonAreaHeight + (ButtonAreaHeight - m_nextButton.Height) / 2;
            m_cancelButton.Location = new Point(Width - 12 - m_cancelButton.Width, y);
            m_nextButton.Location = new Point(m_cancelButton.Left - 12 - m_nextButton.Width, y);
            m_backButton.Location = new Point(m_nextButton.Left - 6 - m_backButton.Width, y);
            m_backButton.Enabled = index > 0;
            m_nextButton.Enabled = current != null;
            m_nextButton.Text = IsLastPage ? "Finish" : "Next >";
            Invalidate();
        }

        private void ChangePage(BaseWizardPage page)
        {
            m_selectedPage = page;
            UpdatePages();
            page.SelectNextControl(page, true, true, true, true);
            SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs());
        }

        /// <summary>
        /// Raises PageValidating and then PageCommit; false (after showing the error) when the
        /// page is not valid.
        /// </summary>
        private bool LeavePage(BaseWizardPage page)
        {
            var args = page.RaisePageValidating();
            if (!args.Valid)
            {
                if (!string.IsNullOrEmpty(args.ErrorText))
                    MessageBox.Show(FindForm(), args.ErrorText, FindForm()?.Text ?? string.Empty, MessageBoxButtons.OK, args.ErrorIconType);
                return false;
            }
            page.RaisePageCommit();
            return true;
        }

        private void GoForward()
        {
            var current = CurrentPage;
            if (current == null || !LeavePage(current))
                return;
            int index = m_pages.IndexOf(current);
            if (index < m_pages.Count - 1)
            {
                ChangePage(m_pages[index + 1]);
                return;
            }
            var args = new CancelEventArgs();
            FinishClick?.Invoke(this, args);
            if (!args.Cancel)
                CloseForm(DialogResult.OK);
        }

        private void GoBack()
        {
            int index = m_pages.IndexOf(CurrentPage);
            if (index > 0)
                ChangePage(m_pages[index - 1]);
        }

        /// <summary>
        /// Closes the form holding the wizard, unless a handler has already closed it or given it
        /// a result.
        /// </summary>
        private void CloseForm(DialogResult result)
        {
            var form = FindForm();
            if (form == null || form.IsDisposed || form.DialogResult != DialogResult.None)
                return;
            form.DialogResult = result;
            if (!form.Modal)
                form.Close();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            UpdatePages();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var title = new Rectangle(16, 0, Math.Max(Width - 32, 0), TitleHeight);
            using (var font = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold))
            {
                TextRenderer.DrawText(g, CurrentPage?.Text ?? string.Empty, font, title, ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
            g.DrawLine(SystemPens.ControlDark, 0, TitleHeight - 1, Width, TitleHeight - 1);
            g.DrawLine(SystemPens.ControlDark, 0, Height - ButtonAreaHeight, Width, Height - ButtonAreaHeight);
        }
    }
}
