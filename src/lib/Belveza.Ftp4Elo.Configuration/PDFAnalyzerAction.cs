using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Analyzes PDF files by the patterns of a pattern file (patterns*.xml, relative to the
    /// configuration folder) and writes the results, the page text and the (clipped or unclipped)
    /// pages to OutputDir.
    /// </summary>
    [Serializable]
    public class PDFAnalyzerAction : Action
    {
        public string OutputDir { get; set; }

        public string PatternFile { get; set; }

        public bool ExportMetadata { get; set; }

        public bool ExportTextFiles { get; set; }

        public bool ClipPages { get; set; }

        public bool UnclipPages { get; set; }

        /// <summary>
        /// Writes the resulting PDFs as PDF/A-1b.
        /// </summary>
        public bool UsePDFABMode { get; set; }

        public override string ToString()
        {
            return "PDF analyzer";
        }
    }
}
