// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.WinExplorer): a view that
// shows its rows as items with an image and a text, kept together by a group column; here each
// item is a row of the grid presentation with its image, text and group.
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public enum WinExplorerViewStyle { Default, ExtraLarge, Large, Medium, Small, Tiles, List, Content }

    public class WinExplorerView : ColumnView
    {
        public WinExplorerView()
        {
            ColumnSet = new WinExplorerViewColumns(OnColumnLayoutChanged);
        }

        public WinExplorerView(GridControl ownerGrid) : this()
        {
            GridControl = ownerGrid;
        }

        /// <summary>
        /// Which columns give the items' text, images and groups.
        /// </summary>
        public WinExplorerViewColumns ColumnSet { get; }

        public new WinExplorerViewOptionsView OptionsView => (WinExplorerViewOptionsView)base.OptionsView;

        protected override ColumnViewOptionsView CreateOptionsView() => new WinExplorerViewOptionsView();

        internal override GridColumn GroupColumnCore => ColumnSet.GroupColumn;

        /// <summary>
        /// Item heights are fixed per style in this stub, whereas DevExpress sizes items and images
        /// from the view's OptionsViewStyles settings.
        /// </summary>
        internal override int RowHeightCore
        {
            get
            {
                switch (OptionsView.Style)
                {
                    case WinExplorerViewStyle.ExtraLarge:
                        return 100;
                    case WinExplorerViewStyle.Large:
                    case WinExplorerViewStyle.Tiles:
                    case WinExplorerViewStyle.Content:
                        return 52;
                    case WinExplorerViewStyle.Medium:
                    case WinExplorerViewStyle.Default:
                        return 36;
                    default:
                        return 22;
                }
            }
        }

        /// <summary>
        /// The image of the view's style, the text and the group.
        /// </summary>
        internal override IList<GridColumn> GetVisibleColumns()
        {
            var columns = new List<GridColumn>();
            GridColumn image = ImageColumn;
            if (image != null)
                columns.Add(image);
            if (ColumnSet.TextColumn != null && !columns.Contains(ColumnSet.TextColumn))
                columns.Add(ColumnSet.TextColumn);
            if (ColumnSet.GroupColumn != null && !columns.Contains(ColumnSet.GroupColumn))
                columns.Add(ColumnSet.GroupColumn);
            columns.RemoveAll(c => !Columns.Contains(c));
            return columns.Count > 0 ? columns : base.GetVisibleColumns();
        }

        internal override ViewGrid.CellKind GetCellKind(GridColumn column)
        {
            if (column == ImageColumn)
                return ViewGrid.CellKind.Image;
            return base.GetCellKind(column);
        }

        private GridColumn ImageColumn
        {
            get
            {
                var set = ColumnSet;
                switch (OptionsView.Style)
                {
                    case WinExplorerViewStyle.ExtraLarge:
                        return set.ExtraLargeImageColumn ?? set.LargeImageColumn ?? set.MediumImageColumn ?? set.SmallImageColumn;
                    case WinExplorerViewStyle.Large:
                    case WinExplorerViewStyle.Tiles:
                    case WinExplorerViewStyle.Content:
                        return set.LargeImageColumn ?? set.ExtraLargeImageColumn ?? set.MediumImageColumn ?? set.SmallImageColumn;
                    case WinExplorerViewStyle.Small:
                    case WinExplorerViewStyle.List:
                        return set.SmallImageColumn ?? set.MediumImageColumn ?? set.LargeImageColumn ?? set.ExtraLargeImageColumn;
                    default:
                        return set.MediumImageColumn ?? set.LargeImageColumn ?? set.SmallImageColumn ?? set.ExtraLargeImageColumn;
                }
            }
        }
    }

    public class WinExplorerViewColumns
    {
        private readonly System.Action m_changed;
        private GridColumn m_textColumn;
        private GridColumn m_groupColumn;
        private GridColumn m_extraLargeImageColumn;
        private GridColumn m_largeImageColumn;
        private GridColumn m_mediumImageColumn;
        private GridColumn m_smallImageColumn;

        internal WinExplorerViewColumns(System.Action changed)
        {
            m_changed = changed;
        }

        public GridColumn TextColumn
        {
            get => m_textColumn;
            set { m_textColumn = value; m_changed(); }
        }

        public GridColumn GroupColumn
        {
            get => m_groupColumn;
            set { m_groupColumn = value; m_changed(); }
        }

        public GridColumn ExtraLargeImageColumn
        {
            get => m_extraLargeImageColumn;
            set { m_extraLargeImageColumn = value; m_changed(); }
        }

        public GridColumn LargeImageColumn
        {
            get => m_largeImageColumn;
            set { m_largeImageColumn = value; m_changed(); }
        }

        public GridColumn MediumImageColumn
        {
            get => m_mediumImageColumn;
            set { m_mediumImageColumn = value; m_changed(); }
        }

        public GridColumn SmallImageColumn
        {
            get => m_smallImageColumn;
            set { m_smallImageColumn = value; m_changed(); }
        }
    }

    public class WinExplorerViewOptionsView : ColumnViewOptionsView
    {
        private WinExplorerViewStyle m_style = WinExplorerViewStyle.Default;

        /// <summary>
        /// The size of the items' images (the rows' height) and which image column shows.
        /// </summary>
        public WinExplorerViewStyle Style
        {
            get => m_style;
            set { m_style = value; OnChanged(); }
        }

        /// <summary>
        /// Styling only here.
        /// </summary>
        public ImageLayoutMode ImageLayoutMode { get; set; }

        /// <summary>
        /// Styling only here: items have no check boxes.
        /// </summary>
        public bool ShowCheckBoxes { get; set; }
    }
}
