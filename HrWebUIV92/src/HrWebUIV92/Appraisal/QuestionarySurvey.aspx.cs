/*
 * Shows a questionnaire in which a superior scores one surveyed employee or one organizational
 * unit, and lets the superior recalculate, save or submit those scores. On first load, Page_Load
 * reads the survey record named by ItemID in the query string and fills the header labels. It then
 * calls CreateAppraisedTable, which builds one table row per question with an input named Score
 * plus the question sequence. Every later postback runs SaveQuestionary, which reads those Score
 * inputs back from the request and computes a weighted total. SaveQuestionary then either writes
 * each score to the database or keeps it in the HashScore view-state table for redisplay.
 * ViewState carries the record IDs, the solution settings and the summary text between requests,
 * and the hidden Transact field tells both Page_Load and the client script which step is running.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.EnterpriseServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.HR.Base;

using Kingdee.ERP.Web;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 对某次问卷调查的基本信息及题目的评分。
    /// 调查者是被调查者的上级。
    /// </summary>
    public class QuestionarySurvey : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageSubmit;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton ImageClose;
        protected Literal ltscript;
        protected Literal ltscript1;
        protected Table tbContent;
        protected TextBox tbSummary;
        protected HtmlTable tbNo1;
        protected LinkButton lbtSave;
        protected LinkButton lbtSubmit;
        protected LinkButton lbMark;
        /// <summary>
        /// Hidden on first load when the record's Status shows the scores were already submitted.
        /// </summary>
        protected HtmlGenericControl plSubmit;
        protected Label lbTitle;
        /// <summary>
        /// Holds the message ID from the query string; updateMessageStatus marks that message as
        /// dealt with once the form is closed or submitted.
        /// </summary>
        protected HtmlInputHidden MsgId;
        /// <summary>
        /// Holds the unit name or the employee name, depending on ExamType; lbMark_Click puts it
        /// into the confirmation text.
        /// </summary>
        protected HtmlInputHidden EmployeeName;
        /// <summary>
        /// Receives the raw weighted total from SaveQuestionary, formatted to two decimals, before
        /// any scaling to the solution maximum.
        /// </summary>
        protected HtmlInputHidden Score;
        protected Label lbName;
        protected Label lbUnit;
        protected Label lbPosition;
        protected Label lbPeriod;
        /// <summary>
        /// Client and server both read this field. In the code shown it is tested for "save" and
        /// "submit", and the server sets it to "checkfail" when a required score is missing and to
        /// "over" after a successful save or submit.
        /// </summary>
        protected HtmlInputHidden Transact;

        /// <summary>
        /// Set only on first load, from PeriodStartDate; ViewMyPlan uses it for the StartDate in
        /// the plan URL. It is not kept in view state, so on a postback it holds the request time
        /// again.
        /// </summary>
        protected System.DateTime periodSDate = DateTime.Now;
        protected string planIntervalId = "";

        /// <summary>
        /// Holds the record's IsViewPlanProcess value in lower case; it stays null until the first
        /// load has read the record.
        /// </summary>
        protected string IsViewPlanProcess
        {
            get { return (string)this.ViewState["IsViewPlanProcess"]; }
            set { this.ViewState["IsViewPlanProcess"] = value; }
        }

        /// <summary>
        /// 考核项目与评分，使用Hashtable存放，用于适应组织机构绩效化中
        /// 封闭期的项目列表和开放期的项目列表做法可能不一样的情况
        /// （例如，开放期的项目有些已不再系统中）。key是Score+项目序号
        /// </summary>
        protected System.Collections.Hashtable HashScore
        {
            // Returns null until ClearHashScore or SaveQuestionary has stored a table. The first
            // load calls ClearHashScore before CreateAppraisedTable reads this property, so every
            // later request finds a table here.
            get { return (System.Collections.Hashtable)this.ViewState["HashScore"]; }
            set { this.ViewState["HashScore"] = value; }
        }

        /// <summary>
        /// 方案中定义的必须评分方式
        /// </summary>
        protected SurveyMustMarkMode SurveyMustMark
        {
            get
            {
                // When SetSolutionInfo has not run, scores are treated under the Default mode, so
                // a zero or blank score does not fail the check.
                if (this.ViewState["SurveyMustMark"] == null)
                    return SurveyMustMarkMode.Default;
                else
                    return (SurveyMustMarkMode)this.ViewState["SurveyMustMark"];
            }
            set { this.ViewState["SurveyMustMark"] = value; }
        }

        /// <summary>
        /// 绩效方案中定义的最高总分数（与问卷调查中定义的总分有区别）
        /// </summary>
        protected decimal SolutionMaxScore
        {
            get
            {
                // Falls back to 100 when no solution has been loaded; SaveQuestionary uses this
                // value to scale the raw total.
                if (this.ViewState["SolutionMaxScore"] == null)
                    return 100;
                else
                    return (decimal)this.ViewState["SolutionMaxScore"];
            }
            set
            {
                this.ViewState["SolutionMaxScore"] = value;
            }
        }

        /// <summary>
        /// 在保存前先看当前考核周期的状态：若考核周期已结束，则不能进行保存、提交等；
        /// </summary>
        protected PeriodStatus CurPeriodStatus
        {
            get
            {
                // When nothing is cached yet, the period counts as still open, so only an
                // explicitly stored Status_End blocks submitting.
                if (this.ViewState["CurPeriodStatus"] != null)
                    return (PeriodStatus)this.ViewState["CurPeriodStatus"];
                else
                    return PeriodStatus.Status_IndividualSummary;
            }
            set { this.ViewState["CurPeriodStatus"] = value; }
        }

        /// <summary>
        /// 用于向Javascript传值。存放调查者对调查题目进行评分的值，包括有值和没有值两种。
        /// Hashtable中的key为Score+题目序号
        /// </summary>
        protected Hashtable _hashScore = new Hashtable();

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(QuestionarySurvey));
            // Except on save and submit postbacks, the summary and plan link texts are reset on
            // every request. Only the first load rebuilds them, so on any other postback they stay
            // empty.
            if (Transact.Value != "save" && Transact.Value != "submit")
            {
                ViewState["viewTextForPlan"] = "";
                ViewState["viewUrlForPlan"] = "";
                ViewState["viewTextForSummary"] = "";
                ViewState["viewUrlForSummary"] = "";
            }

            if (!IsPostBack)
            {
                // The message ID is optional; when it is absent MsgId stays empty and
                // updateMessageStatus does nothing.
                if (Request["msgid"] != "" && Request["msgid"] != null)
                {
                    MsgId.Value = Request["msgid"].Trim();
                }
                ViewState["ItemID"] = Request["ItemID"];
                // The Guid constructor throws when ItemID is missing or is not a GUID, so this
                // page cannot open without a valid record ID.
                Guid itemId = new Guid(Request["ItemID"]);
                // Sets the check record to status 2 before anything else is read, even when the
                // period turns out below to be closed.
                SurveyEmployee.ModifyCheckMainStatus(itemId, 2);
                DataTable dt = SurveyEmployee.GetEmpNameAndQuestionaryId(itemId);
                // When no row is found, the page treats the period as ended: it shows the alert,
                // closes the window and still marks the message as dealt with.
                if (dt.Rows.Count <= 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 对不起，本考核周期已经结束，不能进行此项操作！", "009036043221") + "');m_dictReturn = '';window.close();";
                    updateMessageStatus(MsgId.Value);
                    return;
                }

                DataRow dr = dt.Rows[0];
                string periodId = dr["PeriodID"].ToString();
                string solutionId = dr["solutionId"].ToString();
                string questionaryId = dr["QuestionaryID"].ToString();
                lbPeriod.Text = dr["periodName"].ToString();
                ViewState["ExamType"] = dr["ExamType"].ToString();
                ViewState["EmpMainId"] = dr["ID"].ToString();
                ViewState["QuestionaryId"] = questionaryId;
                IsViewPlanProcess = dr["IsViewPlanProcess"].ToString().ToLower();
                periodSDate = Convert.ToDateTime(dr["PeriodStartDate"].ToString());
                planIntervalId = dr["FWeekPlanIntervalID"].ToString();
                // The status is cached in view state so that SubmitQuestionarys can check it again
                // on a postback without reading the record again.
                CurPeriodStatus = (PeriodStatus)dr["PeriodStatus"];
                //检查考核周期的状态是否已经过期
                if (CurPeriodStatus == PeriodStatus.Status_End)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 对不起，本考核周期已经结束，不能进行此项操作！", "009036043221") + "');m_dictReturn = '';window.close();";
                    updateMessageStatus(MsgId.Value);
                    return;
                }

                Questionary questionary = Questionary.GetQuestionary(new Guid(questionaryId));
                string title = "";
                bool isSubmitted;
                // ExamType "1" means an organizational unit; any other value is handled as an
                // employee. Only the employee branch builds the summary and plan links.
                if (ViewState["ExamType"].ToString() == "1")
                {//组织单元考核
                    EmployeeName.Value = dr["UnitUName"].ToString();
                    title = "<br>" + HttpUtility.HtmlEncode(questionary.Name) + "(<font color=blue>" + HttpUtility.HtmlEncode(EmployeeName.Value) + "</font>)";
                    lbName.Text = HRResource.GetResource("组织单元名称：", "009036042485") + HttpUtility.HtmlEncode(EmployeeName.Value);
                    lbUnit.Text = HRResource.GetResource("组织单元负责人：", "009036042486") + dr["UnitEName"].ToString();
                    lbPosition.Text = HRResource.GetResource("职位：  ", "009036042464") + dr["UnitPName"].ToString();
                }
                else
                {//员工考核
                    EmployeeName.Value = dr["EmpName"].ToString();
                    title = "<br>" + HttpUtility.HtmlEncode(questionary.Name) + "(<font color=blue>" + HttpUtility.HtmlEncode(EmployeeName.Value) + "</font>)";
                    lbName.Text = HRResource.GetResource("姓名：  ", "009036041562") + HttpUtility.HtmlEncode(EmployeeName.Value);
                    lbUnit.Text = HRResource.GetResource("工作部门：  ", "009036041648") + dr["EmpUName"].ToString();
                    lbPosition.Text = HRResource.GetResource("职位：  ", "009036042464") + dr["EmpPName"].ToString();
                    ViewSummary(solutionId, periodId, dr["EmpID"].ToString(), dr);
                    ViewMyPlan(dr);
                }

                // A submitted record still renders the scores, but the title gets a red
                // "submitted" mark and the submit panel is hidden.
                isSubmitted = DbUtils.GetBooleanValue(dr["Status"]);
                if (isSubmitted)
                {
                    lbTitle.Text = title + "<font color=red size=2>&nbsp;" + HRResource.GetResource("已提交", "009036041675") + "</font>";
                    plSubmit.Visible = false;
                }
                else
                {
                    lbTitle.Text = title;
                }

                // Emptying HashScore first makes CreateAppraisedTable take the scores from the
                // database rather than from an earlier recalculation.
                ClearHashScore();
                CreateAppraisedTable(questionary, isSubmitted);
                // Caches the solution's must-mark mode and maximum score in view state;
                // SaveQuestionary relies on both on every later postback.
                SetSolutionInfo(new Guid(solutionId));
                return;
            }

            // Keeps the summary text stable across postbacks. If the box comes back empty, the
            // saved text is put back into it; if it comes back different, the saved copy is
            // replaced. For example, with "A" saved, a posted "" shows "A" again and a posted "B"
            // makes "B" the saved copy. A box the user clears on purpose is therefore refilled.
            if (this.ViewState["tbSummary"] != null && this.ViewState["tbSummary"].ToString() != "")
            {
                if (tbSummary.Text == "")
                {
                    tbSummary.Text = this.ViewState["tbSummary"].ToString();
                }
                else if (tbSummary.Text != this.ViewState["tbSummary"].ToString())
                {
                    this.ViewState["tbSummary"] = tbSummary.Text;
                }
            }
            else
            {
                this.ViewState["tbSummary"] = tbSummary.Text;
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Attaches the click and load handlers and sets the localized button captions before the
        /// base page runs its own initialization.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region 事件相关的数据
        /// <summary>
        /// 请设计器必需的方法 - 不要使用代码编辑器修改。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbtSave.Click += new System.EventHandler(this.lbtSave_Click);
            this.lbtSubmit.Click += new System.EventHandler(this.lbtSubmit_Click);
            this.lbMark.Click += new System.EventHandler(this.lbMark_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            ImageSave.Text = HRResource.GetResource("保存", "009036039703");
            ImageSubmit.Text = HRResource.GetResource("提交", "009036039593");
            ImageClose.Text = HRResource.GetResource("关闭", "009036039599");


        }


        #endregion

        /// <summary>
        /// Builds the HTML select for a question scored by level. The first option is blank, and
        /// every other option's value is a level ID, not a score. When fValue is not zero, the
        /// option whose FValue rounds to the same two-decimal number is selected. For example,
        /// fValue "85.00" with levels of 90, 85 and 70 selects the 85 option and leaves
        /// selectedValue as "".
        /// </summary>
        private string CreateLevelScoreList(string num, string levelGroupId, string fValue, string levelScoreId, out string selectedValue)
        {
            selectedValue = "";
            string html = "<SELECT id='levelScore" + num + "' name='levelScore" + num + "' onchange='getLevel(" + num + ")'>";
            DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.LevelScore.GetLevelScoreByGroupId(new Guid(levelGroupId));
            html += "<OPTION value=''></option>";
            // fValue always arrives in the "0.00" form produced by CreateAppraisedTable, so "0.00"
            // here means no score has been entered yet.
            decimal dValue = decimal.Round(Convert.ToDecimal(fValue), 2);
            decimal levelScore = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                levelScore = decimal.Round(Convert.ToDecimal(dt.Rows[i]["FValue"].ToString().Trim()), 2);
                html += "<OPTION value='" + dt.Rows[i]["ID"].ToString() + "' ";
                if (dValue != 0)
                {
                    if (levelScore == dValue)
                    {
                        html += "selected";
                    }
                }
                else
                {
                    // With no score yet, the question's default level is selected, matched
                    // case-insensitively, but only when IsShowDefaultLevel allows it. Its FValue
                    // is returned through selectedValue so that the hidden Score input starts with
                    // the same number.
                    if ((IsShowDefaultLevel(this.ViewState["ItemID"].ToString())) && dt.Rows[i]["ID"].ToString().Trim().ToUpper() == levelScoreId.ToUpper())
                    {
                        html += "selected";
                        selectedValue = dt.Rows[i]["FValue"].ToString();
                    }
                }
                html += ">" + dt.Rows[i]["Name"].ToString() + "</OPTION>";
            }
            html += "</SELECT>";
            return html;
        }
        /// <summary>
        /// 是否需要显示默认的评分等级
        /// </summary>
        /// <returns></returns>
        private bool IsShowDefaultLevel(string itemId)
        {
            //在保存评分的状态下,并且未保存过评分的不显示默认值，
            if (HashScore.Count > 0 || IsHashDealWith(itemId))
                return false;
            else
                return true;
        }
        /// <summary>
        /// 是否已经保存过评分
        /// </summary>
        /// <returns></returns>
        private bool IsHashDealWith(string itemId)
        {
            // Counts the record as already saved when GetDescription for the item returns
            // something other than null or DBNull. IsShowDefaultLevel uses this, together with a
            // non-empty HashScore, to stop pre-selecting default levels.
            object score = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Question.GetDescription(itemId);
            if (score == null || score.GetType() == typeof(System.DBNull))
                return false;
            else
                return true;
        }
        /// <summary>
        /// 查看本周期被调查者的工作总结
        /// </summary>
        private void ViewSummary(string solutionId, string periodId, string empId, DataRow dr)
        {
            // FSendSurveyMode decides the summary link. Null or "0" means no link. "1" shows the
            // link when a gather row exists for the period and employee. "2" also requires that
            // row's FWorkPlanSummaryID; when it is missing, the text says no summary has been
            // submitted and no URL is given.
            if (dr["FSendSurveyMode"] == System.DBNull.Value || dr["FSendSurveyMode"].ToString() == "0")
            {//不启用总结
                ViewState["viewTextForSummary"] = "";
                ViewState["viewUrlForSummary"] = "";
                return;
            }

            string summaryURL = "";

            // The summary URL is looked up only for a non-empty period; an empty result turns the
            // link off further down.
            if (periodId != "")
            {
                summaryURL = WorkPlanSummary.GetSummaryURL(new Guid(periodId));
            }

            Guid exammerId = new Guid(EmployeeID);
            int checkType = Convert.ToInt32(dr["CheckType"].ToString());
            string surveyType = dr["surveyID"].ToString();

            if (summaryURL != "")
            {
                Guid guid_solutionId = new Guid(solutionId);
                bool isViewSummary = WorkPlanSummary.IsViewSummary(guid_solutionId, new Guid(surveyType));

                if (isViewSummary)
                {

                    // A parameterized query for the gather row of this period and employee. Only
                    // the row count and the first row's FWorkPlanSummaryID are used.
                    string sql = "Select * From AP_Gather Where PeriodID = ? And EmpID=?";
                    DataTable summaryDT;
                    DbUtils.RunSelectCommand(sql, out summaryDT, DbUtils.MakeGuidInParam("", new Guid(periodId)), DbUtils.MakeGuidInParam("", new Guid(empId)));

                    if (dr["FSendSurveyMode"].ToString() == "1")
                    {//字段查看
                        if (summaryDT.Rows.Count > 0)
                        {
                            ViewState["viewTextForSummary"] = HRResource.GetResource("查看（", "009036043445") + EmployeeName.Value + HRResource.GetResource("）的本期个人绩效总结", "009036043448");
                            ViewState["viewUrlForSummary"] = "PersonalSummaryView.aspx" + "?empId=" + empId + "&periodId=" + periodId;
                        }
                        else
                        {
                            ViewState["viewTextForSummary"] = "";
                            ViewState["viewUrlForSummary"] = "";
                        }
                    }
                    else if (dr["FSendSurveyMode"].ToString() == "2")
                    {//强制总结
                        if (summaryDT.Rows.Count > 0)
                        {
                            if (summaryDT.Rows[0]["FWorkPlanSummaryID"] != System.DBNull.Value)
                            {
                                ViewState["viewTextForSummary"] = HRResource.GetResource("查看（", "009036043445") + EmployeeName.Value + HRResource.GetResource("）的本期个人绩效总结", "009036043448");
                                ViewState["viewUrlForSummary"] = "PersonalSummaryView.aspx" + "?empId=" + empId + "&periodId=" + periodId;
                            }
                            else
                            {
                                ViewState["viewTextForSummary"] = HRResource.GetResource("还未提交总结", "009036043447");
                                ViewState["viewUrlForSummary"] = "";
                            }
                        }
                        else
                        {
                            ViewState["viewTextForSummary"] = "";
                            ViewState["viewUrlForSummary"] = "";
                        }
                    }
                }
                else
                {
                    ViewState["viewTextForSummary"] = "";
                    ViewState["viewUrlForSummary"] = "";
                }
            }
            else
            {
                ViewState["viewTextForSummary"] = "";
                ViewState["viewUrlForSummary"] = "";
            }
        }
        /// <summary>
        /// 当查看被调查人员我的计划情况
        /// </summary>
        /// <param name="dr"></param>
        private void ViewMyPlan(DataRow dr)
        {
            if (dr["EmpID"].ToString() != "")
            {
                Guid empId = new Guid(dr["EmpID"].ToString());
            }

            // The plan link is built for every employee record without any condition. StartDate
            // uses ToShortDateString, so its format follows the current culture.
            ViewState["viewTextForPlan"] = HRResource.GetResource("查看（", "009036043445") + dr["EmpName"].ToString() + HRResource.GetResource("）的绩效过程管理内容", "009036043449");
            ViewState["viewUrlForPlan"] = "MyPlan/MyPlanView.aspx" + "?pageFlag=QuestionarySurvey&StartDate=" + periodSDate.ToShortDateString() + "&EmpID=" + dr["EmpID"].ToString();
           
        }
        /// <summary>
        /// 从Hash表中得到某项目的得分
        /// </summary>
        /// <param name="Sequence"></param>
        /// <returns></returns>
        private string GetScoreFromHash(string Sequence)
        {
            // A question with no entry in the table returns "0.00", which CreateAppraisedTable
            // treats the same as no score.
            string keyName = "Score" + Sequence;
            if (_hashScore.ContainsKey(keyName))
            {
                return _hashScore[keyName].ToString();
            }
            else
            {
                return "0.00";
            }
        }
        private void CreateAppraisedTable(Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary questionary, bool isSubmitForChecker)
        {
            //检查是否有必要显示Hash表中的数据（直接保存一次，再CreateAppraisedTable的情况）
            bool isExistHashscore = false;

            // A non-empty HashScore means lbMark_Click has just recalculated, so the scores shown
            // come from that table rather than the database. Every caller first runs
            // ClearHashScore or SaveQuestionary, so HashScore is not null here.
            _hashScore = HashScore;
            if (_hashScore.Count > 0)
            {
                isExistHashscore = true;//存在Hash中的评分数据
            }

            //得到当前被调查者项目的固有权重
            Guid surveyEmpCheckMainId = new Guid(ViewState["ItemID"].ToString());
            //调用此方法设置 pointFrom、pointTo 属性
            questionary.SetQuestionaryForChecker(surveyEmpCheckMainId);

            tbContent.CssClass = "content";
            tbContent.CellPadding = 1;
            tbContent.CellSpacing = 3;
            tbContent.Width = Unit.Parse("100%");
            string content = "";
            string input = "";

            int inputType = 0;//0: scoretext, 1: levelscore
            string levelGroupId = "";
            string levelScoreId = "";

            // The scores stored for this check record are fetched once; each question then picks
            // its own row by QuestionID.
            DataTable scoreDT = Question.GetScoreDTFromChecker(surveyEmpCheckMainId);
            foreach (Question question in questionary.Items)
            {
                TableRow row = new TableRow();
                TableCell cell = new TableCell();
                cell.VerticalAlign = VerticalAlign.Top;
                cell.Text = question.Sequence + ". ";
                row.Cells.Add(cell);

                DataRow[] scoreRow = scoreDT.Select("QuestionID='" + question.Id.ToString() + "'");
                string score = "";

                // Example: when HashScore is empty and the stored score is 7.5, the score becomes
                // "7.50"; with no stored row it becomes "0.00". After a recalculation, the value
                // is taken from the HashScore key Score plus the sequence instead.
                if (!isExistHashscore)
                {
                    if (scoreRow.Length > 0)
                    {
                        score = Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(scoreRow[0]["Score"], 0).ToString("0.00");
                    }
                    else
                    {
                        score = "0.00";
                    }
                }
                else
                {
                    score = GetScoreFromHash(question.Sequence.ToString());
                }
                //得到评分方式
                try
                {
                    inputType = question.InputType;
                    levelGroupId = question.LevelGroupId.ToString();
                    levelScoreId = question.LevelScoreId.ToString();
                    // InputType 1 turns the question into a level drop-down. When a default level
                    // was chosen, its value replaces the score so that the hidden input carries
                    // it.
                    if (inputType == 1)
                    {
                        string strLevelScore = "";
                        input = CreateLevelScoreList(question.Sequence.ToString(), levelGroupId, score, levelScoreId, out strLevelScore);
                        if (strLevelScore != "")
                        {
                            score = strLevelScore;
                        }
                    }
                }
                catch
                { }

                // The question text and description are HTML-encoded and their line breaks turned
                // into <br>, ahead of the localized "your score" prompt.
                content = "(" + questionary.PointType + HRResource.GetResource("分) ", "009036043222") + HttpUtility.HtmlEncode(question.Content).Replace("\n", "<br>") + "<br>" + HttpUtility.HtmlEncode(question.Description).Replace("\n", "<br>") + "<br>" + HRResource.GetResource("您的评分：", "009036043223");

                if (inputType == 1)
                { //等级评分
                    // The drop-down's option values are level IDs, so SaveQuestionary reads the
                    // number from this hidden Score input and not from the select.
                    content += input + "<input type='hidden' name='Score" + question.Sequence.ToString() + "' value='" + score + "'  class='kdtext' >";
                }
                else
                {//数值评分
                    // A zero score is shown as an empty text box. For example, "0.00" becomes ""
                    // while "4.50" stays as it is. The onblur check receives the questionnaire's
                    // PointFrom and PointTo as the allowed range.
                    if (double.Parse(score) == 0)
                    {
                        score = "";
                    }

                    content += "<input type='text' name='Score" + question.Sequence.ToString() + "' value='" + score + "' class='kdtext' onblur=CheckScore(this,'" + questionary.PointFrom + "','" + questionary.PointTo + "')>";
                }

                cell = new TableCell();
                cell.Width = Unit.Parse("100%");
                cell.Text = content;
                row.Cells.Add(cell);

                tbContent.Rows.Add(row);
            }
            // Each rebuild overwrites the summary box with the text stored on the check record.
            // Callers that need the posted text put it back from view state afterwards.
            tbSummary.Text = SurveyEmployee.GetMeanOfChecker(surveyEmpCheckMainId);
        }


        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="list"></param>
        private void SaveQuestionarys(params object[] list)
        {
            // Runs inside RunInTransaction. SaveQuestionary writes every score before it reports
            // the must-mark result. On failure this method rebuilds the table, sets Transact to
            // "checkfail" and the alert, and then throws, so lbtSave_Click keeps that alert
            // instead of its generic failure message.
            bool isSaveToDb = true;
            decimal totalscore;
            Questionary questionary = Questionary.GetQuestionary(new Guid(ViewState["QuestionaryId"].ToString()));
            if (!SaveQuestionary(isSaveToDb, out totalscore))
            {
                ClearHashScore();
                CreateAppraisedTable(questionary, false);
                Transact.Value = "checkfail";
                ltscript.Text = "alert('" + HRResource.GetResource("当前规则需要完成所有题目的评价，请完成所有题目的评价！", "009036043451") + "');";
                throw new ApplicationException(HRResource.GetResource("当前规则需要完成所有题目的评价，请完成所有题目的评价！", "009036043451"));
            }

            // Page_Load has already stored the posted summary in view state, so the value written
            // below is the user's latest text.
            if (this.ViewState["tbSummary"] != null)
            {
                tbSummary.Text = this.ViewState["tbSummary"].ToString();
            }


            // The summary is written into a parameter limited to 4000 characters, keyed by the
            // check record ID.
            string sql = "Update AP_Survey_EmpCheckMain Set Description = ? Where ID=?";
            Kingdee.ERP.HRMS.Data.DbUtils.RunCommand(sql, Kingdee.ERP.HRMS.Data.DbUtils.MakeNVarCharInParam("", tbSummary.Text, 4000), Kingdee.ERP.HRMS.Data.DbUtils.MakeGuidInParam("", new Guid(ViewState["ItemID"].ToString())));

            // Rebuilds the table from the database so that the page shows the scores just saved.
            ClearHashScore();
            CreateAppraisedTable(questionary, false);
        }
        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="list"></param>
        private void SubmitQuestionarys(params object[] list)
        {
            bool isSaveToDb = true;
            decimal totalscore;
            if (!SaveQuestionary(isSaveToDb, out totalscore))
            {
                ClearHashScore();
                Transact.Value = "checkfail";
                ltscript.Text = "alert('" + HRResource.GetResource("当前规则需要完成所有题目的评价，请完成所有题目的评价！", "009036043451") + "');";
                throw new ApplicationException(HRResource.GetResource("当前规则需要完成所有题目的评价，请完成所有题目的评价！", "009036043451"));
            }

            // SaveQuestionary has just stored this value, already scaled to the solution maximum,
            // so the total submitted is the scaled one.
            if (this.ViewState["totalScore"] != null)
            {
                totalscore = decimal.Parse(this.ViewState["totalScore"].ToString());
            }

            if (this.ViewState["tbSummary"] != null)
            {
                tbSummary.Text = this.ViewState["tbSummary"].ToString();
            }
            // Loads the surveyed person or unit by its main record ID and ExamType; its result is
            // recorded below.
            SurveyEmployee surveyEmp = SurveyEmployee.GetSurveyEmployee(new Guid(this.ViewState["EmpMainId"].ToString()), int.Parse(this.ViewState["ExamType"].ToString()));
            //检查考核周期的状态是否已经过期
            if (CurPeriodStatus == PeriodStatus.Status_End)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 对不起，本考核周期已经结束，不能进行此项操作！", "009036043221") + "');m_dictReturn = '';window.close();";
                return;
            }

            // Records the scaled total and the summary for this check record; the final true is
            // passed with them.
            surveyEmp.SetResultForChecker(new Guid(ViewState["ItemID"].ToString()), totalscore, tbSummary.Text, true);

            updateMessageStatus((MsgId.Value));
            ClearHashScore();
        }
        /// <summary>
        /// 清空Hash表
        /// </summary>
        private void ClearHashScore()
        {
            // Clears the shared table and stores the same instance back, so HashScore and
            // _hashScore keep referring to one table.
            _hashScore.Clear();
            HashScore = _hashScore;
        }


        /// <summary>
        /// 设置方案
        /// </summary>
        /// <param name="solutionId"></param>
        private void SetSolutionInfo(Guid solutionId)
        {
            // Called once on first load; both values then live in view state for every postback.
            Solution solution = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetSolution(solutionId);
            SurveyMustMark = solution.SurveyMustMark;
            SolutionMaxScore = solution.SolutionMaxScore;
        }
        /// <summary>
        /// 得到方案中所设置的绩效考核的必须评分方式
        /// </summary>
        /// <returns></returns>
        private SurveyMustMarkMode GetSurveyMarkMode()
        {
            return SurveyMustMark;
        }
        /// <summary>
        /// 得到方案的固有分数
        /// </summary>
        /// <returns></returns>
        private decimal GetSolutionMaxScore()
        {
            return SolutionMaxScore;
        }
        /// <summary>
        /// 此功能主要是刷新、保存画面上显示的所有项目的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbtSave_Click(object sender, System.EventArgs e)
        {
            bool isSuccess = false;
            try
            {
                // SaveQuestionarys runs through RunInTransaction. Any exception, including the
                // must-mark failure, ends up in the empty catch and leaves isSuccess false.
                RunInTransaction transaction = new RunInTransaction();
                RunInTransactionWithParamsDelegate procedure = new RunInTransactionWithParamsDelegate(SaveQuestionarys);
                transaction.Run(procedure);
                transaction.Dispose();
                transaction = null;
                isSuccess = true;


            }
            catch
            { }

            if (isSuccess)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 已经保存成功！ ", "009036043224") + "');";
                Transact.Value = "over";

            }
            else
            {
                // After a failed must-mark check, the specific alert set by SaveQuestionarys is
                // kept instead of the generic failure message.
                if (Transact.Value != "checkfail")
                    ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", "009036039880") + "');";
            }
        }
        /// <summary>
        /// 执行提交，并关闭界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbtSubmit_Click(object sender, System.EventArgs e)
        {
            bool isSuccess = false;
            try
            {
                // Runs SubmitQuestionarys in the same transaction wrapper as saving. On any
                // exception the message is put in an alert, which the failure branch below
                // replaces unless Transact is "checkfail".
                RunInTransaction transaction = new RunInTransaction();
                RunInTransactionWithParamsDelegate procedure = new RunInTransactionWithParamsDelegate(SubmitQuestionarys);
                transaction.Run(procedure);
                transaction.Dispose();
                transaction = null;
                isSuccess = true;

            }
            catch (Exception ex)
            {
                ltscript.Text = "alert('" + ex.Message + "');";
            }
            if (isSuccess)
            {
                ImageSave.Visible = false;
                ImageSubmit.Visible = false;

                // On success the return value is cleared and the top window is closed after the
                // alert.
                ltscript.Text = "m_dictReturn = ''; alert('" + HRResource.GetResource("已经提交成功！ ", "009036043225") + "');top.window.close();";
                Transact.Value = "over";
            }
            else
            {
                if (Transact.Value != "checkfail")
                    ltscript.Text = "alert('" + HRResource.GetResource("提交失败！", "009036043235") + "');";
            }
        }
        /// <summary>
        /// 更新消息状态
        /// 将消息处理，设置为已处理。
        /// </summary>
        /// <param name="msgId"></param>
        /// 
        private void updateMessageStatus(string msgId)
        {
            // An empty ID is skipped. Any other value must be a GUID, or the Guid constructor
            // throws.
            if (msgId != "")
            {
                Guid msg = new Guid(msgId);
                Message.UpdateDealStatus(msg);
            }

        }
						/// <summary>
        /// 分值改变后点击《确定》按钮的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbMark_Click(object sender, EventArgs e)
        {
            // Recalculates without saving. The table is emptied so that the Add calls in
            // SaveQuestionary cannot hit keys from an earlier run, then SaveQuestionary fills it
            // and Score, and CreateAppraisedTable redraws the page from it.
            ClearHashScore();
            bool isSaveToDb = false;
            decimal totalscore;

            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary questionary = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary.GetQuestionary(new Guid(ViewState["QuestionaryId"].ToString()));
            if (!SaveQuestionary(isSaveToDb, out totalscore))
            {
                CreateAppraisedTable(questionary, false);
                Transact.Value = "checkfail";
                ltscript.Text = "alert('" + HRResource.GetResource("当前规则需要完成所有题目的评价，请完成所有题目的评价！", "009036043451") + "');";
                return;
            }

            CreateAppraisedTable(questionary, false);

            // CreateAppraisedTable has just overwritten the summary box from the database, so the
            // user's unsaved text is restored from view state.
            if (this.ViewState["tbSummary"] != null)
            {
                tbSummary.Text = this.ViewState["tbSummary"].ToString();
            }
            else
            {
                this.ViewState["tbSummary"] = tbSummary.Text;
            }


            string warning = "";
            // For a pending save or submit, this sets the client variable warning1 to a
            // confirmation text built from the name and the raw total in Score. For example,
            // scores of 80 and 90 with weights of 60 and 40 give 48 + 36, shown as 84.00.
            if (Transact.Value == "save")
            {
                warning = " warning1='" + string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("您对({0})的评分为{1}，此分数将影响({0})最终的绩效得分，是否确定要保存？", "009036053881"), EmployeeName.Value, Score.Value) + "';";

            }
            else if (Transact.Value == "submit")
            {
                warning = " warning1='" + string.Format(Kingdee.ERP.HRMS.Common.HRResource.GetResource("您对({0})的评分为{1}，此分数将影响({0})最终的绩效得分，是否确定要提交？", "009036053882"), EmployeeName.Value, Score.Value) + "';";

            }

            // When Transact is neither "save" nor "submit", the script is set to an empty string.
            ltscript.Text = warning;
        }

        /// <summary>
        /// 处理计分规则数值形或等级形  处理程序
        /// 包括方案满分分值处理
        /// </summary>
        protected bool SaveQuestionary(bool isSaveToDb, out decimal totalScore)
        {
            Guid surveyEmpCheckMainId = new Guid(ViewState["ItemID"].ToString());
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary questionary = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Questionary.GetQuestionary(new Guid(ViewState["QuestionaryId"].ToString()));
            totalScore = 0.00M;
            decimal dValue = 0.00M;
            string scoreVal = "";

            bool isOk = true;

            foreach (Question question in questionary.Items)
            {
                // A question whose Score input is missing from the request (null) is skipped
                // completely: it gets no must-mark check, no write and no share of the total.
                string val = Request["Score" + question.Sequence.ToString()];
                if (val != null)
                {
                    scoreVal = val.ToString().Trim();
                    if (scoreVal != "")
                    {
                        // A value that is not a number makes decimal.Parse throw a
                        // FormatException, which ends the whole save.
                        dValue = decimal.Parse(scoreVal);
                        // Under MustMark, an explicit zero fails the check just as a blank does;
                        // the loop keeps going either way.
                        if (SurveyMustMark == SurveyMustMarkMode.MustMark && 0 == dValue)
                        {
                            isOk = false;
                        }
                        if (isSaveToDb)
                        {
                            question.SetScoreForChecker(surveyEmpCheckMainId, dValue);
                        }
                        else
                        {
                            _hashScore.Add("Score" + question.Sequence.ToString(), dValue.ToString("0.00"));
                        }
                        // Each score adds its weighted share. For example, a score of 80 at weight
                        // 60 adds 80 × 60 / 100 = 48.
                        totalScore += (dValue * question.Weight) / 100;

                    }
                    else
                    {
                        if (SurveyMustMark == SurveyMustMarkMode.MustMark)
                        {
                            isOk = false;
                        }
                        if (isSaveToDb)
                        {
                            // When saving, a blank answer is stored as 0; during a plain
                            // recalculation nothing is added to the table for it, and
                            // GetScoreFromHash later returns "0.00".
                            question.SetScoreForChecker(surveyEmpCheckMainId, 0);
                        }
                    }
                }
            }
            //计算得分完
            if (totalScore.ToString() != "" && totalScore.ToString() != null)
            {
                // Score holds the raw weighted total with two decimals; ViewState["score"] keeps
                // the same text.
                Score.Value = totalScore.ToString("0.00");
            }
            else
            {
                Score.Value = "0";
            }
            this.ViewState["score"] = Score.Value;
            // Scales the raw total from the questionnaire's range to the solution's maximum. For
            // example, a raw total of 84 with PointTo 100 and a maximum of 120 gives 100.8. A
            // PointTo of zero throws a DivideByZeroException.
            totalScore = totalScore / (decimal)questionary.PointTo * GetSolutionMaxScore();
            // The round trip through a string rounds the scaled total to five decimals.
            totalScore = decimal.Parse(totalScore.ToString("0.00000"));

            this.ViewState["totalScore"] = totalScore;

            // Stores the table so that CreateAppraisedTable and later requests see it; it only
            // gains entries when isSaveToDb is false.
            HashScore = _hashScore;

            // The result is returned only after every question has been processed, so when saving,
            // all the scores have already been written even if the result is false.
            return isOk;
        }
				#endregion
			}
}
