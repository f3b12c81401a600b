using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A sample XML file for simulation runs of import rules, kept in the ServerConfigCache. A
    /// relative FileName (and XslStylesheet) is relative to the configuration folder; the Guid
    /// identifies the file in the history of choices per import rule.
    /// </summary>
    [Serializable]
    public class XMLSimulationFile
    {
        private Guid m_guid = Guid.NewGuid();
        private string m_fileName = null;
        private string m_caption = null;
        private string m_xslStylesheet = null;
        private bool m_isNewFile = false;

        public XMLSimulationFile()
        {
        }

        [XmlAttribute]
        public Guid Guid
        {
            get { return m_guid; }
            set { m_guid = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }

        /// <summary>
        /// An XSL stylesheet the sample is transformed with before the simulation (optional).
        /// </summary>
        public string XslStylesheet
        {
            get { return m_xslStylesheet; }
            set { m_xslStylesheet = value; }
        }

        /// <summary>
        /// Set for a file added to the list since the cache was last read; not saved.
        /// </summary>
        [XmlIgnore]
        public bool IsNewFile
        {
            get { return m_isNewFile; }
            set { m_isNewFile = value; }
        }

        /// <summary>
        /// Two entries are the same sample file when their Guids are equal (the ribbon compares
        /// its selection with the entries of the cache).
        /// </summary>
        public override bool Equals(object obj)
        {
            XMLSimulationFile other = obj as XMLSimulationFile;
            return other != null && other.m_guid == m_guid;
        }

        public override int GetHashCode()
        {
            return m_guid.GetHashCode();
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(m_caption))
                return m_caption;
            return m_fileName ?? string.Empty;
        }
    }
}
