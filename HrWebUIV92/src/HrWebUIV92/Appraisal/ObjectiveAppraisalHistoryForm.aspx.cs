/*
 * Shows a read-only appraisal record for one performer, an employee or an organisational unit, in
 * one appraisal period, with a score per appraiser activity and objective, item scores, a total,
 * the final level and the appraisers' comments. Page_Load reads the ids and the exam type on every
 * request, and on the first request Init_Page copies the scoring settings into ViewState, loads
 * the objective list, computes the total and binds the repeater. When the "from" value is
 * "processctrl", every lookup reads live process-control data; otherwise it reads archived history
 * data. Binding raises On_ItemCreated once per header, row and footer. That handler adds one
 * column per activity and an item-score column, reading the _htMarkInfo table that ComputeSum
 * fills with keys of the form "activityId|objectiveId". So ComputePointSum has to run before
 * DataBind, and _htMarkInfo has to exist before either of them.
 */
namespace HrWebUIV92.Appraisal
{
    #region

    using System;
    using System.Collections;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
    using Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem;
    using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
    using Kingdee.ERP.HRMS.Data;
    using Common = Kingdee.ERP.HRMS.Common;

    #endregion

    /// <summary>
    /// ASP.NET code-behind page. The protected control fields are matched to controls with the same
    /// ids, and settings that must outlive one request are kept in ViewState by the properties
    /// below.
    /// </summary>
    public class ObjectiveAppraisalHistoryForm :Kingdee.HR.Base.KDBasePage
    {
        #region

        /// <summary>
        /// The my banner 1.
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        /// <summary>
        /// The dg item list.
        /// </summary>
        protected Repeater dgItemList;

        /// <summary>
        /// The lb department.
        /// </summary>
        protected Label lbDepartment;

        /// <summary>
        /// The lb name.
        /// </summary>
        protected Label lbName;

        /// <summary>
        /// The remark table.
        /// </summary>
        protected HtmlTable remarkTable;

        /// <summary>
        /// The ltscript.
        /// </summary>
        protected Literal ltscript;

        /// <summary>
        /// The lab appraise level.
        /// </summary>
        protected Label labAppraiseLevel;

        /// <summary>
        /// The objective point sum.
        /// </summary>
        protected decimal ObjectivePointSum;
        //绩效目标的总记分

        /// <summary>
        /// The _performer id.
        /// </summary>
        private Guid _performerId;

        /// <summary>
        /// The _period id.
        /// </summary>
        private Guid _periodId;

        /// <summary>
        /// The _history objective activity list.
        /// </summary>
        private ArrayList _historyObjectiveActivityList;

        /// <summary>
        /// The _history objective list.
        /// </summary>
        private ArrayList _historyObjectiveList;

        /// <summary>
        /// The _ht mark info.
        /// </summary>
        private Hashtable _htMarkInfo;

        /// <summary>
        /// The total point sum.
        /// </summary>
        private decimal TotalPointSum;

        /// <summary>
        /// The int total weight.
        /// </summary>
        public decimal intTotalWeight;

        /// <summary>
        /// The org unit id.
        /// </summary>
        private Guid OrgUnitId;

        /// <summary>
        /// The from.
        /// </summary>
        public string from = "";

        /// <summary>
        /// The objective control mode.
        /// </summary>
        protected TypeAndSendEnum ObjectiveControlMode;

        #endregion

        #region

        /// <summary>
        /// The struct mark info.
        /// </summary>
        public struct MarkInfo
        {
            /// <summary>
            /// The action weight.
            /// </summary>
            public decimal ActivityWeight;

            /// <summary>
            /// The objective weight.
            /// </summary>
            public decimal ObjectiveWeight;

            /// <summary>
            /// The point.
            /// </summary>
            public decimal Point;

