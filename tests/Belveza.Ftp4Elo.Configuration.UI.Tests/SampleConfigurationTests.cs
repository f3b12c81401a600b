/*
 * Opens the sample configuration in a fresh start of the program and edits the first import job's
 * generic action through its dialog. ProgramStart.Start points the dashboard at a temp copy of
 * samples/config, and ShowPage opens the Import jobs page. WhileModal plays the user in the edit
 * dialog that page.Execute opens: it checks the editors built from the action's property
 * definitions, types a value and saves. The test then reads that value back from the ServerConfig
 * singleton.
 */
using System.IO;
using System.Linq;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The sample configuration (samples/config) holds what no screen makes: a generic action
    /// with its definition.
    /// </summary>
    public class SampleConfigurationTests
    {
        [Fact]
        public void SampleJobsGenericActionShowsItsDefinitionsEditorsAndKeepsWhatTheUserEnters()
        {
            // ConfigPath is static and Start overwrites it, so it is saved here and restored in
            // finally for later tests in the same process.
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    // Copies every file of samples/config flat into the temp folder, so the
                    // program reads the sample's server.xml and JSON store while the sample itself
                    // is not changed.
                    foreach (string file in Directory.GetFiles(Path.Combine(JavaToolsTests.Root(), "samples", "config")))
                        File.Copy(file, folder.File(Path.GetFileName(file)));
                    using (var main = ProgramStart.Start(folder.Path))
                    {
                        var page = ProgramStart.ShowPage<ImportDirListControl>(main, "Import jobs");
                        ((ColumnView)AllControls(page).OfType<GridControl>().Single().MainView).FocusedRowHandle = 0;
                        UserPlay.WhileModal(dialog =>
                        {
                            var editors = AllControls(AllControls(dialog).OfType<GenericActionControl>().Single()).OfType<BaseEdit>()
                                .Where(e => e.Tag is GenericActionPropertyDefinition).ToList();
                            // The editors come in definition order, each with an editor type for
                            // its property kind; that order makes editors[0] the Target editor.
                            Assert.Equal(new[] { "Target:TextEdit", "Script:ButtonEdit", "Mode:ComboBoxEdit", "Verbose:CheckEdit" },
                                editors.Select(e => ((GenericActionPropertyDefinition)e.Tag).Name + ":" + e.GetType().Name));
                            editors[0].EditValue = "/tmp/archive";
                            UserPlay.Click(dialog, "Save & Close");
                        }, () => page.Execute(ContextAction.Edit));
                    }
                    // This is read after main is disposed, so the value reached the configuration
                    // through the dialog's Save & Close.
                    var action = ServerConfig.GetInstance().ImportDirs[0].Actions.OfType<GenericAction>().Single();
                    Assert.Equal("/tmp/archive", action.Properties.GetMember("Target"));
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }
    }
}
