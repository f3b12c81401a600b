/*
 * Checks the tree-based path pickers. Each control builds a TreeView, its first child control,
 * from its DataSource, and checking a node raises an event that carries the node's path. The tests
 * collect those paths and compare them with expected XPath and bracket-notation JSONPath strings,
 * including the quoting of apostrophes and double quotes. The JSON test also shows that checks set
 * from code raise no event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Belveza.Ftp4Elo.Configuration.UI.Controls;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Belveza.Ftp4Elo.Configuration.UI.Tests
{
    public class PathPickerTests
    {
        /// <summary>
        /// Walks the tree depth-first in pre-order, yielding each node before its descendants.
        /// </summary>
        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes))
                    yield return child;
            }
        }

        [Fact]
        public void XPathPickerReportsTheXPathOfACheckedNode()
        {
            var doc = new XmlDocument();
            // The id value holds an apostrophe and the note value holds both kinds of quote, which
            // tests quoting; the two code elements test positional indexing.
            doc.LoadXml("<root><item id=\"it's\" note='say \"hi\" it&apos;s'>x</item><code>a</code><code>b</code></root>");
            var control = new XPathControl { DataSource = doc };
            var tree = (TreeView)control.Controls[0];
            var paths = new List<string>();
            control.XPathElementChecked += (sender, node, xpath, xmlNode) => paths.Add(xpath);

            var nodes = AllNodes(tree.Nodes).ToList();
            nodes.Single(n => n.Text == "item").Checked = true;
            nodes.Single(n => n.Text.StartsWith("id=")).Checked = true;
            nodes.Single(n => n.Text.StartsWith("note=")).Checked = true;
            nodes.Last(n => n.Text == "code").Checked = true;

            // Expected: a double-quoted literal for a value with an apostrophe, concat of pieces
            // when both kinds of quote occur, and [2] for the second sibling of the same name.
            Assert.Equal(new[]
            {
                "/root/item",
                "/root/item[@id=\"it's\"]",
                "/root/item[@note=concat('say \"hi\" it', \"'\", 's')]",
                "/root/code[2]",
            }, paths);
        }

        [Fact]
        public void JsonPathPickerReportsBracketPathsOfUserChecksOnly()
        {
            var control = new JsonPathControl { DataSource = JToken.Parse("{\"a\": {\"it's\": [1, 2]}}") };
            var tree = (TreeView)control.Controls[0];
            var paths = new List<string>();
            control.JsonPathElementChecked += (sender, node, path, token) => paths.Add(path + "=" + token);

            var second = AllNodes(tree.Nodes).Single(n => n.Text == "[1]: 2");
            second.Checked = true;
            Assert.Equal(new[] { "$['a']['it\\'s'][1]=2" }, paths);

            // Checks set from code raise no event, so the count stays at one, and the earlier user
            // check is cleared; only the node for $['a'] ends up checked despite the null entry.
            control.SetCheckedPaths(new[] { "$['a']", null });
            Assert.Single(paths);
            Assert.Equal(new[] { "a" }, AllNodes(tree.Nodes).Where(n => n.Checked).Select(n => n.Text));
        }
    }
}
