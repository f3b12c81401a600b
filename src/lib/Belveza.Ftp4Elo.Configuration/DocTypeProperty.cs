using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A field of a DocTypeDefinition. Its type is kept once, as GeneralPropertyType (the finest
    /// of the three); EloGen1PropertyType and EloGen2PropertyType are its translations into the
    /// ELO form generations, and setting one of them changes the general type only where the
    /// translation differs (Gen1 Date keeps a general DateTime). PropertyTypeValue is the type in
    /// the terms of the owning definition's schema, for the grid's lookup column.
    /// </summary>
    [Serializable]
    public class DocTypeProperty : CloningBase<DocTypeProperty>
    {
        [NonSerialized]
        private DocTypeDefinition m_definition;

        public DocTypeProperty()
        {
        }

        /// <summary>
        /// The field key.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The aspect (ELO 2nd generation field group) the field belongs to, if any.
        /// </summary>
        public string AspectName { get; set; }

        public string AspectAliasName { get; set; }

        public GeneralPropertyType GeneralPropertyType { get; set; }

        [XmlIgnore]
        [Browsable(false)]
        public EloGen1PropertyType EloGen1PropertyType
        {
            get { return UI.Forms.DocTypeSyncService.TranslateToGen1(GeneralPropertyType); }
            set
            {
                if (UI.Forms.DocTypeSyncService.TranslateToGen1(GeneralPropertyType) != value)
                    GeneralPropertyType = FromGen1(value);
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public EloGen2PropertyType EloGen2PropertyType
        {
            get { return UI.Forms.DocTypeSyncService.TranslateToGen2(GeneralPropertyType); }
            set
            {
                if (UI.Forms.DocTypeSyncService.TranslateToGen2(GeneralPropertyType) != value)
                    GeneralPropertyType = FromGen2(value);
            }
        }

        /// <summary>
        /// The type as the int value of the enum of the definition's schema (EloGen1PropertyType
        /// for EloGen1, EloGen2PropertyType for EloGen2, GeneralPropertyType otherwise). A value
        /// that enum does not define is ignored.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public int PropertyTypeValue
        {
            get
            {
                switch (Schema)
                {
                    case DocTypeSchema.EloGen1:
                        return (int)EloGen1PropertyType;
                    case DocTypeSchema.EloGen2:
                        return (int)EloGen2PropertyType;
                    default:
                        return (int)GeneralPropertyType;
                }
            }
            set
            {
                switch (Schema)
                {
                    case DocTypeSchema.EloGen1:
                        if (Enum.IsDefined(typeof(EloGen1PropertyType), value))
                            EloGen1PropertyType = (EloGen1PropertyType)value;
                        break;
                    case DocTypeSchema.EloGen2:
                        if (Enum.IsDefined(typeof(EloGen2PropertyType), value))
                            EloGen2PropertyType = (EloGen2PropertyType)value;
                        break;
                    default:
                        if (Enum.IsDefined(typeof(GeneralPropertyType), value))
                            GeneralPropertyType = (GeneralPropertyType)value;
                        break;
                }
            }
        }

        /// <summary>
        /// The definition whose Properties hold this field (set by that list).
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public DocTypeDefinition Definition
        {
            get { return m_definition; }
            internal set { m_definition = value; }
        }

        private DocTypeSchema Schema
        {
            get { return m_definition == null ? DocTypeSchema.General : m_definition.DocTypeSchema; }
        }

        public override string ToString()
        {
            return Name;
        }

        #region Type translation

        private static GeneralPropertyType FromGen1(EloGen1PropertyType type)
        {
            switch (type)
            {
                case EloGen1PropertyType.Integer:
                    return GeneralPropertyType.Integer;
                case EloGen1PropertyType.Date:
                    return GeneralPropertyType.Date;
                case EloGen1PropertyType.Float:
                    return GeneralPropertyType.Decimal;
                case EloGen1PropertyType.List:
                    return GeneralPropertyType.List;
                case EloGen1PropertyType.Link:
                    return GeneralPropertyType.Link;
                default:
                    return GeneralPropertyType.Text;
            }
        }

        private static GeneralPropertyType FromGen2(EloGen2PropertyType type)
        {
            switch (type)
            {
                case EloGen2PropertyType.Integer:
                    return GeneralPropertyType.Integer;
                case EloGen2PropertyType.Date:
                    return GeneralPropertyType.Date;
                case EloGen2PropertyType.DateTime:
                    return GeneralPropertyType.DateTime;
                case EloGen2PropertyType.Float:
                    return GeneralPropertyType.Decimal;
                case EloGen2PropertyType.Email:
                    return GeneralPropertyType.Email;
                case EloGen2PropertyType.Link:
                    return GeneralPropertyType.Link;
                default:
                    return GeneralPropertyType.Text;
            }
        }

        #endregion
    }
}
