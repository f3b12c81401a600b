using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// One level of a structure tree: the children of Parent (null for the top level, the
    /// StructureTree).
    /// </summary>
    [Serializable]
    public class ElementCollection : BindingList<Element>
    {
        private Element m_parent;

        public ElementCollection()
        {
        }

        public ElementCollection(Element parent)
        {
            m_parent = parent;
        }

        /// <summary>
        /// The node whose Children this is; null for the top level.
        /// </summary>
        [XmlIgnore]
        public Element Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// The node of this level with that Value (exactly, as folder names are compared by the
        /// repository), or null.
        /// </summary>
        public Element FindByValue(string value)
        {
            return this.FirstOrDefault(i => i != null && string.Equals(i.Value, value, StringComparison.Ordinal));
        }

        /// <summary>
        /// Whether this level or any level below it holds a DocumentMap leaf.
        /// </summary>
        public bool HasDocument()
        {
            return this.Any(i => i != null && (i.Type == ElementType.DocumentMap || i.Children.HasDocument()));
        }
    }
}
