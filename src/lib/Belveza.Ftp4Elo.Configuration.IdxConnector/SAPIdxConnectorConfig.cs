/*
 * Builds the XML that the SAP IndexConnector reads from a SAPRepository and writes it out.
 * FromRepository copies each setting into a new instance and splits the repository's comma list
 * into a list. Save serializes the result with XmlSerializer, and the file overload hands its
 * stream to the stream overload. Element names follow the property names, except for the two
 * lists, whose wrapper and item names come from attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration.IdxConnector
{
    /// <summary>
    /// The settings of one SAP repository in the form the SAP IndexConnector web application reads
    /// (rep-&lt;alias&gt;.xml in its configuration folder, or the body of its upload request):
    /// the SAP system, the ELO index server it files into and the BAPI actions it offers.
    /// </summary>
    [XmlRoot("SAPIdxConnectorConfig")]
    public class SAPIdxConnectorConfig
    {
        /// <summary>
        /// Both lists start empty, and their setters turn null into an empty list, so
        /// FromRepository can add to them without checks.
        /// </summary>
        private List<string> m_sapRepositories = new List<string>();
        private List<SAPRepositoryAction> m_actions = new List<SAPRepositoryAction>();

        public SAPIdxConnectorConfig()
        {
        }

        public string Alias { get; set; }

        public bool Enabled { get; set; }

        public string SystemID { get; set; }

        public string Client { get; set; }

        /// <summary>
        /// The default SAP content repository.
        /// </summary>
        public string Repository { get; set; }

        /// <summary>
        /// Written as SAPRepositories with one Repository child per entry, one level below the
        /// Repository property's own element.
        /// </summary>
        [XmlArray("SAPRepositories")]
        [XmlArrayItem("Repository")]
        public List<string> SAPRepositories
        {
            get { return m_sapRepositories; }
            set { m_sapRepositories = value ?? new List<string>(); }
        }

        public string IndexServerURL { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Language { get; set; }

        public int MinConnections { get; set; }

        public int MaxConnections { get; set; }

        public string SimulationDir { get; set; }

        [XmlArray("Actions")]
        [XmlArrayItem("Action")]
        public List<SAPRepositoryAction> Actions
        {
            get { return m_actions; }
            set { m_actions = value ?? new List<SAPRepositoryAction>(); }
        }

        public static SAPIdxConnectorConfig FromRepository(SAPRepository repository)
        {
            if (repository == null)
                throw new ArgumentNullException(nameof(repository));

            SAPIdxConnectorConfig config = new SAPIdxConnectorConfig();
            config.Alias = repository.AliasName;
            config.Enabled = repository.Enabled;
            config.SystemID = repository.SystemID;
            config.Client = repository.Client;
            config.Repository = repository.Repository;
            // Example: " A, ,B ,," splits to " A", " ", "B ", which trim to "A", "", "B"; the
            // blank is then dropped, leaving A and B.
            if (!string.IsNullOrEmpty(repository.SAPRepositories))
            {
                config.SAPRepositories.AddRange(repository.SAPRepositories
                    .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(i => i.Trim())
                    .Where(i => i.Length > 0));
            }
            // The repository's Host becomes the index server URL.
            config.IndexServerURL = repository.Host;
            config.UserName = repository.UserName;
            config.Password = repository.Password;
            config.Language = repository.Language;
            config.MinConnections = repository.MinConnections;
            config.MaxConnections = repository.MaxConnections;
            config.SimulationDir = repository.SimulationDir;
            // Null actions are left out; repository.Actions itself must not be null, as Where is
            // called on it.
            config.Actions.AddRange(repository.Actions.Where(i => i != null));
            return config;
        }

        /// <summary>
        /// Writes the configuration as UTF-8 XML; the stream stays open.
        /// </summary>
        public void Save(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));

            // No byte order mark. CloseOutput false leaves the caller's stream open, and disposing
            // the writer flushes the XML into it.
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), CloseOutput = false };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                new XmlSerializer(typeof(SAPIdxConnectorConfig)).Serialize(writer, this);
            }
        }

        public void Save(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            // FileMode.Create makes a new file or truncates an existing one, so any old content is
            // replaced whole.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Save(stream);
            }
        }
    }
}
