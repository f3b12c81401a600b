/*
 * Shows the validity checks of one import rule in an editable DevExpress grid and lets the user
 * test a check against its sample values. Setting DataSource stores the rule and binds the grid to
 * its ValidityChecks list. The Type column picks values through a lookup table that the
 * constructor builds from the ValidityCheckType enum. Sample values and formats are string arrays
 * on each check, so the CustomUnboundColumnData handler converts them to and from
 * newline-separated text for the unbound grid columns. The check button's handler runs
 * PerformCheck on each sample of the focused row and reports every result in one message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Parsers.Expressions.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Belveza.Ftp4Elo.Configuration;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Reflection;
using Belveza.Parsers.Expressions;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{

    /// <summary>
    /// List of validity checks
    /// </summary>
    public class ValidityCheckListControl : ListControl, IDataSourceControl
    {
        private DevExpress.XtraGrid.GridControl gcVariables;
        private DevExpress.XtraGrid.Views.Grid.GridView gvValidityChecks;
        private GridColumn gcolName;
        private GridColumn gcolFormatsDisplay;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit txtSourceFieldEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leTypes;
        private GridColumn gcolMin;
        private GridColumn gcolMax;
        private GridColumn gcolFormats;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit1;
        private GridColumn gcolSampleValues;
        private GridColumn gcolType;
        private GridColumn gcolButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnCheck;
        private GridColumn gcolErrorText;
        private GridColumn gcolCondition;
        private GridColumn gcolAllowEmpty;
        /// <summary>
        /// Set only through DataSource and null until a rule is assigned; its ValidityChecks list
        /// is what the grid is bound to.
        /// </summary>
        private ImportRule m_importRule = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ValidityCheckListControl()
        {
            InitializeComponent();
            this.Caption = "Edit validity checks";
            this.Description = "Validity checks";
            // Lookup source for the Type column: one row per ValidityCheckType member, holding its
            // name for display and its integer value to store. These match the lookup's
            // DisplayMember "Name", its ValueMember "Value" and the column's TypeInt field.
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(int));
            foreach (ValidityCheckType t in Enum.GetValues(typeof(ValidityCheckType)))
            {
                dt.Rows.Add(t.ToString(), (int)t);
            }
            leTypes.DataSource = dt;
            // These base-class calls come after InitializeComponent so that gcVariables already
            // exists when it is passed in.
            HookGridControl(gcVariables);
            DisableEdit();
            DisableNew();
        }

        /// <summary>
        /// Get or sets the datasource
        /// </summary>
        public object DataSource
        {
            get
            {
                return m_importRule;
            }
            set
            {
                // A non-null value that is not an ImportRule throws InvalidCastException here,
                // while null clears the grid.
                m_importRule = (ImportRule)value;
                if (m_importRule != null)
                    gcVariables.DataSource = m_importRule.ValidityChecks;
                else
                    gcVariables.DataSource = null;
            }
        }

        /// <summary>
        /// Opens an expression editor for content editnig
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSourceFieldEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (Belveza.Ftp4Elo.Configuration.UI.Forms.FormExpressionEditor dlg = new Belveza.Ftp4Elo.Configuration.UI.Forms.FormExpressionEditor(Belveza.Parsers.Expressions.UI.FormExpressionEditor.ExpressionEditorViewMode.Expression, false))
            {
                // Seeds the dialog with the text of the cell editor that is currently open. The
                // cell is overwritten only when the dialog closes with OK, so Cancel keeps the
                // previous text.
                dlg.ExpressionText = gvValidityChecks.ActiveEditor.Text;

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    gvValidityChecks.ActiveEditor.Text = dlg.ExpressionText;
                }
            }
        }

        /// <summary>
        /// Trims and splits a string at newlines
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string[] splitString(string s)
        {
            // Null input would throw here, so callers in CustomUnboundColumnData check for null
            // first.
            string[] sSplits = s.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < sSplits.Length; i++)
            {
                sSplits[i] = sSplits[i].Trim();
            }

            return sSplits;
        }

        /// <summary>
        /// Sets the sample data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvValidityChecks_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // The three unbound columns use their own names as FieldName, so the field name tells
            // which array to convert. Bound columns such as Caption or Min match no branch and are
            // left untouched.
            string s = e.Column.FieldName;
            ValidityCheck row = (ValidityCheck)e.Row;
            if (s.Equals("gcolSampleValues"))
            {
                if (e.IsGetData)
                {
                    // Arrays are shown one entry per line so the memo editor on this column can
                    // edit them. For example, ["1.5", "2"] becomes "1.5\r\n2".
                    e.Value = row.SampleValues == null ? null : string.Join("\r\n", row.SampleValues);
                }
                else
                {
                    // splitString splits on '\r' and '\n' and then trims each entry. For
                    // example, "a\r\n\r\n b" becomes ["a", "b"]. Empty lines
                    // are removed before trimming, so a line of only spaces stays in the array as
                    // "".
                    row.SampleValues = e.Value == null ? null : splitString((string)e.Value);
                }
            }
            else if (s.Equals("gcolFormats"))
            {
                if (e.IsGetData)
                {
                    e.Value = row.Formats == null ? null : string.Join("\r\n", row.Formats);
                }
                else
                {
                    // Same round trip as the sample values: memo text becomes a trimmed array
                    // again, and null stays null.
                    row.Formats = e.Value == null ? null : splitString((string)e.Value);
                }
            }
            else if (s.Equals("gcolFormatsDisplay"))
            {
                if (e.IsGetData)
                {
                    // Read-only summary, so only the get branch is handled because the column has
                    // AllowEdit false. Formats are listed only for Regex and Exact checks, so
                    // Formats ["A", "B"] shows as "A; B". Every other type shows a fixed note
                    // instead.
                    if (row.Type == ValidityCheckType.Regex || row.Type == ValidityCheckType.Exact)
                        e.Value = row.Formats == null ? "<No formats specified>" : string.Join("; ", row.Formats);
                    else
                        e.Value = "<Format given through culture info>";
                }
            }
        }

        /// <summary>
        /// Tests the given Condition and shows the result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheck_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

            // GetFocusedRow yields no ValidityCheck while the new-item row at the bottom is
            // focused, because that row has no bound object yet.
            ValidityCheck row = gvValidityChecks.GetFocusedRow() as ValidityCheck;
            if (row == null)
            {
                if (gvValidityChecks.IsNewItemRow(gvValidityChecks.FocusedRowHandle))
                {
                    // A temporary check is built from the cells typed so far. Each column whose
                    // FieldName names a public property of ValidityCheck copies its cell value,
                    // and the empty catch skips values that cannot be assigned, so one bad cell
                    // does not stop the test. This object is not added to the rule.
                    row = new ValidityCheck();
                    foreach (GridColumn col in gvValidityChecks.Columns)
                    {
                        if (!string.IsNullOrEmpty(col.FieldName))
                        {
                            PropertyInfo pi = row.GetType().GetProperty(col.FieldName);
                            if (pi != null)
                            {
                                try
                                {
                                    pi.SetValue(row, gvValidityChecks.GetFocusedRowCellValue(col.FieldName));
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                }
            }

            if (row != null)
            {
                // A row with null or zero sample values cannot be tested, so the user gets a
                // warning instead of an empty report.
                if (row.SampleValues != null && row.SampleValues.Length > 0)
                {
                    List<ValidityCheckResult> results = new List<ValidityCheckResult>();
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("Validity check test for {0}", row.Caption));
                    sb.AppendLine(string.Format("Type := {0}", row.Type));
                    // Turns true as soon as any sample fails and selects the warning icon, so the
                    // information icon appears only when every sample passes.
                    bool success = false;
                    foreach (string value in row.SampleValues)
                    {
                        sb.AppendLine(string.Format("Testing sample value {0}\r\n------------------------------------\r\n", value));
                        // Each sample is checked on its own and its result text is appended, so
                        // the message lists every sample and not just the first failure.
                        ValidityCheckResult result = row.PerformCheck(value, true);
                        results.Add(result);
                        sb.AppendLine(result.ToString());
                        if (!result.Success)
                            success = true;
                    }
                    XtraMessageBox.Show(sb.ToString(), "RESULT", MessageBoxButtons.OK, success ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show("No sample values have been defined", "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

        }

        private void gvValidityChecks_InitNewRow(object sender, InitNewRowEventArgs e)
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, when disposing is
            // true. The base call runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcVariables = new DevExpress.XtraGrid.GridControl();
            this.gvValidityChecks = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolFormatsDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolMin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolMax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolFormats = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.gcolSampleValues = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leTypes = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcolCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolButton = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnCheck = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcolErrorText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtSourceFieldEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcolAllowEmpty = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvValidityChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // gcVariables
            // 
            this.gcVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcVariables.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gcVariables.Location = new System.Drawing.Point(0, 0);
            this.gcVariables.MainView = this.gvValidityChecks;
            this.gcVariables.Name = "gcVariables";
            this.gcVariables.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.leTypes,
            this.txtSourceFieldEdit,
            this.repositoryItemMemoExEdit1,
            this.btnCheck});
            this.gcVariables.Size = new System.Drawing.Size(959, 366);
            this.gcVariables.TabIndex = 8;
            this.gcVariables.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvValidityChecks});
            // 
            // gvValidityChecks
            // 
            this.gvValidityChecks.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolName,
            this.gcolFormatsDisplay,
            this.gcolMin,
            this.gcolMax,
            this.gcolFormats,
            this.gcolSampleValues,
            this.gcolAllowEmpty,
            this.gcolType,
            this.gcolCondition,
            this.gcolButton,
            this.gcolErrorText});
            this.gvValidityChecks.DetailHeight = 284;
            this.gvValidityChecks.GridControl = this.gcVariables;
            this.gvValidityChecks.Name = "gvValidityChecks";
            this.gvValidityChecks.OptionsDetail.EnableMasterViewMode = false;
            this.gvValidityChecks.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvValidityChecks.OptionsSelection.MultiSelect = true;
            this.gvValidityChecks.OptionsView.ColumnAutoWidth = false;
            this.gvValidityChecks.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvValidityChecks.OptionsView.ShowGroupPanel = false;
            this.gvValidityChecks.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gvValidityChecks_InitNewRow);
            this.gvValidityChecks.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gvValidityChecks_CustomUnboundColumnData);
            // 
            // gcolName
            // 
            this.gcolName.Caption = "Caption";
            this.gcolName.FieldName = "Caption";
            this.gcolName.MinWidth = 17;
            this.gcolName.Name = "gcolName";
            this.gcolName.Visible = true;
            this.gcolName.VisibleIndex = 0;
            this.gcolName.Width = 116;
            // 
            // gcolFormatsDisplay
            // 
            this.gcolFormatsDisplay.Caption = "Formats (condensed)";
            this.gcolFormatsDisplay.FieldName = "gcolFormatsDisplay";
            this.gcolFormatsDisplay.MinWidth = 17;
            this.gcolFormatsDisplay.Name = "gcolFormatsDisplay";
            this.gcolFormatsDisplay.OptionsColumn.AllowEdit = false;
            this.gcolFormatsDisplay.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gcolFormatsDisplay.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gcolFormatsDisplay.Visible = true;
            this.gcolFormatsDisplay.VisibleIndex = 1;
            this.gcolFormatsDisplay.Width = 264;
            // 
            // gcolMin
            // 
            this.gcolMin.Caption = "Min";
            this.gcolMin.FieldName = "Min";
            this.gcolMin.MinWidth = 17;
            this.gcolMin.Name = "gcolMin";
            this.gcolMin.Visible = true;
            this.gcolMin.VisibleIndex = 4;
            this.gcolMin.Width = 64;
            // 
            // gcolMax
            // 
            this.gcolMax.Caption = "Max";
            this.gcolMax.FieldName = "Max";
            this.gcolMax.MinWidth = 17;
            this.gcolMax.Name = "gcolMax";
            this.gcolMax.Visible = true;
            this.gcolMax.VisibleIndex = 5;
            this.gcolMax.Width = 64;
            // 
            // gcolFormats
            // 
            this.gcolFormats.Caption = "Formats";
            this.gcolFormats.ColumnEdit = this.repositoryItemMemoExEdit1;
            this.gcolFormats.FieldName = "gcolFormats";
            this.gcolFormats.MinWidth = 17;
            this.gcolFormats.Name = "gcolFormats";
            this.gcolFormats.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gcolFormats.Visible = true;
            this.gcolFormats.VisibleIndex = 6;
            this.gcolFormats.Width = 64;
            // 
            // repositoryItemMemoExEdit1
            // 
            this.repositoryItemMemoExEdit1.AutoHeight = false;
            this.repositoryItemMemoExEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
            this.repositoryItemMemoExEdit1.PopupFormMinSize = new System.Drawing.Size(343, 0);
            // 
            // gcolSampleValues
            // 
            this.gcolSampleValues.Caption = "Sample";
            this.gcolSampleValues.ColumnEdit = this.repositoryItemMemoExEdit1;
            this.gcolSampleValues.FieldName = "gcolSampleValues";
            this.gcolSampleValues.MinWidth = 17;
            this.gcolSampleValues.Name = "gcolSampleValues";
            this.gcolSampleValues.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gcolSampleValues.Visible = true;
            this.gcolSampleValues.VisibleIndex = 7;
            this.gcolSampleValues.Width = 64;
            // 
            // gcolType
            // 
            this.gcolType.Caption = "Type";
            this.gcolType.ColumnEdit = this.leTypes;
            this.gcolType.FieldName = "TypeInt";
            this.gcolType.MinWidth = 17;
            this.gcolType.Name = "gcolType";
            this.gcolType.Visible = true;
            this.gcolType.VisibleIndex = 2;
            this.gcolType.Width = 64;
            // 
            // leTypes
            // 
            this.leTypes.AutoHeight = false;
            this.leTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leTypes.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 34, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.leTypes.DisplayMember = "Name";
            this.leTypes.Name = "leTypes";
            this.leTypes.ValueMember = "Value";
            // 
            // gcolCondition
            // 
            this.gcolCondition.Caption = "Condition";
            this.gcolCondition.FieldName = "Condition";
            this.gcolCondition.Name = "gcolCondition";
            this.gcolCondition.Visible = true;
            this.gcolCondition.VisibleIndex = 9;
            this.gcolCondition.Width = 64;
            // 
            // gcolButton
            // 
            this.gcolButton.Caption = "gridColumn1";
            this.gcolButton.ColumnEdit = this.btnCheck;
            this.gcolButton.MinWidth = 17;
            this.gcolButton.Name = "gcolButton";
            this.gcolButton.OptionsColumn.ShowCaption = false;
            this.gcolButton.Visible = true;
            this.gcolButton.VisibleIndex = 10;
            this.gcolButton.Width = 64;
            // 
            // btnCheck
            // 
            this.btnCheck.AutoHeight = false;
            this.btnCheck.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Left)});
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnCheck.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnCheck_ButtonClick);
            // 
            // gcolErrorText
            // 
            this.gcolErrorText.Caption = "Error-Text";
            this.gcolErrorText.FieldName = "ErrorText";
            this.gcolErrorText.MinWidth = 17;
            this.gcolErrorText.Name = "gcolErrorText";
            this.gcolErrorText.Visible = true;
            this.gcolErrorText.VisibleIndex = 8;
            this.gcolErrorText.Width = 64;
            // 
            // txtSourceFieldEdit
            // 
            this.txtSourceFieldEdit.AutoHeight = false;
            this.txtSourceFieldEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtSourceFieldEdit.Name = "txtSourceFieldEdit";
            this.txtSourceFieldEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtSourceFieldEdit_ButtonClick);
            // 
            // gcolAllowEmpty
            // 
            this.gcolAllowEmpty.Caption = "Empty";
            this.gcolAllowEmpty.FieldName = "AllowEmpty";
            this.gcolAllowEmpty.Name = "gcolAllowEmpty";
            this.gcolAllowEmpty.Visible = true;
            this.gcolAllowEmpty.VisibleIndex = 3;
            this.gcolAllowEmpty.Width = 47;
            // 
            // ValidityCheckListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcVariables);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "ValidityCheckListControl";
            this.Size = new System.Drawing.Size(959, 366);
            this.Controls.SetChildIndex(this.gcVariables, 0);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvValidityChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
