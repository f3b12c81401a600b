using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Imports the XML meta documents (files matching Extensions in the folder ImportDir) into the
    /// job's repository, by the rules of its import-rules file. MetaFormatId names the meta
    /// document format of the FormatRegistry the files are written in; null means the service's
    /// own XML meta format.
    /// </summary>
    [Serializable]
    public class XMLImportAction : Action, IImportRuleAction
    {
        public XMLImportAction()
        {
            Extensions = "*.xml";
        }

        /// <summary>
        /// The folder the XML meta documents are read from; empty means the job's own folder.
        /// </summary>
        public string ImportDir { get; set; }

        /// <summary>
        /// The file masks of the meta documents, separated by ';' or ','.
        /// </summary>
        public string Extensions { get; set; }

        /// <summary>
        /// The import-rules file (importrules*.xml), relative to the configuration folder.
        /// </summary>
        public string ImportRulesFile { get; set; }

        /// <summary>
        /// The Id of the meta document format (XMLMetaDocumentFormat.Id) the files are in, or null.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public Guid? MetaFormatId { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(ImportRulesFile) ? "XML import" : "XML import (" + ImportRulesFile + ")";
        }
    }

    /// <summary>
    /// The events of an XML import at which user scripts (UserScriptType event scripts) and
    /// variables are run, in the order the import raises them.
    /// </summary>
    public static class XMLImportEvents
    {
        public const string BeforeProcessDataServiceSettings = "beforeProcessDataServiceSettings";
        public const string AfterProcessDataServiceSettings = "afterProcessDataServiceSettings";
        public const string BeforeProcessMetaMappings = "beforeProcessMetaMappings";
        public const string AfterProcessMetaMappings = "afterProcessMetaMappings";
        public const string BeforeImport = "beforeImport";
        public const string AfterImport = "afterImport";
        public const string OnError = "onError";

        private static readonly string[] s_events =
        {
            BeforeProcessDataServiceSettings,
            AfterProcessDataServiceSettings,
            BeforeProcessMetaMappings,
            AfterProcessMetaMappings,
            BeforeImport,
            AfterImport,
            OnError
        };

        /// <summary>
        /// The event names in the order the import raises them (a new array on each call).
        /// </summary>
        public static string[] GetEventList()
        {
            return (string[])s_events.Clone();
        }
    }
}
