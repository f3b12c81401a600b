// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): the editor base, a control
// that hosts one System.Windows.Forms control and keeps the edited value in EditValue.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// What an editor's StyleController can be (a LayoutControl, for one).
    /// </summary>
    public interface IStyleController
    {
    }

    /// <summary>
    /// The editor base. Its events are kept by its Properties, so an editor that a grid or bar
    /// creates from a shared repository item raises the item's handlers, with the editor as sender.
    /// Any change of EditValue, by the user or by code, raises EditValueChanging (which may cancel
    /// it) and then EditValueChanged, which WinForms data binding on EditValue listens to.
    /// </summary>
    public abstract class BaseEdit : Control
    {
        private object m_editValue;
        private readonly RepositoryItem m_properties;
        private Control m_innerControl;
        private string m_toolTip;

        /// <summary>
        /// Without properties (null), the editor takes those that CreateRepositoryItem makes.
        /// </summary>
        protected BaseEdit(RepositoryItem properties)
        {
            m_properties = properties ?? CreateRepositoryItem()
                ?? throw new InvalidOperationException("No repository item is registered for " + EditorTypeName + ".");
            m_properties.OwnerEdit = this;
            Size = new System.Drawing.Size(100, 20);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItem Properties => m_properties;

        /// <summary>
        /// DBNull, which data binding hands in for a null source value, is kept as null.
        /// </summary>
        [Bindable(true)]
        public virtual object EditValue
        {
            get => m_editValue;
            set => ChangeEditValue(value is DBNull ? null : value);
        }

        public override string Text
        {
            get => GetDisplayText();
            set => EditValue = value;
        }

        public IStyleController StyleController { get; set; }

        public object MenuManager { get; set; }

        public bool IsModified { get; set; }

        public string ToolTip
        {
            get => m_toolTip;
            set
            {
                m_toolTip = value;
                ControlToolTips.Set(this, value);
                if (m_innerControl != null)
                    ControlToolTips.Set(m_innerControl, value);
            }
        }

        /// <summary>
        /// The name under which the editor's kind is registered (see EditorRegistrationInfo).
        /// </summary>
        public virtual string EditorTypeName => GetType().Name;

        /// <summary>
        /// True while the editor writes its value into the hosted control, so the hosted control's
        /// change events are not taken for a user's edit.
        /// </summary>
        protected bool IsUpdatingDisplay { get; private set; }

        protected Control InnerControl => m_innerControl;

        public event EventHandler EditValueChanged
        {
            add => m_properties.EditValueChanged += value;
            remove => m_properties.EditValueChanged -= value;
        }

        public event ChangingEventHandler EditValueChanging
        {
            add => m_properties.EditValueChanging += value;
            remove => m_properties.EditValueChanging -= value;
        }

        /// <summary>
        /// Makes the Properties of an editor built without them: a new repository item of the kind
        /// registered under EditorTypeName.
        /// </summary>
        protected virtual RepositoryItem CreateRepositoryItem()
        {
            return EditorRegistrationInfo.Default.CreateRepositoryItem(EditorTypeName);
        }

        /// <summary>
        /// Sets the value and raises the change events; false when a handler cancelled it.
        /// </summary>
        protected bool ChangeEditValue(object value)
        {
            if (Equals(m_editValue, value))
                return true;
            var args = new ChangingEventArgs(m_editValue, value);
            m_properties.RaiseEditValueChanging(this, args);
            if (args.Cancel)
            {
                RefreshDisplay();
                return false;
            }
            m_editValue = args.NewValue;
            IsModified = true;
            RefreshDisplay();
            if (m_editValue == null)
                WriteNullAsNull();
            m_properties.RaiseEditValueChanged(this, EventArgs.Empty);
            OnEditValueChanged();
            OnTextChanged(EventArgs.Empty);
            return true;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (m_editValue == null)
                WriteNullAsNull();
            base.OnValidating(e);
        }

        /// <summary>
        /// .NET's data binding writes null for a null EditValue into a bound property of a
        /// reference type; Mono's writes its DataSourceNullValue (DBNull), which such a property
        /// refuses, so an empty editor could not be left nor its form closed. Set before the
        /// bindings write.
        /// </summary>
        private void WriteNullAsNull()
        {
            foreach (Binding binding in DataBindings)
            {
                PropertyDescriptor property = binding.BindingManagerBase?.GetItemProperties().Find(binding.BindingMemberInfo.BindingField, true);
                if (property != null && !property.PropertyType.IsValueType)
                    binding.DataSourceNullValue = null;
            }
        }

        /// <summary>
        /// Sets the value a grid's in-place editor starts with, without the change events.
        /// </summary>
        internal void InitEditValue(object value)
        {
            m_editValue = value;
            IsModified = false;
            RefreshDisplay();
        }

        /// <summary>
        /// Called after EditValue changed, for an editor's own change events.
        /// </summary>
        protected virtual void OnEditValueChanged()
        {
        }

        /// <summary>
        /// The text the editor shows for its value; empty for no value (see NullText).
        /// </summary>
        protected virtual string GetDisplayText()
        {
            return m_editValue == null || m_editValue is DBNull ? string.Empty : m_properties.GetDisplayText(m_editValue);
        }

        /// <summary>
        /// Writes EditValue and the current Properties into the hosted control.
        /// </summary>
        protected abstract void UpdateDisplay();

        /// <summary>
        /// Called by the Properties when one of their settings changed.
        /// </summary>
        internal void OnPropertiesChanged()
        {
            RefreshDisplay();
        }

        protected void RefreshDisplay()
        {
            if (IsUpdatingDisplay)
                return;
            IsUpdatingDisplay = true;
            try
            {
                UpdateDisplay();
            }
            finally
            {
                IsUpdatingDisplay = false;
            }
        }

        protected void SetInnerControl(Control control)
        {
            m_innerControl = control;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            if (m_toolTip != null)
                ControlToolTips.Set(control, m_toolTip);
            RefreshDisplay();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_innerControl?.Focus();
        }
    }
}
