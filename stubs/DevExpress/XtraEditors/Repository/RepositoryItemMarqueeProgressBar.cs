// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors.Repository): the settings of a
// marquee progress bar.
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        private bool m_showTitle;

        /// <summary>
        /// Styling only here: the block always runs back and forth.
        /// </summary>
        public ProgressAnimationMode ProgressAnimationMode { get; set; }

        /// <summary>
        /// Styling only here.
        /// </summary>
        public ProgressViewStyle ProgressViewStyle { get; set; }

        /// <summary>
        /// True shows the editor's text over the bar.
        /// </summary>
        public bool ShowTitle
        {
            get => m_showTitle;
            set { m_showTitle = value; OnPropertiesChanged(); }
        }

        public override BaseEdit CreateEditor()
        {
            return new MarqueeProgressBarControl(this);
        }
    }
}
