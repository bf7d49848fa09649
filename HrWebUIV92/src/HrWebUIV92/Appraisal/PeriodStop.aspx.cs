/*
 * Asks for confirmation and then stops one appraisal period, given by the periodid query value.
 * Page_Load parses that ID on every request, postbacks included, since _periodId is a plain field
 * that does not survive between requests. On the first request it picks the warning text by the
 * period's solution type. lbSure_Click calls Period.StopPeriod and transfers to the success page,
 * or to the error page on an exception.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.Framework.Login.HrBF.BusinessFacade;
namespace HrWebUIV92.Appraisal
{
    public class PeriodStop : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Label lbShowText;
        private Guid _periodId;
        /// <summary>
        /// Kept in ViewState so it survives postbacks; it reads as "load" until first set.
        /// </summary>
        protected string Status
        {
            get
            {
                if (this.ViewState["Status"] == null)
                {
                    return "load";
                }
                return this.ViewState["Status"].ToString();
            }
            set { this.ViewState["Status"] = value; }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PeriodStop));
            // An empty or missing periodid throws before anything else, and a value that is not a
            // GUID throws in new Guid.
            if (Request["periodid"] != String.Empty && Request["periodid"] != null)
            {
                _periodId = new Guid(Request["periodid"]);
            }
            else
            {
                throw new Exception("periodid is null");
            }

            if (!this.IsPostBack)
            {
                Period period = Period.GetPeriod(_periodId);
                Solution solution = period.Solution;
                TypeAndSendEnum typeAndSendEnum = solution.KPICategoryAndSendType;
                // Solutions of the competence type get a text saying the results feed staff
                // competence data; any other type gets a text saying the data goes to the data
                // dictionary.
                if (typeAndSendEnum == TypeAndSendEnum.CategoryAndSendForCompetence)
                {
                    this.lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("    请你检查是否所有员工都考核完成了，考核周期一旦停止，将无法继续考核，并且所有数据都将影响职员的能力素质数据，现在停止考核吗？","009036043208");
                }
                else
                {
                    this.lbShowText.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("    请你检查是否所有员工都考核完成了，考核周期一旦停止，将无法继续考核，并且所有数据都将转入数据字典？","009036043205");
                }

            }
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
            this.lbSure.Click  += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
            this.imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009036039579");
        }
		#endregion

        private void lbSure_Click(object sender, EventArgs e)
        {
            if (Status == "load")
            {
                Status = "process";

            }
            try
            {
                Period.StopPeriod(_periodId);
            }
            catch (Exception ex)
            {
                string strErr = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("停止考核周期失败！","009036043206"));
                string strUrl = Server.UrlEncode(ex.Message.ToString());
                // The failure text and the exception message are each URL-encoded and joined with
                // "~" in ErrMsg.
                string reUrl = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + strErr + "~" + strUrl;
                // Server.Transfer ends the current request, so the success transfer below is not
                // reached after a failure.
                Server.Transfer(reUrl);

            }

            string strMsg = Server.UrlEncode(Kingdee.ERP.HRMS.Common.HRResource.GetResource("停止考核周期成功！","009036043207"));
            string reMsgUrl = "../ErrHandle/HumanSystemSuccess.aspx?msg=" + strMsg;
            Server.Transfer(reMsgUrl);

        }
    }
}
