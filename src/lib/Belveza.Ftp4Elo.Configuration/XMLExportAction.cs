using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Exports the documents of the job's repository as XML meta documents: the metadata, the
    /// document files, or both.
    /// </summary>
    [Serializable]
    public class XMLExportAction : Action
    {
        public XMLExportAction()
        {
            ExportDocumentFiles = true;
            ExportMetadata = true;
        }

        public bool ExportDocumentFiles { get; set; }

        public bool ExportMetadata { get; set; }

        public override string ToString()
        {
            return "XML export";
        }
    }
}
