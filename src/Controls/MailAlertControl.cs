/*
 * Edits the Recipients text of one MailAlert through a single bound text box.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Belveza.Ftp4Elo.Configuration.Monitoring;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Monitoring
{
    /// <summary>
    /// Editor of a monitoring mail alert: its recipients.
    /// </summary>
    public class MailAlertControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// Starts with the MailAlert type, so the binding has its properties before an alert is
        /// assigned.
        /// </summary>
        private readonly BindingSource m_alertBindingSource = new BindingSource { DataSource = typeof(MailAlert) };
        private readonly TextEdit m_recipients = new TextEdit();

        public MailAlertControl()
        {
            Caption = "Edit alert";
            Description = "Mail-Alert details";
            Text = "Mail-Alert";
            MinimumSize = new System.Drawing.Size(560, 80);
            // The prompt, shown only while the field is empty, suggests separating recipients with
            // semicolons.
            m_recipients.Properties.NullValuePrompt = "admin@example.com; ops@example.com";

            TableLayoutPanel table = EditorRows.CreateTable(1);
            EditorRows.Add(table, 0, "Recipients", m_recipients);
            Controls.Add(table);

            EditorRows.Bind(m_recipients, m_alertBindingSource, nameof(MailAlert.Recipients));
        }

        public object DataSource
        {
            get { return m_alertBindingSource.DataSource as MailAlert; }
            // Anything that is not a MailAlert, null included, falls back to the type, which
            // leaves the box with no alert to show; the getter then returns null.
            set { m_alertBindingSource.DataSource = (object)(value as MailAlert) ?? typeof(MailAlert); }
        }
    }
}
