/*
 * Shows a paged grid of employees taking part in one appraisal period, limited to the
 * organizational units the current user is allowed to see. On the first request Page_Load sets
 * localized column headers, keeps the period id from the query string in ViewState and binds the
 * grid. Rows come from dgItemList_GetDataSource, which calls GetDatasource. GetDatasource turns
 * the requested units into permitted unit code prefixes and queries SurveyEmployee.EmpFromPeriod
 * with them. If no permitted code is left, the page writes a message that closes the window and
 * ends the response instead of returning data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SystemManager.ExceptionManager;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// PeriodEmpSelect 的摘要说明。
    /// </summary>
    public class PeriodEmpSelect : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.CheckBox cbxIsShowDropUnitPeriod;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        /// <summary>
        /// Filled only on the first load and only when the user record has an owner; as a plain
        /// field it is not kept across postbacks, so it is null then.
        /// </summary>
        protected string UserEmpId;

        /// <summary>
        /// Kept in ViewState so postbacks, which rebind the grid, still know the period; reads
        /// Guid.Empty until it has been set.
        /// </summary>
        protected Guid PeriodId
        {
            get
            {
                if (this.ViewState["PeriodId"] == null)
                {
                    return Guid.Empty;
                }
                return new Guid(this.ViewState["PeriodId"].ToString());
            }
            set
            {
                this.ViewState["PeriodId"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(PeriodEmpSelect));
            if (!IsPostBack)
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009036039570");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位", "009036039567");
                dgItemList.Columns[3].HeaderText = HRResource.GetResource("职员姓名", "009036042036");
                //这里取得用户的职员Id
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());
                if (user.Owner != null)
                {
                    UserEmpId = user.Owner.ID.ToString();
                }

                // The periodId query value must be a GUID string, because new Guid throws on
                // anything else.
                PeriodId = new Guid(Request.QueryString["periodId"]);
                dgItemList.PageSize = 15;
                dgItemList.RegisteRequireGenerateAttribute("name", "EName");
                // Binding happens on the first request only; its rows come from the GetDataSource
                // handler wired in InitializeComponent.
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Builds the unit code prefixes for the query, then returns the employees of PeriodId
        /// within them.
        /// </summary>
        protected System.Data.DataTable GetDatasource()
        {
            string[] rangCodes;
            Guid OrgPermission = new Guid("3D183818-B506-4B70-B468-344B07E0A730");
            string[] permittedCodes = WebUtils.GetUserPermissionRanges(OrgPermission);
            // A missing or empty selectedUnitIds means all of the user's permitted ranges are used
            // as they are.
            if (Request["selectedUnitIds"] == null || Request["selectedUnitIds"] == string.Empty)
            {
                rangCodes = permittedCodes;
            }
            else
            {
                // selectedUnitIds is a semicolon-separated list of unit GUIDs.
                string[] unitIds = Request["selectedUnitIds"].Split(';');
                System.Collections.ArrayList codes = new System.Collections.ArrayList();
                for (int i = 0; i < unitIds.Length; i++)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit OrgUnit = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.OrganizationalUnit.GetOrganizationalUnit(new Guid(unitIds[i]));
                    // Example: permitted ["0102"], selected unit "010203" starts with "0102", so
                    // "010203" is kept; selected unit "01" is wider than any permitted range, so
                    // the permitted "0102" found below it is used instead.
                    if (IsInRanges(OrgUnit.Code, permittedCodes))
                    {
                        codes.Add(OrgUnit.Code);
                    }
                    else
                    {
                        //选中单元下属于权限范围的单元
                        foreach (string permittedCode in permittedCodes)
                        {
                            // The Contains check keeps a permitted code from being added twice
                            // when several selected units lie above it.
                            if (permittedCode.StartsWith(OrgUnit.Code, StringComparison.Ordinal) && !codes.Contains(permittedCode))
                            {
                                codes.Add(permittedCode);
                            }
                        }
                    }
                }
                rangCodes = (string[])codes.ToArray(typeof(string));
            }
            //判断权限范围
            if (rangCodes.Length == 0)
            {
                string S = "<SCRIPT language='javascript' src='../js/public.js'></SCRIPT> ";
                S = S + ShowMessage.ShowMsgCloseWindow("notice", HRResource.GetResource("在权限范围内没有符合要求的结果，请重新查询！", "009036043010"), "");
                Response.Write(S);
                Response.End();

            }

            return SurveyEmployee.EmpFromPeriod(this.PeriodId, rangCodes);
        }

        /// <summary>
        /// True when code starts with any range by ordinal comparison, so a unit lies inside every
        /// range whose code is its prefix; null code or array gives false and null entries are
        /// skipped.
        /// </summary>
        private static bool IsInRanges(string code, string[] ranges)
        {
            if (code == null || ranges == null)
            {
                return false;
            }
            foreach (string range in ranges)
            {
                if (range != null && code.StartsWith(range, StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = GetDatasource();
            // Rows must have an ID column, which the grid uses as its key.
            grid.DataKeyField = "ID";
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so that the Load and GetDataSource handlers
        /// are attached before those events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");

        }
        #endregion
    }
}
