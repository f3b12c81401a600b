using System;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The import jobs of the ServerConfig. A job added to it (by XmlSerializer, a grid or
    /// CopyImportDir) learns it as its Parent; the service addresses a job by its index here.
    /// </summary>
    [Serializable]
    public class ImportDirCollection : ServerConfigCollection<ImportDir>
    {
        /// <summary>
        /// The job of that alias (case-insensitive), or null.
        /// </summary>
        internal ImportDir GetByAlias(string alias)
        {
            if (string.IsNullOrEmpty(alias))
                return null;

            return this.FirstOrDefault(i => i != null && string.Equals(i.Alias, alias, StringComparison.OrdinalIgnoreCase));
        }

        protected override void InsertItem(int index, ImportDir item)
        {
            base.InsertItem(index, item);
            if (item != null)
                item.Parent = this;
        }

        protected override void SetItem(int index, ImportDir item)
        {
            ImportDir old = this[index];
            if (old != null && old != item && old.Parent == this)
                old.Parent = null;
            base.SetItem(index, item);
            if (item != null)
                item.Parent = this;
        }

        protected override void RemoveItem(int index)
        {
            ImportDir old = this[index];
            base.RemoveItem(index);
            if (old != null && old.Parent == this && !Contains(old))
                old.Parent = null;
        }

        protected override void ClearItems()
        {
            foreach (ImportDir item in this)
            {
                if (item != null && item.Parent == this)
                    item.Parent = null;
            }
            base.ClearItems();
        }

        /// <summary>
        /// Gives every job this list as its Parent again (after the list was replaced or cloned).
        /// </summary>
        internal void RestoreParents()
        {
            foreach (ImportDir item in this)
            {
                if (item != null)
                    item.Parent = this;
            }
        }
    }
}
