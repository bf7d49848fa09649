/*
 * Serves as the last step of a role-schema wizard. It puts localized text on the finish, cancel
 * and previous buttons, and on first load reads the row count from the query string. Cancel
 * deletes the schema row named by the "id" request value.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;

namespace HR_APPWeb.Appraisal
{
	/// <summary>
	/// ObjectiveRoleAdd 的摘要说明。
	/// </summary>
	public class ObjectiveRoleAdd : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnPre;
        /// <summary>
        /// The value is not kept in ViewState, so it holds the query-string value or 1 only on the
        /// first load and returns to 0 on every postback.
        /// </summary>
        public int rowCount=0;
		#region web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            this.PrepareResources(typeof(HR_APPWeb.Appraisal.ObjectiveRoleAdd));

			btnOk.Text = HRResource.GetResource("完成","009036041585");
			btnCancel.Text = HRResource.GetResource("取消","009036039579");
			btnPre.Text = HRResource.GetResource("上一步","009036042885");

			if(!IsPostBack)
			{
				if(Request.QueryString["count"] != null)
				{
					// short.Parse throws on a non-numeric count or one outside the short range
					// (above 32767), so such a count fails the page instead of falling back to 1.
					rowCount = short.Parse(Request.QueryString["count"].ToString());
				}
                else 
                {
                    rowCount = 1;
                }
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			string cmd = "delete APD_Objective_RoleSchema where FID = ?";
			// Request["id"] must hold a GUID string; if it is missing, ToString throws, and if it
			// is malformed, the Guid constructor throws.
			DbUtils.RunCommand(cmd, DbUtils.MakeGuidInParam("", new Guid(Request["id"].ToString())));
		}

		protected override void OnInit(EventArgs e)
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
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
