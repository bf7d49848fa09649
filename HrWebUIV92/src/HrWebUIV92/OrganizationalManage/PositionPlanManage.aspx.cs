/*
 * Serves the yearly position-plan grid for one organisational unit and drives its approval
 * workflow. On a first load, Page_Load checks the user's permission ranges for a fixed menu id and
 * picks a unit, either the first range or the UnitCode in a workflow link. It loads the unit's
 * plan rows into _dataSource, and InitCommonData with GetJavascriptStringForDept turns them into
 * client script rows plus a subtotal row. Range strings, the assignment id and the workflow object
 * name live in ViewState so they survive postbacks. _year, _ranges and _dataSource are plain
 * fields and are set again on each request. Submitting starts a workflow and sets every position's
 * check status to 1; later agree or reject clicks set it to 2 or 3 and message the initiator.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Text;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.Erp.Base.Workflow;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Model;
using ProcessInstance = Kingdee.ERP.HRMS.Base.Workflow.ProcessInstance;
using ActivityInstance = Kingdee.ERP.HRMS.Base.Workflow.ActivityInstance;
using WorkItem = Kingdee.ERP.HRMS.Base.Workflow.WorkItem;
using Activity = Kingdee.Erp.Base.Workflow.Model.Activity;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// page PositionPlanManage 职务变动信息
    /// </summary>
	public partial class PositionPlanManage : KDBasePage
	{
        /// <summary>
        /// 进入之前基本情况
        /// </summary>
        private DataTable _dtEnterInfoBefore;

        /// <summary>
        /// 离职信息数据
        /// </summary>
        private DataTable _dtDimissionInfo;

        /// <summary>
        /// 调动信息数据
        /// </summary>
        private DataTable _dtRedployInfo;

        /// <summary>
        /// 职位规划信息
        /// </summary>
        private DataTable _dataSource;

        /// <summary>
        /// If the current group is project director group 是否项目经理组
        /// </summary>
        protected string isUnitPricinpal
        {
            // Backed by ViewState, so a value set on the first load is still there on postbacks;
            // it reads as an empty string until something sets it.
            get
            {
                if (this.ViewState["isUnitPricinpal"] != null)
                {
                    return (string)this.ViewState["isUnitPricinpal"];
                }
                return "";
            }
            set
            {
                this.ViewState["isUnitPricinpal"] = value;
            }
        }

        /// <summary>
        /// The unit code session 公司ID
        /// </summary>
        protected HtmlInputHidden unitCode;

        /// <summary>
        /// The unit ID 
        /// </summary>
        protected HtmlInputHidden unitId;

        /// <summary>
        /// The principal ID 
        /// </summary>
        protected HtmlInputHidden principalId;

        /// <summary>
        /// The check status 检查状态
        /// </summary>
        protected HtmlInputHidden checkStatus;

        /// <summary>
        /// The manage model session 管理模式
        /// </summary>
        protected HtmlInputHidden manageModel;

        /// <summary>
        /// The can submit 是否允许提交
        /// </summary>
        protected HtmlInputHidden canSubmit;

        /// <summary>
        /// The is in workflow 是否为审批模式
        /// </summary>
        protected HtmlInputHidden isInWorkflow;

        /// <summary>
        /// The feedback 审批意见
        /// </summary>
        protected HtmlInputHidden feedback;

        /// <summary>
        /// The save style 保存类型
        /// </summary>
        protected HtmlInputHidden msgDealStatus;

        /// <summary>
        /// The path info 区域代码
        /// </summary>
        protected HtmlInputHidden path;

        /// <summary>
        /// The lb unit 企业
        /// </summary>
        protected Label lbUnit;

        /// <summary>
        /// The lb check status 审批状态
        /// </summary>
        protected Label lbCheckStatus;

        /// <summary>
        /// The lbn change unit 更换单位
        /// </summary>
        protected LinkButton lbnChangeUnit;

        /// <summary>
        /// The lbn confirm 提交审批
        /// </summary>
        protected LinkButton lbnConfirm;

        /// <summary>
        /// The lbn agree 同意 
        /// </summary>
        protected LinkButton lbnAgree;

        /// <summary>
        /// The lbn no agree 不同意
        /// </summary>
        protected LinkButton lbnNoAgree;

        /// <summary>
        /// The ltscript 脚本
        /// </summary>
        protected Literal ltscript;

        /// <summary>
        /// The _javascript 脚本
        /// </summary>
        protected string _javascript;

        /// <summary>
        /// The _vb script vb脚本
        /// </summary>
        protected string _vbscript;

        /// <summary>
        /// the ranges of login user 登录用户管理的组织单元范围
        /// </summary>
        private string _ranges;

        /// <summary>
        /// 记录数
        /// </summary>
        protected int _rows;

        /// <summary>
        /// 年份
        /// </summary>
        protected int _year;

        /// <summary>
        /// The _unit full name 单位全名
        /// </summary>
        protected string _unitFullName;

        /// <summary>
        /// The message object name 
        /// </summary>
        private string ObjectName
        {
            // Holds the workflow object name from StartProcessByChooseActivity or
            // StartProcessByChooseParticipant. The later startprocesscommit postback passes it to
            // AssignmentManager.CompleteAssignment. It reads as an empty string until set.
            get
            {
                if (this.ViewState["ObjectName"] != null)
                {
                    return this.ViewState["ObjectName"].ToString();
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["ObjectName"] = value;
            }
        }

        /// <summary>
        /// The assignment id 
        /// </summary>
        private string AssignmentId
        {
            // Holds the assignment id returned when a choose-activity or choose-participant
            // process starts. It is kept in ViewState until the startprocesscommit postback
            // completes that assignment.
            get
            {
                if (this.ViewState["AssignmentId"] != null)
                {
                    return this.ViewState["AssignmentId"].ToString();
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["AssignmentId"] = value;
            }
        }
        #region Page_Load
        /// <summary>
        /// Handles the Load event of the Page control 页面加载时触发
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources are prepared before anything else so that every HRResource lookup below is
            // available on both first loads and postbacks.
            this.PrepareResources(typeof(PositionPlanManage));

            ltscript.Text = "";
            // When the page is opened from a workflow link (UnitCode present), msgDealStatus
            // records whether the linked message is already handled: "1" for handled or no message
            // id, "0" for an open message. A msgid value that is not a valid Guid makes the Guid
            // constructor throw here. Whenever msgid is present, the HRPlanViewInWf session entry
            // is also set to true.
            if (Request.QueryString["UnitCode"] != null)
            {
                if (Request.QueryString["msgid"] != null)
                {
                    Guid messageId = new Guid(Request.QueryString["msgid"]);
                    Message msg = new Message(messageId);
                    //解决BUG312680
                    Session["HRPlanViewInWf"] = true;
                    //解决BUG312680
                    if (msg.IsDeal)
                    {
                        msgDealStatus.Value = "1";
                    }
                    else
                    {
                        msgDealStatus.Value = "0";
                    }
                }
                else
                {
                    msgDealStatus.Value = "1";
                }
            }

            if (!Page.IsPostBack)
            {   
                // Runs on every first, non-postback load, before the licence and permission checks
                // below.
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan.AddNewPositionToHRPlan();
                // Falls back to the group type "jlr" when the session has no UserGroupType.
                string groupType = "jlr";
                if (Session["UserGroupType"] != null)
                {
                    groupType = Session["UserGroupType"].ToString();
                }
                try
                {
                    // If LoginLib.CheckDog throws, the user is sent to the error page and the load
                    // stops, so no plan data is read.
                    LoginLib.CheckDog(groupType);
                }
                catch (Exception ex)
                {
                    RedirectErrorPage(this, ex);
                    return;
                }
                // The same menu id appears in IsInRanges, lbnChangeUnit_Click and
                // lbnConfirm_Click; all four must match or permission ranges will disagree between
                // first load and postbacks.
                Guid menuId = new Guid("1037690e-e424-4017-8d19-b86876b31161");
                string[] ranges = WebUtils.GetUserPermissionRanges(menuId);
                // A user with no range for this menu gets an alert, is sent back, and Response.End
                // stops the rest of the page.
                if (ranges.Length == 0)
                {
                    string msg = "<script>alert('" + HRResource.GetResource("您的权限不够，请与管理员联系！", "009019029300") + "');window.history.back();</script>";
                    Response.Write(msg);
                    Response.End();
                    return;
                }
                // With no UnitCode, the page is in plain edit mode and shows the first permitted
                // range (GetUnitCode). A UnitCode in the query string switches to workflow mode
                // and shows that unit instead.
                if (Request.QueryString["UnitCode"] == null || Request.QueryString["UnitCode"] == "") 
                {
                    isInWorkflow.Value = "False";
                    unitCode.Value = this.GetUnitCode(ranges);
                }
                else
                {
                    isInWorkflow.Value = "True";
                    unitCode.Value = Request.QueryString["UnitCode"];
                }
                //所给单位须在用户管理的组织单元范围内
                if (!this.IsInRanges(unitCode.Value))
                {
                    string msg = "<script>alert('" + HRResource.GetResource("您的权限不够，请与管理员联系！", "009019029300") + "');window.history.back();</script>";
                    Response.Write(msg);
                    Response.End();
                    return;
                }

                // InitData stores the comma-joined range codes in ViewState, where they stay for
                // later postbacks.
                this.InitData(ranges);
                
                // _year and _ranges are plain fields, not ViewState, so they must be set here
                // before InitCommonData, which uses _year in its report queries and month checks.
                _year = BaseInfo.GetCurrentYear();
                _ranges = unitCode.Value;
                _dataSource = Position.GetPositionPlanInfo(_ranges);

                Framework frame = Framework.BaseFramework;
                // Resolves the unit code in the base framework so its id can go into the unitId
                // hidden field and its full name into _unitFullName.
                OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(frame.ID, unitCode.Value);
                unitId.Value = unit.ID.ToString();
                _unitFullName = unit.FullName;

                string manageMode = BaseInfo.GetPlanManageModel();
                // Only in plan manage model "1" is isUnitPricinpal touched. It becomes "Yes" when
                // PrincipalPosition.IsPrincipal returns false for the current user's employee and
                // this unit. Otherwise it keeps its previous value, empty on a first load.
                if (manageMode == "1")
                {
                    User currentUser = WebUtils.CurrentUser;
                    if (!PrincipalPosition.IsPrincipal(currentUser.Owner.ID, unit.ID))
                    {
                        isUnitPricinpal = "Yes";
                    }
                }
                // HrPlanEnableStatus "1" means the yearly plan is open and the grid is built. "0"
                // means it has not been started. Any other value means it is closed. The last two
                // cases only show an alert and end the response, so the grid script stays empty.
                string enableStatus = BaseInfo.HrPlanEnableStatus;
                if (enableStatus == "1")
                {
                    InitCommonData(_ranges);
                }
                else if (enableStatus == "0")
                {
                    string msg = "<script>alert('" + HRResource.GetResource("只有在HR启动年度人力规划后才能进行此操作！", "009019030738") + "');</script>";
                    Response.Write(msg);
                    Response.End();
                }
                else
                {
                    string msg = "<script>alert('" + HRResource.GetResource("年度人力规划已关闭，请到[职员管理报表]-[年度人力规划表]查看！", "009019030739") + "');</script>";
                    Response.Write(msg);
                    Response.End();
                }          
            }
            else
            {
                //回发的单位与审批链接所给的单位须在用户管理的组织单元范围内
                if (!this.IsInRanges(unitCode.Value) || (Request.QueryString["UnitCode"] != null && !this.IsInRanges(Request.QueryString["UnitCode"])))
                {
                    // The unitCode hidden field comes back from the browser on every postback, so
                    // it is checked against the permission ranges again, together with any
                    // UnitCode in the query string. If either fails, the request ends with an
                    // alert.
                    string msg = "<script>alert('" + HRResource.GetResource("您的权限不够，请与管理员联系！", "009019029300") + "');window.history.back();</script>";
                    Response.Write(msg);
                    Response.End();
                    return;
                }
                // Only one custom event target is handled here. A startprocesscommit postback
                // finishes the assignment that a choose-activity or choose-participant start left
                // open, using the AssignmentId and ObjectName saved in ViewState.
                string requestQueryString = Request.Form["__EVENTTARGET"];
                switch (requestQueryString)
                {
                    case "startprocesscommit":
                        Framework frame = Framework.BaseFramework;
                        try
                        {
                            OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(frame.ID, unitCode.Value);
                            string nextAssignmentName;
                            string nextParticipantName;
                            this.GetSelectedActivityInfo(out nextAssignmentName, out nextParticipantName);
                            // The next activity and participant names come from
                            // GetSelectedActivityInfo and are passed on to complete the pending
                            // assignment.
                            AssignmentManager.CompleteAssignment(this.AssignmentId, unit.ID.ToString(), ObjectName, nextAssignmentName, nextParticipantName);
                            //解决BUG312683
                            _dataSource = Position.GetPositionPlanInfo(unitCode.Value);
                            // After the assignment completes, every position row of the unit is
                            // set to check status 1 (in approval), matching what the direct-start
                            // path in lbnConfirm_Click does.
                            for (int i = 0; i < _dataSource.Rows.Count; i++)
                            {
                                Guid posID = new Guid(_dataSource.Rows[i]["PositionID"].ToString());
                                Position.SetHrPlanCheckStatus(posID, 1);
                            }
                            //解决BUG312683
                            ltscript.Text = "alert('" + HRResource.GetResource("审批提交成功！ ", "009019030684") + "');";
                        }
                        catch (Exception exc)
                        {
                            // Any failure in looking up the unit or completing the assignment is
                            // turned into a client alert that carries the exception message; the
                            // page still renders.
                            ltscript.Text = "alert('" + HRResource.GetResource("审批提交失败：", "009019030744") + exc.Message + "');";
                        }
                        break;
                }
                //向界面显示数据
                _dataSource = Position.GetPositionPlanInfo(unitCode.Value);
                InitCommonData(unitCode.Value);
            }
        }
        #endregion

        #region InitCommonData
        /// <summary>
        /// Inits the common data 初始化公共数据
        /// </summary>
        /// <param name="_ranges">The _ranges 用户权限管理范围代码</param>
        private void InitCommonData(string _ranges)
        {
            // With no plan rows, the grid gets one row and no script. The labels and hidden status
            // fields are left as they were.
            if (_dataSource.Rows.Count==0)
            {
                _rows = 1;
                _javascript = string.Empty;
                return;
            }
            // The first row's position id goes into principalId, and its company and department
            // names choose the unit label.
            principalId.Value = _dataSource.Rows[0]["PositionID"].ToString();
            // These three report tables are the ones GetOriginEmpCount filters by position and
            // year. They are loaded here for _ranges and _year, so _year must already be set.
            _dtEnterInfoBefore = WebReport.GetEnterInfoToPosition_Before(_ranges, _year);
            _dtDimissionInfo = WebReport.GetDimissionInfoToPosition(_ranges);
            _dtRedployInfo = WebReport.GetRedployInfoToPosition();
            
            // A non-empty department name wins over the company name for the unit label.
            string orgName = _dataSource.Rows[0]["CompanyName"].ToString();
            string deptName = _dataSource.Rows[0]["DepartmentName"].ToString();
            if (deptName != "")
            {
                lbUnit.Text = deptName;
            }
            else
            {
                lbUnit.Text = orgName;
            }
            // The check status shown is taken from the last row. The approval handlers set every
            // row to the same value, so any row would normally give the same status.
            int row = _dataSource.Rows.Count - 1;
            checkStatus.Value = _dataSource.Rows[row]["CheckStatus"].ToString();
            manageModel.Value = BaseInfo.GetPlanManageModel().ToString();
            string status = _dataSource.Rows[row]["CheckStatus"].ToString();
            lbCheckStatus.Text = this.GetPlanCheckStatus(status);
            // Two rows are added to the data row count. This matches the row number (count + 2)
            // that the VBScript branch built in GetJavascriptStringForDept tests for the subtotal
            // line.
            _rows = _dataSource.Rows.Count + 2;
            // GetJavascriptStringForDept also sets _vbscript as a side effect, so both script
            // fields are filled by this one call.
            _javascript = GetJavascriptStringForDept();
           
        }
        #endregion

        #region Participant
        /// <summary>
        /// Gets the participant. 招聘任务审批人ID
        /// </summary>
        /// <value>The participant.</value>
        protected string Participant
        {
            get
            {
                // A non-empty value stored in ViewState wins. Otherwise the value from
                // GetNextParticipant is returned.
                if (this.ViewState["Participant"] != null && this.ViewState["Participant"].ToString() != "")
                {
                    return this.ViewState["Participant"].ToString();
                }
                return this.GetNextParticipant();
            }
        }

        /// <summary>
        /// Gets the next participant. 
        /// </summary>
        /// <returns></returns>
        private string GetNextParticipant()
        {
            string participant = "";
            return participant;
        }


        #endregion

        #region GetJavascriptStringForDept
        /// <summary>
        /// Gets the javascript string for dept 设置表格TD值
        /// </summary>
        /// <returns></returns>
        private string GetJavascriptStringForDept()
        {
            // Builds one client statement per plan row plus a subtotal row. Each row string is
            // index|PositionID|PositionName|JobName|Purpose|current|plan|difference|M1..M12|. The
            // subtotal uses the label and four empty fields, so its counts line up with the same
            // columns.
            StringBuilder sb = new StringBuilder();
            StringBuilder sbVbscript = new StringBuilder();

            // totalCount sums M0 (plan), countBefore sums the current owner counts, and sumM13
            // sums the plan-minus-current differences. sumM1 to sumM12 add up only the months that
            // IsInRange allows for each row.
            int totalCount = 0;
            int countBefore = 0;
            int sumM13 = 0;
            int sumM1 = 0;
            int sumM2 = 0;
            int sumM3 = 0;
            int sumM4 = 0;
            int sumM5 = 0;
            int sumM6 = 0;
            int sumM7 = 0;
            int sumM8 = 0;
            int sumM9 = 0;
            int sumM10 = 0;
            int sumM11 = 0;
            int sumM12 = 0;
            for (int i = 0; i < _dataSource.Rows.Count; i++)
            {
                string positionId = _dataSource.Rows[i]["PositionID"].ToString();
                // Client rows are numbered from 1 in the text, while the rowdata and rowid indexes
                // start at 0.
                sb.Append("document.dict.rowdata[" + i + "] = '" + (i + 1) + "|");
                sb.Append(_dataSource.Rows[i]["PositionID"].ToString() + "|");
                
                //取职位信息
                sb.Append(GetRowPositionInfo(i));

                // The current count is the number of owners of the position right now. For
                // example, an M0 of 10 with 7 owners gives a difference of 3.
                int empCountBefore = GetCurrEmpCount(positionId);
                // int.Parse throws if M0 or any counted M1 to M12 value is empty or not an
                // integer, which stops the whole grid build.
                int countPlan = int.Parse(_dataSource.Rows[i]["M0"].ToString());
                int plusCount = countPlan - empCountBefore;
                DateTime enableDate;
                // If CreateDate cannot be parsed, January 1 of the plan year is used. IsInRange
                // then treats every month of that year as enabled.
                try
                {
                    enableDate = DateTime.Parse(_dataSource.Rows[i]["CreateDate"].ToString());
                }
                catch
                {
                    enableDate = DateTime.Parse(_year.ToString() + "-1-1");
                }



                sb.Append(empCountBefore.ToString() + "|");
                sb.Append(countPlan.ToString() + "|");
                sb.Append(plusCount.ToString() + "|");
                //按启用日期回填没启用月份为"--"
                sb.Append(this.GetMonthPlanData(i, enableDate));
                sb.Append("\n");
                sb.Append("document.dict.rowid[" + i + "] = " + i + ";");
                sb.Append("\n");

                totalCount += countPlan;
                countBefore += empCountBefore;
                sumM13 += plusCount;
                // The month subtotals use the same IsInRange test as the displayed cells, so a
                // month shown as "--" never adds to its subtotal.
                if (this.IsInRange(1, enableDate))
                {
                    sumM1 += int.Parse(_dataSource.Rows[i]["M1"].ToString());
                }
                if (this.IsInRange(2, enableDate))
                {
                    sumM2 += int.Parse(_dataSource.Rows[i]["M2"].ToString());
                }
                if (this.IsInRange(3, enableDate))
                {
                    sumM3 += int.Parse(_dataSource.Rows[i]["M3"].ToString());
                }
                if (this.IsInRange(4, enableDate))
                {
                    sumM4 += int.Parse(_dataSource.Rows[i]["M4"].ToString());
                }
                if (this.IsInRange(5, enableDate))
                {
                    sumM5 += int.Parse(_dataSource.Rows[i]["M5"].ToString());
                }
                if (this.IsInRange(6, enableDate))
                {
                    sumM6 += int.Parse(_dataSource.Rows[i]["M6"].ToString());
                }
                if (this.IsInRange(7, enableDate))
                {
                    sumM7 += int.Parse(_dataSource.Rows[i]["M7"].ToString());
                }
                if (this.IsInRange(8, enableDate))
                {
                    sumM8 += int.Parse(_dataSource.Rows[i]["M8"].ToString());
                }
                if (this.IsInRange(9, enableDate))
                {
                    sumM9 += int.Parse(_dataSource.Rows[i]["M9"].ToString());
                }
                if (this.IsInRange(10, enableDate))
                {
                    sumM10 += int.Parse(_dataSource.Rows[i]["M10"].ToString());
                }
                if (this.IsInRange(11, enableDate))
                {
                    sumM11 += int.Parse(_dataSource.Rows[i]["M11"].ToString());
                }
                if (this.IsInRange(12, enableDate))
                {
                    sumM12 += int.Parse(_dataSource.Rows[i]["M12"].ToString());
                }
            }
            // The subtotal row is written at index Rows.Count, one past the last data row.
            sb.Append("document.dict.rowdata[" + _dataSource.Rows.Count + "] = '" + HRResource.GetResource("小计", "009019030680") + "|||||");
            sb.Append(countBefore.ToString() + "|");
            sb.Append(totalCount.ToString() + "|");
            sb.Append(sumM13.ToString() + "|");
            sb.Append(sumM1.ToString() + "|");
            sb.Append(sumM2.ToString() + "|");
            sb.Append(sumM3.ToString() + "|");
            sb.Append(sumM4.ToString() + "|");
            sb.Append(sumM5.ToString() + "|");
            sb.Append(sumM6.ToString() + "|");
            sb.Append(sumM7.ToString() + "|");
            sb.Append(sumM8.ToString() + "|");
            sb.Append(sumM9.ToString() + "|");
            sb.Append(sumM10.ToString() + "|");
            sb.Append(sumM11.ToString() + "|");
            sb.Append(sumM12.ToString() + "|");
            sb.Append("';");
            sb.Append("\n");
            sb.Append("document.dict.rowid[" + _dataSource.Rows.Count + "] = " + _dataSource.Rows.Count + ";");
            sb.Append("\n");

            // Produces a VBScript elseif branch that picks the subtotal row by the row number
            // Rows.Count + 2, loads its data and gives it a fixed background colour. It is stored
            // in _vbscript rather than returned.
            sbVbscript.Append("elseif (lRow = " + (_dataSource.Rows.Count + 2) + ") then");
            sbVbscript.Append("\n");
            sbVbscript.Append("strMsg = GetRowData(lRow -1)");
            sbVbscript.Append("\n");
            sbVbscript.Append("clrBack = RGB(223,234,225)");
            sbVbscript.Append("\n");
            _vbscript = sbVbscript.ToString();

            return sb.ToString();
        }
        #endregion

        #region GetCurrEmpCount
        /// <summary>
        /// Gets the curr emp count. 取当前人员数量
        /// </summary>
        /// <param name="positionId">The position id.需要取数量的职位ID</param>
        /// <returns>the total employee count of one position 当前职位的人员数</returns>
        private int GetCurrEmpCount(string positionId)
        {
            int empCount = 0;

            // An empty or null id throws instead of returning zero. Because the id is taken from
            // the PositionID column, a row without one stops the grid build.
            if (positionId == null || positionId == "")
            {
                throw new Exception("PositionID is null!");
            }

            // A malformed id makes the Guid constructor throw. A position with a null Owners
            // collection counts as 0.
            Guid posid = new Guid(positionId);
            Position position = Position.GetPosition(posid);
            if (position.Owners != null)
            {
                empCount = position.Owners.Count;
            }

            return empCount;
        }
        #endregion

        #region GetOriginEmpCount
        /// <summary>
        /// Gets the origin emp count. 取年初人数
        /// </summary>
        /// <param name="positionId">The position id.职位ID</param>
        /// <returns>The origin employee count 人数</returns>
        private int GetOriginEmpCount(string positionId)
        {
            // Counts people on the position at the start of _year. Entries before the year are
            // reduced by dimissions before the year, transfers out to a different non-null
            // position, and dismissals. For example, 10 entries, 2 dimissions, 1 transfer out and
            // 1 dismissal give 6.
            string yearString = _year.ToString() + "-1-1";

            //进入信息
            string enterFilter = "PositionID = '" + positionId + "'";

            //离职信息
            string dimissionFilter = enterFilter + " AND DimissionDate < '" + yearString + "'";

            enterFilter += " AND EnterDate < '" + yearString + "'";

            //调岗信息（取非解聘信息）
            string redployFilter = "";
            // A transfer out counts only when the source is this position, the target exists and
            // differs, and the type is not the dismissal type. Dismissals are counted separately
            // below, so no row is subtracted twice.
            redployFilter += "RedployDate < '" + yearString + "'";
            redployFilter += " AND B_PositionID = '" + positionId + "'";
            redployFilter += " AND A_PositionID IS NOT NULL";
            redployFilter += " AND A_PositionID <> B_PositionID";
            redployFilter += " AND RedployType <> '解聘'";

            string subJobFilter = "";
            subJobFilter += "RedployDate < '" + yearString + "'";
            subJobFilter += " AND B_PositionID = '" + positionId + "'";
            subJobFilter += " AND RedployType = '解聘'";

            // These filters need InitCommonData to have loaded the three report tables first;
            // otherwise the Select calls run on null tables.
            DataRow[] enterRows = _dtEnterInfoBefore.Select(enterFilter);
            DataRow[] dimissionRows = _dtDimissionInfo.Select(dimissionFilter);
            DataRow[] exitRows = _dtRedployInfo.Select(redployFilter);
            DataRow[] reduceRows = _dtRedployInfo.Select(subJobFilter);

            int count = enterRows.Length - dimissionRows.Length - exitRows.Length - reduceRows.Length;

            // A negative result, for example more exits than entries, is clamped to 0.
            if (count <= 0)
            {
                return 0;
            }
            else
            {
                return count;
            }
        }
        #endregion

        #region GetMonthPlanData
        /// <summary>
        /// Gets the month plan data. 取月度规划数据 按启用日期回填没启用月份为"--"
        /// </summary>
        /// <param name="i">i,DataSource's  index.表索引</param>
        /// <param name="enableDate">The enable date.启用日期</param>
        /// <returns>the javascript code.脚本</returns>
        private string GetMonthPlanData(int i, DateTime enableDate)
        {
            StringBuilder sb = new StringBuilder();
            DataTable dt = _dataSource;

            // Emits exactly twelve month fields, each followed by "|". Months before the enable
            // date show "--" instead of the stored value.
            for (int j = 1; j <= 12; j++)
            {
                if (this.IsInRange(j, enableDate))
                {
                    sb.Append(dt.Rows[i]["M" + j.ToString()].ToString());
                }
                else
                {
                    sb.Append("--");
                }
                sb.Append("|");
            }
            // Closes the JavaScript string literal and statement that GetJavascriptStringForDept
            // opened for this row.
            sb.Append("';");

            return sb.ToString();
        }
        /// <summary>
        /// Determines whether [is in range] [the specified j].
        /// 取计划年和登录时间比较生成"--"
        /// </summary>
        /// <param name="j">The j.月份</param>
        /// <param name="enableDate">The enable date.启用日期</param>
        /// <returns></returns>
        private bool IsInRange(int j, DateTime enableDate)
        {
            // A plan year before the enable year disables every month, and a later plan year
            // enables every month. In the enable year itself, months from the enable month on are
            // enabled: with an enable month of 4, months 1 to 3 return false and 4 to 12 return
            // true.
            if (_year < enableDate.Year)
            {
                return false;
            }
            else if (_year > enableDate.Year)
            {
                return true;
            }
            else
            {
                if (j >= enableDate.Month)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region GetRowPositionInfo
        /// <summary>
        /// Gets the row position info 某行职位详细信息
        /// </summary>
        /// <param name="i">i,DataSource's  index.表格索引</param>
        /// <returns>the javascript code. 脚本val</returns>
        private string GetRowPositionInfo(int i)
        {
            DataTable myData = _dataSource;
            StringBuilder sb = new StringBuilder();

            // Each text value is JavaScript-encoded because it is placed inside a single-quoted
            // script string in the rowdata statements.
            sb.Append(HttpUtility.JavaScriptStringEncode(myData.Rows[i]["PositionName"].ToString()));
            sb.Append("|");
            sb.Append(HttpUtility.JavaScriptStringEncode(myData.Rows[i]["JobName"].ToString()));
            sb.Append("|");
            // Line breaks are removed from Purpose before encoding, so the purpose text stays on
            // one line in the cell.
            string purpose = myData.Rows[i]["Purpose"].ToString();
            purpose = purpose.Replace("\n", "");
            purpose = purpose.Replace("\r", "");
            sb.Append(HttpUtility.JavaScriptStringEncode(purpose));
            sb.Append("|");
            return sb.ToString();
        }
        #endregion

        #region InitData
        /// <summary>
        /// Inits the data. 初始化数据
        /// </summary>
        /// <param name="ranges">The ranges. 登录用户管理的组织单元范围</param>
        private void InitData(string[] ranges)
        {
            string rangesCode = "";
            string rangesCodeNoDept = "";

            // Builds two comma-joined lists in range order. RangesCode keeps every code as given.
            // RangesCodeNoDept replaces each department with its company's code. For example,
            // ranges "01" and "0102", where 0102 is a department of company 01, give "01,0102" and
            // "01,01". Duplicates are kept.
            foreach (string code in ranges)
            {
                if (rangesCode != "")
                {
                    rangesCode += ",";
                }
                rangesCode += code;
                OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(Framework.BaseFramework.ID, code);
                // Each code is looked up in the base framework. For a department, its Company code
                // is used in place of the department's own code.
                if (orgUnit.Category != OrganizationalUnitCategory.Department)
                {
                    if (rangesCodeNoDept != "")
                    {
                        rangesCodeNoDept += ",";
                    }
                    rangesCodeNoDept += code;
                }
                else
                {
                    if (rangesCodeNoDept != "")
                    {
                        rangesCodeNoDept += ",";
                    }
                    rangesCodeNoDept += ((Department)orgUnit).Company.Code;
                }
            }

            // Both lists go into ViewState-backed properties, so they stay available on later
            // postbacks without another lookup.
            RangesCode = rangesCode;
            RangesCodeNoDept = rangesCodeNoDept;
        }
        #endregion

        #region GetUnitCode
        /// <summary>
        /// get the first code of the Unit  取得管理区域代码的第一个
        /// </summary>
        /// <param name="ranges">The ranges.公司代码</param>
        /// <returns>a string,the org code.单位代码</returns>
        private string GetUnitCode(string[] ranges)
        {
            // Callers check that ranges is not empty before calling this; an empty array would
            // throw here.
            string unitCode = ranges[0];
            return unitCode;
        }
        #endregion

        #region IsInRanges
        /// <summary>
        /// 单位是否在登录用户管理的组织单元范围内
        /// </summary>
        /// <param name="code">The code.单位代码</param>
        /// <returns>true if in the ranges.在范围内</returns>
        private bool IsInRanges(string code)
        {
            // The permission ranges are fetched again on every call. A code passes when it starts
            // with any range code, so unit "010203" passes for range "0102". A null code or an
            // empty range list returns false.
            Guid menuId = new Guid("1037690e-e424-4017-8d19-b86876b31161");
            foreach (string range in WebUtils.GetUserPermissionRanges(menuId))
            {
                if (code != null && code.StartsWith(range))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region RangesCode
        /// <summary>
        /// Gets or sets the ranges code.公司代码
        /// </summary>
        /// <value>The ranges code.</value>
        protected string RangesCode
        {
            // Reads as an empty string until InitData has stored a value.
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCode"].ToString();
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }
        #endregion

        #region RangesCodeNoDept
        /// <summary>
        /// Gets or sets the ranges code no dept.用户权限管理范围代码
        /// </summary>
        /// <value>The ranges code no dept.</value>
        protected string RangesCodeNoDept
        {
            // Reads as an empty string until InitData has stored a value.
            get
            {
                if (this.ViewState["RangesCodeNoDept"] == null)
                {
                    return string.Empty;
                }
                return this.ViewState["RangesCodeNoDept"].ToString();
            }
            set
            {
                this.ViewState["RangesCodeNoDept"] = value;
            }
        }
        #endregion

        #region GetPlanCheckStatus
        /// <summary>
        /// Gets the plan check status. 取计划审批状态
        /// </summary>
        /// <param name="status">The status.审批状态</param>
        /// <returns>the check status.审批状态说明</returns>
        private string GetPlanCheckStatus(string status)
        {
            // The status codes match what the workflow handlers write: 1 on submit, 2 on approval,
            // 3 on rejection. "0" and any unknown or empty value show the not-submitted text.
            switch (status)
            {
                case "0": return HRResource.GetResource("未提交", "009019030628");
                case "1": return HRResource.GetResource("审批中", "009019030629");
                case "2": return HRResource.GetResource("审批通过", "009019030630");
                case "3": return HRResource.GetResource("审批未通过", "009019030631");
                default: return HRResource.GetResource("未提交", "009019030628");
            }
        }
        #endregion

        #region lbnChangeUnit_Click
        /// <summary>
        /// Handles the Click event of the lbnChangeUnit control 更换部门
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data</param>
        private void lbnChangeUnit_Click(object sender, System.EventArgs e)
        {
            // The ranges are rebuilt from the current permissions, and the plan is reloaded for
            // whatever unit code the hidden field holds after the postback.
            Guid menuId = new Guid("1037690e-e424-4017-8d19-b86876b31161");
            string[] ranges = WebUtils.GetUserPermissionRanges(menuId);
            //重新填充访问列表
            this.InitData(ranges);
            //读取信息
            _year = BaseInfo.GetCurrentYear();
            _ranges = unitCode.Value;
            _dataSource = Position.GetPositionPlanInfo(_ranges);
            InitCommonData(_ranges);
        }
        #endregion

        #region lbnConfirm_Click
        /// <summary>
        /// Handles the Click event of the lbnConfirm control 提交审批
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data</param>
        private void lbnConfirm_Click(object sender, System.EventArgs e)
        {
            // The range lists are refreshed and _year and _ranges are set first, because both the
            // success path and the failure path rebuild the grid from them.
            Guid menuId = new Guid("1037690e-e424-4017-8d19-b86876b31161");
            string[] ranges = WebUtils.GetUserPermissionRanges(menuId);
            InitData(ranges);

            //读取信息
            _year = BaseInfo.GetCurrentYear();
            _ranges = unitCode.Value;
            User userLogin;
            Employee emp;
            userLogin = WebUtils.CurrentUser;
            emp = userLogin.Owner;
            // A user without an employee record cannot start the workflow; only an alert is set,
            // and the grid from Page_Load stays as it is.
            if (emp == null)
            {
                ltscript.Text = "alert('" + HRResource.GetResource("您不是员工，不能提交审批！", "009019030679") + "');";
                return;
            }
            try
            {                
                Framework frame = Framework.BaseFramework;
                OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(frame.ID, unitCode.Value);
                string messageTitle = "[" + orgUnit.Name + "]" + HRResource.GetResource("年度人力规划的申请", "009019030743");
                // The link given to the workflow carries only UnitCode. Opening it puts the page
                // in workflow mode for this unit.
                string url = "OrganizationalManage/PositionPlanManage.aspx?UnitCode=" + unitCode.Value;

                //启动审批并取得下一任务
                string processId = ProcessManage.CheckProcess("753AC3D9-0190-4C87-8020-8933F78F62E9", emp);
                // processId comes from ProcessManage.CheckProcess with a fixed process definition
                // id and the submitting employee. The employee's name is passed to the workflow as
                // the starter.
                string employeeName = emp.Name;

                Activity tempActivity;
                WfClientManager wfm = new WfClientManager();
                // The out-mode of the first tool activity decides how the process starts:
                // participant choice wins, then an XOR split needs the user to pick an activity,
                // and anything else starts directly.
                SplitType st = wfm.Client.GetFirstToolActivityOutMode(processId, out tempActivity);
                if (tempActivity.IsAllowChooseParticipant)
                {
                    StartProcessByChooseParticipant(processId, employeeName, orgUnit, url, messageTitle);
                }
                else if (st == SplitType.XOR)
                {
                    // In the two choice paths the check status is not changed here. It is set to 1
                    // only when the startprocesscommit postback completes the assignment.
                    this.StartProcessByChooseActivity(processId, employeeName, orgUnit, url, messageTitle);
                }
                else
                {
                    // A direct start sets every position of the unit to status 1 (in approval) at
                    // once, then reloads the rows so the label shows the new status.
                    ProcessManage.StartProcess(processId, employeeName, orgUnit, url, messageTitle);

                    //解决BUG312683
                    _dataSource = Position.GetPositionPlanInfo(_ranges);
                    for (int i = 0; i < _dataSource.Rows.Count; i++)
                    {
                        Guid posID = new Guid(_dataSource.Rows[i]["PositionID"].ToString());
                        Position.SetHrPlanCheckStatus(posID, 1);
                    }
                    //解决BUG312683

                    //向界面显示数据
                    _dataSource = Position.GetPositionPlanInfo(_ranges);
                    InitCommonData(_ranges);
                    ltscript.Text = "alert('" + HRResource.GetResource("审批提交成功！ ", "009019030684") + "');";
                }
            }
            catch (Exception ex)
            {
                //向界面显示数据
                _dataSource = Position.GetPositionPlanInfo(_ranges);
                // On any exception the grid is still rebuilt from the current data, and the error
                // message is shown in an alert.
                InitCommonData(_ranges);
                ltscript.Text = "alert('" + HRResource.GetResource("审批提交失败：", "009019030744") + ex.Message + "');";
            }
        }
        #region StartProcessByChooseActivity
        /// <summary>
        /// Starts the process by choose activity. 按选择活动启动审批
        /// </summary>
        /// <param name="processId">The process id.审批流程id</param>
        /// <param name="employeeName">Name of the employee.员工名称</param>
        /// <param name="orgUnit">The org unit.公司部门</param>
        /// <param name="url">The URL.地址</param>
        /// <param name="title">The title.标题</param>
        private void StartProcessByChooseActivity(string processId, string employeeName, OrganizationalUnit orgUnit, string url, string title)
        {
            // This overload of StartProcess returns the instance id and gives back the open
            // assignment id and the list of next activities. The assignment id and object name are
            // kept in ViewState for the startprocesscommit postback.
            ArrayList nextActivitys;
            string assignmentId;
            string instanceId = ProcessManage.StartProcess(processId, employeeName, orgUnit, url, title,
                out assignmentId, out nextActivitys);
            this.ObjectName = orgUnit.ObjectName;
            this.AssignmentId = assignmentId;

            // The next-activity list goes into Session under the same key that the participant
            // path uses, with an ArrayList here and a Hashtable there.
            Session["wfNextactivityInfo"] = nextActivitys;

            string startprocess = "startprocess";
            // ShowNextActivity receives the marker "startprocess" together with the process and
            // instance ids.
            this.ShowNextActivity(processId, instanceId, startprocess);
        }
        #endregion

        #region StartProcessByChooseParticipant
        /// <summary>
        /// Starts the process by choose participant. 按选择人启动审批
        /// </summary>
        /// <param name="processId">The process id.审批流程Id</param>
        /// <param name="employeeName">Name of the employee.员工姓名</param>
        /// <param name="orgUnit">The org unit.组织单元</param>
        /// <param name="url">The URL.地址</param>
        /// <param name="title">The title.标题</param>
        private void StartProcessByChooseParticipant(string processId, string employeeName, OrganizationalUnit orgUnit, string url, string title)
        {
            // Same flow as StartProcessByChooseActivity, but this StartProcess overload returns
            // the next activities as a Hashtable, and ShowNextActivityParticipant is called
            // instead.
            Hashtable nextActivitys;
            string assignmentId;
            string instanceId = ProcessManage.StartProcess(processId, employeeName, orgUnit, url, title,
                out assignmentId, out nextActivitys);
            this.ObjectName = orgUnit.ObjectName;
            this.AssignmentId = assignmentId;
            //选择下一环节参与人时，需要在取下一环节参与者时用到；暂时放到session中
            Session["wfNextactivityInfo"] = nextActivitys;
            //提交第一环节时，选择参与人，和修改工作流参与人
            string startprocess = "startprocess";
            this.ShowNextActivityParticipant(processId, instanceId, startprocess);
        }
        #endregion
        #endregion

        #region lbnAgree_Click
        /// <summary>
        /// Handles the Click event of the lbnAgree control 同意
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data</param>
        private void lbnAgree_Click(object sender, System.EventArgs e)
        {
            // msgid, UnitCode, InitiatorId and ProcessInstanceId must all be in the query string.
            // A missing or malformed Guid makes the constructor throw before any workflow change
            // is made.
            Guid messageId = new Guid(Request.QueryString["msgid"]);
            string url = Request.QueryString["UnitCode"];
            Guid initiatorId = new Guid(Request.QueryString["InitiatorId"]);

            // Get the process instance 取工作流实例
            Guid processInstanceId = new Guid(Request.QueryString["ProcessInstanceId"]);
            // The current active activity is completed as approved. InsuranceTrans runs only when
            // that completion did not finish the whole process instance.
            ProcessInstance processInstance = ProcessInstanceFactory.Instance.GetProcessInstance(processInstanceId);

            // Complete the current activity 完成当前活动
            ActivityInstance activityInstance = processInstance.GetActiveActivityInstance();

            // 通过当前活动
            activityInstance.Complete(true);
            // 审批流程没有中止，则进行下一个审批流程
            if (!processInstance.IsCompleted)
            {
                activityInstance.InsuranceTrans(true);
            }

            // After the transition, the active activity is read again to find the next approval
            // step.
            ActivityInstance nextActivityInstance = processInstance.GetActiveActivityInstance(); //取当前下一个活动

            // Check if the process has completed and if has more activities 检查下个活动是否已经启动
            bool hasPreActor = false;
            // A next activity with an empty PreActors collection is handled the same way as having
            // no next activity: the process is completed and the initiator is notified.
            if (nextActivityInstance != null)
            {
                UserCollection uc = nextActivityInstance.PreActors;
                if (uc.Count == 0)
                {
                    hasPreActor = true;
                }
            }
            if (nextActivityInstance == null || hasPreActor)
            {
                // Complete the current assignments 完成当前流程
                processInstance.InsuranceComplete();

                DoWhenProcessComplete(url, initiatorId);
            }
            else
            {
                // initiator is looked up here but not used further in this method.
                User initiator = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(initiatorId);
                string taskMessage;
                Framework frame = Framework.BaseFramework;
                OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(frame.ID, url);
                taskMessage = HRResource.GetResource("请审批[", "009019030686") + orgUnit.Name + "]" + HRResource.GetResource("的年度人力规划！", "009019030687");

                // The mail remark carries an absolute link built from the database machine name.
                // The task param is the same link without the machine name, both pointing back to
                // this page in workflow mode.
                string serverPathNew = HRMSRuntime.DbSetting.MachineName;
                serverPathNew += "/OrganizationalManage/PositionPlanManage.aspx?UnitCode=" + url;
                serverPathNew += "&ProcessInstanceId=" + processInstance.Id.ToString();
                serverPathNew += "&InitiatorId=" + initiatorId.ToString();
                string remark = "<a href='" + serverPathNew + "'>" + HRResource.GetResource("请登录系统进行处理", "009019030688") + "</a>";

                string param = "OrganizationalManage/PositionPlanManage.aspx?UnitCode=" + url;
                param += "&ProcessInstanceId=" + processInstance.Id.ToString();
                param += "&InitiatorId=" + initiatorId.ToString();

                // Get the next participator 选择下个参与人
                Guid nextParticipator = Guid.Empty;
                // Only the first participant of the first work item receives the task. If there
                // are no work items, nextParticipator stays Guid.Empty.
                foreach (WorkItem workItem in nextActivityInstance.WorkItems)
                {
                    nextParticipator = workItem.Participants[0].ID;
                    break;
                }
                Message.SendTaskForSingle(nextParticipator, WebUtils.CurrentUser.ID, taskMessage, remark, param, processInstance.Id);
                // The grid is reloaded for the unit from the link, so the approver sees the
                // current data after sending the task.
                _year = BaseInfo.GetCurrentYear();
                _ranges = url;
                _dataSource = Position.GetPositionPlanInfo(_ranges);
                InitCommonData(_ranges);
            }
            {
                // This block runs on both branches: the linked message is marked as dealt with,
                // msgDealStatus becomes "1", and a done alert is queued.
                Message msg = new Message(messageId);
                msg.IsDeal = true;
                msgDealStatus.Value = "1";
                ltscript.Text = "alert('" + HRResource.GetResource("处理完毕！ ", "009019030696") + "');";
            }
        }
        #endregion

        #region DoWhenProcessComplete
        /// <summary>
        /// Does the specified string when process complete.完成审批
        /// </summary>
        /// <param name="unitCode">The unit code.单位代码</param>
        /// <param name="initiatorId">The initiator id.发起人Id</param>
        private void DoWhenProcessComplete(string unitCode, Guid initiatorId)
        {
            // Sends the initiator a message with a link back to the plan page, then sets every
            // position of the unit to check status 2 (approved).
            Framework frame = Framework.BaseFramework;
            OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(frame.ID, unitCode);
            string title = HRResource.GetResource("您提交的[", "009019030689") + orgUnit.Name + HRResource.GetResource("]年度人力规划审批已经通过！", "009019030690");
            // The relative link has no UnitCode, so following it opens the page in plain edit
            // mode.
            string url = "../OrganizationalManage/PositionPlanManage.aspx";
            string content = HRResource.GetResource("请点击", "009019030691") + "<a href='" + url + "'> "+ HRResource.GetResource("此处", "009019030724")+ " </a>" + HRResource.GetResource("查看审批结果。", "009019030694");
            Message.SendMessageForSingle(initiatorId, WebUtils.CurrentUser.ID, title, content);

            //解决BUG312683
            _year = BaseInfo.GetCurrentYear();
            // _year and _ranges are set before InitCommonData because that method needs both. The
            // second GetPositionPlanInfo call picks up the status just written.
            _ranges = unitCode;
            _dataSource = Position.GetPositionPlanInfo(_ranges);
            for (int i = 0; i < _dataSource.Rows.Count; i++)
            {
                Guid posID = new Guid(_dataSource.Rows[i]["PositionID"].ToString());
                Position.SetHrPlanCheckStatus(posID, 2);
            }
            _dataSource = Position.GetPositionPlanInfo(_ranges);
            InitCommonData(_ranges);
            //解决BUG312683
        }
        #endregion

        #region lbnNoAgree_Click
        /// <summary>
        /// Handles the Click event of the lbnNoAgree control 不同意
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data</param>
        private void lbnNoAgree_Click(object sender, System.EventArgs e)
        {
            // The same query parameters as lbnAgree_Click are required. The approver's opinion
            // comes from the feedback hidden field.
            Guid messageId = new Guid(Request.QueryString["msgid"]);
            string url = Request.QueryString["UnitCode"];
            Guid initiatorId = new Guid(Request.QueryString["InitiatorId"]);
            string suggestion = feedback.Value;
            //解决BUG312683
            Guid processInstanceId = new Guid(Request.QueryString["ProcessInstanceId"]);
            ProcessInstance processInstance = ProcessInstanceFactory.Instance.GetProcessInstance(processInstanceId);
            // A rejection ends the whole process instance at once, whatever step it was on.
            processInstance.InsuranceComplete();
            //解决BUG312683

            Framework frame = Framework.BaseFramework;
            OrganizationalUnit orgUnit = OrganizationalUnit.GetOrganizationalUnit(frame.ID, url);
            string title = HRResource.GetResource("您提交的[", "009019030689") + orgUnit.Name + "]" + HRResource.GetResource("年度人力规划审批没有通过，请您重新填写！", "009019030693");

            string url1 = "../OrganizationalManage/PositionPlanManage.aspx";
            string content = HRResource.GetResource("请点击", "009019030691") + "<a href='" + url1 + "' target=_blank> " + HRResource.GetResource("此处", "009019030724") + " </a>" + HRResource.GetResource("查看审批结果。", "009019030694");
            content += "\n" + HRResource.GetResource("审批意见：", "009019030695") + "\n";
            // The opinion text is HTML-encoded before it is added to the message content, which
            // already holds an HTML link.
            content += HttpUtility.HtmlEncode(suggestion);

            Message.SendMessageForSingle(initiatorId, WebUtils.CurrentUser.ID, title, content);

            //解决BUG312683
            _year = BaseInfo.GetCurrentYear();
            _ranges = url;
            _dataSource = Position.GetPositionPlanInfo(_ranges);
            // Every position of the unit is set to status 3 (rejected). The rows are then
            // reloaded, so the label shows the new status before the message is marked as dealt
            // with.
            for (int i = 0; i < _dataSource.Rows.Count; i++)
            {
                Guid posID = new Guid(_dataSource.Rows[i]["PositionID"].ToString());
                Position.SetHrPlanCheckStatus(posID, 3);
            }
            _dataSource = Position.GetPositionPlanInfo(_ranges);
            InitCommonData(_ranges);
            Message msg = new Message(messageId);
            msg.IsDeal = true;
            msgDealStatus.Value = "1";
            ltscript.Text = "alert('" + HRResource.GetResource("处理完毕！ ", "009019030696") + "');";
            //解决BUG312683
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        ///OnInit 初始化页面设置
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // The click and Load handlers are attached in InitializeComponent before base.OnInit
            // runs, so they are in place when the page raises those events.
            base.OnInit(e);
        }

        /// <summary>
        /// Wires the four link buttons to their handlers and attaches Page_Load to the Load event;
        /// it is called once from OnInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbnAgree.Click += new System.EventHandler(this.lbnAgree_Click);
            this.lbnNoAgree.Click += new System.EventHandler(this.lbnNoAgree_Click);
            this.lbnConfirm.Click += new System.EventHandler(this.lbnConfirm_Click);
            this.lbnChangeUnit.Click += new System.EventHandler(this.lbnChangeUnit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
