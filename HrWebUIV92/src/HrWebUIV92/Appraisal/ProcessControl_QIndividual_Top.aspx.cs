/*
 * Lists, for one survey employee entry, each evaluator or evaluating unit and whether they have
 * submitted, and lets the user cancel the right of the selected rows. On the first request
 * Page_Load stores the status, ExamType and ItemID, builds an HTML-encoded name and position
 * banner in view state, and binds the grid. Every request copies that banner into personMessage.
 * lbCancelRight_Click acts only while the date in the period's operate_to column has not passed.
 */
namespace HrWebUIV92.Appraisal
{
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.Common;
    using Kingdee.ERP.HRMS.Data;
    using Kingdee.ERP.HRMS.SystemFrameworks;
    using Kingdee.ERP.Web.UI.WebControls;
    using Kingdee.HR.Base;
    using Kingdee.Web.UI.WebControls;
    using System;
    using System.Data;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ProcessControl_QIndividual_Top : KDBasePage
    {
        protected KDErpButton CancelRightBtn;
        protected KDErpButton CancleBtn;
        protected KDGrid dgItemList;
        protected HtmlInputHidden hdStutas;
        protected HtmlInputHidden itemid;
        protected LinkButton lbCancelRight;
        protected Literal ltscript;
        protected string personMessage;
        protected HtmlInputHidden selectedIds;

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid) sender;
            grid.DataSource = this.dgItemList_DataSource();
            grid.DataKeyField = "ID";
        }

        /// <summary>
        /// itemid is a hidden field, so the entry id survives postbacks. On the first request
        /// Page_Load sets it before DataBind, and this method depends on that order.
        /// </summary>
        protected DataTable dgItemList_DataSource()
        {
            SurveyEmployee employee = SurveyEmployee.GetSurveyEmployee(new Guid(this.itemid.Value));
            return employee.GetDetailStatusForChecker(1, this.ExamType);
        }

        private void InitialGrid()
        {
            // ExamType '1' labels the first two columns for organisational units and their heads,
            // and any other value uses evaluator and position headers. The third header is the
            // same in both cases.
            if (base.Request.QueryString["ExamType"].ToString() == "1")
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价组织单元", "009036041380");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交情况", "009036043277");
            }
            else
            {
                this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("评价者", "009036041347");
                this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所任职位", "009036043290");
                this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("提交情况", "009036043277");
            }
        }

        private void InitializeComponent()
        {
            this.dgItemList.GetDataSource += new EventHandler(this.dgItemList_GetDataSource);
            this.lbCancelRight.Click += new EventHandler(this.lbCancelRight_Click);
            base.Load += new EventHandler(this.Page_Load);
            this.CancelRightBtn.Text = HRResource.GetResource("取消资格", "009036043293");
            this.CancleBtn.Text = HRResource.GetResource("关闭", "009036040859");
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(ProcessControl_QIndividual_Top));
            if (!base.IsPostBack)
            {
                // ExamType must be stored before the employee lookup and the grid bind, because
                // both use it. An empty query value leaves it at 0.
                this.hdStutas.Value = base.Request["status"];
                this.ExamType = 0;
                if (base.Request.QueryString["ExamType"].ToString() != "")
                {
                    this.ExamType = Convert.ToInt32(base.Request.QueryString["ExamType"].ToString());
                }
                this.itemid.Value = base.Request["ItemID"];
                SurveyEmployee employee = SurveyEmployee.GetSurveyEmployee(new Guid(this.itemid.Value), this.ExamType);
                // PeriodIsCompleted stays 'false' unless the period is closed.
                if (employee.Period.Status == PeriodStatus.Closed)
                {
                    this.PeriodIsCompleted = "true";
                }
                // Name and position are HTML-encoded before going into markup, and the position
                // also fills the title attribute.
                string employeeName = base.Server.HtmlEncode(employee.EmployeeName);
                string employeePosition = base.Server.HtmlEncode(employee.EmployeePosition);
                this.ViewState["pMsg"] = "<font color=blue><b>" + employeeName + "</b></font>(<span title='" + employeePosition + "'>" + employeePosition + "</span>)";
                this.InitialGrid();
                this.dgItemList.DataBind();
            }
            // Runs on every request, so each postback rebuilds personMessage from view state.
            this.personMessage = this.ViewState["pMsg"].ToString();
        }

        private void lbCancelRight_Click(object sender, EventArgs e)
        {
            // Looks up operate_to for the entry's period, with single quotes in the id doubled for
            // the SQL literal.
            string cmdText = "Select B.operate_to From AP_Survey_EmpMain A Inner Join AP_Periods B On B.ID = A.PeriodID Where A.ID='" + this.itemid.Value.Replace("'", "''") + "'";
            // A null result falls back to now, which counts as today. Only dates are compared, so
            // an operate_to of today still allows the action and one of yesterday blocks it.
            if (DbUtils.GetDateTimeValue(DbUtils.RunScalarCommand(cmdText), DateTime.Now).Date >= DateTime.Today)
            {
                // selectedIds holds comma-separated row ids, and with nothing selected the click
                // does nothing.
                if (this.selectedIds.Value != "")
                {
                    string[] checkedIds = this.selectedIds.Value.Split(new char[] { ',' });
                    SurveyEmployee employee = SurveyEmployee.GetSurveyEmployee(new Guid(this.itemid.Value));
                    // The grid is rebound afterwards to show the changed status.
                    employee.CancelRight(1, checkedIds);
                    this.dgItemList.DataBind();
                }
            }
            else
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("考核截至时间已到，不能进行此项操作！", "009036043292") + "');window.close();";
            }
        }
        /// <summary>
        /// Kept in view state as the string 'true' or 'false', and 'false' when never set.
        /// </summary>
        protected string PeriodIsCompleted
        {
            get
            {
                if (this.ViewState["PeriodIsCompleted"] != null)
                {
                    return this.ViewState["PeriodIsCompleted"].ToString();
                }
                return "false";
            }
            set
            {
                this.ViewState["PeriodIsCompleted"] = value;
            }
        }

        /// <summary>
        /// Stored in view state as a boxed int, and 0 when never set.
        /// </summary>
        protected int ExamType
        {
            get
            {
                if (this.ViewState["ExamType"] != null)
                {
                    return (int) this.ViewState["ExamType"];
                }
                return 0;
            }
            set
            {
                this.ViewState["ExamType"] = value;
            }
        }
    }
}
