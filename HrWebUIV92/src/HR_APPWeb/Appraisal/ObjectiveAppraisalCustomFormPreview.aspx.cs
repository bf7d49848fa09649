/*
 * Builds a preview of an objective appraisal form. On the first request it loads a period, its
 * solution and the process activities from the query string, then lays out display blocks that a
 * scheme configuration table selects. Information blocks sit side by side in cells of tbInfo,
 * while the other blocks become tabs of KDTabStrip1 and children of EditInfo. The objective grid
 * is described by pipe-separated strings. GetAppraiseFormBlock and AddInputColumn build these up
 * in shared StringBuilders, and Init_Spread hands them to the grid, so columns appear in the order
 * they were appended. The work plan summary and view-confirm blocks are drawn from XML structures
 * that are also kept in hidden inputs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Table = System.Web.UI.WebControls.Table;
using TableRow = System.Web.UI.WebControls.TableRow;
using System.Web.UI.HtmlControls;
using System.Xml;
using Kingdee.HR.Base;
using Microsoft.Web.UI.WebControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraiseReport;
using Kingdee.ERP.HRMS.SystemFrameworks.Appraisal;

namespace HR_APPWeb.Appraisal
{
    /// <summary>
    /// 业务描述：绩效考核-绩效考核-我的目标表评估的评估视图（或预览）
    /// 功能描述：绩效考核-绩效考核-我的目标表评估的评估视图（或预览）
    /// </summary>
    public class ObjectiveAppraisalCustomFormPreview : KDBasePage
    {
        #region 字段存储类

        /// <summary>
        /// Data column key of the objective weight. Page_Load appends it to the hidden-column list
        /// when KPICategoryAndSendType is "5", and the max-score column is also written under this
        /// key.
        /// </summary>
        protected string WeightRow = "ObjectiveWeight";

        protected string AllowParentPoint = "0";
        protected string PointNode = "";

        protected System.Web.UI.WebControls.Table tbInfo;
        protected System.Web.UI.WebControls.Panel EditInfo;
        protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip KDTabStrip1;
        protected HtmlInputHidden hdPeriodSummaryData;

        /// <summary>
        /// Created in the field initializer so the form block container can add the grid during
        /// InitPageFormConfig, before Init_Spread sets its columns and data.
        /// </summary>
        protected KDSpread KDSpread1 = new Kingdee.Web.UI.WebControls.KDSpread();
        protected string GatherID = "";
        protected string ComboxSource = "";

        /// <summary>
        /// Read by GetConfirmInputCell: while it is -1, every confirm checkbox is disabled and
        /// every confirm text box is read-only.
        /// </summary>
        protected int Status = -1;
        /// <summary>
        /// Number of objective columns the form block added, as text; GetAppraiseFormBlock sets it.
        /// </summary>
        protected string ObjectColCount = "0";
        protected string AppraisalFormTitle = "";

        /// <summary>
        /// These builders collect one entry per grid column, each prefixed with "|", so the public
        /// properties can append them straight after the fixed key columns. The key, name, width
        /// and type builders must receive their entries in the same column order.
        /// </summary>
        private StringBuilder _sbSpreadColHeadKey = new StringBuilder();
        private StringBuilder _sbSpreadColHeadName = new StringBuilder();
        private StringBuilder _sbSpreadColHeadWidth = new StringBuilder();
        private StringBuilder _sbSpreadColHeadType = new StringBuilder();
        /// <summary>
        /// AllNodes strips a leading ";" from this text and returns an empty string when there is
        /// none.
        /// </summary>
        private StringBuilder _sbSpreadFormula = new StringBuilder();
        /// <summary>
        /// Keys of hidden columns, each prefixed with "|"; SpreadHiddenCol drops the first
        /// separator.
        /// </summary>
        private StringBuilder _sbSpreadHiddenCol = new StringBuilder();

        ArrayList _nodeSettingList = new ArrayList();
        /// <summary>
        /// Seven fixed leading grid columns. ObjectKeyColWidth gives one width for each, so both
        /// lists must keep the same count and order.
        /// </summary>
        protected const string ObjectKeyCol = "IsParent|Flag|rowkey|num|FormulaID|KPIID|IsCanEdit";
        protected const string ObjectKeyColWidth = "3.7|2|2|2|2|2|2";

        protected string MessageID = "";

        /// <summary>
        /// Relative paths for the toolbar icons and their client behaviors.
        /// </summary>
        string _imgPath = "../images/";
        string _behaviorPath = "../workflow/behaviors/";

        /// <summary>
        /// Whole configuration of the scheme; InitPageFormConfig picks blocks and their fields out
        /// of it with fcode filters.
        /// </summary>
        private DataTable _configTable;
        private DataTable _objective;
        /// <summary>
        /// One row per process activity, each becoming a group of grid columns, plus the displayed
        /// field settings of each activity. Both are empty tables when no period is given, so
        /// GetSpreadDataSource then adds nothing.
        /// </summary>
        private DataTable _allObjectiveProc;
        private DataTable _objectiveActivitySetting;

        /// <summary>
        /// Compared with column permissions in GetConfirmInputCell: "1" unlocks permission-1
        /// columns, "2" unlocks permission-2 columns, and any other value locks both.
        /// </summary>
        protected string IsSelf = "0";

        protected Period AppraisePeriod;
        protected Employee AppraisePerformer;
        protected Solution AppraiseSolution;

        protected bool IsAllowRemark;

        protected bool IsAllowPoint;

        protected bool IsSetAppraiseLevel;

        /// <summary>
        /// Taken from the ShowStyle configuration row at the end of InitPageFormConfig.
        /// </summary>
        protected string FormStyle ="0";
        #endregion 字段存储类

        #region 事件处理

        /// <summary>
        /// 初始化页面
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件对象</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(ObjectiveAppraisalCustomFormPreview));


            // All building happens only on the first request; a postback leaves these fields at
            // their initial values.
            if (!IsPostBack)
            {
                AppraisalFormTitle = HRResource.GetResource("绩效目标评估表", "009036042400");
                // With a period, the code loads the solution, the activities of the process named
                // by ProcessID, and the final activity settings of the solution. Both ids are
                // parsed with new Guid, which throws on missing or malformed text.
                if (Request["PeriodId"] != null && Request["PeriodId"] != "")   //存在考核期
                {
                    AppraisePeriod = Period.GetPeriod(new Guid(Request["PeriodId"]));
                    AppraiseSolution = AppraisePeriod.Solution;
                    _allObjectiveProc = SolutionProcess.GetActivityByProcessId(new Guid(Request["ProcessID"]));
                    ProcessActivitySet processActivitySet = new ProcessActivitySet();
                    _objectiveActivitySetting = processActivitySet.GetFinalActivitySet(AppraiseSolution.Id);
                    // Replaces the default form title with the period's title.
                    AppraisalFormTitle = AppraisePeriod.FTitle;
                }
                else
                {
                    // Without a period the activity tables are empty, so no activity columns are
                    // generated, and InitPageFormConfig falls back to the schemeID query value.
                    AppraisePeriod = null;
                    AppraiseSolution = null;
                    _allObjectiveProc = new DataTable();
                    _objectiveActivitySetting = new DataTable();
                }
                // Order matters. InitPageFormConfig writes the form-block columns into the
                // builders, GetObjective must create _objective before GetSpreadDataSource adds
                // activity columns to it, and Init_Spread reads the finished builders. The grid
                // therefore shows the seven fixed keys, then the form fields, then the activity
                // fields.
                this.InitPageFormConfig();
                _objective = GetObjective();
                this.GetSpreadDataSource();
                // With category and send type 5 the weight column is hidden; the same value also
                // drops the rating-level block in InitPageFormConfig.
                if (KPICategoryAndSendType == "5")
                    _sbSpreadHiddenCol.Append("|" + WeightRow);
                Init_Spread();

            }

        }

        /// <summary>
        /// Creates the empty grid table with the fixed objective fields. Activity columns and
        /// IsCanEdit are added later, and each name must be unique because DataColumnCollection.Add
        /// throws DuplicateNameException on a repeat.
        /// </summary>
        DataTable GetObjective()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ObjectiveCode");
            dataTable.Columns.Add("ObjectiveCategoryName");
            dataTable.Columns.Add("ObjectiveContent");
            dataTable.Columns.Add("ObjectiveComment");
            dataTable.Columns.Add("ObjectiveFinishDate");
            dataTable.Columns.Add("ObjectiveWeight");
            dataTable.Columns.Add("ObjectiveAppraiser");

            dataTable.Columns.Add("ProcessSummary");
            dataTable.Columns.Add("ProcessAppraise");
            dataTable.Columns.Add("ProcessGrade");
            dataTable.Columns.Add("rowkey");
            dataTable.Columns.Add("FParentID");
            dataTable.Columns.Add("FormulaID");
            dataTable.Columns.Add("KPIID");
            dataTable.Columns.Add("IsParent");
            dataTable.Columns.Add("num");
            dataTable.Columns.Add("Flag");
            return dataTable;
        }


        /// <summary>
        /// Binds the grid to the accumulated column strings. Each property prepends ObjectKeyCol,
        /// so header text, keys, types and widths line up column by column.
        /// </summary>
        void Init_Spread()
        {
            KDSpread1.Width = "100%";
            KDSpread1.Height = "400";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = false;
            KDSpread1.CtrlID = "KDSpread1";
            // Added here, after the activity columns, so it stays the last data column.
            _objective.Columns.Add("IsCanEdit");//可编辑列

            KDSpread1.HeaderText = SpreadColHeadName;
            KDSpread1.FieldText = SpreadColHeadKey;
            KDSpread1.CellTypes = SpreadColType;
            KDSpread1.ColsWidth = SpreadColHeadWidth;
            // No rows are ever added to _objective here, so the grid shows headers only.
            KDSpread1.DataSource = _objective;
        }

        /// <summary>
        /// Gives each activity row a column prefix Node_1, Node_2 and so on, in the row order of
        /// _allObjectiveProc; for example, activities A then B get Node_1 and Node_2. The shared
        /// DefaultView is re-filtered for each activity.
        /// </summary>
        void GetSpreadDataSource()
        {
            int activityNumber = 0;
            DataView currentActivitySetting = _objectiveActivitySetting.DefaultView;
            foreach (DataRow item in _allObjectiveProc.Rows)
            {
                // Only shown settings of this activity pass, sorted by FSequence. An activity with
                // no such settings still uses up a Node number.
                currentActivitySetting.RowFilter = string.Format("FActivityID = '{0}' and FIsShow = 1", item["FActivityDefId"].ToString());
                currentActivitySetting.Sort = "FSequence";
                activityNumber++;
                AddInputColumn(item, currentActivitySetting, "Node_" + activityNumber.ToString());
            }
        }

        /// <summary>
        /// For each setting row, builds a column key nodeID_fkey such as Node_2_point. It adds the
        /// header name, type and width 20 to the builders and a matching data column to _objective.
        /// The fkey values point, result and value are typed Number; any other fkey gets a bare key
        /// entry. Two settings with the same fkey in one activity would add the same column twice
        /// and throw.
        /// </summary>
        void AddInputColumn(DataRow item, DataView activitySettingView, string nodeID)
        {
            Hashtable inputColList = new Hashtable();
            string columnID;
            string columnName;
            foreach (DataRowView drv in activitySettingView)
            {
                columnID = nodeID + "_" + drv["fkey"];
                columnName = drv["FCustomName"].ToString();
                _sbSpreadColHeadName.Append("|" + columnName);
                _sbSpreadColHeadKey.Append("|" + columnID);
                switch (drv["fkey"].ToString())
                {
                    case "point":
                        _sbSpreadColHeadType.Append("|" + columnID + "=Number");
                        break;
                    case "result":
                        _sbSpreadColHeadType.Append("|" + columnID + "=Number");
                        break;
                    case "value":
                        _sbSpreadColHeadType.Append("|" + columnID + "=Number");
                        break;
                    default:
                        _sbSpreadColHeadType.Append("|" + columnID);
                        break;
                }
                _sbSpreadColHeadWidth.Append("|20");
                // Rows whose FIsShow reads 0 are listed as hidden; the others are recorded in
                // inputColList under their column key.
                if (drv["FIsShow"].ToString() == "0")
                {
                    _sbSpreadHiddenCol.Append("|" + columnID);
                }
                else
                {
                    inputColList.Add(columnID, drv["fkey"]);
                }
                _objective.Columns.Add(columnID);
            }
        }

        /// <summary>
        /// 设置列标题
        /// </summary>
        public string SpreadColHeadKey
        {
            // For example, a form field ObjectiveCode and an activity field Node_1_point yield
            // IsParent|Flag|rowkey|num|FormulaID|KPIID|IsCanEdit|ObjectiveCode|Node_1_point.
            get{ return ObjectKeyCol + _sbSpreadColHeadKey.ToString(); }
        }
        /// <summary>
        /// 每列的名字
        /// </summary>
        public string SpreadColHeadName
        {
            get
            {
                // Decodes &lt; and &gt; and removes line breaks inside the builder itself, so
                // repeated reads give the same text. The first fixed key is shown under a
                // localized label, while the other six fixed keys show their key names.
                _sbSpreadColHeadName.Replace("&lt;", "<").Replace("&gt;", ">").Replace("\n", "").Replace("\r", "");
                return ObjectKeyCol.Replace("IsParent", HRResource.GetResource("分解","009036041002")) + _sbSpreadColHeadName.ToString();
            }
        }
        /// <summary>
        /// 设置GRID的列显示的样式
        /// </summary>
        public string ColHeadType
        {
            // Same text as SpreadColType. Entries such as ObjectiveWeight=Percent or
            // Node_1_point=Number carry a cell type, and a bare key carries no type suffix.
            get{ return ObjectKeyCol + _sbSpreadColHeadType.ToString();}
        }
        /// <summary>
        /// 设置每一列的宽度
        /// </summary>
        public string SpreadColHeadWidth
        {
            // Widths follow the seven fixed widths: 10 for most form fields, 20 for content and
            // activity fields, and 18 for process fields.
            get{ return ObjectKeyColWidth + _sbSpreadColHeadWidth.ToString();}
        }

        /// <summary>
        /// 显示列的类型
        /// </summary>
        protected string SpreadColType
        {
            get{ return ObjectKeyCol + _sbSpreadColHeadType.ToString();}

        }

        /// <summary>
        /// 传入单元格的公式
        /// </summary>
        public string AllNodes
        {
            get
            {
                // A formula list beginning with ";" is returned without that first character; any
                // other text yields an empty string.
                if (_sbSpreadFormula.ToString().StartsWith(";"))
                {
                    return _sbSpreadFormula.ToString().Substring(1);
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// 隐藏的列
        /// </summary>
        public string SpreadHiddenCol
        {
            get
            {
                // For example, "|ObjectiveWeight" becomes "ObjectiveWeight"; text without a
                // leading separator yields an empty string.
                if (_sbSpreadHiddenCol.ToString().StartsWith("|"))
                {
                    return _sbSpreadHiddenCol.ToString().Substring(1);
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Numeric value of the solution's weight type as text, or "0" without a solution.
        /// GetAppraiseFormBlock drops the weight field for "1" and the max-score field for "0".
        /// </summary>
        protected string ObjectiveWeightType
        {
            get
            {
                if (AppraiseSolution != null)
                    return ((int)AppraiseSolution.ObjectiveWeightType).ToString();
                else
                    return "0";
            }
        }

        /// <summary>
        /// Empty when there is no solution, as is MinScore.
        /// </summary>
        protected string MaxScore
        {
            get
            {
                if (AppraiseSolution != null)
                    return this.AppraiseSolution.MaxScore .ToString ();
                else
                    return "";
            }
        }

        protected string MinScore
        {
            get
            {
                if (AppraiseSolution != null)
                    return this.AppraiseSolution.MiniScore.ToString();
                else
                    return "";
            }
        }
        /// <summary>
        /// Empty when there is no solution, so the "5" checks in Page_Load and InitPageFormConfig
        /// never apply without a period.
        /// </summary>
        protected string KPICategoryAndSendType
        {
            get
            {
                if (AppraiseSolution != null)
                    return ((int)this.AppraiseSolution.KPICategoryAndSendType).ToString();
                else
                    return "";
            }
        }

        #region 初始化页面表单配置
        /// <summary>
        /// 初始化页面表单配置
        /// </summary>
        private void InitPageFormConfig()
        {
            // The configuration scheme comes from the period when there is one.
            Guid schemeID = Guid.Empty;
            if (this.AppraisePeriod != null)
            {
                schemeID = this.AppraisePeriod.ConfigureItemScheme.ID;
            }
            else
            {
                // Without a period the schemeID query value is required; new Guid throws on null
                // or malformed text.
                schemeID = new Guid(Request["schemeID"]);
            }

            _configTable = this.GetConfigBySchemeID(schemeID);

            DataView view = new DataView(_configTable);

            // Top-level blocks are displayed rows with fcode 0; FRefFieldName selects the block
            // below and FDefinedName gives its title. Child fields are selected by other fcode
            // values: 1 for employee info, 2 for the objective form, 3 for the rating level, 4 for
            // the guide and 5 for the style.
            view.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", 0.ToString());


            #region 获取展示模块并填充容器

            // Blocks are laid out in view order. Employee info, base responsibility and guide go
            // into tbInfo row 1; every other block becomes a tab.
            foreach (DataRowView drv in view)
            {
                DataView Childview = new DataView(_configTable);
                int isDisplay = (int)drv["FIsDisplay"];

                switch (drv["FRefFieldName"].ToString())
                {
                    case "EmpInfoBlock":
                        // 员工信息Block
                        Kingdee.ERP.Web.UI.WebControls.KDContainer EmpInfodiv = this.ContainerFactory();

                        // Only displayed employee fields become label cells.
                        Childview.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", 1.ToString());
                        EmpInfodiv.ID = "KDContainerEmpInfo";
                        EmpInfodiv.ColTitle = drv["FDefinedName"].ToString();
                        EmpInfodiv.ExpTitle = drv["FDefinedName"].ToString();
                        EmpInfodiv.Controls.Add(this.GetEmpInfoBlock(Childview));

                        this.PutInfoContainer(EmpInfodiv);

                        break;
                    case "BaseResponsibilityBlock":
                        Kingdee.ERP.Web.UI.WebControls.KDContainer BaseResponsibilityBlockdiv = this.ContainerFactory();
                        BaseResponsibilityBlockdiv.ColTitle = drv["FDefinedName"].ToString();
                        BaseResponsibilityBlockdiv.ExpTitle = drv["FDefinedName"].ToString();
                        BaseResponsibilityBlockdiv.ID = "KDContainerBaseResponsibility";
                        BaseResponsibilityBlockdiv.Controls.Add(this.GetBaseResponsibilityBlock());

                        this.PutInfoContainer(BaseResponsibilityBlockdiv);
                        break;
                    case "AppraiseGuideBlock":

                        Kingdee.ERP.Web.UI.WebControls.KDContainer AppraiseGuidediv = this.ContainerFactory();
                        // The guide text is shown only if the FAppraiseGuide field under fcode 4
                        // is displayed. The first matching row is read, so that row must exist.
                        Childview.RowFilter = string.Format("fcode = {0} and FRefFieldName = '{1}'", 4.ToString(), "FAppraiseGuide");

                        string visible = Childview[0]["FIsDisplay"].ToString();
                        Childview.RowFilter = string.Format("fcode = {0}", 4.ToString());
                        if (visible == "1")
                            AppraiseGuidediv.Controls.Add(this.GetAppraiseGuideBlock(AppraisePeriod));

                        AppraiseGuidediv.ColTitle = drv["FDefinedName"].ToString();
                        AppraiseGuidediv.ExpTitle = drv["FDefinedName"].ToString();
                        AppraiseGuidediv.ID = "KDContainerAppraiseGuid";
                        // The details icon is added only with a period, because its client call
                        // passes the period Id.
                        if (AppraisePeriod != null)
                        {
                            Kingdee.ERP.Web.UI.WebControls.KDIcon IconDetail = new Kingdee.ERP.Web.UI.WebControls.KDIcon();
                            IconDetail.ImagePath = _imgPath;
                            IconDetail.ImageName = "tbtn_text.gif";
                            IconDetail.ShowText = true;
                            IconDetail.Text = HRResource.GetResource("详细信息", "009036041092") ;
                            IconDetail.ToolTip = HRResource.GetResource("详细信息", "009036041092");
                            IconDetail.EnableServerEvent = false;
                            IconDetail.BehaviorPath = _behaviorPath;
                            IconDetail.ClientEvent = string.Format("showAppraiseGuid(\"{0}\")", AppraisePeriod.Id.ToString());
                            IconDetail.Width = new Unit("80px");
                            AppraiseGuidediv.ToolBars.Add(IconDetail);
                        }

                        PutInfoContainer(AppraiseGuidediv);

                        break;

                    case "AppraiseFormBlock":
                        Kingdee.ERP.Web.UI.WebControls.KDContainer AppraiseFormBlockdiv = this.ContainerFactory();
                        Childview.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", 2.ToString());

                        // This call only fills the column builders; the grid is added to the
                        // container below and configured later by Init_Spread.
                        GetAppraiseFormBlock(Childview);
                        AppraiseFormBlockdiv.ColTitle = drv["FDefinedName"].ToString();
                        AppraiseFormBlockdiv.ExpTitle = drv["FDefinedName"].ToString();
                        AppraiseFormBlockdiv.ID = "KDContainerAppraiseForm";

                        AppraiseFormBlockdiv.Controls.Add(KDSpread1);
                        Kingdee.ERP.Web.UI.WebControls.KDIcon IconLock = new Kingdee.ERP.Web.UI.WebControls.KDIcon();
                        IconLock.ImagePath = _imgPath;
                        IconLock.ImageName = "tbtn_lock.gif";
                        IconLock.ShowText = true;
                        IconLock.Text = HRResource.GetResource("固定列", "009036042401");
                        IconLock.ToolTip = HRResource.GetResource("固定列", "009036042401");
                        IconLock.EnableServerEvent = false;
                        IconLock.BehaviorPath = _behaviorPath;
                        // Handled on the client only, since EnableServerEvent is false.
                        IconLock.ClientEvent = "f_columnForzen()";
                        IconLock.Width = new Unit("80px");
                        AppraiseFormBlockdiv.ToolBars.Add(IconLock);

                        AppraiseFormBlockdiv.Height = Unit.Parse("400px");
                        PutEditContainer(AppraiseFormBlockdiv);
                        break;

                    case "WorkPlanSummaryBlock":

                        Kingdee.ERP.Web.UI.WebControls.KDContainer PlanSummaryBlock = this.ContainerFactory();
                        PlanSummaryBlock.ColTitle = drv["FDefinedName"].ToString();
                        PlanSummaryBlock.ExpTitle = drv["FDefinedName"].ToString();
                        PlanSummaryBlock.ID = "KDContainerAppraiseSummary";
                        // Container table for the work plan summary; header and rows are added by
                        // GetWorkPlanSummaryBlock from the type 0 structure of this scheme.
                        Table PeriodSummaryTable = new Table();
                        PeriodSummaryTable.BackColor = System.Drawing.Color.FromArgb(int.Parse("E8E8E3", System.Globalization.NumberStyles.HexNumber));
                        PeriodSummaryTable.Width = Unit.Parse("100%");
                        PeriodSummaryTable.Height = Unit.Parse("95%");
                        PeriodSummaryTable.CellPadding = 0;
                        PeriodSummaryTable.CellSpacing = 0;
                        PeriodSummaryTable.BorderWidth = Unit.Parse("1px");
                        PlanSummaryBlock.Controls.Add(PeriodSummaryTable);
                        GetWorkPlanSummaryBlock(schemeID, PeriodSummaryTable);

                        PlanSummaryBlock.Height = Unit.Parse("350px");
                        PutEditContainer(PlanSummaryBlock);

                        break;
                    case "AppraiseRemarkBlock":

                        Kingdee.ERP.Web.UI.WebControls.KDContainer AppraiseRemarkdiv = this.ContainerFactory();
                        AppraiseRemarkdiv.ColTitle = drv["FDefinedName"].ToString();
                        AppraiseRemarkdiv.ExpTitle = drv["FDefinedName"].ToString();
                        AppraiseRemarkdiv.ID = "KDContainerAppraiseRemark";

                        // Added as a container with no content, so the tab shows only its title
                        // and frame.
                        AppraiseRemarkdiv.Height = Unit.Parse("150px");
                        PutEditContainer(AppraiseRemarkdiv);
                        break;

                    case "AppraiseLevelBlock":

                        // With category and send type 5 the rating-level block is left out
                        // entirely.
                        if (KPICategoryAndSendType == "5")
                            break;

                        Kingdee.ERP.Web.UI.WebControls.KDContainer AppraiseLeveldiv = this.ContainerFactory();
                        Childview.RowFilter = string.Format("fcode = {0} and fisdisplay = 1", 3.ToString());

                        AppraiseLeveldiv.Controls.Add(this.GetAppraiseLevelBlock(Childview, this.AppraisePeriod));
                        AppraiseLeveldiv.ColTitle = drv["FDefinedName"].ToString();
                        AppraiseLeveldiv.ExpTitle = drv["FDefinedName"].ToString();

                        AppraiseLeveldiv.ID = "KDContainerAppraiseLevel";

                        AppraiseLeveldiv.Height = Unit.Parse("150px");
                        PutEditContainer(AppraiseLeveldiv);


                        break;

                    case "ViewConfirmBlock":
                        Kingdee.ERP.Web.UI.WebControls.KDContainer ViewConfirmdiv = this.ContainerFactory();
                        ViewConfirmdiv.ColTitle = drv["FDefinedName"].ToString();
                        ViewConfirmdiv.ExpTitle = drv["FDefinedName"].ToString();
                        ViewConfirmdiv.ID = "ViewConfirmBlock";

                        // Created here and passed in so GetViewConfirmBlock can fill it, and both
                        // end up in the same container.
                        HtmlInputHidden ViewConfirmBlockHidden = new HtmlInputHidden();


                        ViewConfirmdiv.Controls.Add(this.GetViewConfirmBlock(schemeID, ViewConfirmBlockHidden));
                        ViewConfirmdiv.Controls.Add(ViewConfirmBlockHidden);
                        ViewConfirmdiv.Height = Unit.Parse("350px");
                        PutEditContainer(ViewConfirmdiv);

                        break;
                    // Any unrecognised block name still gets an empty tab; all such tabs share the
                    // ID KDContainerex.
                    default:
                        Kingdee.ERP.Web.UI.WebControls.KDContainer divex = this.ContainerFactory();
                        divex.ColTitle = drv["FDefinedName"].ToString();
                        divex.ExpTitle = drv["FDefinedName"].ToString();
                        divex.ID = "KDContainerex";
                        divex.Height = Unit.Parse("150px");
                        PutEditContainer(divex);
                        break;
                }
            }
            #endregion
            #region 设置容器由平到列

            // Spans the first cell of rows 0 and 2 across however many info cells row 1 received;
            // for example, three info blocks give colSpan 3.
            int colNum = this.tbInfo.Rows[1].Cells.Count;
            string s = colNum.ToString();

            this.tbInfo.Rows[0].Cells[0].Attributes.Add("colSpan", s);
            this.tbInfo.Rows[2].Cells[0].Attributes.Add("colSpan", s);
            #endregion


                

            // Reuses the top-level view with a new filter. At least one fcode 5 ShowStyle row must
            // exist, and its FDefinedName becomes FormStyle.
            view.RowFilter = string.Format("fcode = {0} and FRefFieldName = '{1}'", 5.ToString(), "ShowStyle");
            this.FormStyle = view[0]["FDefinedName"].ToString();

        }

        /// <summary>
        /// 内容块工厂
        /// </summary>
        /// <returns>内容块容器</returns>
        Kingdee.ERP.Web.UI.WebControls.KDContainer ContainerFactory()
        {
            // Shared defaults for every block. Callers set the ID, titles and usually Height
            // afterwards, and PutInfoContainer overrides Height with 150px.
            Kingdee.ERP.Web.UI.WebControls.KDContainer wbc = new Kingdee.ERP.Web.UI.WebControls.KDContainer();
            wbc.BehaviorPath = "../workflow/Behaviors/";
            wbc.ImagesPath = "../workflow/images/";

            wbc.Width = Unit.Parse("100%");
            wbc.TitleWidth = Unit.Parse("200px");
            return wbc;
        }

        /// <summary>
        /// 设置信息显示块
        /// </summary>
        /// <param name="container">KDCONTAINER</param>
        void PutInfoContainer(Kingdee.ERP.Web.UI.WebControls.KDContainer container)
        {
            // Each info block becomes a new cell of tbInfo row 1 with a fixed 150px height; the
            // row width is reset to 30% on every call.
            TableCell infoCell = new TableCell();
            container.Height = Unit.Parse("150px");
            infoCell.Controls.Add(container);
            this.tbInfo.Rows[1].Width = Unit.Parse("30%");
            this.tbInfo.Rows[1].Cells.Add(infoCell);

        }
        /// <summary>
        /// 设置编辑区域显示块
        /// </summary>
        /// <param name="container">KDCONTAINER</param>
        void PutEditContainer(Kingdee.ERP.Web.UI.WebControls.KDContainer container)
        {
            // Inserts a tab at (count - 1) / 2; for example, 5 existing items give index 2. It
            // then sets the ID on the item at the old count, taking that to be the new one.
            // Containers are appended to EditInfo in call order.
            int tabCount = KDTabStrip1.Items.Count;
            int index = ((tabCount - 1) / 2);
            container.Style.Add("margin-top", "5px");
            KDTabStrip1.AddItem(index, container.ColTitle);
            KDTabStrip1.Items[tabCount].ID = container.ID;
            EditInfo.Controls.Add(container);

        }
        #endregion

        #region 组件 HTML需求
        /// <summary>
        /// 创建表单输入内容块
        /// </summary>
        /// <param name="fieldName">字段名称</param>
        /// <param name="fieldValue">字段值</param>
        /// <returns>表单内容HTML</returns>
        string GetFieldHtml(string fieldName, string fieldValue)
        {
            // Same escaping of line breaks as in the rating-level rows. Empty labels and values
            // become &nbsp; so that the cells keep their height.
            fieldName = fieldName.Replace("\n", "\\n").Replace("\r", "\\r");
            // Label and value cells take 15% and 35%, so two pairs fill one row of the employee
            // table.
            string template = "<td width=15% class = \"infoTh\">{0}</td><td class = \"infoTd\" width = 35%>{1}</td>";

            return string.Format(template
                                ,fieldName == string.Empty ? "&nbsp;" : fieldName
                                ,fieldValue == string.Empty ? "&nbsp;" : fieldValue);
        }
        /// <summary>
        /// 获取人员信息块
        /// </summary>
        /// <param name="contentConfig">当前配置内容</param>
        /// <returns></returns>
        Control GetEmpInfoBlock(DataView contentConfig)
        {
            // Two label/value pairs per row: for example, 5 fields give 3 rows and 6 slots, and
            // the sixth slot is an empty pair. A new row starts at every even slot. With no fields
            // the loop does not run and only the closing tag is added.
            int RowColumnCount = (int)Math.Ceiling(contentConfig.Count / 2.0);
            string htmlRowCol = "";
            for (int i = 0; i < RowColumnCount * 2; i++)
            {
                if (i == 0)
                {
                    htmlRowCol = htmlRowCol + "<tr>";
                }
                else if (i % 2 == 0)
                {
                    htmlRowCol = htmlRowCol + "</tr><tr>";
                }

                if (i < contentConfig.Count)
                {
                    string fieldName = contentConfig[i].Row["FDefinedName"].ToString() + ":";
                    // The preview has no employee, so every value is empty and renders as &nbsp;
                    // after its label and colon.
                    string fieldValue = string.Empty;

                    htmlRowCol = htmlRowCol + this.GetFieldHtml(fieldName, fieldValue);
                }
                else
                {
                    htmlRowCol = htmlRowCol + this.GetFieldHtml(string.Empty, string.Empty);
                }
            }
            htmlRowCol = htmlRowCol + "</tr>";

            Literal EmpInfoTable = new Literal();
            EmpInfoTable.Text = "<table width=\"100%\" class = \"infoEmpTable\" cellpadding=0 cellspacing=3>" + htmlRowCol + "</table>";


            return EmpInfoTable;
        }
        /// <summary>
        /// 获取岗位要求块
        /// </summary>
        /// <returns></returns>
        Control GetBaseResponsibilityBlock()
        {
            // In the preview this is always an empty read-only textarea.
            string responsibilityText = "";

            string template="<textarea  name=txtActor readonly=readonly class = baseresponsibilitytextarea >{0}</textarea>";

            Literal ValBaseResponsibilityBlock = new Literal();

            ValBaseResponsibilityBlock.Text = string.Format(template,responsibilityText);

            return ValBaseResponsibilityBlock;
        }
        /// <summary>
        /// 获取评估说明块
        /// </summary>
        /// <param name="period">考核期</param>
        /// <returns>评估说明HTML</returns>
        Control GetAppraiseGuideBlock(Period period)
        {
            Literal tbGuide = new Literal();
            // Without a period the literal stays empty; otherwise the guide text is followed by
            // the attachment links.
            if (period != null)
            {
                tbGuide.Text = GetAppraiseGuideInfo(period) + "<br>" + GetAttachmentFile(period.Id);
            }
           
            return tbGuide;
        }
        /// <summary>
        /// 获取评估说明
        /// </summary>
        /// <param name="period">考核期</param>
        /// <returns></returns>
        string GetAppraiseGuideInfo(Period period)
        {
            string tbGuideText = "";
            if (period != null)
            {
                tbGuideText = period.AppriaseGuide;
            }
               
            return tbGuideText;
        }
         
        /// <summary>
        /// 获取附件
        /// </summary>
        /// <param name="periodID">考核期ID</param>
        /// <returns>附件列表</returns>
        string GetAttachmentFile(Guid periodID)
        {
            // Links at most two attachments of the period, each after a <br>. A third row appends
            // "..." and stops, so four files give two links and an ellipsis. File names are
            // HTML-encoded, and the FID goes into the client GOTO call.
            DataTable dt = PubAttachmentFile.GetListBySourceId("AppGuideAttachment", periodID.ToString());
            string template = "<a style=\"COLOR: blue;cursor:hand; TEXT-DECORATION: underline\" href=javascript:GOTO(\"{0}\")>{1}</a>";
            StringBuilder fileList = new StringBuilder();
            short index = 0;
            foreach (DataRow dataRow in dt.Rows)
            {
                ++index;
                if (index > 2)
                {
                    fileList.Append("...");
                    break;
                }

                fileList.Append("<br>");
                fileList.Append(string.Format(template
                                            , dataRow["FID"].ToString()
                                            , HttpUtility.HtmlEncode(dataRow["FFileName"].ToString())));
            }


            return fileList.ToString();
        }
  
        /// <summary>
        /// 获取目标块
        /// 目标个数不一定，所以目标块不是htmltable结构
        /// </summary>
        /// <param name="contentConfigDataView">内容配置的数据视图</param>
        /// <returns>目标块</returns>
        string GetAppraiseFormBlock(DataView contentConfigDataView)
        {
            // Appends one column per configured form field to all four builders and counts them in
            // ObjectColCount.
            string weightType = ObjectiveWeightType;
            short objectCol = 0;
            foreach (DataRowView item in contentConfigDataView)
            {
                // Skips ObjectiveWeight when the weight type is "1" and ObjectiveMaxScore when it
                // is "0"; with any other type both fields pass.
                if ((!(weightType == "1" && item["FRefFieldName"].ToString() == "ObjectiveWeight"))
                    && (!(weightType == "0" && item["FRefFieldName"].ToString() == "ObjectiveMaxScore")))
                {
                    // A max-score field reuses the ObjectiveWeight key with Number type, so it
                    // fills the same data column as the weight. For example, type 1 shows one
                    // ObjectiveWeight column titled with the max-score name.
                    if (item["FRefFieldName"].ToString() == "ObjectiveMaxScore")
                    {
                        _sbSpreadColHeadKey.Append("|ObjectiveWeight");
                        _sbSpreadColHeadName.Append("|" + item["FDefinedName"].ToString());
                        _sbSpreadColHeadType.Append("|ObjectiveWeight=Number");
                        _sbSpreadColHeadWidth.Append("|10");
                    }
                    else
                    {
                        if (item["FRefFieldName"].ToString() == "ObjectiveWeight")
                        {
                            _sbSpreadColHeadKey.Append("|" + item["FRefFieldName"].ToString());
                            _sbSpreadColHeadName.Append("|" + item["FDefinedName"].ToString());
                            _sbSpreadColHeadType.Append("|" + item["FRefFieldName"].ToString() + "=Percent");
                            _sbSpreadColHeadWidth.Append("|10");
                        }
                        else if (item["FRefFieldName"].ToString() == "ObjectiveContent")
                        {
                            _sbSpreadColHeadKey.Append("|" + item["FRefFieldName"].ToString());
                            _sbSpreadColHeadName.Append("|" + item["FDefinedName"].ToString());
                            _sbSpreadColHeadType.Append("|" + item["FRefFieldName"].ToString() + "=Percent");
                            _sbSpreadColHeadWidth.Append("|20");

                        }
                        else if (item["FRefFieldName"].ToString() == "ProcessSummary" ||
                            item["FRefFieldName"].ToString() == "ProcessAppraise" ||
                            item["FRefFieldName"].ToString() == "ProcessGrade")
                        {
                            _sbSpreadColHeadKey.Append("|" + item["FRefFieldName"].ToString());
                            _sbSpreadColHeadName.Append("|" + item["FDefinedName"].ToString());
                            _sbSpreadColHeadType.Append("|" + item["FRefFieldName"].ToString());
                            _sbSpreadColHeadWidth.Append("|18");
                        }
                        else
                        {
                            _sbSpreadColHeadKey.Append("|" + item["FRefFieldName"].ToString());
                            _sbSpreadColHeadName.Append("|" + item["FDefinedName"].ToString());
                            _sbSpreadColHeadType.Append("|" + item["FRefFieldName"].ToString());
                            _sbSpreadColHeadWidth.Append("|10");
                        }
                    }

                    // Counts only fields that passed the weight-type filter.
                    objectCol++;
                }
            }

            ObjectColCount = objectCol.ToString();

            return "AppraiseFormBlock";
        }
        /// <summary>
        /// 绩效计划评价表
        /// </summary>
        /// <param name="schemeID">模板ID</param>
        /// <param name="periodSummaryTable">容器</param>
        void GetWorkPlanSummaryBlock(Guid schemeID, Table periodSummaryTable)
        {
            // Reads the type 0 structure of the scheme and keeps its XML in hdPeriodSummaryData,
            // so the page carries the same structure it was drawn from.
            APConfigurePeriodSummary periodSummaryConfig = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, 0);
            hdPeriodSummaryData.Value = periodSummaryConfig.PeriodSummaryStruct;

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, external references in the XML are not fetched.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(hdPeriodSummaryData.Value);

            // The scheme/Col node must exist; its pipe-separated text gives the column titles, and
            // each scheme/Rows/Row holds one row's pipe-separated cells.
            string sHeader = xmldoc.SelectSingleNode("scheme/Col").InnerXml;

            BuildPeriodSummaryHeader(sHeader, periodSummaryTable);
            XmlNodeList periodSummaryNodes = xmldoc.SelectNodes("scheme/Rows/Row");
            ShowPeriodSummaryData(periodSummaryNodes, sHeader, periodSummaryTable);
        }
        /// <summary>
        /// 绩效计划评价表头
        /// </summary>
        /// <param name="header">绩效计划评价表头</param>
        /// <param name="periodSummaryTable">绩效计划评价表容器</param>
        void BuildPeriodSummaryHeader(string header, Table periodSummaryTable)
        {
            TableRow headerRow = new TableRow();
            headerRow.Height = new Unit("28px");

            // "info" and empty titles become two spaces; for example, "info|Plan|Result" shows a
            // blank first header.
            string[] cellTitles = header.Split('|');
            for (int i = 0; i < cellTitles.Length; i++)
            {
                if (cellTitles[i] == "info")
                {
                    cellTitles[i] = "  ";
                }

                if (cellTitles[i] == "")
                {
                    cellTitles[i] = "  ";
                }
            }

            AddCells(headerRow, cellTitles);
            periodSummaryTable.Rows.Add(headerRow);
        }
        /// <summary>
        /// 绩效计划评价表头
        /// </summary>
        /// <param name="tempTable">绩效计划评价表容器</param>
        /// <param name="tbRow">绩效计划评价表属性</param>
        /// <param name="cellNames">绩效计划评价表文本</param>
        void AddCellsViewConfirm(Table tempTable,TableRow tbRow, XmlNodeList cellNames)
        {
            // The first title gets 15%, and with more than three columns each other column gets
            // 80% divided by (count - 2) using integer division; for example, 5 columns give 80/3
            // = 26%. Column 1 is then narrowed to 5%, and columns 1 and 2 are hidden when the
            // table's IsUseConfirm attribute is "false".
            int colNumber = 0;
            foreach (XmlNode name in cellNames)
            {
                TableCell cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Attributes.Add("Align", "center");
                cell.Attributes.Add("NoWrap", "true");
                // Matched by text, so any later title equal to the first also gets 15%.
                if (name.InnerText == cellNames[0].InnerText)
                {
                    cell.Width = Unit.Percentage(15);
                }
                else if (cellNames.Count > 3)
                {
                    cell.Width = Unit.Percentage(80 / (cellNames.Count - 2));
                }

                cell.Text = name.InnerText;
                if (colNumber == 1)
                {
                    cell.Width = Unit.Parse("5%");
                    
                }
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    if (colNumber == 1 || colNumber == 2)
                    {
                        cell.Style.Add("display", "none");
                    }
                }
                tbRow.Cells.Add(cell);
                colNumber++;
            }
        }
        /// <summary>
        /// The first title gets 15%, and every other title gets 85% divided by the rest using
        /// integer division; for example, 4 titles give 85/3 = 28%. The first-title test compares
        /// text, so repeats of that title also get 15%.
        /// </summary>
        void AddCells(TableRow tbRow,string[] cellNames)
        {
            TableCell cell;
            foreach (string name in cellNames)
            {
                cell = new TableCell();
                cell.BorderWidth = new Unit("1px");
                cell.Attributes.Add("Align", "center");
                cell.Attributes.Add("NoWrap", "true");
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
        /// Row numbers start at 1 because row 0 is the header. The first cell is plain text, and
        /// each further cell becomes a text box named after its header. For example, header
        /// "info|Plan" and row "Task|x" give box Plan_1 holding x. A row with more cells than the
        /// header runs past cellHeaders and throws.
        /// </summary>
        void ShowPeriodSummaryData(XmlNodeList periodSummaryNodes, string sHeader, Table periodSummaryTable)
        {
            int RowIndex = 1;
            foreach (System.Xml.XmlNode item in periodSummaryNodes)
            {
                TableRow tbrow = new TableRow();
                string[] cellTexts = item.InnerXml.Split('|');
                string[] cellHeaders = sHeader.Split('|');

                TableCell firstcell = new TableCell();
                firstcell.BorderWidth = new Unit("1px");
                firstcell.Text = cellTexts[0];
                tbrow.Cells.Add(firstcell);
                for (int colIndex = 1; colIndex < cellTexts.Length; colIndex++)
                {
                    tbrow.Cells.Add(this.GetInputCell((RowIndex).ToString(), cellHeaders[colIndex], cellTexts[colIndex]));
                }
                periodSummaryTable.Rows.Add(tbrow);
                RowIndex++;
            }
        }

        /// <summary>
        /// Builds a multi-line text box that fills the cell. Pasting is cancelled, and key presses
        /// go to the client f_disableShift220 handler. The ID joins the header text and row number,
        /// so headers must differ to keep IDs distinct.
        /// </summary>
        TableCell GetInputCell(string rowNumber, string fieldName, string dataText)
        {
            TableCell input = new TableCell();
            input.BorderWidth = new Unit("1px");
            System.Web.UI.WebControls.TextBox field = new System.Web.UI.WebControls.TextBox();
            field.CssClass = "textArea";
            field.ID = fieldName + "_" + rowNumber;
            field.TextMode = TextBoxMode.MultiLine;
            field.Text = dataText;
            field.Width = Unit.Percentage(99);
            field.Height = Unit.Percentage(100);
            field.Attributes["onkeydown"] = "javascript:f_disableShift220();";
            field.Attributes["onpaste"] = "javascript:return false;";
            field.ReadOnly = false;
            input.Wrap = false;
            input.Controls.Add(field);
            return input;
        }

        #endregion


        #region 评估视图 Block显示
        /// <summary>
        /// 获取当前绩效考核体系中的考核等级及特定员工默认考核等级
        /// </summary>
        /// <param name="periodID">考核期ID</param>
        /// <param name="empID">员工ID</param>
        /// <returns>考核等级列表</returns>
        private DataTable GetAppraiseLevelInfo(Guid periodID, Guid empID)
        {
            // Returns the rating levels of the period's system for the employee, as supplied by
            // the configuration item layer.
            return APConfigureItemObjective.GetAppraiseLevelInfoForCustom(periodID, empID);
        }
        /// <summary>
        /// 获取下拉菜单控件HTML代码
        /// </summary>
        /// <param name="id">控件ID</param>
        /// <param name="dataTable">列表数据源</param>
        /// <param name="selectValue">当前值</param>
        /// <returns>下拉菜单控件HTML代码</returns>
        string GetAppraiseLevelControl(string id, DataTable dataTable, string selectValue)
        {
            // Starts with an empty option so no level need be chosen. An option is marked selected
            // when its ID text equals selectValue exactly.
            string template = "<select id=\"{0}\"  name=\"select\" style=\"width:100%\" size=\"1\"><option value=\"\"></option>{1}</select>";

            StringBuilder options = new StringBuilder();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (selectValue == dataRow["ID"].ToString())
                {
                    options.Append(string.Format("<option value=\"{0}\" selected=\"selected\">{1}</option>", dataRow["ID"].ToString(), dataRow["Name"].ToString()));
                }
                else
                {
                    options.Append(string.Format("<option value=\"{0}\" >{1}</option>", dataRow["ID"].ToString(), dataRow["Name"].ToString()));
                }
            }

            return string.Format(template, id, options.ToString());
        }
        /// <summary>
        /// 获取录入框
        /// </summary>
        /// <param name="controlStatus">控制状态</param>
        /// <param name="id">控件ID</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>录入框</returns>
        string GetTextBoxHtml(short controlStatus, string id, string defaultValue)
        {
            // Status 0 gives an editable box with the value, status 1 a read-only box with the
            // value, and any other status a read-only empty box.
            string htmltext = "";
            if (controlStatus == 0)
            {
                htmltext = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\"  class = \"kdtext1\" style=\"width:100%\"/>", id, defaultValue);
            }
            else if (controlStatus == 1)
            {
                htmltext = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext1\" readonly style=\"width:100%\"/>", id, defaultValue);
            }
            else
            {
                htmltext = string.Format("<input type=\"text\" id=\"{0}\" value=\"{1}\" class = \"kdtext1\" readonly style=\"width:100%\"/>", id, "");
            }

            return htmltext;
        }
        string GetAppraiseLevelTableTr(string fieldName, string fieldValue)
        {
            // An empty name becomes &nbsp;; the value is inserted as given because it already
            // holds control HTML.
            fieldName = fieldName.Replace("\n", "\\n").Replace("\r", "\\r");
            string template = "<tr><td width=20% class = \"infoTh\">{0}</td><td class = \"infoTd\" width=80%>{1}</td></tr>";

            return string.Format(template
                                , fieldName == string.Empty ? "&nbsp;" : fieldName
                                , fieldValue);
        }
        /// <summary>
        /// 获取考核等级块
        /// </summary>
        /// <param name="configView">配置块视图</param>
        /// <param name="period">考核期</param>
        /// <returns>考核等级块</returns>
        Control GetAppraiseLevelBlock(DataView configView, Period period)
        {
            // One table row per configured field. AppraiseLevel becomes a drop-down or text box,
            // FSelfAffirm and FSuperiorAffirm become their own text boxes, and any other field
            // gets the confirm-date box.
            StringBuilder levelbuilder = new StringBuilder();
            foreach (DataRowView drv in configView)
            {
                string dataType = drv.Row["FRefFieldName"].ToString();
                string fieldText="";
                string defaultValue="";
                string processResult="";
                if (dataType == "AppraiseLevel")
                {
                    Guid empId = Guid.Empty;
                    defaultValue = empId.ToString();
                    processResult = "";
                    short controlStatus = 0;

                    if (controlStatus == 0)
                    {
                        // The drop-down needs a period and option-select input mode; its items are
                        // the levels of the level group of the period's solution.
                        if (AppraisePeriod != null && AppraiseSolution.AppraiseLevelInputMode == AppraiseLevelInputModeEnum.OptionSelect)
                        {
                            fieldText = this.GetAppraiseLevelControl("AppraiseSelectBox", LevelScore.List(period.Solution.AppraiseLevelGroupId), defaultValue);
                        }
                        else
                        {
                            fieldText = this.GetTextBoxHtml(0, "AppraiseTextBox", processResult);
                        }
                    }
                }
                else if (dataType == "FSelfAffirm")
                {
                    processResult = "";

                    fieldText = this.GetTextBoxHtml(0, "SelfAffirmTextBox", processResult);
                }
                else if (dataType == "FSuperiorAffirm")
                {
                    processResult = "";
                    fieldText = this.GetTextBoxHtml(0, "SuperiorAffirmTextBox", processResult);
                }
                else
                {
                    processResult = "";
                    fieldText = this.GetTextBoxHtml(0, "ConfirmdateTextBox", processResult);
                }

                levelbuilder.Append(this.GetAppraiseLevelTableTr(drv.Row["FDefinedName"].ToString(), fieldText));
            }

            Literal tbLevel = new Literal();
            tbLevel.Text = string.Format("<table id =AppraiseLevelBlock class = \"infoLevelTable\" cellpadding=0 cellspacing=3 width=100% >{0}</table>", levelbuilder.ToString());

            return tbLevel;
        }
        /// <summary>
        /// 获取评估备注块
        /// </summary>
        /// <param name="empID">员工ID</param>
        /// <param name="periodID">考核期ID</param>
        /// <param name="remarkTable">备注块</param>
        void GetAppraiseRemarkBlock(Guid empID, Guid periodID, HtmlTable remarkTable)
        {
            HtmlTextArea remark = new HtmlTextArea();

            remark.ID = "remark";
        }
        #endregion

        /// <summary>
        /// Builds the view-confirm table from the type 1 structure of the scheme and stores its XML
        /// in the hidden input supplied by the caller. That input must be an HtmlInputHidden,
        /// because it is cast.
        /// </summary>
        private Control GetViewConfirmBlock(Guid schemeID, Control controlHidden)
        {
            Table viewConfirmTable = new Table();
            viewConfirmTable.ID = "ViewConfirmBlock_Table";
            HtmlInputHidden viewConfirmHidden = (HtmlInputHidden)controlHidden;

            controlHidden.ID = "ViewConfirmBlock_Hidden";
            viewConfirmTable.BackColor = System.Drawing.Color.FromArgb(int.Parse("E8E8E3", System.Globalization.NumberStyles.HexNumber));
            viewConfirmTable.Width = Unit.Parse("100%");
            viewConfirmTable.Height = Unit.Parse("95%");
            viewConfirmTable.CellPadding = 0;
            viewConfirmTable.CellSpacing = 0;
            viewConfirmTable.BorderWidth = Unit.Parse("1px");
            
            APConfigurePeriodSummary periodSummaryConfig = APConfigurePeriodSummary.GetConfigurePeriodSummary(schemeID, 1);
            viewConfirmHidden.Value = periodSummaryConfig.PeriodSummaryStruct;

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(viewConfirmHidden.Value);
            // The scheme/IsUseConfirm node must exist. Its text sets the table attribute that
            // AddCellsViewConfirm and GetConfirmInputCell read to hide the confirm columns.
            if (xmldoc.SelectSingleNode("scheme/IsUseConfirm").InnerXml == "true")
            {
                viewConfirmTable.Attributes.Add("IsUseConfirm","true");
            }
            else
            {
                viewConfirmTable.Attributes.Add("IsUseConfirm", "false");
            }
            // Header texts and permissions are parallel lists over scheme/Cols/col, both indexed
            // by column number.
            XmlNodeList sHeaderList = xmldoc.SelectNodes("scheme/Cols/col/text");

            BuildViewConfirmHeader(sHeaderList, viewConfirmTable);
            XmlNodeList viewConfirmNode = xmldoc.SelectNodes("scheme/Rows/Row");
            XmlNodeList permissionNode = xmldoc.SelectNodes("scheme/Cols/col/permission");
            ShowViewConfirmData(viewConfirmNode, sHeaderList,permissionNode, viewConfirmTable);

            return viewConfirmTable;
        }
        void BuildViewConfirmHeader(XmlNodeList header, Table tempTable)
        {
            // Header row of fixed 28px height, with widths and hiding decided by
            // AddCellsViewConfirm.
            TableRow headerRow = new TableRow();
            headerRow.Height = new Unit("28px");
            AddCellsViewConfirm(tempTable,headerRow, header);
            tempTable.Rows.Add(headerRow);
        }
        void ShowViewConfirmData(XmlNodeList viewConfirmNodes, XmlNodeList sHeader,XmlNodeList permissionNode, Table tempTable)
        {
            // The first child of each Row child supplies the cell text. Column 0 is plain text,
            // and later columns get inputs that use the header and permission at the same index,
            // so no row may have more children than there are cols.
            int RowIndex = 1;
            foreach (XmlNode item in viewConfirmNodes)
            {
                TableRow tbrow = new TableRow();
                XmlNodeList cellTexts = item.ChildNodes;
                TableCell firstcell = new TableCell();
                firstcell.BorderWidth = new Unit("1px");
                firstcell.Text = cellTexts[0].FirstChild.InnerText;
                tbrow.Cells.Add(firstcell);
                for (int colIndex = 1; colIndex < cellTexts.Count; colIndex++)
                {
                    tbrow.Cells.Add(this.GetConfirmInputCell((RowIndex).ToString(), colIndex, sHeader[colIndex].InnerText, permissionNode[colIndex].InnerText, cellTexts[colIndex].FirstChild.InnerText,tempTable));
                }
                tempTable.Rows.Add(tbrow);
                RowIndex++;
            }
        }

        TableCell GetConfirmInputCell(string rowNumber,int colNum, string fieldName, string permission, string dataText,Table tempTable)
        {
            TableCell input = new TableCell();
            input.BorderWidth = new Unit("1px");


            // A ReadOnly query value of "true", in any letter case, locks every input; any other
            // value leaves the other rules in charge.
            bool readOnly = false;
            if (Request["ReadOnly"] != null && Request["ReadOnly"].Length > 0)
            {
                string strReadOnly = Request["ReadOnly"].ToLower();
                readOnly = strReadOnly == "true" ? true : false;
            }
            // Column 1 is a confirm checkbox, hidden with its cell when confirmation is not used.
            if (colNum == 1)
            {

                CheckBox field = new CheckBox();
                field.ID = fieldName + "_" + rowNumber;
                // A stored "1" shows as checked and locked, whatever the other settings are.
                if (dataText == "1")
                {
                    field.Checked = true;
                    field.Enabled = false;
                
                }
                if (readOnly  || Status==-1 )
                {
                    field.Enabled = false;
                }

                input.Wrap = false;
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    input.Style.Add("display", "none");
                }
                input.Attributes.Add("align", "center");
                input.Controls.Add(field);

                return input;
            }
            // All other columns are multi-line text boxes with the same key handler as the summary
            // block.
            System.Web.UI.WebControls.TextBox textBox = new System.Web.UI.WebControls.TextBox();
            textBox.CssClass = "textArea";
            textBox.ID = fieldName + "_" + rowNumber;
            textBox.TextMode = TextBoxMode.MultiLine;
            textBox.Text = dataText;
            textBox.Width = Unit.Percentage(99);
            textBox.Height = Unit.Percentage(100);
            textBox.Attributes["onkeydown"] = "javascript:f_disableShift220();";
            // Column 2 is always read-only and is hidden together with column 1 when confirmation
            // is not used.
            if (colNum == 2)
            {
                textBox.ReadOnly = true;
                if (tempTable.Attributes["IsUseConfirm"] == "false")
                {
                    input.Style.Add("display", "none");
                }
            }
            // Permission 2 columns are editable only when IsSelf is "2", and permission 1 columns
            // only when IsSelf is "1". For example, IsSelf "0" locks both.
            if (IsSelf != "2" && permission == "2")
                textBox.ReadOnly = true;
            if (IsSelf != "1" && permission == "1")
                textBox.ReadOnly = true;

            // The page-wide lock comes last, so it overrides the permission checks.
            if (readOnly || Status == -1)
            {
               textBox.ReadOnly = true;
            }

            input.Wrap = false;
            input.Controls.Add(textBox);

            return input;
        
        }

        /// <summary>
        /// Loads every configuration row of the scheme; InitPageFormConfig filters these rows by
        /// fcode, fisdisplay and FRefFieldName.
        /// </summary>
        private DataTable GetConfigBySchemeID(Guid schemeID)
        {
            APConfigureItemObjective ConfigureItemObject = new APConfigureItemObjective();
            return ConfigureItemObject.GetItemInfoData(schemeID, "");
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place for the page's Load event.
        /// </summary>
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
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
