/*
 * A DevExpress grid editor for the synchronization assignments of a SharePointSyncAction. The
 * DataSource setter binds the grid to the action's Assignments and rebuilds the website and list
 * lookups from values already stored in those assignments, so saved IDs show readable names. Those
 * lookups fill lazily: opening a popup whose cached key doesn't match the focused row cancels it,
 * loads from SharePoint on a worker thread and then reopens it. Cell edits cascade through
 * dependent fields, and pending edits are committed before the action is read, switched, removed
 * from, disposed or used for a load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Ftp4Elo.Configuration.Security;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    public sealed class SharePointSyncActionControl : XtraUserControl, IDataSourceControl
    {
        private SharePointSyncAction m_action;
        /// <summary>
        /// Credential ID the website lookup was last loaded for; null means the lookup holds only
        /// restored rows or nothing, so the next popup for a row with a credential reloads.
        /// </summary>
        private string m_loadedSitesCredential;
        /// <summary>
        /// ListCacheKey value the list lookup was last loaded for; null forces a reload on the next
        /// list popup.
        /// </summary>
        private string m_loadedListsKey;
        /// <summary>
        /// Set while a website load started from a popup is awaiting, so a repeated popup request
        /// doesn't start a second load.
        /// </summary>
        private bool m_loadingSites;
        private bool m_loadingLists;
        private readonly LabelControl m_sourceRepository = new LabelControl();
        private readonly GridControl m_grid = new GridControl();
        private readonly GridView m_view = new GridView();
        private readonly SimpleButton m_add = new SimpleButton { Text = "Add assignment", Width = 125 };
        private readonly SimpleButton m_remove = new SimpleButton { Text = "Remove assignment", Width = 135 };
        private readonly SimpleButton m_sites = new SimpleButton { Text = "Load websites...", Width = 145 };
        private readonly SimpleButton m_lists = new SimpleButton { Text = "Load lists/libraries...", Width = 175 };
        private readonly RepositoryItemLookUpEdit m_credentials = new RepositoryItemLookUpEdit();
        private readonly RepositoryItemLookUpEdit m_targetRepositories = new RepositoryItemLookUpEdit();
        private readonly RepositoryItemComboBox m_directions = new RepositoryItemComboBox();
        private readonly RepositoryItemComboBox m_maskModes = new RepositoryItemComboBox();
        private readonly RepositoryItemLookUpEdit m_siteLookup = new RepositoryItemLookUpEdit();
        private readonly RepositoryItemLookUpEdit m_listLookup = new RepositoryItemLookUpEdit();
        private readonly RepositoryItemLookUpEdit m_dataSources = new RepositoryItemLookUpEdit();

        public SharePointSyncActionControl()
        {
            MinimumSize = new Size(850, 390);
            Size = MinimumSize;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8), RowCount = 3, ColumnCount = 1 };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            m_sourceRepository.Text = "Source / destination repository: repository assigned to the import job";
            layout.Controls.Add(m_sourceRepository, 0, 0);

            m_grid.Dock = DockStyle.Fill;
            m_grid.MainView = m_view;
            m_grid.ViewCollection.Add(m_view);
            // Registers the shared in-place editors with the grid; the columns built in
            // ConfigureColumns reference them through ColumnEdit.
            m_grid.RepositoryItems.AddRange(new RepositoryItem[] { m_targetRepositories, m_credentials, m_directions, m_maskModes, m_siteLookup, m_listLookup, m_dataSources });

            m_view.OptionsView.ShowGroupPanel = false;
            m_view.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_view.NewItemRowText = "Click here to add a new synchronization assignment";
            m_view.OptionsBehavior.Editable = true;
            m_view.CellValueChanged += View_CellValueChanged;
            m_grid.KeyDown += Grid_KeyDown;

            ConfigureEditors();
            ConfigureColumns();
            layout.Controls.Add(m_grid, 0, 1);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { m_add, m_remove, m_sites, m_lists });
            layout.Controls.Add(buttons, 0, 2);

            m_add.Click += (a, e) =>
            {
                if (m_action == null)
                    return;

                var item = new SharePointSyncAssignment();
                m_action.Assignments.Add(item);
                // Maps the new item's list index to a grid row handle so the new row gets focus.
                m_view.FocusedRowHandle = m_view.GetRowHandle(m_action.Assignments.IndexOf(item));
            };

            m_remove.Click += (a, e) =>
            {
                // Nothing is removed when the focused row is not an assignment.
                var item = FocusedAssignment;
                if (item != null)
                    m_action.Assignments.Remove(item);
            };

            // The buttons call the loaders directly and ignore the returned flag; the loaders
            // already report their own errors.
            m_sites.Click += async (a, e) => await LoadSitesAsync();
            m_lists.Click += async (a, e) => await LoadListsAsync();

            Controls.Add(layout);
        }

        public object DataSource
        {
            get
            {
                // Commits an open cell editor first, so callers get the action with the value
                // being typed written into it.
                CommitPendingEdit();
                return m_action;
            }
            set
            {
                // Commits into the previous action before the grid is rebound to the new one.
                CommitPendingEdit();
                // Any value that is not a SharePointSyncAction leaves the control with no action
                // and the grid unbound.
                m_action = value as SharePointSyncAction;
                m_grid.DataSource = m_action?.Assignments;
                // Rebuilds the lookups and clears both cache keys, so the first popup for a row
                // with a credential triggers a live load.
                RestorePersistedLookupRows();
                // The job's repository is two parents up; a null link anywhere or a blank ID shows
                // the default label instead, e.g. null gives "[default ELO repository]".
                var jobRepositoryId = m_action?.Parent?.Parent?.RepositoryID;
                m_sourceRepository.Text = "Source / destination repository: " + (string.IsNullOrWhiteSpace(jobRepositoryId) ? "[default ELO repository]" : jobRepositoryId);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // Commits when focus moves away so edits are not lost if the host reads the data
            // without going through DataSource.
            CommitPendingEdit();
            base.OnLeave(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Commits only on an explicit dispose, while the grid still exists.
            if (disposing)
                CommitPendingEdit();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Posts the active editor's value, closes it and finishes the current row, which also
        /// commits a row typed into the new-item row. It then ends the currency manager's edit for
        /// the bound list. It does nothing once the grid is disposed.
        /// </summary>
        private void CommitPendingEdit()
        {
            if (m_view == null || m_grid == null || m_grid.IsDisposed)
                return;

            m_view.PostEditor();
            m_view.CloseEditor();
            m_view.UpdateCurrentRow();

            if (m_grid.DataSource != null)
            {
                var manager = m_grid.BindingContext?[m_grid.DataSource];
                if (manager != null)
                    manager.EndCurrentEdit();
            }
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete on the new-item row is left to the grid.
            if (e.KeyCode != Keys.Delete || m_view.IsNewItemRow(m_view.FocusedRowHandle))
                return;

            var item = FocusedAssignment;
            if (item == null || m_action == null)
                return;

            // Committing first keeps a still-open editor from writing into an item after it has
            // been removed.
            CommitPendingEdit();
            m_action.Assignments.Remove(item);
            // Marks the key handled so the grid does not also process Delete.
            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Null whenever the focused row object is not a SharePointSyncAssignment.
        /// </summary>
        private SharePointSyncAssignment FocusedAssignment => m_view.GetFocusedRow() as SharePointSyncAssignment;

        private void RestorePersistedLookupRows()
        {
            if (m_action == null)
                return;

            // One row per distinct site ID, compared case-insensitively, taking the first
            // assignment's values; e.g. "abc" and "ABC" give one row. A missing name falls back to
            // the URL.
            var sites = m_action.Assignments
                .Where(a => !string.IsNullOrWhiteSpace(a.TargetSiteId))
                .GroupBy(a => a.TargetSiteId, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .Select(a => new SharePointSiteInfo(a.TargetSiteId,
                    string.IsNullOrWhiteSpace(a.TargetSiteName) ? a.TargetSiteUrl : a.TargetSiteName,
                    a.TargetSiteUrl))
                .ToList();

            // Same for lists, except a missing name falls back to the list ID.
            var lists = m_action.Assignments
                .Where(a => !string.IsNullOrWhiteSpace(a.TargetListId))
                .GroupBy(a => a.TargetListId, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .Select(a => new SharePointDocumentLibraryInfo(a.TargetListId,
                    string.IsNullOrWhiteSpace(a.TargetListName) ? a.TargetListId : a.TargetListName,
                    a.TargetListUrl))
                .ToList();

            m_siteLookup.DataSource = new BindingList<SharePointSiteInfo>(sites);
            m_listLookup.DataSource = new BindingList<SharePointDocumentLibraryInfo>(lists);
            // Restored rows only make saved IDs displayable, so both cache keys are cleared to
            // mark them as not loaded for any credential.
            m_loadedSitesCredential = null;
            m_loadedListsKey = null;
        }

        private void ConfigureEditors()
        {
            // If the store query does not yield a CredentialStoreFile, the credential lookup has
            // no data source.
            var store = JsonConfigStore.GetSingleton().Query<CredentialStoreFile>() as CredentialStoreFile;
            // Only enabled SharePoint or CMIS repositories can be chosen; the cell stores the
            // repository's AliasName.
            var repositories = ServerConfig.GetInstance().Repositories
                .Where(i => i.Enabled && (i is SharePointRepository || i is CmisRepository)).ToList();

            m_targetRepositories.DataSource = repositories;
            m_targetRepositories.DisplayMember = "AliasName";
            m_targetRepositories.ValueMember = "AliasName";
            m_targetRepositories.NullText = "[Select SharePoint / CMIS repository]";
            m_targetRepositories.Columns.Add(new LookUpColumnInfo("AliasName", "Repository", 170));
            m_targetRepositories.Columns.Add(new LookUpColumnInfo("Type", "Type", 80));
            m_targetRepositories.Columns.Add(new LookUpColumnInfo("EndPointURL", "Endpoint", 350));
            m_targetRepositories.PopupWidth = 650;

            m_credentials.DataSource = store?.ClientSecrets;
            m_credentials.DisplayMember = "ApplicationName";
            m_credentials.ValueMember = "Id";
            m_credentials.NullText = "[Select Azure application]";

            // The combo items are the enum values themselves, so the cells hold enum values rather
            // than strings.
            m_directions.Items.AddRange(Enum.GetValues(typeof(SharePointSyncDirection)));
            m_maskModes.Items.AddRange(Enum.GetValues(typeof(SharePointSyncMaskMode)));

            m_dataSources.DataSource = ServerConfig.GetInstance().DataSources;
            m_dataSources.DisplayMember = "Name";
            m_dataSources.ValueMember = "Name";
            m_dataSources.NullText = "[SQLite default]";

            m_siteLookup.DisplayMember = "Name";
            m_siteLookup.ValueMember = "Id";
            m_siteLookup.NullText = "[Load and select website]";
            m_siteLookup.PopupWidth = 700;
            m_siteLookup.Columns.Clear();
            m_siteLookup.Columns.Add(new LookUpColumnInfo("Name", "Website", 180));
            m_siteLookup.Columns.Add(new LookUpColumnInfo("Url", "URL", 330));
            m_siteLookup.Columns.Add(new LookUpColumnInfo("Id", "ID", 190));
            m_siteLookup.QueryPopUp += SiteLookup_QueryPopUp;

            m_listLookup.DisplayMember = "Name";
            m_listLookup.ValueMember = "Id";
            m_listLookup.NullText = "[Load and select list/library]";
            m_listLookup.PopupWidth = 700;
            m_listLookup.Columns.Clear();
            m_listLookup.Columns.Add(new LookUpColumnInfo("Name", "List / library", 180));
            m_listLookup.Columns.Add(new LookUpColumnInfo("Url", "URL", 330));
            m_listLookup.Columns.Add(new LookUpColumnInfo("Id", "ID", 190));
            m_listLookup.QueryPopUp += ListLookup_QueryPopUp;
        }

        /// <summary>
        /// Lets the popup open when the lookup was loaded for the focused row's credential. A row
        /// with no credential after a restore also matches (both null) and opens on the restored
        /// rows. Otherwise the popup is cancelled before the first await, so the cancel takes
        /// effect while the event is still being raised. After a successful load, BeginInvoke
        /// reopens the lookup once this handler has returned.
        /// </summary>
        private async void SiteLookup_QueryPopUp(object sender, CancelEventArgs e)
        {
            var assignment = FocusedAssignment;
            if (assignment == null || m_loadingSites)
                return;

            if (m_siteLookup.DataSource != null &&
                string.Equals(m_loadedSitesCredential, assignment.CredentialId, StringComparison.OrdinalIgnoreCase))
                return;

            e.Cancel = true;
            m_loadingSites = true;
            try
            {
                if (await LoadSitesAsync())
                    BeginInvoke(new System.Action(ReopenActiveLookup));
            }
            finally
            {
                m_loadingSites = false;
            }
        }

        /// <summary>
        /// Works like the website popup but keys the cache on credential plus site; e.g. credential
        /// "c1" and site "s1" give "c1|s1".
        /// </summary>
        private async void ListLookup_QueryPopUp(object sender, CancelEventArgs e)
        {
            var assignment = FocusedAssignment;
            if (assignment == null || m_loadingLists)
                return;

            var key = ListCacheKey(assignment);
            if (m_listLookup.DataSource != null &&
                string.Equals(m_loadedListsKey, key, StringComparison.OrdinalIgnoreCase))
                return;

            e.Cancel = true;
            m_loadingLists = true;
            try
            {
                if (await LoadListsAsync())
                    BeginInvoke(new System.Action(ReopenActiveLookup));
            }
            finally
            {
                m_loadingLists = false;
            }
        }

        /// <summary>
        /// Reactivates the focused cell's in-place editor and opens its popup when that editor is a
        /// lookup.
        /// </summary>
        private void ReopenActiveLookup()
        {
            m_view.ShowEditor();
            (m_view.ActiveEditor as LookUpEdit)?.ShowPopup();
        }

        /// <summary>
        /// A null assignment or null parts concatenate as empty, so a row with neither value yields
        /// "|".
        /// </summary>
        private static string ListCacheKey(SharePointSyncAssignment assignment) => assignment?.CredentialId + "|" + assignment?.TargetSiteId;

        /// <summary>
        /// Keeps dependent fields consistent when a cell is edited through the grid; plain property
        /// assignments made here do not raise this event again.
        /// </summary>
        private void View_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (!(m_view.GetRow(e.RowHandle) is SharePointSyncAssignment item))
                return;

            if (e.Column.FieldName == "CredentialId")
            {
                // The site and list choices belong to the previous credential, so both caches,
                // both lookups and all site and list fields are cleared.
                m_loadedSitesCredential = null;
                m_loadedListsKey = null;
                m_siteLookup.DataSource = null;
                m_listLookup.DataSource = null;
                item.TargetSiteId = null;
                item.TargetSiteName = null;
                item.TargetSiteUrl = null;
                item.TargetListId = null;
                item.TargetListName = null;
                item.TargetListUrl = null;
            }
            else if (e.Column.FieldName == "TargetRepository")
            {
                // The alias is matched case-insensitively. With no match, only the repository type
                // is cleared and the other fields stay as they were.
                var target = ServerConfig.GetInstance().Repositories.FirstOrDefault(i => string.Equals(i.AliasName, Convert.ToString(e.Value), StringComparison.OrdinalIgnoreCase));
                item.TargetRepositoryType = target?.Type;
                if (target is SharePointRepository spRepository)
                {
                    // A SharePoint repository supplies its own credential and site URL. These are
                    // direct property sets, so the CredentialId branch above does not run for
                    // them.
                    item.CredentialId = spRepository.CredentialId;
                    item.TargetSiteUrl = spRepository.SiteUrl;
                }
                else if (target is CmisRepository)
                {
                    // CMIS targets use no Azure credential, site or list.
                    item.CredentialId = null;
                    item.TargetSiteId = null;
                    item.TargetSiteUrl = null;
                    item.TargetListId = null;
                }
            }
            else if (e.Column.FieldName == "TargetSiteId")
            {
                // An ID not found in the lookup's current rows changes nothing. A found site
                // replaces the name and URL and clears the list choice, since lists belong to a
                // site.
                if (m_siteLookup.GetDataSourceRowByKeyValue(e.Value) is SharePointSiteInfo site)
                {
                    item.TargetSiteName = site.Name;
                    item.TargetSiteUrl = site.Url;
                    item.TargetListId = null;
                    item.TargetListName = null;
                    item.TargetListUrl = null;
                    m_loadedListsKey = null;
                    m_listLookup.DataSource = null;
                }
            }
            else if (e.Column.FieldName == "TargetListId")
            {
                // Copies the chosen list's name and URL next to its ID so they survive without a
                // loaded lookup.
                if (m_listLookup.GetDataSourceRowByKeyValue(e.Value) is SharePointDocumentLibraryInfo list)
                {
                    item.TargetListName = list.Name;
                    item.TargetListUrl = list.Url;
                }
            }
        }

        /// <summary>
        /// Field names must match assignment property names and the strings tested in
        /// View_CellValueChanged. Columns without an editor use the grid's default editor for the
        /// property type.
        /// </summary>
        private void ConfigureColumns()
        {
            m_view.Columns.Add(Column("Direction", "Direction", 85, m_directions));
            m_view.Columns.Add(Column("SourceFolderId", "ELO source folder", 110));
            m_view.Columns.Add(Column("TargetRepository", "Target repository", 155, m_targetRepositories));
            m_view.Columns.Add(Column("CredentialId", "Azure application", 145, m_credentials));
            m_view.Columns.Add(Column("TargetSiteId", "Website", 145, m_siteLookup));
            m_view.Columns.Add(Column("TargetListId", "List / document library", 165, m_listLookup));
            m_view.Columns.Add(Column("TargetFolderId", "Target folder ID / path", 140));
            m_view.Columns.Add(Column("IncludeReferences", "Include references", 105));
            m_view.Columns.Add(Column("MaskMode", "Mask filter", 85, m_maskModes));
            m_view.Columns.Add(Column("Masks", "Masks", 140));
            m_view.Columns.Add(Column("UseSyncDatabase", "Sync database", 95));
            m_view.Columns.Add(Column("SyncDataSource", "Data source", 130, m_dataSources));
        }

        private static GridColumn Column(string fieldName, string caption, int width, RepositoryItem editor = null)
        {
            return new GridColumn { FieldName = fieldName, Caption = caption, Visible = true, Width = width, ColumnEdit = editor };
        }

        /// <summary>
        /// Builds a throwaway repository holding only the credential and site URL, as the helper
        /// calls need.
        /// </summary>
        private SharePointRepository CreateConnectionDefinition(SharePointSyncAssignment assignment)
        {
            return new SharePointRepository
            {
                CredentialId = assignment.CredentialId,
                SiteUrl = assignment.TargetSiteUrl
            };
        }

        private async System.Threading.Tasks.Task<bool> LoadSitesAsync()
        {
            // Commits first so a credential just picked in the open cell is already in the item.
            CommitPendingEdit();
            var assignment = FocusedAssignment;
            if (assignment == null)
            {
                XtraMessageBox.Show("Select an assignment first.");
                return false;
            }

            if (string.IsNullOrWhiteSpace(assignment.CredentialId))
            {
                XtraMessageBox.Show("Select an Azure application first.");
                return false;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                var connection = CreateConnectionDefinition(assignment);
                // The SharePoint call runs on the thread pool. The continuation resumes on the UI
                // thread, where the lookup and cursor are updated.
                var sites = await System.Threading.Tasks.Task.Run(() => SharePointConnectionHelper.GetSites(connection));
                m_siteLookup.DataSource = new BindingList<SharePointSiteInfo>(sites.ToList());
                // Recorded only on success; after a failure the key is unchanged and the next
                // popup tries again.
                m_loadedSitesCredential = assignment.CredentialId;
                // Reactivates the cell editor so it picks up the new rows.
                m_view.ShowEditor();
                return true;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Could not load SharePoint websites:\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private async System.Threading.Tasks.Task<bool> LoadListsAsync()
        {
            CommitPendingEdit();
            var assignment = FocusedAssignment;
            // Needs the site URL rather than the site ID; it comes from a chosen site or from a
            // SharePoint target repository.
            if (assignment == null || string.IsNullOrWhiteSpace(assignment.TargetSiteUrl))
            {
                XtraMessageBox.Show("Select a website first.");
                return false;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                var connection = CreateConnectionDefinition(assignment);
                // The helper's result is enumerated as the site's document libraries and bound to
                // the list lookup.
                var lists = await System.Threading.Tasks.Task.Run(() => SharePointConnectionHelper.TestConnection(connection));
                m_listLookup.DataSource = new BindingList<SharePointDocumentLibraryInfo>(lists.ToList());
                // The key is built from the credential and site the lists were loaded for.
                m_loadedListsKey = ListCacheKey(assignment);
                m_view.ShowEditor();
                return true;
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("Could not load SharePoint lists/libraries:\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
