/*
 * Renders an XmlDocument as a checkable tree and reports an XPath for each node the user checks or
 * unchecks. Assigning DataSource rebuilds the tree from the document element. Each tree node's Tag
 * holds its XmlNode or XmlAttribute, and the check handler climbs from that Tag to the document to
 * build the path. Positions appear only for repeated element names, and attribute values are
 * quoted to survive embedded quotes.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System;
using System.Text;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public partial class XPathControl : UserControl
    {
        #region ctor/dtor
        #region ctor
        public XPathControl()
        {
            this.InitializeComponent();
        }
        #endregion
        #endregion

        #region Design Generated Functions
        private TreeView tvMain;
        #endregion

        #region Properties
        #region DataSource
        /// <summary>
        /// Backing field for DataSource; null means an empty tree.
        /// </summary>
        private XmlDocument m_xmlDocument = null;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public XmlDocument DataSource {
            get { return m_xmlDocument; }
            set {                        
                // Every assignment rebuilds the tree, even when the same document is assigned
                // again.
                m_xmlDocument = value;
                fillTree();
            }
        }
        #endregion
        #endregion

        #region Events
        #region XPathElementChecked
        /// <summary>
        /// Raised on every check-state change, checking and unchecking alike; subscribers read
        /// node.Checked to tell which.
        /// </summary>
        public event XPathElementCheckedHandle XPathElementChecked;
        #region Delegates
        public delegate void XPathElementCheckedHandle(object sender, TreeNode node, string xpath, XmlNode xmlNode);
        #endregion
        #endregion
        #endregion

        #region Method Implementation
        private void fillTree()
        {
            tvMain.Nodes.Clear();
            // With no document the tree is left empty after clearing.
            if (this.DataSource == null) return;

            XmlElement xmlElement = m_xmlDocument.DocumentElement;
            
            fillNode(xmlElement, tvMain.Nodes, true);

            tvMain.ExpandAll();
        }

        /// <summary>
        /// With includeNode true the loop runs twice: pass 1 adds parentNode itself and redirects
        /// parentCollection to its tree node, and pass 2 adds the children there. With false only
        /// the children pass runs. Attributes become "name=value" nodes placed before child
        /// elements. Text nodes show their value instead of "#text", and other node types keep
        /// their Name, such as "#comment".
        /// </summary>
        private void fillNode(XmlNode parentNode, System.Windows.Forms.TreeNodeCollection parentCollection, bool includeNode)
        {
            int iStart = 1;
            int iEnd = 1;

            if (includeNode) iEnd = 2;

            for (int j = iStart; j <= iEnd; j++)
            {
                IEnumerable xmlNodes = null;

                if (j != iEnd) xmlNodes = new XmlNode[] { parentNode };
                else xmlNodes = parentNode.ChildNodes;

                foreach (XmlNode xmlNode in xmlNodes)
                {
                    TreeNode dummyNode = null;

                    parentCollection.Add(dummyNode = new System.Windows.Forms.TreeNode(xmlNode.Name));
                    dummyNode.Tag = xmlNode;

                    if (xmlNode is XmlElement)
                    {
                        foreach (XmlAttribute xmlAttribute in ((XmlElement)xmlNode).Attributes)
                        {
                            TreeNode subdummyNode = dummyNode.Nodes.Add(xmlAttribute.Name + "=" + xmlAttribute.Value);
                            subdummyNode.Tag = xmlAttribute;
                        }

                        if (j == iEnd) fillNode(xmlNode, dummyNode.Nodes, false);
                        else parentCollection = dummyNode.Nodes;
                    }
                    else if (xmlNode is XmlText)
                    {
                        dummyNode.Text = ((XmlText)xmlNode).Value;                                        
                    }
                }
            }
        }
        #endregion

        #region Static Methods
        private static string FindXPath(XmlNode node)
        {
            StringBuilder builder = new StringBuilder();

            while (node != null)
            {
                switch (node.NodeType)
                {
                    case XmlNodeType.Attribute:
                        builder.Insert(0, "[@" + node.Name + "=" + QuoteXPathLiteral(node.Value) + "]");
                        node = ((XmlAttribute)node).OwnerElement;
                        break;
                    case XmlNodeType.Element:
                        // A position is added only where a same-named sibling comes first, so
                        // the path of any other element stays as stored in the meta formats.
                        int index = FindElementIndex((XmlElement)node);
                        builder.Insert(0, "/" + node.Name + (index > 1 ? "[" + index + "]" : string.Empty));
                        node = node.ParentNode;
                        break;
                    case XmlNodeType.Document:
                        return builder.ToString();
                    case XmlNodeType.Text:
                        node = node.ParentNode;
                        break;
                    default:
                        //we just choose to ignore the rest
                        node = node.ParentNode;
                        break;
                }
            }
            throw new ArgumentException("Node was not in a document");
        }

        /// <summary>
        /// XPath 1.0 literals have no escape character. A value without an apostrophe uses single
        /// quotes, and null gives ''. A value without a double quote uses double quotes. A value
        /// with both is split with concat, e.g. a'b"c becomes concat('a', "'", 'b"c').
        /// </summary>
        private static string QuoteXPathLiteral(string value)
        {
            if (value == null || !value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// Returns the 1-based position among same-named element siblings, counting only elements
        /// with that name; the document element is always 1.
        /// </summary>
        private static int FindElementIndex(XmlElement element)
        {
            XmlNode parentNode = element.ParentNode;

            if (parentNode is XmlDocument)
            {
                return 1;
            }

            XmlElement parent = (XmlElement)parentNode;
            int index = 1;
            foreach (XmlNode candidate in parent.ChildNodes)
            {
                if (candidate is XmlElement && candidate.Name == element.Name)
                {
                    if (candidate == element)
                    {
                        return index;
                    }
                    index++;
                }
            }
            throw new ArgumentException("Couldn't find element within parent");
        }
        #endregion

        private void tvMain_AfterCheck(object sender, TreeViewEventArgs e)
        {
            bool isChecked = e.Node.Checked;

            // The cast holds because fillNode sets every tree node's Tag to an XmlNode.
            if (XPathElementChecked != null) XPathElementChecked(this, e.Node, FindXPath((XmlNode)e.Node.Tag), ((XmlNode)e.Node.Tag));
        }
    }
}
