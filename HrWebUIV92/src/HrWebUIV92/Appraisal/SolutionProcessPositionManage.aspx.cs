/*
 * Lists the performers assigned to one process step of an appraisal solution and lets the user
 * clear selected ones. Page_Load takes the solution and process ids from the query string into
 * ViewState and reloads the solution on every request; on the first request it sets the grid
 * headers by exam type and binds the grid. The grid pulls its rows through
 * dgItemList_GetDataSource, and the markup can call GetPositionMemberListString per row to show
 * member names. The delete button reads the comma-separated ids from a hidden field, clears each
 * one's process, then rebinds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// 职位负责人管理
	/// </summary>
	public class SolutionProcessPositionManage : KDBasePage
	{
		/// <summary>
		/// Grid keyed by each row's First value; columns 1 to 3 get their headers in InitialGrid.
		/// </summary>
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		/// <summary>
		/// Filled on the client with the selected row ids, comma-separated, and read by
		/// lbDelete_Click.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectItemIds;
		protected System.Web.UI.WebControls.LinkButton lbDelete;
		protected System.Web.UI.WebControls.Literal ltscript;
		/// <summary>
		/// 方案标识
		/// </summary>
		protected Guid SolutionId
		{
			// Stored as a Guid but read back through ToString, so a missing entry yields
			// Guid.Empty rather than an exception.
			get
			{
				if (this.ViewState["SolutionID"] != null)
				{
					return new Guid(ViewState["SolutionID"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				this.ViewState["SolutionID"] = value;
			}
		}

		/// <summary>
		/// 流程标识
		/// </summary>
		protected Guid ProcessId
		{
			get
			{
				if (this.ViewState["ProcessId"] != null)
				{
					return new Guid(ViewState["ProcessId"].ToString());
				}
				else
				{
					return Guid.Empty;
				}
			}
			set
			{
				this.ViewState["ProcessId"] = value;
			}
		}

		
		/// <summary>
		/// 当前方案实例
		/// </summary>
		protected Solution solution;
		

        /// <summary>
        /// Columns 1 and 2 read as position and people for position exams, otherwise as unit name
        /// and unit manager; column 3 is the same for both.
        /// </summary>
        private void InitialGrid()
        {
            if (intExamType == (int)ExamType.ET_POSITION)
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("职位", "009036039567");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("人员列表", "009036043698");
            }
            else
            {
                dgItemList.Columns[1].HeaderText = HRResource.GetResource("组织单元名称", "009036040842");
                dgItemList.Columns[2].HeaderText = HRResource.GetResource("组织单元负责人", "009036040835");
            }

            dgItemList.Columns[3].HeaderText = HRResource.GetResource("评估对象类型", "009036043945");
        }
        /// <summary>
        /// 在加载此页的时候，将SolutionID读取出来，并且绑定DataGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(HrWebUIV92.Appraisal.SolutionProcessPositionManage));

            // An empty or absent parameter keeps the id already held in ViewState from an earlier
            // request.
            if (Request["solutionId"] != null && Request["solutionId"] != string.Empty)
            {
                SolutionId = new Guid(Request["solutionId"]);
            }

            if (Request["processId"] != null && Request["processId"] != string.Empty)
            {
                ProcessId = new Guid(Request["processId"]);
            }

            // Reloaded on every request because the field is not kept across postbacks and
            // GetPositionMemberListString reads its excluded employees.
            solution = Solution.GetSolution(SolutionId);

            if (!Page.IsPostBack)
            {
                // Must come before InitialGrid, which picks the headers from this value.
                intExamType = (int)solution.ExamType;

                InitialGrid();
                dgItemList.DataKeyField = "First";
                dgItemList.DataBind();
            }
        }
		
		/// <summary>
		/// 绑定DataGrid的数据源
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.SolutionPerformer.PerformersListByProcessID(SolutionId,ProcessId);
		}
		/// <summary>
		/// 得到该岗位负责人
		/// </summary>
		/// <param name="triplet">执行者信息</param>
		/// <returns>负责人姓名</returns>
		protected string GetPositionMemberListString(Kingdee.ERP.HRMS.BusinessFacade.Appraisal.MyTriplet triplet)
		{
			string memberString = string.Empty;
            // Four holds the performer type and decides how Second and First are read.
            switch ((int)triplet.Four)
            {
                case (int)PerformerType.PD_EMPLOYEE:
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee emp = (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee)triplet.Second;
                    memberString = emp.Name;
                    break;
                case (int)PerformerType.PD_POSITIONMEMBERS:
                    Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position pos = (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position)triplet.Second;
                    EmployeeCollection exclude = solution.ExcludedEmployees;
                    EmployeeCollection emps = pos.Owners;
                    // Only owners whose primary position is this position are listed, and any
                    // owner found in the solution's excluded list is skipped. Example: owners A
                    // and C have this as their primary position, B does not, and C is excluded,
                    // giving "A".
                    for (int j = 0; j < emps.Count; ++j)
                    {
                        if (emps[j].PrimaryPosition.ID == pos.ID)
                        {
                            bool canAdd = false;
                            foreach (Employee e in exclude)
                            {
                                if (e.ID == emps[j].ID)
                                {
                                    canAdd = true;
                                    break;
                                }
                            }
                            if (!canAdd)
                            {
                                if (memberString.Length != 0)
                                {
                                    memberString += ", ";
                                }
                                memberString += emps[j].Name;

                            }

                        }
                    }
                    break;
                case (int)PerformerType.PD_HRORGANIZATIONMANAGERS:
                    // First holds the organisation unit id; the returned names are comma-joined,
                    // so "Li,Wang" becomes "Li, Wang".
                    memberString = Solution.GetUnitManagerOrSenderNames(SolutionId, new Guid(triplet.First.ToString()));
                    memberString= memberString.Replace(",", ", ");
                    break;
                // Any other performer type shows an empty string.
                default:
                    break;
            }
			return memberString;
		}   
             
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// InitializeComponent runs first so Page_Load and the grid handlers are attached
			// before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            this.lbDelete.Click += new System.EventHandler(this.lbDelete_Click);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        protected void lbDelete_Click(object sender, System.EventArgs e)
        {
            string  selectId =hdSelectItemIds.Value;
            // Each entry must parse as a Guid; the solution is loaded fresh here rather than using
            // the solution field.
            string[] ids = selectId.Split(',');
            Solution s = Solution.GetSolution(SolutionId);
            for (int i = 0; i < ids.Length;i++ )
            {
                // Setting the process to Guid.Empty removes the item from this process, and the
                // rebind below then refreshes the list.
                s.SetProcess(new Guid(ids[i]), Guid.Empty);
            }
            dgItemList.DataBind();
        }

        protected EmployeeCollection _excludeEmployees;
        /// <summary>
        /// Plain field, not kept in ViewState: it is set only on the first load, where InitialGrid
        /// reads it.
        /// </summary>
        public int intExamType = 0;
    }
}
