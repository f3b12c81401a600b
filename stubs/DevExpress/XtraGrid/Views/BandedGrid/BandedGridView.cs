// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.BandedGrid): table views
// whose columns are arranged in bands; here the bands' columns show side by side, band after band.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : GridView
    {
        public BandedGridView()
        {
            Bands = new GridBandCollection(OnColumnLayoutChanged);
        }

        public BandedGridView(GridControl ownerGrid) : this()
        {
            GridControl = ownerGrid;
        }

        public GridBandCollection Bands { get; }

        /// <summary>
        /// The visible columns of the bands, in band order and within a band by RowIndex.
        /// </summary>
        internal override IList<GridColumn> GetVisibleColumns()
        {
            if (Bands.Count == 0)
                return base.GetVisibleColumns();
            return Bands
                .SelectMany(b => b.Columns.Select((c, i) => (Column: c, Order: i)).OrderBy(p => p.Column.RowIndex).ThenBy(p => p.Order))
                .Select(p => (GridColumn)p.Column)
                .Where(c => c.Visible && Columns.Contains(c))
                .ToList();
        }
    }

    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView()
        {
        }

        public AdvBandedGridView(GridControl ownerGrid) : this()
        {
            GridControl = ownerGrid;
        }
    }

    public class BandedGridColumn : GridColumn
    {
        /// <summary>
        /// The line of the band the column is on; the lines show one after another.
        /// </summary>
        public int RowIndex { get; set; }

        internal GridBand OwnerBand { get; set; }
    }

    public class GridBand
    {
        private System.Action m_changed;

        public GridBand()
        {
            Columns = new GridBandColumnCollection(this);
        }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Styling only here: the bands have no header.
        /// </summary>
        public string Caption { get; set; } = string.Empty;

        /// <summary>
        /// Styling only here: the columns keep their own widths.
        /// </summary>
        public int Width { get; set; }

        public GridBandColumnCollection Columns { get; }

        public OptionsBand OptionsBand { get; } = new OptionsBand();

        internal void SetOwner(System.Action changed)
        {
            m_changed = changed;
        }

        internal void OnChanged()
        {
            m_changed?.Invoke();
        }
    }

    /// <summary>
    /// Styling only here.
    /// </summary>
    public class OptionsBand
    {
        public bool ShowCaption { get; set; } = true;
    }

    public class GridBandCollection : Collection<GridBand>
    {
        private readonly System.Action m_changed;

        internal GridBandCollection(System.Action changed)
        {
            m_changed = changed;
        }

        public void AddRange(GridBand[] bands)
        {
            foreach (var band in bands)
                Add(band);
        }

        protected override void InsertItem(int index, GridBand item)
        {
            base.InsertItem(index, item);
            item.SetOwner(m_changed);
            m_changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].SetOwner(null);
            base.RemoveItem(index);
            m_changed();
        }
    }

    public class GridBandColumnCollection : Collection<BandedGridColumn>
    {
        private readonly GridBand m_band;

        internal GridBandColumnCollection(GridBand band)
        {
            m_band = band;
        }

        protected override void InsertItem(int index, BandedGridColumn item)
        {
            item.OwnerBand?.Columns.Remove(item);
            base.InsertItem(index, item);
            item.OwnerBand = m_band;
            m_band.OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].OwnerBand = null;
            base.RemoveItem(index);
            m_band.OnChanged();
        }
    }
}
