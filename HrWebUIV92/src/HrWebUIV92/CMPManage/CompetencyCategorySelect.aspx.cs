/*
 * Builds the competency category tree for the left frame; each node opens the competency selection
 * page for its category in the "frmright" frame. Page_Load first fills the "@@" placeholder in the
 * base URL from the "multi" query value, or removes it. It then loads all categories once and
 * passes the table to Init_TreeView. Init_TreeView adds a fixed root and the level-1 rows, and
 * AddSubNode recurses on parentId for deeper rows. The URL must be finished before the tree is
 * built, because every node copies it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.StructSystem;
using Kingdee.ERP.HRMS.UserControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.CMPManage
{
	/// <summary>
	/// CompetencyCategorySelect 的摘要说明。
	/// </summary>
	public class CompetencyCategorySelect : KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;

		/// <summary>
		/// The category id is appended straight after "categoryId=", so that parameter must stay
		/// last in the template.
		/// </summary>
		string _url = "CompetencySelect.aspx?multi=@@&categoryId=";// 要跳转的主URL
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(CompetencyCategorySelect));
			// 在此处放置用户代码以初始化页面
			base.PrepareResources(typeof(CompetencyCategorySelect));
			// With multi=1 the template becomes "CompetencySelect.aspx?multi=1&categoryId="; with
			// no value or an empty value it becomes "CompetencySelect.aspx?multi=&categoryId=".
			if (Request["multi"] != null && Request["multi"] != String.Empty)
				this._url = this._url.Replace("@@", Request["multi"]);
			else
				this._url = this._url.Replace("@@", "");
			
			//加载数据
			DataTable dt = CompetencyCategory.List();
			// 加载树
			this.Init_TreeView(dt);
		}
		private void Init_TreeView(DataTable dt)
		{
			// Only rows with flevel 1 hang directly under the root; every deeper row is reached
			// through its parentId chain from one of them.
			DataRow[] rows_level_1 = dt.Select(" flevel = 1 ");

			KDTreeNode pnode_root = new KDTreeNode();
			pnode_root.Text = HRResource.GetResource("素质指标类型","009039048071");
			pnode_root.Target = "frmright";
			// The root has NodeData "root" and a URL with an empty categoryId plus "&type=root",
			// which sets it apart from the category nodes' "&type=subnode".
			pnode_root.NodeData="root";
			pnode_root.NavigateUrl = this._url + "&type=root";
			this.kdtreeview.Nodes.Add(pnode_root);

			for (int i = 0;i<rows_level_1.Length ;i++)
			{
				KDTreeNode pnode = new KDTreeNode();
				pnode.ID = rows_level_1[i]["id"].ToString();
				pnode.Text = rows_level_1[i]["name"].ToString();
				pnode.Target = "frmright";
				// Only level-1 nodes carry the row's IsLeaf value as NodeData; nodes added by
				// AddSubNode set none.
				pnode.NodeData=rows_level_1[i]["IsLeaf"].ToString();
				pnode.NavigateUrl = this._url + rows_level_1[i]["id"].ToString() + "&type=subnode";
				pnode_root.Nodes.Add(pnode);
				AddSubNode(dt, pnode, rows_level_1[i]["id"].ToString());
			}
		}
		/// <summary>
		/// Adds, depth first, the rows whose parentId equals the given id, then recurses into each
		/// one; recursion ends at a node that no row names as its parent.
		/// </summary>
		private void AddSubNode(DataTable dt, KDTreeNode parentNode, string parentId)
		{
			DataRow[] rows = dt.Select(" parentId = '" + parentId + "'");

			for (int i = 0; i < rows.Length; i++)
			{
				KDTreeNode pnode = new KDTreeNode();
				pnode.ID = rows[i]["id"].ToString();
				pnode.Text = rows[i]["name"].ToString();
				pnode.Target = "frmright";
				pnode.NavigateUrl = this._url + rows[i]["id"].ToString() + "&type=subnode";
				parentNode.Nodes.Add(pnode);
				AddSubNode(dt, pnode, rows[i]["id"].ToString());
			}
		}
		#region Web Form 设计器生成的代码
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

		}
		#endregion
	}
}
