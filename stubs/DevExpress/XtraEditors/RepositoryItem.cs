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

        /// <summary>
        /// The editor these settings belong to; for an in-place editor, the last one created.
        /// </summary>
        public BaseEdit OwnerEdit { get; internal set; }

        public string Name { get; set; }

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

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            OnPropertiesChanged();
        }

        protected void OnPropertiesChanged()
        {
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
