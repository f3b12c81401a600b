namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// What the keywording preview of the Ftp4Elo client shows: a business object of a rule with
    /// its mask mapping, the import action the rule is run by and the connection to the
    /// repository (an ELOIXWrapper) the form is read from.
    /// </summary>
    public class BusinessObjectContext
    {
        public BusinessObjectContext()
        {
        }

        public BusinessObject Object { get; set; }

        public BusinessObjectMapping Mapping { get; set; }

        public ImportRule ImportRule { get; set; }

        public XMLImportAction ImportAction { get; set; }

        /// <summary>
        /// The logged-in ELOIXWrapper (Belveza.Runtime.Wrappers.ELOIndexServerBS).
        /// </summary>
        public Belveza.Runtime.Wrappers.ELOIndexServerBS.ELOIXWrapper IXWrapper { get; set; }
    }
}
