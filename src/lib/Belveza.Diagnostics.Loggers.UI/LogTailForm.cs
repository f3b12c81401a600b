using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Diagnostics.Loggers.UI
{
    /// <summary>
    /// A window that shows the end of a log file (the last 64 KB) and adds what is written to it
    /// afterwards, polling the file once a second. A file that became shorter (rolled over) is
    /// shown again from its start. Only the last 1 MB of text is kept in the window.
    /// </summary>
    public class LogTailForm : XtraForm
    {
        private const int INITIAL_BYTES = 64 * 1024;
        private const int MAX_TEXT = 1024 * 1024;

        private readonly string m_fileName;
        private readonly TextBox m_text;
        private readonly CheckBox m_follow;
        private readonly Timer m_timer;
        private long m_position = -1;

        public LogTailForm(string fileName)
        {
            m_fileName = fileName;

            Text = "Tail - " + fileName;
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterScreen;

            m_text = new TextBox();
            m_text.Multiline = true;
            m_text.ReadOnly = true;
            m_text.WordWrap = false;
            m_text.ScrollBars = ScrollBars.Both;
            m_text.Font = new Font(FontFamily.GenericMonospace, 9f);
            m_text.Dock = DockStyle.Fill;

            m_follow = new CheckBox();
            m_follow.Text = "Follow";
            m_follow.Checked = true;
            m_follow.Dock = DockStyle.Bottom;

            Controls.Add(m_text);
            Controls.Add(m_follow);

            m_timer = new Timer();
            m_timer.Interval = 1000;
            m_timer.Tick += (s, e) => ReadNewText();

            ReadNewText();
            m_timer.Start();
        }

        public string FileName
        {
            get { return m_fileName; }
        }

        /// <summary>
        /// The text shown so far.
        /// </summary>
        public string TailText
        {
            get { return m_text.Text; }
        }

        /// <summary>
        /// Reads what was added to the file since the last call and appends it (also called by the
        /// timer while the window is open).
        /// </summary>
        public void ReadNewText()
        {
            if (!m_follow.Checked && m_position >= 0)
                return;

            string added;
            try
            {
                added = ReadFrom();
            }
            catch (IOException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }

            if (added.Length == 0)
                return;

            string text = m_text.Text + added.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            if (text.Length > MAX_TEXT)
                text = text.Substring(text.Length - MAX_TEXT);
            m_text.Text = text;
            m_text.SelectionStart = m_text.TextLength;
            m_text.ScrollToCaret();
        }

        private string ReadFrom()
        {
            using (FileStream fs = new FileStream(m_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                if (m_position < 0)
                {
                    m_position = Math.Max(0, fs.Length - INITIAL_BYTES);
                }
                else if (fs.Length < m_position)
                {
                    m_text.Text = String.Empty;
                    m_position = 0;
                }

                if (fs.Length == m_position)
                    return String.Empty;

                fs.Seek(m_position, SeekOrigin.Begin);
                byte[] buffer = new byte[fs.Length - m_position];
                int read = 0;
                while (read < buffer.Length)
                {
                    int n = fs.Read(buffer, read, buffer.Length - read);
                    if (n <= 0)
                        break;
                    read += n;
                }
                m_position += read;
                return Encoding.Default.GetString(buffer, 0, read);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_timer.Stop();
                m_timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
