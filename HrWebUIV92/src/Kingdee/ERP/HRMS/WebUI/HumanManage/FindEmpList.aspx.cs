/*
 * Lists employees matching the emname query value in a grid. Binding on first load raises
 * GetDataSource, which searches with a fresh query ID, the base framework ID and the "KD01"
 * filter. The same call writes script that navigates the parent frame to OrgInfo.aspx with
 * selectedid.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace Kingdee.ERP.HRMS.WebUI.HumanManage
{
	/// <summary>
	/// 说明 : 查找人事记录列表
	/// </summary>
	public class  FindEmpList : Kingdee.HR.Base.KDBasePage
{	
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;	
		public FindEmpList()
		{
			// Page_Init runs InitializeComponent, which wires the grid and Load handlers during
			// Init, before Page_Load reads the query string.
			Page.Init += new EventHandler(Page_Init);
		}
        protected System.Web.UI.WebControls.Literal ltwinload;
        protected System.Web.UI.WebControls.Literal lbPsMsg;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// This is read on every request, postbacks included, so a rebind during a postback
			// still searches with the same key.
			m_key = Request.QueryString["emname"];
			if(!IsPostBack)
			{
				dgItemList.DataBind();
			}
		}

		protected System.Collections.ICollection dgItemList_GetDatasource()
		{
			Guid QueryID = Guid.NewGuid();
			string QueryString = this.m_key;
			Guid BaseFrameworkID = Framework.BaseFramework.ID;
            EmployeeCollection empColl = Employee.GetSearchResult(QueryID, QueryString, BaseFrameworkID, new string[] { "KD01" });
			ltscript.Text = "window.parent.navigate('OrgInfo.aspx?emid='+selectedid);";
			return empColl;
		}
		private void KDGrid1_GetDataSource(object sender, EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;

            grid.DataSource = this.dgItemList_GetDatasource();
            grid.DataKeyField = "ID";
		}

	    private void Page_Init(object sender, EventArgs e)
		{
			InitializeComponent();
		}
		
        protected System.Web.UI.WebControls.Literal ltscript;
        protected string m_key;

		private void InitializeComponent()
		{
			this.ID = "FindEmpList";			
			this.dgItemList.GetDataSource += new System.EventHandler(this.KDGrid1_GetDataSource);
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
