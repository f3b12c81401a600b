namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The type of a mask field of a DocTypeDefinition, independent of the repository.
    /// </summary>
    public enum GeneralPropertyType
    {
        Text = 0,
        Integer = 1,
        Date = 2,
        DateTime = 3,
        Decimal = 4,
        List = 5,
        Email = 6,
        Link = 7
    }
}
