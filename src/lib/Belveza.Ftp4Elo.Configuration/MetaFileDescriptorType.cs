namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The kind of meta file an XMLMetaDocumentFormat reads.
    /// </summary>
    public enum MetaFileDescriptorType
    {
        /// <summary>Any XML, turned into a meta document by the format's XSL file.</summary>
        Xml,
        /// <summary>XML read through the XPath of each format property.</summary>
        PresetXml,
        /// <summary>An INI file read by section and name.</summary>
        Inf,
        /// <summary>JSON read through the JSONPath (kept in XPath) of each format property.</summary>
        Json
    }
}
