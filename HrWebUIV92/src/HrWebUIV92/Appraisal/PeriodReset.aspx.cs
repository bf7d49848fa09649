/*
 * Confirms and performs the reset of one appraisal period whose id arrives in the periodid query
 * value. The first GET loads the period, builds the localized confirmation prompt and writes
 * today's date, the gather period id and the period's operation dates into hidden fields. The
 * postback from lbSure reads those dates back and passes them to Period.ResetPeriod. A reset is
 * refused when AppraiseLevelBatchResult reports audited records for the period, and every outcome
 * leaves the page by transfer or redirect to the shared success or error pages.
 */
using System;
using Kingdee.HR.Base;
using System.Web.UI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using System.Web.UI.WebControls;



namespace HrWebUIV92.Appraisal
{
    public class PeriodReset : KDBasePage
    {
        #region controls
        protected KDErpButton imgBtnSure;
        protected KDErpButton imgBtnCancel;
        protected LinkButton lbSure;
        protected Label lbShowText;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdNowDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden gatherPeriodID;
        protected System.Web.UI.HtmlControls.HtmlInputHidden operate_from;
        protected System.Web.UI.HtmlControls.HtmlInputHidden operate_to;
        #endregion
        #region 动态变量
        /// <summary>
        /// Kept in ViewState so it survives postbacks; reads as "load" until lbSure_Click first
        /// sets it to "process".
        /// </summary>
        protected string Status
        {
            get
            {
                if (ViewState["Status"] == null)
                {
                    return "load";
                }
                return ViewState["Status"].ToString();
            }
            set
            {
                ViewState["Status"] = value;
            }
        }

        #endregion
        private Guid _periodId;
      

        #region events


        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodReset));
            // periodid must be present on every request, postbacks included, because _periodId is
            // a plain field rebuilt each time. A missing or empty value throws, and a value that
            // is not a GUID makes the Guid constructor throw.
            if (Request["periodid"] != string.Empty && Request["periodid"] != null)
            {
                _periodId = new Guid(Request["periodid"]);
            }
            else
            {
                throw new Exception("periodid is null");
            }
            if (!IsPostBack)
            {
                int iterRow = K3Log.LogStart(this);
                Period p = Period.GetPeriod(_periodId);
                this.lbShowText.Text = HRResource.GetResource("您是否确定将“", "009036043181") + p.ValidFrom.ToShortDateString() + "--" + p.ValidTo.ToShortDateString() + HRResource.GetResource("考核周期”重置？", "009036043182");
                this.hdNowDate.Value = System.DateTime.Now.ToShortDateString();
                this.gatherPeriodID.Value = p.GatherPeriodID.ToString();
                // The operation dates reach the postback as current-culture short dates, and
                // lbSure_Click turns them back with DateTime.Parse, so both ends depend on the
                // same culture.
                this.operate_from.Value = p.OperationFromDate.ToShortDateString();
                this.operate_to.Value = p.OperationToDate.ToShortDateString();
                K3Log.LogEnd(iterRow,0);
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);

            this.imgBtnSure.Text = HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = HRResource.GetResource("取消", "009036039579");
        }
        #endregion

        private void lbSure_Click(object sender, EventArgs e)
        {
            if (this.Status == "load")
            {
                this.Status = "process";
            }
            //检测数据是否已审核
            string exitData = AppraiseLevelBatchResult.ExitAuditedData(_periodId);
            // An empty result means nothing is audited; any other text names the audited
            // appraisees, is shown in the message, and the reset is not attempted.
            if (exitData != "")
            {
                string msg = Server.UrlEncode(string.Format(HRResource.GetResource("该考核周期的评估对象[{0}]在我的绩效--绩效等级录入中已经审核，不可以重置考核周期！如要重置考核周期请先反审核考核周期的记录。", "009036043185"), exitData));
                string url = "../ErrHandle/HumanSystemSuccess.aspx?msg=" + msg;
                Server.Transfer(url);
                return;
            }
            try
            {
                // The dates come from the posted hidden fields, not from a fresh read of the
                // period.
                Period.ResetPeriod(_periodId,System.DateTime.Parse(operate_from.Value),System.DateTime.Parse(operate_to.Value));
            }
            catch (Exception Ex)
            {

                string title = Server.UrlEncode(HRResource.GetResource("重置考核周期失败！", "009036043183"));
                string message = Server.UrlEncode(Ex.Message.ToString());

                string url = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + title + "~" + message;

                // The single-argument Response.Redirect ends the response, so after a failure the
                // success transfer below is not reached.
                Response.Redirect(url);
            }
            String successMsg = Server.UrlEncode(HRResource.GetResource("重置考核周期成功！", "009036043184"));

            string successUrl = "../ErrHandle/HumanSystemSuccess.aspx?msg=" + successMsg;

            Server.Transfer(successUrl);
        }

    }
}
