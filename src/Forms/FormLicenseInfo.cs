/*
 * Shows a licence certificate in labels and a list. Every set of Certificate reruns
 * RefreshCertificate, which empties the options list and then fills the labels from the
 * certificate. The constructor runs it once, so the form shows the no-licence text until a
 * certificate is given.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Belveza.Security.LicenseManagement;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    /// <summary>
    /// Shows a licence certificate: its licensee, its licensed options and how long it is valid.
    /// </summary>
    public class FormLicenseInfo : XtraForm
    {
        private LabelControl lblLicenseeCaption;
        private LabelControl lblLicensee;
        private LabelControl lblValidUntilCaption;
        private LabelControl lblValidUntil;
        private LabelControl lblOptionsCaption;
        private System.Windows.Forms.ListBox lstOptions;
        private SimpleButton cmdOK;
        private LicenseCertificate m_certificate = null;

        public FormLicenseInfo()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the labels and the list it
            // writes to.
            RefreshCertificate();
        }

        #region Certificate {get; set;}
        /// <summary>
        /// The certificate shown; null shows that no valid licence is present.
        /// </summary>
        public LicenseCertificate Certificate
        {
            get { return m_certificate; }
            set
            {
                m_certificate = value;
                RefreshCertificate();
            }
        }
        #endregion

        private void RefreshCertificate()
        {
            // Cleared first, including on the null path, so options from an earlier certificate
            // never stay.
            lstOptions.Items.Clear();
            if (m_certificate == null)
            {
                lblLicensee.Text = "No valid licence";
                lblValidUntil.Text = "-";
                return;
            }

            // A null Licensee or an empty Name1 both end up shown as "(unknown)".
            string licensee = m_certificate.Licensee != null ? m_certificate.Licensee.Name1 : null;
            lblLicensee.Text = string.IsNullOrEmpty(licensee) ? "(unknown)" : licensee;

            if (m_certificate.ValidUntil.HasValue)
            {
                DateTime validUntil = m_certificate.ValidUntil.Value;
                // The comparison includes the time of day, so a value of today's midnight already
                // reads as expired during today.
                lblValidUntil.Text = validUntil.ToShortDateString() + (validUntil < DateTime.Now ? " (expired)" : string.Empty);
            }
            else
            {
                lblValidUntil.Text = "Unlimited";
            }

            if (m_certificate.Options != null)
            {
                // Null option entries are skipped, and names are listed in the certificate's
                // order.
                foreach (string name in m_certificate.Options.Where(i => i != null).Select(i => i.Name))
                    lstOptions.Items.Add(name);
            }
        }

        private void InitializeComponent()
        {
            this.lblLicenseeCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblLicensee = new DevExpress.XtraEditors.LabelControl();
            this.lblValidUntilCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblValidUntil = new DevExpress.XtraEditors.LabelControl();
            this.lblOptionsCaption = new DevExpress.XtraEditors.LabelControl();
            this.lstOptions = new System.Windows.Forms.ListBox();
            this.cmdOK = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lblLicenseeCaption
            // 
            this.lblLicenseeCaption.Location = new System.Drawing.Point(12, 15);
            this.lblLicenseeCaption.Name = "lblLicenseeCaption";
            this.lblLicenseeCaption.Size = new System.Drawing.Size(100, 13);
            this.lblLicenseeCaption.TabIndex = 0;
            this.lblLicenseeCaption.Text = "Licensee:";
            // 
            // lblLicensee
            // 
            this.lblLicensee.Location = new System.Drawing.Point(118, 15);
            this.lblLicensee.Name = "lblLicensee";
            this.lblLicensee.Size = new System.Drawing.Size(290, 13);
            this.lblLicensee.TabIndex = 1;
            // 
            // lblValidUntilCaption
            // 
            this.lblValidUntilCaption.Location = new System.Drawing.Point(12, 38);
            this.lblValidUntilCaption.Name = "lblValidUntilCaption";
            this.lblValidUntilCaption.Size = new System.Drawing.Size(100, 13);
            this.lblValidUntilCaption.TabIndex = 2;
            this.lblValidUntilCaption.Text = "Valid until:";
            // 
            // lblValidUntil
            // 
            this.lblValidUntil.Location = new System.Drawing.Point(118, 38);
            this.lblValidUntil.Name = "lblValidUntil";
            this.lblValidUntil.Size = new System.Drawing.Size(290, 13);
            this.lblValidUntil.TabIndex = 3;
            // 
            // lblOptionsCaption
            // 
            this.lblOptionsCaption.Location = new System.Drawing.Point(12, 61);
            this.lblOptionsCaption.Name = "lblOptionsCaption";
            this.lblOptionsCaption.Size = new System.Drawing.Size(100, 13);
            this.lblOptionsCaption.TabIndex = 4;
            this.lblOptionsCaption.Text = "Licensed options:";
            // 
            // lstOptions
            // 
            this.lstOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstOptions.Location = new System.Drawing.Point(118, 61);
            this.lstOptions.Name = "lstOptions";
            this.lstOptions.Size = new System.Drawing.Size(290, 160);
            this.lstOptions.TabIndex = 5;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(328, 231);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(80, 26);
            this.cmdOK.TabIndex = 6;
            this.cmdOK.Text = "OK";
            // 
            // FormLicenseInfo
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new System.Drawing.Size(420, 269);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lstOptions);
            this.Controls.Add(this.lblOptionsCaption);
            this.Controls.Add(this.lblValidUntil);
            this.Controls.Add(this.lblValidUntilCaption);
            this.Controls.Add(this.lblLicensee);
            this.Controls.Add(this.lblLicenseeCaption);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLicenseInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Licence information";
            this.ResumeLayout(false);
        }
    }
}
