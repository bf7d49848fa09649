/*
 * A frame page whose only job is to set the banner text to the organisation-structure title. The
 * constructor hooks Page_Init onto the Init event, Page_Init wires Page_Load, and Page_Load
 * prepares resources before reading the banner text from them.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI.UserControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// CDefault 的摘要说明。
	/// </summary>
	public class CDefault : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
        
		public CDefault()
		{
            // Hooking this in the constructor guarantees it runs during Init, before the Load
            // handler is registered.
            this.Page.Init += new System.EventHandler(this.Page_Init);
        
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(CDefault));

            this.MyBanner1.text = HRResource.GetResource("组织架构定义", "009019029646");
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

	}
}
