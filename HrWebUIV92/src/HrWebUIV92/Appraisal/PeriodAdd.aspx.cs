/*
 * Adds an appraisal period to the solution whose id arrives in the solutionId query string. On
 * first load it sets the control texts, stores ExamType in ViewState and seeds hidden fields:
 * prePeriod_valid_to gets the last period's end date, or the solution's start date when no period
 * exists, and the two title boxes get default resource text. The confirm button runs SavePeriod
 * inside a required transaction. SavePeriod parses the dates and modes posted back in hidden
 * inputs, creates the period through the solution and then inserts a default category group for
 * the new period. Success writes a close-window script; any exception redirects to the shared
 * error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.ComponentModel.Design;
using System.Web.Util;
using System.EnterpriseServices;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    /// <summary>
    /// SetPeriod
    /// </summary>
	public class PeriodAdd : KDBasePage 
    {
        #region 页面控件声明
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.TextBox txtFTitle;
        protected System.Web.UI.WebControls.TextBox txtTaskTitleName;
        protected System.Web.UI.WebControls.TextBox txtStartTime;
        protected System.Web.UI.WebControls.CheckBox chkAllowScore;
        protected System.Web.UI.HtmlControls.HtmlInputHidden valid_from;
        protected System.Web.UI.HtmlControls.HtmlInputHidden valid_to;
        protected System.Web.UI.HtmlControls.HtmlInputHidden prePeriod_valid_to;
        protected System.Web.UI.HtmlControls.HtmlInputHidden gatherPeriodId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden operate_from;
        protected System.Web.UI.HtmlControls.HtmlInputHidden operate_to;
        protected System.Web.UI.HtmlControls.HtmlInputHidden periodStartDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdStartMode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFormMode;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFormSchemeID;

        #endregion

        /// <summary>
        /// Kept in ViewState as the string "true" or "false" so it survives postbacks. It reads
        /// "false" until the first load has stored a value.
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
        protected System.Web.UI.WebControls.Literal ltscript;
        /// <summary>
        /// A plain field rather than ViewState, so it is 0 again on every postback and only holds
        /// the derived value during the first load.
        /// </summary>
        protected int iFlag=0; //1表示关键指标；2表示客观关键指标；3表示主观关键指标

        //添加期间的类型
        protected int ExamType
        {
            // Falls back to 0 when nothing is stored. The cast is valid because the setter only
            // ever stores an int.
            get
            {
                if (this.ViewState["ExamType"] != null)
                {
                    return (int)this.ViewState["ExamType"];
                }
                else { return 0; }
            }
            set
            {
                this.ViewState["ExamType"] = value;
            }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodAdd));
            // These texts are set on every request, postbacks included, so the buttons and check
            // box keep their labels.
            imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
            chkAllowScore.Text = HRResource.GetResource("含有子指标的父指标允许人工输入、修改评分", "009036042983");
            if (!IsPostBack)
            {
                // 记录打开期间设置页面的日志
                int handle = SystemManager.K3Log.LogStart(this);
                string solutionId = Request.QueryString["solutionId"];
                ExamType = 0;
                // An empty ExamType leaves the value at 0. The parameter itself must be present,
                // because ToString is called on it before the comparison.
                if (Request.QueryString["ExamType"].ToString() != "")
                {
                    ExamType = Convert.ToInt32(Request.QueryString["ExamType"].ToString());
                }
                // solutionId must be a valid GUID string, or the constructor throws before
                // anything is shown.
                Guid id = new Guid(solutionId);
                Solution sol = Solution.GetSolution(id);
                if (sol.IsUseEssentiality == true)//如果使用了关键指标
                {
                    iFlag = 1;//表示关键指标
                }
                // These checks run after the essentiality check and overwrite it. For example, a
                // solution that uses essentiality and has the objective type ends with iFlag 2,
                // not 1.
                if (sol.KPICategoryAndSendType == TypeAndSendEnum.ObjectiveTypeAndSend)
                {
                    iFlag = 2;//表示客观关键指标
                }
                else if (sol.KPICategoryAndSendType == TypeAndSendEnum.SubjectiveTypeAndSend)
                {
                    iFlag = 3;//表示主观关键指标
                }

                // 如果已经存在期间
                Period lastPeriod = sol.GetLastPeriod();
                // With no earlier period, the solution's own start date serves as the previous-end
                // boundary for the new period.
                if (lastPeriod == null)
                {
                    HasPeriod = "false";
                    this.prePeriod_valid_to.Value = sol.ValidFrom.ToShortDateString();
                    // The range fields are cleared in both branches, so the user always enters the
                    // new period's dates.
                    valid_from.Value = "";
                    valid_to.Value = "";
                    txtFTitle.Text = HRResource.GetResource("绩效目标评估表", "009036042977");
                    txtTaskTitleName.Text = HRResource.GetResource("绩效目标考核", "009036042979");
                }
                else
                {
                    HasPeriod = "true";
                    // When periods exist, the boundary becomes the end date of the last period.
                    this.prePeriod_valid_to.Value = lastPeriod.ValidTo.ToShortDateString();
                    valid_from.Value = "";
                    valid_to.Value = "";
                    txtFTitle.Text = HRResource.GetResource("绩效目标评估表", "009036042977");
                    txtTaskTitleName.Text = HRResource.GetResource("绩效目标考核", "009036042979");
                    SystemManager.K3Log.LogEnd(handle, 0);
                }
            }            
        }
        #region 保存
        private void lknSave_click(object sender, EventArgs e)
        {
            try
            {
                // SavePeriod creates the period and then inserts its group. Running it under
                // TransactionOption.Required makes both writes commit together, or both roll back
                // if either throws.
                Transactions.InvokeTransacted(new TransactedCallback(SavePeriod), TransactionOption.Required);
                // Only reached when the transaction finished without an exception, so the close
                // script is emitted only on success.
                WindowClose();
            }
            catch (Exception ex)
            {
                string message = Server.UrlEncode(HRResource.GetResource("权重设置失败！", "009036042973"));
                string detail = Server.UrlEncode(ex.Message);
                // The encoded message and the encoded exception text share the single ErrMsg
                // parameter, separated by "~".
                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + message + "~" + detail;
                Response.Redirect(url);
            }
        }

        private void SavePeriod()
        {
            // The solution id is read from the query string again because this runs on a postback,
            // where the first-load locals are gone.
            string solutionId = Request.QueryString["solutionId"];
            Guid id = new Guid(solutionId);
            Solution sol = Solution.GetSolution(id);
            string vFrom = valid_from.Value;
            string vTo = valid_to.Value;
            string opera_from = operate_from.Value;
            string opera_to = operate_to.Value;
            string FTitle = txtFTitle.Text.Trim();
            string TaskTitleName = txtTaskTitleName.Text.Trim();
            // hdFormMode must hold an integer. A parse failure throws inside the transaction, and
            // the click handler turns that into the error page.
            int FlowMode = int.Parse(hdFormMode.Value);
            int allowScore = 0;
            if(chkAllowScore.Checked)
            {
                allowScore = 1;
            }
            Guid schemeID = Guid.Empty;
            // Only flow mode 1 carries a scheme GUID. Every other mode passes Guid.Empty.
            if (FlowMode == 1)
            {
                schemeID = new Guid(hdFormSchemeID.Value);
            }
            // Slashes become dashes before parsing, so a value like yyyy/M/d is parsed as
            // yyyy-M-d. All four values must be parseable by DateTime.Parse under the current
            // culture.
            vFrom = vFrom.Replace('/', '-');
            vTo = vTo.Replace('/', '-');
            opera_from = opera_from.Replace('/', '-');
            opera_to = opera_to.Replace('/', '-');
            DateTime validFrom = DateTime.Parse(vFrom);
            DateTime validTo = DateTime.Parse(vTo);
            DateTime operateFrom = DateTime.Parse(opera_from);
            DateTime operateTo = DateTime.Parse(opera_to);

            // Manual mode with DateTime.MinValue is the default. Only a case-insensitive
            // "Scheduled" switches the mode, and the start moment is then built by joining the
            // date field and the time box with a space.
            PeriodStartMode startMode = PeriodStartMode.Manual;
            DateTime startDate = DateTime.MinValue;
            if (this.hdStartMode.Value.Equals("Scheduled", StringComparison.OrdinalIgnoreCase))
            {
                startMode = PeriodStartMode.Scheduled;
                startDate = DateTime.Parse(this.periodStartDate.Value + " " + this.txtStartTime.Text);
            }

            // An empty gatherPeriodId maps to Guid.Empty. Any other value must be a valid GUID.
            Guid gatherSoluTypeId = gatherPeriodId.Value == "" ? Guid.Empty : new Guid(gatherPeriodId.Value);

            #region SOL-码云-SU029785-调试问题-ERP-Code review“考核期间的加载项”里的期间也应需要建立默认考核通知分组 修改原因
            // The returned period supplies the Id that the default group below is attached to.
            Period period = sol.CreatePeriod(
                txtName.Text,
                gatherSoluTypeId,
                txtRemark.Text,
                validFrom,
                validTo,
                operateFrom,
                operateTo,
                FTitle,
                TaskTitleName,
                FlowMode,
                allowScore,
                schemeID,
                startMode,
                startDate);

            //创建考核分组
            PeriodKPICategoryGroup kpiCategoryGroup = new PeriodKPICategoryGroup();
            // The group is tied to the period created just above and inserted within the same
            // transaction, so it cannot exist without that period.
            kpiCategoryGroup.PeriodId = period.Id;
            kpiCategoryGroup.Name = HRResource.GetResource("默认评价分组", "009036042974");
            // The flag value 1 marks this group as the period's default.
            kpiCategoryGroup.DefaultFlag = 1;
            kpiCategoryGroup.Insert();
            #endregion

        }
        #endregion
        private void WindowClose()
        {
            // The literal writes client script into the rendered response, so the window closes
            // when the postback result loads.
            this.ltscript.Text =  "pageReturnValue = true;window.close();";
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该呼叫是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and Click handlers are
            // attached before those events are raised.
            base.OnInit(e);
        }
        
        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {   
            this.imgBtnSure.Click += new System.EventHandler(this.lknSave_click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

	}
}
