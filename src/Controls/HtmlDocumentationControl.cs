/*
 * Binds a rich-text HTML editor to the HTML documentation of an import rule or import directory.
 * Setting DataSource loads that object's HTML into the editor, and each editor change writes the
 * HTML back to the same object unless the stored text already matches. Other data-source types get
 * null and are never written, and exceptions on either path are swallowed.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;
using Belveza.Forms.Attributes;
using Belveza.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public partial class HtmlDocumentationControl : DevExpress.XtraEditors.XtraUserControl,IDataSourceControl,ITaggedUserControl
    {
        /// <summary>
        /// Shared by the setter and the change handler, so edits go to whichever object was
        /// assigned last.
        /// </summary>
        private object m_dataSource = null;
        private System.ComponentModel.IContainer components = null;

        public HtmlDocumentationControl()
        {
            InitializeComponent();
            richEditControl1.HtmlTextChanged += new System.EventHandler(RichEditControl1_HtmlTextChanged);

        }

        private void RichEditControl1_HtmlTextChanged(object sender, System.EventArgs e)
        {
            try
            {
                var htmltext = GetHtmlText(m_dataSource);
                // Comparing first avoids writing back text the object already holds.
                if (htmltext != richEditControl1.HtmlText)
                    SetHtmlText(m_dataSource, richEditControl1.HtmlText);
            }
            catch (Exception)
            {

            }
        }


        public object DataSource {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                try
                {
                    // Objects that are neither ImportRule nor ImportDir load null into the editor.
                    richEditControl1.HtmlText = GetHtmlText(value);
                }
                catch (Exception)
                {

                }
            }
        }

        protected virtual string GetHtmlText(object dataSource)
        {
            // ImportRule is tested before ImportDir.
            var rule = dataSource as ImportRule;
            if (rule != null)
                return rule.HtmlDocumentation;
            var dir = dataSource as ImportDir;
            if (dir != null)
                return dir.HtmlDocumentation;

            return null;
        }

        /// <summary>
        /// An object of any other type is left unchanged.
        /// </summary>
        protected virtual void SetHtmlText(object dataSource, string htmlText)
        {
            var rule = dataSource as ImportRule;
            if (rule != null)
                rule.HtmlDocumentation = htmlText;
            var dir = dataSource as ImportDir;
            if (dir != null)
                dir.HtmlDocumentation = htmlText;
        }

        /// <summary>
        /// The caption is fixed, and the setter discards any assigned value.
        /// </summary>
        public virtual string Caption {get=>"Edit documentation";set { } }
        public virtual string Description {get=>"Documentation";set { } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
