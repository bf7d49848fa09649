/*
 * Distributes a survey questionnaire when the OK link is clicked. Page_Load only loads the page's
 * resources, and InitializeComponent wires OKBtn_Click to the link and sets the button captions.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// 群体选择时，跳转到该界面发送消息
	/// </summary>
	public class ProcessControl_QMessage : KDBasePage
	{
 
        protected KDErpButton btn_sure_1;

        
        protected KDErpButton btn_cancel_1;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.WebControls.Label lbError;
        protected System.Web.UI.WebControls.TextBox txtReceiver;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.HtmlControls.HtmlInputHidden projectId;
        protected System.Web.UI.WebControls.TextBox txtSender;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdDate;
        protected System.Web.UI.WebControls.LinkButton OKBtn;
        private void Page_Load(object sender, EventArgs e)
        {   this.PrepareResources(typeof(ProcessControl_QMessage));
  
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
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_sure_1.Text = HRResource.GetResource("确定", "009036039732");
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009036039579");

        }

        #endregion



        /// <summary>
        /// Calls Survey.DistributeQuestionary with two fixed Guids, the data layer's connection
        /// string, the configured database machine name and curPerId. Every click therefore passes
        /// the same pair of ids. Exceptions from the call are not caught here.
        /// </summary>
        private void OKBtn_Click(object sender, System.EventArgs e)
        {

            string curPerId = "";

            //按某周期的评价申请发送问卷（某周期第一批）
            Survey.DistributeQuestionary(new Guid("0FB0761A-4990-4466-A4CE-31F9EC65B895"), new Guid("7AB122F2-805A-4612-B907-9361F4D73063"), Kingdee.ERP.HRMS.Data.DbUtils.ConnectionString, Kingdee.ERP.HRMS.Common.HRMSRuntime.DbSetting.MachineName, curPerId);
        }
    }
}
