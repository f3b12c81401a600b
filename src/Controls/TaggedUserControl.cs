/*
 * Base user control that holds a caption and a description, both starting as empty strings.
 * Setting either property stores the value and then raises the matching changed event, so
 * listeners can update whatever displays the text.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    public class TaggedUserControl : XtraUserControl, ITaggedUserControl
    {
        #region Event handlers

        /// <summary>
        /// Raised after every set of Caption, even when the value is unchanged.
        /// </summary>
        public event EventHandler CaptionChanged;
        public event EventHandler DescriptionChanged;

        #endregion

        #region Designer protected data members

        protected string m_caption = string.Empty;
        protected string m_description = string.Empty;
        private System.ComponentModel.IContainer components = null;

        #endregion

        public TaggedUserControl()
        {
            InitializeComponent();
        }

        #region Public properties

        public string Caption
        {
            get { return m_caption; }
            // The field is stored before the event fires, so handlers that read Caption see the
            // new value; null is stored as given.
            set { m_caption = value;
                  if (CaptionChanged != null) CaptionChanged(this, new EventArgs());
                }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value;
                  // Same order as Caption: store first, then notify.
                  if (DescriptionChanged != null) DescriptionChanged(this, new EventArgs());
                }
        }

        #endregion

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
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }
}
