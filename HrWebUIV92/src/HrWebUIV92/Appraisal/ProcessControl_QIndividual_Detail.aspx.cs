/*
 * Lists, for one survey item, the submission status of each evaluator, or of each org unit head,
 * in a KDGrid, and lets selected rows lose their rights. The first load copies status, ExamType,
 * ItemID, SurveyType and Sequence from the request into hidden fields and view state. It loads the
 * SurveyEmployee to build the header message and the completed flag, relabels the columns and
 * binds the grid. The grid pulls its rows through its GetDataSource event, which reads those saved
 * values, so they must be set before DataBind. The cancel link checks the period's operate_to
 * date, then cancels rights for the ids in selectedIds and rebinds.
 */
using System;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// ProcessControl_QIndividual_Detail 的摘要说明。
    /// </summary>
    public class ProcessControl_QIndividual_Detail : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        /// <summary>
        /// Kept in view state as the text "true" or "false". It is "false" until Page_Load finds
        /// the period completed.
        /// </summary>
        protected string PeriodIsCompleted
        {
            get
            {
                if (ViewState["PeriodIsCompleted"] != null)
                {
                    return ViewState["PeriodIsCompleted"].ToString();
                }
                return "false";
            }
            set { ViewState["PeriodIsCompleted"] = value; }
        }

        /// <summary>
        /// Survives postbacks through view state and reads as 0 when never set.
        /// </summary>
        protected int ExamType
        {
            get
            {
                if (ViewState["ExamType"] != null)
                {
                    return Convert.ToInt32(ViewState["ExamType"]);
                }
                return 0;
            }
            set { ViewState["ExamType"] = value; }
        }

        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStutas;
        protected System.Web.UI.HtmlControls.HtmlInputHidden itemid;
        protected System.Web.UI.WebControls.LinkButton lbCancelRight;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedIds;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancelRightBtn;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton CancleBtn;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void InitialGrid()
        {
            // Type "1" uses org-unit headings; every other type uses evaluator headings. A missing
            // ExamType makes ToString throw here.
            if (Request.QueryString["ExamType"].ToString() == "1")
            {
                this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价组织单元", "009036041380");
                this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元负责人", "009036040835");
                this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交情况", "009036043277");
            }
            else
            {
                this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("评价者", "009036041347");
                this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("所任职位", "009036043290");
                this.dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("提交情况", "009036043277");
            }
        }

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // 设计器支持所必需的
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
            this.lbCancelRight.Click += new System.EventHandler(this.lbCancelRight_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            //修改按钮的语言
            this.CancelRightBtn.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消资格", "009036043293");
            this.CancleBtn.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("关闭", "009036040859");
        }

        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ProcessControl_QIndividual_Detail));
            if (!IsPostBack)
            {
                hdStutas.Value = Request["status"];

                // Convert.ToInt32 throws on a non-numeric ExamType, so the page needs a valid
                // value on first load.
                this.ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                itemid.Value = Request["ItemID"];
                this.ViewState["SurveyType"] = Request["SurveyType"];
                this.ViewState["Sequence"] = Request["Sequence"];

                // ItemID must be a Guid. This overload also takes the exam type.
                SurveyEmployee empSurvey = SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value), this.ExamType);
                if (empSurvey.Period.Status == PeriodStatus.Completed)
                {
                    PeriodIsCompleted = "true";
                }

                // HTML shown above the grid: the employee name in bold blue, then the position,
                // which also serves as its tooltip.
                ViewState["pMsg"] = "<font color=blue><b>" +
                    empSurvey.EmployeeName + @"</b></font>(<span title='" +
                    empSurvey.EmployeePosition +
                    "'>" + empSurvey.EmployeePosition + "</span>)";

                InitialGrid();
                dgItemList.DataBind();
            }
        }

        /// <summary>
        /// Reads SurveyType and Sequence from view state, so it works on postbacks. Only SurveyType
        /// "4" with a Sequence other than "-1" passes the sequence; every other case uses the
        /// shorter call.
        /// </summary>
        protected DataTable dgItemList_DataSource()
        {
            //"2,评价者; 3，信息接收人; 4,二级部门负责人");
            if (this.ViewState["SurveyType"].ToString() == "4")
            {
                //二级部门负责人，可能涉及多层的情况，
                if (this.ViewState["Sequence"].ToString() != "-1")
                {
                    Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee ses =
                        Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));

                    return ses.GetDetailStatusForChecker(int.Parse(this.ViewState["SurveyType"].ToString()),
                        int.Parse(this.ViewState["Sequence"].ToString()), this.ExamType);
                }
                else
                {
                    Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee ses =
                        Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));

                    return ses.GetDetailStatusForChecker(int.Parse(this.ViewState["SurveyType"].ToString()),
                        this.ExamType);
                }
            }
            else
            {
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee ses =
                    Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));

                return ses.GetDetailStatusForChecker(int.Parse(this.ViewState["SurveyType"].ToString()), this.ExamType);
            }
        }

        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid myItemList = (KDGrid)sender;
            myItemList.DataSource = dgItemList_DataSource();
            // Row keys come from the ID column.
            myItemList.DataKeyField = "ID";
        }

        private void lbCancelRight_Click(object sender, System.EventArgs e)
        {
            // The item id is passed as @ID rather than joined into the text.
            string sql =
                     "Select B.operate_to From AP_Survey_EmpMain A Inner Join AP_Periods B On B.ID = A.PeriodID " +
                     "Where A.ID=@ID";

            //判断当日是否大于改必考列表被考核功能的截至时间
            DateTime opdate = Kingdee.ERP.HRMS.Data.DbUtils.GetDateTimeValue(
                Kingdee.ERP.HRMS.Data.DbUtils.RunScalarCommand(sql,
                    new System.Data.IDbDataParameter[] { new System.Data.SqlClient.SqlParameter("@ID", itemid.Value) }),
                DateTime.Now).Date;
            // Compared by date only, so the action is still allowed on the deadline day itself and
            // blocked from the next day on.
            if (opdate < DateTime.Today)
            {
                // The alert text is written into the ltscript literal, and the window closes after
                // the user dismisses it.
                ltscript.Text = "alert('" +
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("考核截至时间已到，不能进行此项操作！", "009036043292")
                    + "');window.close();";
                return;
            }

            // selectedIds carries the checked row keys joined by commas; when it is empty, nothing
            // is cancelled.
            if (selectedIds.Value != "")
            {
                string[] selectID = selectedIds.Value.Split(',');

                SurveyEmployee ses = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SurveyEmployee.GetSurveyEmployee(new Guid(itemid.Value));

                // The survey type passed is always 4, whatever SurveyType holds. Rebinding
                // afterwards shows the updated status.
                ses.CancelRight(4, selectID);
                dgItemList.DataBind();
            }
        }
    }
}
