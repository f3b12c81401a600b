/*
 * Drives the rule dialog through its controls to check that a script typed into the user-scripts
 * grid can be called from a keyword mapping's expression editor. The test turns on the Advanced
 * feature set and opens the dialog for a rule with one mapping. It fills a new script row cell by
 * cell, then opens that mapping's expression editor, tests an expression and keeps the message box
 * text. The enabled features are static state, so they are put back in a finally block.
 */
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The user-scripts tab of the rule dialog (with the Scripting feature) and the expression
    /// editor of the same dialog.
    /// </summary>
    public class UserScriptTests
    {
        /// <summary>
        /// Returns the main view of the page's only grid; Single throws if the page has no grid or
        /// more than one.
        /// </summary>
        private static GridView Grid(Control page) => (GridView)AllControls(page).OfType<GridControl>().Single().MainView;

        /// <summary>
        /// An Expression script added in the tab's new-item row (its code set as the code editor
        /// hands it back) is a function that the mapping's expression editor calls.
        /// </summary>
        [Fact]
        public void ExpressionScriptOfTheTabIsCalledInTheExpressionEditor()
        {
            FeatureList oldFeatures = Ftp4EloConfigDashboard.EnabledFeatures;
            var rule = new ImportRule { DisplayName = "invoices" };
            rule.MetaMappings.Add(new MetaMapping { Destination = "TOTAL", Source = "1" });
            string tested = null;
            try
            {
                // The dialog is built from whatever features are enabled when it opens, so this
                // must be set before InRuleDialog.
                Ftp4EloConfigDashboard.EnabledFeatures = FeatureList.Advanced;
                using (var rules = new RuleCommandsTests())
                    rules.InRuleDialog(rule, dialog =>
                    {
                        ShowTab(dialog, "User scripts");
                        var scripts = Grid(AllControls(dialog).OfType<UserScriptControl>().Single());
                        scripts.AddNewRow();
                        // Each cell goes through show, set and close editor, so the value passes
                        // through the column editor the way user input would.
                        foreach (var (field, value) in new (string, object)[] { ("Name", "twice"), ("ScriptTypeInt", (int)UserScriptType.Expression), ("ScriptCode", "function twice(x) { return x * 2; }") })
                        {
                            scripts.FocusedColumn = scripts.Columns[field];
                            scripts.ShowEditor();
                            scripts.ActiveEditor.EditValue = value;
                            scripts.CloseEditor();
                        }
                        // Commits the new-item row so the script exists before the other tab is
                        // used.
                        scripts.UpdateCurrentRow();

                        ShowTab(dialog, "Keywording");
                        var mappings = Grid(AllControls(dialog).OfType<MetaMappingListControl>().Single());
                        // Row 0 is the TOTAL mapping, the rule's only one.
                        mappings.FocusedRowHandle = 0;
                        mappings.FocusedColumn = mappings.Columns["Source"];
                        mappings.ShowEditor();
                        // The first callback handles the editor opened by the "..." button, and
                        // the inner WhileModal handles the message box opened by Test.
                        WhileModal(editor =>
                        {
                            ((FormExpressionEditor)editor).ExpressionText = "twice(21)";
                            WhileModal(box => { tested = MessageText(box); Click(box, "OK"); }, () => Click(editor, "Test"));
                            editor.Close();
                        }, () => AllControls(mappings.ActiveEditor).OfType<Button>().Single(b => b.Text == "...").PerformClick());
                    });
            }
            finally
            {
                Ftp4EloConfigDashboard.EnabledFeatures = oldFeatures;
            }
            // twice(21) returns 21 * 2 = 42.
            Assert.StartsWith("Expression is ok: 42", tested);
        }
    }
}
