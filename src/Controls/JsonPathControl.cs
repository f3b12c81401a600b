/*
 * Shows a JSON token as a checkbox tree, tagging each node with a bracket-notation path from "$"
 * and its token. User checks raise JsonPathElementChecked with that path and token, and
 * SetCheckedPaths sets checks from a path list while a flag suppresses the event.
 */
using System;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using System.Linq;

namespace Belveza.Ftp4Elo.Configuration.UI.Controls
{
    public sealed class JsonPathControl : UserControl
    {
        readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };

        JToken dataSource;

        /// <summary>
        /// True only while SetCheckedPaths runs, so TreeAfterCheck ignores checks set from code.
        /// </summary>
        bool settingChecks;

        public JsonPathControl()
        {
            Controls.Add(tree);
            tree.AfterCheck += TreeAfterCheck;
        }

        public delegate void JsonPathElementCheckedHandler(object sender, TreeNode node, string jsonPath, JToken token);

        public event JsonPathElementCheckedHandler JsonPathElementChecked;

        public JToken DataSource
        {
            get => dataSource;
            set
            {
                // Any new value rebuilds the tree from scratch, dropping earlier checks; null
                // leaves it empty.
                dataSource = value;
                tree.Nodes.Clear();

                if (value != null)
                {
                    var root = CreateNode(value, "$", "$", null);
                    tree.Nodes.Add(root);
                    root.Expand();
                }
            }
        }

        public void SetCheckedPaths(System.Collections.Generic.IEnumerable<string> paths)
        {
            // Null and empty paths are dropped and duplicates collapse in the set.
            var selected = new System.Collections.Generic.HashSet<string>(paths.Where(p => !string.IsNullOrEmpty(p)));
            settingChecks = true;
            try
            {
                foreach (TreeNode node in tree.Nodes)
                    SetCheckedPaths(node, selected);
            }
            finally
            {
                settingChecks = false;
            }
        }

        static void SetCheckedPaths(TreeNode node, System.Collections.Generic.HashSet<string> selected)
        {
            // Exact string match on the stored path; every node not in the set is unchecked.
            node.Checked = selected.Contains(((NodeInfo)node.Tag).Path);
            foreach (TreeNode child in node.Nodes)
                SetCheckedPaths(child, selected);
        }

        static TreeNode CreateNode(JToken token, string caption, string path, string propertyName)
        {
            // Leaf values show as "caption: value", containers by caption only; root property
            // "name" with "x" becomes "name: x" at path $['name'].
            var text = token is JValue value ? Convert.ToString(value.Value) : token.Type.ToString();
            var node = new TreeNode(caption + (token is JValue ? ": " + text : "")) { Tag = new NodeInfo(path, token) };

            switch (token)
            {
                case JObject obj:
                    foreach (var property in obj.Properties())
                        node.Nodes.Add(CreateNode(property.Value, property.Name, path + "['" + EscapeProperty(property.Name) + "']", property.Name));
                    break;
                // Array items get "[i]" captions and paths, so the second item of $['tags'] is
                // $['tags'][1].
                case JArray array:
                    for (var i = 0; i < array.Count; i++)
                        node.Nodes.Add(CreateNode(array[i], "[" + i + "]", path + "[" + i + "]", propertyName));
                    break;
            }

            return node;
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped, so the added escape backslashes are
        /// not doubled again: it's becomes it\'s.
        /// </summary>
        static string EscapeProperty(string name) => name.Replace("\\", "\\\\").Replace("'", "\\'");

        void TreeAfterCheck(object sender, TreeViewEventArgs e)
        {
            // The event fires for both check and uncheck; handlers read the node's Checked state.
            if (settingChecks) return;
            var info = (NodeInfo)e.Node.Tag;
            JsonPathElementChecked?.Invoke(this, e.Node, info.Path, info.Token);
        }

        sealed class NodeInfo
        {
            public NodeInfo(string path, JToken token)
            {
                Path = path;
                Token = token;
            }

            public string Path { get; }
            public JToken Token { get; }
        }
    }
}
