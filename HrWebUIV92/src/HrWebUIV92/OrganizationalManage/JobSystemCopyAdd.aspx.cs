/*
 * Shows the page for copying a job system into one organizational unit. Each load reads the unit
 * id from the query string and shows a warning that copying builds a new job system and clears the
 * jobs that positions under that company refer to. The Create link's click is wired during Init,
 * and RedirecErrorPage sends the browser to the shared error page with a title and a detail
 * message.
 */
using System;

using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Web.Utils;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Principal;

namespace  HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// 复制职务体系页。
	/// </summary>
	public class JobSystemCopyAdd : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal ltmsg;
		protected System.Web.UI.WebControls.LinkButton lbCreate;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.Literal ltscript;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdCompanyId;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

		/// <summary>
		/// Unit id parsed from the "unitid" query value, set on every request including postbacks.
		/// </summary>
		private Guid m_compid;

		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
            // The Guid constructor throws when "unitid" is missing or is not a valid GUID, so the
            // page cannot load without it.
            m_compid = new Guid(Request.QueryString["unitid"]);

            ltmsg.Text = "复制功能将建立新的职务体系,将导致该公司下属职位原本引用的职务被清除!";
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and Click handlers are attached
		/// before the page raises those events.
		/// </summary>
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
            this.lbCreate.Click += new System.EventHandler(this.lbCreate_Click);
        }
		#endregion

		/// <summary>
		/// 转入异常处理页面
		/// </summary>
		/// <param name="errorInfo">异常标题</param>
		/// <param name="detailInfo">异常具体信息</param>
		public void RedirecErrorPage(string errorInfo, string detailInfo)
		{
			string errorTitle = Server.UrlEncode(errorInfo);
			string exceptionMessage = Server.UrlEncode(detailInfo);
			// The error page expects title and detail in one ErrMsg value, joined by "~" after
			// each part is URL-encoded.
			string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errorTitle + "~" + exceptionMessage;
			Response.Redirect(url);
		}
		private void lbCreate_Click(object sender, System.EventArgs e)
		{
		}
	}
}
