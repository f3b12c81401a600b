using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The import rules of one rule file (ImportRulesDefFile.ImportRules). A rule added or put into
    /// the list (by XmlSerializer on load, by the grid, by "Copy item") gets this list as its
    /// Parent, so ImportRule.Parent.Parent is the file it belongs to.
    /// </summary>
    [Serializable]
    public class ImportRuleCollection : BindingList<ImportRule>
    {
        [NonSerialized]
        private ImportRulesDefFile m_parent;

        public ImportRuleCollection()
        {
        }

        public ImportRuleCollection(ImportRulesDefFile parent)
        {
            m_parent = parent;
        }

        [XmlIgnore]
        public ImportRulesDefFile Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        protected override void InsertItem(int index, ImportRule item)
        {
            if (item != null)
                item.Parent = this;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, ImportRule item)
        {
            if (item != null)
                item.Parent = this;
            base.SetItem(index, item);
        }
    }
}
