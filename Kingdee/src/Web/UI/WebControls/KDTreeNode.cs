/*
 * Holds a tree node's text, data, link, icons and check and expand state, with child nodes kept in
 * a typed, ordered collection. The child collection is created only on first read of Nodes. When
 * markup is parsed, nested node tags are routed into that collection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Kingdee.Web.UI.WebControls
{
	/// <summary>
	/// KDTreeView 的节点：由页面代码或标记加入 KDTreeView.Nodes，子节点放在 Nodes 中。
	/// </summary>
	[ToolboxItem(false)]
	[ParseChildren(true, "Nodes")]
	public class KDTreeNode : WebControl
	{
		private KDTreeNodeCollection __nodes;
		private string __text = string.Empty;
		private string __nodeData = string.Empty;
		private string __navigateUrl = string.Empty;
		private string __target = string.Empty;
		private string __imageUrl = string.Empty;
		private string __leafImageUrl = string.Empty;
		private bool __expanded;
		private bool __checkBox;
		private bool __checked;

		public KDTreeNode()
		{
		}

		/// <summary>节点显示文本</summary>
		public string Text
		{
			get { return __text; }
			set { __text = value; }
		}

		/// <summary>节点附带的数据，呈现为 Tag 属性</summary>
		public string NodeData
		{
			get { return __nodeData; }
			set { __nodeData = value; }
		}

		public string NavigateUrl
		{
			get { return __navigateUrl; }
			set { __navigateUrl = value; }
		}

		public string Target
		{
			get { return __target; }
			set { __target = value; }
		}

		/// <summary>节点文本前的图标（相对 KDTreeView.ImagesPath）</summary>
		public string ImageUrl
		{
			get { return __imageUrl; }
			set { __imageUrl = value; }
		}

		/// <summary>叶子节点在展开按钮位置显示的图标（相对 KDTreeView.ImagesPath）</summary>
		public string LeafImageUrl
		{
			get { return __leafImageUrl; }
			// Null is stored as an empty string, so this getter never returns null. The other
			// string setters store null as given.
			set { __leafImageUrl = value == null ? string.Empty : value; }
		}

		/// <summary>为真时子节点总是展开显示</summary>
		public bool Expanded
		{
			get { return __expanded; }
			set { __expanded = value; }
		}

		public bool CheckBox
		{
			get { return __checkBox; }
			set { __checkBox = value; }
		}

		public bool Checked
		{
			get { return __checked; }
			set { __checked = value; }
		}

		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		public KDTreeNodeCollection Nodes
		{
			get
			{
				// Reading Nodes allocates the collection, so HasChildNodes reads the field
				// directly to test for children without creating one.
				if (__nodes == null)
				{
					__nodes = new KDTreeNodeCollection();
				}
				return __nodes;
			}
		}

		public bool HasChildNodes
		{
			get { return __nodes != null && __nodes.Count > 0; }
		}

		protected override void AddParsedSubObject(object obj)
		{
			// Parsed objects that are not KDTreeNode, such as literal text between tags, are
			// ignored, because the base method is never called.
			if (obj is KDTreeNode)
			{
				this.Nodes.Add((KDTreeNode)obj);
			}
		}
	}

	/// <summary>
	/// KDTreeNode 的有序集合。
	/// </summary>
	public class KDTreeNodeCollection : CollectionBase
	{
		public KDTreeNode this[int index]
		{
			get { return (KDTreeNode)this.List[index]; }
		}

		public int Add(KDTreeNode node)
		{
			// Returns the zero-based index of the new entry. No duplicate check is made, so the
			// same node can be added twice.
			return this.List.Add(node);
		}

		public void Remove(KDTreeNode node)
		{
			this.List.Remove(node);
		}

		public int IndexOf(KDTreeNode node)
		{
			// Returns -1 when the node is not in the collection.
			return this.List.IndexOf(node);
		}
	}
}
