// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings
// object behind an editor's Properties, also used by grid columns and bar items as in-place editor.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public abstract class RepositoryItem : Component, ISupportInitialize
    {
        private bool m_readOnly;
        private string m_nullText;
        private int m_initCount;
        private int m_updateCount;

        /// <summary>
        /// The editor these settings belong to; for an in-place editor, the last one created.
        /// </summary>
        public BaseEdit OwnerEdit { get; internal set; }

        public string Name { get; set; }

        public object Tag { get; set; }

        public bool AutoHeight { get; set; } = true;

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public bool ReadOnly
        {
            get => m_readOnly;
            set { m_readOnly = value; OnPropertiesChanged(); }
        }

        public string NullText
        {
            get => m_nullText;
            set { m_nullText = value; OnPropertiesChanged(); }
        }

        public event EventHandler EditValueChanged;

        public event ChangingEventHandler EditValueChanging;

        /// <summary>
        /// Creates an editor that uses these settings, for grid cells and bar items.
        /// </summary>
        public abstract BaseEdit CreateEditor();

        /// <summary>
        /// A copy for one in-place editor of a grid: it keeps the event handlers attached so far,
        /// and a change of its settings (a narrowed DataSource, say) touches only that editor.
        /// </summary>
        internal RepositoryItem CloneForEditor()
        {
            var copy = (RepositoryItem)MemberwiseClone();
            copy.OwnerEdit = null;
            return copy;
        }

        /// <summary>
        /// True between BeginInit and EndInit, while a designer file sets the properties.
        /// </summary>
        protected internal bool IsLoading => m_initCount > 0;

        /// <summary>
        /// The text an editor with these settings shows for the value (NullText for no value);
        /// grids show it in cells.
        /// </summary>
        public virtual string GetDisplayText(object editValue)
        {
            return editValue == null || editValue is DBNull ? m_nullText ?? string.Empty : Convert.ToString(editValue);
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0)
                m_initCount--;
            OnPropertiesChanged();
        }

        /// <summary>
        /// Holds back the editor's refresh until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0)
                m_updateCount--;
            OnPropertiesChanged();
        }

        protected internal void OnPropertiesChanged()
        {
            if (m_updateCount == 0)
                OwnerEdit?.OnPropertiesChanged();
        }

        internal void RaiseEditValueChanged(BaseEdit sender, EventArgs e)
        {
            EditValueChanged?.Invoke(sender, e);
        }

        internal void RaiseEditValueChanging(BaseEdit sender, ChangingEventArgs e)
        {
            EditValueChanging?.Invoke(sender, e);
        }
    }
}
