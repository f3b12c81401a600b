/*
 * Shows the XML simulation files of the loaded server configuration in a DevExpress banded grid,
 * and lets the user add files and pick XSL stylesheets through file dialogs. Paths are stored
 * relative to the folder of the server configuration file when they lie inside it, and otherwise
 * as chosen. The two unbound columns turn a stored path back into a bare file name and a full
 * path. Every handler reads that base folder from the dashboard's current ServerConfig, so a
 * configuration must be loaded before the grid is used.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using Belveza.Ftp4Elo.Configuration;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Grid-backed list whose DataSource is expected to hold an XMLSimulationFileCollection, which
    /// OnNewItem casts it to.
    /// </summary>
    public class XMLSimulationFileListControl : ListControl, IDataSourceControl
    {
        private DevExpress.XtraGrid.GridControl gcXMLSimulationFiles;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcolFileName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcolXslStylesheet;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcolCaption;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn gcolFullPath;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private System.ComponentModel.IContainer components = null;

        public XMLSimulationFileListControl()
        {
            InitializeComponent();

            this.Text = "XML Simulation files";

            // Registers the grid with the ListControl base; the other two arguments are passed as
            // null.
            HookGridControl(gcXMLSimulationFiles, null, null);
        }

        public object DataSource
        {
            get { return this.gcXMLSimulationFiles.DataSource; }
            set { this.gcXMLSimulationFiles.DataSource = value; }
        }

        protected override void OnNewItem()
        {
            // The directory of this configuration file is the base against which relative
            // simulation and stylesheet paths are resolved.
            ServerConfig serverConfig = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                string xmlFileDirectory = Path.GetDirectoryName(serverConfig.FileName);
                openFileDialog.InitialDirectory = xmlFileDirectory;

                openFileDialog.AddExtension = true;
                openFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(serverConfig.FileName);
                openFileDialog.Filter = "XML files (*.xml)|*.xml";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string xmlFileName = openFileDialog.FileName;

                    if (File.Exists(xmlFileName) == true)
                    {
                        XMLSimulationFileCollection xmlSimulateFileCollection = (XMLSimulationFileCollection)this.gcXMLSimulationFiles.DataSource;

                        // A trailing separator is added to both sides so a sibling folder such as
                        // C:\cfg2 does not match base C:\cfg. Example: base C:\cfg and choice
                        // C:\cfg\sim\a.xml give "C:\cfg\sim\" starting with "C:\cfg\", so the
                        // stored name becomes sim\a.xml. This test is case-sensitive, unlike the
                        // one for stylesheets.
                        if ((Path.GetDirectoryName(xmlFileName) + Path.DirectorySeparatorChar).StartsWith(xmlFileDirectory + Path.DirectorySeparatorChar))
                            xmlFileName = xmlFileName.Substring(xmlFileDirectory.Length + 1);

                        // The lookup uses the already relativized name, so duplicates are detected
                        // in the stored form.
                        XMLSimulationFile xmlSimulateFile = xmlSimulateFileCollection.GetByFileName(xmlFileName);

                        // A null result is treated as "not yet listed"; otherwise only a warning
                        // is shown and nothing changes.
                        if (xmlSimulateFile == null)
                        {
                            xmlSimulateFile = new XMLSimulationFile();
                            xmlSimulateFile.FileName = xmlFileName;
                            // The caption defaults to the bare file name, e.g. a.xml for
                            // sim\a.xml.
                            xmlSimulateFile.Caption = Path.GetFileName(xmlSimulateFile.FileName);

                            xmlSimulateFile.IsNewFile = true;

                            xmlSimulateFileCollection.Add(xmlSimulateFile);

                            // Called only after a real addition.
                            NotifyDataSource();
                        }
                        else
                        {
                            MessageBox.Show("File already in the list!", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Supplies values for the two unbound string columns, matched by column Name; both are
        /// read-only, so only the get direction is handled.
        /// </summary>
        private void advBandedGridView1_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            XMLSimulationFile simulateFile = (XMLSimulationFile)e.Row;
            ServerConfig serverConfig = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            string xmlFileDirectory = Path.GetDirectoryName(serverConfig.FileName);
            

            if (e.Column.Name == "gcolFileName")
            {
                if (e.IsGetData) e.Value = Path.GetFileName(simulateFile.FileName);
            }
            else if (e.Column.Name == "gcolFullPath")
            {
                if (e.IsGetData)
                {
                    // A rooted path is shown unchanged; a relative one is joined to the config
                    // folder, e.g. sim\a.xml becomes C:\cfg\sim\a.xml.
                    if (Path.IsPathRooted(simulateFile.FileName)) e.Value = simulateFile.FileName;
                    else e.Value = Path.Combine(xmlFileDirectory, simulateFile.FileName);
                }
            }
        }

        /// <summary>
        /// Browse button of the XSL-Stylesheet cell, acting on the focused row.
        /// </summary>
        private void repositoryItemButtonEdit1_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ServerConfig serverConfig = (ServerConfig)Ftp4EloConfigDashboard.GetInstance().DataSource;
            XMLSimulationFile xmlSimulateFile = (XMLSimulationFile)this.advBandedGridView1.GetRow(this.advBandedGridView1.FocusedRowHandle);
            
            string xmlFileDirectory = Path.GetDirectoryName(serverConfig.FileName);
            string xslFileName = xmlSimulateFile.XslStylesheet;
            string initialDirectory = xmlFileDirectory;

            if (string.IsNullOrEmpty(xslFileName) == false)
                initialDirectory = System.IO.Path.GetDirectoryName(Path.Combine(xmlFileDirectory, xslFileName));
            
            if (!string.IsNullOrEmpty(xslFileName) && !Path.IsPathRooted(xslFileName)) xslFileName = Path.Combine(xmlFileDirectory, xslFileName);

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = initialDirectory;
                openFileDialog.FileName = System.IO.Path.GetFileName(xslFileName);
                openFileDialog.Filter = "XSL stylesheets (*.xsl)|*.xsl";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    xslFileName = openFileDialog.FileName;

                    // Same relativization as for XML files, but case-insensitive and checked on
                    // the full file name.
                    if (xslFileName.StartsWith(xmlFileDirectory + Path.DirectorySeparatorChar, true, null)) xslFileName = xslFileName.Substring(xmlFileDirectory.Length + 1);

                    // The result goes into the open cell editor, so it reaches XslStylesheet
                    // through the grid's editing of that bound column.
                    this.advBandedGridView1.ActiveEditor.Text = xslFileName;
                }
            }
        }

        private void advBandedGridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one band in three rows: file name and stylesheet on the first row, Caption on
        /// row 1, full path on row 2. Only the stylesheet and caption columns are editable, and the
        /// button editor's ButtonPressed is wired to the stylesheet browser.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcXMLSimulationFiles = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gcolFileName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gcolXslStylesheet = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcolCaption = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gcolFullPath = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gcXMLSimulationFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            this.SuspendLayout();
            //
            //gcXMLSimulationFiles
            //
            this.gcXMLSimulationFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcXMLSimulationFiles.Location = new System.Drawing.Point(0, 0);
            this.gcXMLSimulationFiles.MainView = this.advBandedGridView1;
            this.gcXMLSimulationFiles.Name = "gcXMLSimulationFiles";
            this.gcXMLSimulationFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemButtonEdit1 });
            this.gcXMLSimulationFiles.Size = new System.Drawing.Size(394, 299);
            this.gcXMLSimulationFiles.TabIndex = 6;
            this.gcXMLSimulationFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.advBandedGridView1 });
            //
            //advBandedGridView1
            //
            this.advBandedGridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] { this.gridBand1 });
            this.advBandedGridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] { this.gcolFileName, this.gcolXslStylesheet, this.gcolFullPath, this.gcolCaption });
            this.advBandedGridView1.GridControl = this.gcXMLSimulationFiles;
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.advBandedGridView1.OptionsSelection.MultiSelect = true;
            this.advBandedGridView1.OptionsView.ShowGroupPanel = false;
            this.advBandedGridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.advBandedGridView1_CustomUnboundColumnData);
            this.advBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.advBandedGridView1_FocusedRowChanged);
            //
            //gridBand1
            //
            this.gridBand1.Caption = "gridBand1";
            this.gridBand1.Columns.Add(this.gcolFileName);
            this.gridBand1.Columns.Add(this.gcolXslStylesheet);
            this.gridBand1.Columns.Add(this.gcolCaption);
            this.gridBand1.Columns.Add(this.gcolFullPath);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.OptionsBand.ShowCaption = false;
            this.gridBand1.Width = 373;
            //
            //gcolFileName
            //
            this.gcolFileName.Caption = "File name";
            this.gcolFileName.FieldName = "gcolFileName";
            this.gcolFileName.Name = "gcolFileName";
            this.gcolFileName.OptionsColumn.AllowEdit = false;
            this.gcolFileName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gcolFileName.Visible = true;
            this.gcolFileName.Width = 238;
            //
            //gcolXslStylesheet
            //
            this.gcolXslStylesheet.Caption = "XSL-Stylesheet";
            this.gcolXslStylesheet.ColumnEdit = this.repositoryItemButtonEdit1;
            this.gcolXslStylesheet.FieldName = "XslStylesheet";
            this.gcolXslStylesheet.Name = "gcolXslStylesheet";
            this.gcolXslStylesheet.Visible = true;
            this.gcolXslStylesheet.Width = 135;
            //
            //repositoryItemButtonEdit1
            //
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit1_ButtonPressed);
            //
            //gcolCaption
            //
            this.gcolCaption.Caption = "Caption";
            this.gcolCaption.FieldName = "Caption";
            this.gcolCaption.Name = "gcolCaption";
            this.gcolCaption.RowIndex = 1;
            this.gcolCaption.Visible = true;
            //
            //gcolFullPath
            //
            this.gcolFullPath.Caption = "Path";
            this.gcolFullPath.FieldName = "gcolFullPath";
            this.gcolFullPath.Name = "gcolFullPath";
            this.gcolFullPath.OptionsColumn.AllowEdit = false;
            this.gcolFullPath.RowIndex = 2;
            this.gcolFullPath.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gcolFullPath.Visible = true;
            //
            //XMLSimulationFileListControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcXMLSimulationFiles);
            this.Name = "XMLSimulationFileListControl";
            this.Size = new System.Drawing.Size(394, 299);
            this.Controls.SetChildIndex(this.gcXMLSimulationFiles, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcXMLSimulationFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
