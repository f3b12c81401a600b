using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A business object of an import rule (e.g. an invoice): the named set of properties a
    /// business solution keywords, validates and exports. Mappings and structure elements refer
    /// to it by ID.
    /// </summary>
    [Serializable]
    public class BusinessObject : CloningBase<BusinessObject>
    {
        private BusinessObjectPropertyCollection m_properties = new BusinessObjectPropertyCollection();

        public BusinessObject()
        {
            ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The business solution the object belongs to.
        /// </summary>
        public string SolutionName { get; set; }

        public BusinessObjectPropertyCollection Properties
        {
            get { return m_properties; }
            set { m_properties = value ?? new BusinessObjectPropertyCollection(); }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The business objects of an import rule.
    /// </summary>
    [Serializable]
    public class BusinessObjectCollection : BindingList<BusinessObject>
    {
        public BusinessObjectCollection()
        {
        }

        /// <summary>
        /// The properties of all business objects, in list order (a snapshot for a lookup).
        /// </summary>
        [XmlIgnore]
        public List<BusinessObjectProperty> AllProperties
        {
            get
            {
                return this.Where(i => i != null)
                    .SelectMany(i => i.Properties)
                    .Where(i => i != null)
                    .ToList();
            }
        }

        public BusinessObject GetById(Guid id)
        {
            return this.FirstOrDefault(i => i != null && i.ID == id);
        }

        /// <summary>
        /// The business object of that name (ignoring case), or null.
        /// </summary>
        public BusinessObject GetByName(string name)
        {
            return this.FirstOrDefault(i => i != null && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
