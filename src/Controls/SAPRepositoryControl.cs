/*
 * Edits one repository record through data-bound editors on two tabs: a general settings page and
 * a card grid of actions. Assigning DataSource points the main binding source at the record and,
 * when it is an SAPRepository, points the action binding source at its Actions list. The first
 * bottom button either posts the record's serialized SAPIdxConnectorConfig to an upload URL or
 * writes it as an XML file into the export directory, depending on whether that directory field is
 * empty, and its caption switches with that field. The second button opens a modal request dialog
 * for the same record, but only after the connector URL and HTTP credentials are filled in.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using Belveza.Forms.Attributes;
using Belveza.Ftp4Elo.Configuration.IdxConnector;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Belveza.Forms;


namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Implements IDataSourceControl through DataSource and IBackgroundTaskControl through the two
    /// background-task events raised around the connection attempt in getIxWrapper.
    /// </summary>
    public class SAPRepositoryControl : TaggedUserControl, IDataSourceControl, IBackgroundTaskControl
    {
        /// <summary>
        /// Connection returned by IXConnectionManager, kept for later calls once a lookup has
        /// returned without throwing.
        /// </summary>
        private ELOIXWrapper m_ixWrapper = null;
        /// <summary>
        /// Set only when the lookup returns without throwing; while it is false and the wrapper is
        /// null, getIxWrapper tries again on each call.
        /// </summary>
        private bool m_ixQueried = false;
        private string m_maskName = string.Empty;

        #region construction

        public SAPRepositoryControl()
        {
            InitializeComponent();

            // The control cannot be shrunk below its designer size of 592 by 414.
            this.MinimumSize = this.Size;

            Caption = "Edit repository";
            Description = "SAP-Repository details";

            // The lookup shows each language's Caption but writes its Name into the bound Language
            // property; an empty value shows the null text for the server default.
            leLanguage.Properties.DisplayMember = "Caption";
            leLanguage.Properties.ValueMember = "Name";
            leLanguage.Properties.DataSource = Tools.GetLanguageNames();
        }

        #endregion

        #region methods

        public event BackgroundTaskHandler BackgroundTaskStarted;
        public event EventHandler BackgroundTaskFinished;

        /// <summary>
        /// Builds an index server configuration from the host, user and password text boxes and
        /// asks IXConnectionManager for a connection. The Started and Finished events bracket the
        /// attempt. Finished is raised even when the lookup throws, in which case the exception is
        /// swallowed and null is returned. After a successful lookup, later calls return the cached
        /// wrapper without raising either event.
        /// </summary>
        private ELOIXWrapper getIxWrapper()
        {
            ELOIXWrapper rc = m_ixWrapper;

            if (!m_ixQueried && rc == null)
            {
                try
                {
                    if (BackgroundTaskStarted != null)
                        BackgroundTaskStarted(this, "Establishing ELOIX connection...");

                    Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration.ELOIXConfig config = new Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration.ELOIXConfig();
                    // txtIndexServer is bound to the repository's Host property, so the index
                    // server URL comes from the same field that the Host check in
                    // cmdTestConnection_Click validates.
                    config.IndexServerURL = txtIndexServer.Text;
                    config.UserName = txtUserName.Text;
                    config.Password = txtPassword.Text;

                    rc = IXConnectionManager.GetByIXConfig(config);
                    m_ixWrapper = rc;
                    m_ixQueried = true;
                }
                catch (Exception)
                {

                }

                if (BackgroundTaskFinished != null)
                    BackgroundTaskFinished(this, new EventArgs());
            }

            return rc;
        }

        /// <summary>
        /// Any object can be assigned, but only an SAPRepository also feeds the action grid;
        /// anything else clears it.
        /// </summary>
        public object DataSource
        {
            get
            {
                return repositoryBindingSource.DataSource;
            }
            set
            {
                repositoryBindingSource.DataSource = value;

                if (value is SAPRepository)
                {
                    SAPRepository rep = ((SAPRepository)value);
                    sAPRepositoryActionBindingSource.DataSource = rep.Actions; 
                } 
                else
                {
                    sAPRepositoryActionBindingSource.DataSource = null;
                }

               // Turns adding action cards back on with every assignment, the same setting the
               // designer applies.
               cardView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Uploads or exports the repository settings, chosen by whether the export directory field
        /// is empty. Every failure, including a DataSource that is not an SAPRepository, lands in
        /// the single catch block and is shown in a message box.
        /// </summary>
        private void cmdTestConnection_Click(object sender, EventArgs e)
        {
            String errorMsg = null;

            try
            {
                SAPRepository srRep = (SAPRepository)DataSource; 
                SAPIdxConnectorConfig sapConfig = SAPIdxConnectorConfig.FromRepository(srRep); 

                // do we have config dir? -> just export
                if (string.IsNullOrEmpty(beConfigDir.Text))
                {
                    // connect
                    errorMsg = "Error while connecting with IndexServer:";

                    // Makes the endpoint end in a slash so the upload path can be appended; for
                    // example, an EndPointURL ending in /ix with alias PRD gives
                    // .../ix/upload?sap_index=PRD.
                    string url = srRep.EndPointURL;
                    if (!url.EndsWith("/"))
                        url += "/";

                    // check config
                    if (string.IsNullOrEmpty(srRep.AliasName))
                        throw new Exception("Alias name of SAP repository is empty");

                    if (string.IsNullOrEmpty(srRep.Host))
                        throw new Exception("Host name of SAP repository is empty");

                    // Each missing field stops the method before any network call, and its message
                    // follows the connection prefix in the error box.
                    if (string.IsNullOrEmpty(srRep.UserName) ||
                        string.IsNullOrEmpty(srRep.Password))
                        throw new Exception("User/password of SAP repository is empty");

                    if (string.IsNullOrEmpty(srRep.SystemID) ||
                        string.IsNullOrEmpty(srRep.Client))
                        throw new Exception("SystemID/client of SAP repository is empty");
 
                    // config dir empty -> upload settings 
                    url += "upload?sap_index=" + srRep.AliasName;

                    // serialize config into memory stream
                    using (MemoryStream confStream = new MemoryStream())
                    {
                        using (WebClient wc = new WebClient())
                        {
                            // The config is written to the stream before upload; ToArray copies
                            // the whole buffer regardless of stream position, so no rewind is
                            // needed.
                            sapConfig.Save(confStream);

                            // UploadData sends the bytes as a POST. An HTTP error status raises a
                            // WebException that reaches the catch block, so the success box
                            // appears only after the server accepted the upload.
                            byte[] rc = wc.UploadData(url, confStream.ToArray());

                            MessageBox.Show("Upload/test successful!", "SUCCESS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                         }
                    }
                }
                else
                { 
                    // The file is named after the alias: alias PRD gives rep-PRD.xml inside the
                    // export directory.
                    string configFileName = "rep-" + srRep.AliasName + ".xml";
                    string configPath = Path.Combine(beConfigDir.Text, configFileName);

                    // if config existing -> make backup in config dir
                    if (File.Exists(configPath))
                    {
                        // Backups go to a Backup subfolder with a second-resolution timestamp
                        // prefix, such as Backup\<yyyyMMddHHmmss>.rep-PRD.xml; File.Copy is
                        // allowed to overwrite when two exports fall in the same second.
                        string backupPath = "Backup\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + configFileName;
                        backupPath = Path.Combine(beConfigDir.Text, backupPath);

                        // ensure backup dir 
                        if (!Directory.Exists(Path.GetDirectoryName(backupPath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(backupPath));
                        }

                        // backup
                        File.Copy(configPath, backupPath, true);
                    } 

                    // export configuration
                    sapConfig.Save(configPath);

                    MessageBox.Show("Configuration update successful! Reload servlet(s)!", "SUCCESS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex2)
            {
                // errorMsg is still null for the whole export branch and for failures before the
                // upload branch sets it, so the box then starts with two blank lines before the
                // exception text.
                string msg = errorMsg + "\r\n\r\n{0}";
                msg = string.Format(msg, ex2.Message);

                MessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Keeps the first button's caption in line with the branch cmdTestConnection_Click will
        /// take for the current export directory value.
        /// </summary>
        private void refreshButtonText()
        {
            if (string.IsNullOrEmpty(beConfigDir.Text))
            {
                cmdTestConnection.Text = "Upload settings/Test connection...";
            }
            else
            {
                cmdTestConnection.Text = "Export config to config dir...";
            }
        }

        /// <summary>
        /// Opens the folder picker at the current directory if one is set. On OK, setting EditValue
        /// updates the bound ExportConfigDir and, through EditValueChanged, the button caption.
        /// </summary>
        private void beConfigDir_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(beConfigDir.Text))
                {
                    fbd.SelectedPath = beConfigDir.Text;
                }

                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    beConfigDir.EditValue = fbd.SelectedPath;
                }
            }
        }

        private void beConfigDir_EditValueChanged(object sender, EventArgs e)
        {
            refreshButtonText();
        }

        /// <summary>
        /// All three connector fields must be non-empty before the request control is created;
        /// otherwise a warning is shown and no dialog opens.
        /// </summary>
        private void cmdCallBAPI_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtIndexConnectorURL.Text) || 
                string.IsNullOrEmpty(txtHttpUserName.Text) || 
                string.IsNullOrEmpty(txtHttpPassword.Text))
            {
                XtraMessageBox.Show("URL/HTTP Username/HTTP password is missing", "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            // The request control works on the same repository object the editors are bound to,
            // and both it and the dialog are disposed when the dialog closes.
            using (SAPIdxConnectorRequestControl ctrl = new SAPIdxConnectorRequestControl((SAPRepository)DataSource))
            {
                using (ModalDialog md = new ModalDialog())
                {
                    md.MainControl = ctrl;
                    md.Text = "Call BAPI";
                    md.TextGroupControl = md.Text;

                    md.Width = base.Width;
                    // The dialog takes this control's width and 80 percent of its height,
                    // truncated: a height of 414 gives 331.
                    md.Height = (int)(base.Height * 0.8);

                    md.ShowDialog();
                }
            }
        }

        #endregion

        #region designer

        private System.ComponentModel.IContainer components = null;

        private LabelControl lblPassivePorts;
        private LabelControl lblHost;
        private TextEdit txtUserName;
        private TextEdit txtIndexServer;
        private LabelControl lblPassword;
        private TextEdit txtPassword;
        /// <summary>
        /// Every editor on the Common tab binds its EditValue to a property of the repository held
        /// by this source.
        /// </summary>
        private BindingSource repositoryBindingSource;
        private SimpleButton cmdTestConnection;
        private TextEdit txtAliasName;
        private LabelControl labelControl3;
        private CheckEdit chkEnabled;
        private LabelControl labelControl4;
        private LookUpEdit leLanguage;
        private TextEdit txtClient;
        private LabelControl labelControl2;
        private TextEdit txtSystemID;
        private LabelControl labelControl1;
        private TextEdit txtRepository;
        private LabelControl labelControl5;
        private TextEdit txtMinConnections;
        private LabelControl labelControl6;
        private TextEdit txtMaxConnections;
        private LabelControl labelControl7;
        private TextEdit txtIndexConnectorURL;
        private TextEdit txtHttpPassword;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private TextEdit txtHttpUserName;
        private DevExpress.XtraGrid.GridControl gcActions;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        /// <summary>
        /// Feeds the action card grid from the repository's Actions list.
        /// </summary>
        private BindingSource sAPRepositoryActionBindingSource;
        private CardView cardView1;
        private GridColumn colRFCName;
        private GridColumn colSearchFolderId;
        private GridColumn colSearchKey;
        private GridColumn colSearchMaskName;
        private GridColumn colSearchMax;
        private GridColumn colSearchRegisteredFunction;
        private PanelControl panelControl1;
        /// <summary>
        /// Bound to ExportConfigDir; its text decides between upload and file export.
        /// </summary>
        private ButtonEdit beConfigDir;
        private LabelControl labelControl10;
        private GridColumn colType;
        private ButtonEdit beSimulationDir;
        private LabelControl labelControl11;
        private SimpleButton cmdCallBAPI;
        private LabelControl labelControl12;
        private TextEdit txtSAPRepositories;

        /// <summary>
        /// Releases the designer container, which owns both binding sources, before the base
        /// control disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two-tab layout, binds each editor to the repository binding source and wires
        /// the button and directory events. Bindings created with OnPropertyChanged write back on
        /// every change, while the others use the default validation-time update. The Actions tab
        /// starts disabled, and the directory labels are hidden while their editors sit beyond the
        /// page's 355-pixel height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.repositoryBindingSource = new BindingSource(this.components);
            this.txtMaxConnections = new TextEdit();
            this.txtMinConnections = new TextEdit();
            this.labelControl6 = new LabelControl();
            this.txtRepository = new TextEdit();
            this.labelControl5 = new LabelControl();
            this.txtSystemID = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.txtClient = new TextEdit();
            this.labelControl2 = new LabelControl();
            this.leLanguage = new LookUpEdit();
            this.labelControl4 = new LabelControl();
            this.chkEnabled = new CheckEdit();
            this.txtAliasName = new TextEdit();
            this.labelControl3 = new LabelControl();
            this.cmdTestConnection = new SimpleButton();
            this.txtPassword = new TextEdit();
            this.lblPassword = new LabelControl();
            this.lblPassivePorts = new LabelControl();
            this.lblHost = new LabelControl();
            this.txtUserName = new TextEdit();
            this.txtIndexServer = new TextEdit();
            this.labelControl7 = new LabelControl();
            this.txtIndexConnectorURL = new TextEdit();
            this.txtHttpPassword = new TextEdit();
            this.labelControl8 = new LabelControl();
            this.labelControl9 = new LabelControl();
            this.txtHttpUserName = new TextEdit();
            this.gcActions = new DevExpress.XtraGrid.GridControl();
            this.sAPRepositoryActionBindingSource = new BindingSource(this.components);
            this.cardView1 = new CardView();
            this.colRFCName = new GridColumn();
            this.colSearchFolderId = new GridColumn();
            this.colSearchKey = new GridColumn();
            this.colSearchMaskName = new GridColumn();
            this.colSearchMax = new GridColumn();
            this.colSearchRegisteredFunction = new GridColumn();
            this.colType = new GridColumn();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.beSimulationDir = new ButtonEdit();
            this.labelControl11 = new LabelControl();
            this.beConfigDir = new ButtonEdit();
            this.labelControl10 = new LabelControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl1 = new PanelControl();
            this.cmdCallBAPI = new SimpleButton();
            this.labelControl12 = new LabelControl();
            this.txtSAPRepositories = new TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxConnections.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinConnections.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRepository.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSystemID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClient.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAliasName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIndexServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIndexConnectorURL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHttpPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHttpUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sAPRepositoryActionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beSimulationDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beConfigDir.Properties)).BeginInit();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSAPRepositories.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryBindingSource
            // 
            this.repositoryBindingSource.DataSource = typeof(SAPRepository);
            // 
            // txtMaxConnections
            // 
            this.txtMaxConnections.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "MaxConnections", true));
            this.txtMaxConnections.Location = new System.Drawing.Point(193, 210);
            this.txtMaxConnections.Name = "txtMaxConnections";
            this.txtMaxConnections.Size = new System.Drawing.Size(72, 20);
            this.txtMaxConnections.TabIndex = 21;
            // 
            // txtMinConnections
            // 
            this.txtMinConnections.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "MinConnections", true, DataSourceUpdateMode.OnPropertyChanged));
            this.txtMinConnections.Location = new System.Drawing.Point(120, 210);
            this.txtMinConnections.Name = "txtMinConnections";
            this.txtMinConnections.Size = new System.Drawing.Size(68, 20);
            this.txtMinConnections.TabIndex = 20;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(12, 213);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(100, 13);
            this.labelControl6.TabIndex = 19;
            this.labelControl6.Text = "Min/max connections";
            // 
            // txtRepository
            // 
            this.txtRepository.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "Repository", true));
            this.txtRepository.Location = new System.Drawing.Point(120, 188);
            this.txtRepository.Name = "txtRepository";
            this.txtRepository.Size = new System.Drawing.Size(145, 20);
            this.txtRepository.TabIndex = 18;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(12, 192);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(91, 13);
            this.labelControl5.TabIndex = 17;
            this.labelControl5.Text = "Default-Repository";
            // 
            // txtSystemID
            // 
            this.txtSystemID.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "SystemID", true));
            this.txtSystemID.Location = new System.Drawing.Point(120, 166);
            this.txtSystemID.Name = "txtSystemID";
            this.txtSystemID.Size = new System.Drawing.Size(145, 20);
            this.txtSystemID.TabIndex = 16;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 170);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(50, 13);
            this.labelControl1.TabIndex = 15;
            this.labelControl1.Text = "System-ID";
            // 
            // txtClient
            // 
            this.txtClient.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "Client", true));
            this.txtClient.Location = new System.Drawing.Point(120, 144);
            this.txtClient.Name = "txtClient";
            this.txtClient.Size = new System.Drawing.Size(145, 20);
            this.txtClient.TabIndex = 14;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 147);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(27, 13);
            this.labelControl2.TabIndex = 13;
            this.labelControl2.Text = "Client";
            // 
            // leLanguage
            // 
            this.leLanguage.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "Language", true, DataSourceUpdateMode.OnPropertyChanged));
            this.leLanguage.Location = new System.Drawing.Point(120, 286);
            this.leLanguage.Name = "leLanguage";
            this.leLanguage.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.leLanguage.Properties.Columns.AddRange(new LookUpColumnInfo[] {
                new LookUpColumnInfo("Caption", "Language", 100, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default),
                new LookUpColumnInfo("Name", "ISO-Name")});
            this.leLanguage.Properties.NullText = "<use server default>";
            this.leLanguage.Size = new System.Drawing.Size(258, 20);
            this.leLanguage.TabIndex = 25;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(10, 288);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(47, 13);
            this.labelControl4.TabIndex = 24;
            this.labelControl4.Text = "Language";
            // 
            // chkEnabled
            // 
            this.chkEnabled.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "Enabled", true));
            this.chkEnabled.Location = new System.Drawing.Point(270, 29);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Properties.Caption = "Enable repository";
            this.chkEnabled.Size = new System.Drawing.Size(121, 20);
            this.chkEnabled.TabIndex = 6;
            // 
            // txtAliasName
            // 
            this.txtAliasName.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "AliasName", true, DataSourceUpdateMode.OnPropertyChanged));
            this.txtAliasName.Location = new System.Drawing.Point(120, 231);
            this.txtAliasName.Name = "txtAliasName";
            this.txtAliasName.Size = new System.Drawing.Size(145, 20);
            this.txtAliasName.TabIndex = 23;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 234);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(51, 13);
            this.labelControl3.TabIndex = 22;
            this.labelControl3.Text = "Alias name";
            // 
            // cmdTestConnection
            // 
            this.cmdTestConnection.Location = new System.Drawing.Point(4, 4);
            this.cmdTestConnection.Name = "cmdTestConnection";
            this.cmdTestConnection.Size = new System.Drawing.Size(195, 26);
            this.cmdTestConnection.TabIndex = 26;
            this.cmdTestConnection.Text = "Upload settings/Test connection...";
            this.cmdTestConnection.Click += new EventHandler(this.cmdTestConnection_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "Password", true));
            this.txtPassword.Location = new System.Drawing.Point(120, 122);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(145, 20);
            this.txtPassword.TabIndex = 12;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(12, 124);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(46, 13);
            this.lblPassword.TabIndex = 11;
            this.lblPassword.Text = "Password";
            // 
            // lblPassivePorts
            // 
            this.lblPassivePorts.Location = new System.Drawing.Point(12, 102);
            this.lblPassivePorts.Name = "lblPassivePorts";
            this.lblPassivePorts.Size = new System.Drawing.Size(51, 13);
            this.lblPassivePorts.TabIndex = 9;
            this.lblPassivePorts.Text = "User name";
            // 
            // lblHost
            // 
            this.lblHost.Location = new System.Drawing.Point(12, 80);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(22, 13);
            this.lblHost.TabIndex = 7;
            this.lblHost.Text = "Host";
            // 
            // txtUserName
            // 
            this.txtUserName.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "UserName", true));
            this.txtUserName.Location = new System.Drawing.Point(120, 100);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(145, 20);
            this.txtUserName.TabIndex = 10;
            // 
            // txtIndexServer
            // 
            this.txtIndexServer.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "Host", true));
            this.txtIndexServer.Location = new System.Drawing.Point(120, 77);
            this.txtIndexServer.Name = "txtIndexServer";
            this.txtIndexServer.Size = new System.Drawing.Size(145, 20);
            this.txtIndexServer.TabIndex = 8;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(12, 9);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(101, 13);
            this.labelControl7.TabIndex = 0;
            this.labelControl7.Text = "IndexConnector-URL";
            // 
            // txtIndexConnectorURL
            // 
            this.txtIndexConnectorURL.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "IndexConnectorURL", true));
            this.txtIndexConnectorURL.Location = new System.Drawing.Point(120, 6);
            this.txtIndexConnectorURL.Name = "txtIndexConnectorURL";
            this.txtIndexConnectorURL.Size = new System.Drawing.Size(258, 20);
            this.txtIndexConnectorURL.TabIndex = 1;
            // 
            // txtHttpPassword
            // 
            this.txtHttpPassword.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "HTTPPassword", true));
            this.txtHttpPassword.Location = new System.Drawing.Point(120, 47);
            this.txtHttpPassword.Name = "txtHttpPassword";
            this.txtHttpPassword.Properties.PasswordChar = '*';
            this.txtHttpPassword.Size = new System.Drawing.Size(145, 20);
            this.txtHttpPassword.TabIndex = 5;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(12, 50);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(74, 13);
            this.labelControl8.TabIndex = 4;
            this.labelControl8.Text = "HTTP Password";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(12, 29);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(79, 13);
            this.labelControl9.TabIndex = 2;
            this.labelControl9.Text = "HTTP User name";
            // 
            // txtHttpUserName
            // 
            this.txtHttpUserName.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "HTTPUserName", true));
            this.txtHttpUserName.Location = new System.Drawing.Point(120, 27);
            this.txtHttpUserName.Name = "txtHttpUserName";
            this.txtHttpUserName.Size = new System.Drawing.Size(145, 20);
            this.txtHttpUserName.TabIndex = 3;
            // 
            // gcActions
            // 
            this.gcActions.DataSource = this.sAPRepositoryActionBindingSource;
            this.gcActions.Dock = DockStyle.Fill;
            this.gcActions.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            this.gcActions.Location = new System.Drawing.Point(4, 4);
            this.gcActions.MainView = this.cardView1;
            this.gcActions.Margin = new Padding(3, 2, 3, 2);
            this.gcActions.Name = "gcActions";
            this.gcActions.Size = new System.Drawing.Size(582, 347);
            this.gcActions.TabIndex = 27;
            this.gcActions.UseEmbeddedNavigator = true;
            this.gcActions.ViewCollection.AddRange(new BaseView[] {
                this.cardView1});
            // 
            // sAPRepositoryActionBindingSource
            // 
            this.sAPRepositoryActionBindingSource.DataSource = typeof(SAPRepositoryAction);
            // 
            // cardView1
            // 
            this.cardView1.CardCaptionFormat = "Action {0}";
            this.cardView1.CardWidth = 400;
            this.cardView1.Columns.AddRange(new GridColumn[] {
                this.colRFCName,
                this.colSearchFolderId,
                this.colSearchKey,
                this.colSearchMaskName,
                this.colSearchMax,
                this.colSearchRegisteredFunction,
                this.colType});
            this.cardView1.GridControl = this.gcActions;
            this.cardView1.Name = "cardView1";
            this.cardView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.cardView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.cardView1.OptionsBehavior.AutoFocusNewCard = true;
            this.cardView1.VertScrollVisibility = ScrollVisibility.Auto;
            // 
            // colRFCName
            // 
            this.colRFCName.FieldName = "RFCName";
            this.colRFCName.Name = "colRFCName";
            this.colRFCName.Visible = true;
            this.colRFCName.VisibleIndex = 0;
            // 
            // colSearchFolderId
            // 
            this.colSearchFolderId.Caption = "Folder Id";
            this.colSearchFolderId.FieldName = "SearchFolderId";
            this.colSearchFolderId.Name = "colSearchFolderId";
            this.colSearchFolderId.Visible = true;
            this.colSearchFolderId.VisibleIndex = 1;
            // 
            // colSearchKey
            // 
            this.colSearchKey.Caption = "Key";
            this.colSearchKey.FieldName = "SearchKey";
            this.colSearchKey.Name = "colSearchKey";
            this.colSearchKey.Visible = true;
            this.colSearchKey.VisibleIndex = 2;
            // 
            // colSearchMaskName
            // 
            this.colSearchMaskName.Caption = "Mask";
            this.colSearchMaskName.FieldName = "SearchMaskName";
            this.colSearchMaskName.Name = "colSearchMaskName";
            this.colSearchMaskName.Visible = true;
            this.colSearchMaskName.VisibleIndex = 3;
            // 
            // colSearchMax
            // 
            this.colSearchMax.Caption = "Max";
            this.colSearchMax.FieldName = "SearchMax";
            this.colSearchMax.Name = "colSearchMax";
            this.colSearchMax.Visible = true;
            this.colSearchMax.VisibleIndex = 4;
            // 
            // colSearchRegisteredFunction
            // 
            this.colSearchRegisteredFunction.Caption = "Registered Function";
            this.colSearchRegisteredFunction.FieldName = "SearchRegisteredFunction";
            this.colSearchRegisteredFunction.Name = "colSearchRegisteredFunction";
            this.colSearchRegisteredFunction.Visible = true;
            this.colSearchRegisteredFunction.VisibleIndex = 5;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 6;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Margin = new Padding(3, 2, 3, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(592, 380);
            this.xtraTabControl1.TabIndex = 28;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
                this.xtraTabPage1,
                this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.labelControl12);
            this.xtraTabPage1.Controls.Add(this.txtSAPRepositories);
            this.xtraTabPage1.Controls.Add(this.beSimulationDir);
            this.xtraTabPage1.Controls.Add(this.labelControl11);
            this.xtraTabPage1.Controls.Add(this.beConfigDir);
            this.xtraTabPage1.Controls.Add(this.labelControl10);
            this.xtraTabPage1.Controls.Add(this.chkEnabled);
            this.xtraTabPage1.Controls.Add(this.txtIndexServer);
            this.xtraTabPage1.Controls.Add(this.txtHttpPassword);
            this.xtraTabPage1.Controls.Add(this.txtUserName);
            this.xtraTabPage1.Controls.Add(this.labelControl8);
            this.xtraTabPage1.Controls.Add(this.lblHost);
            this.xtraTabPage1.Controls.Add(this.labelControl9);
            this.xtraTabPage1.Controls.Add(this.lblPassivePorts);
            this.xtraTabPage1.Controls.Add(this.txtHttpUserName);
            this.xtraTabPage1.Controls.Add(this.lblPassword);
            this.xtraTabPage1.Controls.Add(this.txtIndexConnectorURL);
            this.xtraTabPage1.Controls.Add(this.txtPassword);
            this.xtraTabPage1.Controls.Add(this.labelControl7);
            this.xtraTabPage1.Controls.Add(this.labelControl3);
            this.xtraTabPage1.Controls.Add(this.txtMaxConnections);
            this.xtraTabPage1.Controls.Add(this.txtAliasName);
            this.xtraTabPage1.Controls.Add(this.txtMinConnections);
            this.xtraTabPage1.Controls.Add(this.labelControl4);
            this.xtraTabPage1.Controls.Add(this.labelControl6);
            this.xtraTabPage1.Controls.Add(this.leLanguage);
            this.xtraTabPage1.Controls.Add(this.txtRepository);
            this.xtraTabPage1.Controls.Add(this.labelControl2);
            this.xtraTabPage1.Controls.Add(this.labelControl5);
            this.xtraTabPage1.Controls.Add(this.txtClient);
            this.xtraTabPage1.Controls.Add(this.txtSystemID);
            this.xtraTabPage1.Controls.Add(this.labelControl1);
            this.xtraTabPage1.Margin = new Padding(3, 2, 3, 2);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(590, 355);
            this.xtraTabPage1.Text = "Common";
            // 
            // beSimulationDir
            // 
            this.beSimulationDir.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "SimulationDir", true, DataSourceUpdateMode.OnPropertyChanged));
            this.beSimulationDir.Location = new System.Drawing.Point(187, 496);
            this.beSimulationDir.Margin = new Padding(3, 2, 3, 2);
            this.beSimulationDir.Name = "beSimulationDir";
            this.beSimulationDir.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.beSimulationDir.Size = new System.Drawing.Size(558, 20);
            this.beSimulationDir.TabIndex = 29;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(11, 321);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(65, 13);
            this.labelControl11.TabIndex = 28;
            this.labelControl11.Text = "Simulation-Dir";
            this.labelControl11.Visible = false;
            // 
            // beConfigDir
            // 
            this.beConfigDir.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "ExportConfigDir", true, DataSourceUpdateMode.OnPropertyChanged));
            this.beConfigDir.Location = new System.Drawing.Point(187, 458);
            this.beConfigDir.Margin = new Padding(3, 2, 3, 2);
            this.beConfigDir.Name = "beConfigDir";
            this.beConfigDir.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.beConfigDir.Size = new System.Drawing.Size(558, 20);
            this.beConfigDir.TabIndex = 27;
            this.beConfigDir.ButtonClick += new ButtonPressedEventHandler(this.beConfigDir_ButtonClick);
            this.beConfigDir.EditValueChanged += new EventHandler(this.beConfigDir_EditValueChanged);
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(143, 321);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(84, 13);
            this.labelControl10.TabIndex = 26;
            this.labelControl10.Text = "Export-Config-Dir";
            this.labelControl10.Visible = false;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gcActions);
            this.xtraTabPage2.Margin = new Padding(3, 2, 3, 2);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Padding = new Padding(4);
            this.xtraTabPage2.PageEnabled = false;
            this.xtraTabPage2.Size = new System.Drawing.Size(590, 355);
            this.xtraTabPage2.Text = "Actions";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.cmdCallBAPI);
            this.panelControl1.Controls.Add(this.cmdTestConnection);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 380);
            this.panelControl1.Margin = new Padding(3, 2, 3, 2);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(592, 34);
            this.panelControl1.TabIndex = 29;
            // 
            // cmdCallBAPI
            // 
            this.cmdCallBAPI.Location = new System.Drawing.Point(205, 4);
            this.cmdCallBAPI.Name = "cmdCallBAPI";
            this.cmdCallBAPI.Size = new System.Drawing.Size(138, 26);
            this.cmdCallBAPI.TabIndex = 27;
            this.cmdCallBAPI.Text = "Call BAPI...";
            this.cmdCallBAPI.Click += new EventHandler(this.cmdCallBAPI_Click);
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(12, 256);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(82, 13);
            this.labelControl12.TabIndex = 30;
            this.labelControl12.Text = "SAP-Repositories";
            // 
            // txtSAPRepositories
            // 
            this.txtSAPRepositories.DataBindings.Add(new Binding("EditValue", this.repositoryBindingSource, "SAPRepositories", true, DataSourceUpdateMode.OnPropertyChanged));
            this.txtSAPRepositories.Location = new System.Drawing.Point(120, 253);
            this.txtSAPRepositories.Name = "txtSAPRepositories";
            this.txtSAPRepositories.Properties.NullValuePrompt = "[use commas as delimiters]";
            this.txtSAPRepositories.Size = new System.Drawing.Size(145, 20);
            this.txtSAPRepositories.TabIndex = 31;
            // 
            // SAPRepositoryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "SAPRepositoryControl";
            this.Size = new System.Drawing.Size(592, 414);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxConnections.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinConnections.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRepository.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSystemID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClient.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAliasName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIndexServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIndexConnectorURL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHttpPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHttpUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sAPRepositoryActionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beSimulationDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beConfigDir.Properties)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSAPRepositories.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
