using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Belveza.Ftp4Elo.Configuration.Monitoring;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The server configuration of the import service, kept in server.xml in the configuration
    /// folder (Ftp4EloGlobals.ConfigPath) and written by XmlSerializer. Every list section is a
    /// ServerConfigCollection owned by this object, so a change through a list (or a changed
    /// settings value) marks the configuration dirty until it is saved.
    /// </summary>
    [XmlRoot("ServerConfig")]
    public class ServerConfig : IDirty
    {
        public const string DefaultFileName = "server.xml";

        #region Private data members

        private static readonly object m_lock = new object();
        private static ServerConfig m_instance = null;

        private string m_fileName = null;
        private bool m_isDirty = false;

        private string m_udsInstallPath = null;
        private string m_eloInstallPath = null;

        private RepositoryCollection m_repositories = new RepositoryCollection();
        private DataSourceCollection m_dataSources = new DataSourceCollection();
        private ImportDirCollection m_importDirs = new ImportDirCollection();
        private XMLMetaDocumentFormatRegistry m_formatRegistry = new XMLMetaDocumentFormatRegistry();
        private HttpServerSettings m_httpServer = new HttpServerSettings();
        private FtpServerSettings m_ftpServer = new FtpServerSettings();
        private SftpServerSettings m_sftpServer = new SftpServerSettings();
        private SyslogSettings m_syslog = new SyslogSettings();
        private ServerConfigCollection<LPRPortSettings> m_lprPorts = new ServerConfigCollection<LPRPortSettings>();
        private ServerConfigCollection<ServicePool> m_servicePools = new ServerConfigCollection<ServicePool>();
        private MonitoringConfig m_monitoringConfig = new MonitoringConfig();
        private ServerConfigCollection<BackupTarget> m_backupTargets = new ServerConfigCollection<BackupTarget>();
        private ServerConfigCollection<TaskItem> m_scheduledTasks = new ServerConfigCollection<TaskItem>();
        private GlobalSettings m_globalSettings = new GlobalSettings();

        #endregion

        #region Constructors

        public ServerConfig()
        {
            AttachSections();
        }

        #endregion

        #region Instance and persistence

        /// <summary>
        /// The configuration of the current configuration folder. It is read from its server.xml on
        /// first use (a folder without one starts an empty configuration) and read again when
        /// Ftp4EloGlobals.ConfigPath has since been pointed at another folder (unsaved changes of
        /// the previous one are dropped then).
        /// </summary>
        public static ServerConfig GetInstance()
        {
            string configPath = Ftp4EloGlobals.ConfigPath;
            if (string.IsNullOrEmpty(configPath))
                throw new InvalidOperationException("The configuration folder (Ftp4EloGlobals.ConfigPath) is not set.");

            string fileName = Path.GetFullPath(Path.Combine(configPath, DefaultFileName));
            lock (m_lock)
            {
                if (m_instance == null || !string.Equals(m_instance.FileName, fileName, StringComparison.OrdinalIgnoreCase))
                    m_instance = Load(fileName);
                return m_instance;
            }
        }

        /// <summary>
        /// Reads a server configuration file. A missing file gives an empty configuration that
        /// Save() will create under that name.
        /// </summary>
        public static ServerConfig Load(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            fileName = Path.GetFullPath(fileName);
            ServerConfig config;
            if (File.Exists(fileName))
            {
                try
                {
                    using (var stream = File.OpenRead(fileName))
                    {
                        config = (ServerConfig)CreateSerializer().Deserialize(stream);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    throw new InvalidDataException(string.Format("The server configuration {0} cannot be read: {1}", fileName, (ex.InnerException ?? ex).Message), ex);
                }
            }
            else
            {
                config = new ServerConfig();
            }

            config.m_fileName = fileName;
            config.AttachSections();
            config.m_isDirty = false;
            return config;
        }

        /// <summary>
        /// Writes the configuration to FileName and clears IsDirty.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(m_fileName))
                throw new InvalidOperationException("The server configuration has no file name.");

            WriteTo(m_fileName);
            m_isDirty = false;
        }

        /// <summary>
        /// Writes the configuration to another file (e.g. a simulation folder); FileName and
        /// IsDirty stay as they are.
        /// </summary>
        public void SaveCopy(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            WriteTo(Path.GetFullPath(fileName));
        }

        public void SetDirty()
        {
            m_isDirty = true;
        }

        private void WriteTo(string fileName)
        {
            // Serialized into memory first, so a failure leaves the existing file untouched.
            byte[] data;
            using (var stream = new MemoryStream())
            {
                var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    CreateSerializer().Serialize(writer, this);
                }
                data = stream.ToArray();
            }

            string directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            File.WriteAllBytes(fileName, data);
        }

        private static XmlSerializer CreateSerializer()
        {
            return new XmlSerializer(typeof(ServerConfig));
        }

        #endregion

        #region Import jobs

        /// <summary>
        /// Adds a deep copy of the job with alias <paramref name="sourceAlias"/> under the alias
        /// <paramref name="targetAlias"/>, right after the source, and marks the configuration
        /// dirty. With <paramref name="disableCopy"/> the copy starts disabled, so the service
        /// does not run two jobs on one folder before the copy is changed. Aliases are compared
        /// case-insensitively; an unknown source or a target alias already in use is refused.
        /// </summary>
        public ImportDir CopyImportDir(string sourceAlias, string targetAlias, bool disableCopy)
        {
            if (string.IsNullOrWhiteSpace(targetAlias))
                throw new ArgumentException("The new alias of the import job is empty.", nameof(targetAlias));

            ImportDir source = m_importDirs.GetByAlias(sourceAlias);
            if (source == null)
                throw new ArgumentException(string.Format("There is no import job with the alias \"{0}\".", sourceAlias), nameof(sourceAlias));
            if (m_importDirs.GetByAlias(targetAlias) != null)
                throw new ArgumentException(string.Format("An import job with the alias \"{0}\" exists already.", targetAlias), nameof(targetAlias));

            ImportDir copy = source.Clone();
            copy.Alias = targetAlias;
            if (disableCopy)
                copy.Enabled = false;
            m_importDirs.Insert(m_importDirs.IndexOf(source) + 1, copy);
            SetDirty();
            return copy;
        }

        #endregion

        #region Ownership of the sections

        /// <summary>
        /// Makes this configuration the owner of every list section (so ListControl can reach it
        /// through IAssociatedServerConfig) and listens to the lists and settings sections, so a
        /// change marks the configuration dirty. Safe to call again after a section is replaced.
        /// </summary>
        private void AttachSections()
        {
            Adopt(m_repositories);
            Adopt(m_dataSources);
            Adopt(m_importDirs);
            Adopt(m_formatRegistry.Formats);
            Adopt(m_lprPorts);
            Adopt(m_servicePools);
            Adopt(m_monitoringConfig.Alerts);
            Adopt(m_monitoringConfig.Sources);
            Adopt(m_backupTargets);
            Adopt(m_scheduledTasks);
            Adopt(m_syslog.Bindings);
            Adopt(m_syslog.ForwardingServers);

            foreach (LPRPortSettings port in m_lprPorts)
                port.ParentConfig = this;
            m_importDirs.RestoreParents();

            m_httpServer.PropertyChanged -= Section_PropertyChanged;
            m_httpServer.PropertyChanged += Section_PropertyChanged;
            m_ftpServer.PropertyChanged -= Section_PropertyChanged;
            m_ftpServer.PropertyChanged += Section_PropertyChanged;
            m_sftpServer.PropertyChanged -= Section_PropertyChanged;
            m_sftpServer.PropertyChanged += Section_PropertyChanged;
            m_syslog.PropertyChanged -= Section_PropertyChanged;
            m_syslog.PropertyChanged += Section_PropertyChanged;
            m_globalSettings.PropertyChanged -= Section_PropertyChanged;
            m_globalSettings.PropertyChanged += Section_PropertyChanged;
            m_monitoringConfig.PropertyChanged -= Section_PropertyChanged;
            m_monitoringConfig.PropertyChanged += Section_PropertyChanged;
        }

        private void Adopt<T>(ServerConfigCollection<T> list)
        {
            list.SetServerConfig(this);
            list.ListChanged -= List_ListChanged;
            list.ListChanged += List_ListChanged;
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // Ports added through the grid's new-item row learn their owner here.
                    if (sender == m_lprPorts && e.NewIndex >= 0 && e.NewIndex < m_lprPorts.Count && m_lprPorts[e.NewIndex] != null)
                        m_lprPorts[e.NewIndex].ParentConfig = this;
                    SetDirty();
                    break;
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemChanged:
                case ListChangedType.ItemMoved:
                case ListChangedType.Reset:
                    SetDirty();
                    break;
            }
        }

        private void Section_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A section may have swapped one of its lists; the new one needs its owner too.
            AttachSections();
            SetDirty();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Full path of the server.xml this configuration was read from and is saved to.
        /// </summary>
        [XmlIgnore]
        public string FileName
        {
            get { return m_fileName; }
        }

        [XmlIgnore]
        public bool IsDirty
        {
            get { return m_isDirty; }
            set { m_isDirty = value; }
        }

        /// <summary>
        /// Installation folder of ELO's UDS4 set by the user; empty means "detect".
        /// </summary>
        public string UDSInstallPath
        {
            get { return m_udsInstallPath; }
            set
            {
                if ((m_udsInstallPath ?? string.Empty) == (value ?? string.Empty))
                    return;
                m_udsInstallPath = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Installation folder of ELO set by the user; empty means "detect".
        /// </summary>
        public string ELOInstallPath
        {
            get { return m_eloInstallPath; }
            set
            {
                if ((m_eloInstallPath ?? string.Empty) == (value ?? string.Empty))
                    return;
                m_eloInstallPath = value;
                SetDirty();
            }
        }

        public RepositoryCollection Repositories
        {
            get { return m_repositories; }
            set
            {
                m_repositories = value ?? new RepositoryCollection();
                AttachSections();
            }
        }

        public DataSourceCollection DataSources
        {
            get { return m_dataSources; }
            set
            {
                m_dataSources = value ?? new DataSourceCollection();
                AttachSections();
            }
        }

        /// <summary>
        /// The import jobs, in the order the service numbers them.
        /// </summary>
        public ImportDirCollection ImportDirs
        {
            get { return m_importDirs; }
            set
            {
                m_importDirs = value ?? new ImportDirCollection();
                AttachSections();
            }
        }

        /// <summary>
        /// The same list as ImportDirs (the name some screens use); not written to server.xml.
        /// </summary>
        [XmlIgnore]
        public ImportDirCollection ImportDirectories
        {
            get { return ImportDirs; }
            set { ImportDirs = value; }
        }

        public XMLMetaDocumentFormatRegistry FormatRegistry
        {
            get { return m_formatRegistry; }
            set
            {
                m_formatRegistry = value ?? new XMLMetaDocumentFormatRegistry();
                AttachSections();
            }
        }

        public HttpServerSettings HttpServer
        {
            get { return m_httpServer; }
            set
            {
                m_httpServer = value ?? new HttpServerSettings();
                AttachSections();
            }
        }

        public FtpServerSettings FtpServer
        {
            get { return m_ftpServer; }
            set
            {
                m_ftpServer = value ?? new FtpServerSettings();
                AttachSections();
            }
        }

        public SftpServerSettings SftpServer
        {
            get { return m_sftpServer; }
            set
            {
                m_sftpServer = value ?? new SftpServerSettings();
                AttachSections();
            }
        }

        public SyslogSettings Syslog
        {
            get { return m_syslog; }
            set
            {
                m_syslog = value ?? new SyslogSettings();
                AttachSections();
            }
        }

        public ServerConfigCollection<LPRPortSettings> LPRPorts
        {
            get { return m_lprPorts; }
            set
            {
                m_lprPorts = value ?? new ServerConfigCollection<LPRPortSettings>();
                AttachSections();
            }
        }

        public ServerConfigCollection<ServicePool> ServicePools
        {
            get { return m_servicePools; }
            set
            {
                m_servicePools = value ?? new ServerConfigCollection<ServicePool>();
                AttachSections();
            }
        }

        public MonitoringConfig MonitoringConfig
        {
            get { return m_monitoringConfig; }
            set
            {
                m_monitoringConfig = value ?? new MonitoringConfig();
                AttachSections();
            }
        }

        public ServerConfigCollection<BackupTarget> BackupTargets
        {
            get { return m_backupTargets; }
            set
            {
                m_backupTargets = value ?? new ServerConfigCollection<BackupTarget>();
                AttachSections();
            }
        }

        public ServerConfigCollection<TaskItem> ScheduledTasks
        {
            get { return m_scheduledTasks; }
            set
            {
                m_scheduledTasks = value ?? new ServerConfigCollection<TaskItem>();
                AttachSections();
            }
        }

        public GlobalSettings GlobalSettings
        {
            get { return m_globalSettings; }
            set
            {
                m_globalSettings = value ?? new GlobalSettings();
                AttachSections();
            }
        }

        #endregion
    }
}
