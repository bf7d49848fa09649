/*
 * Shows the process-management scores of a manager's subordinates in a grid, with a period and
 * employee filter and a delete action. Page_Load either fixes the page to one executor and period
 * taken from the query string, or fills an employee list from the current user's subordinates and
 * picks that employee's periods through select_one. Every grid refresh goes through
 * dgItemList_DataSource, which builds SQL from the hidden date range, the quoted ID list and flags
 * kept in ViewState. Button and dropdown handlers change those flags or dates and then rebind. The
 * bound rows feed GetAverageMark.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using KDGrid = Kingdee.Web.UI.WebControls.KDGrid;

namespace HrWebUIV92.MyPlan
{
    /// <summary>
    /// 绩效过程管理评分查看
    /// </summary> 
    public class MyPlan_MarkView : KDBasePage
    {
        /// <summary>
        /// Banner control whose text is set to the localized page title on every load.
        /// </summary>
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected KDGrid dgItemList;
        /// <summary>
        /// Start of the date range as a date string. It is read back on postback and passed through
        /// SqlDate before it goes into the SQL.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        /// <summary>
        /// End of the date range. Page_Load moves it forward when it falls before hdDate.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
        /// <summary>
        /// Hidden flag that Page_Load resets to "no" on every request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden isOver;
        protected System.Web.UI.HtmlControls.HtmlInputHidden isNoSolution;
        /// <summary>
        /// Reset to "no" on each load. select_one sets it to "yes" when the chosen employee has no
        /// periods.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden isNoPeriod;
        /// <summary>
        /// Holds the current user name, not an employee ID. It is set only on first load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden CurEmpID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden BackTime;
        protected System.Web.UI.HtmlControls.HtmlInputHidden selectedid;
        /// <summary>
        /// A non-empty value means a query condition is waiting in Session["MarkView_Query"]. The
        /// dropdown handlers clear it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
        /// <summary>
        /// Record ID posted by the client for lbDelete_Click. It must parse as a GUID, or the click
        /// does nothing.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden recordID;
        protected System.Web.UI.WebControls.LinkButton lbQuery;
        protected System.Web.UI.WebControls.LinkButton lbSingelSelect;
        protected System.Web.UI.WebControls.LinkButton lbDelete;
        protected System.Web.UI.WebControls.LinkButton lbAllSelect;
        protected System.Web.UI.WebControls.LinkButton lbTimeChange;
        protected System.Web.UI.WebControls.Label lbAverage_mark;
        /// <summary>
        /// Script text that the markup emits. It is cleared on each load, so an alert shows only on
        /// the request that set it.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Literal ltscript_drpEmp;
        protected System.Web.UI.WebControls.DropDownList drpEmp;
        protected System.Web.UI.WebControls.DropDownList drpPeriod;

        /// <summary>
        /// 是否表示只有一个执行人；当为真时，显示执行人信息；当为假时，不显示执行人信息
        /// </summary>
        protected bool isOnlyOne=true;
        /// <summary>
        /// Comma-separated, single-quoted employee IDs used inside SQL IN clauses, for example
        /// 'id1','id2'. It is built on first load and carried across postbacks in ViewState.
        /// </summary>
        protected string empid_list="";
        /// <summary>
        /// Set to 1 only by lbQuery_Click. Page_Load resets it to 0, so it lasts for one request.
        /// </summary>
        protected int m_flag_Query;
        /// <summary>
        /// A value of 1 selects the all-subordinates query. It is restored from
        /// ViewState["SelectAll"] on postback.
        /// </summary>
        protected int m_flag_SelectAll;
        /// <summary>
        /// True only on the first request of the fixed single-executor view. It is not kept in
        /// ViewState, so postbacks see false.
        /// </summary>
        protected bool Exterior;
        protected string drpEmp_selected ;//下拉列表选择的值
        protected string drpPeriod_selected;//下拉列表选择的值
        /// <summary>
        /// Employees bound to drpEmp. It is filled only on first load and is not kept between
        /// requests.
        /// </summary>
        protected EmployeeCollection _emps;

        /// <summary>
        /// Resets the per-request flags first, then either sets up the page on first load or
        /// restores state and rebinds on postback. On postback, this bind runs before any click or
        /// change handler, and those handlers rebind afterwards.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(MyPlan_MarkView));
            MyBanner1.text = HRResource.GetResource("过程管理评分查看", "009036039794");
            isOver.Value = "no";
            isNoSolution.Value = "no";
            isNoPeriod.Value = "no";
            m_flag_Query = 0;
            m_flag_SelectAll = 0;
            this.isOnlyOne = true;//最开始的时候只表示选择一个执行人
            this.ltscript.Text = "";
            if (!IsPostBack)
            {

                // StartTime chooses the mode: missing or empty means the fixed single-executor
                // view, anything else means the team view. periodId and ExecutorID may preselect a
                // period and an employee.
                string BeginTime = HttpContext.Current.Request.QueryString["StartTime"];
                string PeriodID = HttpContext.Current.Request.QueryString["periodId"];         
                string ExecutorID = HttpContext.Current.Request.QueryString["ExecutorID"];
                 
                CurEmpID.Value = WebUtils.GetCurrentUserName();
                // The current user's owning employee. Its subordinates fill the team list.
                Employee empCurrent = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).Owner;

                this._emps = new EmployeeCollection();
                // Table of subordinates. Only its EM_ID column is read below.
                DataTable dt_emp = ProcessManager.GetUnderling(empCurrent);

               



                // Single-executor view. ExecutorID must then be a GUID string, because new Guid
                // throws on null or malformed text.
                if (BeginTime == null || BeginTime == String.Empty)     //过程管理查看
                {
                    this._emps.Clear();
                    Employee ee = new Employee(new Guid(ExecutorID));
                    this._emps.Add(ee);
                    // The ID list holds only this one employee, for example 'id1'.
                    empid_list = "'" + ee.ID.ToString() + "'";
                    this.ViewState["empid_list"] = empid_list;

                    this.drpEmp.DataValueField = "ID";
                    this.drpEmp.DataTextField = "Name";
                    this.drpEmp.DataSource = this._emps;
                    this.drpEmp.DataBind();

                    // Sets the date range and locks both dropdowns when a period is given.
                    ExteriorDataSource(ExecutorID, PeriodID);
                    // Set before the grid bind at the end of this branch, so the first query takes
                    // the single-executor SQL branch.
                    Exterior = true;

                }
                else          //我的团队中的过程管理查看(打开页面)
                {
                    // Team view with at least one subordinate. When there are none, the else
                    // branch emits f_return() and returns before any grid binding.
                    if (dt_emp.Rows.Count > 0)
                    {
                        for (int i= 0; i < dt_emp.Rows.Count; i++)
                        {
                            // Each EM_ID must be a GUID string.
                            Employee emp = Employee.GetEmployee(new Guid(dt_emp.Rows[i]["EM_ID"].ToString()));

                            this._emps.Add(emp);
                        }
                        this.drpEmp.DataValueField = "ID";
                        this.drpEmp.DataTextField = "Name";
                        this.drpEmp.DataSource = this._emps;
                        this.drpEmp.DataBind();


                        // Joins the IDs into quoted, comma-separated form. With two employees the
                        // result is 'id1','id2'.
                        foreach (Employee em in _emps)
                        {
                            string emp_id = em.ID.ToString();
                            if (empid_list == "")
                            {
                                empid_list = "'" + emp_id + "'";
                            }
                            else
                            {
                                empid_list = empid_list + ",'" + emp_id + "'";
                            }
                        }
                        this.ViewState["empid_list"] = empid_list;

                        // Preselects the employee named in the query string when it is in the
                        // list. Otherwise the first item stays selected.
                        if (ExecutorID != null && ExecutorID != String.Empty)
                        {

                            for (int i = 0; i < this.drpEmp.Items.Count; i++)
                            {
                                if (this.drpEmp.Items[i].Value == ExecutorID)
                                {
                                    this.drpEmp.ClearSelection();
                                    this.drpEmp.SelectedIndex = i;
                                    break;
                                }
                            }

                        }

                        // Fills the period list for the selected employee and sets the date range
                        // from its first period.
                        select_one();
                    }
                    else
                    {
                        this.ltscript.Text = "f_return();";
                        return;
                    }
                }


                // Registers attribute names time and empid against the StartTime and ExecutorID
                // columns before the first bind.
                this.dgItemList.RegisteRequireGenerateAttribute("time", "StartTime");
                this.dgItemList.RegisteRequireGenerateAttribute("empid", "ExecutorID");
                this.dgItemList.DataBind();
            }
            else
            {
                // Restores the flags and the ID list saved by earlier requests, because fields are
                // rebuilt on every request.
                if (this.ViewState["SelectAll"] != null)
                {
                    m_flag_SelectAll = int.Parse(this.ViewState["SelectAll"].ToString());
                }
                if (this.ViewState["isOnlyOne"] != null)
                {
                    isOnlyOne = bool.Parse(this.ViewState["isOnlyOne"].ToString());
                }
                if (this.ViewState["empid_list"] != null)
                {
                    empid_list = this.ViewState["empid_list"].ToString();
                }

                // Both hidden dates must parse here. If the start is after the end, the end
                // becomes one month after the start: a start one week past the end gives an end
                // one month past the start.
                if (DateTime.Parse(hdDate.Value) > DateTime.Parse(hdDate1.Value))
                {
                    hdDate1.Value = DateTime.Parse(hdDate.Value).AddMonths(1).ToString("yyyy/MM/dd");
                }
                this.dgItemList.DataBind();
            }
        }


        /// <summary>
        /// Sets up the fixed single-executor view. Without a period, the range runs from one month
        /// before today to today. With a period, the range comes from the period's ValidFrom and
        /// ValidTo, the period list comes from the reporter for that employee, and both dropdowns
        /// are disabled. PeriodID is tested only for null, so an empty string reaches new Guid and
        /// throws.
        /// </summary>
        protected void ExteriorDataSource( string ExecutorID, string PeriodID)
        {
            Employee emp = new Employee(new Guid(ExecutorID));
            #region 查询条件表达式


            if (PeriodID == null)
            {
                hdDate1.Value = DateTime.Today.ToShortDateString();
                hdDate.Value = DateTime.Today.AddMonths(-1).ToShortDateString();

            }
            else
            {
                System.DateTime beginTime = Period.GetPeriod(new Guid(PeriodID)).ValidFrom;
                System.DateTime endTime = Period.GetPeriod(new Guid(PeriodID)).ValidTo;
                hdDate.Value = beginTime.ToShortDateString();
                hdDate1.Value = endTime.ToShortDateString();
                this.drpPeriod.DataValueField = "ID";
                this.drpPeriod.DataTextField = "Name";
                this.drpPeriod.DataSource = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.ProcessManageReporter.GetPeriod(emp);
                this.drpPeriod.DataBind();

                // Matches the list item against the period's own Id string, then selects it. If no
                // item matches, the list keeps its default selection.
                string PeriodIDStr = Period.GetPeriod(new Guid(PeriodID)).Id.ToString();
                for (int i = 0; i < this.drpPeriod.Items.Count; i++)
                {
                    if (this.drpPeriod.Items[i].Value == PeriodIDStr)
                    {
                        this.drpPeriod.ClearSelection();
                        this.drpPeriod.SelectedIndex = i;
                        break;
                    }
                }

                this.drpEmp.Enabled = false;
                this.drpPeriod.Enabled = false;

            }
            #endregion
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit, so that the Load and control handlers
        /// are attached before the load phase.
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
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.lbAllSelect.Click += new System.EventHandler(this.lbAllSelect_Click);
            this.lbSingelSelect.Click += new System.EventHandler(this.lbSingelSelect_Click);
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.lbTimeChange.Click += new System.EventHandler(this.lbTimeChange_Click);
            this.drpEmp.SelectedIndexChanged += new System.EventHandler(this.drpEmp_SelectedIndexChanged);
            this.drpPeriod.SelectedIndexChanged += new System.EventHandler(this.drpPeriod_SelectedIndexChanged);

            this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// 将日期值规范为可安全拼入查询的格式
        /// </summary>
        private static string SqlDate(string value)
        {
            // Returns the value as yyyy/MM/dd in invariant culture, or an empty string when it
            // does not parse as a date. Either way, the quoted SQL literal gets a fixed format
            // instead of the user's culture format.
            DateTime date;
            if (DateTime.TryParse(value, out date))
            {
                return date.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            }
            return "";
        }
      
        /// <summary>
        /// 获取过程管理评分的数据
        /// </summary>
        /// <returns></returns>
        protected DataTable dgItemList_DataSource()
        {
            // Builds and runs the score query for the current state. There are three SQL shapes: a
            // stored condition, one executor, or all IDs. Three paths then choose the result: the
            // query button, select-all, or the default path. Each path may also change dropdown
            // visibility, isOnlyOne and the selected employee.
            string ExecutorID = HttpContext.Current.Request.QueryString["ExecutorID"];
            string strSqlTime = "";
            string strSqlMark = "";
            string strSqlExeID = "";
            // Records the posted selections. drpEmp_selected and drpPeriod_selected stay unset
            // until this method runs in the request.
            if (drpEmp.Items.Count != 0 && drpEmp.SelectedItem.Value != "")
            {
                drpEmp_selected = drpEmp.SelectedItem.Value;
            }
            if (drpPeriod.Items.Count != 0 && drpPeriod.SelectedItem.Value != "")
            {
                drpPeriod_selected = drpPeriod.SelectedItem.Value;
            }
            
            string strMySubordinatesID;
            Employee currentEmp = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).Owner;
            strMySubordinatesID = currentEmp.ID.ToString();

            // Both dates are normalized by SqlDate, and an unparseable date becomes an empty
            // literal.
            string dateFrom = SqlDate(this.hdDate.Value);
            string dateTo = SqlDate(hdDate1.Value);

            // Shared FROM/WHERE tail. It keeps undeleted records of executors in empid_list whose
            // span overlaps the range: StopTime >= from and StartTime <= to. For example, a record
            // that starts before the range and ends inside it is included.
            string strFromTable = @"	From HM_EM_ProcessManage,
								 HM_Employees
									Where HM_Employees.EM_ID=HM_EM_ProcessManage.ExecutorID
										  AND HM_EM_ProcessManage.DeletedFlag=0
										  AND (HM_EM_ProcessManage.ExecutorID in 
									(" + this.empid_list + ")) and StopTime>='" + dateFrom
                + "' and StartTime<='" + dateTo + "'";
            //不加执行人使用
            strSqlTime = "Select top 100 percent HM_EM_ProcessManage.StartTime " + strFromTable;
            // Companion queries over the same filter. They are only passed to the reporter's
            // executor-count and time-order calls.
            strSqlExeID = "Select top 100 percent HM_EM_ProcessManage.ExecutorID " + strFromTable;
            // 条件取查询页（MarkView_Query）留在服务器上的，回传的 Condition 只表示已查询
            string strWhere = Condition.Value.Trim() != "" ? Convert.ToString(Session["MarkView_Query"]).Replace("*", "'") : "";
            string strSql = "";
            if (strWhere.Trim() != "")	//根据条件查询
            {
                // Condition branch: the shared filter plus the stored condition, with no ORDER BY.
                strSql = strFromTable + " and " + strWhere.Trim();
                strSqlMark = @"Select HM_EM_ProcessManage.RecordID,
									HM_Employees.Name AS ExecutorName,
									HM_EM_ProcessManage.ExecutorID,
								    HM_EM_ProcessManage.StartTime, 
									HM_EM_ProcessManage.StopTime,
									HM_EM_ProcessManage.Mark,            
									HM_EM_ProcessManage.MarkType " + strSql;

                strSqlTime += " and " + strWhere.Trim();
                strSqlExeID += " and " + strWhere.Trim();
            }
            else if (this.isOnlyOne || Exterior)
            {
                strSqlMark = @"
							 Select HM_EM_ProcessManage.RecordID,
									HM_Employees.Name AS ExecutorName,
									HM_EM_ProcessManage.ExecutorID,
								    HM_EM_ProcessManage.StartTime, 
									HM_EM_ProcessManage.StopTime,
									HM_EM_ProcessManage.Mark,            
									HM_EM_ProcessManage.MarkType

										From HM_EM_ProcessManage,
											 HM_Employees        
											Where HM_Employees.EM_ID=HM_EM_ProcessManage.ExecutorID
												  AND HM_EM_ProcessManage.DeletedFlag=0
												  AND HM_EM_ProcessManage.ExecutorID='"
                                           + this.drpEmp.SelectedItem.Value + "' and HM_EM_ProcessManage.StopTime>='" + dateFrom
                                           + "' and HM_EM_ProcessManage.StartTime<='" + dateTo + "'"
                                           + @" order by HM_EM_ProcessManage.StartTime DESC";
            }
            else
            {
                // All-IDs branch. It orders records by executor, then by StartTime descending
                // within each executor.
                strSqlMark = @"
							 Select HM_EM_ProcessManage.RecordID,
									HM_Employees.Name AS ExecutorName,
									HM_EM_ProcessManage.ExecutorID,
								    HM_EM_ProcessManage.StartTime, 
									HM_EM_ProcessManage.StopTime,
									HM_EM_ProcessManage.Mark,            
									HM_EM_ProcessManage.MarkType
									
										From HM_EM_ProcessManage,
											 HM_Employees        
									Where HM_Employees.EM_ID=HM_EM_ProcessManage.ExecutorID 
											AND HM_EM_ProcessManage.DeletedFlag=0
											AND HM_EM_ProcessManage.ExecutorID in 
									(" + this.empid_list + ")"
											+ "	AND   HM_EM_ProcessManage.StopTime>='" + dateFrom
                                            + "' and HM_EM_ProcessManage.StartTime<='" + dateTo + "'"
                                            + @" order by HM_EM_ProcessManage.ExecutorID,
									 HM_EM_ProcessManage.StartTime DESC";
                  
                
              
            }

            if (strSqlMark == "")
            {

                return null;
            }
           
            #region 过程管理查看(界面的查询按钮功能实现)
            // Query-button path. It runs strSqlMark, counts executors, and writes the range back
            // from the time-order table.
            if (this.m_flag_Query == 1)
            { 
                DataTable statusDataTable = ProcessManageReporter.GetDataTable(strSqlMark);
                if ((statusDataTable != null) && (statusDataTable.Rows.Count != 0))
                {
                    string EndTime = "";
                    string StartTime = "";
                    DataTable NumOfList = ProcessManageReporter.GetExecutorNum(strSqlExeID);
                    DataTable OrderOfTimes = ProcessManageReporter.GetTimeOrder(strSqlTime);
                    //---判定是否为一个执行人
                    if (NumOfList.Rows.Count > 1)
                    {
                        this.drpEmp.Visible = false;
                        this.drpPeriod.Visible = false;
                        this.lbAverage_mark.Visible = false;
                        this.isOnlyOne = false;
                        this.ViewState["isOnlyOne"] = isOnlyOne;

                        string FirstExecutor = NumOfList.Rows[0]["ExecutorID"].ToString();
                        for (int i = 0; i < this.drpEmp.Items.Count; i++)
                        {
                            if (this.drpEmp.Items[i].Value == FirstExecutor)
                            {
                                this.drpEmp.ClearSelection();
                                this.drpEmp.SelectedIndex = i;
                                this.drpEmp.SelectedItem.Value = FirstExecutor;
                                break;
                            }
                        }
                        
                    }
                    else
                    {
                        this.drpEmp.Visible = true;
                        this.drpPeriod.Visible = true;
                        this.lbAverage_mark.Visible = true;
                        this.isOnlyOne = true;
                        this.ViewState["isOnlyOne"] = isOnlyOne;
                        this.m_flag_SelectAll = 0;
                        this.ViewState["SelectAll"] = 0;

                        string FirstExecutor = NumOfList.Rows[0]["ExecutorID"].ToString();
                        for (int i = 0; i < this.drpEmp.Items.Count; i++)
                        {
                            if (this.drpEmp.Items[i].Value == FirstExecutor)
                            {
                                this.drpEmp.ClearSelection();
                                this.drpEmp.SelectedIndex = i;
                                this.drpEmp.SelectedItem.Value = FirstExecutor;
                                break;
                            }
                        }
                        
                        select_one();
                    }
                    //---判定选择开始的时间范围
                    if (OrderOfTimes.Rows.Count > 0)
                    {
                        StartTime = OrderOfTimes.Rows[0]["StartTime"].ToString();
                        int m = OrderOfTimes.Rows.Count - 1;
                        EndTime = OrderOfTimes.Rows[m]["StopTime"].ToString();

                    }
                    this.hdDate.Value = DateTime.Parse(StartTime).ToString("yyyy/MM/dd");
                    this.hdDate1.Value = DateTime.Parse(EndTime).ToString("yyyy/MM/dd");
                    return statusDataTable;
                }
                else
                {
                    // An empty or null result hides the filters and queues a localized alert. The
                    // table is still returned.
                    this.drpEmp.Visible = false;
                    this.drpPeriod.Visible = false;
                    this.lbAverage_mark.Visible = false;
                    this.ltscript.Text = "alert('" + HRResource.GetResource(" 该查询结果为空！ ", "009036039799") + "');";
                    return statusDataTable;
                }
            }

            #endregion
            #region 绩效管理中我的团队的查询-->查看所有下属的评分業績管理中点击紹效管理评分进入 2007-9-14
            // Select-all path. It saves the flag and isOnlyOne false in ViewState, so later
            // postbacks stay in this view. It uses the shared filter for every ID in the list,
            // ordered by executor and then by newest start.
            if (this.m_flag_SelectAll == 1)
            {
                this.ViewState["SelectAll"] = m_flag_SelectAll;
                this.ViewState["isOnlyOne"] = false;
                this.lbAverage_mark.Visible = false;
                string strSql_AllSelect = @"Select HM_EM_ProcessManage.RecordID,
												HM_Employees.Name AS ExecutorName,
												HM_EM_ProcessManage.ExecutorID,
												HM_EM_ProcessManage.StartTime, 
												HM_EM_ProcessManage.StopTime,
												HM_EM_ProcessManage.Mark,            
												HM_EM_ProcessManage.MarkType " + strFromTable + " order by HM_EM_ProcessManage.ExecutorID ,"
            							  + "			HM_EM_ProcessManage.StartTime DESC";

                DataTable statusDataTable = ProcessManageReporter.GetDataTable(strSql_AllSelect);
                if ((statusDataTable != null) && (statusDataTable.Rows.Count != 0))
                {
                    // Moves the drpEmp selection to the executor of the first row, when that
                    // executor is in the list.
                    string FirstExecutor = statusDataTable.Rows[0]["ExecutorID"].ToString();
                    for (int i = 0; i < this.drpEmp.Items.Count; i++)
                    {
                        if (this.drpEmp.Items[i].Value == FirstExecutor)
                        {
                            this.drpEmp.ClearSelection();
                            this.drpEmp.SelectedIndex = i;
                            this.drpEmp.SelectedItem.Value = FirstExecutor;
                            break;
                        }
                    }
                }
                return statusDataTable;
            }
           
            #endregion
            // Default path. It runs whichever SQL shape was chosen above.
            DataTable dt = ProcessManageReporter.GetDataTable(strSqlMark);

            // With a stored condition, the executor count decides the view. More than one executor
            // hides the filters. Exactly one executor with rows reloads the periods for the
            // selected employee.
            if (strWhere.Trim() != "")	//根据条件查询
            {
                DataTable Num_dt = ProcessManageReporter.GetExecutorNum(strSqlExeID);
                if (Num_dt.Rows.Count > 1)
                {

                    this.isOnlyOne = false;
                    this.ViewState["isOnlyOne"] = isOnlyOne;
                    this.drpEmp.Visible = false;
                    this.drpPeriod.Visible = false;
                    this.lbAverage_mark.Visible = false;

                }
                else if (dt.Rows.Count != 0)//drpEmp.F_SetSelect只能跨两个层次使用插件控件，故要用循环。
                {
                    select_one();
                }
            }
            // Shows the filters only while isOnlyOne is still true, and points drpEmp at the first
            // row's executor.
            if (dt.Rows.Count != 0)
            {
                if (isOnlyOne == true)
                {
                    this.drpEmp.Visible = true;
                    this.drpPeriod.Visible = true;
                    this.lbAverage_mark.Visible = true;
                }
                string FirstExecutor = dt.Rows[0]["ExecutorID"].ToString();
                for (int i = 0; i < this.drpEmp.Items.Count; i++)
                {
                    if (this.drpEmp.Items[i].Value == FirstExecutor)
                    {
                        this.drpEmp.ClearSelection();
                        this.drpEmp.SelectedIndex = i;
                        this.drpEmp.SelectedItem.Value = FirstExecutor;
                        break;
                    }
                }
                
            }
            return dt;
        }

        /// <summary>
        /// 过程管理评分查看
        /// </summary>
        private void dgItemList_GetDataSource(object sender, System.EventArgs e)
        {
            // Grid data callback. A null table leaves the grid source unset, but the headers and
            // key field are still set.
            KDGrid Datagrid1 = (KDGrid)sender;
            DataTable dt;
            dt = dgItemList_DataSource();
            if (dt != null)
            {
                try
                {
                    Datagrid1.DataSource = dt;
                    // Also sets the average label from the same table that the grid shows.
                    GetAverageMark(dt);
                }
                catch (Exception e1)
                {
                    // Any failure while assigning the source or averaging is replaced by this
                    // generic exception, and the original error is not passed on.
                    throw new Exception("dgItemList_GetDataSource is error!");
                }
            }
            // Columns 1 to 5 get localized headers, so the grid must define at least six columns.
            Datagrid1.Columns[1].HeaderText = HRResource.GetResource("执行人", "009036039768");
            Datagrid1.Columns[2].HeaderText = HRResource.GetResource("开始时间", "009036039782");
            Datagrid1.Columns[3].HeaderText = HRResource.GetResource("结束时间", "009036039783");
            Datagrid1.Columns[4].HeaderText = HRResource.GetResource("过程管理评分", "009036039797");
            Datagrid1.Columns[5].HeaderText = HRResource.GetResource("分制", "009036039798");
            // RecordID is the key field of each grid row.
            Datagrid1.DataKeyField = "RecordID";
        }

        /// <summary>
        /// 获得执行人过去时间范围内的所有评估分的平均数
        /// </summary>
        /// <param name="dgItemList">返回的数据集</param>
        protected void GetAverageMark(DataTable dgItemList)
        {
            // Sums the marks that are not -1 but divides by the full row count, and shows two
            // decimals. For example, marks 80, -1 and 90 give 170 / 3 = 56.67. No rows or a null
            // table show 0.00.
            decimal mark = 0;
            decimal AverageMark = 0;
            int rowCount = 0;
            if (dgItemList != null)
            {
                rowCount = dgItemList.Rows.Count;
                if (rowCount != 0)
                {
                    for (int i = 0; i != dgItemList.Rows.Count; i++)
                    {
                        if (decimal.Parse(dgItemList.Rows[i]["Mark"].ToString()) != -1)
                        {
                            mark += decimal.Parse(dgItemList.Rows[i]["Mark"].ToString());
                        }

                    }
                    AverageMark = mark / (decimal)rowCount;
                    lbAverage_mark.Text = AverageMark.ToString("0.00");
                }
                else
                {
                    lbAverage_mark.Text = "0.00";
                }

            }
            else
            {
                lbAverage_mark.Text = "0.00";
            }

        }
        /// <summary>
        ///显示实际评分,-1表示未评分
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected string GetMark(object obj)
        {
            // Returns the mark as text when it is greater than -1. Otherwise it returns the
            // localized unscored text.
            string MarkString = HRResource.GetResource("未评分", "009036039800");
            float MarkFloat = (float)obj;
            string MarkStr = MarkFloat.ToString();
            if (obj != null)
            {
                if (decimal.Parse(MarkStr) > -1)
                {
                    MarkString = MarkStr;
                }
                return MarkString;
            }
            else
            {
                return "Error";
            }
        }

        private void drpEmp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // An employee change drops any stored query condition and returns to the
            // single-executor view before rebinding.
            Condition.Value = "";
            this.ViewState["isOnlyOne"] = true;
            this.isOnlyOne = true;
            // Re-selects the employee recorded by dgItemList_DataSource, when that ran earlier in
            // this request, before the periods are reloaded.
            if (drpEmp_selected != "")
            {
                for (int i = 0; i < this.drpEmp.Items.Count; i++)
                {
                    if (this.drpEmp.Items[i].Value == drpEmp_selected)
                    {
                        this.drpEmp.ClearSelection();
                        this.drpEmp.SelectedIndex = i;
                        break;
                    }

                }
            }
            select_one();
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Rebuilds drpPeriod from every period of every solution of the selected employee, and
        /// preselects the first period. The date range is set from that period. Without any period,
        /// the range ends at the StartTime query value (or today) and starts one month earlier.
        /// </summary>
        protected void select_one()
        {
            string BeginTime = HttpContext.Current.Request.QueryString["StartTime"];
            // drpEmp must have a selected item whose value is a GUID.
            Employee emp = Employee.GetEmployee(new Guid(this.drpEmp.SelectedItem.Value));
            System.Collections.ArrayList solutionlist = Objective.GetSolutionsListAll(emp.ID);
            this.drpPeriod.Items.Clear();
            if (solutionlist.Count > 0)
            {
                bool selected = false;
                foreach (Solution solution in solutionlist)
                {
                    System.Collections.ArrayList pal = solution.Periods;
                    foreach (Period pd in pal)
                    {
                        // Item text is the solution name plus the period's ValidFrom and ValidTo
                        // as short dates, with localized bracket text. The value is the period Id.
                        System.Web.UI.WebControls.ListItem it = new System.Web.UI.WebControls.ListItem(solution.Name + HRResource.GetResource("从[", "009036039801") + pd.ValidFrom.ToShortDateString() + HRResource.GetResource("]至[", "009036039802") + pd.ValidTo.ToShortDateString() + "]", pd.Id.ToString());
                        if (!selected)
                        {
                            it.Selected = true;
                            selected = true;
                        }
                        this.drpPeriod.Items.Add(it);
                    }
                }
            }
            if (this.drpPeriod.Items.Count > 0)
            {
                Period per = Period.GetPeriod(new Guid(this.drpPeriod.SelectedValue));
                DateTime beginTime = per.ValidFrom;
                DateTime endTime = per.ValidTo;
                this.hdDate.Value = beginTime.ToShortDateString();
                this.hdDate1.Value = endTime.ToShortDateString();

            }
            else
            {
                // With no period, a StartTime query value that is present must parse as a date.
                DateTime baseTime = (BeginTime == null || BeginTime == String.Empty) ? DateTime.Today : DateTime.Parse(BeginTime);
                hdDate1.Value = baseTime.ToShortDateString();
                hdDate.Value = baseTime.AddMonths(-1).ToShortDateString();
                this.isNoPeriod.Value = "yes";
            }
        }

        /// <summary>
        /// Returns to the single-employee view. It clears select-all and any stored condition in
        /// both fields and ViewState, re-selects the recorded employee, reloads its periods and
        /// rebinds.
        /// </summary>
        private void lbSingelSelect_Click(object sender, System.EventArgs e)
        {
            this.drpEmp.Visible = true;
            this.drpPeriod.Visible = true;
            this.ViewState["isOnlyOne"] = true;
            this.ViewState["SelectAll"] = 0;
            this.Condition.Value = "";
            this.ViewState["isOnlyOne"] = true;
            this.isOnlyOne = true;
            m_flag_SelectAll = 0;
            if (drpEmp_selected != "")
            {
                for (int i = 0; i < this.drpEmp.Items.Count; i++)
                {
                    if (this.drpEmp.Items[i].Value == drpEmp_selected)
                    {
                        this.drpEmp.ClearSelection();
                        this.drpEmp.SelectedIndex = i;
                        break;
                    }

                }
            }
            select_one();
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Switches to the all-subordinates view for this bind. The average label is blanked after
        /// the bind, because the bind callback has just set it.
        /// </summary>
        private void lbAllSelect_Click(object sender, System.EventArgs e)
        {
            this.drpEmp.Visible = false;
            this.drpPeriod.Visible = false;
            m_flag_SelectAll = 1;
            this.dgItemList.DataBind();
            this.lbAverage_mark.Text = "";
        }
        /// <summary>
        /// The flag only lasts through this bind, because Page_Load resets it on the next request.
        /// </summary>
        private void lbQuery_Click(object sender, System.EventArgs e)
        {
            this.m_flag_Query = 1;
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Writes 0 to the stored select-all flag and rebinds with the dates posted back.
        /// </summary>
        private void lbTimeChange_Click(object sender, System.EventArgs e)
        {
            this.ViewState["SelectAll"] = 0;
            this.dgItemList.DataBind();
        }

        /// <summary>
        /// Sets the range from the chosen period and rebinds. While a stored condition is active,
        /// it first restores the period recorded by dgItemList_DataSource. It always clears
        /// Condition.
        /// </summary>
        private void drpPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.drpPeriod_selected != "" && Condition.Value != "")
            {
                for (int i = 0; i < drpPeriod.Items.Count; i++)
                {
                    if (this.drpPeriod.Items[i].Value == this.drpPeriod_selected)
                    {
                        this.drpPeriod.ClearSelection();
                        this.drpPeriod.SelectedIndex = i;
                        break;
                    }
                }
            }
            Condition.Value = "";

            // An empty period value queues an alert and a history-back script instead of
            // rebinding.
            if (drpPeriod.SelectedItem.Value != "")
            {
                DateTime BeginTime = Period.GetPeriod(new Guid(drpPeriod.SelectedItem.Value)).ValidFrom;
                DateTime EndTime = Period.GetPeriod(new Guid(drpPeriod.SelectedItem.Value)).ValidTo;
                hdDate.Value = BeginTime.ToShortDateString();
                hdDate1.Value = EndTime.ToShortDateString();
                this.dgItemList.DataBind();
            }
            else
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 所选择的值不应为空值，请重新选择！", "009036039803") + "');window.history.back()";
                return;
            }
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        private void lbDelete_Click(object sender, System.EventArgs e)
        {
            // Deletes one record, and only under these rules. The record must exist. It must not
            // belong to the current user. Its executor must pass the subordinate check. It must
            // start after today, or end after today while not closed. Each refusal queues its own
            // localized alert.
            Guid RecordID = Guid.Empty;
            if (this.recordID != null && this.recordID.Value != "")//判断流程传过来的值是否为空，若不为空把该值转换为guid型
            {
                try
                {
                    // A value that is not a GUID ends the click silently.
                    RecordID = new Guid(this.recordID.Value);
                }
                catch
                { return; }
                ProcessManager pm = new ProcessManager();
                ProcessRecord process = pm.FindRecord(RecordID);

                if (process != null)
                {
                    Employee emp = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()).Owner;
                    if (process.ExecutorID == emp.ID)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 不可以删除自己的记录！ ", "009036039804") + "');";
                        return;
                    }

                    if (!Kingdee.ERP.HRMS.BusinessFacade.MyPlan.PlanIssurerSetting.IsSubordinate(process.ExecutorID))
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 删除不成功！ ", "009036039808") + "');";
                        return;
                    }

                    // A record that starts after today can be deleted whatever its closed state.
                    // Success clears the posted ID and rebinds the grid.
                    if (DateTime.Parse(process.StartTime) > System.DateTime.Today)
                    {
                        ProcessManager.DeleteRecord(RecordID);
                        this.recordID.Value = "";
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 删除成功！ ", "009036039805") + "');";
                        this.dgItemList.DataBind();
                        return;
                    }
                    else if (DateTime.Parse(process.StopTime) > System.DateTime.Today && !(process.IsClosed()))
                    {
                        ProcessManager.DeleteRecord(RecordID);
                        this.recordID.Value = "";
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 删除成功！ ", "009036039805") + "');";
                        this.dgItemList.DataBind();
                        return;
                    }
                    else if (DateTime.Parse(process.StopTime) <= System.DateTime.Today)
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 历史记录不可以删除！ ", "009036039806") + "');";
                        return;
                    }
                    else
                    {
                        this.ltscript.Text = "alert('" + HRResource.GetResource(" 已评分记录不可以删除！ ", "009036039807") + "');";
                        return;
                    }
                }
            }
            else
            {
                this.ltscript.Text = "alert('" + HRResource.GetResource(" 删除不成功！ ", "009036039808") + "');";
                return;
            }
        }
    }
}
