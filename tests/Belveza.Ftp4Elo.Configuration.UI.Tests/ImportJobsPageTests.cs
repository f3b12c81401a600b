using System;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The Import jobs page: New and Edit open the data dialog, Delete asks first; a timer plays
    /// the user in those dialogs.
    /// </summary>
    public class ImportJobsPageTests
    {
        private static void WhileModal(System.Action<Form> user, System.Action run)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => !before.Contains(f) && f.Visible).ToList())
                {
                    timer.Stop();
                    user(open);
                }
            };
            timer.Start();
            run();
            timer.Stop();
        }

        private static void Click(Control parent, string text)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is ToolStrip strip)
                    strip.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text.Replace("&&", "&") == text)?.PerformClick();
                else if (child is IButtonControl button && child.Text.Replace("&", "") == text)
                    button.PerformClick();
                Click(child, text);
            }
        }

        [Fact]
        public void ImportJobsPageAddsEditsAndDeletesAJob()
        {
            // The data dialog reads the dashboard's JSON store, which the start creates.
            if (Ftp4EloConfigDashboard.ConfigStore == null)
                Ftp4EloConfigDashboard.Init();
            var config = new ServerConfig();
            var page = new ImportDirListControl { Dock = DockStyle.Fill };
            var form = new Form();
            form.Controls.Add(page);
            form.Show();
            page.DataSource = config;

            WhileModal(dialog =>
            {
                ((ImportDir)((FormDataDialog)dialog).DataSource).Alias = "inbox";
                Click(dialog, "Save & Close");
            }, () => page.Execute(ContextAction.New));
            Assert.Equal("inbox", Assert.Single(config.ImportDirs).Alias);

            var view = (ColumnView)page.Controls.OfType<GridControl>().Single().MainView;
            view.FocusedRowHandle = 0;
            WhileModal(dialog =>
            {
                ((ImportDir)((FormDataDialog)dialog).DataSource).Path = "/data/inbox";
                Click(dialog, "Save & Close");
            }, () => page.Execute(ContextAction.Edit));
            Assert.Equal("/data/inbox", Assert.Single(config.ImportDirs).Path);

            WhileModal(question => Click(question, "Yes"), () => page.Execute(ContextAction.Delete));
            Assert.Empty(config.ImportDirs);
            form.Close();
        }
    }
}
