// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.DXErrorProvider): error icons
// beside controls, over System.Windows.Forms ErrorProviders (one per error type, for its icon).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>
    /// Only three kinds exist here, while the DevExpress ErrorType also has None, Warning and
    /// user-defined kinds.
    /// </summary>
    public enum ErrorType { Default, Information, Critical }

    public class DXErrorProvider : Component, ISupportInitialize
    {
        private readonly Dictionary<ErrorType, ErrorProvider> m_providers = new Dictionary<ErrorType, ErrorProvider>();
        private readonly Dictionary<Control, (string Text, ErrorType Type)> m_errors = new Dictionary<Control, (string, ErrorType)>();
        private ContainerControl m_containerControl;

        public DXErrorProvider()
        {
        }

        public DXErrorProvider(IContainer container) : this()
        {
            container?.Add(this);
        }

        public ContainerControl ContainerControl
        {
            get => m_containerControl;
            set
            {
                m_containerControl = value;
                foreach (var provider in m_providers.Values)
                    provider.ContainerControl = value;
            }
        }

        /// <summary>
        /// Kept only: errors are those set with SetError.
        /// </summary>
        public object DataSource { get; set; }

        public void SetError(Control control, string errorText)
        {
            ErrorType type = m_errors.TryGetValue(control, out var error) ? error.Type : ErrorType.Default;
            Show(control, errorText, type);
        }

        public void SetErrorType(Control control, ErrorType errorType)
        {
            string text = m_errors.TryGetValue(control, out var error) ? error.Text : null;
            Show(control, text, errorType);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var provider in m_providers.Values)
                    provider.Dispose();
                m_providers.Clear();
            }
            base.Dispose(disposing);
        }

        private void Show(Control control, string text, ErrorType type)
        {
            m_errors[control] = (text, type);
            foreach (var provider in m_providers.Values)
                provider.SetError(control, string.Empty);
            if (!string.IsNullOrEmpty(text))
                GetProvider(type).SetError(control, text);
        }

        private ErrorProvider GetProvider(ErrorType type)
        {
            if (!m_providers.TryGetValue(type, out ErrorProvider provider))
            {
                provider = new ErrorProvider
                {
                    ContainerControl = m_containerControl,
                    BlinkStyle = ErrorBlinkStyle.NeverBlink,
                    Icon = new Icon(type == ErrorType.Information ? SystemIcons.Information : SystemIcons.Error, new Size(16, 16))
                };
                m_providers.Add(type, provider);
            }
            return provider;
        }
    }

    /// <summary>
    /// Validation rules for editors; the program sets none, so it only takes part in initialization.
    /// </summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        public DXValidationProvider()
        {
        }

        public DXValidationProvider(IContainer container) : this()
        {
            container?.Add(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
