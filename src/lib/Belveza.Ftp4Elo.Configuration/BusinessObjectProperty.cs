using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A property of a business object, with where the keywording form shows it (Chapter, Row,
    /// Column, Size, Rank) and the validity check (of the rule's ValidityChecks) its value must
    /// pass.
    /// </summary>
    [Serializable]
    public class BusinessObjectProperty : CloningBase<BusinessObjectProperty>
    {
        public BusinessObjectProperty()
        {
            ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }

        public string Name { get; set; }

        public string Caption { get; set; }

        public BusinessPropertyType Type { get; set; }

        /// <summary>
        /// Type as its int value, for the grid's lookup column; not written to the file.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public int TypeInt
        {
            get { return (int)Type; }
            set { Type = (BusinessPropertyType)value; }
        }

        public string DefaultValue { get; set; }

        /// <summary>
        /// The sort order of the property on the form.
        /// </summary>
        public int Rank { get; set; }

        public Guid? ValidityCheckID { get; set; }

        public string Chapter { get; set; }

        public int Row { get; set; }

        public int Column { get; set; }

        public int Size { get; set; }

        /// <summary>
        /// The CSS class of the form field.
        /// </summary>
        public string ClassName { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Caption) ? Name : Caption;
        }
    }

    /// <summary>
    /// The properties of a business object.
    /// </summary>
    [Serializable]
    public class BusinessObjectPropertyCollection : BindingList<BusinessObjectProperty>
    {
        public BusinessObjectPropertyCollection()
        {
        }

        public BusinessObjectProperty GetById(Guid id)
        {
            return this.FirstOrDefault(i => i != null && i.ID == id);
        }
    }
}
