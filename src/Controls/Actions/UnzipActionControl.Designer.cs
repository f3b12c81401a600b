namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;

public partial class UnzipActionControl
{
    private System.Windows.Forms.BindingSource unzipActionBindingSource;
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        chkWriteSignalFiles = new DevExpress.XtraEditors.CheckEdit();
        layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
        txtExtensions = new DevExpress.XtraEditors.TextEdit();
        chkRecursive = new DevExpress.XtraEditors.CheckEdit();
        txtPassword = new DevExpress.XtraEditors.TextEdit();
        txtArchiveDir = new DevExpress.XtraEditors.ButtonEdit();
        txtOutputDirectory = new DevExpress.XtraEditors.ButtonEdit();
        ckhCreateDirectories = new DevExpress.XtraEditors.CheckEdit();
        layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
        layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
        emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
        layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
        layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
        unzipActionBindingSource = new System.Windows.Forms.BindingSource(components);
        ((System.ComponentModel.ISupportInitialize)chkWriteSignalFiles.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
        layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)txtExtensions.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)chkRecursive.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)txtPassword.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)txtArchiveDir.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)txtOutputDirectory.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)ckhCreateDirectories.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
        ((System.ComponentModel.ISupportInitialize)unzipActionBindingSource).BeginInit();
        SuspendLayout();
        // 
        // chkWriteSignalFiles
        // 
        chkWriteSignalFiles.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", unzipActionBindingSource, "WriteSignalFiles", true));
        chkWriteSignalFiles.Location = new System.Drawing.Point(12, 131);
        chkWriteSignalFiles.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        chkWriteSignalFiles.Name = "chkWriteSignalFiles";
        chkWriteSignalFiles.Properties.Caption = "Write signal files";
        chkWriteSignalFiles.Size = new System.Drawing.Size(401, 19);
        chkWriteSignalFiles.StyleController = layoutControl1;
        chkWriteSignalFiles.TabIndex = 1;
        // 
        // layoutControl1
        // 
        layoutControl1.Controls.Add(txtExtensions);
        layoutControl1.Controls.Add(chkRecursive);
        layoutControl1.Controls.Add(txtPassword);
        layoutControl1.Controls.Add(txtArchiveDir);
        layoutControl1.Controls.Add(txtOutputDirectory);
        layoutControl1.Controls.Add(ckhCreateDirectories);
        layoutControl1.Controls.Add(chkWriteSignalFiles);
        layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        layoutControl1.Location = new System.Drawing.Point(0, 0);
        layoutControl1.Name = "layoutControl1";
        layoutControl1.Root = layoutControlGroup1;
        layoutControl1.Size = new System.Drawing.Size(425, 195);
        layoutControl1.TabIndex = 10;
        layoutControl1.Text = "layoutControl1";
        // 
        // txtExtensions
        // 
        txtExtensions.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", unzipActionBindingSource, "Extensions", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        txtExtensions.Location = new System.Drawing.Point(97, 84);
        txtExtensions.Name = "txtExtensions";
        txtExtensions.Properties.NullText = "[Default = *.zip]";
        txtExtensions.Size = new System.Drawing.Size(316, 20);
        txtExtensions.StyleController = layoutControl1;
        txtExtensions.TabIndex = 8;
        // 
        // chkRecursive
        // 
        chkRecursive.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", unzipActionBindingSource, "Recursive", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        chkRecursive.Location = new System.Drawing.Point(12, 154);
        chkRecursive.Name = "chkRecursive";
        chkRecursive.Properties.Caption = "Recursive";
        chkRecursive.Size = new System.Drawing.Size(401, 19);
        chkRecursive.StyleController = layoutControl1;
        chkRecursive.TabIndex = 7;
        // 
        // txtPassword
        // 
        txtPassword.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", unzipActionBindingSource, "Password", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        txtPassword.Location = new System.Drawing.Point(97, 60);
        txtPassword.Name = "txtPassword";
        txtPassword.Size = new System.Drawing.Size(316, 20);
        txtPassword.StyleController = layoutControl1;
        txtPassword.TabIndex = 6;
        // 
        // txtArchiveDir
        // 
        txtArchiveDir.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", unzipActionBindingSource, "ArchiveDir", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        txtArchiveDir.Location = new System.Drawing.Point(97, 36);
        txtArchiveDir.Name = "txtArchiveDir";
        txtArchiveDir.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
        txtArchiveDir.Size = new System.Drawing.Size(316, 20);
        txtArchiveDir.StyleController = layoutControl1;
        txtArchiveDir.TabIndex = 5;
        txtArchiveDir.ButtonClick += txtArchiveDir_ButtonClick;
        // 
        // txtOutputDirectory
        // 
        txtOutputDirectory.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", unzipActionBindingSource, "OutputDir", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        txtOutputDirectory.Location = new System.Drawing.Point(97, 12);
        txtOutputDirectory.Name = "txtOutputDirectory";
        txtOutputDirectory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
        txtOutputDirectory.Properties.NullText = "<Use import directory>";
        txtOutputDirectory.Size = new System.Drawing.Size(316, 20);
        txtOutputDirectory.StyleController = layoutControl1;
        txtOutputDirectory.TabIndex = 4;
        txtOutputDirectory.ButtonClick += txtOutputDirectory_ButtonClick;
        // 
        // ckhCreateDirectories
        // 
        ckhCreateDirectories.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", unzipActionBindingSource, "CreateDirectories", true));
        ckhCreateDirectories.Location = new System.Drawing.Point(12, 108);
        ckhCreateDirectories.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        ckhCreateDirectories.Name = "ckhCreateDirectories";
        ckhCreateDirectories.Properties.Caption = "Create separate directories";
        ckhCreateDirectories.Size = new System.Drawing.Size(401, 19);
        ckhCreateDirectories.StyleController = layoutControl1;
        ckhCreateDirectories.TabIndex = 0;
        // 
        // layoutControlGroup1
        // 
        layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
        layoutControlGroup1.GroupBordersVisible = false;
        layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, emptySpaceItem1, layoutControlItem2, layoutControlItem3, layoutControlItem4, layoutControlItem5, layoutControlItem6, layoutControlItem7 });
        layoutControlGroup1.Name = "layoutControlGroup1";
        layoutControlGroup1.Size = new System.Drawing.Size(425, 195);
        layoutControlGroup1.TextVisible = false;
        // 
        // layoutControlItem1
        // 
        layoutControlItem1.Control = chkWriteSignalFiles;
        layoutControlItem1.Location = new System.Drawing.Point(0, 119);
        layoutControlItem1.Name = "layoutControlItem1";
        layoutControlItem1.Size = new System.Drawing.Size(405, 23);
        layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem1.TextVisible = false;
        // 
        // emptySpaceItem1
        // 
        emptySpaceItem1.AllowHotTrack = false;
        emptySpaceItem1.Location = new System.Drawing.Point(0, 165);
        emptySpaceItem1.Name = "emptySpaceItem1";
        emptySpaceItem1.Size = new System.Drawing.Size(405, 10);
        emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
        // 
        // layoutControlItem2
        // 
        layoutControlItem2.Control = ckhCreateDirectories;
        layoutControlItem2.Location = new System.Drawing.Point(0, 96);
        layoutControlItem2.Name = "layoutControlItem2";
        layoutControlItem2.Size = new System.Drawing.Size(405, 23);
        layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem2.TextVisible = false;
        // 
        // layoutControlItem3
        // 
        layoutControlItem3.Control = txtOutputDirectory;
        layoutControlItem3.Location = new System.Drawing.Point(0, 0);
        layoutControlItem3.Name = "layoutControlItem3";
        layoutControlItem3.Size = new System.Drawing.Size(405, 24);
        layoutControlItem3.Text = "Output-Directory";
        layoutControlItem3.TextSize = new System.Drawing.Size(82, 13);
        // 
        // layoutControlItem4
        // 
        layoutControlItem4.Control = txtArchiveDir;
        layoutControlItem4.Location = new System.Drawing.Point(0, 24);
        layoutControlItem4.Name = "layoutControlItem4";
        layoutControlItem4.Size = new System.Drawing.Size(405, 24);
        layoutControlItem4.Text = "Archive-Dir";
        layoutControlItem4.TextSize = new System.Drawing.Size(82, 13);
        // 
        // layoutControlItem5
        // 
        layoutControlItem5.Control = txtPassword;
        layoutControlItem5.Location = new System.Drawing.Point(0, 48);
        layoutControlItem5.Name = "layoutControlItem5";
        layoutControlItem5.Size = new System.Drawing.Size(405, 24);
        layoutControlItem5.Text = "Password";
        layoutControlItem5.TextSize = new System.Drawing.Size(82, 13);
        // 
        // layoutControlItem6
        // 
        layoutControlItem6.Control = chkRecursive;
        layoutControlItem6.Location = new System.Drawing.Point(0, 142);
        layoutControlItem6.Name = "layoutControlItem6";
        layoutControlItem6.Size = new System.Drawing.Size(405, 23);
        layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
        layoutControlItem6.TextVisible = false;
        // 
        // layoutControlItem7
        // 
        layoutControlItem7.Control = txtExtensions;
        layoutControlItem7.Location = new System.Drawing.Point(0, 72);
        layoutControlItem7.Name = "layoutControlItem7";
        layoutControlItem7.Size = new System.Drawing.Size(405, 24);
        layoutControlItem7.Text = "Extensions";
        layoutControlItem7.TextSize = new System.Drawing.Size(82, 13);
        // 
        // unzipActionBindingSource
        // 
        unzipActionBindingSource.DataSource = typeof(UnzipAction);
        // 
        // UnzipActionControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(layoutControl1);
        Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        Name = "UnzipActionControl";
        Size = new System.Drawing.Size(425, 195);
        ((System.ComponentModel.ISupportInitialize)chkWriteSignalFiles.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
        layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)txtExtensions.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)chkRecursive.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)txtPassword.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)txtArchiveDir.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)txtOutputDirectory.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)ckhCreateDirectories.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
        ((System.ComponentModel.ISupportInitialize)unzipActionBindingSource).EndInit();
        ResumeLayout(false);
    }

    private DevExpress.XtraEditors.CheckEdit ckhCreateDirectories;
    private DevExpress.XtraEditors.CheckEdit chkWriteSignalFiles;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraEditors.ButtonEdit txtArchiveDir;
    private DevExpress.XtraEditors.ButtonEdit txtOutputDirectory;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraEditors.TextEdit txtPassword;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraEditors.CheckEdit chkRecursive;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    private DevExpress.XtraEditors.TextEdit txtExtensions;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
}
