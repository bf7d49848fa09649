/*
 * Weekly plan page: the user picks themself or a subordinate from a dropdown, steps between weeks,
 * and views or edits that employee's plan for the week. The first load builds the employee list
 * and takes the employee and date from the query string or defaults. It fills name and position
 * labels through findSelf and findUp, then calls timeChange to label the week and Show_DataBind to
 * load the WeekPlan. Show_DataBind sets which fields are editable from whether the plan is
 * finished and whether the current user is its executor. lbSave_Click applies the same rules when
 * writing back. hdCurDate carries the working date across postbacks as yyyy/MM/dd.
 */
using System;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.WebUI.UserControls;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.MyPlan
{
	/// <summary>
	/// PlanOfWeek 的摘要说明。
	/// </summary>
	public class PlanOfWeek : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
		public System.Web.UI.HtmlControls.HtmlInputHidden hdCurDate;
		protected System.Web.UI.WebControls.TextBox tbPlanSelf;
		protected System.Web.UI.WebControls.TextBox tbPlanUp;
		protected System.Web.UI.WebControls.Label lbTitleExecutorName;
		protected System.Web.UI.WebControls.Label lbPeriod;
		protected System.Web.UI.WebControls.Label lbPeriod1;
		protected System.Web.UI.WebControls.Label lbExecutorName;
		protected System.Web.UI.WebControls.Label lbSuperiorName;
		protected System.Web.UI.WebControls.Label lbExecutorJobName;
		protected System.Web.UI.WebControls.Label lbSuperiorJobName;
		protected System.Web.UI.WebControls.Label lbMarkType;
		protected System.Web.UI.HtmlControls.HtmlInputHidden selectedids;
		protected System.Web.UI.WebControls.LinkButton lbPreTime;
		protected System.Web.UI.WebControls.LinkButton lbNextTime;
		protected System.Web.UI.WebControls.LinkButton lbSave;
		protected System.Web.UI.WebControls.LinkButton lbEventRecord;
		protected System.Web.UI.WebControls.LinkButton lbStart_date;
		protected System.Web.UI.WebControls.DropDownList drpEmp;
		protected System.Web.UI.WebControls.Panel PanelYes;
		protected System.Web.UI.WebControls.Panel PanelInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden isOver;
		protected System.Web.UI.WebControls.TextBox tbPlanComplete;
		protected System.Web.UI.WebControls.TextBox tbMeanUp;
		protected System.Web.UI.WebControls.TextBox tbMarkUp;

		#region 内部属性定义
		/// <summary>
		/// 方案最大分值:100
		/// </summary>
		protected decimal SolutionMarkScore
		{
			// Stored in view state so a value set in lbSave_Click survives postbacks; returns 100
			// when nothing has been stored.
			get
			{
				if(this.ViewState["SolutionMarkScore"]!=null)
				{
					return decimal.Parse(this.ViewState["SolutionMarkScore"].ToString());
				}
				else
				{
					return 100;
				}
			}
			set
			{
				this.ViewState["SolutionMarkScore"]=value;
			}
		}
		#endregion

		#region event handle
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(PlanOfWeek));
            MyBanner1.text = HRResource.GetResource("过程管理", "009036040152");
			PanelYes.Visible = true;
			PanelInfo.Visible = true;
			// Stays true unless an EmpID query value has already filled the header labels, which
			// prevents filling them a second time for the default selection.
			bool bool_TooltipInfo = true;
			if(!Page.IsPostBack)
			{
				EmployeeCollection ecColl = GetUnderling(WebUtils.GetCurrentUserName());
			
				this.drpEmp.DataValueField = "ID";
				this.drpEmp.DataTextField  = "Name";
				this.drpEmp.DataSource  = ecColl;
				drpEmp.DataBind();
				// GetUnderling always adds the current user's own employee first, so item 0 is the
				// logged-in user.
				this.ViewState["LoginID"] = ecColl[0].ID;

				//默认第一页显示默认时间
				hdCurDate.Value=System.DateTime.Today.ToString("yyyy/MM/dd");

				//初次登陆，默认展示该人当前时段
				string EmpID;
				string sStartDate;
				try
				{
					EmpID = Request.QueryString["EmpID"];
					sStartDate = Request.QueryString["StartDate"];
			
					// With an EmpID, the header is filled for that employee and the matching
					// dropdown item is selected. If no item matches, the selection stays on the
					// first item bound.
					if(EmpID != null && EmpID != "")
					{
						findSelf(EmpID);
						for(int i=0;i<this.drpEmp.Items.Count;i++)
						{
							if(this.drpEmp.Items[i].Value == EmpID)
							{
								this.drpEmp.ClearSelection();
								this.drpEmp.SelectedIndex = i;
							}
						}
						bool_TooltipInfo = false;
					}
					if(sStartDate != null && sStartDate != "")
					{
						// A StartDate from the query string replaces today, normalized to the
						// yyyy/MM/dd form that the other handlers parse.
						this.hdCurDate.Value = System.DateTime.Parse(sStartDate).ToString("yyyy/MM/dd");
					}
				}
				catch(Exception)
				{
					// Any failure here, such as a malformed Guid or date, is rethrown as this
					// generic exception.
					throw new Exception("Page_Load is error! No Request.QueryString!");
				}
                // Without an EmpID the header is filled for the selected item, which after binding
                // is the current user.
                if (this.drpEmp.SelectedIndex >= 0)
                {
                    if (bool_TooltipInfo)
                    {
                        findSelf(this.drpEmp.SelectedItem.Value);
                    }			
                }
				// Both calls read hdCurDate, so it must be final before they run: first the week
				// label, then the plan data.
				timeChange(hdCurDate.Value);
				Show_DataBind();
			}
		}
		#endregion

		#region internal function
		protected void timeChange(string CurDate)
		{
			string sCurDate;
			DateTime dtStartDate;
			DateTime dtEndDate;

			// DayOfWeek runs from Sunday = 0 to Saturday = 6. Adding 6 minus that number reaches
			// the Saturday of the week, and going back 6 days gives its Sunday. For a Wednesday
			// (3), 3 days are added, and the range runs from the preceding Sunday to that
			// Saturday.
			DateTime dtFirstDayOfWeek =DateTime.Parse(CurDate);
            int iWeekNum = (int)(dtFirstDayOfWeek.DayOfWeek);
            int iAddDay = 6 - iWeekNum;
            dtEndDate = dtFirstDayOfWeek.AddDays(iAddDay);
			dtStartDate = dtEndDate.AddDays(-6);

            // Shown as "[Y.M.D--Y.M.D]" with no zero padding on month and day.
            sCurDate = "[" + dtStartDate.Year.ToString() + "." + dtStartDate.Month.ToString() + "." + dtStartDate.Day.ToString() + "--" + dtEndDate.Year.ToString() + "." + dtEndDate.Month.ToString() + "." + dtEndDate.Day.ToString() + "]";

			this.lbPeriod1.Text = sCurDate;
		}

		protected void findUp(string s)
		{
			// Finds the superior through the executor's primary position and its HigherUp
			// position. It shows that position's name and the name of its first owner. When either
			// is missing, those labels are left unchanged.
			Guid ExecutorID = new Guid(s);

			//获取当前计划执行人和上级（名称，职位）
			try
			{
				Employee ExecutorEmp = Employee.GetEmployee(ExecutorID);
				Position SeniorPos = ExecutorEmp.PrimaryPosition.HigherUp;
				if(SeniorPos != null)
				{
					this.lbSuperiorJobName.Text = SeniorPos.Name;
					if(SeniorPos.Owners.Count != 0)
					{
						this.lbSuperiorName.Text =  SeniorPos.Owners[0].Name;
					}
				}
			}
			catch(Exception)
			{
				// Any lookup failure is replaced by this generic exception.
				throw new Exception("FindUp is Error!");
			}
		}

		protected void findSelf(string s)
		{
			Guid ExecutorID = new Guid(s);
			Employee ExecutorEmp = Employee.GetEmployee(ExecutorID);
			// Fills the superior labels first, then the executor's own name and the name of the
			// first entry in Positions. The executor labels are filled only when the dropdown has
			// a selection.
			findUp(s);
			if(this.drpEmp.SelectedIndex>=0)
			{
				this.lbTitleExecutorName.Text = ExecutorEmp.Name;
				this.lbExecutorJobName.Text =  ExecutorEmp.Positions[0].Name;
			}
		}
		
		/// <summary>
		/// 获取要考核的人
		/// </summary>
		/// <param name="empid"></param>
		/// <returns></returns>
		public EmployeeCollection GetUnderling(string empid)
		{			
			// Builds the selectable list: the user's own employee first, then, for each of the
			// user's positions, the owners of every direct sub-position. It goes one level down
			// only, and any failure surfaces as a generic exception.
			try
			{
				EmployeeCollection ec = new EmployeeCollection();
				//先把自己加进去
				ec.Add(Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(empid).Owner);				
				foreach(Position subparent in Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(empid).Owner.Positions)
				{
					foreach(Position sub in subparent.SubPositions)
					{
						foreach(Employee emp in sub.Owners)
						{
							ec.Add(emp);
						}
					}
				}      
				return ec;		
			}
			catch(Exception)
			{
				throw new Exception("Get EmployeeList failed!");
			}
		}
		#endregion

		#region web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.drpEmp.SelectedIndexChanged+= new System.EventHandler(this.drpEmp_SelectedIndexChanged);
			this.lbSave.Click+= new System.EventHandler(this.lbSave_Click);
			this.lbPreTime.Click+= new System.EventHandler(this.lbPreTime_Click);
			this.lbNextTime.Click+= new System.EventHandler(this.lbNextTime_Click);
			this.lbStart_date.Click+= new System.EventHandler(this.lbStart_date_Click);
			this.Load+= new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region data bind
		protected void Show_DataBind()
		{
			// The plan is located by the selected employee and hdCurDate; the five text boxes show
			// its content, remarks and mark.
			WeekPlan MyPlan = new WeekPlan(new Guid(this.drpEmp.SelectedItem.Value),DateTime.Parse(this.hdCurDate.Value));
			Guid LoginEmpID = WebUtils.CurrentEmployee.ID;

			if(MyPlan != null)
			{
				try
				{	
					this.ViewState["PlanID"] = MyPlan.PlanID;
					this.tbPlanSelf.Text = MyPlan.PlanSelfContent;
					this.tbPlanUp.Text = MyPlan.PlanContent;
					this.tbPlanComplete.Text = MyPlan.SelfRemark;
					this.tbMeanUp.Text = MyPlan.SuperiorRemark;
					this.tbMarkUp.Text =  MyPlan.Mark.ToString();
				}
				catch(Exception)
				{
					throw new Exception("Get data from server failed!");
				}
			}
			else
			{
				this.ViewState["PlanID"] = null;
				this.tbPlanSelf.Text = "";
				this.tbPlanUp.Text = "";
				this.tbPlanComplete.Text = "";
				this.tbMeanUp.Text = "";
				this.tbMarkUp.Text = "0";
			}

			//权限控制
			if(MyPlan.PlanIsFinished())
			{
				// Finished plan: every text field is locked except the mark.
				this.tbPlanSelf.ReadOnly = true;
				this.tbPlanComplete.ReadOnly = true;
				this.tbMeanUp.ReadOnly = true;
				this.tbPlanUp.ReadOnly = true;
				this.tbMarkUp.ReadOnly = false;
			}
			else
			{
				if(MyPlan.ExecutorID == LoginEmpID)
				{
					// Unfinished plan viewed by its executor: only the executor's own plan and
					// completion remark are editable.
					this.tbMeanUp.ReadOnly = true;
					this.tbPlanUp.ReadOnly = true;
					this.tbMarkUp.ReadOnly = true;
					this.tbPlanSelf.ReadOnly = false;
					this.tbPlanComplete.ReadOnly = false;
				}
				else
				{
					// Unfinished plan viewed by anyone else: the superior's plan, remark and mark
					// are editable, and the executor's fields are locked.
					this.tbMeanUp.ReadOnly = false;
					this.tbPlanUp.ReadOnly = false;
					this.tbMarkUp.ReadOnly = false;
					this.tbPlanSelf.ReadOnly = true;
					this.tbPlanComplete.ReadOnly = true;
				}	
			}

			// The scoring cap is shown in lbMarkType; lbSave_Click reads it back from there to
			// limit the mark.
			this.lbMarkType.Text = this.GetSolutionMarkScore(this.drpEmp.SelectedItem.Value,hdCurDate.Value);
			
			this.tbPlanSelf.Visible = true;
			this.tbPlanUp.Visible = true;
			this.tbPlanSelf.Width = 290;
			this.tbPlanUp.Width = 290;
		}

		protected string GetSolutionMarkScore(string CurEmp,string CurDate)
		{
			// Returns "100" when no solution applies to the employee on that date; otherwise it
			// returns the solution's SolutionMaxScore as text.
			string strScore = "100";
			Employee objEmployee = new Employee(new Guid(CurEmp));
			string UnitID = objEmployee.ID.ToString();			
			Solution mark = Solution.GetSolution(objEmployee,DateTime.Parse(CurDate));
			if(mark != null)
			{
				strScore = mark.SolutionMaxScore.ToString();
			}
			return strScore;
		}
		#endregion

		#region control event
		private void lbSave_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the plan from the dropdown and hdCurDate rather than from the PlanID in
			// view state. Only the fields the current user may edit are copied in, following the
			// same rules as Show_DataBind.
			WeekPlan MyPlan = new WeekPlan(new Guid(this.drpEmp.SelectedItem.Value),DateTime.Parse(this.hdCurDate.Value));
			//判断编辑权限
			Guid LoginEmpID = WebUtils.CurrentEmployee.ID;
			if(!MyPlan.PlanIsFinished())
			{
				if(MyPlan.ExecutorID == LoginEmpID)
				{
					try
					{	
						// The executor writes only their own content and completion remark. Any
						// posted superior fields are ignored.
						MyPlan.PlanSelfContent = this.tbPlanSelf.Text;					
						MyPlan.SelfRemark = this.tbPlanComplete.Text;
					}
					catch(Exception)
					{
						throw new Exception("lbSave_Click is error! Wrtie Data to server failed!");
					}
				}
				else
				{					
					try
					{	
						MyPlan.PlanContent = this.tbPlanUp.Text;	
                        MyPlan.SuperiorRemark = this.tbMeanUp.Text;
						// With a cap, a mark must satisfy 0 < mark <= cap. For a cap of 100, 85 is
						// stored, while 0 or 120 is skipped and the loaded mark remains. Without a
						// cap, any positive mark is accepted.
						if(this.lbMarkType.Text!="")
						{
							this.SolutionMarkScore = decimal.Parse(this.lbMarkType.Text);
							if(this.tbMarkUp.Text!="")
							{
								decimal mark = decimal.Parse(this.tbMarkUp.Text);
								if(mark>0 && mark<=this.SolutionMarkScore)
								{
									MyPlan.Mark = mark;
								}											
							}
						}
						else
						{
							if(this.tbMarkUp.Text!="")
							{
								decimal mark = decimal.Parse(this.tbMarkUp.Text);
								if(mark>0)
								{
									MyPlan.Mark = mark;
								}						
							}
						}
					}
					catch(Exception)
					{
						throw new Exception("lbSave_Click is error! Wrtie Data to server failed!");
					}
				}
			}
			else if(MyPlan.ExecutorID != LoginEmpID)
			{
				// On a finished plan only a non-executor can change the mark, under the same range
				// rules. A save by the executor leaves every field as loaded.
				if(this.lbMarkType.Text!="")
				{
					this.SolutionMarkScore = decimal.Parse(this.lbMarkType.Text);

					if(this.tbMarkUp.Text!="")
					{
						decimal mark = decimal.Parse(this.tbMarkUp.Text);
						if(mark>0 && mark<=this.SolutionMarkScore)
						{
							MyPlan.Mark = mark;
						}											
					}
				}
				else
				{
					if(this.tbMarkUp.Text!="")
					{
						decimal mark = decimal.Parse(this.tbMarkUp.Text);
						if(mark>0)
						{
							MyPlan.Mark = mark;
						}						
					}
				}				
			}

			// Save runs in every branch. The rebind then reloads from the stored plan, so the form
			// shows what was actually kept.
			MyPlan.Save();
			Show_DataBind();
		}

		private void lbPreTime_Click(object sender, System.EventArgs e)
		{
			string sCurDate;
			// Moves back one week. timeChange realigns the label to that week's Sunday to
			// Saturday, whatever weekday hdCurDate held.
			DateTime dtCurDate = DateTime.Parse(this.hdCurDate.Value).AddDays(-7);
			sCurDate = dtCurDate.ToString("yyyy/MM/dd");
			this.hdCurDate.Value = sCurDate;
			this.timeChange(this.hdCurDate.Value);
			Show_DataBind();
		}

		private void lbNextTime_Click(object sender, System.EventArgs e)
		{
			string sCurDate;
			// Moves forward one week, the same way as the previous-week handler.
			DateTime dtCurDate = DateTime.Parse(this.hdCurDate.Value).AddDays(7);
			sCurDate = dtCurDate.ToString("yyyy/MM/dd");
			this.hdCurDate.Value = sCurDate;
			this.timeChange(this.hdCurDate.Value);
			Show_DataBind();
		}

		private void lbStart_date_Click(object sender, System.EventArgs e)
		{
			// Redisplays the label and the plan for the date already in hdCurDate.
			this.timeChange(this.hdCurDate.Value);
			Show_DataBind();
		}

		private void drpEmp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Switching employee refreshes the header labels and loads the new employee's plan for
			// the same week.
			findSelf(this.drpEmp.SelectedItem.Value);
			Show_DataBind();
		}
		#endregion		
	}
}
