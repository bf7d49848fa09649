// Stand-in for DevExpress.XtraTreeList (continued): the tree list as a Windows Forms TreeView whose
// nodes carry their row's values by column; a node shows its first column's value.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowVertLines { get; set; }
        public bool ShowRoot { get; set; }
    }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            OldNode = oldNode;
            Node = node;
        }

        public TreeListNode OldNode { get; private set; }
        public TreeListNode Node { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value)
        {
            Column = column;
            Node = node;
            Value = value;
        }

        public TreeListColumn Column { get; private set; }
        public TreeListNode Node { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>Asks for the editor of a node's cell; RepositoryItem starts as the column's editor.</summary>
    public class GetCustomNodeCellEditEventArgs : EventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListColumn column, TreeListNode node, RepositoryItem repositoryItem)
        {
            Column = column;
            Node = node;
            RepositoryItem = repositoryItem;
        }

        public TreeListColumn Column { get; private set; }
        public TreeListNode Node { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    /// <summary>The selected nodes: the focused one.</summary>
    public class TreeListMultiSelection
    {
        private readonly TreeList treeList;

        internal TreeListMultiSelection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public int Count
        {
            get { return treeList.FocusedNode == null ? 0 : 1; }
        }

        public TreeListNode this[int index]
        {
            get
            {
                if (index != 0 || treeList.FocusedNode == null)
                    throw new ArgumentOutOfRangeException("index");
                return treeList.FocusedNode;
            }
        }
    }

    /// <summary>The tree list: a TreeView of its nodes; columns name the values a node holds.</summary>
    public class TreeList : UserControl, ISupportInitialize
    {
        private readonly TreeView view = new TreeView();
        private readonly TreeListColumnCollection columns;
        private readonly TreeListNodes nodes;
        private readonly TreeListOptionsView optionsView = new TreeListOptionsView();
        private readonly TreeListMultiSelection selection;
        private TreeListNode focusedNode;

        public TreeList()
        {
            columns = new TreeListColumnCollection(this);
            nodes = new TreeListNodes(this, null);
            selection = new TreeListMultiSelection(this);
            view.Dock = DockStyle.Fill;
            view.HideSelection = false;
            Controls.Add(view);
            view.AfterSelect += delegate(object sender, TreeViewEventArgs e) { FocusedNode = e.Node == null ? null : (TreeListNode)e.Node.Tag; };
            view.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
            view.MouseDown += delegate(object sender, MouseEventArgs e) { OnMouseDown(e); };
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;

        internal TreeView View
        {
            get { return view; }
        }

        public TreeListColumnCollection Columns
        {
            get { return columns; }
        }

        public TreeListNodes Nodes
        {
            get { return nodes; }
        }

        public TreeListOptionsView OptionsView
        {
            get { return optionsView; }
        }

        public TreeListMultiSelection Selection
        {
            get { return selection; }
        }

        /// <summary>The focused node; setting it selects it and raises FocusedNodeChanged.</summary>
        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (focusedNode == value)
                    return;
                TreeListNode old = focusedNode;
                focusedNode = value;
                if (value != null && view.SelectedNode != value.TreeNode)
                    view.SelectedNode = value.TreeNode;
                if (FocusedNodeChanged != null)
                    FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }

        /// <summary>Adds a node under parentNode (null: at the top); nodeData is its values by column, or its first value.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            TreeListNodes owner = parentNode == null ? nodes : parentNode.Nodes;
            TreeListNode node = new TreeListNode();
            node.TreeList = this;
            object[] values = nodeData as object[];
            if (values != null)
            {
                for (int i = 0; i < values.Length && i < columns.Count; i++)
                    node.SetValue(columns[i].FieldName, values[i]);
            }
            else if (nodeData != null && columns.Count > 0)
            {
                node.SetValue(columns[0].FieldName, nodeData);
            }
            owner.Add(node);
            return node;
        }

        /// <summary>Adds a node under the node with the given index among the top nodes; -1 adds a top node.</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return AppendNode(nodeData, parentNodeId >= 0 && parentNodeId < nodes.Count ? nodes[parentNodeId] : null);
        }

        public void ClearNodes()
        {
            nodes.Clear();
            FocusedNode = null;
        }

        public void ExpandAll()
        {
            view.ExpandAll();
        }

        public void CollapseAll()
        {
            view.CollapseAll();
        }

        public void BeginUpdate()
        {
            view.BeginUpdate();
        }

        public void EndUpdate()
        {
            view.EndUpdate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Runs the operation on every node, depth first.</summary>
        public void NodesIterator_DoOperation(DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation operation)
        {
            Visit(nodes, operation);
        }

        private static void Visit(TreeListNodes list, DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation operation)
        {
            foreach (TreeListNode node in list)
            {
                operation.Execute(node);
                Visit(node.Nodes, operation);
            }
        }

        internal void OnNodeValueChanged(TreeListNode node, string fieldName, object value)
        {
            if (columns.Count > 0 && string.Equals(columns[0].FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                node.TreeNode.Text = Convert.ToString(value);
        }

        /// <summary>Raised for an edit of a node's cell: CustomNodeCellEdit picks the editor, CellValueChanged follows the change.</summary>
        internal void RaiseCellValueChanged(TreeListColumn column, TreeListNode node, object value)
        {
            if (CellValueChanged != null)
                CellValueChanged(this, new CellValueChangedEventArgs(column, node, value));
        }

        internal RepositoryItem RaiseCustomNodeCellEdit(TreeListColumn column, TreeListNode node)
        {
            GetCustomNodeCellEditEventArgs e = new GetCustomNodeCellEditEventArgs(column, node, column == null ? null : column.ColumnEdit);
            if (CustomNodeCellEdit != null)
                CustomNodeCellEdit(this, e);
            return e.RepositoryItem;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            AllowEdit = true;
        }

        public bool AllowEdit { get; set; }
        public bool AllowSort { get; set; }
        public bool AllowMove { get; set; }
        public bool ReadOnly { get; set; }
    }

    /// <summary>A column of the tree list: the name of a value its nodes hold.</summary>
    public class TreeListColumn
    {
        private readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();

        public TreeListColumn()
        {
            Visible = true;
        }

        public string FieldName { get; set; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public RepositoryItem ColumnEdit { get; set; }

        public TreeListOptionsColumn OptionsColumn
        {
            get { return optionsColumn; }
        }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        private readonly TreeList treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            this.treeList = treeList;
        }

        public TreeListColumn this[string fieldName]
        {
            get { return Find(delegate(TreeListColumn c) { return string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase); }); }
        }
    }
}
