// Stand-in for the vendor's ELO index server wrapper (Belveza.Runtime.Wrappers.ELOIndexServerBS,
// stubs/Elo): the settings of one index server login.
namespace Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration
{
    public class ELOIXConfig
    {
        /// <summary>
        /// The index server URL; in this stand-in the repository file it names (a local path or a
        /// file: URL).
        /// </summary>
        public string IndexServerURL { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// A user the session acts for; empty logs in as UserName.
        /// </summary>
        public string RunAs { get; set; }
        /// <summary>
        /// The application name the server shows for the session.
        /// </summary>
        public string ApplicationID { get; set; }
        /// <summary>
        /// The mask new archive folders get.
        /// </summary>
        public string StructureMaskID { get; set; }
        /// <summary>
        /// The ELO client language, e.g. "de".
        /// </summary>
        public string Language { get; set; }
    }
}
