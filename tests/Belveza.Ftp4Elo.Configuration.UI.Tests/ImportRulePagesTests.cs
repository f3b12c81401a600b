/*
 * Two tests of the Import rules pages. The first starts the main form on a temporary folder with
 * every feature enabled. It creates a rule file through nested modal dialogs: save dialog, rule
 * list, rule dialog. In the rule list it adds a rule, opens every tab of the rule and copies the
 * rule. It then checks the written file and deletes it from the page. The second binds the
 * documentation and test recommendation controls to one rule and checks that typed text reaches
 * each control's own property.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The Import rules page: a new rule file is named in the save dialog, its rules are managed
    /// in the list dialog (new, edit through every tab, copy) and written on Save &amp; Close.
    /// </summary>
    public class ImportRulePagesTests
    {
        // The rule's editors hold a property grid, whose tool strip has buttons without text.
        private static RibbonControl Ribbon(Form dialog) => dialog.Controls.OfType<RibbonControl>().Single();

        [Fact]
        public void ImportRulesPageCreatesARuleFileWhoseRulesAreEditedCopiedAndSaved()
        {
            // Both values are process-wide statics, so they are kept here and restored in finally,
            // even when an assertion fails.
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            FeatureList oldFeatures = Ftp4EloConfigDashboard.EnabledFeatures;
            using (var folder = new TestFolder())
            {
                try
                {
                    Ftp4EloConfigDashboard.ConfigPath = folder.Path;
                    // Init runs after ConfigPath points at the temporary folder, so the program's
                    // files are kept there.
                    Ftp4EloConfigDashboard.Init();
                    using (var main = new FormMain(ServerConfig.GetInstance()))
                    {
                        main.Show();
                        // Every tab of the rule dialog: business logic and scripting add theirs.
                        Ftp4EloConfigDashboard.EnabledFeatures = FeatureList.All;
                        var page = ProgramStart.ShowPage<ImportRuleDefFileListControl>(main, "Import rules");

                        var tabs = new List<string>();
                        string[] registered = null;
                        UserPlay.WhileModal(save =>
                        {
                            // The save dialog holds several combo boxes. The one of exactly type
                            // ComboBox with DropDown style is taken as the editable name box. The
                            // file is later read as "importrules-rules.xml", so the page adds the
                            // prefix to the typed name.
                            save.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = "rules.xml";
                            // Next takes the steps for the form that comes up next, here the rule
                            // list that the Save click at the end of this handler opens.
                            UserPlay.Next(rules =>
                            {
                                var list = AllControls(rules).OfType<ImportRuleListControl>().Single();
                                // Only edit controls with a ControlType count as tabs. Their
                                // captions are compared with the tabs actually seen, in any order.
                                registered = list.EditControls.Where(c => c.ControlType != null).Select(c => c.Caption).ToArray();
                                UserPlay.WhileModal(dialog =>
                                {
                                    ((ImportRule)((FormDataDialog)dialog).DataSource).DisplayName = "invoices";
                                    UserPlay.Click(Ribbon(dialog), "Save & Close");
                                }, () => list.Execute(ContextAction.New));

                                UserPlay.WhileModal(dialog =>
                                {
                                    var nav = AllControls(dialog).OfType<NavBarControl>().Single();
                                    // Each navigation link is selected in turn, and DoEvents lets
                                    // the dialog switch pages. A caption is recorded only when the
                                    // control in the link's Tag is visible afterwards.
                                    foreach (var link in nav.Groups.Cast<NavBarGroup>().SelectMany(g => g.ItemLinks.Cast<NavBarItemLink>()))
                                    {
                                        nav.SelectedLink = link;
                                        Application.DoEvents();
                                        if (((Control)link.Item.Tag).Visible)
                                            tabs.Add(link.Item.Caption);
                                    }
                                    ((ImportRule)((FormDataDialog)dialog).DataSource).ELOAutoIndex = "{Invoice.Number}";
                                    UserPlay.Click(Ribbon(dialog), "Save & Close");
                                }, () => list.Execute(ContextAction.Edit));

                                // The copy is made after the edit, so it must carry the auto-index
                                // too, as the assertion on every rule of the file shows.
                                UserPlay.MenuItem(list, "Copy item...");
                                UserPlay.Click(rules, "Save & Close");
                            });
                            UserPlay.Click(save, "Save");
                        }, () => UserPlay.MenuItem(page, "New..."));

                        Assert.Equal(registered.OrderBy(c => c), tabs.OrderBy(c => c));
                        var file = ImportRulesDefFile.FromFile(folder.File("importrules-rules.xml"));
                        Assert.Equal(new[] { "invoices", "Copy of invoices" }, file.ImportRules.Select(r => r.DisplayName));
                        Assert.All(file.ImportRules, r => Assert.Equal("{Invoice.Number}", r.ELOAutoIndex));

                        var view = (ColumnView)AllControls(page).OfType<GridControl>().Single().MainView;
                        view.FocusedRowHandle = 0;
                        UserPlay.WhileModal(question => UserPlay.Click(question, "Yes"), () => page.Execute(ContextAction.Delete));
                        // Deleting the entry on the page also removes the rule file from disk.
                        Assert.False(File.Exists(folder.File("importrules-rules.xml")));
                    }
                }
                finally
                {
                    Ftp4EloConfigDashboard.EnabledFeatures = oldFeatures;
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }

        /// <summary>
        /// Both controls are bound to the same rule. The texts are checked after the form is
        /// disposed, and the last assertion shows that one tab's text does not land in the other
        /// property. Contains is used, so any markup stored around the typed text does not matter.
        /// </summary>
        [Fact]
        public void DocumentationAndTestRecommendationsTabsWriteWhatTheUserTypesIntoTheRule()
        {
            var rule = new ImportRule();
            var documentation = new HtmlDocumentationControl { DataSource = rule };
            var recommendations = new TestRecommendationsControl { DataSource = rule };
            using (var form = new Form())
            {
                form.Controls.Add(documentation);
                form.Controls.Add(recommendations);
                form.Show();
                AllControls(documentation).OfType<RichTextBox>().Single().Text = "Invoices of the scanner";
                AllControls(recommendations).OfType<RichTextBox>().Single().Text = "Try a credit note";
            }
            Assert.Contains("Invoices of the scanner", rule.HtmlDocumentation);
            Assert.Contains("Try a credit note", rule.TestRecommendations);
            Assert.DoesNotContain("credit", rule.HtmlDocumentation);
        }
    }
}
