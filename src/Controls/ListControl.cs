/*
 * Wraps a DevExpress grid in a WinForms user control with a popup menu of New, Edit, Delete and
 * Clone commands, and sends those commands, the Delete key and double-clicks to virtual handlers
 * that create, edit or remove records in the grid's IList data source. A derived page must call
 * HookGridControl first: it stores the grid, records the data type and edit-control descriptors,
 * subscribes to view events and fills the New submenu, and most other members dereference
 * m_gridControl without a null check. New and Edit both go through OpenDataForm, which shows a
 * FormDataDialog limited to the descriptors that match the item's type. Confirmed changes are
 * written into the list and reported through NotifyDataSource. While focus is inside the control,
 * it registers itself as the parent form's active context control, so the form can call
 * SupportsAction and Execute.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Belveza.Ftp4Elo.Configuration;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Forms;
using System.Collections.Generic;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using DevExpress.XtraGrid;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public class ListControl : DevExpress.XtraEditors.XtraUserControl, IContextControl, ITaggedUserControl
    {
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem miEdit;
        private DevExpress.XtraBars.BarButtonItem miNew;
        private DevExpress.XtraBars.BarButtonItem miDelete;
        private DevExpress.XtraBars.BarSubItem mnuNew;
        protected PopupMenu popupMenu1;
        private BarButtonItem miClone;
        /// <summary>
        /// The property setters raise CaptionChanged and DescriptionChanged, NotifyDataSource
        /// raises ListItemChanged, and both HookGridControl and every focused-row change raise
        /// FlagsChanged; RowChanged fires only on focused-row changes.
        /// </summary>
        public event EventHandler CaptionChanged;
        public event EventHandler DescriptionChanged;
        public event EventHandler ListItemChanged;
        public event EventHandler FlagsChanged;
        public event EventHandler RowChanged;



        protected string m_caption = string.Empty;
        protected string m_description = string.Empty;

        /// <summary>
        /// While this is null, SupportsAction never reports New as available, and OnNewItem without
        /// a descriptor has no type to create.
        /// </summary>
        protected System.Type m_dataType = null;

        /// <summary>
        /// The type of the records the list creates and edits; the same as the data type given to
        /// HookGridControl, for pages that set it on its own.
        /// </summary>
        protected System.Type _EditObjectType { get => m_dataType; set => m_dataType = value; }
        /// <summary>
        /// HookGridControl appends to this list. OpenDataForm keeps only the entries whose DataType
        /// is null or exactly equal to the item's runtime type, so a subclass does not match its
        /// base type's entry.
        /// </summary>
        protected List<EditControlDescriptor> m_editControls = new List<EditControlDescriptor>();
        protected GridControl m_gridControl = null;
        /// <summary>
        /// Passed to FormDataDialog.VisibleElements each time OpenDataForm runs.
        /// </summary>
        protected Forms.FormRibbon.RibbonFormElements m_ribbonFormElements = Forms.FormRibbon.RibbonFormElements.None;
        /// <summary>
        /// Set by DisableEdit; it makes OnEditItem return at once, which also stops double-click
        /// editing.
        /// </summary>
        protected bool m_disableEdit = false;
        private  System.ComponentModel.IContainer components = null;

        public ListControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the menu items only exist once it has run;
            // the Clone handler is attached here because the designer code gives miClone none.
            UiIconHelper.ApplyCommonActionIcons(miNew, miEdit, miDelete, miClone, mnuNew);
            miClone.ItemClick += MiClone_ItemClick;
        }

        /// <summary>
        /// Clones only ImportDir rows: the copy gets the source alias with "1" appended, so "Inbox"
        /// becomes "Inbox1". It is created through ServerConfig instead of being added to the
        /// grid's list, so NotifyDataSource is not called on this path. Any other row type shows a
        /// message.
        /// </summary>
        private void MiClone_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridView gv = (GridView)m_gridControl.FocusedView;
            if (gv == null || gv.FocusedRowHandle < 0)
                return;

            ImportDir entity = m_gridControl.FocusedView.GetRow(gv.FocusedRowHandle) as ImportDir;
            if (entity != null)
            {
                string newAlias = entity.Alias + "1"; //create new Alias
                ServerConfig.GetInstance().CopyImportDir(entity.Alias, newAlias, true);
            }
            else
            {
                XtraMessageBox.Show("Cannot clone this item type");
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // The parent form's ActiveContextControl points at this control only while focus is
            // inside it; OnLeave sets it back to null.
            if (this.ParentForm is IContextContainer)
                ((IContextContainer)this.ParentForm).ActiveContextControl = this;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (this.ParentForm is IContextContainer)
                ((IContextContainer)this.ParentForm).ActiveContextControl = null;
        }

        /// <summary>
        /// Appends a plain button to the end of the popup menu, after Clone, with the given handler
        /// attached.
        /// </summary>
        public void AddNewCommand(string caption, DevExpress.XtraBars.ItemClickEventHandler ev)
        {
            DevExpress.XtraBars.BarItem bi = new DevExpress.XtraBars.BarButtonItem();
            bi.Caption = caption;
            bi.ItemClick += ev;
            this.popupMenu1.AddItem(bi);
        }

        /// <summary>
        /// Hiding miEdit also makes SupportsAction(Edit) return false, because that check requires
        /// the item to be visible.
        /// </summary>
        public void DisableEdit()
        {
            miEdit.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            m_disableEdit = true;
        }

        /// <summary>
        /// Hides only the plain New item; SupportsAction(New) and the New submenu are unaffected.
        /// </summary>
        public void DisableNew()
        {
            miNew.Visibility = DevExpress.XtraBars.BarItemVisibility.Never; 
        }

        public string Caption
        {
            get { return m_caption; }
            set 
            {
                m_caption = value;
                if (CaptionChanged != null)
                    CaptionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Returns null when no data row is focused (a negative handle). The focused view must be a
        /// GridView, and HookGridControl must already have run.
        /// </summary>
        public object CurrentRow
        {
            get
            {
                Object res = null;
                GridView gv = this.m_gridControl.FocusedView as GridView;
                if(gv.FocusedRowHandle >= 0)
                {
                    res = gv.GetRow(gv.FocusedRowHandle);
                }
                return res;
            }
        }

        public string Description
        {
            get { return m_description; }
            set 
            { 
                m_description = value;
                if (DescriptionChanged != null)
                    DescriptionChanged(this, new EventArgs());
            }
        }

        public List<EditControlDescriptor> EditControls
        {
            get { return m_editControls; }
        }

        protected virtual void OnNewItem()
        {
            OnNewItem(null);
        }

        /// <summary>
        /// The type to create is the descriptor's DataType when one is given, otherwise m_dataType.
        /// For an abstract type the user picks a concrete one: with descriptors [Base (abstract),
        /// A, B], the dialog offers "A" and "B", and choosing index 1 creates a B. Cancelling the
        /// choice creates nothing.
        /// </summary>
        protected virtual void OnNewItem(EditControlDescriptor ect)
        {
            System.Type t = m_dataType;
            if (ect != null)
            {
                t = ect.DataType;
            }

            if(t != null && t.IsAbstract)
            {
                // Captions of non-abstract types are collected in m_editControls order together
                // with their descriptors, so the selected option index maps straight back to the
                // matching descriptor.
                List<string> settingNames = new List<string>();
                List<EditControlDescriptor> choices = new List<EditControlDescriptor>();
                foreach(EditControlDescriptor pair in m_editControls)
                {
                    if (pair.DataType != null && pair.DataType.IsAbstract)
                        continue;
                    settingNames.Add(pair.Caption);
                    choices.Add(pair);
                }

                using (RadioButtonDialog dlg = OptionDialog.CreateRadioButtonDialog(settingNames.ToArray(), "Choose record type", "Record type"))
                {
                    if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        t = choices[dlg.SelectedOptionIndex].DataType;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // Needs a public parameterless constructor on the chosen type.
            object o = Activator.CreateInstance(t);

            IList list = (IList)m_gridControl.DataSource;
            // A public instance property named Parent, when present, receives the list before the
            // dialog opens, so the new record can see its sibling records while it is edited.
            PropertyInfo pi = o.GetType().GetProperty("Parent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty);
            if (pi != null)
            {
                pi.SetValue(o, list);
            }

            // The record joins the list only after the dialog returns OK; on cancel the created
            // instance is discarded.
            if (this.OpenDataForm(o) == System.Windows.Forms.DialogResult.OK)
            {
                list.Add(o);
                NotifyDataSource();
            }

        }

        /// <summary>
        /// Asks for confirmation only when rows are selected. DeleteSelectedRows removes them
        /// through the grid, and NotifyDataSource then reports the change.
        /// </summary>
        protected virtual void OnDeleteItem()
        {
            GridView gv = this.m_gridControl.FocusedView as GridView;
            if (gv.GetSelectedRows().Length > 0)
            {
                if (XtraMessageBox.Show("Do you want to delete the selected items?", "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    gv.DeleteSelectedRows();
                    NotifyDataSource();
                }
            }
        }

        /// <summary>
        /// Edits a clone, so cancelling the dialog leaves the original row untouched. Rows in
        /// detail views (those with a ParentView) and rows that are not ICloneable are ignored
        /// without a message.
        /// </summary>
        protected virtual void OnEditItem()
        {
            if (m_disableEdit)
                return;

            GridView gv = this.m_gridControl.FocusedView as GridView;
            if (gv.ParentView != null)
                return;

            if (gv.FocusedRowHandle >= 0)
            {

                object o = gv.GetRow(gv.FocusedRowHandle);
                if (o == null)
                    return;

                if (!(o is ICloneable))
                    return;

                object no = ((ICloneable)o).Clone();
                IList list = (IList)m_gridControl.DataSource;
                if (OpenDataForm(no) == DialogResult.OK)
                {
                    // The focused handle is saved before the list changes and restored afterwards.
                    // The clone replaces the original at the same index, so a record at index 3
                    // stays at index 3.
                    int iSelRowHandle = gv.FocusedRowHandle;
                    int iIndex = list.IndexOf(o);
                    list.Remove(o);
                    list.Insert(iIndex, no);
                    NotifyDataSource();
                    gv.FocusedRowHandle = iSelRowHandle;
                }
            }
        }

        private void miNew_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnNewItem();
        }

        /// <summary>
        /// Unwraps one level of BindingSource. When the underlying source implements
        /// IAssociatedServerConfig, its server config is marked dirty; ListItemChanged fires in
        /// every case.
        /// </summary>
        protected void NotifyDataSource()
        {
            object o = m_gridControl.DataSource;
            if (o is BindingSource)
            {
                o = ((BindingSource)o).DataSource;
            }
            if (o is IAssociatedServerConfig)
                ((IAssociatedServerConfig)o).GetServerConfig().SetDirty();
            if (ListItemChanged != null)
                ListItemChanged(this, new EventArgs());
        }

        /// <summary>
        /// Returns the rows in the order GetSelectedRows gives them, or an empty list when nothing
        /// is selected.
        /// </summary>
        public List<object> GetSelectedObjects()
        {
            GridView gv = (GridView)this.m_gridControl.FocusedView;
            int[] sr = gv.GetSelectedRows();
            List<object> selObjects = new List<object>();

            foreach(int row in sr)
            {
                object o = gv.GetRow(row);
                selObjects.Add(o);
            }

            return selObjects;
        }

        /// <summary>
        /// Returns Cancel without showing the dialog when LockUnavailable is set once DataSource
        /// has been assigned, so callers handle it the same as a user cancel. The context selector
        /// value is copied only from a FormList parent, and only when it is non-null.
        /// </summary>
        protected DialogResult OpenDataForm(object item)
        {
            DialogResult result = DialogResult.OK;
            using (FormDataDialog dlg = new FormDataDialog())
            {
                dlg.EditControls.Clear();

                for (int i = 0; i < m_editControls.Count; i++)
                {
                    EditControlDescriptor ec = m_editControls[i];
                    if (ec.DataType == null || ec.DataType.Equals(item.GetType()))
                    {
                        dlg.EditControls.Add(m_editControls[i]);
                    }
                }
                dlg.VisibleElements = m_ribbonFormElements;

                if (this.ParentForm is FormList)
                {
                    FormList parentForm = (FormList)this.ParentForm;
                    if(parentForm.ContextSelectorValue != null)
                        dlg.Context = parentForm.ContextSelectorValue;
                }

                dlg.DataSource = item;
                if (dlg.LockUnavailable)
                    return DialogResult.Cancel;

                result = dlg.ShowDialog();
            }

            return result;
        }

        /// <summary>
        /// The skin a list page hands to ConfigUI.ApplyTheme; none keeps the current one.
        /// </summary>
        public string ThemeName { get; set; }

        protected void HookGridControl(GridControl gc)
        {
            HookGridControl(gc, null, null);
        }
        
        /// <summary>
        /// With a non-null dataType, this sets m_dataType and appends a descriptor. Each call adds
        /// a New-submenu button for every non-subtype descriptor in the list, including those added
        /// by earlier calls.
        /// </summary>
        protected void HookGridControl(GridControl gc, System.Type dataType, System.Type editControlType = null)
        {
            if(dataType != null)
            {
                this.m_dataType = dataType;
            }

            if (dataType != null)
            {
                m_editControls.Add(new EditControlDescriptor(editControlType, dataType));
            }

            foreach(DevExpress.XtraGrid.Views.Base.BaseView v in gc.Views)
            {
                if (v is GridView)
                {
                    GridView gv = (GridView)v;
                    // Views that already exist get PopupMenuShowing, MouseDown (handled by
                    // gridView_MouseUp), KeyUp and FocusedRowChanged. Views registered later are
                    // wired in m_gridControl_ViewRegistered.
                    gv.PopupMenuShowing += new PopupMenuShowingEventHandler(gridView_ShowGridMenu);
                    gv.MouseDown += new MouseEventHandler(this.gridView_MouseUp);
                    gv.KeyUp += new KeyEventHandler(this.gridView_KeyUp);
                    gv.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
                }
            }

            m_gridControl = gc;

            m_gridControl.ViewRegistered += m_gridControl_ViewRegistered;

            // Raised so listeners re-query SupportsAction now that the grid and data type are
            // known.
            if (FlagsChanged != null)
                FlagsChanged(this, new EventArgs());

            foreach(EditControlDescriptor pair in m_editControls)
            {
                if (!pair.IsSubType)
                {
                    // The first non-subtype descriptor replaces the plain New item with the
                    // submenu. Each button's Tag holds its descriptor, which mnuNew_ItemClick
                    // passes to OnNewItem.
                    if(mnuNew.Visibility == BarItemVisibility.Never)
                    {
                        miNew.Visibility = BarItemVisibility.Never;
                        mnuNew.Visibility = BarItemVisibility.Always;
                    }

                    BarButtonItem bbi = new BarButtonItem();
                    bbi.Caption = pair.Caption;
                    bbi.Tag = pair;
                    BarItemLink bbil = mnuNew.AddItem(bbi);
                    bbil.Item.ItemClick += new ItemClickEventHandler(mnuNew_ItemClick);
                }
            }
        }

        /// <summary>
        /// Views registered after hooking get ShowGridMenu, MouseDown and KeyUp, but not
        /// FocusedRowChanged, so focus changes in them raise neither FlagsChanged nor RowChanged.
        /// </summary>
        private void m_gridControl_ViewRegistered(object sender, ViewOperationEventArgs e)
        {
            if (e.View is GridView)
            {
                GridView gv = (GridView)e.View;
                gv.ShowGridMenu += new GridMenuEventHandler(gridView_ShowGridMenu);
                gv.MouseDown += new MouseEventHandler(this.gridView_MouseUp);
                gv.KeyUp += new KeyEventHandler(this.gridView_KeyUp);
            }
        }

        private void mnuNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item.Tag != null)
            {
                OnNewItem((EditControlDescriptor)e.Item.Tag);
            }
        }

        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (FlagsChanged != null)
                FlagsChanged(this, new EventArgs());
            if (RowChanged != null)
                RowChanged(this, new EventArgs());
        }

        /// <summary>
        /// Delete acts only when rows are selected, and goes through the menu handler so the
        /// confirmation prompt still appears.
        /// </summary>
        private void gridView_KeyUp(object sender, KeyEventArgs e)
        {
            GridView gv = (GridView)sender;
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                if (gv.GetSelectedRows().Length > 0)
                {

                    this.miDelete_ItemClick(this, new DevExpress.XtraBars.ItemClickEventArgs(miDelete, null, MouseButtons.None));
                }
            }
        }

        /// <summary>
        /// Attached to MouseDown; a left-button event with Clicks equal to 2 over a row opens the
        /// editor for the focused row.
        /// </summary>
        private void gridView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Drawing.Point pt = new Point(e.X, e.Y);
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as GridView;
            GridHitInfo hitInfo = view.CalcHitInfo(pt);

            if ((e.Button == MouseButtons.Left) && e.Clicks == 2)
            {
                if (hitInfo.InRow)
                {
                    this.miEdit_ItemClick(this.miEdit, null);
                }
            }
        }

        /// <summary>
        /// Focuses the row under the cursor before the popup opens, so Edit and Delete act on the
        /// clicked row. Edit and Delete are enabled only when the click hits a row; Clone and New
        /// keep their state.
        /// </summary>
        private void gridView_ShowGridMenu(object sender, PopupMenuShowingEventArgs e)
        {
            GridView gv = sender as GridView;
            GridHitInfo hitInfo = gv.CalcHitInfo(e.Point);

            Point p = gv.GridControl.PointToScreen(e.Point);
            
            gv.FocusedRowHandle = hitInfo.RowHandle;

            this.popupMenu1.ShowPopup(p);

            if (hitInfo.InRow)
            {
                this.miDelete.Enabled = true;
                this.miEdit.Enabled = true;
            }
            else
            {
                this.miDelete.Enabled = false;
                this.miEdit.Enabled = false;
            }
        }

        private void popupMenu1_CloseUp(object sender, EventArgs e)
        {
        }

        private void popupMenu1_BeforePopup(object sender, CancelEventArgs e)
        {
        }

        private void miDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnDeleteItem();
        }

        private void miEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnEditItem();
        }

        /// <summary>
        /// Commits any open in-cell edit; does nothing before HookGridControl has set the grid.
        /// </summary>
        public void CloseEditor()
        {
            if(m_gridControl != null)
            {
                if( m_gridControl.FocusedView.IsEditing)
                {
                    m_gridControl.FocusedView.CloseEditor();
                }
            }
        }
        #region IContextControl Member

        /// <summary>
        /// Throws InvalidOperationException whenever SupportsAction returns false, so callers
        /// should check SupportsAction first.
        /// </summary>
        public void Execute(ContextAction action)
        {
            if (this.SupportsAction(action))
            {
                switch (action)
                {
                    case ContextAction.New:
                        this.OnNewItem();
                        break;
                    case ContextAction.Delete:
                        this.OnDeleteItem();
                        break;
                    case ContextAction.Edit:
                        this.OnEditItem();
                        break;
                }
            }
            else
                throw new InvalidOperationException();
        }

        /// <summary>
        /// New depends only on m_dataType, not on whether the New items are visible. Edit and
        /// Delete need a focused data row and a visible menu item, so after DisableEdit, Edit
        /// returns false even when a row is focused. Any other action returns false.
        /// </summary>
        public bool SupportsAction(ContextAction action)
        {
            bool res = false;
            if (m_dataType != null && action == ContextAction.New)
                res = true;
            else
            {
                if (m_gridControl != null && m_gridControl.FocusedView != null)
                {
                    GridView gv = (GridView)this.m_gridControl.FocusedView;
                    if (gv != null && gv.FocusedRowHandle >= 0)
                    {
                        if (action == ContextAction.Edit && miEdit.Visibility == DevExpress.XtraBars.BarItemVisibility.Always)
                            res = true;
                        else if (action == ContextAction.Delete && this.miDelete.Visibility == DevExpress.XtraBars.BarItemVisibility.Always)
                            res = true;
                    }
                    else
                        res = false;
                }
            }
            return res;
        }

        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// mnuNew starts hidden, and HookGridControl shows it when descriptors exist. The popup
        /// order is Edit, then New (starting a group), the New submenu, Delete, and Clone (starting
        /// a group). MaxItemId 5 follows the item Ids 0 to 4.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.miEdit = new DevExpress.XtraBars.BarButtonItem();
            this.miNew = new DevExpress.XtraBars.BarButtonItem();
            this.miDelete = new DevExpress.XtraBars.BarButtonItem();
            this.mnuNew = new DevExpress.XtraBars.BarSubItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.miClone = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.miEdit,
            this.miNew,
            this.miDelete,
            this.mnuNew,this.miClone});
            this.barManager1.MaxItemId = 5;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(427, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 313);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(427, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 313);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(427, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 313);
            // 
            // miEdit
            // 
            this.miEdit.Caption = "Edit...";
            this.miEdit.Id = 0;
            this.miEdit.Name = "miEdit";
            this.miEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miEdit_ItemClick);
            // 
            // miNew
            // 
            this.miNew.Caption = "New...";
            this.miNew.Id = 1;
            this.miNew.Name = "miNew";
            this.miNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miNew_ItemClick);
            // 
            // miDelete
            // 
            this.miDelete.Caption = "Delete...";
            this.miDelete.Id = 2;
            this.miDelete.Name = "miDelete";
            this.miDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miDelete_ItemClick);
            // 
            // mnuNew
            // 
            this.mnuNew.Caption = "New";
            this.mnuNew.Id = 3;
            this.mnuNew.Name = "mnuNew";
            this.mnuNew.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.miEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.miNew, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.miDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.miClone,true)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.CloseUp += new System.EventHandler(this.popupMenu1_CloseUp);
            this.popupMenu1.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu1_BeforePopup);
            // 
            // miClone
            // 
            this.miClone.Caption = "Clone";
            this.miClone.Id = 4;
            this.miClone.Name = "miClone";
            // 
            // ListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ListControl";
            this.Size = new System.Drawing.Size(427, 313);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }
}
