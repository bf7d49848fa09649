/*
 * Reads the ApplicantID query-string value into m_apid when the page loads; when that value is
 * absent or empty, both repeaters are hidden instead.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessEntity.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;

namespace HrWebUIV92.RCManage
{
	/// <summary>
	/// ApplicantInfo_List 的摘要说明。
	/// </summary>
    public class ApplicantInfo_List : Kingdee.HR.Base.KDBasePage
    {
		protected Guid m_apid;
		protected System.Web.UI.WebControls.Repeater tablelist;
		protected System.Web.UI.WebControls.Repeater tablelist1;

		private void Page_Load(object sender, System.EventArgs e) {
			PrepareResources(typeof(ApplicantInfo_List));		
			// 在此处放置用户代码以初始化页面		
			if (Request.QueryString["ApplicantID"] != null && Request.QueryString["ApplicantID"] != "") {
				// new Guid throws FormatException for a value that is not a GUID, so a malformed
				// ApplicantID ends the request instead of hiding the repeaters.
				m_apid = new Guid(Request.QueryString["ApplicantID"]);
				return;
			}
			// Reached only when no ApplicantID was given, because the branch above returns early.
			tablelist.Visible = false;
			tablelist1.Visible = false;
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
