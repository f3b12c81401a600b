// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.Grid.ViewInfo): what is at
// a point of a grid view.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    internal enum GridHitTest { None, EmptyRow, Row, RowCell, RowIndicator, Column, ColumnPanel }

    public class GridHitInfo
    {
        internal GridHitTest HitTest { get; private set; } = GridHitTest.None;

        public int RowHandle { get; private set; } = GridControl.InvalidRowHandle;

        /// <summary>
        /// True over a row: a data row or the new-item row, its cells or its indicator.
        /// </summary>
        public bool InRow => HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator;

        internal void Set(int rowHandle, GridHitTest hitTest)
        {
            RowHandle = rowHandle;
            HitTest = hitTest;
            if (rowHandle == GridControl.InvalidRowHandle && (hitTest == GridHitTest.Row || hitTest == GridHitTest.RowCell || hitTest == GridHitTest.RowIndicator))
                HitTest = GridHitTest.EmptyRow;
        }
    }
}
