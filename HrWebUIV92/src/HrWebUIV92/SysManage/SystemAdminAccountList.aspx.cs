/*
 * Lists the administrator accounts returned for the current user's account in a grid keyed by
 * "ID", supplied through the grid's GetDataSource event. On every request it sets IsAdmin to
 * "true" or "false" for the page markup, according to whether the signed-in identity's admin type
 * is SystemManager.
 */
using System;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

using System.Collections;


namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// Summary description for SystemAdminAccountList.
	/// </summary>
	public class SystemAdminAccountList : Kingdee.HR.Base.KDBasePage
	{
		protected System.Web.UI.WebControls.DropDownList ddlAccoutType;
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		/// <summary>
		/// A string rather than a bool. It is recomputed on every request, including postbacks.
		/// </summary>
		protected string IsAdmin;
		#region PageLoad
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both enum values are compared as ints. The lookup uses the HttpContext identity
			// name, while GetDatasource uses WebUtils.CurrentUser.Account.
			if ( ((int)SysManager.GetAdminType(System.Web.HttpContext.Current.User.Identity.Name)) == (int)SysManagerType.SystemManager)
			{
				IsAdmin = "true";
			}
			else
			{
				IsAdmin = "false";
			}
			if (!this.IsPostBack)
			{
				this.dgItemList.AutoSort = true;
				this.dgItemList.DataBind();
			}
		}

		#region GetDatasource
		protected ArrayList GetDatasource()
		{
			return Kingdee.ERP.HRMS.BusinessFacade.UserSystem.SysManager.GetAdministrators(WebUtils.CurrentUser.Account);
		}

		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			grid.DataSource = GetDatasource();
			grid.DataKeyField = "ID";
		}
		#endregion

		#endregion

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
