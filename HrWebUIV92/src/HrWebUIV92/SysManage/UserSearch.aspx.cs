/*
 * Page whose only work is to set the response encoding to GB2312; the constructor subscribes
 * Page_Init, which wires Page_Load through InitializeComponent.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;


namespace HrWebUIV92.SysManage
{
	/// <summary>
	///		UserSearch 的摘要说明。
	/// </summary>
	public partial class UserSearch : KDBasePage
	{
		public UserSearch()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every load, so every response from this page is written as GB2312.
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		
		}

		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		#region Web 窗体设计器生成的代码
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
