/*
 * Gives a page its localized banner title and does nothing else in code. OnInit wires Page_Load,
 * which prepares the page's resources on every request. Only on the first request does it set the
 * banner text from a resource lookup.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using System.Resources;
using Kingdee.HR.Base;
namespace HrWebUIV92.Appraisal
{
	public class FillFeedback : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(FillFeedback));
            
            // 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				this.MyBanner1.text  = HRResource.GetResource("退回意见","009036042139");
			}
      
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
