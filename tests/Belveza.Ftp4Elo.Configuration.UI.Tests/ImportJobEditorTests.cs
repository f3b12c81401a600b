/*
 * Plays a user building an import job in the full program. New on the Import jobs page opens the
 * data dialog. Three actions are added through the action picker: the first in its icon view
 * narrowed by search, the second in its list view, the third back in the icon view by double
 * click. The dialog then removes one action after a Yes and saves. A second start from the same
 * folder must show the saved job. Pick, FocusRow and Tabs open the picker from the job editor,
 * focus a picker row by its text and read the editor's tab captions in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// An import job from the Import jobs page: its actions are added through the action picker
    /// and removed in the job editor; the saved job comes back at the next start.
    /// </summary>
    public class ImportJobEditorTests
    {
        /// <summary>
        /// WhileModal gets the steps for the picker, cast to its form type, and the click on "Add
        /// action..." that brings the picker up as a modal dialog.
        /// </summary>
        private static void Pick(ImportDirControl editor, System.Action<FormActionPicker> user) =>
            UserPlay.WhileModal(picker => user((FormActionPicker)picker), () => UserPlay.Click(editor, "Add action..."));

        /// <summary>
        /// Focuses the row with the text in the picker's current view, as a click on it does.
        /// </summary>
        private static ColumnView FocusRow(FormActionPicker picker, string text)
        {
            var view = (ColumnView)AllControls(picker).OfType<GridControl>().Single().FocusedView;
            // Row handles run from 0 to DataRowCount - 1. Single throws when no row or several
            // rows show the text, so a missing action fails here instead of picking the wrong row.
            view.FocusedRowHandle = Enumerable.Range(0, view.DataRowCount).Single(h => (string)view.GetRowCellValue(h, "gcolText") == text);
            return view;
        }

        /// <summary>
        /// The first caption is the job's own tab, "Job"; after it comes one tab per action, in the
        /// order the actions were added.
        /// </summary>
        private static string[] Tabs(ImportDirControl editor) =>
            AllControls(editor).OfType<XtraTabControl>().Single().TabPages.Cast<XtraTabPage>().Select(p => p.Text).ToArray();

        [Fact]
        public void ActionsPickedInEachPickerViewAreSavedWithTheJobAndShownAfterANewStart()
        {
            // ConfigPath is a static that every test in the process shares, so it is put back in
            // finally, even when an assertion throws.
            string oldConfigPath = Ftp4EloConfigDashboard.ConfigPath;
            using (var folder = new TestFolder())
            {
                try
                {
                    using (var main = ProgramStart.Start(folder.Path))
                    {
                        UserPlay.WhileModal(dialog =>
                        {
                            ((ImportDir)((FormDataDialog)dialog).DataSource).Alias = "inbox";
                            var editor = AllControls(dialog).OfType<ImportDirControl>().Single();
                            // The icon view, narrowed by the search to one action.
                            Pick(editor, picker =>
                            {
                                // The search must leave exactly one row, so OK picks the sleep
                                // action without a row being focused first.
                                AllControls(picker).OfType<SearchControl>().Single().Text = "sleep";
                                Assert.Equal(1, ((ColumnView)AllControls(picker).OfType<GridControl>().Single().FocusedView).DataRowCount);
                                UserPlay.Click(picker, "OK");
                            });
                            // The list view: a row clicked, then OK.
                            Pick(editor, picker =>
                            {
                                UserPlay.Click(picker, "List");
                                FocusRow(picker, "Unzip");
                                UserPlay.Click(picker, "OK");
                            });
                            // Back to the icon view: a double click picks.
                            Pick(editor, picker =>
                            {
                                // Going to List and back to Icons checks that the icon view still
                                // picks correctly after the view has been switched.
                                UserPlay.Click(picker, "List");
                                UserPlay.Click(picker, "Icons");
                                var view = FocusRow(picker, "XML export");
                                // OnDoubleClick is protected, so it is invoked by reflection on
                                // the visible inner grid, as a real double click would raise it.
                                // It picks the focused row and closes the picker without OK.
                                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                                    .Invoke(AllControls(view.GridControl).OfType<DataGridView>().Single(g => g.Visible), new object[] { EventArgs.Empty });
                            });
                            // The tabs follow the picking order. The sleep action's caption
                            // carries its timeout, 1000 ms, so a changed default would show up
                            // here.
                            Assert.Equal(new[] { "Job", "Sleep (1000 ms)", "Unzip", "XML export" }, Tabs(editor));
                            Assert.Single(AllControls(editor).OfType<SleepActionControl>());
                            Assert.Single(AllControls(editor).OfType<XMLExportActionControl>());

                            var tabs = AllControls(editor).OfType<XtraTabControl>().Single();
                            tabs.SelectedTabPage = tabs.TabPages.Cast<XtraTabPage>().Single(p => p.Text == "Unzip");
                            // Remove action asks for confirmation in a modal question box, and
                            // WhileModal answers it with Yes.
                            UserPlay.WhileModal(question => UserPlay.Click(question, "Yes"), () => UserPlay.Click(editor, "Remove action"));
                            Assert.Empty(AllControls(editor).OfType<UnzipActionControl>());
                            UserPlay.Click(dialog, "Save & Close");
                        }, () => ProgramStart.ShowPage<ImportDirListControl>(main, "Import jobs").Execute(ContextAction.New));
                        // Save & Close has written into the shared ServerConfig instance: one job
                        // whose actions are sleep and XML export in picking order, with unzip
                        // gone.
                        Assert.Equal(new[] { typeof(SleepAction), typeof(XMLExportAction) },
                            Assert.Single(ServerConfig.GetInstance().ImportDirs).Actions.Select(a => a.GetType()));
                        // Saving here writes the configuration into the test folder, which the
                        // second start below reads back.
                        UserPlay.Click(main, "Save & Close");
                    }

                    using (var main = ProgramStart.Start(folder.Path))
                    {
                        var page = ProgramStart.ShowPage<ImportDirListControl>(main, "Import jobs");
                        var jobs = (ColumnView)AllControls(page).OfType<GridControl>().Single().MainView;
                        Assert.Equal("inbox", jobs.GetRowCellValue(0, "Alias"));
                        // Edit acts on the focused row, and row 0 is the only job.
                        jobs.FocusedRowHandle = 0;
                        UserPlay.WhileModal(dialog =>
                        {
                            var editor = AllControls(dialog).OfType<ImportDirControl>().Single();
                            Assert.Equal(new[] { "Job", "Sleep (1000 ms)", "XML export" }, Tabs(editor));
                            Assert.Single(AllControls(editor).OfType<XMLExportActionControl>());
                            dialog.Close();
                        }, () => page.Execute(ContextAction.Edit));
                    }
                }
                finally
                {
                    Ftp4EloConfigDashboard.ConfigPath = oldConfigPath;
                }
            }
        }
    }
}
