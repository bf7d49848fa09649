/*
 * Builds the server side of a dialog that creates one appraisal objective for an employee or an
 * organizational unit within an appraisal period. On the first request, Page_Load reads the
 * performer and exam type from the query string. Init_Page then fills in performer and creator
 * details, and the Init_ helpers check the solution and period and copy the solution's weighting
 * rules into view-state properties. lbSure_Click uses those properties to check dates and weights,
 * create the objective, write audit entries, and then either close the dialog or reset the form.
 * All feedback and closing go through script written into ltscript, which is emptied on every
 * request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;


namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 新建目标
    /// </summary>
    public class ObjectiveCreate : KDBasePage
    {
        #region Controls
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected TextBox txtCategory;
        protected DropDownList ddlPeriod;
        protected DropDownList ddlSolution;
        protected TextBox txtPercent;
        protected TextBox txtPerformer;
        protected TextBox txtContent;
        protected CheckBox cbxContinueAdd;
        protected LinkButton lbSure;
        protected TextBox txtCreator;
        protected TextBox txtPerformerPosition;
        protected TextBox txtCreatorPosition;
        protected TextBox txtLeftWeight;
        protected TextBox txtComment;
        protected TextBox txtSendDownWeight;
        protected TextBox txtCode;
        protected TextBox txtAppraiser;
        protected TextBox txtRemark;
        /// <summary>
        /// Holds the current user's employee id, set by SetCreatorInfor. lbSure_Click and
        /// Init_DDLSolution parse it back with the Guid constructor, so it must be filled before
        /// either of them runs.
        /// </summary>
        protected HtmlInputHidden hdCreateID;
        /// <summary>
        /// hdDate and hdDate1 carry the objective's start and end dates as short date strings. They
        /// are seeded from the period and parsed again in lbSure_Click.
        /// </summary>
        protected HtmlInputHidden hdDate;
        protected HtmlInputHidden hdDate1;
        /// <summary>
        /// Set to "false" when the performer and the creator are the same person, so the objective
        /// cannot be sent down to oneself.
        /// </summary>
        protected HtmlInputHidden hdCanSendDown;
        /// <summary>
        /// lbSure_Click treats the new objective as sent down only when this holds the exact string
        /// "true".
        /// </summary>
        protected HtmlInputHidden hdSendDown;
        protected HtmlInputHidden hdIsSubmit;
        /// <summary>
        /// Names which kind of reference hdRefID points to. lbSure_Click maps it to one of the
        /// reference id arguments.
        /// </summary>
        protected HtmlInputHidden hdFlagValue;
        protected HtmlInputHidden hdRefID;
        /// <summary>
        /// When KPI categories are in use this holds a period KPI category id; otherwise it holds a
        /// KPI category id. lbSure_Click and the weight checks read it on that basis.
        /// </summary>
        protected HtmlInputHidden hdCategoryId;
        protected HtmlInputHidden hdEssentialityId;
        /// <summary>
        /// Script written here runs on the client. Alerts that keep the dialog open leave out
        /// window.close, while blocking errors close the dialog with m_dictReturn set to null.
        /// </summary>
        protected Literal ltscript;
        protected Label BeCheckerName;
        protected Label BeCheckerOwnerName;
        protected Panel pnlUnitSelect;
        protected Panel pnlEmpSelect;
        #endregion

        /// <summary>
        /// 当前考核周期ID
        /// </summary>
        protected Guid PeriodID;

        #region Protected Property
        /// <summary>
        /// 当前被评估人编码
        /// </summary>
        protected string PerformerID
        {
            // Returns an empty string until a performer has been stored. The id is kept as text,
            // not as a Guid.
            get
            {
                if (ViewState["PerformerID"] != null)
                {
                    return (string)ViewState["PerformerID"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["PerformerID"] = value;
            }
        }

        /// <summary>
        /// 当前组织结构编码
        /// </summary>
        protected string UpUnitCode
        {
            // Holds the code of the assessed unit's higher unit. Only Init_Page_UnitSolution fills
            // it.
            get
            {
                if (ViewState["UpUnitCode"] != null)
                {
                    return (string)ViewState["UpUnitCode"];
                }
                return string.Empty;
            }
            set
            {
                ViewState["UpUnitCode"] = value;
            }
        }

        /// <summary>
        /// 被评估人ID
        /// </summary>
        protected Guid EmployeeID
        {
            // Unlike the other properties, this has no default. Reading it before Page_Load has
            // stored the query string id throws a localized exception, which page_onerror turns
            // into a redirect to the error page.
            get
            {
                if (ViewState["EmployeeID"] != null)
                {
                    return (Guid)ViewState["EmployeeID"];
                }
                throw new Exception(HRResource.GetResource("被考核人ID不能为空！", "009036042608"));
            }
            set
            {
                ViewState["EmployeeID"] = value;
            }
        }

        /// <summary>
        /// 被评估人职位ID
        /// </summary>
        protected Guid PositionID
        {
            // Falls back to Guid.Empty until Init_Page_EmpSolution stores the performer's primary
            // position.
            get
            {
                if (ViewState["PositionID"] != null)
                {
                    return (Guid)ViewState["PositionID"];
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["PositionID"] = value;
            }
        }

        /// <summary>
        /// 刷新标记
        /// </summary>
        protected string IsRefresh
        {
            // Stored as a string. It reads "false" until a save with continuous adding sets it to
            // "true".
            get
            {
                if (ViewState["IsRefresh"] != null)
                {
                    return ViewState["IsRefresh"].ToString();
                }
                return "false";
            }
            set
            {
                ViewState["IsRefresh"] = value;
            }
        }

        /// <summary>
        /// 最大权重或分数
        /// </summary>
        protected string MaxWeight
        {
            // Stored as text: "100" for percentage weights, or the solution's maximum score for
            // score weighting. Callers parse it with decimal.Parse.
            get
            {
                if (ViewState["MaxWeight"] != null)
                {
                    return ViewState["MaxWeight"].ToString();
                }
                return "100";
            }
            set
            {
                ViewState["MaxWeight"] = value;
            }
        }

        /// <summary>
        /// 是否使用指标类别
        /// </summary>
        protected bool IsUseKPICategory
        {
            // Convert.ToBoolean accepts the stored bool, so a missing entry reads as false.
            get
            {
                return ViewState["IsUseKPICategory"] != null && Convert.ToBoolean(ViewState["IsUseKPICategory"]);
            }
            set
            {
                ViewState["IsUseKPICategory"] = value;
            }
        }

        /// <summary>
        /// 是否使用指标类别标志
        /// </summary>
        protected string IsUseKPICategoryFlag
        {
            // A "1"/"0" text form of IsUseKPICategory. Only the bool overload of Init_WeightType
            // sets it, and it defaults to "0".
            get
            {
                if (ViewState["IsUseKPICategoryFlag"] != null)
                {
                    return Convert.ToString(ViewState["IsUseKPICategoryFlag"]);
                }
                return "0";
            }
            set
            {
                ViewState["IsUseKPICategoryFlag"] = value;
            }
        }

        /// <summary>
        /// 目标权重类型
        /// </summary>
        protected ObjectiveWeightEnum ObjectiveWeightType
        {
            // Compares the stored value by its string form, so anything other than MaxScore reads
            // as Weight, including a missing entry.
            get
            {
                if (ViewState["ObjectiveWeightType"] != null && ViewState["ObjectiveWeightType"].ToString() == ObjectiveWeightEnum.MaxScore.ToString())
                {
                    return ObjectiveWeightEnum.MaxScore;
                }
                return ObjectiveWeightEnum.Weight;
            }
            set
            {
                ViewState["ObjectiveWeightType"] = value;
            }
        }

        /// <summary>
        /// 是否显示必要程度
        /// </summary>
        protected bool IsUseEssentiality
        {
            get
            {
                // When true, the weight box is read-only and lbSure_Click takes the weight from
                // the chosen essentiality instead of txtPercent.
                return ViewState["IsUseEssentiality"] != null && (bool)ViewState["IsUseEssentiality"];
            }
            set
            {
                ViewState["IsUseEssentiality"] = value;
            }
        }

        /// <summary>
        /// 必要程度组
        /// </summary>
        protected Guid EssentialityGroupId
        {
            // Copied from the solution. It stays Guid.Empty until one of the Init_WeightType
            // overloads runs.
            get
            {
                if (ViewState["EssentialityGroupId"] != null)
                {
                    return (Guid)ViewState["EssentialityGroupId"];
                }
                return Guid.Empty;
            }
            set
            {
                ViewState["EssentialityGroupId"] = value;
            }
        }

        /// <summary>
        /// 权限串
        /// </summary>
        protected string RangesCode
        {
            // Filled by GetRanges on the first request. An empty string means no range has been
            // fetched yet.
            get
            {
                if (ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return ViewState["RangesCode"].ToString();
            }
            set
            {
                ViewState["RangesCode"] = value;
            }
        }

        /// <summary>
        /// 是否允许分数超过100
        /// </summary>
        protected bool IsAllowWeightOver
        {
            // Matters only for percentage weighting. Init_WeightType sets it to true when the
            // solution's WeightOver equals 1.
            get { return ViewState["WeightOver"] != null && (bool)this.ViewState["WeightOver"]; }
            set { ViewState["WeightOver"] = value; }
        }

        /// <summary>
        /// 考核类型
        /// </summary>
        protected ExamTypeEnum ExamType
        {
            // The getter casts with no default, so setExamType must run before any read. Page_Load
            // calls it before Init_Page.
            get
            {
                return (ExamTypeEnum)this.ViewState["ExamType"];
            }
            set
            {
                this.ViewState["ExamType"] = value;
            }
        }

        /// <summary>
        /// 页面提示信息
        /// </summary>
        protected string pageMsg
        {
            // The getter has no default. Page_Load sets a message on every first request, after
            // Init_Page.
            get
            {
                return this.ViewState["pagemsg"].ToString();
            }
            set
            {
                this.ViewState["pagemsg"] = value;
            }
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// 按考核类型初始化页面
        /// </summary>
        private void Init_Page()
        {
            // Individual exams show employee labels and the employee selection panel. Every other
            // exam type is handled as an organizational unit appraisal.
            if (ExamType == ExamTypeEnum.Individual)
            {
                BeCheckerName.Text = HRResource.GetResource("被考核人姓名", "009036042403");
                BeCheckerOwnerName.Text = HRResource.GetResource("被考核人职位", "009036042644"); ;
                pnlEmpSelect.Visible = true;
                Init_Page_EmpSolution();
            }
            else
            {
                BeCheckerName.Text = HRResource.GetResource("被考核组织单元", "009036042663");
                BeCheckerOwnerName.Text = HRResource.GetResource("被考核组织单元负责人", "009036042664");
                pnlEmpSelect.Visible = false;
                Init_Page_UnitSolution();
            }
        }
        
        /// <summary>
        /// 初始化周期信息和权重形式
        /// </summary>
        private bool Init_PeriodAndWeight(bool IsEmidEqCreateid)
        {
            // PeriodID is a plain field, not view state, so it is set again from the request here.
            // The Guid constructor throws if the value is missing or malformed, and the error ends
            // in page_onerror.
            bool result = false;
            PeriodID = new Guid(this.Request["PeriodID"]);
            Period emPeriod = null;
            Solution emSolution = null;
            // Weight settings are applied only after the solution and period pass the status
            // checks. A false result means a closing alert has already been written.
            result = Init_SolutionPeriod(out emPeriod, out emSolution);
            if (result)
            {
                result = Init_WeightType(IsEmidEqCreateid, emSolution, emPeriod);
            }
            return result;
        }

        /// <summary>
        /// 初始化页面--任职员工
        /// </summary>
        private void Init_Page_EmpSolution()
        {
            // Loads the performer from EmployeeID and shows their primary position. PositionID is
            // stored for later use.
            Employee employee = Employee.GetEmployee(this.EmployeeID);
            PerformerID = this.EmployeeID.ToString();
            Position position = employee.PrimaryPosition;
            this.txtPerformer.Text = employee.Name;
            this.txtPerformerPosition.Text = position.Name;
            this.PositionID = position.ID;

            Employee creater = SetCreatorInfor();
            // When someone else creates the objective, the creator's primary position is shown. If
            // its id matches the performer's higher-up position, that higher-up position object
            // supplies the name.
            if (employee.ID != creater.ID)
            {
                Position createrPrimaryPst = creater.PrimaryPosition;
                Position positionHigherUp = position.HigherUp;
                if (positionHigherUp != null)
                {
                    if (createrPrimaryPst.ID == positionHigherUp.ID)
                    {
                        this.txtCreatorPosition.Text = positionHigherUp.Name;
                    }
                    else
                    {
                        this.txtCreatorPosition.Text = createrPrimaryPst.Name;
                    }
                }
                else
                {
                    this.txtCreatorPosition.Text = createrPrimaryPst.Name;
                }
            }
            else
            {
                // When performers create their own objective, their own position is shown as the
                // creator position.
                this.txtCreatorPosition.Text = position.Name;
            }

            // When a period is given in the request, the solution and period are fixed. Without
            // one, the user picks from dropdowns filled with the solutions open to this performer
            // and creator.
            if (this.Request["PeriodID"] != null && this.Request.QueryString["employeeID"] != string.Empty)
            {
                //指定了考核周期
                bool initialized = false;
                bool isEmployeeEqCreater = false;
                if (employee.ID == creater.ID)
                {
                    isEmployeeEqCreater = true;
                }
                // Passing true makes Init_WeightType reject creation when the solution lets only
                // the principal create objectives.
                initialized = Init_PeriodAndWeight(isEmployeeEqCreater);
                if (!initialized)
                {
                    return;
                }
            }
            else
            {
                //未指定考核周期
                if (!Init_DDLSolution())
                {
                    // An empty solution list writes a closing alert and stops before any period is
                    // loaded.
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该职位当前没有在任何活动的考核方案中，不可以建立目标！", "009036042610") + "');m_dictReturn=null;window.close();";
                    return;
                }
                // Init_DDLPeriod needs the first solution that Init_DDLSolution selected. Its own
                // result is ignored here; the item count decides instead.
                Init_DDLPeriod();
                if (ddlPeriod.Items.Count > 0)
                {
                    CaculateLeftWeight();
                }
                else
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(" 该职位所在考核方案中，没有可用的考核周期，不可以建立目标！", "009036042611") + "');m_dictReturn=null;window.close();";
                    return;
                }
                // This overload reads the solution from ddlSolution and compares the performer and
                // creator ids directly.
                if (!Init_WeightType(employee.ID, creater.ID))
                {
                    return;
                }
            }

            // Reached only when every check has passed; the early returns above skip both hidden
            // values.
            if (employee.ID == creater.ID)
            {
                this.hdCanSendDown.Value = "false";
            }
            this.hdIsSubmit.Value = "false";
        }

        /// <summary>
        /// 初始化页面--任职组织单元
        /// </summary>
        private void Init_Page_UnitSolution()
        {
            // For unit appraisals, EmployeeID holds the organizational unit id. The unit's name is
            // shown as the performer, and the period's principal is shown as its position text.
            Guid employeeId = this.EmployeeID;
            PerformerID = employeeId.ToString();
            OrganizationalUnit ou = OrganizationalUnit.GetOrganizationalUnit(employeeId);
            this.txtPerformer.Text = ou.Name;
            // Needs the periodId query value that Page_Load saved in view state; without it,
            // ToString on the missing entry throws.
            Guid periodId = new Guid(this.ViewState["PeriodId"].ToString());
            this.txtPerformerPosition.Text = Objective.GetPrincipalName(periodId, employeeId);
            OrganizationalUnit upOrganizationalUnit = ou.HigherUp;
            // When there is no higher unit, the fixed code "KD01" is stored instead of a parent
            // code.
            if (upOrganizationalUnit == null)
            {
                this.UpUnitCode = "KD01";
            }
            else
            {
                this.UpUnitCode = upOrganizationalUnit.Code;
            }
            Employee creater = SetCreatorInfor();
            this.txtCreatorPosition.Text = creater.PrimaryPosition.Name;

            bool isEmployeeEqCreater = false;

            Guid principalId = Guid.Empty;
            Period emPeriod = Period.GetPeriod(new Guid(this.ViewState["PeriodId"].ToString()));
            Guid emSolutionId = emPeriod.Solution.Id;
            // Looks up the unit's principal in the period's solution to decide whether the current
            // user is creating an objective for their own unit.
            principalId = Objective.GetPrincipalId(emSolutionId, employeeId);
            if (principalId == creater.ID)
            {
                //查看自己的目标下达
                if (!Objective.IsAssignSender(employeeId.ToString(), emSolutionId.ToString(), creater.ID.ToString()))
                {
                    // When the principal is the creator and IsAssignSender returns false, sending
                    // down is disabled and the principal is treated like the performer, which
                    // Init_WeightType may then reject.
                    this.hdCanSendDown.Value = "false";
                    isEmployeeEqCreater = true;
                }
            }

            // Unlike the employee path there is no dropdown branch: the period always comes from
            // the request.
            bool initialized = Init_PeriodAndWeight(isEmployeeEqCreater);
            if (!initialized)
            {
                return;
            }
        }

        /// <summary>
        /// 设置创建者信息
        /// </summary>
        /// <returns></returns>
        private Employee SetCreatorInfor()
        {
            //获取当前登录人
            Employee employee = WebUtils.CurrentEmployee;
            // Shows the logged-in employee as creator and stores their id in hdCreateID, which
            // later steps parse. The same employee is returned so callers can compare ids without
            // a second lookup.
            this.txtCreator.Text = employee.Name;
            this.hdCreateID.Value = employee.ID.ToString();
            return employee;
        }

        /// <summary>
        /// 获取考核类型
        /// </summary>
        private void setExamType()
        {
            if (Request["ExamType"] != null)
            {
                // DbUtils.GetInt32Value receives 1 as its second argument, and the result is cast
                // to ExamTypeEnum. Without the parameter the exam type is Individual.
                ExamType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["ExamType"], 1);
            }
            else
            {
                ExamType = ExamTypeEnum.Individual;
            }
        }

        /// <summary>
        /// 获取权限范围
        /// </summary>
        private void GetRanges()
        {
            //数据
            Guid functionId = Guid.Empty;
            // The permission function id depends only on the exam type: one fixed id serves
            // individual exams and the other serves every other type. WebUtils turns the chosen id
            // into the range string.
            if (this.ExamType == ExamTypeEnum.Individual)
            {
                functionId = new Guid("ca4e8920-7c72-4219-92e9-ab3fe288b622");
            }
            else
            {
                functionId = new Guid("7ddac64b-c671-4d5e-b024-bc438724f305");
            }
            RangesCode = WebUtils.GetPermissionCodeString(functionId);
        }

        /// <summary>
        /// 事件处理[加载事件]
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources are prepared and the script literal is emptied on every request, so an
            // alert from an earlier postback does not run again.
            PrepareResources(typeof(ObjectiveCreate));
            this.ltscript.Text = "";
            if (!IsPostBack)
            {
                // Everything below runs only on the first request. Later postbacks rely on view
                // state for the values stored here.
                txtCode.MaxLength = 200;
                this.cbxContinueAdd.Text = HRResource.GetResource("连续添加", "009036039699");
                // The employee and period ids are read only when employeeID is present and not
                // empty. Otherwise EmployeeID stays unset, and the later read throws.
                if (Request.QueryString["employeeID"] != null && Request.QueryString["employeeID"] != string.Empty)
                {
                    this.EmployeeID = new Guid(Request.QueryString["employeeID"]);
                    this.ViewState["PeriodId"] = Request.QueryString["periodId"];
                }

                // Order matters: ExamType must be set before Init_Page branches on it and before
                // GetRanges picks the function id.
                setExamType();
                Init_Page();
                GetRanges();
                txtCategory.Attributes.Add("readonly", "readonly");
                // The message depends on weight settings that Init_Page stored through
                // Init_WeightType. For example, with score weighting and a maximum score of 150,
                // MaxWeight "150" appears as "150.00" in both places.
                if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
                {
                    if (IsAllowWeightOver)
                    {
                        this.pageMsg = HRResource.GetResource("本考核周期允许目标权重之和超过100%", "009036054347");
                    }
                    else
                    {
                        this.pageMsg = HRResource.GetResource("注：本考核周期已下达的目标权重总和小于100%，请在绩效考核启动前确保已下达的目标权重总和为100%！", "009036042604");
                    }
                }
                else
                {
                    this.pageMsg = HRResource.GetResource("注：本考核周期已下达的目标评分总和小于",
                        "009036042606") + decimal.Parse(MaxWeight).ToString("0.00") + HRResource.GetResource(
                            "，请在绩效考核启动前确保已下达的目标评分总和为", "009036042607") + decimal.Parse(MaxWeight).ToString(
                                "0.00") + HRResource.GetResource("！", "009036042669");
                }
            }
        }

        /// <summary>
        /// 初始化考核方案和考核周期信息[校验了考核方案和考核周期是否能添加指标]
        /// </summary>
        /// <param name="period"></param>
        /// <param name="solution"></param>
        private bool Init_SolutionPeriod(out Period period, out Solution solution)
        {
            // Both dropdowns end up holding exactly one item, the requested period and its
            // solution, and both are disabled so they cannot be changed.
            ddlSolution.Items.Clear();
            ddlPeriod.Items.Clear();
            period = Period.GetPeriod(this.PeriodID);
            solution = period.Solution;
            // Only an active solution passes. An active or completed period is rejected, so a
            // period in any other status continues.
            if (solution.Status != SolutionStatus.Actived)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 该职位当前没有在任何活动的考核方案中，不可以建立目标！", "009036042610") + "');m_dictReturn=null;window.close();";
                return false;
            }
            else
            {
                if (period.Status == PeriodStatus.Actived)
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("当前选中的考核周期正在考核中，不可以建立目标！", "009036042659") + "');m_dictReturn=null;window.close();";
                    return false;
                }
                else
                {
                    if (period.Status == PeriodStatus.Completed)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("当前选中的考核周期已经考核完成，不可以建立目标！", "009036042660") + "');m_dictReturn=null;window.close();";
                        return false;
                    }
                }
                this.ddlSolution.Items.Add(new ListItem(solution.Name, solution.Id.ToString()));
                this.ddlPeriod.Items.Add(new ListItem(period.Name, period.Id.ToString()));
                this.ddlSolution.Enabled = false;
                this.ddlPeriod.Enabled = false;
                // The first box shows LeftWeight, the sum of level-1 objective weights already in
                // the period; the second shows only those sent down. Both use two decimals.
                this.txtLeftWeight.Text = LeftWeight(period.Id).ToString("0.00");
                this.txtSendDownWeight.Text = SendDownWeight(period.Id).ToString("0.00");
                // Seeds the objective's validity dates with the period's range. lbSure_Click later
                // requires the dates to stay inside that range.
                this.hdDate.Value = period.ValidFrom.ToShortDateString();
                this.hdDate1.Value = period.ValidTo.ToShortDateString();
            }
            return true;
        }

        /// <summary>
        /// 初始化权重形式[校验了是否根据考核方案统一下达指标和建立目标]
        /// </summary>
        /// <param name="currentSolution"></param>
        /// <param name="period"></param>
        /// <returns>处理结果</returns>
        private bool Init_WeightType(bool IsEmidEqCreateid, Solution currentSolution, Period period)
        {
            // Receives the solution and period already loaded by Init_SolutionPeriod. Under
            // per-period send mode, the period's indicators must have been sent down, otherwise
            // creation stops.
            if (currentSolution.KPICategoryAndSendType == TypeAndSendEnum.TypeWithPeriodSend)
            {
                if (period.SendDownType == PeriodSendDownType.NoSendDown)
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 该周期的指标在考核方案中还未统一下达，不能建立目标！", "009036042612") + "');window.close();";
                    return false;
                }
                else
                {
                    if (!Objective.HasCommonObjectiveSendDown(EmployeeID, period.Id))
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("该评估对象的指标在考核方案中还未统一下达，不能建立目标！", "009036042673") + "');window.close();";
                    }
                }
            }

            // When the solution sends down all indicators itself, no objective can be created
            // here.
            if (currentSolution.KPICategoryAndSendType == TypeAndSendEnum.TypeAndPeriodSend)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("该周期的指标由考核方案统一下达，不能建立目标！", "009036042661") + "');window.close();";
                return false;
            }
            // The caller's flag marks the case where performers or unit principals would create
            // their own objective. Solutions that let only the principal create objectives reject
            // this, with a message that matches the exam type.
            if (currentSolution.ObjectiveCreateMode == ObjectiveCreateMode.Principal && IsEmidEqCreateid)
            {
                string exitMessage;
                if (period.Solution.ExamType == ExamTypeEnum.UnitPrincipal)
                {
                    exitMessage = HRResource.GetResource(
                        "对不起，只有上级可以创建目标，组织单元负责人不可以建立目标！",
                        "009036042667");
                }
                else
                {
                    exitMessage = HRResource.GetResource(
                        " 对不起，只有上级可以创建目标，本人不可以建立目标！", "009036042613");
                }
                this.ltscript.Text = "alert('" + exitMessage + "');m_dictReturn=null;window.close();";
                return false;
            }
            // Both category modes turn on category-based objectives and set the text flag to
            // match.
            if (currentSolution.KPICategoryAndSendType == TypeAndSendEnum.TypeWithPeriodControl ||
                currentSolution.KPICategoryAndSendType == TypeAndSendEnum.TypeWithPeriodSend)
            {
                IsUseKPICategory = true;
                IsUseKPICategoryFlag = "1";
            }
            else
            {
                IsUseKPICategory = false;
                IsUseKPICategoryFlag = "0";
            }
            ObjectiveWeightType = currentSolution.ObjectiveWeightType;
            IsUseEssentiality = currentSolution.IsUseEssentiality;
            // When essentiality is in use the weight comes from the essentiality, so the percent
            // box is made read-only.
            if (IsUseEssentiality)
            {
                this.txtPercent.ReadOnly = true;
            }
            else
            {
                this.txtPercent.ReadOnly = false;
            }
            EssentialityGroupId = currentSolution.EssentialityGroupId;
            // Percentage weighting caps at 100 and may allow the total to go over; score weighting
            // uses the solution's MaxScore as the cap.
            if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
            {
                MaxWeight = "100";
                IsAllowWeightOver = currentSolution.WeightOver == 1;
            }
            else
            {
                MaxWeight = currentSolution.MaxScore.ToString();
            }
            return true;
        }

        /// <summary>
        /// 初始化考核方案下拉列表[剔除了已禁用的考核方案]
        /// </summary>
        private bool Init_DDLSolution()
        {
            // Fills the solution list from Objective.GetSolutionsList for the performer and
            // creator and selects the first entry. A null or empty list returns false.
            ddlSolution.Items.Clear();
            ArrayList arr = Objective.GetSolutionsList(EmployeeID, new Guid(hdCreateID.Value));
            if (arr == null || arr.Count == 0)
            {
                return false;
            }
            else
            {
                int count = 0;
                // count only identifies the first item, so SelectedIndex is set once, to 0.
                foreach (Solution solution in arr)
                {
                    ddlSolution.Items.Add(new ListItem(solution.Name, solution.Id.ToString()));
                    if (count == 0)
                    {
                        ddlSolution.SelectedIndex = count;
                    }
                    count++;
                }
            }
            return true;
        }

        /// <summary>
        /// 初始化考核方案周期下拉列表[剔除了考核状态不为初始化的周期]
        /// </summary>
        private bool Init_DDLPeriod()
        {
            // Lists only the selected solution's periods in Initialized status, and preselects the
            // one whose id matches the periodId stored in view state.
            ddlPeriod.Items.Clear();
            Solution currentSolution = Solution.GetSolution(new Guid(ddlSolution.SelectedValue));
            if (currentSolution == null)
            {
                return false;
            }
            ArrayList arr = currentSolution.Periods;
            int count = 0;
            foreach (Period period in arr)
            {
                if (period.Status == PeriodStatus.Initialized)
                {
                    ddlPeriod.Items.Add(new ListItem(period.Name, period.Id.ToString()));
                    //选中当前考核周期
                    if (period.Id.ToString() == Convert.ToString(this.ViewState["PeriodId"]))
                    {
                        // count grows only for periods that are added, so it equals the item's
                        // position. If the second initialized period matches, index 1 is selected.
                        ddlPeriod.SelectedIndex = count;
                    }
                    count++;
                }
            }
            // A DropDownList falls back to its first item when nothing is selected, so the index
            // is below zero only when no period was added. PeriodID is then set from the selection
            // for later weight checks.
            if (ddlPeriod.SelectedIndex < 0)
            {
                return false;
            }
            PeriodID = new Guid(ddlPeriod.SelectedValue);
            return true;
        }

        /// <summary>
        /// 初始化权重形式[校验了是否根据考核方案统一下达指标和建立目标]
        /// </summary>
        /// <param name="performerID"></param>
        /// <param name="creatorID"></param>
        /// <returns></returns>
        private bool Init_WeightType(Guid performerID, Guid creatorID)
        {
            // Reads the solution from the dropdown, so it must run after Init_DDLSolution or after
            // a solution change. If the solution cannot be loaded, it returns false without an
            // alert.
            Solution currentSolution = Solution.GetSolution(new Guid(ddlSolution.SelectedValue));
            if (currentSolution == null)
            {
                return false;
            }
            // Both a period without send-down and a performer without common sent-down objectives
            // stop creation here with the same message.
            if (currentSolution.KPICategoryAndSendType == TypeAndSendEnum.TypeWithPeriodSend)
            {
                Period period = Period.GetPeriod(PeriodID);
                if (period.SendDownType == PeriodSendDownType.NoSendDown || !Objective.HasCommonObjectiveSendDown(EmployeeID, PeriodID))
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 该周期的指标在考核方案中还未统一下达，不能建立目标！", "009036042612") + "');window.close();";
                    return false;
                }
            }

            if (currentSolution.KPICategoryAndSendType == TypeAndSendEnum.TypeAndPeriodSend)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource("该周期的指标由考核方案统一下达，不能建立目标！", "009036042661") + "');window.close();";
                return false;
            }
            // Compares the raw ids: a solution that lets only the principal create objectives
            // rejects an objective that creators would make for themselves.
            if (currentSolution.ObjectiveCreateMode == ObjectiveCreateMode.Principal && performerID == creatorID)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 对不起，只有上级可以创建目标，本人不可以建立目标！", "009036042613") + "');m_dictReturn=null;window.close();";
                return false;
            }
            // Copies the same weighting settings as the other overload, so later checks see the
            // newly selected solution.
            if (currentSolution.KPICategoryAndSendType == TypeAndSendEnum.TypeWithPeriodControl ||
                currentSolution.KPICategoryAndSendType == TypeAndSendEnum.TypeWithPeriodSend)
            {
                IsUseKPICategory = true;
            }
            else
            {
                IsUseKPICategory = false;
            }
            ObjectiveWeightType = currentSolution.ObjectiveWeightType;
            IsUseEssentiality = currentSolution.IsUseEssentiality;
            if (IsUseEssentiality)
            {
                this.txtPercent.ReadOnly = true;
            }
            else
            {
                this.txtPercent.ReadOnly = false;
            }
            EssentialityGroupId = currentSolution.EssentialityGroupId;
            if (ObjectiveWeightType == ObjectiveWeightEnum.Weight)
            {
                MaxWeight = "100";
                IsAllowWeightOver = currentSolution.WeightOver == 1;
            }
            else
            {
                MaxWeight = currentSolution.MaxScore.ToString();
            }
            return true;
        }

        #endregion

        #region 初始化
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and control handlers are
            // attached before the page raises those events.
            base.OnInit(e);
        }

        /// <summary>
        /// 注册事件并设置按钮文本
        /// </summary>
        private void InitializeComponent()
        {
            this.Error += new System.EventHandler(page_onerror);
            this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
            this.ddlSolution.SelectedIndexChanged += new System.EventHandler(this.ddlSolution_SelectedIndexChanged);
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }

        /// <summary>
        /// 数据异常跳转处理[返回到异常处理新面]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void page_onerror(object sender, EventArgs e)
        {
            // Any unhandled exception ends here, including parse errors and the missing-EmployeeID
            // exception. Its message is URL-encoded and appended after a "~" to the localized step
            // text.
            Exception ex = HttpContext.Current.Error;    //获得当前异常
            string errStep = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("新建目标失败！", "009036042622"));
            string errMsg = Server.UrlEncode(ex.Message);
            string jumpUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errStep + "~" + errMsg;
            // Passing false lets the current request finish instead of ending it at once.
            this.Response.Redirect(jumpUrl, false);
        }

        #endregion 初始化

        #region 控件事件

        /// <summary>
        /// 确定[事件处理程序]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSure_Click(object sender, EventArgs e)
        {
            // Collects the form, checks dates and weights, and on success creates the objective.
            // Every failed check writes an alert and returns without saving.
            this.hdIsSubmit.Value = "false";
            string name = this.txtContent.Text.Trim();
            string comment = this.txtComment.Text.Trim();
            string remark = this.txtRemark.Text.Trim();
            DateTime dateFrom;
            DateTime dateTo;
            Guid categoryId = Guid.Empty;
            decimal percent = 0;
            Guid creatorId = new Guid(this.hdCreateID.Value);
            // PeriodID is not kept across postbacks, so it is set again from the period dropdown
            // before any weight check reads it.
            PeriodID = new Guid(ddlPeriod.SelectedValue);
            Period period = Period.GetPeriod(PeriodID);
            //校验权重是否大于总权重
            if (!IsUseEssentiality || ObjectiveWeightType != ObjectiveWeightEnum.Weight)
            {
                // With essentiality under percentage weighting, percent stays 0 because the
                // essentiality drives the weight. Otherwise an empty box means 0, and other text
                // is parsed and rounded to two places using banker's rounding, so "12.345" becomes
                // 12.34. Non-numeric text throws and reaches page_onerror.
                if (this.txtPercent.Text == null || this.txtPercent.Text == string.Empty)
                {
                    percent = 0;
                }
                else
                {
                    percent = Math.Round(decimal.Parse(this.txtPercent.Text), 2);
                }
            }
            // An empty date field becomes DateTime.MinValue, which then fails the period start
            // check below.
            if (this.hdDate.Value != null && this.hdDate.Value != string.Empty)
            {
                dateFrom = DateTime.Parse(this.hdDate.Value);
            }
            else
            {
                dateFrom = DateTime.MinValue;
            }
            if (this.hdDate1.Value != null && this.hdDate1.Value != string.Empty)
            {
                dateTo = DateTime.Parse(this.hdDate1.Value);
            }
            else
            {
                dateTo = DateTime.MinValue;
            }

            // Only the date parts are compared, so a start and end on the same day pass.
            if (DateTime.Compare(dateTo.Date, dateFrom.Date) < 0)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 目标有效期的截止日期，应该大于开始日期！ ", "009036042614") + "');";
                return;
            }
            DateTime periodFrom = period.ValidFrom;
            DateTime periodTo = period.ValidTo;
            // The objective's range must lie inside the period: a start one day before the period
            // start, or an end one day after the period end, is rejected.
            if (DateTime.Compare(periodFrom, dateFrom) > 0)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 目标有效期的开始日期，应该大于等于考核周期的开始日期！ ", "009036042615") + "');";
                return;
            }
            if (DateTime.Compare(periodTo, dateTo) < 0)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 目标有效期的截止日期，应该小于等于考核周期的截止日期！ ", "009036042616") + "');";
                return;
            }
            #region 校验权重是否超过最大值
            // Percentage weights are checked only without essentiality. With categories, the
            // category's remaining weight applies unless going over is allowed; without
            // categories, the period total applies.
            if (this.ObjectiveWeightType == ObjectiveWeightEnum.Weight)
            {

                if (!IsUseEssentiality)
                {
                    if (IsUseKPICategory)
                    {
                        if (!IsAllowWeightOver)
                        {
                            if (!CheckWeightNew())
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        // LeftWeight returns the weight already used, so subtracting it from the
                        // maximum gives what is left. With MaxWeight "100" and level-1 weights of
                        // 30 and 45, 25 is left, and a percent of 30 is refused unless going over
                        // is allowed.
                        decimal leftWeight = decimal.Parse(MaxWeight) - LeftWeight(period.Id);
                        if (percent > leftWeight)
                        {
                            if (this.ObjectiveWeightType == ObjectiveWeightEnum.Weight && !IsAllowWeightOver)
                            {
                                this.ltscript.Text = "alert('" + HRResource.GetResource(" 该目标的权重大于考核周期“", "009036042617") + period.Name + HRResource.GetResource("”的剩余权重！", "009036042619") + "');";
                                return;
                            }
                        }
                    }
                }
            }
            else if (this.ObjectiveWeightType == ObjectiveWeightEnum.MaxScore)
            {
                // Score weighting has no over-the-cap option. With a maximum score of 150 and 120
                // already assigned, any score above 30 is refused.
                decimal leftWeight = decimal.Parse(MaxWeight) - LeftWeight(period.Id);
                if (percent > leftWeight)
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 该目标分值大于考核周期“", "009036042620") + period.Name + HRResource.GetResource("”的剩余分数！", "009036042621") + "');";
                    return;
                }
            }
            #endregion
            //支持指标类别下的目标
            if (IsUseKPICategory)
            {
                // With categories, the hidden id is a period KPI category and is mapped to its KPI
                // category id; without them, it is already a KPI category id. An empty hidden
                // value makes the Guid constructor throw.
                categoryId = PeriodKPICategory.GetPeriodKPICategory(new Guid(this.hdCategoryId.Value)).KPICategoryID;
            }
            else
            {
                categoryId = new Guid(this.hdCategoryId.Value);
            }
            bool sendDown;
            if (this.hdSendDown.Value == "true")
            {
                sendDown = true;
            }
            else
            {
                sendDown = false;
            }
            Guid objectiveId;
            try
            {
                // Only the creation step sits inside this try. Any exception here redirects to the
                // error page with the message attached, and no audit entry is written.
                string code = this.txtCode.Text.Trim();
                Guid periodId = new Guid(ddlPeriod.SelectedItem.Value);
                Guid sendDownPerformerId = Guid.Empty;
                Guid refDutyId = Guid.Empty;
                Guid refKPIStandardId = Guid.Empty;
                Guid refCompetenceId = Guid.Empty;
                Guid refEBBSObjectiveId = Guid.Empty;
                bool examed = false;//为了兼容老的方法，加上保存目前的考核状态，现实际没用
                Guid refObjectiveId = Guid.Empty;
                // A sent-down objective records the creator as its send-down performer.
                if (sendDown)
                {
                    sendDownPerformerId = creatorId;
                }
                string flagValue = string.Empty;
                if (this.hdFlagValue.Value != null && this.hdFlagValue.Value != string.Empty)
                {
                    flagValue = this.hdFlagValue.Value;
                }
                // The flag picks the one reference id that receives hdRefID. An empty or unknown
                // flag leaves every reference id empty.
                switch (flagValue)
                {
                    case "refduty": refDutyId = new Guid(this.hdRefID.Value); break;
                    case "refkpi": refKPIStandardId = new Guid(this.hdRefID.Value); break;
                    case "refcompetence": refCompetenceId = new Guid(this.hdRefID.Value); break;
                    case "refojb": refObjectiveId = new Guid(this.hdRefID.Value); break;
                }

                string appraisals = this.txtAppraiser.Text.Trim();

                if (!IsUseEssentiality)
                {
                    // Without essentiality, the objective's id is taken from the object that
                    // CreateObjective returns.
                    Objective objective = Objective.CreateObjective(code, dateFrom, dateTo, categoryId, percent, name, comment, creatorId,
                        this.EmployeeID, sendDown, periodId, sendDownPerformerId, refDutyId, refKPIStandardId, refCompetenceId,
                        refEBBSObjectiveId, examed, (int)this.ExamType, refObjectiveId, Guid.Empty, 1, appraisals, remark);
                    objectiveId = objective.Id;
                }
                else
                {
                    //支持按必要程度设置的目标
                    objectiveId = Guid.NewGuid();
                    // With essentiality, the id is generated here and the weight is passed as 0.
                    // ReSetKpiWeightByObjectiveId then recalculates the group weights for that
                    // objective.
                    decimal essentialityWeight = 0;
                    Guid essentialityId = new Guid(this.hdEssentialityId.Value);
                    Objective.CreateObjectiveEssentiality(objectiveId, code, dateFrom, dateTo, categoryId, essentialityWeight,
                    name, comment, creatorId, this.EmployeeID, sendDown, periodId, sendDownPerformerId,
                    refDutyId, refKPIStandardId, refCompetenceId, refEBBSObjectiveId, examed,
                    essentialityId, refObjectiveId, (int)this.ExamType, appraisals, remark);
                    //重新计算每个分组权重[必要程度]
                    PeriodKPI.ReSetKpiWeightByObjectiveId(objectiveId);
                }
            }
            catch (Exception ex)
            {
                string errStep = Server.UrlEncode(HRResource.GetResource("新建目标失败！", "009036042622"));
                string errMsg = Server.UrlEncode(ex.Message);
                string jumpUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errStep + "~" + errMsg;
                this.Response.Redirect(jumpUrl);
                return;
            }
            // Audit entries are written only after creation succeeds. A sent-down objective also
            // gets a send-down entry for the creator.
            ObjectiveChangeEventAudit.WriteEntry(objectiveId, HRResource.GetResource("新建目标", "009036042623"));
            if (sendDown)
            {
                ObjectiveChangeEventAudit.SendDownObjective(objectiveId, creatorId);
            }

            // Continuous adding keeps the dialog open: it reports success, sets IsRefresh, clears
            // the entry fields and prepares the next code.
            if (this.cbxContinueAdd.Checked == true)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功! ", "009036042624") + "');";
                this.IsRefresh = "true";
                this.hdFlagValue.Value = "";
                this.hdRefID.Value = "";
                this.txtContent.Text = "";
                this.txtComment.Text = "";
                this.txtRemark.Text = "";
                this.txtPercent.Text = "";
                this.hdEssentialityId.Value = "";
                this.txtLeftWeight.Text = "";
                //剩余权重
                this.txtContent.Enabled = true;
                int objCount = Objective.GetObjectiveCount(this.PeriodID, this.EmployeeID, categoryId);
                KPICategory kpiCategory = KPICategory.GetKPICategory(categoryId);
                string categoryCode = kpiCategory.Code;
                // The next code is categoryCode followed by the dot and three digits of
                // objCount*0.001+0.0011. With 3 objectives the value is 0.0041, giving ".004";
                // with 12 it is 0.0131, giving ".013".
                System.Decimal objCountDecimal = Convert.ToDecimal(objCount * 0.001 + 0.0011);
                string objCountString = objCountDecimal.ToString();
                string tempObjCount = objCountString.Substring(objCountString.IndexOf("."), 4);
                this.txtCode.Text = categoryCode + tempObjCount;
                // Refills the weight boxes and period dates for the selected period, replacing the
                // values cleared above.
                CaculateLeftWeight();
            }
            else
            {
                // Without continuous adding, the dialog closes.
                Window_Close();
            }
        }

        /// <summary>
        /// 检查权重是否大于总权重
        /// </summary>
        /// <returns></returns>
        private bool CheckWeightNew()
        {
            // Treats the hidden value as a period KPI category id and asks PeriodKPICategory for
            // its remaining weight for this performer and period, passing an empty objective id.
            Guid periodKPICategoryID = new Guid(hdCategoryId.Value);
            Guid objectiveid = Guid.Empty;
            var periodkpiCategory = new PeriodKPICategory();
            decimal categoryLeftWeight = periodkpiCategory.GetCategoryRemainWeight(
                PeriodID, periodKPICategoryID, EmployeeID, objectiveid);
            // An empty percent box counts as 0. For example, with 10 remaining, an entry of 12
            // shows an alert containing "10.00" and returns false.
            if ((string.IsNullOrEmpty(txtPercent.Text) ? 0 : Convert.ToDecimal(txtPercent.Text)) > categoryLeftWeight)
            {
                ltscript.Text = "alert('" + String.Format(HRResource.GetJSResource("权重不能大于{0}%", "009036053887"),
                                                          categoryLeftWeight.ToString("0.00")) + "');";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 考核周期改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the period refreshes the weights and dates and clears the category and
            // reference chosen for the old period.
            CaculateLeftWeight();
            hdFlagValue.Value = "";
            hdRefID.Value = "";
            hdCategoryId.Value = "";
            txtContent.Text = "";
            txtComment.Text = "";
            txtCategory.Text = "";
            txtContent.Enabled = true;
        }

        /// <summary>
        /// 考核方案改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlSolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new solution reloads its initialized periods and reapplies its weighting rules
            // before the form is cleared. If either step fails, an alert is written and the reset
            // is skipped.
            Init_DDLPeriod();
            if (ddlPeriod.Items.Count <= 0)
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 该职位所在考核方案中，没有可用的考核周期，不可以建立目标！", "009036042611") + "');m_dictReturn=null;window.close();";
                return;
            }
            // The creator is taken again from the logged-in user rather than from hdCreateID.
            Employee creater = WebUtils.CurrentEmployee;
            if (!Init_WeightType(EmployeeID, creater.ID))
            {
                return;
            }
            CaculateLeftWeight();
            hdFlagValue.Value = "";
            hdRefID.Value = "";
            hdCategoryId.Value = "";
            txtContent.Text = "";
            txtComment.Text = "";
            txtCategory.Text = "";
            txtContent.Enabled = true;
        }

        /// <summary>
        /// 检查权重是否大于总权重
        /// </summary>
        /// <returns></returns>
        private bool CheckWeight()
        {
            // Works out the weight still free in the selected period KPI category and compares the
            // percent box against it. The text is converted directly, so an empty box fails the
            // conversion instead of counting as 0.
            Guid periodKPICategoryID = new Guid(this.hdCategoryId.Value);

            decimal parentRemainWeight;
            decimal currentCategoryRemainWeight;

            decimal objWeight = new decimal(0);
            decimal childHaveObjWeight = new decimal(0);

            PeriodKPICategory currentPeriodKPICategory = PeriodKPICategory.GetPeriodKPICategory(periodKPICategoryID);
            // A category weight of -1 means the category has no weight of its own and shares its
            // parent's. The remainder is the parent weight minus the fixed weights of sibling
            // categories, minus objectives already in siblings with weight -1. For example, a
            // parent weight of 60, fixed siblings totalling 20 and 15 in existing objectives leave
            // 25.
            if (currentPeriodKPICategory.Weight == new decimal(-1))  //四维区时的权重控制
            {
                Guid parentPeriodKPICategoryID = PeriodKPICategory.GetId(currentPeriodKPICategory.GroupID, currentPeriodKPICategory.KPICategory.ParentId);
                PeriodKPICategory parentPeriodKPICategory = PeriodKPICategory.GetPeriodKPICategory(parentPeriodKPICategoryID);
                ArrayList childKPICategory = KPICategory.GetChildKPICategory(parentPeriodKPICategory.KPICategoryID);//同级的分类指标

                ArrayList periodKPICategoryList = PeriodKPICategory.List(PeriodID);//获取指标类别
                for (int i = 0; i < childKPICategory.Count; i++)
                {
                    KPICategory kpiCategory = (KPICategory)childKPICategory[i];

                    for (int j = 0; j < periodKPICategoryList.Count; j++)
                    {
                        PeriodKPICategory temPeriodKPICategory = (PeriodKPICategory)periodKPICategoryList[j];
                        if (temPeriodKPICategory.KPICategoryID == kpiCategory.ID && temPeriodKPICategory.Weight != -1)
                        {
                            objWeight = objWeight + temPeriodKPICategory.Weight;
                        }

                        if (temPeriodKPICategory.KPICategoryID == kpiCategory.ID && temPeriodKPICategory.Weight == -1)
                        {
                            childHaveObjWeight = childHaveObjWeight + Objective.GetObjectiveWeight(PeriodID, temPeriodKPICategory.KPICategoryID, EmployeeID);
                        }

                    }

                }
                parentRemainWeight = parentPeriodKPICategory.Weight - objWeight;
                currentCategoryRemainWeight = parentRemainWeight - childHaveObjWeight;
            }
            else
            {
                // A category with its own weight subtracts the objectives already in it: a weight
                // of 40 with 30 used leaves 10.
                parentRemainWeight = currentPeriodKPICategory.Weight;
                childHaveObjWeight = Objective.GetObjectiveWeight(PeriodID, currentPeriodKPICategory.KPICategoryID, EmployeeID);
                currentCategoryRemainWeight = parentRemainWeight - childHaveObjWeight;
            }

            if (Convert.ToDecimal(txtPercent.Text) > currentCategoryRemainWeight)
            {
                string message = String.Format(HRResource.GetJSResource("权重不能大于{0}%", "009036053887"), currentCategoryRemainWeight.ToString("0.00"));
                this.ltscript.Text = "alert('" + message + "');";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the dialog after a save by writing a closing script.
        /// </summary>
        private void Window_Close()
        {
            // Sets m_dictReturn to true before closing, whereas the failure paths set it to null.
            this.ltscript.Text = "m_dictReturn=true;window.close();";
        }

        #endregion 控件事件

        #region 公共方法

        /// <summary>
        /// 计算剩余权重
        /// </summary>
        private void CaculateLeftWeight()
        {
            // Does nothing when no period is selected. Otherwise it shows the period's used and
            // sent-down totals and resets the objective dates to the period range.
            if (this.ddlPeriod.SelectedIndex >= 0)
            {
                Guid periodId = new Guid(ddlPeriod.SelectedItem.Value);
                this.txtLeftWeight.Text = LeftWeight(periodId).ToString("0.00");
                this.txtSendDownWeight.Text = SendDownWeight(periodId).ToString("0.00");
                Period period = Period.GetPeriod(periodId);
                this.hdDate.Value = period.ValidFrom.ToShortDateString();
                this.hdDate1.Value = period.ValidTo.ToShortDateString();
            }
        }

        /// <summary>
        /// 剩余权重
        /// </summary>
        /// <returns>剩余权重</returns>
        private decimal LeftWeight(Guid periodId)
        {
            // The result is the weight already used: the sum of weights of level-1 objectives for
            // this performer and period. Weights of 30 and 45 give 75.
            ArrayList objectives = Objective.GetObjectiveList(this.EmployeeID, periodId);
            decimal ret = 0;
            foreach (Objective objective in objectives)
            {
                if (objective.Level == 1)
                {
                    ret = ret + objective.Weight;
                }
            }
            return ret;
        }

        /// <summary>
        /// 计算下达权重
        /// </summary>
        private decimal SendDownWeight(Guid periodId)
        {
            // The same sum as LeftWeight, limited to level-1 objectives that were sent down.
            ArrayList objectives = Objective.GetObjectiveList(this.EmployeeID, periodId);
            decimal ret = 0;
            foreach (Objective objective in objectives)
            {
                if (objective.IsSendDown && objective.Level == 1)
                {
                    ret = ret + objective.Weight;
                }
            }
            return ret;
        }
        #endregion 公共方法
    }
}
