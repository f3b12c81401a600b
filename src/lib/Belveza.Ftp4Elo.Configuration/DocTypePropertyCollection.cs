/*
 * Keeps each field's Definition in step with this list's owner. InsertItem and SetItem give every
 * incoming field the current owner, and setting Owner passes the new owner on to the fields
 * already held.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The fields of a DocTypeDefinition. Every field added gets the definition as its owner, so
    /// its PropertyTypeValue follows the definition's schema.
    /// </summary>
    [Serializable]
    public class DocTypePropertyCollection : BindingList<DocTypeProperty>
    {
        /// <summary>
        /// Binary serialization does not write this field; DocTypeDefinition's OnDeserialized puts
        /// it back through Owner.
        /// </summary>
        [NonSerialized]
        private DocTypeDefinition m_owner;

        /// <summary>
        /// Leaves the owner null, so fields added here get a null Definition and their
        /// PropertyTypeValue falls back to the General schema until Owner is set.
        /// </summary>
        public DocTypePropertyCollection()
        {
        }

        public DocTypePropertyCollection(DocTypeDefinition owner)
        {
            m_owner = owner;
        }

        [XmlIgnore]
        public DocTypeDefinition Owner
        {
            get { return m_owner; }
            internal set
            {
                m_owner = value;
                // Null entries are skipped.
                foreach (DocTypeProperty property in this)
                {
                    if (property != null)
                        property.Definition = value;
                }
            }
        }

        /// <summary>
        /// Add and Insert both come through here, so every new field is given the owner before it
        /// is stored.
        /// </summary>
        protected override void InsertItem(int index, DocTypeProperty item)
        {
            if (item != null)
                item.Definition = m_owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, DocTypeProperty item)
        {
            if (item != null)
                item.Definition = m_owner;
            base.SetItem(index, item);
        }
    }
}
