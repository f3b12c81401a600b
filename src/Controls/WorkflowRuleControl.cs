/*
 * Edits the workflow actions of an import rule in a two-level DevExpress grid: each master row is
 * a WorkflowAction and its "Changes" detail rows hold node id, user and fail-user. Setting
 * DataSource binds the rule's WorkflowActions list to the grid, and clearing it unbinds the grid.
 * Template names and workflow nodes come on demand from the index server through the wrapper
 * stored under "IXWrapperImportRule" in the dashboard's ExtendedProperties. Node lists are cached
 * per template name. The Method column is unbound and is translated to and from
 * WorkflowActionMethod. Text cells can also be edited in an expression editor dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belveza.Ftp4Elo.Configuration.UI.Forms;
using Belveza.Parsers.Expressions.UI;
using Belveza.Runtime.Wrappers.ELOIndexServerBS;
using Belveza.Runtime.Wrappers.ELOIndexServerBS.Configuration;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Control for editing a rule
    /// </summary>
    /// <remarks>
    /// Date: 25.10.2021
    /// </remarks>
    public class WorkflowRuleControl : ListControl, Belveza.Forms.Attributes.IDataSourceControl, IBackgroundTaskControl
    {
        #region Public delegates and events
        #endregion

        #region Public constructors and destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public WorkflowRuleControl()
        {
            InitializeComponent();
            this.Caption = "Edit workflow actions";
            this.Description = "Workflow actions";

            // Lookup source for the Method column: the int "Value" is what the unbound gcolMethod
            // cell stores, and "Caption" is what the user sees. For example, picking
            // "CompileWorkflow" yields (int)WorkflowActionMethod.Compile.
            DataTable tbl = new DataTable();
            tbl.Columns.Add("Caption", typeof(string));
            tbl.Columns.Add("Value", typeof(int));

            tbl.Rows.Add("StartWorkflow", (int)WorkflowActionMethod.Start);
            tbl.Rows.Add("CompileWorkflow", (int)WorkflowActionMethod.Compile);
            leMethods.DataSource = tbl;
            // ValueMember must be the int column so that the lookup value matches the Integer
            // UnboundType of gcolMethod and the cast in gvWorkflowActions_CustomUnboundColumnData.
            leMethods.ValueMember = "Value";
            leMethods.DisplayMember = "Caption";

            this.HookGridControl(gcWorkflowActions, null, null);
            this.DisableEdit();
            this.DisableNew();
        }

        #endregion

        #region Public events
        #endregion

        /// <summary>
        /// The current import rule
        /// </summary>
        /// <remarks>
        /// Date: 17.01.2024
        /// </remarks>
        private ImportRule m_importRule = null;

        private string m_maskName = string.Empty;
        
        #region Public properties
        
        public event BackgroundTaskHandler BackgroundTaskStarted;
        public event EventHandler BackgroundTaskFinished;
        /// <summary>
        /// Property DataSource
        /// </summary>
        /// <remarks>
        /// Date: 25.10.2021
        /// </remarks>
        public object DataSource
        {
            set
            {
                // Any non-null value that is not an ImportRule makes this cast throw
                // InvalidCastException.
                m_importRule = (ImportRule)value;
                // The grid edits the rule's own WorkflowActions collection, so grid edits land
                // directly in the rule. Null unbinds the grid.
                if (m_importRule != null)
                    gcWorkflowActions.DataSource = m_importRule.WorkflowActions;
                else
                    gcWorkflowActions.DataSource = null;
            }
            get
            {
                return m_importRule; 
            }
        }

        #endregion

        #region Public methods and event handlers

        /// <summary>
        /// Gets the ELOIX connection stored for the import rules
        /// </summary>
        /// <returns>ELOIXWrapper object</returns>
        /// <remarks>
        /// Date: 17.01.2024
        /// </remarks>
        private ELOIXWrapper getIxWrapper()
        {
            ELOIXWrapper wrapper = null;

            // Returns null when the dashboard holds no wrapper under this key. Every caller treats
            // null as "no connection" and leaves its list empty.
            if( Ftp4EloConfigDashboard.GetInstance().ExtendedProperties.ContainsKey("IXWrapperImportRule"))
            {
                wrapper = (ELOIXWrapper)Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXWrapperImportRule"];
            }

            return wrapper;
        }

        private ELOIXWrapper m_ixWrapper = null;
        private bool m_ixQueried = false;

        private ELOIXWrapper getIxWrapperFromConfig()
        {
            ELOIXWrapper wrapper = m_ixWrapper;

            if (!m_ixQueried && wrapper == null)
            {
                if (BackgroundTaskStarted != null)
                    BackgroundTaskStarted(this, "Establishing ELOIX connection...");

                ELOIXConfig ixConfig = (ELOIXConfig)Ftp4EloConfigDashboard.GetInstance().ExtendedProperties["IXConfig"];
                wrapper = IXConnectionManager.GetByIXConfig(ixConfig);
                m_ixWrapper = wrapper;
                m_ixQueried = true;

                if (BackgroundTaskFinished != null)
                    BackgroundTaskFinished(this, new EventArgs());
            }

            return wrapper;
        }

        /// <summary>
        /// Event handler for getting unbound column data
        /// </summary>
        /// <param name="sender">GridView which raises the event</param>
        /// <param name="e">Event args</param>
        /// <remarks>
        /// Date: 25.10.2021
        /// </remarks>
        private void gvWorkflowActions_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // Handle the method column
            if (e.Column.FieldName == "gcolMethod")
            {
                // Only the unbound "gcolMethod" column reaches here; e.Row is the WorkflowAction
                // of the master row being read or written.
                WorkflowAction action = (WorkflowAction)e.Row;
                if (e.IsGetData)
                {
                    // The enum is exposed as int because the column's UnboundType is Integer and
                    // leMethods keys on the int "Value" column.
                    e.Value = (int)action.Method;
                }
                else
                {
                    if (e.IsSetData)
                    {
                        action.Method = (WorkflowActionMethod)e.Value;
                    }
                }
            }
        }

        // Internal Dictionary for Workflow nodes
        private Dictionary<string, BindingList<WFNodeWrapper>> m_nodeDictionary = 
            new Dictionary<string, BindingList<WFNodeWrapper>>();


        private void cmbWorkflowTemplates_BeforeShowMenu(object sender, DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs e)
        {
        }

        private void cmbWorkflowTemplates_QueryPopUp(object sender, CancelEventArgs e)
        {
            // The template list is loaded only once, on the first popup that finds it empty.
            // cmbWorkflowTemplates serves both the WF-Template and Err-WF-Template columns, so one
            // load fills both. If the server returned no workflows, the list stays empty and the
            // next popup queries again.
            if (cmbWorkflowTemplates.Items.Count > 0)
                return;

            ELOIXWrapper wrapper = getIxWrapper();
            if (wrapper != null)
            {
                EloixClient.IndexServer.FindWorkflowInfo selector = new EloixClient.IndexServer.FindWorkflowInfo();
                selector.type = EloixClient.IndexServer.WFTypeC.TEMPLATE;
                EloixClient.IndexServer.WFDiagramZ flags = new EloixClient.IndexServer.WFDiagramZ();
                flags.bset |= 2L;

                List<String> allTemplates = new List<string>();

                // A single request that returns at most 1000 templates. No follow-up page is
                // fetched, so any further templates never appear in the list.
                EloixClient.IndexServer.FindResult result = wrapper.IndexServer.findFirstWorkflows(
                    selector,
                    1000, flags);

                if (result.workflows != null)
                {
                    foreach (EloixClient.IndexServer.FindWorkflowZ template in result.workflows)
                    {
                        allTemplates.Add(template.name);
                    }

                    // Names are sorted with the default string comparer before being shown.
                    allTemplates.Sort();

                    cmbWorkflowTemplates.Items.AddRange(allTemplates.ToArray());
                }
                // Releases the server-side search that findFirstWorkflows opened. It runs whether
                // or not workflows were returned.
                wrapper.IndexServer.findClose(result.searchId);
            }
        }

        private void txtSourceFieldEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // The expression editor is shared by the User, WF-Name and Condition columns.
            // Whichever cell's button was pressed is the sender, and its text is loaded into the
            // dialog. The using block disposes the dialog after it closes.
            using (Belveza.Ftp4Elo.Configuration.UI.Forms.FormExpressionEditor form = new Belveza.Ftp4Elo.Configuration.UI.Forms.FormExpressionEditor(Belveza.Parsers.Expressions.UI.FormExpressionEditor.ExpressionEditorViewMode.Source, false))
            {
                DevExpress.XtraEditors.BaseEdit editor = (DevExpress.XtraEditors.BaseEdit)sender;
                form.ExpressionText = editor.Text;
                // Only OK writes the edited expression back; cancelling leaves the cell text
                // unchanged.
                if( form.ShowDialog() == DialogResult.OK)
                {
                    editor.Text = form.ExpressionText;
                }
            }
        }

        private void gvChanges_ShownEditor(object sender, EventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Only the NodeId column of a detail row gets its combo filled; other columns in
            // gvChanges are left alone.
            if(view.FocusedColumn.FieldName == "NodeId" )
            {
                DevExpress.XtraEditors.ComboBoxEdit cmb = (DevExpress.XtraEditors.ComboBoxEdit)view.ActiveEditor;

                // The detail view's ParentView is the master view. Its focused row is the
                // WorkflowAction that owns the detail row being edited, and that action supplies
                // the template name.
                DevExpress.XtraGrid.Views.Grid.GridView view2 = (DevExpress.XtraGrid.Views.Grid.GridView)view.ParentView;

                object objWorkflowAction = view2.GetFocusedRow();
                if( objWorkflowAction is WorkflowAction)
                {
                    WorkflowAction action = (WorkflowAction)objWorkflowAction;
                    ELOIXWrapper wrapper = getIxWrapper();
                    if (wrapper != null && !string.IsNullOrEmpty(action.TemplateName))
                    {
                        // The editor's Tag records which template last filled it. Refilling is
                        // skipped when the template is the same and items already exist; switching
                        // to another template clears the items and reloads them.
                        if( (cmb.Tag is String && ((String)cmb.Tag).Equals(action.TemplateName) && cmb.Properties.Items.Count > 0) )
                            return;

                        cmb.Properties.Items.Clear();
                        cmb.Tag = action.TemplateName;
                        var nodes = getNodeList(action.TemplateName);
                        // The items are WFNodeWrapper objects, so the combo shows each one through
                        // its ToString override.
                        cmb.Properties.Items.AddRange(nodes.ToArray());
                    }
                }
            }
        }

        private void gvChanges_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
        }

        private void cmbWorkflowNodes_QueryPopUp(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Wraps an index-server workflow node for the node combo. As IConvertible, ToInt32,
        /// ToInt64, ToUInt16 and ToUInt32 return the node id, and every other conversion throws
        /// InvalidCastException.
        /// </summary>
        public class WFNodeWrapper : IConvertible
        {
            private EloixClient.IndexServer.WFNode m_node = null;

            public WFNodeWrapper(EloixClient.IndexServer.WFNode node)
            {
                m_node = node;
            }

            /// <summary>
            /// Lower-case id and name match the "id" and "name" members named in the leNodeIds
            /// lookup columns.
            /// </summary>
            public int id { get { return m_node.id; } }
            public string name { get { return m_node.name; } }

            public TypeCode GetTypeCode()
            {
                throw new InvalidCastException();
            }

            public bool ToBoolean(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public byte ToByte(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public char ToChar(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public DateTime ToDateTime(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public decimal ToDecimal(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public double ToDouble(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public short ToInt16(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public int ToInt32(IFormatProvider provider)
            {
                return m_node.id;
            }

            public long ToInt64(IFormatProvider provider)
            {
                return (long)m_node.id;
            }

            public sbyte ToSByte(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public float ToSingle(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public string ToString(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }
            /// <summary>
            /// Shown text for a node, e.g. a node named "Review" with id 5 appears as "Review (5)".
            /// The id disambiguates nodes that share a name.
            /// </summary>
            public override string ToString()
            {
                return m_node.name + " (" + m_node.id.ToString() + ")";
            }

            public object ToType(Type conversionType, IFormatProvider provider)
            {
                throw new InvalidCastException();
            }

            public ushort ToUInt16(IFormatProvider provider)
            {
                // Narrowing cast of the int id; within the unchecked default context, ids outside
                // 0..65535 wrap rather than throw.
                return (ushort)m_node.id;
            }

            public uint ToUInt32(IFormatProvider provider)
            {
                return (uint)m_node.id;
            }

            public ulong ToUInt64(IFormatProvider provider)
            {
                throw new InvalidCastException();
            }
        }

        /// <summary>
        /// Returns the nodes of a workflow template and caches them in m_nodeDictionary by template
        /// name. Later calls for the same name return the same BindingList instance. It returns an
        /// empty, uncached list when there is no wrapper or the name is empty. An empty, uncached
        /// list also results when the checkout throws or yields no diagram, so the next call tries
        /// the server again.
        /// </summary>
        private BindingList<WFNodeWrapper> getNodeList(string templateName)
        {
            BindingList<WFNodeWrapper> result = new BindingList<WFNodeWrapper>();

            ELOIXWrapper wrapper = getIxWrapper();
            if (wrapper != null && !string.IsNullOrEmpty(templateName))
            {
                if (m_nodeDictionary.ContainsKey(templateName))
                {
                    result = m_nodeDictionary[templateName];
                }
                else
                {
                    try
                    {
                        // Checks the template out with LockC.NO, so reading the node list places
                        // no lock on the template.
                        EloixClient.IndexServer.WFDiagram diagram = wrapper.IndexServer.checkoutWorkFlow(templateName,
                            EloixClient.IndexServer.WFTypeC.TEMPLATE,
                            EloixClient.IndexServer.WFDiagramC.mbAll,
                            EloixClient.IndexServer.LockC.NO);
                        if( diagram != null)
                        {
                            foreach(var node in diagram.nodes)
                            {
                                // There should only be user nodes with userlists...
                                if(node.type == 2)
                                {
                                    result.Add(new WFNodeWrapper(node));
                                }
                            }
                            // Caching happens only after a successful checkout. A template that
                            // contains no matching nodes is cached as an empty list and is not
                            // queried again.
                            m_nodeDictionary.Add(templateName, result);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }

            return result;
        }
        #endregion

        #region Protected methods
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gvChanges = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolNodeId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbWorkflowNodes = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcolUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtSourceFieldEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcolFailUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkflowActions = new DevExpress.XtraGrid.GridControl();
            this.gvWorkflowActions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolWFInstanceName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolWFTemplate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbWorkflowTemplates = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gcolCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolMethod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leMethods = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcolRightMask = new DevExpress.XtraGrid.Columns.GridColumn();
            this.leNodeIds = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.gcolErrWorkflowName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolErrWorkflowTemplateName = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gvChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWorkflowNodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcWorkflowActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvWorkflowActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWorkflowTemplates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leMethods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leNodeIds)).BeginInit();
            this.SuspendLayout();
            // 
            // gvChanges
            // 
            this.gvChanges.ChildGridLevelName = "Changes";
            this.gvChanges.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolNodeId,
            this.gcolUser,
            this.gcolFailUser});
            this.gvChanges.GridControl = this.gcWorkflowActions;
            this.gvChanges.Name = "gvChanges";
            this.gvChanges.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvChanges.OptionsView.ShowGroupPanel = false;
            this.gvChanges.ShownEditor += new System.EventHandler(this.gvChanges_ShownEditor);
            this.gvChanges.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gvChanges_CustomColumnDisplayText);
            // 
            // gcolNodeId
            // 
            this.gcolNodeId.Caption = "Node-Id";
            this.gcolNodeId.ColumnEdit = this.cmbWorkflowNodes;
            this.gcolNodeId.FieldName = "NodeId";
            this.gcolNodeId.Name = "gcolNodeId";
            this.gcolNodeId.Visible = true;
            this.gcolNodeId.VisibleIndex = 0;
            // 
            // cmbWorkflowNodes
            // 
            this.cmbWorkflowNodes.AutoHeight = false;
            this.cmbWorkflowNodes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbWorkflowNodes.Name = "cmbWorkflowNodes";
            this.cmbWorkflowNodes.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cmbWorkflowNodes_QueryPopUp);
            // 
            // gcolUser
            // 
            this.gcolUser.Caption = "User";
            this.gcolUser.ColumnEdit = this.txtSourceFieldEdit;
            this.gcolUser.FieldName = "User";
            this.gcolUser.Name = "gcolUser";
            this.gcolUser.Visible = true;
            this.gcolUser.VisibleIndex = 1;
            // 
            // txtSourceFieldEdit
            // 
            this.txtSourceFieldEdit.AutoHeight = false;
            this.txtSourceFieldEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtSourceFieldEdit.Name = "txtSourceFieldEdit";
            this.txtSourceFieldEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtSourceFieldEdit_ButtonPressed);
            // 
            // gcolFailUser
            // 
            this.gcolFailUser.Caption = "Fail-User";
            this.gcolFailUser.FieldName = "FailUser";
            this.gcolFailUser.Name = "gcolFailUser";
            this.gcolFailUser.Visible = true;
            this.gcolFailUser.VisibleIndex = 2;
            // 
            // gcWorkflowActions
            // 
            this.gcWorkflowActions.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gcWorkflowActions.EmbeddedNavigator
            // 
            this.gcWorkflowActions.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            gridLevelNode1.LevelTemplate = this.gvChanges;
            gridLevelNode1.RelationName = "Changes";
            this.gcWorkflowActions.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcWorkflowActions.Location = new System.Drawing.Point(0, 0);
            this.gcWorkflowActions.MainView = this.gvWorkflowActions;
            this.gcWorkflowActions.Name = "gcWorkflowActions";
            this.gcWorkflowActions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.txtSourceFieldEdit,
            this.leMethods,
            this.cmbWorkflowTemplates,
            this.leNodeIds,
            this.cmbWorkflowNodes});
            this.gcWorkflowActions.ShowOnlyPredefinedDetails = true;
            this.gcWorkflowActions.Size = new System.Drawing.Size(846, 382);
            this.gcWorkflowActions.TabIndex = 8;
            this.gcWorkflowActions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvWorkflowActions,
            this.gvChanges});
            // 
            // gvWorkflowActions
            // 
            this.gvWorkflowActions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolWFInstanceName,
            this.gcolWFTemplate,
            this.gcolCondition,
            this.gcolErrWorkflowName,
            this.gcolErrWorkflowTemplateName,
            this.gcolMethod,
            this.gcolRightMask});
            this.gvWorkflowActions.GridControl = this.gcWorkflowActions;
            this.gvWorkflowActions.Name = "gvWorkflowActions";
            this.gvWorkflowActions.OptionsDetail.AllowExpandEmptyDetails = true;
            this.gvWorkflowActions.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvWorkflowActions.OptionsSelection.MultiSelect = true;
            this.gvWorkflowActions.OptionsView.ColumnAutoWidth = false;
            this.gvWorkflowActions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvWorkflowActions.OptionsView.ShowGroupPanel = false;
            this.gvWorkflowActions.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gvWorkflowActions_CustomUnboundColumnData);
            // 
            // gcolWFInstanceName
            // 
            this.gcolWFInstanceName.Caption = "WF-Name";
            this.gcolWFInstanceName.ColumnEdit = this.txtSourceFieldEdit;
            this.gcolWFInstanceName.FieldName = "InstanceName";
            this.gcolWFInstanceName.Name = "gcolWFInstanceName";
            this.gcolWFInstanceName.Visible = true;
            this.gcolWFInstanceName.VisibleIndex = 1;
            this.gcolWFInstanceName.Width = 211;
            // 
            // gcolWFTemplate
            // 
            this.gcolWFTemplate.Caption = "WF-Template";
            this.gcolWFTemplate.ColumnEdit = this.cmbWorkflowTemplates;
            this.gcolWFTemplate.FieldName = "TemplateName";
            this.gcolWFTemplate.Name = "gcolWFTemplate";
            this.gcolWFTemplate.Visible = true;
            this.gcolWFTemplate.VisibleIndex = 0;
            this.gcolWFTemplate.Width = 134;
            // 
            // cmbWorkflowTemplates
            // 
            this.cmbWorkflowTemplates.AutoHeight = false;
            this.cmbWorkflowTemplates.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbWorkflowTemplates.Name = "cmbWorkflowTemplates";
            this.cmbWorkflowTemplates.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cmbWorkflowTemplates_QueryPopUp);
            this.cmbWorkflowTemplates.BeforeShowMenu += new DevExpress.XtraEditors.Controls.BeforeShowMenuEventHandler(this.cmbWorkflowTemplates_BeforeShowMenu);
            // 
            // gcolCondition
            // 
            this.gcolCondition.Caption = "Condition";
            this.gcolCondition.ColumnEdit = this.txtSourceFieldEdit;
            this.gcolCondition.FieldName = "Condition";
            this.gcolCondition.Name = "gcolCondition";
            this.gcolCondition.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gcolCondition.Visible = true;
            this.gcolCondition.VisibleIndex = 3;
            this.gcolCondition.Width = 163;
            // 
            // gcolMethod
            // 
            this.gcolMethod.Caption = "Method";
            this.gcolMethod.ColumnEdit = this.leMethods;
            this.gcolMethod.FieldName = "gcolMethod";
            this.gcolMethod.Name = "gcolMethod";
            this.gcolMethod.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.gcolMethod.Visible = true;
            this.gcolMethod.VisibleIndex = 2;
            this.gcolMethod.Width = 85;
            // 
            // leMethods
            // 
            this.leMethods.AutoHeight = false;
            this.leMethods.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leMethods.Name = "leMethods";
            // 
            // gcolRightMask
            // 
            this.gcolRightMask.Caption = "ACL";
            this.gcolRightMask.FieldName = "RightMask";
            this.gcolRightMask.Name = "gcolRightMask";
            this.gcolRightMask.Visible = true;
            this.gcolRightMask.VisibleIndex = 6;
            this.gcolRightMask.Width = 90;
            // 
            // leNodeIds
            // 
            this.leNodeIds.AutoHeight = false;
            this.leNodeIds.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leNodeIds.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("id", "Id"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("name", "Name")});
            this.leNodeIds.DisplayMember = "name";
            this.leNodeIds.Name = "leNodeIds";
            this.leNodeIds.ValueMember = "id";
            // 
            // gcolErrWorkflowName
            // 
            this.gcolErrWorkflowName.Caption = "Err-WF-Name";
            this.gcolErrWorkflowName.FieldName = "ErrWorkflowName";
            this.gcolErrWorkflowName.Name = "gcolErrWorkflowName";
            this.gcolErrWorkflowName.Visible = true;
            this.gcolErrWorkflowName.VisibleIndex = 5;
            this.gcolErrWorkflowName.Width = 115;
            // 
            // gcolErrWorkflowTemplateName
            // 
            this.gcolErrWorkflowTemplateName.Caption = "Err-WF-Template";
            this.gcolErrWorkflowTemplateName.ColumnEdit = this.cmbWorkflowTemplates;
            this.gcolErrWorkflowTemplateName.FieldName = "ErrWorkflowTemplateName";
            this.gcolErrWorkflowTemplateName.Name = "gcolErrWorkflowTemplateName";
            this.gcolErrWorkflowTemplateName.Visible = true;
            this.gcolErrWorkflowTemplateName.VisibleIndex = 4;
            this.gcolErrWorkflowTemplateName.Width = 104;
            // 
            // WorkflowRuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcWorkflowActions);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "WorkflowRuleControl";
            this.Size = new System.Drawing.Size(846, 382);
            this.Controls.SetChildIndex(this.gcWorkflowActions, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gvChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWorkflowNodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSourceFieldEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcWorkflowActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvWorkflowActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWorkflowTemplates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leMethods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leNodeIds)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
        private DevExpress.XtraGrid.GridControl gcWorkflowActions;
        private DevExpress.XtraGrid.Views.Grid.GridView gvWorkflowActions;
        private DevExpress.XtraGrid.Columns.GridColumn gcolWFInstanceName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolWFTemplate;
        private DevExpress.XtraGrid.Columns.GridColumn gcolCondition;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit txtSourceFieldEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gcolMethod;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leMethods;
        /// <summary>
        /// Shared by the WF-Template and Err-WF-Template columns, so both offer the same template
        /// list loaded in cmbWorkflowTemplates_QueryPopUp.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbWorkflowTemplates;
        private DevExpress.XtraGrid.Columns.GridColumn gcolRightMask;
        private DevExpress.XtraGrid.Views.Grid.GridView gvChanges;
        private DevExpress.XtraGrid.Columns.GridColumn gcolNodeId;
        private DevExpress.XtraGrid.Columns.GridColumn gcolUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit leNodeIds;
        /// <summary>
        /// Editor for the NodeId detail column; its items are replaced per template in
        /// gvChanges_ShownEditor.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbWorkflowNodes;
        private DevExpress.XtraGrid.Columns.GridColumn gcolFailUser;
        private DevExpress.XtraGrid.Columns.GridColumn gcolErrWorkflowName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolErrWorkflowTemplateName;
    }
}
