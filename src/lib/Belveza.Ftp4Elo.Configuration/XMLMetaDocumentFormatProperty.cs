using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// One value a meta format reads from a meta file into the meta document field Field: by
    /// XPath (and optionally an attribute of the node found) for XML, by JSONPath (also kept in
    /// XPath) for JSON, by Section and Name for INI files.
    /// </summary>
    [Serializable]
    public class XMLMetaDocumentFormatProperty
    {
        public XMLMetaDocumentFormatProperty()
        {
        }

        public string XPath { get; set; }

        /// <summary>
        /// The attribute of the XPath node holding the value; empty takes the node's text.
        /// </summary>
        public string Attribute { get; set; }

        public string Section { get; set; }

        public string Name { get; set; }

        public string Field { get; set; }

        /// <summary>
        /// A meta file without this value is rejected.
        /// </summary>
        public bool Required { get; set; }
    }
}
