using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The meta mappings of an import rule (or of a structure tree element).
    /// </summary>
    [Serializable]
    public class MetaMappingCollection : BindingList<MetaMapping>
    {
        [NonSerialized]
        private ImportRule m_parentRule;

        public MetaMappingCollection()
        {
        }

        /// <summary>
        /// The rule whose MetaMappings this is; null for the mappings of a structure tree element
        /// and for a list that belongs to no rule yet.
        /// </summary>
        [XmlIgnore]
        public ImportRule ParentRule
        {
            get { return m_parentRule; }
            internal set { m_parentRule = value; }
        }
    }
}
