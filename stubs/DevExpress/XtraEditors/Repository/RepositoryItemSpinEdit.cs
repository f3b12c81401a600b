// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// numeric spin editor.
using System;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private bool m_isFloatValue = true;

        /// <summary>
        /// False keeps the value a whole number.
        /// </summary>
        public bool IsFloatValue
        {
            get => m_isFloatValue;
            set { m_isFloatValue = value; OnPropertiesChanged(); }
        }

        /// <summary>
        /// The limits of the value; both 0 (the default) set none.
        /// </summary>
        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }

        /// <summary>
        /// True lets the user clear the editor, which sets its value to null.
        /// </summary>
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;

        public override BaseEdit CreateEditor()
        {
            return new SpinEdit(this);
        }

        /// <summary>
        /// The value formatted by the mask (a .NET number format such as "N00") or as a plain number.
        /// </summary>
        public override string GetDisplayText(object editValue)
        {
            decimal? value = ToDecimal(editValue);
            if (value == null)
                return base.GetDisplayText(editValue);
            string mask = MaskSettings.MaskExpression;
            if (!string.IsNullOrEmpty(mask))
            {
                try
                {
                    return value.Value.ToString(mask, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                }
            }
            return value.Value.ToString("0.############################", CultureInfo.CurrentCulture);
        }

        protected override EditorButton CreateDefaultButton()
        {
            return new EditorButton(ButtonPredefines.Combo);
        }

        internal decimal Constrain(decimal value)
        {
            if (!m_isFloatValue)
                value = decimal.Truncate(value);
            if (MinValue != 0 || MaxValue != 0)
                value = Math.Min(Math.Max(value, MinValue), Math.Max(MinValue, MaxValue));
            return value;
        }

        internal static decimal? ToDecimal(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return null;
                case decimal d:
                    return d;
                case string s:
                    return decimal.TryParse(s, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal parsed) ? parsed : (decimal?)null;
                case IConvertible c:
                    try
                    {
                        return c.ToDecimal(CultureInfo.CurrentCulture);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                    {
                        return null;
                    }
                default:
                    return null;
            }
        }
    }
}
