/*
 * Builds a two-level tree of level score groups. There is one root, whose caption depends on
 * pageType, and one child per group row, each linking into the right-hand frame's list page.
 * Page_Load reads pageType on every request but builds the tree only on the first load. The
 * refresh link reloads this page with the same pageType.
 */
#region Using

using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

#endregion
namespace HrWebUIV92.AppraisalBase
{
	/// <summary>
	/// LevelScoreGroupTree 的摘要说明。
	/// </summary>
	public class LevelScoreGroupTree : Kingdee.HR.Base.KDBasePage
	{
        protected KDTreeView kdtreeview;
        protected LinkButton lbRefresh;

        /// <summary>
        /// 默认树节点的ID
        /// </summary>
        protected string SelectedID = "";
        /// <summary>
        /// Group links are built by appending the group id and then "&amp;pageType=", so this
        /// prefix must keep groupId as its last parameter.
        /// </summary>
        private string _url = "LevelScoreList.aspx?selectType=tree&groupId=";
        public int pageType = 0;
		private void Page_Load(object sender, System.EventArgs e)
		{           
            // 在此处放置用户代码以初始化页面

            //加载多语言文件
            PrepareResources(typeof(LevelScoreGroupTree));
            //评分等级分组和绩效等级分组
            if (Request.QueryString["pageType"] != null && Request.QueryString["pageType"] != "")
            {
                // Convert.ToInt32 throws on a non-numeric value; an absent or empty value leaves
                // pageType at 0.
                pageType = Convert.ToInt32(Request.QueryString["pageType"]);
            }
			// 页面初始化的时候作绑定处理
			if (!IsPostBack)
			{
                DataTable dt = LevelScoreGroup.List(pageType);
                this.Init_TreeView(dt);
			}
		}

        private void Init_TreeView(DataTable dt)
        {
            KDTreeNode rnode = new KDTreeNode();
            // Only pageType 2 gets the performance level caption; 1, 0 and any other value share
            // the score level caption.
            if (pageType == 1)
            {    
                rnode.Text = HRResource.GetResource("评分等级分组名称", "009036040689");
            }
            else if (pageType == 2)
            {
                rnode.Text = HRResource.GetResource("绩效等级分组名称", "009036040691");
            }
            else
            {
                rnode.Text = HRResource.GetResource("评分等级分组名称", "009036040689");
            }
            
            this.kdtreeview.Nodes.Add(rnode);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                KDTreeNode snode = new KDTreeNode();
                ((System.Web.UI.Control)snode).ID = dt.Rows[i]["id"].ToString();

                // A row whose IsDefault is "1" gets a default suffix and its id goes to
                // SelectedID; if several rows are marked default, the last one wins.
                if (dt.Rows[i]["IsDefault"].ToString() == "1")
                {
                    SelectedID = dt.Rows[i]["id"].ToString();
                    snode.Text = dt.Rows[i]["name"].ToString() + "(" + HRResource.GetResource("默认", "009036040652") + ")";
                }
                else
                {
                    snode.Text = dt.Rows[i]["name"].ToString();
                }
                snode.Target = "right";
                // For id abc and pageType 2 this gives
                // LevelScoreList.aspx?selectType=tree&groupId=abc&pageType=2.
                snode.NavigateUrl = _url + dt.Rows[i]["id"].ToString() + "&pageType=" + pageType;
                rnode.Nodes.Add(snode);
            }
        }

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
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("LevelScoreGroupTree.aspx?pageType=" + pageType);
        }

    }


}
