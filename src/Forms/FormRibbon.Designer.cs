namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
	partial class FormRibbon
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRibbon));
			this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.imageCollection2 = new DevExpress.Utils.ImageCollection(this.components);
			this.btnNew = new DevExpress.XtraBars.BarButtonItem();
			this.btnSave = new DevExpress.XtraBars.BarButtonItem();
			this.btnExit = new DevExpress.XtraBars.BarButtonItem();
			this.btnEdit = new DevExpress.XtraBars.BarButtonItem();
			this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
			this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
			this.btnWebsite = new DevExpress.XtraBars.BarButtonItem();
			this.beSimulationXMLFile = new DevExpress.XtraBars.BarEditItem();
			this.beSimulationXMLFileEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.btnSimulate = new DevExpress.XtraBars.BarSubItem();
			this.btnSimulateAll = new DevExpress.XtraBars.BarButtonItem();
			this.btnSimulateCurrent = new DevExpress.XtraBars.BarButtonItem();
			this.btnSimulateKeywording = new DevExpress.XtraBars.BarButtonItem();
			this.lblXMLSimFileInfo = new DevExpress.XtraBars.BarStaticItem();
			this.btnCreateMasks = new DevExpress.XtraBars.BarButtonItem();
			this.btnPropBagImport = new DevExpress.XtraBars.BarSubItem();
			this.btnPropBagFromXML = new DevExpress.XtraBars.BarButtonItem();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpgSourceData = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.rpgRepository = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.btnPropBagFromCSV = new DevExpress.XtraBars.BarButtonItem();
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.beSimulationXMLFileEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
			this.SuspendLayout();
			// 
			// ribbon
			// 
			this.ribbon.ApplicationButtonImageOptions.Image = TreeIcons.ftp4elo21;
			this.ribbon.ApplicationButtonText = null;
			this.ribbon.ExpandCollapseItem.Id = 0;
			this.ribbon.Images = this.imageCollection2;
			this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.ribbon.SearchEditItem,
            this.btnNew,
            this.btnSave,
            this.btnExit,
            this.btnEdit,
            this.btnDelete,
            this.btnAbout,
            this.btnWebsite,
            this.beSimulationXMLFile,
            this.btnSimulate,
            this.btnSimulateAll,
            this.btnSimulateCurrent,
            this.lblXMLSimFileInfo,
            this.btnCreateMasks,
            this.btnSimulateKeywording,
            this.btnPropBagImport,
            this.btnPropBagFromXML,
            this.btnPropBagFromCSV});
			this.ribbon.LargeImages = this.imageCollection1;
			this.ribbon.Location = new System.Drawing.Point(0, 0);
			this.ribbon.MaxItemId = 6;
			this.ribbon.Name = "ribbon";
			this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
			this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.beSimulationXMLFileEdit,
            this.repositoryItemButtonEdit1});
			this.ribbon.Size = new System.Drawing.Size(929, 158);
			this.ribbon.StatusBar = this.ribbonStatusBar;
			this.ribbon.ApplicationButtonDoubleClick += new System.EventHandler(this.ribbon_ApplicationButtonDoubleClick);
			// 
			// imageCollection2
			// 
			this.imageCollection2.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection2.ImageStream")));
			this.imageCollection2.Images.SetKeyName(29, "ok");
			this.imageCollection2.Images.SetKeyName(30, "error");
			// 
			// btnNew
			// 
			this.btnNew.Caption = "New";
			this.btnNew.Id = 0;
			this.btnNew.ImageOptions.LargeImageIndex = 0;
			this.btnNew.Name = "btnNew";
			this.btnNew.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// btnSave
			// 
			this.btnSave.Caption = "Save && Close";
			this.btnSave.Id = 1;
			this.btnSave.ImageOptions.LargeImageIndex = 2;
			this.btnSave.Name = "btnSave";
			this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSave_ItemClick);
			// 
			// btnExit
			// 
			this.btnExit.Caption = "Cancel";
			this.btnExit.Id = 2;
			this.btnExit.ImageOptions.ImageIndex = 22;
			this.btnExit.ImageOptions.LargeImageIndex = 1;
			this.btnExit.Name = "btnExit";
			this.btnExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExit_ItemClick);
			// 
			// btnEdit
			// 
			this.btnEdit.Caption = "Edit";
			this.btnEdit.Enabled = false;
			this.btnEdit.Id = 3;
			this.btnEdit.ImageOptions.ImageIndex = 27;
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEdit_ItemClick);
			// 
			// btnDelete
			// 
			this.btnDelete.Caption = "Delete";
			this.btnDelete.Enabled = false;
			this.btnDelete.Id = 4;
			this.btnDelete.ImageOptions.ImageIndex = 13;
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_ItemClick);
			// 
			// btnAbout
			// 
			this.btnAbout.Caption = "About FTP4ELO";
			this.btnAbout.Id = 5;
			this.btnAbout.ImageOptions.ImageIndex = 28;
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAbout_ItemClick);
			// 
			// btnWebsite
			// 
			this.btnWebsite.Caption = "Visit Quanenia webpage";
			this.btnWebsite.Id = 6;
			this.btnWebsite.ImageOptions.ImageIndex = 24;
			this.btnWebsite.Name = "btnWebsite";
			this.btnWebsite.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnWebsite_ItemClick);
			// 
			// beSimulationXMLFile
			// 
			this.beSimulationXMLFile.Caption = "XML-file";
			this.beSimulationXMLFile.Edit = this.beSimulationXMLFileEdit;
			this.beSimulationXMLFile.EditWidth = 170;
			this.beSimulationXMLFile.Id = 8;
			this.beSimulationXMLFile.Name = "beSimulationXMLFile";
			// 
			// beSimulationXMLFileEdit
			// 
			this.beSimulationXMLFileEdit.AutoHeight = false;
			this.beSimulationXMLFileEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.beSimulationXMLFileEdit.Name = "beSimulationXMLFileEdit";
			this.beSimulationXMLFileEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// btnSimulate
			// 
			this.btnSimulate.Caption = "Simulate";
			this.btnSimulate.Id = 10;
			this.btnSimulate.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSimulateAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSimulateCurrent),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSimulateKeywording)});
			this.btnSimulate.Name = "btnSimulate";
			// 
			// btnSimulateAll
			// 
			this.btnSimulateAll.Caption = "All samples";
			this.btnSimulateAll.Id = 13;
			this.btnSimulateAll.Name = "btnSimulateAll";
			this.btnSimulateAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.btnSimulateAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSimulateAll_ItemClick);
			// 
			// btnSimulateCurrent
			// 
			this.btnSimulateCurrent.Caption = "Current file";
			this.btnSimulateCurrent.Id = 14;
			this.btnSimulateCurrent.Name = "btnSimulateCurrent";
			this.btnSimulateCurrent.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.btnSimulateCurrent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSimulateCurrent_ItemClick);
			// 
			// btnSimulateKeywording
			// 
			this.btnSimulateKeywording.Caption = "Keywording";
			this.btnSimulateKeywording.Id = 2;
			this.btnSimulateKeywording.Name = "btnSimulateKeywording";
			this.btnSimulateKeywording.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSimulateKeywording_ItemClick);
			// 
			// lblXMLSimFileInfo
			// 
			this.lblXMLSimFileInfo.Caption = "No file loaded";
			this.lblXMLSimFileInfo.Id = 15;
			this.lblXMLSimFileInfo.ImageOptions.ImageIndex = 28;
			this.lblXMLSimFileInfo.LeftIndent = 40;
			this.lblXMLSimFileInfo.Name = "lblXMLSimFileInfo";
			this.lblXMLSimFileInfo.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.lblXMLSimFileInfo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lblXMLSimFileInfo_ItemClick);
			// 
			// btnCreateMasks
			// 
			this.btnCreateMasks.Caption = "Create masks";
			this.btnCreateMasks.Id = 1;
			this.btnCreateMasks.Name = "btnCreateMasks";
			this.btnCreateMasks.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.btnCreateMasks.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreateMasks_ItemClick);
			// 
			// btnPropBagImport
			// 
			this.btnPropBagImport.Caption = "Import property bag";
			this.btnPropBagImport.Id = 3;
			this.btnPropBagImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPropBagFromXML),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPropBagFromCSV)});
			this.btnPropBagImport.Name = "btnPropBagImport";
			// 
			// btnPropBagFromXML
			// 
			this.btnPropBagFromXML.Caption = "From XML file(s)...";
			this.btnPropBagFromXML.Id = 4;
			this.btnPropBagFromXML.Name = "btnPropBagFromXML";
			this.btnPropBagFromXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPropBagFromXML_ItemClick);
			// 
			// imageCollection1
			// 
			this.imageCollection1.ImageSize = new System.Drawing.Size(32, 32);
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
			// 
			// ribbonPage1
			// 
			this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2,
            this.rpgSourceData,
            this.rpgRepository,
            this.ribbonPageGroup3,
            this.ribbonPageGroup4});
			this.ribbonPage1.Name = "ribbonPage1";
			this.ribbonPage1.Text = "Main";
			// 
			// ribbonPageGroup1
			// 
			this.ribbonPageGroup1.ItemLinks.Add(this.btnNew);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnSave);
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			this.ribbonPageGroup1.Text = "File";
			// 
			// ribbonPageGroup2
			// 
			this.ribbonPageGroup2.ItemLinks.Add(this.btnEdit);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnDelete);
			this.ribbonPageGroup2.Name = "ribbonPageGroup2";
			this.ribbonPageGroup2.Text = "Edit";
			// 
			// rpgSourceData
			// 
			this.rpgSourceData.ItemLinks.Add(this.btnSimulate);
			this.rpgSourceData.ItemLinks.Add(this.btnPropBagImport);
			this.rpgSourceData.Name = "rpgSourceData";
			this.rpgSourceData.Text = "Simulation menu";
			this.rpgSourceData.Visible = false;
			// 
			// rpgRepository
			// 
			this.rpgRepository.ItemLinks.Add(this.btnCreateMasks);
			this.rpgRepository.Name = "rpgRepository";
			this.rpgRepository.Text = "Repository";
			this.rpgRepository.Visible = false;
			// 
			// ribbonPageGroup3
			// 
			this.ribbonPageGroup3.ItemLinks.Add(this.btnAbout);
			this.ribbonPageGroup3.ItemLinks.Add(this.btnWebsite);
			this.ribbonPageGroup3.Name = "ribbonPageGroup3";
			this.ribbonPageGroup3.Visible = false;
			// 
			// ribbonPageGroup4
			// 
			this.ribbonPageGroup4.ItemLinks.Add(this.btnExit);
			this.ribbonPageGroup4.Name = "ribbonPageGroup4";
			// 
			// repositoryItemButtonEdit1
			// 
			this.repositoryItemButtonEdit1.AutoHeight = false;
			this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
			this.repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// ribbonStatusBar
			// 
			this.ribbonStatusBar.Location = new System.Drawing.Point(0, 649);
			this.ribbonStatusBar.Name = "ribbonStatusBar";
			this.ribbonStatusBar.Ribbon = this.ribbon;
			this.ribbonStatusBar.Size = new System.Drawing.Size(929, 24);
			// 
			// btnPropBagFromCSV
			// 
			this.btnPropBagFromCSV.Caption = "From CSV file(s)...";
			this.btnPropBagFromCSV.Id = 5;
			this.btnPropBagFromCSV.Name = "btnPropBagFromCSV";
			this.btnPropBagFromCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPropBagFromCSV_ItemClick);
			// 
			// FormRibbon
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(929, 673);
			this.Controls.Add(this.ribbonStatusBar);
			this.Controls.Add(this.ribbon);
			this.Name = "FormRibbon";
			this.Ribbon = this.ribbon;
			this.StatusBar = this.ribbonStatusBar;
			this.Text = "FormRibbon";
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.beSimulationXMLFileEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.Utils.ImageCollection imageCollection2;
		private DevExpress.XtraBars.BarButtonItem btnNew;
		private DevExpress.XtraBars.BarButtonItem btnSave;
		private DevExpress.XtraBars.BarButtonItem btnExit;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
		private DevExpress.XtraBars.BarButtonItem btnEdit;
		private DevExpress.XtraBars.BarButtonItem btnDelete;
		private DevExpress.XtraBars.BarButtonItem btnAbout;
		private DevExpress.XtraBars.BarButtonItem btnWebsite;
		protected DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
		private DevExpress.XtraBars.BarEditItem beSimulationXMLFile;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit beSimulationXMLFileEdit;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgSourceData;
		private DevExpress.XtraBars.BarSubItem btnSimulate;
		private DevExpress.XtraBars.BarButtonItem btnSimulateAll;
		private DevExpress.XtraBars.BarButtonItem btnSimulateCurrent;
		private DevExpress.XtraBars.BarStaticItem lblXMLSimFileInfo;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgRepository;
		private DevExpress.XtraBars.BarButtonItem btnCreateMasks;
		private DevExpress.XtraBars.BarButtonItem btnSimulateKeywording;
		private DevExpress.XtraBars.BarSubItem btnPropBagImport;
		private DevExpress.XtraBars.BarButtonItem btnPropBagFromXML;
		protected DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
		private DevExpress.XtraBars.BarButtonItem btnPropBagFromCSV;
	}
}
