// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// check box editor.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string m_caption = "Check";

        public string Caption
        {
            get => m_caption;
            set { m_caption = value ?? string.Empty; OnPropertiesChanged(); }
        }

        /// <summary>
        /// Styling only here.
        /// </summary>
        public CheckStyles CheckStyle { get; set; }

        /// <summary>
        /// Check editors of one parent with the same index (0 or more) act as radio buttons: checking
        /// one unchecks the others. -1 (the default) keeps them apart.
        /// </summary>
        public int RadioGroupIndex { get; set; } = -1;

        public event EventHandler CheckedChanged;

        public override BaseEdit CreateEditor()
        {
            return new CheckEdit(this);
        }

        /// <summary>
        /// The value as a check state: true, "true" and non-zero numbers check.
        /// </summary>
        internal static bool IsChecked(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return false;
                case bool b:
                    return b;
                case string s:
                    return bool.TryParse(s.Trim(), out bool parsed) ? parsed : s.Trim() == "1";
                case IConvertible c:
                    try
                    {
                        return c.ToDecimal(null) != 0;
                    }
                    catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }

        public override string GetDisplayText(object editValue)
        {
            return IsChecked(editValue) ? "Checked" : "Unchecked";
        }

        internal void RaiseCheckedChanged(BaseEdit sender, EventArgs e)
        {
            CheckedChanged?.Invoke(sender, e);
        }
    }
}
