using System.Linq;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// Plays the user in modal dialogs: a WinForms timer acts in the dialog that a step opens.
    /// </summary>
    internal static class UserPlay
    {
        public static void WhileModal(System.Action<Form> user, System.Action run)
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

        /// <summary>
        /// Plays the user in the next dialog that opens, without running a step: for a dialog
        /// that the closing one leads to.
        /// </summary>
        public static void Next(System.Action<Form> user)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                if (open != null)
                {
                    timer.Stop();
                    user(open);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Picks an entry of a list page's context menu (the grid's right-click menu).
        /// </summary>
        public static void MenuItem(Controls.ListControl list, string text)
        {
            var menu = (ContextMenuStrip)typeof(Controls.ListControl).GetField("popupMenu1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(list);
            menu.Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
        }

        public static void Click(Control parent, string text)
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
    }
}
