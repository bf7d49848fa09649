/*
 * Lists every SpecialCategory record in a grid, with localized Name and Description headers under
 * a localized banner title. Headers are set on every request. Rows are loaded only when the first
 * request binds the grid, through the GetDataSource handler. That handler asks
 * SpecialCategory.GetAllCategories for the full list, without paging.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManage;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// PositionTitleTypeList 的摘要说明。
	/// </summary>
	public class PositionTitleTypeList : KDBasePage
	{
	  
		protected HRMSUIV92.UserControls.framebase MyBanner1;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources( System.Type.GetType("HrWebUIV92.OrganizationalManage.PositionTitleTypeList") );
			this.MyBanner1.text = HRResource.GetResource("职称类别", "009019029614");
			// 在此处放置用户代码以初始化页面
			IniDataGrid();

			if (!IsPostBack)
			{
				
				// DataBind is called only on the first request; postbacks do not call it here.
				dgItemList.DataBind();

			}	


		}

		//绑定制定信息（不用分页）
		protected System.Collections.ArrayList GetDatasource()
		{
			return Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.SpecialCategory.GetAllCategories();
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid dgItemList = (KDGrid)sender;
			dgItemList.DataSource = GetDatasource();
			// Row keys come from each category's ID property.
			dgItemList.DataKeyField = "ID";



		}
		/// <summary>
		/// 初始化数据网格
		/// </summary>
		public void IniDataGrid()
		{
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("名称", "009019027872");
			this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("详细描述", "009019030129");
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
