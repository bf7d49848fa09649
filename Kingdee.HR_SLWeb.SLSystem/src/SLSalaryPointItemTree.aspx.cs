/*
 * Fills a tree view with the salary items on the first load. Each table row becomes one node, with
 * FID as its ID and FItemName as its text. Postbacks do not rebuild the tree. The response is
 * marked to expire at once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI.UserControls.Tree;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using KDTreeView = Kingdee.ERP.Web.UI.WebControls.KDTreeView;

namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLSalaryItemTree 的摘要说明。
	/// </summary>
	public partial class SLSalaryItemTree : KDBasePage
    {        
        protected KDErpButton imgBtn1;
        protected KDErpButton imgBtn2;
        protected KDTreeView kdtreeview;
    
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            imgBtn1.Text = HRResource.GetResource("确定", "009024037155");
            imgBtn2.Text = HRResource.GetResource("取消", "009024037156");      
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SLSalaryItemTree));
            // An Expires of zero makes the browser treat the page as already stale, so it fetches
            // a fresh tree each time instead of reusing a cached one.
            Response.Expires=0;
            if (!IsPostBack)
            {
                Init_TreeView();
                // Set after the nodes have been added. It controls how many levels are shown open
                // when the tree first renders.
                kdtreeview.ExpandLevel = 3;//设置展开层数;
            }

		}


        private void Init_TreeView()
        {

            SalaryItemTree tree = new SalaryItemTree();
            DataTable dt = tree.GetSalaryItemTree();

            // Every row is added as a top-level node. No parent column is read, so the tree's
            // structure is exactly the table's row order.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                KDTreeNode NewNode = new KDTreeNode();
                NewNode.ID = dt.Rows[i]["FID"].ToString();
                NewNode.Text = dt.Rows[i]["FItemName"].ToString();
                kdtreeview.Nodes.Add(NewNode);
            }

        }

	}
}
