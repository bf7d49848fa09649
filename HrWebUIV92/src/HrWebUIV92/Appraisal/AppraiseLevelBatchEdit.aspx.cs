/*
 * Supports batch entry of performance levels for appraisal results.
 * AppraiseProcessFormControlColumnDataEventArgs only carries a column index. On every request the
 * page sets localized column names and resets InputMode and _appraiseLevelGroupId; both the first
 * load and the save link call Init_Spread. GetDataSource turns the schema session named by the
 * Type parameter into select, where, order and advanced-filter pieces for
 * AppraiseLevelBatchResult.GetBatchResult. IsSameEvaluateStandard checks that result rows share
 * one input mode and, for Script mode, one level group, writing its findings into those two
 * fields. SetSession stores performer and period ids as comma lists in session state.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Event data holding one column index. The parameterless constructor leaves the index at 0,
    /// and the property can change it later.
    /// </summary>
    public class AppraiseProcessFormControlColumnDataEventArgs : EventArgs
    {
        
        private int _columnIndex;
       
        public AppraiseProcessFormControlColumnDataEventArgs()
        {
        }
        public AppraiseProcessFormControlColumnDataEventArgs(int columnIndex)
        {
            _columnIndex = columnIndex;
        }

        public int ColumnIndex
        {
            get
            {
                return _columnIndex;
            }
            set
            {
                _columnIndex = value;
            }
        }

    }
    /// <summary>
    /// 绩效等级批量录入
    /// </summary>
    public partial class AppraiseLevelBatchEdit : KDBasePage
    {
        protected KDSpread KDSpread1;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        /// <summary>
        /// Starts as Direct on each request and then takes the input mode of the first solution
        /// IsSameEvaluateStandard examines.
        /// </summary>
        protected AppraiseLevelInputModeEnum InputMode;
        private Guid _appraiseLevelGroupId;
        protected string AppraiseLevelColumnName;
        protected string SelectedColumnName;
        protected string HeadText;//列表界面的Spread表头Caption文本(主要用于导出Excel时判断是否含有被选中的数据)

        private void Page_Load(object sender, System.EventArgs e)
        {

            base.PrepareResources(typeof(AppraiseLevelBatchEdit));
            MyBanner1.text = HRResource.GetResource("绩效等级录入", "009036041456");//绩效结果录入 
            AppraiseLevelColumnName = HRResource.GetResource("绩效等级", "009036041455");//绩效等级

            // 选择
            SelectedColumnName = HRResource.GetResource("选择", "009036041461");
            // These defaults are never compared against: IsSameEvaluateStandard skips the
            // comparison for row 0 and overwrites them from the first solution.
            InputMode = AppraiseLevelInputModeEnum.Direct;
            _appraiseLevelGroupId = Guid.Empty;
            // 先判断是否已经是第一次
            if (!this.IsPostBack)
            {
                Init_Spread();
            }
        }

        // 查询结果现实查询的Result记录
        private DataTable GetDataSource()
        {
            // 根据用户的IsRoot决定是可以查看所有的员工还是只能查看自己下属的员工
            Guid menuItemID = new Guid("{31612567-f635-47e9-bea7-b55a98ac6199}");
            string[] permissionRanges = WebUtils.GetUserPermissionRanges(menuItemID);
            // The Type parameter picks the schema session whose SqlSelect, SqlWhere, SqlOrder and
            // SqlWhereAdvance strings shape the query.
            SchemaSession schemaSession = SchemaSessionFactory.Instance.GetSchemaSession(Request["Type"]);
            string select = string.Empty;
            // In both branches the first column is a constant 0 aliased with the localized
            // SelectedColumnName. A configured select also puts fixed id, performer, period,
            // solution, name, current-period and auditing columns ahead of its own list.
            // Afterwards a bracketed level column [X] becomes
            // [X],AppraiseLevelBatchResult.AppraiseLevelId.
            if (schemaSession.SqlSelect == string.Empty)
            {
                select = "0 AS " + SelectedColumnName + ",*";
            }
            else
            {
                select =
                    " 0 AS " + SelectedColumnName + @",AppraiseLevelBatchResult.Id, 
				AppraiseLevelBatchResult.PerformerId,AppraiseLevelBatchResult.PeriodID,AppraiseLevelBatchResult.SolutionID,
				AppraiseLevelBatchResult.Name AS PerfromerName,AppraiseLevelBatchResult.CurrentPeriod,
				AppraiseLevelBatchResult.IsAuditing," + schemaSession.SqlSelect;
            }
            // 排序的时候，需要排序字段也当作Select字段
            select = select.Replace("[" + AppraiseLevelColumnName + "]", "[" + AppraiseLevelColumnName + "],AppraiseLevelBatchResult.AppraiseLevelId");
            // An empty filter becomes the always-true 1 <> 2, and a configured filter is
            // parenthesised so it stays a single condition. Without a configured order, rows sort
            // by PCode.
            string where = schemaSession.SqlWhere == string.Empty ? "1 <> 2" : "(" + schemaSession.SqlWhere + ")";
            string order = schemaSession.SqlOrder == string.Empty ? " Order By AppraiseLevelBatchResult.PCode " : " Order By " + schemaSession.SqlOrder;
            // 是否高级搜索
            string Conditions = schemaSession.SqlWhereAdvance == string.Empty ? "~~~~~" : schemaSession.SqlWhereAdvance;
            // The advanced filter has six ~-separated slots. With none set, "~~~~~" splits into
            // six empty strings, so conditions[0] through conditions[5] exist whenever the string
            // has at least five tildes.
            string[] conditions = Conditions.Split('~');
            string workplanname = "";
            string groupName = "";
            string grade = "";
            string gradeColor = "";
            string employeename = "";
            // Each nonempty slot is read as key,value, and only the value is kept. Slot 0 gives
            // grade, 1 the work plan name, 2 the group name, 4 the employee name and 5 the grade
            // color; slot 3 only counts toward the filter flag. For example, "~~~~k,abc~" sets
            // employeename to abc. A nonempty slot must contain a comma.
            if (conditions[0] == "" && conditions[1] == "" && conditions[2] == "" && conditions[3] == "" && conditions[4] == "" && conditions[5] == "")
            {

            }
            else
            {
                if (conditions[1] != "")
                {
                    string[] tmpConditions = conditions[1].Split(',');
                    if (tmpConditions[1] != "")
                    {
                        workplanname = tmpConditions[1];
                    }
                }
                if (conditions[2] != "")
                {
                    string[] tmpConditions = conditions[2].Split(',');
                    if (tmpConditions[1] != "")
                    {
                        groupName = tmpConditions[1];
                    }
                }
                if (conditions[0] != "")
                {
                    string[] tmpConditions = conditions[0].Split(',');
                    if (tmpConditions[1] != "")
                    {
                        grade = tmpConditions[1];
                    }
                }
                if (conditions[5] != "")
                {
                    string[] tmpConditions = conditions[5].Split(',');
                    if (tmpConditions[1] != "")
                    {
                        gradeColor = tmpConditions[1];
                    }
                }
                if (conditions[4] != "")
                {
                    string[] tmpConditions = conditions[4].Split(',');
                    if (tmpConditions[1] != "")
                    {
                        employeename = tmpConditions[1];
                    }
                }
            }
            // The boolean tells GetBatchResult whether any of the six slots was set. The current
            // employee's ID is passed alongside the permission ranges.
            DataTable dtBatchResult = AppraiseLevelBatchResult.GetBatchResult(
            select, where, employeename, workplanname, grade, gradeColor, groupName, order,
            permissionRanges, conditions[0] != "" || conditions[1] != "" || conditions[2] != "" || conditions[3] != "" || conditions[4] != "" || conditions[5] != "", 
            WebUtils.CurrentEmployee.ID);
            return dtBatchResult;

        }
        /// <summary>
        /// 批量录入绩效等级时，肯定要保证所有的考核结果实施相同的绩效评价标准。如果不是该excel批量导入功能就无效
        /// </summary>
        /// <param name="dtBatch"></param>
        private bool IsSameEvaluateStandard(DataTable dtBatch, out string outMsg,out string outAdvance)
        {
            // list holds the solution ids already checked, so each solution is loaded and compared
            // only at its first row.
            ArrayList list = new ArrayList();
            outMsg = "";
            outAdvance = "";
            // 先判断是否存在两个方案不同
            for (int i = 0; i < dtBatch.Rows.Count; i++)
            {
                if (!list.Contains(dtBatch.Rows[i]["SolutionID"]))
                {
                    Solution solution = Solution.GetSolution((Guid)dtBatch.Rows[i]["SolutionID"]);
                    AppraiseLevelInputModeEnum currentInputMode = solution.AppraiseLevelInputMode;
                    // Row 0 only records its mode. A later new solution with a different mode ends
                    // the check, returning the message and putting that solution's name in
                    // outAdvance. For rows with solutions A, A, B, A is loaded at row 0, row 1 is
                    // skipped, and B is compared at row 2.
                    if (i != 0 && InputMode != currentInputMode)
                    {
                        // 在查询结果里，不能同时有直接录入绩效等级结果和下拉选择评定绩效等级结果的不同方案存在，请重新设置过滤条件！
                        outMsg = HRResource.GetResource("在查询结果里，不能同时有直接录入绩效等级结果和下拉选择评定绩效等级结果的不同方案存在，请重新设置过滤条件！", "009036041462");
                        outAdvance = solution.Name;
                        return false;
                    }
                    InputMode = currentInputMode;
                    // 判断下拉选择情况下的绩效评估标准有没有不同
                    if (AppraiseLevelInputModeEnum.Script == currentInputMode)
                    {
                        Guid currLevelGroupId = solution.AppraiseLevelGroupId;
                        if (i != 0 && _appraiseLevelGroupId != currLevelGroupId)
                        {
                            // 在查询结果里，不能存在不同的绩效等级下拉评价标准，请重新设置过滤条件！
                            outMsg = HRResource.GetResource("在查询结果里，不能存在不同的绩效等级下拉评价标准，请重新设置过滤条件！", "009036041463");
                            outAdvance = solution.Name;
                            return false;
                        }
                        _appraiseLevelGroupId = currLevelGroupId;
                    }
                    list.Add(dtBatch.Rows[i]["SolutionID"]);
                }
            }
            // An empty table passes and leaves InputMode at its Direct default.
            return true;
        }
        private void SetSession(DataTable dtBatchResult)
        {
            string employeeIdLists = "";
            string periodIdLists = "";
            // Both lists gain one entry per row, so the nth performer id and the nth period id
            // come from the same row, as in "e1,e2" with "p1,p2". Repeated ids are kept.
            for (int i = 0; i < dtBatchResult.Rows.Count; i++)
            {
                if (employeeIdLists != "")

                    employeeIdLists += ",";
                employeeIdLists += dtBatchResult.Rows[i]["PerformerId"].ToString();
                if (periodIdLists != "")
                    periodIdLists += ",";
                periodIdLists += dtBatchResult.Rows[i]["PeriodID"].ToString();
            }
            // Both keys are reset to empty first, so an empty table clears lists left by an
            // earlier call.
            Session["ResultEmployeeLists"] = "";
            Session["ResultPeriodLists"] = "";
            if (employeeIdLists != "")
            {
                this.Session["ResultEmployeeLists"] = employeeIdLists;
            }
            if (periodIdLists != "")
            {
                this.Session["ResultPeriodLists"] = periodIdLists;
            }
        }

        // 保存
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // Saving repeats the same Init_Spread call the first load makes.
            Init_Spread();
           
        }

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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }

}
