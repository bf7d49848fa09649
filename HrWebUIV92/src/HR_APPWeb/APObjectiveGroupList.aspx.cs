/*
 * Shows the appraisal object groups defined for one appraisal period in a grid. Page_Load reads
 * the period id from the query string on every request. On the first request it also fills two
 * header text boxes with the period and solution names and sets up the grid. The grid then gets
 * its rows through the GetDataSource handler, which uses that same period id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HR_APPWeb
{
	public partial class APObjectiveGroupList : KDBasePage
	{
		protected TextBox txtperiodName;

		protected TextBox txtSolutionName;

		protected KDGrid dgGroupList;

		Guid _periodId;

		private void Page_Load(object sender, EventArgs e)
		{
			PrepareResources(typeof(APObjectiveGroupList));
			// A missing or empty periodId becomes Guid.Empty, while a value that is present but
			// malformed makes the Guid constructor throw.
			if (Request["periodId"] != null && Request["periodId"] != "")
			{
				_periodId = new Guid(Request["periodId"]);
			}
			else
			{
				_periodId = Guid.Empty;
			}
			// Labels and grid setup run only on the first request; the period id above is still
			// parsed on postbacks so the data source handler always has it.
			if (!IsPostBack)
			{
				int element = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);
				Period period = Period.GetPeriod(_periodId);
				// When no period is found, both boxes keep only their label prefix.
				if (period != null)
				{
					Solution solution = period.Solution;
					txtperiodName.Text = HRResource.GetResource("考核周期：", "009036040967") + period.Name;
					txtSolutionName.Text = HRResource.GetResource("考核方案：", "009036040968") + solution.Name;
				}
				else
				{
					txtperiodName.Text = HRResource.GetResource("考核周期：", "009036040967");
					txtSolutionName.Text = HRResource.GetResource("考核方案：", "009036040968");
				}
				Ini_GroupGrid();
				Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(element, 0);
			}
		}

		#region 分组初始化和数据源
		private void Ini_GroupGrid()
		{
			this.dgGroupList.Columns[1].HeaderText = HRResource.GetResource("评价对象分组名称", "009036040972");
			this.dgGroupList.Columns[2].HeaderText = HRResource.GetResource("分组备注说明", "009036040974");
			this.dgGroupList.Columns[3].HeaderText = HRResource.GetResource("评价分组类型", "009036040973");
			this.dgGroupList.RegisteRequireGenerateAttribute("GroupName", "Name");
			this.dgGroupList.RegisteRequireGenerateAttribute("IsDefault", "DefaultFlag");
			this.dgGroupList.DataKeyField = "ID";
			this.dgGroupList.DataBind();
		}
		/// <summary>
		/// Wired to the grid's GetDataSource event in InitializeComponent; it loads the group table
		/// for the current _periodId, so Page_Load must have set that field first.
		/// </summary>
		private void dgGroupList_OnGetDataSource(object sender, EventArgs e)
		{
			DataTable dt = PeriodKPICategoryGroup.GetGroupListInPeriod(_periodId);
			this.dgGroupList.DataSource = dt;
		}
		#endregion

		protected string GetDefaultString(int defaultFlag)
		{
			// Only a flag of exactly 1 gives the default-group label; every other value, including
			// 0 or negative numbers, gives the position-level group label.
			if (defaultFlag == 1)
			{
				return HRResource.GetResource("默认分组", "009036040970");
			}
			else
			{
				return HRResource.GetResource("职位级评价分组", "009036040969");
			}
		}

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
			this.Load += new System.EventHandler(this.Page_Load);
			this.dgGroupList.GetDataSource += new System.EventHandler(this.dgGroupList_OnGetDataSource);

		}
	}
}
