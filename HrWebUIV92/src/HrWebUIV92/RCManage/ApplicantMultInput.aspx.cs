/*
 * Edits one record table of an applicant through an OrganizationalSingletonInputControl, with the
 * table chosen by the TableID query value. Page_Load configures the control on every request, so
 * it is ready before lbsave_Click calls Save on a postback. After a save the page redirects to
 * itself. A "saved" Session flag carries the success message across that redirect.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// MultInput 的摘要说明。
	/// </summary>
	public class ApplicantMultInput : KDBasePage
	{
		#region Web控件
		protected System.Web.UI.WebControls.LinkButton lbsave;
		protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl singletoninput;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl Employeesingletoninputcontrol1;
		protected System.Web.UI.WebControls.Literal ltscript;
		#endregion

		#region 变量
		protected Guid tableid;
		public string tagName = "";
		public string tagName1 = "";
		public string tagName2 = "";
		#endregion

		#region Method
		#region Constructor
		public ApplicantMultInput()
		{
			this.Page.Init +=new EventHandler(Page_Init);
		}
		#endregion

		#region Document_OnLoad
		private void Page_Load(object sender, System.EventArgs e)
		{
        	PrepareResources(typeof(ApplicantMultInput),true);
			// The message is shown once. The flag is set to "true" just before the redirect and
			// reset to "false" as soon as the alert is queued.
			if(Session["saved"] != null&&Session["saved"].ToString() != string.Empty && bool.Parse(Session["saved"].ToString()))
			{
				ltscript.Text = "alert('保存成功！');";
				Session["saved"] = "false";
			}
			ViewState["DisplayAddInfo"] = "False";
			ViewState["main"] = "yes";
			// TableID must be a valid GUID string, or this throws.
			tableid = new Guid(Request.QueryString["TableID"]);
			//员工基本信息
			if(tableid == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"))
			{
				ViewState["DisplayAddInfo"] = "True";
			}
			//员工任职信息
			if(tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
			{
				ViewState["DisplayAddInfo"] = "True";
			}
			// For the two table IDs tested above, only the tab captions are set and the control's
			// TableID is left unassigned. Any other table ID is handed to the control.
			if(tableid == new Guid("F391BB6E-AD63-42A1-BA7A-4BFEE9A2F07F"))
			{
				this.tagName = HRResource.GetResource("员工基本信息", "009039046617");
				this.tagName1 = HRResource.GetResource("基本信息", "009039044512");
				this.tagName2 = HRResource.GetResource("信息附表", "009039046618");
			}
			else if(tableid == new Guid("261D3997-F993-4AA8-A349-6D79A5F8B0FD"))
			{
				
				this.tagName = HRResource.GetResource("员工任职信息", "009039046619");
				this.tagName1 = HRResource.GetResource("任职信息", "009039046620");
				this.tagName2 = HRResource.GetResource("任职附表", "009039046621");
			}
			else
			{
				singletoninput.TableID = tableid;
			}
			singletoninput.keyItemName = "ApplicantID";
			singletoninput.itemType = 4;
			// ApplicantID comes from the query string and must parse as a GUID.
			singletoninput.OID = new Guid(Request.QueryString["ApplicantID"]);
			singletoninput.FirstColWidth = "121px";	
			
			
		}
		#endregion

		#endregion

		#region Web控件事件
		#region lbsave_Click
		private void lbsave_Click(object sender, System.EventArgs e)
		{
			bool issaved = false;
			try
			{
				// Any exception from Save ends the handler with a client-side error dialog and no
				// redirect, so the user's input stays on the page.
				singletoninput.Save();
				issaved = true;
			}
			catch(Exception ep)
			{
				string errorTitle =  Server.UrlEncode(HRResource.GetResource("我的档案保存失败！", "009039046622"));
				string errormessage = Server.UrlEncode(ep.Message);
				// The title and the message are URL-encoded separately and joined by '~' inside
				// the ErrMsg value.
				string errorUrl="../DialogBox.aspx?DialogURL=ErrHandle/HumanSystemError.aspx?ErrMsg="+errorTitle+"~"+errormessage;
				ltscript.Text = "MsgWindow(\"" + errorUrl + "\",'操作失败');";
				return;
			}
			
			if(issaved)
			{
				Session["saved"] = "true";
			}
			string displaytemp = Request.QueryString["DisplayAll"];
            // After a successful save, the redirect reloads the page with the same applicant,
            // table and DisplayAll values, so a browser refresh does not post the form again.
            Response.Redirect("ApplicantMultInput.aspx?ApplicantID=" + Request.Params["ApplicantID"] + "&TableID=" + Request.Params["TableID"] + "&DisplayAll=" + displaytemp);
		}
		#endregion
		#endregion


		#region Web 窗体设计器生成的代码
		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}
		#endregion
		#region 初始化设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
