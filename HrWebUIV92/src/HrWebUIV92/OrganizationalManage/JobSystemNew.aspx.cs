/*
 * A dialog that creates a job system for the company or group whose ID arrives in the unitid
 * request value. On confirm it parses that ID and calls JobSystem.CreateJobSystem. On success it
 * emits script that sets pageReturnValue and closes the window. A missing ID or a failed create
 * goes to the error page through RedirecErrorPage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	public class JobSystemNew : KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(JobSystemNew));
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
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			
			
			imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
			imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion



		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			Guid idCompany;
			// Request[...] searches the query string, form, cookies and server variables in turn.
			// A non-empty value that is not a GUID makes the Guid constructor throw, outside the
			// try below.
			if (Request["unitid"] != null && Request["unitid"] != System.String.Empty)
			{
				idCompany = new Guid(Request["unitid"]);
			}
			else
			{
				//到错误页面
				RedirecErrorPage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("公司/集团 ID 为空值，请重试一遍！", "009019029838"), "");
				return;
			}

			//入库创建职务体系
			try
			{
				// Any exception from the create is shown on the error page, with its message and
				// stack trace as the detail text.
				JobSystem.CreateJobSystem(idCompany);
			}
			catch(System.Exception ex)
			{
				//到错误页面
				RedirecErrorPage(Kingdee.ERP.HRMS.Common.HRResource.GetResource("职务体系创建失败，请重试一遍！", "009019029992"), ex.Message + ex.StackTrace.ToString());
				return;
			}

			ltscript.Text = "pageReturnValue=true;window.close();";
		}

		/// <summary>
		/// Builds ErrMsg as encoded message + "~" + encoded detail. An empty detail leaves a
		/// trailing "~", as in the missing-ID case.
		/// </summary>
		public void RedirecErrorPage(string errorInfo, string detailInfo)
		{
			string tmpErrMsg = Server.UrlEncode(errorInfo); 
			string tmpDetailInfo = Server.UrlEncode(detailInfo);
			string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + tmpErrMsg + "~" + tmpDetailInfo;
			Response.Redirect(url);
		}
	}
}
