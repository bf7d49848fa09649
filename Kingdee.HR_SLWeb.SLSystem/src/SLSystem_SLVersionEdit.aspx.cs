/*
 * Edit page for version information. Each load only sets the banner title from a localized
 * resource. The Literal and the banner are exposed for the markup to use.
 */
using System;
using System.Web;
using Kingdee.HR.Base;
using Kingdee.HR_SLBF;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;


namespace Kingdee.HR_SLWeb.SLSystem
{
	/// <summary>
	/// SLVersionEdit 的摘要说明。
	/// </summary>
	public partial class SLVersionEdit : KDBasePage
	{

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion		
		protected System.Web.UI.WebControls.Literal ltscript;
		
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(SLVersionEdit));
            // Set on every request, including postbacks, because there is no IsPostBack check.
            MyBanner1.text = HRResource.GetResource("版本信息", "009024037564");
		}
	}
}
