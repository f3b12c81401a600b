// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): a time-of-day editor; the
// value is a DateTime (a TimeSpan when it was given one), typed or picked in the popup.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// DevExpress's TimeEdit shows up and down spin buttons by default; this stub shows a drop-down
    /// button instead, and its popup holds a time picker with an OK button.
    /// </summary>
    public class TimeEdit : PopupBaseEdit
    {
        private bool m_typed;

        public TimeEdit() : this(new RepositoryItemTimeEdit())
        {
        }

        protected internal TimeEdit(RepositoryItemTimeEdit properties) : base(properties)
        {
        }

        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;

        /// <summary>
        /// Typed text is taken when the editor is left or Enter is pressed.
        /// </summary>
        protected override bool ApplyTextInput(string text)
        {
            m_typed = true;
            return true;
        }

        protected override void OnTextBoxLeave()
        {
            CommitTypedText();
            base.OnTextBoxLeave();
        }

        protected override void OnTextBoxKeyDown(KeyEventArgs e)
        {
            base.OnTextBoxKeyDown(e);
            if (e.KeyCode == Keys.Enter && m_typed)
            {
                CommitTypedText();
                RefreshDisplay();
                e.Handled = true;
            }
        }

        protected override Control CreatePopupControl()
        {
            var picker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Time,
                ShowUpDown = true,
                Dock = DockStyle.Fill,
                Value = DateTime.Today.Add(GetTimeOfDay(EditValue) ?? TimeSpan.Zero)
            };
            var ok = new Button { Text = "OK", Dock = DockStyle.Right, Width = 50 };
            ok.Click += (s, e) => ClosePopup(true);
            picker.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;
                    ClosePopup(true);
                }
            };
            var panel = new Panel { Size = new Size(Math.Max(Width, 160), picker.PreferredSize.Height + 4), Tag = picker };
            panel.Controls.Add(picker);
            panel.Controls.Add(ok);
            panel.GotFocus += (s, e) => picker.Focus();
            return panel;
        }

        protected override void AcceptPopupValue(Control content)
        {
            var picker = (DateTimePicker)content.Tag;
            ChangeEditValue(WithTimeOfDay(picker.Value.TimeOfDay));
        }

        private void CommitTypedText()
        {
            if (!m_typed)
                return;
            m_typed = false;
            string text = TextBox.Text.Trim();
            if (text.Length == 0)
                ChangeEditValue(null);
            else if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out DateTime parsed))
                ChangeEditValue(WithTimeOfDay(parsed.TimeOfDay));
            else if (TimeSpan.TryParse(text, CultureInfo.CurrentCulture, out TimeSpan time) && time >= TimeSpan.Zero && time.Days == 0)
                ChangeEditValue(WithTimeOfDay(time));
        }

        /// <summary>
        /// The new time of day in the type of the current value (a DateTime keeps its date).
        /// </summary>
        private object WithTimeOfDay(TimeSpan time)
        {
            switch (EditValue)
            {
                case TimeSpan _:
                    return time;
                case DateTime dateTime:
                    return dateTime.Date.Add(time);
                default:
                    return DateTime.MinValue.Add(time);
            }
        }

        private static TimeSpan? GetTimeOfDay(object value)
        {
            switch (value)
            {
                case DateTime dateTime:
                    return dateTime.TimeOfDay;
                case TimeSpan time:
                    return time;
                default:
                    return null;
            }
        }
    }
}
