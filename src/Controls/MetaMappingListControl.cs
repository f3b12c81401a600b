/*
 * Edits a list of meta mappings in a grid with three columns: destination, source and condition.
 * The destination column gets a lookup of target fields. That lookup is filled by
 * refreshMaskFields from one of three back ends read from the dashboard's ExtendedProperties
 * table: a Paperless client first, then a SharePoint repository, then an ELO index server mask.
 * The source and condition cells share one popup editor, which lists the simulation properties of
 * the ImportRule plus the rule variables, and which also offers an expression editor dialog.
 * Setting DataSource or MaskName, or opening the destination dropdown, rebuilds the lookup. Source
 * cells whose expression fails the parser check are drawn in red.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using EloixClient.IndexServer;
using Belveza.ECM;
using Belveza.ECM.PaperlessNGX;
using Belveza.Forms;
using Belveza.Forms.Attributes;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Parsers.Expressions;
using Belveza.Parsers.Expressions.UI;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Objects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Implements IDataSourceControl so the host can bind a mapping collection, and
    /// IBackgroundTaskControl so the host can show progress while getIxWrapperFromConfig opens a
    /// connection.
    /// </summary>
    public class MetaMappingListControl : ListControl, IDataSourceControl, IBackgroundTaskControl
    {
        #region Private Member

        /// <summary>
        /// Raised with a status text just before the config-based ELOIX connection is looked up;
        /// BackgroundTaskFinished is raised after the lookup returns.
        /// </summary>
        public event BackgroundTaskHandler BackgroundTaskStarted;
        public event EventHandler BackgroundTaskFinished;

        ELOIXWrapper m_ixWrapper = null;
        /// <summary>
        /// Set after the first lookup in getIxWrapperFromConfig, so a lookup that returned null is
        /// not repeated on later calls.
        /// </summary>
        bool m_ixQueried = false;
        string m_maskName = string.Empty;
        /// <summary>
        /// Read only when the source popup opens; while it is null that popup's list is left
        /// unchanged.
        /// </summary>
        ImportRule m_importRule = null;

        /// <summary>
        /// Returns the cached wrapper. On the first call with nothing cached, it reads the
        /// ELOIXConfig stored under "IXConfig", resolves a connection through IXConnectionManager,
        /// caches the result and marks the lookup as done.
        /// </summary>
        ELOIXWrapper getIxWrapperFromConfig()
        {
            ELOIXWrapper result = m_ixWrapper;
            if (!m_ixQueried
                && result == null)
            {
                if (this.BackgroundTaskStarted != null)
                    this.BackgroundTaskStarted(this, "Establishing ELOIX connection...");
                ELOIXConfig ixConfig = (ELOIXConfig)Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXConfig"];
                result = IXConnectionManager.GetByIXConfig(ixConfig);
                m_ixWrapper = result;
                m_ixQueried = true;
                if (this.BackgroundTaskFinished != null)
                    this.BackgroundTaskFinished(this, new EventArgs());
            }
            return result;
        }

        /// <summary>
        /// Returns the wrapper stored under "IXWrapperImportRule", or null when that key is absent.
        /// Each call also resets the caption and calls HookGridControl on the mapping grid.
        /// </summary>
        ELOIXWrapper getIxWrapper()
        {
            ELOIXWrapper result = null;
            if (Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.ContainsKey("IXWrapperImportRule"))
            {
                result = (ELOIXWrapper)Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXWrapperImportRule"];
            }
            Text = "Meta mappings";
            HookGridControl(gcMetaMappings);
            return result;
        }

        /// <summary>
        /// The as-cast gives null both when the key is missing and when the stored object is not a
        /// PaperlessClient.
        /// </summary>
        PaperlessClient getPaperlessClient()
        {
            Hashtable ht = Ftp4EloConfigDashboard.GetInstance().ExtendedProperties;
            return (ht.ContainsKey("PaperlessClientImportRule") ? ht["PaperlessClientImportRule"] as PaperlessClient : null);

        }
        /// <summary>
        /// Same lookup pattern as getPaperlessClient, using the SharePoint key and type.
        /// </summary>
        SharePointRepository getSharePointRepository()
        {
            Hashtable ht = Ftp4EloConfigDashboard.GetInstance().ExtendedProperties;
            return (ht.ContainsKey("SharePointClientImportRule") ? ht["SharePointClientImportRule"] as SharePointRepository : null);
        }

        #endregion

        #region Public Member

        /// <summary>
        /// Setting this rebinds the grid and rebuilds the destination lookup. The popup and SAP
        /// handlers expect a MetaMappingCollection here; they skip their work for any other type.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get
            {
                return gcMetaMappings.DataSource;
            }
            set
            {
                gcMetaMappings.DataSource = value;
                refreshMaskFields();
            }
        }

        /// <summary>
        /// Only stores the rule. Unlike MaskName, setting it does not rebuild the lookup.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden)]
        public ImportRule ImportRule
        {
            get
            {
                return m_importRule;
            }
            set
            {
                m_importRule = value;
            }
        }

        /// <summary>
        /// The mask name is used for the ELO mask and for SharePoint field reads; setting it
        /// rebuilds the lookup.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden)]
        public string MaskName
        {
            get
            {
                return m_maskName;
            }
            set
            {
                m_maskName = value;
                refreshMaskFields();
            }
        }

        #endregion

        #region Construction

        public MetaMappingListControl()
        {
            InitializeComponent();

            // Schema shared by all three back ends in refreshMaskFields. The positional Rows.Add
            // calls there depend on this column order: Index, Caption, Name, Type, IsAspect.
            DataTable dt = new DataTable();
            dt.Columns.Add("Index", typeof(int));
            dt.Columns.Add("Caption", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Type", typeof(string));
            dt.Columns.Add("IsAspect", typeof(bool));

            // The dropdown shows the caption, but the field name is what is written into the
            // Destination value.
            leMaskFields.DisplayMember = "Caption";
            leMaskFields.ValueMember = "Name";
            leMaskFields.DataSource = dt;

            // Rebuilding on every open lets the list follow whichever back-end object is currently
            // stored in the dashboard.
            leMaskFields.QueryPopUp += LeMaskFields_QueryPopUp;

            // Builds the source picker: a read-only grid placed inside the popup of
            // txtSourceFieldEdit. Picking a row writes that row's Name into the mapping grid's
            // active editor, and CloseEditor then commits it to the cell.
            GridView gv = new GridView();
            GridControl gc = new GridControl()
            {
                Dock = DockStyle.Fill
            };
            gv.OptionsBehavior.Editable = false;
            gv.RowClick += (sender, e) =>
            {
                string l_fieldName = (string)gv.GetRowCellValue(e.RowHandle, "Name");
                gvMetaMappings.ActiveEditor.Text = l_fieldName;
                gvMetaMappings.CloseEditor();
            };
            // Fires on any key release over a valid focused row. Moving through the list with the
            // arrow keys therefore writes each newly focused name into the cell and closes the
            // editor.
            gv.KeyUp += (sender, e) =>
            {
                if (gv.IsValidRowHandle(gv.FocusedRowHandle))
                {
                    string l_fieldName = (string)gv.GetRowCellValue(gv.FocusedRowHandle, "Name");
                    gvMetaMappings.ActiveEditor.Text = l_fieldName;
                    gvMetaMappings.CloseEditor();
                }
            };
            gc.MainView = gv;
            // txtSourceFieldEdit_QueryPopUp finds this grid as Controls[0], so the grid must stay
            // the first child of the popup container.
            txtSourceFieldEdit.PopupControl = new PopupContainerControl();
            txtSourceFieldEdit.QueryPopUp += txtSourceFieldEdit_QueryPopUp;
            txtSourceFieldEdit.PopupControl.Controls.Add(gc);

            // Adds a menu entry to popupMenu1 that runs BtnSAP_ItemClick.
            BarButtonItem l_btnSAP = DevExpressUtils.AddMenuItem(popupMenu1, "Insert SAP keywording...", true);
            l_btnSAP.Visibility = BarItemVisibility.Always;
            l_btnSAP.ItemClick += BtnSAP_ItemClick;
        }

        #endregion

        private void gv_RowClick(object sender, RowClickEventArgs e)
        {
        }

        /// <summary>
        /// Fills the picker grid just before it opens. It copies the properties of the first
        /// simulation property bag, then appends a placeholder for each rule variable not already
        /// listed. For example, a variable named Year becomes "&lt;Year&gt;" with the value
        /// "&lt;calculated at runtime&gt;". Rule variables come from the bound collection's
        /// ParentRule, not from m_importRule. With no bags, the picker is emptied.
        /// </summary>
        private void txtSourceFieldEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            PopupContainerEdit l_edit = (PopupContainerEdit)sender;
            GridControl l_gc = (GridControl)l_edit.Properties.PopupControl.Controls[0];
            
            if (m_importRule == null)
                return;

            SimulationPropertyBag l_props = m_importRule.SimulationPropertyBags.Count > 0 ? m_importRule.SimulationPropertyBags[0] : null;
            SimulationPropertyCollection l_list = new SimulationPropertyCollection();
            if (l_props != null)
            {
                foreach (SimulationProperty sp in l_props.Properties)
                {
                    l_list.Add(sp);
                }

                MetaMappingCollection l_mappings = this.DataSource as MetaMappingCollection;
                ImportRule l_rule = l_mappings?.ParentRule as ImportRule;
                if (l_rule != null)
                {
                    foreach (var item in l_rule.Variables)
                    {
                        string name = "<" + item.Name + ">";
                        // The name match ignores case. SingleOrDefault throws if two listed
                        // properties match the same name.
                        var exists = l_list.Where(i => string.Compare(i.Name, name, true) == 0).SingleOrDefault();
                        if (exists == null)
                        {
                            exists = new SimulationProperty()
                            {
                                Name = name,
                                Value = "<calculated at runtime>",
                                Type = SimulationPropertyType.RuleVariable
                            };
                            l_list.Add(exists);
                        }
                    }
                }

                l_gc.DataSource = l_list;
            }
            else
            {
                l_gc.DataSource = null;
            }
        }

        private void LeMaskFields_QueryPopUp(object sender, CancelEventArgs e)
        {
            refreshMaskFields();
        }

        /// <summary>
        /// Rebuilds the destination lookup, checking Paperless first, then SharePoint, then ELO.
        /// Without a DataSource, or without a mask name and without either client, the destination
        /// column falls back to plain text editing. The Paperless branch runs even when the mask
        /// name is empty. Exceptions are caught and dropped, so the rows added before a failure
        /// stay in the table.
        /// </summary>
        private void refreshMaskFields()
        {
            try
            {
                if (DataSource == null
                    || (string.IsNullOrEmpty(m_maskName)
                        && getPaperlessClient() == null
                        && getSharePointRepository() == null))
                {
                    gcolDest.ColumnEdit = null;
                    return;
                }
                PaperlessClient l_paperlessClient = getPaperlessClient();

                DataTable l_dt = (DataTable)leMaskFields.DataSource;
                // The same DataTable that is bound to leMaskFields is cleared and refilled here,
                // so the lookup needs no rebinding.
                l_dt.Rows.Clear();

                if (l_paperlessClient != null)
                {
                    // Each custom field id becomes the Index, and the field name serves as both
                    // caption and stored value.
                    foreach (PaperlessCustomFieldDefinition def in l_paperlessClient.CustomFields.Results)
                        l_dt.Rows.Add(
                            def.Id,
                            def.Name,
                            def.Name,
                            def.DataType,
                            false);
                    gcolDest.ColumnEdit = leMaskFields;
                }
                else
                {
                    SharePointRepository l_sharePointRepository = getSharePointRepository();
                    if (l_sharePointRepository != null)
                    {
                        // SharePoint rows are numbered 0, 1, 2 and so on in field order. The Title
                        // is shown and the InternalName is stored.
                        int c = 0;
                        foreach (var fi in SharePointConnectionHelper.GetFields(l_sharePointRepository, m_maskName))
                            l_dt.Rows.Add(
                                c++,
                                fi.Title,
                                fi.InternalName,
                                fi.Type,
                                false);
                        gcolDest.ColumnEdit = leMaskFields;
                    }
                    else
                    {
                        // Without a wrapper, the method returns with the table already cleared and
                        // the column editor left as it was.
                        ELOIXWrapper l_ixWrapper = getIxWrapper();
                        if (l_ixWrapper == null)
                            return;

                        ELODocMask l_ixMask = l_ixWrapper.ReadMask(m_maskName);
                        foreach (var item in l_ixMask.Lines)
                        {
                            DataRow l_dr = l_dt.NewRow();
                            l_dr["Index"] = item.Index;
                            l_dr["Caption"] = item.Caption;
                            l_dr["Name"] = item.Name;
                            l_dr["Type"] = item.Type.ToString();
                            l_dr["IsAspect"] = false;

                            l_dt.Rows.Add(l_dr);
                        }

                        // The mask is checked out a second time through the raw index server API,
                        // without a lock, to read its aspect associations. Each association key
                        // becomes the prefix of its aspect's field names.
                        DocMask l_docMask = l_ixWrapper.IndexServer.checkoutDocMask(
                            m_maskName,
                            DocMaskC.mbAll,
                            LockC.NO);
                        if (l_docMask.aspectAssocs != null)
                        {
                            // An aspect referenced by several associations is checked out only
                            // once.
                            Dictionary<int, Aspect> l_aspectsCache = new Dictionary<int, Aspect>();

                            // Aspect rows are numbered upward from 32000 in the order they are
                            // added. For example, two associations whose aspects have 3 lines each
                            // produce 32000 to 32005, with names such as "assocKey.lineKey".
                            int l_id = 32000;
                            foreach (var item in l_docMask.aspectAssocs)
                            {
                                Aspect l_aspect = null;
                                if (!l_aspectsCache.ContainsKey(item.Value.aspectId))
                                {
                                    // Get aspect definition by id
                                    l_aspect = l_ixWrapper.IndexServer.checkoutAspect(
                                        item.Value.aspectId.ToString(),
                                        AspectC.mbAll,
                                        LockC.NO);
                                    l_aspectsCache[item.Value.aspectId] = l_aspect;
                                }
                                else
                                {
                                    l_aspect = l_aspectsCache[item.Value.aspectId];
                                }

                                // Add aspect lines
                                foreach (var line in l_aspect.lines)
                                {
                                    DataRow l_dr = l_dt.NewRow();
                                    string l_fieldName = item.Key + "." + line.Value.key;
                                    l_dr["Index"] = l_id++;
                                    l_dr["Caption"] = l_fieldName;
                                    l_dr["Name"] = l_fieldName;
                                    l_dr["Type"] = line.Value.type;
                                    l_dr["IsAspect"] = true;
                                    l_dt.Rows.Add(l_dr);
                                }

                            }
                        }

                        // Two fixed entries are appended after the mask and aspect rows. Only four
                        // values are passed, so IsAspect takes the column default.
                        l_dt.Rows.Add(51, "File name", "ELO_FNAME", LineType.ltSearchfield);
                        l_dt.Rows.Add(53, "Main scale", "MAINSCALE", LineType.ltSearchfield);

                        gcolDest.ColumnEdit = leMaskFields;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Only an ellipsis-kind button opens the expression editor. It starts with the text of the
        /// active cell, and the edited text is written back only on OK.
        /// </summary>
        private void txtSourceFieldEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                using (Belveza.Ftp4Elo.Configuration.UI.Forms.FormExpressionEditor l_frm = new Belveza.Ftp4Elo.Configuration.UI.Forms.FormExpressionEditor(Belveza.Parsers.Expressions.UI.FormExpressionEditor.ExpressionEditorViewMode.Standard, false))
                {
                    l_frm.ExpressionText = gvMetaMappings.ActiveEditor.Text;
                    if (l_frm.ShowDialog() == DialogResult.OK)
                    {
                        gvMetaMappings.ActiveEditor.Text = l_frm.ExpressionText;
                    }
                }
            }
        }

        /// <summary>
        /// Negative row handles and columns other than Source are skipped. A Source cell is drawn
        /// red when ExpressionParser.CheckExpression rejects its expression, and black otherwise.
        /// </summary>
        private void gvMetaMappings_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            int l_rowHandle = e.RowHandle;
            if (l_rowHandle < 0)
                return;
            if (e.Column.Name != nameof(gcolSource))
                return;

            MetaMapping l_mapping = (MetaMapping)gvMetaMappings.GetRow(l_rowHandle);
            if (l_mapping == null)
                return;

            if (!ExpressionParser.CheckExpression(l_mapping.Source))
                e.Appearance.ForeColor = Color.Red;
            else
                e.Appearance.ForeColor = Color.Black;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Does nothing unless a MetaMappingCollection is bound. It asks for a repository,
        /// prefilled with "4X"; on confirmation it inserts SAP mappings into the collection's
        /// parent rule and refreshes the grid so the new rows appear.
        /// </summary>
        private void BtnSAP_ItemClick(object sender, ItemClickEventArgs e)
        {
            MetaMappingCollection col = DataSource as MetaMappingCollection;
            if (col != null)
            {
                string l_repository = "4X";
                if (DialogTools.PromptInput("Enter repository", ref l_repository))
                {
                    col.ParentRule.InsertSAPMetaMappings(null, l_repository, null, "0046");
                    this.gcMetaMappings.RefreshDataSource();
                }
            }
        }

        #region Component Designer generated code

        private GridControl gcMetaMappings;
        private GridView gvMetaMappings;
        private GridColumn gcolDest;
        private GridColumn gcolSource;
        private RepositoryItemLookUpEdit leMaskFields;
        /// <summary>
        /// Shared by the Source and Condition columns, so both use the same picker popup and
        /// expression button.
        /// </summary>
        private RepositoryItemPopupContainerEdit txtSourceFieldEdit;
        private GridColumn gcolCondition;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// NewItemRowPosition.Bottom lets users add mappings in the grid. gcolDest gets no
        /// ColumnEdit here; refreshMaskFields assigns one.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcMetaMappings = new GridControl();
            this.gvMetaMappings = new GridView();
            this.gcolDest = new GridColumn();
            this.gcolSource = new GridColumn();
            this.txtSourceFieldEdit = new RepositoryItemPopupContainerEdit();
            this.gcolCondition = new GridColumn();
            this.leMaskFields = new RepositoryItemLookUpEdit();
            ((ISupportInitialize)(this.gcMetaMappings)).BeginInit();
            ((ISupportInitialize)(this.gvMetaMappings)).BeginInit();
            ((ISupportInitialize)(this.txtSourceFieldEdit)).BeginInit();
            ((ISupportInitialize)(this.leMaskFields)).BeginInit();
            this.SuspendLayout();
            // 
            // gcMetaMappings
            // 
            this.gcMetaMappings.Cursor = Cursors.Default;
            this.gcMetaMappings.Dock = DockStyle.Fill;
            this.gcMetaMappings.EmbeddedNavigator.Margin = new Padding(3, 4, 3, 4);
            this.gcMetaMappings.Location = new Point(0, 0);
            this.gcMetaMappings.MainView = this.gvMetaMappings;
            this.gcMetaMappings.Margin = new Padding(3, 4, 3, 4);
            this.gcMetaMappings.Name = "gcMetaMappings";
            this.gcMetaMappings.RepositoryItems.AddRange(new RepositoryItem[] {
            this.leMaskFields,
            this.txtSourceFieldEdit});
            this.gcMetaMappings.Size = new Size(600, 338);
            this.gcMetaMappings.TabIndex = 7;
            this.gcMetaMappings.ViewCollection.AddRange(new BaseView[] {
            this.gvMetaMappings});
            // 
            // gvMetaMappings
            // 
            this.gvMetaMappings.Columns.AddRange(new GridColumn[] {
            this.gcolDest,
            this.gcolSource,
            this.gcolCondition});
            this.gvMetaMappings.GridControl = this.gcMetaMappings;
            this.gvMetaMappings.Name = "gvMetaMappings";
            this.gvMetaMappings.OptionsDetail.EnableMasterViewMode = false;
            this.gvMetaMappings.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvMetaMappings.OptionsSelection.MultiSelect = true;
            this.gvMetaMappings.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            this.gvMetaMappings.OptionsView.ShowGroupPanel = false;
            this.gvMetaMappings.CustomDrawCell += new RowCellCustomDrawEventHandler(this.gvMetaMappings_CustomDrawCell);
            // 
            // gcolDest
            // 
            this.gcolDest.Caption = "Destination";
            this.gcolDest.FieldName = "Destination";
            this.gcolDest.Name = "gcolDest";
            this.gcolDest.Visible = true;
            this.gcolDest.VisibleIndex = 0;
            this.gcolDest.Width = 120;
            // 
            // gcolSource
            // 
            this.gcolSource.Caption = "Source";
            this.gcolSource.ColumnEdit = this.txtSourceFieldEdit;
            this.gcolSource.FieldName = "Source";
            this.gcolSource.Name = "gcolSource";
            this.gcolSource.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this.gcolSource.Visible = true;
            this.gcolSource.VisibleIndex = 1;
            this.gcolSource.Width = 245;
            // 
            // txtSourceFieldEdit
            // 
            this.txtSourceFieldEdit.AutoHeight = false;
            this.txtSourceFieldEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Search),
            new EditorButton()});
            this.txtSourceFieldEdit.Name = "txtSourceFieldEdit";
            this.txtSourceFieldEdit.PopupFormMinSize = new Size(400, 200);
            this.txtSourceFieldEdit.TextEditStyle = TextEditStyles.Standard;
            this.txtSourceFieldEdit.ButtonClick += new ButtonPressedEventHandler(this.txtSourceFieldEdit_ButtonClick);
            // 
            // gcolCondition
            // 
            this.gcolCondition.Caption = "Condition";
            this.gcolCondition.ColumnEdit = this.txtSourceFieldEdit;
            this.gcolCondition.FieldName = "Condition";
            this.gcolCondition.Name = "gcolCondition";
            this.gcolCondition.Visible = true;
            this.gcolCondition.VisibleIndex = 2;
            this.gcolCondition.Width = 131;
            // 
            // leMaskFields
            // 
            this.leMaskFields.AutoHeight = false;
            this.leMaskFields.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.leMaskFields.Columns.AddRange(new LookUpColumnInfo[] {
            new LookUpColumnInfo("Index", "#"),
            new LookUpColumnInfo("Caption", 60, "Caption"),
            new LookUpColumnInfo("Name", 40, "Name"),
            new LookUpColumnInfo("Type", "Type")});
            this.leMaskFields.Name = "leMaskFields";
            this.leMaskFields.PopupFormMinSize = new Size(550, 0);
            // 
            // MetaMappingListControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gcMetaMappings);
            this.Margin = new Padding(3, 5, 3, 5);
            this.Name = "MetaMappingListControl";
            this.Size = new Size(600, 338);
            this.Controls.SetChildIndex(this.gcMetaMappings, 0);
            ((ISupportInitialize)(this.gcMetaMappings)).EndInit();
            ((ISupportInitialize)(this.gvMetaMappings)).EndInit();
            ((ISupportInitialize)(this.txtSourceFieldEdit)).EndInit();
            ((ISupportInitialize)(this.leMaskFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
