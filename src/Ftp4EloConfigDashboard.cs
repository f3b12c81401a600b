/*
 * Builds and drives the configuration dashboard's navigation tree. Each tree node leads either to
 * a dedicated editor control or to a JsonConfigReference tag. Editor controls are created once in
 * the constructor and bound to the shared ServerConfig in OnDataSourceChanged, while a tag opens a
 * cached generic list control over a list read from the JSON config store. The static side holds
 * process-wide settings, most forwarded to Ftp4EloGlobals, and the enabled feature set that
 * decides which optional nodes FillTree adds. Init must create the config store before a data
 * source is assigned or a JSON node is opened, and the tree is filled only after OnRootNodeChanged
 * supplies a root node. Selecting a node first trims the Main ribbon page back to its baseline
 * groups, and two static helpers call the service's HTTP remote-control endpoint to run or reset a
 * job.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Belveza.Diagnostics.Loggers.Log4j;
using Belveza.Ftp4Elo.Configuration.HttpRemoteControl;
using Belveza.Ftp4Elo.Configuration.Security;
using Belveza.Ftp4Elo.Configuration.SideBar;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Belveza.Security.LicenseManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI
{
    public class Ftp4EloConfigDashboard : ConfigDashboard
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so the branding is
        /// already loaded when the constructor reads its default service name.
        /// </summary>
        protected static Branding m_branding = Branding.GetBranding();
        protected BasicConfigControl m_controlBasicConfig = null;
        protected static string m_configPath = null;
        protected static string m_supportToolPath = null;
        /// <summary>
        /// Every constructor call overwrites this, so GetInstance returns the most recently
        /// constructed dashboard; it stays null until one exists, which the EnabledFeatures setter
        /// checks before refilling the tree.
        /// </summary>
        protected static Ftp4EloConfigDashboard m_singleton = null;
        protected static string m_tempDir = null;

        protected RepositoriesListControl m_controlRepositories = null;
        protected ImportDirListControl m_controlImportDirs = null;
        protected DataSourceListControl m_controlDataSources = null;
        protected DataQueryListControl m_controlDataQueries = null;
        protected ImportRuleDefFileListControl m_controlImportRules = null;
        protected PrinterEmulationControl m_controlPrinterEmulation = null;
        protected FTPServerControl m_controlFTPServer = null;
        protected HttpServerControl m_controlHttpServer = null;
        protected MonitoringAlertListControl m_controlMonitoringAlerts;
        /// <summary>
        /// Starts at Core only; the LicenseCertificate setter or the EnabledFeatures setter
        /// replaces it, and FillTree reads it to decide which optional sections to add.
        /// </summary>
        protected static FeatureList m_enabledFeatures = FeatureList.Core;
        protected BackupTargetListControl m_controlBackupTargets;
        protected TaskItemListControl m_controlScheduledTasks;
        protected MetaFormatsListControl m_controlMetaFormats = null;
        protected SysEnvironmentControl m_controlEnvironment = null;
        protected static bool m_noServiceControl = false;
        protected RegexDefinitionListControl m_controlRegex = null;
        protected SFTPServerControl m_controlSFTPServer = null;
        protected SyslogControl m_controlSyslog = null;
        private LogListControl m_controlLogList = null;
        protected static bool m_makeFormScreenShots = false;
        protected Hashtable m_extendedProperties = new Hashtable();
        /// <summary>
        /// The focus handler compares the focused node against these fields with Equals to pick the
        /// editor; FillTree reassigns them on every rebuild.
        /// </summary>
        protected TreeListNode m_nodeEnvironment = null;
        protected TreeListNode m_nodeRepositories = null;
        protected TreeListNode m_nodeImportDirs = null;
        protected TreeListNode m_nodeDataSources = null;
        protected TreeListNode m_nodeDataQueries = null;
        protected TreeListNode m_nodeImportRules = null;
        protected TreeListNode m_nodePrinterEmulation = null;
        protected TreeListNode m_nodeFTPServer = null;
        protected TreeListNode m_nodeSFTPServer = null;
        protected TreeListNode m_nodeSyslog = null;
        protected TreeListNode m_nodeHttpServer = null;
        protected TreeListNode m_nodeMetaFormats = null;
        protected TreeListNode m_nodeBackup = null;
        protected TreeListNode m_nodeMonitoring = null;
        protected TreeListNode m_nodeMonitoringAlerts = null;
        protected TreeListNode m_nodeMonitoringSources = null;
        protected TreeListNode m_nodeLogList = null;
        protected TreeListNode m_nodeRegexDefinitions = null;
        protected TreeListNode m_nodeScheduledTasks = null;
        private TreeListNode m_nodeServicePools = null;
        private TreeListNode m_nodeServiceInstances = null;
        protected TreeList m_treeView = null;
        protected MonitoringSourceListControl m_controlMonitoringSources = null;
        protected LicenseCertificate m_licenseCertificate = null;

        private ServicePoolListControl m_controlServicePools = null;
        private static int? m_serviceRefreshInterval = null;
        /// <summary>
        /// A value of -1 means the Main ribbon page's group count has not been recorded yet; once
        /// set, it is the baseline that ResetDynamicMainRibbonGroups trims back to.
        /// </summary>
        private int m_baseMainRibbonGroupCount = -1;

        private static string m_hostName = System.Environment.MachineName;


        /// <summary>
        /// Tests the static feature set with HasFlag: with Core|Backup enabled, Backup yields true
        /// and Tasks false, and a combined argument is true only when all of its bits are set.
        /// </summary>
        public bool SupportsFeature(FeatureList fl)
        {
            return m_enabledFeatures.HasFlag(fl);
        }

        /// <summary>
        /// Every editor control is created up front, so OnDataSourceChanged and the focus handler
        /// use the fields without null checks; data binding happens later.
        /// </summary>
        public Ftp4EloConfigDashboard()
        {
            m_controlBasicConfig = new BasicConfigControl();
            m_controlRepositories = new RepositoriesListControl();
            m_controlImportDirs = new ImportDirListControl();
            m_controlDataSources = new DataSourceListControl();
            m_controlDataQueries = new DataQueryListControl();
            m_controlImportRules = new ImportRuleDefFileListControl();
            m_controlPrinterEmulation = new PrinterEmulationControl();
            m_controlHttpServer = new HttpServerControl();
            m_controlFTPServer = new FTPServerControl();
            m_controlMonitoringAlerts = new MonitoringAlertListControl();
            m_controlMonitoringSources = new MonitoringSourceListControl();
            m_controlBackupTargets = new BackupTargetListControl();
            m_controlScheduledTasks = new TaskItemListControl();
            m_controlMetaFormats = new MetaFormatsListControl();
            m_controlLogList = new LogListControl();
            m_controlServicePools = new ServicePoolListControl();
            m_controlEnvironment = new SysEnvironmentControl();
            m_controlRegex = new RegexDefinitionListControl();
            m_controlSFTPServer = new SFTPServerControl();
            m_controlSyslog = new SyslogControl();

            m_singleton = this;
        }
        /// <summary>
        /// Runs once per process before the type is first used: ensures a FTP4ELOConfig.Temp folder
        /// exists under the system temp path and seeds the service name from branding, which the
        /// ServiceName setter writes into Ftp4EloGlobals.
        /// </summary>
        static Ftp4EloConfigDashboard()
        {
            m_tempDir = Path.Combine(Path.GetTempPath(), "FTP4ELOConfig.Temp");
            if (!Directory.Exists(m_tempDir))
                Directory.CreateDirectory(m_tempDir);

            ServiceName = m_branding.DefaultServiceName;
        }

        /// <summary>
        /// Creates the JSON config store at most once, from ConfigPath as it is at the first call.
        /// It must run before OnDataSourceChanged or GetJsonControl, because both query
        /// m_configStore.
        /// </summary>
        public static void Init()
        {
            if (m_configStore == null)
            {
                m_configStore = new JsonConfigStore(ConfigPath);
            }
        }

        public static Ftp4EloConfigDashboard GetInstance()
        {
            return m_singleton;
        }

        /// <summary>
        /// Hands the same ServerConfig object to each ServerConfig-based editor. A null data source
        /// returns early and leaves the controls bound as they were, and a data source of another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        protected override void OnDataSourceChanged()
        {
            if (m_dataSource == null) return;

            ServerConfig ds = (ServerConfig)m_dataSource;
            m_controlBasicConfig.DataSource = ds;
            m_controlRepositories.DataSource = ds;
            m_controlImportDirs.DataSource = ds;
            m_controlDataSources.DataSource = ds;
            m_controlDataQueries.DataSource = ds;
            m_controlImportRules.DataSource = ds;
            m_controlPrinterEmulation.DataSource = ds;
            m_controlHttpServer.DataSource = ds;
            m_controlMonitoringAlerts.DataSource = ds;
            m_controlMonitoringSources.DataSource = ds;
            m_controlBackupTargets.DataSource = ds;
            m_controlScheduledTasks.DataSource = ds;
            m_controlMetaFormats.DataSource = ds;
            m_controlFTPServer.DataSource = ds;
            m_controlLogList.DataSource = ds;
            m_controlServicePools.DataSource = ds;

            // These two editors are fed from separate objects queried from the config store, not
            // from ServerConfig, so Init must already have run.
            m_controlEnvironment.DataSource = m_configStore.Query<SysEnvironment>();
            m_controlRegex.DataSource = m_configStore.Query<RegexDefinitionFile>();
            m_controlSFTPServer.DataSource = ds;
            m_controlSyslog.DataSource = ds;
        }

        /// <summary>
        /// The tree list is taken from the root node, so m_treeView stays null until this has run
        /// with a non-null root; FillTree and the EnabledFeatures setter depend on it.
        /// </summary>
        protected override void OnRootNodeChanged()
        {
            if (m_rootNode == null) return;

            m_treeView = m_rootNode.TreeList;
            FillTree();
        }

        /// <summary>
        /// Appends a single-column node under parentNode, or under the root when none is given, and
        /// uses one icon for both normal and selected state. Without an explicit imageKey, the key
        /// is the caption lower-cased with spaces and hyphens removed: 'Import jobs' becomes
        /// 'importjobs' and 'Service pools' becomes 'servicepools'. A JsonConfigReference tag sends
        /// the node to the generic list view when it is focused.
        /// </summary>
        protected TreeListNode AddNewNode(string caption, string imageKey = null, TreeListNode parentNode = null, object tag = null)
        {
            if (string.IsNullOrEmpty(imageKey))
                imageKey = caption.ToLower().Replace(" ", "").Replace("-", "");

            if (parentNode == null) parentNode = m_rootNode;

            TreeListNode res = m_treeView.AppendNode(new object[] { caption }, parentNode);
            int imageIndex = UiIconHelper.EnsureImageIndex(m_treeView.SelectImageList as System.Windows.Forms.ImageList, imageKey);
            res.ImageIndex = imageIndex;
            res.SelectImageIndex = imageIndex; 

            res.Tag = tag;
            return res;
        }


        protected void FillTree()
        {
            // Icons are ensured before any node is added so AddNewNode can resolve indexes.
            // Clearing the root's children lets repeated calls, such as those from the
            // EnabledFeatures setter, rebuild the tree instead of duplicating nodes.
            UiIconHelper.EnsureTreeIcons(m_treeView.SelectImageList as System.Windows.Forms.ImageList);
            m_rootNode.Nodes.Clear();

            m_nodeEnvironment = AddNewNode("Environment");
            m_nodeRepositories = AddNewNode("Repositories");
            m_nodeImportDirs = AddNewNode("Import jobs");
            m_nodeDataSources = AddNewNode("Data sources");
            // Appended directly rather than through AddNewNode, so this node gets no image index
            // or tag here.
            m_nodeDataQueries = m_treeView.AppendNode(new object[] { "Data queries" }, m_rootNode);
            m_nodeImportRules = AddNewNode("Import rules");
            // Nodes without a field of their own are reached only through their tag. PropertyName
            // names the list inside the config file type, and the two together form the cache key
            // in GetJsonControl.
            AddNewNode("Keywording framework", "keywording", tag: new JsonConfigReference() { PropertyName = "Profiles", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Keywording.KeywordingConfigFile) });
            AddNewNode("Mailboxes", "mail", tag: new JsonConfigReference() { PropertyName = "Mailboxes", ConfigFileType = typeof(ServerConfigFile) });

            // When a feature flag is off, its node field keeps its previous value, but that node
            // has been cleared from the tree and so cannot become the focused node.
            if (SupportsFeature(FeatureList.PrinterEmulation))
            {
                m_nodePrinterEmulation = AddNewNode("Printer emulation", "printer");

            }

            if (SupportsFeature(FeatureList.Monitoring))
            {
                m_nodeMonitoring = AddNewNode("Monitoring");
                m_nodeMonitoringAlerts = AddNewNode("Alerts", parentNode: m_nodeMonitoring);
                m_nodeMonitoringSources = AddNewNode("Sources", parentNode: m_nodeMonitoring);
            }

            if (SupportsFeature(FeatureList.Backup))
            {
                m_nodeBackup = AddNewNode("Backup-targets", "backup");
            }

            if (SupportsFeature(FeatureList.Tasks))
            {
                m_nodeScheduledTasks = AddNewNode("Scheduled tasks", "tasks");
            }

            m_nodeHttpServer = AddNewNode("Web server");
            m_nodeFTPServer = AddNewNode("FTP server");
            m_nodeSFTPServer = AddNewNode("SFTP server");
            m_nodeSyslog = AddNewNode("Syslog", "logs");
            m_nodeMetaFormats = AddNewNode("Meta formats");
            m_nodeLogList = AddNewNode("Log explorer", "logs");
            m_nodeRegexDefinitions = AddNewNode("Regex definitions", "regex");
            m_nodeServicePools = AddNewNode("Service pools");
            m_nodeServiceInstances = AddNewNode("Service instances", tag: new JsonConfigReference() { PropertyName = "ServiceInstances", ConfigFileType = typeof(ServerConfigFile) });

            AddNewNode("WebApps", "webapps", tag: new JsonConfigReference() { PropertyName = "WebApps", ConfigFileType = typeof(WebAppConfigFile) });

            // Security, like Side-Bar and Monitoring, is an untagged group node; focusing it
            // matches no branch in the focus handler, so no control is shown for it.
            var securityNode = AddNewNode("Security", "security");
            AddNewNode("API-Keys", "sec_api_keys", securityNode, tag: new JsonConfigReference() { PropertyName = "APIKeys", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Security.CredentialStoreFile) });
            AddNewNode("AI endpoints", "sec_ai_endpoints", securityNode, tag: new JsonConfigReference() { PropertyName = "AIEndpoints", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Security.CredentialStoreFile) });
            AddNewNode("Roles", "sec_client_roles", securityNode, tag: new JsonConfigReference() { PropertyName = "SecurityRoles", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Security.CredentialStoreFile) });
            AddNewNode("Client secrets", "sec_client_secrets", securityNode, tag: new JsonConfigReference() { PropertyName = "ClientSecrets", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Security.CredentialStoreFile) });
            AddNewNode("User credentials", "sec_user_credentials", securityNode, tag: new JsonConfigReference() { PropertyName = "UserCredentials", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Security.CredentialStoreFile) });
            AddNewNode("Trusted hosts", "sec_trusted_hosts", securityNode, tag: new JsonConfigReference() { PropertyName = "TrustedHosts", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Security.CredentialStoreFile) });

            if (SupportsFeature(FeatureList.SideBar))
            {
                var sidebar = AddNewNode("Side-Bar", "sidebar");
                AddNewNode("Pages", "sidebar_pages", sidebar, tag: new JsonConfigReference() { PropertyName = "TilePages", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.SideBar.SideBarConfig) });
                AddNewNode("Tilesets", "sidebar_tilesets", sidebar, tag: new JsonConfigReference() { PropertyName = "TileSets", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.SideBar.SideBarConfig) });
                AddNewNode("Tiles", "sidebar_tiles", sidebar, tag: new JsonConfigReference() { PropertyName = "TileItems", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.SideBar.SideBarConfig) });
                AddNewNode("Functional roles", "functional_roles", sidebar, tag: new JsonConfigReference() { PropertyName = "Roles", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Security.FunctionalRoleFile) });
                AddNewNode("Mandatories", "mandatories", sidebar, tag: new JsonConfigReference() { PropertyName = "Mandatories", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.Security.MandatoryFile) });
                AddNewNode("Profiles", "sidebar_profiles", sidebar, tag: new JsonConfigReference() { PropertyName = "Profiles", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.SideBar.SideBarConfig) });
                AddNewNode("Scripts", "sidebar_scripts", sidebar, tag: new JsonConfigReference() { PropertyName = "Scripts", ConfigFileType = typeof(Belveza.Ftp4Elo.Configuration.SideBar.SideBarConfig) });
            }

            // Detaching before attaching keeps exactly one subscription however often FillTree
            // runs, so each focus change is handled once.
            m_treeView.FocusedNodeChanged -= m_treeView_FocusedNodeChanged;
            m_treeView.FocusedNodeChanged += new FocusedNodeChangedEventHandler(m_treeView_FocusedNodeChanged);

        }

        /// <summary>
        /// Finds an editor by the full name of its field's type, using reflection over the
        /// instance's non-public instance fields, so cached JSON list controls are never found. The
        /// loop does not stop at a match, so the last matching field wins, and null is returned
        /// when nothing matches or the value is not a Control. Private fields declared here, such
        /// as the log list, are included only when the runtime type is this class itself.
        /// </summary>
        public Control GetControlFromClassName(string className)
        {
            Control res = null;
            foreach (var field in this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                var type = field.FieldType;
                if (string.Compare(type.FullName, className) == 0)
                {
                    res = field.GetValue(this) as Control;
                }
            }
            return res;
        }

        /// <summary>
        /// Static cache keyed by 'TypeName.PropertyName', for example
        /// 'CredentialStoreFile.APIKeys'. It is shared by all instances and survives FillTree
        /// rebuilds, so each list control is built once per key.
        /// </summary>
        private static Dictionary<string, Control> m_jsonListControls = new Dictionary<string, Control>();

        /// <summary>
        /// Names a list-valued property inside a JSON config file type. Only the short type name
        /// and the property name go into JSON, because ConfigFileType is excluded from
        /// serialization.
        /// </summary>
        public class JsonConfigReference
        {
            private Type m_configFileType;

            [Newtonsoft.Json.JsonIgnore]
            public Type ConfigFileType
            {
                get
                {
                    return this.m_configFileType;
                }
                // Setting the type also records its short Name without the namespace, which the
                // cache key and the JSON form carry: typeof(ServerConfigFile) stores
                // 'ServerConfigFile'.
                set
                {
                    this.m_configFileType = value;
                    this.ConfigFileTypeName = value.Name;
                }
            }

            public string ConfigFileTypeName { get; set; }
            public string PropertyName { get; set; }

            /// <summary>
            /// A reference read back this way has a null ConfigFileType; GetJsonControl restores it
            /// from a tree node whose tag has the same type name and property.
            /// </summary>
            public static JsonConfigReference FromJson(string json)
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<JsonConfigReference>(json);
            }

            public string ToJson(Newtonsoft.Json.Formatting fmt = Newtonsoft.Json.Formatting.None)
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(this, fmt);
            }
        }

        /// <summary>
        /// First clears the ribbon groups left by the previous generic list, then picks the view by
        /// comparing the focused node with each node field in turn. Nodes with their own branch
        /// take priority over tags, and Service instances has a field but no branch, so its tag
        /// routes it to the generic list.
        /// </summary>
        private void m_treeView_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            ResetDynamicMainRibbonGroups();

            if (e.Node == null)
            {
            }
            else if (e.Node.Equals(m_rootNode))
            {
                ShowControl(m_controlBasicConfig);
            }
            else if (e.Node.Equals(m_nodeRepositories))
            {
                ShowControl(m_controlRepositories);
            }
            else if (e.Node.Equals(m_nodeImportDirs))
            {
                ShowControl(m_controlImportDirs);
            }
            else if (e.Node.Equals(m_nodeDataSources))
            {
                ShowControl(m_controlDataSources);
            }
            else if (e.Node.Equals(m_nodeDataQueries))
            {
                m_controlDataQueries.RefreshQueries();
                ShowControl(m_controlDataQueries);
            }
            else if (e.Node.Equals(m_nodeImportRules))
            {
                ShowControl(m_controlImportRules);
            }
            else if (e.Node.Equals(m_nodePrinterEmulation))
            {
                ShowControl(m_controlPrinterEmulation);
            }
            else if (e.Node.Equals(m_nodeHttpServer))
            {
                ShowControl(m_controlHttpServer);
            }

            else if (e.Node.Equals(m_nodeMonitoringAlerts))
            {
                ShowControl(m_controlMonitoringAlerts);
            }
            else if (e.Node.Equals(m_nodeMonitoringSources))
            {
                ShowControl(m_controlMonitoringSources);
            }
            else if (e.Node.Equals(m_nodeBackup))
            {
                ShowControl(m_controlBackupTargets);
            }
            else if (e.Node.Equals(m_nodeScheduledTasks))
            {
                ShowControl(m_controlScheduledTasks);
            }
            else if (e.Node.Equals(m_nodeMetaFormats))
            {
                ShowControl(m_controlMetaFormats);
            }

            else if (e.Node.Equals(m_nodeFTPServer))
            {
                ShowControl(m_controlFTPServer);
            }
            else if (e.Node.Equals(m_nodeLogList))
            {
                ShowControl(m_controlLogList);
            }
            else if (e.Node.Equals(m_nodeServicePools))
            {
                ShowControl(m_controlServicePools);
            }
            else if (e.Node.Equals(m_nodeEnvironment))
            {
                ShowControl(m_controlEnvironment);
            }
            else if (e.Node.Equals(m_nodeRegexDefinitions))
            {
                ShowControl(m_controlRegex);
            }
            else if (e.Node.Equals(m_nodeSFTPServer))
            {
                ShowControl(m_controlSFTPServer);
            }
            else if (e.Node.Equals(m_nodeSyslog))
            {
                ShowControl(m_controlSyslog);
            }
            else if (e.Node.Tag is JsonConfigReference)
            {
                // The node's first-column text becomes the title when the generic list is first
                // created; a cached control keeps the title it was built with.
                ShowJsonControl((JsonConfigReference)e.Node.Tag, e.Node.GetDisplayText(0));
            }
        }

        /// <summary>
        /// Returns the cached control for the reference, or builds one by calling QueryObject on
        /// the config store with the file type and property name. Only a result that is an IList
        /// produces a GenericListControl, which is tagged with the reference and cached. Otherwise
        /// null is returned and nothing is cached, so the next call queries again.
        /// </summary>
        public Control GetJsonControl(JsonConfigReference configReference, string txt = null)
        {
            // Two files may hold lists of the same name (Profiles), so the file's type is part of the key.
            var className = configReference.ConfigFileTypeName + "." + configReference.PropertyName;
            Control res = null;


            if (m_jsonListControls.ContainsKey(className))
            {
                res = m_jsonListControls[className];
            }
            else
            {
                // A reference from FromJson carries no Type. The first tree node whose tag has the
                // same short type name and property supplies the full reference, and its caption
                // replaces any txt passed in.
                if (configReference.ConfigFileType == null)
                {
                    var snList = GetAllTreeNodes()
                        .Where(i => (i.Tag is JsonConfigReference  &&  ((JsonConfigReference)i.Tag).ConfigFileTypeName == configReference.ConfigFileTypeName && ((JsonConfigReference)i.Tag).PropertyName == configReference.PropertyName)
                        ).ToList();

                    if (snList.Count > 0)
                    {
                        txt = snList[0].GetDisplayText(0);
                        configReference = (JsonConfigReference)snList[0].Tag;
                    }
                }

                IList items = m_configStore.QueryObject(configReference.ConfigFileType, configReference.PropertyName) as IList;
                if (items != null)
                {
                    var lc = new GenericListControl(txt) { DataSource = items };
                    lc.Tag = configReference;
                    res = lc;
                    m_jsonListControls[className] = lc;
                }
            }
            return res;
        }

        /// <summary>
        /// Shows the control and, for generic lists, installs ribbon action groups for the list's
        /// data type on the Main page. The baseline group count is recorded before
        /// InstallActionButtons adds anything; recording it afterwards would fold the added groups
        /// into the baseline, and ResetDynamicMainRibbonGroups would never remove them.
        /// </summary>
        public void ShowJsonControl(JsonConfigReference configReference, string txt = null)
        {
            Control res = GetJsonControl(configReference, txt);
            if (res != null)
            {
                GenericListControl glc = res as GenericListControl;

                ShowControl(res);

                if (glc != null)
                {
                    var form = m_mainForm;
                    RibbonControl rc = form.Controls.OfType<RibbonControl>().FirstOrDefault();

                    RibbonPage ribbonPage = rc.Pages.Where(i => i.Text == "Main").FirstOrDefault();
                    RememberMainRibbonGroups(ribbonPage);

                    Belveza.Forms.ControlBuilder.WinFormsControlBuilder builder
                        = new Belveza.Forms.ControlBuilder.WinFormsControlBuilder();

                    var installedGrousps = builder.InstallActionButtons(ribbonPage, glc.DataType);

                    // Groups with no Type tag keep their visibility, while a group whose Tag is a
                    // Type stays visible only when that type equals the list's data type.
                    foreach (var ribbonGroup in ribbonPage.Groups)
                    {
                        if (ribbonGroup.Tag is Type)
                        {
                            Type groupType = (Type)ribbonGroup.Tag;

                            if (!groupType.Equals(glc.DataType))
                                ribbonGroup.Visible = false;
                            else
                                ribbonGroup.Visible = true;
                        }
                    }

                    // Only the groups just returned by InstallActionButtons get the caption and
                    // separator changes; the ribbon is then repainted so the visibility changes
                    // appear.
                    ApplyActionIcons(installedGrousps);
                    rc?.Refresh();
                }

            }
        }


        /// <summary>
        /// Setting this replaces the static branding for all instances, but ServiceName keeps the
        /// default taken from the first branding in the static constructor.
        /// </summary>
        public Branding Branding
        {
            get { return m_branding; }
            set { m_branding = value; }
        }

        public ImportDirListControl ControlImportDirs { get { return m_controlImportDirs; } }

        public Hashtable ExtendedProperties
        {
            get
            {
                return m_extendedProperties;
            }
            set
            {
                m_extendedProperties = value;
            }
        }

        /// <summary>
        /// Assigning the feature set rebuilds the current dashboard's tree at once, which needs
        /// OnRootNodeChanged to have supplied a tree already. When no dashboard exists yet, the
        /// value is only stored for the first FillTree.
        /// </summary>
        public static FeatureList EnabledFeatures
        {
            get
            {
                return m_enabledFeatures;
            }
            set
            {
                m_enabledFeatures = value;
                if (GetInstance() != null)
                {
                    GetInstance().FillTree();
                }
            }
        }

        /// <summary>
        /// The level filled in by the other overload is discarded here; only the path is returned.
        /// </summary>
        public static string GetLogFilePath()
        {
            Log4jLogLevel ll = Log4jLogLevel.Info;
            return GetLogFilePath(ref ll);
        }

        /// <summary>
        /// Reads the log4j properties file and follows rootLogger to its first appender, or to the
        /// appender named 'FI' when rootLogger lists none, then returns that appender's 'file'
        /// property. logLevel is overwritten only when rootLogger exists, and the result is null
        /// when rootLogger, the appender or its file property is missing.
        /// </summary>
        public static string GetLogFilePath(ref Log4jLogLevel logLevel)
        {
            string logFile = null;
            var cfg = Log4jSettingsFile.FromFile(Log4jPropertiesFile);
            var rootLogger = cfg.Loggers.GetByName("rootLogger");

            if (rootLogger != null)
            {
                logLevel = rootLogger.Level;

                string appendername = "FI";
                if (rootLogger.AppenderNames != null && rootLogger.AppenderNames.Length > 0)
                    appendername = rootLogger.AppenderNames[0];

                var anode = cfg.Appenders.GetByName(appendername);
                if (anode != null)
                {
                    var p = anode.Properties.GetByName("file");
                    if (p != null) logFile = p.Value;
                }
            }

            return logFile;
        }

        /// <summary>
        /// This and the other path, host and service properties read and write Ftp4EloGlobals, so
        /// every user of those globals sees the same values. Changing ConfigPath after Init does
        /// not reopen the store, which keeps the earlier path.
        /// </summary>
        public static string ConfigPath
        {
            get
            {
                return Ftp4EloGlobals.ConfigPath;
            }
            set
            {
                Ftp4EloGlobals.ConfigPath = value;
            }
        }  

        private static JsonConfigStore m_configStore = null;

        /// <summary>
        /// Null until Init has run.
        /// </summary>
        public static JsonConfigStore ConfigStore { get { return m_configStore; } }
        public static string HomePath
        {
            get { return Ftp4EloGlobals.HomePath; }
            set { Ftp4EloGlobals.HomePath = value; }
        }

        public static string HostName
        {
            get { return Ftp4EloGlobals.HostName; }
            set { Ftp4EloGlobals.HostName = value; }

        }

        public static string Log4jPropertiesFile { get { return Ftp4EloGlobals.LoggerConfigFile; } }

        /// <summary>
        /// Asks the service to reset a job through its HTTP remote-control endpoint, on HostName
        /// and the port from ServerConfig's HTTP server settings; a null job name is sent as empty.
        /// The result is a success status taken directly, an error status taken from the
        /// WebException's response, or InternalServerError when no response arrives. Exceptions
        /// other than WebException propagate to the caller.
        /// </summary>
        public static RunJobResult ResetJob(string jobName)
        {
            // Uri.EscapeDataString turns a name such as 'Nightly import' into 'Nightly%20import',
            // so spaces or ampersands cannot break the query string.
            string url = string.Format("http://{0}:{1}/remotecontrol/resetjob?jobname={2}", HostName, ServerConfig.GetInstance().HttpServer.Port, Uri.EscapeDataString(jobName ?? string.Empty));
            HttpWebRequest wr = (HttpWebRequest)WebRequest.CreateHttp(url);
            wr.Timeout = 5000;
            RunJobResult res = RunJobResult.InternalServerError;

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)wr.GetResponse())
                res = response.StatusCode;
            }
            catch (WebException ex)
            {
                // ex.Response is null after the 5-second timeout or a refused connection, so the
                // default InternalServerError stays in place in those cases.
                using (HttpWebResponse response = (HttpWebResponse)ex.Response)
                if (response != null) res = response.StatusCode;
            }

            return res;

        }

        /// <summary>
        /// Same request building and status mapping as ResetJob, but it calls the runjob path
        /// instead of resetjob.
        /// </summary>
        public static RunJobResult RunJob(string jobName)
        {
            string url = string.Format("http://{0}:{1}/remotecontrol/runjob?jobname={2}", HostName, ServerConfig.GetInstance().HttpServer.Port, Uri.EscapeDataString(jobName ?? string.Empty));
            HttpWebRequest wr = (HttpWebRequest)WebRequest.CreateHttp(url);
            wr.Timeout = 5000;
            RunJobResult res = RunJobResult.InternalServerError;

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)wr.GetResponse())
                res = response.StatusCode;
            }
            catch (WebException ex)
            {
                using (HttpWebResponse response = (HttpWebResponse)ex.Response)
                if (response != null) res = response.StatusCode;
            }

            return res;
        }

        public static string JVMPath
        {
            get { return Ftp4EloGlobals.JVMPath; }
            set { Ftp4EloGlobals.JVMPath = value; }
        }

        public static string LibPath
        {
            get { return Ftp4EloGlobals.LibPath; }
            set { Ftp4EloGlobals.LibPath = value; }
        }

        /// <summary>
        /// Features are recomputed only for a non-null certificate that differs from the current
        /// one, and only while FixedFeatures is false; a null or equal value is simply stored.
        /// Assigning EnabledFeatures at the end rebuilds the tree.
        /// </summary>
        public LicenseCertificate LicenseCertificate
        {
            get { return this.m_licenseCertificate; }
            set
            {
                if (value != null && !value.Equals(this.m_licenseCertificate))
                {
                    this.m_licenseCertificate = value;
                    if (!FixedFeatures)
                    {
                        FeatureList enabledFeatures = FeatureList.Advanced;
                        // No options, or exactly one option named 'Core', leaves Advanced.
                        // Otherwise the set starts at Core and each option name that parses
                        // case-insensitively as a FeatureList is OR-ed in, with unknown names
                        // ignored: options 'Backup' and 'tasks' give Core|Backup|Tasks.
                        if (this.m_licenseCertificate.Options.Count > 0 && (this.m_licenseCertificate.Options[0].Name != "Core" || this.m_licenseCertificate.Options.Count != 1))
                        {
                            enabledFeatures = FeatureList.Core;
                            foreach (var o in this.m_licenseCertificate.Options)
                            {
                                FeatureList fl;
                                if (Enum.TryParse<FeatureList>(o.Name, true, out fl))
                                {
                                    enabledFeatures |= fl;
                                }
                            }
                        }

                        EnabledFeatures = enabledFeatures;
                    }
                }
                else this.m_licenseCertificate = value;
            }
        }


        public static int? ServiceRefreshInterval
        {
            get
            {
                return m_serviceRefreshInterval;
            }
            set
            {
                m_serviceRefreshInterval = value;
            }
        }

        public static bool NoServiceControl
        {
            get
            {
                return m_noServiceControl;
            }
            set
            {
                m_noServiceControl = value;
            }
        }

        public static string ServiceName
        {
            get { return Ftp4EloGlobals.ServiceName; }
            set { Ftp4EloGlobals.ServiceName = value; }
        }

        public static string SupportToolPath
        {
            get
            {
                return m_supportToolPath;
            }

            set
            {
                m_supportToolPath = value;
            }
        }

        private IEnumerable<TreeListNode> GetAllTreeNodes()
        {
            return FlattenNodes(m_treeView.Nodes);
        }

        /// <summary>
        /// Walks the tree depth-first, yielding each node before its children, top level included.
        /// The walk is lazy, so nodes are visited only as the caller enumerates.
        /// </summary>
        private IEnumerable<TreeListNode> FlattenNodes(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                yield return node;

                foreach (var child in FlattenNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Points to the folder the static constructor created under the system temp path.
        /// </summary>
        public static string TempDir
        {
            get { return m_tempDir; }
        }



        /// <summary>
        /// When true, assigning a license certificate leaves EnabledFeatures untouched.
        /// </summary>
        public static bool FixedFeatures { get; set; }

        /// <summary>
        /// Records the Main page's group count only on the first call that has a page. Groups added
        /// later by InstallActionButtons therefore never count toward the baseline.
        /// </summary>
        private void RememberMainRibbonGroups(RibbonPage ribbonPage)
        {
            if (ribbonPage == null || m_baseMainRibbonGroupCount >= 0) return;
            m_baseMainRibbonGroupCount = ribbonPage.Groups.Count;
        }

        /// <summary>
        /// Removes groups from the end of the Main page until only the baseline count remains, so
        /// this drops exactly the dynamic groups only if they were appended after the built-in
        /// ones. Returns without change when the form has no ribbon or no page titled Main.
        /// </summary>
        private void ResetDynamicMainRibbonGroups()
        {
            var form = m_mainForm;
            var ribbonControl = form.Controls.OfType<RibbonControl>().FirstOrDefault();
            var ribbonPage = ribbonControl?.Pages.Where(i => i.Text == "Main").FirstOrDefault();
            if (ribbonPage == null) return;

            RememberMainRibbonGroups(ribbonPage);

            while (ribbonPage.Groups.Count > m_baseMainRibbonGroupCount)
            {
                ribbonPage.Groups.RemoveAt(ribbonPage.Groups.Count - 1);
            }
        }

        /// <summary>
        /// Clears the separator before each installed link. A link shows its text only when its
        /// item caption is non-blank and not the literal '&amp;Caption'; any other link shows its
        /// icon alone. A null group list and null entries are skipped.
        /// </summary>
        private void ApplyActionIcons(IEnumerable<RibbonPageGroup> ribbonGroups)
        {
            foreach (var group in (ribbonGroups ?? Enumerable.Empty<RibbonPageGroup>()).Where(i => i != null))
            {
                foreach (BarItemLink link in group.ItemLinks)
                {
                    bool hasRealLabel = !string.IsNullOrWhiteSpace(link.Item.Caption)
                        && !string.Equals(link.Item.Caption, "&Caption", StringComparison.Ordinal);

                    link.BeginGroup = false;
                    link.ShowItemText = hasRealLabel;
                }
            }
        }
    }
}
