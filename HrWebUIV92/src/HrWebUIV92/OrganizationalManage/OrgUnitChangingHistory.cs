/*
 * Shows the change history of one organizational unit in a grid. The unit id arrives as the
 * OrgUnitID query parameter on the first request. It is kept in ViewState together with an OrgMode
 * string derived from the unit's category, so later postbacks need no query string. Column headers
 * are localized on every request. Rows are fetched only when DataBind raises the grid's
 * GetDataSource event, which lists the OrgUnitRecoder entries for the stored id. GetDateString
 * turns a raw value into yyyy-MM-dd text or a dash.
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
using Kingdee.ERP.HRMS.BusinessFacade.HistorySystem;

namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// OrgUnitChangingHistory 的摘要说明。
	/// </summary>
	public class OrgUnitChangingHistory : KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;

		/// <summary>
		/// Returns Guid.Empty until a value is stored, which is the case when the query parameter
		/// was missing or empty; the unit lookup in Page_Load then runs with Guid.Empty.
		/// </summary>
		protected Guid OrgUnitID
		{
			get 
			{
				if(this.ViewState["OrgUnitID"] != null)
					return (Guid)this.ViewState["OrgUnitID"];
				return Guid.Empty;
				
			}
			set {this.ViewState["OrgUnitID"] = value;}
		}

		/// <summary>
		/// Holds "BusinessGroup", "Company" or "Department"; any other category leaves it as an
		/// empty string.
		/// </summary>
		protected string OrgMode
		{
			get 
			{
				if(this.ViewState["OrgMode"] != null)
					return (string)this.ViewState["OrgMode"];
				return string.Empty;
				
			}
			set {this.ViewState["OrgMode"] = value;}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			base.PrepareResources(typeof(OrgUnitChangingHistory) );
			IniDataGrid();

			if(!IsPostBack)
			{
				if(Request.QueryString["OrgUnitID"]!=null && Request.QueryString["OrgUnitID"]!="")
				{
					// A malformed OrgUnitID throws FormatException here.
					OrgUnitID = new Guid(Request.QueryString["OrgUnitID"]);
				}
			
				OrganizationalUnit obj = OrganizationalUnit.GetOrganizationalUnit(OrgUnitID);
				if(obj.Category==OrganizationalUnitCategory.BusinessGroup)
				{
					OrgMode = "BusinessGroup";
				}
				else if(obj.Category==OrganizationalUnitCategory.Company)
				{
					OrgMode = "Company";
				}
				else if(obj.Category==OrganizationalUnitCategory.Department)
				{
					OrgMode = "Department";
				}
				
				
				dgItemList.DataBind();
			
				//增加序号列
				dgItemList.DisplayIndexColumn = true;	
			}
		}

		//绑定制定信息
		private void dgItemList_GetDataSource(object sender, System.EventArgs e)
		{
			KDGrid dgItemList = (KDGrid)sender;
			dgItemList.DataSource = OrgUnitRecoder.List(this.OrgUnitID);
			dgItemList.DataKeyField = "ID";
		}

		/// <summary>
		/// 初始化数据网格
		/// </summary>
		private void IniDataGrid()
		{
            // Column 0 is not given a header here; indexes 1 to 4 must exist, or the indexer
            // throws.
            this.dgItemList.Columns[1].HeaderText = HRResource.GetResource("事件源", "009019030240");
            this.dgItemList.Columns[2].HeaderText = HRResource.GetResource("事件", "009019030241");
            this.dgItemList.Columns[3].HeaderText = HRResource.GetResource("记录时间", "009019029438");
            this.dgItemList.Columns[4].HeaderText = HRResource.GetResource("记录人", "009019030242");

		}

		/// <summary>
		/// 取时间字符串
		/// </summary>
		/// <returns></returns>
		protected string GetDateString(object signInDate)
		{
			string content = "";
			// Null or empty values give a dash without any parsing.
			if (signInDate == null || signInDate.ToString() == string.Empty)
				return "-"; 
            else
			{
			    try 
			    {
				    // The value goes through its string form and DateTime.Parse with the current
				    // culture. A DateTime therefore comes out as yyyy-MM-dd text, and any
				    // unparsable text falls into the catch and gives a dash.
				    content =((DateTime)DateTime.Parse(signInDate.ToString())).ToString("yyyy-MM-dd");
			    }
				catch
				 {
				    content = "-"; 
				 }
			}
			return content;		
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			base.PrepareResources( System.Type.GetType("HrWebUIV92.OrganizationalManage.OrgUnitChangingHistory") );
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
