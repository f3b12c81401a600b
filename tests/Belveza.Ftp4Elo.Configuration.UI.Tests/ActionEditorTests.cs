/*
 * Checks that single-field editor pages push a user's edit into the record they are bound to. Edit
 * does the shared work. It hands the record to the page through IDataSourceControl and hosts the
 * page in a shown form. It then finds the one BaseEdit bound to the named property, sets that
 * editor's value and writes the binding back. Each test then reads the property off the record,
 * and ActionPagesTests reuses Edit for further editors. The LDAP test also checks that the
 * credential lookup shows the JSON store's own list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.Security;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;
using DevExpress.XtraEditors;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// Each editor gets its record as the data dialog hands it over (IDataSourceControl), the user
    /// changes one field, and the change must reach the record.
    /// </summary>
    public class ActionEditorTests
    {
        /// <summary>
        /// Single throws when no editor or more than one editor binds the property, so the property
        /// argument must name exactly one binding field. That field can differ from the record
        /// property that is read back afterwards, as the repository test shows with Url and
        /// EndPointURL.
        /// </summary>
        internal static void Edit(Control page, object record, string property, object value)
        {
            ((Belveza.Forms.Attributes.IDataSourceControl)page).DataSource = record;
            // The page is placed in a form that is shown, so its controls exist and are laid out
            // before the bound editor is searched for and set.
            var form = new Form();
            form.Controls.Add(page);
            form.Show();
            var editor = AllControls(page).OfType<BaseEdit>().Single(c => c.DataBindings.Cast<Binding>().Any(b => b.BindingMemberInfo.BindingField == property));
            editor.EditValue = value;
            // WriteValue pushes the editor's value into the record at once instead of waiting for
            // validation on a focus change. Only the first binding is written, so the editor's
            // binding for the property must be its first.
            editor.DataBindings[0].WriteValue();
            form.Close();
        }

        [Fact]
        public void SleepEditorWritesTheTimeout()
        {
            var action = new SleepAction();
            Edit(new SleepActionControl(), action, "Timeout", 2500);
            Assert.Equal(2500, action.Timeout);
        }

        [Fact]
        public void UnzipEditorWritesTheOutputFolder()
        {
            var action = new UnzipAction();
            Edit(new UnzipActionControl(), action, "OutputDir", "/data/out");
            Assert.Equal("/data/out", action.OutputDir);
        }

        [Fact]
        public void XmlExportEditorWritesTheMetadataFlag()
        {
            var action = new XMLExportAction();
            Edit(new XMLExportActionControl(), action, "ExportMetadata", false);
            Assert.False(action.ExportMetadata);
        }

        [Fact]
        public void MigrationImportEditorWritesWhatHappensToExistingObjects()
        {
            var action = new MigrationImportAction();
            Edit(new MigrationImportActionControl(), action, "ExistingObjectsMethod", MigrationExistingObjectsMethod.Overwrite);
            Assert.Equal(MigrationExistingObjectsMethod.Overwrite, action.ExistingObjectsMethod);
        }

        [Fact]
        public void EloRepositoryEditorWritesTheIndexServerUrl()
        {
            var repository = new Repository();
            Edit(new RepositoryControl(), repository, "Url", "http://localhost:9090/ix-main/ix");
            // The value goes in through the binding field Url and is read back from EndPointURL,
            // so Repository must expose the same address through both properties.
            Assert.Equal("http://localhost:9090/ix-main/ix", repository.EndPointURL);
        }

        [Fact]
        public void SimulationTabAddsAPropertyBagToTheRule()
        {
            var rule = new ImportRule();
            var page = new SimulationPropertyBagListControl { DataSource = rule };
            // The button is found by its caption. Assert.Single then requires one click to add
            // exactly one property bag to a rule that started with none.
            AllControls(page).OfType<SimpleButton>().Single(b => b.Text == "Add property bag").PerformClick();
            Assert.Single(rule.SimulationPropertyBags);
        }

        [Fact]
        public void LdapServerEditorOffersTheStoredCredentialsAndWritesTheServer()
        {
            using (var folder = new TestFolder())
            {
                var store = new JsonConfigStore(folder.Path);
                store.Query<CredentialStoreFile>().UserCredentials.Add(new UserCredential { UserName = "ldapreader" });
                var page = new LdapServerProfileControl();
                var credentials = AllControls(page).OfType<LookUpEdit>().Single();
                // Assert.Same requires the lookup to show the very list instance the store
                // returns, not a copy. The credential just added without a save must therefore be
                // among what the page offers.
                Assert.Same(store.Query<CredentialStoreFile>().UserCredentials, credentials.Properties.DataSource);

                var profile = new LdapServerProfile();
                Edit(page, profile, "Server", "ldap://localhost:389");
                Assert.Equal("ldap://localhost:389", profile.Server);
            }
        }
    }
}
