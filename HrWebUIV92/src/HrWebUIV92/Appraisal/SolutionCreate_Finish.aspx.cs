/*
 * Final page of the solution-creation wizard, reached by redirect after a solution is saved. It
 * only loads page resources and, during initialization, gives its close button a localized
 * caption.
 */
namespace HrWebUIV92.Appraisal
{
	using Kingdee.ERP.HRMS.Common;
	using Kingdee.ERP.HRMS.WebUI;
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Kingdee.ERP.Web.UI.WebControls;
	using Kingdee.HR.Base;

	/// <summary>
	/// SolutionCreate_Finish 的摘要说明。
	/// </summary>
	public class SolutionCreate_Finish : KDBasePage
	{
		protected KDErpButton btn_close_1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			#region locRes
			base.PrepareResources(typeof (HrWebUIV92.Appraisal.SolutionCreate_Finish));
			#endregion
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
			this.Load += new System.EventHandler(this.Page_Load);
			#region locRes
			this.btn_close_1.Text = HRResource.GetResource("关闭","009036039599");
			#endregion
		}
		#endregion
	}
}
