namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// An action that owns an import-rules file (importrules*.xml in the configuration folder).
    /// ImportRulesFile is normally relative to that folder; a rooted path is used as it is. The
    /// UI's rule editor (Extensions.EditImportRules) casts an IImportRuleAction to Action to reach
    /// the job above it, so only Action classes implement it.
    /// </summary>
    public interface IImportRuleAction
    {
        string ImportRulesFile { get; set; }
    }
}
