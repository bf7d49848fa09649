/*
 * Shows, for one surveyed employee given by ItemID, the rows returned by the detail status call
 * with code 5 and their submission state, and lets the user cancel the right of selected entries.
 * On the first request Page_Load reads ExamType and loads the SurveyEmployee to flag a completed
 * period and build the highlighted name and position header kept in view state. It then sets
 * captions according to the exam type and binds the grid, which pulls its rows through its
 * GetDataSource event. The cancel handler refuses to act after the period's operating end date;
 * otherwise it cancels rights for the comma-separated ids in a hidden field and rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
	public class ProcessControl_QIndividual_IndirectTop : KDBasePage
	{
        protected KDGrid dgItemList;
        protected LinkButton lbCancelRight;
        protected HtmlInputHidden itemid;
        protected HtmlInputHidden hdStutas;
        protected HtmlInputHidden selectedIds;
        protected string personMessage;
        protected Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancelRightBtn;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancleBtn;
        #region Proterty

        /// <summary>
        /// Kept as the string "true" or "false" for the markup; stays "false" unless the loaded
        /// period is completed.
        /// </summary>
        protected string PeriodIsCompleted
        {
            get
            {
                if (ViewState["PeriodIsCompleted"] != null)
                    return ViewState["PeriodIsCompleted"].ToString();
                else
                    return "false";
            }
            set
            {
                ViewState["PeriodIsCompleted"] = value;
            }
        }

        /// <summary>
        /// The setter stores a boxed int, so the getter's direct cast holds; reads 0 when unset.
        /// </summary>
        protected int ExamType
        {
            get
            {
                if (ViewState["ExamType"] != null)
                {
                    return (int)ViewState["ExamType"];
                }
                return 0;
            }
            set
            {
                ViewState["ExamType"] = value;
            }
        }
        #endregion  
    
        /// <summary>
        /// 初始化GRID
        /// </summary>
        private void InitialGrid()
        {
            // Compares the raw query string rather than the parsed ExamType, so only the exact
            // text "1" selects the organisation unit captions; a value such as "01" parses to 1 in
            // Page_Load but still gets the evaluator captions here.
            if (Request.QueryString["ExamType"].ToString() == "1")
            {
                //该页面的考评者因该是组织单元负责人，以组织单元来考评。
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
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(ProcessControl_QIndividual_IndirectTop));
            if (!IsPostBack)
            {
                hdStutas.Value = Request["status"];
                ExamType = 0;
                // Empty ExamType keeps 0; anything else is converted to an integer and kept in
                // view state for later data calls.
                if (Request.QueryString["ExamType"].ToString() != "")
                {
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                }
                this.itemid.Value = Request["ItemID"];
                SurveyEmployee obj = SurveyEmployee.GetSurveyEmployee(new Guid(this.itemid.Value), ExamType);
                if (obj.Period.Status == PeriodStatus.Completed)
                {
                    this.PeriodIsCompleted = "true";
                }
                // Name and position are HTML-encoded because the string is emitted as raw markup
                // via personMessage.
                this.ViewState["pMsg"] = "<font color=blue><b>" + HttpUtility.HtmlEncode(obj.EmployeeName) + "</b></font>(<span title='" + HttpUtility.HtmlEncode(obj.EmployeePosition) + "'>"+ HttpUtility.HtmlEncode(obj.EmployeePosition) +"</span>)";
                this.InitialGrid();
                this.dgItemList.DataBind();
            }
            // Set on every request so the header survives postbacks, which requires pMsg to have
            // been stored on the first request.
            personMessage = this.ViewState["pMsg"].ToString();
        }
        #region dgItemList

        protected DataTable dgItemList_DataSource()
        {
            SurveyEmployee s = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
            // Code 5 with the stored ExamType; every rebind queries the same way.
            return s.GetDetailStatusForChecker(5, ExamType);
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;

            grid.DataSource = dgItemList_DataSource();
            // Grid rows are keyed by the table's ID column.
            grid.DataKeyField = "ID";
        }

        #endregion
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbCancelRight.Click += new System.EventHandler(this.lbCancelRight_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.CancelRightBtn.Text = HRResource.GetResource("取消资格", "009036043293");
            this.CancleBtn.Text = HRResource.GetResource("关闭", "009036040859");
        }
        private void lbCancelRight_Click(object sender, System.EventArgs e)
        {
            /* 检查是否过了考核系统时间，如果在截至时间之后则不可再进行操作 */
            Guid surveyId;
            // If ItemID does not parse, surveyId stays Guid.Empty.
            Guid.TryParse(itemid.Value, out surveyId);
            string strQuerySystemTime = "Select B.operate_to From AP_Survey_EmpMain A Inner Join AP_Periods B On B.ID = A.PeriodID Where A.ID='" + surveyId.ToString() + "'";
            // Compares dates only: the end date itself still allows the action, and a later day
            // triggers the alert and closes the window.
            if (DbUtils.GetDateTimeValue(DbUtils.RunScalarCommand(strQuerySystemTime), DateTime.Now).Date < System.DateTime.Today)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("考核截至时间已到，不能进行此项操作！", "009036043292") + "');window.close();";
                return;
            }
            // An empty selection does nothing and shows no message.
            if (selectedIds.Value != "")
            {
                string[] ids = selectedIds.Value.Split(',');
                SurveyEmployee emp = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));
                emp.CancelRight(5, ids);
                // Rebinds so the grid reflects the cancelled rights.
                dgItemList.DataBind();
            }
        }
        #endregion
    }
}
