/*
 * Confirms and performs the removal of approval workflow processes from an appraisal solution. On
 * the first request Page_Load looks up each comma-separated id in the selectedIds request value
 * through the workflow client and lists the HTML-encoded process names. When the confirm button
 * posts back, imgBtnSure_Click reads solutionid and the same selectedIds. For each id it either
 * clears the solution's current process or deletes a temporary position process, then writes
 * script that sets m_dictReturn and closes the window.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.Erp.Base.Workflow.Client;

using Kingdee.ERP.Web.UI.WebControls;

namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// 原名：DelProcessForm,方案审批过程从方案中移除。
	/// </summary>
    public class SolutionProcessDrop : KDBasePage
    {
        //"高级>>" 按钮
        protected KDErpButton imgHightLevel;

        //要移除的item
        protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;

        //确定按钮
        protected KDErpButton imgBtnSure;

        //页面脚本
        protected System.Web.UI.WebControls.Literal ltscript;
        
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SolutionProcessDrop));
            if (!IsPostBack)
            {
                string selectedIds = Request.Params["selectedIds"];
                // Splitting on ',' yields empty strings for leading, trailing or doubled commas;
                // the check below skips them.
                foreach (string sTmp in selectedIds.Split(','))
                {
                    if (sTmp != null && sTmp != string.Empty)
                    {
                        // The separator is added before the lookup, so an id whose process is not
                        // found still leaves a comma in the list.
                        if (ltDeleteItemInfo.Text != "")
                        {
                            ltDeleteItemInfo.Text += ",";
                        }
                        WfClientManager client = new WfClientManager();
                        Kingdee.Erp.Base.Workflow.Model.Process deleteProcess = client.Client.GetProcess(sTmp);
                        if (deleteProcess != null)
                        { 
                            // Names are HTML-encoded because the Literal writes its text into the
                            // page as markup.
                            ltDeleteItemInfo.Text += HttpUtility.HtmlEncode(deleteProcess.Name);
                        }
                    }
                }
            }
            
        }

        #region Web 窗体设计器生成的代码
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
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            imgHightLevel.Text = HRResource.GetResource("高级>>", "009036040625");
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");

        }
        #endregion

      #region 页面响应事件
      /// <summary>
        /// 页面确定按钮事件，移除在方案审批环节里的流程。
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            //当前方案ID
            Guid solutionId = new Guid(Request.Params["solutionid"]);
            // selectedIds is read again from the request on postback rather than from anything
            // stored by Page_Load.
            System.Guid selectId;
            string selectedIds = Request.Params["selectedIds"];

            // The solution is loaded once, and its current Process is compared with every selected
            // id.
            Solution currentSolution = Solution.GetSolution(solutionId);
            //方案当前的流程
            Kingdee.Erp.Base.Workflow.Process deleteProcess = currentSolution.Process;

            //得到要删除的流程实例ID
            foreach (String sSelect in selectedIds.Split(','))
            {
                if (sSelect != null && sSelect != string.Empty)
                {
                    // Each non-empty id must be valid GUID text or the constructor throws,
                    // stopping the loop after the deletions for earlier ids have already run.
                    selectId = new Guid(sSelect);
                    if (deleteProcess != null)
                    {
                        //移除的是方案上正在使用的绩效考核审批流程
                        if (deleteProcess.ProcessID == selectId.ToString())
                        {
                            Solution.DeleteSolutionProcess(solutionId);
                        }
                        else
                        {
                            SolutionProcess.DeleteTempPositionProcess(solutionId, selectId);
                        }
                    }
                    else
                    {
                        // With no current process on the solution, every selected id is treated as
                        // a temporary position process.
                        SolutionProcess.DeleteTempPositionProcess(solutionId, selectId);
                    }
                }
            }
            //关闭
            WindowClose();
        }
        #endregion

      #region 关闭window
      /// <summary>
        /// 关闭window
      /// </summary>
        private void WindowClose()
        {
            // m_dictReturn is set to true before the window closes.
            ltscript.Text = "m_dictReturn = true;" + "window.close();";
        }
        #endregion
  }
}
