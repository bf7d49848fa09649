/*
 * Builds a navigation tree of item types under one fixed root node. Each node opens
 * ItemDetail.aspx for its id in the "frmright" frame. The first request checks the "jx" licence
 * and a fixed permission, and a failed licence check redirects to the error page. The tree is
 * rebuilt from ItemType.GetItemTypeList() on every request. Init_TreeView adds the top-level rows,
 * and AddSubNode recursively attaches each row's children by parentId.
 */
namespace HrWebUIV92.Appraisal
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
    using Kingdee.HR.Base;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.Web.UI.WebControls;

	/// <summary>
	/// ItemTypeList 的摘要说明。
	/// </summary>
	public class ItemTypeList : Kingdee.HR.Base.KDBasePage
	{
	    protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview ;
		
		/// <summary>
		/// Prefix of each node's link; the row id is appended directly, as in "ItemDetail.aspx?id="
		/// + id.
		/// </summary>
		private string _url = "ItemDetail.aspx?id=";
        protected System.Web.UI.WebControls.LinkButton lbRefresh;
        /// <summary>
        /// ID given to the synthetic root node; top-level rows may also name it as their ParentID.
        /// </summary>
        private const string _rootId = "00000000-0000-0000-0000-000000000000";


		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ItemTypeList));
            MyBanner1.text=HRResource.GetResource("项目类别","009036040067");
			
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
                try
                {
                    LoginLib.CheckDog("jx");	
                }
                catch(Exception ex)
                {
                    // The return stops Page_Load here, so no permission check runs and no tree is
                    // built after a failed licence check.
                    KDBasePage.RedirectErrorPage(this,ex);
                    return;
                }
                ValidatePermission(new Guid("1f5b2302-db57-45df-a289-3d9fbbefd3ec"));
			}

			// Runs on postbacks too, so the tree always reflects the current item types.
			DataTable tblStyle = ItemType.GetItemTypeList();			
			Init_TreeView(tblStyle);
		}
		
		private void Init_TreeView(DataTable dt)
		{
			// Top-level rows are those with a null ParentID or one equal to the root constant;
			// each one becomes a direct child of the root.
			DataRow[] rows = dt.Select(" ParentID is null or ParentID='00000000-0000-0000-0000-000000000000' ");

			// The root node has no NavigateUrl, so selecting it opens nothing in the right frame.
			KDTreeNode rootNode=new KDTreeNode();
			rootNode.ID = _rootId;
			rootNode.Text=HRResource.GetResource("项目类别","009036040067");

			kdtreeview.Nodes.Add(rootNode);
			for (int i=0; i < rows.Length; i++) 
			{
				KDTreeNode rNode = new KDTreeNode();
				rNode.ID = rows[i]["id"].ToString();
				rNode.Text = rows[i]["name"].ToString();
				rNode.Target = "frmright";
				rNode.NavigateUrl = this._url + rows[i]["id"].ToString();
				rootNode.Nodes.Add(rNode);
				
				// The whole subtree is built under this node before the loop moves to the next
				// top-level row.
				this.AddSubNode(dt,rNode, rows[i]["id"].ToString());
			}
		}
		
		/// <summary>
		/// Depth-first recursion: each row found under parentId is added, and its own children are
		/// then searched for. The parent links must not form a cycle, or the recursion never stops.
		/// </summary>
		private void AddSubNode(DataTable dt, KDTreeNode parentNode, string parentId)
		{
			// The filter is built by text concatenation, so parentId must be text that
			// DataTable.Select can parse inside quotes.
			DataRow[] rows = dt.Select(" parentId = '" + parentId + "'");
			for (int i=0; i < rows.Length; i++)
			{
				KDTreeNode node = new KDTreeNode();
				node.ID = rows[i]["id"].ToString();
				node.Text = rows[i]["name"].ToString();
				node.Target = "frmright";
				node.NavigateUrl = this._url + rows[i]["id"].ToString();
				parentNode.Nodes.Add(node);
				
				// Add more subnode for SubNode
				this.AddSubNode(dt,node, rows[i]["id"].ToString());
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
		}
		#endregion
   }
}
