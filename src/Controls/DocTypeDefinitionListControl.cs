/*
 * Edits the document type definitions of an ImportRule in a master-detail grid, where each
 * definition row can expand into its Properties list. The master view binds Name, PackageName and
 * a schema picked from a lookup. The detail view binds the property name, the aspect names and a
 * property type whose allowed values depend on the owning definition's schema. GetPropertyTypeEnum
 * maps schema to enum, and it drives both the dropdown filled when the type editor opens and the
 * text shown in the cells. For that reason a schema edit refreshes the detail rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class DocTypeDefinitionListControl : ListControl, IDataSourceControl
    {
        /// <summary>
        /// Kept so that the DataSource getter returns the rule itself rather than its DocTypes
        /// list.
        /// </summary>
        private ImportRule m_importRule;

        private readonly GridControl m_docTypeGrid = new GridControl();
        private readonly GridView m_docTypeView = new GridView();
        private readonly GridView m_propertyView = new GridView();
        private readonly RepositoryItemLookUpEdit m_schemaLookup = new RepositoryItemLookUpEdit();
        /// <summary>
        /// Gets no DataSource here, because m_propertyView_ShownEditor fills each opened editor
        /// with the values for the current schema.
        /// </summary>
        private readonly RepositoryItemLookUpEdit m_propertyTypeLookup = new RepositoryItemLookUpEdit();

        public DocTypeDefinitionListControl()
        {
            Caption = "Edit doc type definitions";
            Description = "Document types";
            Dock = DockStyle.Fill;

            // Configure lookup editors
            m_schemaLookup.DisplayMember = "Name";
            m_schemaLookup.ValueMember = "Value";
            // Rows come from CreateEnumTable, so the stored schema value is the enum's integer,
            // not its name.
            m_schemaLookup.DataSource = CreateEnumTable(typeof(DocTypeSchema));
            m_schemaLookup.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Schema"));
            m_schemaLookup.NullText = string.Empty;
            m_schemaLookup.ShowHeader = false;
            m_schemaLookup.ShowFooter = false;
            m_schemaLookup.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            m_schemaLookup.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;

            m_propertyTypeLookup.DisplayMember = "Name";
            m_propertyTypeLookup.ValueMember = "Value";
            m_propertyTypeLookup.Columns.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Type"));
            m_propertyTypeLookup.NullText = string.Empty;
            m_propertyTypeLookup.ShowHeader = false;
            m_propertyTypeLookup.ShowFooter = false;
            m_propertyTypeLookup.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            m_propertyTypeLookup.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;

            m_docTypeView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_docTypeView.OptionsView.ShowGroupPanel = false;
            m_docTypeView.Columns.Add(CreateColumn("Name", "Name", 0));
            m_docTypeView.Columns.Add(CreateColumn("PackageName", "Package name", 1));
            m_docTypeView.Columns.Add(CreateColumn("DocTypeSchemaValue", "Schema", 2, m_schemaLookup));
            m_docTypeView.CellValueChanged += m_docTypeView_CellValueChanged;

            m_propertyView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            m_propertyView.OptionsView.ShowGroupPanel = false;
            m_propertyView.Columns.Add(CreateColumn("Name", "Name", 0));
            m_propertyView.Columns.Add(CreateColumn("AspectAliasName", "Aspect alias", 1));
            m_propertyView.Columns.Add(CreateColumn("AspectName", "Aspect name", 2));
            m_propertyView.Columns.Add(CreateColumn("PropertyTypeValue", "Property type", 3, m_propertyTypeLookup));
            m_propertyView.ShownEditor += m_propertyView_ShownEditor;
            m_propertyView.CustomColumnDisplayText += m_propertyView_CustomColumnDisplayText;

            // Links each master row's Properties member to m_propertyView, which serves as the
            // template for every expanded detail view.
            GridLevelNode propertyNode = new GridLevelNode
            {
                LevelTemplate = m_propertyView,
                RelationName = "Properties"
            };

            // m_bindingSource is declared below the constructor, but as a field initializer it is
            // created before this body runs, so it is not null here.
            m_docTypeGrid.DataSource = m_bindingSource;
            m_docTypeGrid.MainView = m_docTypeView;
            m_docTypeGrid.Dock = DockStyle.Fill;
            m_docTypeGrid.LevelTree.Nodes.Add(propertyNode);
            m_docTypeGrid.RepositoryItems.AddRange(new RepositoryItem[] { m_schemaLookup, m_propertyTypeLookup });
            m_docTypeGrid.ViewCollection.AddRange(new BaseView[] { m_docTypeView, m_propertyView });

            Controls.Add(m_docTypeGrid);
            HookGridControl(m_docTypeGrid, null, null);
            DisableEdit();
            DisableNew();
        }

        private readonly System.Windows.Forms.BindingSource m_bindingSource = new System.Windows.Forms.BindingSource();

        public object DataSource
        {
            get
            {
                return m_importRule;
            }
            set
            {
                m_importRule = value as ImportRule;
                // Anything that is not an ImportRule, including null, clears the grid's rows.
                m_bindingSource.DataSource = (m_importRule != null) ? m_importRule.DocTypes : null;
            }
        }

        private void m_docTypeView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Reacts only to schema edits; changes to other master columns are ignored.
            if (!string.Equals(e.Column.FieldName, "DocTypeSchemaValue", StringComparison.OrdinalIgnoreCase)) return;

            DocTypeDefinition docTypeDefinition = m_docTypeView.GetRow(e.RowHandle) as DocTypeDefinition;
            if (docTypeDefinition == null || docTypeDefinition.Properties == null) return;

            // Writing each PropertyTypeValue back to itself makes its setter run again after the
            // schema change. Null entries are skipped.
            foreach (DocTypeProperty prop in docTypeDefinition.Properties.Where(i => i != null))
            {
                prop.PropertyTypeValue = prop.PropertyTypeValue;
            }

            // Repaints the detail rows so CustomColumnDisplayText resolves the type names against
            // the new schema.
            m_propertyView.RefreshData();
        }

        private void m_propertyView_ShownEditor(object sender, EventArgs e)
        {
            GridView view = (GridView)sender;
            // Editors in the other detail columns keep their default settings.
            if (!string.Equals(view.FocusedColumn?.FieldName, "PropertyTypeValue", StringComparison.OrdinalIgnoreCase)) return;

            if (!(view.ActiveEditor is LookUpEdit lookUp)) return;

            var masterView = view.ParentView as GridView;
            DocTypeDefinition definition = masterView?.GetFocusedRow() as DocTypeDefinition;
            // With no focused master definition, the General schema is assumed. For example, an
            // EloGen2 definition lists the EloGen2PropertyType members.
            Type enumType = GetPropertyTypeEnum(definition?.DocTypeSchema ?? DocTypeSchema.General);

            // A new table is built each time the editor opens, so the choices follow the schema
            // focused at that moment.
            lookUp.Properties.DataSource = CreateEnumTable(enumType);
            lookUp.Properties.DisplayMember = "Name";
            lookUp.Properties.ValueMember = "Value";
            lookUp.Properties.ShowHeader = false;
            lookUp.Properties.ShowFooter = false;
            lookUp.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
        }

        private void m_propertyView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == null || e.Value == null || !string.Equals(e.Column.FieldName, "PropertyTypeValue", StringComparison.OrdinalIgnoreCase)) return;

            // A detail view's SourceRow is the master row it belongs to. If that row is not a
            // DocTypeDefinition, the General schema is used.
            DocTypeDefinition definition = (sender as GridView)?.SourceRow as DocTypeDefinition;
            Type enumType = GetPropertyTypeEnum(definition?.DocTypeSchema ?? DocTypeSchema.General);
            // The stored integer is looked up by number. If the chosen enum has no member with
            // that value, GetName returns null and the grid's default text stays.
            string name = Enum.GetName(enumType, Convert.ToInt32(e.Value));
            if (name != null) e.DisplayText = name;
        }

        /// <summary>
        /// Any schema not handled below falls back to GeneralPropertyType, matching the General
        /// default the callers use for a missing definition.
        /// </summary>
        private static Type GetPropertyTypeEnum(DocTypeSchema schema)
        {
            switch (schema)
            {
                case DocTypeSchema.General:
                    return typeof(GeneralPropertyType);
                case DocTypeSchema.EloGen1:
                    return typeof(EloGen1PropertyType);
                case DocTypeSchema.EloGen2:
                    return typeof(EloGen2PropertyType);
                default:
                    return typeof(GeneralPropertyType);
            }
        }

        /// <summary>
        /// A null editor leaves the grid's default editor for the field's type.
        /// </summary>
        private static DevExpress.XtraGrid.Columns.GridColumn CreateColumn(string fieldName, string caption, int visibleIndex, RepositoryItem editor = null)
        {
            return new DevExpress.XtraGrid.Columns.GridColumn
            {
                FieldName = fieldName,
                Caption = caption,
                Visible = true,
                VisibleIndex = visibleIndex,
                ColumnEdit = editor
            };
        }

        /// <summary>
        /// Produces one Name/Value row per enum member, in Enum.GetValues order. The unboxing cast
        /// to int needs an enum whose underlying type is int; otherwise it throws.
        /// </summary>
        private static DataTable CreateEnumTable(Type enumType)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Value", typeof(int));

            foreach (object value in Enum.GetValues(enumType))
            {
                table.Rows.Add(value.ToString(), (int)value);
            }

            return table;
        }
    }
}
