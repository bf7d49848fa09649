/*
 * Edits the summary of one training activity, identified by the activityid request value. On the
 * first request Page_Load shows the activity's planned data and either loads the existing summary
 * or fills in defaults; on every request it also reads activityid and view, sets MsgStatus from
 * the msgid message, and in view mode sets display from the activity's attachments. lbSave_Click
 * checks the actual dates and cost, creates or updates the summary, and stores its ID in
 * hdSumarryId, which DoApprove needs, so a summary must be saved before it is approved.
 * lbApprove_Click runs DoApprove in a transaction; DoApprove either marks the summary approved
 * directly or starts a workflow process, depending on the service's IsUseWorkflow value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Kingdee.ERP.HRMS.BusinessFacade.TRSystem;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Human;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 模块名称：培训管理
    /// 类名称：TrainActivitySumarryEdit
    /// 功能说明：编辑培训活动总结
    /// </summary>
    public class TrainActivitySumarryEdit : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.RegularExpressionValidator revEndTime;
        protected System.Web.UI.WebControls.RegularExpressionValidator revBeginTime;

        protected System.Web.UI.WebControls.TextBox txtBeginTime;
        protected System.Web.UI.WebControls.TextBox txtEndTime;
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.TextBox txtActivityName;
        protected System.Web.UI.WebControls.TextBox txtStatus;
        protected System.Web.UI.WebControls.TextBox txtPlanBeginDate;
        protected System.Web.UI.WebControls.TextBox txtPlanEndDate;
        protected System.Web.UI.WebControls.TextBox txtPlanCost;
        protected System.Web.UI.WebControls.TextBox txtRealCost;
        protected System.Web.UI.WebControls.TextBox txtSumarry;
        protected System.Web.UI.WebControls.Literal ltScript;
        protected HtmlInputHidden hdRealBeginDate;
        protected HtmlInputHidden hdRealEndDate;
        protected HtmlInputHidden hdSumarryDate;
        protected HtmlInputHidden hdSumarryId;
        protected HtmlInputHidden hdUseWorkFlow;
        protected HtmlInputHidden hdStatus;
        protected HtmlInputHidden hdRefresh;
        protected System.Web.UI.WebControls.RegularExpressionValidator revCost;
        protected System.Web.UI.WebControls.LinkButton lbSave;
        protected System.Web.UI.WebControls.LinkButton lbApprove;

        /// <summary>
        /// ActivityId and View are read from the request on every load, so they also hold values
        /// during postback handlers.
        /// </summary>
        protected string ActivityId;
        protected string View;
        /// <summary>
        /// This is set to 1 or 0 only in view mode, depending on whether attachments exist;
        /// otherwise it stays 0.
        /// </summary>
        protected int display;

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
            this.Load += new EventHandler(Page_Load);
            this.lbApprove.Click += new EventHandler(lbApprove_Click);
            this.lbSave.Click += new EventHandler(lbSave_Click);
        }
        #endregion

       

        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(TrainActivitySumarryEdit));
            MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训活动总结", "009039045310");
            revBeginTime.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请按24小时格式设置", "009039044526");
            revEndTime.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("请按24小时格式设置", "009039044526");
            ActivityId = base.Request["activityid"];
            View = base.Request["view"];
            // A Literal keeps its Text in view state, so it is cleared on every request to stop an
            // alert from an earlier postback from showing again.
            ltScript.Text = "";
            if (!IsPostBack)
            {
               
                revCost.ErrorMessage = Kingdee.ERP.HRMS.Common.HRResource.GetResource("数字有误！", "009039045336");

                Kingdee.ERP.HRMS.Human.Service svc = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("847AE1BB-F261-4C74-B2DB-766812011B2C"));
                // IsUseWorkflow values 1 and 2 both count as using workflow; any other value
                // stores "0".
                if (svc.IsUseWorkflow == 1 || svc.IsUseWorkflow == 2)
                {
                    hdUseWorkFlow.Value = "1";
                }
                else
                {
                    hdUseWorkFlow.Value = "0";
                }
                // Without activityid the form fields are left empty.
                if (ActivityId != null)
                {
                    TrainActivity obj = new TrainActivity(new Guid(ActivityId));
                    txtActivityName.Text = obj.Name;
                    int status = obj.RunStatus;
                    // RunStatus values 0 to 5 map to localized status text; any other value leaves
                    // txtStatus empty.
                    switch (status)
                    {
                        case 0: txtStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("未开始", "009039045319"); break;
                        case 1: txtStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批中", "009039045320"); break;
                        case 2: txtStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批通过", "009039045321"); break;
                        case 3: txtStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("审批未通过", "009039045322"); break;
                        case 4: txtStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("活动开始", "009039045323"); break;
                        case 5: txtStatus.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("活动结束", "009039045324"); break;
                        default: break;
                    }
                    txtPlanBeginDate.Text = obj.StartDate.ToString("yyyy-MM-dd HH:mm");
                    txtPlanEndDate.Text = obj.EndDate.ToString("yyyy-MM-dd HH:mm");
                    txtPlanCost.Text = obj.Budget.ToString();
                    ActivitySummary ActivitySummary = new ActivitySummary(ActivityId);
                    // An ID of Guid.Empty means no summary exists yet for this activity.
                    if (ActivitySummary.ID != Guid.Empty)
                    {
                        hdSumarryId.Value = ActivitySummary.ID.ToString();
                        // Each actual date is split: the date part goes into a hidden field as a
                        // short date string and the time into an HH:mm box. lbSave_Click joins the
                        // two back together.
                        hdRealBeginDate.Value = ActivitySummary.RealStartDate.ToShortDateString();
                        hdRealEndDate.Value = ActivitySummary.RealEndDate.ToShortDateString();
                        hdSumarryDate.Value = ActivitySummary.CreateDate.ToShortDateString();
                        txtRealCost.Text = ActivitySummary.RealCost.ToString();
                        txtSumarry.Text = ActivitySummary.Remark;
                        hdStatus.Value = ActivitySummary.Status.ToString();
                        txtBeginTime.Text = ActivitySummary.RealStartDate.ToString("HH:mm");
                        txtEndTime.Text = ActivitySummary.RealEndDate.ToString("HH:mm");
                    }
                    else
                    {
                        // With no saved summary, the status is 0, the actual dates and times
                        // default to the planned ones, the summary date is today, and the actual
                        // cost is the planned budget.
                        hdStatus.Value = "0";
                        hdRealBeginDate.Value = obj.StartDate.ToShortDateString();
                        hdRealEndDate.Value = obj.EndDate.ToShortDateString();
                        hdSumarryDate.Value = DateTime.Today.ToShortDateString();
                        txtRealCost.Text = txtPlanCost.Text;
                        txtBeginTime.Text = obj.StartDate.ToString("HH:mm");
                        txtEndTime.Text = obj.EndDate.ToString("HH:mm");
                    }
                }
            }
            #region 消息状态
            //根据消息id判断该消息是否已处理
            if (Request["msgid"] != null)
            {
                // MsgStatus becomes "0" only when the message's IsDeal is false; otherwise it
                // keeps its initial empty string.
                Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message msg = new Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message(new Guid(Request["msgid"]));
                if (msg != null)
                {
                    if (msg.IsDeal == false)
                    {
                        MsgStatus = "0";
                    }
                }
            }
            #endregion
            #region【查看单据】
            // The attachment lookup runs only when view is "1" and viewbill is absent; display
            // becomes 1 when any attachment row is found for the business code string and the
            // activity.
            if (Request["view"] == "1" && Request["viewbill"] == null)
            {
                string businesscode = "TrainSummarize,Trainactivity";   //查看单据 

                System.Data.DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.PubAttachmentFile.GetListBySourceId(businesscode, ActivityId);
                if (dt.Rows.Count != 0)
                {
                    display = 1;
                }
                else
                {
                    display = 0;
                }
            }
            #endregion
        }
        #endregion

        #region 审批点击
        private void lbApprove_Click(object sender, System.EventArgs e)
        {
            // DoApprove runs inside RunInTransaction. Any exception it rethrows is swallowed here
            // after ltScript is cleared, so no success alert is shown, while the warning DoApprove
            // registered is still sent.
            Kingdee.ERP.HRMS.Common.RunInTransaction rt = new Kingdee.ERP.HRMS.Common.RunInTransaction();
            Kingdee.ERP.HRMS.Common.RunInTransactionDelegate rid;
            rid = new Kingdee.ERP.HRMS.Common.RunInTransactionDelegate(this.DoApprove);
            try
            {
                rt.Run(rid);
            }
            catch
            {
                ltScript.Text = "";
            }
        }
        #endregion

        #region 审批
        private void DoApprove()
        { 
            // IsAllSummaried must return true before anything changes; otherwise only a warning is
            // registered and no status is written.
            if (ActivitySummary.IsAllSummaried(ActivityId))
            {
                try
                {
                    Kingdee.ERP.HRMS.Human.Service svc = Kingdee.ERP.HRMS.Human.ServiceFactory.Instance.GetService(new Guid("847AE1BB-F261-4C74-B2DB-766812011B2C"));
                    if (svc.IsUseWorkflow != 1 && svc.IsUseWorkflow != 2) //流程无明确的审批人,只保留用户自定义的审批，将数据状态置为“审批通过”
                    {
                        // Non-workflow path: hdSumarryId must hold the saved summary's ID, which
                        // lbSave_Click sets. The status is written as 2, then the training cost is
                        // recalculated for the activity.
                        ActivitySummary.UpdateStatus(hdSumarryId.Value,2);
                        //培训成本计算
                        EmpTrainNote.UpdateTrianCost(new Guid(ActivityId));
                        // The alert is followed by a call to the client-side DisableToolbarGroup
                        // with toolbar, 1, 2 and true, and hdStatus is updated to match.
                        ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 审批通过！", "009039045325") +"');DisableToolbarGroup(toolbar,1,2,true);";
                        hdStatus.Value = "2";
                    }
                    else //使用工作流审批
                    {
                        Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName()); 
                        ServiceFactory sf = ServiceFactory.Instance;
                        // Workflow path: a process must exist for this service and the current
                        // user's Owner; otherwise a warning is shown and nothing is submitted.
                        if (!sf.ExistProcess(svc, user.Owner))
                        {
                            string msg = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您不是培训总结审批流程的拥有者，不能提交审批!", "009039045326");
                            this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("未能提交审批", "009039045327"), msg));
                            return;
                        }
                        string servicename = Kingdee.ERP.HRMS.Common.HRResource.GetResource("培训活动：", "009039045328") + txtActivityName.Text + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 的总结！", "009039045341");
                        // The URL given to the process reopens this page in view mode for the same
                        // summary and activity.
                        string url = "TRManage/TrainActivitySumarryEdit.aspx?view=1&id=" + hdSumarryId.Value + "&activityid=" + ActivityId;
                        // new Guid on hdSumarryId throws if no summary has been saved yet; the
                        // catch below then shows the warning and rethrows.
                        ProcessManage.StartProcess("847AE1BB-F261-4C74-B2DB-766812011B2C", user.Owner, new ActivitySummary(new Guid(hdSumarryId.Value)), url, servicename);
                        ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 提交审批成功！", "009039045330") + "');";
                        // The status is set to 1 only after StartProcess returns, and hdRefresh is
                        // set to "1" as it is after a save.
                        ActivitySummary.UpdateStatus(hdSumarryId.Value,1);
                        hdStatus.Value = "1";
                        hdRefresh.Value = "1";
                    }
                }
                catch (Exception ex)
                {
                    this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("未能提交审批", "009039045327"), ex.Message));
                    // Rethrowing passes the failure to RunInTransaction, and lbApprove_Click then
                    // catches it.
                    throw;
                }
            }
            else
            {               
                this.Page.RegisterClientScriptBlock(Guid.NewGuid().ToString(), ShowMessage.ShowMsg("warn", "", Kingdee.ERP.HRMS.Common.HRResource.GetResource("未能提交审批", "009039045327"), Kingdee.ERP.HRMS.Common.HRResource.GetResource("必须先进行活动及其包含的所有的课程总结才能提交审批！", "009039045331")));
            }
        }
        #endregion

        #region 保存事件
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            DateTime realBeginDate = DateTime.Parse(hdRealBeginDate.Value);
            DateTime realEndDate = DateTime.Parse(hdRealEndDate.Value);
            // The summary date at 23:59:59 is used as the limit, so a summary date D allows an
            // actual end at any time up to D 23:59:59.
            DateTime createDate = DateTime.Parse(hdSumarryDate.Value + " 23:59:59");
            #region 检查日期的合理性
            try
            {
                // The hidden date and the HH:mm box are joined, for example the date plus "
                // 14:30"; an unparsable result shows the format alert and stops the save.
                realBeginDate = DateTime.Parse(hdRealBeginDate.Value + " " + txtBeginTime.Text);
                realEndDate = DateTime.Parse(hdRealEndDate.Value + " " + txtEndTime.Text);
            }
            catch
            {
                ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("请输入正确的时间格式！", "009039045340") + "');";
                return;
            }
            // The checks run in order and the first failure sets its alert and returns, so nothing
            // is saved unless begin ≤ end ≤ summary-date limit.
            if (realBeginDate > realEndDate)
            {
                ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 实际开始时间不能大于实际结束时间！ ", "009039045332") + "');";
                return;
            }
            if (realEndDate > createDate)
            {
                ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 实际结束时间不能大于总结时间！ ", "009039045333") + "');";
                return;
            }
            #endregion

            // An empty cost skips this check. A non-empty cost must pass IsCostReasonable, whose
            // failure message says the activity cost is below the sum of its course costs.
            if ((txtRealCost.Text.Trim()!="")&&(!ActivitySummary.IsCostReasonable(ActivityId, decimal.Parse(txtRealCost.Text))))
            {
                ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 活动的实际费用低于活动课程的实际费用之和，保存失败！ ", "009039045334") + "');";
                return;
            }

            ActivitySummary summary;
            // An empty hdSumarryId means a new summary: a fresh ID is generated, linked to the
            // activity, given status 0, and written back to hdSumarryId so later saves and
            // approval use the same record.
            if (hdSumarryId.Value != "")
            {
                summary = new ActivitySummary(new Guid(hdSumarryId.Value));
            }
            else
            {
                Guid newGuid = Guid.NewGuid();
                summary = new ActivitySummary();
                summary.ID = newGuid;
                summary.ActivityID = new Guid(ActivityId);
                summary.Status = 0;
                hdSumarryId.Value = newGuid.ToString();
            }
            summary.RealStartDate = realBeginDate;
            summary.RealEndDate = realEndDate;
            summary.CreateDate = createDate;
            // An empty cost leaves RealCost at the value loaded for an existing summary, or at its
            // initial value for a new one.
            if (txtRealCost.Text.Trim() != "")
            {
                summary.RealCost = decimal.Parse(txtRealCost.Text);
            }
            summary.Remark = txtSumarry.Text;
            try
            {
                // Any Save failure is reported as the remark being too long and returns before
                // hdRefresh is set; for a new summary, hdSumarryId already holds the new ID at
                // that point.
                summary.Save();
            }
            catch
            {
                ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource("总结的内容过长，保存失败！", "009039045339") + "');";
                return;
            }

            // hdRefresh is set to "1" only after a successful save.
            hdRefresh.Value = "1";
            ltScript.Text = "alert('" + Kingdee.ERP.HRMS.Common.HRResource.GetResource(" 保存成功！ ", "009039045335") + "');";
        }
        #endregion

        #region 消息处理状态
        /// <summary>
        /// This stays empty unless Page_Load finds an unprocessed message for msgid and sets it to
        /// "0".
        /// </summary>
        protected string MsgStatus = "";
        #endregion
    }
}
