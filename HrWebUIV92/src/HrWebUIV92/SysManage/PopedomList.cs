/*
 * Displays the permission list for group class 1 as a read-only tree, with no checkboxes and a
 * client click handler attached as an attribute. The tree is rebuilt on every request, postbacks
 * included. InitTreeView picks the name column for the current culture once and hands it to the
 * recursive GetTreeNodes, which builds every level below the root.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;


namespace HrWebUIV92.SysManage
{
    public class PopedomList : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDTreeView treeView;

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PopedomList));

            this.treeView.Attributes.Add("MOnClick", "return f_onclick();");
            InitTreeView();
        }

        private void InitTreeView()
        {
            DataTable dataTable = new System.Data.DataTable();

            ///根节点
            Kingdee.Web.UI.WebControls.KDTreeNode rootNode;
            rootNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
            rootNode.Text = HRResource.GetResource("所有权限", "009019028390");
            rootNode.Expanded = false;
            this.treeView.Nodes.Add(rootNode);

            dataTable = Right.GetPermissionListData(1);
            DataRow[] rows = dataTable.Select("(TreeLevel = 1) AND (Name Not Like '工作流权限%')", "Sequence");

            // Name is the default column; "zh-cht" selects Name_CHT and "en" selects Name_EN, both
            // compared in lower case.
            string nodeNameField = "Name";
            if (CultureName.ToLower() == "zh-cht")
                nodeNameField = "Name_CHT";
            else if (CultureName.ToLower() == "en")
                nodeNameField = "Name_EN";

            Kingdee.Web.UI.WebControls.KDTreeNode[] nodes = GetTreeNodes(rows, dataTable, nodeNameField);
            foreach (Kingdee.Web.UI.WebControls.KDTreeNode node in nodes)
            {
                node.CheckBox = false;
                node.ImageUrl = @"..//images/folder.gif";
                // Overwrites the second-level label that GetTreeNodes gave these nodes, so only
                // the top-level nodes carry the first-level label.
                node.NodeData = HRResource.GetResource("一级菜单", "009019027992");

                rootNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Creates one node per row, using the row ID as the node ID and the second-level label as
        /// NodeData, then recurses on the rows whose ParentId equals that ID. Every nested node
        /// keeps that label, shows the folder image and has no checkbox. Recursion stops at rows
        /// with no children.
        /// </summary>
        private Kingdee.Web.UI.WebControls.KDTreeNode[] GetTreeNodes(DataRow[] dataRows, DataTable dataTable, String nameValue)
        {
            Kingdee.Web.UI.WebControls.KDTreeNode[] nodes = new Kingdee.Web.UI.WebControls.KDTreeNode[dataRows.Length];
            for (int i = 0; i < dataRows.Length; i++)
            {
                string nodeID = dataRows[i]["ID"].ToString();
                nodes[i] = new Kingdee.Web.UI.WebControls.KDTreeNode();
                nodes[i].Text = (String)dataRows[i][nameValue];
                nodes[i].Expanded = false;
                nodes[i].ID = nodeID;
                nodes[i].NodeData = HRResource.GetResource("二级菜单", "009019027991");

                DataRow[] rows = dataTable.Select("ParentId = '" + nodeID + "'");

                Kingdee.Web.UI.WebControls.KDTreeNode[] childNodes = GetTreeNodes(rows, dataTable, nameValue);
                foreach (Kingdee.Web.UI.WebControls.KDTreeNode childNode in childNodes)
                {
                    childNode.CheckBox = false;
                    childNode.ImageUrl = @"..//images/folder.gif";
                    nodes[i].Nodes.Add(childNode);
                    nodes[i].NodeData = HRResource.GetResource("二级菜单", "009019027991");
                }
            }
            return nodes;
        }
    }
}
