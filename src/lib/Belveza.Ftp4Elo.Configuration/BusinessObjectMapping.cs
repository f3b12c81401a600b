using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// Assigns a business object (ObjectID, of the rule's BusinessObjects) to a mask (MaskName):
    /// per property, the expression its value is imported from and the mask field it is exported
    /// to.
    /// </summary>
    [Serializable]
    public class BusinessObjectMapping : CloningBase<BusinessObjectMapping>
    {
        [NonSerialized]
        private ImportRule m_parentRule;

        private BusinessObjectPropertyMappingCollection m_propertyMappings = new BusinessObjectPropertyMappingCollection();

        public BusinessObjectMapping()
        {
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// The key structure tree elements refer to the mapping by (Element.BusinessObjectMappingID).
        /// </summary>
        public Guid ID { get; set; }

        public Guid? ObjectID { get; set; }

        public string MaskName { get; set; }

        public BusinessObjectPropertyMappingCollection PropertyMappings
        {
            get { return m_propertyMappings; }
            set { m_propertyMappings = value ?? new BusinessObjectPropertyMappingCollection(); }
        }

        /// <summary>
        /// The name of the business object ObjectID refers to, looked up in the rule that holds
        /// this mapping; null when the mapping is in no rule or the object is unknown.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string BusinessObjectName
        {
            get
            {
                if (m_parentRule == null || !ObjectID.HasValue)
                    return null;

                BusinessObject businessObject = m_parentRule.BusinessObjects.GetById(ObjectID.Value);
                return businessObject == null ? null : businessObject.Name;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public ImportRule ParentRule
        {
            get { return m_parentRule; }
            internal set { m_parentRule = value; }
        }

        public override string ToString()
        {
            return MaskName;
        }
    }

    /// <summary>
    /// The business object mappings of an import rule; a mapping added gets the rule as its
    /// ParentRule.
    /// </summary>
    [Serializable]
    public class BusinessObjectMappingCollection : BindingList<BusinessObjectMapping>
    {
        [NonSerialized]
        private ImportRule m_parentRule;

        public BusinessObjectMappingCollection()
        {
        }

        [XmlIgnore]
        public ImportRule ParentRule
        {
            get { return m_parentRule; }
            internal set
            {
                m_parentRule = value;
                foreach (BusinessObjectMapping mapping in this)
                {
                    if (mapping != null)
                        mapping.ParentRule = value;
                }
            }
        }

        protected override void InsertItem(int index, BusinessObjectMapping item)
        {
            if (item != null)
                item.ParentRule = m_parentRule;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, BusinessObjectMapping item)
        {
            if (item != null)
                item.ParentRule = m_parentRule;
            base.SetItem(index, item);
        }
    }
}
