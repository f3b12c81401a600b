/*
 * Lays out editors for one SharePointRepository in a table above a grid of document libraries, and
 * binds each editor through a BindingSource to one repository property. Setting DataSource reloads
 * the Azure client secrets from the JSON config store into the credential list, empties the
 * library grid and points the BindingSource at the new repository. Test connection runs
 * SharePointConnectionHelper.TestConnection on a worker thread and fills the grid with its result.
 * Library details, or a double-click on a row, opens the focused library, so a successful test
 * must come first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Ftp4Elo.Configuration.Security;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Editor of a SharePoint repository: alias, site URL, the Azure application (a client secret
    /// of the credential store) it logs in with, and whether the service uses it. "Test connection"
    /// lists the site's document libraries; "Library details..." opens the chosen one in
    /// SharePointListDetailsDialog.
    /// </summary>
    public class SharePointRepositoryControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// Starts with the type as its data source, so the bindings know the properties before any
        /// repository is assigned. DataSource puts the type back for a value that is not a
        /// SharePointRepository.
        /// </summary>
        private readonly BindingSource m_repositoryBindingSource = new BindingSource { DataSource = typeof(SharePointRepository) };
        private readonly TextEdit m_alias = new TextEdit();
        private readonly TextEdit m_siteUrl = new TextEdit();
        private readonly LookUpEdit m_credential = new LookUpEdit();
        private readonly CheckEdit m_enabled = new CheckEdit { Text = "Enabled" };
        private readonly SimpleButton m_test = new SimpleButton { Text = "Test connection", Width = 130 };
        private readonly SimpleButton m_details = new SimpleButton { Text = "Library details...", Width = 130 };
        private readonly GridControl m_libraries = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView m_libraryView = new GridView();

        public SharePointRepositoryControl()
        {
            Caption = "Edit repository";
            Description = "SharePoint repository details";
            Text = "SharePoint repository";
            MinimumSize = new System.Drawing.Size(640, 400);
            m_siteUrl.Properties.NullValuePrompt = "https://tenant.sharepoint.com/sites/site";
            // The credential is stored by its Id and shown by its application name.
            m_credential.Properties.DisplayMember = nameof(AzureClientSecret.ApplicationName);
            m_credential.Properties.ValueMember = nameof(AzureClientSecret.Id);
            m_credential.Properties.NullText = "[Select Azure application]";

            m_libraries.MainView = m_libraryView;
            m_libraries.ViewCollection.Add(m_libraryView);
            m_libraryView.OptionsBehavior.Editable = false;
            m_libraryView.OptionsView.ShowGroupPanel = false;

            // Five rows: the four editors, then the button row placed at column 1, row 4.
            TableLayoutPanel table = EditorRows.CreateTable(5);
            EditorRows.Add(table, 0, "Alias", m_alias);
            EditorRows.Add(table, 1, "Site URL", m_siteUrl);
            EditorRows.Add(table, 2, "Azure application", m_credential);
            EditorRows.Add(table, 3, null, m_enabled);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(m_test);
            buttons.Controls.Add(m_details);
            table.Controls.Add(buttons, 1, 4);
            GroupControl libraries = new GroupControl { Text = "Document libraries", Dock = DockStyle.Fill };
            libraries.Controls.Add(m_libraries);
            Controls.Add(libraries);
            Controls.Add(table);

            EditorRows.Bind(m_alias, m_repositoryBindingSource, nameof(SharePointRepository.AliasName));
            EditorRows.Bind(m_siteUrl, m_repositoryBindingSource, nameof(SharePointRepository.SiteUrl));
            EditorRows.Bind(m_credential, m_repositoryBindingSource, nameof(SharePointRepository.CredentialId));
            EditorRows.Bind(m_enabled, m_repositoryBindingSource, nameof(SharePointRepository.Enabled));

            // Exceptions are caught inside TestAsync, so the async handler lets none escape.
            m_test.Click += async (s, e) => await TestAsync();
            m_details.Click += (s, e) => ShowLibraryDetails();
            m_libraryView.DoubleClick += (s, e) => ShowLibraryDetails();
        }

        public object DataSource
        {
            // Returns null while the binding source holds only the type.
            get { return m_repositoryBindingSource.DataSource as SharePointRepository; }
            set
            {
                // The credential store is read again for every repository, so secrets added since
                // the last edit are offered.
                CredentialStoreFile store = JsonConfigStore.GetSingleton()?.Query<CredentialStoreFile>();
                // When there is no config store or no credential file, the lookup gets a null list
                // and offers no secrets.
                m_credential.Properties.DataSource = store?.ClientSecrets;
                // Clears the libraries of the previous repository so they are not shown for this
                // one.
                m_libraries.DataSource = null;
                // The cast to object lets ?? choose between the repository and the Type fallback.
                m_repositoryBindingSource.DataSource = (object)(value as SharePointRepository) ?? typeof(SharePointRepository);
            }
        }

        private async System.Threading.Tasks.Task TestAsync()
        {
            SharePointRepository repository = DataSource as SharePointRepository;
            // Without an assigned repository the button does nothing.
            if (repository == null)
                return;
            try
            {
                Cursor = Cursors.WaitCursor;
                // TestConnection runs off the UI thread. The code after the await resumes on the
                // UI thread that raised the click, so it may touch the grid.
                IList<SharePointDocumentLibraryInfo> libraries = await System.Threading.Tasks.Task.Run(() => SharePointConnectionHelper.TestConnection(repository));
                // Wrapped in a BindingList for the grid; for example, three libraries give three
                // rows and a message that counts 3.
                m_libraries.DataSource = new BindingList<SharePointDocumentLibraryInfo>(libraries);
                m_libraryView.BestFitColumns();
                XtraMessageBox.Show("Connected; the site has " + libraries.Count + " document libraries.", "SharePoint", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("SharePoint connection failed:\r\n\r\n" + ex.Message, "SharePoint", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Sets the default cursor rather than the one before, after success and failure
                // alike.
                Cursor = Cursors.Default;
            }
        }

        private void ShowLibraryDetails()
        {
            SharePointRepository repository = DataSource as SharePointRepository;
            // The focused row is a library only after a successful test has filled the grid.
            SharePointDocumentLibraryInfo library = m_libraryView.GetFocusedRow() as SharePointDocumentLibraryInfo;
            if (repository == null || library == null)
            {
                XtraMessageBox.Show("Test the connection and select a document library first.", "INFORMATION", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Opened modally over this control and disposed when closed.
            using (SharePointListDetailsDialog dialog = new SharePointListDetailsDialog(repository, library))
                dialog.ShowDialog(this);
        }
    }
}
