/*
 * Holds one field's selection details: its source, caption, destination, type, export name,
 * property name, and whether it is included. Include is the only property that raises
 * PropertyChanged; changing any of the string properties notifies no listener.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Belveza.Forms.Attributes;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.ComponentModel.Design;
using Belveza.Sharepoint;
using Microsoft.SharePoint.Client;
using Field = Microsoft.SharePoint.Client.Field;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;
using Belveza.ECM.PaperlessNGX;
using Belveza.ECM.PaperlessNGX.API.Model;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    public class Gen1FormPartFieldSelection : INotifyPropertyChanged
    {
        #region Members
        private bool m_include;
        #endregion

        #region accessors
        public event PropertyChangedEventHandler PropertyChanged;
        public bool Include 
        {
            get { return m_include; }
            set 
            { 
                // Returning early when the value is unchanged means that setting Include to its
                // current value raises no event.
                if (m_include == value) return;
                m_include = value;
                // The null-conditional call skips raising the event when no handler is attached.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Include)));
            }
        }
        public string Source { get; set; }
        public string Caption { get; set; }
        public string Destination { get; set; }
        public string FieldType { get; set; }
        public string ExportName { get; set; }
        public string PropertyName { get; set; }
        #endregion
    }
}
