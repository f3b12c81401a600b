using System;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Hands the job's documents to the automation service, which processes them by the rules
    /// of its import-rules file (the rule editor opens with this action as its context).
    /// </summary>
    [Serializable]
    public class AutomationServiceAction : Action, IImportRuleAction
    {
        /// <summary>
        /// The import-rules file (importrules*.xml), relative to the configuration folder.
        /// </summary>
        public string ImportRulesFile { get; set; }

        public override string ToString()
        {
            return "Automation service";
        }
    }
}
