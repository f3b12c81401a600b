// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.Card): a view that shows
// each row as a card; here the cards are the rows of the grid presentation.
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : ColumnView
    {
        public CardView()
        {
        }

        public CardView(GridControl ownerGrid) : this()
        {
            GridControl = ownerGrid;
        }

        public new CardOptionsBehavior OptionsBehavior => (CardOptionsBehavior)base.OptionsBehavior;

        /// <summary>
        /// Styling only here: the cards show as rows.
        /// </summary>
        public string CardCaptionFormat { get; set; } = string.Empty;

        /// <summary>
        /// Styling only here.
        /// </summary>
        public int CardWidth { get; set; } = 200;

        /// <summary>
        /// Styling only here: the rows scroll when they do not fit.
        /// </summary>
        public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;

        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() => new CardOptionsBehavior();

        /// <summary>
        /// With AllowAddRows, a row for a new card follows the cards.
        /// </summary>
        internal override NewItemRowPosition NewItemRowPlace =>
            OptionsBehavior.AllowAddRows == DefaultBoolean.True ? NewItemRowPosition.Bottom : NewItemRowPosition.None;

        /// <summary>
        /// With AllowDeleteRows, Ctrl+Delete deletes the focused card.
        /// </summary>
        internal override bool OnGridKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && e.Modifiers == Keys.Control && OptionsBehavior.AllowDeleteRows == DefaultBoolean.True
                && OptionsBehavior.Editable && FocusedRowHandle >= 0)
            {
                DeleteRow(FocusedRowHandle);
                return true;
            }
            return false;
        }
    }

    public class CardOptionsBehavior : ColumnViewOptionsBehavior
    {
        /// <summary>
        /// A new card gets the focus; the row for new cards keeps it anyway.
        /// </summary>
        public bool AutoFocusNewCard { get; set; }
    }
}
