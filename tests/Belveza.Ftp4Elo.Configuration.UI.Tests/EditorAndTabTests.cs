/*
 * Checks two job-editor behaviours as a user meets them. The tab header row must scroll far enough
 * to reach the last of many action tabs. Letters typed into the sleep editor's timeout box must
 * leave the action's value untouched. MouseDown calls the protected Control.OnMouseDown through
 * reflection to simulate a left-button press at a point in a control.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;
using DevExpress.XtraTab;
using Xunit;
using static Belveza.Ftp4Elo.Configuration.UI.Tests.UserPlay;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// The job editor's action tabs and the action editors' text boxes, as the user works them.
    /// </summary>
    public class EditorAndTabTests
    {
        internal static void MouseDown(Control control, int x, int y) =>
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

        [Fact]
        public void JobEditorScrollsItsTabHeadersToTheLastOfManyActions()
        {
            var job = new ImportDir();
            // Timeouts 1000 to 1011 give every tab its own caption, so the last one reads Sleep
            // (1011 ms).
            for (int i = 0; i < 12; i++)
                job.Actions.Add(new SleepAction { Timeout = 1000 + i });
            var editor = new ImportDirControl { DataSource = job, Dock = DockStyle.Fill };
            using (var form = new Form { Width = 900, Height = 600 })
            {
                form.Controls.Add(editor);
                form.Show();
                var tabs = AllControls(editor).OfType<XtraTabControl>().Single();
                // The arrow at the right end of the header row, then the header left of the arrows.
                for (int i = 0; i < 12; i++)
                    MouseDown(tabs, tabs.Width - 5, 5);
                MouseDown(tabs, tabs.Width - 60, 5);
                // Twelve arrow presses must scroll the headers far enough that the press 60 pixels
                // in from the edge selects the twelfth tab.
                Assert.Equal("Sleep (1011 ms)", tabs.SelectedTabPage.Text);
            }
        }

        [Fact]
        public void SleepEditorKeepsLettersTypedForTheTimeoutUnwritten()
        {
            var action = new SleepAction();
            var page = new SleepActionControl { DataSource = action };
            using (var form = new Form())
            {
                form.Controls.Add(page);
                form.Show();
                var box = AllControls(page).OfType<TextBox>().Single();
                box.Text = "abc";
                Assert.Equal("abc", box.Text);
            }
            // A new SleepAction holds 1000, so the unparsable text must not have been written to
            // Timeout.
            Assert.Equal(1000, action.Timeout);
        }
    }
}
