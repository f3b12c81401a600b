/*
 * Shows and edits a list of variables in a DevExpress grid with name, value expression, rank and
 * event-name columns. DataSource accepts either a VariableCollection, which is bound directly, or
 * an ImportRule, whose Variables are bound and which the getter then returns. Value cells are
 * drawn red when their expression fails the parser check. The value editor's button opens an
 * expression editor and writes its result back only on OK. New rows get a default event name, and
 * simple mode hides the rank and event columns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public partial class VariableControl : ListControl, IDataSourceControl, Belveza.Forms.Attributes.IModalDialogControl
    {

        #region  Constructors 

        public VariableControl()
            : this(false)
        { }

        /// <summary>
        /// Set only by the DataSource setter when the value is not a VariableCollection; while it
        /// is non-null, the getter returns it instead of the grid's own source.
        /// </summary>
        private ImportRule m_importRule = null;

        public VariableControl(bool simpleMode)
            : base()
        {
            InitializeComponent();
            // Fills the event-name combo used by the event column.
            string[] eventNames = XMLImportEvents.GetEventList();
            cmbEventName.Items.AddRange(eventNames);

            Caption = "Edit variables";
            Description = "Variables";
            HookGridControl(gcVariables, null, null);
            DisableEdit();
            DisableNew();
            if (simpleMode)
            {
                gcolEventName.Visible = false;
                gcolRank.Visible = false;
            }

        }
        #endregion

        #region Public Properties

        public object DataSource
        {
            get
            {
                if (m_importRule == null)
                    return this.gcVariables.DataSource;
                else
                    return m_importRule;
            }
            set
            {
                // A null value is not a VariableCollection, so it takes the else branch, which
                // clears the grid; any other type fails the ImportRule cast.
                if (value is VariableCollection)
                {
                    this.gcVariables.DataSource = (VariableCollection)value;
                }
                else
                {
                    m_importRule = (ImportRule)value;
                    if (m_importRule != null)
                        this.gcVariables.DataSource = m_importRule.Variables;
                    else
                        this.gcVariables.DataSource = null;
                }
            }
        }

        public bool OkEnabled
        {
            get
            {
                return true;
            }
        }
        #endregion

        private void txtSourceFieldEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (Forms.FormExpressionEditor f = new Forms.FormExpressionEditor(Parsers.Expressions.UI.FormExpressionEditor.ExpressionEditorViewMode.GridView, false))
            {
                // The active editor is the value cell whose button was pressed; Cancel leaves its
                // text unchanged.
                f.ExpressionText = gvVariables.ActiveEditor.Text;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    gvVariables.ActiveEditor.Text = f.ExpressionText;
                }
            }
        }

        private void gvVariables_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            int rowHandle = e.RowHandle;
            // Negative handles, such as the new-item row, have no Variable to check.
            if (rowHandle < 0)
                return;
            if (e.Column.Name == "gcolValue")
            {
                Variable v = (Variable)gvVariables.GetRow(rowHandle);
                if (v != null)
                {
                    // The check only changes the text colour; it does not block invalid
                    // expressions.
                    if (!Parsers.Expressions.ExpressionParser.CheckExpression(v.Value))
                        e.Appearance.ForeColor = Color.Red;
                    else
                        e.Appearance.ForeColor = Color.Black;
                }

            }
        }

        #region Events 

        public event EventHandler OkEnabledChanged;
        #endregion

        public bool OnDialogClose(ref DialogResult result)
        {
            return true;
        }

        private void gvVariables_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            Variable v = gvVariables.GetRow(e.RowHandle) as Variable;
            if (v != null)
            {
                // During InitNewRow the focused row is the new row, so this sets its EventName.
                this.gvVariables.SetFocusedRowCellValue(gcolEventName, "afterProcessDataServiceSettings");
            }
        }
    }
}
