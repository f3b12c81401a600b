/*
 * Edits a tree of Element objects held in an ElementCollection, with each tree node's Tag pointing
 * at its Element. Adding or removing an element, and setting DataSource, changes the collection
 * first and then rebuilds every node from it. A rebuild also clears the property grid. Selecting a
 * node puts its Element into the property grid, and edits made in the grid rename only that node.
 * Add and Remove find an element's level by searching down from the top collection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    /// <summary>
    /// Edits a structure tree (the filing paths of an import rule): the tree of folder levels on
    /// the left, the focused element's settings on the right. DataSource takes the ImportRule
    /// (its StructureTree is shown) or the ElementCollection of the top level itself.
    /// </summary>
    public class StructureTreeControl : TaggedUserControl, IDataSourceControl
    {
        /// <summary>
        /// Nodes mirror the element tree one to one, and each node's Tag holds its Element, which
        /// selection, add and remove all rely on.
        /// </summary>
        private readonly TreeView m_tree = new TreeView();
        private readonly PropertyGrid m_properties = new PropertyGrid();
        private object m_dataSource;
        /// <summary>
        /// Null when DataSource is neither an ImportRule nor an ElementCollection; then adding and
        /// removing do nothing.
        /// </summary>
        private ElementCollection m_elements;

        public StructureTreeControl()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            // Only this button passes asChild false, so the new folder becomes a sibling of the
            // selection rather than a child.
            AddButton(buttons, "Add folder", () => AddElement(ElementType.Folder, false));
            AddButton(buttons, "Add sub folder", () => AddElement(ElementType.Folder, true));
            AddButton(buttons, "Add structure map", () => AddElement(ElementType.StructureMap, true));
            AddButton(buttons, "Add document map", () => AddElement(ElementType.DocumentMap, true));
            AddButton(buttons, "Remove", RemoveSelected);

            m_tree.Dock = DockStyle.Fill;
            m_tree.HideSelection = false;
            // The grid edits the Element object itself, so changes land in the collection with no
            // copy-back step.
            m_tree.AfterSelect += (_s, e) => m_properties.SelectedObject = e.Node?.Tag;
            m_properties.Dock = DockStyle.Right;
            m_properties.Width = 260;
            m_properties.ToolbarVisible = false;
            // Only the selected node's text is refreshed here, because a full RefreshTree would
            // drop the selection and clear the grid.
            m_properties.PropertyValueChanged += (_s, _e) =>
            {
                if (m_tree.SelectedNode != null)
                    m_tree.SelectedNode.Text = NodeText((Element)m_tree.SelectedNode.Tag);
            };

            // Docked controls are laid out from the last added to the first, so the bar, the
            // property grid and the splitter take their edges before the Fill tree gets the rest.
            Controls.Add(m_tree);
            Controls.Add(new Splitter { Dock = DockStyle.Right });
            Controls.Add(m_properties);
            Controls.Add(buttons);
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                // Any other type of value leaves m_elements null and the tree empty.
                m_elements = value is ImportRule ? ((ImportRule)value).StructureTree : value as ElementCollection;
                RefreshTree();
            }
        }

        /// <summary>
        /// Adds an element of that type below the selected one (asChild) or beside it; with no
        /// selection it goes to the top level.
        /// </summary>
        public Element AddElement(ElementType type, bool asChild)
        {
            if (m_elements == null)
                return null;

            Element selected = m_tree.SelectedNode?.Tag as Element;
            ElementCollection target = m_elements;
            if (selected != null)
                target = asChild ? selected.Children : FindCollection(m_elements, selected) ?? m_elements;

            var element = new Element { Type = type };
            if (type == ElementType.Folder)
                element.Value = "'New folder'";
            target.Add(element);
            // RefreshTree clears the grid, and reselecting the new node raises AfterSelect, which
            // shows it in the grid again.
            RefreshTree();
            SelectElement(m_tree.Nodes, element);
            return element;
        }

        private void RemoveSelected()
        {
            Element selected = m_tree.SelectedNode?.Tag as Element;
            if (selected == null || m_elements == null)
                return;
            if (XtraMessageBox.Show("Do you want to delete '" + NodeText(selected) + "' and everything below it?", "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // If the element is in no level, nothing is removed, but the tree is still rebuilt.
            FindCollection(m_elements, selected)?.Remove(selected);
            RefreshTree();
        }

        private void RefreshTree()
        {
            // Clearing the nodes loses the selection, so the grid is reset at the end to match.
            m_tree.BeginUpdate();
            m_tree.Nodes.Clear();
            if (m_elements != null)
                AddNodes(m_tree.Nodes, m_elements);
            m_tree.ExpandAll();
            m_tree.EndUpdate();
            m_properties.SelectedObject = null;
        }

        private static void AddNodes(TreeNodeCollection nodes, ElementCollection elements)
        {
            foreach (Element element in elements)
            {
                TreeNode node = nodes.Add(NodeText(element));
                node.Tag = element;
                // Depth-first, so child nodes keep the order of each Children collection.
                AddNodes(node.Nodes, element.Children);
            }
        }

        /// <summary>
        /// Matches by reference and stops at the first hit, returning true so the callers above
        /// stop too.
        /// </summary>
        private bool SelectElement(TreeNodeCollection nodes, Element element)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == element)
                {
                    m_tree.SelectedNode = node;
                    return true;
                }
                if (SelectElement(node.Nodes, element))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The collection (level) that holds element, searched from elements down.
        /// </summary>
        private static ElementCollection FindCollection(ElementCollection elements, Element element)
        {
            // The current level is checked before recursing, so the nearest level holding the
            // element is returned.
            if (elements.Contains(element))
                return elements;
            foreach (Element child in elements)
            {
                ElementCollection found = FindCollection(child.Children, element);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static string NodeText(Element element)
        {
            string text = element.ToString();
            // For example, Condition "x" gives ToString() + "  [if x]"; a null or empty condition
            // gives ToString() alone.
            return string.IsNullOrEmpty(element.Condition) ? text : text + "  [if " + element.Condition + "]";
        }

        private static void AddButton(Control parent, string text, System.Action click)
        {
            var button = new SimpleButton { Text = text, Width = 110 };
            button.Click += (_s, _e) => click();
            parent.Controls.Add(button);
        }
    }
}
