/*
 * A DevExpress user control that edits one LdapImportAction across four tabs: LDAP servers, field
 * mappings, external directories and lifecycle options. Assigning DataSource puts the action into
 * actionBindingSource, which feeds the five lifecycle editors. The same setter hands the action's
 * nested collections to the server list control and to the two grids. Both grids add new rows at
 * the bottom and remove selected rows on the Delete key. The pattern column's button opens an
 * expression editor on the cell text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Parsers.Expressions;
using Belveza.Parsers.Expressions.UI;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;

using FormExpressionEditor = Belveza.Ftp4Elo.Configuration.UI.Forms.FormExpressionEditor;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions
{
    /// <summary>
    /// User interface to edit LDAP import actions (AD/LDAP → ELO user synchronisation)
    /// </summary>
    public class LdapImportActionControl : DevExpress.XtraEditors.XtraUserControl, IDataSourceControl
    {
        /// <summary>
        /// Choices offered by the drop-down in the ELO field column of the field-mapping grid.
        /// </summary>
        private static readonly string[] EloUserFields = new string[]
        {
            "Name", "Email", "NTName", "SuperiorId", "Property1", "Property2", "Property3", "Property4", "Property5"
        };

        public LdapImportActionControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which sets Size to 700x480, so the control cannot
            // shrink below its designed layout.
            MinimumSize = Size;

            // Fills the combo after InitializeComponent has created repEloField; earlier it would
            // be null.
            repEloField.Items.AddRange(EloUserFields);

            gvFieldMappings.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            gvExternalDirectories.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;

            // One handler serves both grids and finds the view to act on through the sender.
            gvFieldMappings.KeyDown += new KeyEventHandler(grid_KeyDown);
            gvExternalDirectories.KeyDown += new KeyEventHandler(grid_KeyDown);
        }

        private void grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Delete key on a GridView sender is handled; every other key passes through
            // untouched.
            if (e.KeyCode == Keys.Delete && sender is GridView view)
            {
                // The check skips the delete call when no row is selected.
                if (view.GetSelectedRows().Length > 0)
                    view.DeleteSelectedRows();
            }
        }

        private void colPattern_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The button belongs to the in-place editor of the pattern cell, so ActiveEditor is
            // that cell's editor and its current text seeds the dialog.
            using (var editor = new FormExpressionEditor(Belveza.Parsers.Expressions.UI.FormExpressionEditor.ExpressionEditorViewMode.Text, false)
            {
                ExpressionText = ((BaseEdit)gvExternalDirectories.ActiveEditor).Text
            })
            {
                // The text is written back only on OK; Cancel leaves the cell as it was, and the
                // using block disposes the dialog either way.
                if (editor.ShowDialog() == DialogResult.OK)
                {
                    ((BaseEdit)gvExternalDirectories.ActiveEditor).Text = editor.ExpressionText;
                }
            }
        }

        #region IDataSourceControl Members

        /// <summary>
        /// Returns whatever was last assigned, even an object that is not an LdapImportAction.
        /// </summary>
        public object DataSource
        {
            get { return actionBindingSource.DataSource; }
            set
            {
                // The lifecycle editors bind with OnPropertyChanged, so each edit is written into
                // the action as soon as the editor's value changes.
                actionBindingSource.DataSource = value;

                // The collections live inside the action, so bind the dependent
                // controls to its nested collections.
                var action = value as LdapImportAction;
                // Any value that is not an LdapImportAction, null included, gives null to all
                // three collection consumers.
                ldapServerProfileListControl1.DataSource = action?.Servers;
                gcFieldMappings.DataSource = action?.FieldMappings;
                gcExternalDirectories.DataSource = action?.ExternalDirectories;
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Releases what was registered with components, including actionBindingSource.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting actionBindingSource.DataSource to typeof(LdapImportAction) gives the bindings a
        /// schema before a real action is assigned. The BeginInit/EndInit and Suspend/ResumeLayout
        /// pairs bracket the whole setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.actionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.ldapServerProfileListControl1 = new LdapServerProfileListControl();
            this.gcFieldMappings = new DevExpress.XtraGrid.GridControl();
            this.gvFieldMappings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLdapAttribute = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEloField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repEloField = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcExternalDirectories = new DevExpress.XtraGrid.GridControl();
            this.gvExternalDirectories = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDirName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDirPattern = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repPattern = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.chkOnboarding = new DevExpress.XtraEditors.CheckEdit();
            this.chkOffboarding = new DevExpress.XtraEditors.CheckEdit();
            this.txtApplicationUsersGroup = new DevExpress.XtraEditors.TextEdit();
            this.txtLockUserPrefix = new DevExpress.XtraEditors.TextEdit();
            this.txtMaxChangesCount = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.lcgServers = new DevExpress.XtraLayout.LayoutControlGroup();
            this.liServerList = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgFieldMappings = new DevExpress.XtraLayout.LayoutControlGroup();
            this.liFieldMappings = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgExternalDirectories = new DevExpress.XtraLayout.LayoutControlGroup();
            this.liExternalDirectories = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgLifecycle = new DevExpress.XtraLayout.LayoutControlGroup();
            this.liOnboarding = new DevExpress.XtraLayout.LayoutControlItem();
            this.liOffboarding = new DevExpress.XtraLayout.LayoutControlItem();
            this.liApplicationUsersGroup = new DevExpress.XtraLayout.LayoutControlItem();
            this.liLockUserPrefix = new DevExpress.XtraLayout.LayoutControlItem();
            this.liMaxChangesCount = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.actionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcFieldMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFieldMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repEloField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcExternalDirectories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvExternalDirectories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repPattern)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnboarding.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOffboarding.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationUsersGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLockUserPrefix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxChangesCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liServerList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgFieldMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liFieldMappings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgExternalDirectories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liExternalDirectories)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgLifecycle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liOnboarding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liOffboarding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liApplicationUsersGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liLockUserPrefix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.liMaxChangesCount)).BeginInit();
            this.SuspendLayout();
            // 
            // actionBindingSource
            // 
            this.actionBindingSource.DataSource = typeof(LdapImportAction);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.txtMaxChangesCount);
            this.layoutControl1.Controls.Add(this.txtLockUserPrefix);
            this.layoutControl1.Controls.Add(this.txtApplicationUsersGroup);
            this.layoutControl1.Controls.Add(this.chkOffboarding);
            this.layoutControl1.Controls.Add(this.chkOnboarding);
            this.layoutControl1.Controls.Add(this.gcExternalDirectories);
            this.layoutControl1.Controls.Add(this.gcFieldMappings);
            this.layoutControl1.Controls.Add(this.ldapServerProfileListControl1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(700, 480);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // ldapServerProfileListControl1
            // 
            this.ldapServerProfileListControl1.Location = new System.Drawing.Point(24, 24);
            this.ldapServerProfileListControl1.Name = "ldapServerProfileListControl1";
            this.ldapServerProfileListControl1.Size = new System.Drawing.Size(652, 432);
            this.ldapServerProfileListControl1.TabIndex = 0;
            // 
            // gcFieldMappings
            // 
            this.gcFieldMappings.Location = new System.Drawing.Point(24, 24);
            this.gcFieldMappings.MainView = this.gvFieldMappings;
            this.gcFieldMappings.Name = "gcFieldMappings";
            this.gcFieldMappings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repEloField});
            this.gcFieldMappings.Size = new System.Drawing.Size(652, 432);
            this.gcFieldMappings.TabIndex = 1;
            this.gcFieldMappings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvFieldMappings});
            // 
            // gvFieldMappings
            // 
            this.gvFieldMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLdapAttribute,
            this.colEloField});
            this.gvFieldMappings.GridControl = this.gcFieldMappings;
            this.gvFieldMappings.Name = "gvFieldMappings";
            this.gvFieldMappings.OptionsCustomization.AllowGroup = false;
            this.gvFieldMappings.OptionsView.ShowGroupPanel = false;
            // 
            // colLdapAttribute
            // 
            this.colLdapAttribute.Caption = "AD/LDAP attribute";
            this.colLdapAttribute.FieldName = "LdapAttribute";
            this.colLdapAttribute.Name = "colLdapAttribute";
            this.colLdapAttribute.Visible = true;
            this.colLdapAttribute.VisibleIndex = 0;
            this.colLdapAttribute.Width = 260;
            // 
            // colEloField
            // 
            this.colEloField.Caption = "ELO UserInfo field";
            this.colEloField.ColumnEdit = this.repEloField;
            this.colEloField.FieldName = "EloField";
            this.colEloField.Name = "colEloField";
            this.colEloField.Visible = true;
            this.colEloField.VisibleIndex = 1;
            this.colEloField.Width = 260;
            // 
            // repEloField
            // 
            this.repEloField.AutoHeight = false;
            this.repEloField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repEloField.Name = "repEloField";
            // 
            // gcExternalDirectories
            // 
            this.gcExternalDirectories.Location = new System.Drawing.Point(24, 24);
            this.gcExternalDirectories.MainView = this.gvExternalDirectories;
            this.gcExternalDirectories.Name = "gcExternalDirectories";
            this.gcExternalDirectories.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repPattern});
            this.gcExternalDirectories.Size = new System.Drawing.Size(652, 432);
            this.gcExternalDirectories.TabIndex = 2;
            this.gcExternalDirectories.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvExternalDirectories});
            // 
            // gvExternalDirectories
            // 
            this.gvExternalDirectories.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDirName,
            this.colDirPattern});
            this.gvExternalDirectories.GridControl = this.gcExternalDirectories;
            this.gvExternalDirectories.Name = "gvExternalDirectories";
            this.gvExternalDirectories.OptionsCustomization.AllowGroup = false;
            this.gvExternalDirectories.OptionsView.ShowGroupPanel = false;
            // 
            // colDirName
            // 
            this.colDirName.Caption = "Name";
            this.colDirName.FieldName = "Name";
            this.colDirName.Name = "colDirName";
            this.colDirName.Visible = true;
            this.colDirName.VisibleIndex = 0;
            this.colDirName.Width = 180;
            // 
            // colDirPattern
            // 
            this.colDirPattern.Caption = "Directory pattern";
            this.colDirPattern.ColumnEdit = this.repPattern;
            this.colDirPattern.FieldName = "Pattern";
            this.colDirPattern.Name = "colDirPattern";
            this.colDirPattern.Visible = true;
            this.colDirPattern.VisibleIndex = 1;
            this.colDirPattern.Width = 340;
            // 
            // repPattern
            // 
            this.repPattern.AutoHeight = false;
            this.repPattern.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repPattern.Name = "repPattern";
            this.repPattern.NullValuePrompt = "[e.g. <UserPrincipalName>, <SamAccountName>, <DisplayName>]";
            this.repPattern.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.colPattern_ButtonClick);
            // 
            // chkOnboarding
            // 
            this.chkOnboarding.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.actionBindingSource, "Onboarding", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkOnboarding.Location = new System.Drawing.Point(24, 24);
            this.chkOnboarding.Name = "chkOnboarding";
            this.chkOnboarding.Properties.Caption = "Onboarding (create/unlock ELO users eligible via application-users group)";
            this.chkOnboarding.Size = new System.Drawing.Size(652, 20);
            this.chkOnboarding.StyleController = this.layoutControl1;
            this.chkOnboarding.TabIndex = 3;
            // 
            // chkOffboarding
            // 
            this.chkOffboarding.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.actionBindingSource, "Offboarding", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkOffboarding.Location = new System.Drawing.Point(24, 48);
            this.chkOffboarding.Name = "chkOffboarding";
            this.chkOffboarding.Properties.Caption = "Offboarding (lock/prefix ELO users no longer eligible)";
            this.chkOffboarding.Size = new System.Drawing.Size(652, 20);
            this.chkOffboarding.StyleController = this.layoutControl1;
            this.chkOffboarding.TabIndex = 4;
            // 
            // txtApplicationUsersGroup
            // 
            this.txtApplicationUsersGroup.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.actionBindingSource, "ApplicationUsersGroup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtApplicationUsersGroup.Location = new System.Drawing.Point(190, 72);
            this.txtApplicationUsersGroup.Name = "txtApplicationUsersGroup";
            this.txtApplicationUsersGroup.Properties.NullValuePrompt = "[AD group gating onboarding/offboarding eligibility]";
            this.txtApplicationUsersGroup.Size = new System.Drawing.Size(486, 20);
            this.txtApplicationUsersGroup.StyleController = this.layoutControl1;
            this.txtApplicationUsersGroup.TabIndex = 5;
            // 
            // txtLockUserPrefix
            // 
            this.txtLockUserPrefix.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.actionBindingSource, "LockUserPrefix", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtLockUserPrefix.Location = new System.Drawing.Point(190, 96);
            this.txtLockUserPrefix.Name = "txtLockUserPrefix";
            this.txtLockUserPrefix.Properties.NullValuePrompt = "[Prefix applied to the user name on offboarding]";
            this.txtLockUserPrefix.Size = new System.Drawing.Size(486, 20);
            this.txtLockUserPrefix.StyleController = this.layoutControl1;
            this.txtLockUserPrefix.TabIndex = 6;
            // 
            // txtMaxChangesCount
            // 
            this.txtMaxChangesCount.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.actionBindingSource, "MaxChangesCount", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtMaxChangesCount.Location = new System.Drawing.Point(190, 120);
            this.txtMaxChangesCount.Name = "txtMaxChangesCount";
            this.txtMaxChangesCount.Properties.NullValuePrompt = "[Safety cap: max number of changes applied per run]";
            this.txtMaxChangesCount.Size = new System.Drawing.Size(486, 20);
            this.txtMaxChangesCount.StyleController = this.layoutControl1;
            this.txtMaxChangesCount.TabIndex = 7;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(700, 480);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.lcgServers;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(680, 460);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgServers,
            this.lcgFieldMappings,
            this.lcgExternalDirectories,
            this.lcgLifecycle});
            // 
            // lcgServers
            // 
            this.lcgServers.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.liServerList});
            this.lcgServers.Location = new System.Drawing.Point(0, 0);
            this.lcgServers.Name = "lcgServers";
            this.lcgServers.Size = new System.Drawing.Size(656, 413);
            this.lcgServers.Text = "LDAP servers";
            // 
            // liServerList
            // 
            this.liServerList.Control = this.ldapServerProfileListControl1;
            this.liServerList.Location = new System.Drawing.Point(0, 0);
            this.liServerList.Name = "liServerList";
            this.liServerList.Size = new System.Drawing.Size(656, 413);
            this.liServerList.TextVisible = false;
            // 
            // lcgFieldMappings
            // 
            this.lcgFieldMappings.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.liFieldMappings});
            this.lcgFieldMappings.Location = new System.Drawing.Point(0, 0);
            this.lcgFieldMappings.Name = "lcgFieldMappings";
            this.lcgFieldMappings.Size = new System.Drawing.Size(656, 413);
            this.lcgFieldMappings.Text = "Field mappings (UserInfo)";
            // 
            // liFieldMappings
            // 
            this.liFieldMappings.Control = this.gcFieldMappings;
            this.liFieldMappings.Location = new System.Drawing.Point(0, 0);
            this.liFieldMappings.Name = "liFieldMappings";
            this.liFieldMappings.Size = new System.Drawing.Size(656, 413);
            this.liFieldMappings.TextVisible = false;
            // 
            // lcgExternalDirectories
            // 
            this.lcgExternalDirectories.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.liExternalDirectories});
            this.lcgExternalDirectories.Location = new System.Drawing.Point(0, 0);
            this.lcgExternalDirectories.Name = "lcgExternalDirectories";
            this.lcgExternalDirectories.Size = new System.Drawing.Size(656, 413);
            this.lcgExternalDirectories.Text = "External directories";
            // 
            // liExternalDirectories
            // 
            this.liExternalDirectories.Control = this.gcExternalDirectories;
            this.liExternalDirectories.Location = new System.Drawing.Point(0, 0);
            this.liExternalDirectories.Name = "liExternalDirectories";
            this.liExternalDirectories.Size = new System.Drawing.Size(656, 413);
            this.liExternalDirectories.TextVisible = false;
            // 
            // lcgLifecycle
            // 
            this.lcgLifecycle.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.liOnboarding,
            this.liOffboarding,
            this.liApplicationUsersGroup,
            this.liLockUserPrefix,
            this.liMaxChangesCount});
            this.lcgLifecycle.Location = new System.Drawing.Point(0, 0);
            this.lcgLifecycle.Name = "lcgLifecycle";
            this.lcgLifecycle.Size = new System.Drawing.Size(656, 413);
            this.lcgLifecycle.Text = "Lifecycle";
            // 
            // liOnboarding
            // 
            this.liOnboarding.Control = this.chkOnboarding;
            this.liOnboarding.Location = new System.Drawing.Point(0, 0);
            this.liOnboarding.Name = "liOnboarding";
            this.liOnboarding.Size = new System.Drawing.Size(656, 24);
            this.liOnboarding.TextVisible = false;
            // 
            // liOffboarding
            // 
            this.liOffboarding.Control = this.chkOffboarding;
            this.liOffboarding.Location = new System.Drawing.Point(0, 24);
            this.liOffboarding.Name = "liOffboarding";
            this.liOffboarding.Size = new System.Drawing.Size(656, 24);
            this.liOffboarding.TextVisible = false;
            // 
            // liApplicationUsersGroup
            // 
            this.liApplicationUsersGroup.Control = this.txtApplicationUsersGroup;
            this.liApplicationUsersGroup.Location = new System.Drawing.Point(0, 48);
            this.liApplicationUsersGroup.Name = "liApplicationUsersGroup";
            this.liApplicationUsersGroup.Size = new System.Drawing.Size(656, 24);
            this.liApplicationUsersGroup.Text = "Application users group";
            this.liApplicationUsersGroup.TextSize = new System.Drawing.Size(160, 13);
            // 
            // liLockUserPrefix
            // 
            this.liLockUserPrefix.Control = this.txtLockUserPrefix;
            this.liLockUserPrefix.Location = new System.Drawing.Point(0, 72);
            this.liLockUserPrefix.Name = "liLockUserPrefix";
            this.liLockUserPrefix.Size = new System.Drawing.Size(656, 24);
            this.liLockUserPrefix.Text = "Lock user prefix";
            this.liLockUserPrefix.TextSize = new System.Drawing.Size(160, 13);
            // 
            // liMaxChangesCount
            // 
            this.liMaxChangesCount.Control = this.txtMaxChangesCount;
            this.liMaxChangesCount.Location = new System.Drawing.Point(0, 96);
            this.liMaxChangesCount.Name = "liMaxChangesCount";
            this.liMaxChangesCount.Size = new System.Drawing.Size(656, 24);
            this.liMaxChangesCount.Text = "Max changes count";
            this.liMaxChangesCount.TextSize = new System.Drawing.Size(160, 13);
            // 
            // LdapImportActionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "LdapImportActionControl";
            this.Size = new System.Drawing.Size(700, 480);
            ((System.ComponentModel.ISupportInitialize)(this.actionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcFieldMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFieldMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repEloField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcExternalDirectories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvExternalDirectories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repPattern)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOnboarding.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOffboarding.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationUsersGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLockUserPrefix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxChangesCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liServerList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgFieldMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liFieldMappings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgExternalDirectories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liExternalDirectories)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgLifecycle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liOnboarding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liOffboarding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liApplicationUsersGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liLockUserPrefix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.liMaxChangesCount)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds the edited action; the two check boxes and three text boxes bind to its properties
        /// by name.
        /// </summary>
        private System.Windows.Forms.BindingSource actionBindingSource;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private LdapServerProfileListControl ldapServerProfileListControl1;
        private DevExpress.XtraGrid.GridControl gcFieldMappings;
        private DevExpress.XtraGrid.Views.Grid.GridView gvFieldMappings;
        private DevExpress.XtraGrid.Columns.GridColumn colLdapAttribute;
        private DevExpress.XtraGrid.Columns.GridColumn colEloField;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repEloField;
        private DevExpress.XtraGrid.GridControl gcExternalDirectories;
        private DevExpress.XtraGrid.Views.Grid.GridView gvExternalDirectories;
        private DevExpress.XtraGrid.Columns.GridColumn colDirName;
        private DevExpress.XtraGrid.Columns.GridColumn colDirPattern;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repPattern;
        private DevExpress.XtraEditors.CheckEdit chkOnboarding;
        private DevExpress.XtraEditors.CheckEdit chkOffboarding;
        private DevExpress.XtraEditors.TextEdit txtApplicationUsersGroup;
        private DevExpress.XtraEditors.TextEdit txtLockUserPrefix;
        private DevExpress.XtraEditors.TextEdit txtMaxChangesCount;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgServers;
        private DevExpress.XtraLayout.LayoutControlItem liServerList;
        private DevExpress.XtraLayout.LayoutControlGroup lcgFieldMappings;
        private DevExpress.XtraLayout.LayoutControlItem liFieldMappings;
        private DevExpress.XtraLayout.LayoutControlGroup lcgExternalDirectories;
        private DevExpress.XtraLayout.LayoutControlItem liExternalDirectories;
        private DevExpress.XtraLayout.LayoutControlGroup lcgLifecycle;
        private DevExpress.XtraLayout.LayoutControlItem liOnboarding;
        private DevExpress.XtraLayout.LayoutControlItem liOffboarding;
        private DevExpress.XtraLayout.LayoutControlItem liApplicationUsersGroup;
        private DevExpress.XtraLayout.LayoutControlItem liLockUserPrefix;
        private DevExpress.XtraLayout.LayoutControlItem liMaxChangesCount;

        #endregion
    }
}
