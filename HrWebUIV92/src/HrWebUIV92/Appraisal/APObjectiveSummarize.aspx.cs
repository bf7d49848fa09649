/*
 * Shows a performer's appraisal objectives for one period in a KDSpread grid, alongside the
 * written completion summaries, and fills hidden fields with the performer's unit, position and
 * superior details. On the first request, Page_Load reads performerId and periodId and checks that
 * the login is the performer or a participant. It then sets the complete, read-only and
 * current-user flags and picks a layout: the general layout (Init_Spread with GetDataSources) or
 * the custom-form layout (Init_ObjectSummarySpread with InitSpreadCols). GetRecordHereInfo runs
 * last. The methods share four StringBuilders to which each step appends pipe-separated column
 * entries, so the nth entry of every builder describes the same grid column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Inherits CurrentEmployee and PrepareResources from KDPoxyPage; both are used below but not
    /// declared here.
    /// </summary>
    public class APObjectiveSummarize : KDPoxyPage
    {
        /// <summary>
        /// The grid takes its columns as parallel pipe-separated strings (HeaderText, FieldText,
        /// CellTypes, ColsWidth) plus a DataTable whose column names must match FieldText.
        /// </summary>
        protected Kingdee.Web.UI.WebControls.KDSpread KDSpread1;
        protected Literal ltscript;
        /// <summary>
        /// The hidden inputs from hdSelfName to hdDirectSuperiorName are written by
        /// GetRecordHereInfo on the first load.
        /// </summary>
        protected HtmlInputHidden hdSelfName;
        protected HtmlInputHidden hdSelfUnitId;
        protected HtmlInputHidden hdSelfUnitName;
        protected HtmlInputHidden hdSelfPositionId;
        protected HtmlInputHidden hdSelfPositionName;
        protected HtmlInputHidden hdSelfEnterDate;
        protected HtmlInputHidden hdDirectSuperiorId;
        protected HtmlInputHidden hdDirectSuperiorName;
        protected HtmlInputHidden hdObjectiveID;
        protected HtmlInputHidden hdSummarize;
        protected HtmlInputHidden hdAppraiserId;
        protected HtmlInputHidden hdSummarizeId;
        protected HtmlInputHidden hdObjectSummaryChangeXML;

        /// <summary>
        /// Gets/Sets the current period
        /// </summary>
        protected Guid PeriodId {
            // Kept in ViewState so it survives postbacks; it reads as Guid.Empty until Page_Load
            // sets it, for example when the first load stopped on missing query parameters.
            get {
                if (ViewState["PeriodId"] != null) {
                    return (Guid)ViewState["PeriodId"];
                }
                return Guid.Empty;
            }
            set {
                ViewState["PeriodId"] = value;
            }
        }

        /// <summary>
        /// Gets/Sets the employee who is to be evaluated
        /// </summary>
        protected Guid PerformerId {
            // Same ViewState pattern as PeriodId, with Guid.Empty when it was never set.
            get {
                if (ViewState["PerformerId"] != null) {
                    return (Guid)ViewState["PerformerId"];
                }
                return Guid.Empty;
            }
            set {
                ViewState["PerformerId"] = value;
            }
        }

        /// <summary>
        /// 业务审批表头信息是否已存在
        /// </summary>
        protected bool isExistRecordHereInfo
        {
            get
            {
                // A missing ViewState entry is treated as false.
                return ViewState["isExistRecordHereInfo"] == null ? false : (bool)ViewState["isExistRecordHereInfo"];
            }
            set
            {
                ViewState["isExistRecordHereInfo"] = value;
            }
        }

        protected char _splitFlag = '$';

        /// <summary>
        /// These builders are instance fields, so they start empty on every request and only hold
        /// what the current request appends.
        /// </summary>
        StringBuilder _headerText = new StringBuilder();
        StringBuilder _fieldText = new StringBuilder();
        StringBuilder _cellTypes = new StringBuilder();
        StringBuilder _colsWidth = new StringBuilder();

        #region 2010-11-01 修改
        /// <summary>
        /// Prefixes the four fixed custom-layout keys so the result matches the FieldText that
        /// Init_ObjectSummarySpread builds.
        /// </summary>
        protected string SpreadColHeadKey
        {
            get
            {
                return "IsParent|Flag|rowkey|num"+this._fieldText.ToString();
            }
        }
        #endregion
        #region Web 窗体设计器生成的代码
        private void Page_Load(object sender, EventArgs e)
        {
            base.PrepareResources(typeof(APObjectiveSummarize));
            // Cleared on every request so an alert script is only emitted when one of the checks
            // below sets it.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // If either parameter is missing, the page shows an alert and an empty general
                // grid, then stops; Init_Spread(true) does not read the period, so PeriodId may
                // stay unset.
                if (Request["performerId"] == null || "" == Request["performerId"]
                    || Request["periodId"] == null || "" == Request["periodId"])
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("缺少被考核对象或周期信息或这是10.2版本以前的考核数据，加载数据失败！", "009036040993") + "');window.close();";
                    Init_Spread(true);
                    return;
                }
                // new Guid throws a FormatException when the query value is not in GUID format.
                this.PerformerId = new Guid(Request["performerId"]);
                this.PeriodId = new Guid(Request["periodId"]);

                //只有被考核人本人和其考核人（考核流程评分节点的参与人）可以查看和修改
                Guid loginId = this.CurrentEmployee.ID;
                // Lets through only the performer, or a participant in the objective activities
                // for this performer and period; anyone else gets an alert and an empty grid.
                if (this.PerformerId != loginId && !ObjectiveActivityInsts.IsParticipant(this.PerformerId, this.PeriodId, loginId))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("对不起，您不能进行此项操作！（原因可能是没有此项权限或范围）", "009039047174") + "');window.close();";
                    Init_Spread(true);
                    return;
                }

                Period thisPeriod = Period.GetPeriod(this.PeriodId);
                if (thisPeriod.Status != PeriodStatus.Completed)
                {
                    this.IsComplete = false;
                }
                else
                {
                    this.IsComplete = true;
                }
                // Read-only comes from either readonly=true in the query or a completed period;
                // otherwise IsReadOnly keeps its default of false.
                if (Request["readonly"] == "true" || this.IsComplete)
                {
                    this.IsReadOnly = true;
                }

                #region 修改缺陷：13006

                Guid userId = this.CurrentEmployee.ID;
                // True only when the login is the performer, even though an appraiser also passes
                // the access check above.
                this.IsCurrentUser = true;
                if (PerformerId != userId)
                {
                    this.IsCurrentUser = false;
                }
                #endregion
                // The General form mode uses the fixed five-column layout; every other mode builds
                // its columns from the period's configuration scheme.
                if (thisPeriod.ObjectiveFormMode == ObjectiveFormMode.General) {
                    IsObjectiveFormMode = false;
                    Init_Spread(false);	// 加载目标申报表单数据
                } else {
                    IsObjectiveFormMode = true;
                    Init_ObjectSummarySpread(thisPeriod);
                }
                // Runs after either layout, so the hidden header fields are filled in both modes.
                GetRecordHereInfo(thisPeriod);
            }
        }

        #endregion

        protected string ActivityCol;
        protected string NewOrUpdate;
        protected bool IsCurrentUser;
        protected bool IsObjectiveFormMode;
        protected bool IsComplete;
        protected bool IsReadOnly;

        /// <summary>
        /// Initializes the spread -- 加载目标申报表单数据
        /// </summary>
        private void Init_Spread(bool bEmptyData) {
            // Starts as true, so an empty grid or a non-percent weight type labels the last fixed
            // column as weight; a percent type switches the label to target score, while the field
            // name stays WeightPercent.
            bool isExistScore = true;
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;
            KDSpread1.CtrlID = "KDSpread1";

            if (!bEmptyData)
            {
                Period period = Period.GetPeriod(this.PeriodId);
                // Completed periods read the weight type from the HistoryPeriod record; open
                // periods read it from the period's current solution.
                if (period.Status == PeriodStatus.Completed) {
                    HistoryPeriod hisPeriod = HistoryPeriod.GetHistoryPeriod(this.PeriodId);
                    if (hisPeriod.ObjectiveWeightType == ObjectiveWeightEnum.Percent) {
                        isExistScore = false;
                    }
                } else {
                    Solution solution = period.Solution;
                    if (solution.ObjectiveWeightType == ObjectiveWeightEnum.Percent) {
                        isExistScore = false;
                    }
                }
            }
            if (isExistScore) {
                this._headerText.Append(HRResource.GetResource("ID|类型|目标内容|指标及说明|权重", "009036040994"));
            }
            else {
                this._headerText.Append(HRResource.GetResource("ID|类型|目标内容|指标及说明|目标分值", "009036041000"));
            }
            this._fieldText.Append("ID|CategoryName|Content|Comment|WeightPercent");
            this._cellTypes.Append("ID|CategoryName|Content|Comment|WeightPercent");
            this._colsWidth.Append("10|10|20|20|10");

            // An empty DataTable gives a grid with headers only.
            if (bEmptyData)
            {
                KDSpread1.DataSource = new DataTable();
            }
            else
            {
                // GetDataSources must run before the four assignments below, because it appends
                // the summary columns to the shared builders.
                KDSpread1.DataSource = GetDataSources();
            }
            KDSpread1.HeaderText = this._headerText.ToString();
            KDSpread1.FieldText = this._fieldText.ToString();
            KDSpread1.CellTypes = this._cellTypes.ToString();
            KDSpread1.ColsWidth = this._colsWidth.ToString();
        }

        /// <summary>
        /// Returns the performer's objectives with one extra text column per employee who wrote
        /// summaries, keyed by that employee's ID. It also sets ActivityCol and NewOrUpdate for the
        /// logged-in employee's column.
        /// </summary>
        public DataTable GetDataSources() {
            DataTable dtObjectives = Objective.GetObjectives(this.PerformerId, this.PeriodId);
            // Objective IDs are joined with ";", so three objectives give "a;b;c".
            string strObjectiveIDs = "";
            foreach (DataRow row in dtObjectives.Rows)
            {
                if (strObjectiveIDs.Length != 0)
                {
                    strObjectiveIDs += ";";
                }
                strObjectiveIDs += row["ID"].ToString();
            }
            // With no objectives it returns an empty table, adds no summary column and leaves
            // ActivityCol unset.
            if (strObjectiveIDs.Length == 0)
            {
                return new DataTable();
            }
            Employee activityEmployee = this.CurrentEmployee;
            DataTable dt = ObjectiveSummarize.GetObjectiveSummarize(strObjectiveIDs);
            // If nobody has written a summary yet and the page is not read-only, a single blank
            // column named after the login's ID is added and marked "new".
            if (dt.Rows.Count == 0 && (Request["readonly"] != "true"))
            {
                ActivityCol = activityEmployee.ID.ToString();
                NewOrUpdate = "new";
                dtObjectives.Columns.Add(ActivityCol);
                this._headerText.Append("|" + string.Format(HRResource.GetResource("完成情况总结 {0}", "009036053865"), activityEmployee.Name));
                this._fieldText.Append("|" + ActivityCol);
                this._cellTypes.Append("|" + ActivityCol);
                this._colsWidth.Append("|25");
                return dtObjectives;
            }
            // A new column is added only when EM_ID differs from the previous row's, so the
            // summary rows must arrive grouped by employee. Otherwise Columns.Add meets an
            // existing name and throws. The date in each header comes from the first row of that
            // employee's group.
            string tmpEmployeeID = "";
            bool existActivityEmployee = false;
            foreach (DataRow row in dt.Rows)
            {
                string strEmployeeID = row["EM_ID"].ToString();
                DateTime dtSummarizeDate = (DateTime)row["FSummarizeDate"];
                string colName = strEmployeeID;
                string AppraiserIdCol = "FAppraiserIdCol";
                string SummarizeIdCol = "FSummarizeIdCol";
                if (tmpEmployeeID != strEmployeeID)
                {
                    Employee em1 = Employee.GetEmployee(new Guid(strEmployeeID));
                    dtObjectives.Columns.Add(colName);
                    this._headerText.Append("|" + string.Format(HRResource.GetResource("完成情况总结 {0}", "009036053865"), em1.Name)
                         + "(" + dtSummarizeDate.ToShortDateString() + ")");
                    this._fieldText.Append("|" + colName);
                    this._cellTypes.Append("|" + colName);
                    this._colsWidth.Append("|25");
                    // The login's own column gets two hidden zero-width columns that carry the
                    // appraiser ID and summary ID per objective, and is marked "update".
                    if (activityEmployee.ID.ToString() == strEmployeeID)
                    {
                        ActivityCol = colName;
                        NewOrUpdate = "update";
                        dtObjectives.Columns.Add(AppraiserIdCol);
                        dtObjectives.Columns.Add(SummarizeIdCol);
                        this._headerText.Append("|" + AppraiserIdCol + "|" + SummarizeIdCol);
                        this._fieldText.Append("|" + AppraiserIdCol + "|" + SummarizeIdCol);
                        this._cellTypes.Append("|" + AppraiserIdCol + "|" + SummarizeIdCol);
                        this._colsWidth.Append("|0|0");
                        existActivityEmployee = true;
                    }
                }
                // Copies the summary into the objective row whose ID equals FObjectiveID and stops
                // at the first match; summaries for objectives not in the list are dropped.
                foreach (DataRow summarizeRow in dtObjectives.Rows)
                {
                    if (row["FObjectiveID"].ToString() == summarizeRow["ID"].ToString())
                    {
                        summarizeRow[colName] = row["FSummarize"].ToString();
                        //只有在显示当前登录人才去取相应的两个字段
                        if (ActivityCol == colName)
                        {
                            summarizeRow[AppraiserIdCol] = row["FAppraiserId"].ToString();
                            summarizeRow[SummarizeIdCol] = row["FID"].ToString();
                        }
                        break;
                    }
                }
                tmpEmployeeID = strEmployeeID;
            }
            // If other employees have written summaries but the login has not, a blank editable
            // column is added for the login; read-only requests get no such column.
            if (!existActivityEmployee && (Request["readonly"] != "true"))
            {
                ActivityCol = activityEmployee.ID.ToString();
                NewOrUpdate = "new";
                dtObjectives.Columns.Add(ActivityCol);
                this._headerText.Append("|" + string.Format(HRResource.GetResource("完成情况总结 {0}", "009036053865"), activityEmployee.Name));
                this._fieldText.Append("|" + ActivityCol);
                this._cellTypes.Append("|" + ActivityCol);
                this._colsWidth.Append("|25");
                return dtObjectives;
            }
            return dtObjectives;
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Attaches Page_Load before base.OnInit runs, so the handler is in place when Load fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// 绑定目标完成情况总结定制第二种文档的数据
        /// </summary>
        /// <param name="period">当前期间</param>
        private void Init_ObjectSummarySpread(Period period) {
            this.KDSpread1.Width = "100%";
            this.KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            InitSpreadCols(period);
            // Configured header names may hold encoded angle brackets or line breaks; the
            // StringBuilder is changed in place before it is joined into HeaderText.
            this._headerText.Replace("&lt;", "<").Replace("&gt;", ">").Replace("\n", "").Replace("\r", "");
            KDSpread1.HeaderText = HRResource.GetResource("分解", "009036041002") + "|Flag|rowkey|num" + this._headerText.ToString();
            KDSpread1.FieldText = "IsParent|Flag|rowkey|num" + this._fieldText.ToString();
            KDSpread1.CellTypes = "IsParent|Flag|rowkey|num" + this._cellTypes.ToString();
            KDSpread1.ColsWidth = "3|2|2|2" + this._colsWidth.ToString();
            // Column names in this table must match the configured reference field names appended
            // by InitSpreadCols.
            KDSpread1.DataSource = Objective.GetObjectiveListForCustom(this.PerformerId, this.PeriodId);
        }

        private void InitSpreadCols(Period period) {
            APConfigureItemObjective itemObjective = new APConfigureItemObjective();
            DataTable ds = itemObjective.GetItemInfoData(period.ConfigureItemScheme.ID, (int)APConfigureItemScope.Objective);
            // Uses IsComplete, which Page_Load sets before this runs, instead of reading the
            // period status again as Init_Spread does.
            bool isExistScore = true;
            if (IsComplete)
            {
                HistoryPeriod hisPeriod = HistoryPeriod.GetHistoryPeriod(this.PeriodId);
                if (hisPeriod.ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                {
                    isExistScore = false;
                }
            }
            else
            {
                Solution solution = period.Solution;
                if (solution.ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                {
                    isExistScore = false;
                }
            }

            foreach (DataRow row in ds.Rows) {
                // Weight and maximum score exclude each other: percent weighting hides
                // ObjectiveWeight, any other type hides ObjectiveMaxScore.
                if (!isExistScore && (row["FRefFieldName"].ToString() == "ObjectiveWeight")) {
                    continue;
                }
                if (isExistScore && (row["FRefFieldName"].ToString() == "ObjectiveMaxScore")) {
                    continue;
                }
                // Only items whose FIsDisplay is "1" are shown, and ObjectiveSumScore is skipped
                // even when displayed.
                if (row["FIsDisplay"].ToString() != "1") {
                    continue;
                }
                string refFieldName = row["FRefFieldName"].ToString();
                if ("ObjectiveSumScore" == refFieldName) {
                    continue;
                }
                this._headerText.Append("|" + row["FDefinedName"].ToString());
                this._fieldText.Append("|" + refFieldName);
                this._cellTypes.Append("|" + refFieldName);
                // Text-heavy fields such as content, process summary, appraisal, grade and the
                // five custom fields get width 20; all others get 10.
                if (row["FRefFieldName"].ToString() == "ObjectiveContent"
                    || row["FRefFieldName"].ToString() == "ProcessSummary"
                    || row["FRefFieldName"].ToString() == "ProcessAppraise"
                    || row["FRefFieldName"].ToString() == "ProcessGrade"
                    || refFieldName == "FCustomField1"
                    || refFieldName == "FCustomField2"
                    || refFieldName == "FCustomField3"
                    || refFieldName == "FCustomField4"
                    || refFieldName == "FCustomField5")
                {
                    this._colsWidth.Append("|20");
                }
                else {
                    this._colsWidth.Append("|10");
                }
            }
        }

        /// <summary>
        /// 获取记录的业务审批表头信息
        /// </summary>
        /// <param name="period"></param>
        private void GetRecordHereInfo(Period period)
        {
            Guid gatherPeriodId = period.GatherPeriodID;
            Guid solutionId = period.Solution.Id;

            string[] queryKey = { "FGatherPeriodId", "FSolutionId", "FPerformerId" };
            string[] queryValue = { gatherPeriodId.ToString(), solutionId.ToString(), this.PerformerId.ToString() };
            isExistRecordHereInfo = RecordHereInfoOfObjSummarize.Exist(queryKey, queryValue);
            EmployeeWorkInfo info = new EmployeeWorkInfo(this.PerformerId);
            hdSelfName.Value = info.Name;
            if (isExistRecordHereInfo)
            {
                RecordHereInfoOfObjSummarize herInfo = RecordHereInfoOfObjSummarize.GetHereInfo(gatherPeriodId, solutionId, this.PerformerId);
                // If the lookup returns null, only hdSelfName is written on this path.
                if (herInfo != null)
                {
                    hdSelfUnitId.Value = herInfo.FSelfOrgUnitId.ToString();
                    hdSelfUnitName.Value = herInfo.FSelfOrgUnitName;
                    hdSelfPositionId.Value = herInfo.FSelfPositionId.ToString();
                    hdSelfPositionName.Value = herInfo.FSelfPositionName;
                    hdSelfEnterDate.Value = herInfo.FSelfEnterDate.ToShortDateString();
                    hdDirectSuperiorId.Value = herInfo.FDirectSuperiorEM_ID;
                    hdDirectSuperiorName.Value = herInfo.FDirectSuperiorName;
                }
            }
            else
            {
                hdSelfUnitId.Value = info.OrganizationalUnit.ID.ToString();
                hdSelfUnitName.Value = info.OrgUnitName;
                hdSelfEnterDate.Value = info.EnterDate.ToShortDateString();
                // Position and superior fields are cleared first, so they stay empty when the
                // performer has no primary position.
                hdSelfPositionId.Value = "";
                hdSelfPositionName.Value = "";
                Position pri = info.PrimaryPosition;
                hdDirectSuperiorId.Value = "";
                hdDirectSuperiorName.Value = "";
                if (pri != null)
                {
                    hdSelfPositionId.Value = info.PrimaryPosition.ID.ToString();
                    hdSelfPositionName.Value = info.PrimaryPosition.Name;
                    Position hUpPos = info.PrimaryPosition.HigherUp;
                    // With no higher-up position, the superior fields stay empty and the method
                    // ends.
                    if (hUpPos == null)
                    {
                        return;
                    }
                    // Every owner of the higher-up position is listed, joined by commas, so two
                    // owners give "id1,id2" and "A,B". An owner whose own primary position is a
                    // different one gets the part-time label after the name.
                    foreach (Employee emp in hUpPos.Owners)
                    {
                        if (hdDirectSuperiorName.Value.Length != 0)
                        {
                            hdDirectSuperiorId.Value += ",";
                            hdDirectSuperiorName.Value += ",";
                        }

                        Guid priPositionId = emp.PrimaryPosition.ID;
                        string Str = "";
                        if (hUpPos.ID != priPositionId)
                            Str = HRResource.GetResource("(兼职)", "009036040949");
                        hdDirectSuperiorId.Value += emp.ID.ToString();
                        hdDirectSuperiorName.Value += emp.Name + Str;
                    }
                }
            }
        }
    }
}
