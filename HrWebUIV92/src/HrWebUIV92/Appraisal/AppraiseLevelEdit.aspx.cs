/*
 * Page for entering appraisal levels for the performers submitted at one workflow activity. The
 * first GET reads ExamType, periodid and activityid from the query, loads the period and its
 * solution, keeps names, input mode and level group in view state, fills the two sort lists and
 * builds the KDSpread grid. The grid data comes in two steps: the performers submitted at the
 * activity node for the current employee are joined into a comma list, then their gather rows are
 * queried with the chosen sort. Saving reads three hidden fields that client script fills with
 * '$'-separated values, writes them, and rebuilds the grid. ltscript carries one-off JavaScript
 * (an alert or a return value) back to the browser.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;



namespace HrWebUIV92.Appraisal
{
    using Kingdee.ERP.Web.UI.WebControls;

    public partial class AppraiseLevelEdit : KDPoxyPage
    {
        #region 界面变量

        /// <summary>
        /// 考核方式
        /// </summary>
        private ExamTypeEnum ExamType
        {
            // Falls back to the personal exam type when view state has no value, e.g. before the
            // first load sets it.
            get
            {
                if (this.ViewState["ExamType"] != null)
                {
                    return (ExamTypeEnum)this.ViewState["ExamType"];
                }
                else
                {
                    return ExamTypeEnum.PersonAPExamType;
                }
            }
            set { this.ViewState["ExamType"] = value; }
        }
        /// <summary>
        /// 考核周期ID
        /// </summary>
        private Guid periodId
        {
            // Returns Guid.Empty until Page_Load sets it. If periodid is missing, Page_Load
            // returns before setting it.
            get
            {
                if (this.ViewState["periodId"] != null)
                {
                    return (Guid)this.ViewState["periodId"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set { this.ViewState["periodId"] = value; }
        }
        /// <summary>
        /// 考核周期名称
        /// </summary>
        protected string periodName
        {
            get
            {
                if (this.ViewState["periodName"] != null)
                {
                    return this.ViewState["periodName"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set { this.ViewState["periodName"] = value; }
        }
        /// <summary>
        /// 绩效方案名称
        /// </summary>
        protected string solutionName
        {
            get
            {
                if (this.ViewState["solutionName"] != null)
                {
                    return this.ViewState["solutionName"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set { this.ViewState["solutionName"] = value; }
        }
        /// <summary>
        /// 考核等级处理设置
        /// </summary>
        protected AppraiseLevelInputModeEnum inputMode
        {
            // Defaults to InputedByUser. Init_Spread uses it to choose between a plain level cell
            // and a level combo box, and it is also passed to the performer query.
            get
            {
                if (this.ViewState["inputMode"] != null)
                {
                    return (AppraiseLevelInputModeEnum)this.ViewState["inputMode"];
                }
                else
                {
                    return AppraiseLevelInputModeEnum.InputedByUser;
                }
            }
            set { this.ViewState["inputMode"] = value; }
        }

        /// <summary>
        /// 绩效方案等级组编号 
        /// </summary>
        private Guid appraiseLevelGroupId
        {
            // The level group whose levels fill the combo box. It is kept in view state so
            // lbSave_Click can rebuild the grid on a postback.
            get
            {
                if (this.ViewState["appraiseLevelGroupId"] != null)
                {
                    return (Guid)this.ViewState["appraiseLevelGroupId"];
                }
                else
                {
                    return Guid.Empty;
                }
            }
            set { this.ViewState["appraiseLevelGroupId"] = value; }
        }

        #endregion

        protected LinkButton lbSave;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAPGatherId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppraiseLevel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppraiseLevelId;

        /// <summary>
        /// Separator passed to SaveAppraiseLevel for splitting the hidden-field lists. The client
        /// script that fills them must use the same character.
        /// </summary>
        protected char splitFlag = '$';
        protected KDSpread KDSpread1;
        protected Literal ltscript;
        /// <summary>
        /// 排序项
        /// </summary>
        protected DropDownList ddlSortItem;
        /// <summary>
        /// 排序方式
        /// </summary>
        protected DropDownList ddlSortFlag;

        /// <summary>
        /// page_load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(AppraiseLevelEdit));
            // Literal text is kept in view state, so it is cleared each request; otherwise an
            // earlier alert or return value would be sent again on the next postback.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                ExamType = ExamTypeEnum.PersonAPExamType;
                if (Request["ExamType"] != null && Request["ExamType"] != "")
                {
                    // int.Parse throws on non-numeric text, and the resulting number is cast to
                    // the enum without a range check.
                    ExamType = (ExamTypeEnum)int.Parse(Request["ExamType"]);
                }
                if (Request["periodid"] == null || Request["periodid"] == "")
                {
                    // Without a period, only an alert is sent. The sort lists and the grid are
                    // never set up.
                    ltscript.Text = "alert('" + HRResource.GetResource("未能获取相应的考核周期", @"009036041491") + "');";
                    return;
                }
                periodId = new Guid(Request["periodid"]);
                Period period = Period.GetPeriod(periodId);

                periodName = period.Name;
                Solution solution = period.Solution;
                solutionName = solution.Name;
                inputMode = solution.AppraiseLevelInputMode;
                this.appraiseLevelGroupId = solution.AppraiseLevelGroupId;

                // Each item's position is the sortIndex that GetDataSources sends to
                // GetNeedInputLevelPerformers: 0 is target score, 1 is level, 2 is organisation
                // unit. Reordering these lines changes what gets sorted.
                this.ddlSortItem.Items.Add(HRResource.GetResource("绩效目标总分", @"009036041492"));
                this.ddlSortItem.Items.Add(HRResource.GetResource("绩效等级", @"009036041015"));
                this.ddlSortItem.Items.Add(HRResource.GetResource("组织单元", @"009036041493"));
                this.ddlSortItem.SelectedIndex = 0;
                // Index 0 maps to "ASC" and any other index to "DESC" in GetDataSources.
                this.ddlSortFlag.Items.Add(HRResource.GetResource("顺序", @"009036041494"));
                this.ddlSortFlag.Items.Add(HRResource.GetResource("逆序", @"009036041495"));
                this.ddlSortFlag.SelectedIndex = 0;

                Init_Spread(this.appraiseLevelGroupId);
            }
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"></see> 对象。</param>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbSave.Click += new EventHandler(lbSave_Click);
            this.ddlSortItem.SelectedIndexChanged += new EventHandler(ddlSortItem_SelectedIndexChanged);
            this.ddlSortFlag.SelectedIndexChanged += new EventHandler(ddlSortFlag_SelectedIndexChanged);
            this.Load += new EventHandler(Page_Load);
        }

        #endregion

        /// <summary>
        /// 初始化绩效等级录入列表
        /// </summary>
        /// <param name="appraiseLevelGroupId"></param>
        private void Init_Spread(Guid appraiseLevelGroupId)
        {

            KDSpread1.ExtentX = 8;
            KDSpread1.ExtentY = 58;
            KDSpread1.Width = "100%";
            KDSpread1.Height = "100%";
            KDSpread1.ShowSerialColumn = true;
            KDSpread1.AllowSort = true;
            KDSpread1.ShowColHeaders = true;
            KDSpread1.AllowRowMove = true;

            KDSpread1.CtrlID = "KDSpread1";
            string headTexts = "";
            string fieldTexts = "";
            string cellTypes = "";
            string widths = "";
            // FieldText, CellTypes and ColsWidth each list nine '|'-separated entries in the same
            // order, while HeaderText lists six. Organisation exams show unit, full name and
            // principal columns; personal exams show unit, position and performer.
            if (ExamType == ExamTypeEnum.OrgAPExamType)
            {
                headTexts = "ID" + HRResource.GetResource("|被考核组织单元|组织单元全名称|组织负责人|绩效目标总分|绩效等级", @"009036041496");
                fieldTexts = "ID|PerformerName|OrgFullName|PrincipalName|TargetScore|AppraiseLevel|Periodid|PerformerId|IsNotCanViewLevel";
                // When users type the level, AppraiseLevel is a plain cell. In the other mode it
                // becomes a combo box filled from the solution's level group.
                if (this.inputMode == AppraiseLevelInputModeEnum.InputedByUser)
                {
                    cellTypes = "ID|PerformerName|OrgFullName|PrincipalName|TargetScore=Float|AppraiseLevel|Periodid|PerformerId|IsNotCanViewLevel";

                }
                else
                {
                    cellTypes = "ID|PerformerName|OrgFullName|PrincipalName|TargetScore=Float|AppraiseLevel=ComboBox|Periodid|PerformerId|IsNotCanViewLevel";
                    DataTable levelData = LevelScore.List(appraiseLevelGroupId);
                    // The combo XML uses each level's Name as display text and its ID as the
                    // value.
                    string otherData = KDSpread.GetXMLByComboxData(levelData, "Name", "ID");
                    KDSpread1.ComboBoxDataSource_Str = "AppraiseLevel=" + otherData;
                }
                widths = "10|16|30|10|10|10|10|10|10";
            }
            else
            {
                headTexts = "ID" + HRResource.GetResource("|组织单元|职位|被考核人|绩效目标总分|绩效等级", @"009036041497");
                fieldTexts = "ID|OrgName|position|PerformerName|TargetScore|AppraiseLevel|Periodid|PerformerId|IsNotCanViewLevel";
                if (this.inputMode == AppraiseLevelInputModeEnum.InputedByUser)
                {
                    cellTypes = "ID|OrgName|position|PerformerName|TargetScore=Float|AppraiseLevel|Periodid|PerformerId|IsNotCanViewLevel";
                }
                else
                {
                    cellTypes = "ID|OrgName|position|PerformerName|TargetScore=Float|AppraiseLevel=ComboBox|Periodid|PerformerId|IsNotCanViewLevel";
                    DataTable levelData = LevelScore.List(appraiseLevelGroupId);
                    string otherData = KDSpread.GetXMLByComboxData(levelData, "Name", "ID");
                    KDSpread1.ComboBoxDataSource_Str = "AppraiseLevel=" + otherData;
                }
                widths = "10|20|16|16|10|10|10|10|10";
            }
            KDSpread1.HeaderText = headTexts;
            KDSpread1.FieldText = fieldTexts;
            KDSpread1.CellTypes = cellTypes;
            KDSpread1.ColsWidth = widths;
            // The data source is assigned after the layout properties. GetDataSources reads the
            // current sort list selections.
            KDSpread1.DataSource = GetDataSources();

        }
        /// <summary>
        /// 获取需要录入绩效等级的被考核者数据源
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataSources()
        {
            // new Guid throws if the activityid query value is missing or malformed. Because it is
            // read again on every postback, the query string must keep it.
            Guid activityId = new Guid(Request["activityid"]);
            string performerIds = "";
            Guid currEmpId = CurrentEmployee.ID;
            DataTable dt = ObjectiveActivityInstsActor.GetAllSubmitPerformersAtOneNode(activityId, currEmpId, ExamType);
            // Builds a comma list of performer ids, e.g. "a,b,c". With no rows it stays empty and
            // is still passed to the query.
            foreach (DataRow dr in dt.Rows)
            {
                if ("" != performerIds)
                    performerIds += ",";
                performerIds += dr["PerformerId"].ToString();
            }
            //获取要录入结果的所有被考核者
            int sortIndex = this.ddlSortItem.SelectedIndex;
            string sortFlag = this.ddlSortFlag.SelectedIndex == 0 ? "ASC" : "DESC";
            DataTable dtGather = new DataTable();
            // The empty DataTable created just above is replaced by the query result.
            dtGather = AppraiseGather.GetNeedInputLevelPerformers(periodId, performerIds, ExamType, sortIndex, sortFlag, this.inputMode);
            return dtGather;
        }

        /// <summary>
        /// 保存绩效等级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSave_Click(object sender, EventArgs e)
        {
            try
            {
                Guid currempId = CurrentEmployee.ID;
                // An empty hidden level-id list is passed as null rather than as an empty string.
                string levelId = hdAppraiseLevelId.Value.Length > 0 ? hdAppraiseLevelId.Value : null;
                // The save call is skipped when no gather ids were posted, but the success flag is
                // still set and the grid is still rebuilt.
                if (hdAPGatherId.Value != "")
                {
                    AppraiseGather.SaveAppraiseLevel(hdAPGatherId.Value, hdAppraiseLevel.Value, levelId, splitFlag, currempId);
                }
                // pageReturnValue is read by the client script. Init_Spread re-queries so the grid
                // shows the saved levels.
                ltscript.Text = "pageReturnValue='succeed';";
                Init_Spread(appraiseLevelGroupId);
            }
            catch (Exception arr)
            {
                // Any failure shows a generic alert and closes the window; the exception details
                // are not shown.
                ltscript.Text = "alert('" + HRResource.GetResource("保存失败！", @"009036039923") + "');window.close();";
            }
        }

        /// <summary>
        /// spread改变排序方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlSortItem_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Re-queries with the new sort selection and replaces only the grid's data source; the
            // layout is not rebuilt.
            KDSpread1.DataSource = GetDataSources();
        }

        /// <summary>
        /// spread改变排序方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlSortFlag_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Same as the sort-item handler; both lists are read together in GetDataSources.
            KDSpread1.DataSource = GetDataSources();


        }

    }
}
