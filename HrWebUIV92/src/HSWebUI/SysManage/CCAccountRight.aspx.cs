/*
 * Loads one account and the websites listed for it, and saves a new website selection for that
 * account. On the first request Page_Load reads the account id from the request, keeps it in
 * ViewState, shows the account and name, and fills the grid through RefreshKDSpread. The confirm
 * click reads the hidden website field and passes it with that id to UpdateRight. It then reloads
 * the grid and emits a script that alerts and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using Kingdee.ERP.HRMS.CommonFacility;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using HRMSUIV92.UserControls;
using Kingdee.ERP.HRMS.Common;

namespace HSWebUI.SysManage
{
	/// <summary>
	/// CCAccountRight 的摘要说明。
	/// </summary>
	public class CCAccountRight : Kingdee.HR.Base.KDBasePage
	{
		protected KDSpread KDSpread1;
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Label txtAccount;
		protected System.Web.UI.WebControls.Label txtName;
		protected System.Web.UI.WebControls.Literal ltscript;
		/// <summary>
		/// Its value is read on the confirm click and handed to UpdateRight unchanged as the
		/// website selection.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdWebsiteID;
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HSWebUI.SysManage.CCAccountRight));
			// Cleared on every request so a script set by an earlier response does not run again;
			// the confirm handler runs after Load and can set it anew.
			this.ltscript.Text="";
			this.MyBanner1.text=HRResource.GetResource("查询站点列表","009019027785");
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				int logId=SystemManager.K3Log.LogStart(this);
				// The id must survive postbacks because the request value is read only here;
				// RefreshKDSpread and imgBtnSure_Click both rebuild the Guid from ViewState, and a
				// value not in GUID format makes the Guid constructor throw.
				ViewState["AccountID"]=Request["accid"].Trim();
				Guid gid=new Guid(ViewState["AccountID"].ToString());
				CCAccount account=new CCAccount(gid);
				this.txtAccount.Text=account.Account;
				this.txtName.Text=account.Name;
				this.RefreshKDSpread();
				SystemManager.K3Log.LogEnd(logId,0);
			}
		}

		private void RefreshKDSpread()
		{
			Guid gid=new Guid(ViewState["AccountID"].ToString());
			KDSpread1.Width="100%";
			KDSpread1.Height="100%";
			this.KDSpread1.ShowSerialColumn = true;
			this.KDSpread1.AllowSort = false;
			this.KDSpread1.ShowColHeaders=true;
			this.KDSpread1.AllowRowMove = true;
			this.KDSpread1.CtrlID = "KDSpread1";
			this.KDSpread1.HeaderText=HRResource.GetResource("FWebsiteID|选中|查询站点","009019027784");
			// The pipe-separated lists in HeaderText, FieldText, CellTypes and ColsWidth must keep
			// the same order; width 0 gives FWebsiteID no visible width while it stays bound, and
			// FIsSel is shown as a checkbox.
			this.KDSpread1.FieldText = "FWebsiteID|FIsSel|FName";
			this.KDSpread1.CellTypes = "FWebsiteID|FIsSel=CheckBox|FName";
			this.KDSpread1.ColsWidth = "0|5|50";
				
			CCAccoutRight objCCRight=new CCAccoutRight();
			DataTable dtWebsite=objCCRight.GetWebsiteList(gid);
			this.KDSpread1.DataSource=dtWebsite;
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
			this.imgBtnSure.Click+=new EventHandler(imgBtnSure_Click);
			this.imgBtnCancel.Text=HRResource.GetResource("取消","009019027756");
			this.imgBtnSure.Text=HRResource.GetResource("确定","009019027757");
		}
		#endregion

		private void imgBtnSure_Click(object sender, EventArgs e)
		{
			string websiteid=this.hdWebsiteID.Value.ToString();
			Guid gid=new Guid(ViewState["AccountID"].ToString());
			int logId=SystemManager.K3Log.LogStart(this);
			try
			{
				CCAccoutRight objCCRight=new CCAccoutRight();
				objCCRight.UpdateRight(gid,websiteid);
				// Reloading after the update makes the grid show the saved selection.
				RefreshKDSpread();
				this.ltscript.Text="alert('"+HRResource.GetResource("集团用户授权成功！","009019027786")+"');window.close();";
				SystemManager.K3Log.LogEnd(logId,0);
			}
			catch
			{
				SystemManager.K3Log.LogEnd(logId,0);
				this.ltscript.Text="alert('"+HRResource.GetResource("集团用户授权失败！","009019027787")+"');";
			}
		}
	}
}
