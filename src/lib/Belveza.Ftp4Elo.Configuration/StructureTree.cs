using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The top level of an import rule's structure tree (StructuresMode.StructureFromTree): each
    /// path from a top node down to a StructureMap/DocumentMap leaf is a filing path.
    /// </summary>
    [Serializable]
    public class StructureTree : ElementCollection
    {
        public StructureTree()
        {
        }
    }
}
