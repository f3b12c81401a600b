using System.Diagnostics;
using System.IO;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms;

public class FormAbout : XtraForm
{
    internal System.Windows.Forms.Label lblDate;
    internal System.Windows.Forms.Label Label2;
    internal System.Windows.Forms.Label lblVersion;
    internal System.Windows.Forms.Label Label1;
    internal System.Windows.Forms.Panel Panel1;
    internal System.Windows.Forms.Label lblHomepage;
    internal System.Windows.Forms.LinkLabel txtHomepage;
    internal System.Windows.Forms.PictureBox picLogo;
    internal SimpleButton cmdOK;
    internal System.Windows.Forms.PictureBox PictureBox1;
    internal System.Windows.Forms.Label lblPackageVersion;
    internal System.Windows.Forms.Label label4;
    private DevExpress.XtraGrid.GridControl gcDirectories;
    private DevExpress.XtraGrid.Views.Grid.GridView gvDirectories;
    private System.ComponentModel.IContainer components = null;

    public FormAbout(Branding? branding = null)
    {
        var copyrightStartYear = 2009;
        var copyrightEndYear = System.DateTime.Now.Year;

        var copyrightStr = "Copyright © ";

        if (branding == null)
        {
            branding = Branding.GetBranding();
        }

        copyrightStr += branding.VendorName + " " + copyrightStartYear + " - " + copyrightEndYear;

        InitializeComponent();

        // The version comes from the entry assembly, while the build date is the last write time
        // of the executing assembly's file.
        lblVersion.Text = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
        lblDate.Text =
            System.IO.File.GetLastWriteTime(System.Reflection.Assembly.GetExecutingAssembly().Location).ToShortDateString();

        txtHomepage.Text = branding.VendorURL;
        lblHomepage.Text = copyrightStr;

        var packageVersion = VersionHelper.GetPackageVersion(false);

        // A default package version shows as "n.a.".
        if (packageVersion != default)
        {
            lblPackageVersion.Text = packageVersion.ToString();
        }
        else
        {
            lblPackageVersion.Text = "n.a.";
        }

        var vendorLogo = branding.GetVendorLogo();
        // Without a vendor logo, the image loaded from resources stays.
        if (vendorLogo != null)
        {
            picLogo.Image = vendorLogo;
        }

        gcDirectories.DataSource = Ftp4EloGlobals.GetAllPaths();

        // Column 0 gets a fixed width and a descending sort before best-fit runs.
        gvDirectories.Columns[0].Width = 100;
        gvDirectories.Columns[0].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
        gvDirectories.BestFitColumns();
        gvDirectories.OptionsBehavior.Editable = false;
    }

    /// <summary>
    /// Opens the link's current text, which the constructor set to the vendor URL, through the
    /// shell; a failure to start is ignored.
    /// </summary>
    private void txtHomepage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        var linkStr = ((System.Windows.Forms.LinkLabel)sender).Text;

