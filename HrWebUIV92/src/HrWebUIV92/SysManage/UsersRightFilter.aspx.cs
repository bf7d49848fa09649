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
        protected string RangesCode = string.Empty;

        private void Page_Load(object sender, EventArgs e)
        {
            this.PrepareResources(typeof(UsersRightFilter));
            this.RangesCode = SysManager.GetRangeCode(HttpContext.Current.User.Identity.Name);
            if (!base.IsPostBack && ((base.Request["SchemaId"] != null) && (base.Request["SchemaId"] != "")))
            {
                string[] strArray = new FilterSchema(new Guid(base.Request["SchemaId"])).HighLevels.Split(new char[] { '~' });
                this.hdSelectedEmployeeIds.Value = strArray[0].Substring(strArray[0].IndexOf(";") + 1);
                this.txtEmployees.Text = strArray[0].Substring(0, strArray[0].IndexOf(";"));
                this.hdSelectedPositionIds.Value = strArray[1].Substring(strArray[1].IndexOf(";") + 1);
                this.txtPositions.Text = strArray[1].Substring(0, strArray[1].IndexOf(";"));
                this.hdSelectedUnitIds.Value = strArray[2].Substring(strArray[2].IndexOf(";") + 1);
                this.txtUnits.Text = strArray[2].Substring(0, strArray[2].IndexOf(";"));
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
