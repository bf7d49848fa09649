//EAS.HRMS.RELEASE.20081031.TD100152.33
#region

using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;
using System.EnterpriseServices;
using System.Web.Util;

#endregion Using

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// Page for editing one period of an appraisal solution. The first request checks the solution
    /// and period status, then copies the period into text boxes and hidden inputs. Saving runs
    /// SavePeriod inside a transaction. Validation failures are reported as alert script in
    /// ltscript, which also tells the save handler whether to close the window.
    /// </summary>
    public class PeriodModify : Kingdee.HR.Base.KDBasePage
    {
        #region Properties
        protected TextBox txtName;
        protected TextBox txtRemark;

        protected TextBox txtFTitle;
        protected TextBox txtTaskTitleName;
        protected TextBox txtFormScheme;
        protected TextBox txtStartTime;

        /// <summary>
        /// Stored as a Guid and read back through its text. It gives Guid.Empty when unset, for
        /// example after Page_Load returns early because periodId is missing.
        /// </summary>
        protected Guid PeriodID
        {
            get
            {
                if (this.ViewState["periodID"] != null)
                {
                    return new Guid(this.ViewState["periodID"].ToString());
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["periodID"] = value;
            }
        }

        /// <summary>
        /// Defaults to 0 when nothing is stored. Page_Load sets it from the ExamType query value,
        /// or 0 when that value is absent.
        /// </summary>
        protected int ExamType
        {
            get
            {
                if (this.ViewState["ExamType"] != null)
                {
                    return (int)this.ViewState["ExamType"];
                }
                return 0;
            }
            set
            {
                this.ViewState["ExamType"] = value;
            }
        }

        /// <summary>
        /// Holds the numeric text of the period's status, set only for Starting, Notstarted and
        /// Stopped. Any other status leaves it as "".
        /// </summary>
        protected string Status
        {
            get
            {
                if (this.ViewState["Status"] != null)
                {
                    return this.ViewState["Status"].ToString();
                }
                return "";
            }
            set
            {
                this.ViewState["Status"] = value;
            }
        }

        /// <summary>
        /// Set to "true" only when the period has not started and objectives already exist under
        /// it; otherwise it reads "false".
        /// </summary>
        protected string ExistObjective
        {
            get
            {
                if (this.ViewState["ExistObjective"] != null)
                {
                    return this.ViewState["ExistObjective"].ToString();
                }

                return "false";
            }
            set
            {
                this.ViewState["ExistObjective"] = value;
            }
        }

        /// <summary>
        /// "true" when the solution has more than one period, "false" otherwise or when unset.
        /// </summary>
        protected string HasPeriod
        {
            get
            {
                if (this.ViewState["HasPeriod"] == null)
                {
                    return "false";
                }
                return this.ViewState["HasPeriod"].ToString();
            }
            set
            {
                this.ViewState["HasPeriod"] = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// The button and checkbox captions are set on every request. Loading from the period
        /// happens only on the first request, bracketed by LogStart and LogEnd.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(PeriodModify));

            btnOk.Text = HRResource.GetResource("保存", "009036039703");
            btnCancel.Text = HRResource.GetResource("取消", "009036039579");
            chkAllowScore.Text = HRResource.GetResource("含有子指标的父指标允许人工输入、修改评分", "009036042983");

            if (!IsPostBack)
            {
                int iTime = Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogStart(this);   //记录起始时间
                ltscript.Text = "";

                // Without a period ID, the script alerts and closes the window, and no field is
                // filled.
                if (Request["periodId"] == null || Request["periodId"].ToString().Length == 0)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("缺少被考核对象或周期信息，加载数据失败！", "009036042552") + "');window.close();";
                    return;
                }
                PeriodID = new Guid(Request["periodId"]);

                ExamType = 0;
                if (!string.IsNullOrEmpty(Request.QueryString["ExamType"]))
                {
                    // Convert.ToInt32 throws FormatException on non-numeric text.
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                }

                Period period = Period.GetPeriod(PeriodID);
                Solution sol = period.Solution;

                if (period.Status == PeriodStatus.Starting)
                {
                    //EAS.HRMS.RELEASE.20081031.TD100557.33
                    Status = ((int)period.Status).ToString();
                }
                else if (period.Status == PeriodStatus.Notstarted)
                {
                    Status = ((int)period.Status).ToString();
                }
                else if (period.Status == PeriodStatus.Stopped)
                {
                    Status = ((int)period.Status).ToString();
                }


                // Order matters here. A closed solution and a finished period both close the
                // window with m_dictReturn=null before anything is filled. A not-started period
                // that has objectives, or a running period, only shows an alert, and the form
                // still loads.
                if (sol.Status == SolutionStatus.Stopped)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该方案已经关闭，不可以修改！", "009036043163") + "');m_dictReturn=null;window.close();";
                    return;
                }

                else if (period.Status == PeriodStatus.Stopped)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(
                                    " 该周期已经考核完成，不可以修改！", "009036043154") + "');m_dictReturn=null;window.close();";
                    return;
                }
                //如果是已经启动的评估周期，并且已经有用户在该考核周期下设置了目标，则不可以更改考核周期的起止日期
                else if ((period.Status == PeriodStatus.Notstarted) &&
                    (period.CheckExistObjective()))
                {
                    ltscript.Text = "alert('" + HRResource.GetResource(
                                    " 已经有用户在该考核周期设置目标，不可修改考核周期的起止日期！ ", "009036043155") + "');";

                    // This is the only place that sets ExistObjective to "true".
                    ExistObjective = "true";
                }
                //如果是“考核中”的评估周期则 
                else if (period.Status == PeriodStatus.Starting)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("该周期处于“考核中”状态，不可以修改考核周期的起止日期！", "009036043162") + "');";
                }

                // When the solution has at most this one period, the solution's ValidFrom is used.
                // Otherwise the loop takes the ValidFrom of the first listed period that has a
                // lower Sequence and does not start later. For example, with periods of sequence 1
                // and 2 listed in that order before editing sequence 3, sequence 1 is chosen. If
                // none match, the field keeps its markup value.
                System.Collections.ArrayList periods = sol.Periods;
                if (periods.Count <= 1)//排除新建周期
                {
                    HasPeriod = "false";
                    prePeriod_valid_to.Value = sol.ValidFrom.ToShortDateString();
                }
                else
                {
                    HasPeriod = "true";
                    foreach (Period tempE in periods)
                    {
                        if (tempE.Sequence < period.Sequence
                            && DateTime.Compare(tempE.ValidFrom, period.ValidFrom) <= 0)
                        {
                            prePeriod_valid_to.Value = tempE.ValidFrom.ToShortDateString();
                            break;
                        }

                    }
                }
                // Dates are written as DateTime text in the current culture; SavePeriod swaps '/'
                // for '-' before parsing them back.
                valid_from.Value = period.ValidFrom.ToString();
                valid_to.Value = period.ValidTo.ToString();
                operate_from.Value = period.OperationFromDate.ToString();
                operate_to.Value = period.OperationToDate.ToString();
                this.txtName.Text = period.Name;
                this.gatherPeriodId.Value = period.GatherPeriodID.ToString();
                //EAS.HRMS.RELEASE.20081031.TD100152.33
                this.txtFTitle.Text = period.FTitle;
                this.txtTaskTitleName.Text = period.TaskTitleName;
                // "1" means the configurable form mode, whose scheme ID and name are shown. Any
                // other value shows the fixed-form caption instead.
                this.hdFormMode.Value = period.ObjectiveFormMode.ToString();
                // The box is only ever checked here. On the first request it is otherwise left as
                // the markup sets it.
                if (period.FIsAllowScore == 1)
                    this.chkAllowScore.Checked = true;

                if (hdFormMode.Value == "1")
                {
                    this.hdFormSchemeID.Value = period.ConfigureItemScheme.ID.ToString();
                    this.txtFormScheme.Text = period.ConfigureItemScheme.Name;
                }
                else
                {
                    this.txtFormScheme.Text = HRResource.GetResource("固定评估表", "009036042981");
                }
                //EAS.HRMS.RELEASE.20081031.TD100152.33
                if (period.StartMode == PeriodStartMode.Manual)
                {
                    // For a scheduled start, StartTime is split into a date hidden field and an
                    // HH:mm text box. SavePeriod joins them again with a space.
                    hdStartMode.Value = "Manual";
                }
                else
                {
                    hdStartMode.Value = "Scheduled";
                    periodStartDate.Value = period.StartTime.ToShortDateString();
                    this.txtStartTime.Text = period.StartTime.ToString("HH:mm");
                }

                txtRemark.Text = period.Description;
                Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.K3Log.LogEnd(iTime, 0);//记录结束时间
            }
        }

        //EAS.HRMS.RELEASE.20081031.TD100152.33
        protected Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected CheckBox chkAllowScore;
        /// <summary>
        /// These hidden inputs carry the period and operation dates as text between Page_Load and
        /// SavePeriod.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden valid_from;
        protected System.Web.UI.HtmlControls.HtmlInputHidden valid_to;
        //EAS.HRMS.RELEASE.20081031.OP004345.32
        protected System.Web.UI.HtmlControls.HtmlInputHidden prePeriod_valid_to;
        protected System.Web.UI.HtmlControls.HtmlInputHidden gatherPeriodId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden operate_from;
        protected System.Web.UI.HtmlControls.HtmlInputHidden operate_to;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFormSchemeID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFormMode;
        //EAS.HRMS.RELEASE.20081031.TD100152.33
        protected System.Web.UI.HtmlControls.HtmlInputHidden periodStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartMode;

        /// <summary>
        /// EAS.HRMS.RELEASE.20081031.TD100265.32
        /// 点击保存按钮执行的操作
        /// </summary>
        private void lknSave_click(object sender, EventArgs e)
        {
            // SavePeriod runs with TransactionOption.Required. It reports rule failures only by
            // writing an alert to ltscript and returning, so an empty ltscript means success and
            // the window closes. An exception redirects to the error page with the encoded message
            // and the exception text joined by "~".
            try
            {
                ltscript.Text = "";
                Transactions.InvokeTransacted(new TransactedCallback(SavePeriod), TransactionOption.Required);
                if (ltscript.Text.Length == 0)
                    WindowClose();
            }
            catch (System.Exception ex)
            {
                string errMsg = Server.UrlEncode(HRResource.GetResource("修改考核周期失败", "009036053723"));
                string gotoErrMsg = Server.UrlEncode(ex.Message);
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + errMsg + "~" + gotoErrMsg;
                Response.Redirect(url);
            }
        }

        /// <summary>
        /// EAS.HRMS.RELEASE.20081031.TD100265.32
        /// 保存绩效方案内某个周期的修改
        /// </summary>
        private void SavePeriod()
        {
            // The period is reloaded from PeriodID on each save. The form-mode switch rules are
            // checked first, then the dates, then the start mode, and only then is Update called.
            Period prd = Period.GetPeriod(PeriodID);

            string paraValidFrom = valid_from.Value;
            string paraValidTo = valid_to.Value;
            //EAS.HRMS.RELEASE.20081031.TD100152.33
            string paraOperateFrom = operate_from.Value;
            string paraOperateTo = operate_to.Value;
            string paraFTitle = txtFTitle.Text.Trim();
            string paraTaskTitleName = txtTaskTitleName.Text.Trim();
            //获取当前方案的目标制定模式
            //0代表KPI库模式,1代表评估表模式
            int paraFormMode = int.Parse(hdFormMode.Value);

            //当目前方案启用等级时不可以调换评估表打分模式
            //目前 评估表模式暂时不支持重要性等级
            if (paraFormMode == 1 && prd.ObjectiveFormMode == 0)
            {
                // Moving from mode 0 to mode 1 is refused when the solution uses essentiality, or
                // when KPICategoryAndSendType is pcl or zjlr.
                if (prd.Solution.IsUseEssentiality)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("目前方案中目标权重模式采用的是“重要性等级”模式，“可配置评估表”模式目前不支持“重要性等级”模式！", "009036043166") + "');";
                    return;
                }
                //目前 评估表模式暂时不支持 批量处理， 也不支持直接录入考核结果
                else if (prd.Solution.KPICategoryAndSendType == TypeAndSendEnum.pcl)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("目前方案采用的是“批量处理”模式，“可配置评估表模式”目前不支持“批量处理”模式！", "009036042987") + "');";
                    return;
                }
                else if (prd.Solution.KPICategoryAndSendType == TypeAndSendEnum.zjlr)
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("目前方案采用的是“直接录入考核结果”模式，“可配置评估表模式”目前不支持“直接录入考核结果”模式！", "009036042988") + "');";
                    return;
                }
            }
            //反向只提示不能进行切换
            if (paraFormMode == 0 && prd.ObjectiveFormMode == 1)
            {
                // Moving from mode 1 to mode 0 is refused while the period has child KPIs or child
                // objectives.
                PeriodKPI mPeriodKPI = new PeriodKPI();
                if (mPeriodKPI.IsPeriodExistKPIChild(PeriodID) || prd.CheckExistObjectiveChild())
                {
                    ltscript.Text = "alert('" + HRResource.GetResource("在本绩效方案已经新建或下达了“子指标”，“固定评估表”模式不支持子指标评估，不能进行切换，如要切换请先删除所有子指标。", "009036043164") + "');";
                    return;
                }
            }

            int showPerformanceScore = 0;
            if (chkAllowScore.Checked)
                showPerformanceScore = 1;
            // Stays Guid.Empty unless mode 1 is chosen, in which case hdFormSchemeID must hold a
            // GUID.
            Guid configItemSchemeId = Guid.Empty;
            if (paraFormMode == 1)
            {
                configItemSchemeId = new Guid(hdFormSchemeID.Value);
            }

            // Slashes become hyphens before DateTime.Parse, which uses the current culture, so
            // text written by Page_Load or edited on the page reads in one form.
            paraValidFrom = paraValidFrom.Replace('/', '-');
            paraValidTo = paraValidTo.Replace('/', '-');
            paraOperateFrom = paraOperateFrom.Replace('/', '-');
            paraOperateTo = paraOperateTo.Replace('/', '-');
            DateTime validFromDateTime = DateTime.Parse(paraValidFrom);
            DateTime validToDateTime = DateTime.Parse(paraValidTo);
            DateTime operationFromDateTime = DateTime.Parse(paraOperateFrom);
            DateTime operationToDateTime = DateTime.Parse(paraOperateTo);
            // The rules are: the period start must be strictly before its end, the operation start
            // must not be before the period start, and the operation start must be strictly before
            // the operation end.
            if (validFromDateTime >= validToDateTime)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 周期开始日期必须小于周期截止日期 ", "009036043156") + "');";
                return;
            }

            //评估期开始时间需大于或等于周期开始时间
            if (operationFromDateTime < validFromDateTime)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 评估期开始日期必须大于等于周期开始日期 ", "009036043158") + "');";
                return;
            }


            if (operationFromDateTime >= operationToDateTime) //考核期截止时间必须大于考核期开始日期
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 评估期开始日期必须小于评估期截止日期 ", "009036043159") + "');";
                return;
            }

            //与上个周期的考核期截止时间进行比
            Period prdPre = prd.PreviousPeriod;
            // An equal date is also refused: the previous period must end strictly before this
            // period starts.
            if (prdPre != null && prdPre.ValidTo >= validFromDateTime)
            {
                ltscript.Text = "alert('" + HRResource.GetResource(" 周期开始日期必须大于上一个周期截止日期 ", "009036043160") + "');";
                return;
            }

            // Only a period that has not started takes its start mode from the form, and a
            // scheduled start needs the date and the HH:mm text to parse together. Other periods
            // keep their stored mode and time. A manual, not-started period gets
            // DateTime.MinValue.
            PeriodStartMode tempStartMode = PeriodStartMode.Manual;
            DateTime startTime = DateTime.MinValue;
            if (prd.Status == PeriodStatus.Notstarted)
            {
                if (hdStartMode.Value.Equals("Scheduled", StringComparison.OrdinalIgnoreCase))
                {
                    tempStartMode = PeriodStartMode.Scheduled;
                    startTime = DateTime.Parse(this.periodStartDate.Value + " " + this.txtStartTime.Text);
                }
            }
            else
            {
                tempStartMode = prd.StartMode;
                startTime = prd.StartTime;
            }
            // An empty hidden value maps to Guid.Empty.
            Guid tempGatherPeriodId = gatherPeriodId.Value == "" ? Guid.Empty : new Guid(gatherPeriodId.Value);
            //将页面的值赋给Peroid的成员，并且进行修改
            prd.Update(txtName.Text, validFromDateTime, validToDateTime,
                   operationFromDateTime, operationToDateTime, paraFTitle, tempGatherPeriodId,
                   paraTaskTitleName, paraFormMode, showPerformanceScore, configItemSchemeId,
                   tempStartMode, startTime);
            // If the period's ConfigureItemScheme, read after Update, has an ID that differs from
            // the chosen one, summaries of both kinds 0 and 1 are deleted. Switching to mode 0
            // passes Guid.Empty, so any existing scheme differs.
            if (prd.ConfigureItemScheme != null && prd.ConfigureItemScheme.ID != configItemSchemeId)
            {
                //删除配置方案为旧的数据
                PeriodSummary.DeleteSummaryByPeriodId(PeriodID, 0);
                PeriodSummary.DeleteSummaryByPeriodId(PeriodID, 1);
            }
            // The remark is assigned to the Description property after the Update call instead of
            // being passed to it.
            prd.Description = txtRemark.Text;
        }

        /// <summary>
        /// lknSave_click calls this only when SavePeriod left ltscript empty. The script sets
        /// pageReturnValue to true before closing the window.
        /// </summary>
        private void WindowClose()
        {
            //返回true到父窗口，刷新父窗口
            //EAS.HRMS.RELEASE.20081031.OP004101.33
            ltscript.Text = "pageReturnValue = true;window.close();";
        }
        #endregion Events
        #region Web 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent hooks the save button and Load before base.OnInit.
        /// </summary>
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
            //EAS.HRMS.RELEASE.20081031.TD100265.32
            this.btnOk.Click += new System.EventHandler(this.lknSave_click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
