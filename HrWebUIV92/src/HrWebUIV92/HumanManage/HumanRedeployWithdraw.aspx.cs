/*
 * Web page that finds one employee's most recent redeployment record and cancels it, with a typed
 * reason. All lookups go through GetDataSource, which loads the record for the employee ID in the
 * hidden field and empties the table when the record's pre-move organizational unit lies outside
 * the user's permission ranges; those ranges are read on the first load and kept in view state.
 * The select button rebinds the grid only after it finds a record and sees that the employee is in
 * no other workflow. The save button reloads the record, runs CheckWithdraw, and only then saves
 * the cancellation and clears the form. Each failed check registers its own warning script for the
 * client and returns a boolean, so callers stop at the first failing check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.HumanManage
{
	/// <summary>
	/// Page for cancelling a redeployment. The grid, text box, drop-down, hidden field, buttons and
	/// literal below are controls the page binds to, and the private fields carry values between
	/// handlers within a single request.
	/// </summary>
	public class HumanRedeployWithdraw : Kingdee.HR.Base.KDBasePage
	{
        #region 定义公共变量
        protected KDGrid dgItemList;
        protected System.Web.UI.WebControls.TextBox txtReason;
        protected System.Web.UI.WebControls.DropDownList ddlJobLevel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEmpId;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        protected System.Web.UI.WebControls.Literal ltScript;
        //数据源
        protected DataTable dataSource;
        /// <summary>
        /// Comma-separated organizational unit code prefixes the user may act on. It is stored in
        /// ViewState so it survives postbacks after being set once in Page_Load, and it reads as an
        /// empty string when unset.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                    return string.Empty;
                else
                    return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        /// <summary>
        /// These three plain fields are not kept across postbacks, because each request gets a new
        /// page instance. em_id is valid only after GetDataSource has run, and recordId and status
        /// only after lbSave_Click has filled them.
        /// </summary>
        private Guid em_id;
        private int status;
        private Guid recordId;
        #endregion

        #region InitialGrid
        //初始化表头
        private void InitialGrid()
        {
            // Columns 1 to 23 get localized headers; column 0 keeps whatever the markup gives it.
            // These indexes must match the column order in the grid markup.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("状态 ", "009019032222");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职员代码 ", "009019028259");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("异动职员姓名 ", "009019032223");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("异动前组织单元 ", "009019032224");
            this.dgItemList.Columns[5].HeaderText = HRResource.GetResource("异动前职位 ", "009019032225");
            this.dgItemList.Columns[6].HeaderText = HRResource.GetResource("异动前职务 ", "009019032226");
            this.dgItemList.Columns[7].HeaderText = HRResource.GetResource("异动前职级 ", "009019032227");
            this.dgItemList.Columns[8].HeaderText = HRResource.GetResource("异动前职位分类属性 ", "009019032170");
            this.dgItemList.Columns[9].HeaderText = HRResource.GetResource("异动前职称 ", "009019032228");
            this.dgItemList.Columns[10].HeaderText = HRResource.GetResource(" 异动前薪资 ", "009019032236");
            this.dgItemList.Columns[11].HeaderText = HRResource.GetResource("异动类型 ", "009019032229");
            this.dgItemList.Columns[12].HeaderText = HRResource.GetResource("异动后组织单元 ", "009019032230");
            this.dgItemList.Columns[13].HeaderText = HRResource.GetResource("异动后职位 ", "009019032231");
            this.dgItemList.Columns[14].HeaderText = HRResource.GetResource("异动后职务 ", "009019032232");
            this.dgItemList.Columns[15].HeaderText = HRResource.GetResource("异动后职级 ", "009019032233");
            this.dgItemList.Columns[16].HeaderText = HRResource.GetResource("异动后职位分类属性 ", "009019032234");
            this.dgItemList.Columns[17].HeaderText = HRResource.GetResource("异动后职称 ", "009019032235");
            this.dgItemList.Columns[18].HeaderText = HRResource.GetResource("异动后薪资 ", "009019032237");
            this.dgItemList.Columns[19].HeaderText = HRResource.GetResource("申请日期 ", "009019032238");
            this.dgItemList.Columns[20].HeaderText = HRResource.GetResource("生效日期 ", "009019032239");
            this.dgItemList.Columns[21].HeaderText = HRResource.GetResource("加入公司日期 ", "009019032240");
            this.dgItemList.Columns[22].HeaderText = HRResource.GetResource("加入部门日期 ", "009019032241");
            this.dgItemList.Columns[23].HeaderText = HRResource.GetResource("异动具体原因 ", "009019032242");
        }
        #endregion

        #region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
        {
        
            this.PrepareResources(typeof(HumanRedeployWithdraw));
            // The literal is blanked on every request so a script written in one response does not
            // repeat on the next.
            this.ltScript.Text = "";
            if (!IsPostBack)
            {
                //校验数据库连接是否已连接
                if (Session.Contents["ConnectionString"] == null)
                {
                    // With no connection string in the session, the page writes an alert and ends
                    // the response, so nothing below runs for that request.
                    string strScript = "<script>alert('" + HRResource.GetResource("数据库连接已断开,请重新连接!", "009019031928") + "');</script>";
                    Response.Write(strScript);
                    Response.End();

                }
                else
                {
                    try
                    {
                        // If this call throws, the user is sent to the error page and the rest of
                        // the first-load setup is skipped.
                        SystemManager.LoginLib.CheckDog("rs");
                    }
                    catch (Exception err)
                    {
                        RedirectErrorPage(this, err);
                        return;
                    }
                }
                InitialGrid();

                #region 获得权限范围
                //获得权限范围
                string strAdminPermissionCode = "51DBF248-9845-4176-B3DE-B3E276AC0DE0";
                // The GUID is passed as the permission to resolve; the returned string becomes
                // RangesCode, which GetDataSource uses for prefix matching.
                this.RangesCode = WebUtils.GetPermissionCodeString(new Guid(strAdminPermissionCode));
                #endregion
                // A page size and return limit of 1000 effectively turn paging off for a table
                // that holds at most one record.
                dgItemList.ShowKDGridFooter = false;
                dgItemList.MaxReturn = 1000;
                dgItemList.PageSize = 1000;
                // On first load this raises GetDataSource. Unless the hidden field already holds a
                // value, the grid binds to an empty table.
                dgItemList.DataBind();
            }
        }
        #endregion
       
        #region KDGrid Event
        /// <summary>
        /// Handler wired to the grid's GetDataSource event in InitializeComponent, so every
        /// DataBind call reloads through GetDataSource. ID is the key column that GetDataSource's
        /// table is expected to carry.
        /// </summary>
        private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = this.GetDataSource();
            grid.DataKeyField = "ID";
        }
        #endregion

        #region 根据查询条件过滤数据源
        /// <summary>
        /// 获取所选职员最新一条异动记录作为数据源
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataSource()
        {
            // With no employee selected, an empty DataTable with no columns is returned. Callers
            // only check its row count.
            DataTable dt = new DataTable();
            if (hdEmpId.Value != string.Empty)
            {
                // Also stores the ID in em_id, which lbSelect_Click reads after this call. A
                // hidden value that is not a GUID makes the Guid constructor throw.
                em_id = new Guid(hdEmpId.Value);
                Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw obj = new Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw();
                dt = obj.GetEmpLastRecord(em_id);
                //异动前组织单元不在权限范围内的职员，不予列出和撤消
                if (dt.Rows.Count > 0)
                {
                    // The unit code is found by loading the full Redeploy object from the first
                    // row's ID and reading its pre-move unit, not from a column of the returned
                    // table.
                    string sUnitCode = OrganizationalUnit.GetCode(new Redeploy(new Guid(dt.Rows[0]["ID"].ToString())).B_OrgUnitID);
                    bool isInRange = false;
                    // Prefix match. With RangesCode "01,0203", a unit code "0203005" matches
                    // "0203" and is kept. Empty entries, such as one after a trailing comma, are
                    // skipped. If RangesCode is empty, Split yields a single empty entry, nothing
                    // matches, and the row is removed.
                    foreach (string sCode in this.RangesCode.Split(','))
                    {
                        if (sCode != string.Empty && sUnitCode.StartsWith(sCode))
                        {
                            isInRange = true;
                        }
                    }
                    // Clearing the rows rather than returning null lets every caller treat an
                    // out-of-range record the same way as a missing one.
                    if (!isInRange)
                    {
                        dt.Rows.Clear();
                    }
                }
            }
            // The table is kept in the dataSource field as well as returned, so click handlers can
            // read the row that was just fetched.
            dataSource = dt;
            return dt;
        }
        #endregion

        #region lbSelect_Click
        /// <summary>
        /// 查询时加载职员的最新一条的异动记录，显示到界面上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbSelect_Click(object sender, System.EventArgs e)
        {
            // The record is reloaded here and loaded again when DataBind raises GetDataSource.
            // This first load decides whether binding happens at all.
            dataSource = this.GetDataSource();
            // An empty result covers three cases: no employee selected, no record found, or a
            // record outside the permission ranges. All three show the same warning.
            if (dataSource.Rows.Count == 0)
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", HRResource.GetResource("该职员不存在异动记录！", "009019032255"), HRResource.GetResource("该职员不存在异动记录！", "009019032255")));
                return;
            }
            // em_id was set by the GetDataSource call above. When it returns true,
            // IsEmpInOtherProcess has already registered the warning, so the grid is left unbound.
            if (IsEmpInOtherProcess(em_id) == true)
            {
                return;
            }
            dgItemList.DataBind();
        }
        #endregion

        #region lbSave_Click
        /// <summary>
        /// 保存撤消数据
        /// </summary>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            // The record is reloaded from the hidden field rather than taken from the grid, so
            // what is saved is whatever GetDataSource returns now.
            dataSource = this.GetDataSource();
            if (dataSource.Rows.Count > 0)
            {
                // recordId must be set before CheckWithdraw runs, because CheckWithdraw loads the
                // Redeploy from this field.
                recordId = new Guid(dataSource.Rows[0]["ID"].ToString());
                status = int.Parse(dataSource.Rows[0]["IsValidStatus"].ToString());
                string empName = dataSource.Rows[0]["EmployeeName"].ToString();
                string oldOrgUnitName = dataSource.Rows[0]["B_OrgUnitName"].ToString();
                string oldPosName = dataSource.Rows[0]["B_PositionName"].ToString();
                string imformationmessage = "";
                //需要校验异动是否能撤销
                if (CheckWithdraw())
                {
                    try
                    {
                        // The cancellation is built from the record ID, its validity status and
                        // the user's reason, then saved through SaveWithTrans.
                        Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw redeployWthdraw = new Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw(recordId, status, txtReason.Text);
                        redeployWthdraw.SaveWithTrans();
                        // The hidden field is cleared before DataBind, so the rebind goes through
                        // GetDataSource with no employee and leaves the grid empty.
                        hdEmpId.Value = "";
                        txtReason.Text = "";
                        dgItemList.DataBind();
                        imformationmessage = string.Format(HRResource.GetResource("职员[{0}](组织单元[{1}]， 职位[{2}])，异动撤消成功！", "009019032268"), empName, oldOrgUnitName, oldPosName);
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消成功！", "009019032260"), imformationmessage));
                    }
                    catch (Exception err)
                    {
                        // Any exception from building or saving the cancellation is shown to the
                        // user as a failure with its message instead of being rethrown.
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败！", "009019032245"), err.Message));
                    }
                }
            }
        }
        #endregion

        #region CheckWithdraw
        /// <summary>
        /// 撤消异动的时候，检查异动是否能撤消
        /// </summary>
        /// <returns></returns>
        private bool CheckWithdraw()
        {
            // The checks depend on IsValidStatus. For 1 (already effective), the employee must be
            // in no other workflow, have no later operations, and the old position and unit must
            // still accept them. For 0 (pending), the first two checks apply, plus a date rule.
            // Any other status passes with no checks. The order matters only for which warning is
            // shown first, since each check returns at its first failure.
            Kingdee.ERP.HRMS.Base.Workflow.Redeploy redeploy = new Redeploy(recordId);
            string messageString = "";

            //是生效流程的时候
            if (redeploy.IsValidStatus == 1)
            {
                //员工处于异动以外的业务流程中
                if (IsEmpInOtherProcess(redeploy.EM_ID) == true)
                {
                    return(false);
                }
                //异动后员工发生了其他业务流程(如离职流程，生效时间在异动之后)
                if (IsEmpHappenedOtherProcAfterDate(redeploy.EM_ID, redeploy.RedeployDate) == true)
                {
                    return (false);
                }
                if (IsPositionUnitValid(redeploy.B_PositionID, redeploy.B_OrgUnitID, redeploy.EM_ID,redeploy.RedeployDate,redeploy.B_PositionName,redeploy.B_OrgUnitName)==false)
                {
                    return (false);
                }
            }
            //待生效的
            if (redeploy.IsValidStatus == 0)
            {
                // Pending records skip the position and unit validation that effective ones go
                // through.
                if (IsEmpInOtherProcess(redeploy.EM_ID) == true)
                {
                    return(false);
                }

                //异动后员工发生了其他业务流程(如离职流程，生效时间在异动之后)
                if (IsEmpHappenedOtherProcAfterDate(redeploy.EM_ID, redeploy.RedeployDate) == true)
                {
                    return (false);
                }

                //待生效的异动日期须为当天之后

                if (!Kingdee.ERP.HRMS.Base.Workflow.Redeploy.IsLost(redeploy.EM_ID, redeploy.B_PositionID, redeploy.RedeployDate))
                {
                    // This rule applies only when IsLost returns false for the employee, the
                    // pre-move position and the move date. A pending move dated today or earlier
                    // is refused. For example, a move dated tomorrow passes, while one dated today
                    // fails because the Date comparison returns 0.
                    System.DateTime redeployTime = redeploy.RedeployDate;
                    if (DateTime.Compare(redeployTime.Date, DateTime.Now.Date) <= 0)
                    {
                        messageString = string.Format(HRResource.GetResource("职员异动记录的生效日期[{0}]为当天或以前某时间，且处于生效流程中，不允许撤消！", "009019032256"), redeploy.RedeployDate.ToLongDateString());
                         
                        Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败！", "009019032245"), messageString));
                        return (false);
                    }
                }

            }
            // Reached when every check for the record's status has passed, or when the status is
            // neither 0 nor 1.
            return (true);
        }
        #endregion

        #region 检查该人员是否处于其他业务流程中
        /// <summary>
        /// 检查该人员是否处于其他业务流程中
        /// </summary>
        /// <param name="empid">人员ID</param>
        /// <returns></returns>
        private bool IsEmpInOtherProcess(Guid empid)
        {
            string message = "";
            string empName = "";
            string type = "";
            string otherStatus = "";
            System.Data.DataTable dt = new System.Data.DataTable();
            // An empty GUID is treated as "not in another process" without querying.
            if (empid != Guid.Empty)
            {
                //调用BusinessFacade获取该人员其他流程状态
                try
                {
                    Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw redeployWithdraw = new Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw();
                    // A failed query shows its error message to the user and leaves dt as the new
                    // empty table created above.
                    dt = redeployWithdraw.GetOtherStatusOfWorkflowByEmpId(empid);
                }
                catch(Exception err)
                {                    
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败！", "009019032245"), err.Message));                    
                }
                              

                // The employee name is taken from the first row. Each row adds one process name
                // followed by a space, so two rows of types "1" and "5" produce the resignation
                // and retirement names joined by spaces.
                if (dt.Rows.Count > 0)
                {
                    empName = dt.Rows[0]["EmployeeName"].ToString();
                    
                    for (int n = 0; n < dt.Rows.Count; n++)
                    {
                        type = dt.Rows[n]["Type"].ToString();

                        // Unknown type codes map to an empty name, which adds only a space to the
                        // list.
                        otherStatus += getProcessName(type)+" ";
                    }

                    message = string.Format(HRResource.GetResource("职员[{0}]处在异动以外的业务流程[{1}]中！", "009019032244"), empName, otherStatus);
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败，该职员处在其它业务流程中！", "009019032243"), message));
                    // Returning true means the warning has already been registered, so callers
                    // only need to stop.
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }
        }
        #endregion

        #region 检查异动后该人员是否发生了其它业务流程
        /// <summary>
        /// 检查异动后该人员是否发生了其它业务流程
        /// </summary>
        /// <param name="empid"></param>
        /// <param name="datetime"></param>
        /// <returns></returns>
        private bool IsEmpHappenedOtherProcAfterDate(Guid empid, DateTime datetime)
        {
            string message = "";
            string empName = "";
            string type = "";
            string operationDate = "";
            DataTable dt = new DataTable();
            // An empty GUID skips the query and reports no later operations.
            if (empid != Guid.Empty)
            {
                try
                {
                    Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw redeployWithdraw = new Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw();
                    // The query returns the operations for this employee after the given time,
                    // which is the redeployment date passed in by CheckWithdraw.
                    dt = redeployWithdraw.GetEmpOperationAfterTime(empid, datetime);
                }
                catch(Exception err)
                {                    
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败！", "009019032245"), err.Message));                    
                }

               
                if (dt.Rows.Count > 0)
                {
                    empName = dt.Rows[0]["EmployeeName"].ToString();
                    // The message is a header line, then one line per operation in the form
                    // "[name],effective date: value", and a closing line asking the user to cancel
                    // again afterwards. The newline characters separate these lines in the
                    // warning.
                    message = string.Format(HRResource.GetResource("该异动后职员[{0}]发生了以下其他业务，须依次撤消：", "009019032247"), empName)+"\n";
                    for (int n = 0; n < dt.Rows.Count; n++)
                    {

                        type = dt.Rows[n]["Type"].ToString();
                        operationDate = dt.Rows[n]["ApproveDate"].ToString();                        
                        message += "["+getProcessName(type)+"],"+HRResource.GetResource("生效日期 ", "009019032239")+"：" + operationDate + "\n";
                        type = "";
                        operationDate = "";
                    }
                    message = message + HRResource.GetResource("再次撤消该业务！", "009019031924")+"\n";
                    // True tells CheckWithdraw to refuse. The warning lists every later operation
                    // in the order the query returned them.
                    Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败，异动后该职员发生了其他业务！", "009019032246"), message));
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                return (false);
            }
        }
        #endregion

        #region 检查原职位、原组织单元是否有效
        /// <summary>
        /// 检查原职位、原组织单元是否有效
        /// </summary>
        /// <param name="positionId"></param>
        /// <param name="unitId"></param>
        /// <returns></returns>
        private bool IsPositionUnitValid(System.Guid positionId,System.Guid unitId,System.Guid emId, System.DateTime dimissionDate, string posName,string unitName)
        {
            // The checks run in this order: the position belongs to the unit, the position is not
            // deleted, the unit is not in status "2", the position has room, and the employee is
            // not already on it. The method stops at the first one that fails. dimissionDate
            // receives the redeployment date from CheckWithdraw.
            string message = "";
            string flage = "";
            DataTable dt = new DataTable();
            try
            {
                Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw redeployWithdraw = new Kingdee.ERP.HRMS.Base.Workflow.RedeployWithdraw();
                // A failed query shows its error and leaves dt empty. The next check then reports
                // the position as not belonging to the unit.
                dt = redeployWithdraw.getPositionInUnitInfo(positionId, unitId);
            }
            catch (Exception err)
            {             
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败！", "009019032245"), err.Message));             
            }
            if (dt.Rows.Count == 0)
            {
                message = string.Format(HRResource.GetResource("异动前职位[{0}]不属于异动前组织单元[{1}]，不允许撤消！","009019032249"),posName,unitName);
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败，异动前职位不属于异动前组织单元！", "009019032248"), message));
                return (false);
            }
            // The flag is compared as lower-case text, so "True" and "true" both count as deleted.
            if (dt.Rows[0]["IsDelete"].ToString().ToLower() == "true")
            {
                message = string.Format(HRResource.GetResource("撤消失败，异动前职位[{0}]不存在，不允许撤消！","009019032251"), posName);
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败，异动前职位不存在！", "009019032250"), message));
                return (false);
            }
            // Status "2" is the value this code treats as a unit that no longer exists.
            if (dt.Rows[0]["StatusID"].ToString() == "2")
            {
                message = string.Format(HRResource.GetResource("撤消失败，异动前组织单元[{0}]不存在，不允许撤消！","009019032253"), unitName);
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败，异动前组织单元不存在！", "009019032252"), message));
                return (false);
            }
            
            // The setting flag defaults to an empty string when the employee has no setting row.
            // IsEnableToAddEmp then receives that empty flag.
            DataTable dt_Setting = Position.getPosUnitSettingByempId(positionId,emId,dimissionDate);
            if (dt_Setting.Rows.Count > 0)
            {
                flage = dt_Setting.Rows[0]["IsInludedInPositionSetting"].ToString();
            }
            // A non-empty string from IsEnableToAddEmp means the position cannot take the
            // employee. That string itself is shown as the warning text.
            message = Position.IsEnableToAddEmp(positionId, "", "", flage);
            if(message != string.Empty && message !="")
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败，异动前职位超编！", "009019032254"), message));
                return(false);
            }

            //检查此人是否已经在原职位上
            System.Data.DataTable confirmPosEmp = new System.Data.DataTable();
            // message is empty at this point, because a non-empty result above has already
            // returned. It is only filled again if the employee is found on the position.
            confirmPosEmp = Position.GetEmpByPositionId(positionId);
            if (confirmPosEmp != null)
            {
                if (confirmPosEmp.Rows.Count > 0)
                {
                    System.Data.DataRow[] rows;
                    // The row filter is built as a string from the GUID text. Only the first
                    // matching row's Name is added to the message.
                    rows = confirmPosEmp.Select("EMID='" + emId.ToString() + "'"); 
                    if (rows != null)
                    {
                        if (rows.Length > 0)
                        {
                            message = HRResource.GetResource("此人已经在异动前的职位上了，不可以撤消！情况如下：","009019032269") + "\n";
                            message = message + rows[0]["Name"].ToString() + "\n";
                        }
                    }
                }
            }
            // A non-empty message here can come only from the position-membership check just
            // above.
            if (message != string.Empty && message != "")
            {
                Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", HRResource.GetResource("撤消失败！", "009019032245"), message));
                return (false);
            }
            return (true);
        }
        #endregion

        #region 获取业务名称
        /// <summary>
        /// Maps the workflow type codes "1" to "10" to localized process names. Any other code,
        /// including an empty one, gives an empty string.
        /// </summary>
        private string getProcessName(string type)
        {
            string processName = "";
            switch (type)
            {
                case "1":
                    processName = HRResource.GetResource("辞职", "009019029316");
                    break;
                case "2":
                    processName = HRResource.GetResource("辞退", "009019029317");
                    break;
                case "3":
                    processName = HRResource.GetResource("在职转不在职", "009019032261");
                    break;
                case "4":
                    processName = HRResource.GetResource("异动", "009019032262");
                    break;
                case "5":
                    processName = HRResource.GetResource("离退休", "009019029318");
                    break;
                case "6":
                    processName = HRResource.GetResource("借调调回", "009019032263");
                    break;
                case "7":
                    processName = HRResource.GetResource("借调调出", "009019032264");
                    break;
                case "8":
                    processName = HRResource.GetResource("职级变动", "009019032265");
                    break;
                case "9":
                    processName = HRResource.GetResource("不在职转在职", "009019031926");
                    break;
                case "10":
                    processName = HRResource.GetResource("返聘", "009019031927");
                    break;
                default:
                    processName = "";
                    break;
            }
            return processName;
        }
        #endregion
        
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load, Click and grid data handlers
		/// are attached before any of those events fire.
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
			this.lbSelect.Click += new System.EventHandler(this.lbSelect_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
        #endregion
    }
}
