namespace Belveza.Ftp4Elo.Configuration.UI.Controls.Actions;

public partial class SleepActionControl
{
    private DevExpress.XtraEditors.PanelControl panelControl7;
    private DevExpress.XtraEditors.TextEdit txtTimeout;
    private DevExpress.XtraEditors.PanelControl panelControl6;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private System.Windows.Forms.BindingSource sleepActionBindingSource;
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        panelControl7 = new DevExpress.XtraEditors.PanelControl();
        txtTimeout = new DevExpress.XtraEditors.TextEdit();
        sleepActionBindingSource = new System.Windows.Forms.BindingSource();
        panelControl6 = new DevExpress.XtraEditors.PanelControl();
        labelControl2 = new DevExpress.XtraEditors.LabelControl();
        ((System.ComponentModel.ISupportInitialize)panelControl7).BeginInit();
        panelControl7.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)txtTimeout.Properties).BeginInit();
        ((System.ComponentModel.ISupportInitialize)sleepActionBindingSource).BeginInit();
        ((System.ComponentModel.ISupportInitialize)panelControl6).BeginInit();
        panelControl6.SuspendLayout();
        SuspendLayout();
        // 
        // panelControl7
        // 
        panelControl7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        panelControl7.Controls.Add(txtTimeout);
        panelControl7.Dock = System.Windows.Forms.DockStyle.Top;
        panelControl7.Location = new System.Drawing.Point(0, 25);
        panelControl7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        panelControl7.Name = "panelControl7";
        panelControl7.Padding = new System.Windows.Forms.Padding(22, 6, 5, 5);
        panelControl7.Size = new System.Drawing.Size(337, 36);
        panelControl7.TabIndex = 5;
        // 
        // txtTimeout
        // 
        txtTimeout.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", sleepActionBindingSource, "Timeout", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
        txtTimeout.Dock = System.Windows.Forms.DockStyle.Fill;
        txtTimeout.Location = new System.Drawing.Point(22, 6);
        txtTimeout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        txtTimeout.Name = "txtTimeout";
        txtTimeout.Size = new System.Drawing.Size(310, 22);
        txtTimeout.TabIndex = 0;
        // 
        // sleepActionBindingSource
        // 
        sleepActionBindingSource.DataSource = typeof(SleepAction);
        // 
        // panelControl6
        // 
        panelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        panelControl6.Controls.Add(labelControl2);
        panelControl6.Dock = System.Windows.Forms.DockStyle.Top;
        panelControl6.Location = new System.Drawing.Point(0, 0);
        panelControl6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        panelControl6.Name = "panelControl6";
        panelControl6.Size = new System.Drawing.Size(337, 25);
        panelControl6.TabIndex = 4;
        // 
        // labelControl2
        // 
        labelControl2.Location = new System.Drawing.Point(8, 4);
        labelControl2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
        labelControl2.Name = "labelControl2";
        labelControl2.Size = new System.Drawing.Size(134, 16);
        labelControl2.TabIndex = 1;
        labelControl2.Text = "Timeout in milliseconds";
        // 
        // SleepActionControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(panelControl7);
        Controls.Add(panelControl6);
        Name = "SleepActionControl";
        Size = new System.Drawing.Size(337, 61);
        ((System.ComponentModel.ISupportInitialize)panelControl7).EndInit();
        panelControl7.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)txtTimeout.Properties).EndInit();
        ((System.ComponentModel.ISupportInitialize)sleepActionBindingSource).EndInit();
        ((System.ComponentModel.ISupportInitialize)panelControl6).EndInit();
        panelControl6.ResumeLayout(false);
        panelControl6.PerformLayout();
        ResumeLayout(false);
    }
}
