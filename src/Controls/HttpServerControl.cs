/*
 * Edits the HTTP server part of a ServerConfig with DevExpress editors. Every editor is bound
 * through one BindingSource, and setting DataSource points that source at the config's HttpServer
 * object, so edits flow back into it. Editors bound with OnPropertyChanged write back on each
 * change; the others use the default mode and write back on validation. The engine combo box is
 * filled from the HttpServerEngine enum, and its change handler enables the additional-connectors
 * group only for the Basic engine.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using System;
    using DevExpress.XtraEditors;

    public class HttpServerControl : TaggedUserControl, IDataSourceControl
    {
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtPassiveIP;
        private DevExpress.XtraEditors.LabelControl lblPassivePorts;
        private DevExpress.XtraEditors.LabelControl lblPort;
        private DevExpress.XtraEditors.TextEdit txtOutputDir;
        /// <summary>
        /// Designer sets its DataSource to the HttpServerSettings type so bindings resolve at
        /// design time; replacing it with an instance rebinds every editor at once.
        /// </summary>
        private System.Windows.Forms.BindingSource lPRPortSettingsBindingSource;
        private DevExpress.XtraEditors.TextEdit txtPort;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkActive;
        private DevExpress.XtraEditors.SimpleButton cmdBrowse;
        private DevExpress.XtraEditors.SimpleButton cmdOpenBrowser;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.ComboBoxEdit cbServerEngine;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtSSLPort;
        private DevExpress.XtraEditors.GroupControl gcAddConnectors;
        private DevExpress.XtraEditors.CheckEdit chkSSLEnabled;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.ButtonEdit beKeystoreFile;
        private DevExpress.XtraEditors.TextEdit txtKeyStorePass;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private DevExpress.XtraEditors.ButtonEdit beTrustStoreFile;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraEditors.TextEdit textEdit5;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.CheckEdit chkProxyPortEnabled;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.SimpleButton cmdBrowseWebApps;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.TextEdit txtWebAppsDir;
        private DevExpress.XtraTab.XtraTabControl tcMain;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraEditors.CheckEdit checkEdit4;
        private DevExpress.XtraEditors.CheckEdit checkEdit3;
        private DevExpress.XtraEditors.CheckEdit checkEdit2;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.CheckEdit chkHttpConnectorActive;

        /// <summary>
        /// Holds the whole object passed to DataSource, not just its HttpServer part, and the
        /// getter returns it as given.
        /// </summary>
        private object m_dataSource = null;

        private System.ComponentModel.IContainer components = null;

        public HttpServerControl()
        {
            this.InitializeComponent();

            this.Caption = "Http server";
            this.Description = this.Caption;
            this.Text = this.Caption;

            // Items are the boxed enum values, so the combo's EditValue holds an HttpServerEngine,
            // which the cast in the change handler relies on.
            this.cbServerEngine.Properties.Items.AddRange(Enum.GetValues(typeof(HttpServerEngine)));

            // The group starts disabled in the designer and is switched on only here, for example
            // when binding loads a Basic engine value into the combo box.
            this.cbServerEngine.EditValueChanged += this.CbServerEngine_EditValueChanged;
        }

        private void CbServerEngine_EditValueChanged(object sender, EventArgs e)
        {
            // If EditValue is null or not an HttpServerEngine, the cast throws, the exception is
            // dropped and the enum's zero value is used, so the group is enabled only if that
            // value is Basic.
            HttpServerEngine engine = default(HttpServerEngine);
            try
            {
                engine = (HttpServerEngine)this.cbServerEngine.EditValue;
            }
            catch (Exception)
            {
            }

            this.gcAddConnectors.Enabled = engine == HttpServerEngine.Basic;
        }

        public object DataSource
        {
            get
            {
                return this.m_dataSource;
            }

            set
            {
                this.m_dataSource = value;

                // A null value keeps the previous settings bound; a non-null value must be a
                // ServerConfig or the cast throws InvalidCastException.
                if (value != null)
                    this.lPRPortSettingsBindingSource.DataSource = ((ServerConfig)value).HttpServer;
            }
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog())
            {
                // The current text preselects the folder; the text box changes only when the
                // dialog returns OK.
                fbd.SelectedPath = this.txtOutputDir.Text;
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtOutputDir.Text = fbd.SelectedPath;
                }
            }
        }

        private void cmdOpenBrowser_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(string.Format("http://{0}:{1}/start", System.Environment.MachineName, this.txtPort.Text)) { UseShellExecute = true });
            }
            catch (Exception)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Error opening browser!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        private void cmdBrowseWebApps_Click(object sender, EventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Same pattern as cmdBrowse_Click; the text box is bound with OnPropertyChanged,
                // so a chosen folder reaches the settings at once.
                fbd.SelectedPath = this.txtWebAppsDir.Text;
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtWebAppsDir.Text = fbd.SelectedPath;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the binding source, so disposing it releases the
            // binding source as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each BeginInit and SuspendLayout here is matched by EndInit and ResumeLayout at the end,
        /// so properties and bindings are applied together before layout runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtPassiveIP = new DevExpress.XtraEditors.TextEdit();
            this.lblPassivePorts = new DevExpress.XtraEditors.LabelControl();
            this.lblPort = new DevExpress.XtraEditors.LabelControl();
            this.txtOutputDir = new DevExpress.XtraEditors.TextEdit();
            this.lPRPortSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtPort = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkActive = new DevExpress.XtraEditors.CheckEdit();
            this.cmdBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.cmdOpenBrowser = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.cbServerEngine = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtSSLPort = new DevExpress.XtraEditors.TextEdit();
            this.gcAddConnectors = new DevExpress.XtraEditors.GroupControl();
            this.chkProxyPortEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.textEdit5 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit3 = new DevExpress.XtraEditors.TextEdit();
            this.beTrustStoreFile = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.txtKeyStorePass = new DevExpress.XtraEditors.TextEdit();
            this.beKeystoreFile = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.chkSSLEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.cmdBrowseWebApps = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.txtWebAppsDir = new DevExpress.XtraEditors.TextEdit();
            this.tcMain = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.chkHttpConnectorActive = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassiveIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutputDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lPRPortSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServerEngine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSSLPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcAddConnectors)).BeginInit();
            this.gcAddConnectors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkProxyPortEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beTrustStoreFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeyStorePass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beKeystoreFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSSLEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWebAppsDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).BeginInit();
            this.tcMain.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHttpConnectorActive.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(16, 10);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(31, 13);
            this.labelControl2.TabIndex = 8;
            this.labelControl2.Text = "Modus";
            // 
            // txtPassiveIP
            // 
            this.txtPassiveIP.EditValue = "Http";
            this.txtPassiveIP.Location = new System.Drawing.Point(81, 7);
            this.txtPassiveIP.Name = "txtPassiveIP";
            this.txtPassiveIP.Properties.ReadOnly = true;
            this.txtPassiveIP.Size = new System.Drawing.Size(145, 20);
            this.txtPassiveIP.TabIndex = 9;
            // 
            // lblPassivePorts
            // 
            this.lblPassivePorts.Location = new System.Drawing.Point(16, 84);
            this.lblPassivePorts.Name = "lblPassivePorts";
            this.lblPassivePorts.Size = new System.Drawing.Size(55, 13);
            this.lblPassivePorts.TabIndex = 10;
            this.lblPassivePorts.Text = "Server root";
            // 
            // lblPort
            // 
            this.lblPort.Location = new System.Drawing.Point(16, 33);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(49, 13);
            this.lblPort.TabIndex = 6;
            this.lblPort.Text = "HTTP-Port";
            // 
            // txtOutputDir
            // 
            this.txtOutputDir.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "ServerPort", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtOutputDir.Location = new System.Drawing.Point(81, 82);
            this.txtOutputDir.Name = "txtOutputDir";
            this.txtOutputDir.Size = new System.Drawing.Size(312, 20);
            this.txtOutputDir.TabIndex = 11;
            // 
            // lPRPortSettingsBindingSource
            // 
            this.lPRPortSettingsBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.HttpServerSettings);
            // 
            // txtPort
            // 
            this.txtPort.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "Port", true));
            this.txtPort.Location = new System.Drawing.Point(81, 30);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(145, 20);
            this.txtPort.TabIndex = 7;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(81, 56);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(238, 13);
            this.labelControl1.TabIndex = 12;
            this.labelControl1.Text = "If not specified default port is used (Raw = 8040)";
            // 
            // chkActive
            // 
            this.chkActive.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "Enabled", true));
            this.chkActive.Location = new System.Drawing.Point(481, 161);
            this.chkActive.Name = "chkActive";
            this.chkActive.Properties.Caption = "Http server active";
            this.chkActive.Size = new System.Drawing.Size(121, 20);
            this.chkActive.TabIndex = 13;
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Location = new System.Drawing.Point(399, 82);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(33, 20);
            this.cmdBrowse.TabIndex = 14;
            this.cmdBrowse.Text = "...";
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // cmdOpenBrowser
            // 
            this.cmdOpenBrowser.Location = new System.Drawing.Point(466, 10);
            this.cmdOpenBrowser.Name = "cmdOpenBrowser";
            this.cmdOpenBrowser.Size = new System.Drawing.Size(113, 25);
            this.cmdOpenBrowser.TabIndex = 15;
            this.cmdOpenBrowser.Text = "Open browser...";
            this.cmdOpenBrowser.Click += new System.EventHandler(this.cmdOpenBrowser_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(16, 107);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 16;
            this.labelControl3.Text = "Username";
            // 
            // textEdit1
            // 
            this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "UserName", true));
            this.textEdit1.Location = new System.Drawing.Point(81, 104);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(145, 20);
            this.textEdit1.TabIndex = 17;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(16, 129);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(46, 13);
            this.labelControl4.TabIndex = 18;
            this.labelControl4.Text = "Password";
            // 
            // textEdit2
            // 
            this.textEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "Password", true));
            this.textEdit2.Location = new System.Drawing.Point(81, 126);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Properties.PasswordChar = '*';
            this.textEdit2.Size = new System.Drawing.Size(145, 20);
            this.textEdit2.TabIndex = 19;
            // 
            // cbServerEngine
            // 
            this.cbServerEngine.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "ServerEngine", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbServerEngine.Location = new System.Drawing.Point(81, 201);
            this.cbServerEngine.Name = "cbServerEngine";
            this.cbServerEngine.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
            this.cbServerEngine.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbServerEngine.Size = new System.Drawing.Size(145, 20);
            this.cbServerEngine.TabIndex = 20;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(16, 204);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(32, 13);
            this.labelControl5.TabIndex = 21;
            this.labelControl5.Text = "Engine";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(81, 227);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(320, 13);
            this.labelControl6.TabIndex = 22;
            this.labelControl6.Text = "When using tomcat, make sure JDK version is equal or higher to 11";
            // 
            // txtSSLPort
            // 
            this.txtSSLPort.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "SSLPort", true));
            this.txtSSLPort.Location = new System.Drawing.Point(65, 37);
            this.txtSSLPort.Name = "txtSSLPort";
            this.txtSSLPort.Size = new System.Drawing.Size(145, 20);
            this.txtSSLPort.TabIndex = 23;
            // 
            // gcAddConnectors
            // 
            this.gcAddConnectors.Controls.Add(this.chkProxyPortEnabled);
            this.gcAddConnectors.Controls.Add(this.textEdit5);
            this.gcAddConnectors.Controls.Add(this.labelControl12);
            this.gcAddConnectors.Controls.Add(this.labelControl11);
            this.gcAddConnectors.Controls.Add(this.textEdit4);
            this.gcAddConnectors.Controls.Add(this.textEdit3);
            this.gcAddConnectors.Controls.Add(this.beTrustStoreFile);
            this.gcAddConnectors.Controls.Add(this.labelControl10);
            this.gcAddConnectors.Controls.Add(this.labelControl9);
            this.gcAddConnectors.Controls.Add(this.txtKeyStorePass);
            this.gcAddConnectors.Controls.Add(this.beKeystoreFile);
            this.gcAddConnectors.Controls.Add(this.labelControl8);
            this.gcAddConnectors.Controls.Add(this.chkSSLEnabled);
            this.gcAddConnectors.Controls.Add(this.labelControl7);
            this.gcAddConnectors.Controls.Add(this.txtSSLPort);
            this.gcAddConnectors.Enabled = false;
            this.gcAddConnectors.Location = new System.Drawing.Point(15, 13);
            this.gcAddConnectors.Name = "gcAddConnectors";
            this.gcAddConnectors.Size = new System.Drawing.Size(586, 196);
            this.gcAddConnectors.TabIndex = 25;
            this.gcAddConnectors.Text = "Additional connectors";
            // 
            // chkProxyPortEnabled
            // 
            this.chkProxyPortEnabled.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "ProxyConnectorEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkProxyPortEnabled.Location = new System.Drawing.Point(229, 129);
            this.chkProxyPortEnabled.Name = "chkProxyPortEnabled";
            this.chkProxyPortEnabled.Properties.Caption = "Proxy port enabled";
            this.chkProxyPortEnabled.Size = new System.Drawing.Size(148, 20);
            this.chkProxyPortEnabled.TabIndex = 37;
            // 
            // textEdit5
            // 
            this.textEdit5.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "ProxyName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit5.Location = new System.Drawing.Point(102, 157);
            this.textEdit5.Name = "textEdit5";
            this.textEdit5.Size = new System.Drawing.Size(306, 20);
            this.textEdit5.TabIndex = 36;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(24, 160);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(59, 13);
            this.labelControl12.TabIndex = 35;
            this.labelControl12.Text = "Proxy-Name";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(10, 132);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(52, 13);
            this.labelControl11.TabIndex = 34;
            this.labelControl11.Text = "Proxy-Port";
            // 
            // textEdit4
            // 
            this.textEdit4.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "ProxyPort", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit4.Location = new System.Drawing.Point(65, 129);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Size = new System.Drawing.Size(145, 20);
            this.textEdit4.TabIndex = 33;
            // 
            // textEdit3
            // 
            this.textEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "TrustStorePassword", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textEdit3.Location = new System.Drawing.Point(414, 95);
            this.textEdit3.Name = "textEdit3";
            this.textEdit3.Properties.NullValuePrompt = "[Default password is changeit]";
            this.textEdit3.Properties.PasswordChar = '*';
            this.textEdit3.Size = new System.Drawing.Size(145, 20);
            this.textEdit3.TabIndex = 32;
            // 
            // beTrustStoreFile
            // 
            this.beTrustStoreFile.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "TrustStoreFile", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.beTrustStoreFile.Location = new System.Drawing.Point(102, 95);
            this.beTrustStoreFile.Name = "beTrustStoreFile";
            this.beTrustStoreFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beTrustStoreFile.Properties.NullValuePrompt = "[if empty, most recent PFX/JKS files are taken from config]";
            this.beTrustStoreFile.Size = new System.Drawing.Size(306, 20);
            this.beTrustStoreFile.TabIndex = 31;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(24, 98);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(70, 13);
            this.labelControl10.TabIndex = 30;
            this.labelControl10.Text = "Truststore-File";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(464, 50);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(51, 13);
            this.labelControl9.TabIndex = 29;
            this.labelControl9.Text = "Passwords";
            // 
            // txtKeyStorePass
            // 
            this.txtKeyStorePass.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "KeyStorePassword", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtKeyStorePass.Location = new System.Drawing.Point(414, 69);
            this.txtKeyStorePass.Name = "txtKeyStorePass";
            this.txtKeyStorePass.Properties.NullValuePrompt = "[Default password is changeit]";
            this.txtKeyStorePass.Properties.PasswordChar = '*';
            this.txtKeyStorePass.Size = new System.Drawing.Size(145, 20);
            this.txtKeyStorePass.TabIndex = 28;
            // 
            // beKeystoreFile
            // 
            this.beKeystoreFile.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "KeyStoreFile", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.beKeystoreFile.Location = new System.Drawing.Point(102, 69);
            this.beKeystoreFile.Name = "beKeystoreFile";
            this.beKeystoreFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beKeystoreFile.Properties.NullValuePrompt = "[if empty, most recent PFX/JKS files are taken from config]";
            this.beKeystoreFile.Size = new System.Drawing.Size(306, 20);
            this.beKeystoreFile.TabIndex = 27;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(24, 72);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(63, 13);
            this.labelControl8.TabIndex = 26;
            this.labelControl8.Text = "Keystore-File";
            // 
            // chkSSLEnabled
            // 
            this.chkSSLEnabled.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "SSLConnectorEnabled", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chkSSLEnabled.Location = new System.Drawing.Point(229, 37);
            this.chkSSLEnabled.Name = "chkSSLEnabled";
            this.chkSSLEnabled.Properties.Caption = "SSL-Connector enabled";
            this.chkSSLEnabled.Size = new System.Drawing.Size(148, 20);
            this.chkSSLEnabled.TabIndex = 25;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(10, 40);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(41, 13);
            this.labelControl7.TabIndex = 24;
            this.labelControl7.Text = "SSL-Port";
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(232, 129);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(361, 13);
            this.labelControl13.TabIndex = 26;
            this.labelControl13.Text = "For granular users with roles like in Tomcat see roles/users in security menu";
            // 
            // cmdBrowseWebApps
            // 
            this.cmdBrowseWebApps.Location = new System.Drawing.Point(399, 161);
            this.cmdBrowseWebApps.Name = "cmdBrowseWebApps";
            this.cmdBrowseWebApps.Size = new System.Drawing.Size(33, 20);
            this.cmdBrowseWebApps.TabIndex = 29;
            this.cmdBrowseWebApps.Text = "...";
            this.cmdBrowseWebApps.Click += new System.EventHandler(this.cmdBrowseWebApps_Click);
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(16, 163);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(61, 13);
            this.labelControl14.TabIndex = 27;
            this.labelControl14.Text = "Webapps Dir";
            // 
            // txtWebAppsDir
            // 
            this.txtWebAppsDir.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "WebAppsDir", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtWebAppsDir.Location = new System.Drawing.Point(81, 161);
            this.txtWebAppsDir.Name = "txtWebAppsDir";
            this.txtWebAppsDir.Size = new System.Drawing.Size(312, 20);
            this.txtWebAppsDir.TabIndex = 28;
            // 
            // tcMain
            // 
            this.tcMain.Location = new System.Drawing.Point(16, 267);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedTabPage = this.xtraTabPage1;
            this.tcMain.Size = new System.Drawing.Size(618, 253);
            this.tcMain.TabIndex = 30;
            this.tcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.gcAddConnectors);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(616, 228);
            this.xtraTabPage1.Text = "Connectors";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.checkEdit4);
            this.xtraTabPage2.Controls.Add(this.checkEdit3);
            this.xtraTabPage2.Controls.Add(this.checkEdit2);
            this.xtraTabPage2.Controls.Add(this.checkEdit1);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(616, 228);
            this.xtraTabPage2.Text = "Interfaces";
            // 
            // checkEdit4
            // 
            this.checkEdit4.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "EnableSoapRestService", true));
            this.checkEdit4.Location = new System.Drawing.Point(23, 103);
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Caption = "Enable SOAP/REST Service (Aka SimpleSoap4 ELO)";
            this.checkEdit4.Size = new System.Drawing.Size(361, 20);
            this.checkEdit4.TabIndex = 17;
            // 
            // checkEdit3
            // 
            this.checkEdit3.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "EnableSapIdxConnector", true));
            this.checkEdit3.Location = new System.Drawing.Point(23, 77);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Caption = "Enable SAP IdxConnector";
            this.checkEdit3.Size = new System.Drawing.Size(361, 20);
            this.checkEdit3.TabIndex = 16;
            // 
            // checkEdit2
            // 
            this.checkEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "EnableSimpleDateGateway", true));
            this.checkEdit2.Location = new System.Drawing.Point(23, 51);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "Enable data gateway (Servlet to serve data connections)";
            this.checkEdit2.Size = new System.Drawing.Size(361, 20);
            this.checkEdit2.TabIndex = 15;
            // 
            // checkEdit1
            // 
            this.checkEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "EnableTransferDirectories", true));
            this.checkEdit1.Location = new System.Drawing.Point(23, 25);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "Enable transfer directories (Directories for uploading files to import dirs)";
            this.checkEdit1.Size = new System.Drawing.Size(417, 20);
            this.checkEdit1.TabIndex = 14;
            // 
            // chkHttpConnectorActive
            // 
            this.chkHttpConnectorActive.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.lPRPortSettingsBindingSource, "HTTPConnectorEnabled", true));
            this.chkHttpConnectorActive.Location = new System.Drawing.Point(481, 187);
            this.chkHttpConnectorActive.Name = "chkHttpConnectorActive";
            this.chkHttpConnectorActive.Properties.Caption = "HTTP Connector active";
            this.chkHttpConnectorActive.Size = new System.Drawing.Size(153, 20);
            this.chkHttpConnectorActive.TabIndex = 31;
            // 
            // HttpServerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkHttpConnectorActive);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.cmdBrowseWebApps);
            this.Controls.Add(this.labelControl14);
            this.Controls.Add(this.txtWebAppsDir);
            this.Controls.Add(this.labelControl13);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.cbServerEngine);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.textEdit2);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.textEdit1);
            this.Controls.Add(this.cmdOpenBrowser);
            this.Controls.Add(this.cmdBrowse);
            this.Controls.Add(this.chkActive);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtPassiveIP);
            this.Controls.Add(this.lblPassivePorts);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.txtOutputDir);
            this.Controls.Add(this.txtPort);
            this.Name = "HttpServerControl";
            this.Size = new System.Drawing.Size(660, 536);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassiveIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOutputDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lPRPortSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServerEngine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSSLPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcAddConnectors)).EndInit();
            this.gcAddConnectors.ResumeLayout(false);
            this.gcAddConnectors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkProxyPortEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beTrustStoreFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKeyStorePass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beKeystoreFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSSLEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWebAppsDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tcMain)).EndInit();
            this.tcMain.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHttpConnectorActive.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
