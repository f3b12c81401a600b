using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Base;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;
using ListControl = Belveza.Ftp4Elo.Configuration.UI.Controls.ListControl;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The list pages as the dashboard makes them: records are added, edited and deleted through
    /// the data dialog, or typed into the grid's new-item row.
    /// </summary>
    public class ListPagesTests
    {
        /// <summary>
        /// Runs the test on the configuration of an empty configuration folder, as the start
        /// loads it, with the dashboard that shows its pages.
        /// </summary>
        private static void InConfigFolder(Action<ServerConfig, Ftp4EloConfigDashboard> test)
        {
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    Ftp4EloConfigDashboard.ConfigPath = folder.Path;
                    Ftp4EloConfigDashboard.Init();
                    var config = ServerConfig.GetInstance();
                    var tree = new DevExpress.XtraTreeList.TreeList();
                    test(config, new Ftp4EloConfigDashboard { RootNode = tree.AppendNode(new object[] { "Configuration" }, null), DataSource = config });
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }

        private static Form Show(Control page)
        {
            var form = new Form();
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            form.Show();
            return form;
        }

        private static object Path(object root, string path) =>
            path.Split('.').Aggregate(root, (o, name) => o.GetType().GetProperty(name).GetValue(o));

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));

        /// <summary>
        /// The menu that a right click on the page's grid opens.
        /// </summary>
        private static ToolStrip GridMenu(ListControl page) =>
            (ToolStrip)typeof(ListControl).GetField("popupMenu1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

        /// <summary>
        /// Types the value into the dialog's editor bound to the property (where the dialog has
        /// none, sets the property), then saves.
        /// </summary>
        private static System.Action<Form> SetAndSave(string property, object value) => dialog =>
        {
            BaseEdit editor = AllControls(dialog).OfType<BaseEdit>().FirstOrDefault(c => c.DataBindings.Cast<Binding>().Any(b => b.BindingMemberInfo.BindingField == property));
            if (editor != null)
            {
                editor.Focus();
                editor.EditValue = value;
            }
            else
            {
                object record = ((FormDataDialog)dialog).DataSource;
                record.GetType().GetProperty(property).SetValue(record, value);
            }
            UserPlay.Click(dialog, "Save & Close");
        };

        /// <summary>
        /// New (where the ribbon's New is off: the grid menu's New item; where the record type
        /// is asked: the choice), a property set in the dialog, Edit of another one, Delete with
        /// Yes. The JSON-stored lists come from the dashboard's GetJsonControl.
        /// </summary>
        [Theory]
        [InlineData(typeof(RepositoriesListControl), "Repositories", "CMIS repository", "AliasName", "UserName")]
        [InlineData(typeof(DataSourceListControl), "DataSources", null, "Name", "JdbcUrl")]
        [InlineData(typeof(MetaFormatsListControl), "FormatRegistry.Formats", "Meta-Format", "Name", "Caption")]
        [InlineData(typeof(MonitoringAlertListControl), "MonitoringConfig.Alerts", "Mail-Alert", "Recipients", "Recipients")]
        [InlineData(typeof(BackupTargetListControl), "BackupTargets", null, "Alias", "ServerURL")]
        [InlineData(typeof(TaskItemListControl), "ScheduledTasks", null, "Name", "Description")]
        [InlineData(typeof(ServerConfigFile), "Mailboxes", null, "Name", "Name")]
        [InlineData(typeof(Belveza.Ftp4Elo.Configuration.Security.CredentialStoreFile), "APIKeys", null, "Name", "Name")]
        public void ListPageAddsEditsAndDeletesARecord(Type page, string records, string newChoice, string onNew, string onEdit)
        {
            InConfigFolder((config, dashboard) =>
            {
                ListControl list;
                IList bound;
                if (typeof(ListControl).IsAssignableFrom(page))
                {
                    list = (ListControl)dashboard.GetControlFromClassName(page.FullName);
                    bound = (IList)Path(config, records);
                }
                else
                {
                    list = (ListControl)dashboard.GetJsonControl(new Ftp4EloConfigDashboard.JsonConfigReference { ConfigFileType = page, PropertyName = records }, records);
                    bound = (IList)Ftp4EloConfigDashboard.ConfigStore.QueryObject(page, records);
                }
                int count = bound.Count;
                using (Form form = Show(list))
                {
                    if (!list.SupportsAction(ContextAction.New))
                        UserPlay.WhileModal(SetAndSave(onNew, "first"), () => UserPlay.ClickMenu(GridMenu(list), "New", newChoice));
                    else if (newChoice != null)
                        UserPlay.WhileModals(() => list.Execute(ContextAction.New), choice => { UserPlay.Check(choice, newChoice); UserPlay.Click(choice, "OK"); }, SetAndSave(onNew, "first"));
                    else
                        UserPlay.WhileModal(SetAndSave(onNew, "first"), () => list.Execute(ContextAction.New));
                    Assert.Equal(count + 1, bound.Count);
                    object added = bound[count];
                    Assert.Equal("first", Path(added, onNew));

                    var view = (ColumnView)list.Controls.OfType<GridControl>().Single().MainView;
                    view.FocusedRowHandle = count;
                    UserPlay.WhileModal(SetAndSave(onEdit, "second"), () => list.Execute(ContextAction.Edit));
                    Assert.Equal(count + 1, bound.Count);
                    Assert.Equal("second", Path(bound[count], onEdit));

                    UserPlay.WhileModal(question => UserPlay.Click(question, "Yes"), () => list.Execute(ContextAction.Delete));
                    Assert.Equal(count, bound.Count);
                    // The dashboard keeps its JSON list pages for the next time they are shown.
                    form.Controls.Clear();
                }
            });
        }

        /// <summary>
        /// A new meta format of each kind: the user picks the kind and types the sample file, and
        /// on the kind's editor tab ticks an element of the sample (a row of the INI editor),
        /// which becomes a mapped field.
        /// </summary>
        [Theory]
        [InlineData(MetaFileDescriptorType.PresetXml, "sample.xml", "<invoice><number>42</number></invoice>", "XPath-Editor", "number", "number")]
        [InlineData(MetaFileDescriptorType.Inf, "sample.ini", "[Doc]\nAuthor=Ann\nTitle=Report\n", "INI-Editor", "Title", "Doc.Title")]
        [InlineData(MetaFileDescriptorType.Json, "sample.json", "{\"invoice\": {\"number\": 42}}", "JSONPath-Editor", "number: 42", "number")]
        public void MetaFormatEditorOfTheKindMapsAFieldFromTheSample(MetaFileDescriptorType kind, string sampleName, string sample, string tab, string pick, string field)
        {
            InConfigFolder((config, dashboard) =>
            {
                string sampleFile = System.IO.Path.Combine(Ftp4EloConfigDashboard.ConfigPath, sampleName);
                System.IO.File.WriteAllText(sampleFile, sample);
                var page = (ListControl)dashboard.GetControlFromClassName(typeof(MetaFormatsListControl).FullName);
                using (Form form = Show(page))
                {
                    UserPlay.WhileModal(dialog =>
                    {
                        var editor = AllControls(dialog).OfType<MetaFormatControl>().Single();
                        AllControls(editor).OfType<TextEdit>().Single(c => c.Name == "txtFormatName").EditValue = "invoices";
                        AllControls(editor).OfType<ComboBoxEdit>().Single(c => c.Name == "cmbFormatType").EditValue = kind;
                        AllControls(editor).OfType<ButtonEdit>().Single(c => c.Name == "beSampleFile").EditValue = sampleFile;
                        var tabs = AllControls(editor).OfType<XtraTabControl>().Single();
                        tabs.SelectedTabPage = tabs.TabPages.Cast<XtraTabPage>().Single(p => p.Text == tab);
                        TreeView tree = AllControls(tabs.SelectedTabPage).OfType<TreeView>().SingleOrDefault();
                        if (tree != null)
                            AllNodes(tree.Nodes).First(n => n.Text == pick).Checked = true;
                        else
                        {
                            var values = (GridControl)AllControls(editor).Single(c => c.Name == "gcIniValues");
                            var view = (ColumnView)values.MainView;
                            int row = Enumerable.Range(0, view.DataRowCount).Single(i => ((INIValue)view.GetRow(i)).Name == pick);
                            // The tick in the row's check box.
                            AllControls(values).OfType<DataGridView>().Single().Rows[row].Selected = true;
                        }
                        UserPlay.Click(dialog, "Save & Close");
                    }, () => UserPlay.ClickMenu(GridMenu(page), "New", "Meta-Format"));
                }
                var format = Assert.Single(config.FormatRegistry.Formats);
                Assert.Equal(kind, format.Type);
                Assert.Equal(field, Assert.Single(format.Properties).Field);
            });
        }

        /// <summary>
        /// New on the Repositories page asks the record type (SAP only with the SAP feature) and
        /// edits a repository of the chosen type in its own editor.
        /// </summary>
        [Theory]
        [InlineData("ELO-Repository", typeof(Repository), false)]
        [InlineData("CMIS repository", typeof(CmisRepository), false)]
        [InlineData("SharePoint repository", typeof(SharePointRepository), false)]
        [InlineData("NGX-Repository", typeof(NGXRepository), false)]
        [InlineData("SAP-Repository", typeof(SAPRepository), true)]
        public void RepositoriesNewAsksTheRecordType(string choice, Type kind, bool sapFeature)
        {
            InConfigFolder((config, dashboard) =>
            {
                FeatureList features = Ftp4EloConfigDashboard.EnabledFeatures;
                try
                {
                    if (sapFeature)
                        Ftp4EloConfigDashboard.EnabledFeatures = features | FeatureList.SAPConnector;
                    var page = new RepositoriesListControl { DataSource = config };
                    List<string> offered = null;
                    using (Form form = Show(page))
                    {
                        UserPlay.WhileModals(() => page.Execute(ContextAction.New), types =>
                        {
                            offered = AllControls(types).OfType<RadioButton>().Select(r => r.Text).ToList();
                            UserPlay.Check(types, choice);
                            UserPlay.Click(types, "OK");
                        }, SetAndSave("AliasName", "archive"));
                    }
                    var expected = new List<string> { "ELO-Repository", "CMIS repository", "SharePoint repository", "NGX-Repository" };
                    if (sapFeature)
                        expected.Add("SAP-Repository");
                    Assert.Equal(expected, offered);
                    var repository = Assert.Single(config.Repositories);
                    Assert.IsType(kind, repository);
                    Assert.Equal("archive", repository.AliasName);
                }
                finally
                {
                    Ftp4EloConfigDashboard.EnabledFeatures = features;
                }
            });
        }

        /// <summary>
        /// The pages edited in their grid: a value typed into the new-item row becomes a record
        /// of the bound list once the row is left.
        /// </summary>
        [Theory]
        [InlineData(typeof(SysEnvironmentControl), typeof(SysEnvironment), "Parameters", "Name", "STAGE")]
        [InlineData(typeof(RegexDefinitionListControl), typeof(RegexDefinitionFile), "Definitions", "Regex", "^INV-[0-9]+$")]
        [InlineData(typeof(SyslogControl), typeof(ServerConfig), "Syslog.Bindings", "Port", 1514)]
        [InlineData(typeof(PrinterEmulationControl), typeof(ServerConfig), "LPRPorts", "AliasName", "lpr1")]
        public void GridPageAddsARecordInTheNewItemRow(Type page, Type root, string records, string column, object value)
        {
            InConfigFolder((config, dashboard) =>
            {
                var bound = (IList)Path(root == typeof(ServerConfig) ? config : Ftp4EloConfigDashboard.ConfigStore.Query(root), records);
                int count = bound.Count;
                using (Form form = Show(dashboard.GetControlFromClassName(page.FullName)))
                {
                    var view = (ColumnView)AllControls(form).OfType<GridControl>().First().MainView;
                    view.AddNewRow();
                    view.SetFocusedRowCellValue(view.Columns[column], value);
                    view.UpdateCurrentRow();
                }
                Assert.Equal(count + 1, bound.Count);
                Assert.Equal(value, Path(bound[count], column));
            });
        }

        /// <summary>
        /// "Test connection..." in the data dialog of a new data source, with the .NET provider
        /// picked: the local PostgreSQL accepts the user, and refuses a wrong password with its own
        /// message. Picking the driver first shows its default URL.
        /// </summary>
        [Theory]
        [InlineData("ftp4elo", "Connection to data source successful.")]
        [InlineData("wrong", "password authentication failed")]
        public void DataSourceConnectionTestShowsTheServersAnswer(string password, string expected)
        {
            InConfigFolder((config, dashboard) =>
            {
                var page = (ListControl)dashboard.GetControlFromClassName(typeof(DataSourceListControl).FullName);
                string message = null, defaultUrl = null;
                using (Form form = Show(page))
                {
                    UserPlay.WhileModals(() => page.Execute(ContextAction.New), dialog =>
                    {
                        AllControls(dialog).OfType<ComboBoxEdit>().Single(c => c.Name == "cmbDriverClass").EditValue = "org.postgresql.Driver";
                        defaultUrl = (string)AllControls(dialog).OfType<TextEdit>().Single(c => c.Name == "txtJDBCUrl").EditValue;
                        var dataSource = (DataSource)((FormDataDialog)dialog).DataSource;
                        dataSource.JdbcUrl = "jdbc:postgresql://127.0.0.1:5432/ftp4elo_test";
                        dataSource.Database = "ftp4elo_test";
                        dataSource.UserName = "ftp4elo";
                        dataSource.Password = password;
                        // Clicked after this step, so the dialogs it opens get their users.
                        dialog.BeginInvoke((System.Action)(() =>
                        {
                            UserPlay.Click(dialog, "Test connection...");
                            UserPlay.Click(dialog, "Save & Close");
                        }));
                    }, mode =>
                    {
                        UserPlay.Check(mode, ".NET provider (ISDA.Common)");
                        UserPlay.Click(mode, "OK");
                    }, box =>
                    {
                        message = UserPlay.MessageText(box);
                        UserPlay.Click(box, "OK");
                    });
                }
                Assert.Equal("jdbc:postgresql://localhost:5432/", defaultUrl);
                Assert.Contains(expected, message);
                Assert.Single(config.DataSources);
            });
        }

        /// <summary>
        /// Cancel closes the data dialog of a new meta format (whose focused editor is empty) and
        /// adds nothing.
        /// </summary>
        [Fact]
        public void CancelClosesTheDataDialogAndAddsNothing()
        {
            InConfigFolder((config, dashboard) =>
            {
                var page = (ListControl)dashboard.GetControlFromClassName(typeof(MetaFormatsListControl).FullName);
                bool refused = false;
                // A dialog that refuses to close is closed after a while, so the test ends.
                var fallback = new Timer { Interval = 3000 };
                using (Form form = Show(page))
                {
                    UserPlay.WhileModal(dialog =>
                    {
                        fallback.Tick += (s, e) =>
                        {
                            fallback.Stop();
                            refused = !dialog.IsDisposed;
                            dialog.Dispose();
                        };
                        fallback.Start();
                        UserPlay.Click(dialog, "Cancel");
                    }, () => UserPlay.ClickMenu(GridMenu(page), "New", "Meta-Format"));
                    fallback.Stop();
                }
                Assert.False(refused);
                Assert.Empty(config.FormatRegistry.Formats);
            });
        }
    }
}
