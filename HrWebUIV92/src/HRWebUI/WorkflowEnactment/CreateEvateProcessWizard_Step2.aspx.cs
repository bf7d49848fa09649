/*
 * Second step of a wizard: on the first request it reads the wizard state from session and, when a
 * solution id is stored there, keeps that id and writes "true" or "false" into the hdIsExistFlow
 * hidden field depending on whether the solution already has a process. Button captions are set
 * from localized resources during init, before the page loads.
 */
using System;
using System.Collections;
using System.Web;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.Common;

namespace HRWebUI.WorkflowEnactment
{
    /// <summary>
    ///		CreateEvateProcessWizard_Step2 的摘要说明。
    /// </summary>
    public class CreateEvateProcessWizard_Step2 : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_previous_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_next_1;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdSpecial;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdIsExistFlow;
        /// <summary>
        /// Assigned only inside InitPage on the first request and not kept in view state, so it is
        /// null on every postback.
        /// </summary>
        protected string _solutionid;		
	
        #region event handle
        private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面		
            PrepareResources(typeof(CreateEvateProcessWizard_Step2));
			// The check runs only once; on postbacks the hidden input keeps the value the browser
			// posts back.
			if(!IsPostBack)
			{
				InitPage();
			}         			
		}
        #endregion

        #region internal function
        private void InitPage()
        {
            // Wizard state is shared across requests through the session under
            // "workFlowWizardInfo"; this page only reads it, so the hashtable must already be in
            // session.
            Hashtable ht = (Hashtable)Session["workFlowWizardInfo"];
            if (ht["solutionid"] != null)
            {
                // The stored value must be in Guid text form; the Guid constructor throws
                // FormatException otherwise.
                Guid solutionid = new Guid(ht["solutionid"].ToString());
                _solutionid = ht["solutionid"].ToString();
                Process p = Solution.GetSolution(solutionid).Process;
                // With no "solutionid" entry, none of this runs and hdIsExistFlow keeps its markup
                // value.
                if (p != null)
                {
                    hdIsExistFlow.Value = "true";
                }
                else
                {
                    hdIsExistFlow.Value = "false";
                }
            }
        }

        #endregion

        #region web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires Page_Load and sets captions before the base init runs, so
			// both are in place before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            this.btn_previous_1.Text = HRResource.GetResource("上一步", "009036039557");
            this.btn_next_1.Text = HRResource.GetResource("下一步", "009036039622");
        }
        #endregion

        private void btnGotoNext_Click(object sender, System.EventArgs e)
        {
            
        }
    }
}
