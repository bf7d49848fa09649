// Stand-in for DevExpress.XtraTreeList (DevExpress is not available): a tree node that holds
// its row's values by field name (shown in the tree list's TreeView), its child nodes, and the
// node-visiting operation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly TreeNode treeNode = new TreeNode();
        private readonly TreeListNodes nodes;

        public TreeListNode()
        {
            treeNode.Tag = this;
            nodes = new TreeListNodes(null, this);
        }

        internal TreeNode TreeNode
        {
            get { return treeNode; }
        }

        /// <summary>The tree list that shows the node.</summary>
        public TreeList TreeList { get; internal set; }

        public TreeListNode ParentNode { get; internal set; }

        public TreeListNodes Nodes
        {
            get { return nodes; }
        }

        public bool HasChildren
        {
            get { return nodes.Count > 0; }
        }

        public object Tag { get; set; }

        public bool Expanded
        {
            get { return treeNode.IsExpanded; }
            set { if (value) treeNode.Expand(); else treeNode.Collapse(); }
        }

        /// <summary>The value in a column, by field name or by column.</summary>
        public object this[object column]
        {
            get { return GetValue(column); }
            set { SetValue(column, value); }
        }

        public object GetValue(object column)
        {
            object value;
            return values.TryGetValue(FieldName(column), out value) ? value : null;
        }

        public void SetValue(object column, object value)
        {
            string fieldName = FieldName(column);
            values[fieldName] = value;
            if (TreeList != null)
                TreeList.OnNodeValueChanged(this, fieldName, value);
        }

        /// <summary>The value in a column as text.</summary>
        public string GetDisplayText(object column)
        {
            return Convert.ToString(GetValue(column));
        }

        private static string FieldName(object column)
        {
            DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn = column as DevExpress.XtraTreeList.Columns.TreeListColumn;
            return treeListColumn != null ? treeListColumn.FieldName : Convert.ToString(column);
        }
    }

    /// <summary>The child nodes of a node (or the top nodes of a tree list).</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> list = new List<TreeListNode>();
        private readonly TreeList treeList;
        private readonly TreeListNode owner;

        internal TreeListNodes(TreeList treeList, TreeListNode owner)
        {
            this.treeList = treeList;
            this.owner = owner;
        }

        private TreeNodeCollection ViewNodes
        {
            get { return owner != null ? owner.TreeNode.Nodes : treeList.View.Nodes; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public TreeListNode this[int index]
        {
            get { return list[index]; }
        }

        internal void Add(TreeListNode node)
        {
            node.ParentNode = owner;
            list.Add(node);
            ViewNodes.Add(node.TreeNode);
        }

        public void Remove(TreeListNode node)
        {
            if (list.Remove(node))
                node.TreeNode.Remove();
        }

        public void Clear()
        {
            list.Clear();
            ViewNodes.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    using DevExpress.XtraTreeList.Nodes;

    /// <summary>Visits tree nodes one by one.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
    }
}
