/*
 * Renders one repeater item per concurrent participant for this step of the evaluation process
 * wizard, using wizard data kept in session. The cancel, previous and next buttons get localized
 * captions.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade;
using System.Collections;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.WorkflowEnactment
{
	/// <summary>
	/// 多人参与选项（步骤3.1附加）的摘要说明。
	/// </summary>
    public class CreateEvateProcessWizard_Step3_1 : Kingdee.HR.Base.KDBasePage
	{
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_previous_1;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_next_1;
		protected System.Web.UI.WebControls.Repeater myRepeater;
		private System.Collections.Hashtable htWorkflowInfo;

		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			// ——————————————  初始化数据开始  ————————————————
            this.PrepareResources(typeof(CreateEvateProcessWizard_Step3_1));//准备资源

			// The repeater is bound only on the first request.
			if(!IsPostBack)
			{
				InitPage();
			}
			// ——————————————  初始化数据结束  ————————————————
		}

		#region 初始化页面
		/// <summary>
		/// 初始化页面
		/// </summary>
		private void InitPage()
		{
            // Requires a Hashtable stored in session under workFlowWizardInfo; when it has no
            // concurrentNum entry, nothing is bound.
            htWorkflowInfo = (Hashtable)Session["workFlowWizardInfo"];
			
			if(htWorkflowInfo["concurrentNum"] != null)
			{
				// The count becomes the numbers 1 to n as repeater data: concurrentNum 3 binds {1,
				// 2, 3}, and 0 binds an empty array, so no items appear.
				int participantCount = int.Parse(htWorkflowInfo["concurrentNum"].ToString());
				int[] startWithOne = new int[participantCount];
				for(int i = 0; i < participantCount; i ++)
					startWithOne[i] = i + 1;
				this.myRepeater.DataSource = startWithOne;
				this.myRepeater.DataBind();
			}
		}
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
			this.Load += new System.EventHandler(this.Page_Load);

            this.btn_cancel_1.Text = HRResource.GetResource("取消","009036039579");
            this.btn_previous_1.Text = HRResource.GetResource("上一步","009036039557");
            this.btn_next_1.Text = HRResource.GetResource("下一步","009036039622");
        }
		#endregion
	}
}
