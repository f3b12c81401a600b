// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid): the grid control, which shows
// its DataSource through its MainView (and, for a master-detail grid, the focused master row's
// detail rows in a second view below).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Shows the data source in the main view's own child control, docked to fill the grid, with
    /// the embedded navigator docked below it. A GridView in master mode can also show the focused
    /// master row's detail list in a second view, in a split panel below the main view. Focus
    /// changes, data changes and focused-row changes flow back here, so the detail list and the
    /// navigator's buttons follow the master view. In this stub the views are child controls,
    /// unlike DevExpress, where the grid paints its views itself.
    /// </summary>
    public class GridControl : Control, ISupportInitialize, ISearchControlClient, INavigatableControl
    {
        internal const int InvalidRowHandle = -2147483648;
        internal const int NewItemRowHandle = -2147483647;

        private object m_dataSource;
        private BaseView m_mainView;
        private BaseView m_focusedView;
        private int m_initCount;
        private bool m_initialized;
        private bool m_useEmbeddedNavigator;
        private readonly ControlNavigator m_navigator;
        private SplitContainer m_split;
        private bool m_splitPlaced;
        private Label m_detailCaption;
        private ColumnView m_detailView;
        private GridLevelNode m_detailLevel;
        private object m_detailList;

        public GridControl()
        {
            ViewCollection = new ViewRepositoryCollection(this);
            LevelTree = new GridLevelNode(this);
            m_navigator = new ControlNavigator { Dock = DockStyle.Bottom, Visible = false, NavigatableControl = this };
            Size = new Size(400, 200);
        }

        public object DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value;
                if (!IsInitializingCore)
                    BindViews();
            }
        }

        public BaseView MainView
        {
            get => m_mainView;
            set
            {
                if (m_mainView == value)
                    return;
                (m_mainView as ColumnView)?.HideEditor();
                m_mainView = value;
                m_focusedView = value;
                if (value != null)
                {
                    value.GridControl = this;
                    if (!ViewCollection.Contains(value))
                        ViewCollection.Add(value);
                }
                if (!IsInitializingCore)
                {
                    UpdateViewLayout();
                    BindViews();
                }
            }
        }

        /// <summary>
        /// The view the user works in: the main view, or the detail view once it had the focus.
        /// </summary>
        public BaseView FocusedView => m_focusedView ?? m_mainView;

        /// <summary>
        /// The views of the grid, as the designer file lists them.
        /// </summary>
        public ViewRepositoryCollection ViewCollection { get; }

        public ViewRepositoryCollection Views => ViewCollection;

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>
        /// The root level: its Nodes name the detail levels (a relation of the rows and the view
        /// that shows it).
        /// </summary>
        public GridLevelNode LevelTree { get; }

        /// <summary>
        /// Kept as set: only the levels of the LevelTree show as details.
        /// </summary>
        public bool ShowOnlyPredefinedDetails { get; set; }

        public bool UseEmbeddedNavigator
        {
            get => m_useEmbeddedNavigator;
            set
            {
                m_useEmbeddedNavigator = value;
                m_navigator.Visible = value;
            }
        }

        public ControlNavigator EmbeddedNavigator => m_navigator;

        /// <summary>
        /// Raised for a view made at run time (a detail view cloned from its level's template).
        /// The detail rows show in the level's own view, which the ViewCollection already holds,
        /// so no view is ever made and the event is never raised.
        /// </summary>
        public event ViewOperationEventHandler ViewRegistered
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Reads the rows of the data source again.
        /// </summary>
        public void RefreshDataSource()
        {
            (m_mainView as ColumnView)?.RefreshData();
            BindDetail(true);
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
            {
                m_initialized = true;
                UpdateViewLayout();
                BindViews();
            }
        }

        void ISearchControlClient.ApplyFindFilter(SearchInfoBase searchInfo)
        {
            (m_mainView as ColumnView)?.ApplyFindFilter(searchInfo?.SearchText);
        }

        internal bool IsInitializingCore => m_initCount > 0;

        /// <summary>
        /// True once the grid has ended its initialization (EndInit) or created its window.
        /// </summary>
        internal bool IsInitializedCore => m_initialized || IsHandleCreated;

        /// <summary>
        /// Called when a view's grid gets the focus: the edits in the other view end.
        /// </summary>
        internal void SetFocusedView(BaseView view)
        {
            m_focusedView = view;
            if (view != m_mainView)
                (m_mainView as ColumnView)?.OnGridLeave();
            if (view != m_detailView)
                m_detailView?.OnGridLeave();
            m_navigator.UpdateState();
        }

        internal void OnViewDataChanged(ColumnView view)
        {
            m_navigator.UpdateState();
            if (view == m_mainView)
                BindDetail(false);
        }

        internal void OnFocusedRowChanged(ColumnView view)
        {
            m_navigator.UpdateState();
            if (view == m_mainView)
                BindDetail(false);
        }

        internal void RaiseGridKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        internal void RaiseGridKeyUp(KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        private void BindViews()
        {
            if (m_mainView == null)
            {
                if (m_dataSource == null)
                    return;
                // Without a main view the grid shows its rows in a table view of its own.
                m_mainView = m_focusedView = new GridView(this);
                ViewCollection.Add(m_mainView);
                UpdateViewLayout();
            }
            m_mainView.Bind(m_dataSource);
            BindDetail(false);
        }

        /// <summary>
        /// Shows the detail list of the focused master row in the detail view.
        /// </summary>
        private void BindDetail(bool force)
        {
            if (m_detailView == null || m_detailLevel == null)
                return;
            var master = m_mainView as ColumnView;
            object row = master?.GetFocusedRow();
            object list = null;
            if (row != null && !string.IsNullOrEmpty(m_detailLevel.RelationName))
                list = master.GetProperty(row, m_detailLevel.RelationName)?.GetValue(row);
            m_detailView.SourceRow = row;
            if (!force && ReferenceEquals(list, m_detailList) && list != null)
                return;
            m_detailList = list;
            m_detailView.Bind(list);
            if (m_detailCaption != null)
                m_detailCaption.Text = " " + m_detailLevel.RelationName;
        }

        /// <summary>
        /// Lays out the main view (and the detail view below it) and the navigator.
        /// </summary>
        internal void UpdateViewLayout()
        {
            if (IsInitializingCore)
                return;
            SuspendLayout();
            try
            {
                foreach (Control control in Controls.Cast<Control>().ToList())
                    Controls.Remove(control);
                if (m_split != null)
                {
                    m_split.Panel1.Controls.Clear();
                    m_split.Panel2.Controls.Clear();
                    m_split.Dispose();
                    m_split = null;
                }
                if (m_detailView != null)
                {
                    m_detailView.ParentView = null;
                    m_detailView.SourceRow = null;
                }
                m_detailView = null;
                m_detailLevel = null;
                m_detailList = null;

                Control main = m_mainView?.Presentation;
                // Only the first level node with a column-view template and a relation name is
                // shown in this stub. DevExpress can show several detail levels of a master row as
                // tabs.
                GridLevelNode level = m_mainView is GridView gridView && gridView.OptionsDetail.EnableMasterViewMode
                    ? LevelTree.Nodes.FirstOrDefault(n => n.LevelTemplate is ColumnView && n.LevelTemplate != m_mainView && !string.IsNullOrEmpty(n.RelationName))
                    : null;
                if (main != null && level != null)
                {
                    m_detailLevel = level;
                    m_detailView = (ColumnView)level.LevelTemplate;
                    m_detailView.GridControl = this;
                    m_detailView.ParentView = m_mainView;
                    if (!ViewCollection.Contains(m_detailView))
                        ViewCollection.Add(m_detailView);
                    // The detail view sits in the lower panel of a horizontal split container,
                    // with a caption label above it, and shows one master row at a time. This
                    // differs from DevExpress, which draws detail views inside expanded master
                    // rows.
                    m_split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
                    m_splitPlaced = false;
                    main.Dock = DockStyle.Fill;
                    m_split.Panel1.Controls.Add(main);
                    Control detail = m_detailView.Presentation;
                    detail.Dock = DockStyle.Fill;
                    m_detailCaption = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ControlLight, Text = " " + level.RelationName };
                    m_split.Panel2.Controls.Add(detail);
                    m_split.Panel2.Controls.Add(m_detailCaption);
                    Controls.Add(m_split);
                    PlaceSplitter();
                }
                else if (main != null)
                {
                    main.Dock = DockStyle.Fill;
                    Controls.Add(main);
                }
                Controls.Add(m_navigator);
            }
            finally
            {
                ResumeLayout(true);
            }
            if (m_detailView != null)
                BindDetail(true);
        }

        private void PlaceSplitter()
        {
            if (m_split == null || m_splitPlaced || m_split.Height < 80)
                return;
            // The detail panel's height is GridView.DetailHeight (350 without a GridView), capped
            // at half the split height. DevExpress uses DetailHeight as the largest height of a
            // detail shown inside a master row, not as a panel height.
            int detailHeight = Math.Min((m_mainView as GridView)?.DetailHeight ?? 350, m_split.Height / 2);
            int distance = m_split.Height - detailHeight - m_split.SplitterWidth;
            if (distance > m_split.Panel1MinSize)
            {
                m_split.SplitterDistance = distance;
                m_splitPlaced = true;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceSplitter();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (Controls.Count == 0 && !IsInitializingCore)
                UpdateViewLayout();
            if (m_mainView is ColumnView view && view.Columns.Count == 0 && m_dataSource != null && !IsInitializingCore)
                BindViews();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            (m_mainView as ColumnView)?.OnGridLeave();
            m_detailView?.OnGridLeave();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            (FocusedView?.Presentation)?.Focus();
        }

        #region INavigatableControl

        private ColumnView NavigatedView => FocusedView as ColumnView;

        int INavigatableControl.RecordCount => NavigatedView?.DataRowCount ?? 0;

        int INavigatableControl.Position => NavigatedView?.FocusedRowHandle ?? InvalidRowHandle;

        bool INavigatableControl.IsActionEnabled(NavigatorButtonType type)
        {
            ColumnView view = NavigatedView;
            if (view == null)
                return false;
            int count = view.DataRowCount;
            int position = view.FocusedRowHandle;
            switch (type)
            {
                case NavigatorButtonType.First:
                case NavigatorButtonType.Prev:
                    return count > 0 && position != 0;
                case NavigatorButtonType.Next:
                case NavigatorButtonType.Last:
                    return count > 0 && (position < 0 || position < count - 1);
                case NavigatorButtonType.Append:
                    return view.OptionsBehavior.Editable && view.OptionsBehavior.AllowAddRows != Utils.DefaultBoolean.False && view.List != null && !view.List.IsReadOnly && !view.List.IsFixedSize;
                case NavigatorButtonType.Remove:
                    return view.OptionsBehavior.Editable && view.OptionsBehavior.AllowDeleteRows != Utils.DefaultBoolean.False && position >= 0;
                default:
                    return false;
            }
        }

        void INavigatableControl.DoAction(NavigatorButtonType type)
        {
            ColumnView view = NavigatedView;
            if (view == null)
                return;
            int count = view.DataRowCount;
            int position = view.FocusedRowHandle;
            switch (type)
            {
                case NavigatorButtonType.First:
                    view.FocusedRowHandle = 0;
                    break;
                case NavigatorButtonType.Prev:
                    view.FocusedRowHandle = position < 0 ? count - 1 : Math.Max(0, position - 1);
                    break;
                case NavigatorButtonType.Next:
                    view.FocusedRowHandle = position < 0 ? 0 : Math.Min(count - 1, position + 1);
                    break;
                case NavigatorButtonType.Last:
                    view.FocusedRowHandle = count - 1;
                    break;
                case NavigatorButtonType.Append:
                    view.AddNewRow();
                    break;
                case NavigatorButtonType.Remove:
                    view.DeleteRow(position);
                    break;
            }
            view.Presentation.Focus();
            m_navigator.UpdateState();
        }

        #endregion
    }

    /// <summary>
    /// The views of a GridControl; adding a view makes the grid its GridControl.
    /// </summary>
    public class ViewRepositoryCollection : Collection<BaseView>
    {
        private readonly GridControl m_owner;

        internal ViewRepositoryCollection(GridControl owner)
        {
            m_owner = owner;
        }

        public void AddRange(BaseView[] views)
        {
            foreach (var view in views)
                Add(view);
        }

        protected override void InsertItem(int index, BaseView item)
        {
            if (item == null || Contains(item))
                return;
            base.InsertItem(index, item);
            if (item.GridControl == null)
                item.GridControl = m_owner;
        }
    }

    /// <summary>
    /// A level of a master-detail grid: the detail rows are the list the RelationName property
    /// of a master row holds, shown in the LevelTemplate view.
    /// </summary>
    public class GridLevelNode
    {
        private readonly GridControl m_grid;
        private BaseView m_levelTemplate;
        private string m_relationName = string.Empty;

        public GridLevelNode() : this(null)
        {
        }

        internal GridLevelNode(GridControl grid)
        {
            m_grid = grid;
            Nodes = new GridLevelNodeCollection(this);
        }

        public BaseView LevelTemplate
        {
            get => m_levelTemplate;
            set { m_levelTemplate = value; Grid?.UpdateViewLayout(); }
        }

        public string RelationName
        {
            get => m_relationName;
            set { m_relationName = value ?? string.Empty; Grid?.UpdateViewLayout(); }
        }

        public GridLevelNodeCollection Nodes { get; }

        internal GridLevelNode Parent { get; set; }

        internal GridControl Grid => m_grid ?? Parent?.Grid;
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        private readonly GridLevelNode m_owner;

        internal GridLevelNodeCollection(GridLevelNode owner)
        {
            m_owner = owner;
        }

        public void AddRange(GridLevelNode[] nodes)
        {
            foreach (var node in nodes)
                Add(node);
        }

        protected override void InsertItem(int index, GridLevelNode item)
        {
            base.InsertItem(index, item);
            item.Parent = m_owner;
            m_owner.Grid?.UpdateViewLayout();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            m_owner.Grid?.UpdateViewLayout();
        }
    }

    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view)
        {
            View = view;
        }

        public BaseView View { get; }
    }

    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);
}
