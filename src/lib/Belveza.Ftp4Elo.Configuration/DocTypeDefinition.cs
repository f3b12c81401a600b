using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// A mask (document type) an import rule needs in the repository, with its fields
    /// (Properties) and the schema their types follow.
    /// </summary>
    [Serializable]
    public class DocTypeDefinition : CloningBase<DocTypeDefinition>
    {
        private DocTypePropertyCollection m_properties;

        public DocTypeDefinition()
        {
            m_properties = new DocTypePropertyCollection(this);
        }

        /// <summary>
        /// The mask name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The package of the repository the mask is delivered in.
        /// </summary>
        public string PackageName { get; set; }

        public DocTypeSchema DocTypeSchema { get; set; }

        /// <summary>
        /// DocTypeSchema as its int value, for the grid's lookup column; not written to the file.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public int DocTypeSchemaValue
        {
            get { return (int)DocTypeSchema; }
            set { DocTypeSchema = (DocTypeSchema)value; }
        }

        /// <summary>
        /// The fields of the mask; the list set here becomes owned by this definition.
        /// </summary>
        public DocTypePropertyCollection Properties
        {
            get { return m_properties; }
            set
            {
                m_properties = value ?? new DocTypePropertyCollection(this);
                m_properties.Owner = this;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            m_properties.Owner = this;
        }
    }

    /// <summary>
    /// The doc type definitions of an import rule.
    /// </summary>
    [Serializable]
    public class DocTypeDefinitionCollection : BindingList<DocTypeDefinition>
    {
        public DocTypeDefinitionCollection()
        {
        }
    }
}
