/*
 * RefreshLogFiles turns the configured log file path into a folder and stores it in LogDirectory.
 * It then binds that folder's files, newest first, to the grid. Setting DataSource runs it, and so
 * does every later showing of the control. DataSource only gates that refresh and, when it is a
 * ServerConfig, supplies the viewer that OpenLogFile passes on.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Belveza.Diagnostics.Loggers.Log4j;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    /// <summary>
    /// The "Log explorer": the files of the service's log folder, which is the folder of the log
    /// file named in the service's log4j settings (Ftp4EloConfigDashboard.GetLogFilePath). The
    /// newest file comes first; a double-click opens a file in the viewer of the global settings.
    /// </summary>
    public class LogListControl : TaggedUserControl, IDataSourceControl
    {
        private GridControl gcLogFiles;
        private GridView gvLogFiles;
        private GridColumn gcolName;
        private GridColumn gcolLastWriteTime;
        private GridColumn gcolLength;
        /// <summary>
        /// Any object; it is read only as a ServerConfig in OpenLogFile and as a null check before
        /// refreshing on show.
        /// </summary>
        private object m_dataSource = null;
        /// <summary>
        /// Set by RefreshLogFiles, which clears it first, so a failed or empty lookup leaves it
        /// null.
        /// </summary>
        private string m_logDirectory = null;
        private IContainer components = null;

        public LogListControl()
        {
            InitializeComponent();
            this.Caption = "Log explorer";
            this.Description = this.Caption;
            this.Text = this.Caption;
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                RefreshLogFiles();
            }
        }

        /// <summary>
        /// The folder the list shows; null when the log settings name no log file.
        /// </summary>
        public string LogDirectory
        {
            get { return m_logDirectory; }
        }

        /// <summary>
        /// Null until RefreshLogFiles first runs; after that a list, which is empty when no folder
        /// is found.
        /// </summary>
        public List<FileInfo> LogFiles
        {
            get { return gcLogFiles.DataSource as List<FileInfo>; }
        }

        /// <summary>
        /// Reads the log folder again. A relative log file path is taken from the service's home
        /// folder, where the service runs.
        /// </summary>
        public void RefreshLogFiles()
        {
            m_logDirectory = null;
            List<FileInfo> files = new List<FileInfo>();
            try
            {
                string logFile = Ftp4EloConfigDashboard.GetLogFilePath();
                if (!string.IsNullOrWhiteSpace(logFile))
                {
                    // A relative path is joined to HomePath: logs\app.log under C:\Svc gives
                    // C:\Svc\logs\app.log and the folder C:\Svc\logs. Without a HomePath,
                    // GetFullPath resolves the path against the current directory.
                    if (!Path.IsPathRooted(logFile) && !string.IsNullOrEmpty(Ftp4EloConfigDashboard.HomePath))
                        logFile = Path.Combine(Ftp4EloConfigDashboard.HomePath, logFile);
                    m_logDirectory = Path.GetDirectoryName(Path.GetFullPath(logFile));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                // No readable log settings: the list stays empty.
            }

            // A missing folder gives an empty list rather than an error; sorting by LastWriteTime
            // descending puts the newest file in the first row.
            if (m_logDirectory != null && Directory.Exists(m_logDirectory))
            {
                files = new DirectoryInfo(m_logDirectory).GetFiles()
                    .OrderByDescending(i => i.LastWriteTime)
                    .ToList();
            }
            gcLogFiles.DataSource = files;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Re-reads the folder each time the control is shown, so newly written files appear;
            // before any DataSource is set nothing is read.
            if (Visible && m_dataSource != null)
                RefreshLogFiles();
        }

        public void OpenLogFile(FileInfo file)
        {
            if (file == null)
                return;
            string viewer = null;
            // Without a ServerConfig or its GlobalSettings the viewer stays null and is passed on
            // that way.
            ServerConfig config = m_dataSource as ServerConfig;
            if (config != null && config.GlobalSettings != null)
                viewer = config.GlobalSettings.LogFileViewer;
            try
            {
                Log4jUtils.OpenLogFile(file.FullName, viewer);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, ex.Message, "Log explorer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void gvLogFiles_DoubleClick(object sender, EventArgs e)
        {
            // Only a focused data row (handle 0 or more) is opened; negative handles belong to
            // rows that hold no FileInfo.
            if (gvLogFiles.FocusedRowHandle >= 0)
                OpenLogFile(gvLogFiles.GetRow(gvLogFiles.FocusedRowHandle) as FileInfo);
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

        /// <summary>
        /// Binds the three columns to the FileInfo properties Name, LastWriteTime and Length, and
        /// makes the grid read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcLogFiles = new GridControl();
            this.gvLogFiles = new GridView();
            this.gcolName = new GridColumn();
            this.gcolLastWriteTime = new GridColumn();
            this.gcolLength = new GridColumn();
            ((ISupportInitialize)(this.gcLogFiles)).BeginInit();
            ((ISupportInitialize)(this.gvLogFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // gcLogFiles
            // 
            this.gcLogFiles.Dock = DockStyle.Fill;
            this.gcLogFiles.Location = new Point(0, 0);
            this.gcLogFiles.MainView = this.gvLogFiles;
            this.gcLogFiles.Name = "gcLogFiles";
            this.gcLogFiles.Size = new Size(600, 400);
            this.gcLogFiles.TabIndex = 0;
            this.gcLogFiles.ViewCollection.AddRange(new BaseView[] {
            this.gvLogFiles});
            // 
            // gvLogFiles
            // 
            this.gvLogFiles.Columns.AddRange(new GridColumn[] {
            this.gcolName,
            this.gcolLastWriteTime,
            this.gcolLength});
            this.gvLogFiles.GridControl = this.gcLogFiles;
            this.gvLogFiles.Name = "gvLogFiles";
            this.gvLogFiles.OptionsBehavior.Editable = false;
            this.gvLogFiles.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvLogFiles.OptionsView.ShowGroupPanel = false;
            this.gvLogFiles.DoubleClick += new EventHandler(this.gvLogFiles_DoubleClick);
            // 
            // gcolName
            // 
            this.gcolName.Caption = "File";
            this.gcolName.FieldName = "Name";
            this.gcolName.Name = "gcolName";
            this.gcolName.Visible = true;
            this.gcolName.VisibleIndex = 0;
            this.gcolName.Width = 300;
            // 
            // gcolLastWriteTime
            // 
            this.gcolLastWriteTime.Caption = "Last written";
            this.gcolLastWriteTime.FieldName = "LastWriteTime";
            this.gcolLastWriteTime.Name = "gcolLastWriteTime";
            this.gcolLastWriteTime.Visible = true;
            this.gcolLastWriteTime.VisibleIndex = 1;
            this.gcolLastWriteTime.Width = 150;
            // 
            // gcolLength
            // 
            this.gcolLength.Caption = "Size (bytes)";
            this.gcolLength.FieldName = "Length";
            this.gcolLength.Name = "gcolLength";
            this.gcolLength.Visible = true;
            this.gcolLength.VisibleIndex = 2;
            this.gcolLength.Width = 100;
            // 
            // LogListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gcLogFiles);
            this.Name = "LogListControl";
            this.Size = new Size(600, 400);
            ((ISupportInitialize)(this.gcLogFiles)).EndInit();
            ((ISupportInitialize)(this.gvLogFiles)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
