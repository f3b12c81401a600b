/*
 * Lets the user build an expression or a text with references from a tree of parser functions and
 * shared groups, then test it with sample values. The constructor sets up the controls for the
 * view mode. OnLoad fills the tree from the parser and the static ExpressionGroups, loads the
 * property bags through OnInit, and then lists them in the chooser. A double-click or Enter on a
 * node inserts its text into the editor. Test merges the group sample values with the chosen bag
 * and either evaluates the text or substitutes its references. Save ends the dialog with OK, and
 * in SourceCode mode it first writes the text to a file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace Belveza.Parsers.Expressions.UI
{
    /// <summary>
    /// The expression editor: a tree of the parser's functions (by group) and of the shared
    /// ExpressionGroups (meta keys, variables ...), whose double-click inserts the text of the
    /// node at the cursor, a text editor, and a Test button that checks the text and evaluates it
    /// with the sample values of the groups and of the chosen property bag. Save ends the dialog
    /// with OK (ExpressionText holds the text), Close with Cancel.
    /// </summary>
    public class FormExpressionEditor : DevExpress.XtraEditors.XtraForm
    {
        #region ExpressionEditorViewMode
        /// <summary>
        /// What the editor shows and how Test reads the text.
        /// </summary>
        public enum ExpressionEditorViewMode
        {
            /// <summary>
            /// One expression: functions and groups in the tree, Test checks and evaluates it.
            /// </summary>
            Expression = 0,
            /// <summary>
            /// Standard, General and Source are aliases with the value 0, so comparing with
            /// Expression is true for all of them; numbering then resumes at 1 with ShowErr.
            /// </summary>
            Standard = Expression,
            General = Expression,
            Source = Expression,
            /// <summary>
            /// Expression, and every change of the text is checked at once; the status bar shows
            /// the first problem.
            /// </summary>
            ShowErr,
            /// <summary>
            /// Expression with the grid of sample values (the property bag) below the text.
            /// </summary>
            GridView,
            /// <summary>
            /// Expression with the sample-value grid and the check of every change.
            /// </summary>
            Advanced,
            /// <summary>
            /// Expression whose tree opens on the field groups (mask fields, meta keys) with the
            /// functions folded away.
            /// </summary>
            ModeMaskFields,
            /// <summary>
            /// A text with references (e.g. a path pattern): no functions; Test shows the text
            /// with each reference replaced by its sample value.
            /// </summary>
            Text,
            /// <summary>
            /// A source text such as a query file: Test replaces the references as in Text, the
            /// sample-value grid is shown, and Save writes the text to the open file (asking for
            /// a name in ExpressionDir when none is open).
            /// </summary>
            SourceCode
        }
        #endregion

        /// <summary>
        /// Static, so every editor instance reads the same groups: fillTreeView shows them and
        /// getSampleValues takes their sample values. A group added here before an editor opens
        /// appears in that editor.
        /// </summary>
        public static ExpressionGroupCollection ExpressionGroups
        {
            get { return m_expressionGroups; }
            set { m_expressionGroups = value; }
        }
        private static ExpressionGroupCollection m_expressionGroups = new ExpressionGroupCollection();

        /// <summary>
        /// Both readonly fields are fixed by the constructor; applyViewMode and the tree, test and
        /// save code branch on them.
        /// </summary>
        private readonly ExpressionEditorViewMode m_viewMode;
        private readonly bool m_multiplePropertyBags;
        private ExpressionParser m_expressionParser = new ExpressionParser();
        private List<ExpressionPropertyBag> m_propertyBags = new List<ExpressionPropertyBag>();
        /// <summary>
        /// The bag whose properties the grid edits and Test uses. It is null when there is no bag,
        /// and then only the group sample values count.
        /// </summary>
        private ExpressionPropertyBag m_selectedPropertyBag;
        /// <summary>
        /// Only stored and returned; nothing in this form reads it.
        /// </summary>
        private IList m_dataSourceList;
        private string m_expressionDir;
        private string m_propertyBagsDir;
        /// <summary>
        /// The file the text was loaded from and Save writes to (SourceCode mode).
        /// </summary>
        private string m_activeQueryFile;
        /// <summary>
        /// Taken from Text on the first load, so updateCaption always appends the file name to the
        /// plain title rather than to a title that already has one.
        /// </summary>
        private string m_baseCaption;
        /// <summary>
        /// Makes the setup in OnLoad run once per instance, even if Load is raised again.
        /// </summary>
        private bool m_initialized;
        /// <summary>
        /// Set by applyViewMode; refreshPropertyBags reads it to decide whether an empty bag list
        /// gets a "Default" bag.
        /// </summary>
        private bool m_showSamples;

        private TreeView tvExpressions;
        private Splitter splitter1;
        private Panel pnlEditor;
        private MemoEdit txtEditor;
        private Splitter splitterSamples;
        private Panel pnlSamples;
        private Panel pnlPropertyBag;
        private LabelControl lblPropertyBag;
        private ComboBoxEdit cmbPropertyBags;
        private SimpleButton btnSavePropertyBag;
        private DevExpress.XtraGrid.GridControl gcSamples;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSamples;
        private DevExpress.XtraGrid.Columns.GridColumn gcolName;
        private DevExpress.XtraGrid.Columns.GridColumn gcolValue;
        private BarManager barManager1;
        private Bar bar2;
        private Bar bar3;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem miSave;
        private BarButtonItem miClose;
        private BarButtonItem miTestExpression;
        private BarStaticItem lblValue;
        private BarStaticItem lblCheck;
        /// <summary>
        /// Protected, so subclasses can show these status items; both start hidden.
        /// </summary>
        protected BarStaticItem lblProblem;
        protected BarStaticItem lblInfo;

        /// <summary>
        /// InitializeComponent never assigns a container here, so this stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FormExpressionEditor(ExpressionEditorViewMode viewMode, bool multiplePropertyBags)
        {
            // The mode and the bag flag are stored before InitializeComponent, but applyViewMode
            // needs the controls, so it must run after InitializeComponent.
            m_viewMode = viewMode;
            m_multiplePropertyBags = multiplePropertyBags;
            InitializeComponent();
            applyViewMode();
        }

        #region Properties
        public string ExpressionText
        {
            // Reads and writes the memo directly. Setting it raises EditValueChanged, so checkText
            // runs for the new text.
            get { return txtEditor.Text; }
            set { txtEditor.Text = value; }
        }

        /// <summary>
        /// The parser whose functions the tree lists and Test evaluates with (e.g. one with the
        /// rule's user JavaScript functions, set in OnBeforeFillTreeView).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ExpressionParser ExpressionParser
        {
            get { return m_expressionParser; }
            // A null value is replaced with a fresh parser, so the tree and Test code never check
            // for null. The tree is built only in OnLoad, so a parser set after loading is used by
            // Test but not listed.
            set { m_expressionParser = value ?? new ExpressionParser(); }
        }

        /// <summary>
        /// The sets of sample values Test can use; the first one, or the one picked above the
        /// sample grid when the editor was opened for several.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ExpressionPropertyBag> PropertyBags
        {
            get { return m_propertyBags; }
            set
            {
                // A null list becomes an empty one, and the chooser is refreshed at once. OnLoad
                // refreshes again after OnInit has added the bags read from disk.
                m_propertyBags = value ?? new List<ExpressionPropertyBag>();
                refreshPropertyBags();
            }
        }

        /// <summary>
        /// The data sources a query of SourceCode mode is written for (ISDA.Data.Common data
        /// sources); kept for the caller, the editor does not run queries.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList DataSourceList
        {
            get { return m_dataSourceList; }
            set { m_dataSourceList = value; }
        }

        /// <summary>
        /// The folder Save offers for a new file in SourceCode mode.
        /// </summary>
        public string ExpressionDir
        {
            get { return m_expressionDir; }
            set { m_expressionDir = value; }
        }

        /// <summary>
        /// The folder of saved property bags (*.xml, see ExpressionPropertyBag): read when the
        /// editor opens, written by "Save property bag".
        /// </summary>
        public string PropertyBagsDir
        {
            get { return m_propertyBagsDir; }
            set
            {
                m_propertyBagsDir = value;
                // The save button appears only when a folder is set. applyViewMode hides it in the
                // constructor, so this setter decides its visibility afterwards.
                btnSavePropertyBag.Visible = !string.IsNullOrEmpty(value);
            }
        }
        #endregion

        #region Overridables
        /// <summary>
        /// Runs when the editor opens, after the tree was filled: reads the property bags of
        /// PropertyBagsDir. Subclasses add their groups here and call addExpressionGroup.
        /// </summary>
        protected virtual void OnInit()
        {
            // Without a folder, or with a folder that does not exist, no bag is read and no
            // problem is shown.
            if (string.IsNullOrEmpty(m_propertyBagsDir) || !Directory.Exists(m_propertyBagsDir))
                return;
            // Files are read in name order, ignoring case. A bag read later replaces any bag
            // already in the list with the same name, so a file named Default.xml replaces a bag
            // named "default" that the caller supplied.
            foreach (string file in Directory.GetFiles(m_propertyBagsDir, "*.xml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    ExpressionPropertyBag bag = ExpressionPropertyBag.Load(file);
                    m_propertyBags.RemoveAll(b => string.Equals(b.Name, bag.Name, StringComparison.OrdinalIgnoreCase));
                    m_propertyBags.Add(bag);
                }
                catch (Exception ex)
                {
                    // One bad file does not stop the others from loading. Each failure overwrites
                    // the status item's hint and exception, so only the last failure can be
                    // opened.
                    showProblem("Error while reading property bag " + Path.GetFileName(file) + ". Click for detail.",
                        new InvalidDataException("Cannot read property bag " + file + ": " + ex.Message, ex));
                }
            }
        }

        /// <summary>
        /// Runs before the tree is filled (when the editor opens); setting cancel leaves the tree
        /// empty.
        /// </summary>
        protected virtual void OnBeforeFillTreeView(ref bool cancel)
        {
        }

        /// <summary>
        /// The Test button: checks the text and shows its value with the sample values.
        /// </summary>
        protected virtual void OnTestButtonClick()
        {
            bool success;
            string message = testExpression(out success);
            // The success flag picks both the caption and the icon of the box.
            MessageBox.Show(this, message, success ? "INFO" : "PROBLEM", MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The status-bar item lblInfo was clicked; a subclass that shows lblInfo says what then.
        /// </summary>
        protected virtual void OnInfoButtonClick()
        {
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // See m_initialized: the tree and the bags are built once.
            if (m_initialized)
                return;
            m_initialized = true;
            m_baseCaption = Text;
            // The tree must exist before OnInit, because subclasses call addExpressionGroup there
            // and need the root node.
            fillTreeView();
            OnInit();
            // Runs after OnInit so the bags just loaded are listed and one is selected.
            refreshPropertyBags();
            updateCaption();
            // Runs last, so a parser or a text that OnInit set is checked before the user types.
            checkText();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focus is set in OnShown rather than OnLoad, because the memo can take focus only
            // once it is visible.
            txtEditor.Focus();
        }

        #region Tree
        private void fillTreeView()
        {
            bool cancel = false;
            // The hook runs before the tree is cleared, so a subclass can swap the parser that the
            // code below lists.
            OnBeforeFillTreeView(ref cancel);
            tvExpressions.BeginUpdate();
            try
            {
                tvExpressions.Nodes.Clear();
                // On cancel the tree stays empty. addExpressionGroup recreates the root node, so
                // groups added later in OnInit still appear.
                if (cancel)
                    return;
                TreeNode tnRoot = tvExpressions.Nodes.Add("Expression Explorer");

                // Each function node keeps its ExpressionFunction in Tag; the double-click and
                // selection handlers tell it apart from group items by that type.
                TreeNode tnFunctionGroups = null;
                // Text mode has no functions, so the Functions folder is left out and
                // tnFunctionGroups stays null.
                if (m_viewMode != ExpressionEditorViewMode.Text)
                {
                    tnFunctionGroups = tnRoot.Nodes.Add("Functions");
                    foreach (string groupName in m_expressionParser.Functions.GetGroupNames())
                    {
                        TreeNode tnGroupName = tnFunctionGroups.Nodes.Add(groupName);
                        foreach (string functionName in m_expressionParser.Functions.GetFunctionNames(groupName))
                        {
                            ExpressionFunction function = m_expressionParser.Functions[functionName];
                            TreeNode tnFunctionName = new TreeNode(functionName);
                            tnFunctionName.Tag = function;
                            // The tooltip shows the function's text on the first line and its
                            // description on the second.
                            tnFunctionName.ToolTipText = function.ToString() + "\r\n" + function.Description;
                            tnGroupName.Nodes.Add(tnFunctionName);
                        }
                    }
                }

                // The static groups are shown after the functions, in the order of the collection.
                foreach (ExpressionGroup group in m_expressionGroups)
                {
                    addExpressionGroup(group);
                }

                tnRoot.Expand();
                // In ModeMaskFields the Functions folder stays folded; addExpressionGroup expands
                // the group nodes instead.
                if (tnFunctionGroups != null && m_viewMode != ExpressionEditorViewMode.ModeMaskFields)
                    tnFunctionGroups.Expand();
            }
            finally
            {
                tvExpressions.EndUpdate();
            }
        }

        /// <summary>
        /// Shows the group in the tree, or shows it again with its current items when it is
        /// already there (matched by caption).
        /// </summary>
        protected void addExpressionGroup(ExpressionGroup group)
        {
            if (group == null)
                return;
            // Recreates the root when the tree is empty, for example after OnBeforeFillTreeView
            // cancelled the fill.
            if (tvExpressions.Nodes.Count == 0)
                tvExpressions.Nodes.Add("Expression Explorer");
            TreeNode tnRoot = tvExpressions.Nodes[0];
            TreeNode tnGroup = null;

            foreach (TreeNode t in tnRoot.Nodes)
            {
                // Only nodes that carry an ExpressionGroup are compared by caption, so the
                // Functions folder, which has no Tag, is never taken for a group named
                // "Functions".
                if (t.Tag == group || (t.Tag is ExpressionGroup && string.Compare(t.Text, group.Caption, true) == 0))
                {
                    tnGroup = t;
                    // The old child nodes are dropped so the group is rebuilt from its current
                    // items in the same place; a node matched by caption keeps its earlier group
                    // in Tag.
                    tnGroup.Nodes.Clear();
                    break;
                }
            }

            if (tnGroup == null)
            {
                tnGroup = tnRoot.Nodes.Add(group.Caption);
                tnGroup.Tag = group;
            }
            foreach (ExpressionItem item in group.Items)
            {
                TreeNode tnItem = new TreeNode(item.Caption);
                tnItem.ToolTipText = item.ToString();
                tnItem.Tag = item;
                tnGroup.Nodes.Add(tnItem);
                // Sub-items start at depth 0 below each item.
                addSubItems(item, tnItem, 0);
            }
            if (m_viewMode == ExpressionEditorViewMode.ModeMaskFields)
                tnGroup.Expand();
        }

        /// <summary>
        /// Stops at a depth of 32, so an item that is its own descendant cannot recurse forever.
        /// </summary>
        private void addSubItems(ExpressionItem parentItem, TreeNode parentNode, int depth)
        {
            // Depth counts the levels below the group item: the call at depth 0 adds the first
            // level, and the call at depth 32 returns, so at most 32 levels are shown.
            if (parentItem.SubItems == null || depth >= 32)
                return;
            foreach (ExpressionItem subItem in parentItem.SubItems)
            {
                TreeNode tnItem = new TreeNode(subItem.Caption);
                tnItem.ToolTipText = subItem.ToString();
                tnItem.Tag = subItem;
                parentNode.Nodes.Add(tnItem);
                addSubItems(subItem, tnItem, depth + 1);
            }
        }

        /// <summary>
        /// The text a double-click on the node inserts: the call of a function, the caption of an
        /// item, nothing for a folder.
        /// </summary>
        private static string getInsertText(TreeNode node)
        {
            // The root, function folders and group folders carry no function or item, so they
            // insert nothing and insertText does nothing.
            if (node == null)
                return string.Empty;
            if (node.Tag is ExpressionFunction)
                return (node.Tag as ExpressionFunction).ToString();
            if (node.Tag is ExpressionItem)
                return (node.Tag as ExpressionItem).Caption ?? string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Replaces the selection of the editor (or inserts at the cursor) and leaves the inserted
        /// text selected, so a second double-click overwrites it instead of stacking a copy.
        /// </summary>
        private void insertText(string insertText)
        {
            if (string.IsNullOrEmpty(insertText))
                return;
            string text = txtEditor.Text ?? string.Empty;
            // Both bounds are clamped to the text. For example, in "a+b" with start 2 and length
            // 1, inserting "{X}" gives "a+{X}", and the new selection is start 2, length 3.
            int start = Math.Max(0, Math.Min(txtEditor.SelectionStart, text.Length));
            int length = Math.Max(0, Math.Min(txtEditor.SelectionLength, text.Length - start));
            // Setting Text raises EditValueChanged, so checkText runs on the changed text.
            txtEditor.Text = text.Substring(0, start) + insertText + text.Substring(start + length);
            txtEditor.Focus();
            txtEditor.SelectionStart = start;
            txtEditor.SelectionLength = insertText.Length;
        }

        private void tvExpressions_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            insertText(getInsertText(e.Node));
        }

        private void tvExpressions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                insertText(getInsertText(tvExpressions.SelectedNode));
                // Marks Enter as handled, so the tree does not process the key any further.
                e.Handled = true;
            }
        }

        private void tvExpressions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Shows the same text as the node's tooltip, in the status bar, so the user can read
            // it without hovering; a folder clears it.
            if (e.Node.Tag is ExpressionFunction)
            {
                ExpressionFunction function = e.Node.Tag as ExpressionFunction;
                lblValue.Caption = function.ToString() + ": " + function.Description;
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
        #endregion

        #region Test
        /// <summary>
        /// The values Test evaluates with: the sample value of every item of every group (a
        /// later group wins on the same caption), then the properties of the chosen property bag.
        /// </summary>
        private ExpressionDictionary getSampleValues()
        {
            ExpressionDictionary values = new ExpressionDictionary();
            foreach (ExpressionGroup group in m_expressionGroups)
            {
                foreach (ExpressionItem item in group.Items)
                {
                    // Items without a caption are skipped, and a null sample becomes an empty
                    // string. Only the direct items of a group count, not their SubItems.
                    if (!string.IsNullOrEmpty(item.Caption))
                        values[item.Caption] = item.SampleValue ?? string.Empty;
                }
            }
            // Properties of the chosen bag are written after the groups, so on the same key a bag
            // value replaces a group sample.
            if (m_selectedPropertyBag != null)
            {
                foreach (ExpressionProperty property in m_selectedPropertyBag.Properties)
                {
                    if (!string.IsNullOrEmpty(property.Name))
                        values[property.Name] = property.Value;
                }
            }
            return values;
        }

        private bool isTemplateMode
        {
            // Text and SourceCode treat the text as a template: Test substitutes references in it
            // and does not parse it.
            get { return m_viewMode == ExpressionEditorViewMode.Text || m_viewMode == ExpressionEditorViewMode.SourceCode; }
        }

        /// <summary>
        /// Tests the text as Test shows it: the message, and whether the text passed.
        /// </summary>
        private string testExpression(out bool success)
        {
            // Commits a cell that is still being edited in the grid, so the value just typed is
            // part of the samples.
            gvSamples.CloseEditor();
            string text = txtEditor.Text ?? string.Empty;
            ExpressionDictionary values = getSampleValues();
            if (isTemplateMode)
            {
                // Substitution cannot fail, so template modes always report success.
                success = true;
                return string.Format("Text with sample values:\r\n{0}", substituteReferences(text, values));
            }

            try
            {
                string[] problems;
                string[] missedExpression;
                // The text is checked before it is evaluated, and every problem is listed on its
                // own line.
                if (!ExpressionParser.CheckExpression(text, out problems, out missedExpression))
                {
                    success = false;
                    return string.Format("Error while checking expression:\r\n{0}", string.Join("\r\n", problems));
                }
                // Names the check did not resolve count as unknown only when this editor's parser
                // has no function of that name either.
                string[] unknown = missedExpression.Where(name => m_expressionParser.Functions[name] == null).ToArray();
                if (unknown.Length > 0)
                {
                    success = false;
                    return string.Format("Error while checking expression:\r\nUnknown function(s): {0}", string.Join(", ", unknown));
                }
                object result = m_expressionParser.Eval(text, values);
                // The runtime type name is appended so that, for example, "5 (Int64)" and "5
                // (String)" can be told apart.
                string strResult = result == null ? "<NullValue>" : formatValue(result) + " (" + result.GetType().Name + ")";
                success = true;
                return string.Format("Expression is ok: {0}", strResult);
            }
            catch (Exception ex)
            {
                success = false;
                return string.Format("Error while parsing expression: {0}", ex.Message);
            }
        }

        /// <summary>
        /// The text with every reference that has a sample value (e.g. "{Invoice.Number}",
        /// ignoring case, the longest first) replaced by that value, in one pass, so a value is
        /// never replaced again. Other text stays as written.
        /// </summary>
        private static string substituteReferences(string text, ExpressionDictionary values)
        {
            // Longer keys are tried first, so "Invoice.Number" wins over "Invoice" at the same
            // position. Keys of equal length keep the dictionary's order.
            List<string> keys = values.Keys.Where(k => !string.IsNullOrEmpty(k)).OrderByDescending(k => k.Length).ToList();
            StringBuilder result = new StringBuilder();
            int pos = 0;
            while (pos < text.Length)
            {
                // Compares the key with the text starting at pos, ignoring case. A key that runs
                // past the end of the text does not match.
                string match = keys.FirstOrDefault(k => string.Compare(text, pos, k, 0, k.Length, StringComparison.OrdinalIgnoreCase) == 0);
                if (match != null)
                {
                    result.Append(formatValue(values[match]));
                    // Jumps past the whole key, so the value just written is never scanned again.
                    // With {Invoice.Number}=42, "ID={Invoice.Number};" becomes "ID=42;".
                    pos += match.Length;
                }
                else
                {
                    // No key starts here, so one character is copied and the scan moves on by one.
                    result.Append(text[pos]);
                    pos++;
                }
            }
            return result.ToString();
        }

        private static string formatValue(object value)
        {
            // Null and DBNull both show as an empty string.
            if (value == null || value is DBNull)
                return string.Empty;
            // Strings are handled before IEnumerable, because a string enumerates its characters
            // and would otherwise come out as "a, b, c".
            if (value is string)
                return (string)value;
            // A list shows as its elements separated by ", "; each element is formatted by this
            // same method, so nested lists are flattened the same way.
            if (value is IEnumerable)
                return string.Join(", ", (value as IEnumerable).Cast<object>().Select(formatValue));
            // The invariant culture keeps the output the same on every machine: 1.5 always shows
            // as "1.5", never "1,5".
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Shows in the status bar whether the text is a well formed expression (ShowErr and
        /// Advanced modes).
        /// </summary>
        private void checkText()
        {
            // The other modes keep lblCheck hidden, so they skip the check entirely.
            if (m_viewMode != ExpressionEditorViewMode.ShowErr && m_viewMode != ExpressionEditorViewMode.Advanced)
                return;
            string[] problems;
            string[] missedExpression;
            string text = txtEditor.Text ?? string.Empty;
            if (!ExpressionParser.CheckExpression(text, out problems, out missedExpression))
            {
                // Only the first problem fits the status bar; "Error" is shown when the check
                // fails without giving any message.
                lblCheck.Caption = problems.Length > 0 ? problems[0] : "Error";
                return;
            }
            string[] unknown = missedExpression.Where(name => m_expressionParser.Functions[name] == null).ToArray();
            // Uses the same unknown-function rule as testExpression, so the status bar and Test
            // agree on which names are known.
            lblCheck.Caption = unknown.Length > 0 ? "Unknown function(s): " + string.Join(", ", unknown) : "Expression is ok";
        }

        private void txtEditor_EditValueChanged(object sender, EventArgs e)
        {
            // Runs on every change, including text set from code by insertText or ExpressionText.
            checkText();
        }

        private void miTestExpression_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Goes through the virtual method, so a subclass can replace what Test does.
            OnTestButtonClick();
        }
        #endregion

        #region Property bags
        /// <summary>
        /// Lists the property bags in the chooser and shows the chosen one (the first, or a new
        /// empty one when the sample grid is shown and there is none) in the grid.
        /// </summary>
        private void refreshPropertyBags()
        {
            // When the sample grid is shown, an empty list gets a "Default" bag so the grid always
            // has rows to edit; without the grid no bag is added and the selection stays null.
            if (m_showSamples && m_propertyBags.Count == 0)
                m_propertyBags.Add(new ExpressionPropertyBag() { Name = "Default" });
            // The current bag stays selected if it is still in the list; otherwise the first bag
            // is chosen, or null for an empty list.
            ExpressionPropertyBag selected = m_propertyBags.Contains(m_selectedPropertyBag) ? m_selectedPropertyBag : m_propertyBags.FirstOrDefault();
            cmbPropertyBags.Properties.Items.Clear();
            // The chooser holds the bag objects themselves, and each bag shows its ToString: its
            // name, or "<Default>" when it has none.
            foreach (ExpressionPropertyBag bag in m_propertyBags)
                cmbPropertyBags.Properties.Items.Add(bag);
            selectPropertyBag(selected);
        }

        private void selectPropertyBag(ExpressionPropertyBag bag)
        {
            m_selectedPropertyBag = bag;
            // EditValue is set only when it differs, which keeps the chooser's change handler from
            // running for a bag that is already selected.
            if (!Equals(cmbPropertyBags.EditValue, bag))
                cmbPropertyBags.EditValue = bag;
            // The grid is bound to the bag's own BindingList, so edits, and rows added in the
            // new-item row at the bottom, change the bag directly.
            gcSamples.DataSource = bag != null ? bag.Properties : null;
        }

        private void cmbPropertyBags_EditValueChanged(object sender, EventArgs e)
        {
            ExpressionPropertyBag bag = cmbPropertyBags.EditValue as ExpressionPropertyBag;
            // A cleared chooser, or the bag that is already selected, changes nothing.
            if (bag != null && bag != m_selectedPropertyBag)
            {
                // Commits the open cell, so the edit lands in the old bag before the grid
                // switches.
                gvSamples.CloseEditor();
                selectPropertyBag(bag);
            }
        }

        /// <summary>
        /// Writes the chosen bag to PropertyBagsDir as &lt;Name&gt;.xml.
        /// </summary>
        private void btnSavePropertyBag_Click(object sender, EventArgs e)
        {
            if (m_selectedPropertyBag == null || string.IsNullOrEmpty(m_propertyBagsDir))
                return;
            gvSamples.CloseEditor();
            // A bag without a name is saved as Default.xml. Characters not allowed in file names
            // become '_', so the name "A/B" gives A_B.xml, while the bag's Name stays unchanged.
            string name = string.IsNullOrEmpty(m_selectedPropertyBag.Name) ? "Default" : m_selectedPropertyBag.Name;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            string fileName = Path.Combine(m_propertyBagsDir, name + ".xml");
            try
            {
                // Creates the folder if it is missing; an existing file with the same name is
                // overwritten.
                Directory.CreateDirectory(m_propertyBagsDir);
                m_selectedPropertyBag.Save(fileName);
                // Success is reported in the status bar; a failure opens a message box and leaves
                // the bag in the list.
                lblValue.Caption = "Property bag saved to " + fileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Error while saving property bag {0}:\r\n{1}", fileName, ex.Message), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Save and close
        private void updateCaption()
        {
            // The title changes only once a file is known; until then it keeps the base caption.
            if (!string.IsNullOrEmpty(m_activeQueryFile))
                Text = m_baseCaption + " - " + Path.GetFileName(m_activeQueryFile);
        }

        /// <summary>
        /// SourceCode mode: writes the text (UTF-8) to the open file, or to a file chosen in
        /// ExpressionDir. False when nothing was written and the editor stays open.
        /// </summary>
        private bool saveSourceFile()
        {
            string fileName = m_activeQueryFile;
            // A dialog is shown only when no file is open yet; later saves write to the same file
            // without asking.
            if (string.IsNullOrEmpty(fileName))
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "Query files (*.sql)|*.sql|All files (*.*)|*.*";
                    dialog.DefaultExt = "sql";
                    if (!string.IsNullOrEmpty(m_expressionDir) && Directory.Exists(m_expressionDir))
                        dialog.InitialDirectory = m_expressionDir;
                    // Cancelling the dialog returns false, so Save leaves the editor open.
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return false;
                    fileName = dialog.FileName;
                }
            }
            try
            {
                File.WriteAllText(fileName, txtEditor.Text ?? string.Empty, new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Error while saving {0}:\r\n{1}", fileName, ex.Message), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On a write error the file name is not remembered, so the next Save asks for a
                // name again when none was open before.
                return false;
            }
            // The file is remembered only after a successful write, and the title then shows its
            // name.
            m_activeQueryFile = fileName;
            updateCaption();
            return true;
        }

        private void miSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Commits a pending grid edit, so the bag holds the value typed before the dialog
            // ends.
            gvSamples.CloseEditor();
            // In the other modes nothing is written; Save only ends the dialog with OK.
            if (m_viewMode == ExpressionEditorViewMode.SourceCode && !saveSourceFile())
                return;
            // The form is hidden, not closed, so ExpressionText stays readable after ShowDialog
            // returns; the caller disposes it.
            DialogResult = DialogResult.OK;
            // A modal form closes on its own once DialogResult is set; a form shown without a
            // dialog has to be hidden here.
            if (!Modal)
                Hide();
        }

        private void miClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The text stays in ExpressionText, so the caller must check for Cancel and not read
            // the text blindly.
            DialogResult = DialogResult.Cancel;
            if (!Modal)
                Hide();
        }
        #endregion

        #region Status bar
        private void showProblem(string hint, Exception ex)
        {
            // Makes the problem item visible, puts the hint on its tooltip, and stores the
            // exception for the click handler; a later call replaces the earlier problem.
            lblProblem.Visibility = BarItemVisibility.Always;
            lblProblem.Hint = hint;
            lblProblem.Tag = ex;
        }

        private void lblProblem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The item shows nothing when it carries no exception.
            Exception ex = lblProblem.Tag as Exception;
            if (ex != null)
            {
                // The hint names what failed ("Error while accessing data service. Click for
                // detail."); the message box shows that with the error's message.
                string what = (lblProblem.Hint ?? "Error.").Replace("Click for detail.", string.Empty).Trim().TrimEnd('.');
                // For the hint "Error while reading property bag a.xml. Click for detail." this
                // removes the click text, trims the spaces and the final dot, and shows "Error
                // while reading property bag a.xml:" followed by the error's message.
                MessageBox.Show(this, what + ":\r\n\r\n" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lblInfo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only raises the virtual hook; the base form keeps lblInfo hidden.
            OnInfoButtonClick();
        }
        #endregion

        /// <summary>
        /// Shows the parts of the editor the view mode needs.
        /// </summary>
        private void applyViewMode()
        {
            // The sample grid is shown in GridView, Advanced and SourceCode modes; in every other
            // mode Test still uses the chosen bag, if there is one.
            m_showSamples = m_viewMode == ExpressionEditorViewMode.GridView || m_viewMode == ExpressionEditorViewMode.Advanced
                || m_viewMode == ExpressionEditorViewMode.SourceCode;
            pnlSamples.Visible = m_showSamples;
            splitterSamples.Visible = m_showSamples;
            // The bag chooser appears only when the editor was opened for several bags; otherwise
            // the first bag is used.
            lblPropertyBag.Visible = m_multiplePropertyBags;
            cmbPropertyBags.Visible = m_multiplePropertyBags;
            // Hidden here; the PropertyBagsDir setter shows it once a folder is set.
            btnSavePropertyBag.Visible = false;
            lblCheck.Visibility = m_viewMode == ExpressionEditorViewMode.ShowErr || m_viewMode == ExpressionEditorViewMode.Advanced
                ? BarItemVisibility.Always : BarItemVisibility.Never;
            // SourceCode does not wrap lines, so code keeps its layout and gets both scroll bars;
            // the expression modes and Text wrap and get a vertical bar only.
            txtEditor.Properties.WordWrap = !isTemplateMode || m_viewMode == ExpressionEditorViewMode.Text;
            txtEditor.Properties.ScrollBars = txtEditor.Properties.WordWrap ? ScrollBars.Vertical : ScrollBars.Both;
            // In SourceCode mode Tab inserts a tab character instead of moving the focus to the
            // next control.
            txtEditor.Properties.AcceptsTab = m_viewMode == ExpressionEditorViewMode.SourceCode;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // barManager1 is created without a container, so it is disposed here explicitly
                // rather than through components.
                if (barManager1 != null)
                    barManager1.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls and attaches every event handler above; MaxItemId 9 lies above the
        /// highest bar item Id, which is 8.
        /// </summary>
        private void InitializeComponent()
        {
            this.tvExpressions = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlEditor = new System.Windows.Forms.Panel();
            this.txtEditor = new DevExpress.XtraEditors.MemoEdit();
            this.splitterSamples = new System.Windows.Forms.Splitter();
            this.pnlSamples = new System.Windows.Forms.Panel();
            this.gcSamples = new DevExpress.XtraGrid.GridControl();
            this.gvSamples = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pnlPropertyBag = new System.Windows.Forms.Panel();
            this.btnSavePropertyBag = new DevExpress.XtraEditors.SimpleButton();
            this.cmbPropertyBags = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblPropertyBag = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.miSave = new DevExpress.XtraBars.BarButtonItem();
            this.miClose = new DevExpress.XtraBars.BarButtonItem();
            this.miTestExpression = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.lblValue = new DevExpress.XtraBars.BarStaticItem();
            this.lblCheck = new DevExpress.XtraBars.BarStaticItem();
            this.lblProblem = new DevExpress.XtraBars.BarStaticItem();
            this.lblInfo = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.pnlEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEditor.Properties)).BeginInit();
            this.pnlSamples.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSamples)).BeginInit();
            this.pnlPropertyBag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPropertyBags.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // tvExpressions
            // 
            this.tvExpressions.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvExpressions.HideSelection = false;
            this.tvExpressions.Location = new System.Drawing.Point(0, 30);
            this.tvExpressions.Name = "tvExpressions";
            this.tvExpressions.ShowNodeToolTips = true;
            this.tvExpressions.Size = new System.Drawing.Size(320, 617);
            this.tvExpressions.TabIndex = 0;
            this.tvExpressions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvExpressions_AfterSelect);
            this.tvExpressions.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvExpressions_NodeMouseDoubleClick);
            this.tvExpressions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvExpressions_KeyDown);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(320, 30);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 617);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // pnlEditor
            // 
            this.pnlEditor.Controls.Add(this.txtEditor);
            this.pnlEditor.Controls.Add(this.splitterSamples);
            this.pnlEditor.Controls.Add(this.pnlSamples);
            this.pnlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEditor.Location = new System.Drawing.Point(326, 30);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Size = new System.Drawing.Size(725, 617);
            this.pnlEditor.TabIndex = 2;
            // 
            // txtEditor
            // 
            this.txtEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditor.Location = new System.Drawing.Point(0, 0);
            this.txtEditor.Name = "txtEditor";
            this.txtEditor.Properties.Appearance.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEditor.Properties.Appearance.Options.UseFont = true;
            this.txtEditor.Size = new System.Drawing.Size(725, 411);
            this.txtEditor.TabIndex = 0;
            this.txtEditor.EditValueChanged += new System.EventHandler(this.txtEditor_EditValueChanged);
            // 
            // splitterSamples
            // 
            this.splitterSamples.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterSamples.Location = new System.Drawing.Point(0, 411);
            this.splitterSamples.Name = "splitterSamples";
            this.splitterSamples.Size = new System.Drawing.Size(725, 6);
            this.splitterSamples.TabIndex = 1;
            this.splitterSamples.TabStop = false;
            // 
            // pnlSamples
            // 
            this.pnlSamples.Controls.Add(this.gcSamples);
            this.pnlSamples.Controls.Add(this.pnlPropertyBag);
            this.pnlSamples.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSamples.Location = new System.Drawing.Point(0, 417);
            this.pnlSamples.Name = "pnlSamples";
            this.pnlSamples.Size = new System.Drawing.Size(725, 200);
            this.pnlSamples.TabIndex = 2;
            // 
            // gcSamples
            // 
            this.gcSamples.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSamples.Location = new System.Drawing.Point(0, 30);
            this.gcSamples.MainView = this.gvSamples;
            this.gcSamples.Name = "gcSamples";
            this.gcSamples.Size = new System.Drawing.Size(725, 170);
            this.gcSamples.TabIndex = 1;
            this.gcSamples.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSamples});
            // 
            // gvSamples
            // 
            this.gvSamples.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolName,
            this.gcolValue});
            this.gvSamples.GridControl = this.gcSamples;
            this.gvSamples.Name = "gvSamples";
            this.gvSamples.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvSamples.OptionsView.ShowGroupPanel = false;
            // 
            // gcolName
            // 
            this.gcolName.Caption = "Name";
            this.gcolName.FieldName = "Name";
            this.gcolName.Name = "gcolName";
            this.gcolName.Visible = true;
            this.gcolName.VisibleIndex = 0;
            this.gcolName.Width = 250;
            // 
            // gcolValue
            // 
            this.gcolValue.Caption = "Sample value";
            this.gcolValue.FieldName = "Value";
            this.gcolValue.Name = "gcolValue";
            this.gcolValue.Visible = true;
            this.gcolValue.VisibleIndex = 1;
            this.gcolValue.Width = 450;
            // 
            // pnlPropertyBag
            // 
            this.pnlPropertyBag.Controls.Add(this.btnSavePropertyBag);
            this.pnlPropertyBag.Controls.Add(this.cmbPropertyBags);
            this.pnlPropertyBag.Controls.Add(this.lblPropertyBag);
            this.pnlPropertyBag.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPropertyBag.Location = new System.Drawing.Point(0, 0);
            this.pnlPropertyBag.Name = "pnlPropertyBag";
            this.pnlPropertyBag.Padding = new System.Windows.Forms.Padding(4);
            this.pnlPropertyBag.Size = new System.Drawing.Size(725, 30);
            this.pnlPropertyBag.TabIndex = 0;
            // 
            // btnSavePropertyBag
            // 
            this.btnSavePropertyBag.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSavePropertyBag.Location = new System.Drawing.Point(581, 4);
            this.btnSavePropertyBag.Name = "btnSavePropertyBag";
            this.btnSavePropertyBag.Size = new System.Drawing.Size(140, 22);
            this.btnSavePropertyBag.TabIndex = 2;
            this.btnSavePropertyBag.Text = "Save property bag";
            this.btnSavePropertyBag.Click += new System.EventHandler(this.btnSavePropertyBag_Click);
            // 
            // cmbPropertyBags
            // 
            this.cmbPropertyBags.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbPropertyBags.Location = new System.Drawing.Point(94, 4);
            this.cmbPropertyBags.Name = "cmbPropertyBags";
            this.cmbPropertyBags.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbPropertyBags.Size = new System.Drawing.Size(250, 22);
            this.cmbPropertyBags.TabIndex = 1;
            this.cmbPropertyBags.EditValueChanged += new System.EventHandler(this.cmbPropertyBags_EditValueChanged);
            // 
            // lblPropertyBag
            // 
            this.lblPropertyBag.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPropertyBag.Location = new System.Drawing.Point(4, 4);
            this.lblPropertyBag.Name = "lblPropertyBag";
            this.lblPropertyBag.Size = new System.Drawing.Size(90, 22);
            this.lblPropertyBag.TabIndex = 0;
            this.lblPropertyBag.Text = "Property bag:";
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
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.miSave,
            this.miClose,
            this.miTestExpression,
            this.lblValue,
            this.lblCheck,
            this.lblProblem,
            this.lblInfo});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 9;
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
            this.miSave.Name = "miSave";
            this.miSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.miSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miSave_ItemClick);
            // 
            // miClose
            // 
            this.miClose.Caption = "&Close";
            this.miClose.Id = 3;
            this.miClose.Name = "miClose";
            this.miClose.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.miClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miClose_ItemClick);
            // 
            // miTestExpression
            // 
            this.miTestExpression.Caption = "Test";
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
            new DevExpress.XtraBars.LinkPersistInfo(this.lblCheck),
            new DevExpress.XtraBars.LinkPersistInfo(this.lblProblem),
            new DevExpress.XtraBars.LinkPersistInfo(this.lblInfo)});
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
            // lblCheck
            // 
            this.lblCheck.Id = 7;
            this.lblCheck.Name = "lblCheck";
            this.lblCheck.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblCheck.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // lblProblem
            // 
            this.lblProblem.Caption = "Problem";
            this.lblProblem.Id = 5;
            this.lblProblem.Name = "lblProblem";
            this.lblProblem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.lblProblem.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblProblem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.lblProblem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lblProblem_ItemClick);
            // 
            // lblInfo
            // 
            this.lblInfo.Caption = "Info";
            this.lblInfo.Id = 8;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblInfo.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.lblInfo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lblInfo_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1051, 30);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 647);
            this.barDockControlBottom.Size = new System.Drawing.Size(1051, 33);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 30);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 617);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1051, 30);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 617);
            // 
            // FormExpressionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1051, 680);
            this.Controls.Add(this.pnlEditor);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tvExpressions);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExpressionEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Expression Editor";
            this.pnlEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtEditor.Properties)).EndInit();
            this.pnlSamples.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSamples)).EndInit();
            this.pnlPropertyBag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbPropertyBags.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
