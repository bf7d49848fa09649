/*
 * Lets the logged-in employee write, save and submit a personal performance summary for an
 * appraisal item, usually opened from a task message. On first load, Page_Load checks whether the
 * message was already dealt with and whether the item's period is still open. It then fills the
 * header labels from the employee info row and keeps the ids it needs in ViewState. The lbMark
 * button posts back with the Transact hidden field set to submit or save. lbMark_Click runs
 * SubmitMark through RunInTransaction, which writes the summary; on submit it may also send
 * questionnaires and marks the message dealt. All feedback reaches the browser as script placed in
 * ltscript.
 */
using System;
using System.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Data;

namespace HrWebUIV92.Appraisal
{
    public class PersonalSummary : KDBasePage
    {
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.Table tbContent;
        protected System.Web.UI.WebControls.TextBox tbSummary;
        protected System.Web.UI.HtmlControls.HtmlTable tbNo1;
        protected System.Web.UI.WebControls.LinkButton lbMark;
        protected System.Web.UI.HtmlControls.HtmlGenericControl plSubmit;
        protected System.Web.UI.WebControls.Label lbTitle;
        protected System.Web.UI.WebControls.Label lbSolution;
        protected System.Web.UI.WebControls.Label lbPeriod;
        protected System.Web.UI.WebControls.Label lbName;
        protected System.Web.UI.WebControls.Label lbUnit;
        protected System.Web.UI.WebControls.Label lbPosition;
        /// <summary>
        /// Holds the task message id across postbacks; empty when the page was opened without one.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden MsgId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden EmployeeName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Score;
        protected System.Web.UI.HtmlControls.HtmlTable Table1;
        /// <summary>
        /// Set by the client before the postback: "submit" submits and any other value saves.
        /// SubmitMark changes it to "over" after a successful submit.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden Transact;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #region 事件定义
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PersonalSummary));
            // Cleared on each request so an alert written by an earlier response is not emitted
            // again, since the Literal keeps its text in ViewState.
            ltscript.Text = "";
            if (Request["msgid"] != null && Request["msgid"] != "")
            {
                MsgId.Value = Request["msgid"];
            }
            if (Request["ItemID"] != null && Request["ItemID"] != "")
            {
                // Kept in ViewState and used with the current employee id to load the employee
                // info row.
                this.ViewState["ItemID"] = Request["ItemID"];
            }
            //显示标题
            this.MyBanner1.text = HRResource.GetResource("个人绩效总结", "009036041588");
            if (!IsPostBack)
            {
                // True only when a message id is present and that message is already marked dealt.
                bool bIsDeal = false;
                if (MsgId.Value != "" && MsgId.Value != null)
                {
                    Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message msg = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message(new System.Guid(MsgId.Value));
                    bIsDeal = msg .IsDeal ;
                }
                if (bIsDeal==true )
                {
                    this.ViewState["dealStatu"] = "1";
                }
                else
                {
                    this.ViewState["dealStatu"] = "0";
                }

                Guid employeeID = new Guid(base.EmployeeID);
                //获取员工的基本信息
                DataTable dt = WorkPlanSummary.GetEmployeeInfo(new Guid(this.ViewState["ItemID"].ToString()), employeeID);
                // No row means the item can no longer be handled. The page alerts, marks the task
                // message dealt and returns before filling anything.
                if (dt.Rows.Count <= 0)//为减少sql语句的所消耗的大量时间，不将附加条件作为语句的一部分
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("对不起，本考核周期已经结束，不能进行此项操作！","009036043239") + "');m_dictReturn = '';window.close();";
                    updateMessageStatus(MsgId.Value);
                    return;
                }
                Guid periodId = new Guid(dt.Rows[0]["PeriodID"].ToString());
                Period period = Period.GetPeriod(periodId);
                // A task not yet dealt with whose period is Over is closed and moved to dealt. A
                // task already dealt with still loads after its period ends.
                if(bIsDeal==false && period.Status==PeriodStatus.Over)
                {
                    ltscript.Text = "alert('"+ HRResource.GetResource ("该任务对应的考核周期已经结束，不能继续处理。点击确定系统将把这条任务转移成为“已处理”任务。","009036043240") +"');m_dictReturn = '';window.close();";
                    updateMessageStatus(MsgId.Value);
                    return;
                }
                string rpStr = dt.Rows[0]["empName"].ToString();
                // empName packs name, unit and position separated by commas; for example, "N,U,P"
                // gives name N, unit U and position P. At least three parts are needed.
                string[] summaryParts = rpStr.Split(',');
                EmployeeName.Value = summaryParts[0];
                //显示考核方案
                this.lbSolution.Text = dt.Rows[0]["solutionName"].ToString();
                //显示考核周期
                this.lbPeriod.Text = System.DateTime.Parse(dt.Rows[0]["valid_from"].ToString()).ToString("yyyy-MM-dd") + HRResource.GetResource("  到  ", "009036043237") + System.DateTime.Parse(dt.Rows[0]["valid_to"].ToString()).ToString("yyyy-MM-dd");
                //员工信息
                this.lbName.Text = summaryParts[0];
                this.lbUnit.Text = summaryParts[1];
                this.lbPosition.Text = summaryParts[2];
                this.lbTitle.Text = HRResource.GetResource("（", "009036043233") + summaryParts[0] + HRResource.GetResource("）的个人绩效总结", "009036043232");
                // These ids are saved for SubmitMark, which runs on a later postback when the
                // employee row is no longer loaded.
                this.ViewState["FWorkPlanSummaryID"] = dt.Rows[0]["FWorkPlanSummaryID"].ToString();
                this.ViewState["GatherID"] = dt.Rows[0]["GatherID"].ToString();
                this.ViewState["SolutionID"] = dt.Rows[0]["SolutionID"].ToString();
                this.ViewState["PeriodID"] = dt.Rows[0]["PeriodID"].ToString();
                //获取考核周期ID
                Guid periodid = period .GatherPeriodID ;
                // The existing summary is looked up by the period's GatherPeriodID rather than by
                // the row's PeriodID. When one is found, its text prefills the box and its FID is
                // kept for SubmitMark.
                DataTable dbTable = WorkPlanSummary.GetSummary(periodid, new Guid(base.EmployeeID.ToString()));
                if (dbTable.Rows.Count > 0)
                {
                    this.tbSummary.Text = dbTable.Rows[0]["FContents"].ToString();
                    this.ViewState["WorkPlanSummaryID"] = dbTable.Rows[0]["FID"].ToString();
                }
            }
        }

        /// <summary>
        /// 当任务已处理，周期已结束的情况会更新数据库字段值“已处理”状态置为“1”
        /// </summary>
        /// <param name="msgId">message表ID号</param>
        private void updateMessageStatus(string msgId)
        {
            // An empty id means there is no task message, so nothing is updated.
            if (msgId != "")
            {
                Guid id = new Guid(msgId);
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message.UpdateDealStatus(id);
            }
        }
        #endregion
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbMark.Click += new System.EventHandler(this.lbMark_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #region 事件
        /// <summary>
        /// Takes params object[] to match RunInTransactionWithParamsDelegate; list[0] is the
        /// Transact value.
        /// </summary>
        private void SubmitMark(params object[] list)
        {
            string transact = (string)list[0];
            string msg = "";
            bool bSummary = false;
            Guid summaryID = Guid.Empty, gatherID = Guid.Empty;
            // bSummary tells FillPersonalSummary whether the employee info row carried a summary
            // id.
            if (this.ViewState["FWorkPlanSummaryID"].ToString() != "")
            {
                bSummary = true;
            }
            // WorkPlanSummaryID is only stored when a saved summary was found. Convert.ToString
            // turns the missing entry into "", so summaryID stays Guid.Empty.
            if (Convert.ToString(this.ViewState["WorkPlanSummaryID"]) != "")
            {
                summaryID = new Guid(this.ViewState["WorkPlanSummaryID"].ToString());
            }
            if (this.ViewState["GatherID"].ToString() != "")
            {
                gatherID = new Guid(this.ViewState["GatherID"].ToString());
            }
            Guid solutionID = new Guid(this.ViewState["SolutionID"].ToString());
            Guid periodID = new Guid(this.ViewState["PeriodID"].ToString());
            string content = this.tbSummary.Text;
            // Submit and save write the summary the same way. Submit then adds questionnaire
            // distribution, marks the message dealt and closes the window; save only alerts and
            // leaves the page open.
            if (transact == "submit")
            {
                string strConnection = DbUtils.ConnectionString;
                WorkPlanSummary.FillPersonalSummary(bSummary, summaryID, gatherID, tbSummary.Text);
                msg = HRResource.GetResource("提交成功！", "009036043234");
                Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution solution = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.Solution.GetSolution(solutionID);
                SendSurveyModeEnum SendSurveyMode = solution.FSendSurveyMode;
                // Questionnaires for the period and solution go out automatically only when the
                // solution's send mode is AutoSend.
                if (SendSurveyMode == SendSurveyModeEnum.AutoSend)
                {
                    Survey.DistributeQuestionary(periodID, solutionID, strConnection, HRMSRuntime.DbSetting.MachineName, base.EmployeeID);
                }
                if (MsgId.Value != "" && MsgId.Value != null)
                {
                    Guid id = new Guid(MsgId.Value);
                    Message.UpdateDealStatus(id);
                }
                Transact.Value = "over";
                ltscript.Text = "m_dictReturn = ''; alert('" + msg + "');window.close();";
            }
            else
            {
                WorkPlanSummary.FillPersonalSummary(bSummary, summaryID, gatherID, tbSummary.Text);
                msg = HRResource.GetResource("保存成功！", "009036040633");
                ltscript.Text = "m_dictReturn = '';alert('" + msg + "');";
            }
        }

        private void lbMark_Click(object sender, System.EventArgs e)
        {
            string msg = "";
            string transact = Transact.Value;
            // Any exception from the transaction is caught without its detail. The page shows a
            // submit or save failure message, chosen by the same Transact value, and closes the
            // window.
            try
            {
                RunInTransaction tran = new RunInTransaction();
                RunInTransactionWithParamsDelegate method = new RunInTransactionWithParamsDelegate(SubmitMark);
                tran.Run(method, transact);
            }
            catch
            {
                if (transact == "submit")
                {
                    msg = HRResource.GetResource("提交失败！", "009036043235");
                }
                else
                {
                    msg = HRResource.GetResource("保存失败！", "009036039923");
                }
                ltscript.Text = "m_dictReturn = '';alert('" + msg + "');window.close();";
            }
        }

        #endregion
    }
}
