/*
 * Asks whether to create a position system for the company whose ID is the selectedid query value,
 * and creates it on confirmation. The company ID is parsed again on every request, postbacks
 * included, because it is kept only in a plain field that the confirm click handler reads after
 * Load.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Microsoft.Web.UI.WebControls;


namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	public class JobNewPs : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
		protected System.Web.UI.WebControls.Literal ltmsg;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltscript;
		private System.Guid m_compid;

		public JobNewPs()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(JobNewPs));
			// Runs on postbacks too, and imgBtnSure_Click depends on m_compid being set here; a
			// missing or malformed selectedid makes new Guid throw.
			m_compid = new System.Guid(Request.QueryString["selectedid"]);
			Company rootunit = new Company(m_compid);
			// The company name is HTML-encoded before the localized question is appended.
			ltmsg.Text = Server.HtmlEncode(rootunit.Name) + HRResource.GetResource("是否新建职务体系？","009019029966");
		}

		#region Web Form Designer generated code
		private void Page_Init(object sender, EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009019027595");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			Company rtunit = new Company(m_compid);
            try
            {
            rtunit.CreatePositionSystem();
            // The closing script is set only when creation did not throw.
            ltscript.Text = "m_dictReturn=true;window.close();";
            }
            catch (System.Exception ex)
            {
                string s = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建职务体系有误！", "009019029967"));
                string err = ex.Message;
                // ErrMsg carries the URL-encoded localized message and the exception text,
                // separated by '~'.
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + s + "~" + err;
                Response.Redirect(url);
            }
		}
	}
}
