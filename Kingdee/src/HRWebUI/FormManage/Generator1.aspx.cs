/*
 * Code-behind for a page that hosts FormBuilder controls. On the first request it loads the page's
 * resources and switches MyForm into Design mode. Postbacks only load the resources again.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml.XPath;
 

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Model;
using Kingdee.ERP.Web.DataApi.SqlE.Util;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.UI;

namespace HRWebUI.FormManage
{
	public partial class Generator1 : KDBasePage
	{
		protected Kingdee.ERP.HRMS.KDHRWebControls.FormBuilder MyForm;
		protected Kingdee.ERP.HRMS.KDHRWebControls.FormBuilder hidden;
		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(Generator1));
			if (!IsPostBack)
			{
				InitPage();
			}
		}
		private void InitPage()
		{
			// Design mode is set only when the request is not a postback, so this code does not
			// set it again on later postbacks.
			MyForm.Mode = "Design";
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#endregion
	}
}
