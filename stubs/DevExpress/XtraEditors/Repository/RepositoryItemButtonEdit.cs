// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// text editor with buttons.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles m_textEditStyle = TextEditStyles.Standard;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection(OnButtonsChanged, () => IsLoading);
            var button = CreateDefaultButton();
            if (button != null)
                Buttons.AddDefault(button);
        }

        /// <summary>
        /// A new editor starts with this button; buttons a designer file adds replace it.
        /// </summary>
        public EditorButtonCollection Buttons { get; }

        public TextEditStyles TextEditStyle
        {
            get => m_textEditStyle;
            set { m_textEditStyle = value; OnButtonsChanged(); }
        }

        /// <summary>
        /// Raised when a button is clicked.
        /// </summary>
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>
        /// Raised when a button is pressed down.
        /// </summary>
        public event ButtonPressedEventHandler ButtonPressed;

        /// <summary>
        /// Counts the changes of the buttons, so an editor rebuilds them only when they changed.
        /// </summary>
        internal int ButtonsVersion { get; private set; }

        public override BaseEdit CreateEditor()
        {
            return new ButtonEdit(this);
        }

        protected virtual EditorButton CreateDefaultButton()
        {
            return new EditorButton();
        }

        internal void RaiseButtonClick(BaseEdit sender, ButtonPressedEventArgs e)
        {
            ButtonClick?.Invoke(sender, e);
        }

        internal void RaiseButtonPressed(BaseEdit sender, ButtonPressedEventArgs e)
        {
            ButtonPressed?.Invoke(sender, e);
        }

        private void OnButtonsChanged()
        {
            ButtonsVersion++;
            OnPropertiesChanged();
        }
    }
}
