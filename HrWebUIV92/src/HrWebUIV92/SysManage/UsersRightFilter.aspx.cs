/*
 * Lets the user pick employees, positions and units for a rights filter. Every load fetches the
 * range code for the signed-in user name. On the first request with a SchemaId, it loads that
 * filter schema and splits its HighLevels text into three "names;ids" parts, for employees,
 * positions and units in that order. The names go into the text boxes and the IDs into the
 * matching hidden fields.
 */
namespace HrWebUIV92.SysManage
{
    using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
    using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
    using Kingdee.HR.Base;
    using System;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class UsersRightFilter : KDBasePage
    {
        protected TextBox txtEmployees;
        protected TextBox txtPositions;
        protected TextBox txtUnits;
        protected HtmlInputHidden hdSelectedUnitIds;
        protected HtmlInputHidden hdSelectedEmployeeIds;
        protected HtmlInputHidden hdSelectedPositionIds;
        /// <summary>
        /// Replaced with the user's range code on every load, postbacks included.
        /// </summary>
        protected string RangesCode = string.Empty;

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(UsersRightFilter));
            this.RangesCode = SysManager.GetRangeCode(HttpContext.Current.User.Identity.Name);
            if (!base.IsPostBack && ((base.Request["SchemaId"] != null) && (base.Request["SchemaId"] != "")))
            {
                // For example, "A,B;1,2~P;3~U;4" gives txtEmployees "A,B" and
                // hdSelectedEmployeeIds "1,2". Fewer than three parts throw
                // IndexOutOfRangeException. A part with no ';' makes IndexOf return -1, so the
                // name Substring(0, -1) throws ArgumentOutOfRangeException.
                string[] highLevelParts = new FilterSchema(new Guid(base.Request["SchemaId"])).HighLevels.Split(new char[] { '~' });
                this.hdSelectedEmployeeIds.Value = highLevelParts[0].Substring(highLevelParts[0].IndexOf(";") + 1);
                this.txtEmployees.Text = highLevelParts[0].Substring(0, highLevelParts[0].IndexOf(";"));
                this.hdSelectedPositionIds.Value = highLevelParts[1].Substring(highLevelParts[1].IndexOf(";") + 1);
                this.txtPositions.Text = highLevelParts[1].Substring(0, highLevelParts[1].IndexOf(";"));
                this.hdSelectedUnitIds.Value = highLevelParts[2].Substring(highLevelParts[2].IndexOf(";") + 1);
                this.txtUnits.Text = highLevelParts[2].Substring(0, highLevelParts[2].IndexOf(";"));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }
    }
}
