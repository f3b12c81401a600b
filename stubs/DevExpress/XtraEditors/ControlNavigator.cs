// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): the record navigator a grid
// shows below its rows (UseEmbeddedNavigator): buttons to move, append and remove records.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    internal enum NavigatorButtonType { First, Prev, Next, Last, Append, Remove }

    /// <summary>
    /// What a navigator moves through (a grid).
    /// </summary>
    internal interface INavigatableControl
    {
        int RecordCount { get; }

        /// <summary>
        /// The current record's index; negative for none.
        /// </summary>
        int Position { get; }

        bool IsActionEnabled(NavigatorButtonType type);

        void DoAction(NavigatorButtonType type);
    }

    public class ControlNavigator : Control
    {
        private readonly Dictionary<NavigatorButtonType, Button> m_buttons = new Dictionary<NavigatorButtonType, Button>();
        private readonly Label m_text;
        private INavigatableControl m_navigatableControl;

        public ControlNavigator()
        {
            Height = 24;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Padding = new Padding(0), Margin = new Padding(0) };
            // Only six buttons exist in this stub; the suite's navigator also offers
            // previous-page, next-page, edit, end-edit and cancel-edit buttons.
            AddButton(panel, NavigatorButtonType.First, "|\u25C2", "First");
            AddButton(panel, NavigatorButtonType.Prev, "\u25C2", "Previous");
            AddButton(panel, NavigatorButtonType.Next, "\u25B8", "Next");
            AddButton(panel, NavigatorButtonType.Last, "\u25B8|", "Last");
            AddButton(panel, NavigatorButtonType.Append, "+", "Append");
            AddButton(panel, NavigatorButtonType.Remove, "\u2212", "Remove");
            m_text = new Label { AutoSize = true, Margin = new Padding(6, 5, 0, 0) };
            panel.Controls.Add(m_text);
            Controls.Add(panel);
        }

        internal INavigatableControl NavigatableControl
        {
            get => m_navigatableControl;
            set
            {
                m_navigatableControl = value;
                UpdateState();
            }
        }

        /// <summary>
        /// Shows the current record and enables the buttons that can act.
        /// </summary>
        internal void UpdateState()
        {
            INavigatableControl target = m_navigatableControl;
            foreach (var pair in m_buttons)
                pair.Value.Enabled = target != null && target.IsActionEnabled(pair.Key);
            int count = target?.RecordCount ?? 0;
            int position = target?.Position ?? -1;
            // The text format is fixed in this stub, whereas the suite's navigator takes it from
            // its TextStringFormat setting.
            m_text.Text = string.Format("Record {0} of {1}", position >= 0 ? position + 1 : 0, count);
        }

        private void AddButton(FlowLayoutPanel panel, NavigatorButtonType type, string text, string toolTip)
        {
            var button = new Button
            {
                Text = text,
                Size = new Size(28, 22),
                Margin = new Padding(0, 1, 1, 1),
                TabStop = false,
                FlatStyle = FlatStyle.System
            };
            button.Click += (s, e) => m_navigatableControl?.DoAction(type);
            ControlToolTips.Set(button, toolTip);
            m_buttons[type] = button;
            panel.Controls.Add(button);
        }
    }
}
