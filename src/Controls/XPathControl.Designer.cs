using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    partial class XPathControl
    {
        #region IDisposable Support
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Generierter Designercode
        private IContainer components = null;

        /// <summary>
        /// Check boxes are on so that each tree node can raise AfterCheck and report its XPath.
        /// </summary>
        private void InitializeComponent()
        {
            this.tvMain = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            //
            //tvMain
            //
            this.tvMain.CheckBoxes = true;
            this.tvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvMain.Location = new System.Drawing.Point(0, 0);
            this.tvMain.Name = "tvMain";
            this.tvMain.Size = new System.Drawing.Size(328, 520);
            this.tvMain.TabIndex = 0;
            this.tvMain.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterCheck);
            //
            //XPathControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8.0F, 16.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvMain);
            this.Name = "XPathControl";
            this.Size = new System.Drawing.Size(328, 520);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
