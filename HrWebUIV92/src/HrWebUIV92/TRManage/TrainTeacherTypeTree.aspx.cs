/*
 * Builds the trainer category tree for the left frame; each node opens the trainer list for its
 * category in the "frmright" frame. Page_Load loads every category row for the trainer table and
 * passes the table to InitTreeView. InitTreeView adds a root node with the fixed _rootId and the
 * rows whose FParentID equals that id. AddSubNode then recurses on FParentID to attach deeper
 * rows. Every node's URL carries its own id as typeid and as parentid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

using Kingdee.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainTeacherTypeTree 的摘要说明。
	/// </summary>
	public class TrainTeacherTypeTree : KDBasePage
	{
		/// <summary>
		/// Overwritten with each row's FItemID just before that row's URL is built, so every link's
		/// parentid equals its own typeid; after the build it holds the last node visited.
		/// </summary>
		protected string parentid="";
		/// <summary>
		/// No row is read for the root; its id only serves as the FParentID of the top-level rows
		/// and in the root's own URL.
		/// </summary>
		private const string _rootId="3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7";//根节点ID
		private const string fSQLTableName="HR_TR_TrainTeacher";

		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtn2;
		protected Kingdee.Web.UI.WebControls.KDTreeView kdTreeView;

		private string _url="TrainTeacherList.aspx?typeid=";// 要跳转的主URL

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(TrainTeacherTypeTree));
			DataTable dt=TrainTeacherType.GetList(fSQLTableName);
			this.InitTreeView(dt);
		}

		private void InitTreeView(DataTable dt)
		{
			DataRow[] dr=dt.Select(" FParentID='"+_rootId+"'");
			KDTreeNode kdtree=new KDTreeNode();
			kdtree.ID=_rootId;
			kdtree.Text=HRResource.GetResource("培训讲师类别","009039046174");
			kdtree.Target="frmright";
			// Both typeid and parentid are the root id here.
			kdtree.NavigateUrl=_url+kdtree.ID+"&parentid="+_rootId;
			this.kdTreeView.Nodes.Add(kdtree);

			for(int i=0;i<dr.Length;i++)
			{
				KDTreeNode pnode=new KDTreeNode();
				parentid=dr[i]["FItemID"].ToString();
				pnode.ID=dr[i]["FItemID"].ToString();
				pnode.Text=dr[i]["FName"].ToString();
				pnode.Target="frmright";
				// A row with FItemID X gets "TrainTeacherList.aspx?typeid=X&parentid=X".
				pnode.NavigateUrl=this._url+dr[i]["FItemID"].ToString()+"&parentid="+parentid;
				kdtree.Nodes.Add(pnode);
				AddSubNode(dt,pnode,dr[i]["FItemID"].ToString());
			}
		}

		/// <summary>
		/// 创建子树
		/// </summary>
		/// <param name="dt">数据集</param>
		/// <param name="parentNode">节点</param>
		/// <param name="parentId">ID</param>
		private void AddSubNode(DataTable dt, KDTreeNode parentNode, string parentId)
		{
			// Adds, depth first, the rows whose FParentID is the given id, and stops at a node
			// that no row names as its parent.
			DataRow[] rows = dt.Select(" FParentID = '"+parentId+"'");
			for (int i = 0; i < rows.Length; i++)
			{
				KDTreeNode pnode = new KDTreeNode();
				parentid=rows[i]["FItemID"].ToString();
				pnode.ID=rows[i]["FItemID"].ToString();
				pnode.Text=rows[i]["FName"].ToString();
				pnode.Target="frmright";
				pnode.NavigateUrl=this._url+rows[i]["FItemID"].ToString()+"&parentid="+parentid;
				parentNode.Nodes.Add(pnode);
				AddSubNode(dt, pnode, rows[i]["FItemID"].ToString());
			}
		}

		#region Web Form Designer generated code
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
			this.imgBtn1.Text=HRResource.GetResource("确定","009039044261");
			this.imgBtn2.Text=HRResource.GetResource("取消","009039044262");

		}
		#endregion
	}
}
