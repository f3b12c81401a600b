/*
 * Exposes an ImportRule's TestRecommendations text to the base HTML documentation editor. Reads
 * and writes go to that property when the data source is an ImportRule; any other data source
 * falls through to the base class.
 */
namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using System.ComponentModel;
    using Belveza.Ftp4Elo.Configuration;
    using Belveza.Forms.Wpf.IDE;
    using Belveza.Forms;

    public class TestRecommendationsControl : HtmlDocumentationControl
    {
        protected override string GetHtmlText(object dataSource)
        {
            ImportRule a_ImportRule = dataSource as ImportRule;
            if (a_ImportRule != null) return a_ImportRule.TestRecommendations;
            return base.GetHtmlText(dataSource);
        }

        protected override void SetHtmlText(object dataSource, string htmlText)
        {
            ImportRule a_ImportRule = dataSource as ImportRule;
            if (a_ImportRule != null) a_ImportRule.TestRecommendations = htmlText;
            else base.SetHtmlText(dataSource, htmlText);
        }

        /// <summary>
        /// The setter discards its value, so the caption stays fixed whatever callers assign.
        /// </summary>
        public override string Caption { get => "Edit test recommendations"; set{} }

        public override string Description { get => "test recommendations"; set{} }
    }
}
