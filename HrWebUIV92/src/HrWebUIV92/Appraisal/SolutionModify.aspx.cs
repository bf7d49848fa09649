/*
 * Edits one appraisal solution. Page_Load reloads the solution on every request, using the id from
 * the query string or from view state. On first load it fills the tabs of grids and option
 * controls from that solution, and on save it writes the posted choices back. Page_Load always
 * runs before any event handler, so each handler works on a fresh object. Hidden inputs carry
 * client-side choices and their previous values. Save compares these with the stored solution and
 * refuses mode changes that existing periods, objectives or workflows forbid. A refusal puts an
 * alert script into ltscript and restores the old selection.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Util;
using System.Collections;
using Kingdee.ERP.HRMS.Common.Msg;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Security;
using Kingdee.ERP.HRMS.BusinessFacade.CommonFunction;
using Kingdee.ERP.HRMS.SystemFrameworks;



namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Derives from the shared base page, whose PrepareResources and ConnectionInfo are used below.
    /// The protected control fields are bound to markup controls with the same IDs. The view-state
    /// properties that follow keep values across postbacks, while plain fields such as solution are
    /// rebuilt on every request.
    /// </summary>
    public class SolutionModify : Kingdee.HR.Base.KDBasePage
    {
        #region Class Members
        /// <summary>
        /// Script text written into the response. Handlers set it to an alert or showErrorMsg call.
        /// Page_Load clears it at the start of each request, so a message appears only once. A
        /// later assignment in the same request replaces an earlier one, because it holds a single
        /// string.
        /// </summary>
        protected Literal ltscript = new Literal();
        /// <summary>
        /// Read by the markup. justPeriodStatus sets it to "1" when the active period uses
        /// ObjectiveFormMode 1, or, when no period is active, when any period does. Nothing in this
        /// class sets it back to "0" during a request.
        /// </summary>
        protected string isShowFlowSet = "0";
        /// <summary>
        /// Localized start-mode labels, loaded in every Page_Load and returned by GetStartMode for
        /// each period row. _scheduledStart is used for FStartMode "1" and _ManualStart for all
        /// other values.
        /// </summary>
        private string _scheduledStart;
        private string _ManualStart;
        /// <summary>
        /// Lives for one request only. lbEmployeeSearch_Click sets it together with
        /// _surveyGroupForEmpSearch before rebinding, so dgSurveyGroupList_OnGetDataSource shows
        /// the search result. Page_Load resets it to false on every request.
        /// </summary>
        private bool _isEmployeeSearchFlag;
        private DataTable _surveyGroupForEmpSearch;

        protected RegularExpressionValidator Validator4;
        protected RegularExpressionValidator Validator3;
        protected RegularExpressionValidator Validator2;
        protected RegularExpressionValidator Validator6;
        protected RequiredFieldValidator Validator1;
        protected RequiredFieldValidator Validator7;
        protected RequiredFieldValidator Validator5;
        protected CheckBox chkPercent;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Label PeriodSendDownText;
        /// <summary>
        /// Set on the client. lbDoSender_Click changes the send-down display only when this value
        /// is "1".
        /// </summary>
        protected HtmlInputHidden hdSenddownFlag;
        protected HtmlInputHidden hdScoreOverrun;
        /// <summary>
        /// Used only for employee solutions (ExamType "0"). InitPage checks the box when the stored
        /// value is 1, and Save writes back 1 for checked and 0 for unchecked. chkNotViewAssigner
        /// follows the same rule.
        /// </summary>
        protected HtmlInputCheckBox chkNotViewSelf;
        protected HtmlInputCheckBox chkNotViewAssigner;
        /// <summary>
        /// Semicolon-joined assigner ids, in the same order as the names in txtAssigners. Save
        /// splits it on ';', and an empty value clears the stored list by passing null.
        /// </summary>
        protected HtmlInputHidden hdAssigners;
        /// <summary>
        /// Posted and previous values of the weight-overrun setting. Save compares the two to
        /// detect a change from "1" to "0", and copies the new value into hdOldWeightOverrun only
        /// after accepting it.
        /// </summary>
        protected HtmlInputHidden hdWeightOverrun;
        protected HtmlInputHidden hdOldWeightOverrun;
        protected TextBox txtAssigners;
        /// <summary>
        /// Filled from the tabIndexParam request value on first load when that value is present.
        /// </summary>
        protected HtmlInputHidden tabIndex;
        protected TextBox txtName;
        protected TextBox txtSequence;
        protected TextBox txtCompany;
        protected HtmlInputCheckBox appraiseMethod_objective;
        protected HtmlInputCheckBox appraiseMethod_survey;
        protected DropDownList ddlTimeSpan;
        /// <summary>
        /// Date strings from the client, parsed with DateTime.Parse in Save. An empty start becomes
        /// DateTime.MinValue, while an empty end leaves the stored ValidTo unchanged.
        /// </summary>
        protected HtmlInputHidden solution_valid_from;
        protected HtmlInputHidden solution_valid_to;
        /// <summary>
        /// Serialized unit selection in the form id~name|id~name. lknAddUnit_Click deserializes it.
        /// For unit solutions, dgPositionList_OnGetDataSource also passes it unchanged as the
        /// correlation filter.
        /// </summary>
        protected HtmlInputHidden arraySerializeText;
        protected HtmlInputHidden objectid;
        /// <summary>
        /// Comma-separated performer row ids to remove. lknRemovePosition_Click reads entry i of
        /// this list together with entry i of the '^'-separated hdSelectedNames, hdSelectedTypes,
        /// hdSelectedObjectIDs and hdCurObjectType lists.
        /// </summary>
        protected HtmlInputHidden removePositionArrayText;
        protected HtmlInputHidden periodDeletedList;
        /// <summary>
        /// justPeriodStatus sets it to "true" when a period is Active or the solution is closed.
        /// That value locks the form in Init_SetControlStatus and makes lknRemovePosition_Click
        /// check for running appraisals.
        /// </summary>
        protected HtmlInputHidden hdExistInvalidationPosition;
        protected HtmlInputHidden hdExistAppraisalPeriod;
        protected HtmlInputHidden hdSolutionClosed;
        /// <summary>
        /// Control-mode index picked on the client, "0" to "5", in the order Free, TypeAndNotSend,
        /// TypeAndSend, BatchAccessment, NotedDirectly, CompetencyDirectly. InitPage sets it and
        /// its Old, New and hdCurrUseKPICategory companions to the same stored index. Save puts the
        /// stored index back when it refuses a change.
        /// </summary>
        protected HtmlInputHidden hdKPICategoryAndSendType;
        /// <summary>
        /// Holds a WorkflowControlEnum member name as text, such as "WorkflowAndFormula". Save
        /// compares it with the stored enum and writes the accepted name back.
        /// </summary>
        protected HtmlInputHidden hdWorkflowControlType;
        protected HtmlInputHidden hdKPICategoryAndSendTypeNew;
        protected HtmlInputHidden hdKPICategoryAndSendTypeOld;
        protected HtmlInputHidden hdWorkflowControlTypeNew;
        /// <summary>
        /// Copy of labScoreMetric: the maximum score of the selected level-score group, formatted
        /// with two decimals. Under preset weights with group scoring, Save parses it into
        /// MaxScore.
        /// </summary>
        protected HtmlInputHidden hdScoreMetric;
        /// <summary>
        /// Comma lists of employee ids (hdAlertEmpIds) and position ids (hdAlertPositionIds). For
        /// employee solutions the first non-empty list becomes the correlation filter of the
        /// performer grid, with employees taking precedence.
        /// </summary>
        protected HtmlInputHidden hdAlertEmpIds;
        protected HtmlInputHidden hdAlertPositionIds;
        protected HtmlInputHidden hdAlertUnitIds;
        protected HtmlInputHidden hdCurrUseKPICategory;
        /// <summary>
        /// When non-empty, rebinding the survey-group grid searches by PerformerSearchId before
        /// falling back to the full list.
        /// </summary>
        protected HtmlInputHidden hdIsQueryObject;
        protected HtmlInputHidden hdCurObjectType;
        protected HtmlInputHidden hdFormulaId;
        protected HtmlInputHidden hdPeriodKPIId;
        /// <summary>
        /// Id of the Active period found by justPeriodStatus. Removal and GetExamStatus look up
        /// appraisal gathers in this period.
        /// </summary>
        protected HtmlInputHidden hdPeriodID;
        protected HtmlInputHidden hdSelectedNames;
        protected HtmlInputHidden hdSelectedTypes;
        protected HtmlInputHidden hdSelectedObjectIDs;
        /// <summary>
        /// Client-side mirror of rbnObjectiveWeightType: "0" for PreSet and "1" for Free. InitPage
        /// and Save both refresh it.
        /// </summary>
        protected HtmlInputHidden hdObjectiveWeightType;
        protected HtmlInputHidden company_id;
        /// <summary>
        /// Item 0 (superior plus subordinate) maps to CreateTogether and item 1 (superior only) to
        /// OnlyCreateBySuperior. The items are added in InitialGrid.
        /// </summary>
        protected RadioButtonList rbnObjectiveCreateMode;
        /// <summary>
        /// Item 0 means yes, item 1 no. When yes is chosen, rbNolimit, rbFromTo or rbRange decides
        /// how the period total may be edited.
        /// </summary>
        protected RadioButtonList rbnIsEditTotalScore;
        protected Kingdee.Web.UI.WebControls.KDGrid dgPositionList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgGroupList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgSurveyGroupList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgPeriodList;
        protected Kingdee.Web.UI.WebControls.KDGrid dgWorkflow;
        protected Kingdee.Web.UI.WebControls.KDGrid dgAppealWorkflow;
        protected TextBox txtMiniScore;
        protected TextBox txtMaxScore;
        protected TextBox txtRemark;
        protected Label labScoreMetric;
        protected TextBox txtSolutionMetric;
        protected TextBox txtEditRange;
        protected TextBox txtEditMin;
        protected TextBox txtEditMax;
        protected TextBox txtAppraiseMethod_objective;
        protected TextBox txtAppraiseMethod_survey;
        protected RadioButton rbFromTo;
        protected RadioButton rbRange;
        protected RadioButton rbNolimit;
        protected RadioButton rbLevelScore;
        protected RadioButton rbLevelScoreFromTo;
        protected LinkButton lknSave;
        protected LinkButton lknSave360;
        protected LinkButton lknRemovePosition;
        protected LinkButton lknAddPosition;
        protected LinkButton lknAddEmployee;
        protected LinkButton lknAddUnit;
        protected LinkButton lbSetUnitManager;
        protected LinkButton lbProcess;
        protected LinkButton lbProcessDrop;
        protected LinkButton lknRemovePeriod;
        protected LinkButton lbPeriod;
        protected LinkButton lbSurveyGroup;
        protected LinkButton lbKPI;
        protected LinkButton lbEmployeeSearch;
        protected LinkButton lbRefresh;
        protected LinkButton lbInsertFormula;
        protected LinkButton lbDeleteFormula;
        protected LinkButton lbDoSender;
        protected LinkButton lbUnDoSender;
        /// <summary>
        /// Item 0 turns IsNeedProcessManage on, with the interval chosen in drdWeekPlanInterval.
        /// Item 1 turns it off.
        /// </summary>
        protected RadioButtonList rbnWeekPlan;
        /// <summary>
        /// Item 0 maps to ObjectiveWeightEnum.PreSet and item 1 to Free. Save and
        /// GetRadioBottonOperat reset it to the stored type whenever they refuse a change.
        /// </summary>
        protected RadioButtonList rbnObjectiveWeightType;
        /// <summary>
        /// AssessmentModeN stands for hidden control-mode index N-1. The FindControl lookup in Save
        /// and the scripts built by GetRadioBottonOperat depend on this numbering.
        /// </summary>
        protected RadioButton AssessmentMode1;
        protected RadioButton AssessmentMode2;
        protected RadioButton AssessmentMode3;
        protected RadioButton AssessmentMode4;
        protected RadioButton AssessmentMode5;
        protected RadioButton AssessmentMode6;
        /// <summary>
        /// Item 0 means no workflow with every indicator calculated by formula; item 1 means
        /// workflow with some indicators by formula. Only the TypeAndSend mode uses this choice,
        /// through hdWorkflowControlType.
        /// </summary>
        protected RadioButtonList rbnIsWorkflow;
        protected DropDownList drdWeekPlanInterval;
        protected CheckBox[] _checkboxies;
        protected TextBox[] _textboxies;
        protected TextBox[] _survey_name_textboxies;
        protected HtmlInputHidden[] _hiddens;
        protected HtmlInputHidden[] _survey_performer_list_hiddens;
        protected DropDownList ddlPeriod;
        /// <summary>
        /// Reloaded in every Page_Load from SolutionId. All handlers and grid callbacks read and
        /// change this one instance during the request.
        /// </summary>
        protected Solution solution;
        protected CheckBox chkEssentialityGroup;
        protected DropDownList ddlEssentialityGroup;
        protected DropDownList ddlLevelScoreGroup;
        protected DropDownList ddlAppLevelList;
        protected TextBox txtSolutionType;
        /// <summary>
        /// Survey send-mode radios. chk21 and chk22 are enabled only while chk20 is in use.
        /// lknSave360_Click reads all four states through chks.
        /// </summary>
        protected HtmlInputRadioButton chk10;
        protected HtmlInputRadioButton chk20;
        protected HtmlInputRadioButton chk21;
        protected HtmlInputRadioButton chk22;
        /// <summary>
        /// Comma-joined checked states of chk10, chk20, chk21 and chk22, in that order. For
        /// example, "false,true,true,false" stands for summaryInform.
        /// </summary>
        protected HtmlInputHidden chks;
        protected HtmlInputHidden hdSurveyMustMark;
        protected HtmlInputHidden hdSurveySelfMark;
        /// <summary>
        /// One-shot flag. lknAddUnit_Click sets it to "true". The next performer-grid data callback
        /// that finds objects with no default sender shows an alert and clears the flag.
        /// </summary>
        protected HtmlInputHidden allowalert;
        /// <summary>
        /// Posted confirm mode as an integer string. Page_Load refreshes hdOldAppLevelConfirmMode
        /// from the stored solution on every request, so Save sets hdIsHaveChange to "true"
        /// whenever the two differ.
        /// </summary>
        protected HtmlInputHidden hdAppLevelConfirmMode;
        protected HtmlInputHidden hdOldAppLevelConfirmMode;
        protected HtmlInputHidden hdIsHaveChange;
        /// <summary>
        /// "0" makes Save clear AppraiseLevelGroupId. Any other value takes the group from
        /// ddlAppLevelList. InitPage fills hdAppLevelGroupId only when the value is "1".
        /// </summary>
        protected HtmlInputHidden hdappLevelInputMode;
        protected HtmlInputHidden hdAppLevelGroupId;
        protected HtmlInputHidden hdSubordinateView;
        protected HtmlInputHidden hdSubmitMode;
        protected HtmlInputHidden hdUnitManager;
        /// <summary>
        /// Must hold an integer, because lknSave360_Click parses it with int.Parse before its try
        /// block.
        /// </summary>
        protected HtmlInputHidden hdCustomSequence;
        protected HtmlInputHidden hdForewarn;
        protected HtmlInputHidden hdSelfViewControl;
        /// <summary>
        /// initSendSurveyMode shows summaryPanel for employee solutions and summaryPanel_unit for
        /// unit solutions, never both.
        /// </summary>
        protected Panel summaryPanel;
        protected Panel summaryPanel_unit;
        /// <summary>
        /// Passed to LevelScoreGroup.List to choose which groups fill ddlLevelScoreGroup. Nothing
        /// in this class assigns it, so it is always 0.
        /// </summary>
        protected int pageType;
        /// <summary>
        /// Id of the evaluation-group row picked for deletion. An empty value makes
        /// lbDeleteGroupRecord_Click do nothing.
        /// </summary>
        protected HtmlInputHidden hdGroupId;
        protected LinkButton lbDeleteGroupRecord;

        /// <summary>
        /// Text saying whether the selected period's indicators have been sent down; empty until
        /// first set. Init_DDLPeriod, Save, the send-down handlers and the period-change handler
        /// refresh it.
        /// </summary>
        protected string PeriodSendDownDesc
        {
            get
            {
                if (ViewState["PeriodSendDownDesc"] == null)
                { return string.Empty; }
                return ViewState["PeriodSendDownDesc"].ToString();
            }
            set
            {
                ViewState["PeriodSendDownDesc"] = value;
            }
        }
        protected string UseEssentialityDesc
        {
            get
            {
                if (ViewState["UseEssentialityDesc"] == null)
                { return string.Empty; }
                return ViewState["UseEssentialityDesc"].ToString();
            }
            set
            {
                ViewState["UseEssentialityDesc"] = value;
            }
        }
        /// <summary>
        /// 1 when the selected period is sent down, otherwise 0. The getter casts the stored object
        /// straight to int, so only int values may be assigned.
        /// </summary>
        protected int PeriodSendDownType
        {
            get
            {
                if (ViewState["PeriodSendDownType"] == null)
                { return 0; }
                return (int)ViewState["PeriodSendDownType"];
            }
            set
            {
                ViewState["PeriodSendDownType"] = value;
            }
        }
        /// <summary>
        /// Status name of the selected period. It is the text "Null" when the solution has no
        /// period or nothing has been stored yet.
        /// </summary>
        protected string CurrentPeriodStatus
        {
            get
            {
                if (ViewState["CurrentPeriodStatus"] == null)
                { return "Null"; }
                return ViewState["CurrentPeriodStatus"].ToString();
            }
            set
            {
                ViewState["CurrentPeriodStatus"] = value;
            }
        }
        protected string PeriodText
        {
            get
            {
                if (ViewState["PeriodText"] == null)
                { return string.Empty; }
                return ViewState["PeriodText"].ToString();
            }
            set
            {
                ViewState["PeriodText"] = value;
            }
        }
        /// <summary>
        /// Permission range code for the solution's exam type, recomputed on every load from the
        /// permission id chosen in Page_Load.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (ViewState["RangesCode"] == null)
                { return string.Empty; }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// Code of the solution's organizational unit. Page_Load refreshes it, and Save updates it
        /// when the unit changes.
        /// </summary>
        protected string UnitCode
        {
            get
            {
                if (ViewState["UnitCode"] == null)
                { return string.Empty; }
                return ViewState["UnitCode"].ToString();
            }
            set
            {
                ViewState["UnitCode"] = value;
            }
        }
        /// <summary>
        /// Performer id used by the survey-group search. Page_Load overwrites it from any non-empty
        /// __EVENTARGUMENT and otherwise keeps the view-state value, so later rebinds in other
        /// requests still filter by it.
        /// </summary>
        protected string PerformerSearchId
        {
            get
            {
                if (ViewState["PerformerSearchId"] == null)
                { return string.Empty; }
                return ViewState["PerformerSearchId"].ToString();
            }
            set
            {
                ViewState["PerformerSearchId"] = value;
            }
        }
        /// <summary>
        /// Stored as a Guid but read back through its string form. Returns Guid.Empty when the page
        /// never received an id.
        /// </summary>
        protected Guid SolutionId
        {
            get
            {
                if (ViewState["SolutionId"] == null)
                { return Guid.Empty; }
                return new Guid(ViewState["SolutionId"].ToString());
            }
            set
            {
                ViewState["SolutionId"] = value;
            }
        }
        protected int AppConfirmMode
        {
            get
            {
                if (ViewState["AppConfirmMode"] == null)
                { return 0; }
                return Convert.ToInt32(ViewState["AppConfirmMode"].ToString());
            }
            set
            {
                ViewState["AppConfirmMode"] = value;
            }
        }

        // 当点击查看人员时使用此变量来传递数据
        protected string[] rangeCodes;

        #endregion
        #region Component Designer generated methods
        /// <summary>
        /// Wires the handlers before base initialisation, so they are attached before view state is
        /// loaded and postback events are raised.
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
            this.ddlPeriod.SelectedIndexChanged += new EventHandler(this.ddlPeriod_SelectedIndexChanged);
            this.lknRemovePeriod.Click += new EventHandler(this.lknRemovePeriod_Click);
            this.dgWorkflow.GetDataSource += new EventHandler(this.dgWorkflow_OnGetDataSource);
            this.dgAppealWorkflow.GetDataSource += new EventHandler(this.dgAppealWorkflow_OnGetDataSource);
            this.dgPeriodList.GetDataSource += new EventHandler(this.dgPeriodList_OnGetDataSource);
            this.dgPositionList.GetDataSource += new EventHandler(this.dgPositionList_OnGetDataSource);
            this.dgGroupList.GetDataSource += new EventHandler(this.dgGroupList_OnGetDataSource);
            this.dgSurveyGroupList.GetDataSource += new EventHandler(this.dgSurveyGroupList_OnGetDataSource);
            this.lbProcessDrop.Click += new EventHandler(this.lbProcessDrop_Click);
            this.lbProcess.Click += new EventHandler(this.lbProcess_Click);
            this.lbPeriod.Click += new EventHandler(this.lbPeriod_Click);
            this.lbSurveyGroup.Click += new System.EventHandler(this.lbSurveyGroup_Click);
            this.lbKPI.Click += new System.EventHandler(this.lbKPI_Click);
            this.lbInsertFormula.Click += new System.EventHandler(this.lbInsertFormula_Click);
            this.lbDeleteFormula.Click += new System.EventHandler(this.lbDeleteFormula_Click);
            this.lbDoSender.Click += new System.EventHandler(this.lbDoSender_Click);
            this.lbUnDoSender.Click += new System.EventHandler(this.lbUnDoSender_Click);
            this.lbEmployeeSearch.Click += new System.EventHandler(this.lbEmployeeSearch_Click);
            this.lbRefresh.Click += new System.EventHandler(this.lbRefresh_Click);
            this.lknAddUnit.Click += new System.EventHandler(this.lknAddUnit_Click);
            this.lbSetUnitManager.Click += new EventHandler(this.lbSetUnitManager_Click);
            this.lknRemovePosition.Click += new System.EventHandler(this.lknRemovePosition_Click);
            this.lknSave.Click += new System.EventHandler(this.lknSave_Click);
            this.lknSave360.Click += new System.EventHandler(this.lknSave360_Click);
            this.lbDeleteGroupRecord.Click += new System.EventHandler(this.lbDeleteGroupRecord_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Markup helper. A flag of 0 gives the performance-indicator label; any other value gives
        /// the competency-indicator label.
        /// </summary>
        protected string GetGuidelineType(int flag)
        {
            string temp;
            if (flag == 0)
            {
                temp = HRResource.GetResource("绩效指标", "009036043862"
);
            }
            else
            {
                temp = HRResource.GetResource("素质指标", "009036043863"
);
            }
            return temp;

        }

        /// <summary>
        /// Reflects a send-down confirmed on the client through hdSenddownFlag. This handler writes
        /// nothing to the period: it only sets PeriodSendDownType to 1, updates the texts and
        /// rebinds the grids.
        /// </summary>
        private void lbDoSender_Click(object sender, EventArgs e)
        {
            if (hdSenddownFlag.Value == "1")
            {
                PeriodSendDownType = 1;
                PeriodSendDownText.Text = HRResource.GetResource("本周期所有分组的指标已下达", "009036043865"
    );
                PeriodSendDownDesc = HRResource.GetResource("本周期所有分组的指标已下达", "009036043865"
    );
                Init_BindKDGrid();

            }
        }


        /// <summary>
        /// Runs UnDoSender under TransactionOption.Required, so its period, audit and objective
        /// updates commit or roll back together. If anything throws, the failure alert is set and
        /// the handler returns before view state changes or grids rebind. On success
        /// PeriodSendDownType drops to 0.
        /// </summary>
        private void lbUnDoSender_Click(object sender, EventArgs e)
        {
            try
            {
                Transactions.InvokeTransacted(UnDoSender, System.EnterpriseServices.TransactionOption.Required);
                PeriodSendDownType = 0;
                PeriodSendDownDesc = HRResource.GetResource("本周期所有分组的指标未下达", "009036043861"
    );
            }
            catch
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 撤销目标下达失败！ ", "009036043867"
    ) + "');";
                return;
            }

            ltscript.Text = "alert('" + HRResource.GetResource(" 撤销目标下达成功！ ", "009036043868"
    ) + "');";
            Init_BindKDGrid();
        }

        /// <summary>
        /// Reverses the send-down of the period selected in ddlPeriod. It sets the period's
        /// send-down type to 0, records an audit entry for the current employee, and marks the
        /// period's objectives as not sent. When the solution uses essentiality, it also marks the
        /// period's category library as unused.
        /// </summary>
        private void UnDoSender()
        {
            // A DropDownList reports index 0 whenever it has items, even if none was picked, so a
            // negative index means the solution has no periods.
            if (ddlPeriod.SelectedIndex < 0)
            {
                return;
            }

            Guid periodid = new Guid(ddlPeriod.SelectedValue);
            Period period = Period.GetPeriod(periodid);
            Solution periodSolution = period.Solution;
            period.UpdateSendDownType(0);

            ObjectiveChangeEventAudit.PeriodSendObjective(periodid, false, WebUtils.CurrentEmployee.ID);
            // 更新周期指标状态为未下达
            Objective.UnDoSender(periodid);

            if (solution.IsUseEssentiality)
            {
                // 更新考核周期重要性类别库状态
                PeriodKPICategory.UpdateStatusByPeriod(periodid, PeriodKPICategoryStatus.NoUsed);
            }
        }


        /// <summary>
        /// 初始化重要性列表
        /// 
        /// </summary>
        private void Init_Essentiality()
        {
            // Appends every essentiality group to ddlEssentialityGroup; the items persist in view
            // state, so this runs only on first load. The checkbox is ticked and the group
            // preselected only when the solution uses preset weights and has a group set.
            DataTable dtItem = EssentialityGroup.List();
            System.Web.UI.WebControls.ListItem temprint;
            foreach (DataRow dr in dtItem.Rows)
            {
                temprint = new System.Web.UI.WebControls.ListItem(dr["name"].ToString(), dr["ID"].ToString());
                ddlEssentialityGroup.Items.Add(temprint);
            }
            if (solution.ObjectiveWeightType == ObjectiveWeightEnum.PreSet && solution.EssentialityGroupId != Guid.Empty)
            {
                chkEssentialityGroup.Checked = true;
                ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
            }
        }

        /// <summary>
        /// hdUnitManager carries "employeeId|unitId|managerId", and it must have at least three
        /// parts. For example, "E|U|" gives unit U and a manager of Guid.Empty as text. An empty
        /// first part ends the handler before any change.
        /// </summary>
        private void lbSetUnitManager_Click(object sender, EventArgs e)
        {
            string managerInfo = hdUnitManager.Value;
            string[] paramList = managerInfo.Split('|');
            if (paramList[0] == "")
                return;

            Guid unitId = Guid.Empty;
            string managerId = Guid.Empty.ToString();
            if (paramList[1] != "")
            {
                unitId = new Guid(paramList[1]);
            }
            if (paramList[2] != "")
            {
                managerId = paramList[2];
            }
            Employee emp = new Employee(new Guid(paramList[0]));//仅仅用来验证

            // When the unit already has a sender, it is deleted first, so the unit always ends
            // with one freshly added sender record built from the posted values.
            if (solution.GetSenderCount(unitId, 0) == 0)
            {
                solution.AddSender(unitId, managerId, paramList[0], 0);
            }
            else
            {
                solution.DeleteUnitManager(unitId.ToString());
                solution.AddSender(unitId, managerId, paramList[0], 0);
            }
            dgPositionList.DataBind();
        }


        /// <summary>
        /// 初始化等级分组列表
        /// </summary>
        private void Init_LevelScore(int pageType)
        {
            // Lists the level-score groups for pageType and preselects the solution's group when
            // one is set. Even with no stored group, the first item counts as selected. The label
            // then shows that group's maximum score, such as 100.00, and hdScoreMetric copies it
            // for Save.
            DataTable dtItem = LevelScoreGroup.List(pageType);
            System.Web.UI.WebControls.ListItem temprint;
            foreach (DataRow dr in dtItem.Rows)
            {
                temprint = new System.Web.UI.WebControls.ListItem(dr["name"].ToString(), dr["ID"].ToString());
                ddlLevelScoreGroup.Items.Add(temprint);
            }
            if (solution.LevelScoreGroupId != Guid.Empty)
            {
                rbLevelScore.Checked = true;
                ddlLevelScoreGroup.SelectedValue = solution.LevelScoreGroupId.ToString();
            }
            if (ddlLevelScoreGroup.SelectedIndex != -1)
            {
                this.labScoreMetric.Text = LevelScoreGroup.GetGroupScoreMetric(new Guid(ddlLevelScoreGroup.SelectedValue)).ToString("0.00");
                this.hdScoreMetric.Value = labScoreMetric.Text;
            }
        }

        /// <summary>
        /// 初始化评估等级分组列表
        /// </summary>
        private void Init_ddlAppLevelList()
        {
            // The appraisal-level list uses LevelScoreGroup.List(2). The stored group is
            // preselected only when the input mode is System and a group is set.
            DataTable dtItem = LevelScoreGroup.List(2);
            foreach (DataRow dr in dtItem.Rows)
            {
                ddlAppLevelList.Items.Add(new ListItem(dr["name"].ToString(), dr["ID"].ToString()));
            }
            if (solution.AppraiseLevelInputMode == AppraiseLevelInputModeEnum.System && solution.AppraiseLevelGroupId != Guid.Empty)
            {
                ddlAppLevelList.SelectedValue = solution.AppraiseLevelGroupId.ToString();
            }
        }

        /// <summary>
        /// 初始化考核周期下拉列表
        /// </summary>
        private void Init_DDLPeriod()
        {
            // Rebuilds the period list from solution.Periods. Each item shows the from and to
            // dates and holds the period id as its value. Clearing first stops repeated calls from
            // duplicating items, but it also drops the user's pick, so the first period becomes
            // the selected one.
            ArrayList periodlist = solution.Periods;
            ddlPeriod.Items.Clear();
            foreach (Period period in periodlist)
            {
                string periodText = HRResource.GetResource("从[", "009036039801") + period.ValidFrom.ToShortDateString()
                    + HRResource.GetResource("]至[", "009036042618") + period.ValidTo.ToShortDateString() + "]";
                ddlPeriod.Items.Add(new ListItem(periodText, period.Id.ToString()));
            }
            // True whenever at least one period exists, because a DropDownList with items reports
            // index 0 even when none was picked.
            if (ddlPeriod.SelectedIndex >= 0)
            {
                Period currentPeriod = Period.GetPeriod(new Guid(ddlPeriod.SelectedValue));
                // Send-down state applies only to the four modes that send indicators down
                // centrally. Under the other modes, PeriodSendDownType and its texts keep their
                // previous values.
                if (solution.KPICategoryAndSendType == TypeAndSendEnum.TypeAndSend || solution.KPICategoryAndSendType == TypeAndSendEnum.BatchAccessment || solution.KPICategoryAndSendType == TypeAndSendEnum.NotedDirectly || solution.KPICategoryAndSendType == TypeAndSendEnum.CompetencyDirectly)
                {
                    if (currentPeriod.SendDownType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodSendDownType.Sended)
                    {
                        PeriodSendDownType = 1;
                        PeriodSendDownDesc = HRResource.GetResource("本周期所有分组的指标已下达", "009036043865");
                        PeriodSendDownText.Text = HRResource.GetResource("本周期所有分组的指标已下达", "009036043865");
                    }
                    else
                    {
                        PeriodSendDownType = 0;
                        PeriodSendDownText.Text = HRResource.GetResource("本周期所有分组的指标未下达", "009036043861");
                        PeriodSendDownDesc = HRResource.GetResource("本周期所有分组的指标未下达", "009036043861");
                    }
                }
                CurrentPeriodStatus = currentPeriod.Status.ToString();
            }
            else
            {
                CurrentPeriodStatus = "Null";
            }
        }

        #region Load Events
        /// <summary>
        /// Runs before every event handler. It reloads solution and recomputes the permission
        /// ranges. Only on first load does it fill the controls and bind all grids; on postback it
        /// rebinds just the period grid and leaves further rebinding to the handler that follows.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(SolutionModify));
            this._isEmployeeSearchFlag = false;
            // Cleared here so an alert from an earlier response is not shown again.
            ltscript.Text = "";

            _scheduledStart = HRResource.GetResource("定时启动", "009036053720");
            _ManualStart = HRResource.GetResource("手工启动", "009036053719");
            if (Request.Form["__EVENTARGUMENT"] != null && Request.Form["__EVENTARGUMENT"] != "")
            {
                //由于Grid中换页没有采取回传的方式，所以此处需要判断
                this.PerformerSearchId = Request.Form["__EVENTARGUMENT"].ToString();
            }

            // When the query string has no id, SolutionId keeps the value saved in view state on
            // first load. With neither source it stays Guid.Empty.
            if (Request.QueryString["id"] != null && Request.QueryString["id"] != "")
            {
                SolutionId = new Guid(Request.QueryString["id"]);
            }


            // A fresh instance is loaded on each request, so changes left unsaved in an earlier
            // request do not carry over.
            solution = Solution.GetSolution(SolutionId);
            UseEssentialityDesc = solution.IsUseEssentiality.ToString();
            UnitCode = solution.OrganizationalUnit.Code;
            // 0 means employee appraisal and 1 unit appraisal, as the permission ids below show.
            // The separate ViewState ExamType string from the query drives labels and grid layout.
            intExamType = (int)solution.ExamType;
            hdOldAppLevelConfirmMode.Value = ((int)solution.AppraiseLevelConfirmMode).ToString();
            // 得到被选按钮的权限范围
            System.Guid[] permissionIds = new System.Guid[1];
            // Only types 0 and 1 set RangesCode and rangeCodes, and GetRangeCodesString needs
            // rangeCodes to have been set here.
            switch (intExamType)
            {
                case 0:
                    permissionIds[0] = new Guid("14f020ee-ee09-4333-81ea-76d3d1507161");   //职员绩效考评  其它职员范围
                    RangesCode = WebUtils.GetPermissionCode(permissionIds);
                    rangeCodes = WebUtils.GetPermissionCode(new Guid("14f020ee-ee09-4333-81ea-76d3d1507161"));
                    break;
                case 1:
                    permissionIds[0] = new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1");   //组织单元绩效考评  其它组织权限范围
                    RangesCode = WebUtils.GetPermissionCode(permissionIds);
                    rangeCodes = WebUtils.GetPermissionCode(new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1"));
                    break;
            }

            if (!IsPostBack)
            {
                // The ExamType request value must be present on first load. Its trimmed text is
                // kept in view state and compared with "0" and "1" on every later request.
                this.ViewState["ExamType"] = Request["ExamType"].Trim();
                // The order matters. InitialGrid adds the list items and headers, InitPage then
                // selects among those items, and the period list must exist before the grids that
                // depend on the selected period are bound.
                InitialGrid();
                InitPage();
                Init_ddlAppLevelList();
                Init_DDLPeriod();

                // Attribute-to-column pairs and key fields are registered before the first
                // DataBind, so every rendered row carries those column values.
                this.dgPositionList.DataKeyField = "ID";
                this.dgPositionList.RegisteRequireGenerateAttribute("fObjectType", "FObjectType");
                this.dgPositionList.RegisteRequireGenerateAttribute("ObjectID", "ObjectID");
                this.dgPositionList.ShowSearchTextBox = true;
                this.dgGroupList.RegisteRequireGenerateAttribute("IsDefault", "DefaultFlag");
                this.dgGroupList.DataKeyField = "ID";
                this.dgPeriodList.DataKeyField = "ID";
                this.dgPeriodList.RegisteRequireGenerateAttribute("status", "Status");
                this.dgPeriodList.RegisteRequireGenerateAttribute("formmode", "fobjectiveformmode");
                this.dgPeriodList.RegisteRequireGenerateAttribute("startMode", "FStartMode");
                this.dgWorkflow.RegisteRequireGenerateAttribute("type", "ProcessTypeValue");
                this.dgAppealWorkflow.RegisteRequireGenerateAttribute("AppealRecordCount", "AppealRecordCount");
                this.dgSurveyGroupList.DataKeyField = "ID";
                this.dgSurveyGroupList.RegisteRequireGenerateAttribute("type", "defaultFlag");
                this.dgPositionList.DataBind();
                Init_BindKDGrid();
                Init_SetControlStatus();
                Init_Essentiality();
                Init_LevelScore(pageType);
                initSendSurveyMode(solution.FSendSurveyMode);
                // Called a second time because initSendSurveyMode can re-enable chk21 and chk22.
                // This call applies the lock state last.
                Init_SetControlStatus();
            }
            else
            {
                // Rebinding the period grid also runs justPeriodStatus through its data callback,
                // so hdExistAppraisalPeriod and hdPeriodID are current before the postback handler
                // runs.
                this.dgPeriodList.DataBind();
            }
            if (this.ViewState["ExamType"].ToString() == "1")
            {
                this.MyBanner1.text = HRResource.GetResource("组织单元绩效评估方案", "009036043793");
                this.txtSolutionType.Text = HRResource.GetResource("组织单元绩效考核方案", "009036043795");
            }
            else
            {
                this.MyBanner1.text = HRResource.GetResource("职员绩效评估方案", "009036043792");
                this.txtSolutionType.Text = HRResource.GetResource("职员绩效考核方案", "009036043794");
            }
            // For employee solutions with the Self confirm mode, the confirmer column (5) is
            // hidden and column 2 widened to 40 percent. Otherwise the two columns share the
            // space, at 25 and 15 percent.
            if (intExamType == 0)
            {
                if (solution.AppraiseLevelConfirmMode == AppraiseLevelConfirmModeEnum.Self)
                {
                    dgPositionList.Columns[2].ItemStyle.Width = Unit.Percentage(40);
                    dgPositionList.Columns[5].ItemStyle.Width = Unit.Pixel(0);
                    dgPositionList.Columns[5].Visible = false;
                }
                else
                {
                    dgPositionList.Columns[2].ItemStyle.Width = Unit.Percentage(25);
                    dgPositionList.Columns[5].ItemStyle.Width = Unit.Percentage(15);
                    dgPositionList.Columns[5].Visible = true;
                }
            }
        }

        /// <summary>
        /// 发送方式说明
        /// </summary>
        /// <param name="fSendSurveyMode"></param>
        private void initSendSurveyMode(SendSurveyModeEnum fSendSurveyMode)
        {
            // Shows the employee or unit explanation panel, then sets the four radios from the
            // mode. summaryInform checks chk20 and chk21, approvalAfterwardInform checks chk20 and
            // chk22, and any other mode checks chk10 and disables chk21 and chk22. These states
            // match the strings lknSave360_Click compares against.
            if (this.ViewState["ExamType"].ToString() == "1")
            {
                this.summaryPanel.Visible = false;
                this.summaryPanel_unit.Visible = true;
            }
            else
            {
                this.summaryPanel.Visible = true;
                this.summaryPanel_unit.Visible = false;
            }
            if (fSendSurveyMode == SendSurveyModeEnum.summaryInform)
            {
                this.chk10.Checked = false;
                this.chk20.Checked = true;
                this.chk21.Checked = true;
                this.chk22.Checked = false;
                this.chk21.Disabled = false;
                this.chk22.Disabled = false;
            }
            else if (fSendSurveyMode == SendSurveyModeEnum.approvalAfterwardInform)
            {
                this.chk10.Checked = false;
                this.chk20.Checked = true;
                this.chk21.Checked = false;
                this.chk22.Checked = true;
                this.chk21.Disabled = false;
                this.chk22.Disabled = false;
            }
            else
            {
                this.chk10.Checked = true;
                this.chk20.Checked = false;
                this.chk21.Checked = false;
                this.chk22.Checked = false;
                this.chk21.Disabled = true;
                this.chk22.Disabled = true;
            }
        }

        /// <summary>
        /// For unit solutions it stores only SurveyMustMark and returns. For employees, the states
        /// in chks choose the send mode; for example, "false,true,false,true" gives
        /// approvalAfterwardInform. Both mark modes are parsed from hidden inputs, and an empty
        /// value counts as 0. A parse failure re-renders the radios from the stored mode.
        /// </summary>
        private void lknSave360_Click(object sender, EventArgs e)
        {
            SendSurveyModeEnum sm = SendSurveyModeEnum.jobImmediateSummaryAfter;
            if (this.intExamType == 1)
            {
                //组织360
                try
                {
                    int surveyMustMark = hdSurveyMustMark.Value.Length == 0 ? 0 : int.Parse(hdSurveyMustMark.Value);
                    solution.SurveyMustMark = (SurveyMustMarkMode)surveyMustMark;
                }
                catch
                {
                    initSendSurveyMode(solution.FSendSurveyMode);
                }
                return;
            }

            string checkStates = chks.Value;
            if (solution == null)
            {
                return;
            }
            // int.Parse throws here, outside the try block, if hdCustomSequence is empty or not
            // numeric.
            this.solution.CustomSequence = int.Parse(hdCustomSequence.Value);
            if (checkStates.Trim() == "false,true,true,false")
            {
                sm = SendSurveyModeEnum.summaryInform;
            }
            else if (checkStates.Trim() == "false,true,false,true")
            {
                sm = SendSurveyModeEnum.approvalAfterwardInform;
            }
            else
            {
                sm = SendSurveyModeEnum.jobImmediateSummaryAfter;
            }

            try
            {
                solution.FSendSurveyMode = sm;
                int surveyMustMark = hdSurveyMustMark.Value.Length == 0 ? 0 : int.Parse(hdSurveyMustMark.Value);
                solution.SurveyMustMark = (SurveyMustMarkMode)surveyMustMark;
                int surveySelfMark = hdSurveySelfMark.Value.Length == 0 ? 0 : int.Parse(hdSurveySelfMark.Value);
                solution.SurveySelfMark = (SurveySelfMarkMode)surveySelfMark;
                initSendSurveyMode(sm);
            }
            catch
            {
                initSendSurveyMode(solution.FSendSurveyMode);
            }
        }

        /// <summary>
        /// Turns off IsSaveImmediately so the assignments made in Save are applied by the single
        /// SaveChanges call, then turns it back on. SaveChanges runs whether or not Save returned
        /// early, so assignments made before an early return are still included.
        /// </summary>
        private void lknSave_Click(object sender, EventArgs e)
        {
            solution.IsSaveImmediately = false;
            Save();
            solution.SaveChanges();
            solution.IsSaveImmediately = true;
        }
        #endregion
        #region Operation Functions
        /// <summary>
        /// Copies the form into solution in a fixed order. The order is: name, sequence, unit,
        /// total-score editing, dates, appraise method and weights, create mode, level settings and
        /// score range. Then come the control-mode and weight-type checks, weight overrun, workflow
        /// type, send-down texts and week plan. A refused change sets an alert, restores the
        /// control and returns, so later sections are skipped.
        /// </summary>
        private void Save()
        {
            // Rebinding first also reruns justPeriodStatus through the period-grid callback.
            Init_BindKDGrid();
            if (solution == null)
            {
                return;
            }
            // Records the mode the page currently uses, before the checks below may refuse the
            // chosen one.
            hdCurrUseKPICategory.Value = hdKPICategoryAndSendType.Value;

            String name = this.txtName.Text.Trim();
            // The uniqueness check runs only when the name changed. It compares the new name with
            // the solutions returned for the status code in the array. On a clash the text box is
            // emptied and the method returns before any further field is copied.
            if (solution.Name != name)
            {//检查考核方案名称是否存在
                string[] status = new string[1] { "KD01" };
                ArrayList solutionList = HistorySolution.GetCurrentSolutionList(status);
                foreach (HistorySolution i in solutionList)
                {
                    if (i.Name == name)
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 该评估方案名称已经存在，请重新输入！ ", "009036043850"
) + "');";
                        this.txtName.Text = "";
                        return;
                    }
                }
                solution.Name = name;
            }

            // txtSequence must hold an integer, or int.Parse throws.
            this.solution.Sequence = int.Parse(this.txtSequence.Text);

            // If company_id is not a valid Guid or the lookup throws, the empty catch keeps the
            // existing unit and UnitCode.
            try
            {

                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(new Guid(this.company_id.Value));
                solution.OrganizationalUnit = unit;
                UnitCode = unit.Code;
            }
            catch
            {
            }
            #region 外部JS者控制
            // Index 0 means editing of the total score is allowed. The rate box takes a
            // percentage, so entering 15 stores an EditRange of 0.15.
            if (rbnIsEditTotalScore.SelectedIndex == 0)
            {
                solution.IsEditTotalScore = true;
                if (rbNolimit.Checked)
                {
                    solution.EditTotalScoreType = EditPeriodScoreType.Free;
                }
                if (rbFromTo.Checked)
                {
                    solution.EditTotalScoreType = EditPeriodScoreType.Range;
                    solution.EditMin = decimal.Parse(this.txtEditMin.Text);
                    solution.EditMax = decimal.Parse(this.txtEditMax.Text);
                }
                if (rbRange.Checked)
                {
                    solution.EditTotalScoreType = EditPeriodScoreType.Rate;
                    solution.EditRange = decimal.Parse(this.txtEditRange.Text) / 100;
                }
            }
            else
            {
                // With editing switched off, only EditRange is reset to 0; the stored type,
                // minimum and maximum stay as they were.
                solution.IsEditTotalScore = false;
                solution.EditRange = 0;
            }

            // An empty start date becomes DateTime.MinValue, the value InitPage also receives for
            // an unset date.
            DateTime valid_from;
            if (solution_valid_from.Value != "")
            {
                valid_from = DateTime.Parse(solution_valid_from.Value);
            }
            else
            {
                valid_from = DateTime.MinValue;
            }
            solution.ValidFrom = valid_from;
            if (solution_valid_to.Value.Length != 0)
            {
                solution.ValidTo = DateTime.Parse(solution_valid_to.Value);
            }
            solution.Description = this.txtRemark.Text;

            AppraiseMethod as_method = solution.AppraiseMethod;
            AppraiseMethod as_method_new;
            // Leaving both boxes unchecked counts as Survey.
            if (appraiseMethod_survey.Checked && appraiseMethod_objective.Checked)
            {
                as_method_new = AppraiseMethod.ObjectiveAndSurvey;
            }
            else if (appraiseMethod_objective.Checked)
            {
                as_method_new = AppraiseMethod.Objective;
            }
            else
            {
                as_method_new = AppraiseMethod.Survey;
            }

            // The performer grid is rebound after a method change, because its sender and
            // confirmer columns depend on the method.
            if (as_method_new != as_method)
            {
                solution.AppraiseMethod = as_method_new;
                this.dgPositionList.DataBind();
            }
            // Weights are entered as percentages, so 60 and 40 become 0.6 and 0.4.
            // Convert.ToDecimal throws on an empty box.
            solution.SetAppraiseMethodWeight(AppraiseMethod.Objective, Convert.ToDecimal(txtAppraiseMethod_objective.Text) / 100);
            solution.SetAppraiseMethodWeight(AppraiseMethod.Survey, Convert.ToDecimal(txtAppraiseMethod_survey.Text) / 100);


            if (rbnObjectiveCreateMode.SelectedIndex == 0)
            {
                solution.ObjectiveCreateMode = ObjectiveCreateMode.CreateTogether;
            }
            else
            {
                solution.ObjectiveCreateMode = ObjectiveCreateMode.OnlyCreateBySuperior;
            }
            solution.SolutionMaxScore = decimal.Parse(this.txtSolutionMetric.Text);

            // The comparison uses the raw strings, so "1" against "1" counts as no change.
            solution.AppraiseLevelConfirmMode = (AppraiseLevelConfirmModeEnum)int.Parse(hdAppLevelConfirmMode.Value);
            if (hdAppLevelConfirmMode.Value != hdOldAppLevelConfirmMode.Value)
            {
                hdOldAppLevelConfirmMode.Value = ((int)solution.AppraiseLevelConfirmMode).ToString();
                hdIsHaveChange.Value = "true";
            }
            // "0" clears the group; any other mode takes the selected appraisal-level group, which
            // must exist in ddlAppLevelList.
            if (hdappLevelInputMode.Value == "0")
            {
                solution.AppraiseLevelGroupId = Guid.Empty;
            }
            else
            {
                solution.AppraiseLevelGroupId = new Guid(ddlAppLevelList.SelectedValue);
            }
            solution.AppraiseLevelInputMode = (AppraiseLevelInputModeEnum)int.Parse(hdappLevelInputMode.Value);
            solution.SubordinateView = int.Parse(hdSubordinateView.Value);

            solution.SubmitMode = (SubmitMode)int.Parse(hdSubmitMode.Value);

            solution.ScoreOverrun = (ScoreOverrunEnum)int.Parse(hdScoreOverrun.Value);

            // The view settings apply to employee solutions only, so unit solutions never change
            // them.
            if (this.ViewState["ExamType"].ToString() == "0")
            {
                solution.ViewLevelSelf = this.chkNotViewSelf.Checked ? 1 : 0;
                solution.ViewLevelAssigner = this.chkNotViewAssigner.Checked ? 1 : 0;
                if (hdAssigners.Value == "")
                {
                    solution.SetNotViewAssigners(null);
                }
                else
                {
                    solution.SetNotViewAssigners(hdAssigners.Value.Split(';'));
                }
                solution.IsNotViewProcessData = int.Parse(hdSelfViewControl.Value);
            }

            // Manual range scoring stores MiniScore, with an empty box counting as 0, and clears
            // the group. Group scoring stores the chosen group and forces MiniScore to 0. It warns
            // when no group exists or the group has no levels, but the save continues.
            if (rbLevelScoreFromTo.Checked)
            {
                solution.LevelScoreType = LevelScoreTypeEnum.FromTo;
                solution.LevelScoreGroupId = Guid.Empty;
                if (this.txtMiniScore.Text.Trim().Length == 0)
                {
                    solution.MiniScore = 0;
                }
                else
                {
                    solution.MiniScore = decimal.Parse(this.txtMiniScore.Text);
                }
                txtMaxScore.Enabled = true;
                ddlLevelScoreGroup.Enabled = false;
            }
            else
            {
                solution.LevelScoreType = LevelScoreTypeEnum.Group;
                Guid lsgid = Guid.Empty;
                if (ddlLevelScoreGroup.SelectedValue != "")
                {
                    lsgid = new Guid(this.ddlLevelScoreGroup.SelectedValue);
                }
                else
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该系统没有设定评分分组，请联系系统管理员或相应负责人进行设定评分分组设置！", "009036043977"
                    ) + "');";
                }
                solution.LevelScoreGroupId = lsgid;
                solution.MiniScore = 0;
                // A later alert in this method overwrites this text, since ltscript holds only one
                // script.
                if (LevelScoreGroup.IsExistLevelScore(lsgid) == false)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该考核方案所选的评分分组没有评分等级，请联系系统管理员或相应负责人进行评分等级的设置。", "009036043923"
        ) + "');";
                }

                ddlLevelScoreGroup.Enabled = true;
                txtMaxScore.Enabled = false;
            }

            // Example under Free weights with manual scoring: stored MaxScore is 100 and the box
            // says 120. The change is refused, and the box reset to 100, when a period indicator
            // refers to percentages or a ready period already has objectives. An empty box counts
            // as 0.
            if (solution.ObjectiveWeightType == ObjectiveWeightEnum.Free)
            {
                if (rbLevelScoreFromTo.Checked)
                {
                    //校验权重方式中 = '指标直接录入百分比',评分换算成 = '自由定义评分范围'后：
                    //检验以下指标对应的最高权重=考核方案中配置的 '绩效评估总分最大值' ，否则不能修改
                    //1.指标创建目标时使用过的指标
                    //2.该考核方案下的所有周期未使用过的指标 暂时案以方案里的所有周期对应的指标计算，以便简化
                    decimal newMaxScore = 0;
                    if (txtMaxScore.Text == "")
                    {
                        newMaxScore = 0;
                    }
                    else
                    {
                        newMaxScore = decimal.Parse(this.txtMaxScore.Text);
                    }
                    if (newMaxScore != solution.MaxScore)
                    {
                        if (PeriodKPI.IsExistRefPercent(solution.Id) || IsExistObjective(solution))
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource(" 在未启动的考核周期中已经有目标创建了，不能修改目标最大评分范围！ ", "009036043852"
                    ) + "');";
                            this.txtMaxScore.Text = solution.MaxScore.ToString();
                            return;
                        }
                        solution.MaxScore = newMaxScore;
                    }
                }
            }
            else
            {
                // Under preset weights, manual scoring requires a number in txtMaxScore. Group
                // scoring takes MaxScore from hdScoreMetric.
                if (rbLevelScoreFromTo.Checked)
                {
                    if (txtMaxScore.Text == "")
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("对不起，评分范围最大值必须为一数值！", "009036043817"
                            ) + "');";
                        return;
                    }
                    decimal score = decimal.Parse(this.txtMaxScore.Text);
                    solution.MaxScore = score;
                }
                else
                {
                    if (labScoreMetric.Text != String.Empty || labScoreMetric.Text != "")
                    {
                        solution.MaxScore = decimal.Parse(hdScoreMetric.Value);
                    }
                }
            }
            // hdForewarn must hold an integer, or int.Parse throws.
            solution.Forewarn = int.Parse(hdForewarn.Value);
            string temp;
            // k is the stored control mode. hdKPICategoryAndSendType holds the mode chosen on the
            // page.
            TypeAndSendEnum k = solution.KPICategoryAndSendType;

            // True when the chosen mode equals the stored one. In this branch only the weight type
            // and the essentiality group can change.
            if ((k == TypeAndSendEnum.Free && hdKPICategoryAndSendType.Value == "0")
                || (k == TypeAndSendEnum.TypeAndNotSend && hdKPICategoryAndSendType.Value == "1")
                || (k == TypeAndSendEnum.TypeAndSend && hdKPICategoryAndSendType.Value == "2")
                || (k == TypeAndSendEnum.BatchAccessment && hdKPICategoryAndSendType.Value == "3")
                || (k == TypeAndSendEnum.NotedDirectly && hdKPICategoryAndSendType.Value == "4")
                || (k == TypeAndSendEnum.CompetencyDirectly && hdKPICategoryAndSendType.Value == "5"))
            {
                //控制模式没有改变
                if (rbnObjectiveWeightType.SelectedIndex == 0)//填写方式有改变
                {
                    // A move from Free to PreSet is refused once a period KPI category or a
                    // ready-period objective exists. Attaching an essentiality group is further
                    // refused while any unassessed period uses the configurable form mode.
                    if (solution.ObjectiveWeightType == ObjectiveWeightEnum.Free)
                    {
                        if (PeriodKPICategory.IsKPICategoryBySolution(solution))
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有创建了周期指标类型，不能修改目标权重填写方式！",
                                "009036043914") + "');";
                            rbnObjectiveWeightType.SelectedIndex = 1;
                            return;
                        }
                        if (IsExistObjective(solution))
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource(" 在未启动的考核周期中已经有目标创建了，不能修改目标权重填写方式！ ", "009036043855"
                                ) + "');";
                            rbnObjectiveWeightType.SelectedIndex = 1;
                            return;
                        }
                        solution.ObjectiveWeightType = ObjectiveWeightEnum.PreSet;
                        if (chkEssentialityGroup.Checked == true && ddlEssentialityGroup.SelectedIndex >= 0)
                        {
                            if (solution.ExistsPeriodsUseChangedForm())
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不能修改目标权重填写方式为重要性等级！",
                                    "009036044036") + "');";
                                chkEssentialityGroup.Checked = false;
                                return;
                            }
                            solution.EssentialityGroupId = new Guid(ddlEssentialityGroup.SelectedValue);
                        }
                        else
                        {
                            solution.EssentialityGroupId = Guid.Empty;
                        }
                    }
                    else
                    {
                        // The solution is already PreSet. A different essentiality group is
                        // refused when period indicators or objectives use the current one. Adding
                        // a group where percentages were used is refused under the same
                        // conditions, or when a period uses the configurable form mode.
                        if (chkEssentialityGroup.Checked == true)
                        {
                            if (solution.EssentialityGroupId != Guid.Empty)//以前已经使用了重要性分组
                            {
                                Guid newgroupid = new Guid(ddlEssentialityGroup.SelectedValue);
                                if (newgroupid != solution.EssentialityGroupId)//选择了不同的重要性分组
                                {
                                    if (PeriodKPI.IsExistRefEssentiality(solution.Id))
                                    {
                                        ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有周期指标创建,并且采用了重要性等级，不能重新选择目标重要性分组！",
                                            "009036043910") + "');";
                                        ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
                                        return;
                                    }
                                    if (IsExistObjective(solution))
                                    {
                                        ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有目标创建了，不能更换控制模式，如果要更换控制模式，请先删除所有未考核周期中已经创建目标；或者直接删除考核周期，重新设置！",
                                            "009036043912") + "');";
                                        ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
                                        return;
                                    }
                                    solution.EssentialityGroupId = newgroupid;
                                }
                            }
                            else//以前都是采用百分比计算的
                            {
                                if (IsExistObjective(solution) || PeriodKPI.IsExistRefPercent(solution.Id))
                                {
                                    ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有目标创建了，不能更换控制模式，如果要更换控制模式，请先删除所有未考核周期中已经创建目标；或者直接删除考核周期，重新设置！",
                                        "009036043912") + "');";
                                    chkEssentialityGroup.Checked = false;
                                    return;
                                }
                                if (solution.ExistsPeriodsUseChangedForm())
                                {
                                    ltscript.Text = "alert('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不能修改目标权重填写方式为重要性等级！",
                                        "009036044036") + "');";
                                    chkEssentialityGroup.Checked = false;
                                    return;
                                }
                                if (ddlEssentialityGroup.SelectedIndex >= 0)
                                {
                                    solution.EssentialityGroupId = new Guid(ddlEssentialityGroup.SelectedValue);
                                }
                            }
                        }
                        else
                        {
                            // Unticking the box clears a stored group, unless indicators or
                            // objectives still use it. In that case the old group and the tick are
                            // put back.
                            if (solution.EssentialityGroupId != Guid.Empty)//以前已经使用了重要性分组
                            {
                                if (PeriodKPI.IsExistRefEssentiality(solution.Id))
                                {
                                    ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有周期指标创建,并且采用了重要性等级，不能重新选择目标重要性分组！",
                                        "009036043910") + "');";
                                    ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
                                    chkEssentialityGroup.Checked = true;
                                    return;
                                }
                                if (IsExistObjective(solution))
                                {
                                    ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有目标创建,并且采用了原来目标重要性分组的等级，不能重新选择目标重要性分组！",
                                        "009036043913") + "');";
                                    ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
                                    chkEssentialityGroup.Checked = true;
                                    return;
                                }
                                solution.EssentialityGroupId = Guid.Empty;
                            }
                        }
                    }
                }
                else
                {
                    // Index 1 was chosen. A PreSet solution may move to Free only when there are
                    // no KPI categories and no ready-period objectives, and the move always drops
                    // the essentiality group.
                    if (solution.ObjectiveWeightType == ObjectiveWeightEnum.PreSet)
                    {
                        if (PeriodKPICategory.IsKPICategoryBySolution(solution))
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有创建了周期指标类型，不能修改目标权重填写方式！",
                                "009036043914") + "');";
                            rbnObjectiveWeightType.SelectedIndex = 0;
                            return;
                        }
                        if (IsExistObjective(solution))
                        {
                            ltscript.Text = "alert('" + HRResource.GetResource(" 在未启动的考核周期中已经有目标创建了，不能修改目标权重填写方式！ ", "009036043855"
                                ) + "');";
                            rbnObjectiveWeightType.SelectedIndex = 0;
                            return;
                        }
                        solution.ObjectiveWeightType = ObjectiveWeightEnum.Free;
                        solution.EssentialityGroupId = Guid.Empty;
                        chkEssentialityGroup.Checked = false;
                    }
                    else
                    {
                        //----到现在为止，权重填写方式一直都没有改变，--改变和保存重要性的合法性
                        chkEssentialityGroup.Checked = false;
                    }
                }
            }
            else
            {
                // From here on, the stored and chosen modes differ. Each stored mode allows its
                // own set of targets. A refusal writes a showErrorMsg script with
                // GetRadioBottonOperat's radio reset appended, and most branches also put the
                // stored index back into hdKPICategoryAndSendType.
                if (k == TypeAndSendEnum.Free)
                {
                    // Leaving Free for modes 1 to 3 is refused if a ready period has objectives.
                    // Moving to batch (3) also requires every unassessed period to use the fixed
                    // form mode.
                    if (hdKPICategoryAndSendType.Value == "1" || hdKPICategoryAndSendType.Value == "2" || hdKPICategoryAndSendType.Value == "3")
                    {
                        ArrayList periodlist = solution.Periods;
                        foreach (Period period in periodlist)
                        {
                            if (period.Status == PeriodStatus.Ready && period.CheckExistObjective())
                            {
                                ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期建立了目标,不可以更换控制模式！','如果要更换控制模式，请先删除所有未考核周期中已经建立的目标；或者直接删除考核周期，重新设置！",
                                    "009036043854") + "');" + GetRadioBottonOperat("0");
                                this.AssessmentMode1.Checked = true;
                                this.hdKPICategoryAndSendType.Value = "0";
                                return;
                            }
                        }
                        if (hdKPICategoryAndSendType.Value == "3" && solution.ExistsPeriodsUseChangedForm())
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不可以更换为批量处理控制模式！','如果要更换为批量处理控制模式，请先将所有未考核的周期修改为“固定评估表模式”！",
                                "009036044037") + "');" + GetRadioBottonOperat("0");
                            this.AssessmentMode1.Checked = true;
                            this.hdKPICategoryAndSendType.Value = "0";
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "4")
                    {
                        // Direct entry (4) requires the solution to have no workflow at all:
                        // neither a process nor any entry in its process list.
                        if (solution.Process != null || SolutionProcess.GetProcessList(solution.Id).Count > 0)
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("请先删除已经建立的工作流，然后再更换工作流控制模式！','请先删除已经建立的工作流，然后再更换工作流控制模式；或者直接删除考核周期，重新设置！",
                                "009036043859") + "');" + GetRadioBottonOperat("0");
                            return;
                        }
                        if (solution.ExistsPeriodsUseChangedForm())
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不可以更换为直接录入考核结果控制模式！','如果要更换为直接录入考核结果控制模式，请先将所有未考核的周期修改为“固定评估表模式”！",
                                "009036044038") + "');" + GetRadioBottonOperat("0");
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "5")
                    {
                        // ModeSwitch5 refuses competency mode while any ready period has period
                        // KPIs.
                        if (!ModeSwitch5(AssessmentMode1, "0"))
                        {
                            return;
                        }
                    }
                }
                else if (k == TypeAndSendEnum.TypeAndNotSend)
                {
                    // A return to Free from a typed mode is refused by ModeSwitch while KPI
                    // categories exist.
                    if (hdKPICategoryAndSendType.Value == "0")
                    {
                        if (!ModeSwitch(AssessmentMode2, "1"))
                        {
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "2" || hdKPICategoryAndSendType.Value == "3")
                    {
                        ArrayList periodlist = solution.Periods;
                        foreach (Period period in periodlist)
                        {
                            if (period.Status == PeriodStatus.Ready && period.CheckExistObjective())
                            {
                                ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期建立了目标,不可以更换控制模式！','如果要更换控制模式，请先删除所有未考核周期中已经建立的目标；或者直接删除考核周期，重新设置！",
                                    "009036043854") + "');" + GetRadioBottonOperat("1");
                                this.AssessmentMode2.Checked = true;
                                this.hdKPICategoryAndSendType.Value = "1";
                                return;
                            }
                        }
                        if (hdKPICategoryAndSendType.Value == "3" && solution.ExistsPeriodsUseChangedForm())
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不可以更换为批量处理控制模式！','如果要更换为批量处理控制模式，请先将所有未考核的周期修改为“固定评估表模式”！",
                                "009036044037") + "');" + GetRadioBottonOperat("1");
                            this.AssessmentMode2.Checked = true;
                            this.hdKPICategoryAndSendType.Value = "1";
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "4")
                    {
                        if (solution.Process != null || SolutionProcess.GetProcessList(solution.Id).Count > 0)
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("请先删除已经建立的工作流，然后再更换工作流控制模式！','请先删除已经建立的工作流，然后再更换工作流控制模式；或者直接删除考核周期，重新设置！",
                                "009036043859") + "');" + GetRadioBottonOperat("1");
                            return;
                        }
                        if (solution.ExistsPeriodsUseChangedForm())
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不可以更换为直接录入考核结果控制模式！','如果要更换为直接录入考核结果控制模式，请先将所有未考核的周期修改为“固定评估表模式”！",
                                "009036044038") + "');" + GetRadioBottonOperat("1");
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "5")
                    {
                        if (!ModeSwitch5(AssessmentMode2, "1"))
                        {
                            return;
                        }
                    }
                }
                else if (k == TypeAndSendEnum.TypeAndSend)
                {
                    if (hdKPICategoryAndSendType.Value == "0")
                    {
                        if (!ModeSwitch(AssessmentMode3, "2"))
                        {
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "1")
                    {
                        // ModeSwitch2 refuses a move to a different mode while a ready period is
                        // sent down or has period KPIs.
                        if (!ModeSwitch2(AssessmentMode3, "2"))
                        {
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "3")
                    {
                        // TypeAndSendToBatchAccessment applies the extra checks for moving from
                        // TypeAndSend to batch processing.
                        if (!TypeAndSendToBatchAccessment(AssessmentMode3, "2"))
                        {
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "4")
                    {
                        if (solution.Process != null || SolutionProcess.GetProcessList(solution.Id).Count > 0)
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("请先删除已经建立的工作流，然后再更换工作流控制模式！','请先删除已经建立的工作流，然后再更换工作流控制模式；或者直接删除考核周期，重新设置！",
                                "009036043859") + "');" + GetRadioBottonOperat("2");
                            return;
                        }
                        // Finds the radio for the mode shown at load time; for example, an old
                        // index of "2" gives AssessmentMode3. ModeSwitch3 then refuses direct
                        // entry while any ready period is sent down.
                        string s = Convert.ToString(int.Parse(hdKPICategoryAndSendTypeOld.Value) + 1);
                        RadioButton rdBtn = (RadioButton)this.FindControl("AssessmentMode" + s);
                        if (!ModeSwitch3(rdBtn, hdKPICategoryAndSendTypeOld.Value))
                        {
                            return;
                        }
                        if (solution.ExistsPeriodsUseChangedForm())
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不可以更换为直接录入考核结果控制模式！','如果要更换为直接录入考核结果控制模式，请先将所有未考核的周期修改为“固定评估表模式”！",
                               "009036044038") + "');" + GetRadioBottonOperat("2");
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "5")
                    {
                        if (!ModeSwitch5(AssessmentMode3, "2"))
                        {
                            return;
                        }
                    }
                }
                else if (k == TypeAndSendEnum.BatchAccessment)
                {
                    if (hdKPICategoryAndSendType.Value == "0")
                    {
                        ModeSwitch(AssessmentMode4, "3");
                    }
                    else if (hdKPICategoryAndSendType.Value == "1")
                    {
                        if (!ModeSwitch2(AssessmentMode4, "3"))
                        {
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "2")
                    {
                        // BatchAccessmentToTypeAndSend refuses the move when a ready period has
                        // indicators without formulas and no workflow type is set.
                        if (!BatchAccessmentToTypeAndSend(AssessmentMode4, "3"))
                        {
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "4")
                    {
                        if (solution.Process != null || SolutionProcess.GetProcessList(solution.Id).Count > 0)
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("请先删除已经建立的工作流，然后再更换工作流控制模式！','请先删除已经建立的工作流，然后再更换工作流控制模式；或者直接删除考核周期，重新设置！",
                                "009036043859") + "');" + GetRadioBottonOperat("3");
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "5")
                    {
                        if (!ModeSwitch5(AssessmentMode4, "3"))
                        {
                            return;
                        }
                    }
                }
                else if (k == TypeAndSendEnum.NotedDirectly)
                {
                    if (hdKPICategoryAndSendType.Value == "0")
                    {
                        ModeSwitch(AssessmentMode5, "4");
                    }
                    else if (hdKPICategoryAndSendType.Value == "1")
                    {
                        if (!ModeSwitch2(AssessmentMode5, "4"))
                        {
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "5")
                    {
                        if (!ModeSwitch5(AssessmentMode5, "4"))
                        {
                            return;
                        }
                    }
                }
                else if (k == TypeAndSendEnum.CompetencyDirectly)
                {
                    if (hdKPICategoryAndSendType.Value == "0")
                    {
                        ModeSwitch(AssessmentMode6, "5");
                    }
                    else if (hdKPICategoryAndSendType.Value == "1")
                    {
                        if (!ModeSwitch2(AssessmentMode6, "5"))
                        {
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "3")
                    {
                        // Moving from competency mode to batch processing requires every
                        // unassessed period to use the fixed form mode.
                        if (solution.ExistsPeriodsUseChangedForm())
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不可以更换为批量处理控制模式！','如果要更换为批量处理控制模式，请先将所有未考核的周期修改为“固定评估表模式”！",
                                "009036044037") + "');" + GetRadioBottonOperat("5");
                            this.AssessmentMode6.Checked = true;
                            this.hdKPICategoryAndSendType.Value = "5";
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "4")
                    {
                        if (solution.Process != null || SolutionProcess.GetProcessList(solution.Id).Count > 0)
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("请先删除已经建立的工作流，然后再更换工作流控制模式！','请先删除已经建立的工作流，然后再更换工作流控制模式；或者直接删除考核周期，重新设置！",
                                "009036043859") + "');" + GetRadioBottonOperat("5");
                            return;
                        }
                        if (solution.ExistsPeriodsUseChangedForm())
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不可以更换为直接录入考核结果控制模式！','如果要更换为直接录入考核结果控制模式，请先将所有未考核的周期修改为“固定评估表模式”！",
                               "009036044038") + "');" + GetRadioBottonOperat("5");
                            return;
                        }
                    }
                    else if (hdKPICategoryAndSendType.Value == "5")
                    {
                        if (!ModeSwitch5(AssessmentMode6, "5"))
                        {
                            return;
                        }
                    }
                }

                // Turns the stored mode's lowercased enum name into the index that
                // GetRadioBottonOperat uses, so the weight-type refusals below also restore the
                // control-mode radio.
                temp = "";
                switch (k.ToString().ToLower())
                {
                    case "free":
                        temp = "0";
                        break;
                    case "typeandnotsend":
                        temp = "1";
                        break;
                    case "typeandsend":
                        temp = "2";
                        break;
                    case "batchaccessment":
                        temp = "3";
                        break;
                    case "notedirectly":
                        temp = "4";
                        break;
                    case "competencydirectly":
                        temp = "5";
                        break;
                }

                //权重填写方式有改变
                if ((solution.ObjectiveWeightType == ObjectiveWeightEnum.PreSet && rbnObjectiveWeightType.SelectedIndex == 1) ||
                    (solution.ObjectiveWeightType == ObjectiveWeightEnum.Free && rbnObjectiveWeightType.SelectedIndex == 0))
                {
                    // The weight type is checked again here, because a changed mode bypasses the
                    // weight-type branch above.
                    if (PeriodKPICategory.IsKPICategoryBySolution(solution))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有创建了周期指标类型，不能修改目标权重填写方式！",
                            "009036043914") + "');" + GetRadioBottonOperat(temp);
                        return;
                    }
                    if (IsExistObjective(solution))
                    {
                        ltscript.Text = "alert('" + HRResource.GetResource(" 在未启动的考核周期中已经有目标创建了，不能修改目标权重填写方式！ ", "009036043855"
                            ) + "');" + GetRadioBottonOperat(temp);
                        return;
                    }
                    if (rbnObjectiveWeightType.SelectedIndex == 0)
                    {
                        solution.ObjectiveWeightType = ObjectiveWeightEnum.PreSet;
                        if (chkEssentialityGroup.Checked == true)
                        {
                            solution.EssentialityGroupId = new Guid(ddlEssentialityGroup.SelectedValue);
                        }
                    }
                    else
                    {
                        solution.ObjectiveWeightType = ObjectiveWeightEnum.Free;
                        solution.EssentialityGroupId = Guid.Empty;
                        chkEssentialityGroup.Checked = false;
                    }
                }
                else if (solution.ObjectiveWeightType == ObjectiveWeightEnum.PreSet && rbnObjectiveWeightType.SelectedIndex == 0)
                {
                    if (chkEssentialityGroup.Checked == true)
                    {
                        if (solution.EssentialityGroupId != Guid.Empty)//以前已经使用了重要性分组
                        {
                            Guid newgroupid = new Guid(ddlEssentialityGroup.SelectedValue);
                            if (newgroupid != solution.EssentialityGroupId)//选择了不同的重要性分组
                            {
                                if (PeriodKPI.IsExistRefEssentiality(solution.Id))
                                {
                                    ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有周期指标创建,并且采用了重要性等级，不能重新选择目标重要性分组！",
                                        "009036043910") + "');" + GetRadioBottonOperat(temp);
                                    ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
                                    return;
                                }
                                if (IsExistObjective(solution))
                                {
                                    ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有目标创建了，不能更换控制模式，如果要更换控制模式，请先删除所有未考核周期中已经创建目标；或者直接删除考核周期，重新设置！",
                                        "009036043912") + "');" + GetRadioBottonOperat(temp);
                                    ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
                                    return;
                                }
                                solution.EssentialityGroupId = newgroupid; ;
                            }
                        }
                        else//以前都是采用百分比计算的
                        {
                            if (IsExistObjective(solution) || PeriodKPI.IsExistRefPercent(solution.Id))
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有目标创建了，不能更换控制模式，如果要更换控制模式，请先删除所有未考核周期中已经创建目标；或者直接删除考核周期，重新设置！",
                                    "009036043912") + "');" + GetRadioBottonOperat(temp);
                                chkEssentialityGroup.Checked = false;
                                return;
                            }
                            if (solution.ExistsPeriodsUseChangedForm())
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不能修改目标权重填写方式为重要性等级！",
                                    "009036044036") + "');" + GetRadioBottonOperat(temp);
                                chkEssentialityGroup.Checked = false;
                                return;
                            }
                            if (ddlEssentialityGroup.SelectedIndex >= 0)
                            {
                                solution.EssentialityGroupId = new Guid(ddlEssentialityGroup.SelectedValue);
                            }
                        }
                    }
                    else
                    {
                        if (solution.EssentialityGroupId != Guid.Empty)//以前已经使用了重要性分组
                        {
                            if (PeriodKPI.IsExistRefEssentiality(solution.Id))
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有周期指标创建,并且采用了重要性等级，不能重新选择目标重要性分组！",
                                    "009036043910") + "');" + GetRadioBottonOperat(temp);
                                ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
                                chkEssentialityGroup.Checked = true;
                                return;
                            }
                            if (IsExistObjective(solution))
                            {
                                ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有目标创建,并且采用了原来目标重要性分组的等级，不能重新选择目标重要性分组！",
                                    "009036043913") + "');" + GetRadioBottonOperat(temp);
                                ddlEssentialityGroup.SelectedValue = solution.EssentialityGroupId.ToString();
                                chkEssentialityGroup.Checked = true;
                                return;
                            }
                            solution.EssentialityGroupId = Guid.Empty;
                        }
                    }
                }
                // Reached only when every check passed. The index is cast straight to
                // TypeAndSendEnum, so the enum values must follow the 0 to 5 order used for
                // hdKPICategoryAndSendType.
                solution.KPICategoryAndSendType = (TypeAndSendEnum)int.Parse(hdKPICategoryAndSendType.Value);
                hdKPICategoryAndSendTypeNew.Value = hdKPICategoryAndSendType.Value;
            }

            if (rbnObjectiveWeightType.SelectedIndex == 0 && hdWeightOverrun.Value == "0" && hdOldWeightOverrun.Value == "1")//当目标权重填写方式为PreSet时，没有’允许指标权重之和超过100%‘这个设置,此时4个考核模式对应的考核单位都是指标分组
            {
                // Example with preset weights: stored "1", posted "0", and a ready period with
                // objectives. hdWeightOverrun is set back to "1" and the method returns before
                // WeightOver is written.
                if (PeriodKPI.IsExistRefPercent(solution.Id) || IsExistObjective(solution))
                {
                    hdWeightOverrun.Value = "1";
                    ltscript.Text = "alert('" + HRResource.GetResource("在未启动的考核周期中已经有目标创建了，无法修改’允许指标权重之和超过100%’参数！", "009036053821") + "');";
                    return;
                }
            }
            // hdOldWeightOverrun is updated only after the value is accepted, so the next save
            // compares against what was stored.
            solution.WeightOver = int.Parse(hdWeightOverrun.Value);
            hdOldWeightOverrun.Value = hdWeightOverrun.Value;

            // Only TypeAndSend ("2") lets the user choose a workflow type. Direct entry ("4")
            // forces no workflow and resets the survey send mode. Every other mode uses workflow
            // without formulas.
            if (hdKPICategoryAndSendType.Value == "2")
            {

                WorkflowControlEnum kk = solution.WorkflowControlType;
                if (kk == WorkflowControlEnum.WorkflowAndFormula || kk == WorkflowControlEnum.WorkflowAndNotFormula)
                {
                    // Dropping the workflow is refused while processes exist, or while users have
                    // created objectives themselves in ready periods. In either case the radio
                    // goes back to index 1.
                    if (hdWorkflowControlType.Value == "NotWorkflowAndFormula")
                    {
                        if (solution.Process != null || SolutionProcess.GetProcessList(solution.Id).Count > 0)
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("请先删除已经建立的工作流，然后再更换工作流控制模式！','请先删除已经建立的工作流，然后再更换工作流控制模式；或者直接删除考核周期，重新设置！",
                                "009036043859") + "');";
                            this.rbnIsWorkflow.SelectedIndex = 1;
                            hdWorkflowControlType.Value = "WorkflowAndFormula";
                            return;
                        }
                        ArrayList periodlist = solution.Periods;
                        foreach (Period period in periodlist)
                        {
                            if (period.Status == PeriodStatus.Ready && period.CheckExistObjectiveByUser())
                            {
                                ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期建立了目标(用户通过“我的目标”创建的目标),不可以更换控制模式！如果要更换控制模式，请先删除所有未考核周期中已经建立的目标；或者直接删除考核周期，重新设置！ ",
                                    "009036043860") + "','');";
                                this.rbnIsWorkflow.SelectedIndex = 1;
                                hdWorkflowControlType.Value = "WorkflowAndFormula";
                                return;
                            }
                        }
                        solution.WorkflowControlType = WorkflowControlEnum.NotWorkflowAndFormula;
                        hdWorkflowControlType.Value = "NotWorkflowAndFormula";
                    }
                }
                // Switching from no workflow to workflow needs no check.
                if (kk == WorkflowControlEnum.NotWorkflowAndFormula && hdWorkflowControlType.Value == "WorkflowAndFormula")
                {
                    solution.WorkflowControlType = WorkflowControlEnum.WorkflowAndFormula;
                    hdWorkflowControlType.Value = "WorkflowAndFormula";
                }
            }
            else if (hdKPICategoryAndSendType.Value == "4")
            {
                solution.FSendSurveyMode = SendSurveyModeEnum.jobImmediateSummaryAfter;
                solution.WorkflowControlType = WorkflowControlEnum.NotWorkflowAndFormula;

                hdWorkflowControlType.Value = "NotWorkflowAndFormula";
            }
            else
            {
                solution.WorkflowControlType = WorkflowControlEnum.WorkflowAndNotFormula;

                hdWorkflowControlType.Value = "WorkflowAndNotFormula";
            }
            hdWorkflowControlTypeNew.Value = hdWorkflowControlType.Value;

            // Recomputes the send-down texts for the selected period. sol is a fresh load used
            // only for the TypeAndSend test; the other three tests read solution, which Save has
            // already updated.
            if (ddlPeriod.SelectedIndex >= 0)
            {
                Solution sol = Solution.GetSolution(SolutionId);
                if (sol.KPICategoryAndSendType == TypeAndSendEnum.TypeAndSend || solution.KPICategoryAndSendType == TypeAndSendEnum.BatchAccessment || solution.KPICategoryAndSendType == TypeAndSendEnum.NotedDirectly || solution.KPICategoryAndSendType == TypeAndSendEnum.CompetencyDirectly)
                {
                    Period tempPeriod = Period.GetPeriod(new Guid(ddlPeriod.SelectedValue));
                    if (tempPeriod.SendDownType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodSendDownType.Sended)
                    {
                        PeriodSendDownType = 1;
                        PeriodSendDownDesc = HRResource.GetResource("本周期所有分组的指标已下达", "009036043865"
                            );
                    }
                    else
                    {
                        PeriodSendDownType = 0;
                        PeriodSendDownDesc = HRResource.GetResource("本周期所有分组的指标未下达", "009036043861"
                            );
                    }
                }
                else
                {
                    PeriodSendDownType = 0;
                    PeriodSendDownDesc = "";
                }
            }
            // Index 1 switches process management off. Otherwise the chosen interval id is stored,
            // and the blank first item stores the empty Guid as a string.
            if (this.rbnWeekPlan.SelectedIndex == 1)
            {
                solution.IsNeedProcessManage = false;

            }
            else
            {
                solution.IsNeedProcessManage = true;
                if (drdWeekPlanInterval.SelectedItem.Value != "")
                    solution.FWeekPlanIntervalID = drdWeekPlanInterval.SelectedItem.Value;
                else
                    solution.FWeekPlanIntervalID = Guid.Empty.ToString();
            }

            // Mirrors the weight-type radio for the client, "0" for PreSet and "1" for Free.
            if (rbnObjectiveWeightType.SelectedIndex == 0)
            {
                hdObjectiveWeightType.Value = "0";
            }
            else
            {
                hdObjectiveWeightType.Value = "1";
            }

            // UseEssentialityDesc is read from a freshly loaded solution rather than from the
            // instance edited above.
            Solution gl_solution = Solution.GetSolution(SolutionId);
            UseEssentialityDesc = gl_solution.IsUseEssentiality.ToString();
            #endregion
        }

        /// <summary>
        /// Used when switching to Free. It is refused when PeriodKPICategory reports categories for
        /// the solution. On refusal it sets the message for the stored index, re-checks the stored
        /// mode's radio, restores the hidden index and keeps the PreSet weight choice, then returns
        /// false. true lets the switch go ahead.
        /// </summary>
        private bool ModeSwitch(RadioButton ModeConctrol, string sIndex)
        {
            bool canSet = false;
            if (PeriodKPICategory.IsKPICategoryBySolution(solution))
            {
                canSet = true;
            }
            if (canSet)
            {
                // Index "1" gets a message about deleting the category library; indices 2 to 5 get
                // one that also asks to undo sent-down objectives first.
                if (sIndex == "1")
                {
                    ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期建立了周期指标类型库,不可以更换控制模式！','如果要更换控制模式，请先删除所有未考核周期中已经建立的周期指标类型库；或者直接删除考核周期，重新设置！",
                         "009036043853") + "');" + GetRadioBottonOperat(sIndex);
                }
                else if (sIndex == "2" || sIndex == "3" || sIndex == "4")
                {
                    ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期建立了周期指标类型库,不可以更换控制模式！','如果要更换控制模式，请对所有未考核的周期做以下操作：先撤销统一下达的目标，然后删除周期指标、周期指标类型库；或者直接删除考核周期，重新设置！",
                     "009036043856") + "');" + GetRadioBottonOperat(sIndex);
                }
                else if (sIndex == "5")
                {
                    ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期建立了周期指标类型库,不可以更换控制模式！','如果要更换控制模式，请对所有未考核的周期做以下操作：先撤销统一下达的目标，然后删除周期指标、周期指标类型库；或者直接删除考核周期，重新设置！",
                        "009036043856") + "');" + GetRadioBottonOperat(sIndex);
                }
                ModeConctrol.Checked = true;
                this.hdKPICategoryAndSendType.Value = sIndex;
                if (solution.ObjectiveWeightType == ObjectiveWeightEnum.PreSet && rbnObjectiveWeightType.SelectedIndex == 1)
                {
                    rbnObjectiveWeightType.SelectedIndex = 0;
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Used when moving to TypeAndNotSend from a sending mode. It walks only Ready periods and
        /// refuses at the first one that is sent down or has any period KPI. The stored radio and
        /// index are restored before it returns false.
        /// </summary>
        private bool ModeSwitch2(RadioButton ModeConctrol, string sIndex)
        {
            ArrayList periodlist = solution.Periods;
            foreach (Period period in periodlist)
            {
                if (period.Status == PeriodStatus.Ready)
                {
                    if (period.SendDownType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodSendDownType.Sended)
                    {
                        ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期统一下达了目标,不可以更换控制模式！','如果要更换控制模式，请先撤销所有未考核周期中统一下达的目标；或者直接删除考核周期，重新设置！",
                             "009036043857") + "');" + GetRadioBottonOperat(sIndex);
                        ModeConctrol.Checked = true;
                        this.hdKPICategoryAndSendType.Value = sIndex;
                        return false;
                    }
                    else
                    {
                        if (PeriodKPI.List(period.Id).Count > 0)
                        {
                            ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期建立周期指标库,不可以更换控制模式！','如果要更换控制模式，请先删除所有未考核周期中已经建立的周期指标库；或者直接删除考核周期，重新设置！",
                                "009036043858") + "');" + GetRadioBottonOperat(sIndex);
                            ModeConctrol.Checked = true;
                            this.hdKPICategoryAndSendType.Value = sIndex;
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Moving from TypeAndSend to batch. With NotWorkflowAndFormula the move is always allowed.
        /// Otherwise it is refused when a ready period has objectives not tied to the solution, or
        /// any unassessed period uses the configurable form mode.
        /// </summary>
        private bool TypeAndSendToBatchAccessment(RadioButton ModeConctrol, string sIndex)
        {
            WorkflowControlEnum kk = solution.WorkflowControlType;
            if (kk == WorkflowControlEnum.NotWorkflowAndFormula)
            {
                return true;
            }
            ArrayList periodlist = solution.Periods;
            foreach (Period period in periodlist)
            {
                if (period.Status == PeriodStatus.Ready && Objective.IsExisNotRefSolution(period.Id))
                {
                    ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期存在着员工自建的目标,不可以更换控制模式！','如果要更换控制模式，请先删除所有未考核周期中员工自建的目标；或者直接删除考核周期，重新设置！",
                         "009036043919") + "');" + GetRadioBottonOperat(sIndex);
                    ModeConctrol.Checked = true;
                    this.hdKPICategoryAndSendType.Value = sIndex;
                    return false;
                }
            }
            if (solution.ExistsPeriodsUseChangedForm())
            {
                ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期采用了“可配置评估表模式”，不可以更换为批量处理控制模式！','如果要更换为批量处理控制模式，请先将所有未考核的周期修改为“固定评估表模式”！",
                    "009036044037") + "');" + GetRadioBottonOperat(sIndex);
                ModeConctrol.Checked = true;
                this.hdKPICategoryAndSendType.Value = sIndex;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moving from batch back to TypeAndSend. Either workflow type allows it at once. Otherwise
        /// it is refused when a ready period has a period KPI without a formula.
        /// </summary>
        private bool BatchAccessmentToTypeAndSend(RadioButton ModeConctrol, string sIndex)
        {
            WorkflowControlEnum kk = solution.WorkflowControlType;
            if (kk == WorkflowControlEnum.WorkflowAndFormula || kk == WorkflowControlEnum.WorkflowAndNotFormula)
            {
                return true;
            }
            ArrayList periodlist = solution.Periods;
            foreach (Period period in periodlist)
            {
                if (period.Status == PeriodStatus.Ready && PeriodKPI.IsExisNotFormula(period.Id))
                {
                    ltscript.Text = "showErrorMsg('" + HRResource.GetResource("未考核的周期中存在着没有设置公式的目标,不可以更换控制模式！','如果要更换控制模式，请先设置完公式；或者直接删除考核周期，重新设置！",
                        "009036043920") + "');" + GetRadioBottonOperat(sIndex);
                    ModeConctrol.Checked = true;
                    this.hdKPICategoryAndSendType.Value = sIndex;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Besides returning script, it resets rbnObjectiveWeightType to the stored weight type, so
        /// every refused switch also undoes a pending weight-type change. The script checks
        /// AssessmentMode(index+1); for example, "3" gives AssessmentMode4. An unknown index
        /// returns an empty string.
        /// </summary>
        private string GetRadioBottonOperat(string sIndex)
        {
            string temp = "";
            if (solution.ObjectiveWeightType == ObjectiveWeightEnum.PreSet)
            {
                rbnObjectiveWeightType.SelectedIndex = 0;
            }
            else
            {
                rbnObjectiveWeightType.SelectedIndex = 1;
            }
            switch (sIndex)
            {
                case "0":
                    temp = "theForm.AssessmentMode1.checked = true;";
                    break;
                case "1":
                    temp = "theForm.AssessmentMode2.checked = true;";
                    break;
                case "2":
                    temp = "theForm.AssessmentMode3.checked = true;";
                    break;
                case "3":
                    temp = "theForm.AssessmentMode4.checked = true;";
                    break;
                case "4":
                    temp = "theForm.AssessmentMode5.checked = true;";
                    break;
                case "5":
                    temp = "theForm.AssessmentMode6.checked = true;";
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Used for any move to competency mode (5). It is refused at the first Ready period with
        /// at least one period KPI; periods in other states are ignored.
        /// </summary>
        private bool ModeSwitch5(RadioButton ModeConctrol, string sIndex)
        {
            ArrayList periodlist = solution.Periods;
            foreach (Period period in periodlist)
            {
                if (period.Status == PeriodStatus.Ready && PeriodKPI.List(period.Id).Count > 0)
                {
                    ltscript.Text = "showErrorMsg('" + HRResource.GetResource("方案中存在着已经建立的目标,不可以更换控制模式！','如果要更换控制模式，请先删除该考核方案中已经建立的目标，重新设置！",
                        "009036044005") + "');" + GetRadioBottonOperat(sIndex);
                    ModeConctrol.Checked = true;
                    this.hdKPICategoryAndSendType.Value = sIndex;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Refuses direct entry while a ready period is sent down. On refusal it re-checks the
        /// given radio and unchecks AssessmentMode5, the direct-entry radio. The caller passes the
        /// old index, so the hidden field returns to the mode shown at load.
        /// </summary>
        private bool ModeSwitch3(RadioButton ModeConctrol, string sIndex)
        {
            ArrayList periodlist = solution.Periods;
            foreach (Period period in periodlist)
            {
                if (period.Status == PeriodStatus.Ready && period.SendDownType == Kingdee.ERP.HRMS.BusinessFacade.Appraisal.PeriodSendDownType.Sended)
                {
                    ltscript.Text = "showErrorMsg('" + HRResource.GetResource("已经有未考核的周期统一下达了目标,不可以更换控制模式！','如果要更换控制模式，请先撤销所有未考核周期中统一下达的目标；或者直接删除考核周期，重新设置！",
                         "009036043857") + "');" + GetRadioBottonOperat(sIndex);
                    ModeConctrol.Checked = true;
                    this.AssessmentMode5.Checked = false;
                    this.hdKPICategoryAndSendType.Value = sIndex;
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region Initial Page and KDGrid
        /// <summary>
        /// Sets localized headers and fixed list items by column index, so the markup's column
        /// order must stay as it is. It runs only on first load: the items persist in view state,
        /// and running it again would duplicate them.
        /// </summary>
        private void InitialGrid()
        {
            // Unit solutions relabel the first three columns and hide the confirmer column (5).
            if (this.ViewState["ExamType"].ToString() == "1")
            {
                this.dgPositionList.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040833"
                        );
                this.dgPositionList.Columns[2].HeaderText = HRResource.GetResource("组织单元全名称", "009036040834"
                        );
                this.dgPositionList.Columns[3].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835"
                        );
                this.dgPositionList.Columns[2].ItemStyle.Width = Unit.Percentage(40);
                this.dgPositionList.Columns[5].ItemStyle.Width = Unit.Pixel(0);
                this.dgPositionList.Columns[5].Visible = false;
            }
            else
            {
                this.dgPositionList.Columns[1].HeaderText = HRResource.GetResource("职位", "009036039658"
                        );
                this.dgPositionList.Columns[2].HeaderText = HRResource.GetResource("被评估人员列表", "009036043809"
                        );
                this.dgPositionList.Columns[3].HeaderText = HRResource.GetResource("评估对象类型", "009036043945"
                        );
                this.dgPositionList.Columns[5].HeaderText = HRResource.GetResource("指定等级确定人", "009036044007"
                        );
            }
            this.dgPositionList.Columns[4].HeaderText = HRResource.GetResource("指定目标下达人", "009036043810"
                    );
            this.dgPositionList.Columns[6].HeaderText = HRResource.GetResource("状态", "009036040717"
                    );

            this.dgWorkflow.Columns[1].HeaderText = HRResource.GetResource("流程类型", "009036043832");
            this.dgWorkflow.Columns[2].HeaderText = HRResource.GetResource("流程名称", "009036043833");
            this.dgWorkflow.Columns[3].HeaderText = HRResource.GetResource("流程节点(权重)", "009036043906");

            this.dgGroupList.Columns[1].HeaderText = HRResource.GetResource("评价对象分组名称", "009036043981");
            this.dgGroupList.Columns[2].HeaderText = HRResource.GetResource("分组备注说明", "009036043987");
            this.dgGroupList.Columns[3].HeaderText = HRResource.GetResource("评价分组类型", "009036043839");

            this.dgSurveyGroupList.Columns[1].HeaderText = HRResource.GetResource("360度评价分组", "009036043836"
                    );
            this.dgSurveyGroupList.Columns[2].HeaderText = HRResource.GetResource("评价者（权重）", "009036043838"
                    );
            this.dgSurveyGroupList.Columns[3].HeaderText = HRResource.GetResource("评价分组类型", "009036043839"
                    );
            // The sort expressions must match the survey table's columns, including the weight
            // column that Change adds.
            this.dgSurveyGroupList.AutoSort = true;
            this.dgSurveyGroupList.Columns[1].SortExpression = "name";
            this.dgSurveyGroupList.Columns[2].SortExpression = "weight";
            this.dgSurveyGroupList.Columns[3].SortExpression = "defaultflag";

            this.dgPeriodList.Columns[1].HeaderText = HRResource.GetResource("名称", "009036039618"
                    );
            this.dgPeriodList.Columns[2].HeaderText = HRResource.GetResource("开始日期", "009036039977"
                    );
            this.dgPeriodList.Columns[3].HeaderText = HRResource.GetResource("结束日期", "009036043841"
                    );
            this.dgPeriodList.Columns[4].HeaderText = HRResource.GetResource("评估期开始日期", "009036043842"
                    );
            this.dgPeriodList.Columns[5].HeaderText = HRResource.GetResource("评估期结束日期", "009036043843"
                    );
            this.dgPeriodList.Columns[6].HeaderText = HRResource.GetResource("状态", "009036039980"
                    );
            this.dgPeriodList.Columns[7].HeaderText = HRResource.GetResource("绩效目标评估表模式", "009036044034"
                    );
            this.dgPeriodList.Columns[8].HeaderText = HRResource.GetResource("目标评估表配置方案", "009036044035"
                    );
            this.dgPeriodList.Columns[9].HeaderText = HRResource.GetResource("启动方式", "009036053714");
            this.dgPeriodList.Columns[10].HeaderText = HRResource.GetResource("启动时间", "009036053715");
            // Unit solutions hide the start-mode and start-time columns (9 and 10), and further
            // down the form-mode columns (7 and 8).
            if (this.ViewState["ExamType"].ToString() == "1")
            {
                this.dgPeriodList.Columns[9].Visible = false;
                this.dgPeriodList.Columns[10].Visible = false;
            }
            this.dgPeriodList.Columns[11].HeaderText = HRResource.GetResource("备注", "009036043844"
                    );
            if (this.ViewState["ExamType"].ToString() == "1")
            {
                this.dgPeriodList.Columns[7].Visible = false;
                this.dgPeriodList.Columns[8].Visible = false;
            }
            this.dgAppealWorkflow.Columns[1].HeaderText = HRResource.GetResource("流程编码", "009036043963");
            this.dgAppealWorkflow.Columns[2].HeaderText = HRResource.GetResource("流程名称", "009036043965");
            this.dgAppealWorkflow.Columns[3].HeaderText = HRResource.GetResource("流程说明", "009036043964");
            this.dgAppealWorkflow.Columns[4].HeaderText = HRResource.GetResource("状态", "009036039980");
            this.chkPercent.Text = HRResource.GetResource("百分数", "009036043907");
            this.chkEssentialityGroup.Text = HRResource.GetResource("重要性", "009036042003");
            // Item values are month counts: 12 for a year, 6 for a half year, 3 for a quarter and
            // 1 for a month.
            ddlTimeSpan.Items.Add(new ListItem(HRResource.GetResource("年", "009036039778"), "12"));
            ddlTimeSpan.Items.Add(new ListItem(HRResource.GetResource("半年", "009036043573"), "6"));
            ddlTimeSpan.Items.Add(new ListItem(HRResource.GetResource("季度", "009036039849"), "3"));
            ddlTimeSpan.Items.Add(new ListItem(HRResource.GetResource("月", "009036039779"), "1"));
            rbnIsEditTotalScore.Items.Add(new ListItem(HRResource.GetResource("是", "009036039565"
                )));
            rbnIsEditTotalScore.Items.Add(new ListItem(HRResource.GetResource("否", "009036039564"
                )));
            rbnWeekPlan.Items.Add(new ListItem(HRResource.GetResource("是", "009036039565"
            )));
            rbnWeekPlan.Items.Add(new ListItem(HRResource.GetResource("否", "009036039564"
            )));


            // With an empty id, IntervalList preselects its fixed default interval.
            IntervalList("");

            // Item order matters: Save and InitPage treat index 0 as CreateTogether.
            this.rbnObjectiveCreateMode.Items.Add(new ListItem(HRResource.GetResource("上级填写", "009036043820") + "+" +
                                                                HRResource.GetResource("下级填写", "009036043819"
                    )));
            this.rbnObjectiveCreateMode.Items.Add(new ListItem(HRResource.GetResource("上级填写", "009036043820"
                    )));
            this.rbnObjectiveWeightType.Items.Add(new ListItem(HRResource.GetResource("权重", "009036039574"
                    )));
            this.rbnObjectiveWeightType.Items.Add(new ListItem(HRResource.GetResource("目标分值", "009036042460"
                    )));

            if (this.ViewState["ExamType"].ToString() == "1")
            {
                this.AssessmentMode1.Text = HRResource.GetResource("不统一控制绩效目标类型，可在“组织目标”自选目标类型下达目标"
                    , "009036043997");
                this.AssessmentMode3.Text = HRResource.GetResource("要统一控制绩效目标类型，同时要首先统一下达完绩效目标，才能在“组织目标”下达其它目标"
                    , "009036043998");
            }
            else
            {
                this.AssessmentMode1.Text = HRResource.GetResource("不统一控制绩效目标类型，可在“我的目标”自选目标类型下达目标", "009036043823"
                    );
                this.AssessmentMode3.Text = HRResource.GetResource("要统一控制绩效目标类型，同时要首先统一下达完绩效目标，才能在“我的目标”下达其它目标",
                    "009036043825");
            }
            this.AssessmentMode2.Text = HRResource.GetResource("要统一控制绩效目标类型，不在考核方案统一下达绩效目标", "009036043824"
                    );
            this.AssessmentMode4.Text = HRResource.GetResource("要统一控制绩效目标类型，同时要统一下达绩效目标，才能批量处理考核任务", "009036043918"
                    );
            this.AssessmentMode5.Text = HRResource.GetResource("直接录入考核结果", "009036043946");
            this.AssessmentMode6.Text = HRResource.GetResource("能力素质评估", "009036044004");
            // The item values "0" and "1" follow the same order as the indices Save and InitPage
            // use.
            this.rbnIsWorkflow.Items.Add(new ListItem(HRResource.GetResource("不走工作流", "009036043827") + "+" +
                                                      HRResource.GetResource("全部指标采用公式计算", "009036043828"
                    ), "0"));
            this.rbnIsWorkflow.Items.Add(new ListItem(HRResource.GetResource("走工作流", "009036043829") + "+" +
                                                      HRResource.GetResource("部分指标采用公式计算", "009036043830"
                    ), "1"));


            // Validator messages are set here rather than in markup, so they use the current
            // culture's resources.
            this.Validator4.ErrorMessage = HRResource.GetResource("评分最大值必须为数字，且至多两位小数！", "009036050532");
            this.Validator3.ErrorMessage = HRResource.GetResource("评分最小值必须为数字，且至多两位小数！", "009036050531");
            this.Validator2.ErrorMessage = HRResource.GetResource("必须为数字，且至多两位小数！", "009036050530");
            this.Validator6.ErrorMessage = HRResource.GetResource("序号必须为数字", "009036043801");
            this.Validator1.ErrorMessage = HRResource.GetResource("不能为空", "009036043800");
            this.Validator7.ErrorMessage = HRResource.GetResource("不能为空", "009036043800");
            this.Validator5.ErrorMessage = HRResource.GetResource("不能为空", "009036043800");

            this.rbLevelScoreFromTo.Text = HRResource.GetResource("手动输入评分，评分范围：", "009036043815");
            this.rbLevelScore.Text = HRResource.GetResource("按分数级别选项进行评分：", "009036043921");
        }

        /// <summary>
        /// Rebuilds the week-plan interval list with a blank first item. Each row's name comes from
        /// the column for the current culture: FName_CHT, FName_EN or FName. returnCount follows
        /// the index of the item just added, so after the blank at 0, row i lands at index i+1.
        /// </summary>
        private void IntervalList(string intervalId)
        {

            DataTable dt = new DataTable();
            dt = Kingdee.ERP.HRMS.BusinessFacade.MyPlan.MyPlanPeriod.GetAllInterval();
            this.drdWeekPlanInterval.Items.Clear();
            this.drdWeekPlanInterval.Items.Insert(0, "");
            int returnCount = this.drdWeekPlanInterval.Items.Count - 1;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                switch (this.ConnectionInfo.CurrentCultureInfo.Name.ToLower())
                {
                    case "zh-cht":
                        this.drdWeekPlanInterval.Items.Add(new ListItem(dt.Rows[i]["FName_CHT"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                    case "en":
                        this.drdWeekPlanInterval.Items.Add(new ListItem(dt.Rows[i]["FName_EN"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                    default:
                        this.drdWeekPlanInterval.Items.Add(new ListItem(dt.Rows[i]["FName"].ToString(), dt.Rows[i]["FID"].ToString()));
                        break;
                }
                returnCount++;
                // The id comparison trims and ignores case. With an empty id, a fixed built-in
                // interval id is selected instead.
                if (intervalId != "" && dt.Rows[i]["FID"].ToString().Trim().ToUpper() == intervalId.ToUpper())
                {
                    this.drdWeekPlanInterval.Items[returnCount].Selected = true;
                }
                if (intervalId == "" && dt.Rows[i]["FID"].ToString().Trim().ToUpper() == "BCDB85DC-B784-409B-998B-FBA8B506F9C2")
                {
                    this.drdWeekPlanInterval.Items[returnCount].Selected = true;
                }
            }

        }

        /// <summary>
        /// Pushes stored values into the controls on first load. Save reads the same controls back,
        /// so every mapping here has its inverse there.
        /// </summary>
        private void InitPage()
        {
            if (solution == null)
            {
                return;
            }


            if (Request["tabIndexParam"] != null && Request["tabIndexParam"] != string.Empty)
            {
                tabIndex.Value = Request["tabIndexParam"];
            }


            this.txtName.Text = solution.Name;
            this.txtSequence.Text = this.solution.Sequence.ToString();
            if (solution.OrganizationalUnit != null)
                this.txtCompany.Text = solution.OrganizationalUnit.Name;

            // Both weight boxes start read-only and become editable only when the solution uses
            // both objective and survey methods.
            this.txtAppraiseMethod_objective.ReadOnly = true;
            this.txtAppraiseMethod_survey.ReadOnly = true;
            if (solution.AppraiseMethod == AppraiseMethod.ObjectiveAndSurvey)
            {
                this.appraiseMethod_objective.Checked = true;
                this.appraiseMethod_survey.Checked = true;
                this.txtAppraiseMethod_objective.ReadOnly = false;
                this.txtAppraiseMethod_survey.ReadOnly = false;
            }
            else if (solution.AppraiseMethod == AppraiseMethod.Objective)
            {
                this.appraiseMethod_objective.Checked = true;
            }
            else
            {
                this.appraiseMethod_survey.Checked = true;
            }

            hdAppLevelConfirmMode.Value = ((int)solution.AppraiseLevelConfirmMode).ToString();
            hdappLevelInputMode.Value = ((int)solution.AppraiseLevelInputMode).ToString();
            hdScoreOverrun.Value = ((int)solution.ScoreOverrun).ToString();
            hdWeightOverrun.Value = solution.WeightOver.ToString();
            hdOldWeightOverrun.Value = hdWeightOverrun.Value;
            // Example: assigner rows A with id 1 and B with id 2 give the text "A;B" and the
            // hidden value "1;2", the form Save splits on ';'.
            if (this.ViewState["ExamType"].ToString() == "0")
            {
                this.chkNotViewSelf.Checked = solution.ViewLevelSelf == 1;
                this.chkNotViewAssigner.Checked = solution.ViewLevelAssigner == 1;
                DataTable dtView = solution.GetNotViewAssignerTable();
                foreach (DataRow dr in dtView.Rows)
                {
                    if (this.txtAssigners.Text != "")
                    {
                        this.txtAssigners.Text = this.txtAssigners.Text + ";";
                    }
                    if (this.hdAssigners.Value != "")
                    {
                        this.hdAssigners.Value = this.hdAssigners.Value + ";";
                    }
                    this.txtAssigners.Text = this.txtAssigners.Text + dr["AssignerName"].ToString();
                    this.hdAssigners.Value = this.hdAssigners.Value + dr["FAssignerID"].ToString();
                }
            }

            hdForewarn.Value = solution.Forewarn.ToString();

            hdSelfViewControl.Value = solution.IsNotViewProcessData.ToString();
            // hdAppLevelGroupId holds the stored group only for input mode "1"; every other mode
            // gets the empty Guid.
            if (hdappLevelInputMode.Value == "1")
            {
                hdAppLevelGroupId.Value = solution.AppraiseLevelGroupId.ToString();
            }
            else
            {
                hdAppLevelGroupId.Value = Guid.Empty.ToString();
            }
            hdSubordinateView.Value = solution.SubordinateView.ToString();
            hdSubmitMode.Value = ((int)solution.SubmitMode).ToString();
            hdCustomSequence.Value = solution.CustomSequence.ToString();
            // The stored rate is a fraction, so 0.15 shows as "15.00", the inverse of Save
            // dividing by 100.
            if (solution.IsEditTotalScore == true)
            {
                rbnIsEditTotalScore.SelectedIndex = 0;
                if (solution.EditTotalScoreType == EditPeriodScoreType.Rate)
                {
                    rbRange.Checked = true;
                    rbnIsEditTotalScore.SelectedIndex = 0;
                    decimal editRate = solution.EditRange * 100;
                    this.txtEditRange.Text = editRate.ToString("0.00");
                }
                if (solution.EditTotalScoreType == EditPeriodScoreType.Range)
                {
                    rbFromTo.Checked = true;
                    this.txtEditMin.Text = solution.EditMin.ToString();
                    this.txtEditMax.Text = solution.EditMax.ToString();
                }
                if (solution.EditTotalScoreType == EditPeriodScoreType.Free)
                {
                    rbNolimit.Checked = true;
                }
            }
            else
            {
                rbnIsEditTotalScore.SelectedIndex = 1;
                this.txtEditMax.Text = "";
                this.txtEditMin.Text = "";
                this.txtEditRange.Text = "";
            }

            this.solution_valid_from.Value = solution.ValidFrom.ToString();
            // A ValidTo of DateTime.MinValue means no end date and shows as an empty field.
            if (solution.ValidTo != DateTime.MinValue)
            {
                this.solution_valid_to.Value = solution.ValidTo.ToString();
            }
            else
            {
                this.solution_valid_to.Value = "";
            }
            if (solution.ObjectiveCreateMode == ObjectiveCreateMode.CreateTogether)
            {
                rbnObjectiveCreateMode.SelectedIndex = 0;
            }
            else
            {
                rbnObjectiveCreateMode.SelectedIndex = 1;
            }
            // Group scoring empties both score boxes. Range scoring shows MiniScore as stored and
            // MaxScore with two decimals.
            if (solution.LevelScoreType == LevelScoreTypeEnum.Group)
            {
                rbLevelScore.Checked = true;
                rbLevelScoreFromTo.Checked = false;
                ddlLevelScoreGroup.Enabled = true;
                txtMaxScore.Enabled = false;
                this.txtMiniScore.Text = "";
                this.txtMaxScore.Text = "";
            }
            else
            {
                rbLevelScore.Checked = false;
                rbLevelScoreFromTo.Checked = true;
                txtMaxScore.Enabled = true;
                ddlLevelScoreGroup.Enabled = false;
                this.txtMiniScore.Text = solution.MiniScore.ToString();
                this.txtMaxScore.Text = solution.MaxScore.ToString("0.00");
            }

            this.txtSolutionMetric.Text = solution.SolutionMaxScore.ToString("0.00");
            if (solution.ObjectiveWeightType == ObjectiveWeightEnum.PreSet)
            {
                this.rbnObjectiveWeightType.SelectedIndex = 0;
                this.hdObjectiveWeightType.Value = "0";
            }
            else
            {
                this.rbnObjectiveWeightType.SelectedIndex = 1;
                this.hdObjectiveWeightType.Value = "1";
            }

            // The same index goes into all four hidden mode fields, so Save sees no change until
            // the client edits one of them.
            string temp = "0";
            if (solution.KPICategoryAndSendType == TypeAndSendEnum.Free)
            {
                this.AssessmentMode1.Checked = true;
                temp = "0";
            }
            else if (solution.KPICategoryAndSendType == TypeAndSendEnum.TypeAndNotSend)
            {
                this.AssessmentMode2.Checked = true;
                temp = "1";
            }
            else if (solution.KPICategoryAndSendType == TypeAndSendEnum.TypeAndSend)
            {
                this.AssessmentMode3.Checked = true;
                temp = "2";
            }
            else if (solution.KPICategoryAndSendType == TypeAndSendEnum.BatchAccessment)
            {
                this.AssessmentMode4.Checked = true;
                temp = "3";
            }
            else if (solution.KPICategoryAndSendType == TypeAndSendEnum.NotedDirectly)
            {
                this.AssessmentMode5.Checked = true;
                temp = "4";
            }
            else if (solution.KPICategoryAndSendType == TypeAndSendEnum.CompetencyDirectly)
            {
                this.AssessmentMode6.Checked = true;
                temp = "5";
            }
            hdKPICategoryAndSendTypeOld.Value = temp;
            hdKPICategoryAndSendType.Value = temp;
            hdKPICategoryAndSendTypeNew.Value = temp;
            hdCurrUseKPICategory.Value = temp;

            // WorkflowAndNotFormula leaves the workflow radio list unselected and only sets the
            // hidden name.
            if (solution.WorkflowControlType == WorkflowControlEnum.NotWorkflowAndFormula)
            {
                this.rbnIsWorkflow.SelectedIndex = 0;
                hdWorkflowControlType.Value = "NotWorkflowAndFormula";
            }
            else if (solution.WorkflowControlType == WorkflowControlEnum.WorkflowAndFormula)
            {
                this.rbnIsWorkflow.SelectedIndex = 1;
                hdWorkflowControlType.Value = "WorkflowAndFormula";
            }
            else
            {
                hdWorkflowControlType.Value = "WorkflowAndNotFormula";
            }

            hdWorkflowControlTypeNew.Value = hdWorkflowControlType.Value;

            this.txtRemark.Text = solution.Description;

            // Weights are shown as percentages: 0.6 becomes "60.00".
            txtAppraiseMethod_objective.Text = (solution.GetAppraiseMethodWeight(AppraiseMethod.Objective) * 100).ToString("0.00");
            txtAppraiseMethod_survey.Text = (solution.GetAppraiseMethodWeight(AppraiseMethod.Survey) * 100).ToString("0.00");

            // The stored interval is matched by exact, case-sensitive value here, unlike the
            // case-insensitive check in IntervalList.
            if (solution.IsNeedProcessManage == true)
            {
                this.rbnWeekPlan.SelectedIndex = 0;
                string itemvalue = solution.FWeekPlanIntervalID;
                for (int i = 0; i < this.drdWeekPlanInterval.Items.Count; i++)
                {
                    if (this.drdWeekPlanInterval.Items[i].Value == itemvalue)
                    {
                        this.drdWeekPlanInterval.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                this.rbnWeekPlan.SelectedIndex = 1;

            }

            InitSurveyMarkMode();
        }

        /// <summary>
        /// Stores both survey mark modes as integer strings, which lknSave360_Click parses back
        /// into their enums.
        /// </summary>
        private void InitSurveyMarkMode()
        {
            //360设置
            hdSurveyMustMark.Value = ((int)solution.SurveyMustMark).ToString();

            hdSurveySelfMark.Value = ((int)solution.SurveySelfMark).ToString();
        }

        /// <summary>
        /// Rebinds all six grids in turn. This is the common refresh after any change to the
        /// solution, the selected period or the search state.
        /// </summary>
        private void Init_BindKDGrid()
        {
            dgWorkflow.DataBind();
            dgSurveyGroupList.DataBind();
            dgPeriodList.DataBind();
            dgGroupList.DataBind();
            dgAppealWorkflow.DataBind();
            dgPositionList.DataBind();
        }

        /// <summary>
        /// Locks nearly every setting when justPeriodStatus reports an active period or a closed
        /// solution. Otherwise only the name becomes read-only, and only once any period is Valid.
        /// </summary>
        private void Init_SetControlStatus()
        {
            this.hdExistInvalidationPosition.Value = "false";
            justPeriodStatus();
            if (hdExistAppraisalPeriod.Value == "true")
            {
                this.txtAppraiseMethod_objective.ReadOnly = true;
                this.txtAppraiseMethod_survey.ReadOnly = true;
                this.txtCompany.ReadOnly = true;
                this.txtMaxScore.ReadOnly = true;
                this.txtMiniScore.ReadOnly = true;
                this.txtName.ReadOnly = true;
                this.txtRemark.ReadOnly = true;
                this.txtSequence.ReadOnly = true;
                this.txtSolutionMetric.ReadOnly = true;
                this.ddlTimeSpan.Enabled = false;
                this.drdWeekPlanInterval.Enabled = false;
                this.rbnObjectiveCreateMode.Enabled = false;
                this.rbnObjectiveWeightType.Enabled = false;

                this.rbnIsEditTotalScore.Enabled = false;
                this.txtEditRange.ReadOnly = true;
                this.AssessmentMode1.Enabled = false;
                this.AssessmentMode2.Enabled = false;
                this.AssessmentMode3.Enabled = false;
                this.AssessmentMode4.Enabled = false;
                this.AssessmentMode5.Enabled = false;
                this.AssessmentMode6.Enabled = false;
                this.rbnIsWorkflow.Enabled = false;
                this.rbnWeekPlan.Enabled = false;
                this.ddlLevelScoreGroup.Enabled = false;
                this.ddlEssentialityGroup.Enabled = false;
                this.rbLevelScore.Enabled = false;
                this.rbLevelScoreFromTo.Enabled = false;
                this.rbnWeekPlan.Enabled = false;
                this.drdWeekPlanInterval.Enabled = false;
                this.chkEssentialityGroup.Enabled = false;

                this.chk10.Disabled = true;
                this.chk20.Disabled = true;
                this.chk21.Disabled = true;
                this.chk22.Disabled = true;
            }
            else
            {
                System.Collections.ArrayList periodlist = solution.Periods;
                foreach (Period period in periodlist)
                {
                    if (period.Status == PeriodStatus.Valid)
                    {
                        this.txtName.ReadOnly = true;
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Supplies the performer rows. Employee solutions filter by the alerted employee ids, or
        /// else position ids, wrapped in commas so "a,b" becomes ",a,b,". Unit solutions pass the
        /// serialized unit text. escapeText returns the names of objects that have no default
        /// sender.
        /// </summary>
        private void dgPositionList_OnGetDataSource(object sender, EventArgs e)
        {
            DataTable dt = null;
            string escapeText = "";
            string strCorrelationIds = ""; //关联被考核对象ids
            if (intExamType == 0)
            {
                if (hdAlertEmpIds.Value.Length != 0)
                {
                    strCorrelationIds = "," + hdAlertEmpIds.Value + ",";
                }
                else if (hdAlertPositionIds.Value.Length != 0)
                {
                    strCorrelationIds = "," + hdAlertPositionIds.Value + ",";
                }
                dt = this.solution.GetPerformersList(out escapeText, strCorrelationIds);
            }
            else
            {
                strCorrelationIds = arraySerializeText.Value;
                dt = this.solution.GetUnitPerformersList(out escapeText, strCorrelationIds);
            }

            string sKeyword = "";
            sKeyword = dgPositionList.SearchKeyword == "" ? "" : dgPositionList.SearchKeyword;
            // Single quotes are doubled, so a keyword such as a'b stays inside the quoted LIKE
            // pattern of the row filter.
            sKeyword = sKeyword.Replace("'", "''"); ;

            if (this.intExamType == 0)
            {
                // ConfirmName is searched only when the confirmer column is shown, that is, when
                // the mode is not Self.
                if (solution.AppraiseLevelConfirmMode == AppraiseLevelConfirmModeEnum.Self)
                {
                    sKeyword = sKeyword == "" ? ""
                        : "PositionName like'%" + sKeyword + "%' or EmpName like'%" + sKeyword
                          + "%' or ObjectType like'%" + sKeyword + "%' or SenderName like'%" + sKeyword
                          + "%' or Status like'%" + sKeyword + "%'";
                }
                else
                {
                    sKeyword = sKeyword == "" ? ""
                        : "PositionName like'%" + sKeyword + "%' or EmpName like'%" + sKeyword
                          + "%' or ObjectType like'%" + sKeyword + "%' or SenderName like'%" + sKeyword
                          + "%' or ConfirmName like'%" + sKeyword + "%' or Status like'%" + sKeyword + "%'";
                }
            }
            else
            {
                sKeyword = sKeyword == "" ? ""
                        : "PositionName like'%" + sKeyword + "%' or EmpName like'%" + sKeyword
                          + "%' or ObjectType like'%" + sKeyword + "%' or SenderName like'%" + sKeyword
                          + "%' or Status like'%" + sKeyword + "%'";
            }

            // The filter is applied only when rows exist; an empty result clears the keyword.
            if (dt != null && dt.Rows.Count > 0)
            {
                this.dgPositionList.SearchKeyword = sKeyword;
            }
            else
            {
                this.dgPositionList.SearchKeyword = "";

            }
            // The alert fires once per allowalert setting. The names are JavaScript-encoded before
            // going into the script string.
            if (allowalert.Value == "true")
            {
                if (escapeText.Length != 0)
                {
                    ltscript.Text = "alert('" + string.Format(HRResource.GetResource("您选择的被考核对象【{0}】无默认目标下达人！",
                         "009036044041"), HttpUtility.JavaScriptStringEncode(escapeText)) + "');";
                    allowalert.Value = "";
                }
            }
            this.dgPositionList.DataSource = dt;
        }

        /// <summary>
        /// Adds each unit from the serialized selection that is not already a performer. Ids that
        /// resolve to no unit are dropped during deserialization.
        /// </summary>
        private void lknAddUnit_Click(object sender, EventArgs e)
        {
            if (solution == null)
            {
                return;
            }
            string serializedUnits = arraySerializeText.Value;
            if (serializedUnits == null || serializedUnits.Length == 0)
            {
                return;
            }
            ArrayList organiziList = UnitArrayDeserialize(serializedUnits);
            for (int i = 0; i < organiziList.Count; i++)
            {
                OrganizationalUnit organiz = (OrganizationalUnit)organiziList[i];
                if (solution.ExistsPerformer(organiz) == false)
                {
                    solution.AddPerformer(organiz);
                }
            }
            // Arms the one-shot alert, so the rebind below reports any added unit without a
            // default sender.
            allowalert.Value = "true";
            this.dgPositionList.DataBind();
        }

        /// <summary>
        /// Parses "id~name|id~name" and keeps only the part before each '~'; for example,
        /// "G1~A|G2~B" looks up G1 and G2. Lookups that return null are skipped. An empty or
        /// malformed id throws in the Guid constructor, so the input must not be empty.
        /// </summary>
        private ArrayList PositionArrayDeserialize(string pram_value)
        {
            //格式char_ID~char_Name|char_ID~char_Name|char_...
            string[] wholeparmList, paramList;
            ArrayList returnValue;
            int i;
            string id;
            Position position;

            wholeparmList = pram_value.Split('|');
            returnValue = new ArrayList(wholeparmList.Length);
            for (i = 0; i < wholeparmList.Length; i++)
            {
                paramList = wholeparmList[i].Split('~');
                id = paramList[0];
                position = Position.GetPosition(new Guid(id));
                if (position != null)
                {
                    returnValue.Add(position);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Same format and rules as PositionArrayDeserialize, resolving employees instead.
        /// </summary>
        private ArrayList EmployeeArrayDeserialize(string pram_value)
        {
            //格式char_ID~char_Name|char_ID~char_Name|char_...
            string[] wholeparmList, paramList;
            ArrayList returnValue;
            int i;
            string id;
            Employee emp;

            wholeparmList = pram_value.Split('|');
            returnValue = new ArrayList(wholeparmList.Length);
            for (i = 0; i < wholeparmList.Length; i++)
            {
                paramList = wholeparmList[i].Split('~');
                id = paramList[0];
                emp = Employee.GetEmployee(new Guid(id));
                if (emp != null)
                {
                    returnValue.Add(emp);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Same format and rules as PositionArrayDeserialize, resolving organizational units
        /// instead.
        /// </summary>
        private ArrayList UnitArrayDeserialize(string pram_value)
        {
            //格式char_ID~char_Name|char_ID~char_Name|char_...
            string[] wholeparmList, paramList;
            ArrayList returnValue;
            int i;
            string id;
            OrganizationalUnit organiz;

            wholeparmList = pram_value.Split('|');
            returnValue = new ArrayList(wholeparmList.Length);
            for (i = 0; i < wholeparmList.Length; i++)
            {
                paramList = wholeparmList[i].Split('~');
                id = paramList[0];
                organiz = OrganizationalUnit.GetOrganizationalUnit(new Guid(id));
                if (organiz != null)
                {
                    returnValue.Add(organiz);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Removes the selected performers, except those still being appraised. Types are "0"
        /// employee, "1" position and "2" unit. When a period is active, an object with an
        /// appraisal gather in hdPeriodID is kept and named in falseTexts; all others are removed
        /// and named in trueTexts.
        /// </summary>
        private void lknRemovePosition_Click(object sender, EventArgs e)
        {
            if (solution == null)
            {
                return;
            }
            string positionList = this.removePositionArrayText.Value;
            string[] arrayTempList = positionList.Split(',');
            string[] entityNames = hdSelectedNames.Value.Split('^');
            string[] entityTypes = hdSelectedTypes.Value.Split('^');
            string[] entityObjectIDs = hdSelectedObjectIDs.Value.Split('^');
            string[] entityObjectTypes = hdCurObjectType.Value.Split('^');
            string periodid = hdPeriodID.Value;
            string falseTexts = "";
            string trueTexts = "";
            string operateText = HRResource.GetResource("部分考核对象正在考核中，无法删除，详细信息请查看高级：", "009036044023"
                );
            StringBuilder gatherDetailInfo = new StringBuilder();
            for (int i = 0; i < arrayTempList.Length; i++)
            {
                // Empty entries, such as the one after a trailing comma, are skipped.
                if (arrayTempList[i].Length != 0)
                {
                    switch (entityObjectTypes[i])
                    {
                        case "0": //Employee
                            if (hdExistAppraisalPeriod.Value == "true"
                                && AppraiseGather.GetGatherId(new Guid(entityObjectIDs[i]), new Guid(periodid)) != "")
                            {
                                if (falseTexts == "")
                                    falseTexts = falseTexts + entityNames[i];
                                else
                                    falseTexts = falseTexts + "," + entityNames[i];
                            }
                            else
                            {
                                solution.RemoveEmpPerformer(new Guid(arrayTempList[i]));
                                if (trueTexts == "")
                                    trueTexts = trueTexts + entityNames[i];
                                else
                                    trueTexts = trueTexts + "," + entityNames[i];
                            }
                            break;
                        case "1": // Position;
                            // A position is checked through its first owner who holds it as
                            // primary position and is not excluded. With no such owner, it is
                            // removed without a check. The break inside the gather test leaves the
                            // switch, so the position is not removed.
                            Position position = new Position(new Guid(entityObjectIDs[i]));
                            EmployeeCollection excludedEmps = solution.ExcludedEmployees;
                            EmployeeCollection owners = position.Owners;
                            Guid empId = new Guid(entityObjectIDs[i]);
                            bool bHasPrimaryPositionOwner = false;
                            for (int j = 0; j < owners.Count; j++)
                            {
                                if (owners[j].PrimaryPosition.ID == position.ID)
                                {
                                    bool bExist = false;
                                    foreach (Employee emp in excludedEmps)
                                    {
                                        if (emp.ID == owners[j].ID)
                                        {
                                            bExist = true;
                                            break;
                                        }
                                    }
                                    if (bExist == false)
                                    {
                                        empId = owners[j].ID;
                                        bHasPrimaryPositionOwner = true;
                                        break;
                                    }
                                }
                            }
                            if (hdExistAppraisalPeriod.Value == "true")
                            {
                                if (bHasPrimaryPositionOwner)
                                {
                                    if (AppraiseGather.GetGatherId(empId, new Guid(periodid)) != "")
                                    {
                                        if (falseTexts == "")
                                            falseTexts = falseTexts + entityNames[i];
                                        else
                                            falseTexts = falseTexts + "," + entityNames[i];
                                        break;
                                    }
                                }
                            }
                            solution.RemovePositionPerformer(new Guid(arrayTempList[i]));
                            if (trueTexts == "")
                                trueTexts = trueTexts + entityNames[i];
                            else
                                trueTexts = trueTexts + "," + entityNames[i];
                            break;
                        case "2":
                            // Unit names are prefixed with a newline and indent, so the notice
                            // lists them one per line.
                            if (hdExistAppraisalPeriod.Value == "true"
                                && AppraiseGather.GetGatherId(new Guid(entityObjectIDs[i]), new Guid(periodid)) != "")
                            {
                                if (falseTexts == "")
                                    falseTexts = falseTexts + "\n  " + entityNames[i];
                                else
                                    falseTexts = falseTexts + "\n  " + entityNames[i];
                            }
                            else
                            {
                                solution.RemoveUnitPerformer(new Guid(arrayTempList[i]));
                                if (trueTexts == "")
                                    trueTexts = trueTexts + "\n  " + entityNames[i];
                                else
                                    trueTexts = trueTexts + "\n  " + entityNames[i];
                            }
                            break;
                    }
                }
            }
            // When a single object was selected and nothing was removed, the shorter "being
            // appraised" message is used instead.
            if (arrayTempList.Length == 1)
            {
                if (trueTexts == "")
                {
                    operateText = HRResource.GetResource("该评估对象正在考核中，无法删除！", "009036044022"
                        );
                }
            }
            gatherDetailInfo.Append(HRResource.GetResource("下列考核对象未在考核中，删除成功：", "009036044024"));
            gatherDetailInfo.Append(trueTexts);
            gatherDetailInfo.Append("\n");
            gatherDetailInfo.Append(HRResource.GetResource("下列考核对象正在考核中，无法删除：", "009036044025"));
            gatherDetailInfo.Append(falseTexts);
            // A notice is registered only when something was kept; fully successful removals just
            // rebind.
            if (falseTexts != "")
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("notice", operateText, gatherDetailInfo.ToString()));
            this.dgPositionList.DataBind();
        }

        /// <summary>
        /// Row helper. It returns "being appraised" when the object has an appraisal gather in the
        /// solution's active period, and "not appraised" otherwise. For positions (type "1") the
        /// check uses the first non-excluded owner holding it as primary position. Without an
        /// active period the result is always "not appraised".
        /// </summary>
        protected string GetExamStatus(MyTriplet triplet)
        {
            string periodid = hdPeriodID.Value;
            string objectid = triplet.First.ToString();
            string objectType = triplet.Four.ToString();
            string name = HRResource.GetResource("未考核", "009036044020");
            Guid empid = new Guid(objectid);
            Period localperiod = solution.ActivePeriod;
            if (localperiod != null)
            {
                if (objectType == "1")//entityObjectType == 1 value get objectType
                {
                    Position position = new Position(empid);
                    EmployeeCollection excludedEmps = solution.ExcludedEmployees;
                    EmployeeCollection owners = position.Owners;
                    for (int i = 0; i < owners.Count; i++)
                    {
                        if (owners[i].PrimaryPosition.ID == new Guid(objectid))
                        {
                            bool bExist = false;
                            foreach (Employee emp in excludedEmps)
                            {
                                if (emp.ID == owners[i].ID)
                                {
                                    bExist = true;
                                    break;
                                }
                            }
                            if (bExist == false)
                            {
                                empid = owners[i].ID;
                                break;
                            }
                        }
                    }
                }
                if (AppraiseGather.GetGatherId(empid, localperiod.Id) != "")
                {
                    name = HRResource.GetResource("考核中", "009036044021"
                        );
                }
            }
            return name;
        }

        /// <summary>
        /// Same id~name|id~name parsing as EmployeeArrayDeserialize.
        /// </summary>
        private ArrayList EmployeeListDeserialize(string pram_value)
        {
            //格式char_ID~char_Name|char_ID~char_Name|char_...
            string[] wholeparmList, paramList;
            ArrayList returnValue;
            int i;
            string id;
            Employee emp;

            wholeparmList = pram_value.Split('|');
            returnValue = new ArrayList(wholeparmList.Length);
            for (i = 0; i < wholeparmList.Length; i++)
            {
                paramList = wholeparmList[i].Split('~');
                id = paramList[0];
                emp = Employee.GetEmployee(new Guid(id));
                if (emp != null)
                {
                    returnValue.Add(emp);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Inverse of the deserializers: two employees give "id1~Name1|id2~Name2", and an empty
        /// collection gives "".
        /// </summary>
        public string EmployeeListSerialize(ICollection employees)
        {
            string returnValue = "";
            foreach (Employee emp in employees)
            {
                if (returnValue != "")
                {
                    returnValue = returnValue + "|";
                }
                returnValue = returnValue + emp.ID.ToString() + "~" + emp.Name;
            }
            return returnValue;
        }
        #endregion
        #region DataGrid Functions
        /// <summary>
        /// Writes the name and sequence straight to the solution. int.Parse throws when the
        /// sequence is not numeric.
        /// </summary>
        private void SaveTab1()
        {
            if (solution == null)
            {
                return;
            }
            solution.Name = this.txtName.Text;
            solution.Sequence = int.Parse(this.txtSequence.Text);
        }

        /// <summary>
        /// Row helper. An employee row shows the employee's name and a unit row the unit name. A
        /// position row shows the comma-joined names of non-excluded owners who hold it as primary
        /// position, such as "A,B". Other types give an empty string.
        /// </summary>
        protected string GetPositionMemberListString(MyTriplet triplet)
        {
            string temp = string.Empty;
            switch ((int)triplet.Four)
            {
                case (int)Solution.PerformerTypeEnum.Employee:
                    {
                        Employee emp = (Employee)triplet.Second;
                        temp = emp.Name;
                        break;
                    }
                case (int)Solution.PerformerTypeEnum.Position:
                    {
                        Position pos = (Position)triplet.Second;
                        EmployeeCollection excludedEmps = solution.ExcludedEmployees;
                        EmployeeCollection owners = pos.Owners;
                        for (int i = 0; i < owners.Count; i++)
                        {
                            if (owners[i].PrimaryPosition.ID == pos.ID)
                            {
                                bool bExist = false;
                                foreach (Employee emp in excludedEmps)
                                {
                                    if (emp.ID == owners[i].ID)
                                    {
                                        bExist =true;
                                        break;
                                    }
                                }
                                if (bExist == false)
                                {
                                    if (temp.Length != 0)
                                        temp = temp + ",";
                                    temp = temp + owners[i].Name;
                                }
                            }
                        }
                        break;
                    }
                case (int)Solution.PerformerTypeEnum.Unit:
                    {
                        OrganizationalUnit unit = (OrganizationalUnit)triplet.Second;
                        temp = unit.Name;
                        break;
                    }
            }
            return temp;
        }

        /// <summary>
        /// Row helper for the sender column. Stored sender names win. Otherwise it shows the owners
        /// of the superior position, joined by commas with a "(default)" suffix. For employees that
        /// is the superior of their primary position; for units, the superior of the principal
        /// position. With no owners, or an exception along the way, it shows "no default sender".
        /// </summary>
        protected string GetSenderName(MyTriplet triplet)
        {
            string temp = "";
            switch ((int)triplet.Four) //object type
            {
                case (int)Solution.PerformerTypeEnum.Employee:
                case (int)Solution.PerformerTypeEnum.Position:
                    if (solution.AppraiseMethod == AppraiseMethod.Objective || solution.AppraiseMethod == AppraiseMethod.ObjectiveAndSurvey)
                    {
                        //如果存在职位目标下达人，返回该下达人名称；
                        // 如果不存在，返回本人上级的名称，注明为默认下达人；
                        // 如果上级也不存在，注明为无默认下达人；
                        string senderName = Solution.GetSenderNames((Guid)triplet.Six);// 一个人可能会有多个职务
                        if (senderName != "")
                        {
                            return senderName;
                        }
                        else
                        {
                            try
                            {
                                // Employee and position rows share this path; the type test picks
                                // which object triplet.Second holds.
                                if (triplet.Four != null && (int)triplet.Four == (int)Solution.PerformerTypeEnum.Employee)
                                {
                                    Employee employee = (Employee)triplet.Second;
                                    temp = employee.Name;
                                    int count = employee.PrimaryPosition.HigherUp.Owners.Count;
                                    if (count == 0)
                                    {
                                        return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                                    }
                                    else
                                    {
                                        string tempText = "";
                                        foreach (Employee emp in employee.PrimaryPosition.HigherUp.Owners)
                                        {
                                            if (tempText != "")
                                                tempText += ",";
                                            tempText += emp.Name;
                                        }
                                        return tempText + HRResource.GetResource("(默认)", "009036040170"
                                         );
                                    }
                                }
                                else if (triplet.Second != null && (int)triplet.Four == (int)Solution.PerformerTypeEnum.Position)
                                {
                                    Position pos = (Position)triplet.Second;
                                    temp = pos.Name;
                                    int count = pos.HigherUp.Owners.Count;
                                    if (count == 0)
                                    {
                                        return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                                    }
                                    else
                                    {
                                        string tempText = "";
                                        foreach (Employee emp in pos.HigherUp.Owners)
                                        {
                                            if (tempText != "")
                                                tempText += ",";
                                            tempText += emp.Name;
                                        }
                                        return tempText + HRResource.GetResource("(默认)", "009036040170"
                                        );
                                    }
                                }
                            }
                            catch
                            {
                                return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                            }
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                    break;
                // Unit rows also show a sender for survey-only solutions, unlike employee and
                // position rows.
                case (int)Solution.PerformerTypeEnum.Unit://组织---显示组织负责人职位的上级职位的任职者
                    if (solution.AppraiseMethod == AppraiseMethod.Objective || solution.AppraiseMethod == AppraiseMethod.ObjectiveAndSurvey || solution.AppraiseMethod == AppraiseMethod.Survey)
                    {
                        string senderName = Solution.GetSenderNames((Guid)triplet.Six);
                        if (senderName != "")
                        {
                            return senderName;
                        }
                        else
                        {
                            try
                            {
                                if (triplet.Second != null)
                                {
                                    OrganizationalUnit unit = (OrganizationalUnit)triplet.Second;
                                    foreach (Employee emp in ((Position)unit.PrincipalPosition).HigherUp.Owners)
                                    {
                                        if (temp != "")
                                            temp += ",";
                                        temp += emp.Name;
                                    }
                                    if (temp == "")
                                        return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                                    else
                                        return temp + HRResource.GetResource("(默认)", "009036040170"
                                            );
                                }
                            }
                            catch
                            {
                                return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                            }
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                    break;
                default:
                    return string.Empty;
            }
            // Reached when the try block ends without returning, for example when triplet.Second
            // is null for a position or unit row.
            return HRResource.GetResource("(无默认目标下达人)", "009036042834");
        }

        /// <summary>
        /// Like GetSenderName, but it reads stored unit-manager names, and the fallback shows only
        /// the first owner of the superior position. An exception in that lookup gives "no default
        /// sender". Unit rows with no stored manager show "no default manager".
        /// </summary>
        protected string GetUnitManagerName(MyTriplet triplet)
        {
            switch ((int)triplet.Four)
            {
                case (int)Solution.PerformerTypeEnum.Employee:
                    if (solution.AppraiseMethod == AppraiseMethod.Objective || solution.AppraiseMethod == AppraiseMethod.ObjectiveAndSurvey)
                    {
                        string senderName = Solution.GetUnitManagerNames((Guid)triplet.Six);
                        if (senderName != "")
                        {
                            return senderName;
                        }
                        else
                        {
                            try
                            {
                                if (triplet.Second != null)
                                {
                                    Employee emp = (Employee)triplet.Second;
                                    if (emp.PrimaryPosition.HigherUp.Owners[0].Name.Trim() == "")
                                    {
                                        return HRResource.GetResource("(无默认目标下达人)", "009036042834"
                                        );
                                    }
                                    else
                                    {
                                        return emp.PrimaryPosition.HigherUp.Owners[0].Name + HRResource.GetResource("(默认)", "009036040170"
                                         );
                                    }
                                }
                            }
                            catch
                            {
                                return HRResource.GetResource("(无默认目标下达人)", "009036042834"
                                        );
                            }
                        }
                    }
                    else
                    {
                        return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                    }
                    break;
                case (int)Solution.PerformerTypeEnum.Position:
                    if (solution.AppraiseMethod == AppraiseMethod.Objective || solution.AppraiseMethod == AppraiseMethod.ObjectiveAndSurvey)
                    {
                        string senderName = Solution.GetUnitManagerNames((Guid)triplet.Six);
                        if (senderName != "")
                        {
                            return senderName;
                        }
                        else
                        {
                            try
                            {
                                if (triplet.Second != null)
                                {
                                    Position pos = (Position)triplet.Second;
                                    if (pos.HigherUp.Owners[0].Name.Trim() == "")
                                    {
                                        return HRResource.GetResource("(无默认目标下达人)", "009036042834"
                                        );
                                    }
                                    else
                                    {
                                        return pos.HigherUp.Owners[0].Name + HRResource.GetResource("(默认)", "009036040170"
                                         );
                                    }
                                }
                            }
                            catch
                            {
                                return HRResource.GetResource("(无默认目标下达人)", "009036042834"
                                        );
                            }
                        }
                    }
                    else
                    {
                        return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                    }
                    break;
                case (int)Solution.PerformerTypeEnum.Unit:
                    if (solution.AppraiseMethod == AppraiseMethod.Objective || solution.AppraiseMethod == AppraiseMethod.ObjectiveAndSurvey || solution.AppraiseMethod == AppraiseMethod.Survey)
                    {
                        string senderName = Solution.GetUnitManagerNames((Guid)triplet.Six);
                        if (senderName != "")
                        {
                            return senderName;
                        }
                        return HRResource.GetResource("(无默认负责人)", "009036043847");
                    }
                    else
                    {
                        return HRResource.GetResource("(无默认负责人)", "009036043847");
                    }
                default:
                    return string.Empty;
            }
            return HRResource.GetResource("(无默认目标下达人)", "009036042834");
        }

        /// <summary>
        /// Same resolution as GetSenderName, but the stored names come from the level confirmers;
        /// the fallback walks the same superior positions.
        /// </summary>
        protected string GetConfirmName(MyTriplet triplet)
        {
            string temp = "";
            switch ((int)triplet.Four)
            {
                case (int)Solution.PerformerTypeEnum.Employee:
                case (int)Solution.PerformerTypeEnum.Position:
                    if (solution.AppraiseMethod == AppraiseMethod.Objective || solution.AppraiseMethod == AppraiseMethod.ObjectiveAndSurvey)
                    {
                        string senderName = Solution.GetConfirmManNames((Guid)triplet.Six);
                        if (senderName != "")
                        {
                            return senderName;
                        }
                        else
                        {
                            try
                            {
                                if (triplet.Four != null && (int)triplet.Four == (int)Solution.PerformerTypeEnum.Employee)
                                {
                                    Employee employee = (Employee)triplet.Second;
                                    temp = employee.Name;
                                    int count = employee.PrimaryPosition.HigherUp.Owners.Count;
                                    if (count == 0)
                                    {
                                        return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                                    }
                                    else
                                    {
                                        string tempText = "";
                                        foreach (Employee emp in employee.PrimaryPosition.HigherUp.Owners)
                                        {
                                            if (tempText != "")
                                                tempText += ",";
                                            tempText += emp.Name;
                                        }
                                        return tempText + HRResource.GetResource("(默认)", "009036040170"
                                         );
                                    }
                                }
                                else if (triplet.Second != null && (int)triplet.Four == (int)Solution.PerformerTypeEnum.Position)
                                {
                                    Position pos = (Position)triplet.Second;
                                    temp = pos.Name;
                                    int count = pos.HigherUp.Owners.Count;
                                    if (count == 0)
                                    {
                                        return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                                    }
                                    else
                                    {
                                        string tempText = "";
                                        foreach (Employee emp in pos.HigherUp.Owners)
                                        {
                                            if (tempText != "")
                                                tempText += ",";
                                            tempText += emp.Name;
                                        }
                                        return tempText + HRResource.GetResource("(默认)", "009036040170"
                                        );
                                    }
                                }
                            }
                            catch
                            {
                                return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                            }
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                    break;
                case (int)Solution.PerformerTypeEnum.Unit://组织---显示组织负责人职位的上级职位的任职者
                    if (solution.AppraiseMethod == AppraiseMethod.Objective || solution.AppraiseMethod == AppraiseMethod.ObjectiveAndSurvey || solution.AppraiseMethod == AppraiseMethod.Survey)
                    {
                        string senderName = Solution.GetConfirmManNames((Guid)triplet.Six);
                        if (senderName != "")
                        {
                            return senderName;
                        }
                        else
                        {
                            try
                            {
                                if (triplet.Second != null)
                                {
                                    OrganizationalUnit unit = (OrganizationalUnit)triplet.Second;
                                    foreach (Employee emp in ((Position)unit.PrincipalPosition).HigherUp.Owners)
                                    {
                                        if (temp != "")
                                            temp += ",";
                                        temp += emp.Name;
                                    }
                                    if (temp == "")
                                        return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                                    else
                                        return temp + HRResource.GetResource("(默认)", "009036040170"
                                            );
                                }
                            }
                            catch
                            {
                                return HRResource.GetResource("(无默认目标下达人)", "009036042834");
                            }
                        }
                    }
                    else
                    {
                        return string.Empty;
                    }
                    break;
                default:
                    return string.Empty;
            }
            return HRResource.GetResource("(无默认目标下达人)", "009036042834");
        }
        #endregion

        /// <summary>
        /// Evaluation groups of the selected period. With no periods the grid gets an empty table
        /// instead of null.
        /// </summary>
        private void dgGroupList_OnGetDataSource(object sender, EventArgs e)
        {
            if (ddlPeriod.SelectedIndex < 0)
            {
                dgGroupList.DataSource = new DataTable();
                return;
            }
            this.dgGroupList.DataSource = PeriodKPICategoryGroup.GetGroupListInPeriod(new Guid(ddlPeriod.SelectedValue));
        }

        /// <summary>
        /// Markup helper: a flag of 1 gives the default-group label, and any other value the
        /// position-level label.
        /// </summary>
        protected string GetDefaultString(int defaultFlag)
        {
            if (defaultFlag == 1)
            {
                return HRResource.GetResource("默认分组", "009036043012");
            }
            return HRResource.GetResource("职位级评价分组", "009036043016"
                    );
        }

        /// <summary>
        /// Deletes the group only when it has no performers for this exam type, and the ViewState
        /// ExamType must parse as an integer. Otherwise a warning is registered and only the group
        /// grid is rebound.
        /// </summary>
        private void lbDeleteGroupRecord_Click(object sender, EventArgs e)
        {
            if (hdGroupId.Value.Length > 0)
            {
                Guid id = new Guid(hdGroupId.Value);
                if (!PeriodKPICategoryGroup.IsHasPerformer(id, int.Parse((string)ViewState["ExamType"])))
                {
                    PeriodKPICategoryGroup.Delete(id);
                    this.Init_BindKDGrid();
                }
                else
                {
                    string returnValue = "";

                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("选定分组下已有考核对象，不能删除！",
                        "009036043986"), returnValue));
                    this.dgGroupList.DataBind();
                }
            }
        }

        #region Formula and Workflow
        /// <summary>
        /// Links the formula in hdFormulaId to the period KPI in hdPeriodKPIId. If either id is
        /// missing, the failure alert is shown and nothing changes.
        /// </summary>
        private void lbInsertFormula_Click(object sender, EventArgs e)
        {
            if (hdFormulaId.Value == null || hdFormulaId.Value == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 新建公式失败，请重新建立！ ", "009036041969") + "');";
                return;
            }
            if (hdPeriodKPIId.Value == null || hdPeriodKPIId.Value == "")
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 新建公式失败，请重新建立！ ", "009036041969") + "');";
                return;
            }
            PeriodKPI.Update(new Guid(hdPeriodKPIId.Value), new Guid(hdFormulaId.Value));
            Init_BindKDGrid();
        }

        /// <summary>
        /// Unlinks the formula by storing Guid.Empty. hdPeriodKPIId must hold a Guid, or the
        /// constructor throws.
        /// </summary>
        private void lbDeleteFormula_Click(object sender, EventArgs e)
        {
            PeriodKPI.Update(new Guid(hdPeriodKPIId.Value), Guid.Empty);
            Init_BindKDGrid();
        }

        /// <summary>
        /// A value of 1 gives the solution-level label; any other value the position-level label.
        /// </summary>
        protected string GetProcessType(int processTypeValue)
        {
            if (processTypeValue == 1)
            {
                return HRResource.GetResource("方案级流程", "009036039631");
            }
            return HRResource.GetResource("职位级流程", "009036043915");
        }

        /// <summary>
        /// Reads the solution id straight from the query string, so the id must be present on every
        /// request that binds this grid.
        /// </summary>
        private void dgWorkflow_OnGetDataSource(object sender, EventArgs e)
        {
            this.dgWorkflow.DataKeyField = "Id";
            this.dgWorkflow.DataSource = SolutionProcess.GetProcessList(new Guid(Request.QueryString["id"]));
        }

        /// <summary>
        /// Appeal processes are keyed by FProcessID and, like the workflow grid, need the
        /// query-string id.
        /// </summary>
        private void dgAppealWorkflow_OnGetDataSource(object sender, EventArgs e)
        {
            this.dgAppealWorkflow.DataKeyField = "FProcessID";
            this.dgAppealWorkflow.DataSource = SolutionProcess.GetAppealProcessList(Request.QueryString["id"].ToString());
        }

        /// <summary>
        /// Only refreshes the grids.
        /// </summary>
        private void lbProcess_Click(object sender, EventArgs e)
        {
            Init_BindKDGrid();
        }

        /// <summary>
        /// Detaches the solution's process by passing null; no grid is rebound.
        /// </summary>
        private void lbProcessDrop_Click(object sender, EventArgs e)
        {
            if (solution == null)
            {
                return;
            }
            solution.SetProcess((Kingdee.ERP.HRMS.Base.Workflow.Process)null);
        }
        #endregion

        #region Period
        /// <summary>
        /// Each bind of the period grid also refreshes hdExistAppraisalPeriod, hdPeriodID and
        /// isShowFlowSet.
        /// </summary>
        private void dgPeriodList_OnGetDataSource(object sender, EventArgs e)
        {
            this.dgPeriodList.DataSource = solution.getPeriodList();
            justPeriodStatus();
        }

        /// <summary>
        /// 判断方案下是否有正在考核的周期
        /// </summary>
        private void justPeriodStatus()
        {
            // Resets the flag, then sets it again when any period is Active. With several active
            // periods, the last one's id ends up in hdPeriodID.
            ArrayList periodlist = solution.Periods;
            hdExistAppraisalPeriod.Value = "false";
            foreach (Period period in periodlist)
            {
                if (period.Status == PeriodStatus.Active)
                {
                    hdExistAppraisalPeriod.Value = "true";
                    hdPeriodID.Value = period.Id.ToString();
                }
            }
            if (hdExistAppraisalPeriod.Value == "true")
            {
                if (Period.GetPeriod(new Guid(hdPeriodID.Value)).ObjectiveFormMode == 1)
                {
                    isShowFlowSet = "1";
                }
            }
            else
            {
                foreach (Period period in periodlist)
                {
                    if (period.ObjectiveFormMode == 1)
                    {
                        isShowFlowSet = "1";
                    }
                }
            }
            // A closed solution is treated like one with an active period, so the form is locked;
            // hdSolutionClosed marks the reason.
            if (solution.Status == SolutionStatus.Closed)
            {
                hdExistAppraisalPeriod.Value = "true";
                hdSolutionClosed.Value = "true";
            }
        }

        /// <summary>
        /// Rebuilds the period list, which resets the selection to the first period, then rebinds
        /// all grids.
        /// </summary>
        private void lbPeriod_Click(object sender, EventArgs e)
        {
            Init_DDLPeriod();
            Init_BindKDGrid();
        }

        /// <summary>
        /// Only refreshes the period list and the grids, resetting the selection to the first
        /// period.
        /// </summary>
        private void lknRemovePeriod_Click(object sender, EventArgs e)
        {
            if (solution == null)
            {
                return;
            }
            Init_DDLPeriod();
            Init_BindKDGrid();
        }
        #endregion

        #region new event
        /// <summary>
        /// Only refreshes the grids.
        /// </summary>
        private void lbKPI_Click(object sender, EventArgs e)
        {
            Init_BindKDGrid();
        }

        /// <summary>
        /// Stores the text, send-down type and status of the picked period. It refreshes the
        /// send-down text only for the four sending modes, then rebinds so the group lists follow
        /// the new period.
        /// </summary>
        private void ddlPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PeriodText = this.ddlPeriod.SelectedItem.Text;
            Guid id = new Guid(ddlPeriod.SelectedValue);
            Period period = Period.GetPeriod(id);
            // Stores the enum's integer value, which the test below compares with 1, the value
            // Init_DDLPeriod uses for Sended.
            PeriodSendDownType = (int)period.SendDownType;
            this.CurrentPeriodStatus = period.Status.ToString();
            if (solution.KPICategoryAndSendType == TypeAndSendEnum.TypeAndSend || solution.KPICategoryAndSendType == TypeAndSendEnum.BatchAccessment || solution.KPICategoryAndSendType == TypeAndSendEnum.NotedDirectly || solution.KPICategoryAndSendType == TypeAndSendEnum.CompetencyDirectly)
            {
                if (PeriodSendDownType == 1)
                {
                    PeriodSendDownDesc = HRResource.GetResource("本周期所有分组的指标已下达", "009036043865"
                    );
                }
                else
                {
                    PeriodSendDownDesc = HRResource.GetResource("本周期所有分组的指标未下达", "009036043861"
                    );
                }
            }

            Init_BindKDGrid();
        }
        #endregion

        #region Survey Group

        /// <summary>
        /// Set in every Page_Load from the solution's ExamType, before any handler or markup helper
        /// reads it.
        /// </summary>
        public int intExamType;//只供前台判断ExamType是职员考核OR组织考核

        /// <summary>
        /// Picks one of three sources: the result kept by lbEmployeeSearch_Click in this request,
        /// then a search by PerformerSearchId when hdIsQueryObject is set and the search finds
        /// something, then all survey groups. Each source passes through Change to gain the weight
        /// column.
        /// </summary>
        private void dgSurveyGroupList_OnGetDataSource(object sender, EventArgs e)
        {
            if (_isEmployeeSearchFlag)
            {
                this.dgSurveyGroupList.DataSource = Change(_surveyGroupForEmpSearch);
                return;
            }
            if (!string.IsNullOrEmpty(hdIsQueryObject.Value))
            {
                DataTable dtSearch = solution.GetSurveyGroupList(this.PerformerSearchId);
                if (dtSearch != null)
                {
                    this.dgSurveyGroupList.DataSource = Change(dtSearch);
                    return;
                }
            }
            this.dgSurveyGroupList.DataSource = Change(solution.GetSurveyGroupList());
        }

        /// <summary>
        /// 为评价分组列表增加评价者（权重）列
        /// </summary>
        private DataTable Change(DataTable dt)
        {
            // Adds a weight column and fills it in place with each group's survey detail, looked
            // up by the row's id. The table must not already have a weight column, because
            // DataColumnCollection.Add rejects duplicate names.
            dt.Columns.Add("weight");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Guid groupId = new Guid(dt.Rows[i]["id"].ToString());
                dt.Rows[i]["weight"] = GetSurveyDetail(groupId);
            }
            return dt;
        }

        /// <summary>
        /// Only refreshes the grids.
        /// </summary>
        private void lbSurveyGroup_Click(object sender, EventArgs e)
        {
            Init_BindKDGrid();
        }

        /// <summary>
        /// A null result means the searched employee or unit is not in this solution: the matching
        /// alert is set and the full list is shown. Otherwise the result is kept for this request's
        /// rebind only.
        /// </summary>
        private void lbEmployeeSearch_Click(object sender, EventArgs e)
        {
            DataTable dtView = solution.GetSurveyGroupList(this.PerformerSearchId);
            if (dtView == null)
            {
                if (this.ViewState["ExamType"].ToString() == "1")
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该组织单元不在本考核方案中！", "009036043952"
                         ) + "')";
                }
                else
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该职员不在本考核方案中！", "009036043869"
                         ) + "')";
                }

                _isEmployeeSearchFlag = false;
                this.Init_BindKDGrid();
                return;
            }

            _surveyGroupForEmpSearch = dtView;
            _isEmployeeSearchFlag = true;
            this.Init_BindKDGrid();
        }

        /// <summary>
        /// Clears the search result kept for this request. If hdIsQueryObject is still set, the
        /// grid callback goes on filtering by PerformerSearchId.
        /// </summary>
        private void lbRefresh_Click(object sender, EventArgs e)
        {
            _isEmployeeSearchFlag = false;
            this.Init_BindKDGrid();
        }

        protected string GetSurveyDetail(Guid id)
        {
            // Returns an empty string when the group cannot be found.
            SurveyGroup surveyGroup = SurveyGroup.GetSurveyGroup(id);
            if (surveyGroup != null)
                return surveyGroup.SurveyDetail;
            else
                return "";
        }

        /// <summary>
        /// A flag of 1 gives the default survey-group label, and any other value the position-level
        /// label.
        /// </summary>
        protected string GetSurveyType(int defaultFlag)
        {
            if (defaultFlag == 1)
            {
                return HRResource.GetResource("默认评价分组", "009036043763");
            }
            return HRResource.GetResource("职位级评价分组", "009036043016"
                    );
        }

        /// <summary>
        /// 是否考核方案下的任一未启动周期已经建立了目标
        /// </summary>
        /// <param name="solution"></param>
        /// <returns></returns>
        private bool IsExistObjective(Solution solution)
        {
            // Only Ready periods count; periods in any other status are ignored. It stops at the
            // first ready period that has any objective.
            ArrayList periodlist = solution.Periods;
            foreach (Period period in periodlist)
            {
                if (period.Status == PeriodStatus.Ready)
                {
                    ArrayList obmt = Objective.GetObjectiveListByPeriod(period);
                    if (obmt.Count > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// 获得权限范围码
        /// </summary>
        /// <returns></returns>
        protected string GetRangeCodesString()
        {
            // Joins the codes with commas, so A, B and C give "A,B,C". rangeCodes must have been
            // set by Page_Load.
            string returnValue = string.Empty;
            for (int i = 0; i < rangeCodes.Length; i++)
            {
                if (i != 0)
                {
                    returnValue += ",";
                }
                returnValue += rangeCodes[i];
            }
            return returnValue;
        }

        /// <summary>
        /// 在名称的逗号后加空格，便于换行
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected string GetEmpName(object name)
        {
            // Adds a space after each comma, so "A,B" becomes "A, B". A null name throws.
            return name.ToString().Replace(",", ", ");
        }
        #endregion

        /// <summary>
        /// 获取启动方式
        /// </summary>
        /// <param name="drView"></param>
        /// <returns></returns>
        protected string GetStartMode(DataRowView drView)
        {
            // FStartMode "1" gives the scheduled label; any other value, including DBNull, shows
            // as manual.
            if(drView["FStartMode"].ToString() == "1")
            {
                return _scheduledStart;
            }
            else {
                return _ManualStart;//手工启动方式
            }
        }
        /// <summary>
        /// 获取启动时间
        /// </summary>
        /// <param name="drView"></param>
        /// <returns></returns>
        protected string GetStartTime(DataRowView drView)
        {
            // DBNull gives an empty cell. Otherwise the time is shown as year-month-day and
            // 24-hour hour:minute, and the cell must hold a DateTime.
            if (drView["FStartTime"] == System.DBNull.Value)
            {
                return string.Empty;
            }
            return ((DateTime)drView["FStartTime"]).ToString("yyyy-MM-dd HH:mm");
        }
    }
}
