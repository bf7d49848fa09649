/*
 * Renders a read-only view of one appraiser's past questionnaire answers for one employee and
 * period. It also adds a link to the employee's personal summary when one exists. On the first
 * request, CreateAppraisedTableForChecker builds one table row per question from the history
 * detail rows, showing the allowed score range, the question text and the given score.
 * ViewSummaryControl then fills viewText and viewUrl, and GetLevelScore turns a numeric score into
 * its level name for hard single-choice questions. All inputs come from query values that must
 * hold GUIDs or, for appraiserType, an integer.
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
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.Appraisal
{
    public partial class AppraisalResult_HistoryQuestionary_View : KDBasePage
    {
        //受考核人浏览总体评价
        protected global::Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageClose;
        protected global::System.Web.UI.WebControls.Table tbContent;
        protected global::System.Web.UI.WebControls.TextBox tbSummary;
        protected global::System.Web.UI.WebControls.Label lbTitle;
        /// <summary>
        /// viewText and viewUrl stay empty unless ViewSummaryControl finds an existing summary
        /// plan, so the link text is blank when there is none.
        /// </summary>
        protected string viewText = "";
        protected string viewUrl = "";
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AppraisalResult_HistoryQuestionary_View));
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                CreateAppraisedTableForChecker();
                ViewSummaryControl();
            }
        }
        /// <summary>
        /// Scans every level of the group and returns the Name of the level whose FValue, formatted
        /// with two decimals, equals fValue. The last match wins, and no match gives an empty name.
        /// Example: fValue "3.00" matches a level stored as 3, because both format to "3.00".
        /// </summary>
        private string GetLevelScore(Guid levelGroupId, string fValue)
        {
            string name = "";
            DataTable dtScore = LevelScore.GetLevelScoreByGroupId(levelGroupId);
            for (int i = 0; i < dtScore.Rows.Count; i++)
            {
                if ((((decimal)dtScore.Rows[i]["FValue"]).ToString("0.00")) == fValue)
                {
                    name = dtScore.Rows[i]["Name"].ToString();
                }
            }
            return name;
        }

        /// <summary>
        /// 创建被考核人查看内容
        /// </summary>
        private void CreateAppraisedTableForChecker()
        {
            // An empty query value stops the page with an exception before any lookup runs.
            if (Request["employeeId"] == "" || Request["periodId"] == "" || Request["appraiserType"] == ""
                || Request["questionariesId"] == "" || Request["appraiserID"] == "")
                throw new Exception("employeeId,periodId,appraiserType,questionariesId,appraiserID is null");

            //判断在 问卷分数 中是否有数据
            DataTable dtScore = HistorySurveyEmployee.GetQuestionaries(new Guid(Request["questionariesId"]));

            string questScore;
            // The range shown beside every question is the same for the whole questionnaire. It is
            // ScoreFrom--ScoreTo of the first score row, or, when the questionnaire has no score
            // rows, 0 up to the history period's Solution_score_max, e.g. "0--100.00".
            if (dtScore.Rows.Count > 0)   //满分值从问卷分数中获得
            {
                questScore = (dtScore.Rows[0]["ScoreFrom"].ToString() + "--" + dtScore.Rows[0]["ScoreTo"].ToString());
            }
            else   //满分值来源于问题的分值
            {
                HistoryPeriod historyPeriod = HistoryPeriod.GetHistoryPeriod(new Guid(Request["periodId"]));
                //问卷分数 需要使用
                //表HistoryPeriod 的对应字段
                questScore = ("0--" + historyPeriod.Solution_score_max.ToString("0.00"));
            }


            DataTable quesdt = null;

            // Without checkMainID, the detail query gets Guid.Empty for that argument; otherwise
            // it gets the parsed checkMainID.
            if (Request["checkMainID"] == null || Request["checkMainID"].ToString().Length == 0)
            {
                quesdt = HistorySurveyEmployee.GetQuestionariesDetail(
                    new Guid(Request["employeeId"]),
                    new Guid(Request["periodId"]),
                    int.Parse(Request["appraiserType"]),
                    new Guid(Request["questionariesId"]),
                    new Guid(Request["appraiserID"]),
                    Guid.Empty
                    );
            }
            else
            {
                quesdt = HistorySurveyEmployee.GetQuestionariesDetail(
                    new Guid(Request["employeeId"]),
                    new Guid(Request["periodId"]),
                    int.Parse(Request["appraiserType"]),
                    new Guid(Request["questionariesId"]),
                    new Guid(Request["appraiserID"]),
                    new Guid(Request["checkMainID"])
                    );
            }
            // With no detail rows, the title, table and summary are left untouched.
            if (quesdt.Rows.Count <= 0)
                return;
            // Names are HTML-encoded because they are written into the label's markup next to the
            // font tag.
            lbTitle.Text = "<br>" + HttpUtility.HtmlEncode(quesdt.Rows[0]["QuestionariesName"].ToString()) + "(<font color=blue>"
                + HttpUtility.HtmlEncode(quesdt.Rows[0]["EmpName"].ToString()) + "</font>)";
            tbContent.CssClass = "content";
            tbContent.CellPadding = 1;
            tbContent.CellSpacing = 3;
            tbContent.Width = Unit.Parse("100%");
            Questionary q = Questionary.GetQuestionary(new Guid(Request["questionariesId"]));

            for (int iRow = 0; iRow < quesdt.Rows.Count; iRow++)
            {
                TableRow tr = new TableRow();
                TableCell cell = new TableCell();
                cell.VerticalAlign = VerticalAlign.Top;
                cell.Text = quesdt.Rows[iRow]["QuestionNumber"].ToString() + HRResource.GetResource("、", "009036041354");
                tr.Cells.Add(cell);
                // Scores are kept as two-decimal text so they compare with GetLevelScore's
                // formatting. For hard single-choice questions, the number is then replaced by the
                // matching level name.
                decimal d = (decimal)(quesdt.Rows[iRow]["QuestionScore"]);
                string questionScore = d.ToString("0.00");

                Question questn = Question.GetQuestion(new Guid(quesdt.Rows[iRow]["QuestionID"].ToString()));


                if (questn.InputType == (int)QuestionInputType.单选硬评分)
                {

                    questionScore = GetLevelScore(questn.LevelGroupId, questionScore);

                }
                // A zero score, in either spelling, shows an empty box rather than 0.
                if (questionScore == "0.00" || questionScore == "0") questionScore = "";
                cell = new TableCell();
                cell.Width = Unit.Parse("100%");
                // Question content and description are HTML-encoded before newlines become <br>,
                // so only the tags added here reach the page. The score goes into a read-only text
                // input.
                cell.Text = "(" + questScore + HRResource.GetResource("分", "009036041352") + ") "
                    + HttpUtility.HtmlEncode(quesdt.Rows[iRow]["QuestionContent"].ToString()).Replace("\n", "<br>")
                    + "<br>" + HttpUtility.HtmlEncode(quesdt.Rows[iRow]["QuestionDesc"].ToString()).Replace("\n", "<br>") + "<br>"
                    + HRResource.GetResource("您的评分：", "009036041353") + "<input type='text' value='" + HttpUtility.HtmlEncode(questionScore) + "' class='kdtext' ReadOnly>";
                tr.Cells.Add(cell);
                tbContent.Rows.Add(tr);

            }
            // The remark is read from the first detail row only and shown read-only.
            tbSummary.Text = quesdt.Rows[0]["Remark"].ToString();
            tbSummary.ReadOnly = true;
        }

        /// <summary>
        /// 包含生成个人总结的相关操作
        /// </summary>
        private void ViewSummaryControl()
        {
            // The summary link needs a non-empty WorkPlanSummaryID on the result record and an
            // existing summary plan. The URL carries the employee, period and summary plan IDs.
            Guid periodId = new Guid(Request["PeriodID"]);
            Guid employeeId = new Guid(Request["employeeId"]);
            AppraisalResultManage arm = AppraisalResultManage.GetAppraisalResultManage(periodId, employeeId);
            if (arm.WorkPlanSummaryID != Guid.Empty)
            {
                bool exit = WorkPlanSummary.IsExitSummaryPlan(arm.WorkPlanSummaryID);
                if (exit)
                {
                    viewText = Resources["500005"];
                    viewUrl = "PersonalSummaryView.aspx?empId=" + Request["employeeId"]
                        + "&periodId=" + Request["PeriodID"]
                        + "&summaryPlanId=" + arm.WorkPlanSummaryID.ToString();


                }
                else
                {
                    viewText = "";
                }
            }
        }
        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.ImageClose.Text = HRResource.GetResource("关闭", "009036039599");
        }
        #endregion

    }
}
