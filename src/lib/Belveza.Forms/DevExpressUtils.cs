using System;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Belveza.Forms
{
    /// <summary>
    /// Small set-ups of DevExpress controls that the screens share.
    /// </summary>
    public static class DevExpressUtils
    {
        /// <summary>
        /// Adds a new button item with the caption to the popup menu (and to the menu's bar manager,
        /// which gives it an id), starting a new group of the menu when beginGroup is set.
        /// </summary>
        public static BarButtonItem AddMenuItem(PopupMenu menu, string caption, bool beginGroup)
        {
            if (menu == null)
                throw new ArgumentNullException(nameof(menu));

            var item = new BarButtonItem();
            item.Caption = caption ?? string.Empty;
            item.Name = "mi" + new string((caption ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
            if (menu.Manager != null)
            {
                item.Id = menu.Manager.GetNewItemId();
                menu.Manager.Items.Add(item);
            }
            menu.ItemLinks.Add(item, beginGroup);
            return item;
        }

        /// <summary>
        /// Turns the master-detail mode of the grid's grid views on or off: whether rows show their
        /// detail lists, whether a detail shows also for a row without detail rows, and whether
        /// only the levels of the grid's LevelTree show as details.
        /// </summary>
        public static void EnableMasterDetail(this GridControl grid, bool enable, bool allowExpandEmptyDetails, bool showOnlyPredefinedDetails)
        {
            if (grid == null)
                throw new ArgumentNullException(nameof(grid));

            grid.ShowOnlyPredefinedDetails = showOnlyPredefinedDetails;
            foreach (GridView view in grid.ViewCollection.OfType<GridView>())
            {
                view.OptionsDetail.EnableMasterViewMode = enable;
                view.OptionsDetail.AllowExpandEmptyDetails = allowExpandEmptyDetails;
            }
        }

        /// <summary>
        /// Makes the grid's grid views select and show whole rows rather than single cells.
        /// </summary>
        public static void FullRowSelect(this GridControl grid, bool fullRow)
        {
            if (grid == null)
                throw new ArgumentNullException(nameof(grid));

            foreach (GridView view in grid.ViewCollection.OfType<GridView>())
            {
                view.OptionsSelection.EnableAppearanceFocusedCell = !fullRow;
                if (fullRow && view.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect)
                    view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            }
        }
    }
}
