/*
 * Builds a two-level navigation tree of indicator types and their indicators. Page_Load adds a
 * root node, then, for each TargetType, calls AddTypeNode and then LoadSubNode for its indicators.
 * Every node opens in the "frmright" frame. The root and type nodes point to the welcome page, and
 * indicator nodes point to the info page with their ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Data.SqlClient;
using System.Web.Security;
using System.Resources;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HRStaticTarget;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.WebSalary
{
    /// <summary>
    /// 所有指标树形导航
    /// </summary>
    public class WebFrmLeftTree : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Filled in Page_Load with the root node, type nodes and indicator nodes.
        /// </summary>
        protected KDTreeView kdtreeview;

        //取得指标信息页面地址
        private String _url="WebSalaryTargetInfo.aspx?Target_ID=";

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.WebSalary.WebFrmLeftTree));
            
            
            ArrayList list = TargetType.GetAllTargetType();

            KDTreeNode root = new KDTreeNode();
            root.Text = HRResource.GetResource("所有指标类型", "009019029073");
            root.Target = "frmright";
            root.NavigateUrl = "../Public/EmpWelcome.aspx";
            // "NonTargetNode" marks the root and type nodes, while "TargetNode" marks the
            // indicator leaves.
            root.NodeData = "NonTargetNode";
            kdtreeview.Nodes.Add(root);

            for (int i = 0; i < list.Count; i++)
            {
                // Each element of the list must be a TargetType, or the cast throws
                // InvalidCastException.
                TargetType type = (TargetType)list[i];
                KDTreeNode typeNode = AddTypeNode(root, type);
                LoadSubNode(typeNode,type);

            }
        }

        private void LoadSubNode(KDTreeNode parentNode, TargetType type)
        {
            // An empty table leaves the type node with no children.
            DataTable dataTable = type.GetTargetsBelongTo();
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                Target target = new Target(dataTable.Rows[j]);
                KDTreeNode subNode = new KDTreeNode();
                subNode.ID = target.Target_ID.ToString();
                subNode.Text = target.Name;
                subNode.Target = "frmright";
                subNode.NodeData = "TargetNode";
                subNode.NavigateUrl = _url + target.Target_ID.ToString();
                parentNode.Nodes.Add(subNode);
            }
        }

        /// <summary>
        /// Returns the appended node so the caller can attach that type's indicators beneath it.
        /// </summary>
        private KDTreeNode AddTypeNode(KDTreeNode root, TargetType type)
        {
            KDTreeNode subNode = new KDTreeNode();
            subNode.ID = type.Type_ID.ToString();
            subNode.Text = type.TypeName;
            subNode.Target = "frmright";

            subNode.NodeData = "NonTargetNode";
            subNode.NavigateUrl = "../Public/EmpWelcome.aspx";
            root.Nodes.Add(subNode);
            return subNode;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load is subscribed before the
            // Load event is raised.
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
    }
}