        try
        {
            Process.Start(new ProcessStartInfo(linkStr) { UseShellExecute = true });
        }
        catch (System.Exception)
        {
        }
    }

    private void label4_Click(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Rows must be KeyValuePair&lt;string, string&gt; items from Ftp4EloGlobals.GetAllPaths. The
    /// Value is opened in the shell only when it is non-empty and names an existing directory.
    /// </summary>
    private void gvDirectories_DoubleClick(object sender, System.EventArgs e)
    {
        if (gvDirectories.GetFocusedRow() != null)
        {
            var directory = (System.Collections.Generic.KeyValuePair<string, string>)gvDirectories.GetFocusedRow();

            if (string.IsNullOrEmpty(directory.Value) == false)
            {
                if (Directory.Exists(directory.Value))
                {
                    Process.Start(new ProcessStartInfo(directory.Value) { UseShellExecute = true });
                }
            }
        }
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
    /// Accept and Cancel both map to cmdOK, so Enter and Esc both close the dialog with OK.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
        lblDate = new System.Windows.Forms.Label();
        Label2 = new System.Windows.Forms.Label();
        lblVersion = new System.Windows.Forms.Label();
        Label1 = new System.Windows.Forms.Label();
        Panel1 = new System.Windows.Forms.Panel();
        lblHomepage = new System.Windows.Forms.Label();
        txtHomepage = new System.Windows.Forms.LinkLabel();
        cmdOK = new SimpleButton();
        picLogo = new System.Windows.Forms.PictureBox();
        PictureBox1 = new System.Windows.Forms.PictureBox();
        lblPackageVersion = new System.Windows.Forms.Label();
        label4 = new System.Windows.Forms.Label();
        gcDirectories = new DevExpress.XtraGrid.GridControl();
        gvDirectories = new DevExpress.XtraGrid.Views.Grid.GridView();
        ((System.ComponentModel.ISupportInitialize)picLogo).BeginInit();
        ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)gcDirectories).BeginInit();
        ((System.ComponentModel.ISupportInitialize)gvDirectories).BeginInit();
        SuspendLayout();

        lblDate.BackColor = System.Drawing.Color.White;
        lblDate.Location = new System.Drawing.Point(135, 316);
        lblDate.Name = "lblDate";
        lblDate.Size = new System.Drawing.Size(184, 16);
        lblDate.TabIndex = 20;
        lblDate.Text = "#";

        Label2.BackColor = System.Drawing.Color.White;
        Label2.Location = new System.Drawing.Point(23, 316);
        Label2.Name = "Label2";
        Label2.Size = new System.Drawing.Size(96, 16);
        Label2.TabIndex = 19;
        Label2.Text = "Build date:";

        lblVersion.BackColor = System.Drawing.Color.White;
        lblVersion.Location = new System.Drawing.Point(135, 298);
        lblVersion.Name = "lblVersion";
        lblVersion.Size = new System.Drawing.Size(184, 16);
        lblVersion.TabIndex = 18;
        lblVersion.Text = "#";

        Label1.BackColor = System.Drawing.Color.White;
        Label1.Location = new System.Drawing.Point(23, 298);
        Label1.Name = "Label1";
        Label1.Size = new System.Drawing.Size(104, 16);
        Label1.TabIndex = 17;
        Label1.Text = "Config tool version:";

        Panel1.BackColor = System.Drawing.Color.White;
        Panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        Panel1.Location = new System.Drawing.Point(18, 360);
        Panel1.Name = "Panel1";
        Panel1.Size = new System.Drawing.Size(540, 3);
        Panel1.TabIndex = 16;

        lblHomepage.BackColor = System.Drawing.Color.White;
        lblHomepage.Location = new System.Drawing.Point(18, 368);
        lblHomepage.Name = "lblHomepage";
        lblHomepage.Size = new System.Drawing.Size(272, 16);
        lblHomepage.TabIndex = 15;
        lblHomepage.Text = "Copyright © Example Vendor 2009-2017";

        txtHomepage.AutoSize = true;
        txtHomepage.BackColor = System.Drawing.Color.White;
        txtHomepage.Location = new System.Drawing.Point(439, 371);
        txtHomepage.Name = "txtHomepage";
        txtHomepage.Size = new System.Drawing.Size(119, 13);
        txtHomepage.TabIndex = 14;
        txtHomepage.TabStop = true;
        txtHomepage.Text = "http://www.vendor.example";
        txtHomepage.LinkClicked += txtHomepage_LinkClicked;

        cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        cmdOK.Location = new System.Drawing.Point(209, 403);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(120, 24);
        cmdOK.TabIndex = 11;
        cmdOK.Text = "&OK";

        picLogo.BackColor = System.Drawing.Color.White;
        picLogo.Image = (System.Drawing.Image)resources.GetObject("picLogo.Image");
        picLogo.Location = new System.Drawing.Point(308, 23);
        picLogo.Name = "picLogo";
        picLogo.Size = new System.Drawing.Size(250, 44);
        picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        picLogo.TabIndex = 13;
        picLogo.TabStop = false;

        PictureBox1.BackColor = System.Drawing.Color.White;
        PictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        PictureBox1.Location = new System.Drawing.Point(7, 8);
        PictureBox1.Name = "PictureBox1";
        PictureBox1.Size = new System.Drawing.Size(562, 389);
        PictureBox1.TabIndex = 12;
        PictureBox1.TabStop = false;

        lblPackageVersion.BackColor = System.Drawing.Color.White;
        lblPackageVersion.Location = new System.Drawing.Point(135, 337);
        lblPackageVersion.Name = "lblPackageVersion";
        lblPackageVersion.Size = new System.Drawing.Size(184, 16);
        lblPackageVersion.TabIndex = 22;
        lblPackageVersion.Text = "#";

        label4.BackColor = System.Drawing.Color.White;
        label4.Location = new System.Drawing.Point(23, 337);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(104, 16);
        label4.TabIndex = 21;
        label4.Text = "Package version:";
        label4.Click += label4_Click;

        gcDirectories.Location = new System.Drawing.Point(25, 123);
        gcDirectories.MainView = gvDirectories;
        gcDirectories.Name = "gcDirectories";
        gcDirectories.Size = new System.Drawing.Size(541, 156);
        gcDirectories.TabIndex = 23;
        gcDirectories.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvDirectories });

        gvDirectories.GridControl = gcDirectories;
        gvDirectories.Name = "gvDirectories";
        gvDirectories.OptionsView.ShowGroupPanel = false;
        gvDirectories.DoubleClick += gvDirectories_DoubleClick;

        AcceptButton = cmdOK;
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = cmdOK;
        ClientSize = new System.Drawing.Size(578, 432);
        Controls.Add(gcDirectories);
        Controls.Add(lblPackageVersion);
        Controls.Add(label4);
        Controls.Add(lblDate);
        Controls.Add(Label2);
        Controls.Add(lblVersion);
        Controls.Add(Label1);
        Controls.Add(Panel1);
        Controls.Add(lblHomepage);
        Controls.Add(txtHomepage);
        Controls.Add(picLogo);
        Controls.Add(cmdOK);
        Controls.Add(PictureBox1);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FormAbout";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Programminformation";
        ((System.ComponentModel.ISupportInitialize)picLogo).EndInit();
        ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
        ((System.ComponentModel.ISupportInitialize)gcDirectories).EndInit();
        ((System.ComponentModel.ISupportInitialize)gvDirectories).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
