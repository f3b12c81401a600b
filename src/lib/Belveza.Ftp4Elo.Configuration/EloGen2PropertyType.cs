namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The type of a field of an ELO mask of the second form generation.
    /// </summary>
    public enum EloGen2PropertyType
    {
        Text = 0,
        Integer = 1,
        Date = 2,
        DateTime = 3,
        Float = 4,
        Email = 5,
        Link = 6
    }
}
