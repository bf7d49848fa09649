/*
 * A read-only page that lists the positions using one job from the job system of the
 * organizational unit given by the unitid query value. Two dropdowns are chained: categories come
 * from the unit, as a business group or a company, and jobs come from the selected category. The
 * grid pulls its rows through its GetDataSource event, which calls GetDatasource for the selected
 * job and applies the grid's search keyword if one is set. An optional jobid query value
 * preselects that job and its category. A category change rebuilds the job list, and either change
 * rebinds the grid.
 */
using System;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using System.Data;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.OrganizationalManage
{
	public class JobViewPosition : KDBasePage
	{
		protected DropDownList ddlJobCategory;
		protected DropDownList ddlJob;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected TextBox txtUnitName;
		/// <summary>
		/// Parsed from the query string on every request, postbacks included, since fields do not
		/// persist. A missing or malformed unitid throws.
		/// </summary>
		protected System.Guid _unitid;

		private void Page_Load(object sender, EventArgs e)
		{
			base.PrepareResources(typeof(JobViewPosition));

			// 在此处放置用户代码以初始化页面
			this.IniGrid();

			this._unitid = new Guid(this.Request.QueryString["unitid"]);
			if (!IsPostBack)
			{
				OrganizationalUnit o = OrganizationalUnit.GetOrganizationalUnit(_unitid);
				txtUnitName.Text = "“" + o.Name + 
					Kingdee.ERP.HRMS.Common.HRResource.GetResource("”职务体系", "009019029984");
				//绑定下拉框
				Init_jobCategoryDDL();
				//处理跳转
				if ((Request.QueryString["jobid"]!=null) && (Request.QueryString["jobid"]!=""))
				{
					Guid jobid = new Guid(Request.QueryString["jobid"]);
					Job job = new Job(jobid);
					JobCategory cate = job.Category;
					// Clears the default first-item selection before marking the match, because a
					// DropDownList cannot render with two items selected.
					ddlJobCategory.SelectedItem.Selected = false;
					foreach(ListItem li in ddlJobCategory.Items)
					{
						// Both sides are upper-cased so the match does not depend on GUID letter
						// case. With no match nothing is marked, and the list falls back to its
						// first item.
						if (li.Value.ToUpper() == cate.ID.ToString().ToUpper())
						{
							li.Selected = true;
							break;
						}
					}
					// Must run after the category is selected, because it builds the jobs from the
					// selected category.
					Init_jobDDL();
					ddlJob.SelectedItem.Selected = false;
					foreach(ListItem li in ddlJob.Items)
					{
						if (li.Value.ToUpper() == job.ID.ToString().ToUpper())
						{
							li.Selected = true;
							break;
						}
					}
				}
				else
				{
					Init_jobDDL();
				}

				this.dgItemList.PageSize = 10;
				this.dgItemList.ShowSearchTextBox = true;
				// Binding raises GetDataSource, which fills the grid from GetDatasource with 10
				// rows per page.
				dgItemList.DataBind();
			}

		}

		private void IniGrid()
		{
			//增加对GRid的资源化处理
			this.dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职位", "009019027989");
			this.dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元", "009019027990");
		}

		#region 初始化选择框数据源
		//职务类别全部名称
		private void Init_jobCategoryDDL()
		{
			ddlJobCategory.Items.Clear();
			JobCategoryCollection jcc;
			OrganizationalUnit ou =  OrganizationalUnit.GetOrganizationalUnit(_unitid);
			// Any unit that is not a business group is cast to Company. A unit of another type
			// would raise InvalidCastException.
			if (ou.Category == OrganizationalUnitCategory.BusinessGroup)
			{
				BusinessGroup bg = (BusinessGroup)ou;
				jcc = bg.JobCategorys;
			}
			else
			{
				Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Company comp = (Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Company)ou;
				jcc = comp.JobCategorys;
			}
			bool first = false;
			foreach (JobCategory jc in jcc)
			{
				ListItem li = new ListItem();
				li.Text = jc.Name;
				li.Value = jc.ID.ToString();
				ddlJobCategory.Items.Add(li);
				// The first category added is selected exactly once. An empty collection leaves
				// the list empty and nothing selected.
				if (! first)
				{
					ddlJobCategory.Items[0].Selected = true;
					first = true;
				}
			}
		}

		//职务全部名称
		private void Init_jobDDL()
		{
			ddlJob.Items.Clear();
			// With no category there are no jobs to load, so the job list stays empty.
			if (ddlJobCategory.SelectedIndex < 0) return;
			JobCategory jc = new JobCategory(new Guid(ddlJobCategory.SelectedItem.Value));
			JobCollection jcc = jc.Jobs;
			bool first = false;
			foreach (Job j in jcc)
			{
				ListItem li = new ListItem();
				li.Text = j.Name;
				li.Value = j.ID.ToString();
				ddlJob.Items.Add(li);

				if (! first)
				{
					ddlJob.Items[0].Selected = true;
					first = true;
				}
			}
		}
		#endregion

		protected DataTable GetDatasource()
		{
			// With no job selected, the grid binds to an empty table and shows no rows.
			if (ddlJob.SelectedIndex < 0)
			{
				return new DataTable() ;
			}
				

			Guid jobid = new Guid(ddlJob.SelectedItem.Value);

			// A null or empty keyword uses the unfiltered overload; any other text is passed on as
			// the filter.
			if(dgItemList.SearchKeyword == null || dgItemList.SearchKeyword == "")
			{
				return Job.GetPositionByJob(jobid);				
			}
			else
			{
				return Job.GetPositionByJob(jobid, dgItemList.SearchKeyword);
			}
		}
		
		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			// The local variable hides the field but refers to the grid that raised the event.
			Kingdee.Web.UI.WebControls.KDGrid dgItemList = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			dgItemList.DataSource = this.GetDatasource();		
		}

		#region Web Form 设计器生成的代码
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
			this.ddlJobCategory.SelectedIndexChanged += new System.EventHandler(this.ddlJobCategory_SelectedIndexChanged);
			this.ddlJob.SelectedIndexChanged += new System.EventHandler(this.ddlJob_SelectedIndexChanged);
			this.dgItemList.GetDataSource += new EventHandler(dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ddlJobCategory_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The job list is rebuilt before binding so the grid shows the new category's first
			// job, not the old selection.
			Init_jobDDL();
			dgItemList.DataBind();
		}

		private void ddlJob_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgItemList.DataBind();
		}


	
	}
}
