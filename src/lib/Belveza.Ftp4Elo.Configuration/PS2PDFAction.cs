using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Converts PostScript files (e.g. print jobs of an LPR port) to PDF in OutputDir.
    /// </summary>
    [Serializable]
    public class PS2PDFAction : Action
    {
        public string OutputDir { get; set; }

        /// <summary>
        /// One PDF per page instead of one per PostScript file.
        /// </summary>
        public bool CreateSingleFiles { get; set; }

        /// <summary>
        /// Writes the PDFs as PDF/A-1b.
        /// </summary>
        public bool UsePDFABMode { get; set; }

        public override string ToString()
        {
            return "PostScript to PDF";
        }
    }
}
