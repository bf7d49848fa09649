using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;

namespace HSWebUI.SysManage
{
    public class UserManageCondition : Kingdee.HR.Base.KDBasePage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(UserManageCondition));
            if (!Page.IsPostBack)
            {
                hdUseStatus.Value = "2";
                hdLinkStatus.Value = "2";
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    FilterSchema filterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string strLevels = filterSchema.HighLevels;
                    string[] statusParts = strLevels.Split('~');

                    hdUseStatus.Value = statusParts[0];
                    hdLinkStatus.Value = statusParts[1];
                }
            }
        }

        protected HtmlInputHidden hdUseStatus;
        protected HtmlInputHidden hdLinkStatus;
        
    }
}
