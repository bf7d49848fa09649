/*
 * Entry page of the online exam module. It sets the banner title and, on the first load only,
 * calls LoginLib.CheckDog with "px". Any exception from that call is passed to RedirectErrorPage,
 * which sends the user to the error page. Postbacks skip the check.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using WorkflowBF.Base;
using HRMSUIV92.UserControls;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// PaperExamMain 的摘要说明。
	/// </summary>
	public class PaperExamMain : Kingdee.HR.Base.KDBasePage
	{		
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(PaperExamMain));
			this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("在线考试","009039044621");

			if (!IsPostBack)
			{
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("px");
				}
				catch(Exception ex)
				{
					RedirectErrorPage(this, ex);
				}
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
