/*
 * Drives the import-rule data dialog end to end, as a user would. Each test builds a rule, and
 * InRuleDialog writes it with a matching server.xml into a fresh folder. It then starts the main
 * window on that folder and walks from the "Import rules" page through the rules-file list into
 * the rule's data dialog, where the test's own user action runs. Modal dialogs opened on the way
 * are answered by timer callbacks from UserPlay and WhenShown. The assertions read what the
 * dialogs showed, or the rules file as Save & Close wrote it.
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
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Ftp4EloHttpService;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The commands of the import-rule data dialog, reached as the user reaches them: the main
    /// window's "Import rules" page opens the rules file, its list opens the rule in the data
    /// dialog, and the user clicks the ribbon command there; Save &amp; Close writes the file.
    /// </summary>
    public class RuleCommandsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder,
        /// removed in Dispose.
        /// </summary>
        private readonly TestFolder m_folder = new TestFolder();
        /// <summary>
        /// Captured before ProgramStart.Start overwrites the static path, so Dispose can put it
        /// back for later tests in the same process.
        /// </summary>
        private readonly string m_oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;

        public void Dispose()
        {
            // The static path outlives this test; restoring it keeps the next test from starting
            // on a deleted folder.
            Ftp4EloConfigDashboard.ConfigPath = m_oldConfigPath;
            m_folder.Dispose();
        }

        /// <summary>
        /// Like WhileModal, for the first dialog of type T that the step opens; a wait dialog shown
        /// on the way is left alone.
        /// </summary>
        private static void WhenShown<T>(System.Action<T> user, System.Action run) where T : Form
        {
            // Forms already open (the main window, the list dialog) are excluded, so only a dialog
            // opened by run is matched.
            var before = Application.OpenForms.Cast<Form>().ToList();
            // The timer ticks inside the modal message loop that run enters, so the callback can
            // act while run is still blocked.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // Only a visible new form of type T counts; any other new form, such as a wait
                // dialog, leaves the timer polling.
                T open = Application.OpenForms.OfType<T>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                if (open == null)
                    return;
                // Stopped before user acts, because user may open further modal loops in which
                // this timer would tick again.
                timer.Stop();
                user(open);
            };
            timer.Start();
            run();
            // Stops polling if run returned without ever showing a T.
            timer.Stop();
        }

        /// <summary>
        /// Clicks a ribbon command of the window along its menu captions.
        /// </summary>
        private static void Ribbon(Form form, params string[] path)
        {
            // The search starts with the top-level items of every tool strip in the form; each
            // caption then narrows it to the found item's drop-down items.
            IEnumerable<ToolStripItem> items = AllControls(form).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>());
            ToolStripItem item = null;
            foreach (string text in path)
            {
                // Menu text escapes a literal ampersand as "&&", so "Save & Close" matches an item
                // captioned "Save && Close". First throws when no caption matches.
                item = items.First(i => (i.Text ?? "").Replace("&&", "&") == text);
                if (item is ToolStripDropDownItem dropDown)
                    items = dropDown.DropDownItems.Cast<ToolStripItem>();
            }
            // Only the item of the last caption is clicked; the earlier ones only lead to it.
            item.PerformClick();
        }

        /// <summary>
        /// Presses the button with the text, which the user must see within its parent (the file
        /// dialog's tool strip has items without text, which Click does not pass).
        /// </summary>
        private static void Press(Form form, string text)
        {
            // Removing "&" drops mnemonic markers, so "&Save" matches "Save".
            var button = (Control)AllControls(form).OfType<IButtonControl>().First(b => ((Control)b).Text.Replace("&", "") == text);
            // A button hidden or clipped by its parent fails here, not silently clicked.
            Assert.True(button.Visible && button.Parent.ClientRectangle.Contains(button.Bounds), text + " lies outside its panel");
            ((IButtonControl)button).PerformClick();
        }

        /// <summary>
        /// Names the file in Mono's file dialog and confirms it with the button. That dialog starts
        /// in the desktop folder, which this machine lacks and where it refuses any name, so the
        /// user first picks the home folder from its places.
        /// </summary>
        private static void ChooseFile(Form fileDialog, string fileName, string button)
        {
            // The place is found by its caption "Personal" and clicked through its protected
            // OnClick, which Control.Click offers no public way to raise.
            Control home = AllControls(fileDialog).First(c => c.Text == "Personal");
            home.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(home, new object[] { EventArgs.Empty });
            // The second ComboBox in control order takes the file name; the PS4ELO test reads the
            // suggested name from the same box.
            AllControls(fileDialog).OfType<ComboBox>().ElementAt(1).Text = fileName;
            Press(fileDialog, button);
        }

        /// <summary>
        /// A configuration with the stand-in ELO repository (and another repository, if given) and
        /// an import job whose XML import reads importrules.xml, holding the rule.
        /// </summary>
        private void WriteConfiguration(ImportRule rule, RepositoryBase other)
        {
            // The repository file lives in the test folder, so whatever the program writes into it
            // is dropped with the folder.
            string repository = m_folder.File("repository.json");
            // The sample is taken from the test's output directory; File.Copy would throw if the
            // target existed, which a fresh folder rules out.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-repository.json"), repository);
            var config = new ServerConfig();
            var elo = new Repository { AliasName = "Sample", Url = repository, UserName = "Administrator", Password = "elo", Enabled = true };
            config.Repositories.Add(elo);
            if (other != null)
                config.Repositories.Add(other);
            // The job points at the repository through its Id, so that repository must be the one
            // added above.
            var job = new ImportDir { Alias = "inbox", Path = m_folder.File("inbox"), RepositoryID = elo.Id.ToString() };
            // The rules file is named without a folder; it is written beside server.xml below.
            job.Actions.Add(new XMLImportAction { ImportRulesFile = "importrules.xml" });
            config.ImportDirs.Add(job);
            config.SaveCopy(m_folder.File("server.xml"));

            var rules = new ImportRulesDefFile();
            rules.ImportRules.Add(rule);
            rules.Save(m_folder.File("importrules.xml"));
        }

        /// <summary>
        /// Starts the program on the folder, opens the rules file from the "Import rules" page and
        /// its first rule in the data dialog, lets the user act there, then saves both dialogs and
        /// answers the rule as the file holds it now.
        /// </summary>
        internal ImportRule InRuleDialog(ImportRule rule, System.Action<FormDataDialog> user, RepositoryBase other = null)
        {
            // Files are written before the program starts, because Start reads server.xml at once.
            WriteConfiguration(rule, other);
            // Disposing the main window at the end of the block closes it before the rules file is
            // read back.
            using (var main = ProgramStart.Start(m_folder.Path))
            {
                // Row 0 is focused so that Execute(Edit) opens the one rules file in the list.
                var page = ProgramStart.ShowPage<ImportRuleDefFileListControl>(main, "Import rules");
                ((ColumnView)AllControls(page).OfType<GridControl>().Single().MainView).FocusedRowHandle = 0;

                // The page's Edit opens the rules-file list modally; everything inside runs while
                // that list dialog is open.
                WhileModal(list =>
                {
                    var rules = AllControls(list).OfType<ImportRuleListControl>().Single();
                    ((ColumnView)AllControls(rules).OfType<GridControl>().Single().MainView).FocusedRowHandle = 0;
                    // The list's Edit opens the rule in FormDataDialog; the user acts there, then
                    // Save & Close returns to the list.
                    WhenShown<FormDataDialog>(dialog =>
                    {
                        user(dialog);
                        Ribbon(dialog, "Save & Close");
                    }, () => rules.Execute(ContextAction.Edit));
                    // Only this second Save & Close writes importrules.xml; without it the data
                    // dialog's changes are not on disk.
                    Ribbon(list, "Save & Close");
                }, () => page.Execute(ContextAction.Edit));
            }
            // Assert.Single fails unless the file holds exactly one rule, and returns that rule.
            return Assert.Single(ImportRulesDefFile.FromFile(m_folder.File("importrules.xml")).ImportRules);
        }

        /// <summary>
        /// A rule whose business object Invoice maps its Number to the mask field INVOICE_NO.
        /// </summary>
        private static ImportRule InvoiceRule()
        {
            var rule = new ImportRule { DisplayName = "invoices" };
            var invoice = new BusinessObject { Name = "Invoice" };
            var number = new BusinessObjectProperty { Name = "Number", Caption = "Invoice number" };
            invoice.Properties.Add(number);
            rule.BusinessObjects.Add(invoice);
            // The mapping ties to the object through its ID, not its name; MaskName is the
            // repository mask.
            var mapping = new BusinessObjectMapping { ObjectID = invoice.ID, MaskName = "Invoice" };
            // ExportMapping "INVOICE_NO" is the mask field that the export tests expect in
            // generated forms and scripts.
            mapping.PropertyMappings.Add(new BusinessObjectPropertyMapping { PropertyID = number.ID, ExportMapping = "INVOICE_NO" });
            rule.BusinessObjectMappings.Add(mapping);
            return rule;
        }

        [Fact]
        public void Gen1FormPartExportPreviewsCopiesAndWritesTheFormFilesIntoTheExportFolder()
        {
            // Captured inside the dialog, because the form's content is gone once it closes.
            string preview = null;
            InRuleDialog(InvoiceRule(), dialog => WhileModal(export =>
            {
                preview = ((FormGen1FormPartExport)export).GeneratedContent;
                // Copy and Export files each confirm with a message box, answered OK so the export
                // dialog gets control back.
                WhileModal(message => Click(message, "OK"), () => Click(export, "Copy"));
                WhileModal(message => Click(message, "OK"), () => Click(export, "Export files"));
                Click(export, "Close");
            }, () => Ribbon(dialog, "Export", "Export to Gen1 Form Part")));

            // The field name combines the IX_GRP_ prefix with the mapping's INVOICE_NO.
            Assert.Contains("name=\"IX_GRP_INVOICE_NO\"", preview);
            // Copy puts exactly the previewed text on the clipboard.
            Assert.Equal(preview, Clipboard.GetText());
            // The export folder lies under the configuration folder, so it is removed with it.
            string form = Path.Combine(m_folder.Path, "Export", "Invoice", "ELOwf Base", "Forms", "Invoice", "basic.txt");
            Assert.Equal(preview, File.ReadAllText(form));
        }

        /// <summary>
        /// In the Workflow tab the button of a step's User cell (the view of the action's changes)
        /// opens the expression editor on the cell's text and writes the edited text back.
        /// </summary>
        [Fact]
        public void WorkflowStepUserIsEditedInTheExpressionEditor()
        {
            var rule = new ImportRule { DisplayName = "invoices" };
            rule.WorkflowActions.Add(new WorkflowAction { TemplateName = "Approval" });
            // The step's User holds an expression text that the editor must receive unchanged.
            rule.WorkflowActions[0].Changes.Add(new WorkflowActionChange { User = "{Owner}" });
            string opened = null;

            var saved = InRuleDialog(rule, dialog =>
            {
                ShowTab(dialog, "Workflow");
                var grid = AllControls(AllControls(dialog).OfType<WorkflowRuleControl>().Single()).OfType<GridControl>().Single();
                ((ColumnView)grid.MainView).FocusedRowHandle = 0;
                // The details view is the one grid view that has a User column, distinct from the
                // main view focused above.
                var steps = grid.ViewCollection.OfType<GridView>().Single(v => v.Columns["User"] != null);
                steps.FocusedRowHandle = 0;
                steps.FocusedColumn = steps.Columns["User"];
                // The in-place editor must be open before its "..." button exists in ActiveEditor.
                steps.ShowEditor();
                WhileModal(editor =>
                {
                    opened = ((FormExpressionEditor)editor).ExpressionText;
                    ((FormExpressionEditor)editor).ExpressionText = "Upper({Owner})";
                    // Setting DialogResult closes the modal editor as accepted, so its text is
                    // taken over.
                    editor.DialogResult = DialogResult.OK;
                }, () => EditorAndTabTests.MouseDown(AllControls(steps.ActiveEditor).OfType<Button>().Single(b => b.Text == "..."), 0, 0));
                // Posts the editor's value into the row before the data dialog saves.
                steps.CloseEditor();
            });

            Assert.Equal("{Owner}", opened);
            Assert.Equal("Upper({Owner})", saved.WorkflowActions[0].Changes[0].User);
        }

        [Fact]
        public void Ps4EloExportWritesTheMaskScriptToTheChosenFile()
        {
            string script = m_folder.File("invoices.ps1");
            string suggested = null;
            // The ribbon step opens the save dialog first and then a message box, so WhileModals
            // gives each its own user in that order.
            InRuleDialog(InvoiceRule(), dialog => WhileModals(() => Ribbon(dialog, "Export", "Generation 1 PS4ELO Export ..."), save =>
            {
                suggested = AllControls(save).OfType<ComboBox>().ElementAt(1).Text;
                ChooseFile(save, script, "Save");
            }, message => Click(message, "OK")));

            // The suggested name is built from the rule's DisplayName "invoices".
            Assert.Equal("invoices.gen1.ps4elo.export.ps1", suggested);
            // The line's Name is the property's Caption "Invoice number".
            Assert.Contains("Insert-ELODocMaskLine -MaskId \"Invoice\" -Key \"INVOICE_NO\" -Name \"Invoice number\"", File.ReadAllText(script));
        }

        [Fact]
        public void SyncDocTypesLoadsTheRulesMaskFromTheRepository()
        {
            var rule = new ImportRule { DisplayName = "invoices", DocType = "Invoice" };
            string summary = null;
            // Three dialogs in order: the ribbon step, the sync dialog answered with Synchronize,
            // then the summary message.
            var saved = InRuleDialog(rule, dialog => WhileModals(() => Ribbon(dialog, "Sync doc types"),
                sync => Press(sync, "Synchronize"),
                message =>
                {
                    summary = MessageText(message);
                    Click(message, "OK");
                }));

            Assert.Contains("Invoice", summary);
            // The rule's DocType "Invoice" is looked up in the repository file copied by
            // WriteConfiguration, and its field INVOICE_NO is loaded.
            var invoice = Assert.Single(saved.DocTypes);
            Assert.Equal("Invoice", invoice.Name);
            Assert.Contains(invoice.Properties, p => p.Name == "INVOICE_NO");
        }

        [Fact]
        public void PropertyBagFromXmlFileAddsTheDocumentsKeysAndFiles()
        {
            string sample = m_folder.File("invoice.xml");
            File.WriteAllText(sample, "<XMLMetaDocument><DocFile>/data/invoice.pdf</DocFile><Metadata><MetaKey Name=\"Number\" Type=\"String\">4711</MetaKey></Metadata></XMLMetaDocument>");
            // A file that is no meta document is read with the meta format the user picks.
            string ini = m_folder.File("invoice.ini");
            File.WriteAllText(ini, "Author=Ann\n[Document]\nTitle=Report\n");
            // Author lies before any section in the ini text, yet the format reads it from section
            // "Global"; the test expects "Ann", so such keys count as that section.
            var format = new XMLMetaDocumentFormat { Name = "ini", Caption = "INI", Type = MetaFileDescriptorType.Inf };
            format.Properties.Add(new XMLMetaDocumentFormatProperty { Section = "Global", Name = "Author", Field = "Global.Author" });
            var saved = InRuleDialog(new ImportRule { DisplayName = "invoices" }, dialog =>
            {
                WhileModals(() => Ribbon(dialog, "Import property bag", "From XML file(s)..."),
                    open => ChooseFile(open, sample, "Open"),
                    message =>
                    {
                        Assert.Equal("New property bag created.", MessageText(message));
                        Click(message, "OK");
                    });
                // The format is added to the live configuration after the first import, so only
                // the second import offers the format choice dialog.
                ServerConfig.GetInstance().FormatRegistry.Formats.Add(format);
                // With a file that is no meta document, a format dialog opens between the file
                // dialog and the message.
                WhileModals(() => Ribbon(dialog, "Import property bag", "From XML file(s)..."),
                    open => ChooseFile(open, ini, "Open"),
                    formats => { Check(formats, "INI"); Click(formats, "OK"); },
                    message => Click(message, "OK"));
            });

            // Bags are added in import order: the XML file first, the ini file second.
            var bag = saved.SimulationPropertyBags[0];
            Assert.Equal("invoice.xml", bag.Name);
            Assert.Equal("4711", bag.Properties.Single(p => p.Name == "{Number}").Value);
            // The DocFile path is reduced to its file name, and the key appears as {$DocFileName}.
            Assert.Equal("invoice.pdf", bag.Properties.Single(p => p.Name == "{$DocFileName}").Value);
            // Field "Global.Author" becomes the braced key {Global.Author}.
            Assert.Equal("Ann", saved.SimulationPropertyBags[1].Properties.Single(p => p.Name == "{Global.Author}").Value);
        }

        [Fact]
        public void PropertyBagFromCsvFileAddsOneBagPerRecordUpToMaxRecords()
        {
            string orders = m_folder.File("orders.csv");
            // Semicolon-separated, with the header row giving the keys; three records follow.
            File.WriteAllText(orders, "Number;Customer\n4711;Miller\n4712;Smith\n4713;Jones\n");
            var saved = InRuleDialog(new ImportRule { DisplayName = "orders" }, dialog => WhileModal(prompt =>
            {
                // The prompt takes three lines in its memo: the file path, Number and the limit 2.
                AllControls(prompt).OfType<DevExpress.XtraEditors.MemoEdit>().Single().Text = orders + "\r\nNumber\r\n2";
                Press(prompt, "OK");
            }, () => Ribbon(dialog, "Import property bag", "From CSV file(s)...")));

            // With the limit 2 only 4711 and 4712 become bags; 4713 is left out.
            Assert.Equal(new[] { "4711", "4712" }, saved.SimulationPropertyBags.Select(b => b.Properties.Single(p => p.Name == "{Number}").Value));
            Assert.Equal("Miller", saved.SimulationPropertyBags[0].Properties.Single(p => p.Name == "{Customer}").Value);
        }

        [Fact]
        public void StartMiniClientHandsTheRuleJobAndBusinessObjectToTheClient()
        {
            string[] context = null;
            InRuleDialog(InvoiceRule(), dialog => WhileModal(client =>
            {
                context = ((Belveza.Ftp4Elo.Client.ComServer.KeywordingDialog)client).ContextLines;
                Press(client, "Close");
            }, () => Ribbon(dialog, "Start MiniClient ...")));

            // "inbox" is the job alias set in WriteConfiguration.
            Assert.Contains("Import rule: invoices", context);
            Assert.Contains("Import job name: inbox", context);
            Assert.Contains("Business object: Invoice", context);
            Assert.Contains("Simulate: yes", context);
        }

        [Fact]
        public void KeywordingPreviewShowsTheFirstMappingWithItsBusinessObject()
        {
            string[] context = null;
            // Inserting Order at index 0 makes list position and mapping disagree, so the preview
            // must follow the mapping's ObjectID to show Invoice.
            var rule = InvoiceRule();
            // The mapped object is not the first in the list.
            rule.BusinessObjects.Insert(0, new BusinessObject { Name = "Order" });
            InRuleDialog(rule, dialog => WhileModal(client =>
            {
                context = ((Belveza.Ftp4Elo.Client.ComServer.KeywordingDialog)client).ContextLines;
                Press(client, "Close");
            }, () => Ribbon(dialog, "Simulate", "Keywording")));

            Assert.Contains("ImportRule: invoices", context);
            Assert.Contains(context, l => l.StartsWith("Object: Invoice"));
            // The wrapper line must name something; "(none)" fails the test.
            Assert.Contains(context, l => l.StartsWith("IXWrapper: ") && l != "IXWrapper: (none)");
        }

        [Fact]
        public void DataServiceInfoShowsTheIndexConnectorLookupAndExportsTheRulesMaskScript()
        {
            // The records are served from the test folder by the HTTP service below.
            File.WriteAllText(m_folder.File("idx-records.json"), "[{\"BELNR\":\"4710\",\"LIFNR\":\"V-1\"},{\"BELNR\":\"4711\",\"LIFNR\":\"V-2\"}]");
            var rule = InvoiceRule();
            rule.MetaMappings.Add(new MetaMapping { Destination = "VENDOR", Source = "{Invoice.Number}" });
            rule.SimulationPropertyBags.Add(new SimulationPropertyBag { Name = "sample" });
            rule.SimulationPropertyBags[0].Properties.Add(new SimulationProperty { Name = "{Invoice.Number}", Value = "4711" });
            // DataSourceID "4X" matches the alias of the SAPRepository passed to InRuleDialog,
            // whose connector URL points at the service.
            rule.DataServiceSettings = new DataServiceSettings { UseDataService = true, ServiceType = DataServiceType.SAPIdxConnector, DataSourceID = "4X" };
            // BELNR is taken from the bag's {Invoice.Number}, so the query asks for 4711.
            rule.DataServiceSettings.Parameters.Add(new Parameter { Name = "BELNR", Value = "{Invoice.Number}", Required = true });
            string script = m_folder.File("invoices.ps1");
            string vendor = null, queryUrl = null;

            // The service runs only for this block; the repository URL is built from its BaseUrl.
            using (var service = new StandInHttpService(0, new string[0], m_folder.Path).Start())
            {
                InRuleDialog(rule, dialog =>
                {
                    var view = (GridView)AllControls(AllControls(dialog).OfType<MetaMappingListControl>().Single()).OfType<GridControl>().Single().MainView;
                    view.FocusedRowHandle = 0;
                    view.FocusedColumn = view.Columns["Source"];
                    view.ShowEditor();
                    WhileModal(editor =>
                    {
                        // A double-click on the answer's LIFNR inserts it in the emptied text, and Test evaluates it.
                        ((FormExpressionEditor)editor).ExpressionText = string.Empty;
                        // The "DataService" group holds the answer's fields; the item for V-2, the
                        // LIFNR of the record whose BELNR is 4711, is picked by its sample value.
                        var lifnr = FormExpressionEditor.ExpressionGroups["DataService"].Items.Single(i => i.SampleValue == "V-2");
                        var tree = AllControls(editor).OfType<TreeView>().Single();
                        TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).Single(n => n.Tag == lifnr);
                        // The double-click is raised through the protected OnNodeMouseDoubleClick,
                        // as no public call raises it.
                        typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
                        // Test shows its verdict in a message box, read before OK closes it.
                        WhileModal(box => { vendor = MessageText(box); Click(box, "OK"); }, () => Click(editor, "Test"));
                        WhileModal(info =>
                        {
                            // The info dialog's label shows the URL that was queried.
                            queryUrl = AllControls(info).Single(c => c.Name == "lblQueryUrl").Text;
                            var export = AllControls(info).OfType<DropDownButton>().Single();
                            // The export sits in the drop-down button's menu and opens a save
                            // dialog and then a message.
                            WhileModals(() => ClickMenu((ContextMenuStrip)export.DropDownControl, "Generation 1 PS4ELO Export ..."),
                                save => ChooseFile(save, script, "Save"),
                                message => Click(message, "OK"));
                            info.Close();
                        }, () => Click(editor, "Data service info"));
                        // The editor is closed without OK, so only the exported script and the
                        // shown values are asserted, not the mapping's Source.
                        editor.Close();
                    }, () => AllControls(view.ActiveEditor).OfType<Button>().Single(b => b.Text == "...").PerformClick());
                }, new SAPRepository { AliasName = "4X", IndexConnectorURL = service.BaseUrl + "IndexConnector/" });
            }

            // The inserted LIFNR evaluates to the matching record's value.
            Assert.Equal("Expression is ok: V-2 (String)", vendor);
            // The query URL carries the evaluated parameter BELNR=4711.
            Assert.EndsWith("/IndexConnector/idx/call?sap_type=json&BELNR=4711", queryUrl);
            // Unlike the PS4ELO test, this script's Name is the field key INVOICE_NO.
            Assert.Contains("Insert-ELODocMaskLine -MaskId \"Invoice\" -Key \"INVOICE_NO\" -Name \"INVOICE_NO\"", File.ReadAllText(script));
        }
    }
}
