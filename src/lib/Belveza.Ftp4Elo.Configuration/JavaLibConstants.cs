namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Names in the import service's Java libraries (Ftp4EloGlobals.LibPath) that the
    /// configuration program runs through Tools.PrepareJVMProcess.
    /// </summary>
    public static class JavaLibConstants
    {
        /// <summary>
        /// The service's main library.
        /// </summary>
        public const string MAIN_JAR_FILE = "belveza-ftp4elo.jar";

        /// <summary>
        /// Runs an XML import rule on sample files (arguments /c config dir, /d rules file,
        /// /a action, /i input file).
        /// </summary>
        public const string CLASS_XML_IMPORT_ACTION = "belveza.ftp4elo.actions.XMLImportAction";

        /// <summary>
        /// Converts a meta file with a meta document format (arguments /i input, /o output,
        /// /fmt format file, /workdir config dir).
        /// </summary>
        public const string CLASS_META_FILE_CONVERTER = "belveza.ftp4elo.meta.MetaFileConverter";
    }
}
