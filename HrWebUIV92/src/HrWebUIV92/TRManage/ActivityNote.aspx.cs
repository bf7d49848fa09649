/*
 * Page code for the training activity note. Its only work is preparing localized resources on
 * every load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Security;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// ActivityNote 的摘要说明。
	/// </summary>
	public class TrainActivityNote : Kingdee.HR.Base.KDBasePage
	{

		#region Web 窗体设计器生成的代码
		

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Called on every request, postbacks included, since there is no `IsPostBack` check.
			this.PrepareResources(typeof(TrainActivityNote));
		}
	}
}
