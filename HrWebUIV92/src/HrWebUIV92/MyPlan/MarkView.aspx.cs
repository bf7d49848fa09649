/*
 * Shows the weekly plans of the current user's subordinates over a date range as a grid, with the
 * average supervisor mark for the selected person. Page_Load fills the person and period dropdowns
 * on first request, and sets the range in the hidden start and end date fields from the query
 * string, a period or today. On later requests the click and selection handlers change flags and
 * dates and rebind. The grid gets its rows through dgItemList_GetDataSource, which calls
 * dgItemList_DataSource to build SQL for one of three modes: filtered query, one person, or
 * everyone. Select-all state is carried between requests in ViewState and Session["list"].
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManagerService;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Security;
using Kingdee.ERP.HRMS.BusinessFacade.Base;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;



namespace HrWebUIV92.MyPlan
{
	public class MarkView : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		/// <summary>
		/// Start of the date range, kept as "yyyy/MM/dd" text; it and hdDate1 (the end) are parsed
		/// back with DateTime.Parse on every rebind.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate1;
		protected System.Web.UI.WebControls.DropDownList drpEmp;
		protected System.Web.UI.WebControls.DropDownList drpPeriod;
		protected System.Web.UI.WebControls.LinkButton lbAllSelect;
		protected System.Web.UI.WebControls.Label lbAverage_mark;
		/// <summary>
		/// These three hidden flags are set to "no" at the start of every request, so they only
		/// report what the current request found; isNoPeriod can also become "yes" or
		/// "NoCurrentPeriod".
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden isOver;
		protected System.Web.UI.HtmlControls.HtmlInputHidden isNoSolution;
		protected System.Web.UI.HtmlControls.HtmlInputHidden isNoPeriod;
		protected System.Web.UI.HtmlControls.HtmlInputHidden CurEmpID;
		protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.WeekPlanCollection list;
		protected Kingdee.ERP.HRMS.BusinessFacade.Appraisal.WeekPlanCollection list1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden BackTime;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedid;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.WebControls.LinkButton lbSingelSelect;
		protected System.Web.UI.WebControls.LinkButton lbTimeChange;
		/// <summary>
		/// A non-blank value means a query has been run; the filter itself is read from
		/// Session["DemocracyTable_Query"], not from this field.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden Condition;
	
		#region 代码生成器生成的代码
        //建立一个Flag,在点击查詢按钮后标识Flag1发生了变化
        protected int m_flag_Query;
        //创建一个Flag,用于标识SelectAll的go状态
        protected int m_flag_SelectAll;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处添加用户代码
            this.PrepareResources(typeof(MarkView));
            // Page fields are rebuilt on every request, so the flags start at their defaults here
            // and any lasting state is read back from ViewState further down.
            isOver.Value = "no";
            isNoSolution.Value = "no";
            isNoPeriod.Value = "no";
            m_flag_Query = 0;
            m_flag_SelectAll = 0;
            this.isOnlyOne = true;

            //取得页面在Session当中保存的List值
            if (this.Session != null)
            {
                // Holds the collection last bound to the grid, which select-all mode hands back
                // again.
                list = (WeekPlanCollection)Session["list"];
            }

            if (!this.IsPostBack)
            {
                PlanOfWeek pow = new PlanOfWeek();
                // Only the first entry of the subordinate list is recorded as the login ID, so the
                // list is expected to be non-empty and to begin with the user.
                EmployeeCollection underList = pow.GetUnderling(WebUtils.GetCurrentUserName());
                drpEmp.DataValueField = "ID";
                drpEmp.DataTextField = "Name";
                drpEmp.DataSource = underList;
                drpEmp.DataBind();
                this.ViewState["LoginID"] = underList[0].ID;//保存登录人的ID

                //判断是否为假日计划联动查看界面

                string SunInWeek = Request.QueryString["SundayInWeek"];

                //获取传给查看页面的考核期间，如果是查看计划汇总页面，才传过来

                string periodid = Request.QueryString["periodId"];

                //获取传给查看界面的执行人所在单位，如果是查看计划汇总页面，才传过来
                string ExecID = Request.QueryString["ExecutorID"];

                // An executor passed in the query string preselects the matching person in the
                // dropdown, if one of the subordinates has that ID.
                CurEmpID.Value = ExecID;

                if (ExecID != null && ExecID != string.Empty)
                {
                    for (int i = 0; i < drpEmp.Items.Count; i++)
                    {
                        if (drpEmp.Items[i].Value == ExecID)
                        {
                            drpEmp.ClearSelection();
                            drpEmp.SelectedIndex = i;
                        }

                    }
                }

                //创建当前登录人的任务计划对象，主要是用来获取考核周期，用了今天的日期作为参数，
                //创建执行人对象
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.WeekPlan wp = new WeekPlan(new Guid(drpEmp.SelectedItem.Value), DateTime.Today);
                // Both objects use the dropdown's selected person, which is the executor chosen
                // above or else the first list entry.
                Employee emp = new Employee(new Guid(drpEmp.SelectedItem.Value));

                //如果SunInWeek有值，说明是点击了周计划，查看这一周的情况,就会带出所有的参数

                if (SunInWeek != null && SunInWeek != string.Empty)
                {
                    //获得在某一天数所在的方案,因为点击这个星期天时，就点击下一结束P2，所以传的datetime 应该是在P1的作用范围内才可以
                    Solution currentSolution = Solution.GetSolution(emp, DateTime.Parse(SunInWeek));

                    //在这个星期天所在的方案没有下一结束P2没有设置时，他的下拉列表就显示他归属人下设置的所有的考核周期P1，
                    //且下一结束P2保持不变
                    if (currentSolution == null)
                    {
                        // With no solution found, the range runs from one month before the given
                        // Sunday up to that Sunday.
                        hdDate1.Value = DateTime.Parse(SunInWeek).ToString("yyyy/MM/dd");
                        hdDate.Value = DateTime.Parse(SunInWeek).AddMonths(-1).ToString("yyyy/MM/dd");
                        drpPeriod.DataValueField = "ID";
                        drpPeriod.DataTextField = "Name";
                        DataTable _dt = wp.GetPeriod(emp);
                        DataRow _dr = _dt.NewRow();
                        // A blank row is appended so the dropdown can show "no period selected".
                        _dt.Rows.Add(_dr);
                        drpPeriod.DataSource = _dt;
                        drpPeriod.DataBind();

                        isNoSolution.Value = "yes";
                        if (wp.GetPeriod(emp).Rows.Count > 0)
                        {
                            drpPeriod.ClearSelection();
                            // GetPeriod is called again and returns the rows without the appended
                            // blank, so its count is the blank row's index; with 3 periods the
                            // rows are at 0 to 2 and the blank at 3.
                            drpPeriod.SelectedIndex = wp.GetPeriod(emp).Rows.Count;//drpPeriod有一个空行，所以这里要加1
                        }
                        else
                        {
                            isNoPeriod.Value = "yes";
                        }

                    }
                    else
                    {
                        Period period = currentSolution.GetPeriod(DateTime.Parse(SunInWeek));
                        drpPeriod.DataValueField = "ID";
                        drpPeriod.DataTextField = "Name";
                        DataTable _dt = wp.GetPeriod(emp);
                        // The blank row is only needed when the Sunday falls in no period of the
                        // solution.
                        if (period == null)
                        {
                            DataRow _dr = _dt.NewRow();
                            _dt.Rows.Add(_dr);
                        }

                        drpPeriod.DataSource = _dt;
                        drpPeriod.DataBind();
                        if (period != null)
                        {
                            DateTime validFrom = period.ValidFrom;
                            DateTime validTo = period.ValidTo;
                            // The range becomes the whole period that contains the given Sunday.
                            hdDate.Value = validFrom.ToString("yyyy/MM/dd");
                            hdDate1.Value = validTo.ToString("yyyy/MM/dd");
                        }
                        else
                        {
                            hdDate1.Value = DateTime.Parse(SunInWeek).ToString("yyyy/MM/dd");
                            hdDate.Value = DateTime.Parse(SunInWeek).AddMonths(-1).ToString("yyyy/MM/dd");
                        }

                        if (period != null)
                        {
                            for (int i = 0; i < drpPeriod.Items.Count; i++)
                            {
                                if (drpPeriod.Items[i].Value == period.Id.ToString())
                                {
                                    drpPeriod.ClearSelection();
                                    drpPeriod.SelectedIndex = i;
                                    break;
                                }
                            }

                        }
                        else
                        {
                            drpPeriod.ClearSelection();
                            drpPeriod.SelectedIndex = wp.GetPeriod(emp).Rows.Count;//drpPeriod有一个空行，所以这里要加1

                        }

                        // Zero rows here can only happen when a period was found, because a blank
                        // row is added otherwise.
                        if (_dt.Rows.Count == 0)
                        {
                            isNoPeriod.Value = "yes";
                        }
                        else if (period == null)
                        {
                            isNoPeriod.Value = "NoCurrentPeriod";
                        }

                    }

                }

                else //首次的页面带出参数
                {

                    // The executor from the query string, when present, decides which periods are
                    // listed; otherwise the selected person does.
                    Employee _managerEmp = (ExecID != null && ExecID != string.Empty) ? new Employee(new Guid(ExecID)) : emp;
                    // Without a period ID, the range defaults to the month ending today.
                    if (periodid == null)
                    {
                        hdDate1.Value = DateTime.Today.ToString("yyyy/MM/dd");
                        hdDate.Value = DateTime.Today.AddMonths(-1).ToString("yyyy/MM/dd");
                    }
                    else
                    {
                        DateTime validFrom = Period.GetPeriod(new Guid(periodid)).ValidFrom;
                        DateTime validTo = Period.GetPeriod(new Guid(periodid)).ValidTo;

                        hdDate.Value = validFrom.ToString("yyyy/MM/dd");
                        hdDate1.Value = validTo.ToString("yyyy/MM/dd");
                        drpPeriod.DataValueField = "ID";
                        drpPeriod.DataTextField = "Name";
                        drpPeriod.DataSource = wp.GetPeriod(_managerEmp);
                        drpPeriod.DataBind();

                        for (int i = 0; i < drpPeriod.Items.Count; i++)
                        {
                            if (drpPeriod.Items[i].Value == Period.GetPeriod(new Guid(periodid)).Id.ToString())
                            {
                                drpPeriod.ClearSelection();
                                drpPeriod.SelectedIndex = i;
                                break;
                            }
                        }
                        // When opened for a given period, person and period are fixed, and the
                        // selected dropdown item is relabelled with the executor.
                        drpEmp.Enabled = false;
                        drpPeriod.Enabled = false;
                        drpEmp.SelectedItem.Value = _managerEmp.ID.ToString();
                        drpEmp.SelectedItem.Text = _managerEmp.Name.ToString();
                    }
                }

                try
                {
                    // These register the "time" and "empid" names against the SundayInWeek and
                    // ExecutorID fields before the first bind.
                    dgItemList.RegisteRequireGenerateAttribute("time", "SundayInWeek");
                    dgItemList.RegisteRequireGenerateAttribute("empid", "ExecutorID");
                    dgItemList.DataBind();
                    // The average label is computed separately from the grid rows, over the
                    // selected person and the current range.
                    dgItemList_DataBind();
                }
                catch (System.Exception err)
                {
                    throw new System.Exception("Page_Load is error!");
                }
                
            }
            else
            {
                // Select-all and single-person modes survive postbacks only through ViewState, as
                // these fields are reset above.
                if (this.ViewState["SelectAll"] != null)
                {
                    this.m_flag_SelectAll = (int)ViewState["SelectAll"];
                }


                if (this.ViewState["isOnlyOne"] != null)
                {
                    this.isOnlyOne = (bool)ViewState["isOnlyOne"];
                }


                // A start after the end is repaired by setting the end to one month after the
                // start; for example a start in May and an earlier end gives an end in June.
                if (DateTime.Parse(hdDate.Value) > DateTime.Parse(hdDate1.Value))
                {
                    hdDate1.Value = (DateTime.Parse(hdDate.Value)).AddMonths(1).ToString("yyyy/MM/dd");
                }
                // Page_Load runs before click and change handlers, so this bind uses the previous
                // mode; handlers that change the mode bind again themselves.
                dgItemList.DataBind();
            }
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load and control events are wired
		/// before the page raises them.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.lbAllSelect.Click += new System.EventHandler(this.lbAllSelect_Click);
			this.lbSingelSelect.Click += new System.EventHandler(this.lbSingelSelect_Click);
			this.lbTimeChange.Click += new System.EventHandler(this.lbTimeChange_Click);
			this.drpEmp.SelectedIndexChanged += new System.EventHandler(this.drpEmp_SelectedIndexChanged);
			this.drpPeriod.SelectedIndexChanged += new System.EventHandler(this.drpPeriod_SelectedIndexChanged);
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#endregion

		//通过日期串获取当前日期所在周的Sunday
		protected string SundayOfWeek(string CurDate)
		{
            // Returns the Sunday that begins the input date's week, in year/month/day form without
            // leading zeros.
            string SundayTime;
			DateTime curDateTime = DateTime.Parse(CurDate); //获取当前日期
 
			// DayOfWeek counts Sunday as 0 and Saturday as 6.
			int iWeek = ((int) curDateTime.DayOfWeek); //取得当前日期是当周的第几天
			int i = 6-iWeek;  
			DateTime Monday;
			// For a Wednesday (3), i is 3, so this lands on the Saturday three days later.
			DateTime Sunday = curDateTime.AddDays(i);  //获取周末的日期
 
			// Six days before that Saturday is the Sunday three days before the Wednesday, which
			// is the value returned.
			Monday = Sunday.AddDays(-6);  //获取周一的日期
			SundayTime = Monday.Year.ToString() + "/" + Monday.Month.ToString() + "/" + Monday.Day.ToString(); //日期分隔符（推断）
			return SundayTime;
		}

        /// <summary>
        /// True while the grid shows one person's plans; set false when a query returns several
        /// executors or select-all is used, and stored in ViewState to persist.
        /// </summary>
        protected bool isOnlyOne = true;
		//对DataGrid控件进行绑定
		protected System.Collections.ICollection dgItemList_DataSource()
		{
			// Builds the plan query for the current mode and returns the rows for the grid, or the
			// saved select-all collection.
			string strSQL = "";
			string strWeekSQL = "";
			string strEmployeeSQL = "";

            string strCondition;
            string employeeID=Request.QueryString["ExecutorID"];
            // An executor in the query string takes priority over the dropdown selection for this
            // object.
            WeekPlan wp = new WeekPlan(new Guid((employeeID != null && employeeID != string.Empty) ? employeeID : drpEmp.SelectedItem.Value), DateTime.Today);
            PlanOfWeek pow = new PlanOfWeek();
			EmployeeCollection eCollection = pow.GetUnderling(WebUtils.GetCurrentUserName());
		    // As in Page_Load, the first subordinate entry's ID is used as the current user in the
		    // filtered query.
		    string es_ID = eCollection[0].ID.ToString();
            // 模糊查询
            // 条件取查询页（DemocracyTable_Query）留在服务器上的，回传的 Condition 只表示已查询
            strCondition = Condition.Value.Trim() != "" ? Convert.ToString(Session["DemocracyTable_Query"]).Replace("*", "'") : "";

            if (strCondition.Trim() != "")
            {
                // The shared FROM and WHERE text covers the user's own plans and those of people
                // holding positions whose parent is the user's position, within the week range and
                // the stored condition.
                strSQL = "	From HM_EM_Plan\r\n" +
                    "						WHERE 									" +
                    "							ExecutorID in 	" +
                    "							(select ExecutorID from HM_EM_Plan where ExecutorID in              " +
                    "							(select emid " +
                    "								from org_position_employee " +
                    "									where positionid in" +
                    "										(select  t2.id" +
                    "											from org_position_employee t1" +
                    "												join org_position t2" +
                    "												on (t1.positionid = t2.parentid " +
                    "													and t1.emid='"+es_ID+"'))) or ExecutorID='"+es_ID+"') and SundayInWeek>='" + DateTime.Parse(SundayOfWeek(hdDate.Value)).ToString() +
                    "' and SundayInWeek<='" + DateTime.Parse(SundayOfWeek(hdDate1.Value)).ToString() + "' and " + strCondition.Trim();

                // These two variants select only weeks and only executors from the same filter and
                // are used to narrow the range and count executors.
                strWeekSQL = "Select top 100 percent " +
                    "SundayInWeek " + strSQL;
                strEmployeeSQL = "Select top 100 percent " +
                    "ExecutorID " + strSQL;

                strSQL = "Select * " + strSQL;
            }
                //没查询时的查询语句
            else if (isOnlyOne)
            {
                
                // Single-person mode: only the dropdown's selected executor, with both bounds
                // moved to the Sunday starting their week.
                strSQL = "\r\n" +
                "							 Select * " +
                "\r\n" +
                "								From HM_EM_Plan" +
                "\r\n" +
                "										  WHERE ExecutorID='" + drpEmp.SelectedItem.Value.Replace("'", "''") + 
                "'" +
                " and SundayInWeek>='" + DateTime.Parse(SundayOfWeek(hdDate.Value)).ToString() + 
				"' and SundayInWeek<='" + DateTime.Parse(SundayOfWeek(hdDate1.Value)).ToString() + "' order by SundayInWeek";
			}
			else
			{
				// Everyone mode: any executor whose plans fall within the week range.
				strSQL = "\r\n" +
				"							 Select * " +
				"\r\n" +
				"								From HM_EM_Plan" +
				"\r\n" +
				"										  WHERE   SundayInWeek>='" + DateTime.Parse(SundayOfWeek(hdDate.Value)).ToString() + 
				"' and SundayInWeek<='" + DateTime.Parse(SundayOfWeek(hdDate1.Value)).ToString() + "' order by SundayInWeek";

			}


            if (strSQL == "")
				return null;

			//如果点的查询按钮
			if(m_flag_Query==1)
			{
                if (wp.GetDataTable(strSQL).Rows.Count != 0)
                {
                    string time1_String = "";
                    string time2_String = "";
                    // The executor query only exists in the filtered mode, so several executors
                    // can only be detected there.
                    if (strEmployeeSQL != "" && wp.GetExecutorNum(strEmployeeSQL).Rows.Count > 1)//当查询出来的不只一个执行人的时候
                    {
                        drpEmp.Visible = false;
                        drpPeriod.Visible = false;
                        lbAverage_mark.Visible = false;
                        isOnlyOne = false;
                        ViewState["isOnlyOne"] = isOnlyOne;
                        // Rewrites the value of the selected dropdown item to the first executor
                        // returned, without changing which item is selected.
                        drpEmp.SelectedItem.Value = wp.GetExecutorNum(strEmployeeSQL).Rows[0]["ExecutorID"].ToString();
                    }
                    else
                    {
                        drpEmp.Visible = true;
                        drpPeriod.Visible = true;
                        lbAverage_mark.Visible = true;
                    } 
                    if (strWeekSQL != "" && wp.GetTimeOrder(strWeekSQL).Rows.Count > 0)
                    {
                        // The range is narrowed to the SundayInWeek of the first and last rows the
                        // week query returns.
                        time1_String = wp.GetTimeOrder(strWeekSQL).Rows[0]["SundayInWeek"].ToString();
                        int i = wp.GetTimeOrder(strWeekSQL).Rows.Count - 1;
                        time2_String = wp.GetTimeOrder(strWeekSQL).Rows[i]["SundayInWeek"].ToString();

                    }
                    
                    if (time1_String != "" && time2_String != "")
                    {
                        hdDate.Value = DateTime.Parse(time1_String).ToString("yyyy/MM/dd");
                        hdDate1.Value = DateTime.Parse(time2_String).ToString("yyyy/MM/dd");
                    }
                    //如果查询出来的数据大于1条而且是查看个人的计划，那么让他的下拉列表列表选中第一个执行人
                    if (isOnlyOne &&wp.GetDataTable(strSQL).Rows.Count>1)
                    {
                        drpEmp.SelectedItem.Value = wp.GetDataTable(strSQL).Rows[0]["ExecutorID"].ToString();
                    }

                    return new WeekPlanCollection(strSQL);
                }

                else
                {
                    // An empty collection is returned rather than null for a query with no rows.
                    return new WeekPlanCollection();//查询结果为空时列表为空（表格不收 null）
                }
			}
                //点击全部选择
			else if(m_flag_SelectAll==1)
			{
				this.ViewState["SelectAll"] = m_flag_SelectAll;
				// Returns the collection loaded by lbAllSelect_Click or restored from
				// Session["list"] at load time.
				WeekPlanCollection collection = this.list;	
			
				this.ViewState["isOnlyOne"] = false;
				return collection;

			}	
                //点击单个选择
			else
			{
				// Single-person and everyone modes bind straight from the SQL built above.
				return new WeekPlanCollection(strSQL);
			}
		}

		/// <summary>
		/// Averages Mark over the selected person's plans between hdDate and hdDate1; for marks 80,
		/// 90 and 95 the sum is 265 and the label shows 88.33.
		/// </summary>
		protected void dgItemList_DataBind()
		{
			int count = 0;
			decimal sum = 0;
			decimal average_mark = 0;
            list1 = new WeekPlanCollection(new Guid(drpEmp.SelectedItem.Value),DateTime.Parse(hdDate.Value), DateTime.Parse(hdDate1.Value));
			WeekPlanCollection plans = list1;
			foreach (WeekPlan p in plans)
			{
				count = count + 1;
				sum = sum + p.Mark;
			}

			if (count != 0)
			{
				average_mark = sum / count;
				lbAverage_mark.Text = average_mark.ToString("0.00");
			}
			else
			{
				// With no plans the label shows 0.00, so the division by count never sees zero.
				lbAverage_mark.Text = "0.00";
			}
		}

        
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			// 在此处添加用户代码
			Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			// Header texts of columns 1 to 3 are set from resources on every data request.
			grid.Columns[1].HeaderText=HRResource.GetResource("执行人","009036039768");
			grid.Columns[2].HeaderText =HRResource.GetResource("过程管理周期","009036039773");
			grid.Columns[3].HeaderText =HRResource.GetResource("直接上级评分","009036039774");
	
			if (dgItemList_DataSource() !=null)
			{
                try
                {
                    // dgItemList_DataSource runs anew for the null check, the grid and the Session
                    // copy, so each call rebuilds the SQL and, in query mode, repeats its queries
                    // and state changes.
                    grid.DataSource = dgItemList_DataSource();
                    // The bound collection is saved in Session so that Page_Load can restore it
                    // into list for select-all mode.
                    Session["list"] = dgItemList_DataSource();
                }
                catch (System.Exception err)
                {
                    throw new System.Exception("dgItemList_GetDataSource is error!");
                }
			}
			// Rows are keyed by PlanID.
			grid.DataKeyField="PlanID";
		}

		/// <summary>
		/// Returns to single-person mode; the flags are written after Page_Load has already read
		/// ViewState, so they take effect on the next postback.
		/// </summary>
		private void lbSingelSelect_Click(object sender, System.EventArgs e)
		{
			this.drpEmp.Visible = true;
			this.drpPeriod.Visible = true;
			this.ViewState["isOnlyOne"] = true;
            this.ViewState["SelectAll"] = 0;
		}

		private void lbAllSelect_Click(object sender, System.EventArgs e)
		{
			this.drpEmp.Visible = false;
			this.drpPeriod.Visible=false;
			
			// Setting the flag before binding makes dgItemList_DataSource return list instead of
			// running SQL.
			this.m_flag_SelectAll = 1;

			WeekPlanCollection wpc = new  WeekPlanCollection();
            try
            {
                WeekPlanCollection collection = new WeekPlanCollection();
                // Loads every employee's plans into list for the select-all bind.
                list = collection.GetAllEmployee();
                dgItemList.DataBind();
            }
		
            catch (System.Exception err)
            {
             
                throw new System.Exception("lbAllSelect_Click is error");
            }
            // No average is shown for the all-employees view.
            lbAverage_mark.Text = "";
		}

		private void lbQuery_Click(object sender, System.EventArgs e)
		{
			// The flag must be set before binding so dgItemList_DataSource takes the query branch
			// during this request.
			this.m_flag_Query = 1;
			dgItemList.DataBind();
			dgItemList_DataBind();
		}

		private void lbTimeChange_Click(object sender, System.EventArgs e)
		{//点击编年体查看
            // Leaves select-all mode both for this request and for later postbacks, then rebinds
            // the grid and the average.
            this.ViewState["SelectAll"] = 0;
            m_flag_SelectAll = 0;
			dgItemList.DataBind();
			dgItemList_DataBind();
			
		}

		private void drpEmp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Clearing Condition drops the stored filter so the grid shows the newly chosen
            // person.
            Condition.Value = "";
			dgItemList.DataBind();
			dgItemList_DataBind();
		}

		private void drpPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            Condition.Value = "";
			// The blank row has an empty value, so choosing it keeps the current range and only
			// rebinds.
			if (drpPeriod.SelectedItem.Value != string.Empty)
			{
				// The range becomes the chosen period's valid dates before the grid and average
				// are rebuilt.
				DateTime validFrom = Period.GetPeriod(new Guid(drpPeriod.SelectedItem.Value)).ValidFrom;
				DateTime validTo = Period.GetPeriod(new Guid(drpPeriod.SelectedItem.Value)).ValidTo;
				hdDate.Value = validFrom.ToString("yyyy/MM/dd");
				hdDate1.Value = validTo.ToString("yyyy/MM/dd");
			}

			dgItemList.DataBind();
			dgItemList_DataBind();
		}
	}
}
