/*
 * Page_Load does nothing but load the localized resources for TrainPlanActorList, and
 * InitializeComponent attaches it to Load during OnInit.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.WebControls;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.Web.UI.WebControls;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	///		TrainPlanActorList 的摘要说明。
	/// </summary>
	public class TrainPlanActorList : Kingdee.HR.Base.KDBasePage
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(TrainPlanActorList));		
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET SDesigner 所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so Page_Load is attached before the
			// Load event fires.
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
	}
}
