/*
 * Lets a manager move employees into and out of one position's staffing plan. On the first request
 * the position comes from the request, and when opened from plan management under plan manage
 * model 1, only a principal of its organizational unit may continue. The page then gathers the
 * user's permission ranges and fills the position dropdown and member list for the position's
 * unit. Moving members right removes their relation to the position and puts primary holders into
 * the human resource pool, remembering their IDs in CurrentChangeEmps. Moving selected employees
 * left checks headcount, records history and assigns them to this position. Page state lives in
 * view-state properties so it survives postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.Data;
using Kingdee.Web.UI.WebControls;
//----------------华丽的分割线上为using引用命名空间--------------



namespace HrWebUIV92.OrganizationalManage
{
    ///<summary>
    /// 类名：职位管理人员
    /// </summary>
    public class PositionPlan : KDBasePage
    {
        #region 报表查询条件
        /// <summary>
        /// 职位编码
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPositionNumber;
        /// <summary>
        /// 所有职位Id
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lbPositionMember;
        protected System.Web.UI.WebControls.ImageButton imgBtnFilter;
        protected System.Web.UI.WebControls.LinkButton lbLeft;
        protected System.Web.UI.WebControls.LinkButton lbRight;
        /// <summary>
        /// 选中的员工id
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedEmployeeIDs;
        /// <summary>
        /// Name filter that GetPositionPlanMember trims and passes to the pool employee query each
        /// time the grid binds.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtEmployeeName;
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
        protected System.Web.UI.WebControls.DropDownList ddlPosition;
        /// <summary>
        /// Holds the unit ID as a string; Init_DDLPosition lists that unit's positions and throws
        /// when the field is empty.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdUnitId;
        protected System.Web.UI.WebControls.LinkButton lbRefreshPosition;
        protected System.Web.UI.WebControls.TextBox txtUnitName;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnView;

        #endregion
        #region 属性
        /// <summary>
        /// PositionID属性
        /// </summary>
        protected Guid PositionID
        {
            get
            {
                // A missing entry maps to Guid.Empty; otherwise the stored value is rebuilt from
                // its string form.
                if( this.ViewState[ "PositionID" ] == null )
                {
                    return Guid.Empty;
                }
                return new Guid( this.ViewState[ "PositionID" ].ToString() );
            }
            set
            {
                this.ViewState[ "PositionID" ] = value;
            }
        }
        /// <summary>
        /// 当前登录用户的管理员权限范围
        /// </summary>
        protected string RangCode
        {
            get
            {
                // Built once on the first request as a comma-joined list; an empty string means no
                // non-empty ranges were returned.
                if( ViewState[ "RangCode" ] == null )
                {
                    return "";
                }
                return (ViewState[ "RangCode" ] as string);
            }
            set
            {
                ViewState[ "RangCode" ] = value;
            }
        }
        /// <summary>
        /// 当前处理的员工
        /// </summary>
        protected string CurrentChangeEmps
        {
            get
            {
                // Comma-separated IDs of primary holders moved out of this position during the
                // page's life; the grid query receives it, and lbLeft_Click removes IDs from it
                // again.
                if( this.ViewState[ "CurrentChangeEmps" ] == null )
                {
                    return "";
                }
                return ( string )this.ViewState[ "CurrentChangeEmps" ];
            }
            set
            {
                this.ViewState[ "CurrentChangeEmps" ] = value;
            }
        }
        /// <summary>
        /// 当前登陆的员工ID
        /// </summary>
        protected string CurrentEmployeeId
        {
            get
            {
                if( this.ViewState[ "CurrentEmployeeId" ] == null )
                {
                    // Computed on first read and cached in view state, so later postbacks do not
                    // look up the current employee again.
                    Employee employee = WebUtils.CurrentEmployee;
                    if( employee == null )//内部管理员管理员登陆时
                    {
                        // This marker never equals a GUID string, so the self-move check in
                        // lbRight_Click never matches when no employee is signed in.
                        this.ViewState[ "CurrentEmployeeId" ] = "nullemployee";
                    }
                    else
                    {
                        this.ViewState[ "CurrentEmployeeId" ] = employee.ID.ToString();
                    }
                }

                return this.ViewState[ "CurrentEmployeeId" ].ToString();
            }
            set
            {
                this.ViewState[ "CurrentEmployeeId" ] = value;
            }
        }
        /// <summary>
        /// 是否刷新
        /// </summary>
        protected string IsRefresh
        {
            get
            {
                if( this.ViewState[ "IsRefresh" ] == null )
                {
                    return "false";
                }
                return "true";

            }
            set
            {
                this.ViewState[ "IsRefresh" ] = value;
            }
        }
        /// <summary>
        /// 页面状态
        /// </summary>
        protected string Status
        {
            get
            {
                if( this.ViewState[ "Status" ] == null )
                {
                    return "first";
                }
                return this.ViewState[ "Status" ].ToString();

            }
            set
            {
                this.ViewState[ "Status" ] = value;
            }
        }
        #endregion
        #region 事件处理
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources( typeof(PositionPlan) );

            // Headers are reset on every request, postbacks included.
            dgItemList.Columns[1].HeaderText = HRResource.GetResource("员工姓名","009019030580");
            dgItemList.Columns[2].HeaderText = HRResource.GetResource("原所属职位","009019030584");
            dgItemList.Columns[3].HeaderText = HRResource.GetResource("原所属组织单元","009019030585");

            // Cleared on every request so an alert written on one postback is not emitted again on
            // the next.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                if (Request["positionID"] != null && Request["positionID"] != "")
                {
                    this.PositionID = new Guid(Request["positionID"]);

                    // The principal check runs only when the page is opened with
                    // FromPlanManage=Yes and the plan manage model from BaseInfo is 1.
                    if (Request.QueryString["FromPlanManage"] == "Yes")
                    {
                        //---- 计划员额管理. 负责人才可以查看
                        string planManageModel = BaseInfo.GetPlanManageModel();
                        Position position = Position.GetPosition(this.PositionID);

                        if (planManageModel == "1")
                        {
                            //--- 内部网查看职位
                            User user = WebUtils.CurrentUser;
                            if (!PrincipalPosition.IsPrincipal(user.Owner.ID, position.OrgUnitID))
                            {
                                // A non-principal gets an alert and the window closes; returning
                                // here skips loading ranges, the dropdown, the member list and the
                                // grid.
                                ltscript.Text = "alert('" + HRResource.GetResource("您不是该职位所属组织单元的负责人，不能修改！", "009019030594") + "');" + "window.close();";
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Without positionID the first request ends in an exception.
                    throw new ArgumentNullException("positionID is null");
                }

                //---- 附加权限范围
                Guid listID_Rang;
                // The menu value picks which permission list supplies the ranges: positionsystem
                // uses one fixed list ID and every other value uses the other.
                if( Request[ "menu" ] == "positionsystem" )
                {
                    listID_Rang = new Guid( "CE990C5C-0939-4C44-9942-1BC7BFBC6F70" );
                }
                else
                {
                    listID_Rang = new Guid( "1037690e-e424-4017-8d19-b86876b31161" );
                }
                string[] rangeCodes = WebUtils.GetUserPermissionRanges( listID_Rang );
                foreach( string rang in rangeCodes )
                {
                    if( rang == string.Empty || rang == null )
                    {
                        continue;
                    }
                    // Null and empty ranges are skipped and a comma follows each kept one, so
                    // ranges A and B build 'A,B,'.
                    this.RangCode = this.RangCode + rang + ",";
                }
                if( this.RangCode.Length > 0 )
                {
                    // Cuts the trailing comma, turning 'A,B,' into 'A,B'; an empty result is left
                    // as is.
                    this.RangCode = this.RangCode.Substring( 0, this.RangCode.Length - 1 );
                }

                //--- 设置默认职位
                Position position2 = Position.GetPosition(this.PositionID);
                //---- 公司ID
                hdUnitId.Value = position2.OrganizationalUnit.ID.ToString();
                //--- 职位所属部门
                txtUnitName.Text = position2.OrganizationalUnit.Name;
                //--- 选择职位
                Init_DDLPosition();
                //--- 职位所属人员
                Init_PositionMember();
                // Binds the pool grid, which fetches its rows through dgItemList_GetDataSource.
                dgItemList.DataBind();
            }

        }
        /// <summary>
        /// 取得职位列表
        /// </summary>
        private void Init_DDLPosition()
        {
            this.ddlPosition.Items.Clear();
            if (hdUnitId.Value == null || hdUnitId.Value == "")
            {
                throw new ArgumentNullException("unitId is Null");
            }
            //--- 构件职位Table
            Guid unitID = new Guid(hdUnitId.Value);
            DataTable dataTable = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan.GetPositionListByUnit(unitID);
            Guid companyID = Guid.Empty;//存储组织单元ID					
            // A company header is added whenever a row's companyid differs from the last one seen,
            // so rows must arrive grouped by company; rows with an empty companyid add no header.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                //--- 添加公司
                if (dataTable.Rows[i]["companyid"] != null && dataTable.Rows[i]["companyid"].ToString() != string.Empty
                    && companyID != new Guid(dataTable.Rows[i]["companyid"].ToString()))
                {
                    companyID = new Guid(dataTable.Rows[i]["companyid"].ToString());
                    //--- 设置前导符				
                    string tempStr = "----" + dataTable.Rows[i]["companyname"].ToString();
                    //--- 统一前缀长度
                    int lengthCount = 40 - tempStr.Length;
                    // Pads the header with dashes to 40 characters: '----' plus a 6-character name
                    // is 10 long, so 30 dashes follow; headers already 40 or longer stay unpadded.
                    if (lengthCount > 0)
                    {
                        for (int k = 0; k < lengthCount; k++)
                        {
                            tempStr = tempStr + "-";
                        }
                    }

                    // Header items carry the value company, which the selection code tests so a
                    // header is never taken as a position.
                    ListItem companyPosition = new ListItem(tempStr, "company");
                    this.ddlPosition.Items.Add(companyPosition);

                }
                //--- 添加职位
                ListItem listItem = new ListItem(dataTable.Rows[i]["Name"].ToString(), dataTable.Rows[i]["ID"].ToString());
                //--- 选中当前职位
                if (dataTable.Rows[i]["ID"].ToString() == this.PositionID.ToString())
                {
                    // Matches row IDs against PositionID as strings, so the row's ID text must use
                    // the same format as Guid.ToString for the current position to be preselected.
                    listItem.Selected = true;
                }
                this.ddlPosition.Items.Add(listItem);
            }

            //--- 赋值职位编码
            if (dataTable.Rows.Count > 0)
            {
                if (ddlPosition.SelectedIndex < 0)
                {
                    // With no match the first item is chosen, which is a company header whenever
                    // the first row has a company ID; PositionID and the number box then stay
                    // unchanged.
                    ddlPosition.SelectedIndex = 0;
                }
                if (ddlPosition.SelectedItem.Value != "company")
                {
                    // PositionID follows the selected item, and txtPositionNumber shows that
                    // position's Number value.
                    this.PositionID = new Guid(ddlPosition.SelectedItem.Value);
                    //---- 取得职位编码
                    Position currentPosition = Position.GetPosition(PositionID);
                    this.txtPositionNumber.Text = currentPosition.Number.ToString();
                }

            }
            else
            {
                // A unit with no positions throws instead of showing an empty dropdown.
                throw new ArgumentNullException("No Position");
            }
        }
        /// <summary>
        /// 初始化职位成员
        /// </summary>
        private void Init_PositionMember()
        {
            // Rebuilds from the owners of the current PositionID, so it must run after PositionID
            // is updated.
            this.lbPositionMember.Items.Clear();
            //---- 取得职位成员
            EmployeeCollection employees = GetPositionOwners();
            foreach (Employee emp in employees)
            {
                // Owners without a primary position, or whose primary position is another one, are
                // shown as part-time with a localized suffix.
                if (emp.PrimaryPosition != null)
                {
                    if (emp.PrimaryPosition.ID == this.PositionID)
                    {
                        // Values have the form 'employeeId~Primary' or 'employeeId~PartTime';
                        // lbRight_Click splits on '~' to get the ID and the type.
                        lbPositionMember.Items.Add(new ListItem(emp.Name, emp.ID.ToString() + "~Primary"));
                    }
                    else
                    {
                        lbPositionMember.Items.Add(new ListItem(emp.Name + HRResource.GetResource("（兼职）","009019030589"), emp.ID.ToString() + "~PartTime"));
                    }
                }
                else
                {
                    lbPositionMember.Items.Add(new ListItem(emp.Name + HRResource.GetResource("（兼职）","009019030589"), emp.ID.ToString() + "~PartTime"));
                }
            }
            if (employees.Count > 0)
            {
                // Preselects the first member when there is at least one.
                lbPositionMember.SelectedIndex = 0;
            }

        }

        #endregion

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.ddlPosition.SelectedIndexChanged += new System.EventHandler(this.ddlPosition_SelectedIndexChanged);
            btnView.Click += new System.EventHandler(btnView_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbRefreshPosition.Click += new System.EventHandler(this.lbRefreshPosition_Click);
            this.lbLeft.Click += new System.EventHandler(this.lbLeft_Click);
            this.lbRight.Click += new System.EventHandler(this.lbRight_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            imgCancel.Text = HRResource.GetResource("关闭","009019027624");
            btnView.Text = HRResource.GetResource("查看","009019030593");
        }
        #endregion
        /// <summary>
        /// Moves each selected member out of the position and then refreshes the member list and
        /// the pool grid.
        /// </summary>
        private void lbRight_Click(object sender, System.EventArgs e)
        {
            //--- 更改刷新状态
            this.IsRefresh = "true";

            //--- 获取当前选择处理
            for (int i = 0; i < this.lbPositionMember.Items.Count; i++)
            {
                if (this.lbPositionMember.Items[i].Selected == true)
                {
                    string empID = this.lbPositionMember.Items[i].Value;
                    string[] empType = empID.Split(new char[] { '~' });
                    //--- 如果是自己职位的话则不能移除
                    if (this.CurrentEmployeeId == empType[0])
                    {
                        // Selecting yourself shows an alert and stops the loop: members listed
                        // before you are already moved, those after are not.
                        this.ltscript.Text = "alert('" + HRResource.GetResource("不可以把本人移动到人力资源池中！ ","009019030590") + "');";
                        break;
                    }
                    //--- 插入
                    if (empType[1] == "Primary")
                    {
                        // Only primary holders go into the pool and into CurrentChangeEmps, e.g.
                        // moving A then B gives 'A,B'; every selected member, part-time ones
                        // included, then loses the relation to this position.
                        Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan.InsertEmployee(new Guid(empType[0]), this.PositionID);
                        if (CurrentChangeEmps != "")
                        {
                            CurrentChangeEmps = CurrentChangeEmps + "," + empType[0];
                        }
                        else
                        {
                            CurrentChangeEmps = empType[0];
                        }
                    }
                    //---
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan.DeleteRelation(new Guid(empType[0]), this.PositionID);
                }
            }

            //--- 刷新职位人员
            Init_PositionMember();
            // Rebinding lets the grid query see the IDs just added to CurrentChangeEmps.
            this.dgItemList.DataBind();

        }

        private void lbLeft_Click(object sender, System.EventArgs e)
        {
            if (hdSelectedEmployeeIDs.Value == null && hdSelectedEmployeeIDs.Value == string.Empty)
            {
                return;
            }

            //--- 更改刷新状态
            this.IsRefresh = "true";
            //--- 获取选中的员工列表
            string selectedEmployees = hdSelectedEmployeeIDs.Value;
            // The hidden field holds comma-separated employee GUIDs chosen on the client; empty
            // parts are skipped in the loop.
            string[] employeelist = selectedEmployees.Split(new char[] { ',' });
            //--- 上级职位的编制人数
            Position upLevelPosition = Position.GetPosition(PositionID);
            // The position's Number serves as the headcount limit for the check below.
            int positionNumer = upLevelPosition.Number;
            //--- 记录选择职位的员工总数
            int empCount = upLevelPosition.InNumberOwners.Count;
            // The running count starts from the owners that count toward headcount, or from all
            // owners when the position is the unit principal's.
            if (upLevelPosition.IsOrgUnitPrincipal)
            {
                empCount = upLevelPosition.Owners.Count;
            }
            //---
            for (int i = 0; i < employeelist.Length; i++)
            {
                //--- 如果有选中的员工则处理
                if (employeelist[i] != null && employeelist[i] != string.Empty)
                {
                    Guid empId = new Guid(employeelist[i]);
                    // The headcount check applies only to employees whose work type counts toward
                    // headcount, yet the count rises by one for each moved employee of any type;
                    // with Number 3 and 3 counted owners, the first such employee is refused and
                    // the loop stops, keeping earlier moves.
                    Employee emp = Employee.GetEmployee(empId);
                    //---添加超过编制提示
                    if (EmployeeWorkInfo.IsInPositionNumberType(Int16.Parse(emp.WorkInfo.Type.ToString())) && positionNumer <= empCount)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource("当前职位上的员工总数已经等于职位编制，不可以继续添加员工！ ","009019030591") + "');";
                        break;
                    }
                    //---
                    //--- 取得员工原职位后插入现职位，删除原职位
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan plan = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan.GetPositionPlan(empId);
                    // The plan entry gives the employee's current position; history is written
                    // only when that position differs from this one.
                    EmployeeRecorder recorder = null;
                    bool isInsertHis = false;  //是否写履历的一个条件变量
                    if (this.PositionID != plan.PositionID)
                    {
                        //--- 生成履历
                        isInsertHis = true;//需要记录履历
                        recorder = new EmployeeRecorder();
                        //--- 保存履历中的操作人信息。
                        recorder.OperatorID = WebUtils.CurrentUser.ID;
                        recorder.TakeEffectDate = DateTime.Now.Date;
                        // The recorder notes a move from the old position to this one, dated today
                        // with the current user as operator; it is saved only after the relation
                        // changes below.
                        recorder.ChangePosition(emp, new Position(plan.PositionID), upLevelPosition, HRResource.GetResource("人员调配","009019030557"));
                        //---
                    }

                    //--- 调入职位（插入职位计划）
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan.DeleteEmployee(plan.EmployeeID, plan.PositionID);
                    // Deletes the employee's old plan entry first, then relates the employee to
                    // this position.
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan.InsertRelation(plan.EmployeeID, this.PositionID);
                    //插入任职履历
                    if (isInsertHis)
                    {
                        string cmdText = "SP_HR_InPositionhistoryInfo";
                        IDbDataParameter[] param = new IDbDataParameter[]{
                                                                             DbUtils.MakeInt32InParam("@OptType",31)
                                                                            ,DbUtils.MakeGuidInParam("@EmpID",emp.ID)
                                                                            ,DbUtils.MakeDateTimeInParam("@AppDate",DateTime.Parse(DateTime.Now.ToShortDateString()))
                                                                            ,DbUtils.MakeGuidInParam("@EnterType",Guid.Empty)
                                                                         };
                        // Runs the position history procedure with operation type 31, the
                        // employee, today's date with the time removed by the short-date round
                        // trip, and an empty enter type.
                        DbUtils.RunStoredProcedure(cmdText, param);
                    }
                    if (recorder != null)
                    {
                        recorder.Record();
                    }
                    //--- 移除缓存数据
                    int position = this.CurrentChangeEmps.IndexOf(employeelist[i]);
                    if (position == 0)
                    {
                        if (this.CurrentChangeEmps.Length == employeelist[i].Length)
                        {
                            this.CurrentChangeEmps = "";
                        }
                        else
                        {
                            this.CurrentChangeEmps = this.CurrentChangeEmps.Remove(position, employeelist[i].Length + 1);
                        }
                    }
                    else if (position > 0)
                    {
                        this.CurrentChangeEmps = this.CurrentChangeEmps.Remove(position - 1, employeelist[i].Length + 1);
                    }

                    //--- 加载职位成员
                    empCount++;
                }
            }

            // Reloads members and rebinds the grid so both lists show the moves.
            Init_PositionMember();
            dgItemList.DataBind();
        }

        private void btnView_Click(object sender, System.EventArgs e)
        {
            string employeeName = txtEmployeeName.Text;
            if (employeeName.Trim() == "")
            {
                employeeName = "";
            }

            // Rebinding reruns GetPositionPlanMember, which reads and trims the name filter
            // itself.
            this.dgItemList.DataBind();
        }

        private void ddlPosition_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ddlPosition.SelectedIndex >= 0)
            {
                // Choosing a company header leaves PositionID unchanged and shows an alert
                // instead.
                if (this.ddlPosition.SelectedItem.Value != "company")
                {
                    // Switching position updates PositionID, the Number box and the member list;
                    // the pool grid is not rebound here.
                    this.PositionID = new Guid(ddlPosition.SelectedItem.Value);
                    //---- 取得职位编码
                    Position currentPosition = Position.GetPosition(PositionID);
                    this.txtPositionNumber.Text = currentPosition.Number.ToString();
                    //--- 加载职位成员
                    Init_PositionMember();
                }
                else
                {
                    this.ltscript.Text = "alert('" + HRResource.GetResource("请选择职位节点！ ","009019030198") + "');";
                }

            }
        }

        /// <summary>
        /// Relists positions for the unit in hdUnitId and reloads members; PositionID may change to
        /// whichever item ends up selected.
        /// </summary>
        private void lbRefreshPosition_Click(object sender, EventArgs e)
        {

            //--- 构件职位Table
            Init_DDLPosition();
            //--- 加载职位成员
            Init_PositionMember();
        }

        private void dgItemList_GetDataSource(object sender, EventArgs e)
        {
            KDGrid grid = (KDGrid)sender;
            grid.DataSource = this.GetPositionPlanMember();
            // EmployeeID is the key of each row in the returned list.
            grid.DataKeyField = "EmployeeID";
        }
        /// <summary>
        /// 取得职位计划人员
        /// </summary>
        /// <returns></returns>
        protected System.Collections.ArrayList GetPositionPlanMember()
        {
            string employeeName = txtEmployeeName.Text;
            // Whitespace-only input becomes an empty filter; any other input is trimmed before it
            // is passed along with CurrentChangeEmps to the employee query.
            if (employeeName.Trim() == "")
            {
                employeeName = "";
            }
            else
            {
                employeeName = employeeName.Trim();
            }

            return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.PositionPlan.GetEmployeeList(employeeName, this.CurrentChangeEmps);

        }
        protected EmployeeCollection GetPositionOwners()
        {
            Position position = Position.GetPosition(PositionID);
            if (position == null)
            {
                // Yields null when GetPosition finds no position; otherwise it returns that
                // position's owners.
                return null;
            }
            return position.Owners;
        }
    }
}
