using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// What the configuration program remembers beside the server configuration: the sample XML
    /// files for simulation runs and, per import rule, the sample file last chosen for it. It is
    /// kept in serverconfig.cache.xml in the configuration folder (Ftp4EloGlobals.ConfigPath),
    /// written by XmlSerializer.
    /// </summary>
    [XmlRoot("ServerConfigCache")]
    public class ServerConfigCache
    {
        public const string DefaultFileName = "serverconfig.cache.xml";

        #region Private data members

        private static readonly object m_lock = new object();
        private static ServerConfigCache m_instance = null;

        private string m_fileName = null;
        private XMLSimulationFileCollection m_xmlSimulationFiles = new XMLSimulationFileCollection();
        private ImportRuleSimFileHistory m_importRuleSimFileHistory = new ImportRuleSimFileHistory();

        #endregion

        #region Constructors

        public ServerConfigCache()
        {
        }

        #endregion

        #region Instance and persistence

        /// <summary>
        /// The cache of the current configuration folder, read from its cache file on first use
        /// (a folder without one starts an empty cache) and read again when
        /// Ftp4EloGlobals.ConfigPath has since been pointed at another folder.
        /// </summary>
        public static ServerConfigCache GetInstance()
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
        /// Reads a cache file. A missing file gives an empty cache that Save() creates under that
        /// name; so does an unreadable one, since the cache only holds conveniences.
        /// </summary>
        public static ServerConfigCache Load(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            fileName = Path.GetFullPath(fileName);
            ServerConfigCache cache = null;
            if (File.Exists(fileName))
            {
                try
                {
                    using (var stream = File.OpenRead(fileName))
                    {
                        cache = (ServerConfigCache)CreateSerializer().Deserialize(stream);
                    }
                }
                catch (InvalidOperationException)
                {
                    cache = null;
                }
                catch (XmlException)
                {
                    cache = null;
                }
            }

            if (cache == null)
                cache = new ServerConfigCache();
            cache.m_fileName = fileName;
            return cache;
        }

        /// <summary>
        /// Writes the cache to FileName; new sample files are then no longer new.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(m_fileName))
                throw new InvalidOperationException("The configuration cache has no file name.");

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

            string directory = Path.GetDirectoryName(m_fileName);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            File.WriteAllBytes(m_fileName, data);

            foreach (XMLSimulationFile file in m_xmlSimulationFiles)
            {
                if (file != null)
                    file.IsNewFile = false;
            }
        }

        private static XmlSerializer CreateSerializer()
        {
            return new XmlSerializer(typeof(ServerConfigCache));
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The full path of a sample file: a rooted FileName as it is, a relative one in the
        /// folder of the cache file (the configuration folder). Null for an entry without a name.
        /// </summary>
        public string GetFullPath(XMLSimulationFile file)
        {
            if (file == null)
                throw new ArgumentNullException(nameof(file));
            if (string.IsNullOrEmpty(file.FileName))
                return null;
            if (Path.IsPathRooted(file.FileName))
                return file.FileName;

            string directory = string.IsNullOrEmpty(m_fileName) ? Ftp4EloGlobals.ConfigPath : Path.GetDirectoryName(m_fileName);
            return Path.GetFullPath(Path.Combine(directory, file.FileName));
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Full path of the cache file this cache was read from and is saved to.
        /// </summary>
        [XmlIgnore]
        public string FileName
        {
            get { return m_fileName; }
        }

        [XmlArray("XMLSimulationFiles")]
        [XmlArrayItem("XMLSimulationFile")]
        public XMLSimulationFileCollection XMLSimulationFiles
        {
            get { return m_xmlSimulationFiles; }
            set { m_xmlSimulationFiles = value ?? new XMLSimulationFileCollection(); }
        }

        /// <summary>
        /// The sample file (its Guid string) last chosen per import rule (keyed by the rule's Guid
        /// string).
        /// </summary>
        public ImportRuleSimFileHistory ImportRuleSimFileHistory
        {
            get { return m_importRuleSimFileHistory; }
            set { m_importRuleSimFileHistory = value ?? new ImportRuleSimFileHistory(); }
        }

        #endregion
    }

    /// <summary>
    /// The sample file chosen per import rule. Reading an unknown rule gives null; setting a rule
    /// again replaces its earlier choice, setting null or "" forgets it.
    /// </summary>
    [Serializable]
    public class ImportRuleSimFileHistory
    {
        private List<ImportRuleSimFileHistoryEntry> m_entries = new List<ImportRuleSimFileHistoryEntry>();

        public ImportRuleSimFileHistory()
        {
        }

        [XmlIgnore]
        public string this[string importRuleGuid]
        {
            get
            {
                ImportRuleSimFileHistoryEntry entry = Find(importRuleGuid);
                return entry == null ? null : entry.SimulationFileGuid;
            }
            set
            {
                if (importRuleGuid == null)
                    throw new ArgumentNullException(nameof(importRuleGuid));

                ImportRuleSimFileHistoryEntry entry = Find(importRuleGuid);
                if (string.IsNullOrEmpty(value))
                {
                    if (entry != null)
                        m_entries.Remove(entry);
                }
                else if (entry == null)
                {
                    m_entries.Add(new ImportRuleSimFileHistoryEntry { ImportRuleGuid = importRuleGuid, SimulationFileGuid = value });
                }
                else
                {
                    entry.SimulationFileGuid = value;
                }
            }
        }

        /// <summary>
        /// The stored pairs (for XmlSerializer).
        /// </summary>
        [XmlElement("Entry")]
        public List<ImportRuleSimFileHistoryEntry> Entries
        {
            get { return m_entries; }
            set { m_entries = value ?? new List<ImportRuleSimFileHistoryEntry>(); }
        }

        private ImportRuleSimFileHistoryEntry Find(string importRuleGuid)
        {
            if (importRuleGuid == null)
                return null;

            foreach (ImportRuleSimFileHistoryEntry entry in m_entries)
            {
                if (entry != null && string.Equals(entry.ImportRuleGuid, importRuleGuid, StringComparison.OrdinalIgnoreCase))
                    return entry;
            }
            return null;
        }
    }

    [Serializable]
    public class ImportRuleSimFileHistoryEntry
    {
        [XmlAttribute]
        public string ImportRuleGuid { get; set; }

        [XmlAttribute]
        public string SimulationFileGuid { get; set; }
    }
}
