using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    /// <summary>
    /// What Gen1FormPartExporter.LoadActionDefinitionInfo read from an existing ELO action
    /// definition (*.action.json under "Action definitions" of the export folder) and the
    /// localization files beside it. Empty (Json null) when the folder holds no action file.
    /// </summary>
    public class ActionDefinitionInfo
    {
        private Dictionary<string, Dictionary<string, string>> m_localizations = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public ActionDefinitionInfo()
        {
        }

        public string ActionFileName { get; set; }

        public string ActionFilePath { get; set; }

        public string BandName { get; set; }

        public string BandTextKey { get; set; }

        public string ButtonName { get; set; }

        public string ButtonId { get; set; }

        public string ButtonTextKey { get; set; }

        public JObject Json { get; set; }

        /// <summary>
        /// Culture ("" for the neutral file) to key to text.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Localizations
        {
            get { return m_localizations; }
            set { m_localizations = value ?? new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase); }
        }
    }

    /// <summary>
    /// The full paths of the files Gen1FormPartExporter.ExportFiles wrote; a part that was not
    /// written is null or empty.
    /// </summary>
    public class Gen1ExportResult
    {
        private List<string> m_localizationFileNames = new List<string>();

        public Gen1ExportResult()
        {
        }

        public string BasicFileName { get; set; }

        public string HeaderFileName { get; set; }

        public string FileUploadPartFileName { get; set; }

        public string ValidityScriptFileName { get; set; }

        public string UploadScriptFileName { get; set; }

        public string SapIdxConnectorScriptFileName { get; set; }

        public string ActionDefinitionFileName { get; set; }

        public string IconFileName { get; set; }

        public string WorkflowFileName { get; set; }

        public List<string> LocalizationFileNames
        {
            get { return m_localizationFileNames; }
            set { m_localizationFileNames = value ?? new List<string>(); }
        }
    }

    /// <summary>
    /// The parts of a workflow node's form spec "[form(title,key)]".
    /// </summary>
    public class WorkflowFormSpec
    {
        public WorkflowFormSpec()
        {
        }

        public string FormName { get; set; }

        public string TitleKey { get; set; }

        public string FormKey { get; set; }
    }
}
