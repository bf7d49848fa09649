/*
 * Reads an employee name from the request on the first load and keeps an HTML-encoded copy in a
 * protected field for the page markup to show; postbacks leave the field unset.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Info;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.HR.Base;

namespace HSWebUI.SysManage
{
	/// <summary>
	/// HrTargetWelcome 的摘要说明。
	/// </summary>
	public class HrTargetWelcome : KDBasePage
	{
		protected string AuthorizatedUser;
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(HrTargetWelcome));
			if(!this.IsPostBack)
			{
				// A missing or empty EmployeeName leaves AuthorizatedUser null; encoding stops any
				// markup in the name from being rendered as HTML.
				if(this.Request["EmployeeName"]!=null && this.Request["EmployeeName"]!=string.Empty)
					AuthorizatedUser = Server.HtmlEncode(this.Request["EmployeeName"].ToString());
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
