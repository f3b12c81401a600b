// Stand-in for the DevExpress WinForms suite (DevExpress.Data): data settings of grid and look-up
// columns.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
