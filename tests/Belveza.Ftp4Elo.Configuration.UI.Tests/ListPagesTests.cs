using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Xunit;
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
                    test(config, new Ftp4EloConfigDashboard { DataSource = config });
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

        private static System.Action<Form> SetAndSave(string property, object value) => dialog =>
        {
            object record = ((FormDataDialog)dialog).DataSource;
            record.GetType().GetProperty(property).SetValue(record, value);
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
                    {
                        var menu = (ToolStrip)typeof(ListControl).GetField("popupMenu1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
                        UserPlay.WhileModal(SetAndSave(onNew, "first"), () => UserPlay.ClickMenu(menu, "New", newChoice));
                    }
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
    }
}
