/*
 * Builds a navigation tree of training course categories, with every node linking into the
 * right-hand frame. Page_Load runs a CheckDog call unless a from parameter is present, picks the
 * link base and permission id from the public parameter, and settles Code from the request or from
 * the current user's type. It then loads all categories once, and InitTreeView adds a fixed root,
 * attaches the top-level rows and lets AddSubNode recurse through the rest by parentId. Every link
 * carries the node id, Flag and Code, so both must be set before the tree is built.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Validation;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Dog;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
namespace HrWebUIV92.TRManage
{
	public class TrainClassTypeTree : Kingdee.HR.Base.KDBasePage
	{
		
		#region WEB CONTROL
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected KDTreeView kdTreeView;
		#endregion
		protected string Code="";
		protected string Flag;
		/// <summary>
		/// Rows whose parentId equals this value are the top-level categories; they hang under a
		/// root node whose own ID is Guid.Empty.
		/// </summary>
		private const string _rootId="3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7";
		/// <summary>
		/// Node ids are appended straight after typeid=, so the base must end with it; Page_Load
		/// swaps in the public variant.
		/// </summary>
		private string _url = "TrainClassList.aspx?typeid=";
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(TrainClassTypeTree));
			this.MyBanner1.text = HRResource.GetResource("培训课程类别", "009039045682");
			if (Request["from"] == null)
			{
				try 
				{
					LoginLib.CheckDog("px");
				}
				catch (System.Exception er)
				{
					RedirectErrorPage(this, er);
					// Stops here so no tree is built once the error page has been requested.
					return;
				}
			}

			this.Flag = Request["flag"];
            Guid permissionId = Guid.Empty;
            if (Request["public"] != null)
            {
                _url = "TrainClassList.aspx?public=1&typeid=";
                MyBanner1.text = HRResource.GetResource("培训课程", "009039045688");
				permissionId= new Guid("1d1c43f7-d291-4a55-b991-662fc441cd79");
            }
            else
            {
				permissionId= new Guid("c1cb2548-4a6e-44b3-8f7e-f3df25585277");
            }

			if (Request["code"] != null && Request["code"] != "") 
			{
				this.Code = Request["code"];
			} 
			else 
			{
				User user = WebUtils.CurrentUser;
				UserTypeEnum userType= user.UserType;
				switch (userType)
				{
					case UserTypeEnum.KDUser:
					case UserTypeEnum.PartnerUser:
						string[] codeRange = WebUtils.GetUserPermissionRanges(permissionId);
						//拼装工号范围(编码中间带有逗号(,))
						for (int i = 0; i < codeRange.Length; i++) 
						{
							if (i == codeRange.Length - 1 ) 
							{
								this.Code += codeRange[i];
							} 
							else 
							{
								this.Code = this.Code + codeRange[i] + ",";
							}
						}
						break;
					case UserTypeEnum.Employee:
						string userName=WebUtils.GetCurrentUserName();
						this.Code=SysManager.GetRangeCode(userName);
						break;
					default:
						this.Code="KD01";
						break;
				}
			}
				

			// The table is read once, and every level of the tree is filtered from it in memory.
			DataTable dt=TrainClassType.GetList();
			InitTreeView(dt);
		}
		
		#region KDTreeNode

		private void InitTreeView(DataTable dt)
		{
			//取得根
			DataRow[] dra=dt.Select(" parentId = '"+_rootId+"'");
			//创建根节点
			KDTreeNode kdtn = new KDTreeNode();
			kdtn.ID = Guid.Empty.ToString();
			//KDTreeNode节点中的内容是
			kdtn.Text = HRResource.GetResource("培训课程类别", "009039045682");
			kdtn.Target="frmright";
			kdtn.NavigateUrl= _url+kdtn.ID+"&flag="+Flag+"&code="+this.Code;
			//将这个KDTreeNode节点，（包含孩子节点的KDTreeNode节点）添加控件KDTreeView里。
			kdTreeView.Nodes.Add(kdtn);
			//将前端查询的节点进行递归
			for (int i=0;i<dra.Length;i++) 
			{
				KDTreeNode kn= new KDTreeNode();
				kn.ID=dra[i]["id"].ToString();
				kn.Text=dra[i]["name"].ToString();
				kn.Target="frmright";
				kn.NavigateUrl= _url+dra[i]["id"].ToString()+"&flag="+Flag+"&code="+this.Code;
				//孩子节点递归组合树状菜单
				kdtn.Nodes.Add(kn);
				AddSubNode(dt,kn,dra[i]["id"].ToString());
			}
		}
	
		#endregion

		/// <summary>
		///添加树节点
		/// </summary>
		private void AddSubNode(DataTable dt,KDTreeNode parentNode,string parentId)
		{
			// Depth-first: each child is added and filled before its next sibling; the parentId
			// links must form a tree, since a cycle would recurse without end.
			DataRow[] dr=dt.Select(" parentId = '"+parentId+"'");
			for(int i=0;i<dr.Length;i++)
			{
				KDTreeNode kn= new KDTreeNode();
				kn.ID=dr[i]["id"].ToString();
				kn.Text=dr[i]["name"].ToString();
				kn.Target="frmright";
				kn.NavigateUrl= _url+dr[i]["id"].ToString()+"&flag="+Flag+"&code="+this.Code;
				parentNode.Nodes.Add(kn);
				AddSubNode(dt,kn,dr[i]["id"].ToString());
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
