/*
 * Sets up a contract quick-search page: every request fills its title bar, labels and the two
 * search-mode radio items with localized text, and only the first load also runs
 * LoginLib.CheckDog("rs") and fetches a permission code string. That string is kept in view state
 * through RangesCode so later postbacks read the stored value instead of fetching it again. If
 * CheckDog throws, the page redirects to the error page and returns before the permission lookup,
 * so RangesCode stays empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.Common;


namespace HSWebUI.HumanManage
{
    public class EmploymentContractQuery : KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtEmployees;
        protected System.Web.UI.WebControls.Label lblNoContractDescription;
        protected System.Web.UI.WebControls.Label lblContractInTimeDescription;
        protected System.Web.UI.WebControls.Label lblContractOutOfTimeDescription;
        protected System.Web.UI.WebControls.Label lblSearchRemark;
        protected System.Web.UI.WebControls.Label lblSearchWay;
        protected System.Web.UI.WebControls.Label lblContractInTime;
        protected System.Web.UI.WebControls.Label lblNoContract;
        protected System.Web.UI.WebControls.Label lblContractOnTime;
        protected System.Web.UI.WebControls.Label lblSearchNoContract;
        protected System.Web.UI.WebControls.Label lblSearchContractInTime;
        protected System.Web.UI.WebControls.Label lblSearchContractOnTime;
        protected System.Web.UI.WebControls.RadioButtonList rblstSearchWay;
        protected HRMSUIV92.UserControls.framebase barTitle;

        /// <summary>
        ///员工范围权限
        /// </summary>
        protected string RangesCode
        {
            get
            {
                // Null and an empty stored string both come back as string.Empty, so readers never
                // get null and cannot tell "never set" from "set to empty".
                if (ViewState["RangesCode"] == null || ViewState["RangesCode"].ToString() == string.Empty)
                {
                    return string.Empty;
                }
                else
                {
                    return ViewState["RangesCode"].ToString();
                }
            }
            set { ViewState["RangesCode"] = value; }
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Called on every request, ahead of InitControls, which is where the localized texts
            // are fetched.
            base.PrepareResources(typeof(HSWebUI.HumanManage.EmploymentContractQuery));
            // Runs on postbacks too, so the control texts are reassigned on each request rather
            // than left to view state.
            this.InitControls();
            if (!this.IsPostBack)
            {
                try
                {
                    // Only the first load reaches this check; postbacks skip it and the permission
                    // lookup below.
                    Kingdee.ERP.HRMS.SystemFrameworks.SystemManager.LoginLib.CheckDog("rs");
                }
                catch (Exception err)
                {
                    // The return that follows skips the permission lookup, leaving RangesCode at
                    // string.Empty.
                    RedirectErrorPage(this, err);
                    return;
                }

                // Stored in view state so postbacks keep this value without repeating the call.
                this.RangesCode = WebUtils.GetPermissionCodeString(new Guid("6d1e422d-4d00-4920-8dc1-5e41a9402bd7"));
            } 
        }

        /// <summary>
        /// 初始化前台控件
        /// </summary>
        private void InitControls()
        {
            // Each GetResource call passes a text together with a resource key; the trailing
            // comment repeats that text.
            this.barTitle.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("劳动合同速查", "009019048637");  // 劳动合同速查
            this.lblSearchWay.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("模糊查询：", "009019031783");  //模糊查询：
            this.lblSearchRemark.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("可查询多个职员，输入使用','或';'分隔", "009019031784");  //可查询多个职员，输入使用','或';'分隔
            // Items 0 and 1 are indexed directly, so the radio list must declare at least two
            // items or this line throws ArgumentOutOfRangeException.
            this.rblstSearchWay.Items[0].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员", "009019031785");  //职员
            this.rblstSearchWay.Items[1].Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("职员代码", "009019028259");  //职员代码
            this.lblNoContract.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有劳动合同记录", "009019031786");  //没有劳动合同记录
            this.lblContractInTime.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("劳动合同即将到期", "009019031787");  //劳动合同即将到期
            this.lblContractOnTime.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("劳动合同已经到期", "009019031788");  //劳动合同已经到期
            // The three advanced-search labels use the same key and text.
            this.lblSearchContractInTime.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级查询", "009019031789");  //高级查询
            this.lblSearchContractOnTime.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级查询", "009019031789");  //高级查询
            this.lblSearchNoContract.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级查询", "009019031789");  //高级查询
            this.lblNoContractDescription.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("无有效劳动合同记录：可查询出当前没有有效劳动合同的职员记录（包括原来已经解除、终止劳动合同后，又重新入职并且当前没有签订劳动合同的职员）", "009019031790");  //无有效劳动合同记录：可查询出当前没有有效劳动合同的职员记录（包括原来已经解除、终止劳动合同后，又重新入职并且当前没有签订劳动合同的职员）
            this.lblContractInTimeDescription.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("劳动合同即将到期：查询出当前存在有效劳动合同的职员记录（包括所有正在生效的劳动合同，也包括进行了续签、变更后正在生效的劳动合同）", "009019031791");  //劳动合同即将到期：查询出当前存在有效劳动合同的职员记录（包括所有正在生效的劳动合同，也包括进行了续签、变更后正在生效的劳动合同）
            this.lblContractOutOfTimeDescription.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("劳动合同已经到期未及时处理：查询出原有劳动合同记录中，没有进行任何任务处理就处于过期状态的职员记录（包括劳动合同已经到期并且没有进行续签、变更、终止、解除处理的劳动合同记录）", "009019031792");  //劳动合同已经到期未及时处理：查询出原有劳动合同记录中，没有进行任何任务处理就处于过期状态的职员记录（包括劳动合同已经到期并且没有进行续签、变更、终止、解除处理的劳动合同记录）
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Page_Load is attached to Load only inside InitializeComponent, so removing that call
            // would leave the page without its load logic.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
