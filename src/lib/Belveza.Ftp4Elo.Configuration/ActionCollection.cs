using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The actions of an import job, in the order the service runs them. Every action added (also
    /// by XmlSerializer while reading server.xml, or through a grid) learns this list as its
    /// Parent; a removed one forgets it.
    /// </summary>
    [Serializable]
    public class ActionCollection : BindingList<Action>
    {
        [NonSerialized]
        private ImportDir m_parent;

        public ActionCollection()
        {
        }

        /// <summary>
        /// The import job that owns this list, or null for a list of no job.
        /// </summary>
        [XmlIgnore]
        public ImportDir Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        protected override void InsertItem(int index, Action item)
        {
            base.InsertItem(index, item);
            if (item != null)
                item.Parent = this;
        }

        protected override void SetItem(int index, Action item)
        {
            Action old = this[index];
            if (old != null && old != item && old.Parent == this)
                old.Parent = null;
            base.SetItem(index, item);
            if (item != null)
                item.Parent = this;
        }

        protected override void RemoveItem(int index)
        {
            Action old = this[index];
            base.RemoveItem(index);
            if (old != null && old.Parent == this && !Contains(old))
                old.Parent = null;
        }

        protected override void ClearItems()
        {
            foreach (Action item in this)
            {
                if (item != null && item.Parent == this)
                    item.Parent = null;
            }
            base.ClearItems();
        }

        /// <summary>
        /// Gives every action this list as its Parent again (after a deep clone, whose
        /// back-references are not copied).
        /// </summary>
        internal void RestoreParents()
        {
            foreach (Action item in this)
            {
                if (item != null)
                    item.Parent = this;
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            RestoreParents();
        }
    }
}
