namespace Belveza.Forms
{
    /// <summary>
    /// Makes the option dialogs of the program.
    /// </summary>
    public static class OptionDialog
    {
        /// <summary>
        /// A RadioButtonDialog over the texts, titled caption, with description above the options;
        /// the first option is picked.
        /// </summary>
        public static RadioButtonDialog CreateRadioButtonDialog(string[] options, string caption, string description)
        {
            var dialog = new RadioButtonDialog();
            dialog.Text = caption ?? string.Empty;
            dialog.SetGroupCaption(description);
            dialog.DataSource = options ?? new string[0];
            return dialog;
        }
    }
}
