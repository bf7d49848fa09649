/*
 * Runs the first step of a workflow wizard and keeps the wizard's state in the session Hashtable
 * "workFlowWizardInfo", which this page creates or reuses. On first load it records the solution
 * id and the confirm mode from the query string. A "return" parameter marks a visit that comes
 * back from a later step, so the stored state is kept and not replaced.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;


namespace HRWebUI.WorkflowEnactment
{
    public class CreateEvateProcessWizard_Step1 : KDBasePage
    {
        protected KDErpButton btn_cancel_1;
        protected KDErpButton btn_next_1;
        protected string nextStepUrl;
      
        /// <summary>
        /// Resources are prepared on every request, but the wizard state is touched only on the
        /// first GET, so postbacks from the buttons leave the session entry as it is.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(CreateEvateProcessWizard_Step1));
            if (!this.IsPostBack)
            {
                InitPage();
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitPage()
        {
            // With no "return" parameter this is a fresh start, so any state from an earlier
            // wizard run is dropped and a new Hashtable is built below.
            if (Request.QueryString["return"] == null)
            {
                Session["workFlowWizardInfo"] = null;
            }
            string solutionId = Request.QueryString["solutionid"];
            string confirmmode = Request.QueryString["appconfirmmode"];

            Hashtable ht;
            if (Session["workFlowWizardInfo"] == null)
            {
                ht = new Hashtable();
            }
            else
            {
                ht = (Hashtable)Session["workFlowWizardInfo"];
            }

            // Add is used when the key is absent and the indexer when it is present. solutionid is
            // always refreshed from the query string, so on a return visit it may become null if
            // the parameter is absent.
            if (ht["solutionid"] == null)
            {
                ht.Add("solutionid", solutionId);
            }
            else
            {
                ht["solutionid"] = solutionId;
            }

            // The confirm mode is written only on a fresh start, so a return visit keeps the mode
            // chosen when the wizard began.
            if (Request.QueryString["return"] == null)
            {
                if (ht["AppraiseLevelConfirmMode"] == null)
                {
                    ht.Add("AppraiseLevelConfirmMode", confirmmode);
                }
                else
                {
                    ht["AppraiseLevelConfirmMode"] = confirmmode;
                }
            }

            // The table is stored back even when it came from the session, so a fresh table
            // becomes the shared state the later wizard steps read.
            Session["workFlowWizardInfo"] = ht;
            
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
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");
            this.btn_next_1.Text = HRResource.GetResource("下一步", "009036039622");
        }
        #endregion
    }
}
