/*
 * Builds the appraisal evaluation page for one performer in one appraisal period. On the first
 * request, Page_Load runs Init_EvaluatePage. That method reads the period and performer ids from
 * the request and keeps them in ViewState, loads the period, employee and solution, and sets the
 * role and state flags that every builder below reads. InitPageFormConfig then goes through the
 * configured blocks. Information blocks become side-by-side cells in tbInfo, and editable blocks
 * become containers in EditInfo, each with a matching tab in KDTabStrip1. After that the
 * objectives are loaded and InitSpread sets up KDSpread1 from the column lists that InitSpreadCols
 * builds. The summary and confirmation grids are parsed from XML kept in hidden inputs, and the
 * role flags decide which inputs are editable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Table = System.Web.UI.WebControls.Table;
using TableRow = System.Web.UI.WebControls.TableRow;
using System.Web.UI.HtmlControls;

using System.Xml;
using System.Globalization;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Workflow;

using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.WorkFlow.KDBusinessFacade;



namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// The page state is filled only on the first request. Postbacks do not rebuild any of the
    /// dynamically added containers, tables or spread settings.
    /// </summary>
    public class AppraisalEvaluate : Kingdee.HR.Base.KDBasePage
    {

        /// <summary>
        /// Holds the XML of the work plan summary grid. The XML is the saved summary if one exists,
        /// otherwise the scheme's template structure. GetWorkPlanSummaryBlock parses it and leaves
        /// it in the field for client script.
        /// </summary>
        protected HtmlInputHidden hdPeriodSummaryData;
        //绩效日历综合评语的更改数据
        protected HtmlInputHidden hdObjectSummaryChangeXML;
        //绩效等级评定的等级系数
        protected HtmlInputHidden hdAppraiseLevel;

        /// <summary>
        /// Row 1 receives one cell per information container. The first cells of rows 0 and 2 are
        /// widened to span all of them, so the table must have at least three rows, each with a
        /// first cell.
        /// </summary>
        protected Table tbInfo;
        /// <summary>
        /// Receives every editable container. PutEditContainer adds a tab with the same ID to
        /// KDTabStrip1 for each one.
        /// </summary>
        protected Panel EditInfo;
        protected KDTabStrip KDTabStrip1;

        //目标内容
        private DataTable _configTable;
        /// <summary>
        /// Objectives of the performer for the current period. This table is the spread's data
        /// source.
        /// </summary>
        private DataTable _objective;

        //目标分解KDSpread列头的KEY，NAME，WIDTH
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1 = new Kingdee.Web.UI.WebControls.KDSpread();
        /// <summary>
        /// The five builders each collect one "|value" segment per displayed objective column,
        /// appended in the same order. The pipe lists they produce therefore line up index by index
        /// once the four fixed leading columns are added.
        /// </summary>
        private StringBuilder _sbSpreadColHeadKey = new StringBuilder();
        private StringBuilder _sbSpreadColHeadName = new StringBuilder();
        private StringBuilder _sbSpreadColHeadWidth = new StringBuilder();
        private StringBuilder _sbSpreadColHeadType = new StringBuilder();
        private StringBuilder _sbSpreadHiddenCol = new StringBuilder();


        //true为不能查看综合评议，也不能评定，false反之
        private bool _isExistTempSaveAndNoRightView = false;

        /// <summary>
        /// 当前考核周期对象
        /// </summary>
        protected Period AppraisePeriod;
        /// <summary>
        /// 被考核人对象
        /// </summary>
        protected Employee AppraisePerformer;
        /// <summary>
        /// 当前考核周期的考核方案
        /// </summary>
        protected Solution AppraiseSolution;



        protected string ComboxSource = "";

        /// <summary>
        /// Taken from the period's title during initialisation.
        /// </summary>
        protected string AppraisalFormTitle = "";

        /// <summary>
        /// Filled from the configuration row with fcode 5 and reference name ShowStyle. The value
        /// "1" adds the column freeze button to the appraisal form container.
        /// </summary>
        protected string FormStyle = "0";
        

        /// <summary>
        /// kdspread图片的路径
        /// </summary>
        private string _imgPath = "../images/" ;
        /// <summary>
        /// kdspread插件路径
        /// </summary>
        private string _behaviorPath = "../workflow/behaviors/";

        //UserInfo返回用户的姓名及当天日期
        protected string UserInfo = "";
        //isSelf判断当前用户是否是被测评人本人
        protected bool IsCurrentUser = false;
        //IsComplete判断当前考核周期结束否
        protected bool IsComplete = false;
        //判断考核任务是否启动
        protected bool IsInActive = false;
        //IsExistObjectSummaryRecordHereInfo判断全年目标记录表有无记录
        protected bool IsExistObjectSummaryRecordHereInfo = false;
        /// <summary>
        /// 1为是被测评人自己考核，2为被测评人的上级考核
        /// </summary>
        protected string IsSelf = "0";
        /// <summary>
        /// 禁止编辑周期目标汇总
        /// </summary>
        protected bool bForbidEditObjectSummary = false;

        /// <summary>
        /// 目标分解列的KEY值
        /// </summary>
        public string SpreadColHeadKey
        {
            // The four fixed columns come first, then the configured keys. For example, the
            // configured columns ObjectiveContent and ObjectiveWeight give
            // "IsParent|Flag|rowkey|num|ObjectiveContent|ObjectiveWeight".
            get { return "IsParent|Flag|rowkey|num" + _sbSpreadColHeadKey.ToString(); }
        }

        /// <summary>
        /// 目标分解列的头部文字
        /// </summary>
        public string SpreadColHeadName
        {
            // InitSpread turns the entities &lt; and &gt; in the name builder back into angle
            // brackets and drops line breaks, so reads after InitSpread see the cleaned names.
            get { return "IsParent|Flag|rowkey|num" + _sbSpreadColHeadName.ToString(); }
        }

        /// <summary>
        /// 目标分解列的头部的TYPE
        /// </summary>
        public string ColHeadType
        {
            get { return "IsParent|Flag|rowkey|num" + _sbSpreadColHeadType.ToString(); }
        }

        /// <summary>
        /// 目标分解列的宽度
        /// </summary>
        public string SpreadColHeadWidth
        {
            // The fixed columns get widths 3, 2, 2 and 2. Each configured column then adds 20 for
            // long text columns or 10 for the others.
            get { return "3|2|2|2" + _sbSpreadColHeadWidth.ToString(); }
        }

        /// <summary>
        /// 目标分解隐藏列 修改权重是负时，绩效权重那列隐藏
        /// </summary>
        public string SpreadHiddenCol
        {
            get 
            {
                // The hidden list is built with a leading pipe, which is stripped here. For
                // example, "|ObjectiveWeight" is returned as "ObjectiveWeight", and an empty
                // builder returns an empty string.
                if (_sbSpreadHiddenCol.ToString().StartsWith("|"))
                {
                    return _sbSpreadHiddenCol.Remove(0, 1).ToString();
                }
                return ""; 
            }
        }

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(AppraisalEvaluate));
            // Only the first request builds the page. On postbacks the ids survive through
            // ViewState, but the layout is not rebuilt here.
            if (!IsPostBack)
            {
                // The id returned by LogStart is handed to LogEnd so the two calls bracket the
                // whole initialisation.
                int logId = SystemManager.K3Log.LogStart(this);
                Init_EvaluatePage();
                SystemManager.K3Log.LogEnd(logId);
            }
        }

        /// <summary>
        /// 得到界面得到全局变量
        /// </summary>
        /// <returns></returns>
        private void Init_EvaluatePage()
        {
            // The Guid constructor throws if periodId or performerId is missing or malformed, so
            // the page cannot be built without both. The setters keep the values in ViewState.
            PeriodId = new Guid(Request["periodId"]);
            AppraisePeriod = Period.GetPeriod(PeriodId);
            AppraisalFormTitle = AppraisePeriod.FTitle;
            PerformerId = new Guid(Request["performerId"]);
            AppraisePerformer = new Employee(PerformerId);
            AppraiseSolution = AppraisePeriod.Solution;
            // Reads the first row of the system parameter, so that row must exist. Only the
            // trimmed value "1" forbids editing the objective summary.
            DataTable dt_par = BaseInfo.GetSystemParamValue("HRAppraisal", "ForbidEditObjectiveSummary");
            if (dt_par.Rows[0]["FValue"].ToString().Trim() == "1")
            {
                bForbidEditObjectSummary = true;
            }

            Employee currentEmp = WebUtils.CurrentEmployee;
            Guid currentUser = currentEmp.ID;
            // The flag is set only when the performer has an objective process for this period,
            // the process has an Evaluate activity, and that activity's actor is someone other
            // than the current user. A null at either lookup leaves the flag false.
            ObjectiveProcInsts _objectiveProcInsts = ObjectiveProcInsts.GetObjectiveProcInsts(PerformerId, PeriodId);
            if (_objectiveProcInsts != null)
            {
                ObjectiveActivityInsts __objectiveActivityInsts = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveActivityInsts.GetObjectiveActivityInsts(_objectiveProcInsts.Id, ObjectiveActivityType.Evaluate);
                if (__objectiveActivityInsts != null)
                {
                    if (currentUser != __objectiveActivityInsts.ActorId)
                        _isExistTempSaveAndNoRightView = true;
                }
            }
            // The column names and values are matched by position: gather period, solution, then
            // performer. Exist reports whether the summary record already holds a row for that
            // combination.
            string[] cols = { "FGatherPeriodId", "FSolutionId", "FPerformerId" };
            string[] values = { AppraisePeriod.GatherPeriodID.ToString(), AppraiseSolution.Id.ToString(), PerformerId.ToString() };
            IsExistObjectSummaryRecordHereInfo = RecordHereInfoOfObjSummarize.Exist(cols, values);
            // IsCurrentUser starts true and is cleared when the viewer is not the performer.
            // IsSelf is set alongside it, so IsSelf "1" always goes with IsCurrentUser true and
            // "2" with false.
            IsCurrentUser = true;
            UserInfo = currentEmp.Name + "  " + DateTime.Now.ToShortDateString();

            if (AppraisePerformer.ID != currentUser)
            {
                //不是一个员工id，代表的是判断从绩效审核传入的一样卡片(分成了员工查看员工自己、上级只看下级两个卡片)
                IsCurrentUser = false;
                IsSelf = "2";
            }
            else
            {
                IsSelf = "1";
            }

            // A closed period makes every editable input read-only below. It also makes
            // InitSpreadCols read weight settings from the history snapshot instead of the live
            // solution.
            if (AppraisePeriod.Status == PeriodStatus.Closed)
            {
                IsComplete = true;
            }

            if (AppraisePeriod.Status == PeriodStatus.Inactive)
            {
                IsInActive = true;
            }

            // Must come after the flags above, because the block builders read IsComplete,
            // IsCurrentUser and IsSelf. InitSpread runs later, so the spread already placed in a
            // container receives its columns and data afterwards.
            InitPageFormConfig();
            _objective = Objective.GetObjectiveListForCustom(AppraisePerformer.ID, AppraisePeriod.Id);
            InitSpread();
        }


        /// <summary>
        /// 初始化目标内容KDSpreadd
        /// </summary>
        private void InitSpread()
        {
            KDSpread1.Width = "100%";
            KDSpread1.Height = "310px";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            // The column builders must be filled before the header, field, type and width strings
            // are assembled from them.
            InitSpreadCols();
            // Decodes &lt; and &gt; and removes line breaks from the column names, so the
            // pipe-separated header stays a single line.
            _sbSpreadColHeadName.Replace("&lt;", "<").Replace("&gt;", ">").Replace("\n", "").Replace("\r", "");
            // Only the visible header text replaces the first fixed name, IsParent, with a
            // localised caption. The field and type lists keep IsParent.
            KDSpread1.HeaderText = HRResource.GetResource("分解", "009036041002") + "|Flag|rowkey|num" + _sbSpreadColHeadName.ToString();

            KDSpread1.FieldText = "IsParent|Flag|rowkey|num" + _sbSpreadColHeadKey.ToString();
            KDSpread1.CellTypes = "IsParent|Flag|rowkey|num" + _sbSpreadColHeadType.ToString();
            KDSpread1.ColsWidth = "3.7|2|2|2" + _sbSpreadColHeadWidth.ToString();
            KDSpread1.DataSource = _objective;
        }

        /// <summary>
        /// 目标分解KDSreadd的列
        /// </summary>
        private void InitSpreadCols()
        {
            // The weight and schedule settings come from the history period when the period is
            // closed, and from the current solution while it runs.
            bool isShowSchedule = false;
            APConfigureItemObjective itemOB = new APConfigureItemObjective();
            // Loads the objective column configuration of the period's configuration item scheme,
            // one row per possible column.
            DataTable configObjective = itemOB.GetItemInfoData(AppraisePeriod.ConfigureItemScheme.ID, 2);
            bool IsShowWeight = true;//绩效权重
            if (IsComplete)//考核周期已结束
            {
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.HistoryPeriod historyPeriod = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.HistoryPeriod.GetHistoryPeriod(AppraisePeriod.Id);
                // A Forbid weight type hides the weight column and shows the maximum score column
                // instead. Otherwise the reverse holds, so exactly one of the two columns is
                // considered.
                if (historyPeriod.ObjectiveWeightType == ObjectiveWeightEnum.Forbid)
                {
                    IsShowWeight = false;
                }
                // NoSend sets isShowSchedule. At the end of the method that flag puts
                // ObjectiveWeight into the hidden column list.
                if (historyPeriod.KPICategoryAndSendType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.TypeAndSendEnum.NoSend)
                {
                    isShowSchedule = true;
                }
            }
            else//考核周期进行中
            {
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution solution = AppraisePeriod.Solution;
                if (solution.ObjectiveWeightType == ObjectiveWeightEnum.Forbid)
                {
                    IsShowWeight = false;
                }
                if (solution.KPICategoryAndSendType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.TypeAndSendEnum.NoSend)
                {
                    isShowSchedule = true;
                }
            }
            foreach (DataRow dr in configObjective.Rows)
            {
                string refColVale = dr["FRefFieldName"].ToString();//配置列的值
                // These reference-name checks ignore case, while the ObjectiveSumScore check below
                // is case-sensitive.
                if (!IsShowWeight && refColVale.ToLower() == "objectiveweight")//绩效权重(目标权重)
                {
                    continue;
                }
                if (IsShowWeight && refColVale.ToLower() == "objectivemaxscore")//目标分值
                {
                    continue;
                }
                // Only rows flagged for display add a column, and ObjectiveSumScore never does.
                // The name, key, type and width segments are appended together so the lists stay
                // aligned.
                if (dr["FIsDisplay"].ToString() == "1" && (!"ObjectiveSumScore".Equals(refColVale)))
                {
                    //col header
                    _sbSpreadColHeadName.Append("|" + dr["FDefinedName"].ToString());
                    //col key
                    _sbSpreadColHeadKey.Append("|" + refColVale);
                    //col type
                    _sbSpreadColHeadType.Append("|" + refColVale);
                    //col width
                    if (refColVale == "ObjectiveContent" || refColVale == "ProcessSummary" || refColVale == "ProcessAppraise" ||
                        refColVale == "ProcessGrade" || refColVale == "FCustomField1" || refColVale == "FCustomField2" ||
                        refColVale == "FCustomField3" || refColVale == "FCustomField4" || refColVale == "FCustomField5" || refColVale == "FRemark")
                    {
                        //目标指标、目标完成情描述、目标完成情况评价、目标完成情况评估等级、自定义字段5项、备注 内容长
                        _sbSpreadColHeadWidth.Append("|" + "20");
                    }
                    else 
                    {
                        _sbSpreadColHeadWidth.Append("|" + "10");
                    }
                }
            }
            if (isShowSchedule)
            {
                _sbSpreadHiddenCol.Append("|ObjectiveWeight");
            }
        }

        /// <summary>
        /// 考核周期汇总Id
        /// </summary>
        protected Guid PeriodSummaryId
        {
            // The three ViewState-backed ids return Guid.Empty until a value has been stored.
            get
            {
                if (ViewState["PeriodSummaryId"] != null)
                    return (Guid)ViewState["PeriodSummaryId"];
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["PeriodSummaryId"] = value;
            }
        }

        /// <summary>
        /// 考核周期Id
        /// </summary>
        protected Guid PeriodId
        {
            get
            {
                if (ViewState["PeriodId"] != null)
                    return (Guid)ViewState["PeriodId"];
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["PeriodId"] = value;
            }
        }

        /// <summary>
        /// 绩效考核对象Id
        /// </summary>
        protected Guid PerformerId
        {
            get
            {
                if (ViewState["PerformerId"] != null)
                    return (Guid)ViewState["PerformerId"];
                else
                    return Guid.Empty;
            }
            set
            {
                ViewState["PerformerId"] = value;
            }
        }

        protected string KPICategoryAndSendType
        {
            get
            {
                // The numeric value of the solution's KPI category and send type as a string.
                // InitPageFormConfig skips the appraise level block when it is "5".
                return ((int)AppraiseSolution.KPICategoryAndSendType).ToString();
            }
        }

        /// <summary>
        /// 初始化页面的布局
        /// </summary>
        private void InitPageFormConfig()
        {
            Guid schemeID = AppraisePeriod.ConfigureItemScheme.ID;
            APConfigureItemObjective cio = new APConfigureItemObjective();
            DataView dataView;

            // Loads every configuration row of the scheme for the page culture. The fcode filters
            // below pick out its groups: 0 for blocks, 1 for employee fields, 3 for level fields,
            // 4 for the guide and 5 for the style.
            this._configTable = cio.GetItemInfoData(schemeID, base.CultureName);

            DataView dv = new DataView(this._configTable);
            // The indexer needs at least one matching ShowStyle row and throws otherwise.
            dv.RowFilter = string.Format("fcode = {0} and FRefFieldName = '{1}'", 5.ToString(), "ShowStyle");
            FormStyle = dv[0]["FDefinedName"].ToString();

            // Displayed fcode 0 rows are the block list. Their order in the view sets the order of
            // the information cells and of the tabs.
            dv.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", 0.ToString());
            foreach (DataRowView drv in dv)
            {
                // A fresh view per block keeps one block's filter from affecting the next block or
                // the outer loop.
                dataView = new DataView(this._configTable);

                switch (drv["FRefFieldName"].ToString())
                {
                    case "EmpInfoBlock":
                        {
                            KDContainer infoContainer = ContainerFactory();
                            // Displayed fcode 1 rows list the employee fields, which are laid out
                            // two per table row.
                            dataView.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", 1.ToString());
                            infoContainer.ID = "KDContainerEmpInfo";
                            infoContainer.ColTitle = drv["FDefinedName"].ToString();
                            infoContainer.ExpTitle = drv["FDefinedName"].ToString();
                            infoContainer.Controls.Add(GetEmpInfoBlock(dataView, AppraisePerformer.ID));
                            PutInfoContainer(infoContainer);
                            break;
                        }
                    case "BaseResponsibilityBlock":
                        {
                            KDContainer baseContainer = ContainerFactory();
                            Guid gatherPeriodID = AppraisePeriod.GatherPeriodID;
                            baseContainer.ColTitle = drv["FDefinedName"].ToString();
                            baseContainer.ExpTitle = drv["FDefinedName"].ToString();
                            baseContainer.ID = "KDContainerBaseResponsibility";
                            baseContainer.Controls.Add(GetBaseResponsibilityBlock(gatherPeriodID, AppraisePerformer.ID));
                            PutInfoContainer(baseContainer);
                            break;
                        }
                    case "AppraiseGuideBlock":
                        {
                            KDContainer appraiseGuide = ContainerFactory();
                            // The display flag of the FAppraiseGuide row decides only whether the
                            // guide text and attachment links are added. The title and the details
                            // button are added either way.
                            dataView.RowFilter = string.Format("fcode = {0} and FRefFieldName = '{1}'", 4.ToString(), "FAppraiseGuide");
                            string needView = dataView[0]["FIsDisplay"].ToString();
                            dataView.RowFilter = string.Format("fcode = {0}", 4.ToString());
                            if (needView == "1")
                            {
                                appraiseGuide.Controls.Add(GetAppraiseGuideBlock(AppraisePeriod));
                            }
                            appraiseGuide.ColTitle = drv["FDefinedName"].ToString();
                            appraiseGuide.ExpTitle = drv["FDefinedName"].ToString();
                            appraiseGuide.ID = "KDContainerAppraiseGuid";

                            KDIcon ibtnSetting = new KDIcon();
                            ibtnSetting.ImagePath = _imgPath;
                            ibtnSetting.ImageName = "tbtn_text.gif";
                            ibtnSetting.ShowText = true;
                            ibtnSetting.Text = HRResource.GetResource("详细信息", "009036041092");
                            ibtnSetting.ToolTip = HRResource.GetResource("详细信息", "009036041092");
                            ibtnSetting.EnableServerEvent = false;
                            ibtnSetting.BehaviorPath = _behaviorPath;
                            // The button runs client script with the period id. No server event is
                            // raised.
                            ibtnSetting.ClientEvent = string.Format("showAppraiseGuid(\"{0}\")", AppraisePeriod.Id.ToString());
                            ibtnSetting.Width = new Unit("80px");

                            appraiseGuide.ToolBars.Add(ibtnSetting);
                            PutInfoContainer(appraiseGuide);
                            break;
                        }
                    case "AppraiseFormBlock":
                        {
                            KDContainer appraiseForm = ContainerFactory();
                            dataView.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", 2.ToString());
                            GetAppraiseFormBlock(dataView);
                            appraiseForm.ColTitle = drv["FDefinedName"].ToString();
                            appraiseForm.ExpTitle = drv["FDefinedName"].ToString();
                            appraiseForm.ID = "KDContainerAppraiseForm";

                            // The same KDSpread1 instance is configured later by InitSpread, so
                            // the settings it receives there still apply when the page renders.
                            appraiseForm.Controls.Add(KDSpread1);
                            if (FormStyle == "1")//区分样式，FormStyle为0为电脑版 FormStyle为1是手机版
                            {
                                KDIcon ibtnColumnForzen = new KDIcon();
                                ibtnColumnForzen.ImagePath = _imgPath;
                                ibtnColumnForzen.ImageName = "tbtn_lock.gif";
                                ibtnColumnForzen.ShowText = true;
                                ibtnColumnForzen.Text = HRResource.GetResource("调整高度", "009036041096");
                                ibtnColumnForzen.ToolTip = HRResource.GetResource("调整高度", "009036041096");
                                ibtnColumnForzen.EnableServerEvent = false;
                                ibtnColumnForzen.BehaviorPath = _behaviorPath;
                                ibtnColumnForzen.ClientEvent = "f_columnForzen1()";
                                ibtnColumnForzen.Width = new Unit("80px");

                                appraiseForm.ToolBars.Add(ibtnColumnForzen);
                            }
                            // Edit containers keep the height set here, because PutEditContainer
                            // only adds a top margin.
                            appraiseForm.Height = Unit.Parse("400px");
                            PutEditContainer(appraiseForm);
                            break;
                        }
                    case "WorkPlanSummaryBlock":
                        {
                            KDContainer periodSummary = ContainerFactory();
                            periodSummary.ColTitle = drv["FDefinedName"].ToString();
                            periodSummary.ExpTitle = drv["FDefinedName"].ToString();
                            periodSummary.ID = "KDContainerAppraiseSummary";

                            System.Web.UI.WebControls.Table periodSummaryTable = new Table();
                            // The background colour is parsed from a hexadecimal string into an
                            // integer and turned into a Color.
                            periodSummaryTable.BackColor = Color.FromArgb(Int32.Parse("E8E8E3", System.Globalization.NumberStyles.HexNumber));
                            periodSummaryTable.Width = Unit.Parse("100%");
                            periodSummaryTable.Height = Unit.Parse("95%");
                            periodSummaryTable.CellPadding = 0;
                            periodSummaryTable.CellSpacing = 0;
                            periodSummaryTable.BorderWidth = Unit.Parse("1px");

                            // The table is added to the container first. GetWorkPlanSummaryBlock
                            // then fills it with the header and data rows.
                            periodSummary.Controls.Add(periodSummaryTable);
                            GetWorkPlanSummaryBlock(schemeID, periodSummaryTable);
                            periodSummary.Height = Unit.Parse("350px");
                            PutEditContainer(periodSummary);
                            break;
                        }
                    case "AppraiseLevelBlock":
                        {
                            // The level block is skipped entirely when the category and send type
                            // is "5", and no tab is added for it.
                            if (KPICategoryAndSendType != "5")//评估等级 KPICategoryAndSendType 为5 是不生成卡片
                            {
                                KDContainer appraiseLevel = ContainerFactory();
                                dataView.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", 3.ToString());
                                appraiseLevel.Controls.Add(GetAppraiseLevelBlock(dataView, AppraisePeriod, AppraisePerformer.ID));
                                appraiseLevel.ColTitle = drv["FDefinedName"].ToString();
                                appraiseLevel.ExpTitle = drv["FDefinedName"].ToString();
                                appraiseLevel.ID = "KDContainerAppraiseLevel";
                                appraiseLevel.Height = Unit.Parse("150px");
                                PutEditContainer(appraiseLevel);
                            }
                            break;
                        }
                    case "ViewConfirmBlock":
                        {
                            KDContainer viewLevel = ContainerFactory();
                            viewLevel.ColTitle = drv["FDefinedName"].ToString();
                            viewLevel.ExpTitle = drv["FDefinedName"].ToString();
                            viewLevel.ID = "ViewConfirmBlock";
                            // The hidden input is created here so GetViewConfirmBlock can give it
                            // an ID and the summary XML. It is added right after the confirmation
                            // table.
                            HtmlInputHidden inputHiddenControl = new HtmlInputHidden();
                            viewLevel.Controls.Add(GetViewConfirmBlock(schemeID, inputHiddenControl));
                            viewLevel.Controls.Add(inputHiddenControl);
                            viewLevel.Height = Unit.Parse("350px");
                            PutEditContainer(viewLevel);
                            break;
                        }
                    case "AppraiseRemarkBlock":
                        {
                            // The remark block produces no container or tab.
                            break;
                        }
                    default:
                        {
                            // Any other block name gets an empty titled container with a fixed ID
                            // and a tab.
                            KDContainer ex = ContainerFactory();
                            ex.ColTitle = drv["FDefinedName"].ToString();
                            ex.ExpTitle = drv["FDefinedName"].ToString();
                            ex.ID = "KDContainerex";
                            ex.Height = Unit.Parse("150px");
                            PutEditContainer(ex);
                            break;
                        }
                }
            }
            // For example, three information blocks give row 1 three cells, so the first cells of
            // rows 0 and 2 span three columns.
            string colSpan = tbInfo.Rows[1].Cells.Count.ToString();
            tbInfo.Rows[0].Cells[0].Attributes.Add("colSpan", colSpan);
            tbInfo.Rows[2].Cells[0].Attributes.Add("colSpan", colSpan);

        }

         /// <summary>
         /// 卡片容器工厂
         /// </summary>
         /// <returns></returns>
        private KDContainer ContainerFactory()
        {
            // Shared defaults for every container. PutInfoContainer later overrides the height
            // with 150px.
            KDContainer container = new KDContainer();
            container.BehaviorPath = "../workflow/Behaviors/";
            container.ImagesPath = "../workflow/images/";
            container.Width = Unit.Parse("100%");
            container.TitleWidth = Unit.Parse("200px");
            return container;
        }

        /// <summary>
        /// 添加容器到表格
        /// </summary>
        /// <param name="container"></param>
        private void PutInfoContainer(KDContainer container)
        {
          
            // Each information container goes into a new cell of tbInfo row 1, so these blocks sit
            // side by side in configuration order.
            TableCell tc = new TableCell();
            container.Height = Unit.Parse("150px");
            tc.Controls.Add(container);
            tbInfo.Rows[1].Width = Unit.Parse("30%");
            tbInfo.Rows[1].Cells.Add(tc);

        }

        /// <summary>
        /// 添加容器到表格
        /// </summary>
        /// <param name="container"></param>
        private void PutEditContainer(KDContainer container)
        {
            // C# integer division truncates toward zero. An empty strip gives parent index 0,
            // three items give 1 and five give 2.
            int tabStripCount = KDTabStrip1.Items.Count;
            int tabParentNodeCount = (tabStripCount - 1) / 2;
            container.Style.Add("margin-top", "5px");
            KDTabStrip1.AddItem(tabParentNodeCount, container.ColTitle);
            // Items[tabStripCount] is the first item that AddItem appended. It takes the
            // container's ID so each tab and its content share one ID.
            KDTabStrip1.Items[tabStripCount].ID = container.ID;

            EditInfo.Controls.Add(container);


        }


        /// <summary>
        /// 返回字段“HTML,html1和html4KDContainer主要用来拼接Html标签
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string GetFieldHtml(string fieldName, string fieldValue)
        {
            // Line breaks in the label become the literal escapes \n and \r, and apostrophes are
            // doubled. The value is HTML-encoded, and either part falls back to &nbsp; when empty.
            fieldName = fieldName.Replace("\n", "\\n").Replace("\r", "\\r");
            // Each call gives a label cell and a value cell, 15% and 35% wide, so two fields fill
            // one table row.
            string t = "<td width=15% class = \"infoTh\">{0}</td>" +
                "<td width=35% class = \"infoTd\">{1}</td>";
            return string.Format(t, fieldName == string.Empty ? "&nbsp;" : fieldName.Replace("'", "''"), fieldValue == string.Empty ? "&nbsp;" : HttpUtility.HtmlEncode(fieldValue));
        }

        /// <summary>
        /// 获得姓名，工号，职位，直接上级，入职日期的table
        /// </summary>
        /// <param name="contentConfig"></param>
        /// 实际上传入conditionview，是个dataview
        /// <param name="empID"></param>
        /// 员工id
        /// <returns></returns>
        private Control GetEmpInfoBlock(DataView contentConfig, Guid empID)
        {
            DataTable empInfo = GetEmpInfo(empID);
            // Fields are placed two per row, and an odd count is padded with a blank pair. For
            // example, five fields give three rows, so six slots are written and slot 5 is empty.
            int rowNum = (int)Math.Ceiling((contentConfig.Count / 2.0));
            string htmlStr = "";
            for (int r = 0; r < (rowNum * 2); r++)
            {

                // A row opens at slot 0, and each later even slot closes the previous row before
                // opening the next one.
                if (r == 0)
                {
                    htmlStr += "<tr height = 20px>";
                }
                else if (r % 2 == 0)
                {
                    htmlStr += "</tr><tr height = 20px>";
                }

                if (r < contentConfig.Count)
                {
                    string fieldName = contentConfig[r].Row["FDefinedName"].ToString() + ":";
                    string refFieldName = contentConfig[r].Row["FRefFieldName"].ToString();
                    string fieldValue = "";

                    // The direct superior is found from the performer's primary position, then its
                    // higher-up position, then the employee holding it. A missing link at any step
                    // gives an empty value.
                    if (refFieldName.ToLower() == "directsuperior")
                    {
                        //直接上级
                        Employee performerObj = Employee.GetEmployee(empID);
                        Position signPosition = performerObj.PrimaryPosition == null ? null : Position.GetPosition(performerObj.PrimaryPosition.ID);
                        Position highPosition = signPosition == null ? null : signPosition.HigherUp;
                        fieldValue = highPosition == null ? string.Empty : Position.GetEmpNameByPositionID(highPosition.ID);
                    }
                    else
                    {
                        // Other fields are read from the first row of the employee info, using the
                        // reference name as the column name, so that row and column must exist. A
                        // DBNull value is not null and so passes through ToString as an empty
                        // string.
                        object value = empInfo.Rows[0][contentConfig[r].Row["FRefFieldName"].ToString()];
                        if (value == null)
                        {
                            fieldValue = string.Empty;
                        }
                        else if (value.GetType() == typeof(DateTime))
                        {
                            // Dates are shown as short dates in the current culture.
                            fieldValue = ((DateTime)value).ToShortDateString();
                        }
                        else
                        {
                            fieldValue = value.ToString();
                        }
                    }
                    htmlStr += GetFieldHtml(fieldName, fieldValue);
                }
                else
                {
                    htmlStr += GetFieldHtml(string.Empty, string.Empty);
                }
            }
            htmlStr += "</tr>";
            Literal t = new Literal();
            t.Text = "<table width=\"100%\" class = \"infoEmpTable\" cellpadding=0 cellspacing=0 >" +
                     htmlStr + "</table>";
            return t;
        }

        /// <summary>
        /// 获得姓名，工号，职位，直接上级，入职日期
        /// </summary>
        /// <param name="empID">员工的ID</param>
        /// <returns>姓名，工号，职位，直接上级，入职日期的数据表</returns>
        private DataTable GetEmpInfo(Guid empID)
        {
            return APConfigureItemObjective.GetEmpInfoForCustom(empID);
        }

        /// <summary>
        /// 获得有关职责
        /// </summary>
        /// <param name="gatherPeriodID"></param>
        /// <returns></returns>
        private Control GetBaseResponsibilityBlock(Guid gatherPeriodID, Guid empID)
        {
            string baseResponsibility = "";
            // When the performer has no base function for the gather period, the text area is left
            // empty.
            ObjectiveBaseFunction objectiveBaseFunction = ObjectiveBaseFunction.GetBaseFunction(empID, gatherPeriodID);
            if (objectiveBaseFunction != null)
            {
                baseResponsibility = objectiveBaseFunction.Contents;
            }

            string t = "<textarea  name=txtActor readonly=readonly class = baseresponsibilitytextarea >{0}</textarea>";
            Literal l = new Literal();
            // The responsibilities text is HTML-encoded and placed in a read-only text area.
            l.Text = string.Format(t, HttpUtility.HtmlEncode(baseResponsibility));

            return l;
        }

        /// <summary>
        /// 获得内容超链
        /// </summary>
        /// <param name="period"></param>
        /// <returns></returns>
        private Control GetAppraiseGuideBlock(Period period)
        {
            Literal l = new Literal();
            // The guide text is inserted as stored, followed by a line break and the attachment
            // links.
            l.Text = GetAppraiseGuideInfo(period) + "<br>" + GetAttachmentFile(period.Id);
            return l;
        }
        /// <summary>
        /// 返回 FAppraiseGuide
        /// </summary>
        /// <param name="period"></param>
        /// <returns></returns>
        private string GetAppraiseGuideInfo(Period period)
        {
            string t = period.AppriaseGuide;
            return t;
        }

        /// <summary>
        /// 获得绩效指南附件信息
        /// </summary>
        /// <param name="periodID"></param>
        /// <returns></returns>
        private string GetAttachmentFile(Guid periodID)
        {
            DataTable attachmentFile = PubAttachmentFile.GetListBySourceId("AppGuideAttachment", periodID.ToString());
            StringBuilder strBuilder = new StringBuilder();
            string t = "<a style=\"COLOR: blue;cursor:hand; TEXT-DECORATION: underline\" href=javascript:downLoadAttachment(\"{0}\")>{1}</a>";

            // At most two links are written, and a third attachment adds "..." and stops. For
            // example, five attachments give two links and "...".
            short count = 0;
            foreach (DataRow dr in attachmentFile.Rows)
            {
                count += 1;
                if (count > 2)
                {
                    strBuilder.Append("...");
                    break;
                }
                // Each link sits on its own line and passes the attachment id to the client
                // download function.
                strBuilder.Append("<br>");
                strBuilder.Append(string.Format(t, dr["FID"].ToString(), dr["FFileName"].ToString()));
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// 获得考核期表
        /// </summary>
        /// <param name="contentConfigDataView"></param>
        /// <returns></returns>
        private string GetAppraiseFormBlock(DataView contentConfigDataView)
        {
            return "AppraiseFormBlock";
        }


        /// <summary>
        /// 获得绩效计划综合评语
        /// </summary>
        /// <param name="schemeID"></param>
        /// <param name="periodSummaryTable"></param>
        private void GetWorkPlanSummaryBlock(Guid schemeID, Table periodSummaryTable)
        {
            // Summary kind 0 is the work plan summary. The performer's saved summary is used if
            // present, otherwise the scheme's template structure.
            PeriodSummary periodSummary = PeriodSummary.GetPeriodSummary(AppraisePerformer.ID, AppraisePeriod.Id, 0);

            if (periodSummary != null)
            {
                hdPeriodSummaryData.Value = periodSummary.Summary;
            }
            else
            {
                APConfigurePeriodSummary configPeriodSummary = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, 0);
                hdPeriodSummaryData.Value = configPeriodSummary.PeriodSummaryStruct;
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities. Malformed XML
            // still throws.
            doc.XmlResolver = null;
            doc.LoadXml(hdPeriodSummaryData.Value);

            // The scheme/Col element must exist, and its text is the pipe-separated list of column
            // headers.
            string header = doc.SelectSingleNode("scheme/Col").InnerXml;//获取表头
            BuildPeriodSummaryHeader(header, periodSummaryTable);

            // Each scheme/Rows/Row holds one pipe-separated data row. Permission and RowsB are
            // optional and handled as null further down.
            XmlNodeList contents = doc.SelectNodes("scheme/Rows/Row");
            XmlNode permissionNode = doc.SelectSingleNode("scheme/Permission");//获取权限
            XmlNode cellNodeInfo = doc.SelectSingleNode("scheme/RowsB");//获取相应文本内容
            ShowPeriodSummaryData(contents, header, permissionNode, periodSummaryTable, cellNodeInfo);
        }

        /// <summary>
        /// 绩效日历综合评论
        /// </summary>
        /// <param name="header"></param>
        /// <param name="periodSummaryTable"></param>
        private void BuildPeriodSummaryHeader(string header, System.Web.UI.WebControls.Table periodSummaryTable)
        {
            TableRow tr = new TableRow();
            tr.Height = new Unit("28px");

            string[] cellNames = header.Split('|');
            for (int i = 0; i < cellNames.Length; i++)
            {
                // The "info" placeholder header and empty headers are shown as blank text.
                if (cellNames[i] == "info")
                {
                    cellNames[i] = "    ";
                }
                if (cellNames[i] == "")
                {
                    cellNames[i] = "  ";
                }
            }
            AddCells(tr, cellNames);
            periodSummaryTable.Rows.Add(tr);
        }

        /// <summary>
        /// 绩效日历综合评语增加单元格
        /// </summary>
        /// <param name="tbRow"></param>
        /// <param name="cellNames"></param>
        private void AddCells(TableRow tbRow, string[] cellNames)
        {
            foreach (string name in cellNames)
            {
                TableCell cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Attributes.Add("Align", "center");
                cell.Attributes.Add("NoWrap", "true");
                // Text that equals the first header gets 15%. The other cells share 85% with
                // integer division, so a label plus three columns gives 28% each.
                if (name == cellNames[0])
                {
                    cell.Width = Unit.Percentage(15);
                }
                else if (cellNames.Length > 1)
                {
                    cell.Width = Unit.Percentage(85 / (cellNames.Length - 1));
                }
                cell.Text = name;
                tbRow.Cells.Add(cell);
            }
        }

        /// <summary>
        /// 显示绩效日历综合评论
        /// </summary>
        /// <param name="periodSummaryNodes"></param>
        /// <param name="header"></param>
        /// <param name="permissionNode"></param>
        /// <param name="periodSummaryTable"></param>
        private void ShowPeriodSummaryData(XmlNodeList periodSummaryNodes, string header, XmlNode permissionNode, System.Web.UI.WebControls.Table periodSummaryTable, XmlNode rowsBNode)
        {
            string culture = base.CultureName;

            int rowNumber = 1;
            foreach (XmlNode node in periodSummaryNodes)
            {
                TableRow tr = new TableRow();
                // The first piece of each row is its label. The remaining pieces line up with the
                // header and permission entries at the same index.
                string[] cellNames = node.InnerXml.Split('|');
                string[] sHeader = header.Split('|');
                // Without a Permission node, every cell receives an empty permission, and
                // GetInputCell never makes that read-only by itself.
                string[] permissionInfo = { "" };
                if (permissionNode != null)
                {
                    permissionInfo = permissionNode.InnerXml.Split('|');
                }

                TableCell cell0 = new TableCell();
                cell0.BorderWidth = new Unit("1px");
                cell0.Text = cellNames[0];
                tr.Cells.Add(cell0);

                for (int i = 1; i < cellNames.Length; i++)
                {
                    string canBeView = "1";
                    string backupValue="";
                    if (rowsBNode != null)
                    {
                        // Extra cell data is looked up by the 1-based row number and the column
                        // index i.
                        XmlNode cellNode = GetCellNodeInfo(rowsBNode, rowNumber, i);
                        if (cellNode != null)
                        {
                            XmlNode saveMode = GetElementInfo(cellNode, "SaveMode");
                            if (saveMode != null)
                            {
                                string value = saveMode.InnerText;
                                string operatorValue = saveMode.Attributes["operator"].Value;

                                // SaveMode "0" hides the cell from one side. Operator "2" hides it
                                // from the performer's own view and operator "1" from the
                                // superior's view. For example, IsSelf "1" with operator "2" gives
                                // canBeView "0". A SaveMode element must carry an operator
                                // attribute.
                                if (value == "0")//判断是否允许查看 0为不允许 1位允许
                                {
                                    if (((IsSelf != "2") && (operatorValue == "2")) || ((IsSelf != "1") && (operatorValue == "1")))
                                    {
                                        canBeView = "0";
                                    }
                                }
                            }                            
                            XmlNode backupValueNode = GetElementInfo(cellNode, "Value");
                            if (backupValueNode != null)
                            {
                                // The stored Value text travels to the client in the backupvalue
                                // attribute.
                                backupValue = backupValueNode.InnerText;
                            }
                        }                        
                    }
                    if (permissionInfo[0] == "")
                    {
                        tr.Cells.Add(GetInputCell(rowNumber.ToString(), sHeader[i], "", cellNames[i], canBeView, backupValue));
                    }
                    else
                    {
                        tr.Cells.Add(GetInputCell(rowNumber.ToString(), sHeader[i], permissionInfo[i], cellNames[i], canBeView, backupValue));
                    }

                }
                periodSummaryTable.Rows.Add(tr);
                rowNumber += 1;
            }
        }

         /// <summary>
        /// 获取选定的单元格对象
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private XmlNode GetCellNodeInfo(XmlNode rootNode, int row, int col)
        {
            // The path starts at the document root, whatever node it is called on. For example,
            // row 2 column 3 gives /scheme/RowsB/Row[@id='2']/Col[@id='3'].
            string xPath = "/scheme/RowsB/Row[@id='" + row + "']/Col[@id='" + col + "']";
            XmlNode node = rootNode.SelectSingleNode(xPath);
            return node;
        }

        /// <summary>
        /// 获取选定单元格中的某个特定内容（如backupvalue、saveMode等）
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private XmlNode GetElementInfo(XmlNode parentNode, string element)
        {
            // The element name is used as a relative path, so only direct children of the cell
            // node are matched.
            string xPath =element;
            XmlNode node = parentNode.SelectSingleNode(xPath);
            return node;
        }

        /// <summary>
        /// 绩效日历综合评语可编辑单元格
        /// </summary>
        /// <param name="num"></param>
        /// <param name="fieldName"></param>
        /// <param name="permission"></param>
        /// <param name="dataText"></param>
        /// <param name="canBeView"></param>
        /// <param name="backupValue"></param>
        /// <returns></returns>
        private TableCell GetInputCell(string rowNumber, string fieldName, string permission, string dataText, string canBeView, string backupValue)
        {
            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            TextBox tb = new TextBox();
            tb.CssClass = "textArea";
            // The ID joins the header name and the row number, for example "Goal_2".
            tb.ID = fieldName + "_" + rowNumber;
            tb.TextMode = TextBoxMode.MultiLine;
            // Hidden cells show a localised notice instead of their text. The real stored value
            // stays in the backupvalue attribute, and canbeview tells client script which case
            // applies.
            if (canBeView == "0")
            {
                tb.Text = HRResource.GetResource("该项内容目前是暂存状态，所填写内容将不会被保存！", "009036041076");
            }
            else
            {
                tb.Text = dataText;
            }
            tb.Width = Unit.Percentage(99);
            tb.Height = Unit.Percentage(100);
            tb.Attributes["onkeydown"] = "javascript:f_disableShift220();";
            tb.Attributes["canbeview"] = canBeView;
            tb.Attributes["backupvalue"] = backupValue;

            // A closed period locks every cell. Otherwise permission "2" locks the cell for the
            // performer and "1" for the superior, and any other value leaves it editable for both.
            if (IsComplete)
            {
                tb.ReadOnly = true;
            }
            else
            {
                if (IsCurrentUser && (permission == "2"))
                {
                    tb.ReadOnly = true;
                }
                if (!IsCurrentUser && (permission == "1"))
                {
                    tb.ReadOnly = true;
                }
            }

            cell.Wrap = false;
            cell.Controls.Add(tb);

            return cell;
        }

        /// <summary>
        /// 获得评估评定等级
        /// </summary>
        /// <param name="periodID"></param>
        /// <param name="empID"></param>
        /// <returns></returns>
        private DataTable GetAppraiseLevelInfo(Guid periodID, Guid empID)
        {
            // Returns the performer's level and confirmation data for the period. The closed flag
            // is passed along.
            return APConfigureItemObjective.GetAppraiseLevelInfoForCustom(periodID, empID, IsComplete);
        }

        /// <summary>
        /// 获取评估评定等级方式
        /// </summary>
        /// <param name="id"></param>
        /// <param name="dataTable"></param>
        /// <param name="selectValue"></param>
        /// <returns></returns>
        private string GetAppraiseLevelControl(string id, DataTable dataTable, string selectValue)
        {
            // The select always starts with an empty option. The option whose ID equals
            // selectValue is preselected.
            string t = "<select id=\"{0}\"  name=\"select\" style=\"width:100%\" size=\"1\"><option value=\"\"></option>{1}</select>";
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in dataTable.Rows)
            {
                if (selectValue == dr["ID"].ToString())
                {
                    sb.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}</option>", dr["ID"].ToString(), dr["Name"].ToString()));
                }
                else
                {
                    sb.Append(string.Format("<option value=\"{0}\" >{1}</option>", dr["ID"].ToString(), dr["Name"].ToString()));
                }

            }
            return string.Format(t, id, sb.ToString());
        }

        /// <summary>
        /// Status 0 gives an editable input, 1 a read-only input with the value, and any other
        /// status a read-only empty input. The value is attribute-encoded before use.
        /// </summary>
        private string GetTextBoxHtml(short controlStatus, string id, string defaultValue)
        {
            defaultValue = HttpUtility.HtmlAttributeEncode(defaultValue);
            string t = "";
            if (controlStatus == 0)
            {
                t = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext\" shiftkeyvalue = 52 style=\"width:100%\"/>", id, defaultValue);
            }
            else if (controlStatus == 1)
            {
                t = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext\" readonly style=\"width:100%\"/>", id, defaultValue);
            }
            else
            {
                t = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext\" readonly style=\"width:100%\"/>", id, "");
            }
            return t;
        }

        /// <summary>
        /// 获得评估评定业务的tr的一项
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string GetAppraiseLevelTableTr(string fieldName, string fieldValue)
        {
            // Line breaks in the label are escaped as in GetFieldHtml. The value is inserted as
            // raw HTML because it is already markup from the input builders.
            fieldName = fieldName.Replace("\n", "\\n").Replace("\r", "\\r");
            string t = "<tr>" +
                    "<td width=20% class = \"infoTh\">{0}</td>" +
                    "<td  width=80%>{1}</td>" +
                    "</tr>";
            return string.Format(t, fieldName == string.Empty ? "&nbsp;" : fieldName, fieldValue);
        }

        /// <summary>
        /// 获得评估评定业务
        /// </summary>
        /// <param name="configView"></param>
        /// <param name="period"></param>
        /// <param name="empID"></param>
        /// <returns></returns>
        private Control GetAppraiseLevelBlock(DataView configView, Period period, Guid empID)
        {
            // Only the first row of the level data is used.
            DataTable appraiseLevelDt = GetAppraiseLevelInfo(period.Id, empID);

            StringBuilder strBuilder = new StringBuilder();
            string fieldName = "";
            string fieldValue = "";
            if (appraiseLevelDt.Rows.Count > 0)
            {
                string defaultValue;
                string defaultValueText;
                foreach (DataRowView drv in configView)
                {
                    fieldName = drv.Row["FRefFieldName"].ToString();
                    defaultValue = "";
                    defaultValueText = "";
                    if (fieldName == "AppraiseLevel")
                    {
                        // The level ID preselects the dropdown option. The level text fills the
                        // text box.
                        defaultValue = appraiseLevelDt.Rows[0]["appraiseLevelID"] == System.DBNull.Value ? "" : appraiseLevelDt.Rows[0]["appraiseLevelID"].ToString();
                        defaultValueText = appraiseLevelDt.Rows[0]["appraiseLevel"] == System.DBNull.Value ? "" : appraiseLevelDt.Rows[0]["appraiseLevel"].ToString();
                        //返回三种状态Enumerable/Disabled/ReadOnly
                        short controlStatus = 0;
                        if (AppraiseSolution.AppraiseLevelConfirmMode == AppraiseLevelConfirmModeEnum.Forbid)
                        {
                            controlStatus = 1;
                        }
                        DataTable dt_Rignt = Solution.GetSolutionLevelRight((int)AppraiseSolution.ExamType);
                        DataRow[] drs_Rignt = dt_Rignt.Select(string.Format("(solutionid='{0}' and performerid='{1}') or (solutionid='{0}' And performerid is null)",AppraiseSolution.Id.ToString(), AppraisePerformer.ID.ToString()));
                        if (dt_Rignt.Rows.Count > 0 && drs_Rignt.Length > 0)
                        {
                            controlStatus = 2;
                        }
                        // The performer's own view and a closed period turn editable into
                        // read-only but leave status 2 as it is. The temp-save flag below always
                        // forces 2.
                        if (IsCurrentUser || IsComplete)
                        {
                            if (controlStatus == 0)
                            {
                                controlStatus = 1;
                            }
                        }
                        if (_isExistTempSaveAndNoRightView)
                        {
                            controlStatus = 2;
                        }
                        if (controlStatus == 0)
                        {
                            // In Select mode the editor is a dropdown of the solution's level
                            // group, otherwise a free text box. Either way it is editable only
                            // when the status is still 0.
                            if (AppraiseSolution.AppraiseLevelInputMode == AppraiseLevelInputModeEnum.Select)
                            {
                                fieldValue = GetAppraiseLevelControl("AppraiseSelectBox",
                                    LevelScore.List(period.Solution.AppraiseLevelGroupId), defaultValue);
                            }
                            else
                            {
                                fieldValue = GetTextBoxHtml(0, "AppraiseTextBox", defaultValueText);
                            }
                        }
                        else if (controlStatus == 1)
                        {
                            fieldValue = GetTextBoxHtml(1, "AppraiseTextBox", defaultValueText);
                        }
                        else
                        {
                            fieldValue = GetTextBoxHtml(2, "AppraiseTextBox", defaultValueText);
                        }
                    }
                    else if (fieldName == "FSelfAffirm")
                    {
                        // The self confirmation can be edited only by the performer while the
                        // period is open.
                        defaultValueText = appraiseLevelDt.Rows[0]["FSelfconfirm"] == System.DBNull.Value ? "" : appraiseLevelDt.Rows[0]["FSelfconfirm"].ToString();
                        if (IsCurrentUser && !IsComplete)
                        {
                            fieldValue = GetTextBoxHtml(0, "SelfAffirmTextBox", defaultValueText);
                        }
                        else
                        {
                            fieldValue = GetTextBoxHtml(1, "SelfAffirmTextBox", defaultValueText);
                        }
                    }
                    else if (fieldName == "FSuperiorAffirm")
                    {
                        // The superior confirmation can be edited only by someone other than the
                        // performer while the period is open.
                        defaultValueText = appraiseLevelDt.Rows[0]["FSuperiorconfirm"] == System.DBNull.Value ? "" : appraiseLevelDt.Rows[0]["FSuperiorconfirm"].ToString();
                        //被绩效审核人的上级可以填写上级确认意见
                        if (!IsCurrentUser && !IsComplete)
                        {
                            fieldValue = GetTextBoxHtml(0, "SuperiorAffirmTextBox", defaultValueText);
                        }
                        else
                        {
                            fieldValue = GetTextBoxHtml(1, "SuperiorAffirmTextBox", defaultValueText);
                        }
                    }
                    else
                    {
                        // Any other configured field is filled from the confirmation date and can
                        // be edited only by the performer in an open period.
                        defaultValueText = appraiseLevelDt.Rows[0]["FConfirmdate"] == System.DBNull.Value ? "" : appraiseLevelDt.Rows[0]["FConfirmdate"].ToString();
                        if (IsCurrentUser && !IsComplete)
                        {
                            fieldValue = GetTextBoxHtml(0, "ConfirmdateTextBox", defaultValueText);
                        }
                        else
                        {
                            fieldValue = GetTextBoxHtml(1, "ConfirmdateTextBox", defaultValueText);
                        }
                    }
                    strBuilder.Append(GetAppraiseLevelTableTr(drv.Row["FDefinedName"].ToString(), fieldValue));
                }
            }
            else
            {
                // Without level data, every configured field is shown as an empty read-only box.
                foreach (DataRowView drv in configView)
                {
                    fieldName = drv.Row["FRefFieldName"].ToString();

                    if (fieldName == "AppraiseLevel")
                    {
                        fieldValue = GetTextBoxHtml(1, "AppraiseTextBox", "");
                    }
                    else if (fieldName == "FSelfAffirm")
                    {
                        fieldValue = GetTextBoxHtml(1, "SelfAffirmTextBox", "");
                    }
                    else if (fieldName == "FSuperiorAffirm")
                    {
                        fieldValue = GetTextBoxHtml(1, "SuperiorAffirmTextBox", "");
                    }
                    else
                    {
                        fieldValue = GetTextBoxHtml(1, "ConfirmdateTextBox", "");
                    }
                    strBuilder.Append(GetAppraiseLevelTableTr(drv.Row["FDefinedName"].ToString(), fieldValue));
                }
            }

            Literal l = new Literal();
            l.Text = string.Format("<table id =AppraiseLevelBlock class = \"infoLevelTable\" cellpadding=0 cellspacing=3>{0}</table>", strBuilder.ToString());
            return l;
        }

        /// <summary>
        /// 获得统一性评议视图
        /// </summary>
        /// <param name="schemeID"></param>
        /// <returns></returns>
        private Control GetViewConfirmBlock(Guid schemeID, Control controlHidden)
        {
            System.Web.UI.WebControls.Table tempTable = new Table();
            tempTable.ID = "ViewConfirmBlock_Table";
            // The passed control must be an HtmlInputHidden. It gets a fixed ID and the XML of the
            // confirmation summary.
            HtmlInputHidden backupHidden = (HtmlInputHidden)controlHidden;
            controlHidden.ID = "ViewConfirmBlock_Hidden";

            tempTable.BackColor = Color.FromArgb(Int32.Parse("E8E8E3", System.Globalization.NumberStyles.HexNumber));
            tempTable.Width = Unit.Parse("100%");
            tempTable.Height = Unit.Parse("95%");
            tempTable.CellPadding = 0;
            tempTable.CellSpacing = 0;
            tempTable.BorderWidth = Unit.Parse("1px");

            // Summary kind 1 is the confirmation view. As with the work plan, a saved summary is
            // preferred over the scheme template.
            PeriodSummary periodSummary = PeriodSummary.GetPeriodSummary(AppraisePerformer.ID, AppraisePeriod.Id, 1);
            if (periodSummary != null)
            {
                backupHidden.Value = periodSummary.Summary;
            }
            else
            {
                APConfigurePeriodSummary appraisePeriodSummary = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, 1);
                backupHidden.Value = appraisePeriodSummary.PeriodSummaryStruct;
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(backupHidden.Value);
            // The scheme/IsUseConfirm element must exist. Only the exact text "true" enables the
            // two confirmation columns, and the result is kept as an attribute of the table for
            // the header and cell builders.
            if (doc.SelectSingleNode("scheme/IsUseConfirm").InnerXml == "true")
            {
                tempTable.Attributes.Add("IsUseConfirm", "true");
            }
            else
            {
                tempTable.Attributes.Add("IsUseConfirm", "false");
            }
            // The col/text and col/permission lists run in parallel, so index i of each describes
            // the same column.
            XmlNodeList hearderList = doc.SelectNodes("scheme/Cols/col/text");
            BuildViewConfirmHeader(hearderList, tempTable);

            XmlNodeList contents = doc.SelectNodes("scheme/Rows/Row");
            XmlNodeList permissionNode = doc.SelectNodes("scheme/Cols/col/permission");

            ShowViewConfirmData(contents, hearderList, permissionNode, tempTable);

            return tempTable;
        }

        /// <summary>
        /// 绩效审核视图头部
        /// </summary>
        /// <param name="headerNodes"></param>
        /// <param name="tempTable"></param>
        private void BuildViewConfirmHeader(XmlNodeList headerNodes, System.Web.UI.WebControls.Table tempTable)
        {
            TableRow tr = new TableRow();
            tr.Height = new Unit("28px");

            AddCellsViewConfirm(tempTable, tr, headerNodes);
            tempTable.Rows.Add(tr);
        }

        /// <summary>
        /// 绩效审核视图头部单元格
        /// </summary>
        /// <param name="tbRow"></param>
        /// <param name="cellNames"></param>
        private void AddCellsViewConfirm(System.Web.UI.WebControls.Table tempTable, TableRow tbRow, XmlNodeList cellNames)
        {
            // The column whose text equals the first header gets 15%. With more than three
            // columns, the others get 80% split over the count minus two, so five columns give 26%
            // each. Column 1 is then fixed at 5%.
            int columnNumber = 0;//用来区分列，前两列为“综合评议同意本次绩效考核评语及等级评估结果”这两列，为了区分样式
            foreach (XmlNode name in cellNames)
            {
                TableCell cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Attributes.Add("Align", "center");
                cell.Attributes.Add("NoWrap", "true");
                if (name.InnerText == cellNames[0].InnerText)
                {
                    cell.Width = Unit.Percentage(15);
                }
                else if (cellNames.Count > 3)
                {
                    cell.Width = Unit.Percentage(80 / (cellNames.Count - 2));// -2是因为减去和多了两列，这两列是“统一性评议”那两列
                }
                if (columnNumber == 1)//“综合评议同意本次绩效考核评语及等级评估结果”这列定长
                {
                    cell.Width = Unit.Parse("5%");
                }
                cell.Text = name.InnerText;
                // Without confirmation, columns 1 and 2 are still rendered but hidden with
                // display:none, so the column indexes stay the same.
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    if ((columnNumber == 1) || (columnNumber == 2))
                    {
                        cell.Style.Add("display", "none");
                    }
                }
                columnNumber = columnNumber + 1;

                tbRow.Cells.Add(cell);
            }
        }

        /// <summary>
        /// 统一性评议视图
        /// </summary>
        /// <param name="viewConfirmNodes"></param>
        /// <param name="sHeader"></param>
        /// <param name="permissionNode"></param>
        /// <param name="tempTable"></param>
        private void ShowViewConfirmData(XmlNodeList viewConfirmNodes, XmlNodeList sHeader, XmlNodeList permissionNode, System.Web.UI.WebControls.Table tempTable)
        {
            string culture = base.CultureName;

            int rowNumber = 1;
            foreach (XmlNode node in viewConfirmNodes)
            {
                TableRow tr = new TableRow();
                XmlNodeList innerContent = node.ChildNodes;

                TableCell cell0 = new TableCell();
                cell0.BorderWidth = new Unit("1px");

                // Each child of a Row is one column, and its first child holds the text. A row
                // with more children than there are header or permission entries would index past
                // those lists.
                cell0.Text = innerContent[0].FirstChild.InnerText;
                tr.Cells.Add(cell0);

                for (int i = 1; i < innerContent.Count; i++)
                {
                    // Row numbers are 1-based and column indexes match the header positions.
                    tr.Cells.Add(GetConfirmInputCell(rowNumber.ToString(), i, sHeader[i].InnerText, permissionNode[i].InnerText, innerContent[i].FirstChild.InnerText, tempTable));
                }
                tempTable.Rows.Add(tr);
                rowNumber += 1;
            }
        }

        /// <summary>
        /// 统一性评议视图每行的某一列
        /// </summary>
        /// <param name="num"></param>
        /// <param name="colNum"></param>
        /// <param name="fieldName"></param>
        /// <param name="permission"></param>
        /// <param name="dataText"></param>
        /// <returns></returns>
        private TableCell GetConfirmInputCell(string rowNumber, int colNum, string fieldName, string permission, string dataText, Table tempTable)
        {
            TableCell cell = new TableCell();
            cell.BorderWidth = new Unit("1px");
            bool viewReadOnly = false;//在查看页面所有列都不可填写
            // A ReadOnly request value of "true", in any letter case, makes every checkbox and
            // text box in this grid non-editable.
            if (Request["ReadOnly"] != null && Request["ReadOnly"].Length != 0)
            {
                string readOnly = Request["ReadOnly"].ToLower();
                viewReadOnly = readOnly == "true" ? true : false;//是否为查看页面
            }
            // Column 1 is the agreement checkbox. Once its stored value is "1" it is shown checked
            // and locked, and it follows the same permission and hiding rules as the text cells.
            if (colNum == 1)
            {
                CheckBox cb = new CheckBox();
                cb.ID = fieldName + "_" + rowNumber;
                if (dataText == "1")
                {
                    cb.Checked = true;
                    cb.Enabled = false;
                }
                //被绩效审核人的上级可以选择本次综合评议
                if ((IsSelf != "2") && (permission == "2"))
                {
                    cb.Enabled = false;
                }
                if ((IsSelf != "1") && (permission == "1"))
                {
                    cb.Enabled = false;
                }
                if (viewReadOnly)
                {
                    cb.Enabled = false;
                }

                cell.Wrap = false;
                cell.Attributes.Add("align", "center");
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    cell.Style.Add("display", "none");
                }
                cell.Controls.Add(cb);

                return cell;
            }

            TextBox tb = new TextBox();
            tb.CssClass = "textArea";
            tb.ID = fieldName + "_" + rowNumber;
            tb.TextMode = TextBoxMode.MultiLine;
            tb.Text = dataText;
            tb.Width = Unit.Percentage(99);
            tb.Height = Unit.Percentage(100);
            tb.Attributes["onkeydown"] = "javascript:f_disableShift220();";
            // Column 2 is always read-only and is hidden, like column 1, when confirmation is
            // unused.
            if (colNum == 2)
            {
                tb.ReadOnly = true;
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    cell.Style.Add("display", "none");
                }
            }

            // IsSelf is "1" exactly when IsCurrentUser is true. So, as in the summary grid,
            // permission "2" locks a cell for the performer and "1" for the superior.
            if ((IsSelf != "2") && permission == "2")
            {
                tb.ReadOnly = true;
            }
            if ((IsSelf != "1") && permission == "1")
            {
                tb.ReadOnly = true;
            }
            if (viewReadOnly)
            {
                tb.ReadOnly = true;
            }
            cell.Wrap = false;
            cell.Controls.Add(tb);

            return cell;
        }





        /// <summary>
        /// 页面初始化事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //

            InitializeComponent();
            // InitializeComponent attaches Page_Load before the base initialisation runs, so the
            // handler is in place for the Load event.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法,不修改这个方法的内容
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }






    }
}
