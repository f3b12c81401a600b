namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The data type of a business object property.
    /// </summary>
    public enum BusinessPropertyType
    {
        Text = 0,
        Integer = 1,
        Decimal = 2,
        Date = 3,
        DateTime = 4,
        List = 5
    }
}
