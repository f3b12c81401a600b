/*
 * Hosts the Import jobs page in a plain form over a new, empty ServerConfig. New, Edit and Delete
 * each raise a modal dialog, which WhileModal plays while the action runs. After each one the
 * config's ImportDirs list is checked: one job with the typed alias, then the same job with the
 * new path, then no job.
 */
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

            UserPlay.WhileModal(dialog =>
            {
                ((ImportDir)((FormDataDialog)dialog).DataSource).Alias = "inbox";
                UserPlay.Click(dialog, "Save & Close");
            }, () => page.Execute(ContextAction.New));
            Assert.Equal("inbox", Assert.Single(config.ImportDirs).Alias);

            var view = (ColumnView)page.Controls.OfType<GridControl>().Single().MainView;
            // Edit and Delete work on the focused row, so the only job, row 0, is focused first.
            view.FocusedRowHandle = 0;
            UserPlay.WhileModal(dialog =>
            {
                ((ImportDir)((FormDataDialog)dialog).DataSource).Path = "/data/inbox";
                UserPlay.Click(dialog, "Save & Close");
            }, () => page.Execute(ContextAction.Edit));
            Assert.Equal("/data/inbox", Assert.Single(config.ImportDirs).Path);

            // Delete asks before it removes anything; the job is removed only after the click on
            // Yes.
            UserPlay.WhileModal(question => UserPlay.Click(question, "Yes"), () => page.Execute(ContextAction.Delete));
            Assert.Empty(config.ImportDirs);
            form.Close();
        }
    }
}
