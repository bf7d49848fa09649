/*
 * Confirmation page for deleting a workflow process definition; on the first request it shows the
 * name passed in the query string, HTML-encoded, in a literal.
 */
using System;
using Kingdee.ERP.HRMS.Human;
using Kingdee.Erp.Base.Workflow.Dal;
using Kingdee.Erp.Base.Workflow.Enactment;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// ProcDelete 的摘要说明。
	/// </summary>
	public class ProcDelete : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;

		public ProcDelete()
		{
			// The constructor hooks Page_Init, which registers Page_Load, so Load is wired before
			// it fires.
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (! IsPostBack)
			{
				string procDefID = Request["id"];
				ltDeleteItemInfo.Text = Server.HtmlEncode(Request["name"]);
			}
		}

		#region Web 窗体设计器生成的代码
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
