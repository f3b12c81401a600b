namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The kind of mask a DocTypeDefinition describes, which decides the property types its
    /// fields can have: General (GeneralPropertyType) for any repository, EloGen1/EloGen2
    /// (EloGen1PropertyType/EloGen2PropertyType) for the masks of ELO's first and second
    /// generation forms. AutomaticDetection leaves the choice to the doc type synchronisation.
    /// </summary>
    public enum DocTypeSchema
    {
        AutomaticDetection = 0,
        General = 1,

        /// <summary>
        /// Another name of General.
        /// </summary>
        Generic = General,

        EloGen1 = 2,
        EloGen2 = 3
    }
}
