/*
 * Builds a tree of training course categories on every load: a fixed root node is added first,
 * then rows whose parentId is a known constant are attached under it, and each of those gets its
 * descendants added depth-first by matching parentId to a row's id. The query value "omitid" names
 * one category that is skipped. Because children are only reached through their parent, its whole
 * subtree is dropped with it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;

namespace HrWebUIV92.TRManage
{
	public class ClassTypeTree : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdTreeView;
        /// <summary>
        /// Rows whose parentId equals this value form the first level under the displayed root. No
        /// row with this id is itself shown.
        /// </summary>
        private const string _rootId = "3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7";
        /// <summary>
        /// Set from the query string in Page_Load before InitTreeView runs, and read by both tree
        /// builders. When the query value is absent it is null, so no id matches and nothing is
        /// skipped.
        /// </summary>
        private string _omitId;
	

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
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
            imgBtn1.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009039044261");
            imgBtn2.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009039044262");
		}
		#endregion

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ClassTypeTree));

            _omitId = Request["omitid"];

            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainClassType.GetList();
            InitTreeView(dt);
        }

        private void InitTreeView(DataTable dt)
        {
            // add rootnode
            DataRow[] rows = dt.Select(" parentId = '" + _rootId + "'");
            
            Kingdee.Web.UI.WebControls.KDTreeNode RootNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
            // The displayed root uses Guid.Empty as its ID, not _rootId.
            RootNode.ID = Guid.Empty.ToString();
            RootNode.Text = HRResource.GetResource("培训课程类别", "009039044405");
            kdTreeView.Nodes.Add(RootNode);            

            for (int i = 0; i < rows.Length; i++)
            {
                DataRow row = rows[i];
                string nodeId = row["id"].ToString();
                // Skipping here also drops every descendant, because AddSubNode is never called
                // for this id.
                if (nodeId == _omitId)
                {
                    continue ;
                }

                Kingdee.Web.UI.WebControls.KDTreeNode node = new Kingdee.Web.UI.WebControls.KDTreeNode();
                node.ID = nodeId;
                node.Text = row["name"].ToString();
                RootNode.Nodes.Add(node);

                // add nodes
                AddSubNode(dt, node, nodeId);
            }

            
       
        }

        /// <summary>
        /// Recursion stops only when a Select returns no rows for parentId. Each call rescans the
        /// whole table, so a tree of n nodes over r rows costs about n·r row checks.
        /// </summary>
        private void AddSubNode(DataTable dt, Kingdee.Web.UI.WebControls.KDTreeNode parentNode, string parentId)
        {
            DataRow[] subNodes = dt.Select(" parentId = '" + parentId + "'");
            // 根据数据创建每一个子节点
            for (int i = 0; i < subNodes.Length; i++)
            {
                string nodeId = subNodes[i]["id"].ToString();
                // Same omit rule as the first level, so the omitted category is hidden at any
                // depth.
                if (nodeId == _omitId)
                {
                    continue ;
                }

                Kingdee.Web.UI.WebControls.KDTreeNode childNode = new Kingdee.Web.UI.WebControls.KDTreeNode();
                childNode.ID = nodeId;
                childNode.Text = subNodes[i]["name"].ToString();
                parentNode.Nodes.Add(childNode);

                AddSubNode(dt, childNode, nodeId);
            }       
        }
    }
}