            /// <summary>
            /// Holds one appraiser activity's point for one objective, together with the
            /// objective's Weight and the activity's AppraiserWeight. ComputeSum creates it and
            /// later only overwrites Point. For example, Point 80, ActivityWeight 0.6 and
            /// ObjectiveWeight 0.5 add 24 to the Weight-mode footer total.
            /// </summary>
            public MarkInfo(decimal point, decimal objectiveWeight, decimal activityWeight)
            {
                Point = point;
                ObjectiveWeight = objectiveWeight;
                ActivityWeight = activityWeight;
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// RO Scope
        /// </summary>
        public decimal ObjectiveMaxScore
        {
            // ViewState holds the value boxed, so the getter goes through ToString and
            // decimal.Parse. With nothing stored it returns 100, so the default score range is 0
            // to 100 together with ObjectiveMinScore.
            get
            {
                if (ViewState["ObjectiveMaxScore"] != null)
                    return decimal.Parse(ViewState["ObjectiveMaxScore"].ToString());
                else
                    return Convert.ToDecimal(100);
            }
            set { ViewState["ObjectiveMaxScore"] = value; }
        }

        /// <summary>
        /// The objective min score.
        /// </summary>
        public decimal ObjectiveMinScore
        {
            // Defaults to 0. ComputePointSum divides by ObjectiveMaxScore minus this value, so a
            // minimum equal to or above the maximum makes the total 0.
            get
            {
                if (ViewState["ObjectiveMinScore"] != null)
                    return decimal.Parse(ViewState["ObjectiveMinScore"].ToString());
                else
                    return Convert.ToDecimal(0);
            }
            set { ViewState["ObjectiveMinScore"] = value; }
        }

        /// <summary>
        /// The sum system.
        /// </summary>
        public decimal SumSystem
        {
            // The scale that ComputePointSum multiplies the summed points by. Because the default
            // is 0, an unset value produces a total of 0.
            get
            {
                if (ViewState["SumSystem"] != null)
                    return decimal.Parse(ViewState["SumSystem"].ToString());
                else
                    return Convert.ToDecimal(0);
            }
            set { ViewState["SumSystem"] = value; }
        }

        /// <summary>
        /// The history objective activity list.
        /// </summary>
        public ArrayList HistoryObjectiveActivityList
        {
            get
            {
                // Loaded on first read and then cached in the field for the rest of the request.
                // For department appraisals the key is OrgUnitId, which Init_Page sets, so the
                // first read has to come after that assignment.
                if (_historyObjectiveActivityList == null)
                {
                    if (ExamTypeEnum.DEP == ExamType)
                    {
                        // "processctrl" reads live process-control activities; any other value of
                        // from reads the archived history activities.
                        if (from == "processctrl")
                        {
                            _historyObjectiveActivityList = Objective.GetProcessCtrolObjectiveActivityList(OrgUnitId, _periodId);
                        }
                        else
                        {
                            _historyObjectiveActivityList = HistoryObjectiveActivity.GetHistoryObjectiveActivityList(OrgUnitId, _periodId);
                        }
                    }
                    else
                    {
                        if (from == "processctrl")
                        {
                            _historyObjectiveActivityList = Objective.GetProcessCtrolObjectiveActivityList(_performerId, _periodId);
                        }
                        else
                        {
                            _historyObjectiveActivityList = HistoryObjectiveActivity.GetHistoryObjectiveActivityList
                                (_performerId, _periodId);
                        }
                    }
                }
                // The same cached list drives ComputePointSum, the activity columns in
                // On_ItemCreated and the remark rows, so all three see the activities in the same
                // order.
                return _historyObjectiveActivityList;
            }
        }

        /// <summary>
        /// The level score type.
        /// </summary>
        public LevelScoreTypeEnum LevelScoreType
        {
            get
            {
                // The check is on the text form of the stored value: only a value whose ToString
                // is "ScoreSect" selects Score. Anything else, including nothing stored, gives
                // LevelScore.
                if (ViewState["LevelScoreType"] != null && ViewState["LevelScoreType"].ToString() == "ScoreSect")
                {
                    return LevelScoreTypeEnum.Score;
                }
                else
                {
                    return LevelScoreTypeEnum.LevelScore;
                }
            }
            set { ViewState["LevelScoreType"] = value; }
        }

        /// <summary>
        /// The value of score overrun
        /// </summary>
        public ScoreOverrunEnum ScoreOverrun
        {
            get
            {
                // Only a stored value whose text is "Overrun" gives Overrun; anything else,
                // including nothing stored, gives NoOverrun.
                if (ViewState["ScoreOverrun"] != null && ViewState["ScoreOverrun"].ToString() == "Overrun")
                {
                    return ScoreOverrunEnum.Overrun;
                }
                else
                {
                    return ScoreOverrunEnum.NoOverrun;
                }
            }
            set { ViewState["ScoreOverrun"] = value; }
        }

        /// <summary>
        /// The value of object weight type
        /// </summary>
        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            get
            {
                // The "MaxScore" text selects the mode in which ComputeSum adds the raw points
                // without multiplying by the objective Weight; every other value gives Weight
                // mode.
                if (ViewState["ObjectiveWeightType"] != null && ViewState["ObjectiveWeightType"].ToString() == "MaxScore")
                {
                    return ObjectiveWeightEnum.MaxScore;
                }
                else
                {
                    return ObjectiveWeightEnum.Weight;
                }
            }
            set { ViewState["ObjectiveWeightType"] = value; }
        }

