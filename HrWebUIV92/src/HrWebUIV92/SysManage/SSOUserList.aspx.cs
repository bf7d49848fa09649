/*
 * Lists single sign-on users in a grid that pulls its rows through its GetDataSource event. The
 * event handler fetches the table from SSOUserInfo and keys rows by "UserName". Column headers,
 * the generated "UserName" attribute, auto sort and binding are set up only on first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// Summary description for SSOUserList.
	/// </summary>
	public class SSOUserList : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.Web.UI.WebControls.KDGrid dgItemList;
		private void dgItemList_GetDataSource(object sender, EventArgs e)
		{
			Kingdee.Web.UI.WebControls.KDGrid grid = (Kingdee.Web.UI.WebControls.KDGrid)sender;
			grid.DataSource = GetDataSource();
			// "UserName" must be a column of the table GetSSOUserList returns.
			grid.DataKeyField = "UserName";
		}

		private void InitialGrid()
		{
            // Headers are set by position: columns 1 and 2 are relabelled and column 0 is left as
            // defined in the markup. Reordering the markup columns shifts which headers change.
            dgItemList.Columns[1].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("SSO用户", "009019028521");
            dgItemList.Columns[2].HeaderText = Kingdee.ERP.HRMS.Common.HRResource.GetResource("用户描述", "009019028522");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			PrepareResources(typeof(HrWebUIV92.SysManage.SSOUserList));

			if (!Page.IsPostBack)
			{
				InitialGrid();
				dgItemList.RequireGenerateAttributes.Add("UserName", "userName");
				dgItemList.AutoSort = true;
				dgItemList.DataBind();	
			}
		}
		private DataTable GetDataSource()
		{
			SSOUserInfo info = new SSOUserInfo();
			return info.GetSSOUserList();	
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
