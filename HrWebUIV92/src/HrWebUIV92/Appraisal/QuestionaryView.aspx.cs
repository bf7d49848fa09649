/*
 * Shows a questionnaire read-only for viewing or printing. Page_Load loads the questionnaire named
 * by the QuestionaryId request value and keeps that ID and an item ID in ViewState. Without an
 * ItemID request value it shows blank questions. With one it shows the scores and comment an
 * assessor gave for that survey item, plus, when allowed, a link to the assessed employee's
 * personal summary. Both table builders write one row per question: its sequence number, and an
 * HTML cell with the scale, the encoded text, and either a disabled level drop-down or a read-only
 * score box. viewText and viewUrl stay empty unless ViewSummaryControl fills them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.Web.UI.WebControls;


namespace HrWebUIV92.Appraisal
{
    public class QuestionaryView : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton ImagePrint;
        protected KDErpButton ImageClose;

        protected Literal ltscript;
        protected Table tbContent;
        protected TextBox tbSummary;

        protected string viewText = "";
        protected string viewUrl = "";

        protected HtmlGenericControl imgPrint;
        protected Label lbTitle;
        protected HtmlGenericControl Span1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(QuestionaryView));
            if (!this.IsPostBack)
            {
                // A fresh GUID is the default item ID, so the blank view works without one; it is
                // replaced below when the request names an item.
                this.ViewState["ItemID"] = Guid.NewGuid();
                this.ViewState["QuestionaryId"] = this.Request["QuestionaryId"];

                // new Guid throws if the QuestionaryId request value is missing or is not a GUID.
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary questionary = 
                    Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary.GetQuestionary
                    (new Guid(this.ViewState["QuestionaryId"].ToString()));

                if (Request["ItemID"] != null && Request["ItemID"] != "")
                {
                    this.ViewState["ItemID"] = Request["ItemID"];
                    CreateAppraisedTableForChecker(questionary);
                    ViewSummaryControl(Request["ItemID"]);
                }
                else
                {
                    CreateAppraisedTable(questionary);
                }
            }
        }
        
        //根据条件判断设置查看我的个人总结传入的地址和显示文本
        private void ViewSummaryControl(string itemId)
        {
            // Only the first row of each lookup is read, so the item must exist. Its period,
            // solution and employee identify the AP_Gather record, which is queried with GUID
            // parameters in the same order as the two placeholders.
            DataTable dtEmpIDAndPersonalPlanId = SurveyEmployee.GetEmpNameAndQuestionaryId(new Guid(itemId));
            string periodId = dtEmpIDAndPersonalPlanId.Rows[0]["PeriodID"].ToString();
            string solutionId = dtEmpIDAndPersonalPlanId.Rows[0]["solutionId"].ToString();
            string empIdChecked = dtEmpIDAndPersonalPlanId.Rows[0]["EmpID"].ToString();
            string gatherSql = @"Select * From AP_Gather Where PeriodID = ? And EmpID=?";
            DataTable dtSummaryPlanId;
            DbUtils.RunSelectCommand(gatherSql, out dtSummaryPlanId,
                                            DbUtils.MakeGuidInParam("", new Guid(periodId)),
                                            DbUtils.MakeGuidInParam("", new Guid(empIdChecked)));
            // If there is no AP_Gather record for that period and employee, the link text and
            // address stay empty.
            if (dtSummaryPlanId.Rows.Count > 0)
            {
                Guid empId = new Guid(base.EmployeeID);
                int CheckType = Convert.ToInt32(dtEmpIDAndPersonalPlanId.Rows[0]["CheckType"].ToString());
                string surveyID = dtEmpIDAndPersonalPlanId.Rows[0]["surveyID"].ToString();
                //判断是否具有查看条件
                bool isViewSummary = WorkPlanSummary.IsViewSummary(new Guid(solutionId), new Guid(surveyID));

                // Under SendWithSummarys the link is always built, taking FWorkPlanSummaryID as it
                // is. Under SendWithPlanAndNoSummarys, a DBNull ID shows the not-submitted text
                // with no address. Any other mode clears both values.
                if (isViewSummary)
                {
                    Solution solution = Solution.GetSolution(new Guid(solutionId));
                    if (solution.SendSurveyMode == SendSurveyModeEnum.SendWithSummarys)//如果是总结性评估
                    {
                        viewText = HRResource.GetResource("查看（", "009036043445") + dtEmpIDAndPersonalPlanId.Rows[0]["EmpName"].ToString() + HRResource.GetResource("）的本期个人绩效总结", "009036043448");
                        viewUrl = "PersonalSummaryView.aspx?empId=" + empIdChecked + "&periodId=" + periodId + "&summaryPlanId=" + dtSummaryPlanId.Rows[0]["FWorkPlanSummaryID"].ToString();
                    }
                    else if (solution.SendSurveyMode == SendSurveyModeEnum.SendWithPlanAndNoSummarys)
                    {
                        if (dtSummaryPlanId.Rows[0]["FWorkPlanSummaryID"] != DBNull.Value)
                        {
                            viewText = HRResource.GetResource("查看（", "009036043445") + dtEmpIDAndPersonalPlanId.Rows[0]["EmpName"].ToString() + HRResource.GetResource("）的本期个人绩效总结", "009036043448");
                            viewUrl = "PersonalSummaryView.aspx?empId=" + empIdChecked + "&periodId=" + periodId + "&summaryPlanId=" + dtSummaryPlanId.Rows[0]["FWorkPlanSummaryID"].ToString();
                        }
                        else
                        {
                            viewText = HRResource.GetResource("还未提交总结", "009036043447");
                        }
                    }
                    else
                    {
                        viewUrl = "";
                        viewText = "";
                    }
                }
                else
                {
                    viewText = "";
                }
            }
        }


        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// InitializeComponent also sets the localized button captions, so they are set during Init
        /// on every request.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            ImagePrint.Text = HRResource.GetResource("打印", "009036039866");
            ImageClose.Text = HRResource.GetResource("关闭", "009036039599");
        }
        #endregion
        /// <summary>
        /// Builds a disabled drop-down named levelScore{num} from the scores of the level group,
        /// starting with an empty option. fValue is parsed as a double and turned into an int by
        /// Convert.ToInt32, which rounds to the nearest whole number with halves going to the even
        /// one. An option is pre-selected when its FValue, converted the same way, matches. For
        /// example, fValue "3.00" selects an option whose FValue is "3.0". A zero value selects
        /// nothing, so the empty option shows.
        /// </summary>
        private string CreateLevelScoreList(string num, string levelGroupId, string fValue, string levelScoreId)
        {
            DataTable dt = LevelScore.GetLevelScoreByGroupId(new Guid(levelGroupId));
            string strRet;
            strRet = "<SELECT id='levelScore" + num + "' name='levelScore" + num + "' Disabled='true' onchange='getLevel(" + num + ")'>";
            strRet += "<OPTION value=''></option>";
            int thisValue = (int)Convert.ToInt32(Convert.ToDouble(fValue));
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                strRet += "<OPTION value='" + dt.Rows[j]["ID"].ToString() + "' ";
                if (thisValue != 0 && Convert.ToInt32(Convert.ToDouble(dt.Rows[j]["FValue"].ToString().Trim())) == thisValue)
                {
                    strRet += "selected";
                }
                strRet += ">" + dt.Rows[j]["Name"].ToString() + "</OPTION>";
            }
            strRet += "</SELECT>";
            return strRet;
        }
        /// <summary>
        /// In the blank view the score text boxes are written empty. The level drop-down, when
        /// used, is still pre-selected from what GetScoreFromChecker returns for the page's item
        /// ID.
        /// </summary>
        private void CreateAppraisedTable(Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary questionary)
        {
            Guid itemId = new Guid(this.ViewState["ItemID"].ToString());
            lbTitle.Text = "<br>" + HttpUtility.HtmlEncode(questionary.Name);

            tbContent.CssClass = "content";
            tbContent.CellPadding = 1;
            tbContent.CellSpacing = 3;
            tbContent.Width = Unit.Parse("100%");
            tbContent.Width = Unit.Parse("100%");

            string content = "";
            string strRet = "";
            string strRet2 = "";
            string inputType = "";
            string LevelId = "";
            string LevelGroupId = "";
            string levelList = "";
            string pointFrom = "";
            string pointTo = "";
            TableRow tr;
            TableCell td;
            foreach (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Question question in questionary.Items)
            {
                tr = new TableRow();
                td = new TableCell();
                td.VerticalAlign = VerticalAlign.Top;
                td.Text = question.Sequence + HRResource.GetResource("、", "009036041354");
                tr.Cells.Add(td);
                // pointFrom is the stored score formatted as "0.00"; here it is used only to
                // pre-select a level.
                pointFrom = question.GetScoreFromChecker(itemId).ToString("0.00");
                // If reading the input type or the level IDs throws, the error is swallowed.
                // inputType and levelList then keep their values from the previous question, or
                // stay empty for the first one.
                try
                {
                    int selectInt = question.InputType;
                    inputType = selectInt.ToString();
                    Guid selectGuid = question.LevelGroupId;
                    LevelGroupId = selectGuid.ToString();
                    Guid selectLevel = question.LevelScoreId;
                    LevelId = selectLevel.ToString();
                    if (inputType == "1")
                    {
                        levelList = CreateLevelScoreList(question.Sequence.ToString(), LevelGroupId, pointFrom, LevelId);
                    }
                }
                catch
                {
                }
                // Each question cell starts with the questionnaire's PointType and the localized
                // scale suffix. Next come the content and description, HTML-encoded with line
                // breaks turned into <br>, and then the score prompt.
                pointTo = "(" + questionary.PointType + HRResource.GetResource("分) ", "009036043222");
                content = pointTo + HttpUtility.HtmlEncode(question.Content).Replace("\n", "<br>") + "<br>" + HttpUtility.HtmlEncode(question.Description).Replace("\n", "<br>") + "<br>" + HRResource.GetResource("您的评分：", "009036043223");
                strRet = "<input type='text' Readonly name='Score" + question.Sequence + "' value='' class='kdtext'>";
                strRet2 = levelList;
                // In level mode a hidden Score{n} field carrying the questionnaire's PointFrom
                // follows the drop-down, so a field named Score{n} exists in either input mode.
                strRet2 = strRet2 + "<input type='hidden' name='Score" + question.Sequence + "' value='" + questionary.PointFrom + "'  class='kdtext' readonly>";
                if (inputType == "1")
                {
                    content += strRet2;
                }
                else
                {
                    content += strRet;
                }
                td = new TableCell();
                td.Width = Unit.Parse("100%");
                td.Text = content;
                tr.Cells.Add(td);
                tbContent.Rows.Add(tr);
            }
        }
        /// <summary>
        /// In the checker view the page title shows the assessed employee's name, or the unit name
        /// when EmpName is empty. SetQuestionaryForChecker runs for the item before Items is
        /// walked, and the per-question rows are then built as in the blank view.
        /// </summary>
        private void CreateAppraisedTableForChecker(Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary questionary)
        {
            Guid itemId = new Guid(this.ViewState["ItemID"].ToString());
            DataTable dtEmpName = SurveyEmployee.GetEmpNameAndQuestionaryId(itemId);
            string empName = "";
            if (dtEmpName.Rows[0]["EmpName"].ToString() == "")
            {
                empName = dtEmpName.Rows[0]["UnitUName"].ToString();
            }
            else
            {
                empName = dtEmpName.Rows[0]["EmpName"].ToString();
            }
            lbTitle.Text = "<br>" + HttpUtility.HtmlEncode(questionary.Name) 
                + "(<font color=blue>" + HttpUtility.HtmlEncode(empName) + "</font>)";
            questionary.SetQuestionaryForChecker(itemId);

            tbContent.CssClass = "content";
            tbContent.CellPadding = 1;
            tbContent.CellSpacing = 3;
            tbContent.Width = Unit.Parse("100%");
            tbContent.Width = Unit.Parse("100%");

            string content = "";
            string strRet = "";
            string strRet2 = "";
            string levelList = "";
            string inputType = "";
            string LevelId = "";
            string LevelGroupId = "";
            string curScore = "";
            string pointFrom = "";
            string pointTo = "";
            TableRow tr;
            TableCell td;
            foreach (Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Question question in questionary.Items)
            {
                tr = new TableRow();
                td = new TableCell();
                td.VerticalAlign = VerticalAlign.Top;
                td.Text = question.Sequence + HRResource.GetResource("、", "009036041354");
                tr.Cells.Add(td);
                pointFrom = question.GetScoreFromChecker(itemId).ToString("0.00");
                try
                {
                    int selectInt = question.InputType;
                    inputType = selectInt.ToString();
                    Guid selectGuid = question.LevelGroupId;
                    LevelGroupId = selectGuid.ToString();
                    Guid selectLevel = question.LevelScoreId;
                    LevelId = selectLevel.ToString();
                    if (inputType == "1")
                    {
                        levelList = CreateLevelScoreList(question.Sequence.ToString(), LevelGroupId, pointFrom, LevelId);
                    }
                }
                catch
                {
                }
                pointTo = "(" + questionary.PointType + HRResource.GetResource("分) ", "009036043222");
                content = pointTo + HttpUtility.HtmlEncode(question.Content).Replace("\n", "<br>") + "<br>" + HttpUtility.HtmlEncode(question.Description).Replace("\n", "<br>") + "<br>" + HRResource.GetResource("您的评分：", "009036043223");
                // A stored score of zero shows as an empty box rather than "0.00".
                curScore = question.GetScoreFromChecker(itemId).ToString("0.00");
                if (curScore == "0.00")
                {
                    curScore = "";
                }
                strRet = "<input type='text' Readonly name='Score" + question.Sequence + "' value='" + curScore + "' class='kdtext'>";
                strRet2 = levelList;
                strRet2 = strRet2 + "<input type='hidden' name='Score" + question.Sequence + "' value='" + questionary.PointFrom + "'  class='kdtext' readonly>";
                if (inputType == "1")
                {
                    content += strRet2;
                }
                else
                {
                    content += strRet;
                }
                td = new TableCell();
                td.Width = Unit.Parse("100%");
                td.Text = content;
                tr.Cells.Add(td);
                tbContent.Rows.Add(tr);
            }
            // The assessor's overall comment fills the summary box, which is locked read-only, and
            // the print element is hidden in this view.
            tbSummary.Text = SurveyEmployee.GetMeanOfChecker(itemId);
            tbSummary.ReadOnly = true;
            imgPrint.Visible = false;
        }
    }
}
