/*
 * Lists an ImportRule's user scripts in an editable grid with Name, Description, Code and
 * Script-type columns. DataSource keeps the rule and binds the grid to its UserScripts. The script
 * type is edited through a lookup over a small table built in the constructor, which stores the
 * enum's integer in ScriptTypeInt. Code cells cannot be typed into. Their button opens a modal
 * JavaScript editor, and the accepted text goes back into the cell editor.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using Belveza.Ftp4Elo.Configuration;
    using Belveza.Forms.Wpf.IDE;
    using Belveza.Forms;
    using Belveza.Parsers.Expressions;
    using DevExpress.XtraWizard;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    public class UserScriptControl : ListControl, IDataSourceControl
        {
        /// <summary>
        /// The rule last assigned through DataSource, or null when none is set.
        /// </summary>
        private ImportRule m_importRule = null;
        private IContainer components = null;

        public UserScriptControl()
        {
            InitializeComponent();
            this.Caption = "Edit user scripts";
            this.Description = "User scripts";
            // Maps each display caption to the integer of its UserScriptType. For example,
            // choosing "Event" stores (int)UserScriptType.Event into ScriptTypeInt while the cell
            // shows "Event".
            DataTable a_ScriptTypes = new DataTable();
            a_ScriptTypes.Columns.Add("Caption", typeof(string));
            a_ScriptTypes.Columns.Add("Value", typeof(int));
            a_ScriptTypes.Rows.Add("Event", (int)UserScriptType.Event);
            a_ScriptTypes.Rows.Add("Expression", (int)UserScriptType.Expression);
            this.leScriptTypes.DataSource = a_ScriptTypes;
            this.leScriptTypes.ValueMember = "Value";
            this.leScriptTypes.DisplayMember = "Caption";
            // Unlike the task list, no row or editor types are passed, and the base edit and new
            // actions are switched off. Rows are edited inline, and new ones are entered through
            // the grid's bottom new-item row.
            HookGridControl(gcUserScripts, null, null);
            this.DisableEdit();
            this.DisableNew();
        }
        public object DataSource
        {
            get { return this.m_importRule; }
            set 
            {
                // Null clears the grid. Any non-null value that is not an ImportRule throws at
                // this cast.
                this.m_importRule = (ImportRule)value;
                if (this.m_importRule != null) this.gcUserScripts.DataSource = this.m_importRule.UserScripts;
                else this.gcUserScripts.DataSource = null;
            }
        }

        private void txtSourceFieldEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string myEditTxt = null;
            Belveza.Forms.Wpf.IDE.CodeEditorSettings a_CodeEditorSettings = new Belveza.Forms.Wpf.IDE.CodeEditorSettings();
            a_CodeEditorSettings.ShowScriptExplorer = false;
            a_CodeEditorSettings.ModalMode = true;
            SimpleCodeEditor myEditor = new SimpleCodeEditor(a_CodeEditorSettings);
            // Lets the WPF editor window receive keyboard input while it is opened from this
            // WinForms control.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(myEditor);

            // Starts from the text currently held by the Code cell's editor.
            myEditTxt = this.gvUserScripts.ActiveEditor.Text;
            Belveza.Forms.Wpf.IDE.ScriptDocumentContext a_DocOption;
            // A template is supplied only for an empty cell whose focused row is an Event script.
            // It names the globals and lists every event from XMLImportEvents.GetEventList.
            // Expression scripts, or rows that are not yet a UserScript, open with the empty text.
            if (string.IsNullOrEmpty(myEditTxt)) 
            {
                UserScript myCurScript = this.gvUserScripts.GetFocusedRow() as UserScript;
                if (myCurScript != null && myCurScript.ScriptType == UserScriptType.Event)
                {
                    System.Text.StringBuilder mySampleTxt = new StringBuilder();
                    mySampleTxt.AppendLine("// Use JavaScript");
                    mySampleTxt.AppendLine("// globals: log (logger), ctx (XMLImportContext see documentation)");
                    mySampleTxt.AppendLine("// var belArt = ctx.getMetaKey('BELART');");
                    mySampleTxt.AppendLine("");
                    mySampleTxt.AppendLine("function onEvent(eventName) {");
                    string[] eventNames = XMLImportEvents.GetEventList();
                    mySampleTxt.AppendLine("\t// Possible event names: " + string.Join(", ", eventNames));
                    mySampleTxt.AppendLine("}");
                    myEditTxt = mySampleTxt.ToString();
                }
            }
            // The single document cannot be closed, so it is still there for GetText when the
            // dialog returns.
            a_DocOption = myEditor.AddDocumentFromText(myEditTxt, "Script.js");
            a_DocOption.EditorControl.CodeLanguage = Belveza.Forms.Wpf.IDE.CodeLanguage.JavaScript;
            a_DocOption.Closeable = false;
            bool? dlgRes = myEditor.ShowDialog();
            // ShowDialog yields a nullable bool. Only true copies the text back; false or null
            // leaves the cell unchanged.
            if (dlgRes.HasValue && dlgRes.Value)
            {
                try
                {
                    // Writes to the cell editor rather than to the UserScript itself. Any
                    // exception from the write is discarded.
                    this.gvUserScripts.ActiveEditor.Text = a_DocOption.EditorControl.GetText();
                }
                catch (Exception) { }
            }
        }
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        {
this.gcUserScripts = new DevExpress.XtraGrid.GridControl();
this.gvUserScripts = new DevExpress.XtraGrid.Views.Grid.GridView();
this.gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
this.gcolDescription = new DevExpress.XtraGrid.Columns.GridColumn();
this.gcolValue = new DevExpress.XtraGrid.Columns.GridColumn();
this.txtSourceFieldEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
this.leMaskFields = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
this.gcolScriptType = new DevExpress.XtraGrid.Columns.GridColumn();
this.leScriptTypes = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
((System.ComponentModel.ISupportInitialize)(this.gcUserScripts)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.gvUserScripts)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.leMaskFields)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.leScriptTypes)).BeginInit();
this.SuspendLayout();
// 
// gcUserScripts
// 
this.gcUserScripts.Dock = System.Windows.Forms.DockStyle.Fill;
this.gcUserScripts.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
this.gcUserScripts.Location = new System.Drawing.Point(0, 0);
this.gcUserScripts.MainView = this.gvUserScripts;
this.gcUserScripts.Name = "gcUserScripts";
this.gcUserScripts.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.leMaskFields,
            this.txtSourceFieldEdit,
            this.leScriptTypes});
this.gcUserScripts.Size = new System.Drawing.Size(857, 478);
this.gcUserScripts.TabIndex = 8;
this.gcUserScripts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvUserScripts});
// 
// gvUserScripts
// 
this.gvUserScripts.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolName,
            this.gcolDescription,
            this.gcolValue,
            this.gcolScriptType});
this.gvUserScripts.GridControl = this.gcUserScripts;
this.gvUserScripts.Name = "gvUserScripts";
this.gvUserScripts.OptionsDetail.EnableMasterViewMode = false;
this.gvUserScripts.OptionsSelection.EnableAppearanceFocusedCell = false;
this.gvUserScripts.OptionsSelection.MultiSelect = true;
this.gvUserScripts.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
this.gvUserScripts.OptionsView.ShowGroupPanel = false;
// 
// gcolName
// 
this.gcolName.Caption = "Name";
this.gcolName.FieldName = "Name";
this.gcolName.Name = "gcolName";
this.gcolName.Visible = true;
this.gcolName.VisibleIndex = 0;
this.gcolName.Width = 146;
// 
// gcolDescription
// 
this.gcolDescription.Caption = "Description";
this.gcolDescription.FieldName = "Description";
this.gcolDescription.Name = "gcolDescription";
this.gcolDescription.Visible = true;
this.gcolDescription.VisibleIndex = 1;
this.gcolDescription.Width = 146;
// 
// gcolValue
// 
this.gcolValue.Caption = "Code";
this.gcolValue.ColumnEdit = this.txtSourceFieldEdit;
this.gcolValue.FieldName = "ScriptCode";
this.gcolValue.Name = "gcolValue";
this.gcolValue.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
this.gcolValue.Visible = true;
this.gcolValue.VisibleIndex = 2;
this.gcolValue.Width = 302;
// 
// txtSourceFieldEdit
// 
this.txtSourceFieldEdit.AutoHeight = false;
this.txtSourceFieldEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
this.txtSourceFieldEdit.Name = "txtSourceFieldEdit";
this.txtSourceFieldEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
this.txtSourceFieldEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtSourceFieldEdit_ButtonClick);
// 
// leMaskFields
// 
this.leMaskFields.AutoHeight = false;
this.leMaskFields.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
this.leMaskFields.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Index", "#"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Caption", 60, "Caption"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", 40, "Name")});
this.leMaskFields.Name = "leMaskFields";
// 
// gcolScriptType
// 
this.gcolScriptType.Caption = "Script-type";
this.gcolScriptType.ColumnEdit = this.leScriptTypes;
this.gcolScriptType.FieldName = "ScriptTypeInt";
this.gcolScriptType.Name = "gcolScriptType";
this.gcolScriptType.Visible = true;
this.gcolScriptType.VisibleIndex = 3;
this.gcolScriptType.Width = 177;
// 
// leScriptTypes
// 
this.leScriptTypes.AutoHeight = false;
this.leScriptTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
this.leScriptTypes.Name = "leScriptTypes";
// 
// UserScriptControl
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.Controls.Add(this.gcUserScripts);
this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
this.Name = "UserScriptControl";
this.Size = new System.Drawing.Size(857, 478);
this.Controls.SetChildIndex(this.gcUserScripts, 0);
((System.ComponentModel.ISupportInitialize)(this.gcUserScripts)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.gvUserScripts)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.leMaskFields)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.leScriptTypes)).EndInit();
this.ResumeLayout(false);
this.PerformLayout();
}
        }
        #endregion

        private DevExpress.XtraGrid.GridControl gcUserScripts;
        private DevExpress.XtraGrid.Views.Grid.GridView gvUserScripts;
        private DevExpress.XtraGrid.Columns.GridColumn gcolName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolValue;
        /// <summary>
        /// Its text box is disabled, so script code changes only through the dialog opened by its
        /// button.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit txtSourceFieldEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leMaskFields;
        private DevExpress.XtraGrid.Columns.GridColumn gcolDescription;
        private DevExpress.XtraGrid.Columns.GridColumn gcolScriptType;
        /// <summary>
        /// Bound in the constructor to the caption/value table. ValueMember "Value" is what lands
        /// in ScriptTypeInt.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leScriptTypes;
    }
}
