/*
 * Shows a grid of recruitment plans from RecruitPlan.GetPassedList. The list is limited to the
 * current user's permission ranges for a fixed module ID. Per-row helpers prefer figures from a
 * plan's summary and fall back to the plan itself. On the first request, Page_Load runs the
 * CheckDog("zp") check, records the "condition" query value in con and binds KDGrid1. Binding
 * raises GetDataSource, which sets localized headers, splits the hidden conditions value into
 * filter and sort, and calls dgItemList_GetDatasource. The query button only rebinds, so the grid
 * re-reads the hidden field on every postback.
 */
namespace HrWebUIV92.RCManage
{
    using HRMSUIV92.UserControls;
    using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.WebUI;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class RecruitSummaryList : KDBasePage
    {
        /// <summary>
        /// Fixed module ID passed to WebUtils.GetUserPermissionRanges to choose which permission
        /// ranges apply to this list.
        /// </summary>
        private static Guid MODULE = new Guid("653685c0-d925-4241-a1d3-ea1bf678c8b4");
        protected HtmlInputHidden selectedid;
        protected HtmlInputHidden checkid;
        protected HtmlInputHidden Path;
        protected HtmlInputHidden planid;
        protected LinkButton lbnQuery;
        protected framebase MyBanner1;
        protected KDGrid KDGrid1;
        protected HtmlInputHidden conditions;
        /// <summary>
        /// Set from the "condition" query value only on the first request; on postbacks it stays
        /// null, so the "init" short-circuit in dgItemList_GetDatasource affects only the first
        /// binding.
        /// </summary>
        protected string con;

        private void KDGrid1_GetDataSource(object sender, EventArgs e)
        {
            string conditionValue = this.conditions.Value;
            // An empty hidden field becomes "|", so Split yields two empty parts and indexes 0 and
            // 1 both exist; any other value is expected to hold "filter|sort".
            if (conditionValue == "")
            {
                conditionValue = "|";
            }
            string[] conditionParts = conditionValue.Split(new char[] { '|' });
            KDGrid grid = (KDGrid) sender;
            // Column indexes 1 to 7 are fixed positions in the grid and column 0 keeps its own
            // header, so reordering the grid's columns means changing these indexes.
            grid.Columns[1].HeaderText = HRResource.GetResource("计划名称", "009039046683");
            grid.Columns[2].HeaderText = HRResource.GetResource("成功率", "009039047460") + "(%)";
            grid.Columns[3].HeaderText = HRResource.GetResource("实际招聘人数", "009039047461");
            grid.Columns[4].HeaderText = HRResource.GetResource("实际费用", "009039047444") + "(" + HRResource.GetResource("元", "009039047445") + ")";
            grid.Columns[5].HeaderText = HRResource.GetResource("实际开始时间", "009039047462");
            grid.Columns[6].HeaderText = HRResource.GetResource("实际结束时间", "009039047463");
            grid.Columns[7].HeaderText = HRResource.GetResource("审批状态", "009039046844");
            grid.DataSource = this.dgItemList_GetDatasource(conditionParts[0], conditionParts[1]);
            // Rows are keyed by the ID column of the returned table.
            grid.DataKeyField = "ID";
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(RecruitSummaryList));
            this.MyBanner1.text = HRResource.GetResource("招聘总结", "009039047438");
            if (!this.IsPostBack)
            {
                try
                {
                    // If the check throws, the user is sent to the error page and the grid is
                    // never bound.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("zp");
                }
                catch (Exception exception)
                {
                    KDBasePage.RedirectErrorPage(this, exception);
                    return;
                }

                this.con = base.Request["condition"];
                this.KDGrid1.DataBind();
            }
        }

        protected DataTable dgItemList_GetDatasource(string condition, string sort)
        {
            // Returning an empty table lets the grid render without a query when the page is
            // opened with condition=init.
            if (this.con == "init")
            {
                return new DataTable();
            }
            Guid id = MODULE;
            string[] range = WebUtils.GetUserPermissionRanges(id);
            return RecruitPlan.GetPassedList(range, condition, sort);
        }

        protected string GetApproveStatus(object sta)
        {
            return CodeClass.GetApproveStatus(sta);
        }

        /// <summary>
        /// Uses the summary's real end date when the plan has a summary, otherwise the planned end
        /// date; both use the current culture's short date pattern.
        /// </summary>
        protected string GetEndDate(Guid planid)
        {
            string endDate = "";
            if (RecruitPlan.IsHasSummary(planid.ToString()))
            {
                RecruitSummary summary = RecruitPlan.GetSummary(planid.ToString());
                endDate = summary.RealEndDate.ToShortDateString();
            }
            else
            {
                RecruitPlan plan = new RecruitPlan(planid);
                endDate = plan.EndDate.ToShortDateString();
            }
            return endDate;
        }

        /// <summary>
        /// Returns an empty string when the plan has no summary, so the cost cell stays blank
        /// instead of showing zero.
        /// </summary>
        protected string GetRealCost(Guid planid)
        {
            string realCost = "";
            if (RecruitPlan.IsHasSummary(planid.ToString()))
            {
                RecruitSummary summary = RecruitPlan.GetSummary(planid.ToString());
                realCost = summary.RealCost.ToString();
            }
            return realCost;
        }

        protected string GetRealNum(Guid planid)
        {
            return RecruitPlan.GetRealNumber(planid.ToString()).ToString();
        }

        /// <summary>
        /// Same summary-first fallback as GetEndDate, using the real or planned start date.
        /// </summary>
        protected string GetStartDate(Guid planid)
        {
            string startDate = "";
            if (RecruitPlan.IsHasSummary(planid.ToString()))
            {
                RecruitSummary summary = RecruitPlan.GetSummary(planid.ToString());
                startDate = summary.RealStartDate.ToShortDateString();
            }
            else
            {
                RecruitPlan plan = new RecruitPlan(planid);
                startDate = plan.StartDate.ToShortDateString();
            }
            return startDate;
        }

        protected string GetSuccessRate(Guid planid)
        {
            string rateText = "";
            if (RecruitPlan.IsHasSummary(planid.ToString()))
            {
                RecruitSummary summary = RecruitPlan.GetSummary(planid.ToString());
                // The stored rate is a fraction: 0.856 becomes 85.600, and format "F" prints it
                // with the culture's default decimal digits, giving 85.60 where that default is
                // two.
                decimal successRate = summary.SuccessRate;
                successRate *= new decimal(100);
                rateText = successRate.ToString("F");
            }
            return rateText;
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load, GetDataSource and query
        /// handlers are attached before those events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.KDGrid1.GetDataSource += new EventHandler(this.KDGrid1_GetDataSource);
            this.Load += new EventHandler(this.Page_Load);
            this.lbnQuery.Click += new EventHandler(this.lbnQuery_Click);
        }

        private void lbnQuery_Click(object sender, EventArgs e)
        {
            this.KDGrid1.DataBind();
        }
    }
}