        /// <summary>
        /// The dept full name.
        /// </summary>
        protected string DeptFullName
        {
            get
            {
                // Returns an empty string when unset, so labels never receive null. For department
                // appraisals Init_Page fills it from the unit-manager lookups rather than from a
                // department name.
                if (ViewState["DeptFullName"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["DeptFullName"].ToString();
                }
            }
            set { ViewState["DeptFullName"] = value; }
        }

        /// <summary>
        /// 被考评员工名称
        /// </summary>
        protected string EmployeeName
        {
            get
            {
                if (ViewState["EmployeeName"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["EmployeeName"].ToString();
                }
            }
            set { ViewState["EmployeeName"] = value; }
        }

        /// <summary>
        /// The exam type.
        /// </summary>
        protected ExamTypeEnum ExamType
        {
            get
            {
                // Defaults to EMP. Page_Load sets it again on every request before Init_Page or
                // the activity list read it, and the cast works because the setter stores the enum
                // boxed.
                if (ViewState["ExamType"] == null)
                {
                    return ExamTypeEnum.EMP;
                }
                else
                {
                    return (ExamTypeEnum) ViewState["ExamType"];
                }
            }
            set { ViewState["ExamType"] = value; }
        }

        /// <summary>
        /// The level score group id.
        /// </summary>
        public Guid LevelScoreGroupId
        {
            get
            {
                // Returns Guid.Empty when nothing was stored.
                object o = ViewState["LevelScoreGroupId"];

                if (o != null)
                {
                    return (Guid) o;
                }

                return Guid.Empty;
            }
            set { ViewState["LevelScoreGroupId"] = value; }
        }

        #endregion


        #region 页面事件

        /// <summary>
        /// The page_ load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        /// <exception cref="Exception">
        /// </exception>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof (ObjectiveAppraisalHistoryForm));

            // The banner title comes from the resource lookup, which takes a default text and a
            // resource key.
            MyBanner1.text =
                Common.HRResource.GetResource(@"查看绩效目标评估","009036042457");

            // performerId and periodId are both required. A missing or empty value throws, and
            // text that is not a GUID makes the Guid constructor throw a FormatException.
            if (Request["performerId"] == null || Request["performerId"] == string.Empty)
            {
                throw new Exception("performerId is null");
            }
            _performerId = new Guid(Request["performerId"]);

            // from stays an empty string when absent, which selects the history path throughout
            // the page.
            if (Request["from"] != null)
            {
                from = Request["from"];
            }

            if (Request["periodId"] == null || Request["periodId"] == string.Empty)
            {
                throw new Exception("periodId is null");
            }
            _periodId = new Guid(Request["periodId"]);

            // ExamType is resolved in this order: the live period's solution for process control,
            // then an explicit examtype query value, then the archived history period.
            if (from == "processctrl") //考评过程监控查看考核记录表
            {
                //考核类型
                var p = Period.GetPeriod(_periodId);
                var s = p.Solution;
                ExamType = s.ExamType;
                // ToShortDateString follows the server's current culture, so the StartDate format
                // in the stored plan URL depends on it.
                DateTime vfrom = p.ValidFrom;
                //计划和总结的URL，查看
                ViewState["viewUrlForPlan"] = "MyPlan/MyPlanView.aspx?pageFlag=&StartDate=" + vfrom.ToShortDateString() +
                                              "&EmpID=" + _performerId;
            }
            else if (Request["examtype"] != null && Request["examtype"].Length > 0)
            {
                // The integer from the query string is cast directly to ExamTypeEnum.
                ExamType = (ExamTypeEnum) DbUtils.GetInt32Value(Request["examtype"], 0);
            }
            else
            {
                HistoryPeriod hp = HistoryPeriod.GetHistoryPeriod(_periodId);
                ExamType = (ExamTypeEnum) hp.ExamType;
            }

            // Data is loaded and the repeater bound only on the first request. _htMarkInfo is
            // created just before Init_Page because ComputeSum writes into it and the item-score
            // cells read it during binding.
            if (!IsPostBack)
            {
                _htMarkInfo = new Hashtable();
                Init_Page(_performerId);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="performerid">
        /// The performerid.
        /// </param>
        /// <exception cref="Exception">
        /// </exception>
        private void Init_Page(Guid performerid)
        {
            // Page_Load rejects only missing or empty text, so text that parses to Guid.Empty is
            // stopped here.
            if (performerid == Guid.Empty)
            {
                throw new Exception("performerId is null");
            }

            // The live period is loaded on every path. solution stays null when the period is
            // missing, and only the processctrl path uses it afterwards.
            Period period = Period.GetPeriod(_periodId);
            Solution solution = null;
            if (period != null)
            {
                solution = period.Solution;
            }

            string resultMsg = "";
            // For an employee, the organisational unit comes from the employee record. For a
            // department, the performer id itself is the unit id. Any other ExamType leaves
            // OrgUnitId and the labels unset.
            if (ExamType == ExamTypeEnum.EMP)
            {
                Employee emp = Employee.GetEmployee(performerid);
                OrganizationalUnit ogu = emp.OrganizationalUnit;
                OrgUnitId = ogu.ID;
                DeptFullName = ogu.FullName;
                lbDepartment.Text = ogu.Name;
                lbName.Text = emp.Name;
                EmployeeName = lbName.Text;
                resultMsg = lbName.Text;
            }
            else if (ExamType == ExamTypeEnum.DEP)
            {
                if (from == "processctrl")
                {
                    #region 部门，过程控制的情况

                    //部门，过程控制的情况
                    DataTable dtUnitManager = Solution.GetUnitManagerInfo(solution.Id, performerid);
                    // With no unit-manager row for this solution and unit, the method returns
                    // early, leaving the repeater, the level label and the remarks empty.
                    if (dtUnitManager.Rows.Count == 0)
                    {
                        return;
                    }
                    OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(performerid);
                    OrgUnitId = unit.ID;
                    lbName.Text = unit.Name;
                    // The department label here shows the EName column of the first unit-manager
                    // row.
                    DeptFullName = (string) dtUnitManager.Rows[0]["EName"];
                    lbDepartment.Text = DeptFullName;
                    resultMsg = lbName.Text;

                    #endregion
                }
                else //部门，非过程控制的情况
                {
                    //部门，非过程控制的情况
                    AppraisalResultManage dr =
                        AppraisalResultManage.GetAppraisalResultManage(_periodId, performerid);
                    OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(performerid);
                    OrgUnitId = unit.ID;
                    lbName.Text = unit.Name;
                    EmployeeName = unit.FullName;
                    // When the unit manager's employee record is found, the label shows that name.
                    // Otherwise DeptFullName keeps its current ViewState value, which is empty on
                    // the first load.
                    Employee emp = Employee.GetEmployee(dr.UnitManagerId);
                    if (null != emp)
                    {
                        DeptFullName = emp.Name;
                    }
                    lbDepartment.Text = DeptFullName;
                    resultMsg = lbName.Text;
                }
            }
            // The history period is the source of settings for the non-processctrl path. On either
            // path, missing source data shows an error naming the performer and stops.
            HistoryPeriod hPeriod = HistoryPeriod.GetHistoryPeriod(_periodId);

            //取得指定周期和员工的过程控制考核记录
            if (from == "processctrl") //过程控制中查看考核记录  
            {
                //取得考核对象绩效目标方案
                if (period == null)
                {
                    // JavaScriptStringEncode escapes the name so it can sit inside the
                    // single-quoted script literal that the Literal writes to the page.
                    ltscript.Text = "showErrorMsg('" + HttpUtility.JavaScriptStringEncode(resultMsg) + "');";
                    return;
                }
            }
            else if (hPeriod == null)        
            {
                ltscript.Text = "showErrorMsg('" + HttpUtility.JavaScriptStringEncode(resultMsg) + "');";
                return;
            }
            // Both branches copy the same set of scoring settings, from the live solution or from
            // the history period. Those that are properties go into ViewState so later requests
            // keep them.
            if (from == "processctrl") //过程控制中查看考核记录
            {
                //绩效目标考核呈现方式
                ObjectiveControlMode = solution.KPICategoryAndSendType;

                // 过程控制的绩效目标
                intTotalWeight = Objective.GetTotailWeight(performerid, _periodId);
                ObjectiveMinScore = solution.MiniScore;
                ObjectiveMaxScore = solution.MaxScore;
                SumSystem = solution.SolutionMaxScore;
                ObjectiveWeightType = solution.ObjectiveWeightType;
                LevelScoreType = solution.LevelScoreType;
                LevelScoreGroupId = solution.LevelScoreGroupId;
                ScoreOverrun = solution.ScoreOverrun;

                if (ExamTypeEnum.DEP == ExamType)
                {
                    _historyObjectiveList = Objective.GetProcessCtrolObjectiveList(OrgUnitId, _periodId);
                }
                else
                {
                    _historyObjectiveList = Objective.GetProcessCtrolObjectiveList(performerid, _periodId);
                }
                // An empty objective list hands the request to the error page. Server.Transfer
                // with true keeps the query string and form collections for that page.
                if (_historyObjectiveList.Count == 0)
                {
                    Server.Transfer("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                    return;
                }
            }
            else
            {
                ObjectiveControlMode = hPeriod.KPICategoryAndSendType;

                intTotalWeight = HistoryObjectiveActivity.GetTotailWeight(performerid, _periodId);
                HistorySolution hSolution = hPeriod.CurrentHistorySolution;
                ObjectiveMinScore = hPeriod.ObjectiveMinScore;
                ObjectiveMaxScore = hPeriod.ObjectiveMaxScore;
                SumSystem = hPeriod.Solution_score_max;
                ObjectiveWeightType = hPeriod.ObjectiveWeightType;
                LevelScoreType = hPeriod.LevelScoreType;
                LevelScoreGroupId = hPeriod.LevelScoreGroupId;
                ScoreOverrun = hPeriod.ScoreOverrun;
                if (ExamTypeEnum.DEP == ExamType)
                {
                    _historyObjectiveList = HistoryObjective.GetHistoryObjectiveList(OrgUnitId, _periodId);
                }
                else
                {
                    _historyObjectiveList = HistoryObjective.GetHistoryObjectiveList(performerid, _periodId);
                }
                if (_historyObjectiveList.Count == 0)
                {
                    Server.Transfer("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                    return;
                }
            }

            #region 构造总分对象

            // In MaxScore mode, ObjectivePointSum is the sum of each objective's Weight times 100;
            // for example, weights 0.3 and 0.5 give 80. The loop casts every list item to
            // HistoryObjective on both paths.
            if (ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
            {
                ObjectivePointSum = 0;
                foreach (HistoryObjective hObjective in _historyObjectiveList)
                {
                    ObjectivePointSum += hObjective.Weight * 100;
                }
            }

            #endregion

            #region 每周期的总分TotalSuccess

            // Has to run before DataBind because it fills _htMarkInfo through ComputeSum and sets
            // TotalPointSum, and the footer cells read both while items are created.
            TotalPointSum = ComputePointSum();

            #endregion

            // Binding creates the header, one item per objective and the footer, and raises
            // On_ItemCreated for each of them.
            dgItemList.DataSource = _historyObjectiveList;
            dgItemList.DataBind();

            #region 最后级别

            // Only the exact text "false" turns the level-right check off.
            bool isCheckLevelRight = true;
            if (Request["IsCheckLevelRight"] != null && Request["IsCheckLevelRight"] == "false")
            {
                isCheckLevelRight = false;
            }

            if (isCheckLevelRight)
            {
                // 等级解释权
                DataTable normalLevelRight = Solution.GetSolutionLevelRight((int) ExamType);
                DataRow[] drsLevelRight; //等级解释权             
                if (from == "processctrl") //过程控制中查看考核记录
                {
                    // Rows match when the solution id matches and the performer is either this one
                    // or null, the null case being a rule for the whole solution.
                    drsLevelRight =
                        normalLevelRight.Select(
                            string.Format("(SolutionID='{0}' And PerformerID='{1}') or (SolutionID='{0}' And PerformerID is null)",
                                          solution.Id.ToString(), _performerId.ToString()));
                }
                else
                {
                    drsLevelRight =
                        normalLevelRight.Select(
                            string.Format("(SolutionID='{0}' And PerformerID='{1}') or (SolutionID='{0}' And PerformerID is null)",
                                          hPeriod.SolutionId.ToString(), _performerId.ToString()));
                }
                // With no matching rule, the level comes from the stored result. When a rule
                // matches, the level label is deliberately left blank.
                if (drsLevelRight.Length == 0) //普通业务流程
                {
                    if (from == "processctrl") //过程控制中查看考核记录
                    {
                        // Only the first result row's AppraiseLevel is shown, and no rows leaves
                        // the label empty.
                        DataTable tb = AppraiseGather.GetResult(_periodId, performerid);
                        labAppraiseLevel.Text = tb.Rows.Count > 0 ? tb.Rows[0]["AppraiseLevel"].ToString() : "";
                    }
                    else
                    {
                        AppraisalResultManage drM =
                            AppraisalResultManage.GetAppraisalResultManage(_periodId, _performerId);
                        labAppraiseLevel.Text = drM.ConvertResult;
                    }
                }
                else //等级解释权流程
                {
                    labAppraiseLevel.Text = "";
                }
            }
            else //不管何种业务流程，都读最后结果
            {
                // With the check turned off, the stored result is shown whether or not a
                // level-right rule exists.
                if (from == "processctrl") //过程控制中查看考核记录
                {
                    DataTable tb = AppraiseGather.GetResult(_periodId, performerid);
                    labAppraiseLevel.Text = tb.Rows.Count > 0 ? tb.Rows[0]["AppraiseLevel"].ToString() : "";
                }
                else
                {
                    AppraisalResultManage drM = AppraisalResultManage.GetAppraisalResultManage(_periodId, _performerId);
                    labAppraiseLevel.Text = drM.ConvertResult;
                }
            }

            #endregion

            // Remarks are built last, from the same cached activity list used for the score
            // columns.
            Init_Remark();
        }

        /// <summary>
        /// The init_ remark.
        /// </summary>
        private void Init_Remark()
        {
            HtmlTableRow item;
            // Appends one full-width row per activity to remarkTable, in the order of the activity
            // list.
            foreach (HistoryObjectiveActivity hObjectiveAct in HistoryObjectiveActivityList)
            {
                item = MakeRemarkRow(hObjectiveAct);
                remarkTable.Rows.Add(item);
            }
        }

        #endregion

        /// <summary>
        /// 点评方法
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns/>
        private HtmlTableRow MakeRemarkRow(HistoryObjectiveActivity item)
        {
            // The outer row has one cell spanning five columns. Inside it, a nested table has a
            // title row split 90% / 10% and a second row whose single cell spans both columns and
            // holds a six-line text area.
            var trItem = new HtmlTableRow();

            var tdItem = new HtmlTableCell();
            tdItem.ColSpan = 5;

            HtmlTableRow trItem_1;
            HtmlTableRow trItem_2;
            HtmlTableCell tdItem_1;
            HtmlTableCell tdItem_2;
            HtmlTableCell tdItem_3;

            HtmlTextArea drItemDetail;

            var tbItem = new HtmlTable();
            trItem_1 = new HtmlTableRow();
            trItem_2 = new HtmlTableRow();
            tdItem_1 = new HtmlTableCell();
            tdItem_2 = new HtmlTableCell();
            tdItem_3 = new HtmlTableCell();
            drItemDetail = new HtmlTextArea();
            drItemDetail.Rows = 6;

            tdItem_3.Controls.Add(drItemDetail);

            tbItem.Rows.Add(trItem_1);
            trItem_1.Cells.Add(tdItem_1);
            trItem_1.Cells.Add(tdItem_2);

            tbItem.Rows.Add(trItem_2);
            trItem_2.Cells.Add(tdItem_3);

            tdItem.Controls.Add(tbItem);
            trItem.Cells.Add(tdItem);

            tbItem.Attributes.Add("class", "content");
            tbItem.CellPadding = 0;
            tbItem.CellSpacing = 0;
            tbItem.Align = "center";
            tbItem.Width = "100%";
            tbItem.Border = 0;

            tdItem_1.Width = "90%";
            tdItem_2.Width = "10%";
            tdItem_3.ColSpan = 2;
            string aprName = "";


            // Position and name are HTML-encoded because the title cell is filled through
            // InnerHtml.
            aprName = Common.HRResource.GetResource("职位：", "009036042464") + HttpUtility.HtmlEncode(item.AppraiserPosition) +
                Common.HRResource.GetResource("，姓名：", "009036042465") + HttpUtility.HtmlEncode(item.AppraiserName);
            tdItem_1.InnerHtml = item.ActivityName + " <B>"+Common.HRResource.GetResource("意见","009036042466")+"</B> (" + aprName + ")";
            tdItem_2.InnerHtml = "";
            // InnerText encodes the comment, and the readonly attribute plus full width make the
            // box display-only.
            drItemDetail.InnerText = item.Comment;

            drItemDetail.Attributes.Add("readonly", "true");
            drItemDetail.Style.Add("width", "100%");
            return trItem;
        }


        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
            //
            InitializeComponent();
            // InitializeComponent runs first so that the Load and ItemCreated handlers are
            // attached before those events are raised.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        /// <exception cref="Exception">
        /// </exception>
        private void InitializeComponent()
        {
            this.dgItemList.ItemCreated += new RepeaterItemEventHandler(this.On_ItemCreated);
            this.Load += new EventHandler(this.Page_Load);
        }

        #endregion

        /// <summary>
        /// The on_ item created.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void On_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            #region 1.构造Table头

            // Data items have ItemIndex 0 or above, while header and footer have -1. The code
            // relies on the item template's row being child control 1.
            if (e.Item.ItemIndex != -1)
            {
                var trItem = (HtmlTableRow) e.Item.Controls[1];
                // The objective ID is stamped on the row as an ItemId attribute before any column
                // is added. The activity and score columns read it back in the same call to find
                // this objective's details and marks.
                trItem.Attributes.Add("ItemId", DataBinder.Eval(e.Item.DataItem, "ID").ToString());
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {
                // The footer template has two rows: child 1 receives the per-column sums, and the
                // second cell of child 3 holds the overall total.
                var trItem = (HtmlTableRow) e.Item.Controls[3];
                HtmlTableCell tdItem = trItem.Cells[1];
                if (TotalPointSum == -1 || ObjectiveControlMode == TypeAndSendEnum.Competency)
                {
                    // 这个绩效目标的总分可能都没有呈现，故得-1
                    tdItem.InnerHtml = "&nbsp;";
                }
                else
                {
                    // Shown with two decimals, matching the rounding already applied in
                    // ComputePointSum.
                    tdItem.InnerHtml = TotalPointSum.ToString("0.00");
                }
            }

            #endregion

            // Every item type gets one column per activity in the same order, so header, data and
            // footer columns line up.
            foreach (HistoryObjectiveActivity hObjectiveAct in HistoryObjectiveActivityList)
            {
                AddRealdOnlyColumn(e, hObjectiveAct);
            }

            // In Competency mode no scores exist, so the item-score column is left out of the
            // header, the rows and the footer alike.
            if (ObjectiveControlMode != TypeAndSendEnum.Competency)
            {
                AddObjectiveScoreColumn(e);
            }
        }

        /// <summary>
        /// The add reald only column.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <exception cref="Exception">
        /// </exception>
        private void AddRealdOnlyColumn(RepeaterItemEventArgs e, HistoryObjectiveActivity data)
        {
            #region 1.表头,血的教训啊

            HtmlTableRow trItem;
            HtmlTableCell tdItem;
            if (e.Item.ItemType == ListItemType.Header)
            {
                #region 表头

                // AppraiserWeight is a fraction shown as a percentage; for example, 0.35 becomes
                // "35.00%".
                decimal per = data.AppraiserWeight*100;

                string me = data.ActivityName;
                // An empty activity name is replaced by a resource label so the header is never
                // blank.
                if (me == "" || me == string.Empty)
                {
                    me  =Common.HRResource.GetResource("开始节点","009036042468");
                }
                trItem = (HtmlTableRow) e.Item.Controls[1];
                tdItem = new HtmlTableCell();
                tdItem.InnerHtml = "<B>" +
                                   me+ "(" + per.ToString("0.00") + "%)</B>";
                tdItem.Align = "center";
                tdItem.Width = "80px";
                trItem.Cells.Add(tdItem);


                #endregion
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {
                #region Footer

                trItem = (HtmlTableRow) e.Item.Controls[1];
                tdItem = new HtmlTableCell();
                tdItem.Align = "center";
                trItem.Cells.Add(tdItem);

                // Calling ComputeSum again re-reads the details and rewrites the same _htMarkInfo
                // keys. Existing keys only get Point overwritten, so no entries are duplicated.
                decimal sum = ComputeSum(data);
                tdItem.InnerHtml = sum.ToString("0.00");

                // 查看员工考核记录的总分，如果是这种情况的话，跳过去，表格最上面一行的总分，这种情况就会有偏差
                trItem = (HtmlTableRow) e.Item.Controls[3];
                tdItem = trItem.Cells[1];
                // HtmlTableCell reports -1 when no ColSpan is set, so the value is first raised to
                // 1. Each added column then widens the total cell by one; three activities plus
                // the score column end at 5.
                if (tdItem.ColSpan < 1)
                {
                    tdItem.ColSpan = 1;
                }
                tdItem.ColSpan++;
                #endregion
            }
            else
            {
                trItem = (HtmlTableRow) e.Item.Controls[1];

                tdItem = new HtmlTableCell();
                var drItem = new Label();

                DataTable detailData;
                DataRow[] drs; //每个人或者是每个组织对象的，明细data，一个目标一行

                #region
                // In process control the details are fetched from the store for every cell, once
                // per activity per objective row. In history mode the activity already carries its
                // detail table.
                if (from == "processctrl")
                {
                    detailData = ObjectiveDetailData.GetObjectiveDetail(data.Id);
                }
                else
                {
                    detailData = data.DetailData;
                }
                #endregion


                // Rows without detail data still reach the cell-adding code below with an empty
                // label, so the columns stay aligned.
                if (e.Item.ItemIndex >= 0 && detailData != null)
                {
                    // The filter uses the ItemId that On_ItemCreated stamped on the row, and only
                    // the first matching detail row is used.
                    drs = detailData.Select("ObjectiveID='" + trItem.Attributes["ItemId"] + "'");

                    if (ObjectiveControlMode == TypeAndSendEnum.Competency)
                    {
                            // Shows the competency level name, or a blank when there is no detail
                            // row or no level id.
                            if (drs.Length == 0 || DBNull.Value == drs[0]["FCompetencyLevelId"])
                            {
                                drItem.Text = "";
                            }
                            else
                            {
                                    CompetencyLevel mLevel = new CompetencyLevel((System.Guid)drs[0]["FCompetencyLevelId"]);
                                    drItem.Text = mLevel.Name;
                            }

                        tdItem.Align = "center";
                        tdItem.Controls.Add(drItem);
                        trItem.Cells.Add(tdItem);
                       // The cell is already added here, so returning skips the shared add at the
                       // end and avoids a second cell.
                       return; //这种情况，无分，。。也跳出了
                    }
                        if (drs.Length > 0)
                        {
                            // Score mode shows the stored score with two decimals, and an empty
                            // score shows 0.00.
                            if (LevelScoreType == LevelScoreTypeEnum.Score) //分数的填法
                            {
                                string tmp_Score = drs[0]["Score"].ToString();
                                decimal score;
                                if (tmp_Score == string.Empty || tmp_Score == null)
                                {
                                    score = 0;
                                }
                                else
                                {
                                    score = decimal.Parse(tmp_Score);
                                }

                                drItem.Text = score.ToString("0.00"); // 这种情况就是指分数的情况
                            }
                            else
                            {
                                // 两种情况 等级中的文本 ， 等级中的分数Key？不要依赖于界面，直接保存在中间表中
                                if (DBNull.Value == drs[0]["LevelScoreID"]) //分数的保存
                                {
                                    // 取 HistoryObjectiveDetail中的分数
                                    string tmp_Score = drs[0]["Score"].ToString();

                                    // In LevelScore mode, a row without a LevelScoreID is shown as
                                    // its raw Score, the same way as in Score mode.
                                    decimal score;
                                    if (tmp_Score == string.Empty || tmp_Score == null)
                                    {
                                        score = 0;
                                    }
                                    else
                                    {
                                        score = decimal.Parse(tmp_Score);
                                    }

                                    drItem.Text = score.ToString("0.00");
                                }
                                else
                                {
                                    // L_LEVELSCORE的name
                                    string tmp_Score = drs[0]["LevelScoreName"].ToString();
                                    // A row tied to a level shows the level's name text rather
                                    // than a number.
                                    drItem.Text = tmp_Score;
                                }
                            }
                        }
                    }
                
                // Reached by every non-Competency data row, including rows with no matching
                // detail, which get an empty cell.
                tdItem.Align = "center";
                tdItem.Controls.Add(drItem);
                trItem.Cells.Add(tdItem);
            }

            #endregion
        }

        /// <summary>
        /// The add objective score column.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AddObjectiveScoreColumn(RepeaterItemEventArgs e)
        {
            HtmlTableRow trItem;
            HtmlTableCell tdItem;
            if (e.Item.ItemType == ListItemType.Header)
            {
                trItem = (HtmlTableRow) e.Item.Controls[1];
                tdItem = new HtmlTableCell();
                // Header for the per-objective item-score column, sized like the activity columns.
                tdItem.InnerHtml = "<B>" + Common.HRResource.GetResource("单项得分","009036042472") + "</B>";
                tdItem.Align = "center";
                tdItem.Width = "80px";
                trItem.Cells.Add(tdItem);
            }
            else if
                (e.Item.ItemType ==
                 ListItemType.Footer)
            {
                trItem = (HtmlTableRow) e.Item.Controls[1];
                tdItem = new HtmlTableCell();
                decimal item_Score = 0.00m;

                // 总分为各项指标得分的和
                if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                {
                    // Weight mode adds Point × ActivityWeight × ObjectiveWeight over every entry;
                    // for example, (80, 0.6, 0.5) and (90, 0.4, 0.5) give 24 + 18 = 42. MaxScore
                    // mode leaves out ObjectiveWeight because the points are already on each
                    // objective's own scale.
                    foreach (DictionaryEntry item in _htMarkInfo)
                    {
                        var hideObjMarkInfo = (MarkInfo) item.Value;
                        item_Score += hideObjMarkInfo.Point*hideObjMarkInfo.ActivityWeight*
                                      hideObjMarkInfo.ObjectiveWeight;
                    }
                }
                else
                {
                    foreach (DictionaryEntry item in _htMarkInfo)
                    {
                        var hideObjMarkInfo = (MarkInfo) item.Value;
                        item_Score += hideObjMarkInfo.Point*hideObjMarkInfo.ActivityWeight;
                    }
                }
                tdItem.InnerHtml = item_Score.ToString("0.00");
                tdItem.Align = "center";
                trItem.Cells.Add(tdItem);
                                 // 查看员工考核记录的总分，如果是这种情况的话，跳过去，表格最上面一行的总分，这种情况就会有偏差
                trItem = (HtmlTableRow) e.Item.Controls[3];

                tdItem = trItem.Cells[1];
                // Widens the overall total cell by one more column, in the same way as the
                // activity footer cells.
                if (tdItem.ColSpan < 1)
                {
                    tdItem.ColSpan = 1;
                }
                tdItem.ColSpan++;
            }
            else
            {
                trItem = (HtmlTableRow) e.Item.Controls[1];

                // Reads the objective ID stamped on the row earlier in the same ItemCreated call.
                string itemId = trItem.Attributes["ItemId"];

                tdItem = new HtmlTableCell();
                var lblDetail = new Label();

                decimal sign_Score = 0.00m;

                // Adds Point × ActivityWeight over every activity for this objective, matching
                // keys by a substring test of the objective id within "activityId|objectiveId";
                // for example, 80 × 0.6 + 90 × 0.4 gives 84. This figure never includes
                // ObjectiveWeight in either mode.
                foreach (DictionaryEntry item in _htMarkInfo)
                {
                    if (((String) item.Key).IndexOf(itemId) != -1)
                    {
                            var itemMarkInfo = (MarkInfo) item.Value;
                            sign_Score += itemMarkInfo.Point*itemMarkInfo.ActivityWeight;
                        
                    }
                }
                lblDetail.Text = sign_Score.ToString("0.00");
                tdItem.Align = "center";
                tdItem.Controls.Add(lblDetail);
                trItem.Cells.Add(tdItem);
            }
        }

        /// <summary>
        /// 计算所有考核人评分的总分
        /// </summary>
        /// <returns> The decimal. </returns>
        private decimal ComputePointSum()
        {
            // Combines the per-activity sums from ComputeSum into one period total, and fills
            // _htMarkInfo as a side effect.
            decimal point = 0;
            decimal itemPoint; // 每个考核人的绩效目标总分
            foreach (HistoryObjectiveActivity subData in HistoryObjectiveActivityList)
            {
                // An activity with an empty appraiser name counts at full weight unless the
                // control mode is Group. Every other activity is scaled by its AppraiserWeight.
                if ("" == subData.AppraiserName && ObjectiveControlMode != TypeAndSendEnum.Group)
                {
                    itemPoint = ComputeSum(subData)*1;
                }
                else // 自评与上级评分
                {
                    itemPoint = ComputeSum(subData)*subData.AppraiserWeight; //按照当前环节权重值与考核结果相乘后累加
                }

                point += itemPoint;
            }
            // Guards the division below: a zero or negative score range gives a total of 0.
            if ((ObjectiveMaxScore - ObjectiveMinScore) <= 0) return 0;
            // Rescales the points from the objective range to the solution scale; for example, 85
            // points with range 0–100 and SumSystem 50 give 42.5. The result is then rounded to
            // two decimals by formatting and parsing it back.
            point = point/(ObjectiveMaxScore - ObjectiveMinScore)*SumSystem;
            return decimal.Parse(point.ToString("0.00"));
        }

        /// <summary>
        /// 计算当前环节的总分
        /// </summary>
        /// <param name="item">
        /// 当前的考核环节 The Data Row.
        /// </param>
        /// <returns> The decimal. </returns>
        public decimal ComputeSum(HistoryObjectiveActivity item)
        {
            // Returns one activity's score summed over the page's objectives, and records each
            // objective's point in _htMarkInfo, which therefore must not be null.
            DataTable drITem;

            if (from == "processctrl")
            {
                drITem = ObjectiveDetailData.GetObjectiveDetail(item.Id);
            }
            else
            {
                drITem = item.DetailData;
            }

            // Null or empty detail data returns 0 and adds no entries to _htMarkInfo for this
            // activity.
            if (drITem == null)
            {
                return
                    0;
            }
            if (drITem.Rows.Count <= 0)
            {
                return
                    0;
            }
            decimal point_Num; // 考核结果
            decimal sign_Score = 0; // 考核人评分，考核单项总分
            decimal point_Mun = 0; // 当前环节的总分
            DataRow[] ItemDetailRows; // 与当前绩效目标对应的明细记录
            ArrayList ol = _historyObjectiveList;

            string objectiveId;
            string objectiveId_Temp;
            string tmp_Score; // 分数的Key，还是就是分数等级的值
            string tmp_LevelFValue; //分级评分的FValue
            MarkInfo hideObjMarkInfo, hideObjMarkInfoNew;

            // Only objectives in the page's list are counted, so detail rows for other objectives
            // are ignored. Each item is cast to HistoryObjective.
            foreach (HistoryObjective subData in ol)
            {
                objectiveId_Temp = subData.Id.ToString();
                ItemDetailRows = drITem.Select("ObjectiveID='" + subData.Id + "'");

                if (ItemDetailRows.Length > 0)
                {
                    tmp_Score = ItemDetailRows[0]["Score"].ToString();
                    tmp_LevelFValue = ItemDetailRows[0]["LevelScoreFValue"].ToString();
                    // An empty score counts as 0 but still records a mark entry with Point 0.
                    if (tmp_Score == string.Empty || tmp_Score == null)
                    {
                        point_Num = 0;
                        sign_Score = 0;
                    }
                    else
                    {
                        // Score mode takes the typed score. In LevelScore mode, a row linked to a
                        // level uses LevelScoreFValue instead. For example, in Weight mode a point
                        // of 90 on an objective with Weight 0.4 adds 36.
                        if (LevelScoreType == LevelScoreTypeEnum.Score)
                        {
                            point_Num = decimal.Parse(tmp_Score);

                            if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                            {
                                sign_Score = point_Num*subData.Weight; // 单项评分
                            }
                            else
                            {
                                sign_Score = point_Num; //最高分基数方式中Weight为记分值
                            }

                        }
                        else
                        {
                            if (DBNull.Value == ItemDetailRows[0]["LevelScoreID"])
                            {
                                point_Num = decimal.Parse(tmp_Score);

                                if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                                {
                                    sign_Score = point_Num*subData.Weight; // 这里计算单项评分
                                }
                                else
                                {
                                    sign_Score = point_Num; //最高分基数方式中Weight为记分值
                                }
                            }
                            else
                            {
                                point_Num = decimal.Parse(tmp_LevelFValue);

                                if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                                {
                                    sign_Score = point_Num*subData.Weight; // 这里计算单项评分
                                }
                                else
                                {
                                    sign_Score = point_Num; //最高分基数方式中Weight为记分值
                                }
                            }
                        }
                    }

                    // MarkInfo is a struct, so reading it from the Hashtable gives a copy; the
                    // changed copy has to be stored back. Existing entries keep the weights from
                    // their first insert and only Point is updated.
                    objectiveId = item.Id + "|" + objectiveId_Temp;
                    if (_htMarkInfo.ContainsKey(objectiveId))
                    {
                        hideObjMarkInfo = (MarkInfo) _htMarkInfo[objectiveId];

                        hideObjMarkInfo.Point = point_Num;

                        _htMarkInfo[
                            objectiveId] =
                            hideObjMarkInfo;
                    }
                    else
                    {
                        hideObjMarkInfoNew = new MarkInfo(point_Num, subData.Weight, item.AppraiserWeight);

                        _htMarkInfo.Add(objectiveId,
                            hideObjMarkInfoNew);
                    }

                    // Adds the single-item score to this activity's total.
                    point_Mun += sign_Score;

                }
            }
            // The sum is not yet scaled by AppraiserWeight; ComputePointSum applies that where
            // needed.
            return
                point_Mun;
        }
    }
}
