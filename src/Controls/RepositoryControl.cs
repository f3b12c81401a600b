/*
 * Builds a six-row table of editors and binds each to one Repository property through a shared
 * BindingSource, which DataSource swaps to the edited repository.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Editor of an ELO repository: alias, index server URL, user, password, client language and
    /// whether the service uses it.
    /// </summary>
    public class RepositoryControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// Typed to Repository up front, so the bindings made in the constructor have a schema
        /// before any repository is assigned.
        /// </summary>
        private readonly BindingSource m_repositoryBindingSource = new BindingSource { DataSource = typeof(Repository) };
        private readonly TextEdit m_alias = new TextEdit();
        private readonly TextEdit m_url = new TextEdit();
        private readonly TextEdit m_user = new TextEdit();
        private readonly TextEdit m_password = new TextEdit();
        private readonly LookUpEdit m_language = new LookUpEdit();
        private readonly CheckEdit m_enabled = new CheckEdit { Text = "Enabled" };

        public RepositoryControl()
        {
            Caption = "Edit repository";
            Description = "ELO-Repository details";
            Text = "ELO-Repository";
            MinimumSize = new System.Drawing.Size(560, 240);
            // Hides the password characters on screen.
            m_password.Properties.UseSystemPasswordChar = true;
            // Shows the expected shape of the index server URL while the field is empty.
            m_url.Properties.NullValuePrompt = "http://server:port/ix-archive/ix";
            // The language is stored by its name ("de"), shown by its caption.
            m_language.Properties.DisplayMember = "Caption";
            m_language.Properties.ValueMember = "Name";
            // The lookup's rows come from Tools.GetLanguageNames and must expose the Caption and
            // Name members set above.
            m_language.Properties.DataSource = Tools.GetLanguageNames();

            // Six rows: five labelled editors and, in the last, the Enabled check box without a
            // label.
            TableLayoutPanel table = EditorRows.CreateTable(6);
            EditorRows.Add(table, 0, "Alias", m_alias);
            EditorRows.Add(table, 1, "Index server URL", m_url);
            EditorRows.Add(table, 2, "User name", m_user);
            EditorRows.Add(table, 3, "Password", m_password);
            EditorRows.Add(table, 4, "Language", m_language);
            EditorRows.Add(table, 5, null, m_enabled);
            Controls.Add(table);

            EditorRows.Bind(m_alias, m_repositoryBindingSource, nameof(Repository.AliasName));
            EditorRows.Bind(m_url, m_repositoryBindingSource, nameof(Repository.Url));
            EditorRows.Bind(m_user, m_repositoryBindingSource, nameof(Repository.UserName));
            EditorRows.Bind(m_password, m_repositoryBindingSource, nameof(Repository.Password));
            // With ValueMember set to Name, the value the lookup holds is the language name, not
            // its caption.
            EditorRows.Bind(m_language, m_repositoryBindingSource, nameof(Repository.Language));
            EditorRows.Bind(m_enabled, m_repositoryBindingSource, nameof(Repository.Enabled));
        }

        public object DataSource
        {
            get { return m_repositoryBindingSource.DataSource as Repository; }
            // A null or non-Repository value points the source back at the type; the getter then
            // returns null.
            set { m_repositoryBindingSource.DataSource = (object)(value as Repository) ?? typeof(Repository); }
        }
    }
}
