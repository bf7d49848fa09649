/*
 * Confirmation popup that restarts the objective workflow for one appraisee in one appraisal
 * period, identified by EmpId and PeriodId in the request. Page_Load runs checks in order: both
 * ids are present, an objective process instance exists, the period is not closed, and the
 * solution's workflow control type is not WorkflowAddResult. It then checks that no audited grade
 * data exists and that the workflow engine still holds the process instance. A failed check shows
 * a message and stores false under Enabled in view state; passing stores true and the instance id.
 * imgBtnSure_Click reads these values, runs the restart in a transaction, deletes the linked
 * attachments, and reports back through m_dictReturn before closing the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.HR.Base;
using Kingdee.Erp.Base.Workflow.Client;
using Kingdee.Erp.Base.Workflow.Enactment;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// 注释：重启改为重启绩效流程
    /// 功能：重启目标流程
    /// 逻辑：在目标负责人对本周期已经提交审核，将他的目标流程实例初始化
    /// </summary>
    public class ProcessControl_Reset : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.WebControls.Label normalMsg;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.Literal ltscript;

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs 对象。</param>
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
            this.imgCancel.Text = HRResource.GetResource("取消", "009036039579");
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
        }
        #endregion

        /// <summary>
        /// load方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ProcessControl_Reset));

            // The literal is cleared on every request so that a script written by an earlier click
            // is not emitted again.
            ltscript.Text = "";

            // Both ids are required. Without them Enabled is false, so a later click only closes
            // the window.
            if (this.Request["EmpId"] == null || this.Request["EmpId"] == "" || this.Request["PeriodId"] == null || this.Request["PeriodId"] == "")
            {
                this.normalMsg.Text = HRResource.GetResource("没有选择合适的记录！", "009036043353");
                this.ViewState["Enabled"] = false;
                return;
            }

            // The lookup uses both employee and period. A null result means there is no objective
            // process for this pair.
            ObjectiveProcInsts objectiveProcInst = ObjectiveProcInsts.GetObjectiveProcInsts(new Guid(Request["EmpId"]), new Guid(Request["PeriodId"]));
            if (objectiveProcInst == null)
            {
                // examType only picks the message wording. "1" gives the organisational-unit text,
                // and any other value or none gives the employee text.
                if (Request["examType"] == null || Request["examType"] == "")
                    this.normalMsg.Text = HRResource.GetResource("该员工没有参加目标考核，不可以重启流程！", "009036043354");
                else if ("1" == Request["examType"])
                    this.normalMsg.Text = HRResource.GetResource("该组织单元没有参加目标考核，不可以重启流程！", "009036043358");
                else
                    this.normalMsg.Text = HRResource.GetResource("该员工没有参加目标考核，不可以重启流程！", "009036043354");
                this.ViewState["Enabled"] = false;
                return;
            }
            Period period = Period.GetPeriod(new Guid(Request["PeriodId"]));
            // A closed period blocks the restart.
            if (period.Status == PeriodStatus.Close)
            {
                this.normalMsg.Text = HRResource.GetResource("考核评估期已经结束，不可以重启流程！", "009036043355");
                this.ViewState["Enabled"] = false;
                return;
            }

            // Periods whose solution uses WorkflowAddResult as its workflow control type cannot be
            // restarted here.
            if (period.Solution.WorkflowControlType == WorkflowControlEnum.WorkflowAddResult)
            {
                this.normalMsg.Text = HRResource.GetResource("该考核周期采用不走工作流＋直接运算结果的方式进行考核，不可以重启流程！", "009036043356");
                this.ViewState["Enabled"] = false;
                return;
            }
            #region 校验
            // ExitAuditedData returns an empty string when nothing blocks the restart. Otherwise
            // its text names the affected appraisees and is appended after the "~" separator in
            // the error page's ErrMsg.
            string reValue = AppraiseLevelBatchResult.ExitAuditedData(new Guid(Request["PeriodId"]), new Guid(Request["EmpId"]));
            if (reValue != "")
            {
                string Json_Msg = HRResource.GetJSResource("该考核周期的评估对象在我的绩效--绩效等级录入中已经审核，不可以重启流程！如要重启流程请先反审核此记录。", "009036057973");
                string empLstMsg = HRResource.GetResource("评估对象为:", "009036057974") + reValue;
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + Json_Msg + "~" + empLstMsg;
                Response.Redirect(url);
                this.ViewState["Enabled"] = false;
                return;
            }
            #endregion

            // Reaching this point means the earlier checks passed. The warning is shown, and the
            // instance id is kept for imgBtnSure_Click.
            this.normalMsg.Text = HRResource.GetResource("重启目标流程，将会删除流程中的所有信息，你确定要重启吗？", "009036043357");
            this.ViewState["Enabled"] = true;
            this.ViewState["id"] = objectiveProcInst.Id.ToString();

            // Reloads the instance by its own id to read WfProcInstID.
            ObjectiveProcInsts obj = ObjectiveProcInsts.GetObjectiveProcInsts(objectiveProcInst.Id);
            WfClientManager wfClient = new WfClientManager();
            string processInstanceID = obj.WfProcInstID.ToString();
            // If the workflow engine returns no instance for that id, Enabled is set back to
            // false, overriding the true stored above.
            if (processInstanceID != null && wfClient.Client.GetProcessInstance(processInstanceID) == null)
            {
                this.normalMsg.Text = HRResource.GetResource("该流程在当前版本前的系统运行过，不可以重启流程，请回到方案维护中重置考核周期再启动！", "009036043359");
                this.ViewState["Enabled"] = false;
            }
        }

        /// <summary>
        /// 执行重启绩效的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {
            // When Enabled is false, the click sets m_dictReturn to null and closes the window
            // without changing anything.
            if (!bool.Parse(this.ViewState["Enabled"].ToString()))
            {
                this.ltscript.Text = "m_dictReturn=null;window.close();";
                return;
            }

            AppraiseProcessService appraiseProcessService = new AppraiseProcessService();

            try
            {
                // RestartByObjectiveProcInst runs inside RunInTransaction with the stored instance
                // id as its parameter. Any exception shows its message, disables the confirm
                // button and returns before any attachment is deleted.
                RunInTransaction trans = new RunInTransaction();
                RunInTransactionWithParamsDelegate DoStuff = new RunInTransactionWithParamsDelegate(appraiseProcessService.RestartByObjectiveProcInst);
                trans.Run(DoStuff, this.ViewState["id"].ToString());
                trans.Dispose();
            }
            catch (Exception ex)
            {
                this.normalMsg.Text = ex.Message;
                this.imgBtnSure.Enabled = false;
                return;
            }
            #region 删除任务附件
            // Attachments are found through the gather id for this employee and period, with "ALL"
            // as the department argument. Each one is deleted by the Guid in the first column of
            // its row. This runs outside the transaction above.
            string gatherId = Solution.GetGatherId(new Guid(Request["EmpId"]), new Guid(Request["PeriodId"]));
            string departmentID = "ALL";

            DataTable dataTableFilelist = PubAttachmentFile.GetListBySourceId(departmentID, gatherId);
            PubAttachmentFile file = new PubAttachmentFile();
            foreach (DataRow dr in dataTableFilelist.Rows)
            {
                Guid id = new Guid(dr[0].ToString());
                file.ID = id;
                file.Delete();
            }
            #endregion
            // Setting m_dictReturn to true before closing signals success, as opposed to the null
            // written when the restart is disabled.
            this.ltscript.Text = "m_dictReturn=true;window.close();";
        }

    }
}
