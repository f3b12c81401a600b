/*
 * A form control for editing one JDBC data source. Every editor binds to properties of the object
 * in dataSourceBindingSource with OnPropertyChanged, so each edit is written straight into that
 * object. Picking a driver class fills in a default JDBC URL, but only while the URL is blank. The
 * test button passes the object to JDBCHelper. The export button turns the object into a Tomcat
 * data source for each listed service and reports the result for each service in one message box.
 * A caller must assign a DataSource instance before the handlers can work with it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Belveza.Management.Tomcat;
using System.IO;
using DevExpress.XtraEditors.DXErrorProvider;
using Belveza.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class DataSourceControl : TaggedUserControl, IDataSourceControl
    {
        #region Konstruktoren
        /// <summary>
        /// cmbDriverClass only exists after InitializeComponent, so the handler is attached
        /// afterwards. MinimumSize takes the designed size of 411x429, so the control cannot shrink
        /// below its layout.
        /// </summary>
        public DataSourceControl()
        {
            this.InitializeComponent();
            this.cmbDriverClass.EditValueChanged += this.cmbDriverClass_EditValueChanged;
            MinimumSize = base.Size;
            Caption = "Edit data source";
            Description = "Data source details";
        }
        #endregion
        #region Methoden
        private void cmbDriverClass_EditValueChanged(object sender, EventArgs e)
        {
            DataSource dataSource = DataSource as DataSource;
            // The handler leaves early when no DataSource instance is bound, such as when only the
            // type from InitializeComponent is set. It also leaves when the URL already has text,
            // so a URL the user typed is never replaced.
            if (dataSource == null || !string.IsNullOrWhiteSpace(dataSource.JdbcUrl))
            {
                return;
            }
            // Driver text outside these five cases leaves the URL unchanged, but the bindings are
            // still refreshed below.
            switch (Convert.ToString(cmbDriverClass.EditValue))
            {
                case "com.microsoft.sqlserver.jdbc.SQLServerDriver":
                    dataSource.JdbcUrl = "jdbc:sqlserver://localhost:1433";
                    break;
                case "com.mysql.jdbc.Driver":
                    dataSource.JdbcUrl = "jdbc:mysql://localhost:3306/";
                    break;
                case "oracle.jdbc.driver.OracleDriver":
                    dataSource.JdbcUrl = "jdbc:oracle:thin:@localhost:1521:ORCL";
                    break;
                case "org.postgresql.Driver":
                    dataSource.JdbcUrl = "jdbc:postgresql://localhost:5432/";
                    break;
                case "COM.ibm.db2.jdbc.app.DB2Driver":
                    dataSource.JdbcUrl = "jdbc:db2://localhost:50000/";
                    break;
            }
            // JdbcUrl was set on the object directly, so the editors must be refreshed to show it.
            // The false argument refreshes values only, since the property list is unchanged.
            this.dataSourceBindingSource.ResetBindings(false);
        }
        #endregion
        #region Eigenschaften
        /// <summary>
        /// Until a caller assigns an instance, this returns the type set in InitializeComponent.
        /// For that reason the handlers use "as DataSource" and check the result.
        /// </summary>
        public object DataSource
        {
            get
            {
                return this.dataSourceBindingSource.DataSource;
            }
            set
            {
                this.dataSourceBindingSource.DataSource = value;
            }
        }
        #endregion
        #region EventHandler
        private void cmdTestConnection_Click(object sender, EventArgs e)
        {
            // The direct cast requires the bound object to be a DataSource instance.
            DataSource dataSource = (DataSource)DataSource;
            JDBCHelper.TestConnection(dataSource);
        }
        #endregion

        /// <summary>
        /// The two glyph buttons are told apart by their Tag strings, "info" and "services", which
        /// are set in InitializeComponent. Any other tag, or no tag, does nothing.
        /// </summary>
        private void beServletContainers_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string sButtonName = e.Button.Tag as string;
            if (string.IsNullOrEmpty(sButtonName) == false)
            {
                if ("info".Equals(sButtonName))
                    XtraMessageBox.Show("Comma delimited list of ELO services or partial names (e.g. ELO-MYHOST-1,-1,-IX,-OCR)",
                        "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if ("services".Equals(sButtonName))
                {
                    DataSource dataSource = DataSource as DataSource;
                    string[] servletservices = dataSource.GetServetContainersServices();
                    // Service names are shown as one comma-separated list inside brackets.
                    string sIncluded_services = String.Join(", ", servletservices);
                    XtraMessageBox.Show($"Included services: [{sIncluded_services}]", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void cmdExportToServletContainer_Click(object sender, EventArgs e)
        {
            DataSource dataSource = DataSource as DataSource;
            string[] servletservices = dataSource.GetServetContainersServices();
            // Failures are stored by service name. If a name appears twice, the later exception
            // replaces the earlier one.
            Dictionary<string, Exception> failures = new Dictionary<string, Exception>();

            foreach (string service in servletservices)
            {
                try
                {
                    // The Tomcat settings are read separately for each service, so the services
                    // can have different base directories.
                    TomcatOptions tomcatOptions = TomcatOptions.FromRegistry(service, true);

                    string tomcatBase = tomcatOptions.BaseDir;

                    // A service whose base directory does not exist is skipped without an error,
                    // so the report lists it as "OK".
                    if (System.IO.Directory.Exists(tomcatBase))
                    {
                        TomcatWindowsConfigurator tomcatConfigurator = new TomcatWindowsConfigurator(tomcatOptions);
                        TomcatDataSource tds = TomcatDataSource.CreateProdDataSource();

                        string jdbcurl = dataSource.JdbcUrl;

                        if (string.IsNullOrEmpty(dataSource.Database) == false)
                        {
                            // The driver name is compared without regard to case.
                            if (string.Compare(dataSource.DriverName, "com.microsoft.sqlserver.jdbc.SQLServerDriver", true) == 0)
                                jdbcurl += ";databaseName=" + dataSource.Database;
                            else
                            {
                                if (jdbcurl.EndsWith("/") == false)
                                    jdbcurl += "/";

                                jdbcurl += dataSource.Database;
                            }
                        }

                        // The resource name is the data source name with "jdbc/" in front, so the
                        // name "ftp" becomes "jdbc/ftp".
                        string name = $"jdbc/{dataSource.Name}";

                        tds.DriverClassName = dataSource.DriverName;
                        tds.Name = name;
                        tds.UserName = dataSource.UserName;
                        tds.Password = dataSource.Password;
                        tds.Url = jdbcurl;
                        tds.MaxActive = dataSource.MaxActive;
                        tds.MaxIdle = dataSource.MaxIdle;
                        tds.MaxWait = dataSource.MaxWait;

                        tomcatConfigurator.ConfigureDataSource(tds);
                    }

                }
                catch (Exception ex)
                {
                    // Catching the exception here lets the loop go on with the remaining services.
                    failures[service] = ex;
                }

            }

            // Any failure switches the message box caption to "PROBLEM" and its icon to a warning.
            bool problems = failures.Count > 0;

            StringBuilder sbReport = new StringBuilder();

            sbReport.AppendLine("Transport to servers has been executed");
            sbReport.AppendLine($"Number of services: " + servletservices.Length.ToString());

            sbReport.AppendLine(string.Empty);

            // The report follows the original service order, so each line matches the configured
            // list. A service name that appears twice gets two lines with the same result.
            foreach (string s in servletservices)
            {
                string sResult = "OK";

                if (failures.ContainsKey(s))
                    sResult = failures[s].Message;

                string csvLine = $"- {s} --> {sResult}";

                sbReport.AppendLine(csvLine);
            }

            XtraMessageBox.Show(sbReport.ToString(), 
                problems ? "PROBLEM" : "INFO",
                MessageBoxButtons.OK, 
                problems ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }

        #region Ressourcenverwaltung
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden 
        /// sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the binding source and both providers, so disposing it releases them
            // with the control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceControl));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.lblPassivePorts = new DevExpress.XtraEditors.LabelControl();
            this.lblIndexServer = new DevExpress.XtraEditors.LabelControl();
            this.lblPassword = new DevExpress.XtraEditors.LabelControl();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.dataSourceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblMountPath = new DevExpress.XtraEditors.LabelControl();
            this.txtDatabase = new DevExpress.XtraEditors.TextEdit();
            this.cmdTestConnection = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.cmbDriverClass = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtUserName = new DevExpress.XtraEditors.TextEdit();
            this.txtJDBCUrl = new DevExpress.XtraEditors.TextEdit();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.beServletContainers = new DevExpress.XtraEditors.ButtonEdit();
            this.cmdExportToServletContainer = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.seMaxActive = new DevExpress.XtraEditors.SpinEdit();
            this.seMaxIdle = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.seMaxWait = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txtQuotePrefix = new DevExpress.XtraEditors.TextEdit();
            this.lblQuotePrefixSuffix = new DevExpress.XtraEditors.LabelControl();
            this.txtQuoteSuffix = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSourceBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDriverClass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJDBCUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beServletContainers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxIdle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxWait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuotePrefix.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuoteSuffix.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPassivePorts
            // 
            this.lblPassivePorts.Location = new System.Drawing.Point(10, 102);
            this.lblPassivePorts.Name = "lblPassivePorts";
            this.lblPassivePorts.Size = new System.Drawing.Size(51, 13);
            this.lblPassivePorts.TabIndex = 6;
            this.lblPassivePorts.Text = "User name";
            // 
            // lblIndexServer
            // 
            this.lblIndexServer.Location = new System.Drawing.Point(10, 71);
            this.lblIndexServer.Name = "lblIndexServer";
            this.lblIndexServer.Size = new System.Drawing.Size(42, 13);
            this.lblIndexServer.TabIndex = 4;
            this.lblIndexServer.Text = "JDBC-Url";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(10, 126);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(46, 13);
            this.lblPassword.TabIndex = 8;
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "Password", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtPassword.Location = new System.Drawing.Point(116, 123);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(145, 20);
            this.txtPassword.TabIndex = 9;
            // 
            // dataSourceBindingSource
            // 
            this.dataSourceBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.DataSource);
            // 
            // lblMountPath
            // 
            this.lblMountPath.Location = new System.Drawing.Point(10, 158);
            this.lblMountPath.Name = "lblMountPath";
            this.lblMountPath.Size = new System.Drawing.Size(46, 13);
            this.lblMountPath.TabIndex = 10;
            this.lblMountPath.Text = "Database";
            // 
            // txtDatabase
            // 
            this.txtDatabase.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "Database", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtDatabase.Location = new System.Drawing.Point(116, 155);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(145, 20);
            this.txtDatabase.TabIndex = 11;
            // 
            // cmdTestConnection
            // 
            this.cmdTestConnection.Location = new System.Drawing.Point(116, 390);
            this.cmdTestConnection.Name = "cmdTestConnection";
            this.cmdTestConnection.Size = new System.Drawing.Size(106, 26);
            this.cmdTestConnection.TabIndex = 12;
            this.cmdTestConnection.Text = "Test connection...";
            this.cmdTestConnection.Click += new System.EventHandler(this.cmdTestConnection_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(10, 46);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(58, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Driver-Class";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(10, 11);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(27, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Name";
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            this.dxErrorProvider1.DataSource = this.dataSourceBindingSource;
            // 
            // txtName
            // 
            this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dxErrorProvider1.SetError(this.txtName, "A unique name for the data source should be provided.");
            this.dxErrorProvider1.SetErrorType(this.txtName, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
            this.txtName.Location = new System.Drawing.Point(116, 8);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(271, 20);
            this.txtName.TabIndex = 1;
            // 
            // cmbDriverClass
            // 
            this.cmbDriverClass.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "DriverName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dxErrorProvider1.SetError(this.cmbDriverClass, "Driver has to be specified");
            this.dxErrorProvider1.SetErrorType(this.cmbDriverClass, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Information);
            this.cmbDriverClass.Location = new System.Drawing.Point(116, 43);
            this.cmbDriverClass.Name = "cmbDriverClass";
            this.cmbDriverClass.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDriverClass.Properties.Items.AddRange(new object[] {
            "COM.ibm.db2.jdbc.app.DB2Driver",
            "com.microsoft.sqlserver.jdbc.SQLServerDriver",
            "com.mysql.jdbc.Driver",
            "oracle.jdbc.driver.OracleDriver",
            "org.postgresql.Driver"});
            this.cmbDriverClass.Properties.Sorted = true;
            this.cmbDriverClass.Size = new System.Drawing.Size(271, 20);
            this.cmbDriverClass.TabIndex = 3;
            // 
            // txtUserName
            // 
            this.txtUserName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "UserName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dxErrorProvider1.SetError(this.txtUserName, "User name field is obligatory");
            this.dxErrorProvider1.SetErrorType(this.txtUserName, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Information);
            this.txtUserName.Location = new System.Drawing.Point(116, 94);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(145, 20);
            this.txtUserName.TabIndex = 7;
            // 
            // txtJDBCUrl
            // 
            this.txtJDBCUrl.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "JdbcUrl", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dxErrorProvider1.SetError(this.txtJDBCUrl, "JDBC-Url field is obligatory");
            this.dxErrorProvider1.SetErrorType(this.txtJDBCUrl, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Information);
            this.txtJDBCUrl.Location = new System.Drawing.Point(116, 68);
            this.txtJDBCUrl.Name = "txtJDBCUrl";
            this.txtJDBCUrl.Size = new System.Drawing.Size(271, 20);
            this.txtJDBCUrl.TabIndex = 5;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(10, 351);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(90, 13);
            this.labelControl3.TabIndex = 13;
            this.labelControl3.Text = "Servlet-Containers";
            // 
            // beServletContainers
            // 
            this.beServletContainers.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "ServletContainers", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.beServletContainers.Location = new System.Drawing.Point(116, 348);
            this.beServletContainers.Name = "beServletContainers";
            editorButtonImageOptions1.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions1.SvgImage")));
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            editorButtonImageOptions2.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions2.SvgImage")));
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            this.beServletContainers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", "info", null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", "services", null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.beServletContainers.Size = new System.Drawing.Size(271, 24);
            this.beServletContainers.TabIndex = 14;
            this.beServletContainers.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.beServletContainers_ButtonClick);
            // 
            // cmdExportToServletContainer
            // 
            this.cmdExportToServletContainer.Location = new System.Drawing.Point(228, 390);
            this.cmdExportToServletContainer.Name = "cmdExportToServletContainer";
            this.cmdExportToServletContainer.Size = new System.Drawing.Size(159, 26);
            this.cmdExportToServletContainer.TabIndex = 15;
            this.cmdExportToServletContainer.Text = "Export to servlet container...";
            this.cmdExportToServletContainer.Click += new System.EventHandler(this.cmdExportToServletContainer_Click);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(10, 196);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(54, 13);
            this.labelControl4.TabIndex = 16;
            this.labelControl4.Text = "Max-Active";
            // 
            // seMaxActive
            // 
            this.seMaxActive.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "MaxActive", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.seMaxActive.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seMaxActive.Location = new System.Drawing.Point(116, 188);
            this.seMaxActive.Name = "seMaxActive";
            this.seMaxActive.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seMaxActive.Properties.NullValuePrompt = "[maximum connections]";
            this.seMaxActive.Size = new System.Drawing.Size(238, 20);
            this.seMaxActive.TabIndex = 17;
            // 
            // seMaxIdle
            // 
            this.seMaxIdle.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "MaxIdle", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.seMaxIdle.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seMaxIdle.Location = new System.Drawing.Point(116, 212);
            this.seMaxIdle.Name = "seMaxIdle";
            this.seMaxIdle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seMaxIdle.Properties.NullValuePrompt = "[maximum idle connections]";
            this.seMaxIdle.Size = new System.Drawing.Size(238, 20);
            this.seMaxIdle.TabIndex = 19;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(10, 219);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(42, 13);
            this.labelControl5.TabIndex = 18;
            this.labelControl5.Text = "Max-Idle";
            // 
            // seMaxWait
            // 
            this.seMaxWait.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "MaxWait", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.seMaxWait.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seMaxWait.Location = new System.Drawing.Point(116, 235);
            this.seMaxWait.Name = "seMaxWait";
            this.seMaxWait.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seMaxWait.Properties.NullValuePrompt = "[maximum idle connections]";
            this.seMaxWait.Size = new System.Drawing.Size(238, 20);
            this.seMaxWait.TabIndex = 21;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(10, 242);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(46, 13);
            this.labelControl6.TabIndex = 20;
            this.labelControl6.Text = "Max-Wait";
            // 
            // txtQuotePrefix
            // 
            this.txtQuotePrefix.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "QuotePrefix", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtQuotePrefix.Location = new System.Drawing.Point(116, 276);
            this.txtQuotePrefix.Name = "txtQuotePrefix";
            this.txtQuotePrefix.Size = new System.Drawing.Size(72, 20);
            this.txtQuotePrefix.TabIndex = 23;
            // 
            // lblQuotePrefixSuffix
            // 
            this.lblQuotePrefixSuffix.Location = new System.Drawing.Point(10, 279);
            this.lblQuotePrefixSuffix.Name = "lblQuotePrefixSuffix";
            this.lblQuotePrefixSuffix.Size = new System.Drawing.Size(92, 13);
            this.lblQuotePrefixSuffix.TabIndex = 22;
            this.lblQuotePrefixSuffix.Text = "Quote prefix/suffix";
            // 
            // txtQuoteSuffix
            // 
            this.txtQuoteSuffix.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dataSourceBindingSource, "QuoteSuffix", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtQuoteSuffix.Location = new System.Drawing.Point(194, 276);
            this.txtQuoteSuffix.Name = "txtQuoteSuffix";
            this.txtQuoteSuffix.Size = new System.Drawing.Size(72, 20);
            this.txtQuoteSuffix.TabIndex = 24;
            // 
            // DataSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtQuoteSuffix);
            this.Controls.Add(this.txtQuotePrefix);
            this.Controls.Add(this.lblQuotePrefixSuffix);
            this.Controls.Add(this.seMaxWait);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.seMaxIdle);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.seMaxActive);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.cmdExportToServletContainer);
            this.Controls.Add(this.beServletContainers);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.cmbDriverClass);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cmdTestConnection);
            this.Controls.Add(this.txtDatabase);
            this.Controls.Add(this.lblMountPath);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblPassivePorts);
            this.Controls.Add(this.lblIndexServer);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.txtJDBCUrl);
            this.Name = "DataSourceControl";
            this.Size = new System.Drawing.Size(411, 429);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSourceBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDriverClass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJDBCUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beServletContainers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxIdle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxWait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuotePrefix.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuoteSuffix.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DevExpress.XtraEditors.LabelControl lblPassivePorts;
        private DevExpress.XtraEditors.LabelControl lblIndexServer;
        private DevExpress.XtraEditors.TextEdit txtUserName;
        private DevExpress.XtraEditors.TextEdit txtJDBCUrl;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private DevExpress.XtraEditors.LabelControl lblMountPath;
        private DevExpress.XtraEditors.TextEdit txtDatabase;
        private DevExpress.XtraEditors.SimpleButton cmdTestConnection;
        /// <summary>
        /// This binding source is the only link between the editors and the edited object. Every
        /// editor binding and dxErrorProvider1 refer to it.
        /// </summary>
        private System.Windows.Forms.BindingSource dataSourceBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDriverClass;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtName;
        /// <summary>
        /// Shows the errors reported by the binding source. Fixed messages are also set on the
        /// name, driver, user name and URL editors.
        /// </summary>
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.ButtonEdit beServletContainers;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SimpleButton cmdExportToServletContainer;
        private DevExpress.XtraEditors.SpinEdit seMaxActive;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SpinEdit seMaxIdle;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SpinEdit seMaxWait;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtQuoteSuffix;
        private DevExpress.XtraEditors.TextEdit txtQuotePrefix;
        private DevExpress.XtraEditors.LabelControl lblQuotePrefixSuffix;
        /// <summary>
        /// This container is filled in InitializeComponent and emptied in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion
        #endregion
    }
}
