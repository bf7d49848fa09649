/*
 * Runs the performance-grade conversion for one appraisal period, named by the required id request
 * value. The first load counts the period's collected results and how many of them are already
 * audited. With no rows or all rows audited it sets Status to "cannotstart" and shows a message.
 * Otherwise it fills the period, solution and formula names, keeps the formula id in a hidden
 * field and sets Status to "canstart". Clicking lbSure passes that formula id to StartCalculate,
 * then transfers to the success page, or to the error page with URL-encoded messages when the
 * calculation throws.
 */
#region Using Directives

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.Library;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.Common;

#endregion
namespace HrWebUIV92.Appraisal
{
    using Kingdee.HR.Base;
    /// <summary>
    /// CollectResultConvertPage 的摘要说明。
    /// </summary>
    public class CollectResultConvertPage : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnClose;

        protected System.Web.UI.WebControls.Label lbShowText;
        protected System.Web.UI.WebControls.Label lbMsg;
        protected System.Web.UI.WebControls.LinkButton lbSure;
		protected System.Web.UI.WebControls.TextBox  txtSolutionName;
		protected System.Web.UI.WebControls.TextBox  txtPeriodName;
		protected System.Web.UI.WebControls.TextBox txtFormulaName;

		protected System.Web.UI.HtmlControls.HtmlInputHidden hdFormulaId;

		private Guid _id;

