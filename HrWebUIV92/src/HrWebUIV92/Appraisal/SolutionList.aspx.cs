/*
 * Lists appraisal solutions for both organisational-unit solutions (ExamType 1) and employee
 * solutions (any other ExamType). Every load reads ExamType, sets the banner and fetches the
 * matching permission item's range codes. The first request also runs LoginLib.CheckDog, validates
 * the permission and binds the grid. The grid pulls rows through GetDatasource, which keeps the
 * filter text in session so it survives a return from the modify page. The close link checks the
 * chosen solution and its periods before closing it, and the protected helpers format dates,
 * intervals, status and unit names for the grid.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// SolutionList 的摘要说明。
	/// </summary>
	public class SolutionList : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected System.Web.UI.WebControls.LinkButton lbPerformerSearch;
		protected System.Web.UI.WebControls.LinkButton lbCloseSolution;
		protected System.Web.UI.HtmlControls.HtmlInputHidden performerSearchKeyword;
		protected System.Web.UI.HtmlControls.HtmlInputHidden closeSolutions;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		/// <summary>
		/// 此处为目标考评方案的参数标签
		/// </summary>
		protected string[] rangeCodes;
		private string searchKeyword;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
		protected System.Web.UI.WebControls.LinkButton lbQuery;
		protected System.Web.UI.WebControls.Literal ltscript;
		//A1.编辑当前页面传递当前标记参数标签字段
		protected string Condition;

		private void InitialGrid()
		{
			dgItemList.Columns[1].HeaderText = HRResource.GetResource("方案名称","009036041312"); 
			dgItemList.Columns[2].HeaderText = HRResource.GetResource("评估方式","009036043715"); 
			dgItemList.Columns[3].HeaderText =HRResource.GetResource("方案生效日期","009036043716"); 
			dgItemList.Columns[4].HeaderText = HRResource.GetResource("过程管理频度","009036039847"); 
			dgItemList.Columns[5].HeaderText = HRResource.GetResource("方案状态","009036041956"); 
			dgItemList.Columns[6].HeaderText = HRResource.GetResource("方案归属","009036043717"); 
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(SolutionList));
			// Cleared on each load so an alert written by a click handler runs only in the
			// response it was set in.
			ltscript.Text = "";
			// ExamType must be in the request, because Trim is called on it directly; it is copied
			// to view state, where GetDatasource reads it.
			this.ViewState["ExamType"]=Request["ExamType"].Trim();
			if (this.ViewState["ExamType"].ToString() == "1")
			{
				MyBanner1.text =HRResource.GetResource("组织单元方案列表","009036043714"); 
				rangeCodes = WebUtils.GetPermissionCode(new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1"));  
			}
			else
			{
				MyBanner1.text = HRResource.GetResource("职员绩效方案列表","009036043713"); 
				rangeCodes = WebUtils.GetPermissionCode(new Guid("14f020ee-ee09-4333-81ea-76d3d1507161")); 
			}
			if(!IsPostBack)
			{
				this.InitialGrid();
				try
				{
					LoginLib.CheckDog("jx");
				}
				catch(Exception ex)
				{
                    Kingdee.HR.Base.KDBasePage.RedirectErrorPage(this, ex);
					return;
				}

				if (this.ViewState["ExamType"].ToString() == "1")
				{
					base.ValidatePermission(new Guid("47b90e99-1a51-4541-8f15-779bfb5cf6e1"));  
				}
				else
				{
					base.ValidatePermission(new Guid("14f020ee-ee09-4333-81ea-76d3d1507161")); 
				}
				
				//A3.1在Request[“Condition”]——>Condition有效
				Condition = Request["Condition"];
				dgItemList.RegisteRequireGenerateAttribute("status","Status");
				dgItemList.DataBind();
			}
		}
		/// <summary>
		/// 关闭某个方案
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbCloseSolution_Click(object sender, System.EventArgs e)
		{
			// closeSolutions holds one solution Guid as text; an empty value means nothing was
			// chosen, and a value that is not a Guid makes the Guid constructor below throw.
			if (closeSolutions.Value.Length == 0)
				return;

			string solutionId = closeSolutions.Value;
			Solution solution = Solution.GetSolution(new Guid(solutionId));
			// A solution that is already closed is reported through an alert script and left as it
			// is.
			if (solution.Status == SolutionStatus.Closed)
			{
				 
				ltscript.Text = "alert('" + HRResource.GetResource(" 方案已经关闭，无需再次关闭！ ","009036043718") +	"');";
				return;
			}
			ArrayList periodList = solution.Periods;
			// The first open period stops the close with an alert, so a solution closes only when
			// none of its periods is open.
			foreach(Period period in periodList)
			{
				if (period.Status == PeriodStatus.Open)
				{
					ltscript.Text = "alert('" + HRResource.GetResource(" 考核方案中有正在考核的周期，请先完成考核，然后再关闭方案！ ","009036043719") +	"');";
					return;
				}
			}
			solution.Close();
			// Rebinding after Close refreshes the grid so the changed status shows.
			dgItemList.DataBind();
		}

		private void lbPerformerSearch_Click(object sender, System.EventArgs e)
		{
			searchKeyword = performerSearchKeyword.Value;
			dgItemList.DataBind();
		}

		/// <summary>
		/// Same comma join as in the create page, e.g. {"01","02"} gives "01,02"; rangeCodes is
		/// filled by every Page_Load.
		/// </summary>
		protected string GetRangeCodesString()
		{
			string tmpResult = string.Empty;
			for(int i=0;i<rangeCodes.Length;i++)
			{
				if (i!=0)
				{
					tmpResult += ",";
				}
				tmpResult += rangeCodes[i];
			}
			return tmpResult;
		}
		/// <summary>
		/// 按评估方式加载方案列表
		/// </summary>
		/// <returns></returns>
		protected DataTable GetDatasource()
		{
			// A Condition of "initial" or an empty range-code set returns an empty table, so
			// nothing is queried.
			if(Condition != "initial" && rangeCodes.Length != 0)
			{
				// Coming back from the modify page with an empty filter restores the saved one
				// from session, e.g. a saved "abc" refills hdFilter with "abc"; every other case
				// stores the current filter, including an empty one.
				if(Request["type"] == "modifysolution")
				{
					if(Session["SolutionList_hdFilter"] != null && hdFilter.Value == string.Empty)
					{
						hdFilter.Value = Session["SolutionList_hdFilter"].ToString();
					}
					else
					{
						Session["SolutionList_hdFilter"] = hdFilter.Value;
					}
				}
				else
				{
					Session["SolutionList_hdFilter"] = hdFilter.Value;
				}
				// Falls back to ExamType 1 when view state has no value, so Convert.ToInt32 below
				// is not given an empty string.
				if (this.ViewState["ExamType"] == null || this.ViewState["ExamType"].ToString() == "")
				{
					this.ViewState["ExamType"] = "1";
				}
				return Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetSolutionDataTable(rangeCodes, hdFilter.Value,Convert.ToInt32(this.ViewState["ExamType"].ToString()));
			}
			return new DataTable();
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			dgItemList.DataSource = this.GetDatasource();
			dgItemList.DataKeyField = "Id";
		}

		private DataTable CreateDataSource()
		{
			//里面有一行静态数据，用于测试
			DataTable dt = new DataTable();
			dt.Columns.Add("Id");
			dt.Columns.Add("Name");
			dt.Columns.Add("AppraiseMethod");
			dt.Columns.Add("From");
			dt.Columns.Add("To");
			dt.Columns.Add("State");
			dt.Columns.Add("Description");

			DataRow row = dt.NewRow();
			row[0] = Guid.NewGuid();
			row[1] = HRResource.GetResource("管理人员考核方案","009036043720"); 
			row[2] = HRResource.GetResource("目标考核、360度考核","009036043721");  
			row[3] = new DateTime(2001, 1, 1);
			row[4] = new DateTime(2006, 1, 1);
			row[5] = HRResource.GetResource("计划中","009036043722"); 
			row[6] = HRResource.GetResource("研发中心适用","009036043723");  
			dt.Rows.Add(row);

			return dt;
		}
		/// <summary>
		/// A to-date of DateTime.MinValue stands for no end, so only the start date is shown;
		/// otherwise both dates are joined with the same resource text placed before, between and
		/// after them.
		/// </summary>
		protected string ToString(DateTime fromDate, DateTime toDate)
		{
			if(toDate == DateTime.MinValue)
			{
				return fromDate.ToShortDateString();
			}
			return HRResource.GetResource("查","009036043701")  + fromDate.ToShortDateString() +  HRResource.GetResource("查","009036043701")  + toDate.ToShortDateString() +  HRResource.GetResource("查","009036043701") ;
		}

		protected string GetInteralString(object intervalObject)
		{
			// Any value the int cast rejects, such as null or a boxed non-int, becomes 0 and is
			// then matched like any other number.
			int interval = 0;
			try
			{
				interval = (int)intervalObject;
			}
			catch
			{
				interval = 0;
			}
            string tmpResult;
			// Each Interval member maps to its own label; a number that matches none of them gets
			// the not-set label.
			if (interval == (int)Interval.Year)
			{
				tmpResult = HRResource.GetResource("年度","009036043725"); 
			}
			else if (interval == (int) Interval.Quarter)
			{
				tmpResult = HRResource.GetResource("季度","009036039849"); 
			}
			else if (interval == (int) Interval.Month)
			{
				tmpResult = HRResource.GetResource("月份","009036043726"); 
			}
			else if (interval == (int) Interval.Ten)
			{
				tmpResult = HRResource.GetResource("周","009036039848"); 
			}
			else if (interval == (int) Interval.Day)
			{
				tmpResult = HRResource.GetResource("日","009036039780"); 
			}
			else
			{
				tmpResult = HRResource.GetResource("未设置","009036043727"); 
			}
			return tmpResult;
		}

		protected string GetpInteralString(object intervalObject)
		{
			// A value that does not parse as a Guid, including null, becomes Guid.Empty and so
			// gets the not-set label.
			Guid interval = Guid.Empty;
			try
			{
				interval = new Guid(intervalObject.ToString());
			}
			catch
			{
				interval = Guid.Empty;
			}
            string tmpResult = "";
			// Guid.ToString gives lowercase hyphenated text, which is why the case labels are
			// written that way; unknown Guids fall to the not-set label.
			switch(interval.ToString())
			{
				case "00000000-0000-0000-0000-000000000000":
					tmpResult =HRResource.GetResource("未设置","009036043727");
					break;
				case "f0cb9a2b-5ff9-4d78-8c25-9ef22486831f":
					tmpResult = HRResource.GetResource("半年度","009036043702"); 
					break;
				case "6bb37a02-57be-4c77-b989-9fae0e881deb":
					tmpResult =HRResource.GetResource("年度","009036043725"); 
					break;
				case "77558aaf-7534-4cde-a5d5-5e19654770bd":
					tmpResult =HRResource.GetResource("季度","009036039849"); 
					break;
				case "35f0a41e-4c74-419e-81a2-aa5d674653c3":
					tmpResult = HRResource.GetResource("月份","009036043726"); 
					break;
				case "5c03f4df-2168-4742-b1b0-2fa5369f04b4":
					tmpResult =  HRResource.GetResource("旬","009036043728"); 
					break;
				case "bcdb85dc-b784-409b-998b-fba8b506f9c2":
					tmpResult =  HRResource.GetResource("周","009036039848"); 
					break;
				case "d0b1548b-9a49-4cb2-baf4-98497932780b":
					tmpResult = HRResource.GetResource("日","009036039780"); 
					break;
				default:
					tmpResult = HRResource.GetResource("未设置","009036043727"); 
					break;
			}
			return tmpResult;
		}

		protected string GetSolutionStatusString(int status)
		{
			// 1 gives the in-use label, 2 the closed label, and any other number the revising
			// label.
			if (status == 1)
			{
				return HRResource.GetResource("使用中","009036041838"); 
			}
			else if (status == 2)
			{
				return HRResource.GetResource("已关闭","009036041839"); 
			}
			else
			{
				return HRResource.GetResource("修订中","009036041840");
			}
		}
		#region Web 窗体设计器生成的代码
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
			this.lbQuery.Click += new System.EventHandler(this.lbQuery_Click);
			this.lbCloseSolution.Click += new System.EventHandler(this.lbCloseSolution_Click);
			this.lbPerformerSearch.Click += new System.EventHandler(this.lbPerformerSearch_Click);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void lbQuery_Click(object sender, System.EventArgs e)
		{
			// Rebinding makes GetDatasource run again with the current hdFilter value.
			dgItemList.DataBind();
		}

		/// <summary>
		/// 获取组织单元的名称 
		/// </summary>
		/// <param name="unitId"></param>
		/// <returns></returns>
		protected string GetOrgUnitName(object unitId)
		{
			// A unit id that is null, does not parse, or is Guid.Empty returns an empty name
			// without a lookup.
			Guid unitIdString  = Guid.Empty;
			try
			{
				unitIdString = new Guid(unitId.ToString());
			}
			catch
			{
				unitIdString  = Guid.Empty;
			}
			if(unitIdString  == Guid.Empty) return "";
			OrganizationalUnit bunit = OrganizationalUnit.GetOrganizationalUnit(unitIdString);

			return bunit.Name ;
		}
		#endregion		
		}
}
