using System;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A node of an import rule's structure tree. A folder node names a folder level by its
    /// Value (an expression, or a fixed name in quotes); a StructureMap/DocumentMap leaf marks
    /// where the structure ends and how the document is filed there.
    /// </summary>
    [Serializable]
    public class Element : CloningBase<Element>
    {
        private ElementCollection m_children;
        private MetaMappingCollection m_metaMappings = new MetaMappingCollection();

        public Element()
        {
            m_children = new ElementCollection(this);
        }

        public ElementType Type { get; set; }

        /// <summary>
        /// The folder name expression of a folder node.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The expression that decides whether the node applies; empty means always.
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// The mask of a folder the import creates.
        /// </summary>
        public string MaskId { get; set; }

        /// <summary>
        /// The object type of a folder the import creates.
        /// </summary>
        public int ObjectType { get; set; }

        /// <summary>
        /// Whether the folder must exist already (it is not created).
        /// </summary>
        public bool MustExist { get; set; }

        /// <summary>
        /// Whether an existing folder is found by the start of its name.
        /// </summary>
        public bool PartialName { get; set; }

        /// <summary>
        /// What is done when Value gives an empty folder name.
        /// </summary>
        public string EmptyFolderBehavior { get; set; }

        /// <summary>
        /// The sort order of a folder the import creates.
        /// </summary>
        public string SortMode { get; set; }

        /// <summary>
        /// The business object mapping (BusinessObjectMapping.ID) a created folder is keyworded
        /// with.
        /// </summary>
        public Guid? BusinessObjectMappingID { get; set; }

        /// <summary>
        /// The keywording of a folder the import creates.
        /// </summary>
        public MetaMappingCollection MetaMappings
        {
            get { return m_metaMappings; }
            set { m_metaMappings = value ?? new MetaMappingCollection(); }
        }

        /// <summary>
        /// The next level below this node; its Parent is this node.
        /// </summary>
        public ElementCollection Children
        {
            get { return m_children; }
        }

        /// <summary>
        /// The first direct child of that type, or null.
        /// </summary>
        public Element FindByType(ElementType type)
        {
            return m_children.FirstOrDefault(i => i != null && i.Type == type);
        }

        public override string ToString()
        {
            return Type == ElementType.Folder ? Value : Type.ToString();
        }
    }
}
