/*
 * Page with no controls of its own. The constructor hooks Init, Init wires Load through
 * InitializeComponent, and Load only prepares the page's localized resources.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// NoRightPage 的摘要说明。
	/// </summary>
	public class NoRightPage : Kingdee.HR.Base.KDBasePage
	{
		
		public NoRightPage()
		{
			Page.Init += new EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{	
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(NoRightPage));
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
