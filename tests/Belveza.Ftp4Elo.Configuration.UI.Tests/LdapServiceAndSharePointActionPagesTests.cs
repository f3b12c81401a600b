/*
 * Drives three action editors as a user would, then reads the action objects to prove the edits
 * arrived. The LDAP and SharePoint tests bind a page to a fresh action through DataSource, host it
 * in a shown form, and work it through its dialogs, grid cells and buttons. The service control
 * test hands its page to ActionEditorTests.Edit once per property. Shared helpers host the page
 * (Show), find the grid that owns a column (GridOf), type a cell (EnterCell) and pump the message
 * loop until a background load finishes (WaitFor). The SharePoint test also writes a configuration
 * folder, installs a Windows Forms synchronization context and points GraphHelper's default
 * endpoints at a local service before it builds its page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Belveza.Azure.Graph;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.Security;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using SharePointGraphService;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The editors of the LDAP import, service control and SharePoint sync actions, each given its
    /// action as the job editor hands it over; the user's edits must reach the action.
    /// </summary>
    public class LdapServiceAndSharePointActionPagesTests
    {
        /// <summary>
        /// Docks the page to fill a visible form so that its controls get their handles and its
        /// bindings and grids behave as on screen; callers dispose the returned form with using.
        /// </summary>
        private static Form Show(Control page)
        {
            var form = new Form { Size = new System.Drawing.Size(900, 600) };
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            form.Show();
            return form;
        }

        /// <summary>
        /// Of all grids on the page, picks the one whose main view has a column with this field
        /// name; Single throws when no grid, or more than one, has it.
        /// </summary>
        private static GridView GridOf(Control page, string fieldName) =>
            AllControls(page).OfType<GridControl>().Select(g => (GridView)g.MainView).Single(v => v.Columns[fieldName] != null);

        /// <summary>
        /// The user opens the cell's editor in the focused row, enters the value and leaves the cell.
        /// </summary>
        private static void EnterCell(GridView view, string fieldName, object value)
        {
            // Focusing the column first makes ShowEditor open that column's editor in the focused
            // row; CloseEditor then posts the value to the row as leaving the cell would.
            view.FocusedColumn = view.Columns[fieldName];
            view.ShowEditor();
            view.ActiveEditor.EditValue = value;
            view.CloseEditor();
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls at most 200 times with a 50 ms sleep, about ten seconds in all, and pumps
            // Windows messages each round so callbacks posted to the UI thread can run; on timeout
            // it returns silently and the following steps fail instead.
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void LdapImportEditorAddsAServerThroughTheDataDialogAndAFieldMapping()
        {
            // Init runs only when no earlier test in the process has already set the dashboard's
            // static configuration store.
            if (Ftp4EloConfigDashboard.ConfigStore == null)
                Ftp4EloConfigDashboard.Init();
            var action = new LdapImportAction();
            var page = new LdapImportActionControl { DataSource = action };
            using (var form = Show(page))
            {
                // The dialog opened by the server list's New action is filled in by the first
                // delegate: the editor data-bound to Server gets the URL, and Save & Close stores
                // the profile.
                UserPlay.WhileModal(dialog =>
                {
                    var server = AllControls(dialog).OfType<BaseEdit>().Single(c => c.DataBindings.Cast<Binding>().Any(b => b.BindingMemberInfo.BindingField == "Server"));
                    server.EditValue = "ldap://localhost:389";
                    UserPlay.Click(dialog, "Save & Close");
                }, () => AllControls(page).OfType<LdapServerProfileListControl>().Single().Execute(ContextAction.New));

                // The mapping grid is found by its LdapAttribute column; both cells of a new row
                // are typed, and UpdateCurrentRow commits the row to the action.
                var mappings = GridOf(page, "LdapAttribute");
                mappings.AddNewRow();
                EnterCell(mappings, "LdapAttribute", "mail");
                EnterCell(mappings, "EloField", "Email");
                mappings.UpdateCurrentRow();
            }
            // Asserted after the form is disposed, so the values are read from the action object
            // itself and not from the page.
            Assert.Equal("ldap://localhost:389", Assert.Single(action.Servers).Server);
            var mapping = Assert.Single(action.FieldMappings);
            Assert.Equal(("mail", "Email"), (mapping.LdapAttribute, mapping.EloField));
        }

        [Fact]
        public void ServiceControlEditorWritesTheServiceAndTheControlCode()
        {
            var action = new ServiceControlAction();
            // Each property gets a new control but the same action, so the second edit has to keep
            // the first one's value for the final assertion to pass.
            ActionEditorTests.Edit(new ServiceControlActionControl(), action, "ServiceName", "postgresql");
            ActionEditorTests.Edit(new ServiceControlActionControl(), action, "ControlCode", "restart");
            Assert.Equal(("postgresql", "restart"), (action.ServiceName, action.ControlCode));
        }

        [Fact]
        public void SharePointSyncEditorLoadsSitesAndLibrariesIntoAnAssignment()
        {
            using (var folder = new TestFolder())
            {
                File.WriteAllText(folder.File("graph.json"), SharePointTests.Site);
                var store = new JsonConfigStore(folder.Path);
                // Adding the secret to the store's credential file gives the assignment's
                // CredentialId cell an Id it can refer to.
                var secret = new AzureClientSecret { TenantId = "t1", ApplicationId = "app1", ClientSecret = "s3cret", ApplicationName = "Sync app" };
                store.Query<CredentialStoreFile>().ClientSecrets.Add(secret);
                // The current context is saved and a Windows Forms context installed, so
                // continuations of the page's asynchronous loads are posted back to this thread
                // and run inside WaitFor's DoEvents.
                var oldContext = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                using (var service = new StandInGraphService(SharePointTests.FreePort(), folder.File("graph.json")).Start())
                {
                    // These defaults are static, so every Graph call the page makes goes to the
                    // local service started above.
                    GraphHelper.DefaultGraphBaseUrl = service.GraphBaseUrl;
                    GraphHelper.DefaultTokenEndpoint = service.TokenEndpoint;
                    var action = new SharePointSyncAction();
                    var page = new SharePointSyncActionControl { DataSource = action };
                    using (var form = Show(page))
                    {
                        UserPlay.Click(page, "Add assignment");
                        var view = GridOf(page, "TargetSiteId");
                        // The row's credential is entered before either load button is clicked.
                        EnterCell(view, "CredentialId", secret.Id);

                        UserPlay.Click(page, "Load websites...");
                        // The site column's editor becomes a lookup with a data source only when
                        // the load has finished; the site id is entered after that.
                        WaitFor(() => view.Columns["TargetSiteId"].ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit sites && sites.DataSource != null);
                        EnterCell(view, "TargetSiteId", "localhost,1,2");

                        UserPlay.Click(page, "Load lists/libraries...");
                        // The cast assumes the library column already has a lookup editor; only
                        // its data source is awaited.
                        WaitFor(() => ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit)view.Columns["TargetListId"].ColumnEdit).DataSource != null);
                        EnterCell(view, "TargetListId", "11111111-1111-1111-1111-111111111111");
                    }
                    SynchronizationContext.SetSynchronizationContext(oldContext);

                    // Only ids were typed, so the site name, URL and list name asserted here must
                    // have been filled into the assignment from the loaded data.
                    var assignment = Assert.Single(action.Assignments);
                    Assert.Equal(("Documents", "http://localhost/sites/Docs"), (assignment.TargetSiteName, assignment.TargetSiteUrl));
                    Assert.Equal("Shared Documents", assignment.TargetListName);
                }
            }
        }
    }
}
