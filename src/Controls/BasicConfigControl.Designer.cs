namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    partial class BasicConfigControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicConfigControl));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject19 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject20 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions6 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject21 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject22 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject23 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject24 = new DevExpress.Utils.SerializableAppearanceObject();
            this.tmrRefreshStatus = new System.Windows.Forms.Timer(this.components);
            this.ilStatus = new System.Windows.Forms.ImageList(this.components);
            this.ilLicenseStatus = new System.Windows.Forms.ImageList(this.components);
            this.tmrRefreshLicStatus = new System.Windows.Forms.Timer(this.components);
            this.bgwLicStatus = new System.ComponentModel.BackgroundWorker();
            this.beConfigDir = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.seMaxMemory = new DevExpress.XtraEditors.SpinEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.miRestartServiceGroup = new DevExpress.XtraBars.BarButtonItem();
            this.seMinMemory = new DevExpress.XtraEditors.SpinEdit();
            this.beProcRunnerPath = new DevExpress.XtraEditors.ButtonEdit();
            this.beJVMPath = new DevExpress.XtraEditors.ButtonEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblCerDetails = new DevExpress.XtraEditors.LabelControl();
            this.cmdRefreshLicStatus = new DevExpress.XtraEditors.SimpleButton();
            this.picLicenseStatus = new System.Windows.Forms.PictureBox();
            this.lblLicenseStatus = new DevExpress.XtraEditors.LabelControl();
            this.serviceControllerControl1 = new ServiceControllerControl();
            this.beELOPath = new DevExpress.XtraEditors.ButtonEdit();
            this.beUdsPath = new DevExpress.XtraEditors.ButtonEdit();
            this.beHomeDirectory = new DevExpress.XtraEditors.ButtonEdit();
            this.cmbLogLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.beLibDir = new DevExpress.XtraEditors.ButtonEdit();
            this.beLogFile = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcgCoreServices = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLogFileDirectory = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.serverConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.beConfigDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxMemory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMinMemory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beProcRunnerPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beJVMPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLicenseStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beELOPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beUdsPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beHomeDirectory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLogLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLibDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLogFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCoreServices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLogFileDirectory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // tmrRefreshStatus
            // 
            this.tmrRefreshStatus.Interval = 600;
            this.tmrRefreshStatus.Tick += new System.EventHandler(this.tmrRefreshStatus_Tick);
            // 
            // ilStatus
            // 
            this.ilStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStatus.ImageStream")));
            this.ilStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.ilStatus.Images.SetKeyName(0, "pending");
            this.ilStatus.Images.SetKeyName(1, "started");
            this.ilStatus.Images.SetKeyName(2, "stopped");
            // 
            // ilLicenseStatus
            // 
            this.ilLicenseStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLicenseStatus.ImageStream")));
            this.ilLicenseStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.ilLicenseStatus.Images.SetKeyName(0, "lic_ok");
            this.ilLicenseStatus.Images.SetKeyName(1, "lic_error");
            this.ilLicenseStatus.Images.SetKeyName(2, "lic_validuntil");
            this.ilLicenseStatus.Images.SetKeyName(3, "lic_unknown");
            this.ilLicenseStatus.Images.SetKeyName(4, "lic_updating");
            // 
            // tmrRefreshLicStatus
            // 
            this.tmrRefreshLicStatus.Interval = 50;
            this.tmrRefreshLicStatus.Tick += new System.EventHandler(this.tmrRefreshLicStatus_Tick);
            // 
            // bgwLicStatus
            // 
            this.bgwLicStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLicStatus_DoWork);
            // 
            // beConfigDir
            // 
            this.beConfigDir.Location = new System.Drawing.Point(116, 64);
            this.beConfigDir.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.beConfigDir.Name = "beConfigDir";
            this.beConfigDir.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus)});
            this.beConfigDir.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.beConfigDir.Size = new System.Drawing.Size(501, 20);
            this.beConfigDir.StyleController = this.layoutControl1;
            this.beConfigDir.TabIndex = 14;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.seMaxMemory);
            this.layoutControl1.Controls.Add(this.seMinMemory);
            this.layoutControl1.Controls.Add(this.beProcRunnerPath);
            this.layoutControl1.Controls.Add(this.beJVMPath);
            this.layoutControl1.Controls.Add(this.panelControl1);
            this.layoutControl1.Controls.Add(this.serviceControllerControl1);
            this.layoutControl1.Controls.Add(this.beELOPath);
            this.layoutControl1.Controls.Add(this.beUdsPath);
            this.layoutControl1.Controls.Add(this.beHomeDirectory);
            this.layoutControl1.Controls.Add(this.beConfigDir);
            this.layoutControl1.Controls.Add(this.cmbLogLevel);
            this.layoutControl1.Controls.Add(this.beLibDir);
            this.layoutControl1.Controls.Add(this.beLogFile);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(636, 486);
            this.layoutControl1.TabIndex = 28;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // seMaxMemory
            // 
            this.seMaxMemory.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seMaxMemory.Location = new System.Drawing.Point(562, 240);
            this.seMaxMemory.MenuManager = this.barManager1;
            this.seMaxMemory.Name = "seMaxMemory";
            this.seMaxMemory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seMaxMemory.Size = new System.Drawing.Size(55, 20);
            this.seMaxMemory.StyleController = this.layoutControl1;
            this.seMaxMemory.TabIndex = 32;
            this.seMaxMemory.ValueChanged += new System.EventHandler(this.seMaxMemory_ValueChanged);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.miRestartServiceGroup});
            this.barManager1.MaxItemId = 1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(636, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 486);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(636, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 486);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(636, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 486);
            // 
            // miRestartServiceGroup
            // 
            this.miRestartServiceGroup.Caption = "Restart service group...";
            this.miRestartServiceGroup.Id = 0;
            this.miRestartServiceGroup.Name = "miRestartServiceGroup";
            this.miRestartServiceGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miRestartServiceGroup_ItemClick);
            // 
            // seMinMemory
            // 
            this.seMinMemory.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seMinMemory.Location = new System.Drawing.Point(498, 240);
            this.seMinMemory.MenuManager = this.barManager1;
            this.seMinMemory.Name = "seMinMemory";
            this.seMinMemory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seMinMemory.Size = new System.Drawing.Size(60, 20);
            this.seMinMemory.StyleController = this.layoutControl1;
            this.seMinMemory.TabIndex = 31;
            this.seMinMemory.ValueChanged += new System.EventHandler(this.seMinMemory_ValueChanged);
            // 
            // beProcRunnerPath
            // 
            this.beProcRunnerPath.Location = new System.Drawing.Point(116, 240);
            this.beProcRunnerPath.MenuManager = this.barManager1;
            this.beProcRunnerPath.Name = "beProcRunnerPath";
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            this.beProcRunnerPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Open proc runner settings", "settings", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.beProcRunnerPath.Properties.NullText = "[cannot find proc runner for service]";
            this.beProcRunnerPath.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.beProcRunnerPath.Size = new System.Drawing.Size(281, 24);
            this.beProcRunnerPath.StyleController = this.layoutControl1;
            this.beProcRunnerPath.TabIndex = 30;
            this.beProcRunnerPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beProcRunnerPath_ButtonClick);
            // 
            // beJVMPath
            // 
            this.beJVMPath.Location = new System.Drawing.Point(116, 212);
            this.beJVMPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.beJVMPath.Name = "beJVMPath";
            editorButtonImageOptions3.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions3.Image")));
            this.beJVMPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "Open target directory", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "Add additional certificate to certs", "certificate", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.beJVMPath.Properties.NullText = "[JVM not found]";
            this.beJVMPath.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.beJVMPath.Size = new System.Drawing.Size(501, 24);
            this.beJVMPath.StyleController = this.layoutControl1;
            this.beJVMPath.TabIndex = 29;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lblCerDetails);
            this.panelControl1.Controls.Add(this.cmdRefreshLicStatus);
            this.panelControl1.Controls.Add(this.picLicenseStatus);
            this.panelControl1.Controls.Add(this.lblLicenseStatus);
            this.panelControl1.Location = new System.Drawing.Point(15, 437);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(606, 34);
            this.panelControl1.TabIndex = 28;
            // 
            // lblCerDetails
            // 
            this.lblCerDetails.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCerDetails.Appearance.ForeColor = System.Drawing.Color.Navy;
            this.lblCerDetails.Appearance.Options.UseFont = true;
            this.lblCerDetails.Appearance.Options.UseForeColor = true;
            this.lblCerDetails.Location = new System.Drawing.Point(372, 10);
            this.lblCerDetails.Name = "lblCerDetails";
            this.lblCerDetails.Size = new System.Drawing.Size(44, 13);
            this.lblCerDetails.TabIndex = 15;
            this.lblCerDetails.Text = "Details...";
            this.lblCerDetails.Visible = false;
            this.lblCerDetails.Click += new System.EventHandler(this.lblCerDetails_Click);
            // 
            // cmdRefreshLicStatus
            // 
            this.cmdRefreshLicStatus.Location = new System.Drawing.Point(437, 5);
            this.cmdRefreshLicStatus.Name = "cmdRefreshLicStatus";
            this.cmdRefreshLicStatus.Size = new System.Drawing.Size(87, 24);
            this.cmdRefreshLicStatus.TabIndex = 0;
            this.cmdRefreshLicStatus.Text = "Refresh...";
            this.cmdRefreshLicStatus.Click += new System.EventHandler(this.cmdRefreshLicStatus_Click);
            // 
            // picLicenseStatus
            // 
            this.picLicenseStatus.Location = new System.Drawing.Point(17, 10);
            this.picLicenseStatus.Name = "picLicenseStatus";
            this.picLicenseStatus.Size = new System.Drawing.Size(16, 16);
            this.picLicenseStatus.TabIndex = 12;
            this.picLicenseStatus.TabStop = false;
            // 
            // lblLicenseStatus
            // 
            this.lblLicenseStatus.Location = new System.Drawing.Point(44, 12);
            this.lblLicenseStatus.Name = "lblLicenseStatus";
            this.lblLicenseStatus.Size = new System.Drawing.Size(39, 13);
            this.lblLicenseStatus.TabIndex = 13;
            this.lblLicenseStatus.Text = "Running";
            // 
            // serviceControllerControl1
            // 
            this.serviceControllerControl1.Location = new System.Drawing.Point(15, 309);
            this.serviceControllerControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.serviceControllerControl1.MinimumSize = new System.Drawing.Size(200, 26);
            this.serviceControllerControl1.Name = "serviceControllerControl1";
            this.serviceControllerControl1.Size = new System.Drawing.Size(606, 26);
            this.serviceControllerControl1.TabIndex = 27;
            // 
            // beELOPath
            // 
            this.beELOPath.Location = new System.Drawing.Point(116, 188);
            this.beELOPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.beELOPath.Name = "beELOPath";
            this.beELOPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beELOPath.Properties.NullText = "<ELO not installed>";
            this.beELOPath.Size = new System.Drawing.Size(501, 20);
            this.beELOPath.StyleController = this.layoutControl1;
            this.beELOPath.TabIndex = 26;
            this.beELOPath.TextChanged += new System.EventHandler(this.beELOPath_TextChanged);
            // 
            // beUdsPath
            // 
            this.beUdsPath.Location = new System.Drawing.Point(116, 164);
            this.beUdsPath.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.beUdsPath.Name = "beUdsPath";
            this.beUdsPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beUdsPath.Properties.NullText = "<UDS not installed>";
            this.beUdsPath.Size = new System.Drawing.Size(501, 20);
            this.beUdsPath.StyleController = this.layoutControl1;
            this.beUdsPath.TabIndex = 24;
            this.beUdsPath.TextChanged += new System.EventHandler(this.beUdsPath_TextChanged);
            // 
            // beHomeDirectory
            // 
            this.beHomeDirectory.Location = new System.Drawing.Point(116, 40);
            this.beHomeDirectory.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.beHomeDirectory.Name = "beHomeDirectory";
            this.beHomeDirectory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus)});
            this.beHomeDirectory.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.beHomeDirectory.Size = new System.Drawing.Size(501, 20);
            this.beHomeDirectory.StyleController = this.layoutControl1;
            this.beHomeDirectory.TabIndex = 16;
            // 
            // cmbLogLevel
            // 
            this.cmbLogLevel.Location = new System.Drawing.Point(116, 140);
            this.cmbLogLevel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbLogLevel.Name = "cmbLogLevel";
            this.cmbLogLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbLogLevel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbLogLevel.Size = new System.Drawing.Size(501, 20);
            this.cmbLogLevel.StyleController = this.layoutControl1;
            this.cmbLogLevel.TabIndex = 22;
            this.cmbLogLevel.EditValueChanged += new System.EventHandler(this.cmbLogLevel_EditValueChanged);
            this.cmbLogLevel.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cmbLogLevel_EditValueChanging);
            // 
            // beLibDir
            // 
            this.beLibDir.Location = new System.Drawing.Point(116, 88);
            this.beLibDir.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.beLibDir.Name = "beLibDir";
            this.beLibDir.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus)});
            this.beLibDir.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.beLibDir.Size = new System.Drawing.Size(501, 20);
            this.beLibDir.StyleController = this.layoutControl1;
            this.beLibDir.TabIndex = 18;
            // 
            // beLogFile
            // 
            this.beLogFile.Location = new System.Drawing.Point(116, 112);
            this.beLogFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.beLogFile.Name = "beLogFile";
            editorButtonImageOptions5.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions5.Image")));
            this.beLogFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus, "Open log file/dir in default editor", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "Open log file/dir in default editor", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Tail log file/open config file", -1, true, true, false, editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, serializableAppearanceObject18, serializableAppearanceObject19, serializableAppearanceObject20, "Tail log file/open config file", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "Define new log location", -1, true, true, false, editorButtonImageOptions6, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject21, serializableAppearanceObject22, serializableAppearanceObject23, serializableAppearanceObject24, "Define new log location", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.beLogFile.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.beLogFile.Size = new System.Drawing.Size(501, 24);
            this.beLogFile.StyleController = this.layoutControl1;
            this.beLogFile.TabIndex = 20;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.AllowHide = false;
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgCoreServices,
            this.layoutControlGroup3,
            this.layoutControlGroup2});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutControlGroup1.Size = new System.Drawing.Size(636, 486);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lcgCoreServices
            // 
            this.lcgCoreServices.ExpandButtonVisible = true;
            this.lcgCoreServices.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8});
            this.lcgCoreServices.Location = new System.Drawing.Point(0, 273);
            this.lcgCoreServices.Name = "lcgCoreServices";
            this.lcgCoreServices.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.lcgCoreServices.Size = new System.Drawing.Size(626, 128);
            this.lcgCoreServices.Text = "Core-Services";
            this.lcgCoreServices.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LayoutGroup_MouseUp);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.serviceControllerControl1;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(610, 91);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            this.layoutControlItem8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LayoutGroup_MouseUp);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.ExpandButtonVisible = true;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9});
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 401);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutControlGroup3.Size = new System.Drawing.Size(626, 75);
            this.layoutControlGroup3.Text = "License information";
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.panelControl1;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 38);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(5, 38);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(610, 38);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.ExpandButtonVisible = true;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlItem6,
            this.layoutControlItem5,
            this.lciLogFileDirectory,
            this.layoutControlItem3,
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.layoutControlItem10,
            this.layoutControlItem4,
            this.layoutControlItem11,
            this.layoutControlItem12});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(626, 273);
            this.layoutControlGroup2.Text = "Directories / Log settings";
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.beELOPath;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 148);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(602, 24);
            this.layoutControlItem7.Text = "ELO-Install-Path";
            this.layoutControlItem7.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.beUdsPath;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 124);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(602, 24);
            this.layoutControlItem6.Text = "UDS4-Install-Path";
            this.layoutControlItem6.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.cmbLogLevel;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 100);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(602, 24);
            this.layoutControlItem5.Text = "Log-Level";
            this.layoutControlItem5.TextSize = new System.Drawing.Size(85, 13);
            // 
            // lciLogFileDirectory
            // 
            this.lciLogFileDirectory.Control = this.beLogFile;
            this.lciLogFileDirectory.Location = new System.Drawing.Point(0, 72);
            this.lciLogFileDirectory.Name = "lciLogFileDirectory";
            this.lciLogFileDirectory.Size = new System.Drawing.Size(602, 28);
            this.lciLogFileDirectory.Text = "Log-File";
            this.lciLogFileDirectory.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.beLibDir;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(602, 24);
            this.layoutControlItem3.Text = "Lib-Directory";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.beConfigDir;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(602, 24);
            this.layoutControlItem2.Text = "Config-Directory";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.beHomeDirectory;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(602, 24);
            this.layoutControlItem1.Text = "Home-Directory";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.beJVMPath;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 172);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(602, 28);
            this.layoutControlItem10.Text = "JVM-Path";
            this.layoutControlItem10.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.beProcRunnerPath;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 200);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(382, 28);
            this.layoutControlItem4.Text = "Proc-Runner";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.seMinMemory;
            this.layoutControlItem11.Location = new System.Drawing.Point(382, 200);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(161, 28);
            this.layoutControlItem11.Text = "Min/Max Memory";
            this.layoutControlItem11.TextSize = new System.Drawing.Size(85, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.seMaxMemory;
            this.layoutControlItem12.Location = new System.Drawing.Point(543, 200);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(59, 28);
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // serverConfigBindingSource
            // 
            this.serverConfigBindingSource.DataSource = typeof(ServerConfig);
            this.serverConfigBindingSource.DataSourceChanged += new System.EventHandler(this.serverConfigBindingSource_DataSourceChanged);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.miRestartServiceGroup)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // BasicConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "BasicConfigControl";
            this.Size = new System.Drawing.Size(636, 486);
            ((System.ComponentModel.ISupportInitialize)(this.beConfigDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.seMaxMemory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMinMemory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beProcRunnerPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beJVMPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLicenseStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beELOPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beUdsPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beHomeDirectory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLogLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLibDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLogFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgCoreServices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLogFileDirectory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource serverConfigBindingSource;
        private System.Windows.Forms.Timer tmrRefreshStatus;
        private System.Windows.Forms.ImageList ilStatus;
        private DevExpress.XtraEditors.LabelControl lblLicenseStatus;
        private System.Windows.Forms.PictureBox picLicenseStatus;
        private System.Windows.Forms.ImageList ilLicenseStatus;
        private DevExpress.XtraEditors.SimpleButton cmdRefreshLicStatus;
        private System.Windows.Forms.Timer tmrRefreshLicStatus;
        private System.ComponentModel.BackgroundWorker bgwLicStatus;
        private DevExpress.XtraEditors.LabelControl lblCerDetails;
        private DevExpress.XtraEditors.ButtonEdit beConfigDir;
        private DevExpress.XtraEditors.ButtonEdit beHomeDirectory;
        private DevExpress.XtraEditors.ButtonEdit beLibDir;
        private DevExpress.XtraEditors.ButtonEdit beLogFile;
        private DevExpress.XtraEditors.ComboBoxEdit cmbLogLevel;
        private DevExpress.XtraEditors.ButtonEdit beUdsPath;
        private DevExpress.XtraEditors.ButtonEdit beELOPath;
        private ServiceControllerControl serviceControllerControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciLogFileDirectory;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlGroup lcgCoreServices;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem miRestartServiceGroup;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.ButtonEdit beJVMPath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.ButtonEdit beProcRunnerPath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SpinEdit seMinMemory;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.SpinEdit seMaxMemory;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
    }
}
