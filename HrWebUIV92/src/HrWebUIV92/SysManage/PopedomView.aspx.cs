/*
 * A page whose code only loads its localized resources when the page loads. OnInit wires Page_Load
 * to the Load event before the base initialization runs.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Organization;
using Kingdee.ERP.HRMS.BusinessFacade.Employee;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.SysManage
{
	public class PopedomView : KDBasePage
	{

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PopedomView));
            
         
        }
       
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // The Load handler has to be attached here, or Page_Load never runs.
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
