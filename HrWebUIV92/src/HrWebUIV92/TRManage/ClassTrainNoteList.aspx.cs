/*
 * Shows the training records of one activity and class in a KDGrid. On the first load Page_Load
 * sets the column captions and binds the grid. Binding raises GetDataSource, whose handler fills
 * the grid from GetDatasource using the activityid and classid query values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.KDRawDataProvider;
using Kingdee.ERP.HRMS.CommonServices;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem; 


namespace HrWebUIV92.TRManage
{
	public class ClassTrainNoteList : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid kdGrid;

		private void kdGrid_GetDataSource(object sender, System.EventArgs e)//关键事件
		{
            kdGrid.DataSource = GetDatasource();
			// Rows are keyed by their ID column, so the returned table must contain one.
			kdGrid.DataKeyField = "ID";
		}

		/// <summary>
		/// Captions only columns 1 to 11; column 0 keeps the header from the markup, and the
		/// indexes must match the column order declared there.
		/// </summary>
		private void InitialGrid()
		{
			// 初始化表格标题
            this.kdGrid.Columns[1].HeaderText = HRResource.GetResource("组织单元", "009039044391");
            this.kdGrid.Columns[2].HeaderText = HRResource.GetResource("职位", "009039044392");
            this.kdGrid.Columns[3].HeaderText = HRResource.GetResource("职员", "009039044393");
            this.kdGrid.Columns[4].HeaderText = HRResource.GetResource("活动名称", "009039044394");
            this.kdGrid.Columns[5].HeaderText = HRResource.GetResource("课程编号", "009039044395");
            this.kdGrid.Columns[6].HeaderText = HRResource.GetResource("课程名称", "009039044396");
            this.kdGrid.Columns[7].HeaderText = HRResource.GetResource("费用", "009039044397");
            this.kdGrid.Columns[8].HeaderText = HRResource.GetResource("开始时间", "009039044398");
            this.kdGrid.Columns[9].HeaderText = HRResource.GetResource("结束时间", "009039044399");
            this.kdGrid.Columns[10].HeaderText = HRResource.GetResource("状态", "009039044400");
            this.kdGrid.Columns[11].HeaderText = HRResource.GetResource("参加情况", "009039044401");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(ClassTrainNoteList));
			// 绑定banner的标题
            MyBanner1.text = HRResource.GetResource("培训记录", "009039044389");

			// Binds only on the first request; postbacks leave the grid to its own state and
			// events.
			if (!IsPostBack)
			{
				this.InitialGrid();
				this.kdGrid.DataBind();
			}
		}

		protected DataTable GetDatasource()
		{
            // Query values are passed as given, including null when a parameter is missing.
            return EmpTrainNote.GetList(Request["activityid"], Request["classid"]);
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.kdGrid.GetDataSource += new System.EventHandler(this.kdGrid_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
