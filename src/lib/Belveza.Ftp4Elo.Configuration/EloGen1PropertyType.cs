namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The type of a field of an ELO mask of the first form generation.
    /// </summary>
    public enum EloGen1PropertyType
    {
        Text = 0,
        Integer = 1,
        Date = 2,
        Float = 3,
        List = 4,
        Link = 5
    }
}
