/*
 * Checks whether an appraisal period may be started and, once the user confirms, starts it.
 * Page_Load reads the period id on every request. On the first request only, it runs a chain of
 * checks on the period and its solution. The first check that fails sets Status to "cannotstart",
 * writes a message to lbMsg and stops. If every check passes, Status becomes "canstart" and
 * lbShowText shows a confirmation prompt. On the confirming postback, lbSure_Click starts the
 * period with the same id, then redirects to an error page or transfers to a success page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.Appraisal
{
    public class PeriodStart : Kingdee.HR.Base.KDBasePage
    {
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected KDErpButton imgBtnClose;
        protected System.Web.UI.WebControls.Label lbShowText;
        protected System.Web.UI.WebControls.Label lbMsg;
        protected System.Web.UI.WebControls.LinkButton lbSure;

        /// <summary>
        /// Kept in ViewState so it survives the postback between the checks and the confirmation.
        /// It reads "load" until something is stored; this page stores "cannotstart", "canstart" or
        /// "process".
        /// </summary>
        protected string Status
        {
            get
            {
                if (ViewState["Status"] == null)
                {
                    return "load";
                }
                else
                {
                    return ViewState["Status"].ToString();
                }
            }
            set
            {
                ViewState["Status"] = value;
            }
        }
        /// <summary>
        /// Not kept in ViewState: Page_Load refills it on every request, and Load runs before
        /// postback events, so lbSure_Click sees the id from the query string or form.
        /// </summary>
        Guid _periodId;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodStart));

            // A missing or empty periodid throws here; a value that is not a GUID makes the Guid
            // constructor throw instead.
            if (Request["periodid"] != string.Empty && Request["periodid"] != null)
            {
                this._periodId = new Guid(Request["periodid"]);
            }
            else
            {
                throw new Exception("periodid is null");
            }
            // The checks run only on the first request; the confirming postback skips them and
            // goes straight to lbSure_Click.
            if (!IsPostBack)
            {
                Period period = Period.GetPeriod(_periodId);

                // A period whose operation start date is still in the future cannot be started
                // yet.
                if (DateTime.Compare(period.OperationFromDate, DateTime.Now) > 0)
                {
                    Status = "cannotstart";
                    lbMsg.Text = HRResource.GetResource("考核评估期未到，不可以启动！", "009036043187");
                    return;
                }

                Solution solution = period.Solution;

                // Only the level-and-score type needs its score group to contain score levels.
                if (solution.LevelScoreType == LevelScoreTypeEnum.LevelAndScore)
                {
                    bool isExistLevelScore = LevelScoreGroup.IsExistLevelScore(solution.LevelScoreGroupId);
                    if (!isExistLevelScore)
                    {
                        Status = "cannotstart";
                        lbMsg.Text = HRResource.GetResource("该考核方案所选的评分分组没有评分分数等级，不可以启动！", "009036043196");
                        return;
                    }
                }
                if (!solution.IsExistPerformer)
                {
                    Status = "cannotstart";
                    lbMsg.Text = HRResource.GetResource("该考核方案没有设置考核对象，不可以启动！", "009036043188");
                    return;
                }
                // The KPI checks below apply to pure KPI and KPI-plus-survey methods.
                if (solution.AppraiseMethod == AppraiseMethod.KPI || solution.AppraiseMethod == AppraiseMethod.KPIAndSurvey)
                {
                    // These four send types rely on targets sent down for the period, so a period
                    // with SendDownType None is refused.
                    if (solution.KPICategoryAndSendType == TypeAndSendEnum.SendAndFormulaCalculate ||
                        solution.KPICategoryAndSendType == TypeAndSendEnum.SendAndAggregate ||
                        solution.KPICategoryAndSendType == TypeAndSendEnum.OnlySurvey ||
                        solution.KPICategoryAndSendType == TypeAndSendEnum.AggregateAndFormulaCalculate)
                    {
                        if (period.SendDownType == PeriodSendDownType.None)
                        {
                            Status = "cannotstart";
                            lbMsg.Text = HRResource.GetResource("没有统一下达目标，不可以启动考核周期！", "009036043198");
                            return;
                        }
                    }

                    // For these send types, the fixed-workflow and KPIAndFormulaCalculateNoWF
                    // control types both need a solution-level process id.
                    if (solution.KPICategoryAndSendType == TypeAndSendEnum.NoSendOrFormulaCalculate ||
                        solution.KPICategoryAndSendType == TypeAndSendEnum.OnlySend ||
                        solution.KPICategoryAndSendType == TypeAndSendEnum.SendAndAggregate)
                    {
                        if (solution.WorkflowControlType == WorkflowControlEnum.FixedWorkFlow || solution.WorkflowControlType == WorkflowControlEnum.KPIAndFormulaCalculateNoWF)
                        {
                            if (solution.ProcessID == Guid.Empty)
                            {
                                Status = "cannotstart";
                                lbMsg.Text = HRResource.GetResource("该考核方案没有设置方案级工作流，不可以启动！", "009036043189");
                                return;
                            }
                        }
                    }
                    else if (solution.KPICategoryAndSendType == TypeAndSendEnum.SendAndFormulaCalculate)
                    {
                        // Same process requirement as above; any other workflow control type falls
                        // to the formula check in the else branch.
                        if (solution.WorkflowControlType == WorkflowControlEnum.FixedWorkFlow || solution.WorkflowControlType == WorkflowControlEnum.KPIAndFormulaCalculateNoWF)
                        {
                            if (solution.ProcessID == Guid.Empty)
                            {
                                Status = "cannotstart";
                                lbMsg.Text = HRResource.GetResource("该考核方案没有设置方案级工作流，不可以启动！", "009036043189");
                                return;
                            }
                        }
                        else
                        {
                            // Counts the period KPIs that have a formula. For example, 5 KPIs with
                            // 4 formulas gives j = 4 < 5 and blocks the start. An empty list gives
                            // 0 < 0, which passes.
                            ArrayList al = PeriodKPI.List(period.Id);
                            int j = 0;
                            foreach (PeriodKPI pkpi in al)
                            {
                                if (pkpi.FormulaId != Guid.Empty)
                                {
                                    j++;
                                }
                            }
                            if (j < al.Count)
                            {
                                Status = "cannotstart";
                                lbMsg.Text = HRResource.GetResource("当采用“不走工作流 + 全部指标采用公式计算”的方式进行考核时，有部分指标没有设置计算公式，不可以启动考核周期！", "009036043190");
                                return;
                            }
                            // Even when every formula is present, this mode still requires targets
                            // to have been sent down.
                            if (period.SendDownType == PeriodSendDownType.None)
                            {
                                Status = "cannotstart";
                                lbMsg.Text = HRResource.GetResource("当采用“不走工作流 + 全部指标采用公式计算”的方式进行考核时，没有统一下达目标，不可以启动考核周期！", "009036043191");
                                return;
                            }
                        }
                    }
                }

                // OnlySurvey skips the 360-degree group checks, even for a survey method.
                if (solution.KPICategoryAndSendType != TypeAndSendEnum.OnlySurvey)
                {
                    if (solution.AppraiseMethod == AppraiseMethod.Survey || solution.AppraiseMethod == AppraiseMethod.KPIAndSurvey)
                    {
                        if (!solution.IsExistDefaultSueveyGroup())
                        {
                            Status = "cannotstart";
                            lbMsg.Text = HRResource.GetResource("该考核方案没有设置默认的360度评价分组，不可以启动！", "009036043192");
                            return;
                        }
                        // Each returned row names an evaluation group that breaks its rule; any
                        // row blocks the start.
                        DataTable dt = SurveyGroup.CheckGroupRule(_periodId, solution.CustomSequence);
                        if (dt.Rows.Count > 0)
                        {
                            Status = "cannotstart";
                            string names = "";
                            foreach (DataRow dr in dt.Rows)
                            {
                                names += dr["NAME"].ToString() + ",";
                            }
                            // Drops the trailing comma, e.g. "A,B," becomes "A,B". The loop ran at
                            // least once, so the string is never empty here.
                            names = names.Substring(0, names.Length - 1);
                            string message;
                            // CustomSequence 0 reports groups with designated relations but no
                            // designated person. Any other value reports groups with no evaluator.
                            if (solution.CustomSequence == 0)
                            {
                                message = HRResource.GetResource("{0}评价分组中的指定关系没有设置指定人，不能启动考核周期。", "009036043202");
                            }
                            else
                            {
                                message = HRResource.GetResource("{0}评价分组中没有设置评价人，不能启动考核周期。", "009036043201");
                            }
                            message = string.Format(message, names);
                            lbMsg.Text = message;
                            return;
                        }
                    }
                }

                // Collects org units that have no manager. These do not block the start; they are
                // only named in the confirmation prompt.
                bool isExistOU = false;
                string ouNames = "";

                if (solution.KPICategoryAndSendType != TypeAndSendEnum.OnlySurvey)
                {
                    if (ExamTypeEnum.OrgUnit == solution.ExamType)
                    {
                        // Each row gives a unit id (position_id), its manager (EM_ID, may be
                        // DBNull) and the position the manager held when set (FPositionID, may be
                        // DBNull).
                        DataTable dt = Solution.GetAllUnitManagesInfo(solution.Id);
                        foreach (DataRow dr in dt.Rows)
                        {
                            OrganizationalUnit org = OrganizationalUnit.GetOrganizationalUnit((Guid)dr["position_id"]);
                            // A unit whose StatusID is 2 stops the start at once, with its name in
                            // the message.
                            if (org.StatusID == 2)
                            {
                                string name = org.Name;
                                Status = "cannotstart";
                                lbMsg.Text = String.Format(HRResource.GetResource("{0}已经被删除，请在考核对象中先删除它，再启动考核周期！", "009036043203"), name);
                                return;
                            }
                            // Units without a manager are joined as "X,Y", with a comma only
                            // between names, then skipped.
                            if (DBNull.Value == dr["EM_ID"])
                            {
                                isExistOU = true;
                                if ("" != ouNames)
                                {
                                    ouNames += ",";
                                }
                                ouNames += org.Name;
                                continue;
                            }
                            Guid emid = (Guid)dr["EM_ID"];
                            // When a position was recorded, the manager must still hold that
                            // position.
                            if (DBNull.Value != dr["FPositionID"])
                            {
                                Guid fpid = (Guid)dr["FPositionID"];
                                if (false == PositionEmployee.IsExistPosition(emid, fpid))
                                {
                                    // Replaces any names already collected; that is harmless
                                    // because the method returns right after.
                                    ouNames = org.Name;
                                    Status = "cannotstart";
                                    lbMsg.Text = ouNames + HRResource.GetResource("的组织单元负责人职位跟原来设置的时候不一致（可能发生异动了），请重新设定负责人！", "009036043200");
                                    return;
                                }
                            }

                            Employee em = Employee.GetEmployee(emid);
                            // The manager must still be in Accession status, or the start is
                            // blocked.
                            if (em.Status != Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Status.Accession)
                            {
                                ouNames = org.Name;
                                Status = "cannotstart";
                                lbMsg.Text = ouNames + HRResource.GetResource("的组织单元负责人已不在职，请重新设定负责人！", "009036043199");
                                return;
                            }
                        }
                    }
                }
                // Reached only if no check returned early. lbSure_Click needs this value to move
                // Status to "process".
                Status = "canstart";
                if (solution.AppraiseMethod == AppraiseMethod.KPI || solution.AppraiseMethod == AppraiseMethod.KPIAndSurvey)
                {
                    // The prompt lists the unmanaged units only for KPI methods. A pure survey
                    // method gets the plain prompt even if units were collected.
                    if (isExistOU)
                    {
                        lbShowText.Text = ouNames + HRResource.GetResource("没有组织单元负责人，将不能对它(们)进行目标考核，您确认启动其他组织单元的考核吗？", "009036043197");
                        return;
                    }
                    else
                    {
                        lbShowText.Text = HRResource.GetResource("你确认要启动考核周期吗？", "009036043193");
                        return;
                    }
                }
                else
                {
                    lbShowText.Text = HRResource.GetResource("你确认要启动考核周期吗？", "009036043193");
                    return;
                }
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load and Click handlers are attached
        /// before the page fires those events.
        /// </summary>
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
            imgBtnClose.Text = HRResource.GetResource("关闭", "009036039599");
        }
        #endregion

        /// <summary>
        /// Handles the confirmation postback, using the _periodId that Page_Load just read from the
        /// request.
        /// </summary>
        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // Only a "canstart" status is advanced; any other status is left as it is.
            if (Status == "canstart")
            {
                Status = "process";
            }
            try
            {
                Period.StartPeriod(_periodId);//启动该考核周期
            }
            catch (Exception exp)
            {
                string errMsgUri = Server.UrlEncode(HRResource.GetResource("考核周期启动失败！", "009036043194"));
                string errDetailUri;
                // Prefers the inner exception's message. Without one, the outer message and stack
                // trace are joined with "<br>" for display.
                if (exp.InnerException != null)
                {
                    errDetailUri = Server.UrlEncode(exp.InnerException.Message.ToString());
                }
                else
                {
                    errDetailUri = Server.UrlEncode(exp.Message.ToString() + "<br>" + exp.StackTrace);
                }

                // The error page receives the summary and the detail in a single ErrMsg value,
                // separated by "~".
                string strRedirect = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsgUri + "~" + errDetailUri;
                // Response.Redirect with one argument ends the response, so the success transfer
                // below is not reached after a failure.
                Response.Redirect(strRedirect);//错误信息处理页。
            }
            string msgUri = Server.UrlEncode(HRResource.GetResource("考核周期启动成功！", "009036043195"));
            string strSuccess = "../ErrHandle/HumanSystemSuccess.aspx?msg=" + msgUri;//执行成功显示消息页。
            // Server.Transfer runs the success page on the server; the browser's address does not
            // change.
            Server.Transfer(strSuccess);
        }
    }


}
