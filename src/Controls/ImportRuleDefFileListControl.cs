/*
 * Lists the import rule definition files (importrules*.xml) that sit in the same folder as the
 * server configuration file, and lets the user create, edit and delete them. Assigning DataSource,
 * or showing the control, rescans that folder and rebuilds the grid's DataTable. Editing and
 * creating both go through openEditor. It loads or creates the definition file, picks an ELO
 * repository, and stores a matching index server config in the dashboard's ExtendedProperties. It
 * then shows a FormList over the file's rules and saves the file when the dialog returns OK.
 */
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    
    public class ImportRuleDefFileListControl : ListControl, IDataSourceControl
    {
        private DevExpress.XtraGrid.GridControl gcImportRulesDef;
        private DevExpress.XtraGrid.Views.Grid.GridView gvImportRulesDef;
        private DevExpress.XtraGrid.Columns.GridColumn gcolFileName;
        private BindingSource serverConfigBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn gcolLastModifiedDate;

        public ImportRuleDefFileListControl()
        {
            this.components = null;

            //Aufruf für die Designerunterstützung
            this.InitializeComponent();

            //Text
            this.Text = "Import rules";
            this.HookGridControl(gcImportRulesDef);
        }
        

        private System.ComponentModel.IContainer components;


        #region IDataSourceControl-Members

        /// <summary>
        /// Setting this raises the binding source's DataSourceChanged event, whose handler rebuilds
        /// the file list from the new configuration's folder.
        /// </summary>
        public object DataSource
        {
            get { return this.serverConfigBindingSource.DataSource; }
            set { this.serverConfigBindingSource.DataSource = value; }
        }

        #endregion
        

        #region Interne Methoden

        /// <summary>
        /// fileName may point to an existing file, which is loaded, or to a new path, which gets an
        /// empty definition. Both edit and new call this.
        /// </summary>
        private void openEditor(string fileName)
        {
            ServerConfig cfg = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            string idxCfgPath = Path.GetDirectoryName(cfg.FileName);

            ImportRulesDefFile defFile = null;
            if (File.Exists(fileName))
            {
                // A file that fails to load shows its error message, and the editor is not opened.
                try
                {
                    defFile = ImportRulesDefFile.FromFile(fileName);
                }
                catch (Exception ex)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Error while loading Import-Rule definition file:\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // FileName is set so that a later Save has a target path for the new definition.
                defFile = new ImportRulesDefFile();
                defFile.FileName = fileName;
            }
            using (FormList f = new FormList())
            {
                Repository activeRepo = null;
                ELOIXConfig ixConfig = null;
                XMLImportAction importAction = null;

                // The import action comes from the form hosting this control, when that form's
                // context selector holds an XMLImportAction. It decides which repository is used
                // below.
                if (this.ParentForm is FormList context)
                {
                    if (context.ContextSelectorValue is XMLImportAction)
                    {
                        importAction = (XMLImportAction)context.ContextSelectorValue;
                    }
                }

                //ELOix-Testclient konfigurieren
                if (cfg.Repositories.GetELORepositories().Length > 0)
                {
                    // The repository is taken from the import action's grandparent RepositoryID
                    // when the whole chain is set. Otherwise the first ELO repository is used.
                    if (importAction != null && importAction.Parent!=null && importAction.Parent.Parent!=null && !string.IsNullOrEmpty(importAction.Parent.Parent.RepositoryID))
                        activeRepo = (Repository)cfg.Repositories.GetById(importAction.Parent.Parent.RepositoryID);
                    else
                        activeRepo = cfg.Repositories.GetELORepositories()[0];

                    ixConfig = new ELOIXConfig();


                    ixConfig.UserName = activeRepo.UserName;
                    ixConfig.Password = activeRepo.Password;
                    ixConfig.ApplicationID = "Ftp4EloConfig - ImportRule Manager";
                    ixConfig.IndexServerURL = activeRepo.Url;
                    if (!string.IsNullOrEmpty(activeRepo.FolderMaskId))
                        ixConfig.StructureMaskID = activeRepo.FolderMaskId;


                    Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["Repository"] = activeRepo;
                }
                // This sits outside the repository check, so with no ELO repositories the key is
                // set to null and replaces any earlier value.
                Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXConfig"] = ixConfig;

                f.Text = "Manage import rules";
                f.SaveMode = true;
                f.ListControlType = typeof(ImportRuleListControl);
                // The editor is given the file's rule list as its data source. The file is written
                // only if the dialog ends with OK; otherwise nothing is saved.
                f.DataSource = defFile.ImportRules;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    defFile.Save();
                }
            }
        }
        #endregion


        protected override void OnDeleteItem()
        {
            // GetRow returns null when no row has focus. Although the grid allows multi-select,
            // only the focused row is acted on.
            DataRowView row = (DataRowView)this.gvImportRulesDef.GetRow(this.gvImportRulesDef.FocusedRowHandle);
            if (row != null)
            {
                DataRow defRow = row.Row;
                string msg = string.Format("Do you want to delete import rule file '{0}'", defRow["FileName"]);
                if (MessageBox.Show(msg, "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The grid row is removed only after the file is deleted, so a row whose file
                    // no longer exists stays in the list.
                    if (File.Exists((string)(defRow["FullPath"])))
                    {
                        File.Delete((string)(defRow["FullPath"]));
                        defRow.Table.Rows.Remove(defRow);
                    }
                }
            }
        }



        #region ListControl-Methoden

        protected override void OnEditItem()
        {
            DataRowView row = (DataRowView)this.gvImportRulesDef.GetRow(this.gvImportRulesDef.FocusedRowHandle);
            if (row != null)
            {
                DataRow defRow = row.Row;
                openEditor((string)(defRow["FullPath"]));
            }
        }

        /// <summary>
        /// Asks for a target path, then opens the editor on it, and lists the file only if it
        /// exists afterwards.
        /// </summary>
        protected override void OnNewItem()
        {
            ServerConfig cfg = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.AddExtension = true;
                sfd.InitialDirectory = Path.GetDirectoryName(cfg.FileName);
                sfd.Filter = "Rule definition files (importrules*.xml)|importrules*.xml";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    string filename = sfd.FileName;
                    // The prefix check ignores case and uses the current culture. For example,
                    // "C:\cfg\orders.xml" becomes "C:\cfg\importrules-orders.xml", while
                    // "ImportRules2.xml" is kept as chosen. The prefix matters because
                    // refreshItems lists only importrules*.xml.
                    if (!Path.GetFileName(filename).StartsWith("importrules", true, null))
                        filename = Path.Combine(Path.GetDirectoryName(filename), "importrules-" + Path.GetFileName(filename));

                    openEditor(filename);

                    // If the editor was cancelled for a new path, no file exists there, so the
                    // list is left unchanged.
                    if (File.Exists(filename))
                    {
                        // This relies on refreshItems having bound a DataTable with FileName and
                        // FullPath columns to the grid.
                        DataTable dt = (DataTable)gcImportRulesDef.DataSource;
                        DataRow row = dt.NewRow();
                        row["FileName"] = Path.GetFileName(filename);
                        row["FullPath"] = filename;
                        dt.Rows.Add(row);
                    }
                }
            }
        }

        #endregion

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The folder is rescanned each time the control becomes visible, so files added or
            // removed elsewhere show up.
            if (this.Visible)
                this.refreshItems();
        }

        private void serverConfigBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            this.refreshItems();
        }


        /// <summary>
        /// Builds a fresh DataTable from the configuration file's folder and replaces the grid's
        /// data with it. It does nothing while no ServerConfig is set.
        /// </summary>
        private void refreshItems()
        {
            ServerConfig cfg = (ServerConfig)serverConfigBindingSource.DataSource;
            if (cfg != null)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("FileName");
                dt.Columns.Add("FullPath");
                // The column is typed as DateTime so the grid's "Last modified" column can apply
                // its "G" date format.
                dt.Columns.Add("LastWriteTime", typeof(DateTime));

                string cfgDir = Path.GetDirectoryName(cfg.FileName);
                string[] files = Directory.GetFiles(cfgDir, "importrules*.xml");
                foreach (string file in files)
                {
                    DataRow row = dt.NewRow();
                    row["FileName"] = Path.GetFileName(file);
                    row["FullPath"] = file;
                    row["LastWriteTime"] = File.GetLastWriteTime(file);
                    dt.Rows.Add(row);
                }
                this.gcImportRulesDef.DataSource = dt;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the binding source created in InitializeComponent, so
            // disposing it releases that too.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }




        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gcImportRulesDef = new DevExpress.XtraGrid.GridControl();
            this.gvImportRulesDef = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolLastModifiedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.serverConfigBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcImportRulesDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImportRulesDef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // gcImportRulesDef
            // 
            this.gcImportRulesDef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcImportRulesDef.Location = new System.Drawing.Point(0, 0);
            this.gcImportRulesDef.MainView = this.gvImportRulesDef;
            this.gcImportRulesDef.Name = "gcImportRulesDef";
            this.gcImportRulesDef.Size = new System.Drawing.Size(513, 355);
            this.gcImportRulesDef.TabIndex = 5;
            this.gcImportRulesDef.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvImportRulesDef});
            // 
            // gvImportRulesDef
            // 
            this.gvImportRulesDef.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolFileName,
            this.gcolLastModifiedDate});
            this.gvImportRulesDef.DetailHeight = 284;
            this.gvImportRulesDef.GridControl = this.gcImportRulesDef;
            this.gvImportRulesDef.Name = "gvImportRulesDef";
            this.gvImportRulesDef.OptionsBehavior.Editable = false;
            this.gvImportRulesDef.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvImportRulesDef.OptionsSelection.MultiSelect = true;
            this.gvImportRulesDef.OptionsView.ShowGroupPanel = false;
            this.gvImportRulesDef.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcolFileName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gcolFileName
            // 
            this.gcolFileName.Caption = "File name";
            this.gcolFileName.FieldName = "FileName";
            this.gcolFileName.MinWidth = 17;
            this.gcolFileName.Name = "gcolFileName";
            this.gcolFileName.Visible = true;
            this.gcolFileName.VisibleIndex = 0;
            this.gcolFileName.Width = 196;
            // 
            // gcolLastModifiedDate
            // 
            this.gcolLastModifiedDate.Caption = "Last modified";
            this.gcolLastModifiedDate.DisplayFormat.FormatString = "G";
            this.gcolLastModifiedDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcolLastModifiedDate.FieldName = "LastWriteTime";
            this.gcolLastModifiedDate.Name = "gcolLastModifiedDate";
            this.gcolLastModifiedDate.Visible = true;
            this.gcolLastModifiedDate.VisibleIndex = 1;
            this.gcolLastModifiedDate.Width = 64;
            // 
            // serverConfigBindingSource
            // 
            this.serverConfigBindingSource.DataSource = typeof(Belveza.Ftp4Elo.Configuration.ServerConfig);
            this.serverConfigBindingSource.DataSourceChanged += new System.EventHandler(this.serverConfigBindingSource_DataSourceChanged);
            // 
            // ImportRuleDefFileListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcImportRulesDef);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ImportRuleDefFileListControl";
            this.Size = new System.Drawing.Size(513, 355);
            this.Controls.SetChildIndex(this.gcImportRulesDef, 0);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcImportRulesDef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvImportRulesDef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverConfigBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
