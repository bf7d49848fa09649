/*
 * Renders a read-only history view of one employee's objective appraisal for one period, built
 * from the appraisal scheme's configuration. Page_Load reads the performer and period IDs from the
 * query string. It then runs three steps in order: InitPageFormConfig builds the configured blocks
 * (employee info, duties, guide, objective grid, summaries, level, remarks, confirmation);
 * GetSpreadDataSource adds per-activity score columns to the objective table and fills them;
 * Init_Spread turns the collected column specs into the KDSpread grid. These steps share state
 * through fields: the parallel column-spec builders, the activity tables, IsCompetencyDirectly and
 * LevelScoreType. Because of that shared state, the call order matters. Each block's container
 * goes either into a cell of tbInfo's middle row or into EditInfo with a matching tab in
 * KDTabStrip1.
 */
#region Using Reference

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
using System.Web.UI.HtmlControls;
using System.Xml;

using Kingdee.ERP.Web.UI.WebControls;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
#endregion



namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// 目标管理历史考核自定义表单
    /// </summary>
    public partial class ObjectiveAppraisalHistoryCustomForm : KDBasePage
    {
        #region Web Controls
        /// <summary>
        /// The objective grid. InitPageFormConfig places it into the appraisal-content container
        /// before Init_Spread sets its columns and data source in the same request.
        /// </summary>
        protected KDSpread KDSpread1 = new KDSpread();//所在的表格       
        #endregion

        #region 变量

        /// <summary>
        /// The four builders below describe grid columns in parallel. Every column appends exactly
        /// one "|"-prefixed entry to each builder, so their entry counts stay equal and position n
        /// in one builder describes the same column as position n in the others.
        /// </summary>
        StringBuilder _sbSpreadColHeadKey = new StringBuilder();//列对应的字段名
        StringBuilder _sbSpreadColHeadName = new StringBuilder();//列头名
        StringBuilder _sbSpreadColHeadWidth = new StringBuilder();//列宽
        /// <summary>
        /// Each entry is the bare field name or the field name plus a type suffix: "=Percent",
        /// "=Number" or "=Date".
        /// </summary>
        StringBuilder _sbSpreadColHeadType = new StringBuilder();//列类型格式
        /// <summary>
        /// Entries here and in the hidden-column builder start with ";" instead of "|". The
        /// SpreadFormula and SpreadHiddenCol getters strip that leading separator. Formula entries
        /// have the shape "activityN|weight".
        /// </summary>
        StringBuilder _sbSpreadFormula = new StringBuilder();//动态列
        StringBuilder _sbSpreadHiddenCol = new StringBuilder();//隐藏列
        /// <summary>
        /// 比重字段名
        /// </summary>
        protected string WeightRow = "ObjectiveWeight";
        /// <summary>
        /// InitPageFormConfig sets this to "1" for periods of type
        /// AbilityAppraisalJustScoreToMailBox. In that mode the grid shows competency level names,
        /// the weight and result columns are hidden, and the level block is skipped.
        /// </summary>
        protected string IsCompetencyDirectly = "0";//能力直接判定等级        
        private string _imgPath = @"../images/";
        private string _behaviorPath = @"../workflow/behaviors/";

        /// <summary>
        /// 特殊列名配置串
        /// </summary>
        DataTable _configTable;//配置数据表      
        /// <summary>
        /// 目标数据源
        /// </summary>
        DataTable _objective;
        /// <summary>
        /// 活动的设置
        /// </summary>
        DataTable _objectiveActivitySetting;
        /// <summary>
        /// 活动表
        /// </summary>
        DataTable _activityTable;

        /// <summary>
        /// Holds "ObjectiveSumScore~caption" when the scheme displays the objective total score.
        /// InitSpread fills it, and Init_Spread appends it as the very last grid column unless
        /// IsCompetencyDirectly is "1".
        /// </summary>
        private string _specialCloumn = "";
        //自定义考核表配置相关
        /// <summary>
        /// 表单控制相关值
        /// </summary>
        protected string IsSelf = "0";  //上级:1 自己：2
        /// <summary>
        /// 表单样式配置
        /// </summary>
        protected string FormStyle = "0"; //默认积分求值：0 排序求值：1

        #endregion
        protected KDContainer KDContainerEmpInfo;
        protected KDContainer KDContainerBaseResponsibility;
        protected KDContainer KDContainerAppraiseGuid;
        protected KDContainer KDContainerAppraiseForm;
        protected KDContainer KDContainerAppraiseSummary;
        protected KDContainer KDContainerAppraiseLevel;
        protected KDContainer KDContainerAppraiseRemark;

        #region 属性

        #region 类型、分数显示等配置
        /// <summary>
        /// 等级分数显示方式：0 等级配置中设置的分数； 1：等级设置本身，单位是分
        /// </summary>
        protected string LevelScoreType="";

        /// <summary>
        /// 基本字段列数,主要用于配置展成呈的特殊列
        /// </summary>
        protected int BaseColCount = 0;
        
        //考核自定义表单事件
        protected ExamTypeEnum ExamType = ExamTypeEnum.Normal;
        /// <summary>
        /// Page_Load sets this to the period's score range, max minus min. For example, max 100 and
        /// min 20 give 80.
        /// </summary>
        protected decimal ObjectiveMaxScore;//目标分值
        protected decimal SolutionMaxScore;//解决方案分值
        //考核自定义表单标题
        protected string AppraisalFormTitle="";
        #endregion

        #region 两个参数
        /// <summary>
        /// Page_Load assigns both IDs from the query string, and only inside its first-request
        /// branch.
        /// </summary>
        private Guid _performerID;//考评对象ID
        private Guid _periodID;
        #endregion

        #region 从方案中取得
        /// <summary>
        /// Copied from the period's ConfigureItemSchemeID. All scheme configuration lookups on the
        /// page (blocks, grid fields, summary templates) are keyed by it.
        /// </summary>
        private Guid _schemaID;
        #endregion

        #endregion

        /// <summary>
        /// Receives client script text. When no history period exists, it calls showErrorMsg with
        /// the employee's name.
        /// </summary>
        protected Literal ltscript;
        /// <summary>
        /// Expected to have at least three rows. Row 1 collects the info containers, and the first
        /// cells of rows 0 and 2 are stretched across them at the end of InitPageFormConfig.
        /// </summary>
        protected Table tbInfo; 
        protected Panel EditInfo; 
        protected KDTabStrip KDTabStrip1;
        protected HtmlInputHidden hdPeriodSummaryData;

    

        #region -事件

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(ObjectiveAppraisalHistoryCustomForm));
            // Everything is built only on the first request. The shown code never rebuilds the
            // blocks or the grid on a postback.
            if (!IsPostBack)
            {
                // new Guid throws when a parameter is missing or is not a GUID, so both
                // performerId and periodId are required.
                _performerID = new Guid(Request["performerId"]);//当前考核对象ID               
                _periodID = new Guid(Request["periodId"]);
                //取得考核周期
                HistoryPeriod period = HistoryPeriod.GetHistoryPeriod(_periodID);
                // Without a history period no configuration can be read. The employee's name goes
                // into a client error message and the grid is bound with only its fixed columns.
                if (period == null)
                {

                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(this._performerID);

                    // JavaScriptStringEncode escapes the name so it can sit inside the
                    // single-quoted JavaScript string literal.
                    ltscript.Text = "showErrorMsg('" + HttpUtility.JavaScriptStringEncode(emp.Name) + "');";
                    this.BindNullDatasource();
                    return;
                }

                //考核周期ok，取目标列表
                _objective = HistoryObjective.GetHistoryObjectsList(_performerID, _periodID);

                //目标是没有数据的
                if (_objective.Rows.Count == 0)
                {
                    // Server.Transfer ends this page's processing and passes the request, with its
                    // form and query values preserved, to the no-data page.
                    Server.Transfer("../Appraisal/AppraiseProcessForm_ProcessNullErr.aspx", true);
                    return;
                }

                // Lists the appraisal stages (activities) for this performer and period.
                // Throughout the page, a single row with an empty ActivityName is treated as "no
                // activities".
                _activityTable = HistoryObjectiveActivity.GetActivitiesInfo(this._performerID, this._periodID);
                _schemaID = period.ConfigureItemSchemeID;
                ObjectiveMaxScore = period.ObjectiveMaxScore - period.ObjectiveMinScore;
                SolutionMaxScore = period.Solution_score_max;
                AppraisalFormTitle = Period.GetPeriod(this._periodID).FTitle;
                // A non-empty examtype query value overrides the period's own exam type. ExamType
                // is later passed to Solution.GetSolutionLevelRight.
                if (Request["examtype"] != null && Request["examtype"].Length > 0)//考核界面传值
                {
                    ExamType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["examtype"], 0);
                }
                else
                {
                    ExamType = (ExamTypeEnum)period.ExamType;
                }
                // Order matters. InitPageFormConfig sets IsCompetencyDirectly; GetSpreadDataSource
                // then sets _objectiveActivitySetting and LevelScoreType and adds the activity
                // columns; Init_Spread reads all of these through InitSpread.
                InitPageFormConfig();
                GetSpreadDataSource();
                Init_Spread();                
            }
        }
        #endregion
       /// <summary>
       /// 初始化表格
       /// </summary>
        private void Init_Spread()
        {
            // Sets the grid's display options, lets InitSpread fill the column builders, then
            // joins them behind the four fixed columns IsParent, Flag, rowkey and num and binds
            // _objective.
            KDSpread1.Width = "100%";
            KDSpread1.Height = "400";          
            KDSpread1.ShowSerialColumn = true;//显示行号
            KDSpread1.RowHeight = 20;
            KDSpread1.AllowSort = true;//是否可排序
            KDSpread1.ShowColHeaders = true;//显示列头
            KDSpread1.AllowRowMove = false;//是否允许行移动
            KDSpread1.CtrlID = "KDSpread1";

            this.InitSpread();

            // StringBuilder.Replace changes the builder in place. The decoded angle brackets and
            // the removed line breaks therefore also reach SpreadColHeadName when it is read
            // later.
            _sbSpreadColHeadName.Replace("&lt;", "<").Replace("&gt;", ">").Replace("\n","").Replace("\r","");  //用树形结构做表头时,<,>与html标记冲突，需替换掉
            // The total-score column is added only when one was configured and the form is not in
            // competency-direct mode. It lands last because InitSpread has already appended every
            // other column.
            if (this.IsCompetencyDirectly != "1"&&_specialCloumn.Length>0)
            {
                // For example, "ObjectiveSumScore~Total" splits into field name ObjectiveSumScore
                // and caption Total. The same entry is appended to all four builders to keep them
                // aligned.
                string[] specials=_specialCloumn.Split('~');

                string specialName = specials[0];
                string specialText = specials[1];
                _sbSpreadColHeadName.Append("|" + specialText);
                _sbSpreadColHeadKey.Append("|" + specialName);
                _sbSpreadColHeadType.Append("|" + specialName);
                _sbSpreadColHeadWidth.Append("|7");

                // The field is added to _objective so the declared field has a matching column in
                // the bound table. DataColumnCollection.Add throws DuplicateNameException if a
                // column of that name already exists.
                _objective.Columns.Add(specialName);
            }

            // All four strings must carry the same number of "|" entries. The first header is a
            // localized caption; the next three repeat the fixed field names.
            KDSpread1.HeaderText = HRResource.GetResource("分解","009036041002") + "|Flag|rowkey|num" + _sbSpreadColHeadName.ToString();
            KDSpread1.FieldText = "IsParent|Flag|rowkey|num" + _sbSpreadColHeadKey.ToString();  //列名对应的字段
            KDSpread1.CellTypes = "IsParent|Flag|rowkey|num" + _sbSpreadColHeadType.ToString(); //列类型       
            KDSpread1.ColsWidth = "3.7|2|2|2" + _sbSpreadColHeadWidth.ToString();  //每列以及序号列的宽度，单位为字符长度
            
          
            KDSpread1.DataSource = _objective;
        }


        /// <summary>
        /// Empty-grid fallback used when the period is missing. It is reached before InitSpread
        /// runs, so the builders are still empty and only the four fixed columns are declared over
        /// an empty DataTable.
        /// </summary>
        private void BindNullDatasource()
        {
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;//显示行号
            KDSpread1.AllowSort = true;//是否可排序
            KDSpread1.ShowColHeaders = true;//显示列头
            KDSpread1.AllowRowMove = false;//是否允许行移动
            KDSpread1.CtrlID = "KDSpread1";

            KDSpread1.HeaderText = HRResource.GetResource("分解","009036041002") + "|Flag|rowkey|num" +  _sbSpreadColHeadName.ToString();
            KDSpread1.FieldText = "IsParent|Flag|rowkey|num" + _sbSpreadColHeadKey.ToString();  //列名对应的字段
            KDSpread1.CellTypes = "IsParent|Flag|rowkey|num" + _sbSpreadColHeadType.ToString(); //列类型       
            KDSpread1.ColsWidth = "4|2|2|2" + _sbSpreadColHeadWidth.ToString();  //每列以及序号列的宽度，单位为字符长度

            KDSpread1.DataSource = new DataTable();
        }

        /// <summary>
        /// Fills the column builders from two sources. First come the scheme's KHNR content fields
        /// flagged for display. Then, for each activity, it adds summary, point, result and hidden
        /// value columns. It reads _objectiveActivitySetting and LevelScoreType, which
        /// GetSpreadDataSource must have set first.
        /// </summary>
        private void InitSpread()
        {
            //评论行对应的配置表
            DataTable fromSchemeConfigTable = this.GetConfigByItemType(this._schemaID, ConfigItemType.KHNR);
            // The period's ObjectiveWeightType decides whether weights are percentages
            // (ObjectiveWeight) or scores (ObjectiveMaxScore). WeightRow follows it so
            // SpreadFormula names the matching column.
            HistoryPeriod period = HistoryPeriod.GetHistoryPeriod(this._periodID);
            if (period.ObjectiveWeightType == ObjectiveWeightEnum.Score)
            {
                this.WeightRow = "ObjectiveMaxScore";
            }

            foreach (DataRow configRow in fromSchemeConfigTable.Rows)
            {
                // Of the two weight fields, only the one matching the weight type is kept. The
                // other is skipped even when it is configured for display.
                if (period.ObjectiveWeightType == ObjectiveWeightEnum.Weight
                    && configRow["FRefFieldName"].ToString() == "ObjectiveMaxScore")
                {
                    continue;
                }
                if (period.ObjectiveWeightType == ObjectiveWeightEnum.Score
                    && configRow["FRefFieldName"].ToString() == "ObjectiveWeight")
                {
                    continue;
                }
                if (configRow["FIsDisplay"].ToString() == "1")//要显示
                {
                    string refFieldName = configRow["FRefFieldName"].ToString();
                    //目标总分是一个特殊列名，其显示格式需要特殊指定，因此特殊来处理
                    if(refFieldName=="ObjectiveSumScore")
                    {
                        this._specialCloumn=refFieldName+"~"+ configRow["FDefinedName"].ToString();

                        continue;
                    }
                    // Each displayed field appends one entry to all four builders and increments
                    // BaseColCount.
                    this._sbSpreadColHeadName.Append("|" + configRow["FDefinedName"].ToString());
                    this._sbSpreadColHeadKey.Append("|" + refFieldName);

                    // Example suffixes: ObjectiveWeight becomes "ObjectiveWeight=Percent",
                    // ObjectiveMaxScore gets "=Number", and both date fields get "=Date". Any
                    // other field keeps only its name.
                    if (refFieldName == "ObjectiveWeight")
                    {
                        this._sbSpreadColHeadType.Append("|" + refFieldName + "=Percent");
                    }
                    else if (refFieldName == "ObjectiveMaxScore")
                    {
                        this._sbSpreadColHeadType.Append("|" + refFieldName + "=Number");
                    }
                    else if (refFieldName == "ObjectiveFinishDate" || refFieldName == "ObjectiveStartDate")
                    {
                        this._sbSpreadColHeadType.Append("|" + refFieldName + "=Date");
                    }
                    else
                    {
                        this._sbSpreadColHeadType.Append("|" + refFieldName);
                    }
                    // Width in characters: 20 for the comment, 17 for the content, 10 for every
                    // other field.
                    if (refFieldName == "ObjectiveComment")
                    {
                        this._sbSpreadColHeadWidth.Append("|20");
                    }
                    else if (refFieldName == "ObjectiveContent")
                    {
                        this._sbSpreadColHeadWidth.Append("|17");
                    }
                    else
                    {
                        this._sbSpreadColHeadWidth.Append("|10");
                    }
                    // In competency-direct mode the weight column is still declared but is also
                    // listed as hidden, so the four builders stay aligned.
                    if (this.IsCompetencyDirectly == "1" && refFieldName == "ObjectiveWeight")
                    {
                        this._sbSpreadHiddenCol.Append(";" + refFieldName);
                    }
                    BaseColCount++;
                }
            }



            //取得所有的活动集
            DataView activityDataView = this._objectiveActivitySetting.DefaultView;
            // Sorting by LocationIndex, then FSequence, makes each activity's summary, point and
            // result columns appear in their configured order.
            activityDataView.Sort = "LocationIndex,FSequence";
            DataTable tempActivityTable = this._activityTable;
            // With no real activities, a single stage named activity0 gets point, result and
            // hidden value columns. Its formula weight is fixed at 1, and the method returns
            // without running the per-activity loop.
            if (tempActivityTable.Rows.Count == 1 //{当没有活动时，应显示成绩等列}
                && tempActivityTable.Rows[0]["ActivityName"].ToString() == "")
            {
                _sbSpreadColHeadName.Append("|" + HRResource.GetResource("开始节点评分","009036042455"));
                _sbSpreadColHeadKey.Append("|activity0_point");
                _sbSpreadColHeadType.Append("|activity0_point=Number");
                _sbSpreadColHeadWidth.Append("|10");
                _sbSpreadColHeadName.Append("|"+HRResource.GetResource("开始节点得分","009036042456"));
                _sbSpreadColHeadKey.Append("|activity0_result");
                _sbSpreadColHeadType.Append("|activity0_result=Number");
                _sbSpreadColHeadWidth.Append("|10");
                
                //计分行
                _sbSpreadColHeadName.Append("|value" );
                _sbSpreadColHeadKey.Append("|activity0_value");
                _sbSpreadColHeadType.Append("|activity0_value=Number");
                _sbSpreadColHeadWidth.Append("|10");
                // Appends ";activity0|1", which SpreadFormula later expands together with
                // WeightRow.
                _sbSpreadFormula.Append(";activity0" + "|" + 1);//添加活动对应目标动态列公式，隐藏列
                _sbSpreadHiddenCol.Append(";activity0_value");
                return;
           }

            // Columns are named by the activity's position i, not by its ID. GetSpreadDataSource
            // fills them by the same position, so both rely on _activityTable's row order.
            for (int i = 0; i < tempActivityTable.Rows.Count; i++)// 行:每个活动对应几行
            {
                //汇总
                foreach (DataRowView element in activityDataView)
                {
                    // Each setting row is matched to the current activity by ID and routed by
                    // FKey. Summary and point columns are declared only when FIsShow is "1". A
                    // result column is always declared and is only marked hidden when it should
                    // not show.
                    if (element["FObjectiveActivitieId"].ToString() == tempActivityTable.Rows[i]["ID"].ToString()
                            && element["FKey"].ToString() == "summary"
                            && element["FIsShow"].ToString() == "1")//是否显示，通过是否显示来取显示文字
                    {
                        _sbSpreadColHeadName.Append("|" + element["FCustomName"].ToString());
                        _sbSpreadColHeadKey.Append("|activity" + i + "_summary");
                        _sbSpreadColHeadType.Append("|activity" + i + "_summary");
                        _sbSpreadColHeadWidth.Append("|10");
                    }
                    else if (element["FObjectiveActivitieId"].ToString() == tempActivityTable.Rows[i]["ID"].ToString()
                        && element["FKey"].ToString() == "point"
                        && element["FIsShow"].ToString() == "1")
                    {
                        _sbSpreadColHeadName.Append("|" + element["FCustomName"].ToString());
                        _sbSpreadColHeadKey.Append("|activity" + i + "_point");
                        // When levels are chosen (LevelScoreType "1") or level names are shown
                        // directly, the point cell holds text, so no Number type is attached.
                        if (this.LevelScoreType == "1" || this.IsCompetencyDirectly == "1")
                        {
                            _sbSpreadColHeadType.Append("|activity" + i + "_point");
                        }
                        else
                        {
                            _sbSpreadColHeadType.Append("|activity" + i + "_point=Number");
                        }
                        _sbSpreadColHeadWidth.Append("|7");
                    }
                    else if (element["FObjectiveActivitieId"].ToString() == tempActivityTable.Rows[i]["ID"].ToString()
                        && element["FKey"].ToString() == "result")
                    {
                        _sbSpreadColHeadName.Append("|" + element["FCustomName"].ToString());
                        _sbSpreadColHeadKey.Append("|activity" + i + "_result");
                        _sbSpreadColHeadType.Append("|activity" + i + "_result=Number");
                        _sbSpreadColHeadWidth.Append("|7");
                        if (element["FIsShow"].ToString()=="0" || this.IsCompetencyDirectly == "1")
                        {
                            _sbSpreadHiddenCol.Append(";activity" + i + "_result");
                        }
                    }
                }
                //计分行
                _sbSpreadColHeadName.Append("|value");
                _sbSpreadColHeadKey.Append("|activity" + i + "_value");
                _sbSpreadColHeadType.Append("|activity" + i + "_value=Number");
                _sbSpreadColHeadWidth.Append("|10");
                _sbSpreadFormula.Append(";activity" + i + "|" + tempActivityTable.Rows[i]["ActivityWeight"]);//添加活动对应目标动态列公式，隐藏列
                _sbSpreadHiddenCol.Append(";activity" + i + "_value");

            }

        }
        /// <summary>
        /// 取得当前考核表的节点配置设置--已经获取考核数据
        /// </summary>
        private DataTable GetActivitySet()
        {
            // Builds a complete setting table with three rows per activity. The rows are summary
            // (sequence 1, hidden), point (sequence 2, shown) and result (sequence 3, hidden),
            // each named after the activity plus a localized suffix. Any stored setting with the
            // same activity ID and FKey then overrides the row's visibility, sequence and name.
            DataTable result;
            DataTable tempTable = HistoryObjectiveActivity.GetHistoryActivitySet(this._performerID, this._periodID);
            // Clone copies only the schema of the stored settings, so the default rows start from
            // an empty table with the same columns.
            result = tempTable.Clone();
            foreach (DataRow rw in this._activityTable.Rows)
            {
                DataRow newRw = result.NewRow();
                newRw["FObjectiveActivitieId"] = rw["ID"];
                newRw["FSequence"] = 1;
                newRw["FKey"] = "summary";
                newRw["FIsShow"] = 0;
                newRw["FCustomName"] = rw["ActivityName"] + HRResource.GetResource("期末评语", "009036042441");
                newRw["LocationIndex"] = rw["LocationIndex"];
                result.Rows.Add(newRw);
                //评分
                DataRow newRw1 = result.NewRow();
                newRw1["FObjectiveActivitieId"] = rw["ID"];
                newRw1["FSequence"] = 2;
                newRw1["FKey"] = "point";
                newRw1["FIsShow"] = 1;
                newRw1["FCustomName"] = rw["ActivityName"] + HRResource.GetResource("评分", "009036040990");
                newRw1["LocationIndex"] = rw["LocationIndex"];
                result.Rows.Add(newRw1);
                //目标得分
                DataRow newRw2 = result.NewRow();
                newRw2["FObjectiveActivitieId"] = rw["ID"];
                newRw2["FSequence"] = 3;
                newRw2["FKey"] = "result";
                newRw2["FIsShow"] = 0;
                newRw2["FCustomName"] = rw["ActivityName"] + HRResource.GetResource("目标得分", "009036042442");
                newRw2["LocationIndex"] = rw["LocationIndex"];
                result.Rows.Add(newRw2);

            }
            // For each default row, the first stored row with the same activity ID and FKey wins
            // and the search stops. Rows without a stored match keep their generated values.
            // LocationIndex always comes from the activity itself.
            foreach (DataRow newRw in result.Rows)
            {
                foreach (DataRow rw in tempTable.Rows)
                {
                    if (rw["FObjectiveActivitieId"].ToString() == newRw["FObjectiveActivitieId"].ToString()
                        && rw["FKey"].ToString() == newRw["FKey"].ToString())
                    {
                        newRw["FIsShow"] = rw["FIsShow"];
                        newRw["FSequence"] = rw["FSequence"];
                        newRw["FCustomName"] = rw["FCustomName"];
                        break;
                    }
                }

            }
            return result;

        }

        /// <summary>
        /// 取数据源
        /// </summary>
        private void GetSpreadDataSource()
        {
            // Must run before Init_Spread, because InitSpread sorts _objectiveActivitySetting and
            // reads LevelScoreType, both set here. Afterwards, four string columns per activity
            // are added to _objective and filled from each objective's detail rows.
            this._objectiveActivitySetting = GetActivitySet();
            DataView spreadColHeadConfigDataView = this._objectiveActivitySetting.DefaultView;

            // The detail rows carry, for each objective and stage, the Score, the summary text and
            // the level IDs. They are matched to objectives through the rowkey column.
            DataTable tempTable = HistoryObjectiveActivity.GetObjectiveDetail(this._performerID, this._periodID);
            HistoryPeriod period = HistoryPeriod.GetHistoryPeriod(this._periodID);

            // Stores the enum's integer value as text; "1" means levels are chosen.
            LevelScoreType=((int)period.LevelScoreType).ToString();

            if (this._activityTable.Rows.Count == 1 //{当没有活动时，应显示成绩等列}
                && this._activityTable.Rows[0]["ActivityName"].ToString() == "")
            {
                //评分行

                this._objective.Columns.Add("activity0_point", System.Type.GetType("System.String"));
                this._objective.Columns.Add("activity0_result", System.Type.GetType("System.String"));

                this._objective.Columns.Add("activity0_value", System.Type.GetType("System.String"));
                foreach (DataRow detailRow in this._objective.Rows)
                {
                    // Detail rows for this objective, sorted by LocationIndex ascending. The loop
                    // overwrites the same three cells, so the last row (highest LocationIndex)
                    // supplies the values. With no match the cells stay DBNull.
                    DataRow[] tempRows = tempTable.Select(string.Format("ObjectiveID = '{0}'", detailRow["rowkey"]), "LocationIndex ASC");
                    for (int i = 0; i < tempRows.Length; i++)
                    {
                        detailRow["activity0_point"] = tempRows[i]["Score"];
                        detailRow["activity0_result"] = tempRows[i]["Score"];
                        detailRow["activity0_value"] = tempRows[i]["Score"];
                    }
                }
                return;
            }

            // One set of four columns per activity index. For example, two activities add
            // activity0_summary through activity1_value, eight columns in all.
            for (int i = 0; i < this._activityTable.Rows.Count; i++)
            {
                //评分行
                this._objective.Columns.Add("activity" + i + "_summary", System.Type.GetType("System.String"));  //节点3-09文字

                this._objective.Columns.Add("activity" + i + "_point", System.Type.GetType("System.String"));  //分
                this._objective.Columns.Add("activity" + i + "_result", System.Type.GetType("System.String"));  //分

                this._objective.Columns.Add("activity" + i + "_value", System.Type.GetType("System.String")); //分
            }

            

            //对应的目标行
            foreach (DataRow detailRow in this._objective.Rows)
            {
                //自已对应的评分详细信息
                DataRow[] tempRows = tempTable.Select(string.Format("ObjectiveID = '{0}'", detailRow["rowkey"]), "LocationIndex ASC");

                // The i-th detail row by LocationIndex fills the i-th activity's columns. If an
                // objective had more detail rows than there are activities, the indexer would name
                // a column that was never added, and DataRow throws ArgumentException.
                for (int i = 0; i < tempRows.Length; i++)
                {
                    detailRow["activity" + i + "_summary"] = tempRows[i]["FSummarize"];//活动的文字评语
                    // In competency-direct mode, the point cell shows the name of the stored
                    // competency level and result and value stay empty. Without a level, all three
                    // are empty strings.
                    if (this.IsCompetencyDirectly == "1")
                    {
                        //直接取已定义好的的等级名，所以存储的分数与这里无关
                        if (tempRows[i]["FCompetencyLevelId"] == DBNull.Value)
                        {
                            detailRow["activity" + i + "_point"] = "";
                            detailRow["activity" + i + "_result"] = "";
                            detailRow["activity" + i + "_value"] = "";
                        }
                        else
                        {

                            Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyLevel level = new Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyLevel((Guid)tempRows[i]["FCompetencyLevelId"]);
                            detailRow["activity" + i + "_point"] = level.Name;
                            detailRow["activity" + i + "_result"] = "";
                            detailRow["activity" + i + "_value"] = "";
                        }
                    }
                    else
                    {
                        if (this.LevelScoreType == "1")//该自定义考核表配置中要求选择等级
                        {//目前主要返回的是分串，等级配置中设的分没有用
                            // Rows without a LevelScoreID, and every non-parent row, show
                            // LevelScoreName. Only parent rows (IsParent "1") that have a level
                            // show the numeric Score to two decimals, for example "85.5" becomes
                            // "85.50". decimal.Parse throws if Score is not numeric text.
                            if (tempRows[i]["LevelScoreID"] == null || tempRows[i]["LevelScoreID"].ToString().Length == 0||detailRow["IsParent"].ToString()!="1")//是分
                            {
                                detailRow["activity" + i + "_point"] = tempRows[i]["LevelScoreName"];
                            }
                            else//等级
                            {
                                detailRow["activity" + i + "_point"] = decimal.Parse(tempRows[i]["Score"].ToString()).ToString("0.00");
                            }
                        }
                        else
                        {
                            // Here point shows the raw Score. In both non-competency cases, result
                            // and value repeat the Score.
                            detailRow["activity" + i + "_point"] = tempRows[i]["Score"];
                        }
                        detailRow["activity" + i + "_result"] = tempRows[i]["Score"];
                        detailRow["activity" + i + "_value"] = tempRows[i]["Score"];
                    }

                }

            }
        }

        #region 表格自定义函数

        /// <summary>
        /// 目标明细表格头列对应的数据库字段
        /// </summary>
        protected string SpreadColHeadKey
        {
            get
            {
                // Gives the same key list Init_Spread assigns to FieldText.
                return "IsParent|Flag|rowkey|num" + _sbSpreadColHeadKey.ToString();  //列名对应的字段
            }
        }

        /// <summary>
        /// 目标明细表格头列名称
        /// </summary>
        protected string SpreadColHeadName
        {
            get
            {
                // The Replace runs on the builder itself each time the getter is read.
                _sbSpreadColHeadName.Replace("&lt;", "<").Replace("&gt;", ">");  //用树形结构做表头时,<,>与html标记冲突，需替换掉
                return "IsParent|Flag|rowkey|num" + _sbSpreadColHeadName.ToString();  //列名对应的字段
            }
        }

        /// <summary>
        /// 目标明细表格头类型
        /// </summary>
        protected string ColHeadType
        {
            get
            {
                return "IsParent|Flag|rowkey|num" + _sbSpreadColHeadType.ToString();  //列名对应的字段
            }
        }

        /// <summary>
        /// 目标明细表格宽度
        /// </summary>
        protected string SpreadColHeadWidth
        {
            get
            {
                return "3|2|2|2" + _sbSpreadColHeadWidth.ToString();  //每列以及序号列的宽度，单位为字符长度
            }
        }

        /// <summary>
        /// 目标明细表格动态列公式
        /// </summary>
        protected string SpreadFormula
        {
            get
            {
                // Expands each ";activityN|weight" entry into
                // "WeightRow|activityN_value|activityN_result|weight", joined by ";". For example,
                // ";activity0|0.6;activity1|0.4" with WeightRow ObjectiveWeight gives
                // "ObjectiveWeight|activity0_value|activity0_result|0.6;ObjectiveWeight|activity1_value|activity1_result|0.4".
                // An empty builder yields "".
                if (_sbSpreadFormula.ToString().StartsWith(";"))
                {
                    // Remove works on _sbSpreadFormula itself, so the leading ";" is taken out of
                    // the stored builder, not only out of the returned text.
                    string tempStr = _sbSpreadFormula.Remove(0, 1).ToString();
                    //动态每一列对应的处理公式 ;=活动ID|权重
                    string[] arraryFormula = tempStr.Split(';');
                    string tempResult = "";
                    string ByUpperClassCompute = "_value";
                    for (int i = 0; i < arraryFormula.Length; i++)
                    {
                        if (tempResult != "")
                        {
                            tempResult += ";";
                        }
                        string[] arrFormula = arraryFormula[i].Split('|');
                        tempResult += this.WeightRow + "|" + arrFormula[0]
                            + ByUpperClassCompute + "|" + arrFormula[0] + "_result|" + arrFormula[1];
                    }
                    return tempResult;
                }
                return "";
            }
        }

        /// <summary>
        /// 目标明细表格隐藏列
        /// </summary>
        protected string SpreadHiddenCol
        {
            get
            {
                // Returns the hidden field names joined by ";" without the leading separator, for
                // example "ObjectiveWeight;activity0_value". Remove again alters the builder in
                // place.
                if (_sbSpreadHiddenCol.ToString().StartsWith(";"))
                {
                    return _sbSpreadHiddenCol.Remove(0, 1).ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        #endregion


        /// <summary>
        /// 初始化考核单配置信息
        /// </summary>
        private void InitPageFormConfig()
        {
            // Builds every configured block in the order of the scheme's displayed KHZDYKHB rows.
            // Employee info, duties and guide go into tbInfo. The other blocks go into EditInfo,
            // each with its own tab.
            Guid FSchemaID = this._schemaID; //对应考核配置方案明细表的ID值
            Guid empID = this._performerID;
            HistoryPeriod CurrPeriod = HistoryPeriod.GetHistoryPeriod(_periodID);
            // Holds the scheme's configuration rows. The views below pick item types out of it
            // with fcode filters.
            this._configTable = GetConfigBySchemeID(FSchemaID);

            DataView formStyleView = new DataView(this._configTable);
            formStyleView.RowFilter = string.Format("fcode = {0} and FRefFieldName = '{1}'", ((int)ConfigItemType.XSFS).ToString(), "ShowStyle");
            // The scheme must contain an XSFS row for ShowStyle, because indexing [0] on an empty
            // view throws. FormStyle "1" adds the height-adjust button to the grid block.
            FormStyle = formStyleView[0]["FDefinedName"].ToString();

            DataView userConfigView = new DataView(this._configTable);
            userConfigView.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", ((int)ConfigItemType.KHZDYKHB).ToString());
            //评估单据只显示能力评估，隐藏等级显示结果 start
            if (CurrPeriod.KPICategoryAndSendType == TypeAndSendEnum.AbilityAppraisalJustScoreToMailBox)
            {
                IsCompetencyDirectly = "1";
            }

            foreach (DataRowView rvu in userConfigView)
            {
                // Each block gets a fresh view over the whole configuration and sets its own
                // RowFilter on it.
                DataView contentConfig = new DataView(this._configTable);
                int isDisplay = (int)rvu["FIsDisplay"];
                switch (rvu["FRefFieldName"].ToString())
                {
                    case "EmpInfoBlock":// 姓名：     
                        // Switch sections share one scope, so cn declared here is reused by the
                        // later cases.
                        KDContainer cn = ContainerFactory();
                        contentConfig.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", ((int)ConfigItemType.GRXX).ToString());
                        cn.ID = "KDContainerEmpInfo";
                        cn.ColTitle = rvu["FDefinedName"].ToString();
                        cn.ExpTitle = rvu["FDefinedName"].ToString();
                        cn.Controls.Add(this.GetEmpInfoBlock(contentConfig, empID));
                        PutInfoContainer(cn);

                        break;

                    case "BaseResponsibilityBlock":// 基本职责
                        cn = ContainerFactory();
                        cn.ColTitle = rvu["FDefinedName"].ToString();
                        cn.ExpTitle = rvu["FDefinedName"].ToString();
                        cn.ID = "KDContainerBaseResponsibility";
                        // Duties are looked up by the period's GatherPeriodId, not by the history
                        // period ID.
                        cn.Controls.Add(this.GetBaseResponsibilityBlock(CurrPeriod.GatherPeriodId, empID));
                        this.PutInfoContainer(cn);
                        break;

                    case "AppraiseGuideBlock":// 考评说明
                        cn = ContainerFactory();
                        contentConfig.RowFilter = string.Format("fcode = {0} and FRefFieldName = '{1}'", ((int)ConfigItemType.KPSM).ToString(), "FAppraiseGuide");
                        // The KPSM row for FAppraiseGuide must exist. Guide text and attachments
                        // are added only when that row is displayed, but the details button below
                        // is added either way.
                        string isShowAppraiseGuidAttachment = contentConfig[0]["FIsDisplay"].ToString();
                        contentConfig.RowFilter = string.Format("fcode = {0}", ((int)ConfigItemType.KPSM).ToString());
                        if (isShowAppraiseGuidAttachment == "1")
                        {
                            cn.Controls.Add(this.GetAppraiseGuideBlock(CurrPeriod.Id));
                        }
                        cn.ColTitle = rvu["FDefinedName"].ToString();
                        cn.ExpTitle = rvu["FDefinedName"].ToString();
                        cn.ID = "KDContainerAppraiseGuid";

                        KDIcon kcon = new KDIcon();
                        kcon.ImagePath = this._imgPath;
                        kcon.ImageName = "tbtn_text.gif";
                        kcon.ShowText = true;
                        kcon.Text = HRResource.GetResource("详细信息", "009036041092");//"详细信息";
                        kcon.ToolTip = HRResource.GetResource("详细信息", "009036041092");//"详细信息";
                        kcon.EnableServerEvent = false;
                        kcon.BehaviorPath = _behaviorPath;
                        // Clicking the icon calls the client function showAppraiseGuid with the
                        // period ID.
                        kcon.ClientEvent = string.Format("showAppraiseGuid(\"{0}\")", CurrPeriod.Id.ToString());
                        kcon.Width = new Unit("80px");
                        cn.ToolBars.Add(kcon);
                        this.PutInfoContainer(cn);
                        break;

                    case "AppraiseFormBlock":// 考核内容                   
                        cn = ContainerFactory();
                        contentConfig.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", ((int)ConfigItemType.KHNR).ToString());
                        this.GetAppraiseFormBlock(contentConfig);
                        cn.ColTitle = rvu["FDefinedName"].ToString();
                        cn.ExpTitle = rvu["FDefinedName"].ToString();
                        cn.ID = "KDContainerAppraiseForm";
                        // The grid is added here, although Init_Spread sets its columns and data
                        // later in the same request.
                        cn.Controls.Add(KDSpread1);

                        //动态高度：展开细节\调整高度
                        if (this.FormStyle == "1")
                        {
                            kcon = new KDIcon();
                            kcon.ImagePath = this._imgPath;
                            kcon.ImageName = "tbtn_collectdetail.gif";
                            kcon.ShowText = true;
                            kcon.Text = HRResource.GetResource("调整高度", "009036041096");//"调整高度";
                            kcon.ToolTip = HRResource.GetResource("调整高度", "009036041096");//"调整高度";

                            kcon.EnableServerEvent = false;
                            kcon.BehaviorPath = this._behaviorPath;
                            kcon.ClientEvent = "f_columnForzen1()";
                            kcon.Width = new Unit("80px");
                            cn.ToolBars.Add(kcon);
                        }

                        //锁定列
                        kcon = new KDIcon();
                        kcon.ImagePath = this._imgPath;
                        kcon.ImageName = "tbtn_lock.gif";
                        kcon.ShowText = true;
                        kcon.Text = HRResource.GetResource("锁定列", "009036042387");//"锁定列";
                        kcon.ToolTip = HRResource.GetResource("锁定列", "009036042387");//"锁定列";

                        kcon.EnableServerEvent = false;
                        kcon.BehaviorPath = this._behaviorPath;
                        kcon.ClientEvent = "f_columnForzen()";
                        kcon.Width = new Unit("100px");
                        cn.ToolBars.Add(kcon);
                        // Matches the 400-pixel grid height set in Init_Spread.
                        cn.Height = Unit.Parse("400px");
                        this.PutEditContainer(cn);
                        break;

                    case "WorkPlanSummaryBlock":// 期间总结
                        cn = ContainerFactory();
                        cn.ColTitle = rvu["FDefinedName"].ToString();
                        cn.ExpTitle = rvu["FDefinedName"].ToString();
                        cn.ID = "KDContainerAppraiseSummary";                        

                        // GetWorkPlanSummaryBlock fills this table from the summary XML after it
                        // has been added to the container.
                        Table periodSummaryTable = new Table();
                        periodSummaryTable.BackColor = Color.FromArgb(int.Parse("E8E8E3", System.Globalization.NumberStyles.HexNumber));// 为了使其有底边，弄一个加了边框的表格
                        periodSummaryTable.Width = Unit.Parse("100%");
                        periodSummaryTable.Height = Unit.Parse("95%");
                        periodSummaryTable.CellPadding = 0;
                        periodSummaryTable.CellSpacing = 0;
                        periodSummaryTable.BorderWidth = Unit.Parse("1px");

                        cn.Controls.Add(periodSummaryTable);
                        GetWorkPlanSummaryBlock(periodSummaryTable);
                        cn.Height = Unit.Parse("150px");
                        this.PutEditContainer(cn);
                        break;

                    case "AppraiseRemarkBlock":// 文本评语
                        cn = ContainerFactory();
                        HtmlTable remarkTable = new HtmlTable();
                        this.GetAppraiseRemarkBlock(empID, _periodID, remarkTable);
                        remarkTable.Width = "99%";
                        cn.Controls.Add(remarkTable);
                        cn.ColTitle = rvu["FDefinedName"].ToString();
                        cn.ExpTitle = rvu["FDefinedName"].ToString();
                        cn.ID = "KDContainerAppraiseRemark";
                        cn.Height = Unit.Parse("150px");
                        this.PutEditContainer(cn);
                        break;
                    //能力考核的考核评语与总体评价移植到考核结果界面展示
                    case "AppraiseLevelBlock":// 评价等级
                        // Skipped in competency-direct mode, so neither a container nor a tab is
                        // created for it.
                        if (IsCompetencyDirectly != "1")
                        {
                            cn = ContainerFactory();
                            contentConfig.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", ((int)ConfigItemType.CXCFZ).ToString());
                            cn.Controls.Add(this.GetAppraiseLevelBlock(contentConfig, CurrPeriod, empID));
                            cn.ColTitle = rvu["FDefinedName"].ToString();
                            cn.ExpTitle = rvu["FDefinedName"].ToString();
                            cn.ID = "KDContainerAppraiseLevel";
                            cn.Height = Unit.Parse("150px");
                            this.PutEditContainer(cn);
                        }
                        break;

                    case "ViewConfirmBlock":// 评价确认
                        cn = ContainerFactory();
                        cn.ColTitle = rvu["FDefinedName"].ToString();
                        cn.ExpTitle = rvu["FDefinedName"].ToString();
                        cn.ID = "ViewConfirmBlock";
                        // The hidden field is created here and passed in so GetViewConfirmBlock
                        // can store the confirmation XML in it. Both the table and the field are
                        // then added to the container.
                        HtmlInputHidden hide = new HtmlInputHidden();
                        cn.Controls.Add(this.GetViewConfirmBlock(FSchemaID, hide));
                        cn.Controls.Add(hide);
                        cn.Height = Unit.Parse("150px");
                        this.PutEditContainer(cn);
                        break;

                    // Unknown block keys still get an empty, captioned container and a tab.
                    default:// 缺省内容
                        cn = ContainerFactory();
                        cn.ColTitle = rvu["FDefinedName"].ToString();
                        cn.ExpTitle = rvu["FDefinedName"].ToString();
                        cn.ID = "KDContainerex";
                        cn.Height = Unit.Parse("150px");
                        this.PutEditContainer(cn);
                        break;
                }
            }

            // Row 1 now holds one cell per info container, and rows 0 and 2 span that many cells.
            // For example, three info blocks give colSpan "3".
            string cellCount = tbInfo.Rows[1].Cells.Count.ToString();
            tbInfo.Rows[0].Cells[0].Attributes.Add("colSpan", cellCount);
            tbInfo.Rows[2].Cells[0].Attributes.Add("colSpan", cellCount);
        }

        /// <summary>
        /// 容器工厂
        /// </summary>
        private KDContainer ContainerFactory()
        {
            // Sets the defaults shared by all block containers. Callers set the ID, titles and
            // height.
            KDContainer result = new KDContainer();
            result.BehaviorPath = "../workflow/Behaviors/";
            result.ImagesPath = "../workflow/images/";
            result.Width = Unit.Parse("100%");
            result.TitleWidth = Unit.Parse("200px");

            return result;
        }

        /// <summary>
        /// 放到唯一一个资料显示的表格里
        /// </summary>
        /// <param name="container"></param>
        private void PutInfoContainer(KDContainer container)
        {
            // Info blocks are forced to 150 pixels and placed side by side as new cells of tbInfo
            // row 1. The 30% width is set on the row.
            TableCell tbCell = new TableCell();
            container.Height = Unit.Parse("150px");
            tbCell.Controls.Add(container);
            tbInfo.Rows[1].Width = Unit.Parse("30%");
            tbInfo.Rows[1].Cells.Add(tbCell);

        }

        /// <summary>
        /// 放到平级的控件
        /// </summary>
        /// <param name="container"></param>
        private void PutEditContainer(KDContainer container)
        {
            // The tab goes to the middle of the existing items at (count - 1) / 2, with integer
            // division, so 4 items give position 1. The item at the index equal to the old count
            // then receives the container's ID.
            int controlsCount = this.KDTabStrip1.Items.Count;
            int position = (controlsCount - 1) / 2;

            container.Style.Add("margin-top", "5px");
            this.KDTabStrip1.AddItem(position, container.ColTitle);
            this.KDTabStrip1.Items[controlsCount].ID = container.ID;
            // The container itself is appended after the earlier edit containers in EditInfo.
            this.EditInfo.Controls.Add(container);

        }

        /// <summary>
        /// 格式化字符串格式
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        private string GetFieldHtml(string fieldName, string fieldValue)
        {
            // Produces a label cell and a value cell. Line breaks in the label become literal "\n"
            // and "\r" text and single quotes are doubled. The value is HTML-encoded, and an empty
            // label or value becomes &nbsp;.
            fieldName = fieldName.Replace("\n", @"\n").Replace("\r", @"\r");
            string tempStr = "<td width=77 class = \"infoTh\">{0}</td><td >{1}</td>";
            return string.Format(tempStr,
                fieldName == string.Empty ? "&nbsp;" : fieldName.Replace("'", "''"),
                fieldValue == string.Empty ? "&nbsp;" : HttpUtility.HtmlEncode(fieldValue));

        }
        /// <summary>
        /// 取得用户信息区域
        /// </summary>
        /// <param name="contentConfig"></param>
        /// <param name="empID"></param>
        /// <returns></returns>
        private Control GetEmpInfoBlock(DataView contentConfig, Guid empID)
        {
            // Only the first row of the employee history table is read. An empty table makes
            // Rows[0] throw.
            DataTable empInfoTable = APConfigureItemObjective.GetEmpHistoryInfoForCustom(this._periodID, empID);

            //这里是一行两列的排列格式
            int TrCount = (int)System.Math.Ceiling((double)contentConfig.Count / 2);
            StringBuilder stb = new StringBuilder();
            for (int j = 0; j < TrCount * 2; j++)
            {
                // Slot 0 opens the first row, and every even slot after it closes the previous row
                // and opens the next.
                if (j == 0)
                {
                    stb.Append("<tr height=20px>");
                }
                else if (j % 2 == 0)
                {
                    stb.Append("</tr><tr height=20px>");
                }
                if (j < contentConfig.Count)
                {
                    string fieldName = contentConfig[j].Row["FDefinedName"].ToString() + ":";
                    // FRefFieldName must name a column of empInfoTable, or the DataRow indexer
                    // throws.
                    object fieldValue = empInfoTable.Rows[0][contentConfig[j].Row["FRefFieldName"].ToString()];
                    string value = string.Empty;
                    if (fieldValue == null || fieldValue == DBNull.Value)
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        value = fieldValue.ToString();
                        // The two date fields are re-parsed and shown as short dates in the
                        // current culture.
                        if (contentConfig[j].Row["FRefFieldName"].ToString() == "EmpInCompanyDate"
                            || contentConfig[j].Row["FRefFieldName"].ToString() == "EmpInPositionDate")
                        {
                            value = DateTime.Parse(value).ToShortDateString();
                        }
                    }
                    stb.Append(this.GetFieldHtml(fieldName, value));
                }
                else
                {
                    stb.Append(this.GetFieldHtml(string.Empty, string.Empty));
                }
            }

            stb.Append("</tr>");
            Literal lt = new Literal();
            lt.Text = "<table width =\"100%\" class = \"infoEmpTable\"  cellpadding=0 cellspacing=0>" + stb.ToString() + "</table>";

            return lt;

        }


        private DataTable GetEmpInfoConfig(Guid schemeID)
        {
            return this.GetConfigByItemType(schemeID, ConfigItemType.GRXX);
        }

        /// <summary>
        /// 取得基本职责内容
        /// </summary>
        /// <param name="items"></param>
        private Control GetBaseResponsibilityBlock(Guid gatherPeriodID, Guid empID)
        {
            // The base duties are shown in a readonly textarea.
            string strHtml = "<textarea  readonly=readonly class = baseresponsibilitytextarea >{0}</textarea>";

            string contents = string.Empty;
            ObjectiveBaseFunction bf = ObjectiveBaseFunction.GetBaseFunction(empID, gatherPeriodID);// 基本职责数据记录表每个月保存一份
            if (bf != null)
            {
                // Line breaks become literal "\r" and "\n" text before HTML encoding. With no duty
                // record, the textarea is empty.
                contents = bf.Contents.Replace("\r", @"\r").Replace("\n", @"\n");
            }

            Literal lt = new Literal();
            lt.Text = string.Format(strHtml, HttpUtility.HtmlEncode(contents));
            return lt;
        }

        /// <summary>
        /// 取得考评指南内容
        /// </summary>
        /// <param name="items"></param>
        private Control GetAppraiseGuideBlock(Guid periodID)
        {
            Literal lt = new Literal();
            // The guide text goes into the literal as-is, followed by the attachment links.
            lt.Text = this.GetAppraiseGuideInfo(periodID) + "<br>" + this.GetAttachmentFile(periodID);
            return lt;

        }

        private string GetAppraiseGuideInfo(Guid periodID)
        {
            HistoryPeriod period = HistoryPeriod.GetHistoryPeriod(periodID);
            string gude = period.AppraiseGuide.ToString();
            return gude;

        }


        /// <summary>
        /// 取得附件的超链接
        /// </summary>
        /// <param name="periodID"></param>
        /// <returns></returns>
        private string GetAttachmentFile(Guid periodID)
        {
            // Attachment records are looked up by the source type AppGuideAttachment and the
            // period ID.
            DataTable urlTable = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile.GetListBySourceId("AppGuideAttachment", periodID.ToString());
            StringBuilder stb = new StringBuilder();
            string strTemplate = "<a style=\"COLOR: blue;cursor:hand; TEXT-DECORATION: underline\" href=javascript:downLoadAttachment(\"{0}\")>{1}</a>";
            // At most two links are shown; a third record adds "..." and stops the loop. For
            // example, five attachments show two links followed by "...". The file name is
            // HTML-encoded and FID is passed to downLoadAttachment.
            short lineIndex = 0;
            foreach (DataRow rw in urlTable.Rows)
            {
                lineIndex++;
                if (lineIndex > 2)
                {
                    stb.Append("...");
                    break;
                }
                else
                {
                    stb.Append("<br>");
                    stb.Append(string.Format(strTemplate, rw["FID"].ToString(), HttpUtility.HtmlEncode(rw["FFileName"].ToString())));
                }

            }
            return stb.ToString();
        }


        /// <summary>
        /// 取得考核内容
        /// </summary>
        private void GetAppraiseFormBlock(DataView contentConfigDataView)
        {
        }

        #region 期间总结部分方法

        /// <summary>
        /// 期间总结表格
        /// </summary>
        /// <param name="periodSummaryTable"></param>
        private void GetWorkPlanSummaryBlock(Table periodSummaryTable)
        {

            // The last argument 0 selects the work-plan summary, while GetViewConfirmBlock passes
            // 1. A saved summary is preferred; otherwise the scheme's template XML is used. Either
            // way the XML is kept in hdPeriodSummaryData.
            PeriodSummary period = PeriodSummary.GetPeriodSummary(_performerID, _periodID, 0);
            if (period != null)//如果之前保存过，则读取此保存过的信息 
            {
                this.hdPeriodSummaryData.Value = period.Summary;
            }
            else //读取 考核配置期间总结的方案 
            {
                //根据绩效方案ID获取总结配置
                APConfigurePeriodSummary confiugPeriods = APConfigurePeriodSummary.GetConfigurePeriodSummary(this._schemaID, 0);
                this.hdPeriodSummaryData.Value = confiugPeriods.PeriodSummaryStruct;
            }

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external DTDs or entities while
            // loading.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(this.hdPeriodSummaryData.Value);

            // scheme/Col holds the pipe-separated header names. SelectSingleNode returns null when
            // the node is missing, and reading InnerXml then throws NullReferenceException.
            string sHeader = xmldoc.SelectSingleNode("scheme/Col").InnerXml;

            this.BuildPeriodSummaryHeader(sHeader, periodSummaryTable);

            // Each scheme/Rows/Row holds one pipe-separated line of cell text.
            XmlNodeList periodSummaryNodes = xmldoc.SelectNodes("scheme/Rows/Row");
            this.ShowPeriodSummaryData(periodSummaryNodes, sHeader, periodSummaryTable);
        }

        /// <summary>
        /// 做表头
        /// </summary>
        /// <param name="header"></param>
        /// <param name="periodSummaryTable"></param>
        private void BuildPeriodSummaryHeader(string header, Table periodSummaryTable)
        {
            TableRow tbRow = new TableRow();
            tbRow.Height = new Unit("28px");

            string[] headerList = header.Split('|');
            for (int i = 0; i < headerList.Length; i++)
            {
                if (headerList[i] == "info")
                {
                    headerList[i] = "    ";//阿拉伯文输入空格需用4个空格
                }
                // Empty headers become two spaces so the header cell is not left blank.
                if (headerList[i] == "")
                {
                    headerList[i] = "  ";
                }
            }
            this.AddCells(tbRow, headerList);

            ///添加行到表
            periodSummaryTable.Rows.Add(tbRow);
        }

        /// <summary>
        /// 添加单元格
        /// </summary>
        /// <param name="tbRow"></param>
        /// <param name="cellNames"></param>
        private void AddCells(TableRow tbRow, string[] cellNames)
        {
            foreach (string names in cellNames)
            {
                TableCell newCell = new TableCell();
                newCell.BorderWidth = new Unit("1px");
                newCell.Attributes.Add("Align", "center");
                newCell.Attributes.Add("NoWrap", "true");
                // The first header gets 15%, and the remaining 85% is split evenly with integer
                // division, so four headers give 85 / 3 = 28% each. A later header whose text
                // equals the first one's also gets 15%.
                if (names == cellNames[0])
                {
                    newCell.Width = Unit.Percentage(15);
                }
                else
                {
                    if (cellNames.Length > 1)
                        newCell.Width = Unit.Percentage(85 / (cellNames.Length - 1));
                }
                newCell.Text = names;
                tbRow.Cells.Add(newCell);
            }
        }

        /// <summary>
        /// 考核周期总结表格值
        /// </summary>
        /// <param name="periodSummaryNodes"></param>
        /// <param name="sHeader"></param>
        /// <param name="periodSummaryTable"></param>
        private void ShowPeriodSummaryData(XmlNodeList periodSummaryNodes, string sHeader, Table periodSummaryTable)
        {
            string cultureName = this.CultureName;// 获取当前语言环境            
            // Row numbers start at 1 and become part of each textbox ID.
            int rowNo = 1;
            foreach (XmlNode tempNode in periodSummaryNodes)
            {
                TableRow tbRow = new TableRow();
                // The header must have at least as many entries as each row, because cellNames[i]
                // is indexed in step with the row's cells.
                string[] cellInfo = tempNode.InnerXml.Split('|');

                string[] cellNames = sHeader.Split('|');
                //这里需要注意第一个内容：从XML中读出第一个内容有一个“0”的变形错误，因此需要在展示的时候对于0需要变量赋值，否则会产生格式错误
                TableCell cell0 = new TableCell();
                cell0.BorderWidth = new Unit("1px");
                cell0.Text = cellInfo[0];
                tbRow.Cells.Add(cell0);
                for (int i = 1; i < cellInfo.Length; i++)
                {
                    // For example, header "Item|Plan|Result" and row "A|x|y" give the plain cell A
                    // plus textboxes Plan_1 and Result_1.
                    tbRow.Cells.Add(GetInputCell(rowNo.ToString(), cellNames[i], cellInfo[i]));
                }
                periodSummaryTable.Rows.Add(tbRow);
                rowNo++;
            }

        }



        /// <summary>
        /// 动态创建一个可编辑单元格（TextBox）
        /// </summary>
        /// <param name="rowNo">行索引</param>
        /// <param name="fieldName">列名</param>
        /// <param name="dataText">单元格的文字</param>
        /// <returns></returns>
        private TableCell GetInputCell(string rowNo, string fieldName, string dataText)
        {
            TableCell tempCell = new TableCell();
            tempCell.BorderWidth = new Unit("1px"); // 给单元格一个边框，弄个表格样式
            TextBox tempTextBox = new TextBox();
            tempTextBox.CssClass = "textArea";
            // The ID joins the header name and the row number, for example "Result_2".
            tempTextBox.ID = fieldName + "_" + rowNo;
            tempTextBox.TextMode = TextBoxMode.MultiLine;
            tempTextBox.Text = dataText;
            tempTextBox.Width = Unit.Percentage(99);
            tempTextBox.Height = Unit.Percentage(100);
            // Every key press calls the client function f_disableShift220.
            tempTextBox.Attributes["onkeydown"] = "javascript:f_disableShift220();";
            tempTextBox.ReadOnly = true;//默认应都是只读的
            tempCell.Wrap = false;
            tempCell.Controls.Add(tempTextBox);

            return tempCell;
        }

        #endregion

        /// <summary>
        /// 取得文本型样式HTML
        /// </summary>
        /// <param name="controlStatus"></param>
        /// <param name="id"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private string GetTextBoxHtml(short controlStatus, string id, string defaultValue)
        {
            // Status 0 renders an editable box with the value, and status 1 a readonly box with
            // the value. Any other status renders a readonly, empty box; GetAppraiseLevelBlock
            // uses that when a level-right row exists. The value is attribute-encoded.
            string strHtml = "";
            if (controlStatus == 0)
            {
                strHtml = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\"  class = \"kdtext\"  style=\"width:100%\"/>",
                    id, HttpUtility.HtmlAttributeEncode(defaultValue));
            }
            else if (controlStatus == 1)
            {
                strHtml = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext\"  readonly style=\"width:100%\"/>",
                    id, HttpUtility.HtmlAttributeEncode(defaultValue));
            }
            else
            {
                strHtml = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext\"  readonly style=\"width:100%\"/>",
                    id, "");
            }

            return strHtml;
        }

        /// <summary>
        /// 取得等级评定对应的表格TR
        /// </summary>
        /// <returns></returns>
        private string GetAppraiseLevelTableTr(string fieldName, string fieldValue)
        {
            // Line breaks in the label become literal text. The value is inserted unencoded
            // because callers pass ready-made input HTML.
            fieldName = fieldName.Replace("\n", @"\n").Replace("\r", @"\r");
            string tempStr = "<tr><td width=20% class = \"infoTh\">{0}</td><td  width=80%>{1}</td></tr>";

            return string.Format(tempStr,
                fieldName == string.Empty ? "&nbsp;" : fieldName,
               fieldValue);

        }

        /// <summary>
        /// 取得评定结果区
        /// </summary>
        /// <param name="items"></param>
        /// <param name="empID"></param>
        private Control GetAppraiseLevelBlock(DataView configView, HistoryPeriod period, Guid empID)
        {

            // Builds one row per displayed CXCFZ field. AppraiseLevel, FSelfAffirm and
            // FSuperiorAffirm each show their own value, and any other field shows ConfirmDate.
            AppraisalResultManage appraisalManage = AppraisalResultManage.GetAppraisalResultManage(period.Id, empID);

            StringBuilder strBld = new StringBuilder();
            bool bCheckRight = true;
            bool bSolutionLevelRight = true;
            // The query value IsCheckLevelRight=false skips the level-right lookup, so the
            // converted level is always shown.
            if (Request["IsCheckLevelRight"] != null
                && Request["IsCheckLevelRight"] == "false")
            {
                bCheckRight = false;
            }

            foreach (DataRowView item in configView)
            {
                string refName = item.Row["FRefFieldName"].ToString();
                string strHtml = "";
                string strValue = "";
                if (refName == "AppraiseLevel")
                {
                    strValue = appraisalManage.ConvertResult;
                    if (bCheckRight)
                    {
                        DataTable solutionRight = Solution.GetSolutionLevelRight((int)this.ExamType);
                        // Any right row for this solution, naming either this performer or no
                        // performer, blanks the level text (status 2). For example, a row with the
                        // period's SolutionID and a null PerformerID applies to every performer.
                        DataRow[] arrRow = solutionRight.Select(
                            string.Format("(SolutionID='{0}' And PerformerID='{1}') or (SolutionID='{0}' And PerformerID is null)", period.SolutionId.ToString(), empID.ToString()));
                        if (arrRow.Length != 0)
                        {
                            bSolutionLevelRight = false;
                        }
                    }
                    if (bSolutionLevelRight)
                    {
                        strHtml = this.GetTextBoxHtml(1, "appraiseTextBox", strValue);
                    }
                    else
                    {
                        strHtml = this.GetTextBoxHtml(2, "appraiseTextBox", strValue);
                    }
                }
                else if (refName == "FSelfAffirm")
                {
                    strValue = appraisalManage.SelfConfirm;
                    strHtml = this.GetTextBoxHtml(1, "appraiseTextBox", strValue);
                }
                else if (refName == "FSuperiorAffirm")
                {
                    strValue = appraisalManage.SuperiorConfirm;
                    strHtml = this.GetTextBoxHtml(1, "appraiseTextBox", strValue);
                }
                else
                {
                    strValue = appraisalManage.ConfirmDate;

                    strHtml = this.GetTextBoxHtml(1, "appraiseTextBox", strValue);
                }
                strBld.Append(this.GetAppraiseLevelTableTr(item.Row["FDefinedName"].ToString(), strHtml));
            }
            Literal lt = new Literal();
            lt.Text = string.Format("<table id =AppraiseLevelBlock class = \"infoLevelTable\" cellpadding=0 cellspacing=3>{0}</table>", strBld.ToString());
            return lt;
        }


        private void Init_Remark(HtmlTable remarkTable)
        {
            // Adds one remark row per activity, in _activityTable order.
            foreach (DataRow dr in this._activityTable.Rows)
            {
                HtmlTableRow tr = this.MakeRemarkRow(dr);
                remarkTable.Rows.Add(tr);
            }
        }
        private HtmlTableRow MakeRemarkRow(DataRow dr)
        {
            // Builds a nested table. Its first row holds the activity heading with the appraiser's
            // position and name (90%) and an empty cell (10%). Its second row spans both columns
            // with a readonly six-line textarea holding the comment.
            HtmlTableRow result = new HtmlTableRow();
            HtmlTableCell cell = new HtmlTableCell();
            cell.ColSpan = 5;
            HtmlTable tbl = new HtmlTable();
            HtmlTableRow rstTr1 = new HtmlTableRow();
            HtmlTableRow rstTr2;
            HtmlTableCell left = new HtmlTableCell();
            HtmlTableCell right = new HtmlTableCell();
            HtmlTableCell singleCol = new HtmlTableCell();
            HtmlTextArea ta = new HtmlTextArea();
            ta.Rows = 6;
            singleCol.Controls.Add(ta);
            tbl.Rows.Add(rstTr1);
            rstTr1.Cells.Add(left);
            rstTr1.Cells.Add(right);
            rstTr2 = new HtmlTableRow();
            tbl.Rows.Add(rstTr2);
            rstTr2.Cells.Add(singleCol);
            cell.Controls.Add(tbl);
            result.Cells.Add(cell);

            tbl.Attributes.Add("class", "content");
            tbl.CellPadding = 0;
            tbl.CellSpacing = 0;
            tbl.Align = "center";
            tbl.Width = "100%";
            tbl.Border = 0;
            left.Width = "90%";
            right.Width = "10%";
            singleCol.ColSpan = 2;
            // The activity name and appraiser values are HTML-encoded because they go into
            // InnerHtml. The comment uses InnerText, which encodes on its own.
            string managerInfo = HRResource.GetResource("职位：", "009036041005") + HttpUtility.HtmlEncode(dr["AppraiserPosition"].ToString()) + HRResource.GetResource(",姓名：", "009036042443") + HttpUtility.HtmlEncode(dr["AppraiserName"].ToString());
            left.InnerHtml = HttpUtility.HtmlEncode(dr["ActivityName"].ToString()) + " <B>" + HRResource.GetResource("意见", "009036042444")+"</B> (" + managerInfo + ")";
            right.InnerHtml = "";
            ta.InnerText = dr["Comment"].ToString();
            ta.Attributes.Add("readonly", "true");
            ta.Style.Add("width", "100%");
            return result;

        }
        /// <summary>
        /// 取得评价意见区
        /// </summary>
        /// <param name="items"></param>
        /// <param name="empID"></param>
        private void GetAppraiseRemarkBlock(Guid empID, Guid periodID, HtmlTable remarkTable)
        {
            //考核意见(textbox id="remark"是必须的，跟主管审批意见合并了)
            HtmlTextArea remark = new HtmlTextArea();
            remark.ID = "remark";

            //长文本框样式及Tablecell
            Init_Remark(remarkTable);
        }

        /// <summary>
        /// 取得绩效反馈(员工确认)控件
        /// </summary>
        /// <returns></returns>
        private Control GetViewConfirmBlock(Guid schemeID, Control controlHidden)
        {
            //绩效反馈表的显示
            Table tempTable = new Table();
            // Builds the feedback table. Its XML comes from the saved summary of kind 1 or from
            // the scheme template of kind 1, and is stored in the hidden field the caller adds
            // next to the table.
            tempTable.ID = "ViewConfirmBlock_Table";
            // controlHidden must be an HtmlInputHidden, or the cast throws InvalidCastException.
            // temphidden and controlHidden are the same object, so the ID set here applies to
            // both.
            HtmlInputHidden temphidden = (HtmlInputHidden)controlHidden;
            controlHidden.ID = "ViewConfirmBlock_Hidden";

            tempTable.BackColor = Color.FromArgb(int.Parse("E8E8E3", System.Globalization.NumberStyles.HexNumber));// 为了使其有底边，弄一个加了边框的表格
            tempTable.Width = Unit.Parse("100%");
            tempTable.Height = Unit.Parse("95%");
            tempTable.CellPadding = 0;
            tempTable.CellSpacing = 0;
            tempTable.BorderWidth = Unit.Parse("1px");


            PeriodSummary period = PeriodSummary.GetPeriodSummary(_performerID, _periodID, 1);
            if (period != null)//如果之前保存过，则读取此保存过的信息 
            {
                temphidden.Value = period.Summary;
            }
            else //读取 考核配置期间总结的方案 
            {
                //根据绩效方案ID获取总结配置
                APConfigurePeriodSummary confiugPeriods = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, 1);
                temphidden.Value = confiugPeriods.PeriodSummaryStruct;
            }

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(temphidden.Value);
            // The IsUseConfirm attribute is later read by AddCellsViewConfirm and
            // GetConfirmInputCell to hide columns 1 and 2. A missing scheme/IsUseConfirm node
            // makes InnerXml throw.
            if (xmldoc.SelectSingleNode("scheme/IsUseConfirm").InnerXml == "true")
            {
                tempTable.Attributes.Add("IsUseConfirm", "true");
            }
            else
            {
                tempTable.Attributes.Add("IsUseConfirm", "false");
            }

            // Text and permission nodes are read in column order, so index i of each list
            // describes the same column.
            XmlNodeList headerList = xmldoc.SelectNodes("scheme/Cols/col/text");
            BuildViewConfirmHeader(headerList, tempTable);

            XmlNodeList viewConfirmNodes = xmldoc.SelectNodes("scheme/Rows/Row");
            ///加权限
            XmlNodeList PermissionNodes = xmldoc.SelectNodes("scheme/Cols/col/permission");
            ShowViewConfirmData(viewConfirmNodes, headerList, PermissionNodes, tempTable);

            return tempTable;
        }

        /// <summary>
        /// 绩效反馈表头
        /// </summary>
        /// <param name="header"></param>
        /// <param name="tempTable"></param>
        private void BuildViewConfirmHeader(XmlNodeList header, Table tempTable)
        {
            TableRow tbRow = new TableRow();
            tbRow.Height = new Unit("28px");

            AddCellsViewConfirm(tempTable, tbRow, header);

            tempTable.Rows.Add(tbRow);
        }

        /// <summary>
        /// 添加单元格
        /// </summary>
        /// <param name="tbRow"></param>
        /// <param name="cellNames"></param>
        private void AddCellsViewConfirm(Table tempTable, TableRow tbRow, XmlNodeList cellNames)
        {
            // Width example: with five columns, the first gets 15%, column 1 gets 5%, and the
            // others get 80 / 3 = 26% each. With three or fewer columns, only the first column and
            // column 1 receive a width.
            int i = 0;
            foreach (XmlNode names in cellNames)
            {
                TableCell newCell = new TableCell();
                newCell.BorderWidth = new Unit("1px");
                newCell.Attributes.Add("Align", "center");
                newCell.Attributes.Add("NoWrap", "true");
                if (names.InnerText == cellNames[0].InnerText)
                {
                    newCell.Width = Unit.Percentage(15);
                }
                else
                {
                    if (cellNames.Count > 3)
                        newCell.Width = Unit.Percentage(80 / (cellNames.Count - 2));
                }
                if (i == 1)
                {
                    newCell.Width = Unit.Parse("5%");
                }
                newCell.Text = HttpUtility.HtmlEncode(names.InnerText);

                //根据是否反馈来判断反馈和选择是否显示
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    if (i == 1 || i == 2)
                    {
                        newCell.Style.Add("display", "none");
                    }

                }

                tbRow.Cells.Add(newCell);
                i++;
            }
        }
        /// <summary>
        /// 绩效反馈表格值
        /// </summary>
        /// <param name="viewConfirmNodes"></param>
        /// <param name="sHeader"></param>
        /// <param name="tempTable"></param>
        private void ShowViewConfirmData(XmlNodeList viewConfirmNodes, XmlNodeList sHeader,
            XmlNodeList permissionNode, Table tempTable)
        {
            string cultureName = this.CultureName;// 获取当前语言环境
            int rowNo = 1;
            foreach (XmlNode tempNode in viewConfirmNodes)
            {
                int i = 0;
                TableRow tbRow = new TableRow();
                // Each Row's child elements are its cells, and each cell's FirstChild text is
                // read. An empty child element has no FirstChild and throws.
                XmlNodeList cellInfo = tempNode.ChildNodes;

                TableCell cell0 = new TableCell();
                cell0.BorderWidth = new Unit("1px");
                cell0.Text = HttpUtility.HtmlEncode(cellInfo[0].FirstChild.InnerText);
                tbRow.Cells.Add(cell0);
                for (i = 1; i < cellInfo.Count; i++)
                {
                    // The header and permission lists are indexed by the same i, so a row may not
                    // have more cells than there are header columns.
                    tbRow.Cells.Add(GetConfirmInputCell(rowNo.ToString(), i, sHeader[i].InnerText, permissionNode[i].InnerText,
                        cellInfo[i].FirstChild.InnerText, tempTable));
                }
                tempTable.Rows.Add(tbRow);
                rowNo++;
            }

        }
        /// <summary>
        /// 绩效反馈表格动态创建一个可编辑单元格（TextBox）
        /// </summary>
        /// <param name="rowNo">行索引</param>
        /// <param name="fieldName">列名</param>
        /// <param name="dataText">单元格的文字</param>
        /// <returns></returns>
        private TableCell GetConfirmInputCell(string rowNo, int colNum, string fieldName,
            string permission, string dataText, Table tempTable)
        {
            TableCell tempCell = new TableCell();
            tempCell.BorderWidth = new Unit("1px"); // 给单元格一个边框，弄个表格样式            
            //能否修改与回访时间一致
            bool bReadOnly = false;
            // The ReadOnly query value is compared case-insensitively. "true" in any case locks
            // every control; any other value leaves the rules below in charge.
            if (Request["ReadOnly"] != null && Request["ReadOnly"].Length != 0)
            {
                string readOnlyStr = Request["ReadOnly"].ToLower();

                bReadOnly = readOnlyStr == "true" ? true : false;
            }
            if (colNum == 1)
            {

                CheckBox tempCheckBox = new CheckBox();
                tempCheckBox.ID = fieldName + "_" + rowNo;
                // A stored "1" is shown checked and disabled, so an earlier confirmation can't be
                // unchecked here.
                if (dataText == "1")
                {
                    tempCheckBox.Checked = true;
                    tempCheckBox.Enabled = false;
                }
                if (bReadOnly)
                {
                    tempCheckBox.Enabled = false;
                }
                tempCell.Wrap = false;
                tempCell.Attributes.Add("align", "center");
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    tempCell.Style.Add("display", "none");
                }
                tempCell.Controls.Add(tempCheckBox);
                return tempCell;
            }
            else
            {
                TextBox tempTextBox = new TextBox();
                tempTextBox.CssClass = "textArea";
                tempTextBox.ID = fieldName + "_" + rowNo;
                tempTextBox.TextMode = TextBoxMode.MultiLine;

                tempTextBox.Text = dataText;
                tempTextBox.Width = Unit.Percentage(99);
                tempTextBox.Height = Unit.Percentage(100);
                tempTextBox.Attributes["onkeydown"] = "javascript:f_disableShift220();";
                // Column 2 is always read-only, and it is hidden when confirmation is off.
                if (colNum == 2)
                {
                    tempTextBox.ReadOnly = true;
                    if (tempTable.Attributes["IsUseConfirm"] == "false")
                    {
                        tempCell.Style.Add("display", "none");
                    }
                }
                // Permission "2" stays editable only when IsSelf is "2", and permission "1" only
                // when IsSelf is "1". For example, IsSelf "1" with permission "2" gives a
                // read-only box. Other permission values leave the box editable unless another
                // rule locks it.
                if (this.IsSelf != "2" && permission == "2")
                {
                    tempTextBox.ReadOnly = true;
                }
                if (this.IsSelf != "1" && permission == "1")
                {
                    tempTextBox.ReadOnly = true;
                }
                if (bReadOnly)
                {
                    tempTextBox.ReadOnly = true;
                }
                tempCell.Wrap = false;
                tempCell.Controls.Add(tempTextBox);
                return tempCell;
            }
        }

        /// <summary>
        /// 根据配置项类型取配置表
        /// </summary>
        private DataTable GetConfigByItemType(Guid schemeID, ConfigItemType itemType)
        {
            // Returns the scheme's configuration rows for one item type, for example KHNR for the
            // grid's content fields.
            APConfigureItemObjective s = new APConfigureItemObjective();
            return s.GetItemInfoData(schemeID, (int)itemType);
        }
        private DataTable GetConfigBySchemeID(Guid schemeID)
        {
            APConfigureItemObjective s = new APConfigureItemObjective();
            // Passes an empty type string. InitPageFormConfig then filters the result by fcode for
            // several item types.
            return s.GetItemInfoData(schemeID, "");
        }



        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load before base.OnInit runs.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }  
}
