/*
 * Lists one employee's skills in a grid, taking the employee from the emid query string. The
 * constructor hooks Page.Init to wire the event handlers, so they are attached before Load runs.
 * On each bind, the grid's GetDataSource handler creates an Employee from m_emid and returns its
 * Skills collection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace HrWebUIV92.HumanManage
{
	public class EmployeeSkillList:Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		/// <summary>
		/// Stays Guid.Empty when emid is missing or empty; a malformed emid makes the Guid
		/// constructor throw FormatException.
		/// </summary>
		protected System.Guid m_emid;

		public EmployeeSkillList()
		{
			// Page refers to this instance, so InitializeComponent runs during Init, before the
			// Load handler it attaches could fire.
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();		
		}

		private void InitialGrid()
		{
			dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("名称","009019027872");
			dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("等级","009019031687");
			dgItemList.Columns[3].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("是否内置","009019029779");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(EmployeeSkillList));

			if ((Request.QueryString["emid"] != null) && (Request.QueryString["emid"] != "")) 
			{
				m_emid = new Guid(Request.QueryString["emid"].ToString());			
			}

			if (!IsPostBack) 
			{
				InitialGrid();
				dgItemList.DataBind();
			}
		}
		/// <summary>
		/// Builds a new Employee on every bind, so the skills are always read for the m_emid parsed
		/// in Page_Load.
		/// </summary>
		protected System.Collections.ICollection  GetDatasource()
		{
			Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee bobject = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(m_emid);
			return bobject.Skills;
		}

		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid Grdata = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			Grdata.DataSource = GetDatasource();
			// Each skill item must expose an ID member for the data key.
			Grdata.DataKeyField = "ID";
		}

		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.dgItemList.GetDataSource += new System.EventHandler(this.dgItemList_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
