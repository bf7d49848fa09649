/*
 * Shows competency categories as a tree whose nodes open CompetencyList.aspx in the frmright
 * frame, and deletes a selected category. Page_Load calls LoginLib.CheckDog("sz") only on the
 * first request, but reloads CompetencyCategory.List() and rebuilds the tree on every request,
 * postbacks included. Init_TreeView adds the rows with flevel 1 under a root node, and AddSubNode
 * then recurses down through parentId. The delete handler reads the category id from hdCategoryId
 * and refuses while the category has children or competency references. Otherwise it deletes the
 * category, and when that was the parent's last child it also saves the parent as a leaf in a
 * transaction.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.WorkFlowManager;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	///		CompetencyCategoryList 的摘要说明。
	/// </summary>
	public class CompetencyCategoryList : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
		protected System.Web.UI.WebControls.LinkButton lbRefresh;
		protected System.Web.UI.WebControls.LinkButton lbnDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCategoryId;
		protected System.Web.UI.WebControls.Literal ltscript; 
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.PrepareResources(typeof(CompetencyCategoryList));
            MyBanner1.text = HRResource.GetResource("素质指标类型", "009039048061");

            if (!IsPostBack)
            {
                try
                {
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("sz");
                }
                catch (Exception error)
                {
                    // When the check throws, the error page takes over and the return skips
                    // loading the tree.
                    KDBasePage.RedirectErrorPage(this, error);
                    return;
                }
            }
            // One table holds every category, and both tree methods filter it with
            // DataTable.Select instead of querying each level.
            DataTable dt = CompetencyCategory.List();
            this.Init_TreeView(dt);            
		}
        /// <summary>
		/// 初始化TREE.
		/// </summary>
		private void Init_TreeView(DataTable dt)
		{    
            
            // The incoming flag is URL-encoded once and appended to every node link, so a flag of
            // "a b" is forwarded as flag=a+b. A missing flag gives an empty value.
            string encodedFlag = (Request["flag"] == null) ? "" : HttpUtility.UrlEncode(Request["flag"]);
            // Level为0的表示TreeView的头一级菜单，会有checkBox.
            DataRow[] drs = dt.Select(" flevel = 1 ");

            // The root has no id, so its link carries type=root with an empty categoryId.
            KDTreeNode tnroot = new KDTreeNode();
            tnroot.Text = HRResource.GetResource("素质指标类型", "009039048061");
            tnroot.Target = "frmright";
            tnroot.NodeData = "root";
            tnroot.NavigateUrl = "CompetencyList.aspx?type=root&categoryId=" + "&flag=" + encodedFlag + "&multi=true";
            kdtreeview.Nodes.Add(tnroot);

            for (int i = 0; i < drs.Length; i++)
            {
                KDTreeNode tn = new KDTreeNode();
                tn.ID = drs[i]["id"].ToString();
                tn.Text = drs[i]["name"].ToString();
                tn.Target = "frmright";
                // Only nodes at flevel 1 carry the IsLeaf value as NodeData; nodes added by
                // AddSubNode leave it unset.
                tn.NodeData = drs[i]["IsLeaf"].ToString();
                // For id 7 and no flag, the link is
                // CompetencyList.aspx?type=subnode&categoryId=7&flag=&multi=true.
                tn.NavigateUrl = _url + drs[i]["id"].ToString() + "&flag=" + encodedFlag + "&multi=true";
                tnroot.Nodes.Add(tn);
                this.AddSubNode(dt, tn, drs[i]["id"].ToString());
            }
        }

        /// <summary>
		/// 添加子节点.
		/// </summary>
        private void AddSubNode(DataTable dt,KDTreeNode parentNode, string parentId)
		{
			// Each matching child is attached and gets its whole subtree before the next sibling
			// is added, so sibling order follows the row order from Select. The recursion stops
			// only where no row names the id as its parentId, so the parentId links must form a
			// tree.
			DataRow[] drs = dt.Select(" parentId = '"+parentId+"'");
            // This is recomputed on each recursive call and yields the same value as in
            // Init_TreeView.
            string encodedFlag = (Request["flag"] == null) ? "" : HttpUtility.UrlEncode(Request["flag"]);
            for (int i = 0; i < drs.Length; i++)
			{
                KDTreeNode tn = new KDTreeNode();
                tn.ID = drs[i]["id"].ToString();
                tn.Text = drs[i]["name"].ToString();
                tn.Target = "frmright";
                tn.NavigateUrl = _url + drs[i]["id"].ToString() + "&flag=" + encodedFlag + "&multi=true";
                parentNode.Nodes.Add(tn);
                this.AddSubNode(dt, tn, drs[i]["id"].ToString());
			}
		}
		/// <summary>
		/// _url属性
		/// </summary>
		private string _url = "CompetencyList.aspx?type=subnode&categoryId=";
		#region WebForm 设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET SDesigner 所必需的。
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
			this.lbnDelete.Click += new System.EventHandler(this.lbnDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
        #endregion

        private void lbRefresh_Click(object sender, System.EventArgs e)
        {
        }
		private void lbnDelete_Click(object sender, System.EventArgs e)
		{
            // hdCategoryId must hold the selected category's id as a GUID string; it is parsed
            // before the try block.
            Guid categoryId = new Guid(this.hdCategoryId.Value);
            DataTable dtChild = CompetencyCategory.ChildList(categoryId);
            // A category with sub-categories is never deleted; a warning script is registered
            // instead.
            if (dtChild.Rows.Count > 0)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("请先删除该素质指标类型下的子类型！", "009039048062"), HRResource.GetResource("请先删除该素质指标类型下的子类型，再删除该素质指标类型！", "009039048063")));
                return;
            }
            // Deletion is likewise blocked while any competency references the category.
            if (CompetencyCategory.IsExistCompRef(categoryId))
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("请先删除该素质指标类型下的素质指标！", "009039048064"), HRResource.GetResource("请先删除该素质指标类型下的素质指标，再删除该素质指标类型！", "009039048065")));
                return;
            }
            try
            {
                CompetencyCategory cmpc = new CompetencyCategory(categoryId);
                Guid newParentId = cmpc.ParentID;
                CompetencyCategory cmpcNew = new CompetencyCategory(newParentId);
                // The parent is marked as a leaf here but saved only on the single-child path
                // below.
                cmpcNew.IsLeaf = true;

                dtChild = CompetencyCategory.ChildList(newParentId);
                // A count of 1 means the category being deleted is the parent's only child, so the
                // parent is saved as a leaf together with the delete. With two or more children
                // the parent is left unchanged and only the category is deleted.
                if (dtChild.Rows.Count == 1)
                {
                    TransSave(cmpcNew, cmpc);
                }
                else
                {
                    cmpc.Delete();
                }
                // After a successful delete, a call to f_refresh is written into the response.
                this.ltscript.Text = "f_refresh();";
            }
            catch (System.Exception exc)
            {
                // Failures from the lookups, the save or the delete surface as a warning that
                // carries the exception message.
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("素质指标类型删除失败！", "009039048066"), exc.Message));
            }
            
        }

        /// <summary>
        /// The array order must be parent then child, and the parent is saved before the child is
        /// deleted.
        /// </summary>
        private void DoTransSave(params object[] list)
        {
            CompetencyCategory pcmpc = (CompetencyCategory)list[0];
            CompetencyCategory cmpc = (CompetencyCategory)list[1];
            pcmpc.Save();
            cmpc.Delete();
        }
        private void TransSave(CompetencyCategory parent, CompetencyCategory child)
        {
            // DoTransSave is handed to RunInTransaction.Run, so the parent save and the child
            // delete go through that one call.
            RunInTransaction tran = new RunInTransaction();
            RunInTransactionWithParamsDelegate dele = new RunInTransactionWithParamsDelegate(DoTransSave);
            tran.Run(dele, new object[] { parent, child });
        }
    }
}
