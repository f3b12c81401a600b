using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls;

partial class LdapServerProfileControl
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.BindingSource profileBindingSource;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private TextEdit txtName, txtServer;
    private LookUpEdit leCredential;
    private ComboBoxEdit cmbPrimaryKey;
    private TextEdit txtAdditionalFilter, txtDomainUsersGroup, txtDomainAdminsGroup;
    private DevExpress.XtraGrid.GridControl gcOrgUnits, gcGroupMappings;
    private GridView gvOrgUnits, gvGroupMappings;
    private GridColumn colOuDn, colOuFilter, colOuRecursive;
    private GridColumn colGmSource, colGmDest;

    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem liName, liServer, liCredential,
                                                    liPrimaryKey, liAdditionalFilter,
                                                    liDomainUsersGroup, liDomainAdminsGroup,
                                                    liOrgUnits, liGroupMappings;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) { components.Dispose(); }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
        this.components       = new System.ComponentModel.Container();
        this.profileBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.layoutControl1   = new DevExpress.XtraLayout.LayoutControl();
        this.txtName            = new DevExpress.XtraEditors.TextEdit();
        this.txtServer          = new DevExpress.XtraEditors.TextEdit();
        this.leCredential       = new DevExpress.XtraEditors.LookUpEdit();
        this.cmbPrimaryKey      = new DevExpress.XtraEditors.ComboBoxEdit();
        this.txtAdditionalFilter  = new DevExpress.XtraEditors.TextEdit();
        this.txtDomainUsersGroup  = new DevExpress.XtraEditors.TextEdit();
        this.txtDomainAdminsGroup = new DevExpress.XtraEditors.TextEdit();
        this.gcOrgUnits         = new DevExpress.XtraGrid.GridControl();
        this.gvOrgUnits         = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colOuDn            = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colOuFilter        = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colOuRecursive     = new DevExpress.XtraGrid.Columns.GridColumn();
        this.gcGroupMappings    = new DevExpress.XtraGrid.GridControl();
        this.gvGroupMappings    = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colGmSource        = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colGmDest          = new DevExpress.XtraGrid.Columns.GridColumn();
        this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
        this.liName              = new DevExpress.XtraLayout.LayoutControlItem();
        this.liServer            = new DevExpress.XtraLayout.LayoutControlItem();
        this.liCredential        = new DevExpress.XtraLayout.LayoutControlItem();
        this.liPrimaryKey        = new DevExpress.XtraLayout.LayoutControlItem();
        this.liAdditionalFilter  = new DevExpress.XtraLayout.LayoutControlItem();
        this.liDomainUsersGroup  = new DevExpress.XtraLayout.LayoutControlItem();
        this.liDomainAdminsGroup = new DevExpress.XtraLayout.LayoutControlItem();
        this.liOrgUnits          = new DevExpress.XtraLayout.LayoutControlItem();
        this.liGroupMappings     = new DevExpress.XtraLayout.LayoutControlItem();

        ((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
        this.layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtServer.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.leCredential.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cmbPrimaryKey.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAdditionalFilter.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtDomainUsersGroup.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtDomainAdminsGroup.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gcOrgUnits)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gvOrgUnits)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gcGroupMappings)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gvGroupMappings)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liName)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liServer)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liCredential)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liPrimaryKey)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liAdditionalFilter)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liDomainUsersGroup)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liDomainAdminsGroup)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liOrgUnits)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.liGroupMappings)).BeginInit();
        this.SuspendLayout();

        // profileBindingSource
        this.profileBindingSource.DataSource = typeof(LdapServerProfile);

        // layoutControl1
        this.layoutControl1.Controls.Add(this.gcGroupMappings);
        this.layoutControl1.Controls.Add(this.gcOrgUnits);
        this.layoutControl1.Controls.Add(this.txtDomainAdminsGroup);
        this.layoutControl1.Controls.Add(this.txtDomainUsersGroup);
        this.layoutControl1.Controls.Add(this.txtAdditionalFilter);
        this.layoutControl1.Controls.Add(this.cmbPrimaryKey);
        this.layoutControl1.Controls.Add(this.leCredential);
        this.layoutControl1.Controls.Add(this.txtServer);
        this.layoutControl1.Controls.Add(this.txtName);
        this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutControl1.Location = new System.Drawing.Point(0, 0);
        this.layoutControl1.Name = "layoutControl1";
        this.layoutControl1.Root = this.layoutControlGroup1;
        this.layoutControl1.Size = new System.Drawing.Size(620, 520);
        this.layoutControl1.TabIndex = 0;
        this.layoutControl1.Text = "layoutControl1";

        // txtName
        this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.profileBindingSource, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.txtName.Location = new System.Drawing.Point(130, 24);
        this.txtName.Name = "txtName";
        this.txtName.Size = new System.Drawing.Size(466, 20);
        this.txtName.StyleController = this.layoutControl1;
        this.txtName.TabIndex = 0;

        // txtServer
        this.txtServer.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.profileBindingSource, "Server", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.txtServer.Location = new System.Drawing.Point(130, 48);
        this.txtServer.Name = "txtServer";
        this.txtServer.Properties.NullValuePrompt = "[e.g. ldap://dc01.domain.local, or dc01.domain.local]";
        this.txtServer.Size = new System.Drawing.Size(466, 20);
        this.txtServer.StyleController = this.layoutControl1;
        this.txtServer.TabIndex = 1;

        // leCredential
        this.leCredential.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.profileBindingSource, "CredentialId", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.leCredential.Location = new System.Drawing.Point(130, 72);
        this.leCredential.Name = "leCredential";
        this.leCredential.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.leCredential.Properties.NullValuePrompt = "[Bind credential for this LDAP server]";
        this.leCredential.Size = new System.Drawing.Size(466, 20);
        this.leCredential.StyleController = this.layoutControl1;
        this.leCredential.TabIndex = 2;

        // cmbPrimaryKey
        this.cmbPrimaryKey.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.profileBindingSource, "PrimaryKey", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.cmbPrimaryKey.Location = new System.Drawing.Point(130, 96);
        this.cmbPrimaryKey.Name = "cmbPrimaryKey";
        this.cmbPrimaryKey.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cmbPrimaryKey.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.cmbPrimaryKey.Size = new System.Drawing.Size(466, 20);
        this.cmbPrimaryKey.StyleController = this.layoutControl1;
        this.cmbPrimaryKey.TabIndex = 3;

        // txtAdditionalFilter
        this.txtAdditionalFilter.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.profileBindingSource, "AdditionalFilter", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.txtAdditionalFilter.Location = new System.Drawing.Point(130, 120);
        this.txtAdditionalFilter.Name = "txtAdditionalFilter";
        this.txtAdditionalFilter.Properties.NullValuePrompt = "[e.g. (!(userAccountControl:1.2.840.113556.1.4.803:=2))]";
        this.txtAdditionalFilter.Size = new System.Drawing.Size(466, 20);
        this.txtAdditionalFilter.StyleController = this.layoutControl1;
        this.txtAdditionalFilter.TabIndex = 4;

        // txtDomainUsersGroup
        this.txtDomainUsersGroup.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.profileBindingSource, "DomainUsersGroup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.txtDomainUsersGroup.Location = new System.Drawing.Point(130, 144);
        this.txtDomainUsersGroup.Name = "txtDomainUsersGroup";
        this.txtDomainUsersGroup.Properties.NullValuePrompt = "[ELO group for Domain Users]";
        this.txtDomainUsersGroup.Size = new System.Drawing.Size(466, 20);
        this.txtDomainUsersGroup.StyleController = this.layoutControl1;
        this.txtDomainUsersGroup.TabIndex = 5;

        // txtDomainAdminsGroup
        this.txtDomainAdminsGroup.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.profileBindingSource, "DomainAdminsGroup", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        this.txtDomainAdminsGroup.Location = new System.Drawing.Point(130, 168);
        this.txtDomainAdminsGroup.Name = "txtDomainAdminsGroup";
        this.txtDomainAdminsGroup.Properties.NullValuePrompt = "[ELO group for Domain Admins]";
        this.txtDomainAdminsGroup.Size = new System.Drawing.Size(466, 20);
        this.txtDomainAdminsGroup.StyleController = this.layoutControl1;
        this.txtDomainAdminsGroup.TabIndex = 6;

        // gcOrgUnits
        this.gcOrgUnits.Location = new System.Drawing.Point(24, 216);
        this.gcOrgUnits.MainView = this.gvOrgUnits;
        this.gcOrgUnits.Name = "gcOrgUnits";
        this.gcOrgUnits.Size = new System.Drawing.Size(572, 132);
        this.gcOrgUnits.TabIndex = 7;
        this.gcOrgUnits.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvOrgUnits });

        // gvOrgUnits
        this.gvOrgUnits.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOuDn, this.colOuFilter, this.colOuRecursive});
        this.gvOrgUnits.GridControl = this.gcOrgUnits;
        this.gvOrgUnits.Name = "gvOrgUnits";
        this.gvOrgUnits.OptionsCustomization.AllowGroup = false;
        this.gvOrgUnits.OptionsView.ShowGroupPanel = false;

        // colOuDn
        this.colOuDn.Caption = "Organizational unit (DN)";
        this.colOuDn.FieldName = "DistinguishedName";
        this.colOuDn.Name = "colOuDn";
        this.colOuDn.Visible = true;
        this.colOuDn.VisibleIndex = 0;
        this.colOuDn.Width = 300;

        // colOuFilter
        this.colOuFilter.Caption = "Filter override";
        this.colOuFilter.FieldName = "Filter";
        this.colOuFilter.Name = "colOuFilter";
        this.colOuFilter.Visible = true;
        this.colOuFilter.VisibleIndex = 1;
        this.colOuFilter.Width = 200;

        // colOuRecursive
        this.colOuRecursive.Caption = "Recursive";
        this.colOuRecursive.FieldName = "Recursive";
        this.colOuRecursive.Name = "colOuRecursive";
        this.colOuRecursive.Visible = true;
        this.colOuRecursive.VisibleIndex = 2;
        this.colOuRecursive.Width = 70;

        // gcGroupMappings
        this.gcGroupMappings.Location = new System.Drawing.Point(24, 372);
        this.gcGroupMappings.MainView = this.gvGroupMappings;
        this.gcGroupMappings.Name = "gcGroupMappings";
        this.gcGroupMappings.Size = new System.Drawing.Size(572, 124);
        this.gcGroupMappings.TabIndex = 8;
        this.gcGroupMappings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvGroupMappings });

        // gvGroupMappings
        this.gvGroupMappings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGmSource, this.colGmDest});
        this.gvGroupMappings.GridControl = this.gcGroupMappings;
        this.gvGroupMappings.Name = "gvGroupMappings";
        this.gvGroupMappings.OptionsCustomization.AllowGroup = false;
        this.gvGroupMappings.OptionsView.ShowGroupPanel = false;

        // colGmSource
        this.colGmSource.Caption = "AD group (name or regex)";
        this.colGmSource.FieldName = "SourceGroup";
        this.colGmSource.Name = "colGmSource";
        this.colGmSource.Visible = true;
        this.colGmSource.VisibleIndex = 0;
        this.colGmSource.Width = 280;

        // colGmDest
        this.colGmDest.Caption = "ELO group";
        this.colGmDest.FieldName = "DestinationGroup";
        this.colGmDest.Name = "colGmDest";
        this.colGmDest.Visible = true;
        this.colGmDest.VisibleIndex = 1;
        this.colGmDest.Width = 280;

        // layoutControlGroup1
        this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.layoutControlGroup1.GroupBordersVisible = false;
        this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.liName, this.liServer, this.liCredential,
            this.liPrimaryKey, this.liAdditionalFilter,
            this.liDomainUsersGroup, this.liDomainAdminsGroup,
            this.liOrgUnits, this.liGroupMappings});
        this.layoutControlGroup1.Name = "Root";
        this.layoutControlGroup1.Size = new System.Drawing.Size(620, 520);
        this.layoutControlGroup1.TextVisible = false;

        // liName
        this.liName.Control = this.txtName;
        this.liName.Location = new System.Drawing.Point(0, 0);
        this.liName.Name = "liName";
        this.liName.Size = new System.Drawing.Size(596, 24);
        this.liName.Text = "Alias";
        this.liName.TextSize = new System.Drawing.Size(96, 13);

        // liServer
        this.liServer.Control = this.txtServer;
        this.liServer.Location = new System.Drawing.Point(0, 24);
        this.liServer.Name = "liServer";
        this.liServer.Size = new System.Drawing.Size(596, 24);
        this.liServer.Text = "LDAP server";
        this.liServer.TextSize = new System.Drawing.Size(96, 13);

        // liCredential
        this.liCredential.Control = this.leCredential;
        this.liCredential.Location = new System.Drawing.Point(0, 48);
        this.liCredential.Name = "liCredential";
        this.liCredential.Size = new System.Drawing.Size(596, 24);
        this.liCredential.Text = "Credential";
        this.liCredential.TextSize = new System.Drawing.Size(96, 13);

        // liPrimaryKey
        this.liPrimaryKey.Control = this.cmbPrimaryKey;
        this.liPrimaryKey.Location = new System.Drawing.Point(0, 72);
        this.liPrimaryKey.Name = "liPrimaryKey";
        this.liPrimaryKey.Size = new System.Drawing.Size(596, 24);
        this.liPrimaryKey.Text = "Primary key";
        this.liPrimaryKey.TextSize = new System.Drawing.Size(96, 13);

        // liAdditionalFilter
        this.liAdditionalFilter.Control = this.txtAdditionalFilter;
        this.liAdditionalFilter.Location = new System.Drawing.Point(0, 96);
        this.liAdditionalFilter.Name = "liAdditionalFilter";
        this.liAdditionalFilter.Size = new System.Drawing.Size(596, 24);
        this.liAdditionalFilter.Text = "Additional filter";
        this.liAdditionalFilter.TextSize = new System.Drawing.Size(96, 13);

        // liDomainUsersGroup
        this.liDomainUsersGroup.Control = this.txtDomainUsersGroup;
        this.liDomainUsersGroup.Location = new System.Drawing.Point(0, 120);
        this.liDomainUsersGroup.Name = "liDomainUsersGroup";
        this.liDomainUsersGroup.Size = new System.Drawing.Size(596, 24);
        this.liDomainUsersGroup.Text = "Domain Users =>";
        this.liDomainUsersGroup.TextSize = new System.Drawing.Size(96, 13);

        // liDomainAdminsGroup
        this.liDomainAdminsGroup.Control = this.txtDomainAdminsGroup;
        this.liDomainAdminsGroup.Location = new System.Drawing.Point(0, 144);
        this.liDomainAdminsGroup.Name = "liDomainAdminsGroup";
        this.liDomainAdminsGroup.Size = new System.Drawing.Size(596, 24);
        this.liDomainAdminsGroup.Text = "Domain Admins =>";
        this.liDomainAdminsGroup.TextSize = new System.Drawing.Size(96, 13);

        // liOrgUnits
        this.liOrgUnits.Control = this.gcOrgUnits;
        this.liOrgUnits.Location = new System.Drawing.Point(0, 168);
        this.liOrgUnits.Name = "liOrgUnits";
        this.liOrgUnits.Size = new System.Drawing.Size(596, 156);
        this.liOrgUnits.Text = "Organizational units";
        this.liOrgUnits.TextLocation = DevExpress.Utils.Locations.Top;
        this.liOrgUnits.TextSize = new System.Drawing.Size(96, 13);

        // liGroupMappings
        this.liGroupMappings.Control = this.gcGroupMappings;
        this.liGroupMappings.Location = new System.Drawing.Point(0, 324);
        this.liGroupMappings.Name = "liGroupMappings";
        this.liGroupMappings.Size = new System.Drawing.Size(596, 148);
        this.liGroupMappings.Text = "Other group mappings";
        this.liGroupMappings.TextLocation = DevExpress.Utils.Locations.Top;
        this.liGroupMappings.TextSize = new System.Drawing.Size(96, 13);

        // LdapServerProfileControl
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.layoutControl1);
        this.Name = "LdapServerProfileControl";
        this.Size = new System.Drawing.Size(620, 520);

        ((System.ComponentModel.ISupportInitialize)(this.profileBindingSource)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
        this.layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtServer.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.leCredential.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cmbPrimaryKey.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtAdditionalFilter.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtDomainUsersGroup.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtDomainAdminsGroup.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gcOrgUnits)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gvOrgUnits)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gcGroupMappings)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gvGroupMappings)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liName)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liServer)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liCredential)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liPrimaryKey)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liAdditionalFilter)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liDomainUsersGroup)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liDomainAdminsGroup)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liOrgUnits)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.liGroupMappings)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion
}
