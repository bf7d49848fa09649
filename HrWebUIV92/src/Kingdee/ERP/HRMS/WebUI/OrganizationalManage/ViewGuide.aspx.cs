/*
 * Shows a grid of employee guide entries, with title and file columns, for the company the current
 * user belongs to. The constructor hooks Page_Init, which wires the grid's GetDataSource handler
 * and Page_Load. On the first request Page_Load sets the headers, turns on sorting and binds the
 * grid. The data handler resolves the user's company, passes it to EmployeeGuide.GetList and keys
 * the rows by ID.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using System.Timers;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace Kingdee.ERP.HRMS.WebUI.OrganizationalManage
{
	/// <summary>
	/// ViewGuide 的摘要说明。
	/// </summary>
	public partial class ViewGuide : KDBasePage
	{
		/// <summary>
		/// Handlers are attached from the Init event rather than from OnInit. InitializeComponent
		/// must therefore run there, or Page_Load and the grid's data handler are never wired.
		/// </summary>
		public ViewGuide()
		{
			this.Page.Init+=new EventHandler(Page_Init);
		}
	
		/// <summary>
		/// 此方法可以在此读取页面控件及向页面添加控件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}
		
		private void InitialGrid()
		{		
			dgItemList.Columns[1].HeaderText=HRResource.GetResource("标题","009019032745");   
			dgItemList.Columns[2].HeaderText=HRResource.GetResource("文件","009019031006");   
		}	

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(ViewGuide));
			// Headers and AutoSort are set only on the first request, and postbacks do not set
			// them again.
			if (!IsPostBack)
			{
				InitialGrid();
				dgItemList.AutoSort=true;
				dgItemList.DataBind();
			}
			
		}

		protected System.Data.DataTable dgItemList_GetDatasource()
		{
			System.Data.DataTable dt = new System.Data.DataTable();
			
			string username = WebUtils.GetCurrentUserName();
			Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User userBF=Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(username);
			ArrayList companyids = new ArrayList();
			
			// A department user is mapped to its owning company, and any other unit is used as it
			// is, so the list always holds exactly one ID. For example, a user in a department of
			// company 5 yields [5].
			if (userBF.Owner.OrganizationalUnit.Category == OrganizationalUnitCategory.Department)
			{
				Department dept = (Department)userBF.Owner.OrganizationalUnit;
				OrganizationalUnit company = (OrganizationalUnit)dept.Company;
				companyids.Add(company.ID);
			}
			else 
			{
				companyids.Add(userBF.Owner.OrganizationalUnit.ID);
			}
			
			dt = EmployeeGuide.GetList(companyids);
			return dt;
		}


		private void GetDataSource(object sender, System.EventArgs e)
		{		
			Kingdee.Web.UI.WebControls.KDGrid senderGrid=(Kingdee.Web.UI.WebControls.KDGrid)sender;			
			senderGrid.DataSource = dgItemList_GetDatasource();
			// Rows are keyed by the ID column of the returned table.
			senderGrid.DataKeyField="ID";
		}

		#region Web 窗体设计器生成的代码
		///<summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此方法的内容。
		///</summary>
		private void InitializeComponent()
		{   
			this.dgItemList.GetDataSource += new System.EventHandler(this.GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion	
	}
}
