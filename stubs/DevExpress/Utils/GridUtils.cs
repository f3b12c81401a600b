// Stand-in for the DevExpress WinForms suite (DevExpress.Utils): how a grid column formats its
// values for display.
using System;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }

        public string FormatString { get; set; } = string.Empty;

        /// <summary>
        /// The value as text; a FormatString like "G" or "{0:G}" formats it when FormatType is set.
        /// </summary>
        internal string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString))
            {
                try
                {
                    if (FormatString.Contains("{0"))
                        return string.Format(FormatString, value);
                    if (value is IFormattable formattable)
                        return formattable.ToString(FormatString, null);
                }
                catch (FormatException)
                {
                }
            }
            return Convert.ToString(value);
        }
    }
}
