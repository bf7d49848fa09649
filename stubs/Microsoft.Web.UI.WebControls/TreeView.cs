// Stand-in for the IE Web Controls (Microsoft.Web.UI.WebControls), which cannot be had here.
// TreeView: nodes kept in view state, rendered as nested lists; a click on a node without a
// NavigateUrl posts back its index ("0.2.1") and selects it, check boxes post their state; a node's
// NodeData is readable on the client (attribute nodedata).
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
    /// <summary>The base of tree nodes: the image a node shows (pages set it through a cast to TreeBase).</summary>
    public abstract class TreeBase
    {
        public string ImageUrl { get; set; } = string.Empty;
    }

    public class TreeNode : TreeBase
    {
        private TreeNodeCollection _nodes;
        internal TreeNode Parent;
        internal TreeNodeCollection Owner;

        public string ID { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public string NodeData { get; set; } = string.Empty;
        public string NavigateUrl { get; set; } = string.Empty;
        public string Target { get; set; } = string.Empty;
        public string ExpandedImageUrl { get; set; } = string.Empty;
        public string SelectedImageUrl { get; set; } = string.Empty;
        public bool Expanded { get; set; }
        public bool CheckBox { get; set; }
        public bool Checked { get; set; }

        public TreeNodeCollection Nodes
        {
            get
            {
                if (_nodes == null) _nodes = new TreeNodeCollection(this);
                return _nodes;
            }
        }

        /// <summary>The path of positions from the root, e.g. "0.2.1" for the second child of the third child of the first root.</summary>
        public string GetNodeIndex()
        {
            if (Owner == null) return string.Empty;
            string own = Owner.IndexOf(this).ToString();
            return Parent == null ? own : Parent.GetNodeIndex() + "." + own;
        }

        internal object Save()
        {
            object[] children = new object[Nodes.Count];
            for (int i = 0; i < children.Length; i++) children[i] = Nodes[i].Save();
            return new object[] { ID, Text, NodeData, NavigateUrl, Target, ImageUrl, ExpandedImageUrl, SelectedImageUrl, Expanded, CheckBox, Checked, children };
        }

        internal static TreeNode Load(object state)
        {
            object[] s = (object[])state;
            TreeNode n = new TreeNode();
            n.ID = (string)s[0]; n.Text = (string)s[1]; n.NodeData = (string)s[2]; n.NavigateUrl = (string)s[3];
            n.Target = (string)s[4]; n.ImageUrl = (string)s[5]; n.ExpandedImageUrl = (string)s[6]; n.SelectedImageUrl = (string)s[7];
            n.Expanded = (bool)s[8]; n.CheckBox = (bool)s[9]; n.Checked = (bool)s[10];
            foreach (object child in (object[])s[11]) n.Nodes.Add(Load(child));
            return n;
        }
    }

    public class TreeNodeCollection : IEnumerable
    {
        private readonly ArrayList _list = new ArrayList();
        private readonly TreeNode _parent;

        public TreeNodeCollection() { }

        internal TreeNodeCollection(TreeNode parent) { _parent = parent; }

        public int Count { get { return _list.Count; } }

        public TreeNode this[int index] { get { return (TreeNode)_list[index]; } }

        public void Add(TreeNode node)
        {
            node.Parent = _parent;
            node.Owner = this;
            _list.Add(node);
        }

        public void Remove(TreeNode node) { _list.Remove(node); }

        public void Clear() { _list.Clear(); }

        public int IndexOf(TreeNode node) { return _list.IndexOf(node); }

        public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
    }

    [ParseChildren(true, "Nodes")]
    public class TreeView : WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        private TreeNodeCollection _nodes = new TreeNodeCollection();

        public TreeView() : base(HtmlTextWriterTag.Div) { }

        public event EventHandler SelectedIndexChange;

        public TreeNodeCollection Nodes { get { return _nodes; } }

        /// <summary>Nodes above this depth start expanded (-1: all).</summary>
        public int ExpandLevel
        {
            get { object o = ViewState["ExpandLevel"]; return o == null ? 0 : (int)o; }
            set { ViewState["ExpandLevel"] = value; }
        }

        public string SelectedNodeIndex
        {
            get { object o = ViewState["SelectedNodeIndex"]; return o == null ? "0" : (string)o; }
            set { ViewState["SelectedNodeIndex"] = value; }
        }

        public string ImageUrl
        {
            get { object o = ViewState["ImageUrl"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ImageUrl"] = value; }
        }

        public string ExpandedImageUrl
        {
            get { object o = ViewState["ExpandedImageUrl"]; return o == null ? string.Empty : (string)o; }
            set { ViewState["ExpandedImageUrl"] = value; }
        }

        /// <summary>The node at an index path such as "0.2.1", or null when the path leads nowhere.</summary>
        public TreeNode GetNodeFromIndex(string index)
        {
            if (index == null || index.Length == 0) return null;
            TreeNodeCollection level = _nodes;
            TreeNode node = null;
            foreach (string part in index.Split('.'))
            {
                int i;
                if (!int.TryParse(part, out i) || i < 0 || i >= level.Count) return null;
                node = level[i];
                level = node.Nodes;
            }
            return node;
        }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is TreeNode) _nodes.Add((TreeNode)obj);
        }

        protected override object SaveViewState()
        {
            object[] nodes = new object[_nodes.Count];
            for (int i = 0; i < nodes.Length; i++) nodes[i] = _nodes[i].Save();
            return new object[] { base.SaveViewState(), nodes };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] s = (object[])savedState;
            if (s == null) return;
            base.LoadViewState(s[0]);
            _nodes.Clear();
            foreach (object n in (object[])s[1]) _nodes.Add(TreeNode.Load(n));
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null) Page.RegisterRequiresPostBack(this);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderNodes(writer, _nodes, 0);
        }

        private void RenderNodes(HtmlTextWriter writer, TreeNodeCollection nodes, int level)
        {
            if (nodes.Count == 0) return;
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (TreeNode node in nodes)
            {
                string index = node.GetNodeIndex();
                bool open = node.Expanded || ExpandLevel < 0 || level < ExpandLevel;
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                if (node.CheckBox)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                    writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + ":" + index);
                    if (node.Checked) writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    writer.RenderEndTag();
                }
                string image = index == SelectedNodeIndex && !string.IsNullOrEmpty(node.SelectedImageUrl) ? node.SelectedImageUrl
                    : open && node.Nodes.Count > 0 ? First(node.ExpandedImageUrl, ExpandedImageUrl, node.ImageUrl, ImageUrl)
                    : First(node.ImageUrl, ImageUrl);
                if (!string.IsNullOrEmpty(image))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(image));
                    writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                }
                if (!string.IsNullOrEmpty(node.NavigateUrl))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, node.NavigateUrl);
                    if (!string.IsNullOrEmpty(node.Target)) writer.AddAttribute(HtmlTextWriterAttribute.Target, node.Target);
                }
                else if (Page != null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, index));
                }
                if (!string.IsNullOrEmpty(node.ID)) writer.AddAttribute("nodeid", node.ID);
                // 节点数据交给浏览器端脚本（如职位树的 "Position,名称,ID"）
                if (!string.IsNullOrEmpty(node.NodeData)) writer.AddAttribute("nodedata", node.NodeData);
                if (index == SelectedNodeIndex) writer.AddAttribute(HtmlTextWriterAttribute.Class, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.WriteEncodedText(node.Text ?? string.Empty);
                writer.RenderEndTag();
                if (node.Nodes.Count > 0)
                {
                    if (!open) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    RenderNodes(writer, node.Nodes, level + 1);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        private static string First(params string[] values)
        {
            foreach (string v in values) if (!string.IsNullOrEmpty(v)) return v;
            return string.Empty;
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (GetNodeFromIndex(eventArgument) == null || eventArgument == SelectedNodeIndex) return;
            SelectedNodeIndex = eventArgument;
            if (SelectedIndexChange != null) SelectedIndexChange(this, EventArgs.Empty);
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            SetChecked(_nodes, postCollection);
            return false;
        }

        private void SetChecked(TreeNodeCollection nodes, NameValueCollection post)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.CheckBox) node.Checked = post[UniqueID + ":" + node.GetNodeIndex()] != null;
                SetChecked(node.Nodes, post);
            }
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { }
    }
}
