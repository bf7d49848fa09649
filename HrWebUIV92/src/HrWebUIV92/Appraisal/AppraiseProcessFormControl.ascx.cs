/*
 * Renders an appraisal form as a user control in which a Repeater lists objectives and each
 * workflow activity instance in _allObjectiveProcInst may add a column. On_ItemCreated runs for
 * the header, every item row and the footer, and adds to each a column per chosen activity:
 * read-only scores for other activities, an input control for the activity being edited, and then
 * a weighted per-objective total. While item rows are built, CalculateObjectiveSumScore and
 * CalculateActivitySumScore add running totals to two hashtables, which the footer cells then
 * read, so the totals depend on item rows being created before the footer. DataBind must run after
 * the host has set _allObjectiveProcInst, the ViewState settings and the level fields. It finds
 * the prior activity, binds the repeater, and then adds comment rows to remarkTable and fills the
 * appraise-level label or inputs.
 */
#region 

using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;


#endregion

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Abstract code-behind base for the .ascx markup, which declares the controls whose IDs match
    /// the protected fields below. ASP.NET assigns those fields, so the templates must keep those
    /// IDs and the row layout the casts below expect.
    /// </summary>
    public abstract class AppraiseProcessFormControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Every template of this repeater is read by position. In item and header templates,
        /// Controls[1] must be an HtmlTableRow. The footer needs an HtmlTableRow at Controls[1] for
        /// per-column totals and another at Controls[3] whose Cells[1] holds the grand total.
        /// </summary>
        protected System.Web.UI.WebControls.Repeater dgItemList;
        protected System.Web.UI.WebControls.Label labDepartment;
        protected System.Web.UI.WebControls.Label labName;
        /// <summary>
        /// Receives one row per shown comment from MakeRemarkRow during DataBind.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable remarkTable;
        /// <summary>
        /// Created in the constructor rather than taken from markup. MakeRemarkRow puts this
        /// instance in the editable comment row, so posted text for the edited activity comes back
        /// through it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTextArea remarkControl;
        /// <summary>
        /// Used when AppraiseLevelInputMode is HandInput. DataBind fills it with the name part of
        /// hdAppraiseLevel.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtAppraiseLevel;
        /// <summary>
        /// Used when AppraiseLevelInputMode is SelectInput. DataBind fills it from LevelScore.List,
        /// with the level Name as text and its ID as value, after a leading blank item.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlAppLevelList;
        /// <summary>
        /// Holds the current appraise level as posted form data. DataBind splits its value on '$'
        /// and empties it when level input is not allowed.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAppraiseLevel;
        protected System.Web.UI.WebControls.Label labAppraiseLevel;

        private object _scoreDataSource;
        private string _scoreDataValueField;
        private string _scoreDataTextField;
        /// <summary>
        /// Either an employee id or an organizational unit id, depending on _examType, as InitPage
        /// shows.
        /// </summary>
        private Guid _currentPerformerId;
        private Period _period;
        private AppraiseLevelInputModeEnum _appraiseLevelInputMode;
        private Guid _appraiseLevelGroupId;
        private string _inFrom;
        private TypeAndSendEnum _objectiveControlMode;
        private int _recordFlag;

        //公共属性
        public Guid CurrentPerformerId
        {
            get { return _currentPerformerId; }
            set { _currentPerformerId = value; }
        }

        public int RecordFlag//0:所有；1：审批情况；
        {
            get { return _recordFlag; }
            set { _recordFlag = value; }
        }
        public string Title
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }
        /// <summary>
        /// Shown in read-only score cells when the activity does not allow scoring.
        /// AddRealdOnlyColumn turns it back into an empty score before any totals are added, so it
        /// never counts as a number.
        /// </summary>
        protected const string FLAG_ACTIVITYNOTALLOWPOINT = "--";
        /// <summary>
        /// Separator inside htObjectiveSumScore values, which are stored as
        /// "accumulatedScore|objectiveWeight" and split with this character when read back.
        /// </summary>
        protected const string SPLIT_OBJECTIVESUMSCORE = "|";
        public object ScoreDataSource
        {
            get { return _scoreDataSource; }
            set { _scoreDataSource = value; }
        }
        public string ScoreDataValueField
        {
            get { return _scoreDataValueField; }
            set { _scoreDataValueField = value; }
        }
        public string ScoreDataTextField
        {
            get { return _scoreDataTextField; }
            set { _scoreDataTextField = value; }
        }
        public decimal Weight
        {
            get
            {
                object o = ViewState["Weight"];
                if (o == null)
                    throw new Exception("TODO");
                return (decimal)o;
            }
            set
            {
                ViewState["Weight"] = value;
            }
        }

        /// <summary>
        /// Read back from ViewState. It returns -1 when it has never been set.
        /// </summary>
        public int DataColumnCount
        {
            get
            {
                object o = ViewState["DataColumnCount"];
                if (o == null)
                    return -1;
                return (int)o;
            }
            set { ViewState["DataColumnCount"] = value; }
        }

        /// <summary>
        /// Location index of the activity being edited, or -1 for view mode. DataBind,
        /// On_ItemCreated, ComputePointSum and PriorActivityInfo each compare it with
        /// ObjectiveActivityInsts.LocationIndex. That choice decides whether activities are picked
        /// by status or by position, so changing it between DataBind and rendering would mix the
        /// two rules.
        /// </summary>
        public int EditDataColumnIndex
        {
            get
            {
                object o = ViewState["EditDataColumnIndex"];
                if (o == null)
                    return -1;
                return (int)o;
            }
            set { ViewState["EditDataColumnIndex"] = value; }
        }

        /// <summary>
        /// Defaults to false. DataBind sets it to true when it adds the editable comment row for
        /// the edited activity.
        /// </summary>
        public bool IsAllowRemark
        {
            get
            {
                object o = ViewState["IsAllowRemark"];
                if (o == null)
                {
                    return false;
                }
                return (bool)o;
            }
            set
            {
                ViewState["IsAllowRemark"] = value;
            }
        }
        public bool isBatch
        {
            get
            {
                object o = ViewState["isBatch"];
                if (o == null)
                {
                    return false;
                }
                return (bool)o;
            }
            set
            {
                ViewState["isBatch"] = value;
            }
        }


        /// <summary>
        /// Forwards to the repeater. ComputeSum casts this value to an ArrayList of Objective, so
        /// whenever footer totals are computed it must be that type, not a DataTable or another
        /// list.
        /// </summary>
        public object DataSource
        {
            get { return dgItemList.DataSource; }
            set { dgItemList.DataSource = value; }
        }
        /// <summary>
        /// The enum is stored in ViewState but read back by comparing its ToString() with
        /// "MaxScore". Any other stored value, or none, reads as Percent. Percent makes score
        /// calculations use each objective's own weight; MaxScore uses a fixed 100.
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ObjectiveWeightEnum ObjectiveWeightType
        {
            get
            {
                if (ViewState["ObjectiveWeightType"] != null && ViewState["ObjectiveWeightType"].ToString() == "MaxScore")
                {
                    return ObjectiveWeightEnum.MaxScore;
                }
                else
                {
                    return ObjectiveWeightEnum.Percent;
                }
            }
            set { ViewState["ObjectiveWeightType"] = value; }
        }
        /// <summary>
        /// Read back through a string comparison like ObjectiveWeightType, with LevelScore as the
        /// default. ScoreSect produces numeric text inputs and direct points. LevelScore produces
        /// level drop-downs and uses the LevelScore column when no formula is set.
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.Appraisal.LevelScoreTypeEnum LevelScoreType
        {
            get
            {
                if (ViewState["LevelScoreType"] != null && ViewState["LevelScoreType"].ToString() == "ScoreSect")
                {
                    return LevelScoreTypeEnum.ScoreSect;
                }
                else
                {
                    return LevelScoreTypeEnum.LevelScore;
                }
            }
            set { ViewState["LevelScoreType"] = value; }
        }

        /// <summary>
        /// Defaults to NotOverrun unless the stored value's string form is exactly "Overrun".
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ScoreOverrunEnum ScoreOverrun
        {

            get
            {
                if (ViewState["ScoreOverrun"] != null && ViewState["ScoreOverrun"].ToString() == "Overrun")
                {
                    return ScoreOverrunEnum.Overrun;
                }
                else
                {
                    return ScoreOverrunEnum.NotOverrun;
                }
            }
            set { ViewState["ScoreOverrun"] = value; }
        }

        /// <summary>
        /// Returns Guid.Empty when unset. The stored value must be a Guid, because it is cast
        /// directly.
        /// </summary>
        public Guid LevelScoreGroupId
        {
            get
            {
                if (ViewState["LevelScoreGroupId"] != null)
                {
                    return (Guid)ViewState["LevelScoreGroupId"];
                }
                return Guid.Empty;
            }
            set { ViewState["LevelScoreGroupId"] = value; }
        }


        public bool IsExistScoreLevel
        {
            get
            {
                object o = ViewState["IsExistScoreLevel"];
                if (o == null)
                {
                    return false;
                }
                return (bool)o;
            }
            set
            {
                ViewState["IsExistScoreLevel"] = value;
            }
        }

        /// <summary>
        /// Searches only the page's top-level controls for an HtmlForm. A form nested inside
        /// another control, such as a master page content area, is not found, and the getter
        /// throws.
        /// </summary>
        string PageFormName
        {
            get
            {
                foreach (Control control in this.Page.Controls)
                {
                    if (control is HtmlForm)
                    {
                        return ((HtmlForm)control).Name;
                    }

                }
                throw new Exception("Can not found the form.");
            }
        }
        /// <summary>
        /// Derived from this control's ClientID, so it stays unique when several instances sit on
        /// one page.
        /// </summary>
        public string DataTableClientId
        {
            get
            {
                return this.ClientID + "_dataTable";
            }
        }

        /// <summary>
        /// The getter returns the form name, a dot, and the text area's ClientID, for use in client
        /// script. The setter changes the server ID, which in turn changes the ClientID the getter
        /// returns.
        /// </summary>
        public string RemarkControlClientId
        {
            get
            {
                return PageFormName + "." + remarkControl.ClientID;
            }
            set
            {
                remarkControl.ID = value;
            }
        }

        /// <summary>
        /// Returns -1 when unset. The footer treats -1 as "no total" and renders a non-breaking
        /// space instead of a number.
        /// </summary>
        public decimal PointSum
        {
            get
            {
                object o = ViewState["PointSum"];
                if (o != null)
                    return (decimal)o;
                else
                    return -1;
            }
            set
            {
                ViewState["PointSum"] = value;
            }
        }

        /// <summary>
        /// Stored as an int, but read back by parsing its string form. -1 means unset.
        /// On_ItemCreated sets it to the 1-based position of the input column among the activity
        /// columns actually rendered.
        /// </summary>
        public int EditColumnIndex
        {
            get
            {
                if (ViewState["EditColumnIndex"] != null)
                {
                    return int.Parse(ViewState["EditColumnIndex"].ToString());
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                ViewState["EditColumnIndex"] = value;
            }
        }
        /// <summary>
        /// The upper end of the range ComputePointSum divides by. It defaults to 100 when unset.
        /// </summary>
        public decimal MaxWeight
        {
            get
            {
                if (ViewState["MaxWeight"] != null)
                {
                    return decimal.Parse(ViewState["MaxWeight"].ToString());
                }
                else
                {
                    return 100;
                }
            }
            set
            {
                ViewState["MaxWeight"] = value;
            }
        }
        /// <summary>
        /// The lower end of that range, defaulting to 0. If MaxWeight minus MinWeight is zero or
        /// negative, ComputePointSum returns 0 instead of dividing.
        /// </summary>
        public decimal MinWeight
        {
            get
            {
                if (ViewState["MinWeight"] != null)
                {
                    return decimal.Parse(ViewState["MinWeight"].ToString());
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState["MinWeight"] = value;
            }
        }
        /// <summary>
        /// Scale factor for ComputePointSum. Its default of 0 makes the computed grand total 0
        /// unless the host sets it.
        /// </summary>
        public decimal SumSystem
        {
            get
            {
                if (ViewState["SumSystem"] != null)
                {
                    return decimal.Parse(ViewState["SumSystem"].ToString());
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState["SumSystem"] = value;
            }
        }

        /// <summary>
        /// When true, the footer recomputes PointSum through ComputePointSum as it is created,
        /// overwriting any value the host stored.
        /// </summary>
        public bool ShowComputePointSum
        {
            get
            {
                object o = ViewState["ShowComputePointSum"];
                return o != null && (bool)o;
            }
            set
            {
                ViewState["ShowComputePointSum"] = value;
            }

        }

        #region 按绩效周期设置绩效等级获取/设置方法

        /// <summary>
        /// 绩效周期
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Period Period
        {
            // InitPage reads Solution from this period for non-employee exams, and
            // GetObjectiveAppraisalFormTitle reads its FTitle, so it must be set before the first
            // request for organizational-unit forms.
            set { this._period = value; }
            get { return this._period; }
        }

        /// <summary>
        /// 考核类型
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ExamTypeEnum ExamType
        {
            set { _examType = value; }
            get { return _examType; }
        }
        #endregion

        #region 添加绩效等级

        /// <summary>
        /// 绩效等级(绩效等级名称$绩效等级ID)
        /// </summary>
        public string AppraiseLevel
        {
            // Kept in the hidden input rather than ViewState, so the value comes back with the
            // posted form. DataBind reads the text before '$' for display and the text after it as
            // the drop-down value.
            set { this.hdAppraiseLevel.Value = value; }
            get { return this.hdAppraiseLevel.Value; }
        }

        /// <summary>
        /// 绩效等级录入模式
        /// </summary>
        public Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraiseLevelInputModeEnum AppraiseLevelInputMode
        {
            // Chooses which level control DataBind prepares. SelectInput fills the drop-down; any
            // other value disables only the text box when input is not allowed and fills it from
            // the name part.
            set { this._appraiseLevelInputMode = value; }
            get { return this._appraiseLevelInputMode; }
        }

        /// <summary>
        /// 绩效等级组Id
        /// </summary>
        public Guid AppraiseLevelGroupId
        {
            // Passed to LevelScore.List to fill the drop-down in SelectInput mode.
            set { this._appraiseLevelGroupId = value; }
            get { return this._appraiseLevelGroupId; }
        }

        /// <summary>
        /// 是否允许录入绩效等级
        /// </summary>
        public bool IsCanInputLevel
        {
            // When false, DataBind disables the level input and, as its last step, clears
            // hdAppraiseLevel. The view-mode label has already been set by then.
            set { _isCanInputLevel = value; }
            get { return _isCanInputLevel; }
        }

        /// <summary>
        /// EmpExam makes InitPage treat CurrentPerformerId as an employee. Any other value makes it
        /// treat the id as an organizational unit with a manager.
        /// </summary>
        protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ExamTypeEnum _examType;
        /// <summary>
        /// Set by InitPage. In the employee case it receives the employee's name; in the unit case,
        /// the unit's full name.
        /// </summary>
        protected string _orgUnitFullName;
        private bool _isCanInputLevel;
        #endregion

        /// <summary>
        /// 填写页面或者查看页面标识 "setCal":填写目标页面，"appCal":填写评估页面，“processCtrl”:查看页面
        ///</summary>
        public string InFrom
        {
            // DataBind and On_ItemCreated compare this with the exact lowercase literal
            // "processctrl". On a match, every occurred or completed activity is shown, whatever
            // its prior activity.
            set { _inFrom = value; }
            get { return _inFrom; }
        }

        #region 2006-09-29 增加 获取绩效目标权重类型
        /// <summary>
        /// Activity instances in column order, which the host must assign before DataBind.
        /// DataBind, On_ItemCreated, ComputePointSum and PriorActivityInfo all enumerate it and
        /// cast each element to ObjectiveActivityInsts.
        /// </summary>
        public ArrayList _allObjectiveProcInst;
        public Kingdee.ERP.HRMS.BusinessFacade.Appraisal.TypeAndSendEnum ObjectiveControlMode
        {
            set { _objectiveControlMode = value; }
            get { return _objectiveControlMode; }
        }
        /// <summary>
        /// Level table for LevelScore drop-downs. Each row needs a Name column and a dataValue
        /// column of the form "levelId|score", where the part after '|' must parse as a decimal.
        /// </summary>
        public DataTable _dlLevelScore;
        /// <summary>
        /// Only appended to: one "LEVELID|score," entry per input cell, in the order item rows are
        /// created. It gives the current value of every drop-down in the same form as the drop-down
        /// item values.
        /// </summary>
        public string dropdownvalues = "";
        #endregion

        #region Internal events

        /// <summary>
        /// Private key under which GetColumnData handlers are stored in the control's Events list.
        /// </summary>
        private static readonly object EventGetItemData = new object();
        public event AppraiseProcessFormControlGetColumnData GetColumnData
        {
            add
            {
                this.Events.AddHandler(EventGetItemData, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventGetItemData, value);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Runs before the markup assigns its controls. Creating the text area here with ID
        /// "remark" means MakeRemarkRow always has an instance to place in the editable comment
        /// row.
        /// </summary>
        public AppraiseProcessFormControl()
        {
            remarkControl = new HtmlTextArea();
            remarkControl.ID = "remark";
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// The labels are filled only on the first request. On postbacks their text comes back from
        /// ViewState, so InitPage does not look up the employee or unit again.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.InitPage();
            }
        }


        /// <summary>
        /// 页面初始化
        /// </summary>
        private void InitPage()
        {
            // An empty performer id clears both labels instead of looking anything up.
            if (this.CurrentPerformerId != Guid.Empty)
            {
                if (_examType == ExamTypeEnum.EmpExam)
                {
                    // Employee case: the name label gets the employee's name and the department
                    // label gets the org unit name.
                    Employee employee = Employee.GetEmployee(this.CurrentPerformerId);
                    this.labName.Text = employee.Name;
                    this.labDepartment.Text = employee.OrgUnitName;
                    this._orgUnitFullName = this.labName.Text;
                }
                else
                {
                    // Unit case: the unit's manager comes from the period's solution. If no
                    // manager row exists, the method returns with both labels unchanged. Otherwise
                    // the name label shows the unit and the department label shows the manager's
                    // name from the first row's EM_ID.
                    Solution solution = this._period.Solution;
                    DataTable dt = Solution.GetUnitManagerInfo(solution.Id, CurrentPerformerId);
                    if (dt.Rows.Count == 0)
                        return;
                    OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit(CurrentPerformerId);
                    this.labName.Text = org.Name;
                    Employee employee = Employee.GetEmployee((Guid)dt.Rows[0]["EM_ID"]);
                    this.labDepartment.Text = employee.Name;
                    this._orgUnitFullName = org.FullName;
                }
            }
            else
            {
                this.labName.Text = "";
                this.labDepartment.Text = "";
            }
        }
        /// <summary>
        /// Set by PriorActivityInfo at the start of each DataBind. The item-creation code reads
        /// both values while the repeater binds, to choose which activities get columns.
        /// </summary>
        Guid _priorActivityId = Guid.Empty;
        int _curentIndex = 0;
        /// <summary>
        /// Order matters here. PriorActivityInfo must run before dgItemList.DataBind, because
        /// On_ItemCreated reads _priorActivityId and _curentIndex as each header, item and footer
        /// is created. The comment rows and level controls are built afterwards with the same
        /// selection rules.
        /// </summary>
        public override void DataBind()
        {
            PriorActivityInfo();
            dgItemList.DataBind();
            // Each shown occurred or completed activity resets this to false, and each running
            // activity sets it to true, so the last such activity in the list decides. Example:
            // statuses Completed then Running end true, and the level label is cleared. Running
            // then Completed end false, and the saved level is shown.
            bool flagIsSave = false;//是否已经保存了 绩效等级
            int rowCount = 0;
            foreach (ObjectiveActivityInsts item in _allObjectiveProcInst)
            {
                rowCount++;
                // View mode. An activity gets a read-only comment row if it is occurred or
                // completed and any of these holds: its prior activity differs from the current
                // user's, it sits at the user's own position _curentIndex, or InFrom is
                // "processctrl". On_ItemCreated uses the same test for columns.
                if (EditDataColumnIndex == -1)
                {
                    if (item.Status == ObjectiveActivityType.Occured || item.Status == ObjectiveActivityType.Completed)
                    {
                        if (_priorActivityId != item.PriorActivityId || _curentIndex == rowCount || "processctrl" == _inFrom)
                        {
                            HtmlTableRow row = MakeRemarkRow(false, item.WfActivityInstance.Name, item.ActorId, item.Comment, true);
                            remarkTable.Rows.Add(row);
                            flagIsSave = false;
                        }
                    }
                    if (item.Status == ObjectiveActivityType.Running)
                    {
                        flagIsSave = true;
                    }
                }
                else if (item.LocationIndex == EditDataColumnIndex && item.ActivityAllowRemark)
                {
                    IsAllowRemark = true;
                    HtmlTableRow row = MakeRemarkRow(true, item.WfActivityInstance.Name, item.ActorId, item.Comment, false);
                    remarkTable.Rows.Add(row);
                }
                else if (_priorActivityId != item.PriorActivityId)
                {
                    bool isOtherRemark = false;
                    if (item.LocationIndex != EditDataColumnIndex) isOtherRemark = true;
                    HtmlTableRow row = MakeRemarkRow(false, item.WfActivityInstance.Name, item.ActorId, item.Comment, isOtherRemark);
                    remarkTable.Rows.Add(row);
                }
            }
            // View mode shows only the level name. A running activity later in the list blanks the
            // label even when a level is stored.
            if (EditDataColumnIndex == -1)
            {
                if (!flagIsSave)
                {
                    if (hdAppraiseLevel.Value.Length > 0)
                    {
                        string[] levelParts = hdAppraiseLevel.Value.Split('$');
                        this.labAppraiseLevel.Text = levelParts[0];
                    }
                }
                else
                {
                    this.labAppraiseLevel.Text = "";
                }
            }
            else
            {
                // Edit mode. Select input fills the drop-down with a blank item followed by one
                // item per level of the configured group.
                if (this._appraiseLevelInputMode == AppraiseLevelInputModeEnum.SelectInput)
                {
                    DataTable dsLevel = LevelScore.List(this._appraiseLevelGroupId);
                    this.ddlAppLevelList.Items.Add(new ListItem("", ""));
                    foreach (DataRow dr in dsLevel.Rows)
                    {
                        ListItem li = new ListItem(dr["Name"].ToString(), dr["ID"].ToString());
                        this.ddlAppLevelList.Items.Add(li);
                    }
                    if (!_isCanInputLevel)
                        this.ddlAppLevelList.Enabled = false;

                }
                else
                    if (!_isCanInputLevel)
                        this.txtAppraiseLevel.Enabled = false;

                //填入数据
                if (hdAppraiseLevel.Value.Length > 0)
                {
                    string[] levelParts = hdAppraiseLevel.Value.Split('$');
                    if (this._appraiseLevelInputMode == AppraiseLevelInputModeEnum.HandInput)
                    {
                        this.txtAppraiseLevel.Text = levelParts[0];
                    }
                    else
                    {
                        this.ddlAppLevelList.SelectedValue = levelParts[1];
                    }
                }
            }

            //不允许填写绩效等级时，清空绩效等级
            if (!_isCanInputLevel)
                this.hdAppraiseLevel.Value = "";
        }
        /// <summary>
        /// Registers one script block per page under a fixed key, so several instances of this
        /// control add it only once. The placeholder is replaced with this control's ClientID plus
        /// "_pointSum"; the script body holds only commented-out lines.
        /// </summary>
        private void On_PreRender(object sender, EventArgs e)
        {
            string scriptKey = "AppraiseProcessFormControlScript";
            string scriptText = @"
								<Script>
								<!--
										//alert(oSelect.parentElement.cellIndex);
										//alert(@@PointSumClientId.outerHTML);
								//-->
								</Script>
								";
            scriptText = scriptText.Replace("@@PointSumClientId", this.ClientID + "_pointSum");
            if (!Page.IsClientScriptBlockRegistered(scriptKey))
            {
                Page.RegisterClientScriptBlock(scriptKey, scriptText);
            }
        }

        /// <summary>
        /// The repeater raises this for the header, then each item, then the footer. Totals
        /// recorded while items are built are therefore complete when the footer asks for them.
        /// Item rows have ItemIndex 0 or more, and header and footer have -1.
        /// </summary>
        private void On_ItemCreated(object src, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemIndex != -1)
            {
                // Tags the row with the objective's ID. AddRealdOnlyColumn, AddInputColumn and
                // AddObjectiveScoreColumn read it back to find that objective's detail rows.
                // DataItem is only filled while binding, so this runs as part of DataBind.
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                tr.Attributes.Add("ItemId", DataBinder.Eval(e.Item.DataItem, "ID").ToString());
                tr.Attributes.Add("ondblclick", "OntdClick('" + DataBinder.Eval(e.Item.DataItem, "ID").ToString() + "')");
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {

                // The grand-total cell is filled before activity columns are appended. The column
                // helpers later widen its ColSpan by one per added column, so it keeps spanning
                // all score columns.
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[3];
                HtmlTableCell cell = tr.Cells[1];
                if (ShowComputePointSum)
                {
                    PointSum = ComputePointSum();
                }
                if (PointSum == -1)
                {
                    cell.InnerHtml = "&nbsp;";
                }
                else if (ObjectiveControlMode == TypeAndSendEnum.OnlyCompetency)
                {
                    cell.InnerHtml = "";
                }
                else
                {
                    cell.InnerHtml = PointSum.ToString("0.00");
                }
            }

            // Runs for every created item, header and footer included. Each row type therefore
            // gets the same columns in the same order, and the helpers choose what to render from
            // e.Item.ItemType.
            int rowCount = 0;//活动个数
            int currentEditingColumnIndex = 0; //编辑列的位置
            bool isHaveData = false; //明细表中是否已有数据
            foreach (ObjectiveActivityInsts item in _allObjectiveProcInst)
            {
                rowCount++;
                if (EditDataColumnIndex == -1)
                {
                    if ((item.Status == ObjectiveActivityType.Occured || item.Status == ObjectiveActivityType.Completed)
                        && (_priorActivityId != item.PriorActivityId || _curentIndex == rowCount || "processctrl" == _inFrom))
                    {
                        AddRealdOnlyColumn(e, item);
                        isHaveData = true;
                    }
                }
                else if (item.LocationIndex == EditDataColumnIndex && item.ActivityAllowPoint)
                {
                    AddInputColumn(e, item);
                    isHaveData = true;
                    EditColumnIndex = rowCount;
                    EditColumnIndex -= currentEditingColumnIndex;
                }
                else if (_priorActivityId != item.PriorActivityId)
                {
                    AddRealdOnlyColumn(e, item);
                    isHaveData = true;
                }
                else
                {
                    currentEditingColumnIndex++;
                }
            }
            // The objective total column comes after all activity columns. It is added only when
            // at least one activity column exists and the form is not competency-only.
            if (isHaveData && ObjectiveControlMode != TypeAndSendEnum.OnlyCompetency)
            {
                AddObjectiveScoreColumn(e);
            }




        }
        #endregion

        /// <summary>
        /// Builds a table row with one cell spanning five columns. Inside it, a borderless nested
        /// table has a title row (90% title cell, 10% empty cell) and a content row spanning both,
        /// holding the text area. Editing rows reuse remarkControl; all others get a new text area
        /// marked readonly.
        /// </summary>
        private HtmlTableRow MakeRemarkRow(bool isEditing, string title, Guid actorId, string content, bool isDisplayTitle)
        {
            HtmlTableRow row = new HtmlTableRow();

            HtmlTableCell cell1 = new HtmlTableCell();

            cell1.ColSpan = 5;

            HtmlTable tableFrame = new HtmlTable();

            HtmlTableRow trTitle = new HtmlTableRow();
            HtmlTableRow trContent = new HtmlTableRow();
            HtmlTableCell tdTitle = new HtmlTableCell();
            HtmlTableCell tdEmpty = new HtmlTableCell();
            HtmlTableCell tdContent = new HtmlTableCell();

            HtmlTextArea txtRemark;
            if (isEditing)
            {
                txtRemark = this.remarkControl;
            }
            else
            {
                txtRemark = new HtmlTextArea();
            }
            txtRemark.Rows = 6;
            tdContent.Controls.Add(txtRemark);

            //布局
            tableFrame.Rows.Add(trTitle);
            trTitle.Cells.Add(tdTitle);
            trTitle.Cells.Add(tdEmpty);

            tableFrame.Rows.Add(trContent);
            trContent.Cells.Add(tdContent);

            cell1.Controls.Add(tableFrame);

            //append
            row.Cells.Add(cell1);

            tableFrame.Attributes.Add("class", "content");
            tableFrame.CellPadding = 0;
            tableFrame.CellSpacing = 0;
            tableFrame.Align = "center";
            tableFrame.Width = "100%";

            tableFrame.Border = 0;

            tdTitle.Width = "90%";
            tdEmpty.Width = "10%";
            tdContent.ColSpan = 2;
            String pos = "";
            if (isDisplayTitle)
            {
                // The position and name suffix is added only when a title is requested and an
                // actor is known. It needs the employee to have a primary position, since its Name
                // is read.
                if (actorId != Guid.Empty)
                {
                    Employee employee = Employee.GetEmployee(actorId);
                    pos = this.GetKeyStr("1091001") + employee.PrimaryPosition.Name + "," + this.GetKeyStr("1091002") + employee.Name; //"职位:" "姓名:"
                }
            }
            // The title always starts with the clickable arrow image that calls f_rowimgclick.
            // Then come the activity name and the bold localized comments label, and the position
            // and name suffix in parentheses when one was built.
            tdTitle.InnerHtml = @"<img src=""../images/menu_arrowhead_2.gif"" onclick=""return f_rowimgclick(this);"" align=""absmiddle"" style=""cursor:hand""/>";
            if (pos == "")
            {
                tdTitle.InnerHtml = tdTitle.InnerHtml + title + " <B>" + this.GetKeyStr("1091003") + "</B> ";   //总结/评语
            }
            else
            {
                tdTitle.InnerHtml = tdTitle.InnerHtml + title + " <B>" + this.GetKeyStr("1091003") + "</B> (" + pos + ")"; //总结/评语
            }
            tdEmpty.InnerHtml = "";
            txtRemark.InnerText = content;
            if (!isEditing)
            {
                txtRemark.Attributes.Add("readonly", "true");
            }
            txtRemark.Style.Add("width", "100%");
            return row;
        }

        /// <summary>
        /// Adds one read-only column for an activity, with a different cell for each row type. The
        /// header cell shows the activity name and carries its weight as an attribute. The footer
        /// cell shows the activity's ComputeSum and widens the grand-total cell. Item cells show
        /// the objective's score, level name or competency level, and feed the running totals.
        /// </summary>
        private void AddRealdOnlyColumn(RepeaterItemEventArgs e, ObjectiveActivityInsts data)
        {



            decimal weight = data.ActivityWeight;
            if (e.Item.ItemType == ListItemType.Header)
            {
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                cell.InnerHtml = "<B>" + data.WfActivityInstance.Name + "</B>";
                cell.Align = "center";
                cell.Width = "80px";
                cell.Attributes.Add("weight", weight.ToString());
                tr.Cells.Add(cell);
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {
                // The footer value comes from ComputeSum over all objectives, independently of the
                // hashtables. A sum of exactly 0 is shown as a non-breaking space.
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                cell.Align = "center";
                tr.Cells.Add(cell);
                decimal sum = ComputeSum(data);
                cell.InnerHtml = sum != 0 ? sum.ToString("0.00") : "&nbsp;";
                tr = (HtmlTableRow)e.Item.Controls[3]; //添加最后的合计
                cell = tr.Cells[1];
                // An HtmlTableCell reports ColSpan -1 when none is set. The first column therefore
                // lifts it to 1 and then adds 1, giving 2; each further column adds one more.
                if (cell.ColSpan < 1)
                    cell.ColSpan = 1;
                cell.ColSpan += 1;
            }
            else
            {
                DataRow[] drs = null;
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                Label label = new Label();
                string id = tr.Attributes["ItemId"];
                // The detail row is looked up by matching the ItemId attribute against
                // ObjectiveID, and only the first match is used. With no DetailData, drs stays
                // null and the label is empty, or "--" when the activity disallows points.
                if (data.DetailData != null)
                {
                    drs = data.DetailData.Select("ObjectiveID='" + id + "'");
                    if (!data.ActivityAllowPoint)
                    {
                        label.Attributes.Add("isActivityAllowPoint", "false");
                    }
                    // Competency-only forms show the competency level name with its id as a
                    // LevelId attribute, and return early. No score totals are recorded for these
                    // rows.
                    if (ObjectiveControlMode == TypeAndSendEnum.OnlyCompetency)
                    {
                        if (drs.Length == 0 || DBNull.Value == drs[0]["FCompetencyLevelId"])
                        {
                            label.Text = "";
                        }
                        else
                        {
                            Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyLevel competencyLevel = new Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyLevel((Guid)drs[0]["FCompetencyLevelId"]);
                            label.Text = competencyLevel.Name;
                            label.Attributes.Add("LevelId", drs[0]["FCompetencyLevelId"].ToString());
                        }
                        cell.Align = "center";
                        cell.Controls.Add(label);
                        tr.Cells.Add(cell);
                        return;
                    }
                    if (drs.Length == 0)
                    {
                        label.Text = "";
                    }
                    else if (!data.ActivityAllowPoint && DBNull.Value == drs[0]["FormulaID"])
                    {
                        label.Text = FLAG_ACTIVITYNOTALLOWPOINT;
                    }
                    else
                    {
                        string point = drs[0]["Point"].ToString();
                        decimal point_ = 0;
                        // An empty Point, which includes DBNull because its ToString is empty, is
                        // shown as 0.00. Otherwise the text is parsed with the current culture's
                        // decimal rules.
                        if (point == string.Empty || point == null)
                        {
                            point_ = 0;
                        }
                        else
                        {

                            point_ = Decimal.Parse(point);
                        }
                        label.Text = point_.ToString("0.00");
                    }
                }
                else if (!data.ActivityAllowPoint)
                {
                    label.Text = FLAG_ACTIVITYNOTALLOWPOINT;
                    label.Attributes.Add("isActivityAllowPoint", "false");
                }
                // Second pass, only for item rows of activities that allow points and have a
                // detail row. It replaces the first-pass text according to LevelScoreType.
                string hideValue = null;
                if (e.Item.ItemIndex >= 0)
                {
                    if (data.DetailData != null)
                    {
                        if (data.ActivityAllowPoint)
                        {
                            if (drs.Length > 0)
                            {
                                if (LevelScoreType == LevelScoreTypeEnum.ScoreSect)
                                {
                                    string point = drs[0]["Point"].ToString();
                                    decimal point_ = 0;
                                    if (point == string.Empty || point == null)
                                    {
                                        point_ = 0;
                                    }
                                    else
                                    {

                                        point_ = Decimal.Parse(point);
                                    }
                                    label.Text = point_.ToString("0.00");
                                }
                                else
                                {
                                    // Without a formula the cell shows the level name. The numeric
                                    // text from the first pass is kept in hideValue and in a
                                    // "point" attribute, so totals still use the number. LevelId
                                    // carries the chosen level.
                                    if (DBNull.Value == drs[0]["FormulaID"])
                                    {
                                        string levelScoreName = drs[0]["LevelScoreName"].ToString();
                                        hideValue = label.Text;
                                        label.Attributes.Add("point", hideValue);
                                        label.Text = levelScoreName;
                                        label.Attributes.Add("LevelId", drs[0]["LevelScoreID"].ToString());
                                    }
                                    else
                                    {
                                        // With a formula, the point is shown as a number and
                                        // LevelId is set to "existFormula" instead of a level id.
                                        string point = drs[0]["Point"].ToString();
                                        decimal point_ = 0;
                                        if (point == string.Empty || point == null)
                                        {
                                            point_ = 0;
                                        }
                                        else
                                        {

                                            point_ = Decimal.Parse(point);
                                        }
                                        label.Text = point_.ToString("0.00");
                                        label.Attributes.Add("LevelId", "existFormula");
                                    }

                                }
                            }
                        }
                    }
                }

                // The numeric string fed to the totals. Example: a level cell showing a level name
                // uses hideValue "80.00", while a "--" cell gives "", which the total methods
                // treat as no score.
                string sl = hideValue != null ? hideValue : (label.Text == FLAG_ACTIVITYNOTALLOWPOINT ? "" : label.Text);



                // The objective weight is the row's Weight column under Percent, which must hold a
                // non-null decimal for the cast. Under MaxScore it is 100, which the later /100
                // reduces to a factor of 1.
                decimal Weigth = 0.00M;
                bool cal = false;
                if (drs != null && drs.Length > 0)
                {
                    if (ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                    {
                        Weigth = (decimal)drs[0]["Weight"];
                    }
                    else
                    {
                        Weigth = 100;
                    }
                    cal = true;
                }
                // Called even without a detail row, with weight 0, so every objective gets an
                // entry for its total cell. Activity totals are recorded only when a detail row
                // exists.
                CalculateObjectiveSumScore(id, sl, weight, Weigth);

                if (cal)
                {
                    CalculateActivitySumScore(data.Id.ToString(), sl, Weigth);
                }

                cell.Align = "center";

                cell.Controls.Add(label);
                tr.Cells.Add(cell);
            }
        }



        /// <summary>
        /// Returns the visual column position of a cell by adding the spans of the cells before it,
        /// counting an unset span (-1) as 1. Example: spans -1 and 3 before the cell give 4. A cell
        /// not found in its parent returns the total span of the row.
        /// </summary>
        private int GetCellIndex(HtmlTableCell cell)
        {
            int index;
            HtmlTableRow parent = (HtmlTableRow)cell.Parent;

            index = 0;
            for (int i = 0; i < parent.Cells.Count; i++)
                if (parent.Cells[i] == cell)
                    break;
                else
                    index += (parent.Cells[i].ColSpan != -1) ? parent.Cells[i].ColSpan : 1;

            return index;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <param name="data">该活动数据</param>
        private void AddInputColumn(RepeaterItemEventArgs e, ObjectiveActivityInsts data)
        {
            // Builds the single editable column for the activity being edited. The header matches
            // the read-only version. The footer reads this activity's total from
            // htActivitySumScore. Item rows get a competency drop-down, a level drop-down or a
            // numeric text box, depending on the form's settings.
            decimal activityWeight = data.ActivityWeight;
            if (e.Item.ItemType == ListItemType.Header)
            {
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                cell.InnerHtml = "<B>" + data.WfActivityInstance.Name + "</B>";
                cell.Align = "center";
                cell.Width = "80px";
                cell.Attributes.Add("weight", activityWeight.ToString());
                tr.Cells.Add(cell);
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                decimal objSum = 0.00M; bool hasScore = false;
                // Only entries whose key equals this activity's id count. The hashtable holds at
                // most one value per key, so this yields the accumulated value, or an empty cell
                // when nothing was scored.
                foreach (DictionaryEntry key in htActivitySumScore)
                {
                    string activityCalSumScore = (string)key.Value;
                    if ("" != activityCalSumScore)
                    {
                        if (data.Id.ToString() == (string)key.Key)
                        {
                            objSum += System.Convert.ToDecimal(activityCalSumScore);
                            hasScore = true;
                        }
                    }
                }
                cell.InnerHtml = hasScore ? objSum.ToString("0.00") : string.Empty;
                cell.Align = "center";
                tr.Cells.Add(cell);
                tr = (HtmlTableRow)e.Item.Controls[3]; //添加最后的合计
                cell = tr.Cells[1];
                if (cell.ColSpan < 1)
                    cell.ColSpan = 1;
                cell.ColSpan += 1;
            }
            else
            {
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                string id = tr.Attributes["ItemId"];
                // Unlike the read-only column, the lookup runs before any null check, so
                // DetailData must be present for the edited activity.
                DataRow[] drs = data.DetailData.Select("ObjectiveID='" + id + "'");
                if (ObjectiveControlMode == TypeAndSendEnum.OnlyCompetency)
                {
                    // Competency-only mode needs at least one detail row, because it passes the
                    // first one straight to AddInputColumnByCompetencyDirectly.
                    DropDownList cmb = this.AddInputColumnByCompetencyDirectly(drs[0]);
                    cell.Align = "center";
                    cell.Controls.Add(cmb);
                    tr.Cells.Add(cell);
                    return;
                }
                if (LevelScoreType == LevelScoreTypeEnum.LevelScore)
                {
                    DropDownList cmb = new DropDownList();
                    // Every item row uses the ID "ddl". The repeater item is a naming container,
                    // so the client ids still differ from row to row.
                    cmb.ID = "ddl";
                    if (data.DetailData != null)
                    {
                        if (drs.Length > 0)
                        {
                            // Without a formula the user picks a level. The items are a blank
                            // entry followed by every row of _dlLevelScore, and each value is
                            // rebuilt as "levelId|score" with the score at four decimals. Example:
                            // "abc|80.0000000000" becomes "abc|80.0000", the same form as the
                            // value recorded below.
                            if (DBNull.Value == drs[0]["FormulaID"])
                            {
                                DataTable dlLevel = _dlLevelScore;
                                cmb.Items.Add(new ListItem("", ""));
                                for (int i = 0; i < dlLevel.Rows.Count; i++)
                                {
                                    string dataString = dlLevel.Rows[i]["dataValue"].ToString().Trim();
                                    string[] temp = dataString.Split('|');
                                    dataString = temp[0] + "|" + decimal.Parse(temp[1]).ToString("0.0000");  //处理分数，去掉后10位0
                                    cmb.Items.Add(new ListItem(dlLevel.Rows[i]["Name"].ToString(), dataString));
                                }
                                // The current level is not selected on the drop-down here. Its id,
                                // upper-cased, and its score at four decimals are appended to
                                // dropdownvalues, and the same score string feeds both totals.
                                decimal score = (decimal)drs[0]["LevelScore"];
                                string levelScorevalue = score.ToString("0.0000");
                                this.dropdownvalues = dropdownvalues + drs[0]["LevelScoreID"].ToString().ToUpper() + "|" + levelScorevalue + ",";
                                decimal weight = 0.00M;
                                if (ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                                {
                                    weight = (decimal)drs[0]["Weight"];
                                }
                                else
                                {
                                    weight = 100;
                                }
                                CalculateObjectiveSumScore(id, levelScorevalue, activityWeight, weight);
                                CalculateActivitySumScore(data.Id.ToString(), levelScorevalue, weight);
                            }
                            else
                            {
                                string point = "";
                                if (DBNull.Value == drs[0]["Point"])
                                {
                                    point = drs[0]["Point"].ToString();
                                }
                                else
                                {

                                    decimal point_ = Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(drs[0]["Point"]);
                                    point = point_.ToString("0.00");
                                }
                                string locationValue = Guid.Empty.ToString() + '|' + drs[0]["Point"].ToString();
                                cmb.Items.Add(new ListItem(point, locationValue));
                                cmb.Enabled = false; //有公式时不能修改分数
                                this.dropdownvalues = dropdownvalues + Guid.Empty.ToString() + "|" + drs[0]["Point"].ToString() + ",";
                                decimal weight = 0.00M;
                                if (ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                                {
                                    weight = (decimal)drs[0]["Weight"];
                                }
                                else
                                {
                                    weight = 100;
                                }
                                CalculateObjectiveSumScore(id, drs[0]["Point"].ToString(), activityWeight, weight);
                                CalculateActivitySumScore(data.Id.ToString(), drs[0]["Point"].ToString(), weight);
                            }
                        }

                    }
                    cmb.Attributes.Add("onchange", "return point_onchange(this);");
                    cell.Align = "center";
                    cell.Controls.Add(cmb);
                    tr.Cells.Add(cell);
                }
                else if (LevelScoreType == LevelScoreTypeEnum.ScoreSect)
                {
                    // Score-section mode uses a text box. It is prefilled with the point at two
                    // decimals, or left empty for DBNull, and disabled when a formula computes the
                    // score.
                    HtmlInputText cmb = new HtmlInputText();
                    if (data.DetailData != null)
                    {
                        if (drs.Length > 0)
                        {
                            string point = "";
                            if (DBNull.Value == drs[0]["Point"])
                            {
                                point = drs[0]["Point"].ToString();
                            }
                            else
                            {
                                decimal point_ = Kingdee.ERP.HRMS.Data.DbUtils.GetDecimalValue(drs[0]["Point"]);
                                point = point_.ToString("0.00");
                            }
                            cmb.Value = point;

                            if (DBNull.Value != drs[0]["FormulaID"])
                            {
                                cmb.Disabled = true;
                            }
                        }
                    }
                    decimal weight = 0.00M;
                    bool cal = false;
                    if (drs.Length > 0)
                    {
                        if (ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                        {
                            weight = (decimal)drs[0]["Weight"];
                        }
                        else
                        {
                            weight = 100;
                        }
                        cal = true;
                    }
                    // The totals use the box's formatted value, so an empty box adds an empty
                    // placeholder instead of a number.
                    CalculateObjectiveSumScore(id, cmb.Value, activityWeight, weight);
                    if (cal)
                    {
                        CalculateActivitySumScore(data.Id.ToString(), cmb.Value, weight);
                    }

                    // Client handlers check the score on focus, key press and blur. The markup or
                    // host page has to supply point_onfocus, point_onkeypress and point_onchange.
                    cmb.Attributes.Add("onfocus", "return point_onfocus(this);");
                    cmb.Style.Add("Width", "45");
                    cmb.Attributes.Add("class", "kdtext2");
                    cmb.Attributes.Add("onblur", "return point_onchange(this);");
                    cmb.Attributes.Add("onkeypress", "return point_onkeypress(this);");
                    cell.Align = "center";
                    cell.Controls.Add(cmb);
                    tr.Cells.Add(cell);
                }
            }

        }
        /// <summary>
        /// 添加目标总分
        /// </summary>
        private void AddObjectiveScoreColumn(RepeaterItemEventArgs e)
        {

            // Adds the last column, with each objective's weighted total. The header uses the
            // localized label for key 1081083. The footer adds up every objective's total scaled
            // by its objective weight. Item cells show the objective's accumulated score from
            // htObjectiveSumScore.
            if (e.Item.ItemType == ListItemType.Header)
            {
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                cell.InnerHtml = "<B>" + this.GetKeyStr("1081083") + "</B>";
                cell.Align = "center";
                cell.Width = "80px";
                tr.Cells.Add(cell);
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                HtmlTableCell cell = new HtmlTableCell();
                decimal objSum = 0.00M; bool hasScore = false;
                // Each entry is "accumulated|objectiveWeight", and entries with an empty
                // accumulated part are skipped. Example: accumulated 42 with weight 30 adds 42 *
                // 30 / 100 = 12.6 to the footer total.
                foreach (DictionaryEntry key in htObjectiveSumScore)
                {
                    string score = (string)key.Value;
                    string[] scoreandweight = score.Split(SPLIT_OBJECTIVESUMSCORE.ToCharArray());
                    string scorevalue = scoreandweight[0];
                    decimal weight = System.Convert.ToDecimal(scoreandweight[1]);

                    if ("" != scorevalue)
                    {
                        objSum = objSum + (System.Convert.ToDecimal(scorevalue) * weight / 100); //加权得分
                        hasScore = true;
                    }
                }
                cell.InnerHtml = hasScore ? objSum.ToString("0.00") : string.Empty;
                cell.Align = "center";
                tr.Cells.Add(cell);
                tr = (HtmlTableRow)e.Item.Controls[3]; //添加最后的合计
                cell = tr.Cells[1];
                if (cell.ColSpan < 1)
                    cell.ColSpan = 1;
                cell.ColSpan += 1;
            }
            else
            {
                HtmlTableRow tr = (HtmlTableRow)e.Item.Controls[1];
                string id = tr.Attributes["ItemId"];
                HtmlTableCell cell = new HtmlTableCell();
                Label label = new Label();
                // Item rows usually called CalculateObjectiveSumScore for this id earlier in the
                // same pass; an objective with no entry is shown with an empty score.
                string score = (string)htObjectiveSumScore[id] ?? "";
                // An empty string splits into one empty element, so objectives without a score
                // show a blank cell rather than 0.00.
                string[] scoreandweight = score.Split(SPLIT_OBJECTIVESUMSCORE.ToCharArray());
                string scorevalue = scoreandweight[0];
                label.Text = scorevalue == "" ? "" : System.Convert.ToDecimal(scorevalue).ToString("0.00");
                cell.Align = "center";
                cell.Controls.Add(label);
                tr.Cells.Add(cell);
            }

        }
        /// <summary>
        /// Keyed by objective id, with values "accumulated|objectiveWeight". Item creation fills
        /// it; the footer and the objective total cells read it. Like htActivitySumScore, it
        /// belongs to one control instance and is only added to or updated in place.
        /// </summary>
        private Hashtable htObjectiveSumScore = new Hashtable();
        /// <summary>
        /// Keyed by activity id, with the accumulated weighted score as a string, or "" when
        /// nothing was scored.
        /// </summary>
        private Hashtable htActivitySumScore = new Hashtable();
        //计算每个目标的得分
        private void CalculateObjectiveSumScore(string sKey, string score, decimal activityWeight, decimal objectiveWeight)
        {
            //计算目标得分
            if ("" != score)
            {
                // Adds score * activityWeight / 10 to the objective's running value. Example:
                // score 80 with activity weight 5 adds 40. An existing empty entry is replaced,
                // not added to, and the stored objective weight is always overwritten with the
                // latest one passed in.
                decimal weight = System.Convert.ToDecimal(score) * activityWeight / 10;
                if (htObjectiveSumScore.Contains(sKey))
                {
                    string temp = (string)htObjectiveSumScore[sKey];
                    string[] scoreandweight = temp.Split(SPLIT_OBJECTIVESUMSCORE.ToCharArray());
                    string scorevalue = scoreandweight[0];
                    decimal weightTemp = "" == scorevalue ? weight : (System.Convert.ToDecimal(scorevalue) + weight);
                    htObjectiveSumScore[sKey] = weightTemp.ToString() + SPLIT_OBJECTIVESUMSCORE + objectiveWeight;
                }
                else
                {
                    htObjectiveSumScore.Add(sKey, weight.ToString() + SPLIT_OBJECTIVESUMSCORE + objectiveWeight);
                }
            }
            else
            {
                // An empty score inserts a placeholder only when the objective has no entry yet.
                // An earlier numeric value is never wiped by a later unscored activity.
                if (!htObjectiveSumScore.Contains(sKey)) //没评估确认时，赋空值
                {
                    htObjectiveSumScore.Add(sKey, score + SPLIT_OBJECTIVESUMSCORE + objectiveWeight);
                }
            }

        }
        //计算每个活动的得分
        private void CalculateActivitySumScore(string sKey, string score, decimal weight)
        {

            //计算目标得分
            if ("" != score)
            {
                // Adds score * weight / 100 to the activity's running value. Example: score 80
                // with objective weight 25 adds 20. An entry that holds only the empty placeholder
                // is replaced by the first real value.
                decimal weight2 = System.Convert.ToDecimal(score) * weight / 100;
                if (htActivitySumScore.Contains(sKey))
                {
                    string temp = (string)htActivitySumScore[sKey];
                    decimal scorevalue = "" == temp ? weight2 : System.Convert.ToDecimal(temp) + weight2;
                    htActivitySumScore[sKey] = scorevalue.ToString();
                }
                else
                {
                    htActivitySumScore.Add(sKey, weight2.ToString());
                }
            }
            else
            {
                if (!htActivitySumScore.Contains(sKey)) //没评估确认时，赋空值
                {
                    htActivitySumScore.Add(sKey, score);
                }
            }
        }
        private decimal ComputePointSum()
        {
            // Each counted activity adds ComputeSum(item) * ActivityWeight / 10. View mode counts
            // only occurred or completed activities, without the prior-activity filter used for
            // columns. Edit mode counts every activity.
            decimal sum = 0;
            foreach (ObjectiveActivityInsts item in _allObjectiveProcInst)
            {
                decimal weight = item.ActivityWeight;
                if (EditDataColumnIndex == -1)
                {
                    if (item.Status == ObjectiveActivityType.Occured || item.Status == ObjectiveActivityType.Completed)
                    {
                        decimal partialSum = ComputeSum(item) * weight / 10;
                        sum += partialSum;
                    }
                }
                else
                {
                    decimal partialSum = ComputeSum(item) * weight / 10;
                    sum += partialSum;
                }
            }
            // Guard against dividing by a zero or negative range.
            if (MaxWeight - MinWeight <= 0)
            {
                return 0;
            }
            // Rescales the sum from the MinWeight to MaxWeight range onto SumSystem and rounds it
            // to two decimals through its string form. Example: activity sums 80 and 90 with
            // weight 5 each give 40 + 45 = 85; with range 0 to 100 and SumSystem 100, the result
            // is 85.00.
            sum = sum / (MaxWeight - MinWeight) * SumSystem;
            return decimal.Parse(sum.ToString("0.00"));
        }

        public decimal ComputeSum(ObjectiveActivityInsts item)
        {
            // Returns 0 for an activity without detail rows. Otherwise it adds, for each objective
            // in DataSource, the first detail row's score for that objective, and objectives
            // without a row add nothing.
            DataTable data = item.DetailData;
            if (data == null || data.Rows.Count <= 0)
            {
                return 0;
            }
            decimal sum = 0;
            decimal point;
            ArrayList objectives = (ArrayList)this.DataSource;
            foreach (Objective objective in objectives)
            {
                DataRow[] drs = data.Select("ObjectiveID='" + objective.Id.ToString() + "'");
                if (drs.Length > 0)
                {
                    string temp = drs[0]["Point"].ToString();
                    string temp1 = drs[0]["LevelScore"].ToString();
                    // Whether a row counts as 0 is decided by the Point column alone, even in the
                    // LevelScore branch that would otherwise read the LevelScore column.
                    if (temp == string.Empty || temp == null)
                    {
                        point = 0;
                    }
                    else
                    {
                        // Score sections, and levels computed by a formula, use Point; levels
                        // chosen by hand use LevelScore. Under Percent each is scaled by the
                        // objective's weight. Example: Point 80 with objective weight 30 adds 24;
                        // under MaxScore it adds 80.
                        if (LevelScoreType == LevelScoreTypeEnum.ScoreSect)
                        {
                            if (ObjectiveWeightType == ObjectiveWeightEnum.Percent) //增加了分数的权重类别
                            {
                                point = (decimal.Parse(temp) * objective.Weight / 100);
                            }
                            else
                            {
                                point = (decimal.Parse(temp));
                            }
                        }
                        else
                        {
                            if (DBNull.Value == drs[0]["FormulaID"])
                            {
                                if (ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                                {
                                    point = (decimal.Parse(temp1) * objective.Weight / 100);
                                }
                                else
                                {
                                    point = (decimal.Parse(temp1));
                                }
                            }
                            else
                            {
                                if (ObjectiveWeightType == ObjectiveWeightEnum.Percent)
                                {
                                    point = (decimal.Parse(temp) * objective.Weight / 100);
                                }
                                else
                                {
                                    point = (decimal.Parse(temp));
                                }
                            }
                        }
                    }
                    sum += point;
                }

            }
            return sum;
        }

        #region Overrides
        /// <summary>
        /// Wires the event handlers before base.OnInit, so they are attached before Load and before
        /// the repeater creates any items.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// ItemCreated drives all the column building, Load fills the header labels, and PreRender
        /// registers the client script.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgItemList.ItemCreated += new RepeaterItemEventHandler(On_ItemCreated);
            this.Load += new System.EventHandler(this.Page_Load);
            this.PreRender += new System.EventHandler(this.On_PreRender);
        }
        #endregion



        /// <summary>
        /// -1 means not yet resolved. GetKeyStr works out the language from the session on its
        /// first call and caches it for the rest of this instance's life.
        /// </summary>
        int _currentLanguage = -1;
        //1：台湾，2：美国，0：大陆
        protected string GetKeyStr(string key)
        {
            //1081082  您输入的数字太小！
            //1081081  您输入的数字太大！
            //1081080  对不起，“评分”的内容不能为空或不是数字
            //1091007		“评分”至多能保留两位小数！							
            //1081079	，允许突破评分范围
            //1081078	当前总结包含附件(点击查看)
            //1081077	绩效等级
            //1081076	组织负责人：
            //1081075	被考核组织单元：
            //1081074	请点击此处查看目标评分等级
            //1081073	评分等级查看
            //1081072	评分等级
            //1081071	分数分组没有分数等级！
            //1091006		之间！							
            //1091005		对不起，“评分”的内容不能为空或不是数字，且必须在0－							
            //1091004		注：总结/评语最多1000个汉字！							
            //1091003		总结/评语
            //1091002		姓名：
            //1091001		职位：
            if (_currentLanguage == -1)
            {
                // "zh-cht" selects 1 and "en" selects 2, compared in lower case. Any other value,
                // or no session entry, selects 0.
                if (this.Session["CurrentLanguage"] != null)
                {
                    string currentLanguage = this.Session["CurrentLanguage"].ToString().ToLower();
                    if (currentLanguage == "zh-cht")
                    {
                        _currentLanguage = 1; //台湾
                    }
                    else if (currentLanguage == "en")
                    {
                        _currentLanguage = 2; //美国
                    }
                    else
                    {
                        _currentLanguage = 0;//大陆
                    }
                }
                else
                {
                    _currentLanguage = 0;//大陆
                }
            }



            // A key not listed for the chosen language returns an empty string rather than
            // failing.
            string value = "";

            if (_currentLanguage == 0)//大陆
            {
                switch (key)
                {
                    //绩效目标评估表
                    case "1091001":
                        value = "职位：";
                        break;
                    case "1091002":
                        value = "姓名：";
                        break;
                    case "1091003":
                        value = "总结/评语";
                        break;
                    case "1091004":
                        value = "注：总结/评语最多1000个汉字！";
                        break;
                    case "1091005":
                        value = "对不起，“评分”的内容不能为空或不是数字，且必须在0－";
                        break;
                    case "1091006":
                        value = "之间！";
                        break;
                    case "1091007":
                        value = "“评分”至多能保留两位小数！";
                        break;
                    case "1091008":
                        value = "绩效目标评估表";
                        break;
                    case "1091010":
                        value = "工作部门：";
                        break;
                    case "1091011":
                        value = "评分标准：";
                        break;
                    case "1091012":
                        value = "之间的数值，可以包含两位小数";
                        break;
                    case "1091013":
                        value = "序号";
                        break;
                    case "1091014":
                        value = "目标内容";
                        break;
                    case "1091015":
                        value = "指标及说明";
                        break;
                    case "1091016":
                        value = "权重";
                        break;
                    case "1091017":
                        value = "目标分值";
                        break;
                    case "1091018":
                        value = "合计：(采用";
                        break;
                    case "1091019":
                        value = "分制)";
                        break;
                    case "1091020":
                        value = "小计：";
                        break;
                    case "1081071":
                        value = "分数分组没有分数等级！";
                        break;
                    case "1081072":
                        value = "评分等级";
                        break;
                    case "1081073":
                        value = "评分等级查看";
                        break;
                    case "1081074":
                        value = "请点击此处查看目标评分等级";
                        break;
                    case "1081075":
                        value = "被考核组织单元：";
                        break;
                    case "1081076":
                        value = "组织负责人：";
                        break;
                    case "1081077":
                        value = "绩效等级";
                        break;
                    case "1081078":
                        value = "当前总结包含附件(点击查看)";
                        break;
                    case "1081079":
                        value = "，允许突破评分范围";
                        break;
                    case "1081080":
                        value = "对不起，“评分”的内容不能为空或不是数字";
                        break;
                    case "1081081":
                        value = "您输入的数字太大！";
                        break;
                    case "1081082":
                        value = "您输入的数字太小！";
                        break;
                    case "1081083":
                        value = "单项得分";
                        break;
                }
            }
            else if (_currentLanguage == 1)//台湾
            {
                switch (key)
                {
                    case "1091001":
                        value = "職位：";
                        break;
                    case "1091002":
                        value = "姓名：";
                        break;
                    case "1091003":
                        value = "總結/評語";
                        break;
                    case "1091004":
                        value = "注：總結/評語最多1000個漢字！";
                        break;
                    case "1091005":
                        value = "對不起，“評分”的內容不能為空或不是數字，且必須在0－";
                        break;
                    case "1091006":
                        value = "之間！";
                        break;
                    case "1091007":
                        value = "“評分”至多能保留兩位小數！";
                        break;
                    case "1091008":
                        value = "績效目標評估表";
                        break;
                    case "1091010":
                        value = "工作部門：";
                        break;
                    case "1091011":
                        value = "評分標準：";
                        break;
                    case "1091012":
                        value = "之間的數值，可以包含兩位小數";
                        break;
                    case "1091013":
                        value = "序號";
                        break;
                    case "1091014":
                        value = "目標內容";
                        break;
                    case "1091015":
                        value = "指標及說明";
                        break;
                    case "1091016":
                        value = "權重";
                        break;
                    case "1091017":
                        value = "目標分值";
                        break;
                    case "1091018":
                        value = "合計：(採用";
                        break;
                    case "1091019":
                        value = "分制)";
                        break;
                    case "1091020":
                        value = "小計：";
                        break;
                    case "1081071":
                        value = "分數分組沒有評分等級！";
                        break;
                    case "1081072":
                        value = "評分等級";
                        break;
                    case "1081073":
                        value = "評分等級查看";
                        break;
                    case "1081074":
                        value = "請點擊此處查看目標評分等級";
                        break;
                    case "1081075":
                        value = "被考核組織單元：";
                        break;
                    case "1081076":
                        value = "組織負責人：";
                        break;
                    case "1081077":
                        value = "績效等級";
                        break;
                    case "1081078":
                        value = "當前總結包含附件(點擊查看)";
                        break;
                    case "1081079":
                        value = "，允許突破評分範圍";
                        break;
                    case "1081080":
                        value = "對不起，“評分”的內容不能為空或不是數字";
                        break;
                    case "1081081":
                        value = "您輸入的數位太大！";
                        break;
                    case "1081082":
                        value = "您輸入的數位太小！";
                        break;
                    case "1081083":
                        value = "單項得分";
                        break;
                }
            }
            else if (_currentLanguage == 2)//美国
            {
                switch (key)
                {
                    case "1091001":
                        value = "Position:";
                        break;
                    case "1091002":
                        value = "Name:";
                        break;
                    case "1091003":
                        value = "Comments";
                        break;
                    case "1091004":
                        value = "Note: Evaluation comments cannot exceed 1000 characters!";
                        break;
                    case "1091005":
                        value = "Sorry,the content of Score can not be null,must between 0 and";
                        break;
                    case "1091006":
                        value = "!";
                        break;
                    case "1091007":
                        value = "Score can have two demicals!";
                        break;
                    case "1091008":
                        value = "Performance Target Assessment Form";
                        break;
                    case "1091010":
                        value = "Work Dept:";
                        break;
                    case "1091011":
                        value = "Grading Std:";
                        break;
                    case "1091012":
                        value = " Score can have two demicals";
                        break;
                    case "1091013":
                        value = "SN";
                        break;
                    case "1091014":
                        value = "Target Content";
                        break;
                    case "1091015":
                        value = "Index and Description";
                        break;
                    case "1091016":
                        value = "Weight";
                        break;
                    case "1091017":
                        value = "Target Scores";
                        break;
                    case "1091018":
                        value = "Total:(";
                        break;
                    case "1091019":
                        value = " Point System)";
                        break;
                    case "1091020":
                        value = "Subtotal:";
                        break;
                    case "1081071":
                        value = "The group has not child!";
                        break;
                    case "1081072":
                        value = "Score Level";
                        break;
                    case "1081073":
                        value = "View Of Score Level";
                        break;
                    case "1081074":
                        value = "Please press here to View Score Level";
                        break;
                    case "1081075":
                        value = "Dept.:";
                        break;
                    case "1081076":
                        value = "Principal:";
                        break;
                    case "1081077":
                        value = "Appraise Level";
                        break;
                    case "1081078":
                        value = "This summary has attachment(s) (To view the attachment,click the clip icon)";
                        break;
                    case "1081079":
                        value = ",Overrun";
                        break;
                    case "1081080":
                        value = "Sorry, the content of Score can not be empty or is not a numerical value.";
                        break;
                    case "1081081":
                        value = "Sorry,the content of Score can not over the max";
                        break;
                    case "1081082":
                        value = "Sorry,the content of Score can not under the least";
                        break;
                    case "1081083":
                        value = "Objective Total";
                        break;
                }
            }

            return value;
        }


        /// <summary>
        /// 获取前一位经理，用于添加回退行
        /// </summary>
        private void PriorActivityInfo()
        {
            // Both values are reset first, so a second DataBind on the same instance does not
            // inherit the previous search.
            _priorActivityId = Guid.Empty;
            _curentIndex = 0;

            Employee emp = WebUtils.CurrentEmployee;
            Guid empId = emp.ID;
            // Edit mode takes the prior activity of the first activity at the edited location.
            // _curentIndex stays 0, because only view mode compares it.
            if (EditDataColumnIndex != -1)
            {
                foreach (ObjectiveActivityInsts item in _allObjectiveProcInst)
                {
                    if (item.LocationIndex == EditDataColumnIndex)
                    {
                        _priorActivityId = item.PriorActivityId;
                        break;
                    }
                }
            }
            else
            {

                // View mode finds the first activity whose participant is the current employee,
                // and _curentIndex ends at its 1-based position. If none matches, _curentIndex
                // equals the list count and the prior id stays Guid.Empty, so the last activity
                // counts as the user's own position.
                foreach (ObjectiveActivityInsts item in _allObjectiveProcInst)
                {
                    _curentIndex++;
                    if (item.ActivityParticipantEmId == empId)
                    {
                        _priorActivityId = item.PriorActivityId;
                        break;
                    }
                }
            }
        }
        private DropDownList AddInputColumnByCompetencyDirectly(DataRow detailDataRow)
        {
            // The competency id comes from the row's KPIID column, which must hold a Guid. Its
            // standards fill the drop-down after a blank item.
            Guid competencyId = (Guid)detailDataRow["KPIID"];
            DataTable levels = Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem.CompetencyStandard.GetDataTableList(competencyId);

            DropDownList cmb = new DropDownList();
            cmb.ID = "ddl";
            cmb.Items.Add(new ListItem("", ""));

            foreach (DataRow row in levels.Rows)
            {
                string levelName = row["LevelName"].ToString();
                // Every item value is the upper-cased level id followed by "|0". Competency levels
                // carry no numeric score in this form.
                string levelValue = row["LevelID"].ToString().ToUpper() + "|" + 0;
                cmb.Items.Add(new ListItem(levelName, levelValue));
            }
            // Records the currently stored level in the same "ID|0," form. A DBNull level becomes
            // an empty id before "|0,".
            this.dropdownvalues = dropdownvalues + detailDataRow["FCompetencyLevelId"].ToString().ToUpper() + "|" + 0 + ",";
            return cmb;
        }

        /// <summary>
        /// 获取绩效表头标题
        /// </summary>
        protected string GetObjectiveAppraisalFormTitle()
        {
            // Falls back to the localized default title when no period is set or its FTitle is
            // null or empty.
            if (this._period == null)
            {
                return this.GetKeyStr("1091008");
            }
            if (this._period.FTitle == null || this._period.FTitle == "")
            {
                return this.GetKeyStr("1091008");
            }
            return this._period.FTitle;
        }
    }
}
