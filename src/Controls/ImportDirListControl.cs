using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// The "Import jobs" page: the import jobs (ServerConfig.ImportDirs) of the bound ServerConfig.
    /// New, Edit, Delete and Clone work through ListControl; a job is edited in the data dialog
    /// with ImportDirControl (the job and one page per action). Besides a plain job, New offers
    /// the file import wizard and the mail archiving wizard, whose jobs are added to the
    /// configuration.
    /// </summary>
    public class ImportDirListControl : ListControl, IDataSourceControl
    {
        private GridControl gcImportDirs;
        private GridView gvImportDirs;
        private GridColumn gcolEnabled;
        private GridColumn gcolAlias;
        private GridColumn gcolPath;
        private GridColumn gcolExtensions;
        private GridColumn gcolDescription;
        private object m_dataSource = null;
        private IContainer components = null;

        public ImportDirListControl()
        {
            InitializeComponent();
            Caption = "Import jobs";
            Description = Caption;
            Text = Caption;

            HookGridControl(gcImportDirs, typeof(ImportDir), typeof(ImportDirControl));
            AddNewCommand("New job with the file import wizard...", miFileImportWizard_ItemClick);
            AddNewCommand("New job with the mail archiving wizard...", miMailArchivingWizard_ItemClick);
        }

        public object DataSource
        {
            get { return m_dataSource; }
            // The value must be a ServerConfig, or the cast throws; null keeps the grid's rows.
            set
            {
                m_dataSource = value;
                if (value != null)
                    gcImportDirs.DataSource = ((ServerConfig)value).ImportDirs;
            }
        }

        private ServerConfig Config
        {
            get { return m_dataSource as ServerConfig ?? ServerConfig.GetInstance(); }
        }

        /// <summary>
        /// A new plain job starts enabled and is added only when its dialog ends with OK.
        /// </summary>
        protected override void OnNewItem()
        {
            ImportDir job = new ImportDir { Enabled = true };
            if (OpenDataForm(job) == DialogResult.OK)
                AddJobs(job);
        }

        /// <summary>
        /// Adds the jobs at the end of the configuration's list. A job whose alias is taken
        /// already gets a number appended ("Inbox" becomes "Inbox2"), as aliases are unique.
        /// </summary>
        public void AddJobs(params ImportDir[] jobs)
        {
            ImportDirCollection list = Config.ImportDirs;
            foreach (ImportDir job in jobs)
            {
                if (job == null || list.Contains(job))
                    continue;
                if (!string.IsNullOrEmpty(job.Alias) && list.GetByAlias(job.Alias) != null)
                {
                    string alias = job.Alias;
                    int i = 2;
                    while (list.GetByAlias(alias + i) != null)
                        i++;
                    job.Alias = alias + i;
                }
                list.Add(job);
            }
            NotifyDataSource();
        }

        private void miFileImportWizard_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (FileImportWizard wizard = new FileImportWizard())
            {
                if (wizard.ShowDialog(this) == DialogResult.OK)
                    AddJobs(wizard.GeneratedImportJob);
            }
        }

        /// <summary>
        /// The wizard writes the import rule file of the mail import itself (into the
        /// configuration folder, where the import rule page finds it); the jobs are added here.
        /// In single-job mode the import job is left out unless it got actions.
        /// </summary>
        private void miMailArchivingWizard_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (MailArchivingWizard wizard = new MailArchivingWizard())
            {
                if (wizard.ShowDialog(this) == DialogResult.OK)
                {
                    List<ImportDir> jobs = new List<ImportDir>();
                    jobs.Add(wizard.ExportJob);
                    if (wizard.Mode == MailArchivingWizardMode.DownloadAndExportJob
                        || (wizard.ImportJob != null && wizard.ImportJob.Actions.Count > 0))
                        jobs.Add(wizard.ImportJob);
                    AddJobs(jobs.ToArray());
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.gcImportDirs = new GridControl();
            this.gvImportDirs = new GridView();
            this.gcolEnabled = new GridColumn();
            this.gcolAlias = new GridColumn();
            this.gcolPath = new GridColumn();
            this.gcolExtensions = new GridColumn();
            this.gcolDescription = new GridColumn();
            ((ISupportInitialize)(this.gcImportDirs)).BeginInit();
            ((ISupportInitialize)(this.gvImportDirs)).BeginInit();
            this.SuspendLayout();
            // 
            // gcImportDirs
            // 
            this.gcImportDirs.Dock = DockStyle.Fill;
            this.gcImportDirs.Location = new Point(0, 0);
            this.gcImportDirs.MainView = this.gvImportDirs;
            this.gcImportDirs.Name = "gcImportDirs";
            this.gcImportDirs.Size = new Size(700, 450);
            this.gcImportDirs.TabIndex = 6;
            this.gcImportDirs.ViewCollection.AddRange(new BaseView[] {
            this.gvImportDirs});
            // 
            // gvImportDirs
            // 
            this.gvImportDirs.Columns.AddRange(new GridColumn[] {
            this.gcolEnabled,
            this.gcolAlias,
            this.gcolPath,
            this.gcolExtensions,
            this.gcolDescription});
            this.gvImportDirs.GridControl = this.gcImportDirs;
            this.gvImportDirs.Name = "gvImportDirs";
            this.gvImportDirs.OptionsBehavior.Editable = false;
            this.gvImportDirs.OptionsDetail.EnableMasterViewMode = false;
            this.gvImportDirs.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvImportDirs.OptionsSelection.MultiSelect = true;
            this.gvImportDirs.OptionsView.ShowGroupPanel = false;
            // 
            // gcolEnabled
            // 
            this.gcolEnabled.Caption = "Enabled";
            this.gcolEnabled.FieldName = "Enabled";
            this.gcolEnabled.Name = "gcolEnabled";
            this.gcolEnabled.Visible = true;
            this.gcolEnabled.VisibleIndex = 0;
            this.gcolEnabled.Width = 53;
            // 
            // gcolAlias
            // 
            this.gcolAlias.Caption = "Alias";
            this.gcolAlias.FieldName = "Alias";
            this.gcolAlias.Name = "gcolAlias";
            this.gcolAlias.Visible = true;
            this.gcolAlias.VisibleIndex = 1;
            this.gcolAlias.Width = 140;
            // 
            // gcolPath
            // 
            this.gcolPath.Caption = "Path";
            this.gcolPath.FieldName = "Path";
            this.gcolPath.Name = "gcolPath";
            this.gcolPath.Visible = true;
            this.gcolPath.VisibleIndex = 2;
            this.gcolPath.Width = 250;
            // 
            // gcolExtensions
            // 
            this.gcolExtensions.Caption = "Extensions";
            this.gcolExtensions.FieldName = "Extensions";
            this.gcolExtensions.Name = "gcolExtensions";
            this.gcolExtensions.Visible = true;
            this.gcolExtensions.VisibleIndex = 3;
            this.gcolExtensions.Width = 80;
            // 
            // gcolDescription
            // 
            this.gcolDescription.Caption = "Description";
            this.gcolDescription.FieldName = "Description";
            this.gcolDescription.Name = "gcolDescription";
            this.gcolDescription.Visible = true;
            this.gcolDescription.VisibleIndex = 4;
            this.gcolDescription.Width = 170;
            // 
            // ImportDirListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gcImportDirs);
            this.Name = "ImportDirListControl";
            this.Size = new Size(700, 450);
            this.Controls.SetChildIndex(this.gcImportDirs, 0);
            ((ISupportInitialize)(this.gcImportDirs)).EndInit();
            ((ISupportInitialize)(this.gvImportDirs)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
