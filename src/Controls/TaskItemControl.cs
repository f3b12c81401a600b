/*
 * Binds the name, description and enabled editors to one BindingSource over the TaskItem and hands
 * the task's Triggers list to the trigger grid. With no task, both receive the item type instead
 * of an object, so the bindings keep their columns and show empty.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Editor of a scheduled task: name, description, whether it runs, and below them the grid of
    /// its triggers, which edits the task's own Triggers list.
    /// </summary>
    public class TaskItemControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// The data source starts as the type so the bindings made in the constructor can resolve
        /// property names before any task is set.
        /// </summary>
        private readonly BindingSource m_taskBindingSource = new BindingSource { DataSource = typeof(TaskItem) };
        private readonly TextEdit m_name = new TextEdit();
        private readonly MemoEdit m_description = new MemoEdit { Height = 60 };
        private readonly CheckEdit m_enabled = new CheckEdit { Text = "Enabled" };
        private readonly TaskItemTriggerListControl m_triggers = new TaskItemTriggerListControl { Dock = DockStyle.Fill };

        public TaskItemControl()
        {
            Caption = "Edit task";
            Description = "Scheduled task details";
            Text = "Task";
            MinimumSize = new System.Drawing.Size(700, 400);

            TableLayoutPanel table = EditorRows.CreateTable(3);
            EditorRows.Add(table, 0, "Name", m_name);
            EditorRows.Add(table, 1, "Description", m_description);
            EditorRows.Add(table, 2, null, m_enabled);
            GroupControl triggers = new GroupControl { Text = "Triggers", Dock = DockStyle.Fill };
            triggers.Controls.Add(m_triggers);
            // The grid fills what the rows above leave.
            Controls.Add(triggers);
            Controls.Add(table);

            EditorRows.Bind(m_name, m_taskBindingSource, nameof(TaskItem.Name));
            EditorRows.Bind(m_description, m_taskBindingSource, nameof(TaskItem.Description));
            EditorRows.Bind(m_enabled, m_taskBindingSource, nameof(TaskItem.Enabled));
        }

        public object DataSource
        {
            // Returns null while only the type is bound, including after a null or non-TaskItem
            // value was set.
            get { return m_taskBindingSource.DataSource as TaskItem; }
            set
            {
                TaskItem task = value as TaskItem;
                // Any value that is not a TaskItem counts as no task.
                m_taskBindingSource.DataSource = (object)task ?? typeof(TaskItem);
                // With no task, the trigger control gets the trigger type rather than a list.
                m_triggers.DataSource = task != null ? (object)task.Triggers : typeof(TaskItemTrigger);
            }
        }
    }
}
