// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// time-of-day editor.
using System;
using System.Globalization;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItemPopupBase
    {
        public override BaseEdit CreateEditor()
        {
            return new TimeEdit(this);
        }

        /// <summary>
        /// The time of day of a DateTime or TimeSpan value, in the culture's long time format.
        /// </summary>
        public override string GetDisplayText(object editValue)
        {
            switch (editValue)
            {
                case DateTime dateTime:
                    return dateTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, CultureInfo.CurrentCulture);
                case TimeSpan time:
                    return DateTime.Today.Add(time).ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, CultureInfo.CurrentCulture);
                default:
                    return base.GetDisplayText(editValue);
            }
        }

        protected override EditorButton CreateDefaultButton()
        {
            return new EditorButton(ButtonPredefines.DropDown);
        }
    }
}
