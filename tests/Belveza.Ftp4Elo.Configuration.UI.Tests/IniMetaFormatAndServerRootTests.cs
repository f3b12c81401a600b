/*
 * Tests the meta format page's INI editor and the web server page's folder browse. A key placed
 * before the first section of a sample INI file is mapped, and the sample test writes it as
 * Global.Author into a temporary XMLMetaDocument file. A format without a sample file lists no INI
 * values. A folder picked through the tree of the folder dialog is written into the config's
 * HttpServer.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The INI editor of the meta formats and the web server's server root, used as a new user
    /// uses them.
    /// </summary>
    public class IniMetaFormatAndServerRootTests
    {
        /// <summary>
        /// Shows the page in a plain form so that it has a window and its controls are laid out.
        /// The caller closes the form.
        /// </summary>
        private static Form Hosted(Control page)
        {
            var form = new Form();
            form.Controls.Add(page);
            form.Show();
            return form;
        }

        /// <summary>
        /// Switches to the INI-Editor tab and returns the view of the grid named gcIniValues, which
        /// lists the sample's keys.
        /// </summary>
        private static ColumnView ShowIniEditor(MetaFormatControl page)
        {
            var tabs = AllControls(page).OfType<XtraTabControl>().Single();
            tabs.SelectedTabPage = tabs.TabPages.Cast<XtraTabPage>().Single(p => p.Text == "INI-Editor");
            return (ColumnView)((GridControl)AllControls(page).Single(c => c.Name == "gcIniValues")).MainView;
        }

        [Fact]
        public void IniKeyBeforeTheFirstSectionIsMappedAndConvertedByTheSampleTest()
        {
            Ftp4EloConfigDashboard.LibPath = JavaToolsTests.JavaLib();
            using (var folder = new TestFolder())
            {
                // Author comes before any section, and Title sits under [Document]. Only the
                // selected Author row is expected in the result.
                File.WriteAllText(folder.File("invoice.ini"), "Author=Ann\n[Document]\nTitle=Report\n");
                var format = new XMLMetaDocumentFormat { Name = "invoice", Type = MetaFileDescriptorType.Inf, SampleFileName = folder.File("invoice.ini") };
                var page = new MetaFormatControl { DataSource = format };
                Form form = Hosted(page);
                var values = ShowIniEditor(page);
                int row = Enumerable.Range(0, values.DataRowCount).Single(i => ((INIValue)values.GetRow(i)).Name == "Author");
                AllControls(values.GridControl).OfType<DataGridView>().Single().Rows[row].Selected = true;
                // The temporary XML files that exist before the test are listed, so the result is
                // found as the one new file holding "<XMLMetaDocument>".
                var before = Directory.GetFiles(Path.GetTempPath(), "*.xml").ToList();

                // The result opens in the shell, which this machine has not: Mono says so.
                var menu = (PopupMenu)AllControls(page).OfType<DropDownButton>().Single(b => b.Text == "Test file...").DropDownControl;
                // WhileModal closes the message box that the menu item raises by clicking its OK.
                WhileModal(box => Click(box, "OK"), () => ClickMenu(menu, "Test with sample file..."));
                form.Close();

                string result = Directory.GetFiles(Path.GetTempPath(), "*.xml").Except(before).Single(f => File.ReadAllText(f).Contains("<XMLMetaDocument>"));
                var document = Belveza.ECM.Formats.Xml.XMLMetaDocument.FromFile(result);
                // The result is deleted after reading, so temporary files do not pile up between
                // runs.
                File.Delete(result);
                Assert.Equal(new[] { "Global.Author=Ann" }, document.Metadata.Select(k => k.Name + "=" + k.Value));
            }
        }

        [Fact]
        public void IniEditorOfAFormatWithoutSampleShowsAnEmptyList()
        {
            var page = new MetaFormatControl { DataSource = new XMLMetaDocumentFormat { Name = "invoice", Type = MetaFileDescriptorType.Inf } };
            Form form = Hosted(page);
            var values = ShowIniEditor(page);
            form.Close();
            // The row count is read after the form is closed, from the view obtained while it was
            // shown.
            Assert.Equal(0, values.DataRowCount);
        }

        [Fact]
        public void ServerRootPickedWithTheBrowseButtonIsWritten()
        {
            using (var folder = new TestFolder())
            {
                var config = new ServerConfig();
                var page = new HttpServerControl { DataSource = config };
                Form form = Hosted(page);

                // In Mono's folder dialog the user opens My Computer, the disk and the folders
                // along the path.
                WhileModal(dialog =>
                {
                    // Under the root node the path is My Computer, then its first child, the disk,
                    // then one node per path segment. For "/tmp/x" the split gives "", "tmp" and
                    // "x"; the empty segment is dropped, so the walk goes to "tmp" and then "x".
                    var tree = AllControls(dialog).OfType<TreeView>().Single();
                    TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "My Computer");
                    node.Expand();
                    node = node.Nodes[0];
                    foreach (string name in folder.Path.Split('/').Where(n => n.Length > 0))
                    {
                        node.Expand();
                        node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
                    }
                    tree.SelectedNode = node;
                    Click(dialog, "OK");
                }, () => AllControls(page).OfType<SimpleButton>().Single(b => b.Name == "cmdBrowse").PerformClick());
                // The value is read before the form is closed and compared with the folder path
                // afterwards.
                string written = config.HttpServer.ServerPort;
                form.Close();
                Assert.Equal(folder.Path, written);
            }
        }
    }
}
