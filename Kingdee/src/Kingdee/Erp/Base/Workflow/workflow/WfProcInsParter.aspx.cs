/*
 * Page listing the participants of one workflow process instance: each assignment with its
 * resource name, activity, localized task status and agent name. The grid gets its rows through
 * its GetDataSource event from a parameterized query on the sProcInsID request value. Headers are
 * localized only on the first GET, while the grid is rebound on every load.
 */
using System;
using System.Data;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow.workflow
{
	/// <summary>
	/// WfProcInsParter 的摘要说明。
	/// </summary>
	public class WfProcInsParter : Kingdee.HR.Base.KDBasePage
    {
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

        #region  Windows 窗体设计器生成的代码

		/// <summary>
		/// 初始化GRID
		/// </summary>
		private void InitialGrid()
		{
			// Columns 1 to 4 get localized headers for name, activity, task status and agent.
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("姓名","009001025111");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("活动名称","009001024373");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("任务状态","009001025112");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("代理人", "009001058510");
		}


		/// <summary>
		/// 加载页面
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 加载页面控件资源
			this.PrepareResources(typeof(WfProcInsParter));	
			this.MyBanner1.text = HRResource.GetResource("流程参与者","009001025110");

			if (!this.IsPostBack)
			{
				InitialGrid();
			}
			// 将datagrid数据绑定至UI
			this.dgItemList.DataBind();
		}

		/// <summary>
		/// 数据源事件
		/// </summary>
		private void kdGrid_GetDataSource(object sender, System.EventArgs e)
		{
			this.dgItemList.DataSource = GetDatasource();
			this.dgItemList.DataKeyField = "FID";
		}

		/// <summary>
		/// 获取数据源DATATABLE类型
		/// </summary>
		private DataTable GetDatasource()
		{
			string strSql;
			DataTable dt;
			// FStatus codes 0 to 5 become localized captions inside the CASE, and any other code
			// yields NULL. The agent comes from a LEFT JOIN, so rows without an agent still appear
			// with a null AgentName, and rows are ordered by creation time.
			strSql = @"select a.FID,a.FResourceName,a.FActivityDefName,e.Name AS AgentName,
							case a.FStatus when 0 then '" + HRResource.GetResource("已分配","009001025104") + @"' when 1 then '" + HRResource.GetResource("已接受","009001025105") + @"' when 2 then '" + HRResource.GetResource("已完成","009001025106") + @"' when 3 then '" + HRResource.GetResource("被代理","009001025107") + @"' when 4 then '" + HRResource.GetResource("被取消","009001025108") + @"' when 5 then '" + HRResource.GetResource("拒绝","009001025109") + @"' end as Status
							from t_wf_runassignment a
                            LEFT JOIN hr_base_emp e ON e.EM_ID = a.FAgentID
							where a.FProcessInstID=?
							order by a.FCreationDateTime";
			
			// The instance id is bound as a varchar parameter of at most 36 characters rather than
			// concatenated into the SQL.
			DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeVarCharInParam("pid",Request["sProcInsID"],36));
			return dt;
		}
		/// <summary>
		/// 引发 OnInit 事件
		/// </summary>
		/// <param name="e">包含事件数据的 EventArgs</param>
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
			this.dgItemList.GetDataSource +=new EventHandler(this.kdGrid_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);


		}
		#endregion
	}
}
