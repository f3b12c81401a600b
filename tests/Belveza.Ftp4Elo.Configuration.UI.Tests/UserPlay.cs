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
