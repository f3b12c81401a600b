using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// One import rules file (importrules*.xml in the configuration folder, named by the
    /// ImportRulesFile of the XML import actions): a namespace and the rules, written by
    /// XmlSerializer as &lt;ImportRules Namespace="..."&gt;&lt;ImportRule&gt;...&lt;/ImportRule&gt;...&lt;/ImportRules&gt;.
    /// </summary>
    [XmlRoot("ImportRules")]
    public class ImportRulesDefFile
    {
        #region Private data members

        private static readonly object m_serializerLock = new object();
        private static XmlSerializer m_serializer = null;

        private string m_fileName = null;
        private string m_namespace = null;
        private ImportRuleCollection m_importRules;

        #endregion

        #region Constructors

        public ImportRulesDefFile()
        {
            m_importRules = new ImportRuleCollection(this);
        }

        #endregion

        #region Persistence

        /// <summary>
        /// Reads a rule file; FileName becomes its full path. A file that is no rule file throws
        /// InvalidDataException.
        /// </summary>
        public static ImportRulesDefFile FromFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            fileName = Path.GetFullPath(fileName);
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The import rules file " + fileName + " does not exist.", fileName);

            ImportRulesDefFile file;
            try
            {
                using (var stream = File.OpenRead(fileName))
                {
                    file = (ImportRulesDefFile)GetSerializer().Deserialize(stream);
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidDataException(string.Format("The import rules file {0} cannot be read: {1}", fileName, (ex.InnerException ?? ex).Message), ex);
            }

            file.m_fileName = fileName;
            file.AttachRules();
            return file;
        }

        /// <summary>
        /// Writes the rules to FileName.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(m_fileName))
                throw new InvalidOperationException("The import rules file has no file name.");

            WriteTo(m_fileName);
        }

        /// <summary>
        /// Writes the rules to fileName, which becomes the FileName of this file.
        /// </summary>
        public void Save(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            FileName = fileName;
            Save();
        }

        /// <summary>
        /// Writes the rules to another file (e.g. a simulation folder); FileName stays as it is.
        /// </summary>
        public void SaveCopy(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            WriteTo(Path.GetFullPath(fileName));
        }

        private void WriteTo(string fileName)
        {
            AttachRules();

            // Serialized into memory first, so a failure leaves the existing file untouched.
            byte[] data;
            using (var stream = new MemoryStream())
            {
                var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    GetSerializer().Serialize(writer, this);
                }
                data = stream.ToArray();
            }

            string directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            File.WriteAllBytes(fileName, data);
        }

        private static XmlSerializer GetSerializer()
        {
            lock (m_serializerLock)
            {
                if (m_serializer == null)
                    m_serializer = new XmlSerializer(typeof(ImportRulesDefFile));
                return m_serializer;
            }
        }

        /// <summary>
        /// Makes this file the parent of its rule list and the list the parent of every rule.
        /// </summary>
        private void AttachRules()
        {
            m_importRules.Parent = this;
            foreach (ImportRule rule in m_importRules)
            {
                if (rule != null)
                    rule.Parent = m_importRules;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Full path of the rule file (set by FromFile, or by the caller for a new file).
        /// </summary>
        [XmlIgnore]
        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = string.IsNullOrEmpty(value) ? value : Path.GetFullPath(value); }
        }

        /// <summary>
        /// The namespace (group name) of the rules of this file.
        /// </summary>
        [XmlAttribute]
        public string Namespace
        {
            get { return m_namespace; }
            set { m_namespace = value; }
        }

        [XmlElement("ImportRule")]
        public ImportRuleCollection ImportRules
        {
            get { return m_importRules; }
            set
            {
                m_importRules = value ?? new ImportRuleCollection();
                AttachRules();
            }
        }

        #endregion
    }
}
