/*
 * Asks the user to confirm removing rights from a position, then removes them. The first request
 * reads PositionID and a comma-separated list of right IDs from the request, keeps both in view
 * state, and shows the rights' names joined by commas. A missing or empty parameter throws. On
 * confirm, every ID is checked against the fixed group before anything is deleted. One match
 * redirects to the error page, and then no right is deleted. Otherwise each right is deleted, one
 * log entry is written per deletion, and script sets m_dictReturn and closes the window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// PositionFunctionDrop 的摘要说明。
	/// </summary>
	public class PositionFunctionDrop : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
        protected System.Web.UI.WebControls.Literal ltQueryInfo;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

		/// <summary>
		/// The value is backed by view state, so a value set on the first request can still be read
		/// on the confirm postback. It returns Guid.Empty when nothing has been stored.
		/// </summary>
		protected Guid PositionID
		{
			get
			{
				if (ViewState["PositionID"]!=null)
					return new Guid(ViewState["PositionID"].ToString());
				else return Guid.Empty;
			}
			set
			{
				ViewState["PositionID"]=value;
			}
		}
		/// <summary>
		/// This holds the comma-separated right IDs from the request, for example "id1,id2". It is
		/// backed by view state and returns an empty string when unset.
		/// </summary>
		protected String DeleteItemsID
		{
			get
			{
				if (ViewState["DeleteItemsID"]!=null)
					return ViewState["DeleteItemsID"].ToString();
				else return "";
			}
			set
			{
				ViewState["DeleteItemsID"]=value;
			}
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PositionFunctionDrop));

			if(!IsPostBack)
			{
				ltQueryInfo.Text=Kingdee.ERP.HRMS.Common.HRResource.GetResource("你真的要删除职位权限吗？","009019028393");
				if (Request.Params["PositionID"]!=null && Request.Params["PositionID"]!=string.Empty)
					PositionID = new Guid(Request.Params["PositionID"]);
				else
					throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("PositionID 为空！","009019028338"));
				if (Request.Params["DeleteItemsID"]!=null && Request.Params["DeleteItemsID"]!=string.Empty)
					DeleteItemsID = Request.Params["DeleteItemsID"];
				else
					throw new Exception(Kingdee.ERP.HRMS.Common.HRResource.GetResource("DeleteItemsID 为空！","009019028394"));
				// Each piece must parse as a Guid, or new Guid throws; this includes an empty
				// piece, such as one produced by a trailing comma.
				string[] idS = DeleteItemsID.Split(',');
				Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Right right;
				foreach(string id in idS)
				{
					right = new Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Right(new Guid(id));
					if (right!=null)
					{
						// A comma is added only between names, so rights named A and B display as
						// "A,B".
						if (ltDeleteItemInfo.Text!="")
							ltDeleteItemInfo.Text +=",";
						ltDeleteItemInfo.Text +=right.Name;
					}
					else
						throw new Exception(id);
				}	
			}
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			// The same split is used as on the first request, so the IDs checked and deleted match
			// the names shown to the user.
			string[] ids = DeleteItemsID.Split(',');
			LogApp logApp = new LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.UserManage);
			logApp.UserAccount = HttpContext.Current.User.Identity.Name;
			logApp.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
			logApp.Source = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位权限管理－删除","009019028395");
			// Every right is checked before any is deleted. If one is inherited, none of the
			// selected rights are deleted.
			foreach(string strID in ids)
			{
				if(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Right.ExistInFixedGroup(PositionID,new Guid(strID)))
				{
					string url = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("删除职位权限失败！","009019028396"));
					string ErrMsg = Kingdee.ERP.HRMS.Common.HRResource.GetResource("该权限继承于内建组，不可以删除！","009019028397");
					// The error page receives the title and the message joined by "~" in a single
					// ErrMsg parameter; only the title is URL-encoded.
					string urlRef ="../ErrHandle/HumanSystemError.aspx?ErrMsg="+url + "~" + ErrMsg;
					Response.Redirect(urlRef);
					return;
				}
			}
			foreach(string strID in ids)
			{
				Kingdee.ERP.HRMS.BusinessFacade.UserSystem.Right.DeleteRight(PositionID,new Guid(strID));
				// Every log entry repeats the whole list of names shown in ltDeleteItemInfo, so
				// deleting two rights writes two entries with the same message.
				logApp.Message = Kingdee.ERP.HRMS.Common.HRResource.GetResource("在职位权限管理“","009019028398") + Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(PositionID).Name+Kingdee.ERP.HRMS.Common.HRResource.GetResource("”中删除权限：","009019028399") + ltDeleteItemInfo.Text;
				logApp.WriteEventLog();
			}
			this.WindowClose();
		}

		/// <summary>
		/// The script sets m_dictReturn to true and closes the window. It is rendered through
		/// ltscript.
		/// </summary>
		private void WindowClose()
		{
			this.ltscript.Text = "m_dictReturn = true;window.close();";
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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

			this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级&gt;&gt;","009019028400");
			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定","009019027594");
		}
		#endregion
	}
}
