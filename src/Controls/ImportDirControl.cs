/*
 * Edits one ImportDir in a tab control: a "Job" tab whose editors work on ImportDirSettings, a
 * wrapper over the job, and one tab per action, each holding the action's own editor or generated
 * editors. The fields tcMain and tpJob are replaced whenever the tabs are rebuilt. A rebuild
 * happens each time DataSource is set and after a removal, while an added action only appends its
 * tab. Each tab's Tag holds its action, and "Remove action" reads it from the open tab. The
 * buttons follow whether a job is loaded and whether it has actions.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Belveza.Forms.ControlBuilder;
    using Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;
    using Belveza.Ftp4Elo.Configuration.UI.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraTab;
    using Action = Belveza.Ftp4Elo.Configuration.Action;

    /// <summary>
    /// The editor of an import job in the data dialog: a "Job" tab with the job's settings and
    /// one tab per action of the job, in the order the service runs them, each with the action's
    /// editor (an action type without one of its own gets editors built from its properties).
    /// "Add action..." picks the type of a new action in FormActionPicker; "Remove action" drops
    /// the action of the open tab.
    /// </summary>
    public class ImportDirControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// The editor control of each action type that has one.
        /// </summary>
        private static readonly Dictionary<Type, Type> m_actionEditors = new Dictionary<Type, Type>()
        {
            { typeof(DataPollerAction),       typeof(DataPollerActionControl) },
            { typeof(ExchangeDownloadAction), typeof(ExchangeDownloadActionControl) },
            { typeof(GenericAction),          typeof(GenericActionControl) },
            { typeof(LdapImportAction),       typeof(LdapImportActionControl) },
            { typeof(MigrationExportAction),  typeof(MigrationExportActionControl) },
            { typeof(MigrationImportAction),  typeof(MigrationImportActionControl) },
            { typeof(PDFAnalyzerAction),      typeof(PDFAnalyzerActionControl) },
            { typeof(PS2PDFAction),           typeof(PS2PDFActionControl) },
            { typeof(ServiceControlAction),   typeof(ServiceControlActionControl) },
            { typeof(SharePointSyncAction),   typeof(SharePointSyncActionControl) },
            { typeof(SleepAction),            typeof(SleepActionControl) },
            { typeof(UnzipAction),            typeof(UnzipActionControl) },
            { typeof(XMLExportAction),        typeof(XMLExportActionControl) },
            { typeof(XMLImportAction),        typeof(XMLImportActionControl) },
        };

        /// <summary>
        /// Null when DataSource was given anything but an ImportDir; then only an empty Job tab
        /// shows and both buttons are disabled.
        /// </summary>
        private ImportDir m_importDir = null;
        private XtraTabControl tcMain;
        private XtraTabPage tpJob;
        private PanelControl panelButtons;
        private SimpleButton cmdAddAction;
        private SimpleButton cmdRemoveAction;

        public ImportDirControl()
        {
            InitializeComponent();
            this.Caption = "Import job";
            this.Description = this.Caption;
            this.Text = this.Caption;
            this.MinimumSize = new Size(640, 480);
        }

        /// <summary>
        /// The action types the picker offers: every action kind that server.xml knows.
        /// </summary>
        public static IEnumerable<Type> ActionTypes
        {
            get
            {
                // Reads the XmlInclude attributes declared on Action itself (inherited ones are
                // ignored) and drops null and abstract types; the query runs again on each
                // enumeration.
                return typeof(Action).GetCustomAttributes(typeof(XmlIncludeAttribute), false)
                    .Cast<XmlIncludeAttribute>()
                    .Select(i => i.Type)
                    .Where(i => i != null && !i.IsAbstract);
            }
        }

        /// <summary>
        /// The editor control type of an action type, or null when it has none of its own.
        /// </summary>
        public static Type GetActionEditorType(Type actionType)
        {
            Type res;
            // The lookup matches the exact type only, so a subclass of a mapped action type gets
            // null and falls back to generated editors.
            return actionType != null && m_actionEditors.TryGetValue(actionType, out res) ? res : null;
        }

        public object DataSource
        {
            get { return m_importDir; }
            set
            {
                // A value of another type is stored as null, which leaves the page empty and the
                // buttons disabled.
                m_importDir = value as ImportDir;
                BuildPages();
            }
        }

        /// <summary>
        /// Adds an action of the given type at the end of the job and opens its tab.
        /// </summary>
        public Action AddAction(Type actionType)
        {
            if (m_importDir == null || actionType == null)
                return null;

            // Needs a public parameterless constructor and a type derived from Action; otherwise
            // CreateInstance or the cast throws before the job is changed.
            Action action = (Action)Activator.CreateInstance(actionType);
            m_importDir.Actions.Add(action);
            // The action went to the end of the list and its tab goes to the end of the tabs, so
            // tab order still matches action order without a rebuild.
            tcMain.SelectedTabPage = AddActionPage(action);
            UpdateButtons();
            return action;
        }

        /// <summary>
        /// Removes the action and its tab from the job.
        /// </summary>
        public void RemoveAction(Action action)
        {
            if (m_importDir == null || action == null)
                return;

            // Rebuilds every tab rather than dropping one, which also moves the selection back to
            // the Job tab.
            m_importDir.Actions.Remove(action);
            BuildPages();
        }

        /// <summary>
        /// Builds the tabs anew (on a new tab control, which is the plain way to drop tabs).
        /// </summary>
        private void BuildPages()
        {
            // The new tab control is created and added before the old one is removed;
            // CreateTabControl overwrites tcMain and tpJob, so the old control must be kept here
            // to dispose it.
            XtraTabControl oldTabs = tcMain;
            CreateTabControl();
            if (oldTabs != null)
            {
                Controls.Remove(oldTabs);
                // Disposing the old tab control also disposes its pages and the editors on them.
                oldTabs.Dispose();
            }

            if (m_importDir != null)
            {
                LayoutControl jobLayout = new LayoutControl();
                jobLayout.Dock = DockStyle.Fill;
                LayoutControlGroup group = jobLayout.AddGroup("Import job");
                var builder = new WinFormsControlBuilder();
                // The wrapper keeps the action list off the Job tab; its setters write straight
                // into m_importDir.
                builder.InstallEditors(group, new ImportDirSettings(m_importDir), true, EditorLabelLocation.Default);
                tpJob.Controls.Add(jobLayout);

                // Iterates a copy of the action list.
                foreach (Action action in m_importDir.Actions.ToList())
                    AddActionPage(action);
            }
            // After every rebuild, including one with no job, the Job tab is open.
            tcMain.SelectedTabPage = tpJob;
            UpdateButtons();
        }

        private XtraTabPage AddActionPage(Action action)
        {
            XtraTabPage page = new XtraTabPage();
            // The Tag is what cmdRemoveAction_Click uses to find the action of the open tab; the
            // Job tab has no Tag.
            page.Text = action.ToString();
            page.Tag = action;

            Control editor;
            Type editorType = GetActionEditorType(action.GetType());
            if (editorType != null)
            {
                // The editor type must be a Control with a parameterless constructor that
                // implements Belveza.Forms.Attributes.IDataSourceControl, or the casts throw.
                editor = (Control)Activator.CreateInstance(editorType);
                ((Belveza.Forms.Attributes.IDataSourceControl)editor).DataSource = action;
            }
            else
            {
                // The fallback group is captioned with the action's text, the same text as the
                // tab.
                LayoutControl lc = new LayoutControl();
                LayoutControlGroup group = lc.AddGroup(action.ToString());
                new WinFormsControlBuilder().InstallEditors(group, action, true, EditorLabelLocation.Default);
                editor = lc;
            }
            editor.Dock = DockStyle.Fill;
            page.Controls.Add(editor);
            tcMain.TabPages.Add(page);
            return page;
        }

        private void UpdateButtons()
        {
            cmdAddAction.Enabled = m_importDir != null;
            // Enabled by the action count alone, not by the open tab; on the Job tab the click
            // finds no action and does nothing.
            cmdRemoveAction.Enabled = m_importDir != null && m_importDir.Actions.Count > 0;
        }

        private void cmdAddAction_Click(object sender, EventArgs e)
        {
            using (FormActionPicker picker = new FormActionPicker())
            {
                picker.DataSource = ActionTypes.ToList();
                // Only an OK result that carries a Type adds an action; cancelling leaves the job
                // unchanged.
                if (picker.ShowDialog(this) == DialogResult.OK && picker.Result is Type)
                    AddAction((Type)picker.Result);
            }
        }

        private void cmdRemoveAction_Click(object sender, EventArgs e)
        {
            // The Job tab, or no open tab, gives null here, so nothing is asked or removed.
            Action action = tcMain.SelectedTabPage == null ? null : tcMain.SelectedTabPage.Tag as Action;
            if (action == null)
                return;
            if (XtraMessageBox.Show(this, string.Format("Do you want to remove the action \"{0}\"?", action), "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                RemoveAction(action);
        }

        private void CreateTabControl()
        {
            // Called once from InitializeComponent and again on every rebuild; each call adds a
            // fresh control to this control.
            this.tcMain = new XtraTabControl();
            this.tpJob = new XtraTabPage();
            this.tcMain.Dock = DockStyle.Fill;
            this.tcMain.Name = "tcMain";
            this.tcMain.TabPages.Add(this.tpJob);
            this.tpJob.Name = "tpJob";
            this.tpJob.Text = "Job";
            this.Controls.Add(this.tcMain);
            // Docking runs in reverse z-order, so the front-most fill control is laid out last and
            // takes the space the bottom button panel leaves.
            this.tcMain.BringToFront();
        }

        /// <summary>
        /// The button panel is added first and the tab control last, so the panel keeps its docked
        /// strip at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelButtons = new PanelControl();
            this.cmdAddAction = new SimpleButton();
            this.cmdRemoveAction = new SimpleButton();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Height = 34;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Controls.Add(this.cmdRemoveAction);
            this.panelButtons.Controls.Add(this.cmdAddAction);
            // 
            // cmdAddAction
            // 
            this.cmdAddAction.Location = new Point(6, 5);
            this.cmdAddAction.Name = "cmdAddAction";
            this.cmdAddAction.Size = new Size(120, 24);
            this.cmdAddAction.Text = "Add action...";
            this.cmdAddAction.Click += new EventHandler(this.cmdAddAction_Click);
            // 
            // cmdRemoveAction
            // 
            this.cmdRemoveAction.Location = new Point(132, 5);
            this.cmdRemoveAction.Name = "cmdRemoveAction";
            this.cmdRemoveAction.Size = new Size(120, 24);
            this.cmdRemoveAction.Text = "Remove action";
            this.cmdRemoveAction.Click += new EventHandler(this.cmdRemoveAction_Click);
            // 
            // ImportDirControl
            // 
            this.Controls.Add(this.panelButtons);
            this.Name = "ImportDirControl";
            this.Size = new Size(640, 480);
            this.ResumeLayout(false);
            CreateTabControl();
        }

        /// <summary>
        /// The job's own settings as the "Job" tab edits them (without its action list, which
        /// has tabs of its own); every property reads and writes the job.
        /// </summary>
        private sealed class ImportDirSettings
        {
            /// <summary>
            /// Never null here: BuildPages creates the wrapper only when m_importDir is set.
            /// </summary>
            private readonly ImportDir m_job;

            public ImportDirSettings(ImportDir job)
            {
                m_job = job;
            }

            /// <summary>
            /// Each property forwards to the job rather than keeping a copy, so an edit on the Job
            /// tab changes the job at once.
            /// </summary>
            public bool Enabled { get { return m_job.Enabled; } set { m_job.Enabled = value; } }
            public string Alias { get { return m_job.Alias; } set { m_job.Alias = value; } }
            public string Description { get { return m_job.Description; } set { m_job.Description = value; } }
            public string Path { get { return m_job.Path; } set { m_job.Path = value; } }
            public string Extensions { get { return m_job.Extensions; } set { m_job.Extensions = value; } }
            public string RepositoryID { get { return m_job.RepositoryID; } set { m_job.RepositoryID = value; } }
        }
    }
}
