/*
 * Renders a tree as nested HTML tables inside a scrolling div. Nodes come from an XmlDocument when
 * one is loaded, and otherwise from the KDTreeNode collection filled from the control's markup.
 * Both RenderTreeNode overloads write one row per node with an icon cell and a label cell, recurse
 * into a child row for nested nodes, and hide child rows at or below ExpandLevel. While they run,
 * checked checkbox nodes are appended to __selectedNodes, which RenderContents then writes as an
 * XML island, so the tree must be rendered before that list is read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Xml;
using System.Web.UI.Design;
using System.Drawing.Design;

namespace Kingdee.Web.UI.WebControls
{
	[ToolboxData("<{0}:KDTreeView runat=server></{0}:KDTreeView>")]
    [ControlBuilder(typeof(KDTreeNodeControlBuilder))]
    [ParseChildren(true, "Nodes")]
	public class KDTreeView : WebControl
	{
        /// <summary>
        /// Set by DataXMLPath, DataXML or DataXMLDom; null when nothing is loaded or loading
        /// failed, which makes RenderContents fall back to Nodes.
        /// </summary>
        private XmlDocument xmldom;
        private string __dataxml;
        private string __xmlPath;
        private string __BehaviorPath = "Behaviors/";
        private int __ExpandLevel = 1;
        /// <summary>
        /// Filled only during rendering, by both RenderTreeNode overloads, and read back by
        /// RenderContents after the tree is written.
        /// </summary>
        private KDTreeNodeCollection __selectedNodes;
        private string __ImagesPath = "Images/";
        private KDTreeNodeCollection __nodes;

        /// <summary>
        /// The base tag makes the control's outer element a table, which Render wraps in a div;
        /// 166×200 pixels is the default size.
        /// </summary>
        public KDTreeView()
            : base(HtmlTextWriterTag.Table)
        {
            this.Width = Unit.Pixel(166);
            this.Height = Unit.Pixel(200);
            __selectedNodes = new KDTreeNodeCollection();
        }

        [
        Description("树型控件节点配置文件路径"),
        Editor(typeof(XmlUrlEditor), typeof(UITypeEditor)),
        Category("Data")
        ]
        public string DataXMLPath
        {
            get { return __xmlPath; }
            // Needs a live HttpContext, since the path is mapped through Server.MapPath. Any
            // failure, including a missing file, no context or bad XML, is swallowed and leaves
            // xmldom null, so the tree falls back to Nodes.
            set
            {
                __xmlPath = value;
                xmldom = new XmlDocument();
                // A null resolver stops the document from fetching external DTDs or entities while
                // loading.
                xmldom.XmlResolver = null;
                try
                {
                    xmldom.Load(this.Context.Server.MapPath(__xmlPath));
                }
                catch
                {
                    xmldom = null;
                }
            }
        }

        [Category("Data")]
        public string DataXML
        {
            get { return __dataxml; }

            set
            {
                // The raw string is kept even when parsing fails.
                __dataxml = value;

                try
                {
                    xmldom = new XmlDocument();
                    xmldom.XmlResolver = null;
                    xmldom.LoadXml(__dataxml);
                }
                catch
                {
                    xmldom = null;
                }
            }
        }

        [Browsable(false)]
        public XmlDocument DataXMLDom
        {
            // Reading this with nothing loaded installs an empty TreeViewData document. Since
            // xmldom is then non-null, RenderContents renders an empty tree instead of Nodes.
            get
            {
                if (xmldom == null)
                {
                    xmldom = new XmlDocument();
                    xmldom.LoadXml("<TreeViewData></TreeViewData>");
                }
                return xmldom;
            }
            set { xmldom = value; }

        }

        [
        Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor)),
        Category("Path"),
        DefaultValue("Behaviors/"),
        Description(" HTC文件路径")
        ]
        public string BehaviorPath
        {
            get { return __BehaviorPath; }
            set { __BehaviorPath = value; }
        }

        [
        Category("Path"),
        Description(" 各级节点图标所在路径"),
        DefaultValue("Images/"),
        Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))
        ]
        public string ImagesPath
        {
            get { return __ImagesPath; }
            set { __ImagesPath = value; }
        }

        [Category("Layout"),
        DefaultValue(1),
        Description("节点展开的级次")]
        public int ExpandLevel
        {
            get { return __ExpandLevel; }
            set { __ExpandLevel = value; }
        }

        [
        Category("Data"),
        PersistenceMode(PersistenceMode.InnerDefaultProperty),
        MergableProperty(true)
        ]
        public KDTreeNodeCollection Nodes
        {
            // Created on first use; markup children reach it through AddParsedSubObject.
            get
            {
                if (__nodes == null)
                {
                    __nodes = new KDTreeNodeCollection();
                }
                return __nodes;
            }
        }

        #region 自定义方法

        protected override void Render(HtmlTextWriter output)
        {
            // The scrolling div is written around the whole table, which is why Render calls the
            // begin, contents and end steps itself instead of the base Render.
            output.WriteLine("<div style=\"overflow:auto;height:100%;width:100%;\">");
            RenderBeginTag(output);
            RenderContents(output);
            RenderEndTag(output);
            output.WriteLine("</div>");
            // 浏览器不载入 Treeview.htc：由其替身 BehaviorLibrary/behaviors.js 开合节点
            output.WriteLine("<script src=\"" + ResolveUrl("~/BehaviorLibrary/behaviors.js") + "\"></script>");
        }

        protected override void AddAttributesToRender(HtmlTextWriter output)
        {
            base.AddAttributesToRender(output);

            // ImagesPath is joined by plain concatenation, so it must end with a slash: the
            // default gives Images/treeview_button_open.gif.
            output.AddAttribute("ExpandImage", this.ImagesPath + "treeview_button_open.gif");
            output.AddAttribute("CollapseImage", this.ImagesPath + "treeview_button_close.gif");

            // Points the table at Treeview.htc under BehaviorPath, which must likewise end with a
            // slash.
            output.AddStyleAttribute("behavior", "url(" + this.BehaviorPath + "Treeview.htc)");

            output.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "9pt");

            output.AddStyleAttribute("border-left", "solid 1px #ACA899");
            output.AddStyleAttribute("border-top", "solid 1px #ACA899");
            output.AddStyleAttribute("border-right", "solid 1px #FFFFFF");
            output.AddStyleAttribute("border-bottom", "solid 1px #FFFFFF");

            output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0px");
            output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0px");
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            output.RenderBeginTag(HtmlTextWriterTag.Tr);
            output.RenderBeginTag(HtmlTextWriterTag.Td);

            // These styles are queued for the Div below, not for the Td already opened.
            output.AddStyleAttribute("border-left", "solid 0px #716F64");
            output.AddStyleAttribute("border-top", "solid 0px #716F64");
            output.AddStyleAttribute("border-right", "solid 0px #F1EFE2");
            output.AddStyleAttribute("border-bottom", "solid 0px #F1EFE2");
            // The inner div takes the control's Width and Height so its content area matches the
            // outer size.
            output.AddStyleAttribute(HtmlTextWriterStyle.Width, this.Width.ToString());
            output.AddStyleAttribute(HtmlTextWriterStyle.Height, this.Height.ToString());
            output.AddStyleAttribute("padding-left", "2px");

            output.RenderBeginTag(HtmlTextWriterTag.Div);
            // A loaded document takes priority over Nodes, even when its root element has no
            // children, in which case nothing is written.
            if (xmldom != null)
            {
                if (xmldom.DocumentElement.HasChildNodes)
                    this.RenderTreeNode(output, xmldom.DocumentElement, 0);
                else
                    output.Write("");
            }
            else if (this.Nodes.Count > 0)
            {
                this.RenderTreeNode(output, this.Nodes, 0);
            }
            else
            {
                output.Write("");
            }
            output.RenderEndTag();
            output.RenderEndTag();

            // After the cell closes, the selected nodes go into an XML element with id
            // xmlMultiSelectedNodes inside the same row. The list is complete here only because
            // the tree above has just been rendered.
            output.AddAttribute("id", "xmlMultiSelectedNodes");
            output.RenderBeginTag("XML");
            output.RenderBeginTag("Root");

            // Rows come out in the order nodes were checked during the depth-first tree walk.
            for (int i = 0; i < __selectedNodes.Count; i++)
            {
                output.AddAttribute("ID", __selectedNodes[i].ID);
                output.AddAttribute("Text", __selectedNodes[i].Text);
                output.AddAttribute("Tag", __selectedNodes[i].NodeData);
                // Each Node element is shown or hidden by its node's Expanded flag.
                output.AddStyleAttribute("display", __selectedNodes[i].Expanded ? "block" : "none");
                output.RenderBeginTag("Node");
                output.RenderEndTag();
            }

            output.RenderEndTag();
            output.RenderEndTag();

            // Closes the single row opened at the top.
            output.RenderEndTag();
        }

        /// <summary>
        /// Writes one table for the element children of parentnode at depth level, 0 for the root's
        /// children, recursing into each element that has children.
        /// </summary>
        private void RenderTreeNode(HtmlTextWriter output, XmlNode parentnode, int level)
        {
            output.AddStyleAttribute("cursor", "default");
            output.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "9pt");
            output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "2px");
            output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "px");
            output.RenderBeginTag(HtmlTextWriterTag.Table);

            // Only element nodes get rows, but text and comment children still count, so text
            // inside an element sets HasChild.
            foreach (XmlNode node in parentnode)
            {
                if (node.NodeType != XmlNodeType.Element) continue;
                // HasChild is queued before the Tr opens, so it lands on the row.
                if (node.HasChildNodes)
                {
                    output.AddAttribute("HasChild", "true");
                }

                output.RenderBeginTag(HtmlTextWriterTag.Tr);
                output.AddStyleAttribute(HtmlTextWriterStyle.Width, "11px");
                output.RenderBeginTag(HtmlTextWriterTag.Td);
                if (node.HasChildNodes)
                {

                    // Example with ExpandLevel 1: a parent at level 0 shows the open button and
                    // its child row stays visible. A parent at level 1 shows the close button and
                    // its child row is hidden.
                    if (level >= ExpandLevel)
                        output.AddAttribute("src", this.ImagesPath + "treeview_button_close.gif");
                    else
                        output.AddAttribute("src", this.ImagesPath + "treeview_button_open.gif");
                }
                else if (node.Attributes["Src"] != null)
                {
                    // A leaf with a Src attribute gets that file under ImagesPath as its icon; a
                    // leaf without one reuses the open button.
                    output.AddAttribute("src", this.ImagesPath + node.Attributes["Src"].Value);
                }
                else
                {
                    output.AddAttribute("src", this.ImagesPath + "treeview_button_open.gif");
                }
                output.RenderBeginTag(HtmlTextWriterTag.Img);
                output.RenderEndTag();
                output.RenderEndTag();

                output.AddAttribute("nowrap", "true");
                output.RenderBeginTag(HtmlTextWriterTag.Td);

                output.AddStyleAttribute("cursor", "hand");
                output.AddStyleAttribute("overflow", "hidden");

                // ID, Tag and Text are copied onto the label as CID, Tag and Text attributes for
                // client script to read.
                if (node.Attributes["ID"] != null)
                {
                    output.AddAttribute("CID", node.Attributes["ID"].Value);
                }

                if (node.Attributes["Tag"] != null)
                {
                    output.AddAttribute("Tag", node.Attributes["Tag"].Value);
                }

                if (node.Attributes["Text"] != null)
                {
                    output.AddAttribute("Text", node.Attributes["Text"].Value);
                }

                output.RenderBeginTag(HtmlTextWriterTag.Label);

                // CheckBox and Checked count only when their value is true in any letter case.
                if (node.Attributes["CheckBox"] != null && node.Attributes["CheckBox"].Value.ToLower() == "true")
                {
                    output.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                    if (node.Attributes["Checked"] != null && node.Attributes["Checked"].Value.ToLower() == "true")
                    {
                        output.AddAttribute("checked", "true");
                        // A checked box is recorded as a new KDTreeNode copying ID, Text and Tag,
                        // with missing attributes stored as empty strings.
                        KDTreeNode n = new KDTreeNode();
                        n.ID = node.Attributes["ID"] != null ? node.Attributes["ID"].Value : "";
                        n.Text = node.Attributes["Text"] != null ? node.Attributes["Text"].Value : "";
                        n.NodeData = node.Attributes["Tag"] != null ? node.Attributes["Tag"].Value : "";
                        __selectedNodes.Add(n);
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Input);
                    output.RenderEndTag();
                }

                // An empty ImageUrl is skipped; otherwise the image is fixed at 16×16 and aligned
                // with the text.
                if (node.Attributes["ImageUrl"] != null && node.Attributes["ImageUrl"].Value != "")
                {
                    output.AddStyleAttribute(HtmlTextWriterStyle.Width, "16px");
                    output.AddStyleAttribute(HtmlTextWriterStyle.Height, "16px");
                    output.AddAttribute("align", "absmiddle");
                    output.AddAttribute("src", this.ImagesPath + node.Attributes["ImageUrl"].Value);
                    output.RenderBeginTag(HtmlTextWriterTag.Img);
                    output.RenderEndTag();
                }

                // A link is written only when NavigateUrl and Target are both present and
                // non-empty; any other case falls back to plain encoded text.
                if (node.Attributes["NavigateUrl"] != null && node.Attributes["Target"] != null)
                {
                    if (node.Attributes["NavigateUrl"].Value != "" && node.Attributes["Target"].Value != "")
                    {
                        output.AddAttribute("href", node.Attributes["NavigateUrl"].Value);
                        output.AddAttribute("target", node.Attributes["Target"].Value);
                        output.AddStyleAttribute(HtmlTextWriterStyle.Color, "black");
                        output.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, "none");
                        output.RenderBeginTag(HtmlTextWriterTag.A);
                        // A missing Text attribute writes an empty label, on all three write paths.
                        output.WriteEncodedText(node.Attributes["Text"] != null ? node.Attributes["Text"].Value : "");
                        output.RenderEndTag();
                    }
                    else
                    {
                        output.WriteEncodedText(node.Attributes["Text"] != null ? node.Attributes["Text"].Value : "");
                    }
                }
                else
                {
                    output.WriteEncodedText(node.Attributes["Text"] != null ? node.Attributes["Text"].Value : "");
                }
                // Closes the label, the text cell and the row, in that order.
                output.RenderEndTag();
                output.RenderEndTag();
                output.RenderEndTag();

                // Nested nodes go in a separate row. It holds an empty 11px cell, which indents
                // them under the icon column, and a cell with the child table at level+1.
                if (node.HasChildNodes)
                {
                    if (level >= ExpandLevel)
                    {
                        // display:none is queued for the child row about to open, so deeper levels
                        // start collapsed.
                        output.AddStyleAttribute("display", "none");
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Tr);
                    output.AddStyleAttribute(HtmlTextWriterStyle.Width, "11px");
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    output.RenderEndTag();

                    output.AddStyleAttribute("padding", "0px");
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    this.RenderTreeNode(output, node, level + 1);
                    output.RenderEndTag();
                    output.RenderEndTag();
                }
            }
            output.RenderEndTag();
        }

        /// <summary>
        /// Same layout as the XML overload, but reads KDTreeNode properties instead of attributes;
        /// CID, Tag and Text are emitted only for non-empty values.
        /// </summary>
        private void RenderTreeNode(HtmlTextWriter output, KDTreeNodeCollection parentnode, int level)
        {
            output.AddStyleAttribute("cursor", "default");
            output.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
            output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "9pt");
            output.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "2px");
            output.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "px");
            output.RenderBeginTag(HtmlTextWriterTag.Table);

            foreach (KDTreeNode node in parentnode)
            {
                if (node.HasChildNodes)
                {
                    output.AddAttribute("HasChild", "true");
                }
                output.RenderBeginTag(HtmlTextWriterTag.Tr);
                output.AddStyleAttribute(HtmlTextWriterStyle.Width, "11px");
                // Unlike the XML overload, the icon cell here also gets a fixed 14px height.
                output.AddStyleAttribute(HtmlTextWriterStyle.Height, "14px");
                output.RenderBeginTag(HtmlTextWriterTag.Td);
                if (node.HasChildNodes)
                {
                    if (level >= ExpandLevel)
                        output.AddAttribute("src", this.ImagesPath + "treeview_button_close.gif");
                    else
                        output.AddAttribute("src", this.ImagesPath + "treeview_button_open.gif");
                }
                else if (node.LeafImageUrl != string.Empty)
                {
                    // A leaf's LeafImageUrl, when not empty, replaces the default button icon.
                    output.AddAttribute("src", this.ImagesPath + node.LeafImageUrl);
                }
                else
                {
                    output.AddAttribute("src", this.ImagesPath + "treeview_button_open.gif");
                }
                output.RenderBeginTag(HtmlTextWriterTag.Img);
                output.RenderEndTag();
                output.RenderEndTag();

                output.AddAttribute("nowrap", "true");
                output.RenderBeginTag(HtmlTextWriterTag.Td);

                output.AddStyleAttribute("cursor", "hand");
                output.AddStyleAttribute("overflow", "hidden");

                if (node.ID != null && node.ID != string.Empty)
                {
                    output.AddAttribute("CID", node.ID);
                }

                if (node.NodeData != null && node.NodeData != string.Empty)
                {
                    output.AddAttribute("Tag", node.NodeData);
                }

                if (node.Text != null && node.Text != string.Empty)
                {
                    output.AddAttribute("Text", node.Text);
                }

                output.RenderBeginTag(HtmlTextWriterTag.Label);

                if (node.CheckBox)
                {
                    output.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                    if (node.Checked)
                    {
                        output.AddAttribute("checked", "true");
                        // The checked node itself, not a copy, goes into the selected list.
                        __selectedNodes.Add(node);
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Input);
                    output.RenderEndTag();
                }

                if (node.ImageUrl != null && node.ImageUrl != string.Empty)
                {
                    // No size is forced on this image, unlike the 16×16 used in the XML overload.
                    output.AddAttribute("align", "absmiddle");
                    output.AddAttribute("src", this.ImagesPath + node.ImageUrl);
                    output.RenderBeginTag(HtmlTextWriterTag.Img);
                    output.RenderEndTag();
                }

                // The link needs both NavigateUrl and Target set and non-empty; otherwise Text is
                // written without an anchor.
                if (node.NavigateUrl != null && node.NavigateUrl != string.Empty && node.Target != null && node.Target != string.Empty)
                {
                    output.AddAttribute("href", node.NavigateUrl);
                    output.AddAttribute("target", node.Target);
                    output.AddStyleAttribute(HtmlTextWriterStyle.Color, "black");
                    output.AddStyleAttribute(HtmlTextWriterStyle.TextDecoration, "none");
                    output.RenderBeginTag(HtmlTextWriterTag.A);
                    output.Write(node.Text);
                    output.RenderEndTag();
                }
                else
                {
                    output.Write(node.Text);
                }
                output.RenderEndTag();
                output.RenderEndTag();
                output.RenderEndTag();

                if (node.HasChildNodes)
                {
                    // Expanded forces the child row visible at any depth, overriding ExpandLevel;
                    // without it, rows at or below ExpandLevel start hidden.
                    if (node.Expanded)
                    {
                        output.AddStyleAttribute("display", "block");
                    }
                    else if (level >= ExpandLevel)
                    {
                        output.AddStyleAttribute("display", "none");
                    }
                    output.RenderBeginTag(HtmlTextWriterTag.Tr);
                    output.AddStyleAttribute(HtmlTextWriterStyle.Width, "11px");
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    output.RenderEndTag();

                    output.AddStyleAttribute("padding", "0px");
                    output.RenderBeginTag(HtmlTextWriterTag.Td);
                    this.RenderTreeNode(output, node.Nodes, level + 1);
                    output.RenderEndTag();
                    output.RenderEndTag();
                }
            }

            output.RenderEndTag();
        }

        /// <summary>
        /// Only KDTreeNode children parsed from markup are kept, added to Nodes. Any other parsed
        /// object, such as literal text between tags, is dropped since the base method is not
        /// called.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is KDTreeNode)
            {
                this.Nodes.Add((KDTreeNode)obj);
            }
        }

        #endregion
    }

}
