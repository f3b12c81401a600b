using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Belveza.Ftp4Elo.Configuration.UI.Controls;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
    /// <summary>
    /// The list dialog: hosts a list control (ListControlType) for picking or managing records,
    /// or, without a list control type, a read-only grid of the DataSource to pick from. "Save &amp;
    /// Close" ends the dialog with OK; unless SaveMode is set it also needs a focused record,
    /// which becomes Result. The ribbon's New/Edit/Delete act on the hosted list through
    /// IContextContainer. An optional context selector (ContextSelectorDataSource /
    /// ContextSelectorValue) tells the hosted list which object it is edited for.
    /// </summary>
    public class FormList : FormRibbon
    {
        private DevExpress.XtraEditors.PanelControl panelMain;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgContext;
        private DevExpress.XtraBars.BarEditItem beContext;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riContext;
        private DevExpress.XtraBars.BarButtonItem btnNewRecord;
        private Control m_listControl = null;
        private Type m_listControlType = null;
        private GridControl m_pickGrid = null;
        private object m_dataSource = null;
        private object m_result = null;
        private bool m_saveMode = false;

        public FormList()
        {
            InitializeComponent();
            UiIconHelper.ApplyCommonActionIcons(btnNewRecord);
            RefreshSaveCaption();
            RefreshContextSelector();
        }

        #region ListControlType {get; set;}
        /// <summary>
        /// The type of the hosted list control (a public parameterless constructor). The control
        /// is parented to this form before it gets the data source, so it can reach the form
        /// through ParentForm while it binds.
        /// </summary>
        public Type ListControlType
        {
            get { return m_listControlType; }
            set
            {
                m_listControlType = value;
                RemoveHostedControls();
                if (value == null)
                    return;

                Control ctl = (Control)Activator.CreateInstance(value);
                ctl.Dock = DockStyle.Fill;
                panelMain.Controls.Add(ctl);
                m_listControl = ctl;

                IContextControl ctx = ctl as IContextControl;
                if (ctx != null)
                {
                    ctx.FlagsChanged += HostedControl_FlagsChanged;
                    ctl.Leave += HostedControl_Leave;
                    ((IContextContainer)this).ActiveContextControl = ctx;
                }
                RefreshNewButton();

                if (m_dataSource != null && ctl is Belveza.Forms.Attributes.IDataSourceControl)
                    ((Belveza.Forms.Attributes.IDataSourceControl)ctl).DataSource = m_dataSource;
            }
        }
        #endregion

        #region DataSource {get; set;}
        /// <summary>
        /// The records: handed to the hosted list control, or shown in the pick grid when no list
        /// control type is set.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                m_result = null;
                if (m_listControl != null)
                {
                    if (m_listControl is Belveza.Forms.Attributes.IDataSourceControl)
                        ((Belveza.Forms.Attributes.IDataSourceControl)m_listControl).DataSource = value;
                    return;
                }

                if (m_pickGrid == null)
                    CreatePickGrid();
                m_pickGrid.DataSource = value;
            }
        }
        #endregion

        #region Result (readonly)
        /// <summary>
        /// The record that was focused when the dialog was confirmed; null before that.
        /// </summary>
        public object Result
        {
            get { return m_result; }
        }
        #endregion

        #region SaveMode {get; set;}
        /// <summary>
        /// True when the dialog manages records (the caller saves them on OK) rather than picking
        /// one: confirming then needs no focused record.
        /// </summary>
        public bool SaveMode
        {
            get { return m_saveMode; }
            set
            {
                m_saveMode = value;
                RefreshSaveCaption();
            }
        }
        #endregion

        #region ContextSelector
        /// <summary>
        /// The object the hosted list is edited for (e.g. the XML import action whose rules are
        /// shown); chosen in the "Context" ribbon group.
        /// </summary>
        public object ContextSelectorValue
        {
            get { return beContext.EditValue; }
            set
            {
                if (value != null && riContext.Items.Contains(value) == false)
                    riContext.Items.Add(value);
                beContext.EditValue = value;
                RefreshContextSelector();
            }
        }

        /// <summary>
        /// The objects the context selector offers. A current value that is not among them is
        /// cleared.
        /// </summary>
        public object ContextSelectorDataSource
        {
            set
            {
                riContext.Items.Clear();
                IEnumerable items = value as IEnumerable;
                if (items != null)
                {
                    foreach (object item in items)
                        riContext.Items.Add(item);
                }
                if (beContext.EditValue != null && riContext.Items.Contains(beContext.EditValue) == false)
                    beContext.EditValue = null;
                RefreshContextSelector();
            }
        }
        #endregion

        #region OnSave()
        /// <summary>
        /// Confirms the dialog. In pick mode the focused record is required and becomes Result.
        /// </summary>
        protected override bool OnSave()
        {
            base.OnSave();

            object current = GetFocusedRecord();
            if (m_saveMode == false && current == null)
            {
                XtraMessageBox.Show("Please select a record.", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            m_result = current;
            this.DialogResult = DialogResult.OK;
            if (this.Modal == false)
                Close();
            return true;
        }
        #endregion

        private object GetFocusedRecord()
        {
            if (m_listControl is Belveza.Ftp4Elo.Configuration.UI.Controls.ListControl)
            {
                try
                {
                    return ((Belveza.Ftp4Elo.Configuration.UI.Controls.ListControl)m_listControl).CurrentRow;
                }
                catch (NullReferenceException)
                {
                    // The list has not hooked a grid yet.
                }
            }

            GridControl grid = m_pickGrid ?? FindGrid(m_listControl);
            ColumnView view = grid == null ? null : grid.FocusedView as ColumnView;
            if (view == null || view.FocusedRowHandle < 0)
                return null;
            return view.GetRow(view.FocusedRowHandle);
        }

        private static GridControl FindGrid(Control parent)
        {
            if (parent == null)
                return null;
            foreach (Control c in parent.Controls)
            {
                if (c is GridControl)
                    return (GridControl)c;
                GridControl inner = FindGrid(c);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        private void CreatePickGrid()
        {
            m_pickGrid = new GridControl();
            GridView view = new GridView(m_pickGrid);
            view.OptionsBehavior.Editable = false;
            view.OptionsView.ShowGroupPanel = false;
            view.DoubleClick += PickGrid_DoubleClick;
            m_pickGrid.MainView = view;
            m_pickGrid.Name = "gcPick";
            m_pickGrid.Dock = DockStyle.Fill;
            panelMain.Controls.Add(m_pickGrid);
        }

        private void PickGrid_DoubleClick(object sender, EventArgs e)
        {
            ColumnView view = (ColumnView)sender;
            if (view.FocusedRowHandle >= 0)
                OnSave();
        }

        private void RemoveHostedControls()
        {
            if (m_listControl != null)
            {
                IContextControl ctx = m_listControl as IContextControl;
                if (ctx != null)
                {
                    ctx.FlagsChanged -= HostedControl_FlagsChanged;
                    m_listControl.Leave -= HostedControl_Leave;
                    if (((IContextContainer)this).ActiveContextControl == ctx)
                        ((IContextContainer)this).ActiveContextControl = null;
                }
                panelMain.Controls.Remove(m_listControl);
                m_listControl.Dispose();
                m_listControl = null;
            }
            if (m_pickGrid != null)
            {
                panelMain.Controls.Remove(m_pickGrid);
                m_pickGrid.Dispose();
                m_pickGrid = null;
            }
            RefreshNewButton();
        }

        /// <summary>
        /// The dialog hosts one list, so it stays the target of New/Edit/Delete when the focus
        /// moves to the ribbon or the context selector (ListControl clears the target when left).
        /// </summary>
        private void HostedControl_Leave(object sender, EventArgs e)
        {
            if (this.IsHandleCreated && this.IsDisposed == false)
            {
                BeginInvoke(new MethodInvoker(delegate
                {
                    IContextControl ctx = m_listControl as IContextControl;
                    if (ctx != null && ((IContextContainer)this).ActiveContextControl == null)
                        ((IContextContainer)this).ActiveContextControl = ctx;
                }));
            }
        }

        private void HostedControl_FlagsChanged(object sender, EventArgs e)
        {
            RefreshNewButton();
        }

        private void RefreshNewButton()
        {
            IContextControl ctx = m_listControl as IContextControl;
            btnNewRecord.Enabled = ctx != null && ctx.SupportsAction(ContextAction.New);
            btnNewRecord.Visibility = m_listControl is IContextControl ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void btnNewRecord_ItemClick(object sender, ItemClickEventArgs e)
        {
            IContextControl ctx = m_listControl as IContextControl;
            if (ctx != null && ctx.SupportsAction(ContextAction.New))
                ctx.Execute(ContextAction.New);
        }

        private void RefreshContextSelector()
        {
            rpgContext.Visible = riContext.Items.Count > 0 || beContext.EditValue != null;
        }

        private void RefreshSaveCaption()
        {
            foreach (BarItemLink link in MainFileRibbonGroup.ItemLinks)
            {
                if (link.Item.Name == "btnSave")
                    link.Item.Caption = m_saveMode ? "Save && Close" : "Select";
            }
        }

        private void InitializeComponent()
        {
            this.panelMain = new DevExpress.XtraEditors.PanelControl();
            this.rpgContext = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.beContext = new DevExpress.XtraBars.BarEditItem();
            this.riContext = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnNewRecord = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riContext)).BeginInit();
            this.SuspendLayout();
            // 
            // btnNewRecord
            // 
            this.btnNewRecord.Caption = "New";
            this.btnNewRecord.Id = MainRibbon.Manager.GetNewItemId();
            this.btnNewRecord.Name = "btnNewRecord";
            this.btnNewRecord.Enabled = false;
            this.btnNewRecord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewRecord_ItemClick);
            // 
            // riContext
            // 
            this.riContext.Name = "riContext";
            this.riContext.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // beContext
            // 
            this.beContext.Caption = "Context";
            this.beContext.Edit = this.riContext;
            this.beContext.EditWidth = 220;
            this.beContext.Id = MainRibbon.Manager.GetNewItemId();
            this.beContext.Name = "beContext";
            MainRibbon.Items.Add(this.btnNewRecord);
            MainRibbon.Items.Add(this.beContext);
            MainRibbon.RepositoryItems.Add(this.riContext);
            // 
            // New goes first in the Edit group
            // 
            List<BarItem> editItems = MainEditRibbonGroup.ItemLinks.Select(i => i.Item).ToList();
            foreach (BarItem item in editItems)
                MainEditRibbonGroup.ItemLinks.Remove(item);
            MainEditRibbonGroup.ItemLinks.Add(this.btnNewRecord);
            foreach (BarItem item in editItems)
                MainEditRibbonGroup.ItemLinks.Add(item);
            // 
            // rpgContext
            // 
            this.rpgContext.ItemLinks.Add(this.beContext);
            this.rpgContext.Name = "rpgContext";
            this.rpgContext.Text = "Context";
            int exitIndex = MainRibbonPage.Groups.IndexOf(MainExitRibbonGroup);
            if (exitIndex >= 0)
                MainRibbonPage.Groups.Insert(exitIndex, this.rpgContext);
            else
                MainRibbonPage.Groups.Add(this.rpgContext);
            // 
            // panelMain
            // 
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(5);
            this.panelMain.TabIndex = 2;
            // 
            // FormList
            // 
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.panelMain);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Name = "FormList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riContext)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
