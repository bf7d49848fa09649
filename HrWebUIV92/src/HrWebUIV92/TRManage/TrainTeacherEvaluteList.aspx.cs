/*
 * Lists evaluation rows for one teacher chosen by the teacherid query value. On the first request,
 * Page_Load sets the localized column captions and binds the grid. Binding raises the grid's
 * GetDataSource event, whose handler takes its table from dgItemList_DataSource. GetDateTimeString
 * turns nullable date values into short date text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;



namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// TrainTeacherEvaluteList 的摘要说明。
	/// </summary>
	public class TrainTeacherEvaluteList : Kingdee.HR.Base.KDBasePage
	{

		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid KDGrid1;
	
		/// <summary>
		/// Captions are assigned by index to columns 1 through 10, with column 0 left unchanged, so
		/// the column order in the markup must match these positions.
		/// </summary>
		private void InitialGrid()
		{

			this.KDGrid1.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程编号","009039044908");
			this.KDGrid1.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程名称","009039044909");
			this.KDGrid1.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课程类型名称","009039046125");
			this.KDGrid1.Columns[4].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训活动","009039044811");
			this.KDGrid1.Columns[5].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("实际开课时间","009039046126");
			this.KDGrid1.Columns[6].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("实际结课时间","009039046127");
			this.KDGrid1.Columns[7].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("课时","009039046128");
			this.KDGrid1.Columns[8].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("讲师费用","009039046129");
			this.KDGrid1.Columns[9].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("调查问卷","009039046130");
			this.KDGrid1.Columns[10].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("平均分","009039046131");

		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			base.PrepareResources(typeof(TrainTeacherEvaluteList));

			this.MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训课程列表","009039046132");

			if(!this.IsPostBack)
			{
				
				this.InitialGrid();				

				// A binding failure does not break the page. It is shown as a warning popup
				// carrying the stack trace, registered under a new Guid key so it never collides
				// with another script block's key.
				try
				{
					this.KDGrid1.DataBind();
				}
				catch(System.Exception ex)
				{
					Page.RegisterClientScriptBlock(System.Guid.NewGuid().ToString() ,
												Kingdee.ERP.HRMS.SystemFrameworks.ShowMessage.ShowMsg("warn","",
												Kingdee.ERP.HRMS.Common.HRResource.GetResource("操作失败！","009039044410"),ex.StackTrace ));
					
				}
			}
		}

		
		/// <summary>
		/// 功能描述：获得列表数据源
		/// </summary> 
		protected System.Data.DataTable dgItemList_DataSource()
		{
            // A missing teacherid, or one shorter than 12 characters, returns an empty table
            // without querying. For example, "abc" gives an empty grid.
            if (Request["teacherid"] == null || Request["teacherid"].Length < 12)
            {
                return new DataTable();
            }
			return Kingdee.ERP.HRMS.BusinessFacade.TRSystem.TrainTeacher.GetTeacherEvaluteList(Request["teacherid"]);
		}

		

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
			this.KDGrid1.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void KDGrid1_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid1.DataSource = dgItemList_DataSource();
			// Rows are keyed by the ID column, so the table returned above must contain one.
			KDGrid1.DataKeyField = "ID"; 
		}

        /// <summary>
        /// Returns an empty string for null or DBNull. Any other value is cast to DateTime, so a
        /// value of another type throws InvalidCastException.
        /// </summary>
        protected string GetDateTimeString(object dtime)
        {
            if (dtime == null || dtime == DBNull.Value)
            {
                return "";
            }
            return ((DateTime)dtime).ToShortDateString();
        }
	}
}
