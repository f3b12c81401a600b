/*
 * Builds and runs the basic server settings page: the constructor fills the path, memory and log
 * editors, reads the log setup from either a logback.xml or a log4j properties file, and builds
 * one collapsible layout group of service controllers per service pool. One shared button handler
 * opens folders and files, tails the log, changes the log location and imports certificates into
 * the Java keystore. Setting DataSource starts a background license check; refreshLicStatus writes
 * its result into plain fields, and the 50 ms tmrRefreshLicStatus timer copies those fields into
 * the UI on the UI thread. A second timer refreshes every service controller, and a right-click
 * menu on a group stops and then restarts all of that group's services.
 */
using Belveza.Diagnostics.Loggers.Log4j;
using Belveza.Diagnostics.Loggers;
using Belveza.Diagnostics.Loggers.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using Belveza.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Linq;
using System.Net.Sockets;
using DevExpress.XtraLayout;
using Belveza.ECM.CMIS;
using Belveza.ECM.PaperlessNGX;
using Belveza.Parsers.Expressions.UI;
using Belveza.Parsers;
using Belveza.Parsers.Expressions;
using Belveza.Diagnostics;
using Belveza.Forms;
using Belveza.Forms.Wpf.IDE;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Provides a control with basic configuration settings.
    /// </summary>
    public partial class BasicConfigControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// Layout group last right-clicked; miRestartServiceGroup_ItemClick acts on it, so it must
        /// be set by LayoutGroup_MouseUp before the menu item runs.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup m_hitGroup = null;
        /// <summary>
        /// Certificate found by the last license check; a non-null value makes the Details label
        /// visible and is handed to the dashboard and the info dialog.
        /// </summary>
        private Belveza.Security.LicenseManagement.LicenseCertificate m_certificate = null;
        /// <summary>
        /// Set at the end of refreshLicStatus so the next license timer tick writes the collected
        /// licensee names back to the repositories and saves the config.
        /// </summary>
        private bool m_doRepUpdate = false;
        /// <summary>
        /// Repositories whose licensee name could not be turned into a license container, mapped to
        /// that name; filled by refreshLicStatus and emptied by the license timer tick.
        /// </summary>
        private Dictionary<Repository, string> m_dicRep = new Dictionary<Repository, string>();
        /// <summary>
        /// Lock held while the service status timer refreshes the controllers.
        /// </summary>
        private object m_syncObject = new object();
        /// <summary>
        /// Key into ilLicenseStatus to apply on the next license tick; the tick sets it to null
        /// after use, so each value is applied once.
        /// </summary>
        private string m_licImage = String.Empty;
        /// <summary>
        /// Status text for the next license tick; consumed and set to null the same way as
        /// m_licImage.
        /// </summary>
        private string m_licMessage = String.Empty;
        /// <summary>
        /// Enabled state the license tick copies to the Refresh button; false while a check is
        /// running.
        /// </summary>
        private bool m_refreshButtonEnabled = false;
        /// <summary>
        /// Set when a license check finishes; the license tick reads and clears it.
        /// </summary>
        private bool m_disableTimer = false;
        /// <summary>
        /// Branding logo drawn in the bottom-right corner by OnPaint; null means nothing is drawn.
        /// </summary>
        private System.Drawing.Bitmap m_logo = null;
        /// <summary>
        /// Path of the logger configuration file; its file name chooses between the logback and the
        /// log4j handling.
        /// </summary>
        private string m_log4jPropsFile = null;
        /// <summary>
        /// True until the constructor has finished, so the change handlers ignore the values the
        /// constructor assigns.
        /// </summary>
        private bool m_freezeEvents = true;
        /// <summary>
        /// Service controllers created for the service pools; the status timer refreshes each of
        /// them.
        /// </summary>
        private List<ServiceControllerControl> m_eloServicesControls = new List<ServiceControllerControl>();
        
        /// <summary>
        /// Constructor
        /// </summary>
        public BasicConfigControl()
        {
            // Must run first: every editor, timer and layout item used below is created here.
            InitializeComponent();

            this.Text = "Basic server configuration";

            m_logo = Branding.GetBranding().GetLogo();
            // The items are Log4jLogLevel values, so a chosen EditValue is a Log4jLogLevel, which
            // cmbLogLevel_EditValueChanging checks for.
            this.cmbLogLevel.Properties.Items.AddRange(Enum.GetValues(typeof(Log4jLogLevel)));

            // Index 0 holds the minimum and index 1 the maximum memory, as read back into the spin
            // editors below and written in seMaxMemory_ValueChanged.
            int[] jvmMemory = Tools.GetProcRunVMMemory(Ftp4EloGlobals.ServiceName);
            this.beConfigDir.Text = Ftp4EloConfigDashboard.ConfigPath;
            this.beHomeDirectory.Text = Ftp4EloConfigDashboard.HomePath;
            this.beLibDir.Text = Ftp4EloConfigDashboard.LibPath;
            this.beUdsPath.Text = ServerConfig.GetInstance().UDSInstallPath;
            this.beELOPath.Text = ServerConfig.GetInstance().ELOInstallPath;
            this.beJVMPath.Text = ResolveVisibleJdkPath();
            this.beProcRunnerPath.Text = EloUtils.GetServiceExe(Ftp4EloGlobals.ServiceName);
            // These assignments raise ValueChanged, but m_freezeEvents is still true so nothing is
            // written back.
            this.seMinMemory.Value = jvmMemory[0];
            this.seMaxMemory.Value = jvmMemory[1];

            // Without an executable path the editor's value isn't a string, and the editor is
            // disabled so its settings button can't be pressed.
            if (!(this.beProcRunnerPath.EditValue is string))
                this.beProcRunnerPath.Enabled = false;

            string udsPath = UdsUtils.GetUdsPath();
            string eloPath = EloUtils.GetELOInstallPath();
            // A detected install path becomes the placeholder text, which shows only while the
            // configured path is empty.
            if (!String.IsNullOrEmpty(udsPath))
            {
                this.beUdsPath.Properties.NullText = udsPath;
            }
            if (!String.IsNullOrEmpty(eloPath))
            {
                this.beELOPath.Properties.NullText = eloPath;
            }

            // All seven path editors share one handler, which branches on the sender and on the
            // kind or tag of the pressed button.
            this.beConfigDir.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beConfigDir_ButtonClick);
            this.beHomeDirectory.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beConfigDir_ButtonClick);
            this.beLibDir.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beConfigDir_ButtonClick);
            this.beLogFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beConfigDir_ButtonClick);
            this.beUdsPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beConfigDir_ButtonClick);
            this.beELOPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beConfigDir_ButtonClick);
            this.beJVMPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(beConfigDir_ButtonClick);

            m_log4jPropsFile = Ftp4EloGlobals.LoggerConfigFile;
            // Three outcomes: a logback.xml, any other existing file read as log4j properties, or
            // no file at all, which disables both log editors.
            if(File.Exists(m_log4jPropsFile))
            {
                string fn = Path.GetFileName(m_log4jPropsFile);

                // Case-sensitive exact match on the file name; the button handlers instead test
                // the lower-cased path with EndsWith.
                if (String.Compare(fn, "logback.xml") == 0)
                {
                    string[] logPaths = LogbackUtils.GetLogPaths(m_log4jPropsFile);

                    // With no path in the logback file the editor shows a hint and is disabled;
                    // otherwise the first path found is shown.
                    if(logPaths.Length == 0)
                    {
                        this.beLogFile.Text = "<please edit logback.xml file>";
                        this.beLogFile.Enabled = false;
                    }
                    else
                    {
                        this.beLogFile.Text = logPaths[0];
                    }

                    // In logback mode the level is not edited here: the combo shows a hint and
                    // stays disabled, and the label changes because the editor holds a directory.
                    this.cmbLogLevel.Text = "<please edit logback.xml file>";
                    this.cmbLogLevel.Enabled = false;
                    this.lciLogFileDirectory.Text = "Log-Directory";
                }
                else
                {
                    Log4jSettingsFile plf = Log4jSettingsFile.FromFile(m_log4jPropsFile);
                    // Only the root logger is read; its first appender is used, or one named "FI"
                    // when it lists none.
                    Log4jLogger ralLogger = plf.Loggers.GetByName("rootLogger");
                    string logFile = null;

                    if(ralLogger != null)
                    {
                        this.cmbLogLevel.EditValue = ralLogger.Level;
                        string appenderName = "FI";
                        if (ralLogger.AppenderNames != null && ralLogger.AppenderNames.Length > 0)
                            appenderName = ralLogger.AppenderNames[0];

                        // The log file comes from the appender's "file" property; a missing
                        // appender or property leaves logFile null.
                        Log4jAppender fAppender = plf.Appenders.GetByName(appenderName);
                        if(fAppender != null)
                        {
                            Log4jAppenderProperty filenameProp = fAppender.Properties.GetByName("file");
                            if (filenameProp != null)
                                logFile = filenameProp.Value;
                        }
                    }

                    // The level combo is usable only when a root logger exists.
                    this.cmbLogLevel.Enabled = ralLogger != null;

                    if(logFile != null)
                    {
                        // Example: "logs/ftp.log" becomes "logs\ftp.log" and, as it isn't rooted,
                        // is combined with HomePath.
                        if (logFile.Contains("/"))
                            logFile = logFile.Replace("/", "\\");
                        if (!Path.IsPathRooted(logFile))
                        {
                            logFile = Path.Combine(Ftp4EloConfigDashboard.HomePath, logFile);
                        }
                        this.beLogFile.Text = logFile;
                    }
                    else
                    {
                        this.beLogFile.Text = "<cannot find file appender in log4j.properties>";
                        this.beLogFile.Enabled = false;
                    }
                }
            }
            else
            {
                this.beLogFile.Text = "<cannot find log4j.properties>";
                this.beLogFile.Enabled = false;
                this.cmbLogLevel.Enabled = false;
            }

            // Service status polling runs only when service control isn't disabled for the
            // dashboard.
            this.tmrRefreshStatus.Enabled = Ftp4EloConfigDashboard.NoServiceControl == false;

            var serviceNames = new List<string>();

            // With service control disabled the main controller gets no service name, so its
            // service is not monitored.
            if (Ftp4EloConfigDashboard.NoServiceControl)
            {
                this.serviceControllerControl1.lblServiceState.Text = "Service control disabled";
            }
            else
            {
                this.serviceControllerControl1.ServiceName = Ftp4EloConfigDashboard.ServiceName;
                serviceNames.Add(this.serviceControllerControl1.ServiceName);
            }


            // Pools come from the config; when ELO is installed and no pool is named "ELO", one is
            // built from the detected ELO services and inserted first.
            List<ServicePool> servicePools = ServerConfig.GetInstance().ServicePools.ToList();
            if(!String.IsNullOrEmpty(eloPath))
            {
                bool eloPoolFound = false;
                foreach(ServicePool sp in servicePools)
                {
                    if (sp.Name == "ELO")
                    {
                        eloPoolFound = true;
                    }
                }

                if (!eloPoolFound)
                {
                    var eloServices = EloUtils.GetELOServices(null);
                    string caption = "ELO-Services";
                    // The service names are joined with commas, the same form as a configured
                    // pool's Services value that is split below.
                    string[] srvNames = new string[eloServices.Length];
                    for (int x = 0; x < eloServices.Length; x++)
                        srvNames[x] = eloServices[x].Name;

                    servicePools.Insert(0, new ServicePool()
                    {
                        Name = "ELO",
                        Caption = caption,
                        Services = string.Join(",", srvNames),
                        Type = ServicePoolType.Internal
                    });
                }
            }

            // Each new group is inserted below the previous one, starting under lcgCoreServices,
            // so groups appear in the order of the pool list.
            var layoutGroup = lcgCoreServices;
            this.layoutControl1.BeginUpdate();
            foreach (ServicePool sp in servicePools)
            {
                // A pool that throws is skipped without a message; its group may already have been
                // added and may hold only part of its services.
                try
                {
                    LayoutControlGroup cg = this.layoutControl1.AddGroup(layoutGroup, 
                        DevExpress.XtraLayout.Utils.InsertType.Bottom);
                    // An empty Services string splits into one empty name, which still produces
                    // one controller.
                    string[] services = sp.Services.Split(',');
                    cg.Text = String.IsNullOrEmpty(sp.Caption) ? sp.Name : sp.Caption;
                    // Hooking MouseUp lets the right-click menu restart this group.
                    cg.MouseUp += LayoutGroup_MouseUp;
                    cg.ExpandButtonVisible = true;

                    for (int x=0;x<services.Length;x++)
                    {
                        var sc = new ServiceControllerControl();
                        sc.Name = "SeviceController" + services[x];
                        sc.ServiceName = services[x];
                        LayoutControlItem lci = new LayoutControlItem(this.layoutControl1, sc);
                        lci.TextVisible = false;
                        cg.AddItem(lci);
                        // Kept so the status timer refreshes this controller.
                        m_eloServicesControls.Add(sc);
                        serviceNames.Add(sc.ServiceName);
                    }

                    layoutGroup = cg;
                }
                catch(Exception)
                {

                }
            }

            // The monitor is created only when at least one service is known; it gets 1000 ms by
            // default, while the timer keeps its designer interval unless ServiceRefreshInterval
            // is set.
            if (serviceNames.Count > 0)
            {
                int refreshMillis = 1000;
                if (Ftp4EloConfigDashboard.ServiceRefreshInterval.HasValue)
                {
                    refreshMillis = Ftp4EloConfigDashboard.ServiceRefreshInterval.Value;
                    this.tmrRefreshStatus.Interval = refreshMillis;
                }

                Ftp4EloGlobals.StatusMonitor = new ServiceStatusMonitor(serviceNames.ToArray(), refreshMillis);
            }
            this.layoutControl1.EndUpdate();



            // Set last so that only user edits from now on reach the change handlers.
            m_freezeEvents = false;
        }

        /// <summary>
        /// Returns the best JVM path; when that is blank or "auto" it asks the resolver for "auto",
        /// and an answer that is still "auto" becomes an empty string so the editor shows its "JVM
        /// not found" placeholder.
        /// </summary>
        private static string ResolveVisibleJdkPath()
        {
            string selectedJavaHome = Tools.GetBestJVMPath();

            if (String.IsNullOrWhiteSpace(selectedJavaHome) || String.Equals(selectedJavaHome, "auto", StringComparison.OrdinalIgnoreCase))
                selectedJavaHome = RuntimePathResolver.ResolveJavaHome("auto");

            return String.Equals(selectedJavaHome, "auto", StringComparison.OrdinalIgnoreCase) ? String.Empty : selectedJavaHome;
        }

        /// <summary>
        /// Shows the group context menu on a right click over a layout group. Senders that aren't
        /// groups, such as the layout item that also uses this handler, fail the cast and show
        /// nothing.
        /// </summary>
        private void LayoutGroup_MouseUp(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {
                var grp = sender as LayoutControlGroup;
                if(grp != null)
                {
                    m_hitGroup = grp;
                    this.popupMenu1.ShowPopup(this.layoutControl1.PointToScreen(new Point(e.X, e.Y)));
                }
            }
        }
        #region Private methods
        /// <summary>
        /// Shared ButtonClick handler of the path editors. Glyph and Minus buttons open or act on
        /// the current path; the Ellipsis button picks a new location for the log file or the UDS
        /// or ELO install path.
        /// </summary>
        private void beConfigDir_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraEditors.ButtonEdit bed = (DevExpress.XtraEditors.ButtonEdit)sender;
            // The Glyph button is the editor's main action: tail or edit for the log file, the
            // certificate import for the JVM path.
            bool btnMainMode = e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;

            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Minus || btnMainMode)
            {
                // A Minus press on the log editor skips this branch and falls to the generic open
                // branch further down.
                if (bed.Equals(this.beLogFile) && btnMainMode)
                {
                    if (bed.EditValue is string )
                    {
                        // In logback mode the Glyph opens logback.xml itself with the shell's
                        // "edit" verb instead of the log.
                        if(m_log4jPropsFile.ToLower().EndsWith("logback.xml"))
                        {
                            try
                            {
                                var si = new ProcessStartInfo();
                                si.UseShellExecute = true;
                                si.Verb = "edit";
                                si.FileName = m_log4jPropsFile;
                                Process.Start(si);
                            }
                            catch (Exception ex)
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show("Error opening logback.xml: " + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            var dirOrFile = (string)bed.EditValue;

                            bool isFile = false;

                            // The || short-circuits, so isFile stays false when a directory exists
                            // and is set only when the file test runs.
                            if (Directory.Exists(dirOrFile) || (isFile = File.Exists(dirOrFile))) //directory exists or file exists...
                            {
                                try
                                {
                                    if (isFile)
                                    {
                                        if (btnMainMode)
                                            Log4jUtils.TailLogFile(dirOrFile);
                                        else
                                            Log4jUtils.OpenLogFile(dirOrFile, ServerConfig.GetInstance().GlobalSettings.LogFileViewer);   
                                    }
                                    else
                                    {
                                        // An existing directory is opened through the shell,
                                        // normally in the file explorer.
                                        Process.Start(new ProcessStartInfo(dirOrFile) { UseShellExecute = true });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    DevExpress.XtraEditors.XtraMessageBox.Show("Error while opening/tailing file/directory: " + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show("Directory/file not found: " + dirOrFile, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                    }
                }
                else if (bed.Equals(beJVMPath))
                {
                    // Both JVM buttons need the shown JVM directory to exist; otherwise a message
                    // is shown.
                    if (Directory.Exists(this.beJVMPath.Text))
                    {
                        // The certificate button has the tag "certificate"; the Minus button has
                        // no tag and takes the default branch, which opens the directory.
                        switch (e.Button.Tag as string)
                        {
                            case "certificate":
                                {
                                    // keytool.exe and cacerts are located through
                                    // Tools.GetBestJVMPath; both files must exist before the user
                                    // is asked for a certificate.
                                    string keytoolPath = Tools.GetBestJVMPath(null, "keytool.exe");
                                    string cacertsPath = Tools.GetBestJVMPath(null, "cacerts");

                                    bool cacertsFound = File.Exists(cacertsPath);
                                    bool keytoolFound = File.Exists(keytoolPath);
                                    if (keytoolFound && cacertsFound)
                                    {
                                        string certPath = null;

                                        bool addToWindowsCertStore = true;
                                        bool addUtf8Cert = true;

                                        if (DialogTools.PromptInput("Enter URL/filename",
                                            "Enter URL or file name of certificate (supported URLS https:// or ldaps://)", false, ref certPath,
                                            false))
                                        {
                                            // For an address the server certificate is fetched and
                                            // written as PEM into the temp folder, and certPath
                                            // then points to that temp file.
                                            if (Tools.IsUri(certPath))
                                            {
                                                using (var certExp = new Belveza.Security.CertificateExporter(certPath))
                                                {
                                                    try
                                                    {
                                                        var cert = certExp.GetCertificate(addUtf8Cert);

                                                        if (cert == null)
                                                            throw new Exception("Server did not return certificate");


                                                        string fileName = certExp.GetExportFileName();

                                                        certPath = Path.Combine(Path.GetTempPath(), fileName);

                                                        Belveza.Security.CertificateTools.ExportToPEM(cert, certPath);

                                                        // Both flags are true, so a fetched certificate is
                                                        // also added to the intermediate certification
                                                        // authority store of the local machine.
                                                        if (addToWindowsCertStore && addUtf8Cert)
                                                        {
                                                            using (X509Store store = new X509Store(StoreName.CertificateAuthority, StoreLocation.LocalMachine))
                                                            {
                                                                store.Open(OpenFlags.ReadWrite);

                                                                store.Add(cert);
                                                                store.Close();
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        DevExpress.XtraEditors.XtraMessageBox.Show("Error extracting cert from URL " + certPath + ": " + ex.Message, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                        // Any failure while fetching or storing returns
                                                        // before keytool runs.
                                                        return;
                                                    }
                                                }
                                            }
                                            else if (!File.Exists(certPath))
                                            {
                                                DevExpress.XtraEditors.XtraMessageBox.Show("Cert file not found: " + certPath, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return;
                                            }


                                            try
                                            {
                                                // Both address and file input end here, with
                                                // certPath naming a PEM or local certificate file;
                                                // the success message shows that path.
                                                Tools.InstallCertToJavaKeystore(certPath, null, cacertsPath, keytoolPath);
                                                DevExpress.XtraEditors.XtraMessageBox.Show("Certificate has been installed to keystore.\r\nTemp-File: " + certPath, "SUCCESS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                            catch (Exception ex)
                                            {
                                                DevExpress.XtraEditors.XtraMessageBox.Show("Keytool error: " + ex.Message, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Only one message is shown; a missing keytool is reported
                                        // before a missing cacerts.
                                        if (!keytoolFound)
                                        {
                                            DevExpress.XtraEditors.XtraMessageBox.Show("Keytool not found: " + keytoolPath, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        else if (!cacertsFound)
                                        {
                                            DevExpress.XtraEditors.XtraMessageBox.Show("Cacerts not found: " + cacertsPath, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }

                                    break;
                                }
                            default:
                                {
                                    Process.Start(new ProcessStartInfo(beJVMPath.Text) { UseShellExecute = true });
                                    break;
                                }
                        }
                    }
                    else
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show("Directory not found: " + beJVMPath.Text, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Generic branch for every other editor and for the log editor's Minus button:
                    // an existing file or directory is opened through the shell.
                    if (bed.EditValue is string)
                    {
                        string dirOrFile = (string)bed.EditValue;

                        bool isFile = false;

                        if (Directory.Exists(dirOrFile) || (isFile = File.Exists(dirOrFile))) //directory exists or file exists...
                        {
                            try
                            {
                                Process.Start(new ProcessStartInfo(dirOrFile) { UseShellExecute = true });
                            }
                            catch (Exception ex)
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show("Error while opening file/directory: " + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show("Directory/file not found: " + dirOrFile, "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                // The Ellipsis button sets a new log location: a folder for logback, a .log file
                // for log4j.
                if (bed.Equals(this.beLogFile))
                {
                    if (m_log4jPropsFile.ToLower().EndsWith("logback.xml"))
                    {
                        using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                        {
                            fbd.SelectedPath = beLogFile.Text;
                            if (fbd.ShowDialog() == DialogResult.OK)
                            {
                                this.beLogFile.Text = fbd.SelectedPath;
                                // The editor is updated before SetLogPath; if SetLogPath throws,
                                // the new folder is already shown.
                                LogbackUtils.SetLogPath(m_log4jPropsFile, fbd.SelectedPath);
                            }
                        }
                    }
                    else
                    {
                        using (SaveFileDialog sfd = new SaveFileDialog())
                        {
                            sfd.Filter = "Log file (*.log)|*.log";
                            if (!String.IsNullOrEmpty(beLogFile.Text))
                            {
                                // A relative name goes straight to FileName; a rooted path is
                                // split, e.g. "C:\logs\a.log" gives InitialDirectory "C:\logs" and
                                // FileName "a.log".
                                if (!Path.IsPathRooted(beLogFile.Text))
                                    sfd.FileName = beLogFile.Text;
                                else
                                {
                                    sfd.InitialDirectory = Path.GetDirectoryName(this.beLogFile.Text);
                                    sfd.FileName = Path.GetFileName(this.beLogFile.Text);
                                }
                            }
                            if (sfd.ShowDialog() == DialogResult.OK)
                            {
                                try
                                {
                                    // The editor changes only after SetLogFilePathLevel succeeds,
                                    // so on failure it keeps the old path.
                                    Log4jUtils.SetLogFilePathLevel(m_log4jPropsFile, sfd.FileName);
                                    bed.EditValue = sfd.FileName;
                                }
                                catch (Exception ex)
                                {
                                    DevExpress.XtraEditors.XtraMessageBox.Show(String.Format("Error setting log file path: {0}", ex.Message), "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
                else if (bed.Equals(this.beUdsPath))
                {
                    using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                    {
                        if (!String.IsNullOrEmpty((string)bed.EditValue))
                        {
                            fbd.SelectedPath = Convert.ToString(bed.EditValue);
                        }
                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            // Setting Text also raises beUdsPath_TextChanged, which stores the
                            // same path once the constructor has finished.
                            this.beUdsPath.Text = fbd.SelectedPath;
                            ServerConfig.GetInstance().UDSInstallPath = fbd.SelectedPath;
                        }
                    }
                }
                else if (bed.Equals(this.beELOPath))
                {
                    using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                    {
                        if (!String.IsNullOrEmpty((string)bed.EditValue))
                        {
                            fbd.SelectedPath = Convert.ToString(bed.EditValue);
                        }
                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            // As with UDS, the TextChanged handler stores this value as well.
                            this.beELOPath.Text = fbd.SelectedPath;
                            ServerConfig.GetInstance().ELOInstallPath = fbd.SelectedPath;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Logs into the IndexServer of one repository and returns the first line of the license
        /// serial, or null when anything fails; userCount gets the server license count. In uiMode
        /// an error dialog is shown, and the connection is always logged out.
        /// </summary>
        private string checkConnection(Repository rep, bool uiMode, out int userCount)
        {
            string lizName = null;
            EloixClient.IndexServer.IXConnection ixConn = null;
            userCount = 0;
            try
            {
                System.Globalization.CultureInfo cultureInfo =
                    System.Globalization.CultureInfo.CurrentUICulture;

                string[] lang = cultureInfo.Name.Split('-');

                EloixClient.IndexServer.IXConnFactory cf = new EloixClient.IndexServer.IXConnFactory(rep.Url, "FTP4ELO Config Tool", "1.0");
                ixConn = cf.Create(rep.UserName, rep.Password, System.Environment.MachineName, null);

                EloixClient.IndexServer.ServerInfo si = ixConn.Ix.getServerInfo();

                // Example: "ACME\r\nX" becomes "ACME\n\nX" with literal backslash-n markers,
                // splits into "ACME", "" and "X", and "ACME" is kept.
                string lic1 = si.license.serno.Replace("\r", "\\n").Replace("\n", "\\n").Split(new string[] { "\\n" },
                    StringSplitOptions.None)[0];

                if (si.license != null)
                    userCount = si.license.nbOfServerLicenses;

                lizName = lic1;

            }
            catch (Exception ex)
            {
                if (uiMode)
                {
                    string msg = "Error while connecting with IndexServer:\r\n\r\n{0}";
                    msg = String.Format(msg, ex.Message);
                    DevExpress.XtraEditors.XtraMessageBox.Show(msg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                if (ixConn != null)
                {
                    // A failing logout is ignored so that the result, or null, still returns.
                    try
                    {
                        ixConn.Logout();
                    }
                    catch (Exception ex) { }
                }
            }

            return lizName;
        }

        /// <summary>
        /// Computes the license state and stores it in the m_ fields the license timer reads; runs
        /// on the background worker with uiMode false, or from the Refresh button with uiMode true,
        /// which allows dialogs.
        /// </summary>
        private void refreshLicStatus(bool uiMode)
        {
            ThreadSafePropertySetter setter = new ThreadSafePropertySetter(this);

            // Setting these first lets a running license timer show "updating" and disable the
            // Refresh button while the check runs.
            m_refreshButtonEnabled = false;
            m_licMessage = "Updating status ...";
            m_licImage = "lic_updating";

            var config = (ServerConfig)this.serverConfigBindingSource.DataSource;

            Belveza.Security.LicenseManagement.LicenseCertificate cert = null;

            string newLicMessage = "License status is unknown";
            string newLicImage = "lic_unknown";

            // ftp4elo.lic next to the config file is preferred; ddi4elo.lic is the second choice,
            // and with neither the result is LIC:1000.
            string licFile = Path.Combine(Path.GetDirectoryName(config.FileName), "ftp4elo.lic");

            if (!File.Exists(licFile))
            {
                licFile = Path.Combine(Path.GetDirectoryName(config.FileName), "ddi4elo.lic");
            }

            int userLicCount = 0;
            if (!File.Exists(licFile))
            {
                newLicMessage = "[LIC:1000] No license file found";
                newLicImage = "lic_error";
            }
            else
            {
                string licenseeName = string.Empty;

                Repository[] repositories = new Repository[0];

                if (config.Repositories.Count == 0)
                {
                    // Both answers of the question lead to the same path: with no repository the
                    // state stays "unknown".
                    if (uiMode && DevExpress.XtraEditors.XtraMessageBox.Show("No ELO repository set-up.\r\nDo you want to create one?", "QUESTION",
                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                    }

                }
                else
                {
                    repositories = config.Repositories.GetELORepositories();
                }

                // Cleared first so the name is set again only by a successful container build
                // below.
                ConfigDashboard.LicenseeName = null;
                if (repositories.Length > 0)
                {
                    bool noErrorOccured = false;
                    bool fallBackV1 = false;

                    // For an existing container the certificate is read from the file and accepted
                    // only if an enabled, reachable repository reports the same licensee as its
                    // Name1; until then fallBackV1 stays true.
                    if (Belveza.Security.LicenseManagement.LicenseCertificateContainer.IsContainerFile(licFile))
                    {
                        cert = Belveza.Security.LicenseManagement.LicenseCertificateContainer.FromFile(licFile).PlainVersion;
                        fallBackV1 = true;

                        foreach (Repository rep in repositories)
                        {
                            if (!rep.Enabled)
                                continue;

                            licenseeName = checkConnection(rep, uiMode, out userLicCount);
                            if (licenseeName == null)
                                continue;

                            if (licenseeName.CompareTo(cert.Licensee.Name1) == 0)
                            {
                                fallBackV1 = false;
                                break;
                            }
                        }

                    }
                    else
                    {
                        // Otherwise the first enabled repository that reports a licensee is used
                        // to build the container; when that throws, the repository and name are
                        // recorded for the timer and the next repository is tried.
                        foreach (Repository rep in repositories)
                        {
                            if (!rep.Enabled)
                                continue;

                            licenseeName = checkConnection(rep, uiMode, out userLicCount);
                            if (licenseeName == null)
                                continue;


                            if (!String.IsNullOrEmpty(licenseeName))
                            {
                                try
                                {
                                    cert = Belveza.Security.LicenseManagement.LicenseCertificateContainer.MakeContainer(licFile, licenseeName).PlainVersion;
                                    ConfigDashboard.LicenseeName = licenseeName;
                                }
                                catch (Exception ex)
                                {
                                    noErrorOccured = true;
                                    m_dicRep.Add(rep, licenseeName);
                                    continue;
                                }


                                break;
                            }
                        }
                    }


                    // Outcome order: a failed container build gives LIC:1001, no certificate or no
                    // matching licensee gives LIC:1002, otherwise the expiry date chooses the
                    // message.
                    if (noErrorOccured)
                    {
                        newLicMessage = "[LIC:1001] No matching licensee found";
                        newLicImage = "lic_error";
                    }
                    else if (cert == null || fallBackV1)
                    {
                        newLicMessage = "[LIC:1002] No available repositories";
                        newLicImage = "lic_error";
                    }
                    else
                    {
                        if (!cert.ValidUntil.HasValue)
                        {
                            newLicImage = "lic_ok";
                            newLicMessage = "License is ok (no expiration)";
                        }
                        else
                        {
                            var validUntil = cert.ValidUntil.Value;
                            // Compared with the local time: a ValidUntil already passed gives
                            // LIC:1003; a later date only shows the expiry date.
                            if (DateTime.Now > validUntil)
                            {
                                newLicImage = "lic_error";
                                newLicMessage = "[LIC:1003] License has expired (" + validUntil.ToShortDateString() + ")";
                            }
                            else
                            {
                                newLicImage = "lic_validuntil";
                                newLicMessage = "License expires on " + validUntil.ToShortDateString();
                            }
                        }
                    }

                }

            }

            // The results are published only here, after the whole check, so the timer never shows
            // a half-finished state.
            m_certificate = cert;
            m_refreshButtonEnabled = true;
            m_licMessage = newLicMessage;
            m_licImage = newLicImage;
            m_doRepUpdate = true;
            m_disableTimer = true;
        }
        #endregion
        #region Implementation of IDataSourceControl
        /// <summary>
        /// Gets/sets the control's data source.
        /// </summary>
        public object DataSource
        {
            get
            {
                return this.serverConfigBindingSource.DataSource;
            }
            set
            {
                // Setting a new source raises DataSourceChanged, which starts the license check.
                this.serverConfigBindingSource.DataSource = value;
            }
        }
        #endregion

        /// <summary>
        /// The empty body doesn't call the base method, so no VisibleChanged event is raised from
        /// here.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
        }

        /// <summary>
        /// Refreshes the main controller, then each pool controller; an exception from one pool
        /// controller is ignored so the rest still refresh.
        /// </summary>
        private void tmrRefreshStatus_Tick(object sender, EventArgs e)
        {
            lock (m_syncObject)
            {
                this.serviceControllerControl1.RefreshServiceStatus();

                if (m_eloServicesControls != null)
                {
                    foreach(var svcC in m_eloServicesControls)
                    {
                        try
                        {
                            svcC.RefreshServiceStatus();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }

        private void cmdRefreshLicStatus_Click(object sender, EventArgs e)
        {
            // Runs the check on the UI thread in UI mode, so connection errors show dialogs and
            // the control waits until the check ends.
            this.refreshLicStatus(true);
        }

        private void serverConfigBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            // Clearing the source does nothing; a non-null source starts the background check and
            // the 50 ms timer that displays its progress and result.
            if (this.serverConfigBindingSource.DataSource != null)
            {
                bgwLicStatus.RunWorkerAsync();
                this.tmrRefreshLicStatus.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread and copies what refreshLicStatus published into the controls;
        /// image and message are nulled after use, so a value is applied once.
        /// </summary>
        private void tmrRefreshLicStatus_Tick(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(m_licImage))
            {
                this.picLicenseStatus.Image = this.ilLicenseStatus.Images[m_licImage];
                m_licImage = null;
            }

            if (!String.IsNullOrEmpty(m_licMessage))
            {
                this.lblLicenseStatus.Text = m_licMessage;
                m_licMessage = null;
            }

            // Licensee names that failed to build a container are written onto their repositories,
            // the list is cleared, and the config is saved only if that made it dirty.
            if (m_doRepUpdate)
            {
                m_doRepUpdate = false;
                foreach (Repository rep in m_dicRep.Keys)
                {
                    if (rep.LicenseeName != m_dicRep[rep])
                        rep.LicenseeName = m_dicRep[rep];
                }

                m_dicRep.Clear();

                var cfg = (ServerConfig)this.serverConfigBindingSource.DataSource;

                if (cfg.IsDirty)
                    cfg.Save();
            }

            if (this.cmdRefreshLicStatus.Enabled != m_refreshButtonEnabled)
                this.cmdRefreshLicStatus.Enabled = m_refreshButtonEnabled;

            this.lblCerDetails.Visible = m_certificate != null;

            // The current certificate, possibly null, is handed to the dashboard on every tick.
            Ftp4EloConfigDashboard.GetInstance().LicenseCertificate = m_certificate;

            // Assigns the flag's own value to Enabled and clears the flag.
            if (m_disableTimer)
            {
                this.tmrRefreshLicStatus.Enabled = m_disableTimer;
                m_disableTimer = false;
            }
        }

        private void bgwLicStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            this.refreshLicStatus(false);
        }

        private void lblCerDetails_Click(object sender, EventArgs e)
        {
            // Opens a modal info dialog for the current certificate; the label is visible only
            // when one exists.
            using (var frm = new Forms.FormLicenseInfo() { Certificate = this.m_certificate })
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Draws the logo scaled to a 50-pixel height, 10 pixels from the right and bottom edges.
        /// Example: a 200x100 logo gives factor 0.5 and width 100; in a 636x486 client it is drawn
        /// at x 526, y 426.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (m_logo != null)
            {
                float logoTargetHeight = 50;

                float factor = logoTargetHeight / m_logo.Height;
                float logoTargetWidth = factor * m_logo.Width;

                var tlc = this.ClientRectangle.Width - logoTargetWidth - 10;

                float logoY = this.ClientRectangle.Height - logoTargetHeight - 10;

                e.Graphics.DrawImage(m_logo, tlc, logoY, logoTargetWidth, logoTargetHeight);
            }

        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The logo position depends on the client size, so the whole control is repainted
            // after each resize.
            this.Invalidate();
        }

        private void cmbLogLevel_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes the new level to the logger file before the combo accepts it; on an error the
        /// change is cancelled and the old level stays.
        /// </summary>
        private void cmbLogLevel_EditValueChanging(object sender,
            DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // A null old value means the first assignment from the constructor, which is not
            // written back; only real Log4jLogLevel values are written.
            if (e.OldValue != null && e.NewValue is Log4jLogLevel)
            {
                try
                {
                    Log4jUtils.SetLogFilePathLevel(m_log4jPropsFile, null, (Log4jLogLevel)e.NewValue);
                }
                catch (Exception ex)
                {
                    e.Cancel = true;
                    DevExpress.XtraEditors.XtraMessageBox.Show(String.Format("Error setting log level: {0}", ex.Message), "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void beUdsPath_TextChanged(object sender, EventArgs e)
        {
            // Skips the constructor's initial assignment; afterwards every edit or folder pick
            // writes the path to the config.
            if (m_freezeEvents) return;
            ServerConfig.GetInstance().UDSInstallPath = this.beUdsPath.Text;
        }

        private void beELOPath_TextChanged(object sender, EventArgs e)
        {
            if (m_freezeEvents) return;
            ServerConfig.GetInstance().ELOInstallPath = this.beELOPath.Text;
        }


        /// <summary>
        /// Restarts every service in the right-clicked group after confirmation; the menu item and
        /// each controller's own buttons are disabled for the duration, and the group caption shows
        /// " [restarting...]".
        /// </summary>
        private void miRestartServiceGroup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (DevExpress.XtraEditors.XtraMessageBox.Show(
                    String.Format("Do you want to restart all services of the group '{0}'?", m_hitGroup.Text), "QUESTION",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {

                this.miRestartServiceGroup.Enabled = false;
                List<ServiceControllerControl> services = new List<ServiceControllerControl>();
                var lcg = m_hitGroup;
                string orgText = lcg.Text;
                lcg.Text += " [restarting...]";
                // Only items holding a ServiceControllerControl take part; other items are
                // skipped.
                foreach (LayoutControlItem lci in lcg.Items)
                {
                    var svcC = lci.Control as ServiceControllerControl;

                    if(svcC != null)
                    {
                        svcC.DisableServiceControl = true;
                        services.Add(svcC);
                    }
                }

                var actions = new ServiceControllerControl.ControlAction[] { ServiceControllerControl.ControlAction.Stop,
                    ServiceControllerControl.ControlAction.Start };
                // Stop runs for every service first, then Start for every service, so none is
                // started again before all have been stopped.
                foreach (var action in actions)
                {
                    foreach (ServiceControllerControl svcC in services)
                    {
                        // A failing stop or start is ignored and the loop goes on, so the final
                        // message appears even if a service didn't restart.
                        try
                        {
                            svcC.ControlService(action, true);

                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }

                // Controllers and the menu item are enabled again and the caption restored before
                // the success message appears.
                foreach (ServiceControllerControl svcC in services)
                {
                    svcC.DisableServiceControl = false;
                }
                this.miRestartServiceGroup.Enabled = true;
                lcg.Text = orgText;

                DevExpress.XtraEditors.XtraMessageBox.Show(
                    String.Format("Service group '{0}' has been restarted!", m_hitGroup.Text), "QUESTION",
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void seMinMemory_ValueChanged(object sender, EventArgs e)
        {
            // Both spin editors share this handler, which always writes the minimum and the
            // maximum together.
            seMaxMemory_ValueChanged(sender, e);
        }

        private void seMaxMemory_ValueChanged(object sender, EventArgs e)
        {
            // Ignores the constructor's initial values; afterwards each change writes both values,
            // e.g. 256 and 1024 as {256, 1024}, with decimals truncated by the int casts.
            if (m_freezeEvents) return;

            try
            {
                int[] memory = new int[2] { (int)this.seMinMemory.Value, (int)this.seMaxMemory.Value };
                Tools.SetProcRunVMMemory(Ftp4EloConfigDashboard.ServiceName, memory);
            }
            catch(Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("Error setting new memory values: " + ex.Message);
            }
        }

        private void beProcRunnerPath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the Glyph button, tagged "settings", does anything.
            string tag = e.Button.Tag as string;
            if(tag == "settings")
            {
                if(!String.IsNullOrEmpty(this.beProcRunnerPath.Text))
                {
                    if (File.Exists(this.beProcRunnerPath.Text))
                    {
                        // Derives the companion settings program from the lower-cased path, e.g.
                        // "c:\tools\runner.exe" gives "c:\tools\runnerw.exe"; it is started only
                        // when that file exists, otherwise nothing happens.
                        string wFileName = this.beProcRunnerPath.Text.ToLower().Replace(".exe", "w.exe");
                        if (File.Exists(wFileName))
                        {
                            Process.Start(wFileName);
                        }
                    }
                }
            }
        }
    }
}
