using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    /// <summary>
    /// Plays the user in the modal dialogs that a step opens: a WinForms timer acts in each
    /// dialog while the step waits for it.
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
                    strip.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text?.Replace("&&", "&") == text)?.PerformClick();
                else if (child is IButtonControl button && child.Text.Replace("&", "") == text)
                    button.PerformClick();
                Click(child, text);
            }
        }

        /// <summary>
        /// Like WhileModal for a step that opens one dialog after another: each new dialog gets
        /// the next user.
        /// </summary>
        public static void WhileModals(System.Action run, params System.Action<Form>[] users)
        {
            var handled = Application.OpenForms.Cast<Form>().ToList();
            var next = new Queue<System.Action<Form>>(users);
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !handled.Contains(f) && f.Visible);
                if (open == null)
                    return;
                handled.Add(open);
                if (next.Count == 1)
                    timer.Stop();
                next.Dequeue()(open);
            };
            timer.Start();
            run();
            timer.Stop();
        }

        /// <summary>
        /// Checks the radio button with the text.
        /// </summary>
        public static void Check(Control parent, string text)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is RadioButton radio && radio.Text == text)
                    radio.Checked = true;
                Check(child, text);
            }
        }

        /// <summary>
        /// Clicks the menu item found along the captions, as the user opens the sub menus.
        /// </summary>
        public static void ClickMenu(ToolStrip menu, params string[] path)
        {
            ToolStripItemCollection items = menu.Items;
            ToolStripItem item = null;
            foreach (string text in path)
            {
                item = items.Cast<ToolStripItem>().First(i => i.Text.Replace("&&", "&") == text);
                if (item is ToolStripDropDownItem dropDown)
                    items = dropDown.DropDownItems;
            }
            item.PerformClick();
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
        public static void MenuItem(Controls.ListControl list, string text) =>
            ClickMenu((ContextMenuStrip)typeof(Controls.ListControl).GetField("popupMenu1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(list), text);

        /// <summary>
        /// The message that a message box shows (Mono's WinForms keeps it in a field).
        /// </summary>
        public static string MessageText(Form box) =>
            (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box);

        /// <summary>
        /// Shows the tab of a data dialog, as a click on its link in the navigation bar does.
        /// </summary>
        public static void ShowTab(Form dialog, string caption)
        {
            var nav = AllControls(dialog).OfType<DevExpress.XtraNavBar.NavBarControl>().Single();
            nav.SelectedLink = nav.Groups.Cast<DevExpress.XtraNavBar.NavBarGroup>().SelectMany(g => g.ItemLinks.Cast<DevExpress.XtraNavBar.NavBarItemLink>()).Single(l => l.Item.Caption == caption);
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        public static IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> AllNodes(IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                foreach (var child in AllNodes(node.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>()))
                    yield return child;
            }
        }
    }
}
