// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// radio group editor.
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            Items = new RadioGroupItemCollection(OnPropertiesChanged);
        }

        public RadioGroupItemCollection Items { get; }

        public event EventHandler SelectedIndexChanged;

        public override BaseEdit CreateEditor()
        {
            return new RadioGroup(this);
        }

        /// <summary>
        /// The index of the item whose Value is the value; -1 when none is.
        /// </summary>
        internal int IndexOf(object value)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Equals(Items[i].Value, value))
                    return i;
            }
            return -1;
        }

        public override string GetDisplayText(object editValue)
        {
            int index = IndexOf(editValue);
            return index >= 0 ? Items[index].Description : base.GetDisplayText(editValue);
        }

        internal void RaiseSelectedIndexChanged(BaseEdit sender, EventArgs e)
        {
            SelectedIndexChanged?.Invoke(sender, e);
        }
    }
}
