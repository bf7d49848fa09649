/*
 * Sets the banner title on every request; on first load only, it calls LoginLib.CheckDog with "cx"
 * and sends any exception from that call to the shared error page through RedirectErrorPage.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using HRMSUIV92.UserControls;
using Kingdee.HR.Base;

namespace HrWebUIV92.OrganizationalManage
{
	public class  ChangingHistoryManage : Kingdee.HR.Base.KDBasePage
	{
        protected framebase MyBanner1;
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(ChangingHistoryManage));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("变更历史查询", "009019029428");
			if(!IsPostBack)
			{
				try
				{
					Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("cx");					
				}
				catch(Exception ex)
				{
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
		/// event fires.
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
