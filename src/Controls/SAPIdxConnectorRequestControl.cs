using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Calls a BAPI (RFC function) of the SAP system through the repository's IndexConnector:
    /// the request text is POSTed to &lt;IndexConnectorURL&gt;/bapi?sap_index=&lt;alias&gt;&amp;name=&lt;function&gt;
    /// with the repository's HTTP credentials, and the connector's answer is shown below it.
    /// </summary>
    public class SAPIdxConnectorRequestControl : TaggedUserControl
    {
        private readonly SAPRepository m_repository;
        private readonly ComboBoxEdit m_function = new ComboBoxEdit();
        private readonly MemoEdit m_request = new MemoEdit();
        private readonly MemoEdit m_response = new MemoEdit();
        private readonly SimpleButton m_call = new SimpleButton { Text = "Call", Width = 100 };

        public SAPIdxConnectorRequestControl(SAPRepository repository)
        {
            m_repository = repository ?? throw new ArgumentNullException(nameof(repository));
            Caption = "Call BAPI";
            Description = "Call a BAPI through the SAP IndexConnector";
            Text = Caption;
            MinimumSize = new System.Drawing.Size(560, 360);
            // The functions of the repository's actions are offered; any other name may be typed.
            m_function.Properties.Items.AddRange(m_repository.Actions
                .Select(a => a.RFCName)
                .Where(n => !string.IsNullOrEmpty(n))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToArray());
            m_response.Properties.ReadOnly = true;

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10), ColumnCount = 2, RowCount = 4 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
            EditorRows.Add(table, 0, "Function (BAPI/RFC)", m_function);
            EditorRows.Add(table, 1, "Request", m_request);
            table.Controls.Add(m_call, 1, 2);
            EditorRows.Add(table, 3, "Response", m_response);
            Controls.Add(table);

            // Exceptions are caught inside CallAsync, so the async handler lets none escape.
            m_call.Click += async (s, e) => await CallAsync();
        }

        /// <summary>
        /// The address a call of the function goes to.
        /// </summary>
        internal string GetRequestUrl(string functionName)
        {
            string url = m_repository.IndexConnectorURL ?? string.Empty;
            if (!url.EndsWith("/"))
                url += "/";
            return url + "bapi?sap_index=" + Uri.EscapeDataString(m_repository.AliasName ?? string.Empty)
                + "&name=" + Uri.EscapeDataString(functionName);
        }

        /// <summary>
        /// POSTs the request text (UTF-8) and returns the connector's answer.
        /// </summary>
        internal string Call(string functionName, string request)
        {
            if (string.IsNullOrWhiteSpace(functionName))
                throw new InvalidOperationException("No function name given.");
            using (WebClient wc = new WebClient())
            {
                wc.Credentials = new NetworkCredential(m_repository.HTTPUserName, m_repository.HTTPPassword);
                wc.Encoding = Encoding.UTF8;
                wc.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                return wc.UploadString(GetRequestUrl(functionName.Trim()), request ?? string.Empty);
            }
        }

        private async System.Threading.Tasks.Task CallAsync()
        {
            string functionName = m_function.Text;
            string request = m_request.Text;
            try
            {
                Cursor = Cursors.WaitCursor;
                m_call.Enabled = false;
                m_response.Text = await System.Threading.Tasks.Task.Run(() => Call(functionName, request));
            }
            catch (Exception ex)
            {
                m_response.Text = "ERROR: " + ex.Message;
            }
            finally
            {
                m_call.Enabled = true;
                Cursor = Cursors.Default;
            }
        }
    }
}
