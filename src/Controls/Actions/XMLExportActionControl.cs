/*
 * Lets the user edit an XML export action's two flags through check boxes bound via a binding
 * source, with DataSource supplying the object edited.
 */
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    /// <summary>
    /// Represents the User Interface for the XML export action
    /// </summary>
    public partial class XMLExportActionControl : XtraUserControl, IDataSourceControl
    {
        #region Constructor
        public XMLExportActionControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the designer size, 395 by 73, becomes the smallest
            // allowed size.
            MinimumSize = Size;
        }
        #endregion

        #region Public interface
        public object DataSource
        {
            set { xMLExportActionBindingSource.DataSource = value; }
            get { return xMLExportActionBindingSource.DataSource; }
        }
        #endregion
    }
}
