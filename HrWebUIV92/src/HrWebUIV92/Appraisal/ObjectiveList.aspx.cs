/*
 * Drives the page where evaluators list appraisal objectives and send them down, or take them
 * back, for one employee or one organisation unit. The first load fixes the exam type from the
 * query string, checks the lock and permissions, then fills the performer, status and period
 * drop-downs. The grid asks dgItemList_GetDataSource for its data, which rebuilds the configurable
 * columns in InitGrid before fetching objectives with GetDatasource. Page state lives in ViewState
 * properties and hidden fields such as currentEmployeeId and hdOrgUnitID, so the first-load steps
 * must run in their fixed order. The send-down and cancel buttons check each selected objective on
 * its own and report per-item results in a client-side message.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 目标编辑管理页面
    /// </summary>
    public class ObjectiveList : Kingdee.HR.Base.KDBasePage
    {
        #region 页面控件
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected DropDownList ddlObjectiveStatus;
        protected LinkButton lbCancel;
        protected DropDownList ddlAppraisalPeriod;
        protected LinkButton lbPutIn;
        protected LinkButton lbnAllPutIn;
        protected LinkButton lbStart;
        protected LinkButton lbFresh;
        /// <summary>
        /// Holds the comma-separated IDs of the chosen objectives; lbPutIn_Click, lbnAllPutIn_Click
        /// and lbCancel_Click split it, and also search it as plain text to see whether a parent
        /// objective was chosen too.
        /// </summary>
        protected HtmlInputHidden hdSelectedObjectiveID;
        /// <summary>
        /// Filled by VerifyPermission with the logged-in employee's ID; GetSolution_Person and
        /// GetDatasource parse it later, so it must be set before the period list is built.
        /// </summary>
        protected HtmlInputHidden currentEmployeeId;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected Literal ltscript;
        protected DropDownList ddlPerformers;
        protected Literal ltNotSendDown;
        protected CheckBox chkNotShowHistory;
        /// <summary>
        /// Holds the chosen organisation unit's ID in unit mode; Init_SelectUnit and
        /// ddlPerformers_SelectedIndexChanged write it, and GetSolution_Unit, GetDatasource and the
        /// weight check read it.
        /// </summary>
        protected HtmlInputHidden hdOrgUnitID;
        protected TextBox OrgUnitID;
        protected LinkButton lbChangeUnit;
        protected System.Web.UI.WebControls.Label SelectText;
        protected System.Web.UI.WebControls.Label lblPerformers;
        #endregion

        /// <summary>
        /// 是否使用工作流
        /// </summary>
        protected bool IsUseWorkflow;

        #region 公共属性
        /// <summary>
        /// 目标类型：Person,Unit
        /// </summary>
        protected ExamTypeEnum ExamType
        {
            get 
            {
                #region 保持所有目标所用到的所有资源，在这里的原因是代码生成器不能生成相应的代码
                HRResource.GetResource("提交", "009036039593");
                HRResource.GetResource("提交目标", "009036050528");
                HRResource.GetResource("提交目标成功！", "009036050529");  
                #endregion
                // Unboxes straight from ViewState, so reading this before SetExamType has run on
                // first load throws NullReferenceException; after that ViewState carries it across
                // postbacks.
                return (ExamTypeEnum)ViewState["ExamType"];
            }
            set { ViewState["ExamType"] = value; }
        }

        /// <summary>
        /// 是否是当前考核人
        /// </summary>
        protected bool IsCurrentPerformer
        {
            // A direct unbox, like the other flag properties: InitPerformer sets it on every
            // branch, and it must do so before any code reads it.
            get { return (bool)ViewState["IsCurrentPerformer"]; }
            set { ViewState["IsCurrentPerformer"] = value; }
        }
        protected bool OnlyOnePerformer
        {
            // In person mode this is true when no performer row has an EID other than the current
            // employee; in unit mode it is true when GetUnitPerformer returns no rows at all, and
            // the drop-down then shows only the "none" entry.
            get { return (bool)ViewState["OnlyOnePerformer"]; }
            set { ViewState["OnlyOnePerformer"] = value; }
        }
        protected bool IsExistedSelfUnit
        {
            // True when at least one unit row has em_id equal to the current employee; always
            // false in person mode.
            get { return (bool)ViewState["IsExistedSelfUnit"]; }
            set { ViewState["IsExistedSelfUnit"] = value; }
        }
        protected bool IsExistedSubUnit
        {
            // True when at least one unit row has an em_id other than the current employee; always
            // false in person mode.
            get { return (bool)ViewState["IsExistedSubUnit"]; }
            set { ViewState["IsExistedSubUnit"] = value; }
        }
        /// <summary>
        /// A plain field rather than ViewState, so it goes back to true on every request; the
        /// checkbox and performer handlers set it again before they rebuild the period list.
        /// </summary>
        protected bool IsNotShowCompletedPeriod = true;//是否不显示已考核过的考核方案

        /// <summary>
        /// 权限字符串
        /// </summary>
        protected string Ranges
        {
            get 
            {   
                // Returns an empty string until GetRanges has stored a value on first load.
                if (ViewState["Ranges"] != null)
                {
                    return (string)ViewState["Ranges"];
                }
                return string.Empty;
            }   
            set { ViewState["Ranges"] = value; }
        }

        /// <summary>
        /// 目标显示模式
        /// </summary>
        protected int ObjectiveFormMode
        {
            get
            {
                // Returns 0 until InitGrid sets it; dgItemList_ItemDataBound reads it to choose
                // the parent/child row style, so InitGrid must run before rows are bound.
                if (ViewState["ObjectiveFormMode"] != null)
                {
                    return (int)ViewState["ObjectiveFormMode"];
                }
                return 0;
            }
            set { ViewState["ObjectiveFormMode"] = value; }
        }
        #endregion

        #region 页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            //资原地区化
            PrepareResources(typeof(ObjectiveList));
            chkNotShowHistory.Text = HRResource.GetResource("不显示已考核完成的考核周期", "009036042724");
            // Both literals are cleared on every request, so a message written by an earlier
            // postback never lingers.
            ltscript.Text = "";
            ltNotSendDown.Text = "";
            dgItemList.Columns[2].Visible = false; //第3列所对应的列暂时不用，所以隐藏


            // The steps below run in a fixed order: ExamType must be in ViewState before GetRanges
            // and VerifyPermission read it, and VerifyPermission fills currentEmployeeId, which
            // the period list needs.
            if (!IsPostBack)
            {
                //设置考核类型
                SetExamType();
                //目标的权限，需要获得整合成字符串传给存储过程进行验证权限
                Ranges = GetRanges();

                dgItemList.PageSize = 20;//列表框分页时显示20条数据
                // These name pairs are registered with the grid only on the first load.
                dgItemList.RegisteRequireGenerateAttribute("IsAppraisal", "IsAppraisalString");
                dgItemList.RegisteRequireGenerateAttribute("PerformerID", "PerformerID"); 
                dgItemList.RegisteRequireGenerateAttribute("IsSendDown", "IsSendDownString");
                dgItemList.RegisteRequireGenerateAttribute("IsRefSolution", "IsRefSolution");
                dgItemList.RegisteRequireGenerateAttribute("ExamType", "ExamType");
                dgItemList.RegisteRequireGenerateAttribute("periodid", "periodid");
                dgItemList.RegisteRequireGenerateAttribute("parentID", "parentID");
                dgItemList.RegisteRequireGenerateAttribute("level", "level"); 
                // Redirects to an error page when the lock check fails or the user has no employee
                // record, so the drop-down setup below relies on a current employee being present.
                VerifyPermission();//验证权限

                // Must run before Init_DDLAppraisalPeriod, because the solution lookup depends on
                // IsCurrentPerformer, the selected performer and hdOrgUnitID, all set here.
                InitPerformer();//初始化被考核人、被考核组织下拉框
                Init_DDLObjectiveStatus();//初始化目标状态，展示：全部、结束、启用、未生效
                Init_DDLAppraisalPeriod();//初始化考核周期下拉框
            }
        }
        #endregion

        #region 验证权限
        /// <summary>
        /// 验证权限
        /// </summary>
        private void VerifyPermission()
        {
            //休眠锁
            string strUserGroupType = "gr";

            // The group type defaults to "gr" and to "jlr" in unit mode, but any UserGroupType
            // value in the session overrides both.
            if (ExamType == ExamTypeEnum.UnitMethod)
            {
                strUserGroupType = "jlr"; 
            }
            if (Session["UserGroupType"] != null)
            {
                strUserGroupType = Session["UserGroupType"].ToString();
            }
            try
            {
                // Any exception from the check sends the user to the error page and skips the
                // permission and employee checks below.
                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog(strUserGroupType);
            }
            catch (Exception ex)
            {
                RedirectErrorPage(this, ex);
                return;
            }


            if (ExamType == ExamTypeEnum.UnitMethod)
            {
                // Each exam type is checked against its own fixed permission item; GetRanges uses
                // the same two IDs to build the permission string.
                ValidatePermission(new Guid("7ddac64b-c671-4d5e-b024-bc438724f305"));
            }
            else
            {
                ValidatePermission(new Guid("ca4e8920-7c72-4219-92e9-ab3fe288b622"));
            }

            //取得session对象的值需要注意的是员工可能为空。
            Employee CurrentEmployee = WebUtils.CurrentEmployee;
            // The ID is stored only when an employee exists; the redirect below handles the null
            // case, with the message URL-encoded into the ErrorText query value.
            if (CurrentEmployee != null)
            {
                this.currentEmployeeId.Value = CurrentEmployee.ID.ToString();
            }
            if (CurrentEmployee == null)//当不是员工时转到错误信息页面
            {
                string url = "../ErrHandle/ErrorInfo.aspx?ErrorText=";

                url += Server.UrlEncode(HRResource.GetResource("对不起，由于您不是员工身份，不能进行此项操作！", "009036042729") + "<br>");

                Response.Redirect(url);
            }
        }
        #endregion

        #region 初始化被考核人、被考核组织下拉框
        /// <summary>
        /// 初始化被考核人、被考核组织下拉框
        /// </summary>
        private void InitPerformer()
        {
            // Person mode shows either the current employee as a label or a list of other
            // performers; unit mode lists organisation units, and which units appear depends on
            // whether the user is their responsible person.
            DataTable dtPerformer = new DataTable();
            Employee objCurrentEmployee = WebUtils.CurrentEmployee;

            #region 考核人
            if (ExamType == ExamTypeEnum.PersonMethod)
            {
                //如果是从“被考核人目标”过来的则直显示下拉框。
                if (Request["Performer"] == "sub")
                {
                    this.ddlPerformers.Visible = true;
                    this.ddlPerformers.Enabled = true;
                    this.lblPerformers.Visible = false;
                    IsCurrentPerformer = false;

                }
                else
                {
                    this.ddlPerformers.Visible = false;
                    this.ddlPerformers.Enabled = false;
                    this.lblPerformers.Visible = true;
                    IsCurrentPerformer = true;
                }
                IsExistedSelfUnit = false;
                IsExistedSubUnit = false;
                this.SelectText.Text = HRResource.GetResource("被考核人：", "009036042713");

                Position thispst = objCurrentEmployee.PrimaryPosition;
                Guid empid = objCurrentEmployee.ID;
                dtPerformer = Objective.GetEmpPerformer(empid.ToString());
                // Keeps only performer rows for people other than the current user; these rows
                // both fill the drop-down and decide OnlyOnePerformer.
                DataRow[] dr = dtPerformer.Select("EID <> '" + objCurrentEmployee.ID.ToString() + "'");
                OnlyOnePerformer = dr.Length > 0 ? false : true;

                if (IsCurrentPerformer)
                {
                    // Label text is built as "Name(PositionName)" from the employee's primary
                    // position.
                    this.lblPerformers.Text = objCurrentEmployee.Name + "(" + objCurrentEmployee.PrimaryPosition.Name + ")";
                }
                else
                {
                    for (int i = 0; i < dr.Length; i++)
                    {
                        // Each item shows "EName(PName)" and carries the employee ID as its value,
                        // which GetSolution_Person and GetDatasource later parse as a Guid.
                        this.ddlPerformers.Items.Add(new ListItem(dr[i]["EName"].ToString() + "(" + dr[i]["PName"].ToString() + ")", dr[i]["EID"].ToString()));
                    }
                }
                // Returns early so the unit logic below runs only in unit mode.
                return;
            }
            #endregion

            #region 组织
            this.ddlPerformers.Visible = true;
            this.ddlPerformers.Enabled = true;
            this.lblPerformers.Visible = false;
            this.SelectText.Text = HRResource.GetResource("被考核组织：", "009036042741");
            Guid principalId = objCurrentEmployee.ID;
            dtPerformer = Objective.GetUnitPerformer(principalId.ToString());
            // With no unit rows the drop-down gets a single "none" item and every flag is set to
            // false; hdOrgUnitID stays empty, so GetSolution_Unit later returns an empty list.
            OnlyOnePerformer = dtPerformer.Rows.Count > 0 ? false : true;

            if (OnlyOnePerformer)
            {
                IsExistedSelfUnit = false;
                IsExistedSubUnit = false;
                IsCurrentPerformer = false;
                this.ddlPerformers.Items.Clear();
                this.ddlPerformers.Items.Add(HRResource.GetResource("无", "009036042784"));
                return;
            }

            // The rows are split by em_id: rows where the current employee is the responsible
            // person become "self" units, and all other rows become "sub" units.
            DataRow[] drSelfUnit = dtPerformer.Select("em_id = '" + objCurrentEmployee.ID.ToString() + "'");
            IsExistedSelfUnit = drSelfUnit.Length > 0 ? true : false;
            DataRow[] drSubUnit = dtPerformer.Select("em_id <> '" + objCurrentEmployee.ID.ToString() + "'");
            IsExistedSubUnit = drSubUnit.Length > 0 ? true : false;

            //如果是从“组织目标”过来的则直接选择被考核组织。
            if (Request["Performer"] != null && Request["Performer"].Length != 0)
            {
                if (Request["Performer"] == "sub")
                {
                    IsCurrentPerformer = false;
                }
                else
                {
                    IsCurrentPerformer = true;
                }
            }
            else if (IsExistedSelfUnit)
            {
                IsCurrentPerformer = true;
            }
            else
            {
                IsCurrentPerformer = false;
            }
            if (IsCurrentPerformer)
            {
                // If IsCurrentPerformer is true but no self unit exists, nothing is added, and
                // hdOrgUnitID stays empty.
                if (drSelfUnit.Length > 0)
                {
                    for (int i = 0; i < drSelfUnit.Length; i++)
                    {
                        //判断是否已经存在该被考核组织和考核人,如果存在则将该考核人添加到对应被考核组织的后面
                        if (!IsExistsPeroformerItem(drSelfUnit[i]["unitid"].ToString(), drSelfUnit[i]["emname"].ToString()))
                        {
                            //不存在则新添加到下拉框
                            this.ddlPerformers.Items.Add(new ListItem(drSelfUnit[i]["unitname"].ToString() + "(" + drSelfUnit[i]["emname"].ToString() + ")", drSelfUnit[i]["unitid"].ToString()));
                        }
                    }
                    // Called only after at least one item was added, so index 0 exists when
                    // Init_SelectUnit selects it.
                    Init_SelectUnit();
                }
            }
            else if (drSubUnit.Length > 0)
            {
                for (int i = 0; i < drSubUnit.Length; i++)
                {
                    //判断是否已经存在该被考核组织和考核人,如果存在则将该考核人添加到对应被考核组织的后面
                    if (!IsExistsPeroformerItem(drSubUnit[i]["unitid"].ToString(), drSubUnit[i]["emname"].ToString()))
                    {
                        //不存在则新添加到下拉框
                        this.ddlPerformers.Items.Add(new ListItem(drSubUnit[i]["unitname"].ToString() + "(" + drSubUnit[i]["emname"].ToString() + ")", drSubUnit[i]["unitid"].ToString()));
                    }
                }
                // The first sub unit becomes the selection, and its ID is copied to hdOrgUnitID
                // for the period lookup.
                Init_SelectUnit();
            }
            #endregion
        }
        #endregion

        #region 取得考核方案的权限
        /// <summary>
        /// 取得考核方案的权限
        /// </summary>
        /// <returns></returns>
        private string GetRanges()
        {
            string strResult = "";
            Guid permissionItemId = Guid.Empty;
            // Uses the same two permission items as VerifyPermission, chosen by ExamType, so
            // ExamType must be set first.
            if (this.ExamType == ExamTypeEnum.UnitMethod)
            {
                permissionItemId = new Guid("7ddac64b-c671-4d5e-b024-bc438724f305");                
            }
            else
            {          
                permissionItemId = new Guid("CA4E8920-7C72-4219-92E9-AB3FE288B622");                
            }
            //获得所有有“录入目标”权限的考核方案
            strResult = WebUtils.GetPermissionCodeString(permissionItemId);
            return strResult;
        }
        #endregion     

        #region 设置考核类型
        /// <summary>
        /// 设置考核类型
        /// </summary>        
        private void SetExamType()
        {
            if (Request["ExamType"] != null)
            {
                // The query value is converted with DbUtils.GetInt32Value, with 1 as its second
                // argument, and then cast to the enum; without an ExamType parameter the page
                // works in person mode.
                this.ExamType = (ExamTypeEnum)DbUtils.GetInt32Value(Request["ExamType"], 1);
            }
            else
            {
                this.ExamType = ExamTypeEnum.PersonMethod;
            }           
        }
        #endregion

        /// <summary>
        /// 初始化被考核组织的办法：设置被考核组织下拉框的默认值和设置被考核组织hidden变量
        /// </summary>
        private void Init_SelectUnit()
        {
            // Selects the first unit and mirrors its value into hdOrgUnitID, because
            // GetSolution_Unit and GetDatasource read the hidden field, not the drop-down.
            this.ddlPerformers.SelectedIndex = 0;
            this.hdOrgUnitID.Value = ddlPerformers.SelectedValue;
        }

        #region 初始化考核周期下拉框
        /// <summary>
        /// 初始化考核周期下拉框
        /// </summary>
        protected void Init_DDLAppraisalPeriod()
        {
            //初始化考核周期下拉框
            ResetDdlAppraisalPeriod();

            // The list always starts with the "all periods" placeholder at index 0; real periods
            // are appended only when solutions exist, and the grid is rebound either way.
            ArrayList solutions = GetSolution();

            if (solutions.Count > 0)
            {
                BindDdlAppraisalPeriod(solutions);
            }
            //重新绑定数据
            dgItemList.DataBind();
        }
        #endregion

        #region 重置考核周期下拉框
        /// <summary>
        /// 重置考核周期下拉框
        /// </summary>
        private void ResetDdlAppraisalPeriod()
        {
            //初始化考核周期下拉框
            ddlAppraisalPeriod.Items.Clear();
            // Index 0 is this placeholder everywhere in the page: a SelectedIndex of 0 or less
            // means no single period is selected.
            ddlAppraisalPeriod.Items.Add(HRResource.GetResource("所有考核周期", "009036042733"));
        }
        #endregion

        #region 绑定考核周期下拉框
        /// <summary>
        /// 绑定考核周期下拉框
        /// </summary>
        /// <param name="lsSolution">考核方案集合</param>
        private void BindDdlAppraisalPeriod(ArrayList lsSolution)
        {
            bool isExits = false;
            // Adds one item per period of every solution. The text is the solution name followed
            // by the period's start and end dates, and the value is the period ID.
            foreach (Solution s in lsSolution)
            {
                ArrayList lsPeriod = s.Periods;               
                foreach (Period p in lsPeriod)
                {
                    // Finished periods are skipped while IsNotShowCompletedPeriod is true, which
                    // is the default on every request.
                    if (IsNotShowCompletedPeriod && p.Status == PeriodStatus.FINISH)
                    { 
                        continue; 
                    }                   
                    ListItem item = new ListItem(s.Name + " " + HRResource.GetResource("从[", "009036039801") + p.ValidFrom.ToShortDateString() + HRResource.GetResource("]至[", "009036042734") + p.ValidTo.ToShortDateString() + "]", p.Id.ToString());
                    if (!isExits)
                    {
                        if (p.Status == PeriodStatus.SENDDOWN)
                        {
                            isExits = true;
                        }
                    }
                    ddlAppraisalPeriod.Items.Add(item);
                }
            }
            // When at least one period was added, the first real period (index 1) is selected
            // instead of the placeholder.
            if (ddlAppraisalPeriod.Items.Count > 1)
            {
                ddlAppraisalPeriod.SelectedIndex = 1;
            }

        }
        #endregion

        #region 获得该考核人或该组织有录入目标权限的所有考核方案
        /// <summary>
        /// 获得该考核人或该组织有录入目标权限的所有考核方案
        /// </summary>
        /// <returns>考核方案集合</returns>
        private ArrayList GetSolution()
        {
            // Person mode looks up solutions by employee, and unit mode by the unit in
            // hdOrgUnitID.
            if (this.ExamType == ExamTypeEnum.PersonMethod)
            {
                return GetSolution_Person();
            }
            else
            {
                return GetSolution_Unit();
            }
        }
        #endregion

        #region 获得该考核人有录入目标权限的所有考核方案
        /// <summary>
        /// 获得该考核人有录入目标权限的所有考核方案
        /// </summary>
        /// <returns>考核方案集合</returns>
        private ArrayList GetSolution_Person()
        {
            ArrayList lsSolution = new ArrayList();
            // Parses currentEmployeeId, so VerifyPermission must have filled it; an empty value
            // would throw here.
            Guid dogEmpId = new Guid(currentEmployeeId.Value);
            Employee performer;
            // The current performer's own solutions are looked up by ID alone; another performer's
            // solutions are looked up together with the current employee's ID. With an empty
            // drop-down the list stays empty.
            if (IsCurrentPerformer)
            {
                performer = Employee.GetEmployee(dogEmpId);
                lsSolution = Objective.GetSolutionsListAll(performer.ID);
            }
            else if (ddlPerformers.SelectedIndex >= 0)
            {
                performer = Employee.GetEmployee(new Guid(ddlPerformers.SelectedItem.Value));
                lsSolution = Objective.GetSolutionsListAll(performer.ID, dogEmpId);
            }
            return lsSolution;
        }
        #endregion

        #region 获得该组织有维护目标权限的所有考核方案
        /// <summary>
        /// 获得该组织有维护目标权限的所有考核方案
        /// </summary>
        /// <returns>考核方案集合</returns>
        private ArrayList GetSolution_Unit()
        {
            ArrayList lsSolution = new ArrayList();
            // An empty hidden unit ID gives an empty list, which leaves only the placeholder in
            // the period drop-down.
            if (hdOrgUnitID.Value.Length > 0)
            {
                lsSolution = Objective.GetSolutionByUnitID(hdOrgUnitID.Value, WebUtils.CurrentEmployee.ID.ToString());
            }
            return lsSolution;
        }
        #endregion

        /// <summary>
        /// 改变被考核组织
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbChangeUnit_Click(object sender, System.EventArgs e)
        {
            // Rebuilds the period list, and with it the grid, only when a unit ID is present.
            if (hdOrgUnitID.Value.Length > 0)
            {
                Init_DDLAppraisalPeriod();
            }
        }

        #region 初始化列表，主要设置表格里面列
        /// <summary>
        /// 初始化列表，主要设置表格里面列
        /// </summary>
        private void InitGrid()
        {
            //先取得考核方案的考核过程定义的每个列，并根据这些列的可用性来控制显示。
            //如果表格里面有考核过程定义的列，将其移除。
            //再重新加入

            //显示索引
            dgItemList.DisplayIndexColumn = false;

            // Columns 0 to 2 are fixed. Every column from index 3 onward was added by an earlier
            // call, so it is removed here before the configured columns are added again;
            // dgItemList_ItemDataBound relies on these added columns being BoundColumns.
            for (int i = dgItemList.Columns.Count - 1; i >= 3; i--)
            {
                dgItemList.Columns.RemoveAt(i);
            }

            //得到当前语言
            string LanguageId = this.Session["CurrentLanguage"].ToString().ToLower();
            DataTable dtColunm = new DataTable();
            APConfigureItemObjective objItem = new APConfigureItemObjective();
            // Loads the configured display columns for a fixed configuration ID in the current
            // language; each row supplies FRefFieldName, FDefinedName and FElementWidth.
            dtColunm = objItem.GetDisplayItemInfoData(new Guid("{9FE093D6-94A3-493A-8C95-64EFD9ADC607}"), LanguageId);

            Guid periodId;
            bool isNewWeightShowZero = false;

            // With no single period selected, the display mode falls back to 0 in unit mode and 1
            // in person mode; otherwise it comes from the selected period.
            if (ddlAppraisalPeriod.SelectedIndex <= 0)
            {
                if (this.ExamType == ExamTypeEnum.UnitMethod)
                {
                    ObjectiveFormMode = 0;
                }
                else
                {
                    ObjectiveFormMode = 1;
                }
            }
            else
            {
                periodId = new Guid(ddlAppraisalPeriod.SelectedItem.Value);
                Period p = Period.GetPeriod(periodId);
                ObjectiveFormMode = p.ObjectiveFormMode;
            }

            DataRow[] rowsDispaly = dtColunm.Select("FRefFieldName = 'FDecompose'");//解决下面循环添加列的时候，将配置的影响考核过程的列与添加的列对接不上        
            // Column 1 is hidden when the configuration has no FDecompose row; otherwise the
            // FDECOMPOSE case below decides whether it is shown.
            if (rowsDispaly.Length == 0)
            {
                dgItemList.Columns[1].Visible = false;
            }
            // Sorting FRefFieldName in descending order puts ObjectiveWeight before
            // ObjectiveMaxScore, so the combined header reads "weight name/max score name" when no
            // period is selected.
            DataRow[] rowjbsjj = dtColunm.Select("FRefFieldName = 'ObjectiveWeight' OR FRefFieldName = 'ObjectiveMaxScore'", "FRefFieldName DESC");
            string strjbsj = "";
            foreach (DataRow dr in rowjbsjj)
            {
                if (strjbsj != "")
                {
                    strjbsj += "/";
                }
                strjbsj += dr["FDefinedName"].ToString();
            }


            #region 重新定义DataGrid的列数及相关属性

            if (dtColunm.Rows.Count > 0)
            {
                string strItemName = "";
                string strItemHeader = "";
                string strElementWidth = "";
                foreach (DataRow row in dtColunm.Rows)
                {
                    strItemName = row["FRefFieldName"].ToString();
                    #region 目标权重
                    // Weight and max score share one data field. With no period selected, only the
                    // weight row is kept and gets the combined header; with a period selected,
                    // exactly one of the two is kept.
                    if (strItemName.ToUpper() == "OBJECTIVEWEIGHT"
                        || strItemName.ToUpper() == "OBJECTIVEMAXSCORE")
                    {
                        if (ddlAppraisalPeriod.SelectedIndex <= 0)//当不选择考核周期时，不单独显示目标分列
                        {                            
                            if (strItemName.ToUpper() == "OBJECTIVEMAXSCORE")
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Starts by assuming weights; a ByScore setting switches to max score.
                            // Finished periods take the setting from HistoryPeriod, and open
                            // periods from the current solution.
                            isNewWeightShowZero = true;
                            periodId = new Guid(ddlAppraisalPeriod.SelectedItem.Value);
                            Period p = Period.GetPeriod(periodId);

                            if (p.Status == PeriodStatus.FINISH)
                            {
                                HistoryPeriod hp = HistoryPeriod.GetHistoryPeriod(periodId);
                                if (hp.ObjectiveWeightType == ObjectiveWeightEnum.ByScore) //按分值设置
                                {
                                    isNewWeightShowZero = false;
                                }
                            }
                            else
                            {
                                Solution solution = p.Solution;
                                if (solution.ObjectiveWeightType == ObjectiveWeightEnum.ByScore)//按分值设置
                                {
                                    isNewWeightShowZero = false;
                                }
                            }

                            // Since && binds tighter than ||, this skips the weight row when
                            // scoring ByScore and skips the max score row otherwise.
                            if (!isNewWeightShowZero && (strItemName.ToUpper() == "OBJECTIVEWEIGHT")
                                || (isNewWeightShowZero && (strItemName.ToUpper() == "OBJECTIVEMAXSCORE")))
                            {
                                continue; //如果是按权重设置，则不显示目标分；按分值设置，则不显示权重
                            }
                        }
                    }
                    #endregion

                    switch (strItemName.ToUpper())
                    {
                        // FSEQUENCE turns on the grid's index column instead of adding a bound
                        // column.
                        case "FSEQUENCE"://显示索引
                            {
                                this.dgItemList.DisplayIndexColumn = true;
                                continue;
                            }
                        // FDECOMPOSE controls the fixed column 1 instead of adding a column. It is
                        // hidden in unit mode, shown with the configured header when no period is
                        // selected, and otherwise shown only in parent/child display mode
                        // (ObjectiveFormMode 1).
                        case "FDECOMPOSE":
                            {
                                if (this.ExamType == ExamTypeEnum.UnitMethod)
                                {
                                    this.dgItemList.Columns[1].Visible = false;
                                    continue;
                                }
                                if (ddlAppraisalPeriod.SelectedIndex <= 0)
                                {
                                    this.dgItemList.Columns[1].Visible = true;
                                    this.dgItemList.Columns[1].HeaderText = row["FDefinedName"].ToString();
                                    continue;
                                }
                                else
                                {
                                    if (ObjectiveFormMode == 0)
                                    {
                                        this.dgItemList.Columns[1].Visible = false;
                                        continue;
                                    }
                                    else
                                    {
                                        this.dgItemList.Columns[1].Visible = true;
                                        this.dgItemList.Columns[1].HeaderText = row["FDefinedName"].ToString();
                                        continue;
                                    }
                                }
                            }
                        // The essentiality column is added only when a period is selected and that
                        // period's solution has essentiality in use.
                        case "ESSENTIALITYNAME":
                            {
                                if (ddlAppraisalPeriod.SelectedIndex <= 0)
                                {
                                    continue;
                                }

                                Guid solutionId = Period.GetPeriod(new Guid(ddlAppraisalPeriod.SelectedItem.Value)).Solution.Id;
                                bool IsDisplayMustfulItem = Solution.GetIsUseEssentiality(solutionId);
                                if (!IsDisplayMustfulItem)
                                {
                                    continue;
                                }
                            }
                            break;
                    }
                    strItemHeader = row["FDefinedName"].ToString();
                    strElementWidth = row["FElementWidth"].ToString();
                    BoundColumn vColumn = new BoundColumn();
                    if (strItemName.ToUpper() == "OBJECTIVEWEIGHT"
                        || strItemName.ToUpper() == "OBJECTIVEMAXSCORE")
                    {
                        if (ddlAppraisalPeriod.SelectedIndex <= 0)//当不选择考核周期时，显示合并的列标题
                        {
                            vColumn.HeaderText = strjbsj;
                        }
                        else
                        {
                            vColumn.HeaderText = strItemHeader;
                        }
                        // Both weight and max score bind to NewWeightString; only the header
                        // differs.
                        vColumn.DataField = "NewWeightString";    
                    }
                    else
                    {
                        vColumn.HeaderText = strItemHeader;
                        vColumn.DataField = strItemName;
                    }
                    // Content and comment columns get no fixed header width; every other column
                    // takes its configured FElementWidth.
                    if (strItemName.ToUpper() != "CONTENT" && strItemName.ToUpper() != "COMMENT")
                    {
                        vColumn.HeaderStyle.Width = new System.Web.UI.WebControls.Unit(strElementWidth);
                    }
                    dgItemList.Columns.Add(vColumn);
                }
            }
            #endregion
        }
        #endregion

        #region 判断是否已经存在该被考核组织和考核人
        /// <summary>
        /// 判断是否已经存在该被考核组织和考核人
        /// </summary>
        /// <param name="unitid">被考核组织ID</param>
        /// <param name="principalName">考核人姓名</param>
        /// <returns>返回值：true-存在，false-不存在</returns>
        private bool IsExistsPeroformerItem(string unitid, string principalName)
        {
            // Compares unit IDs without regard to case. On a match, the trailing ")" is replaced
            // with ",name)", so "U1(P1)" plus P2 becomes "U1(P1,P2)", and the method returns true
            // so the caller adds no duplicate.
            foreach (ListItem item in ddlPerformers.Items)
            {
                if (item.Value.ToLower() == unitid.ToLower())
                {
                    string strText = item.Text;
                    strText = strText.Remove(strText.Length - 1, 1);
                    item.Text = strText + "," + principalName + ")";
                    return true;
                }
            }
            return false;

        }
        #endregion

        #region 初始化考核状态   
        /// <summary>
        /// 初始化考核状态
        /// </summary>
        protected void Init_DDLObjectiveStatus()
        {
            this.ddlObjectiveStatus.Items.Clear();
            // The values 1 to 5 are the keys that GetDatasource maps back to status filter text;
            // "1" (all) applies no filter.
            this.ddlObjectiveStatus.Items.Add(new ListItem(HRResource.GetResource("全部", "009036042730"), "1"));
            this.ddlObjectiveStatus.Items.Add(new ListItem(HRResource.GetResource("未下达", "009036042700"), "2"));
            this.ddlObjectiveStatus.Items.Add(new ListItem(HRResource.GetResource("已下达", "009036042701"), "3"));
            this.ddlObjectiveStatus.Items.Add(new ListItem(HRResource.GetResource("未考核", "009036042731"), "4"));
            this.ddlObjectiveStatus.Items.Add(new ListItem(HRResource.GetResource("已考核", "009036042732"), "5"));
        }
        #endregion

        #region 取得数据源
        /// <summary>
        /// 取得数据源
        /// </summary>
        /// <returns>数据集合</returns>
        protected ArrayList GetDatasource()
        {
            ArrayList results = new ArrayList();
            string currentID = "";
            // The objective owner is the current employee, the chosen drop-down employee, or the
            // unit in hdOrgUnitID in unit mode. An empty ID leads to an empty result.
            if (this.ExamType == ExamTypeEnum.PersonMethod)
            {
                if (IsCurrentPerformer)
                {
                    currentID = currentEmployeeId.Value;
                }
                else
                {
                    if (ddlPerformers.SelectedIndex < 0) return new ArrayList();
                    currentID = ddlPerformers.SelectedItem.Value;
                }
            }
            else
            {
                currentID = hdOrgUnitID.Value;
            }
            Guid appraisalPeriodID;
            if (ddlAppraisalPeriod.SelectedIndex <= 0)
            {
                appraisalPeriodID = Guid.Empty;
            }
            else
            {
                appraisalPeriodID = new Guid(ddlAppraisalPeriod.SelectedItem.Value);
            }
            string strStatus = string.Empty;
            // The filter is passed on as localized status text, not as a code, so it must match
            // the resource strings that the data layer receives.
            if (ddlObjectiveStatus.SelectedIndex > 0)
            {
                switch (ddlObjectiveStatus.SelectedItem.Value)
                {
                    case "2":
                        {
                            strStatus = HRResource.GetResource("未下达", "009036042700");
                            break;
                        }
                    case "3":
                        {
                            strStatus = HRResource.GetResource("已下达", "009036042701");
                            break;
                        }
                    case "4":
                        {
                            strStatus = HRResource.GetResource("未考核", "009036042731");
                            break;
                        }
                    case "5":
                        {
                            strStatus = HRResource.GetResource("已考核", "009036042732");
                            break;
                        }
                }
            }

            if (!string.IsNullOrEmpty(currentID))
            {
                Guid id = new Guid(currentID);
                if (appraisalPeriodID == Guid.Empty)
                {
                    // With no period selected, all listed periods are queried together. For items
                    // [all, p1, p2] the builder holds ",p1,p2", and ToString(1, Length-1) drops
                    // the leading comma to give "p1,p2". With only the placeholder, the result is
                    // empty.
                    if (ddlAppraisalPeriod.Items.Count < 2)
                    {
                        results = new ArrayList();
                    }
                    else
                    {
                        StringBuilder sbPeriodID = new StringBuilder();
                        int itemsCount = ddlAppraisalPeriod.Items.Count;
                        for (int i = 1; i < itemsCount; i++)
                        {
                            sbPeriodID.AppendFormat(",{0}", ddlAppraisalPeriod.Items[i].Value);
                        }
                        results = Objective.GetEmpObjectiveList(id, strStatus, sbPeriodID.ToString(1, sbPeriodID.Length - 1));
                    }
                }
                else
                {
                    Period p = Period.GetPeriod(appraisalPeriodID);
                    // Finished periods are read through GetEmpObjectiveList, while unsent and
                    // sent-down periods use GetObjectiveList; any other period status gives an
                    // empty list.
                    if (p.Status == PeriodStatus.FINISH)
                    {
                        results = Objective.GetEmpObjectiveList(id, appraisalPeriodID, strStatus);
                    }
                    else if (p.Status == PeriodStatus.UNSENDDOWN || p.Status == PeriodStatus.SENDDOWN)
                    {
                        results = Objective.GetObjectiveList(id, appraisalPeriodID, strStatus);
                    }
                }
            }
            return results;
        }
        #endregion            

        #region 列表取数
        /// <summary>
        /// 列表取数：初始化列、绑定数据源，并检查已下达目标的权重或分值是否足够
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // The columns are rebuilt before binding, so the bound columns match the current
            // period and settings.
            InitGrid();
            ArrayList objectives = GetDatasource();
            dgItemList.DataSource = objectives;
            dgItemList.DataKeyField = "ID";
            if (ddlAppraisalPeriod.SelectedIndex > 0)
            {
                Period period = Period.GetPeriod(new Guid(ddlAppraisalPeriod.SelectedItem.Value));
                WorkflowControlEnum controlType = period.Solution.WorkflowControlType;
                // Workflow is in use only when the solution's workflow control covers objectives
                // (Objective or All) and its send type is anything but NoSendDown.
                if ((controlType == WorkflowControlEnum.Objective || controlType == WorkflowControlEnum.All)
                    && period.Solution.KPICategoryAndSendType != TypeAndSendEnum.NoSendDown)
                {
                    IsUseWorkflow = true;
                }
                else
                {
                    IsUseWorkflow = false;
                }

                //下达中的考核周期且显示全部目标时，检查已下达目标的权重或分值
                if (period.Status == PeriodStatus.SENDDOWN && ddlObjectiveStatus.SelectedIndex == 0)
                {
                    decimal sendDownTotal = 0;
                    foreach (Objective objective in objectives)
                    {
                        // Only sent-down top-level objectives count; child objectives are checked
                        // separately by IsSubObjectCorrect.
                        if (objective.IsSendDown && objective.Level == 1)
                        {
                            sendDownTotal += objective.Weight;
                        }
                    }

                    Solution solution = period.Solution;
                    if (solution.ObjectiveWeightType == ObjectiveWeightEnum.ByWeight)
                    {
                        // For example, sent-down weights 40 and 30 give 70 < 100, so the warning
                        // is shown and the child-objective check is skipped.
                        if (sendDownTotal < 100)
                        {
                            ltNotSendDown.Text = HRResource.GetResource("已下达目标权重<100%", "009036042702");
                            return;
                        }
                    }
                    else
                    {
                        decimal maxScore = solution.MaxScore;
                        if (sendDownTotal < maxScore)
                        {
                            // The max score is appended to the resource text, and the total then
                            // fills {0}. With a total of 85 and a max of 100 this gives
                            // "...85.00<...100.00".
                            string strMessage = HRResource.GetResource("已下达目标分值:{0}<满分", "009036042703") + maxScore.ToString("0.00");
                            strMessage = string.Format(strMessage, sendDownTotal.ToString("0.00"));
                            ltNotSendDown.Text = strMessage;
                            return;
                        }
                    }

                    // The performer is the current employee or, in unit mode, the hidden unit ID;
                    // otherwise it is the drop-down value. It stays empty when none applies, which
                    // skips the check.
                    Guid performerId = Guid.Empty;
                    if (IsCurrentPerformer)
                    {
                        if (this.ExamType == ExamTypeEnum.PersonMethod)
                        {
                            performerId = new Guid(currentEmployeeId.Value);
                        }
                        else
                        {
                            performerId = new Guid(hdOrgUnitID.Value);
                        }
                    }
                    else if (ddlPerformers.SelectedIndex >= 0)
                    {
                        performerId = new Guid(ddlPerformers.SelectedItem.Value);
                    }

                    //父子目标模式下检查子目标
                    if (performerId != Guid.Empty && period.ObjectiveFormMode == 1 && !Objective.IsSubObjectCorrect(period.Id, performerId))
                    {
                        string strSubMessage = "";
                        if (solution.ObjectiveWeightType == ObjectiveWeightEnum.ByWeight)
                        {
                            strSubMessage = HRResource.GetResource("存在已下达子指标权重和<100%", "009036042776");
                        }
                        else
                        {
                            strSubMessage = HRResource.GetResource("存在已下达子指标目标分值和<父指标目标分值", "009036042750");
                        }
                        ltNotSendDown.Text = strSubMessage;
                    }
                }
            }
        }
        #endregion

        #region 行绑定
        /// <summary>
        /// 行绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgItemList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows are left unchanged.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {


                // In parent/child mode, top-level rows (level text "1") get the dot image and a
                // highlight background, and child rows hide the image.
                if (ObjectiveFormMode == 1)
                {
                    System.Web.UI.WebControls.Image img = (System.Web.UI.WebControls.Image)e.Item.FindControl("img");
                    HyperLink level = (HyperLink)e.Item.FindControl("hplLevel");
                    if (img != null && level != null)
                    {
                        if (level.Text == "1")
                        {
                            img.ImageUrl = "../images/dot.gif";
                            img.BackColor = System.Drawing.Color.FromName("#DBFBFF");
                            e.Item.BackColor = System.Drawing.Color.FromName("#DBFBFF");
                        }
                        else
                        {
                            img.Visible = false;
                        }
                    }
                }

                string value = "";

                // Starts at index 3, the first column added by InitGrid, so the cast to
                // BoundColumn matches the columns built there.
                for (int i = 3; i < e.Item.Cells.Count; i++)
                {
                    value = e.Item.Cells[i].Text;                    

                    BoundColumn bncol = (BoundColumn)dgItemList.Columns[i];
                    switch (bncol.DataField.ToUpper())
                    {
                        case "VALIDFROM":
                        case "VALIDTO":
                            // Dates are shown in short date format; the cell text must parse as a
                            // date, or Convert throws.
                            e.Item.Cells[i].Text = Convert.ToDateTime(value).ToShortDateString();
                            break;
                        case "CONTENT":
                        case "COMMENT":
                            // An empty bound cell renders as "&nbsp;" and is kept as it is. Other
                            // text is HTML-encoded first, then newlines become <br>, so the tags
                            // added here are not encoded.
                            e.Item.Cells[i].Text = value == "&nbsp;" ? value : HttpUtility.HtmlEncode(value).Replace("\n", "<br>");
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region 控件事件
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so every handler, including Page_Load,
            // is attached before the page raises its events.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlPerformers.SelectedIndexChanged += new System.EventHandler(this.ddlPerformers_SelectedIndexChanged);
            this.ddlObjectiveStatus.SelectedIndexChanged += new System.EventHandler(this.ddlObjectiveStatus_SelectedIndexChanged);
            this.ddlAppraisalPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlAppraisalPeriod_SelectedIndexChanged);
            this.lbCancel.Click += new System.EventHandler(this.lbCancel_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.dgItemList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgItemList_ItemDataBound);
            this.lbPutIn.Click += new System.EventHandler(this.lbPutIn_Click);
            this.lbnAllPutIn.Click += new System.EventHandler(this.lbnAllPutIn_Click);
            this.lbStart.Click += new System.EventHandler(this.lbStart_Click);
            this.lbFresh.Click += new System.EventHandler(this.lbFresh_Click);
            this.chkNotShowHistory.CheckedChanged += new System.EventHandler(this.chkNotShowHistory_CheckedChanged);
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbChangeUnit.Click += new System.EventHandler(this.lbChangeUnit_Click);
        }


        private void ddlObjectiveStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinding rebuilds columns and data for the new status filter through
            // dgItemList_GetDataSource.
            dgItemList.DataBind();
        }

        private void ddlAppraisalPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
        }

        /// <summary>
        /// 改变考核人，被考核组织
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlPerformers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A new performer always starts with completed periods hidden, and the checkbox is
            // reset to match.
            chkNotShowHistory.Checked = true;
            IsNotShowCompletedPeriod = true;

            if (this.ExamType == ExamTypeEnum.UnitMethod)
            {
                // In unit mode hdOrgUnitID is updated first, because GetSolution_Unit reads it
                // while the period list is rebuilt.
                hdOrgUnitID.Value = ddlPerformers.SelectedValue;
            }
            Init_DDLAppraisalPeriod();
        }

        /// <summary>
        /// 下达
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbPutIn_Click(object sender, System.EventArgs e)
        {
            // Each selected ID is checked on its own, in order: who may send it down, whether its
            // period is in the send-down stage, and, for children, whether the parent is already
            // sent or also selected.
            if ((hdSelectedObjectiveID.Value != null) && hdSelectedObjectiveID.Value != string.Empty)//筛选掉空值
            {
                StringBuilder strMessage = new StringBuilder();
                string strAlert = "";
                //设置每次下达目标的默认属性分别是：下达成功、下达失败的目标条数，防止数据混淆
                Guid currentid = WebUtils.CurrentEmployee.ID;
                int countSucceed = 0;
                int countFailed = 0;
                string selectedIds = hdSelectedObjectiveID.Value;
                string[] strDownIds = selectedIds.Split(new Char[] { ',' });
                foreach (string strDownId in strDownIds)
                {
                    // Splitting a value with a trailing comma yields an empty entry, which is
                    // skipped.
                    if (strDownId.Length == 0)
                    {
                        continue;
                    }

                    Objective objective = Objective.GetObjective(new Guid(strDownId));
                    if (this.ExamType == ExamTypeEnum.PersonMethod)
                    {
                        // In person mode nobody may send down objectives that they perform
                        // themselves.
                        if (objective.Performer.ID == currentid)
                        {
                            strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达不成功，因为本人不可以下达目标，只有直接上级或指定人可以下达！", "009036042755"), objective.Content) + "\n");
                            countFailed++;
                            continue;
                        }
                    }
                    else
                    {
                        Guid principalid = Objective.GetPrincipalId(objective.Id);
                        Period p = Period.GetPeriod(objective.PeriodID);
                        Guid currentEmployeeId = WebUtils.CurrentEmployee.ID;
                        // In unit mode the unit's responsible person may send down only when named
                        // as an assigned sender for that performer and solution.
                        bool isAssignSender = Objective.IsAssignSender(objective.performerID.ToString(), p.Solution.Id.ToString(), currentEmployeeId.ToString());

                        if (principalid == currentEmployeeId && !isAssignSender)
                        {
                            strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达不成功，因为部门负责人不可以下达目标，只有直接上级或指定人可以下达！", "009036042771"), objective.Content) + "\n");
                            countFailed++;
                            continue;
                        }
                    }
                    if (Period.GetPeriod(objective.PeriodID).Status != PeriodStatus.SENDDOWN)
                    {
                        strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达不成功，因为该目标所在考核周期正在考核，或者考核完成，不可以下达该目标！", "009036042772"), objective.Content) + "\n");
                        countFailed++;
                        continue;
                    }
                    // Objectives of level 1 are sent down directly, each followed by an audit
                    // entry; objectives of any level other than 1 or 2 are counted neither as a
                    // success nor as a failure.
                    if (objective.Level == 1)
                    {
                        //考核目标的下达
                        objective.SendDownObjective(WebUtils.CurrentEmployee);
                        //生成目标的下达日志
                        ObjectiveChangeEventAudit.SendDownObjective(objective.Id, WebUtils.CurrentEmployee.ID);
                        strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达成功。", "009036042756"), objective.Content) + "\n");
                        countSucceed++;
                    }
                    else if (objective.Level == 2)
                    {
                        Objective parentObj = Objective.GetObjective(objective.ParentID);
                        if (!parentObj.IsSendDown)
                        {
                            // A child passes when its parent ID appears anywhere in the selection
                            // string. Parent and child chosen together therefore both succeed, in
                            // whatever order they are listed.
                            if (hdSelectedObjectiveID.Value.IndexOf(objective.ParentID.ToString()) == -1)
                            {
                                strMessage.Append(string.Format(HRResource.GetResource("子目标“{0}”的父目标“{1}”还没有下达，请先下达对应的父目标或父子目标同时下达。", "009036042773"), objective.Content, parentObj.Content) + "\n");
                                countFailed++;
                                continue;
                            }
                        }
                        //考核目标的下达
                        objective.SendDownObjective(WebUtils.CurrentEmployee);
                        //生成目标的下达日志
                        ObjectiveChangeEventAudit.SendDownObjective(objective.Id, WebUtils.CurrentEmployee.ID);
                        strMessage.Append(string.Format(HRResource.GetResource("子目标“{0}”下达成功。", "009036042774"), objective.Content) + "\n");
                        countSucceed++;
                    }
                }

                // No success gives the "all failed" alert; all ids succeeding gives "all
                // succeeded"; anything else reports both counts.
                if (countSucceed == 0)
                {
                    strAlert = HRResource.GetResource("您选择的所有目标下达失败！", "009036042757");
                }
                else if (countSucceed == strDownIds.Length)
                {
                    strAlert = HRResource.GetResource("您选择的所有目标下达成功！", "009036042758");
                }
                else
                {
                    strAlert = string.Format(HRResource.GetResource("{0}条目标下达成功，{1}条目标下达失败！", "009036042759"), countSucceed, countFailed);
                }

                //前台列表再绑定一次，即可以刷新列表
                dgItemList.DataBind();
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", HRResource.GetResource("目标下达信息", "009036042760"), strAlert, strMessage.ToString()));
            }
        }

        /// <summary>
        /// 全部下达
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbnAllPutIn_Click(object sender, System.EventArgs e)
        {
            StringBuilder strMessage = new StringBuilder();
            string strAlert = "";
            //设置每次下达目标的默认属性分别是：下达成功、下达失败的目标条数，防止数据混淆
            Guid currentid = WebUtils.CurrentEmployee.ID;
            int countSucceed = 0;
            int countFailed = 0;
            int countAlreadySendDown = 0;
            string selectedIds = hdSelectedObjectiveID.Value;
            // Empty entries are dropped here, so with nothing selected the loop never runs,
            // countSucceed stays 0 and the "all failed" alert appears.
            string[] strDownIds = selectedIds.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string strDownId in strDownIds)
            {
                Objective objective = Objective.GetObjective(new Guid(strDownId));
                // The period check comes first here, before the performer rule, unlike
                // lbPutIn_Click.
                if (Period.GetPeriod(objective.PeriodID).Status != PeriodStatus.SENDDOWN)
                {
                    strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达不成功，因为该目标所在考核周期正在考核，或者考核完成，不可以下达该目标！", "009036042772"), objective.Content) + "\n");
                    countFailed++;
                    continue;
                }

                if (this.ExamType == ExamTypeEnum.PersonMethod)
                {
                    if (objective.Performer.ID == currentid)
                    {
                        strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达不成功，因为本人不可以下达目标，只有直接上级或指定人可以下达！", "009036042755"), objective.Content) + "\n");
                        countFailed++;
                        continue;
                    }

                    if (objective.Level == 1)
                    {
                        // Objectives that are already sent down are counted separately rather than
                        // as failures, so the all-success test below ignores them.
                        if (!objective.IsSendDown)
                        {
                            //考核目标的下达
                            objective.SendDownObjective(WebUtils.CurrentEmployee);
                            //生成目标的下达日志
                            ObjectiveChangeEventAudit.SendDownObjective(objective.Id, WebUtils.CurrentEmployee.ID);
                            strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达成功。", "009036042756"), objective.Content) + "\n");
                            countSucceed++;
                        }
                        else
                        {
                            countAlreadySendDown++;
                        }
                    }
                    else if (objective.Level == 2)
                    {
                        if (!objective.IsSendDown)
                        {
                            Objective parentObj;
                            parentObj = Objective.GetObjective(objective.ParentID);
                            if (!parentObj.IsSendDown)
                            {
                                // As in lbPutIn_Click, a child passes when its parent is already
                                // sent down or its parent ID appears in the selection string.
                                if (hdSelectedObjectiveID.Value.IndexOf(objective.ParentID.ToString()) == -1)
                                {
                                    strMessage.Append(string.Format(HRResource.GetResource("子目标“{0}”的父目标“{1}”还没有下达，请先下达对应的父目标或父子目标同时下达。", "009036042773"), objective.Content, parentObj.Content) + "\n");
                                    countFailed++;
                                    continue;
                                }
                            }
                            //考核目标的下达
                            objective.SendDownObjective(WebUtils.CurrentEmployee);
                            //生成目标的下达日志
                            ObjectiveChangeEventAudit.SendDownObjective(objective.Id, WebUtils.CurrentEmployee.ID);
                            strMessage.Append(string.Format(HRResource.GetResource("子目标“{0}”下达成功。", "009036042774"), objective.Content) + "\n");
                            countSucceed++;
                        }
                        else
                        {
                            countAlreadySendDown++;
                        }
                    }
                }
                else
                {
                    Guid principalid = Objective.GetPrincipalId(objective.Id);
                    Period p = Period.GetPeriod(objective.PeriodID);
                    Guid currentEmployeeId = WebUtils.CurrentEmployee.ID;
                    bool isAssignSender = Objective.IsAssignSender(objective.performerID.ToString(), p.Solution.Id.ToString(), currentEmployeeId.ToString());

                    // Unit mode applies the responsible-person rule, then sends down any objective
                    // not yet sent; it has no parent check for children.
                    if (principalid == currentEmployeeId && !isAssignSender)
                    {
                        strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达不成功，因为部门负责人不可以下达目标，只有直接上级或指定人可以下达！", "009036042771"), objective.Content) + "\n");
                        countFailed++;
                        continue;
                    }
                    else if (!objective.IsSendDown)
                    {
                        //考核目标的下达
                        objective.SendDownObjective(WebUtils.CurrentEmployee);
                        //生成目标的下达日志
                        ObjectiveChangeEventAudit.SendDownObjective(objective.Id, WebUtils.CurrentEmployee.ID);
                        strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”下达成功。", "009036042756"), objective.Content) + "\n");
                        countSucceed++;
                    }
                    else
                    {
                        countAlreadySendDown++;
                    }
                }
            }

            if (countSucceed == 0)
            {
                strAlert = HRResource.GetResource("全部目标下达失败！", "009036042780");
            }
            else if (countSucceed == strDownIds.Length - countAlreadySendDown)
            {
                strAlert = HRResource.GetResource("全部目标下达成功！", "009036042779");
            }
            else
            {
                strAlert = string.Format(HRResource.GetResource("{0}条目标下达成功，{1}条目标下达失败！", "009036042759"), countSucceed, countFailed);
            }

            //前台列表再绑定一次，即可以刷新列表
            dgItemList.DataBind();
            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", HRResource.GetResource("目标下达信息", "009036042760"), strAlert, strMessage.ToString()));
        }

        /// <summary>
        /// 根据目标ID查询所有目标列表
        /// </summary>
        /// <param name="objectiveIds">目标ID数组</param>
        /// <returns>目标列表(ID,Content,IsSendDown,PerformerID,PeriodStatus,OldSenderID)</returns>
        private DataTable GetObjtiveList(string[] objectiveIds)
        {
            #region 获取目标列表语句
            // Only entries that parse as a GUID are added, each rebuilt from the parsed value and
            // quoted, so "a,,b" gives "'a','b'".
            string searchId = "";
            bool isFirst = true;
            for (int i = 0; i < objectiveIds.Length; i++)
            {
                Guid objectiveId;
                if (objectiveIds[i] != "" && Guid.TryParse(objectiveIds[i], out objectiveId))
                {
                    if (isFirst == true)
                    {
                        searchId = "'" + objectiveId.ToString() + "'";
                        isFirst = false;
                    }
                    else
                    {
                        searchId = searchId + ",'" + objectiveId.ToString() + "'";
                    }
                }
            }
            // Joins each objective to its period and solution, and keeps only rows whose solution
            // has Status 1; PeriodStatus and OldSenderID are aliases read by lbCancel_Click.
            string strObjective = @"Select A.ID,A.Content,A.IsSendDown,A.PerformerID,B.Status As PeriodStatus,A.SenderID As OldSenderID,A.FLevel 
								From AP_Objective A
								Inner Join AP_Periods B ON A.PeriodID = B.ID
								Inner Join AP_Solutions C On B.Solution_ID = C.ID						
								Where C.Status = 1				
								And A.ID in (" + searchId + ")";
            #endregion
            return Objective.GetObjectiveDataTable(strObjective);
        }

        /// <summary>
        /// 撤销下达
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbCancel_Click(object sender, System.EventArgs e)
        {
            if ((hdSelectedObjectiveID.Value != null) && hdSelectedObjectiveID.Value != string.Empty)//筛选掉空值
            {
                StringBuilder strMessage = new StringBuilder();
                string strAlert = "";
                //设置每次撤销下达目标的默认属性分别是：撤销下达成功、撤销下达失败的目标条数，防止数据混淆
                Guid currentid = WebUtils.CurrentEmployee.ID;
                int countSucceed = 0;
                int countFailed = 0;
                string selectedIds = hdSelectedObjectiveID.Value;
                // Entries that are empty or unknown drop out in GetObjtiveList, so the loop and
                // the success total count only objectives that were found.
                string[] strCancelIds = selectedIds.Split(new Char[] { ',' });
                //以objectives表为主,根据strCancelIds值判断strCancelIds是否为空，不为空则查询该目标时，objectives值存在
                DataTable objectives = new DataTable();
                objectives = GetObjtiveList(strCancelIds);
                //查询考核人
                DataTable senderDt = Objective.GetSenderDataTable(strCancelIds);
                for (int i = 0; i < objectives.Rows.Count; i++)
                {
                    if (this.ExamType == ExamTypeEnum.PersonMethod)
                    {
                        // In person mode the performer may never cancel their own objective, and
                        // anyone else must pass CheckCanSendDown.
                        if (currentid == new Guid(objectives.Rows[i]["PerformerID"].ToString()))
                        {
                            strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”撤销下达不成功，本人不可以撤销下达目标，只有直接上级或指定人可以撤销下达目标！", "009036042761"), objectives.Rows[i]["Content"].ToString()) + "\n");
                            countFailed++;
                            continue;
                        }
                        else
                        {
                            bool isCanSendDown = CheckCanSendDown(currentid.ToString(), objectives.Rows[i]["ID"].ToString(), objectives.Rows[i]["PerformerID"].ToString(), objectives.Rows[i]["OldSenderID"].ToString(), senderDt);
                            if (!isCanSendDown)
                            {
                                strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”撤销下达不成功，只有直接上级或指定人可以撤销下达目标，撤销失败！", "009036042762"), objectives.Rows[i]["Content"].ToString()) + "\n");
                                countFailed++;
                                continue;
                            }
                        }
                    }
                    else
                    {
                        Guid objId = (Guid)objectives.Rows[i]["ID"];
                        Guid principalid = Objective.GetPrincipalId(objId);
                        Objective objective = Objective.GetObjective(objId);
                        Period period = Period.GetPeriod(objective.PeriodID);
                        bool isAssignSender = Objective.IsAssignSender(objective.performerID.ToString(), period.Solution.Id.ToString(), currentid.ToString());

                        if (principalid == currentid && !isAssignSender)
                        {
                            strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”撤销下达不成功，只有直接上级或指定人可以撤销下达目标，撤销失败！", "009036042762"), objectives.Rows[i]["Content"].ToString()) + "\n");
                            countFailed++;
                            continue;
                        }
                    }
                    //判断该目标所在考核周期状态
                    if (objectives.Rows[i]["PeriodStatus"].ToString() != ((int)PeriodStatus.SENDDOWN).ToString())
                    {
                        strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”撤销下达不成功，该目标所在考核周期正在考核，或者考核完成，不可以撤销该目标！", "009036042763"), objectives.Rows[i]["Content"].ToString()) + "\n");
                        countFailed++;
                        continue;
                    }

                    Guid id = new Guid(objectives.Rows[i]["ID"].ToString());
                    if (objectives.Rows[i]["FLevel"].ToString() == "1")
                    {
                        // Children are read before the parent is cancelled, and then each child is
                        // cancelled and audited too, so cancelling a parent also cancels its whole
                        // subtree.
                        DataTable dtchilds = Objective.GetChildObjectiveList(id);

                        Objective.CancelSendDownObjective(id);
                        //生成目标的撤销下达日志
                        ObjectiveChangeEventAudit.UnSendDownObjective(id, WebUtils.CurrentEmployee.ID);

                        if (dtchilds.Rows.Count > 0)
                        {
                            for (int j = 0; j < dtchilds.Rows.Count; j++)
                            {
                                Objective.CancelSendDownObjective(new Guid(dtchilds.Rows[j]["ID"].ToString()));
                                //生成目标的撤销下达日志
                                ObjectiveChangeEventAudit.UnSendDownObjective(new Guid(dtchilds.Rows[j]["ID"].ToString()), WebUtils.CurrentEmployee.ID);
                            }
                            strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”及其所有子指标撤销下达成功！", "009036042764"), objectives.Rows[i]["Content"].ToString()) + "\n");
                            countSucceed++;
                        }
                        else
                        {
                            strMessage.Append(string.Format(HRResource.GetResource("目标“{0}”撤销下达成功！", "009036042765"), objectives.Rows[i]["Content"].ToString()) + "\n");
                            countSucceed++;
                        }
                    }
                    else if (objectives.Rows[i]["FLevel"].ToString() == "2")
                    {
                        // Cancelling a child leaves its parent as sent down.
                        Objective.CancelSendDownObjective(id);
                        //生成目标的撤销下达日志
                        ObjectiveChangeEventAudit.UnSendDownObjective(id, WebUtils.CurrentEmployee.ID);
                        strMessage.Append(string.Format(HRResource.GetResource("子目标“{0}”撤销下达成功！", "009036042766"), objectives.Rows[i]["Content"].ToString()) + "\n");
                        countSucceed++;
                    }
                }

                if (countSucceed == 0)
                {
                    strAlert = HRResource.GetResource("您选择的所有目标撤销下达失败！", "009036042767");
                }
                else if (countSucceed == objectives.Rows.Count)
                {
                    strAlert = HRResource.GetResource("您选择的所有目标撤销下达成功！", "009036042768");
                }
                else
                {
                    strAlert = string.Format(HRResource.GetResource("{0}条目标撤销下达失败，{1}条目标撤销下达失败！", "009036042769"), countSucceed, countFailed);
                }

                //前台列表再绑定一次，即可以刷新列表
                dgItemList.DataBind();
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(),
                    ShowMessage.ShowMsg("warn", HRResource.GetResource("目标撤销下达信息", "009036042770"), strAlert, strMessage.ToString()));
            }
        }

        /// <summary>
        /// 检查该指标是否可撤销下达，只有直接上级或指定人可以撤销下达该指标，撤销失败返回false
        /// </summary>
        /// <param name="currenctempid">目标当前登录人ID</param>
        /// <param name="objectiveid">目标ID</param>
        /// <param name="performerid">目标所属员工ID</param>
        /// <param name="oldSenderID">目标所属员工在职位"ApprasialManagerID"字段里面存储的上级ID</param>
        /// <param name="senderDt">所有所属员工在职位下达过目标的上级记录</param>
        /// <returns>bool</returns>
        private bool CheckCanSendDown(string currenctempid, string objectiveid, string performerid, string oldSenderID, DataTable senderDt)
        {
            bool isBacked = false;
            #region 判断当前登录人是不是下达该指标的上级(或该指标的直接上级，指定人)
            // When senderDt has rows for this objective, only those recorded senders may cancel.
            // Otherwise the performer's superiors from GetUpEmp may cancel, and if there are none,
            // only the stored OldSenderID may. All ID comparisons ignore case.
            string searchStr = "ObjectiveID='" + objectiveid + "'";
            //是否是有效的延续下达。
            if (senderDt.Select(searchStr).Length < 1)
            {
                //如果当前目标没有指定人下达指标
                DataTable dt = Objective.GetUpEmp(performerid);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        if (currenctempid.ToLower() == row["emid"].ToString().ToLower())
                        {
                            isBacked = true;
                            break;
                        }
                    }
                }
                else
                {
                    //判断是不是下达过该指标的人
                    if (currenctempid.ToLower() == oldSenderID.ToLower())
                    {
                        isBacked = true;
                    }
                }
            }
            else
            {
                foreach (DataRow row in senderDt.Select(searchStr))
                {
                    if (currenctempid.ToLower() == row["Sender_id"].ToString().ToLower())
                    {
                        isBacked = true;
                        break;
                    }
                }
            }
            #endregion
            return isBacked;
        }

        /// <summary>
        /// 启用全部状态为未下达的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbStart_Click(object sender, System.EventArgs e)
        {
            // Calls the shared StartObjective routine with no arguments and does not rebind the
            // grid, so the list shows any change only after the next refresh.
            Kingdee.ERP.HRMS.BusinessFacade.Appraisal.AppraisalReport.StartObjective();
        }

        private void lbFresh_Click(object sender, System.EventArgs e)
        {
            dgItemList.DataBind();
        }

        private void chkNotShowHistory_CheckedChanged(object sender, System.EventArgs e)
        {
            // The checkbox state is copied into the per-request flag just before the period list
            // is rebuilt, since the flag is not kept between requests.
            IsNotShowCompletedPeriod = chkNotShowHistory.Checked ? true : false;
            Init_DDLAppraisalPeriod();
        }

        #endregion

        #region 控件函数
        protected string SubStringSetPoint(string strTitle, int length)
        {
            // Cuts the text to length characters and adds "..." only when it is longer; for
            // example, "ABCDEFG" with 5 gives "ABCDE...". A null title throws.
            int nTitleLength = strTitle.Length;
            if (nTitleLength > length)
            {
                strTitle = strTitle.Substring(0, length) + "...";
            }
            return strTitle;
        }

        #endregion

        protected bool CanSubmit()
        {
            // Submission applies only in person mode, to the current performer, with a single
            // period selected.
            if (this.ExamType != ExamTypeEnum.PersonMethod || !this.IsCurrentPerformer)
            {
                return false;
            }
            if (ddlAppraisalPeriod.SelectedIndex <= 0)
            {
                return false;
            }
            Period period = Period.GetPeriod(new Guid(ddlAppraisalPeriod.SelectedItem.Value));
            Solution solution = period.Solution;
            // The solution must be in use and the period in the send-down stage. Organisation
            // send-down under TwoCategoryTwoWay, the OneCategory type and the MOS create mode all
            // turn submission off.
            if (solution.Status != SolutionStatus.USED || period.Status != PeriodStatus.SENDDOWN
                || (solution.KPICategoryAndSendType == TypeAndSendEnum.TwoCategoryTwoWay && period.SendDownType == PeriodSendDownType.ORG)
                || solution.KPICategoryAndSendType == TypeAndSendEnum.OneCategory 
                || solution.ObjectiveCreateMode == ObjectiveCreateMode.MOS
                ) //是否使用中,是否下达,是否双周期双向,是否单周期,是否是从下而上的
            {
                return false;
            }

            // The current employee must have an objective sender under this solution for their
            // primary position.
            DataTable objectiveSenderDt = Solution.GetObjectiveSenderID(
                WebUtils.CurrentEmployee.ID, solution.Id, WebUtils.CurrentEmployee.PrimaryPosition.ID);
            if (objectiveSenderDt.Rows.Count == 0)
            {
                return false;
            }

            // At least one of the employee's objectives in the period must still be unsent; the
            // filter uses the same localized status text as the status drop-down.
            ArrayList lstObjective = 
                Objective.GetObjectiveList(WebUtils.CurrentEmployee.ID, period.Id, HRResource.GetResource("未下达", "009036042700"));
            if (lstObjective.Count == 0)
            {
                return false;
            }
            return true;
        }

    }
}
