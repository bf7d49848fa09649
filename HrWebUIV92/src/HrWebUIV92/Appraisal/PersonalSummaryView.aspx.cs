/*
 * Displays one employee's personal performance summary for one period, read-only. On first load,
 * when both empId and periodId are present, it fills the name, unit and primary position from the
 * employee. It then fills the solution name and date range from the period, or, when no period is
 * found, from the history period and its history solution. The summary is the FContents of the
 * first row WorkPlanSummary returns for that period and employee, or empty when there is none. The
 * title wraps the employee name in localized text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class PersonalSummaryView : KDBasePage
    {
        protected Literal ltscript;
        protected Literal ltscript1;
        protected Table tbContent;
        protected TextBox tbSummary;
        protected HtmlTable tbNo1;
        protected HtmlGenericControl plSubmit;
        protected Label lbTitle;
        protected Label lbSolution;
        protected Label lbPeriod;
        protected Label lbName;
        protected Label lbUnit;
        protected Label lbPosition;
        protected HtmlTable Table1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageClose;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PersonalSummaryView));

            if (!IsPostBack)
            {
                // Both parameters must be non-empty; otherwise the page renders with empty fields.
                if (Request["empId"] != null && Request["empId"] != "" && Request["periodId"] != null && Request["periodId"] != "")
                {
                    InitData(new Guid(Request["empId"]), new Guid(Request["periodId"]));
                }
            }
        }

        private void InitData(Guid empId, Guid periodId)
        {
            Employee employee = new Employee(empId);
            lbName.Text = employee.Name;
            OrganizationalUnit unit = employee.OrganizationalUnit;
            // Unit and position are each shown only when present, so a missing one leaves its
            // label blank.
            if (unit != null)
            {
                this.lbUnit.Text = unit.Name;
            }
            Position position = employee.PrimaryPosition;
            if (position != null)
            {
                this.lbPosition.Text = position.Name;
            }
            // A null period sends the lookup to HistoryPeriod; if that also returns null, the
            // solution and period labels stay empty.
            Period period = Period.GetPeriod(periodId);
            if (period != null)
            {
                Solution solution = period.Solution;
                lbSolution.Text = solution.Name;
                // Both dates are formatted as yyyy-MM-dd and joined by a localized separator.
                lbPeriod.Text = period.ValidFrom.ToString("yyyy-MM-dd") + HRResource.GetResource("  到  ", "009036043237") + period.ValidTo.ToString("yyyy-MM-dd");
            }
            else
            {
                HistoryPeriod hisPeriod = HistoryPeriod.GetHistoryPeriod(periodId);
                if (hisPeriod != null)
                {
                    HistorySolution hisSolution = HistorySolution.GetHistorySolution(hisPeriod.SolutionId);
                    lbSolution.Text = hisSolution.Name;
                    lbPeriod.Text = hisPeriod.ValidFrom.ToString("yyyy-MM-dd") + HRResource.GetResource("  到  ", "009036043237") + hisPeriod.ValidTo.ToString("yyyy-MM-dd");
                }
            }
            tbSummary.Text = this.GetSummary(periodId, empId);
            // Uses lbName.Text, so it must run after the name has been set.
            this.lbTitle.Text = HRResource.GetResource("（", "009036043233") + this.lbName.Text + HRResource.GetResource("）的个人绩效总结", "009036043232");
        }

        private string GetSummary(Guid periodId, Guid empId)
        {
            string result = "";
            DataTable dt = WorkPlanSummary.GetSummaryByPeriod(periodId, empId);
            if (dt.Rows.Count > 0)
            {
                // Only the first row is used when several are returned.
                result = dt.Rows[0]["FContents"].ToString();
            }
            return result;

        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.ImageClose.Text = HRResource.GetResource("关闭", "009036039599");
        }



    }
}
