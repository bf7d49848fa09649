/*
 * Runs a dialog page that picks a date range for an employee. On first load it seeds two hidden
 * date fields from month offsets given in the query string. When the confirm link posts back, it
 * writes a script that sets m_dictReturn to the begin date, end date and EM_ID joined by commas,
 * then closes the window. The hidden fields carry the dates across the postback, so the handler
 * uses their posted values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HROM;
using Kingdee.ERP.HRMS.BusinessFacade.HRHomePage;
using System.Resources;

namespace HSWebUI.ATSFlows
{
	/// <summary>
	/// WfATSOverTime 的摘要说明。
	/// </summary>
	public class WfATSOverTime : KDBasePage
	{	
		
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdBeginDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;
		protected System.Web.UI.WebControls.LinkButton lbSure;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdIsSubmit;
		/// <summary>
		/// Read again from the query string on every request, including the postback that runs
		/// lbSure_Click, so the value is in place before the click handler uses it.
		/// </summary>
		protected string EM_ID = "";
		protected System.Web.UI.WebControls.Literal ltscript;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;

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
			this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
			btnOK.Text = HRResource.GetResource("确定", "009019027594");
			imgCancel.Text = HRResource.GetResource("取消", "009019027595");

		}

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(WfATSOverTime));
            // 在此处放置用户代码以初始化页面
			this.EM_ID = Request.QueryString["EM_ID"];
			string AddMonth = Request.QueryString["BeginAddMonth"];
			string EndAddMonth = Request.QueryString["EndAddMonth"];
			if (!IsPostBack)
			{
				// EndAddMonth=2 gives today plus two months, and a missing or empty value gives
				// today; text that is not a number makes Convert.ToInt32 throw.
				this.hdEndDate.Value= string.IsNullOrEmpty( EndAddMonth)?DateTime.Now.ToShortDateString():DateTime.Now.AddMonths(Convert.ToInt32(EndAddMonth)).ToShortDateString();
				// With no BeginAddMonth the range starts one month before today; a value of -3
				// starts it three months back.
				this.hdBeginDate.Value = string.IsNullOrEmpty ( AddMonth)?DateTime.Now.AddMonths(-1).ToShortDateString():DateTime.Now.AddMonths(Convert.ToInt32(AddMonth)).ToShortDateString();
				this.hdIsSubmit.Value = "false";
			}
		}

		private void lbSure_Click(object sender, System.EventArgs e)
		{
			this.hdIsSubmit.Value = "false";
			// JavaScriptStringEncode escapes each value so that quotes or backslashes in it cannot
			// end the single-quoted script literal.
			this.ltscript.Text = "m_dictReturn = '" + HttpUtility.JavaScriptStringEncode(this.hdBeginDate.Value) + "," + HttpUtility.JavaScriptStringEncode(this.hdEndDate.Value) + "," + HttpUtility.JavaScriptStringEncode(this.EM_ID) + "'; " + "window.close();";
		}
	}
}
