/*
 * Holds the server configuration's meta formats in one collection; the setter turns null into an
 * empty collection, so Formats is never null for callers.
 */
using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The meta formats of the ServerConfig (ServerConfig.FormatRegistry).
    /// </summary>
    [Serializable]
    public class XMLMetaDocumentFormatRegistry
    {
        private ServerConfigCollection<XMLMetaDocumentFormat> m_formats = new ServerConfigCollection<XMLMetaDocumentFormat>();

        public XMLMetaDocumentFormatRegistry()
        {
        }

        public ServerConfigCollection<XMLMetaDocumentFormat> Formats
        {
            get { return m_formats; }
            set { m_formats = value ?? new ServerConfigCollection<XMLMetaDocumentFormat>(); }
        }
    }
}
