using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// One property of a BusinessObjectMapping: the expression its value is imported from
    /// (ImportMapping), the mask field it is exported to (ExportMapping) and a validity check
    /// that replaces the property's own one.
    /// </summary>
    [Serializable]
    public class BusinessObjectPropertyMapping : CloningBase<BusinessObjectPropertyMapping>
    {
        public BusinessObjectPropertyMapping()
        {
        }

        public Guid? PropertyID { get; set; }

        public string ImportMapping { get; set; }

        public string ExportMapping { get; set; }

        public Guid? ValidityCheckID { get; set; }

        public override string ToString()
        {
            return ExportMapping;
        }
    }

    /// <summary>
    /// The property mappings of a BusinessObjectMapping.
    /// </summary>
    [Serializable]
    public class BusinessObjectPropertyMappingCollection : BindingList<BusinessObjectPropertyMapping>
    {
        public BusinessObjectPropertyMappingCollection()
        {
        }
    }
}
