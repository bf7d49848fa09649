/*
 * Redirects straight to the property page that matches a unit's category. The unit is loaded from
 * the unitID query value. Its CategoryID selects the business group, company or department page,
 * and the redirect passes that page a fixed TableID and the unit id.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// OrgTypeSub 的摘要说明。
	/// </summary>
	public class OrgTypeSub : KDBasePage
	{
		protected string uid;
		protected int unittype;
		protected string url;
		protected string comtableid;
		protected string deptableid;
		protected string grptableid;

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(OrgTypeSub));
			// 在此处放置用户代码以初始化页面

			uid = Request.QueryString["unitID"];
			// A missing or malformed unitID makes the Guid constructor throw before any redirect.
			Guid myID = new Guid(uid);
			OrganizationalUnit myorg = OrganizationalUnit.GetOrganizationalUnit(myID);
			unittype = myorg.CategoryID;
			comtableid = "F001F1DF-66BC-41B0-85D0-F49805E0F1CD";
			deptableid = "2CAABC99-56F9-47FA-AA23-734C5A350044";
			grptableid = "C9AFC59C-BF66-44F6-9C17-1B24FCDE40E6";

			// Only categories 1, 2 and 4 set url. For category 2 with unit id X the target is
			// "PropCompany.aspx?TableID=" + comtableid + "&unitid=X". Any other category leaves
			// url unset when Redirect is called.
			switch(unittype)
			{
				case 1: //业务集团				
					url = "PropBusinessGroup.aspx?TableID="+grptableid+"&unitid="+uid;
					break;
				case 2://公司
					url = "PropCompany.aspx?TableID="+comtableid+"&unitid="+uid;
					break;				
				case 4: //部门
					url = "PropDepartment.aspx?TableID="+deptableid+"&unitid="+uid;
					break;
			}
			Response.Redirect(url);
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
