using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Base.Workflow.Model.Common;
using Kingdee.ERP.HRMS.BusinessFacade.EvateSystem;
using Kingdee.ERP.HRMS.Common;

namespace HRWebUI.WorkflowEnactment
{
	/// <summary>
	/// CreateEvateProcessWizard_Finish 的摘要说明。
	/// </summary>
    public class CreateEvateProcessWizard_Finish : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_close_1;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(CreateEvateProcessWizard_Finish));//准备资源
		}

		/// <summary>
		/// Clears the process ID bound to the period by setting it to Guid.Empty. Nothing in this
		/// page calls it.
		/// </summary>
		private void Save()
		{
			Guid periodId;
			EvaluationPeriod period;

			#region 清空该考核周期的工作流的ID
			Guid processId = Guid.Empty;
			periodId	= new Guid(Request.QueryString["PeriodId"]);
			period	=  new EvaluationPeriod(periodId);
			period.SetProcessId(processId);
			#endregion
		}
        
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

            this.btn_close_1.Text = HRResource.GetResource("关闭","009036039599");
        }
		#endregion
	}
}
