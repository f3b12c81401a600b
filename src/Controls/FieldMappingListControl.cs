/*
 * Hosts a grid for editing a list of field mappings, bound to whatever object is assigned to
 * DataSource. Its columns bind by field name to Destination, Source, SqlType, Length and
 * PrimaryKey. The Source cell carries a button that opens an expression editor in mask-field mode.
 * A lookup editor for mask fields is backed by a local table of Index, Caption and Name.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Parsers.Expressions;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
  public partial class FieldMappingListControl : ListControl, IDataSourceControl
  {
    private DevExpress.XtraGrid.GridControl gcFieldMappings;
    private DevExpress.XtraGrid.Views.Grid.GridView gvMetaMappings;
    private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leMaskFields;
    private DevExpress.XtraGrid.Columns.GridColumn gcolDest;
    private DevExpress.XtraGrid.Columns.GridColumn gcolSource;
    private string m_maskName;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit txtSourceFieldEdit;
    private DevExpress.XtraGrid.Columns.GridColumn gcolSqlType;
    private DevExpress.XtraGrid.Columns.GridColumn gcoLength;
    private RepositoryItemComboBox cmbDestination;
    private RepositoryItemComboBox cmbSqlType;
    private GridColumn gcolPrimaryKey;

    public FieldMappingListControl()
      : base()
    {
      m_maskName = String.Empty;
      // InitializeComponent must run before the following lines, because it creates leMaskFields
      // and gcFieldMappings, which they dereference.
      InitializeComponent();
      System.Data.DataTable table = new System.Data.DataTable();
      table.Columns.Add( "Index", typeof( Int32 ) );
      table.Columns.Add( "Caption", typeof( String ) );
      table.Columns.Add( "Name", typeof( String ) );
      // The lookup shows each row's Caption but stores its Name as the cell value.
      leMaskFields.DisplayMember = "Caption";
      leMaskFields.ValueMember = "Name";
      leMaskFields.DataSource = table;
      leMaskFields.QueryPopUp += leMaskFields_QueryPopUp;
      Text = "Field mappings";
      HookGridControl( gcFieldMappings );
      DisableEdit();
      DisableNew();
    }

    private void leMaskFields_QueryPopUp(object sender, CancelEventArgs e)
    {
      refreshMaskFields();
    }

    private void refreshMaskFields()
    {
    }

    public object DataSource
    {
      get { return gcFieldMappings.DataSource; }
      set
      {
        // The assignment passes straight to the grid, whose columns then bind by their FieldName
        // values.
        gcFieldMappings.DataSource = value;
      }
    }

    public string MaskName
    {
      get { return m_maskName; }
      set
      {
        m_maskName = value;
        refreshMaskFields();
      }
    }

    private void txtSourceFieldEdit_ButtonClick( object sender, ButtonPressedEventArgs e )
    {
      using ( FormExpressionEditor dialog = new FormExpressionEditor( FormExpressionEditor.ExpressionEditorViewMode.ModeMaskFields, false ) )
      {
        // ActiveEditor is the open Source cell editor that raised the button click, so the dialog
        // starts from the cell's current text.
        dialog.ExpressionText = this.gvMetaMappings.ActiveEditor.Text;
        if ( dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK )
        {
          // The result is written back only on OK, so Cancel leaves the cell unchanged.
          this.gvMetaMappings.ActiveEditor.Text = dialog.ExpressionText;
        }
      }
    }
  }
}
