using System;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The repositories of the ServerConfig.
    /// </summary>
    [Serializable]
    public class RepositoryCollection : ServerConfigCollection<RepositoryBase>
    {
        /// <summary>
        /// The repository whose Id the text names (any Guid format), or null.
        /// </summary>
        public RepositoryBase GetById(string id)
        {
            Guid guid;
            if (string.IsNullOrWhiteSpace(id) || !Guid.TryParse(id.Trim(), out guid))
                return null;

            return this.FirstOrDefault(i => i != null && i.Id == guid);
        }

        /// <summary>
        /// The ELO repositories in list order; with enabledOnly only the enabled ones.
        /// </summary>
        public Repository[] GetELORepositories(bool enabledOnly = false)
        {
            return this.OfType<Repository>().Where(i => !enabledOnly || i.Enabled).ToArray();
        }
    }
}
