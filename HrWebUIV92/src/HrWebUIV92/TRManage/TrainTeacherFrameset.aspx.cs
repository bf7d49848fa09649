/*
 * Builds the training-teacher category tree for a frameset, where each node opens
 * TrainTeacherList.aspx in frame frmright. Page_Load first runs LoginLib.CheckDog("px"). It then
 * joins the user's permission ranges for one function id into Code and reads all categories
 * through TrainTeacherType.GetList. InitTreeView adds a fixed root and its direct children, and
 * AddSubNode recurses depth-first over FParentID to attach the rest. The tree is rebuilt on every
 * request, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using DataAccessFacade = Kingdee.ERP.HRMS.Data.DbUtils;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 培训讲师
	/// </summary>
	public class TrainTeacherFrameset : KDBasePage
	{        
		protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.Web.UI.WebControls.KDTreeView kdTreeView;
        protected System.Web.UI.WebControls.Literal ltscript;
		//权限码
		protected string Code = "";
		//取当前父id
		protected string parentid = "";
		protected string Flag;
		/// <summary>
		/// Id of the root node. Top-level categories are the rows whose FParentID equals it.
		/// </summary>
		private const string _rootId ="3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7";
		/// <summary>
		/// Prefix of every node link; the node id is appended as typeid.
		/// </summary>
		private string _url = "TrainTeacherList.aspx?typeid=";
		private const string fSQLTableName = "HR_TR_TrainTeacher";

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(TrainTeacherFrameset)); 
			MyBanner1.text =HRResource.GetResource("培训讲师类别", "009039046146");

			try
			{
				LoginLib.CheckDog("px");
			}
			catch (Exception ex)
			{
				// Any exception from the check sends the user to the error page and stops the load
				// before anything is built.
				RedirectErrorPage((Page)this, ex);
				return;
			}
			
			
			Flag = Request["flag"];	
			//区别link处理还是隶属组织处理，设置url中typeid指向的链接
			if(Request["public"] !=null)
			{
				// A public query value adds public=1 to every node link.
				_url="TrainTeacherList.aspx?public=1&typeid=";
			}
	
			Guid functionId = new Guid("c0a198cb-12b0-43e3-b628-f0872d4bf41c");

			//取得用户授权范围
			string[] AuthorizeArea = WebUtils.GetUserPermissionRanges(functionId);
			// Code becomes the ranges joined by commas; for example "01" and "02" give "01,02".
			// With no ranges it stays empty.
			for(int index = 0; index < AuthorizeArea.Length; index++)
			{
				if(index == AuthorizeArea.Length-1)
				{
					Code += AuthorizeArea[index];
				}
				else
				{
					Code = Code + AuthorizeArea[index] + ",";
				}
			}

			//取类别数据源并显示treeview
				DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainTeacherType.GetList(fSQLTableName);
				InitTreeView(dt);
		}

		/// <summary>
		/// 实现树
		/// </summary>
		/// <param name="dt"></param>
		private void InitTreeView(DataTable dt)
		{
			// The root is not a row of dt. It is created here with the fixed id and a localized
			// title.
			DataRow[] drs = dt.Select(" FParentID='"+_rootId+"'");
			
			KDTreeNode node = new KDTreeNode();
			node.ID = _rootId;
            node.Text = HRResource.GetResource("培训讲师类别", "009039046146");

            node.Target = "frmright";
			node.NavigateUrl = _url + node.ID + "&parentid=" + _rootId ;
			kdTreeView.Nodes.Add(node);

			for(int i=0;i<drs.Length;i++)
			{
				KDTreeNode subNode = new KDTreeNode();
				// parentid is set to the node's own FItemID, so each link's parentid equals its
				// typeid. After the build the field holds the id of the last node visited.
				parentid = drs[i]["FItemID"].ToString();
				subNode.ID = drs[i]["FItemID"].ToString();
				subNode.Text = drs[i]["FName"].ToString();
				// The zh-cht and en cultures use Fname_Cht and Fname_En; any other culture uses
				// Fname, replacing the text set just above.
				switch(this.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
				{
					case "zh-cht":
						subNode.Text = drs[i]["Fname_Cht"].ToString();
						break;
					case "en":
						subNode.Text = drs[i]["Fname_En"].ToString();
						break;
					default:
						subNode.Text = drs[i]["Fname"].ToString();
						break;
				}
                subNode.Target = "frmright";
				subNode.NavigateUrl = _url+drs[i]["FItemID"].ToString()+"&parentid="+parentid;
				node.Nodes.Add(subNode);
				// Each child's subtree is attached before its next sibling, giving depth-first
				// order.
				AddSubNode(dt,subNode,drs[i]["FItemID"].ToString());
			}
		}
		
		/// <summary>
		/// 新增树的子节点
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="parentNode"></param>
		/// <param name="parentId"></param>
		private void AddSubNode(DataTable dt,KDTreeNode parentNode,string parentId)
		{
			// Rows whose FParentID equals parentId become children of parentNode. A node with no
			// such rows ends the recursion.
			DataRow[] drs = dt.Select(" FParentID = '"+parentId+"'");
			for(int i=0;i<drs.Length;i++)
			{
				KDTreeNode subNode = new KDTreeNode();
				parentid = drs[i]["FItemID"].ToString();
				subNode.ID = drs[i]["FItemID"].ToString();
				switch(this.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
				{
					case "zh-cht":
						subNode.Text = drs[i]["Fname_Cht"].ToString();
						break;
					case "en":
						subNode.Text = drs[i]["Fname_En"].ToString();
						break;
					default:
						subNode.Text = drs[i]["Fname"].ToString();
						break;
				}
                subNode.Target = "frmright";
				subNode.NavigateUrl = _url+drs[i]["FItemID"].ToString()+"&parentid="+parentid;
				parentNode.Nodes.Add(subNode);
				AddSubNode(dt,subNode,drs[i]["FItemID"].ToString());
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
