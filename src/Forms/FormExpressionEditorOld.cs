/*
 * Dialog for writing an expression string: a tree on the left lists parser functions and groups of
 * named items, and a memo editor on the right holds the text. The constructor fills the tree from
 * a fresh ExpressionParser and from the static ExpressionGroups, so that collection must be set
 * before the form is built. After the form starts, a one-shot timer tick rebuilds a "Meta-Keys"
 * group from the static ImportRule. If the rule enables a data service and ImportAction is set,
 * the tick also queries the service into a "DataService" group. Groups added by the tick stay in
 * the static collection and so are seen by later instances. Double-click inserts a node's text at
 * the caret, Test evaluates the editor text against the items' sample values, and Save and Close
 * set DialogResult and hide the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Data.Common;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using Belveza.Parsers.Expressions;

namespace Belveza.Ftp4Elo.Configuration.UI.Forms
{
	/// <summary>
	/// Expression editor form; its static properties are shared by every instance, so whatever one
	/// dialog adds to them remains for the next.
	/// </summary>
	public class FormExpressionEditorOld : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Read once by the constructor to build the tree; the query tick may add or refill the
		/// "Meta-Keys" and "DataService" groups in it.
		/// </summary>
		public static ExpressionGroupCollection ExpressionGroups
		{
			get { return m_expressionGroups; }
			set { m_expressionGroups = value; }
		}
		private static ExpressionGroupCollection m_expressionGroups = new ExpressionGroupCollection();

        /// <summary>
        /// Source of business objects and simulation values for the "Meta-Keys" group; when null,
        /// the query tick does nothing.
        /// </summary>
        public static ImportRule ImportRule
        {
            get { return m_importRule; }
            set { m_importRule = value; } 
        }
        private static ImportRule m_importRule = null;

        /// <summary>
        /// Passed to DataServiceClient; when null, the data service is never queried even if the
        /// rule enables it.
        /// </summary>
        public static Action ImportAction
        {
            get { return m_importAction; }
            set { m_importAction = value; }
        }
        private static Action m_importAction = null;
        
        private TreeView tvExpressions;
		private Splitter splitter1;
		private DevExpress.XtraEditors.MemoEdit txtEditor;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar bar2;
		private DevExpress.XtraBars.Bar bar3;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem miSave;
		private DevExpress.XtraBars.BarButtonItem miClose;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// One-shot 20 ms timer that moves focus to the editor after the form has been shown.
		/// </summary>
		private System.Windows.Forms.Timer tmrFocus;
        /// <summary>
        /// One-shot timer with the default interval, so the meta-key and data service work runs
        /// from the message loop after construction rather than inside the constructor.
        /// </summary>
        private System.Windows.Forms.Timer tmrQueryDataService;
        private DevExpress.XtraBars.BarStaticItem lblValue;
        private BarStaticItem lblProblem;
        private BarButtonItem miTestExpression;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first, because fillTreeView adds nodes to tvExpressions,
		/// which it creates.
		/// </summary>
		public FormExpressionEditorOld()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			fillTreeView();
		}

		public string ExpressionText 
		{
			get { return txtEditor.Text; }
			set { txtEditor.Text = value; }
		}

		/// <summary>
		/// Creates the root node that addExpressionGroup later reads as Nodes[0], then adds one
		/// node per function group and one node per entry in m_expressionGroups.
		/// </summary>
		private void fillTreeView()
		{
			TreeNode tnRoot = tvExpressions.Nodes.Add("Expression Explorer");

			// Fill functions
			TreeNode tnFunctionGroups = tnRoot.Nodes.Add("Functions");
			ExpressionParser parser = new Belveza.Parsers.Expressions.ExpressionParser();
			string[] groupNames = parser.Functions.GetGroupNames();
			foreach (string groupName in groupNames)
			{
				TreeNode tnGroupName = tnFunctionGroups.Nodes.Add(groupName);
				string[] functionNames = parser.Functions.GetFunctionNames(groupName);
				foreach (string functionName in functionNames)
				{
					TreeNode tnFunctionName = new TreeNode(functionName);
					// The Tag holds the function object itself, so the double-click and selection
					// handlers can tell functions apart from ExpressionItem nodes.
					tnFunctionName.Tag = parser.Functions[functionName];
					tnGroupName.Nodes.Add(tnFunctionName);
				}
			}

			// Fill expression groups
			foreach (ExpressionGroup group in m_expressionGroups)
			{
                addExpressionGroup(group);
			}

			tnRoot.Expand();
			tnFunctionGroups.Expand();
		}

        /// <summary>
        /// Adds or refreshes one group under the root. A group node whose text equals the caption
        /// (String.CompareTo, case- and culture-sensitive) is emptied and refilled in place, so it
        /// keeps its position; otherwise a new node is appended.
        /// </summary>
        protected void addExpressionGroup(ExpressionGroup group)
        {
            TreeNode tnRoot = tvExpressions.Nodes[0];
            TreeNode tnGroup = null;

            // Check if group already exist if true remove its child nodes
            foreach (TreeNode t in tnRoot.Nodes)
            {
                if (t.Text.CompareTo(group.Caption) == 0)
                {
                    tnGroup = t;
                    tnGroup.Nodes.Clear();
                    break;
                }
            }

            if (tnGroup == null) tnGroup = tnRoot.Nodes.Add(group.Caption);
            foreach (ExpressionItem item in group.Items)
            {
                TreeNode tnItem = new TreeNode(item.Caption);
                tnItem.ToolTipText = item.ToString();
                tnItem.Tag = item;
                tnGroup.Nodes.Add(tnItem);
                // Sub-items are added recursively below each item, so the tree shows the full
                // nesting.
                addSubItems(item, tnItem);
            }
        }

        /// <summary>
        /// Depth-first: each sub-item gets a node with tooltip and Tag, followed by its own
        /// sub-items.
        /// </summary>
        private void addSubItems(ExpressionItem parentItem, TreeNode parentNode)
        {
            foreach (ExpressionItem subItem in parentItem.SubItems)
            {
                TreeNode tnItem = new TreeNode(subItem.Caption);
                tnItem.ToolTipText = subItem.ToString();
                tnItem.Tag = subItem;
                parentNode.Nodes.Add(tnItem);
                addSubItems(subItem, tnItem);
            }

        }

		/// <summary>
		/// Inserts text for the double-clicked node: a function's ToString() or an item's Caption,
		/// never its sample value.
		/// </summary>
		private void tvExpressions_DoubleClick(object sender, System.EventArgs e)
		{	
			TreeNode selNode = ((TreeView) sender).SelectedNode;
			string insertText = string.Empty;

			if (selNode.Tag is ExpressionFunction)
			{
				ExpressionFunction func = (selNode.Tag as ExpressionFunction);
				insertText = func.ToString();
			}
            else if (selNode.Tag is ExpressionItem)
            {
                insertText = (selNode.Tag as ExpressionItem).Caption;
            }

			// Nodes without an ExpressionFunction or ExpressionItem tag, such as group headers,
			// leave insertText empty, and nothing is inserted.
			if (insertText != string.Empty)
			{
				// Replaces the current selection. Example: text "a+b", SelectionStart 2,
				// SelectionLength 1, inserting "X" gives "a+" + "X" + "" = "a+X".
				if (txtEditor.SelectionStart >= 0 && !string.IsNullOrEmpty(txtEditor.Text))
				{
					int nStart = txtEditor.SelectionStart;
					string text = txtEditor.Text;
					string textLeft = text.Substring(0, txtEditor.SelectionStart);
					string textRight = text.Substring(txtEditor.SelectionStart + txtEditor.SelectionLength);
					text = textLeft + insertText + textRight;
					txtEditor.Text = text;
					// Selection is set again after Text is assigned, leaving the inserted text
					// selected (start 2, length 1 in the example).
					txtEditor.SelectionStart = nStart;
					txtEditor.SelectionLength = insertText.Length;
					txtEditor.Select();
				}
				else
				{
					// When the editor is empty, the text is appended and the caret is placed at
					// the end.
					txtEditor.Text += insertText;
					txtEditor.SelectionStart = txtEditor.Text.Length;
					txtEditor.Select();
				}
			}
		}

		private void tvExpressions_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
		}

		/// <summary>
		/// Setting DialogResult ends a modal ShowDialog; hiding the form keeps the instance, so the
		/// caller can still read ExpressionText.
		/// </summary>
		private void miSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Hide();
		}

		private void miClose_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Hide();
		}

		private void tmrFocus_Tick(object sender, System.EventArgs e)
		{
			tmrFocus.Enabled = false;
			txtEditor.Focus();
		}

		/// <summary>
		/// Shows the selected node's text in the status bar; for items, ToString adds " := sample"
		/// when a sample value is set.
		/// </summary>
		private void tvExpressions_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (e.Node.Tag is ExpressionFunction)
			{
				lblValue.Caption = (e.Node.Tag as ExpressionFunction).ToString();
			}
            else if (e.Node.Tag is ExpressionItem)
            {
                lblValue.Caption = (e.Node.Tag as ExpressionItem).ToString();
            }
            else
            {
                lblValue.Caption = string.Empty;
            }
		}

        /// <summary>
        /// Disabled first, so the tick body runs once per form instance.
        /// </summary>
        private void tmrQueryDataService_Tick(object sender, EventArgs e)
        {
            tmrQueryDataService.Enabled = false;

            if (m_importRule != null)
            {
                // [Querying] {SimulationProperties}
                ExpressionGroup grpMetaKeys = ExpressionGroups["Meta-Keys"];
                if (grpMetaKeys == null)
                {
                    grpMetaKeys = new ExpressionGroup();
                    grpMetaKeys.Caption = "Meta-Keys";
                    ExpressionGroups.Add(grpMetaKeys);
                }
                // Rebuilt on every run. Each property gives a braced caption, e.g. object "Order"
                // with property "Id" gives "{Order.Id}".
                grpMetaKeys.Items.Clear();
                foreach (BusinessObject bo in m_importRule.BusinessObjects)
                {
                    foreach (BusinessObjectProperty bop in bo.Properties)
                    {
                        ExpressionItem ei = new ExpressionItem();
                        ei.Caption = "{" + bo.Name + "." + bop.Name + "}";
                        grpMetaKeys.Items.Add(ei);
                    }
                }
                // Use existing collection
                SimulationPropertyBag spbTest = m_importRule.SimulationPropertyBags.Count>0?m_importRule.SimulationPropertyBags[0]:null;
                if (spbTest!=null)
                {
                    foreach (SimulationProperty sp in spbTest.Properties)
                    {
                        bool bFound = false;
                        foreach (ExpressionItem ei in grpMetaKeys.Items)
                        {
                            if (string.Compare(ei.Caption, sp.Name, true) == 0)
                            {
                                bFound = true;
                                ei.SampleValue = sp.Value;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            ExpressionItem ei = new ExpressionItem();
                            ei.Caption = sp.Name;
                            ei.SampleValue = sp.Value;
                            grpMetaKeys.Items.Add(ei);
                        }
                    }
                }

                // Update treeview
                addExpressionGroup(grpMetaKeys);


                // Try to connect to data service?
                if (m_importRule.DataServiceSettings != null && 
                    m_importRule.DataServiceSettings.UseDataService &&
                    m_importAction != null)
                {
                    try
                    {
                        ExpressionGroup grpDataService = ExpressionGroups["DataService"];
                        if (grpMetaKeys != null)
                        {
                            DataServiceClient client = new DataServiceClient(m_importRule, m_importAction, null);
                            // Keys ignore case, and items with empty samples are skipped. Two
                            // captions differing only in case make Add throw, and the catch below
                            // reports that error.
                            Dictionary<string, string> metakeys = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                            foreach (ExpressionItem ei in grpMetaKeys.Items)
                            {
                                if (!string.IsNullOrEmpty(ei.SampleValue))
                                {
                                    metakeys.Add(ei.Caption, ei.SampleValue);
                                }
                            }
                            // The keys returned by the service become the DataService items, each
                            // with its returned value as sample.
                            DataServiceResult dsr = client.QueryDataService(metakeys, null);
                            Dictionary<string, string> formatters = dsr.Keys;
                            if (grpDataService == null)
                            {
                                // The group is created only on the first successful query; on
                                // later runs it is emptied and refilled.
                                ExpressionGroups.Add(grpDataService = new ExpressionGroup() { Caption = "DataService" });
                            }
                            else grpDataService.Items.Clear();
                            foreach (string key in formatters.Keys)
                            {
                                ExpressionItem ei = new ExpressionItem();
                                ei.Caption = key;
                                ei.SampleValue = formatters[key];
                                grpDataService.Items.Add(ei);
                            }

                            // Update treeview
                            addExpressionGroup(grpDataService);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any error in the data service block shows the hidden problem label and
                        // keeps the exception in its Tag for lblProblem_ItemClick.
                        lblProblem.Visibility = BarItemVisibility.Always;
                        lblProblem.Hint = "Error while accessing data service. Click for detail.";
                        lblProblem.Tag = ex;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the message of the exception stored by the query tick; does nothing while Tag is
        /// still null.
        /// </summary>
        private void lblProblem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (lblProblem.Tag != null)
            {
                MessageBox.Show("Error while accessing data service:\r\n\r\n" + (lblProblem.Tag as Exception).Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Collects caption-to-sample pairs from the top-level items of every group, without
        /// sub-items. When ContainsKey reports a caption, the value from the later group replaces
        /// the earlier one. The text is then checked and, if valid, evaluated against those pairs.
        /// </summary>
        private void miTestExpression_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ExpressionParser parser = new ExpressionParser();
            ExpressionDictionary expressions = new ExpressionDictionary();
            foreach (ExpressionGroup grp in m_expressionGroups)
            {
                foreach (ExpressionItem ei in grp.Items)
                {
                    if (expressions.ContainsKey(ei.Caption))
                        expressions[ei.Caption] = ei.SampleValue;
                    else
                        expressions.Add(ei.Caption, ei.SampleValue);
                }
            }
            try
            {
                string[] problems = null;
                string[] missedExpression = null;
                if (ExpressionParser.CheckExpression(txtEditor.Text, out problems, out missedExpression))
                {
                    object result = parser.Eval(txtEditor.Text, expressions);
                    string strResult = null;
                    // Shows the result with its runtime type, e.g. an Int32 42 gives "42 (Int32)",
                    // and a null result gives "<NullValue>".
                    if (result == null) strResult = "<NullValue>"; else strResult = Convert.ToString(result) + " (" + result.GetType().Name + ")";
                    MessageBox.Show(string.Format("Expression is ok: {0}", strResult), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // On a failed check, each entry in problems is shown on its own line.
                    MessageBox.Show(string.Format("Error while checking expression:\r\n{0}", string.Join("\r\n", problems)), "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex2)
            {
                MessageBox.Show(string.Format("Error while parsing expression: {0}", ex2.Message), "PROBLEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
		#region Sonstiges

		/// <summary>
		/// Disposes designer components only when called from Dispose(), not from the finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: tree docked left, splitter, editor filling the rest, menu bar on top
		/// and status bar below. Both timers are enabled here, so each fires its single tick once
		/// the message loop runs.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExpressionEditorOld));
            this.tvExpressions = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.txtEditor = new DevExpress.XtraEditors.MemoEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.miSave = new DevExpress.XtraBars.BarButtonItem();
            this.miClose = new DevExpress.XtraBars.BarButtonItem();
            this.miTestExpression = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.lblValue = new DevExpress.XtraBars.BarStaticItem();
            this.lblProblem = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.tmrFocus = new System.Windows.Forms.Timer();
            this.tmrQueryDataService = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // tvExpressions
            // 
            this.tvExpressions.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvExpressions.Location = new System.Drawing.Point(0, 30);
            this.tvExpressions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tvExpressions.Name = "tvExpressions";
            this.tvExpressions.Size = new System.Drawing.Size(320, 617);
            this.tvExpressions.TabIndex = 0;
            this.tvExpressions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvExpressions_AfterSelect);
            this.tvExpressions.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvExpressions_NodeMouseClick);
            this.tvExpressions.DoubleClick += new System.EventHandler(this.tvExpressions_DoubleClick);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(320, 30);
            this.splitter1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(7, 617);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // txtEditor
            // 
            this.txtEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditor.Location = new System.Drawing.Point(327, 30);
            this.txtEditor.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEditor.Properties.Appearance.Options.UseFont = true;
            this.txtEditor.Size = new System.Drawing.Size(724, 617);
            this.txtEditor.TabIndex = 7;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageList1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.miSave,
            this.miClose,
            this.lblValue,
            this.lblProblem,
            this.miTestExpression});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 7;
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.miSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.miClose),
            new DevExpress.XtraBars.LinkPersistInfo(this.miTestExpression, true)});
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // miSave
            // 
            this.miSave.Caption = "&Save";
            this.miSave.Id = 2;
            this.miSave.ImageIndex = 1;
            this.miSave.Name = "miSave";
            this.miSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.miSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miSave_ItemClick);
            // 
            // miClose
            // 
            this.miClose.Caption = "&Close";
            this.miClose.Id = 3;
            this.miClose.ImageIndex = 0;
            this.miClose.Name = "miClose";
            this.miClose.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.miClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miClose_ItemClick);
            // 
            // miTestExpression
            // 
            this.miTestExpression.Caption = "Test";
            this.miTestExpression.Glyph = TreeIcons.script_lightning;
            this.miTestExpression.Id = 6;
            this.miTestExpression.Name = "miTestExpression";
            this.miTestExpression.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.miTestExpression.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miTestExpression_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lblValue),
            new DevExpress.XtraBars.LinkPersistInfo(this.lblProblem)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.lblValue.Id = 4;
            this.lblValue.Name = "lblValue";
            this.lblValue.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblValue.Width = 32;
            // 
            // lblProblem
            // 
            this.lblProblem.Caption = "Problem";
            this.lblProblem.Glyph = TreeIcons.stop;
            this.lblProblem.Id = 5;
            this.lblProblem.Name = "lblProblem";
            this.lblProblem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.lblProblem.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblProblem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.lblProblem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lblProblem_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlTop.Size = new System.Drawing.Size(1051, 30);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 647);
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlBottom.Size = new System.Drawing.Size(1051, 33);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 30);
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 617);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1051, 30);
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 617);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "door_in.png");
            this.imageList1.Images.SetKeyName(1, "disk.png");
            // 
            // tmrFocus
            // 
            this.tmrFocus.Enabled = true;
            this.tmrFocus.Interval = 20;
            this.tmrFocus.Tick += new System.EventHandler(this.tmrFocus_Tick);
            // 
            // tmrQueryDataService
            // 
            this.tmrQueryDataService.Enabled = true;
            this.tmrQueryDataService.Tick += new System.EventHandler(this.tmrQueryDataService_Tick);
            // 
            // FormExpressionEditor
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1051, 680);
            this.Controls.Add(this.txtEditor);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tvExpressions);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExpressionEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Expression Editor";
            ((System.ComponentModel.ISupportInitialize)(this.txtEditor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        #region ExpressionGroup
        /// <summary>
        /// Named list of items shown as one tree node under the root; Caption is the key used for
        /// lookups and for matching tree nodes.
        /// </summary>
        public class ExpressionGroup
        {
            public string Caption
            {
                get { return m_caption; }
                set { m_caption = value; }
            }
            private string m_caption = string.Empty;
            public List<ExpressionItem> Items
            {
                get { return m_items; }
                set { m_items = value; }
            }
            private List<ExpressionItem> m_items = new List<ExpressionItem>();

            public ExpressionGroup() { }
        }
        #endregion
        #region ExpressionGroupCollection
        /// <summary>
        /// Bindable list of groups with an extra lookup by caption.
        /// </summary>
        public class ExpressionGroupCollection : BindingList<ExpressionGroup>
        {
            public ExpressionGroup this[string caption]
            {
                get
                {
                    ExpressionGroup result = null;
                    foreach (ExpressionGroup grp in this.Items)
                    {
                        // Case-insensitive comparison; the first match wins and null is returned
                        // when there is none.
                        if (string.Compare(grp.Caption, caption, true) == 0)
                        {
                            result = grp;
                            break;
                        }
                    }
                    return result;
                }
            }

            public ExpressionGroupCollection() { }
        }
        #endregion
        #region ExpressionItem
        /// <summary>
        /// Named entry with an optional sample value; the caption is the text inserted and the name
        /// used during evaluation, and the sample is the value bound to that name.
        /// </summary>
        public class ExpressionItem
        {
            public ExpressionItem() { }

            /// <summary>
            /// Lets a plain string stand for an item whose caption is that string and whose sample
            /// value is empty.
            /// </summary>
            public static implicit operator ExpressionItem(string strin)
            {
                return new ExpressionItem(strin);
            }

            public ExpressionItem(string caption)
            {
                m_caption = caption;
            }

            public ExpressionItem(string caption, string sampleValue)
            {
                m_caption = caption;
                m_sampleValue = sampleValue;
            }

            public string Caption
            {
                get { return m_caption; }
                set { m_caption = value; }
            }
            private string m_caption = string.Empty;

            public string SampleValue
            {
                get { return m_sampleValue; }
                set { m_sampleValue = value; }
            }
            /// <summary>
            /// Defaults to empty, so ToString shows only the caption and Test binds an empty string
            /// until a value is set.
            /// </summary>
            private string m_sampleValue = string.Empty;

            public ExpressionItemCollection SubItems
            {
                get { return m_subItems; }
                set { m_subItems = value; }
            }
            private ExpressionItemCollection m_subItems = new ExpressionItemCollection();

            /// <summary>
            /// Example: Caption "{Order.Id}" with SampleValue "17" gives "{Order.Id} := 17"; with
            /// an empty sample value it gives just "{Order.Id}".
            /// </summary>
            public override string ToString()
            {
                string strResult = m_caption;
                if (!string.IsNullOrEmpty(m_sampleValue)) strResult += " := " + m_sampleValue;
                return strResult;
            }
        }
        #endregion
        #region ExpressionItemCollection
        /// <summary>
        /// Bindable list of child items, used for ExpressionItem.SubItems.
        /// </summary>
        public class ExpressionItemCollection : BindingList<ExpressionItem>
        {
            public ExpressionItemCollection() { }
        }
        #endregion
	}
}
