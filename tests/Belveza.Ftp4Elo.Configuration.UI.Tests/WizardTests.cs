/*
 * These UI tests start the configuration program on a temporary folder, open the Import jobs page
 * and drive its two New-menu wizards through UserPlay.WhileModal. WhileModal pairs a handler,
 * which works on the modal form, with the step that opens that form. The helpers find controls by
 * caption, by button text or by the field a control is bound to. After the wizard finishes, the
 * main form is closed and the asserts read the jobs from ServerConfig.GetInstance(). Each test
 * records Ftp4EloConfigDashboard.ConfigPath first and puts it back in a finally block, so later
 * tests see the earlier value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The two wizards of the Import jobs page's New menu, started from a fresh start and played
    /// page by page; the jobs they make land in the configuration.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// A fresh start on the folder, showing the Import jobs page.
        /// </summary>
        private static ImportDirListControl StartOnImportJobs(string folder, out FormMain main)
        {
            // The main form is passed out so the caller can close it once the wizard is done. The
            // page is looked up by its caption "Import jobs".
            main = ProgramStart.Start(folder);
            return ProgramStart.ShowPage<ImportDirListControl>(main, "Import jobs");
        }

        /// <summary>
        /// Presses the wizard's Next or Finish button.
        /// </summary>
        private static void Press(Form wizard, string text) =>
            AllControls(wizard).OfType<Button>().Single(b => b.Text == text).PerformClick();

        /// <summary>
        /// Picks the folder along the names in the archive browser of "Add from archive...".
        /// </summary>
        private static void AddFromArchive(Form wizard, params string[] folders) =>
            UserPlay.WhileModal(browser =>
            {
                // Single assumes the browser holds exactly one TreeView. Each name is searched
                // only among the children of the previous pick, so "Contracts", "Customers"
                // selects Customers under Contracts. A missing or repeated name at a level throws.
                var tree = AllControls(browser).OfType<TreeView>().Single();
                TreeNodeCollection nodes = tree.Nodes;
                foreach (string name in folders)
                {
                    tree.SelectedNode = nodes.Cast<TreeNode>().Single(n => n.Text == name);
                    nodes = tree.SelectedNode.Nodes;
                }
                // OK is pressed while the last name of the path is selected, so that folder is the
                // one added.
                UserPlay.Click(browser, "OK");
            }, () => Editors<SimpleButton>(wizard).Single(b => b.Text == "Add from archive...").PerformClick());

        /// <summary>
        /// Only visible controls are kept, so editors on hidden wizard pages are skipped. The tests
        /// index this list by position (setup[0], setup[1], Last()), so they depend on the order
        /// AllControls yields.
        /// </summary>
        private static List<T> Editors<T>(Form wizard) where T : Control =>
            AllControls(wizard).OfType<T>().Where(c => c.Visible).ToList();

        /// <summary>
        /// The text of a message box shown while the step runs, after the user has closed it.
        /// </summary>
        private static string MessageOf(System.Action step)
        {
            // The text is set inside the handler and read only after WhileModal returns. It stays
            // null unless the handler runs.
            string text = null;
            UserPlay.WhileModal(box =>
            {
                // When MessageText gives null, the box's caption is used instead.
                text = MessageText(box) ?? box.Text;
                UserPlay.Click(box, "OK");
            }, step);
            return text;
        }

        [Fact]
        public void FileImportWizardAddsAJobWithItsXmlImportActionForTheFolder()
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    // The full path of the new folder is used because the job's Path and the
                    // action's ImportDir are compared to it exactly.
                    string inbox = Directory.CreateDirectory(folder.File("scans")).FullName;
                    var page = StartOnImportJobs(folder.Path, out FormMain main);
                    string refused = null;
                    UserPlay.WhileModal(wizard =>
                    {
                        var setup = Editors<TextEdit>(wizard);
                        // The path field is emptied so the first Next is refused. The refusal text
                        // is checked after the wizard closes.
                        setup[1].EditValue = "";
                        refused = MessageOf(() => Press(wizard, "Next >"));
                        setup[0].EditValue = "scans";
                        setup[1].EditValue = inbox;
                        // This choice decides the action type, which is asserted as
                        // XMLImportAction.
                        UserPlay.Check(wizard, "Files + XML (internal)");
                        Press(wizard, "Next >");
                        // The extensions box is found by its binding to Extensions, because it has
                        // no caption to match.
                        Editors<TextEdit>(wizard).Single(e => e.DataBindings.Count > 0 && e.DataBindings[0].BindingMemberInfo.BindingField == "Extensions").EditValue = "*.xml;*.pdf";
                        // Back to the setup page and on again keeps what the XML page was given.
                        Press(wizard, "< Back");
                        Press(wizard, "Next >");
                        // The remaining pages are passed unchanged before Finish.
                        Press(wizard, "Next >");
                        Press(wizard, "Finish");
                    }, () => UserPlay.MenuItem(page, "New job with the file import wizard..."));
                    // The main form is closed before ServerConfig.GetInstance() is read for the
                    // asserts.
                    main.Close();

                    Assert.Equal("Please specify an import path.", refused);
                    // The wizard must have added exactly one import job.
                    var job = Assert.Single(ServerConfig.GetInstance().ImportDirs);
                    Assert.Equal("scans", job.Alias);
                    Assert.Equal(inbox, job.Path);
                    var import = Assert.IsType<XMLImportAction>(Assert.Single(job.Actions.Cast<Configuration.Action>()));
                    Assert.Equal(inbox, import.ImportDir);
                    // The rules file name is built from the alias: "scans" gives
                    // importrules-scans.xml.
                    Assert.Equal("importrules-scans.xml", import.ImportRulesFile);
                    Assert.Equal("*.xml;*.pdf", import.Extensions);
                }
                finally
                {
                    // The path recorded before the test is restored even when an assert fails.
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }

        [Fact]
        public void MailArchivingWizardAddsTheExportAndImportJobsAndWritesTheRulesWithTheMaskFromElo()
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    string repository = folder.File("repository.json");
                    // sample-repository.json must be copied next to the test binaries. The
                    // repository's EndPointURL points at this copy.
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-repository.json"), repository);
                    var server = ServerConfig.Load(folder.File("server.xml"));
                    server.Repositories.Add(new Repository { Id = Guid.NewGuid(), AliasName = "Archive", EndPointURL = repository, UserName = "Administrator", Password = "elo", Enabled = true });
                    server.Save();
                    // The template rule in the configuration folder gives the new rule its tree and mappings.
                    var template = new ImportRule { DisplayName = "template" };
                    template.StructureTree.Add(new Element { Value = "'Mail'" });
                    template.StructureTree[0].Children.Add(new Element { Type = ElementType.StructureMap });
                    template.MetaMappings.Add(new MetaMapping { Destination = "MAILBOX_OWNER", Source = "{Owner}" });
                    var templates = new ImportRulesDefFile();
                    templates.ImportRules.Add(template);
                    // The template file is written before the program starts, so the wizard finds
                    // it in the configuration folder.
                    templates.Save(folder.File("importrules-hkls.xml"));

                    var page = StartOnImportJobs(folder.Path, out FormMain main);
                    List<string> masks = null;
                    // These flags are set inside the wizard handler and asserted only after it
                    // closes.
                    bool secretWithAzure = false, azureLockedWhenModern = false;
                    UserPlay.WhileModal(wizard =>
                    {
                        // The base name "mailbox" yields the aliases mailbox_export and
                        // mailbox_import and the file importrules-mailbox-mail-import.xml, all
                        // asserted below.
                        Editors<TextEdit>(wizard).Single(e => e.DataBindings.Count > 0 && e.DataBindings[0].BindingMemberInfo.BindingField == "BaseName").EditValue = "mailbox";
                        UserPlay.Check(wizard, "DownloadAndExportJob");
                        // Ticking Azure credential enables the client secret; the modern downloader locks it on.
                        var azure = Editors<CheckEdit>(wizard).Single(c => c.Properties.Caption == "Use AzureCredential based authentication");
                        var downloader = Editors<ComboBoxEdit>(wizard).Single(c => c.DataBindings.Count > 0 && c.DataBindings[0].BindingMemberInfo.BindingField == "DownloaderType");
                        azure.Checked = true;
                        // The client secret lookup is found by its display member ApplicationId.
                        // Its Enabled state is taken right after Azure is ticked.
                        secretWithAzure = Editors<LookUpEdit>(wizard).Single(l => l.Properties.DisplayMember == "ApplicationId").Enabled;
                        azure.Checked = false;
                        downloader.EditValue = O365DownloaderType.ModernCredential;
                        azureLockedWhenModern = azure.Checked && !azure.Enabled;
                        // The custom downloader is set back and Azure unticked, so the rest of the
                        // wizard runs without Azure credential.
                        downloader.EditValue = O365DownloaderType.CustomCredential;
                        azure.Checked = false;
                        // The mask list opens with the masks of the repository's index server.
                        var mask = Editors<ComboBoxEdit>(wizard).Last();
                        mask.ShowPopup();
                        // The popup list is searched for among all open forms. Single assumes
                        // exactly one ListBox is open.
                        var list = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<ListBox>()).Single();
                        masks = list.Items.Cast<object>().Select(i => i.ToString()).ToList();
                        list.SelectedItem = "Invoice";
                        // ClosePopup is not public, so it is called through reflection with true.
                        // The picked "Invoice" then reaches the rule's DocType, as asserted.
                        typeof(PopupBaseEdit).GetMethod("ClosePopup", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(bool) }, null).Invoke(mask, new object[] { true });
                        // The loop presses Next four times. The tree edits happen when i is 1,
                        // before the second press.
                        for (int i = 0; i < 4; i++)
                        {
                            // On the structure page, two archive folders are added to the tree.
                            if (i == 1)
                            {
                                Editors<CheckEdit>(wizard).Single(c => c.Properties.Caption == "Use structure tree functionality").Checked = true;
                                AddFromArchive(wizard, "Invoices");
                                AddFromArchive(wizard, "Contracts", "Customers");
                            }
                            Press(wizard, "Next >");
                        }
                        Press(wizard, "Finish");
                    }, () => UserPlay.MenuItem(page, "New job with the mail archiving wizard..."));
                    main.Close();

                    // The repository's masks and the wizard's default "E-Mail", once.
                    Assert.Equal(new[] { "Basic entry", "E-Mail", "Folder", "Invoice" }, masks.OrderBy(m => m, StringComparer.Ordinal));
                    var jobs = ServerConfig.GetInstance().ImportDirs;
                    // The export job comes before the import job.
                    Assert.Equal(new[] { "mailbox_export", "mailbox_import" }, jobs.Select(j => j.Alias));
                    Assert.IsType<ExchangeDownloadAction>(Assert.Single(jobs[0].Actions.Cast<Configuration.Action>()));
                    var import = Assert.IsType<XMLImportAction>(Assert.Single(jobs[1].Actions.Cast<Configuration.Action>()));
                    Assert.Equal("importrules-mailbox-mail-import.xml", import.ImportRulesFile);
                    // The rules file the wizard wrote is read back from the test folder and must
                    // hold exactly one rule.
                    var rule = Assert.Single(ImportRulesDefFile.FromFile(folder.File(import.ImportRulesFile)).ImportRules);
                    Assert.Equal("mailbox_import", rule.DisplayName);
                    Assert.Equal("Invoice", rule.DocType);
                    Assert.True(secretWithAzure);
                    Assert.True(azureLockedWhenModern);
                    Assert.Equal("{Owner}", rule.MetaMappings.Single(m => m.Destination == "MAILBOX_OWNER").Source);
                    // The template's 'Mail' node with its structure map child is carried into the
                    // new rule.
                    Assert.Equal(ElementType.StructureMap, rule.StructureTree.FindByValue("'Mail'").Children.Single().Type);
                    // The first folder added where the tree has no document gets the document; the next one a structure map.
                    Assert.Equal(ElementType.DocumentMap, rule.StructureTree.FindByValue("'Invoices'").Children.Single().Type);
                    Assert.Equal(ElementType.StructureMap, rule.StructureTree.FindByValue("'Contracts'").Children.FindByValue("'Customers'").Children.Single().Type);
                }
                finally
                {
                    // The recorded path is restored as in the first test.
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }
    }
}
