/*
 * Lists the positions the logged-in employee holds in a grid. Page_Load sets the localized banner
 * and column headers on every request. On first load it enables the index column and calls
 * DataBind. The grid gets its rows through the GetDataSource event, whose handler supplies the
 * employee's positions keyed by ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.OrganizationalManage 
{
	/// <summary>
	/// PositionDeputySelfList 本人任职情况
	/// </summary>
	public class PositionDeputySelfList : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrepareResources(typeof(PositionDeputySelfList));
			MyBanner1.text = HRResource.GetResource("本人任职情况", "009019030380");

			// Indexes 1 to 3 must match the grid's declared column order; column 0 keeps its own
			// header.
			this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("序号", "009019027994");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("职位名称", "009019029003");
			this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("任职类型", "009019030381");

			if (!IsPostBack)
			{
				dgItemList.DisplayIndexColumn = true;
				dgItemList.DataBind();
			}
		}

		private DataTable CreateData()
		{
			// The employee is always taken from WebUtils.CurrentEmployee, so no request parameter
			// can choose whose positions are shown.
			return Position.GetSelfPositions(Kingdee.ERP.HRMS.WebUI.WebUtils.CurrentEmployee.ID);
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid dg = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			// This turns off the index column that Page_Load switched on.
			dg.DisplayIndexColumn = false;
			dg.DataSource = CreateData();
			// The table returned by GetSelfPositions must contain an ID column for this key field
			// to resolve.
			dg.DataKeyField = "ID";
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
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	}
}
