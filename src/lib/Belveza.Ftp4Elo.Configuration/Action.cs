using System;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// One step of an import job (ImportDir.Actions), run by the import service in list order.
    /// Written into server.xml as an &lt;Action xsi:type="..."&gt; element of its job, so every
    /// action class is named here. The base lives in this namespace on purpose: the UI code
    /// (namespaces below Belveza.Ftp4Elo.Configuration) means this class, not System.Action, when
    /// it says Action.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CSV2XMLConvertAction))]
    [XmlInclude(typeof(CSVImportAction))]
    [XmlInclude(typeof(DXIIExportAction))]
    [XmlInclude(typeof(DXIIImportAction))]
    [XmlInclude(typeof(EMLInvoiceParseAction))]
    [XmlInclude(typeof(ESWConvertAction))]
    [XmlInclude(typeof(FileCleanupAction))]
    [XmlInclude(typeof(INIConvertAction))]
    [XmlInclude(typeof(MailDownloadAction))]
    [XmlInclude(typeof(PDF2TIFAction))]
    [XmlInclude(typeof(RunProgramAction))]
    [XmlInclude(typeof(SWLImportAction))]
    [XmlInclude(typeof(XMLImportAction))]
    [XmlInclude(typeof(XMLExportAction))]
    [XmlInclude(typeof(AutomationServiceAction))]
    [XmlInclude(typeof(FileMetadataInfoAction))]
    [XmlInclude(typeof(PDFAnalyzerAction))]
    [XmlInclude(typeof(PS2PDFAction))]
    [XmlInclude(typeof(ServiceControlAction))]
    [XmlInclude(typeof(SleepAction))]
    [XmlInclude(typeof(UnzipAction))]
    [XmlInclude(typeof(DataPollerAction))]
    [XmlInclude(typeof(ExchangeDownloadAction))]
    [XmlInclude(typeof(GenericAction))]
    [XmlInclude(typeof(LdapImportAction))]
    [XmlInclude(typeof(MigrationExportAction))]
    [XmlInclude(typeof(MigrationImportAction))]
    [XmlInclude(typeof(SharePointSyncAction))]
    public abstract class Action : CloningBase<Action>
    {
        [NonSerialized]
        private ActionCollection m_parent;

        protected Action()
        {
        }

        /// <summary>
        /// The action list of the job that holds this action (null while it is in none); its
        /// Parent is the ImportDir. Set by the collection when the action is added.
        /// </summary>
        [XmlIgnore]
        public ActionCollection Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        /// <summary>
        /// The name the action picker and the job summaries show; the classes give a readable one.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
