using System;
using System.ComponentModel;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// The sample XML files of the ServerConfigCache (a grid source: added rows show at once).
    /// </summary>
    [Serializable]
    public class XMLSimulationFileCollection : BindingList<XMLSimulationFile>
    {
        public XMLSimulationFileCollection()
        {
        }

        /// <summary>
        /// The entry whose Guid is the given Guid string, or null (also for a string that is no
        /// Guid).
        /// </summary>
        public XMLSimulationFile GetByGuid(string guid)
        {
            Guid id;
            if (string.IsNullOrEmpty(guid) || !Guid.TryParse(guid, out id))
                return null;

            foreach (XMLSimulationFile file in this)
            {
                if (file != null && file.Guid == id)
                    return file;
            }
            return null;
        }

        /// <summary>
        /// The entry stored under this file name (compared as stored, ignoring case), or null.
        /// </summary>
        public XMLSimulationFile GetByFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;

            foreach (XMLSimulationFile file in this)
            {
                if (file != null && string.Equals(file.FileName, fileName, StringComparison.OrdinalIgnoreCase))
                    return file;
            }
            return null;
        }
    }
}
