// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid.Views.Base): the base of the
// views a GridControl shows its data in, and the arguments of the views' events.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowForFocusedCell, ShowForFocusedRow, ShowAlways, ShowOnlyInEditor }

    public enum ScrollVisibility { Never, Always, Auto }

    /// <summary>
    /// A view: how a GridControl shows the rows of its data source. Row handles are the indexes of
    /// the rows as the view shows them; the new-item row has GridControl.NewItemRowHandle.
    /// </summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl m_gridControl;
        private int m_initCount;

        public GridControl GridControl
        {
            get => m_gridControl;
            set
            {
                if (m_gridControl == value)
                    return;
                m_gridControl = value;
                OnGridControlChanged();
            }
        }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The master view, for a view that shows the detail rows of a master row.
        /// </summary>
        public BaseView ParentView { get; internal set; }

        /// <summary>
        /// The master row whose detail rows the view shows; null for a view that is no detail.
        /// </summary>
        public object SourceRow { get; internal set; }

        /// <summary>
        /// The data source the view shows: the GridControl's, or the detail list of the master row.
        /// </summary>
        public object DataSource => GetDataSource();

        public virtual bool IsEditing => false;

        protected bool IsInitializing => m_initCount > 0;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        public event MouseEventHandler MouseDown;

        public event EventHandler DoubleClick;

        public virtual object GetRow(int rowHandle)
        {
            return null;
        }

        public virtual void ShowEditor()
        {
        }

        /// <summary>
        /// Writes the active editor's value into its cell and closes the editor.
        /// </summary>
        public virtual void CloseEditor()
        {
        }

        /// <summary>
        /// Writes the active editor's value into its cell; false when it was not valid.
        /// </summary>
        public virtual bool PostEditor()
        {
            return true;
        }

        public virtual bool UpdateCurrentRow()
        {
            return true;
        }

        /// <summary>
        /// Reads the rows from the data source again.
        /// </summary>
        public virtual void RefreshData()
        {
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0)
                m_initCount--;
            if (m_initCount == 0)
                OnEndInit();
        }

        protected virtual void OnEndInit()
        {
        }

        protected virtual void OnGridControlChanged()
        {
        }

        protected abstract object GetDataSource();

        /// <summary>
        /// The control that presents the view inside its GridControl; made on first use.
        /// </summary>
        internal abstract Control Presentation { get; }

        /// <summary>
        /// Binds the view to a data source: the GridControl's, or a master row's detail list.
        /// </summary>
        internal abstract void Bind(object dataSource);

        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);

        internal void RaiseKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);

        internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);

        internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
    }

    public class CustomColumnDataEventArgs : EventArgs
    {
        internal CustomColumnDataEventArgs(GridColumn column, object row, object value, bool isGetData)
        {
            Column = column;
            Row = row;
            Value = value;
            IsGetData = isGetData;
        }

        public GridColumn Column { get; }

        public object Row { get; }

        public bool IsGetData { get; }

        public bool IsSetData => !IsGetData;

        public object Value { get; set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        internal CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText)
        {
            Column = column;
            Value = value;
            DisplayText = displayText;
        }

        public GridColumn Column { get; }

        public object Value { get; }

        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; }

        public GridColumn Column { get; }

        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        internal int PrevFocusedRowHandle { get; }

        internal int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>
    /// Raised for each cell before it is drawn; the Appearance a handler sets styles the cell.
    /// </summary>
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        internal RowCellCustomDrawEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }

        public GridColumn Column { get; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
        }

        public int RowHandle { get; }

        public object Row { get; }
    }

    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
}
