namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The kind of a structure tree element: a folder level (its Value is the folder name
    /// expression), or the leaf that says where the structure ends (StructureMap) or where the
    /// document itself is filed (DocumentMap).
    /// </summary>
    public enum ElementType
    {
        Folder = 0,
        StructureMap = 1,
        DocumentMap = 2
    }
}
