/*
 * Shows a message dialog whose text comes from the "ynmsg" query-string value. The constructor
 * attaches Page_Init, which runs InitializeComponent to hook Page_Load. On the first request only,
 * Page_Load puts the message into a literal. On later postbacks the literal keeps its text through
 * view state.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.GlobalResource
{
	/// <summary>
	/// KingdeeMsgBox 的摘要说明。
	/// </summary>
	public class KingdeeMsgBox : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;

		protected System.Web.UI.WebControls.Literal ltmsg;
		#region Web 窗体设计器生成的代码
		public KingdeeMsgBox()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}
		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(KingdeeMsgBox));
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				// The value is HTML-encoded, so any markup in the query string shows as plain
				// text. A missing parameter leaves the literal empty.
				ltmsg.Text=HttpUtility.HtmlEncode(Request.QueryString["ynmsg"]);
			}
		}
		#endregion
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
		#endregion

		#region 自定义事件
		/// <summary>
		/// Writes script that sets the dialog's return flag to true and closes the window.
		/// </summary>
		private void WindowClose()
		{
			ltscript.Text="m_dictReturn = true;window.close();";
		}
		#endregion 
	}
}
