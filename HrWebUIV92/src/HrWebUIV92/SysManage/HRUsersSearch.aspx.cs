/*
 * Fills a search form for employees, positions and organization units from a saved filter schema.
 * RangesCode is refreshed on every request from the signed-in user's name and is protected so the
 * page markup can read it. On the first request with a non-empty SchemaId, the schema's HighLevels
 * string is split on '~' into four segments. Each of the first three segments gives a display text
 * and a hidden ID list, and the fourth gives a start date and an end date.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.HR.Base;

namespace HrWebUIV92.SysManage
{
    public class HRUsersSearch : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtEmployees;
        protected System.Web.UI.WebControls.TextBox txtPositions;
        protected System.Web.UI.WebControls.TextBox txtUnits;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedUnitIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedEmployeeIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedPositionIds;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSEndDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden saSStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden saSEndDate;

        protected string RangesCode = string.Empty;
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HrWebUIV92.SysManage.HRUsersSearch));
            // Computed before the postback check, so it is set on postbacks too.
            RangesCode = SysManager.GetRangeCode(HttpContext.Current.User.Identity.Name);
            if (!IsPostBack)
            {
                if (Request["SchemaId"] != null && Request["SchemaId"] != "")
                {
                    // SchemaId must be a GUID string, otherwise the Guid constructor throws a
                    // FormatException.
                    FilterSchema _filterSchema = new FilterSchema(new Guid(Request["SchemaId"]));
                    string highLevels = _filterSchema.HighLevels;
                    // Expected layout is names;ids~names;ids~names;ids~start;end, e.g.
                    // "E1,E2;g1,g2~P1;p1~U1;u1~s;e" gives txtEmployees "E1,E2" and
                    // hdSelectedEmployeeIds "g1,g2". Fewer than four segments throws
                    // IndexOutOfRangeException. A segment without ';' makes IndexOf return -1, so
                    // Substring(0, -1) throws ArgumentOutOfRangeException.
                    string[] arrCon = highLevels.Split('~');
                    hdSelectedEmployeeIds.Value = arrCon[0].Substring(arrCon[0].IndexOf(";") + 1);
                    txtEmployees.Text = arrCon[0].Substring(0, arrCon[0].IndexOf(";"));
                    hdSelectedPositionIds.Value = arrCon[1].Substring(arrCon[1].IndexOf(";") + 1);
                    txtPositions.Text = arrCon[1].Substring(0, arrCon[1].IndexOf(";"));
                    hdSelectedUnitIds.Value = arrCon[2].Substring(arrCon[2].IndexOf(";") + 1);
                    txtUnits.Text = arrCon[2].Substring(0, arrCon[2].IndexOf(";"));
                    // In the date segment the text before ';' is the start and the text after it
                    // is the end, which is the reverse order of the other segments' ID and text.
                    saSStartDate.Value = arrCon[3].Substring(0, arrCon[3].IndexOf(";"));
                    saSEndDate.Value = arrCon[3].Substring(arrCon[3].IndexOf(";") + 1);
                }
            }
        }
        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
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
