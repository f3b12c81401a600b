/*
 * Edits the business-object mappings of an ImportRule in a master/detail grid. Each master row
 * picks a business object and a mask name, and its detail rows map business properties to import
 * and export values. Setting DataSource binds the rule's mappings and fills the lookups for
 * objects and properties. When an index-server wrapper is registered with the dashboard, it also
 * fills the mask-name list. Mask lines are loaded on demand into one shared table, m_maskFields,
 * cached per mask name, and each export-mapping editor gets a view of that table filtered to the
 * mask of its parent row. Focus and mask-name changes on master rows switch the export-mapping
 * column between that lookup and the column's default editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Grid = DevExpress.XtraGrid.GridControl;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using Control = System.Windows.Forms.Control;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Definiert ein <see cref="ListControl"/> für Änderung der Business-Object-Mappings.
    /// </summary>
    public class BusinessObjectMappingListControl : ListControl, IDataSourceControl
    {
        #region private fields

        /// <summary>
        /// The rule being edited, set only through DataSource.
        /// </summary>
        private ImportRule m_importRule = null;
        /// <summary>
        /// Shared lookup source for export mappings, holding one row per mask line of every mask
        /// loaded so far, tagged by MaskID; its ExtendedProperties hold the per-mask cache keys.
        /// </summary>
        private DataTable m_maskFields = new DataTable();

        #endregion
        private DevExpress.XtraGrid.GridControl gcBusinessObjectMappings;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBusinessObjectMappings;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraGrid.Columns.GridColumn colMaskName;
        private DevExpress.XtraGrid.Columns.GridColumn colObjectID;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leBusinessObjects;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPropertyMappings;
        private DevExpress.XtraGrid.Columns.GridColumn gcolProperty;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leBusinessProperty;
        private DevExpress.XtraGrid.Columns.GridColumn gcolImportMapping;
        private DevExpress.XtraGrid.Columns.GridColumn gcolExportMapping;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbMask;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leMaskFields;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Liefert die <see cref="ELOIXWrapper"/> Instanz. 
        /// </summary>
        private ELOIXWrapper getIxWrapper()
        {
            ELOIXWrapper Result=null;
            // The wrapper is looked up again on every call rather than stored, so it reflects
            // whatever the dashboard holds under this key at that moment; the result is null when
            // the key is absent.
            if (Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.ContainsKey("IXWrapperImportRule"))
            {
                Result = (ELOIXWrapper)Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXWrapperImportRule"];
            }

            return Result;
        }
        public BusinessObjectMappingListControl()
        {
           
            InitializeComponent();
            Caption = "Edit business object mappings";
            Description = "Business objects";
           // The table schema is built before it is handed to leMaskFields, so the lookup's Index,
           // Caption and Name columns and the MaskID filter resolve.
           m_maskFields.Columns.Add( "Index", typeof(int) );
           m_maskFields.Columns.Add( "Caption", typeof(string));
            m_maskFields.Columns.Add( "Name",typeof(string));
            m_maskFields.Columns.Add("MaskID", typeof(int));
            // This first row has Index -1 and no MaskID value, so any "MaskID = n" filter leaves
            // it out.
            m_maskFields.Rows.Add(new object[] {-1,"Dummy","Dummy" });
            leMaskFields.DataSource = m_maskFields;

            HookGridControl(gcBusinessObjectMappings, null, null);
            DisableEdit();
            DisableNew();
        }

        public object DataSource
        {
            get
            {
                return m_importRule;
            }
            set
            {
                // Only an ImportRule or null is accepted, since any other type makes the cast
                // throw. Null clears the mapping and object sources but leaves the property lookup
                // on its earlier list.
                m_importRule = (ImportRule)value;
                if (m_importRule != null)
                {
                    bindingSource1.DataSource = m_importRule.BusinessObjectMappings;
                    leBusinessObjects.DataSource = m_importRule.BusinessObjects;
                    leBusinessProperty.DataSource = m_importRule.BusinessObjectRegistry.AllProperties;

                    if (this.getIxWrapper() != null)
                    {
                        this.cmbMask.Items.Clear();
                        ELOIXWrapper wrapper = this.getIxWrapper();
                        try
                        {   // Alle verfügbaren Masken holen

                            // Only the hashtable values (captions) are offered, so a mask picked
                            // from the list is stored in MaskName by its caption, which is also
                            // the key later used with MaskCache.
                            System.Collections.Hashtable table = wrapper.GetKeywordingFormNames(true, true);
                            foreach (string name in table.Keys)
                            {                                 // und schreiben die Maskennamen (Wert) in das Bearbeitungsfeld
                                string caption = (string)table[name];
                                this.cmbMask.Items.Add(caption);
                            }
                        }
                        catch (Exception exc)
                        {
                        }
                        
                    }
                    // Without a wrapper no mask lines can be loaded, so the export-mapping column
                    // falls back to its default editor. With a wrapper, the masks of all existing
                    // mappings are preloaded; a null editor means only the table and cache are
                    // filled.
                    if (this.getIxWrapper() == null)
                    {
                        gvPropertyMappings.Columns["ExportMapping"].ColumnEdit = null;
                    }
                    else
                    {
                        foreach (BusinessObjectMapping bom in m_importRule.BusinessObjectMappings)
                        {
                            this.loadMaskFields(bom, null);
                        }
                    }
                }
                else
                {
                    bindingSource1.DataSource = null;
                    leBusinessObjects.DataSource = null;
                }
            }
        }

        private void leBusinessProperty_QueryPopUp(object sender,CancelEventArgs e)
        {
           
        }

        /// <summary>
        /// Runs after a detail-row editor opens and narrows its lookup using the parent mapping
        /// row, read as the focused row of the parent view.
        /// </summary>
        private void gvPropertyMappings_ShownEditor(object sender, EventArgs e)
        {
             GridView gridView = sender as GridView;
            if (gridView.FocusedColumn.FieldName == "PropertyID")
            {
                LookUpEdit edit = (LookUpEdit)gridView.ActiveEditor;
                GridView headerView = (GridView)gridView.ParentView;
                object row = headerView.GetFocusedRow();
                if (row is BusinessObjectMapping)
                {
                    BusinessObjectMapping bobm = (BusinessObjectMapping)row;
                    if (bobm.ObjectID.HasValue)
                    {
                        // Property choices are limited to the chosen object's properties. If no
                        // object is set or the id is unknown, the editor keeps the full registry
                        // list set in DataSource.
                        BusinessObject m_bo = m_importRule.BusinessObjects.GetById(bobm.ObjectID.Value);
                        if (m_bo != null)
                        {
                            edit.Properties.DataSource = m_bo.Properties;

                        }
                    }
                }
            }
            else if (gridView.FocusedColumn.FieldName == "ExportMapping")
            {
                // An as-cast is used because the column has no lookup editor after DataSource or
                // checkForMaskFieldEdit has removed it.
                LookUpEdit edit = gridView.ActiveEditor as LookUpEdit;
                if ( edit != null )
                {
                    GridView headerView = (GridView)gridView.ParentView;
                    object row = headerView.GetFocusedRow();
                    if (row is BusinessObjectMapping)
                    {
                        BusinessObjectMapping bobm = (BusinessObjectMapping)row;

                        this.loadMaskFields(bobm, edit);       
                    }
                }
            }
        }

        /// <summary>
        /// Ensures the lines of the mapping's mask are in m_maskFields and, when an editor is
        /// given, points it at only those lines, sorted by Index. An empty mask name does nothing.
        /// </summary>
        private void loadMaskFields(BusinessObjectMapping bom,LookUpEdit edit)
        {
            if (!string.IsNullOrEmpty(bom.MaskName))
            {
                // If no wrapper is set or the lookup throws, maskId stays -2 and the view is
                // filtered on MaskID = -2.
                int maskId = -2;
                // For example, mask "Invoice" is cached under "DInvoice" with its mask number. A
                // second call for the same name then skips the wrapper and adds no duplicate rows.
                string markKey = "D"+bom.MaskName;

                try 
                { 
                    if(this.getIxWrapper()!= null)
                    {
                        if (m_maskFields.ExtendedProperties.ContainsKey(markKey))
                        {
                            maskId = ((int)m_maskFields.ExtendedProperties[markKey]);
                        }
                        else
                        {
                            ELODocMask mask = this.getIxWrapper().MaskCache[bom.MaskName];
                            foreach (ELODocMaskLine line in mask.Lines)
                            {
                                this.m_maskFields.Rows.Add(new object[] { line.Index,line.Caption,line.Name,mask.Number });
                            }
                            maskId = mask.Number;
                            this.m_maskFields.ExtendedProperties.Add(markKey, maskId);
                        }
                            
                    }
                }
                catch (Exception exc)
                {
                }
                if (edit != null)
                {
                    // For mask number 12 the filter is "MaskID = 12", which leaves out the rows of
                    // other masks and the first Index -1 row.
                    edit.Properties.DataSource = new DataView( this.m_maskFields, "MaskID = " + maskId.ToString(), "Index",DataViewRowState.CurrentRows);
                }
            }
        }
        private void gvPropertyMappings_ShowingEditor(object sender, CancelEventArgs e)
        {
        }

        private void gvBusinessObjectMappings_CellValueChanged(object sender,CellValueChangedEventArgs e)
        {
            // Only edits to the mask-name column trigger the editor switch.
            if (e.Column.Equals(this.colMaskName)) 
            {
                string maskName = (string)e.Value;
                this.checkForMaskFieldEdit(maskName);
            }
        }

        private void gvBusinessObjectMappings_FocusedRowChanged(object sender,FocusedRowChangedEventArgs e)
        {
            // This is re-evaluated on focus change because the export-mapping column has one
            // editor setting, not one per row, so it must follow the mask of the row now focused.
            string maskName = (string)this.gvBusinessObjectMappings.GetFocusedRowCellValue(this.colMaskName);
            this.checkForMaskFieldEdit(maskName);
        }
        private void checkForMaskFieldEdit(string maskName)
        {
            // The editor is left unchanged when no wrapper is available or the name is empty.
            // Otherwise the mask-field lookup is used only if the wrapper resolves the name to an
            // id of 0 or more.
            if ((this.getIxWrapper() != null) && !String.IsNullOrEmpty(maskName))
            {
                int id = this.getIxWrapper().LookupMaskName(maskName);
                if (id >= 0)
                    this.gcolExportMapping.ColumnEdit = this.leMaskFields;
                else
                    this.gcolExportMapping.ColumnEdit = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the master view with ObjectID and MaskName columns and a level node under
        /// relation "PropertyMappings" whose detail template shows PropertyID, ImportMapping and
        /// ExportMapping. It also registers the repository editors and wires the grid events
        /// handled above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gvPropertyMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolProperty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leBusinessProperty = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcolImportMapping = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolExportMapping = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leMaskFields = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcBusinessObjectMappings = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.gvBusinessObjectMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colObjectID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leBusinessObjects = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colMaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbMask = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gvPropertyMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leBusinessProperty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leMaskFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBusinessObjectMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBusinessObjectMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leBusinessObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMask)).BeginInit();
            this.SuspendLayout();
            // 
            // gvPropertyMappings
            // 
            this.gvPropertyMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolProperty,
            this.gcolImportMapping,
            this.gcolExportMapping});
            this.gvPropertyMappings.GridControl = this.gcBusinessObjectMappings;
            this.gvPropertyMappings.Name = "gvPropertyMappings";
            this.gvPropertyMappings.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvPropertyMappings.OptionsView.ShowGroupPanel = false;
            this.gvPropertyMappings.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvPropertyMappings_ShowingEditor);
            this.gvPropertyMappings.ShownEditor += new System.EventHandler(this.gvPropertyMappings_ShownEditor);
            // 
            // gcolProperty
            // 
            this.gcolProperty.Caption = "Property";
            this.gcolProperty.ColumnEdit = this.leBusinessProperty;
            this.gcolProperty.FieldName = "PropertyID";
            this.gcolProperty.Name = "gcolProperty";
            this.gcolProperty.Visible = true;
            this.gcolProperty.VisibleIndex = 0;
            // 
            // leBusinessProperty
            // 
            this.leBusinessProperty.AutoHeight = false;
            this.leBusinessProperty.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leBusinessProperty.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name")});
            this.leBusinessProperty.DisplayMember = "Name";
            this.leBusinessProperty.Name = "leBusinessProperty";
            this.leBusinessProperty.ValueMember = "ID";
            this.leBusinessProperty.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.leBusinessProperty_QueryPopUp);
            // 
            // gcolImportMapping
            // 
            this.gcolImportMapping.Caption = "Import-Mapping";
            this.gcolImportMapping.FieldName = "ImportMapping";
            this.gcolImportMapping.Name = "gcolImportMapping";
            this.gcolImportMapping.Visible = true;
            this.gcolImportMapping.VisibleIndex = 1;
            // 
            // gcolExportMapping
            // 
            this.gcolExportMapping.Caption = "Export-mapping";
            this.gcolExportMapping.ColumnEdit = this.leMaskFields;
            this.gcolExportMapping.FieldName = "ExportMapping";
            this.gcolExportMapping.Name = "gcolExportMapping";
            this.gcolExportMapping.Visible = true;
            this.gcolExportMapping.VisibleIndex = 2;
            // 
            // leMaskFields
            // 
            this.leMaskFields.AutoHeight = false;
            this.leMaskFields.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leMaskFields.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Index", "Index"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Caption", "Caption"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name")});
            this.leMaskFields.DisplayMember = "Caption";
            this.leMaskFields.Name = "leMaskFields";
            this.leMaskFields.PopupFormMinSize = new System.Drawing.Size(400, 0);
            this.leMaskFields.ValueMember = "Name";
            // 
            // gcBusinessObjectMappings
            // 
            this.gcBusinessObjectMappings.DataSource = this.bindingSource1;
            this.gcBusinessObjectMappings.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.gvPropertyMappings;
            gridLevelNode1.RelationName = "PropertyMappings";
            this.gcBusinessObjectMappings.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcBusinessObjectMappings.Location = new System.Drawing.Point(0, 0);
            this.gcBusinessObjectMappings.MainView = this.gvBusinessObjectMappings;
            this.gcBusinessObjectMappings.Name = "gcBusinessObjectMappings";
            this.gcBusinessObjectMappings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.leBusinessObjects,
            this.leBusinessProperty,
            this.cmbMask,
            this.leMaskFields});
            this.gcBusinessObjectMappings.ShowOnlyPredefinedDetails = true;
            this.gcBusinessObjectMappings.Size = new System.Drawing.Size(637, 416);
            this.gcBusinessObjectMappings.TabIndex = 4;
            this.gcBusinessObjectMappings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBusinessObjectMappings,
            this.gvPropertyMappings});
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(BusinessObjectMapping);
            // 
            // gvBusinessObjectMappings
            // 
            this.gvBusinessObjectMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colObjectID,
            this.colMaskName});
            this.gvBusinessObjectMappings.GridControl = this.gcBusinessObjectMappings;
            this.gvBusinessObjectMappings.Name = "gvBusinessObjectMappings";
            this.gvBusinessObjectMappings.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gvBusinessObjectMappings.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvBusinessObjectMappings.OptionsView.ShowGroupPanel = false;
            this.gvBusinessObjectMappings.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvBusinessObjectMappings_FocusedRowChanged);
            this.gvBusinessObjectMappings.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvBusinessObjectMappings_CellValueChanged);
            // 
            // colObjectID
            // 
            this.colObjectID.Caption = "Object";
            this.colObjectID.ColumnEdit = this.leBusinessObjects;
            this.colObjectID.FieldName = "ObjectID";
            this.colObjectID.Name = "colObjectID";
            this.colObjectID.Visible = true;
            this.colObjectID.VisibleIndex = 0;
            this.colObjectID.Width = 415;
            // 
            // leBusinessObjects
            // 
            this.leBusinessObjects.AutoHeight = false;
            this.leBusinessObjects.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leBusinessObjects.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name")});
            this.leBusinessObjects.DisplayMember = "Name";
            this.leBusinessObjects.Name = "leBusinessObjects";
            this.leBusinessObjects.ValueMember = "ID";
            // 
            // colMaskName
            // 
            this.colMaskName.ColumnEdit = this.cmbMask;
            this.colMaskName.FieldName = "MaskName";
            this.colMaskName.Name = "colMaskName";
            this.colMaskName.Visible = true;
            this.colMaskName.VisibleIndex = 1;
            this.colMaskName.Width = 204;
            // 
            // cmbMask
            // 
            this.cmbMask.AutoHeight = false;
            this.cmbMask.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbMask.Name = "cmbMask";
            this.cmbMask.Sorted = true;
            // 
            // BusinessObjectMappingListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcBusinessObjectMappings);
            this.Name = "BusinessObjectMappingListControl";
            this.Size = new System.Drawing.Size(637, 416);
            this.Controls.SetChildIndex(this.gcBusinessObjectMappings, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gvPropertyMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leBusinessProperty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leMaskFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBusinessObjectMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBusinessObjectMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leBusinessObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMask)).EndInit();
            this.ResumeLayout(false);

        }
       
    }
}
