/*
 * Loads a file that holds several meta documents under one root element with XmlSerializer, then
 * gives each loaded document the container file's full path, since FileName is not part of the
 * XML.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Belveza.ECM.Formats.Xml
{
    /// <summary>
    /// Several meta documents in one file:
    /// &lt;XMLMetaDocumentContainer&gt;&lt;XMLMetaDocument&gt;...&lt;/XMLMetaDocument&gt;...&lt;/XMLMetaDocumentContainer&gt;.
    /// </summary>
    [Serializable]
    [XmlRoot(RootElementName)]
    public class XMLMetaDocumentContainer
    {
        /// <summary>
        /// XMLMetaDocument.IsValidFile compares a file's root element with this name to report a
        /// container (multi true).
        /// </summary>
        internal const string RootElementName = "XMLMetaDocumentContainer";

        /// <summary>
        /// Never null: it starts empty and the setter replaces null by an empty array, so callers
        /// can iterate without checking.
        /// </summary>
        private XMLMetaDocument[] m_documents = new XMLMetaDocument[0];

        public XMLMetaDocumentContainer()
        {
        }

        /// <summary>
        /// Reads a container file; every document gets the container's full path as FileName. A
        /// file that is no container throws InvalidDataException.
        /// </summary>
        public static XMLMetaDocumentContainer FromFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException(nameof(fileName));

            fileName = Path.GetFullPath(fileName);
            XMLMetaDocumentContainer container;
            try
            {
                using (var stream = File.OpenRead(fileName))
                {
                    container = (XMLMetaDocumentContainer)new XmlSerializer(typeof(XMLMetaDocumentContainer)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException ex)
            {
                // XmlSerializer wraps XML and format errors in InvalidOperationException; the
                // inner message names the actual problem.
                throw new InvalidDataException(string.Format("The file {0} is no XML meta document container: {1}", fileName, (ex.InnerException ?? ex).Message), ex);
            }

            foreach (XMLMetaDocument document in container.Documents)
            {
                // Null entries in the array are skipped.
                if (document != null)
                    document.FileName = fileName;
            }
            return container;
        }

        /// <summary>
        /// Each document is an XMLMetaDocument element directly under the root, with no wrapping
        /// array element.
        /// </summary>
        [XmlElement(XMLMetaDocument.RootElementName)]
        public XMLMetaDocument[] Documents
        {
            get { return m_documents; }
            set { m_documents = value ?? new XMLMetaDocument[0]; }
        }
    }
}
