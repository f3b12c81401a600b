using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// One import rule of an import rules file (ImportRulesDefFile): how the import service
    /// keywords a document (target mask, meta and map-data mappings, structure tree, workflows,
    /// business objects, validity checks, variables, scripts, data service) and the sample data
    /// it is simulated with. Written by XmlSerializer as an &lt;ImportRule&gt; element of its file.
    /// Clone() is deep and keeps the rule's file, so a clone edited in the data dialog still locks
    /// and saves with it; adding the clone to a rule collection sets its Parent anew.
    /// </summary>
    [Serializable]
    public class ImportRule : CloningBase<ImportRule>, INotifyPropertyChanged
    {
        #region Private data members

        [NonSerialized]
        private ImportRuleCollection m_parent;

        private Guid m_guid = Guid.NewGuid();
        private string m_displayName;
        private string m_shortName;
        private string m_globalName;
        private string m_xDate;
        private string m_docType;
        private string m_docTypeGuid;
        private string m_childDocType;
        private string m_childDocTypeGuid;
        private string m_eloFormName;
        private string m_businessSolutionName;
        private string m_eloAutoIndex;
        private string m_htmlDocumentation;
        private string m_testRecommendations;
        private bool m_autoMapMetaFields;
        private bool m_autoMapMapFields;
        private bool m_moveLinkedObjects;
        private bool m_transportACL;
        private StructuresMode m_structuresMode = StructuresMode.None;

        private MetaMappingCollection m_metaMappings = new MetaMappingCollection();
        private MapDataMappingCollection m_mapDataMappings = new MapDataMappingCollection();
        private StructureTree m_structureTree = new StructureTree();
        private DocTypeDefinitionCollection m_docTypes = new DocTypeDefinitionCollection();
        private BusinessObjectCollection m_businessObjects = new BusinessObjectCollection();
        private BusinessObjectMappingCollection m_businessObjectMappings = new BusinessObjectMappingCollection();
        private WorkflowActionCollection m_workflowActions = new WorkflowActionCollection();
        private ValidityCheckCollection m_validityChecks = new ValidityCheckCollection();
        private VariableCollection m_variables = new VariableCollection();
        private UserScriptCollection m_userScripts = new UserScriptCollection();
        private SimulationPropertyBagCollection m_simulationPropertyBags = new SimulationPropertyBagCollection();
        private ActionDefinitionButtonCollection m_actionDefinitionButtons = new ActionDefinitionButtonCollection();
        private DataServiceSettings m_dataServiceSettings = new DataServiceSettings();
        private CSVDataImportSettings m_csvDataImportSettings = new CSVDataImportSettings();

        #endregion

        #region Constructors

        public ImportRule()
        {
            AttachParts();
        }

        #endregion

        #region Events

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Ownership

        /// <summary>
        /// The rule collection of the file that holds this rule (its Parent is the
        /// ImportRulesDefFile), or null for a rule that belongs to no file (a new rule, a clone).
        /// Set by the collection when the rule is added.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ImportRuleCollection Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        /// <summary>
        /// The configuration cache (XML simulation files, the simulation file chosen per rule) of
        /// the configuration folder.
        /// </summary>
        public ServerConfigCache GetConfigCache()
        {
            return ServerConfigCache.GetInstance();
        }

        #endregion

        #region Names

        /// <summary>
        /// The identity of the rule; it stays the same in a clone and keys the simulation file
        /// history of the configuration cache.
        /// </summary>
        public Guid Guid
        {
            get { return m_guid; }
            set { SetField(ref m_guid, value); }
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set { SetField(ref m_displayName, value); }
        }

        /// <summary>
        /// Expression for the short name of the archived document.
        /// </summary>
        public string ShortName
        {
            get { return m_shortName; }
            set { SetField(ref m_shortName, value); }
        }

        public string GlobalName
        {
            get { return m_globalName; }
            set { SetField(ref m_globalName, value); }
        }

        /// <summary>
        /// Expression for the document date of the archived document.
        /// </summary>
        public string XDate
        {
            get { return m_xDate; }
            set { SetField(ref m_xDate, value); }
        }

        #endregion

        #region Target mask

        /// <summary>
        /// The mask (document type) the document is keyworded with.
        /// </summary>
        public string DocType
        {
            get { return m_docType; }
            set { SetField(ref m_docType, value); }
        }

        public string DocTypeGUID
        {
            get { return m_docTypeGuid; }
            set { SetField(ref m_docTypeGuid, value); }
        }

        /// <summary>
        /// The mask of the child documents (e.g. the attachments of a mail).
        /// </summary>
        public string ChildDocType
        {
            get { return m_childDocType; }
            set { SetField(ref m_childDocType, value); }
        }

        public string ChildDocTypeGUID
        {
            get { return m_childDocTypeGuid; }
            set { SetField(ref m_childDocTypeGuid, value); }
        }

        /// <summary>
        /// The keywording form of the ELO client.
        /// </summary>
        public string EloFormName
        {
            get { return m_eloFormName; }
            set { SetField(ref m_eloFormName, value); }
        }

        public string BusinessSolutionName
        {
            get { return m_businessSolutionName; }
            set { SetField(ref m_businessSolutionName, value); }
        }

        /// <summary>
        /// Whether meta data fields whose name is a field of the mask are mapped without a
        /// MetaMapping.
        /// </summary>
        public bool AutoMapMetaFields
        {
            get { return m_autoMapMetaFields; }
            set { SetField(ref m_autoMapMetaFields, value); }
        }

        /// <summary>
        /// Whether meta data fields are written to the map data without a MapDataMapping.
        /// </summary>
        public bool AutoMapMapFields
        {
            get { return m_autoMapMapFields; }
            set { SetField(ref m_autoMapMapFields, value); }
        }

        public MetaMappingCollection MetaMappings
        {
            get { return m_metaMappings; }
            set
            {
                m_metaMappings = value ?? new MetaMappingCollection();
                m_metaMappings.ParentRule = this;
            }
        }

        public MapDataMappingCollection MapDataMappings
        {
            get { return m_mapDataMappings; }
            set { m_mapDataMappings = value ?? new MapDataMappingCollection(); }
        }

        /// <summary>
        /// The masks (with their fields) the rule's keywording needs in the repository; the
        /// "Sync doc types" dialog builds them from the mappings.
        /// </summary>
        public DocTypeDefinitionCollection DocTypes
        {
            get { return m_docTypes; }
            set { m_docTypes = value ?? new DocTypeDefinitionCollection(); }
        }

        #endregion

        #region Structures

        public StructuresMode StructuresMode
        {
            get { return m_structuresMode; }
            set { SetField(ref m_structuresMode, value); }
        }

        /// <summary>
        /// The filing paths used in StructuresMode.StructureFromTree.
        /// </summary>
        public StructureTree StructureTree
        {
            get { return m_structureTree; }
            set { m_structureTree = value ?? new StructureTree(); }
        }

        /// <summary>
        /// The index expression used in StructuresMode.StructureFromELOIndex; null means the
        /// default of the keywording form.
        /// </summary>
        public string ELOAutoIndex
        {
            get { return m_eloAutoIndex; }
            set { SetField(ref m_eloAutoIndex, value); }
        }

        public bool MoveLinkedObjects
        {
            get { return m_moveLinkedObjects; }
            set { SetField(ref m_moveLinkedObjects, value); }
        }

        public bool TransportACL
        {
            get { return m_transportACL; }
            set { SetField(ref m_transportACL, value); }
        }

        #endregion

        #region Business logic, workflows and scripting

        public WorkflowActionCollection WorkflowActions
        {
            get { return m_workflowActions; }
            set { m_workflowActions = value ?? new WorkflowActionCollection(); }
        }

        public BusinessObjectCollection BusinessObjects
        {
            get { return m_businessObjects; }
            set { m_businessObjects = value ?? new BusinessObjectCollection(); }
        }

        /// <summary>
        /// The business objects, under the name the mapping editor uses for its property lookup
        /// (AllProperties); the same list as BusinessObjects.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public BusinessObjectCollection BusinessObjectRegistry
        {
            get { return BusinessObjects; }
        }

        public BusinessObjectMappingCollection BusinessObjectMappings
        {
            get { return m_businessObjectMappings; }
            set
            {
                m_businessObjectMappings = value ?? new BusinessObjectMappingCollection();
                m_businessObjectMappings.ParentRule = this;
            }
        }

        public ValidityCheckCollection ValidityChecks
        {
            get { return m_validityChecks; }
            set { m_validityChecks = value ?? new ValidityCheckCollection(); }
        }

        public VariableCollection Variables
        {
            get { return m_variables; }
            set { m_variables = value ?? new VariableCollection(); }
        }

        public UserScriptCollection UserScripts
        {
            get { return m_userScripts; }
            set { m_userScripts = value ?? new UserScriptCollection(); }
        }

        public ActionDefinitionButtonCollection ActionDefinitionButtons
        {
            get { return m_actionDefinitionButtons; }
            set { m_actionDefinitionButtons = value ?? new ActionDefinitionButtonCollection(); }
        }

        public DataServiceSettings DataServiceSettings
        {
            get { return m_dataServiceSettings; }
            set { m_dataServiceSettings = value ?? new DataServiceSettings(); }
        }

        public CSVDataImportSettings CSVDataImportSettings
        {
            get { return m_csvDataImportSettings; }
            set { m_csvDataImportSettings = value ?? new CSVDataImportSettings(); }
        }

        #endregion

        #region Simulation and documentation

        public SimulationPropertyBagCollection SimulationPropertyBags
        {
            get { return m_simulationPropertyBags; }
            set { m_simulationPropertyBags = value ?? new SimulationPropertyBagCollection(); }
        }

        public string HtmlDocumentation
        {
            get { return m_htmlDocumentation; }
            set { SetField(ref m_htmlDocumentation, value); }
        }

        public string TestRecommendations
        {
            get { return m_testRecommendations; }
            set { SetField(ref m_testRecommendations, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the meta mappings of an SAP ArchiveLink document (the columns of SAP's link table
        /// TOA01 plus the ArchiveLink protocol version) for the content repository archiveId. A
        /// given SAP object type or document type is written as a fixed value, a null one is read
        /// from the document's meta data field of that name. A mapping with the same destination
        /// (ignoring case) is updated instead of added twice.
        /// </summary>
        public void InsertSAPMetaMappings(string sapObject, string archiveId, string documentType, string protocolVersion)
        {
            SetSAPMetaMapping("ARCHIV_ID", "SAP content repository", FieldOrConstant("ARCHIV_ID", archiveId));
            SetSAPMetaMapping("SAP_OBJECT", "SAP object type", FieldOrConstant("SAP_OBJECT", sapObject));
            SetSAPMetaMapping("OBJECT_ID", "SAP object key", "{OBJECT_ID}");
            SetSAPMetaMapping("AR_OBJECT", "SAP document type", FieldOrConstant("AR_OBJECT", documentType));
            SetSAPMetaMapping("ARC_DOC_ID", "SAP document id", "{ARC_DOC_ID}");
            SetSAPMetaMapping("AR_DATE", "SAP archiving date", "{AR_DATE}");
            SetSAPMetaMapping("PVERSION", "ArchiveLink version", FieldOrConstant("PVERSION", protocolVersion));
        }

        private void SetSAPMetaMapping(string destination, string caption, string source)
        {
            MetaMapping mapping = m_metaMappings.FirstOrDefault(i => i != null && string.Equals(i.Destination, destination, StringComparison.OrdinalIgnoreCase));
            if (mapping == null)
            {
                mapping = new MetaMapping { Destination = destination, Caption = caption };
                m_metaMappings.Add(mapping);
            }
            mapping.Source = source;
        }

        /// <summary>
        /// A string constant of the expression language ('4X'; a quote is doubled) or, for an
        /// empty value, the meta data field of that name ({ARCHIV_ID}).
        /// </summary>
        private static string FieldOrConstant(string fieldName, string value)
        {
            if (string.IsNullOrEmpty(value))
                return "{" + fieldName + "}";

            return "'" + value.Replace("'", "''") + "'";
        }

        public override ImportRule Clone()
        {
            ImportRule clone = base.Clone();
            clone.AttachParts();
            clone.m_parent = m_parent;
            return clone;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(m_displayName) ? m_guid.ToString() : m_displayName;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Restores the back-references of the parts to this rule (not serialized, so a clone or
        /// a copy of a single part does not drag the whole rule along).
        /// </summary>
        private void AttachParts()
        {
            m_metaMappings.ParentRule = this;
            m_businessObjectMappings.ParentRule = this;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            AttachParts();
        }

        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return;

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
