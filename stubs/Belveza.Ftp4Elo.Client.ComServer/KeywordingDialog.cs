// Stand-in for the Ftp4Elo desktop client component (Belveza.Ftp4Elo.Client.ComServer): the
// plain dialog shown instead of the MiniClient and its keywording dialog.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Client.ComServer
{
    /// <summary>
    /// Lists the context the client was started with, one "name: value" entry per line.
    /// </summary>
    public class KeywordingDialog : Form
    {
        private readonly ListView m_list = new ListView();
        private readonly Button m_close = new Button();
        private readonly IList<KeyValuePair<string, string>> m_entries;

        public KeywordingDialog(string title, IList<KeyValuePair<string, string>> entries)
        {
            m_entries = entries;
            Text = title + " (stand-in)";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 300);
            MinimizeBox = false;
            MaximizeBox = false;

            m_list.Dock = DockStyle.Fill;
            m_list.View = View.Details;
            m_list.FullRowSelect = true;
            m_list.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            m_list.Columns.Add("Context", 160);
            m_list.Columns.Add("Value", 340);
            foreach (KeyValuePair<string, string> entry in entries)
            {
                m_list.Items.Add(new ListViewItem(new[] { entry.Key, entry.Value ?? string.Empty }));
            }

            m_close.Text = "Close";
            m_close.DialogResult = DialogResult.OK;
            m_close.Dock = DockStyle.Bottom;
            AcceptButton = m_close;
            CancelButton = m_close;

            Controls.Add(m_list);
            Controls.Add(m_close);
        }

        /// <summary>
        /// The entries shown, as "name: value" lines.
        /// </summary>
        public string[] ContextLines
        {
            get { return m_entries.Select(i => i.Key + ": " + i.Value).ToArray(); }
        }
    }
}
