/*
 * Sets up the salary point edit page: on every request Page_Load loads the page's resources and
 * sets the banner title, and no other data handling happens here.
 */
using System;
using Kingdee.HR_SLBF;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;		//UserManager
using HRMSUIV92.UserControls;

using Kingdee.ERP.HRMS.Common.DataDispose;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;		//UserManager
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using System.Data.SqlClient;

namespace Kingdee.HR_SLWeb.SLSystem
{
	public class SLSalaryPointEdit : KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;
		protected framebase MyBanner1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(SLSalaryPointEdit));
			// Set on postbacks too, since it sits outside any IsPostBack check.
			this.MyBanner1.text = HRResource.GetResource("薪点项目编辑", "009024037671");
		}
		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent runs before base.OnInit so Page_Load is attached before the Load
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
