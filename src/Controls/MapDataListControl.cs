/*
 * Binds a DevExpress grid of Destination/Source mapping rows, unwrapping an ImportRule to its
 * MapDataMappings collection when one is assigned as the data source. The constructor builds the
 * grid, hands it to the base ListControl and calls DisableEdit and DisableNew. The Source column's
 * button opens an expression editor dialog, and its result is written back into the focused cell's
 * editor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using Belveza.Ftp4Elo.Configuration.UI.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public partial class MapDataListControl : ListControl, IDataSourceControl
    {
        private DevExpress.XtraGrid.GridControl gcMetaMappings;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMetaMappings;
        private DevExpress.XtraGrid.Columns.GridColumn gcolDest;
        private DevExpress.XtraGrid.Columns.GridColumn gcolSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leMaskFields;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit txtSourceFieldEdit;

        /// <summary>
        /// Starts as an empty string, so MaskName returns empty rather than null until it is set.
        /// </summary>
        private string m_maskName = String.Empty;

        public MapDataListControl()
        {
            InitializeComponent();
            this.Description = "Map-Data";

            // Must follow InitializeComponent, because gcMetaMappings is still null before it
            // runs.
            HookGridControl(gcMetaMappings);

            DisableEdit();
            DisableNew();
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataSource
        {
            get
            {
                return gcMetaMappings.DataSource;
            }
            set
            {
                // An ImportRule is unwrapped so the grid binds to its MapDataMappings. Any other
                // value, null included, is bound as given, so the getter returns the collection,
                // not the rule.
                if (value is ImportRule)
                    gcMetaMappings.DataSource = (value as ImportRule).MapDataMappings;
                else
                    gcMetaMappings.DataSource = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MaskName
        {
            get { return m_maskName; }
            set
            {
                m_maskName = value;
            }
        }

        private void txtSourceFieldEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (FormExpressionEditor dlg = new FormExpressionEditor(Belveza.Parsers.Expressions.UI.FormExpressionEditor.ExpressionEditorViewMode.General, false))
            {
                // Seeds the dialog with the text of the Source cell editor whose button was
                // clicked.
                dlg.ExpressionText = gvMetaMappings.ActiveEditor.Text;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The cell text changes only on OK. Cancelling leaves it as it was.
                    gvMetaMappings.ActiveEditor.Text = dlg.ExpressionText;
                }
            }
        }
    }
}
