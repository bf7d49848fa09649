/*
 * Shows the jobs of one job category for the organizational unit given by the "unitid" query
 * string, in a KDGrid. On the first request Page_Load fills the category dropdown, binds the grid,
 * and chooses a title and a parent-frame toolbar script. It also stores the user's permission
 * range codes in view state. The grid pulls its rows through its GetDataSource event. That event
 * reads the current category from the dropdown and can reverse the order. Changing the category
 * rebinds the grid and recomputes the toolbar. A link button reassigns selected positions to a
 * job.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using static Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Framework;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// JobList 的摘要说明。
	/// </summary>
	public class JobList : Kingdee.HR.Base.KDBasePage
    {
        #region 控件声明
        protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected System.Web.UI.WebControls.DropDownList ddl_jobs;
		protected System.Web.UI.WebControls.Literal ltwinload;
		protected System.Web.UI.HtmlControls.HtmlInputHidden lbHasJobType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdSelectedPositionID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdJobID;
        /// <summary>
        /// 把职务转换成职位
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton lbJobToPosition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden sortType;
		#endregion 传递变量

		#region 需要的变量
		protected Guid m_unitid;
		protected Guid m_JobCategoryid;
		//职务类别的行数
		private int m_JobCategoryCount;
		/// <summary>
		/// 权限范围的字符串形式,User拥有的人员权限范围
		/// </summary>
		protected string RangesCode
		{
			get
			{
				// Returns an empty string until a first load has stored range codes. With no
				// permission ranges nothing is ever stored.
				if(ViewState["RangesCode"] == null)
				{
					return String.Empty;
				}
				return ViewState["RangesCode"].ToString();
			}
			set
			{
				ViewState["RangesCode"] = value;
			}
		}
		//获得职务体系模式
		/// <summary>
		/// SystemType 当前是一企业一体系 或 一企业多体系
		/// 在HTML页面中 用此属性定义Javascript全局变量g_SystemType的值
		/// </summary>
		public string SystemType
		{
			get
			{
				return JobSystem.ManageModel.ToString();
			}
		}

		//当前获得所属单位的ID
		protected Guid UnitID
		{
			get
			{
				return this.m_unitid;
			}
		}

		/// <summary>
		/// Defaults to true, so the job system counts as referenced and read-only until
		/// Init_ToolBar decides otherwise.
		/// </summary>
		protected bool IsRef
		{
			get
			{
				if(ViewState["IsRef"] == null)
				{
					return true;
				}
				return (bool)ViewState["IsRef"];
			}
			set
			{
				ViewState["IsRef"] = value;
			}
		}

		//控制操作工具栏的变量
		protected string m_titleInfo = "";
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(JobList));
			//绑定表格
			IniDataGrid();
			
			// This is the default title. Init_ToolBar overwrites it whenever it runs, on the first
			// load and after a category change.
			m_titleInfo = HRResource.GetResource("职务设置","009019029934");
			//解析URL参数
			m_unitid= new Guid(Request.QueryString["unitid"]);
			// Literal text persists in view state. Clearing it here means a toolbar or dialog
			// script set on an earlier request is not emitted again.
			ltwinload.Text="";

			// Init_ddl must run before the grid binds, because GetDatasource reads the selected
			// category that Init_ddl sets up.
			if(!IsPostBack)//初始化参数
			{
				//初始化职务类别表
				Init_ddl();
				//绑定表格
				dgItemList.DataBind();
				//工具栏和标题的初始化
				Init_ToolBar();
				//初始化范围选择框

				string RangeCodeType = "CE990C5C-0939-4C44-9942-1BC7BFBC6F70";
				string[] ranges = WebUtils.GetUserPermissionRanges(new Guid(RangeCodeType));
				if(ranges.Length>0)
				{
					string strRanges = string.Empty;
					// Joins the range codes with commas. For example, ranges "01" and "0203"
					// become "01,0203".
					foreach (string range in ranges)
					{
						if(strRanges!=string.Empty)
						{
							strRanges +=",";
						}
						strRanges +=range;
					}
					RangesCode = strRanges;
				}
			}
			
			// Fields do not survive between requests. On postbacks the current category is
			// therefore recovered from the dropdown's posted selection.
			if (this.ddl_jobs.SelectedItem != null && 
                this.ddl_jobs.SelectedItem.Value != string.Empty)
			{
				m_JobCategoryid = new Guid(this.ddl_jobs.SelectedItem.Value);
			}

		}

		#region 初始化表格
		/// <summary>
		/// Runs on every request, before any binding, and sets the header text of columns 1 to 3.
		/// The third header is a link that calls the client-side onclick function.
		/// </summary>
		private void IniDataGrid()//必须显式调用
		{
			dgItemList.Columns[1].HeaderText=HRResource.GetResource("名称","009019027872");
			dgItemList.Columns[2].HeaderText=HRResource.GetResource("说明","009019028995");
			dgItemList.Columns[3].HeaderText = "<a href='javascript:onclick()'><font color='blue'>"+HRResource.GetResource("顺序号","009019029580")+"</font></a>";
		}
		#endregion

		#region 初始化工具栏
		/// <summary>
		/// Picks the title, the IsRef flag and the parent-frame toolbar script from three things:
		/// the unit's category, the job-system model and the user's edit permission. A company in
		/// one-company-one-system mode, or a company that references another unit's system, shows
		/// that system as referenced. A company that owns its system, and any non-company unit, can
		/// be edited only when permitted.
		/// </summary>
		private void Init_ToolBar()
		{
			OrganizationalUnit unit = OrganizationalUnit.GetOrganizationalUnit(m_unitid);

			//是否可以编辑
			string[] ranges = WebUtils.GetUserPermissionRanges(new Guid("64384594-B5F7-444A-96FE-7A6C53624186"));
			string rangeCode = unit.Code;
			bool isPermit = false;
			// Permission is a prefix match on the unit code. For example, range "0103" permits
			// unit "010305" but not "0104".
			foreach (string range in ranges)
			{
				if(rangeCode.StartsWith(range))
				{
					isPermit = true;
					break;
				}
			}

		    //公司
			if (unit.Category == OrganizationalUnitCategory.Company)
			{
                //是否是一企业一体系
				if(JobSystem.ManageModel == JobSystemType.OneCmpOneJSystem)
				{
					IsRef = true;
					m_titleInfo = HRResource.GetResource("引用“","009019029831") + BaseFramework.RootUnit.Name + HRResource.GetResource("”的职务体系","009019029790");
					//引用的体系工具栏显示一行(不能操作)
					ltwinload.Text = "parent.readonlytoolbar();";
				}
				else
				{
					Company cc = (Company)unit;
					if (cc.PositionSystemIsReferrence)//如果引用的话
					{
						IsRef = true;
						// The title names the unit that owns the referenced position-system key,
						// not the company itself.
						OrganizationalUnit oUnit = JobSystem.GetOrgUnitByJobSystemKey(cc.PositionSystemKey);
						m_titleInfo = HRResource.GetResource("引用“","009019029831") + oUnit.Name + HRResource.GetResource("”的职务体系","009019029790");
						if(isPermit)
						{
							ltwinload.Text = "parent.cleartoolbar();";
						}
						else
						{
							ltwinload.Text = "parent.readonlytoolbar();";
						}
					}
					else
					{
						m_titleInfo = "“" + cc.Name + HRResource.GetResource("”的职务体系","009019029790");
						if(isPermit)
						{
							IsRef = false;
							//工具栏显示
							//工具栏显示一行(提示请先设置职务类别)
							ltwinload.Text = "parent.showjobtoolbarcom();";
						}
						else
						{
							IsRef = true;
							ltwinload.Text = "parent.readonlytoolbar();";
						}
					}
				}

			}
			else
			{
				m_titleInfo = unit.Name + HRResource.GetResource("的职务体系","009019029965");              
				if(isPermit)
				{
					IsRef = false;
					//工具栏显示一行
					ltwinload.Text = "parent.showjobtoolbar();";
				}
				else
				{
					IsRef = true;
					ltwinload.Text = "parent.readonlytoolbar();";
				}       
			}

			//选中其中的一个职务类别
			if(m_JobCategoryid != Guid.Empty)
			{
				JobCategory jgc = new JobCategory(m_JobCategoryid);
			}
		}
		#endregion

		#region 初始化职务类别表
		/// <summary>
		/// Rebuilds the dropdown from the job categories of the unit. Any unit that is not a
		/// BusinessGroup is cast to Company, and that cast throws for an object of another type.
		/// </summary>
		private void Init_ddl()
		{
			ddl_jobs.Items.Clear();
			//得到单位
			JobCategoryCollection jobcategoryCol;
			OrganizationalUnit cc =  OrganizationalUnit.GetOrganizationalUnit(m_unitid);
			
			//如果父组织是工作组
			if (cc.Category == OrganizationalUnitCategory.BusinessGroup)
			{
				BusinessGroup bc = (BusinessGroup)cc;
				jobcategoryCol = bc.JobCategorys;
			}
			else
			{
				Company company = (Company)cc;
				jobcategoryCol = company.JobCategorys;
			}

			//标识职务类别是否已经存在
			bool TypeSelected=false;

			//绑定数据
			foreach (JobCategory jc in jobcategoryCol)
			{
				ListItem li = new ListItem();
				li.Text = jc.Name;
				li.Value = jc.ID.ToString();
				ddl_jobs.Items.Add(li);
				
				// Only the first category added becomes selected and current. With no categories,
				// m_JobCategoryid stays empty and lbHasJobType is left unchanged.
				if (!TypeSelected)
				{
					this.ddl_jobs.Items[0].Selected = true;
					m_JobCategoryid = jc.ID;
					//找到了职务类别
					TypeSelected = true;
				}
			}

			//如果已经存在职务类别,就赋值
			if (TypeSelected)
			lbHasJobType.Value = "yes";
		}

		#endregion



		#region 取得表格数据源
		/// <summary>
		/// Supplies the grid's rows for the selected category. With no category it returns an empty
		/// list, so the grid renders no rows.
		/// </summary>
		protected System.Collections.ICollection GetDatasource()
		{
			if (this.ddl_jobs.SelectedItem != null && 
                this.ddl_jobs.SelectedItem.Value != string.Empty)
			{
				m_JobCategoryid = new Guid(this.ddl_jobs.SelectedItem.Value);
			}
			
			//如果一个都没有/
			if( m_JobCategoryid  == Guid.Empty)
			{
				ArrayList ay = new ArrayList();
				return ay;
			}
			
			JobCollection  JCol;			
			JobCategory jc = new JobCategory(m_JobCategoryid );
			JCol = jc.Jobs;

			// When the hidden sortType holds "DESC", it builds a reversed copy. For example, jobs
			// A, B, C become C, B, A.
			if (this.sortType.Value == "DESC")
			{
				int j = JCol.Count - 1;
				JobCollection  newJCol = new JobCollection();
				while (j >= 0)
				{
					newJCol.Add(JCol[j]);
					j --;
				}
				JCol = newJCol;

			}
			m_JobCategoryCount = JCol.Count;
			return JCol;
		}
		#endregion


		#region 绑数据源的地方

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid =(Kingdee.Web.UI.WebControls.KDGrid)sender;
			grid.DataSource=GetDatasource();
			// Rows are keyed by the job's ID property.
			grid.DataKeyField="ID";
		}

		#endregion

		#region Web 窗体设计器生成的代码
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
			this.ddl_jobs.SelectedIndexChanged += new System.EventHandler(this.ddl_jobs_SelectedIndexChanged);
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
			this.lbJobToPosition.Click += new EventHandler(lbJobToPosition_Click);
		}
		#endregion

		#region 选择职务类别下拉列表的事件
		/// <summary>
		/// Takes the value of the selected item, and the last selected one wins if several are
		/// marked. It then rebinds and recomputes the toolbar, because Page_Load cleared the
		/// toolbar script and only calls Init_ToolBar on the first load.
		/// </summary>
		protected void ddl_jobs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			for (int i=0 ; i < this.ddl_jobs.Items.Count ; i++)
			{
				if (this.ddl_jobs.Items[i].Selected == true)
				{
					m_JobCategoryid = new Guid(this.ddl_jobs.Items[i].Value);
				}
			}
			dgItemList.DataBind();
			Init_ToolBar();
		}
		#endregion

        #region 职务转职位
        private void lbJobToPosition_Click(object sender, EventArgs e)
        {
            // Does nothing unless both a job and at least one position were chosen on the client.
            if (this.hdSelectedPositionID.Value == "" || this.hdJobID.Value == "")
            {
                return;
            }
            Guid hdJobID = new Guid(this.hdJobID.Value);
            // Position IDs are separated by '!'. For example, "id1!id2" updates two positions. An
            // ID that cannot be parsed throws, and positions already handled stay updated.
            string[] arrPositionID = this.hdSelectedPositionID.Value.Split('!');
            foreach (string s in arrPositionID)
            {
                Guid hdPositionID = new Guid(s);
                Position pp = new Position(hdPositionID);
                pp.SetJobID(hdJobID);
            }
            // Tells the client which job the positions were moved to.
            this.ltwinload.Text = "showJobToPosition('" + hdJobID.ToString() + "')";
        }
        #endregion

		/// <summary>
		/// Shows the value -1 as blank and any other value as its string form. A null argument
		/// throws.
		/// </summary>
		protected string FormatData(object obj)
		{
			string result = obj.ToString();
			if(result == "-1")
			{
				return "";
			}
			return result;
		}
	}
}
