/*
 * Code-behind for the applicant information main page; on load it prepares localized resources and
 * captures the pageflag query value for the markup.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.KDRawDataProvider;
using Kingdee.ERP.HRMS.CommonServices;


namespace HrWebUIV92.RCManage
{
	public class ApplicantInfo_Main : Kingdee.HR.Base.KDBasePage
	{
        protected string pageflag;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(ApplicantInfo_Main), true);        

            // Null when the query string has no pageflag.
            pageflag = Request["pageflag"];
		}
        #region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}		
		private void InitializeComponent()
		{        
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