        /// <summary>
        /// Kept in ViewState so it survives the postback; it reads "load" until a value is stored,
        /// and the page later sets "cannotstart", "canstart" or "process".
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
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CollectResultConvertPage));
            // A missing or empty id stops the request with ArgumentNullException. A value that is
            // not a GUID makes the Guid constructor throw FormatException.
            if (Request["id"] != string.Empty && Request["id"] != null)
            {
                _id = new Guid(Request["id"]);//总结计划Id
            }
            else
            {
                throw new ArgumentNullException("id");
            }
            if (!IsPostBack)
            {
                //查看绩效周期所有数据，如果有数据，将数据绩效结果取出，如果没有，则此绩效周期无数据。
                BasePeriod basePeriod = CollectResultConvert.Instance.GetPeriod(_id);//考核周期信息
                // Results are listed for the period resolved from _id, not for _id itself.
                DataTable dt = CollectResult.List(basePeriod.Id);
                int i = 0;
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    DataRow row = dt.Rows[j];
                    // Only rows whose IsAuditing reads as 1 are counted in i. For example 5 rows
                    // with 2 audited give i=2, which leads to the partial-conversion prompt below.
                    int isAuditing = DbUtils.GetInt32Value(row["IsAuditing"], 0);
                    if (isAuditing==1)
                    {
                        //被审核过的数据不参与等级转换计算
                        i++;
                    }
                }
                // These checks run before the name fields are filled, so a period that cannot
                // start shows only the message.
                if (dt.Rows.Count <= 0)
                {
                    Status = "cannotstart";
                    lbMsg.Text =HRResource.GetResource("当前周期没有数据，无法进行绩效等级转换！", "009036041911");//"当前周期没有数据，无法进行绩效等级转换！"
                    return;
                }
                if (i == dt.Rows.Count)
                {
                    Status = "cannotstart";
                    lbMsg.Text = HRResource.GetResource("当前周期所有的数据都已经被审核过了，无法进行绩效等级转换，如果需要请先反审核！", "009036041912");//"当前周期所有的数据都已经被审核过了，无法进行绩效等级转换，如果需要请先反审核！"
                    return;
                }
				txtPeriodName.Text=basePeriod.Name;
                // The solution name is looked up first as a current collect solution, then as the
                // solution of a history period; when neither exists the load fails with an
                // exception.
                CollectSolution cSoulution = CollectSolution.GetCollectSolution(_id);
				if(cSoulution!=null)
				{                                    
					txtSolutionName.Text=cSoulution.Name;
				}
				else
				{
                    HistoryPeriod hisPeriod = HistoryPeriod.GetHistoryPeriod(_id);
                    if (hisPeriod != null)
                    {
                        txtSolutionName.Text = HistorySolution.GetHistorySolution(hisPeriod.SolutionId).Name;
                    }
                    else
                    {
                        throw new Exception(HRResource.GetResource("没有发现对应的考核周期！", "009036041914"));//"没有发现对应的考核周期！"
                    }

				}

                //得到绩效转换公式
                Formula formula = Formula.GetFormula(basePeriod.FormulaId);
                // The formula id is kept in hdFormulaId so that the click handler can pass it to
                // the calculation after the postback.
                if (formula != null)
                {
                    this.txtFormulaName.Text = formula.Name;
                    this.hdFormulaId.Value = formula.Id.ToString();//记录公示ID，用于计算绩效转换
                }

                // With i == 0 a plain note is shown; with 0 < i < row count the prompt says i
                // audited rows will be skipped. Both cases allow starting.
                if (i == 0)
                {
                    Status = "canstart";
                    lbShowText.Text = HRResource.GetResource("注：计算绩效等级时，可以选择已有的绩效等级转换公式！", "009036041915");//"注：计算绩效等级时，可以选择已有的绩效等级转换公式！"
                }
                else if (i < dt.Rows.Count)
                {
                    //此类型数据不参与等级转换处理
                    Status = "canstart";
                    lbShowText.Text =HRResource.GetResource("只有未审核的数据才能进行绩效等级转换，当前周期有“","009036041916")+ i.ToString() +HRResource.GetResource("”条数据已经被审核，将不参与等级转换！请确认是否继续？","009036041917");//"只有未审核的数据才能进行绩效等级转换，当前周期有“"//"”条数据已经被审核，将不参与等级转换！请确认是否继续？"
                }
            }

        }
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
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
            btnSure.Text = HRResource.GetResource("确定", "009036040171");
            btnCancel.Text = HRResource.GetResource("取消",  "009036039579");
            btnClose.Text = HRResource.GetResource("关闭",  "009036039599");

        }

        private void lbSure_Click(object sender, System.EventArgs e)
        {
            // Status changes to "process" only when it was "canstart".
            if (Status == "canstart")
            {
                Status = "process";
            }
            Guid formulaId = new Guid(hdFormulaId.Value);
            string msg = HRResource.GetResource("绩效结果转换成功！", "009036041918");//"绩效结果转换成功！"
            string msgFault = HRResource.GetResource("绩效结果转换失败，请检查公式是否正确！","009036041919");//"绩效结果转换失败，请检查公式是否正确！"
            try
            {
                // The period is reloaded from _id, which Page_Load parsed again on this postback.
                BasePeriod basePeriod = CollectResultConvert.Instance.GetPeriod(_id);
                //进行绩效结果转换，
                CollectResultConvert.Instance.StartCalculate(basePeriod, formulaId);
            }
            catch (Exception ex)
            {
                string msg1 = Server.UrlEncode(msgFault);
                string msg2;
                // The inner exception's message is used when there is one; otherwise the message
                // and stack trace are joined with <br>. Quotes are stripped from the text, and
                // both parts are URL-encoded and joined with '~' in ErrMsg.
                if (ex.InnerException != null)
                {
                    msg2 = Server.UrlEncode(ex.InnerException.Message.Replace("\"", "").Replace("'", "").ToString());
                }
                else
                {
                    msg2 = Server.UrlEncode(ex.Message.Replace("\"", "").Replace("'", "").ToString() + "<br>" + ex.StackTrace.Replace("\"", "").Replace("'", ""));
                }
                string strPath = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + msg1 + "~" + msg2;
                // Server.Transfer ends the current request, so the success transfer below runs
                // only when the calculation did not throw.
                Server.Transfer(strPath);
            }
            
            string msgUrl = Server.UrlEncode(msg);
            string path="../ErrHandle/HumanSystemSuccess.aspx?msg=" + msgUrl;
            Server.Transfer(path);
        }
    }
}
