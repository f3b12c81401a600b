using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belveza.Ftp4Elo.Configuration
{
    /// <summary>
    /// An import job of the service (ServerConfig.ImportDirs): the folder it watches for files
    /// with the given extensions, the repository it imports into and the actions it runs on each
    /// file. Written into server.xml with its actions; Alias is the job's name (unique in the
    /// configuration, compared case-insensitively).
    /// </summary>
    [Serializable]
    public class ImportDir : CloningBase<ImportDir>
    {
        [NonSerialized]
        private ImportDirCollection m_parent;

        private ActionCollection m_actions;

        public ImportDir()
        {
            Actions = new ActionCollection();
        }

        /// <summary>
        /// The list of the configuration that holds this job, or null while it is in none (a job
        /// being built by a wizard, or an editor's copy).
        /// </summary>
        [XmlIgnore]
        public ImportDirCollection Parent
        {
            get { return m_parent; }
            internal set { m_parent = value; }
        }

        public string Alias { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// The watched folder as the user wrote it; it may hold ${NAME} placeholders of the
        /// system environment.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Path with the ${NAME} placeholders of the system environment (SysEnvironment) replaced.
        /// </summary>
        [XmlIgnore]
        public string PathCompiled
        {
            get { return SysEnvironment.GetInstance().ExpandEnvironment(Path); }
        }

        /// <summary>
        /// The file masks the job picks up, separated by ';' or ',' (e.g. "*.pdf;*.xml").
        /// </summary>
        public string Extensions { get; set; }

        /// <summary>
        /// The Id (RepositoryBase.Id.ToString()) of the repository the job imports into; empty
        /// means the first enabled ELO repository.
        /// </summary>
        public string RepositoryID { get; set; }

        public string HtmlDocumentation { get; set; }

        /// <summary>
        /// The actions run on each file, in order. Never null: assigning null gives an empty list.
        /// </summary>
        public ActionCollection Actions
        {
            get { return m_actions; }
            set
            {
                if (m_actions != null && m_actions != value && m_actions.Parent == this)
                    m_actions.Parent = null;
                m_actions = value ?? new ActionCollection();
                m_actions.Parent = this;
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Actions = m_actions;
            m_actions.RestoreParents();
        }

        public override string ToString()
        {
            return Alias ?? string.Empty;
        }
    }
}
