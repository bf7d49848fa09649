/*
 * Shows the employees who hold a chosen job within an organizational unit, using three cascading
 * lists: job category, job and position. On first load, Page_Load picks the starting selections
 * from the query string and builds the lists through Init_jobCategoryDDL, Init_jobDDL and
 * Init_posDDL, each of which clears and refills one list. The change handlers rebuild only the
 * lists below the one that changed. Every rebuild ends in dgItemList.DataBind, whose GetDataSource
 * handler calls GetDatasource to read the current job and position selections. The permission
 * ranges and the current user's employee are refreshed on each request and decide whether the
 * query is range-limited.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// 职务体系构成--职务视图
	/// </summary>
	public class JobView : KDBasePage
	{
        protected DropDownList ddlJobCategory;
        protected DropDownList ddlJob;
        protected DropDownList dllPos;
        protected KDGrid dgItemList;
        protected TextBox txtUnitName;

        /// <summary>
        /// Permission range codes for the resource id in Page_Load; they are passed to the Job
        /// queries whenever currentEmp is not null.
        /// </summary>
        string[] rangs;
		/// <summary>
		/// Employee linked to the logged-in user; a null value makes GetDatasource use the queries
		/// without ranges.
		/// </summary>
		private Employee currentEmp;
        protected Guid _unitid;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(JobView));

            this.IniDataGrid();
            // Parsed on every request, postbacks included, so a missing or malformed unitid query
            // value makes new Guid throw before the lists are touched.
            this._unitid = new Guid(Request.QueryString["unitid"]);

			//全局范围内
			Guid resourceId = new Guid("64384594-B5F7-444A-96FE-7A6C53624186");
			rangs = WebUtils.GetUserPermissionRanges(resourceId);
			currentEmp = WebUtils.CurrentUser.Owner;
			if(!Page.IsPostBack)
			{
                OrganizationalUnit orgunit = OrganizationalUnit.GetOrganizationalUnit(_unitid);
                this.txtUnitName.Text = "“" + orgunit.Name + Kingdee.ERP.HRMS.Common.HRResource.GetResource("”职务体系", "009019029984");

                // A jobid takes priority over jobCategoryId; its category is read from the job, so
                // all three lists open on that job with the "all positions" entry selected.
                if (Request.QueryString["jobid"] != null && Request.QueryString["jobid"] != "")
				{
					Guid jobId = new Guid(Request.QueryString["jobid"]);
					Job selectedJob = new Job(jobId);
					JobCategory jobCategory = selectedJob.Category;

					this.Init_jobCategoryDDL(orgunit, jobCategory);
					this.Init_jobDDL(selectedJob, jobCategory);
                    this.Init_posDDL(selectedJob);
				}
				else if(Request.QueryString["jobCategoryId"] != null && Request.QueryString["jobCategoryId"] != "")
				{
					Guid jobCategoryId = new Guid(Request.QueryString["jobCategoryId"]);
					JobCategory selectedCategory = new JobCategory(jobCategoryId);
					this.Init_jobCategoryDDL(orgunit, selectedCategory);
					this.Init_jobDDL(null, selectedCategory);
					// With only a category given, the first job of that category is chosen; if the
					// category has no jobs the position list stays empty and GetDatasource returns
					// an empty table.
					if(this.ddlJob.Items.Count > 0)
					{
						this.ddlJob.Items[0].Selected = true;
						Job job = new Job(new Guid(this.ddlJob.SelectedValue));
						Init_posDDL(job);
					}
				}
				else
				{
                    // With neither id given, the first category and its first job are used; for
                    // example categories [A, B] with A holding jobs [J1, J2] open on A, J1 and all
                    // positions of J1.
                    this.Init_jobCategoryDDL(orgunit,null);
					if(this.ddlJobCategory.Items.Count > 0)
					{
						this.ddlJobCategory.Items[0].Selected = true;
						JobCategory jobCategory = new JobCategory(new Guid(this.ddlJobCategory.SelectedItem.Value));
						this.Init_jobDDL(null, jobCategory);
						if(this.ddlJob.Items.Count > 0)
						{
							this.ddlJob.Items[0].Selected = true;
							Job job = new Job(new Guid(this.ddlJob.SelectedValue));
							Init_posDDL(job);
						}
					}
				}
				// Binding comes after all three lists are filled because GetDatasource reads their
				// selections.
				this.dgItemList.PageSize = 18;
				this.dgItemList.DataBind();
			}
		}

        private void IniDataGrid()
        {
            // Header texts are localized on every request; column 0 is not touched here.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名", "009019027988");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("所属组织单元","009019030000");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("职位名称","009019029003");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("职级", "009019029686");
        }

		/// <summary>
		/// 初始化职务类别下拉列表
		/// </summary>
        private void Init_jobCategoryDDL(OrganizationalUnit orgunit, JobCategory jobCategory)
		{
			//重置职务类别下拉列表
			this.ddlJobCategory.Items.Clear();
            JobCategoryCollection jobCategories;
            // Only a business group is handled separately; any other unit is cast to Company, so a
            // unit of another kind makes the cast throw InvalidCastException.
            if (orgunit.Category == OrganizationalUnitCategory.BUSINESSGROUP)
            {
                BusinessGroup group = (BusinessGroup)orgunit;
                jobCategories = group.JobCategorys;
            }
            else
            {
                Company comp = (Company)orgunit;
                jobCategories = comp.JobCategorys;
            }
			
			foreach(JobCategory category in jobCategories)
			{
				ListItem item = new ListItem();
				item.Text = category.Name;
				item.Value = category.ID.ToString();
				// With a null jobCategory no item is marked, and the DropDownList then treats its
				// first item as selected.
				if(jobCategory != null && category.ID == jobCategory.ID) 
					item.Selected = true;

				this.ddlJobCategory.Items.Add(item);
			}
		}

		/// <summary>
		/// 初始化职务下拉列表
		/// </summary>
		private void Init_jobDDL(Job selectedjob,JobCategory jobCategory)
		{
			//重置职务下拉列表
			this.ddlJob.Items.Clear();
            // A null category leaves the job list empty, which GetDatasource treats as no data.
            if (jobCategory == null)
                return;
			JobCollection jobCollection = jobCategory.Jobs;
			foreach(Job job in jobCollection)
			{
				ListItem item = new ListItem();
				item.Text = job.Name;
				item.Value = job.ID.ToString();
				if(selectedjob != null && job.ID == selectedjob.ID)
                    item.Selected = true;

				this.ddlJob.Items.Add(item);
			}
		}

		/// <summary>
		/// 初始化职位下拉列表
		/// </summary>
        private void Init_posDDL(Job selectedJob)
		{
			//重置职位下拉列表
			this.dllPos.Items.Clear();
            if (selectedJob == null)
                return;
			PositionCollection posCollection = selectedJob.Positions;
			
			// The first entry uses Guid.Empty's string as its value, and GetDatasource reads that
			// value as "all positions of the job".
			ListItem item = new ListItem();
            item.Text = HRResource.GetResource("全部", "009019028109");
            item.Value = Guid.Empty.ToString() ;
			this.dllPos.Items.Add(item);
			this.dllPos.Items[0].Selected = true;

			foreach(Position pos in posCollection)
			{
				ListItem posItem = new ListItem();
				posItem.Text = pos.Name;
				posItem.Value = pos.ID.ToString();

				this.dllPos.Items.Add(posItem);

			}
		}

        protected DataTable  GetDatasource()
		{
            // SelectedIndex is below zero only when the job list has no items.
            if (this.ddlJob.SelectedIndex < 0)
                return new DataTable();

			Guid defJobID = new Guid(this.ddlJob.SelectedItem.Value);
            string selPosValue = this.dllPos.SelectedItem.Value;
			// The all-positions case queries by job alone, while a single position narrows the
			// query to that position within the job; each case has an overload taking the ranges,
			// used when currentEmp is set.
			if(selPosValue==Guid.Empty.ToString()) //默认是全选
			{
                if (this.currentEmp == null)
				    return Job.GetEmployeeByJob(defJobID);
                else
                    return Job.GetEmployeeByJob(defJobID, this.rangs);
			}
			else
			{
				// selJobID holds the ID of the selected position, not of a job.
				Guid selJobID = new Guid(this.dllPos.SelectedItem.Value);
                if (this.currentEmp == null)
				    return Job.GetEmployeeByPosition(defJobID, selJobID);
                else
                    return Job.GetEmployeeByPosition(defJobID, selJobID, this.rangs);
			}
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			// Wired in InitializeComponent; the grid requests its data here, so the table reflects
			// whatever the lists hold at that moment.
			KDGrid grid =(KDGrid)sender;
			grid.DataSource=GetDatasource();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached before base.OnInit so Page_Load and the list change events are in
		/// place for this request.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.ddlJobCategory.SelectedIndexChanged += new System.EventHandler(this.ddlJobCategory_SelectedIndexChanged);
            this.ddlJob.SelectedIndexChanged += new System.EventHandler(this.ddlJob_SelectedIndexChanged);
            this.dllPos.SelectedIndexChanged += new System.EventHandler(this.ddlPosition_SelectedIndexChanged);
            this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion


        private void ddlJobCategory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A new category resets the job to its first entry and the position to "all"; if the
            // category has no jobs the position list keeps its previous entries, but GetDatasource
            // then returns an empty table because no job is selected.
            JobCategory _category = new JobCategory(new Guid(ddlJobCategory.SelectedItem.Value));
            Init_jobDDL(null, _category);

            if (this.ddlJob.Items.Count > 0)
            {
                this.ddlJob.Items[0].Selected = true;
                Job job = new Job(new Guid(this.ddlJob.SelectedValue));
                Init_posDDL(job);
            }
            this.dgItemList.DataBind();

        }

        private void ddlPosition_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the position filter changed, so the lists stay as they are and the grid is
            // simply rebound.
            this.dgItemList.DataBind();
        }

        private void ddlJob_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A new job always restarts the position list at the "all" entry before the grid is
            // rebound.
            Job job = new Job(new Guid(this.ddlJob.SelectedValue));
            Init_posDDL(job);
            this.dgItemList.DataBind();
        }
    }
}
