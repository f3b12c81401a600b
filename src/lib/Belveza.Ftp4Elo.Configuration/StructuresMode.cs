namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// How an import rule files its documents: along its structure tree, or by the ELO index
    /// (ELOAutoIndex) of the keywording form. None files without either (the rule's editor then
    /// ticks neither box).
    /// </summary>
    public enum StructuresMode
    {
        None = 0,
        StructureFromTree = 1,
        StructureFromELOIndex = 2
    }
}
