// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a text label over a
// System.Windows.Forms Label; with AllowHtmlString its <href=...> tags become clickable links.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>
    /// Text keeps what was set. AutoSizeMode Default/Horizontal sizes the label to its text,
    /// Vertical keeps the width and grows the height to the wrapped text. With AllowHtmlString the
    /// text is shown without its tags by a LinkLabel laid over the label, and a click on an
    /// &lt;href=target&gt;...&lt;/href&gt; link raises HyperlinkClick with that target.
    /// </summary>
    public class LabelControl : Label
    {
        private static readonly Regex m_tag = new Regex(@"<(/?)([a-zA-Z]+)(?:=([^>]*))?>", RegexOptions.Compiled);

        private LabelAutoSizeMode m_autoSizeMode = LabelAutoSizeMode.Default;
        private bool m_allowHtmlString;
        private LinkLabel m_htmlLabel;
        private bool m_sizing;

        /// <summary>
        /// Here the label derives from the WinForms Label, so Label's own members and painting
        /// apply, whereas the DevExpress LabelControl derives from its own BaseControl.
        /// </summary>
        public LabelControl()
        {
            AutoSize = true;
        }

        /// <summary>
        /// Nothing in this class reads Appearance, so setting its font, colors or alignment does
        /// not change the label, unlike DevExpress, where Appearance sets how the label is drawn.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public LabelAutoSizeMode AutoSizeMode
        {
            get => m_autoSizeMode;
            set
            {
                m_autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                UpdateHeight();
            }
        }

        public bool AllowHtmlString
        {
            get => m_allowHtmlString;
            set
            {
                m_allowHtmlString = value;
                UpdateHtml();
            }
        }

        public event HyperlinkClickEventHandler HyperlinkClick;

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (m_autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                int width = proposedSize.Width > 1 && proposedSize.Width < int.MaxValue ? proposedSize.Width : Width;
                return new Size(width, MeasureHeight(width));
            }
            if (m_htmlLabel == null)
                return base.GetPreferredSize(proposedSize);
            var size = TextRenderer.MeasureText(m_htmlLabel.Text, Font);
            return new Size(size.Width + Padding.Horizontal, size.Height + Padding.Vertical);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateHtml();
            UpdateHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateHeight();
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            PerformLayout();
            UpdateHeight();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (m_htmlLabel != null)
            {
                var rect = ClientRectangle;
                var padding = Padding;
                m_htmlLabel.Bounds = new Rectangle(rect.X + padding.Left, rect.Y + padding.Top,
                    Math.Max(0, rect.Width - padding.Horizontal), Math.Max(0, rect.Height - padding.Vertical));
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateHeight();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With HTML text the overlaid LinkLabel shows the text.
            if (m_htmlLabel == null)
                base.OnPaint(e);
        }

        protected virtual void OnHyperlinkClick(HyperlinkClickEventArgs e)
        {
            HyperlinkClick?.Invoke(this, e);
        }

        private void UpdateHeight()
        {
            if (m_autoSizeMode != LabelAutoSizeMode.Vertical || m_sizing || Dock == DockStyle.Fill
                || Dock == DockStyle.Left || Dock == DockStyle.Right)
                return;
            int height = MeasureHeight(Width);
            if (height == Height)
                return;
            m_sizing = true;
            try
            {
                Height = height;
            }
            finally
            {
                m_sizing = false;
            }
        }

        /// <summary>
        /// The height that shows the whole text wrapped to the given width.
        /// </summary>
        private int MeasureHeight(int width)
        {
            string text = m_htmlLabel != null ? m_htmlLabel.Text : Text;
            int textWidth = Math.Max(1, width - (Width - ClientSize.Width) - Padding.Horizontal);
            var measured = TextRenderer.MeasureText(text ?? string.Empty, Font, new Size(textWidth, int.MaxValue),
                TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            return measured.Height + Padding.Vertical + (Height - ClientSize.Height);
        }

        private void UpdateHtml()
        {
            if (!m_allowHtmlString)
            {
                if (m_htmlLabel != null)
                {
                    Controls.Remove(m_htmlLabel);
                    m_htmlLabel.Dispose();
                    m_htmlLabel = null;
                    Invalidate();
                }
                return;
            }
            if (m_htmlLabel == null)
            {
                m_htmlLabel = new LinkLabel { AutoSize = false };
                m_htmlLabel.LinkClicked += (s, e) =>
                {
                    if (e.Link.LinkData is string link)
                        OnHyperlinkClick(new HyperlinkClickEventArgs { Link = link });
                };
                m_htmlLabel.Click += (s, e) => OnClick(e);
                m_htmlLabel.DoubleClick += (s, e) => OnDoubleClick(e);
                Controls.Add(m_htmlLabel);
                PerformLayout();
            }
            var links = new List<LinkLabel.Link>();
            m_htmlLabel.Text = ParseHtml(Text ?? string.Empty, links);
            m_htmlLabel.Links.Clear();
            foreach (var link in links)
                m_htmlLabel.Links.Add(link);
            m_htmlLabel.TabStop = links.Count > 0;
            Invalidate();
        }

        /// <summary>
        /// Strips the formatting tags; &lt;br&gt; becomes a line break and each &lt;href=...&gt;
        /// range becomes a link whose LinkData is the target.
        /// </summary>
        private static string ParseHtml(string html, List<LinkLabel.Link> links)
        {
            var text = new StringBuilder();
            int position = 0;
            int linkStart = -1;
            string linkTarget = null;
            // Only <br> and <href=...> have an effect here: every other tag, such as <b>, <i>,
            // <color=...> or <size=...>, is dropped along with its formatting, whereas DevExpress
            // renders them.
            foreach (Match match in m_tag.Matches(html))
            {
                text.Append(html, position, match.Index - position);
                position = match.Index + match.Length;
                bool closing = match.Groups[1].Value == "/";
                string tag = match.Groups[2].Value.ToLowerInvariant();
                if (tag == "br" && !closing)
                {
                    text.Append(Environment.NewLine);
                }
                else if (tag == "href")
                {
                    if (!closing)
                    {
                        linkStart = text.Length;
                        linkTarget = match.Groups[3].Value.Trim().Trim('"', '\'');
                    }
                    else if (linkStart >= 0)
                    {
                        links.Add(new LinkLabel.Link(linkStart, text.Length - linkStart, linkTarget));
                        linkStart = -1;
                    }
                }
            }
            text.Append(html, position, html.Length - position);
            return text.ToString();
        }
    }
}
