/*
 * Edits one NGXRepository through four controls bound to its AliasName, EndPointURL, Token and
 * Enabled properties. A shared BindingSource is swapped to the edited repository by DataSource.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Editor of a Paperless-ngx repository: alias, server URL, API token and whether the service
    /// uses it.
    /// </summary>
    public class NGXRepositoryControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// Holds the type until a repository is assigned, so the four bindings can be made in the
        /// constructor.
        /// </summary>
        private readonly BindingSource m_repositoryBindingSource = new BindingSource { DataSource = typeof(NGXRepository) };
        private readonly TextEdit m_alias = new TextEdit();
        private readonly TextEdit m_url = new TextEdit();
        private readonly TextEdit m_token = new TextEdit();
        private readonly CheckEdit m_enabled = new CheckEdit { Text = "Enabled" };

        public NGXRepositoryControl()
        {
            Caption = "Edit repository";
            Description = "NGX-Repository details";
            Text = "NGX-Repository";
            MinimumSize = new System.Drawing.Size(560, 180);
            // Grey hint text shown while the URL is empty; it is not a stored value.
            m_url.Properties.NullValuePrompt = "http://server:8000/";
            // Masks the API token as it is typed and shown.
            m_token.Properties.UseSystemPasswordChar = true;

            // Four rows; the Enabled check box sits in row 3 with no label, its own Text serving
            // as the caption.
            TableLayoutPanel table = EditorRows.CreateTable(4);
            EditorRows.Add(table, 0, "Alias", m_alias);
            EditorRows.Add(table, 1, "Paperless-ngx URL", m_url);
            EditorRows.Add(table, 2, "API token", m_token);
            EditorRows.Add(table, 3, null, m_enabled);
            Controls.Add(table);

            EditorRows.Bind(m_alias, m_repositoryBindingSource, nameof(NGXRepository.AliasName));
            EditorRows.Bind(m_url, m_repositoryBindingSource, nameof(NGXRepository.EndPointURL));
            EditorRows.Bind(m_token, m_repositoryBindingSource, nameof(NGXRepository.Token));
            EditorRows.Bind(m_enabled, m_repositoryBindingSource, nameof(NGXRepository.Enabled));
        }

        public object DataSource
        {
            get { return m_repositoryBindingSource.DataSource as NGXRepository; }
            // A null or non-NGXRepository value resets the source to the type, and the getter then
            // returns null.
            set { m_repositoryBindingSource.DataSource = (object)(value as NGXRepository) ?? typeof(NGXRepository); }
        }
    }
}
