/*
 * Sets up a tree page whose banner reads as an organizational-unit list or an employee list,
 * depending on the objType request value. It keeps busiTypeId and objType in view state and
 * computes RangesCode from one permission for the markup. All of this runs on every request,
 * postbacks included.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.WorkflowUI;
using Kingdee.ERP.HRMS.BusinessFacade.AppraiseItemSystem;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;

using System.Resources;
using Kingdee.ERP.HRMS.Data;
namespace HrWebUIV92.Appraisal
{
	public class BusiEmployeeList : KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDTreeView kdtreeview;
        protected System.Web.UI.WebControls.LinkButton lbRefresh;

        protected string Code;
        protected string RangesCode;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(BusiEmployeeList));           
			try
			{
				// Request returns null for a missing key, so ToString throws and the catch stores
				// "" instead.
				this.ViewState["busiTypeId"]=Request["busiTypeId"].ToString();
			}
			catch
			{
				this.ViewState["busiTypeId"]="";
			}
            try
            {
                // Same pattern: a missing objType becomes "".
                this.ViewState["objType"] = Request["objType"].ToString();
            }
            catch
            {
                this.ViewState["objType"] = "";

            }
            // Only "2" selects the organizational-unit banner; a missing value or any other value
            // shows the employee list.
            if (this.ViewState["objType"].ToString() == "2")
            {
                MyBanner1.text = HRResource.GetResource("组织单元列表", "009036041752");
            }
            else
            {
                MyBanner1.text = HRResource.GetResource("职员列表", "009036041753");
            }
            // Recomputed on every request from a single permission Guid through
            // WebUtils.GetPermissionCode.
            RangesCode = WebUtils.GetPermissionCode(new Guid[] { new Guid("22117A89-5C9F-44D8-8433-FB59870332EA") });//目标制定
		}
		
        #region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
