/*
 * Hosts a tabbed frame for the current user's own pay records. Page_Load labels three tabs, loads
 * the current user and calls initTabUrl. initTabUrl reads the selected tab index from a hidden
 * field and picks the banner text and the target page stored in PageUrl; for the pay and fund tabs
 * it also sets the session filter. lbTab_Click reruns initTabUrl after a tab change, and because
 * Page_Load runs first, CurrentUser is already loaded by then.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Common = Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.HrPay
{
    public class PersonnalPayFrame : Kingdee.HR.Base.KDBasePage
    {
        #region 属性
        /// <summary>
        /// Kept in ViewState so the chosen URL survives postbacks; it reads as an empty string
        /// until first set.
        /// </summary>
        public string PageUrl
        {
            get
            {
                return ViewState["PageUrl"] != null ? ViewState["PageUrl"].ToString() : "";
            }
            set
            {
                ViewState["PageUrl"] = value;
            }
        }
        /// <summary>
        /// 当前用户
        /// </summary>
        private User CurrentUser;
        #endregion

        #region 自动生成代码
        override protected void OnInit(EventArgs e)
        {
            //
            // 设计器支持所需的方法 - 不要使用代码编辑器修改
            // 此方法的内容。
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lbTab.Click += new EventHandler(this.lbTab_Click);
        }
        #endregion

        #region Page_Load
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(PersonnalPayFrame));
            int log = SystemManager.K3Log.LogStart(this);//记录页面加载日志
            //KDTabStrip控件加载页签
            KDTabStrip1.HiddenMoreIcon = false;
            KDTabStrip1.NumTabShow = 3;
            // Only items 1, 3 and 5 get localized text and tooltips here.
            KDTabStrip1.Items[1].Text = Common.HRResource.GetResource("我的薪资", "009019032792");
            KDTabStrip1.Items[1].ToolTip = Common.HRResource.GetResource("我的薪资", "009019032792");
            KDTabStrip1.Items[3].Text = Common.HRResource.GetResource("我的基金", "009019032793");
            KDTabStrip1.Items[3].ToolTip = Common.HRResource.GetResource("我的基金", "009019032793");
            KDTabStrip1.Items[5].Text = Common.HRResource.GetResource("薪酬变更历史", "009019032796");
            KDTabStrip1.Items[5].ToolTip = Common.HRResource.GetResource("薪酬变更历史", "009019032796");
            // UserID comes from the base page, and new Guid throws if it is not a valid GUID. The
            // user is reloaded on every request, so lbTab_Click can rely on it.
            CurrentUser = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(new Guid(UserID));
            initTabUrl();
            SystemManager.K3Log.LogEnd(log, 0); //结束记录页面加载日志
        }
        #endregion

        private void lbTab_Click(object sender, EventArgs e)
        {
            initTabUrl();
        }

        private void initTabUrl()
        {
            // An empty hidden value means type 0, and a non-numeric value makes int.Parse throw.
            // Any value other than 1 or 2, such as 0 or 5, falls to the pay tab.
            int type = this.hdTabIndex.Value == "" ? 0 : int.Parse(this.hdTabIndex.Value);
            if (type == 1)
            {
                this.MyBanner1.text = Common.HRResource.GetResource("我的基金记录表", "009019032791");
                PageUrl = "PersonalPayHistoryInfo.aspx?tabType=fund";
                // When hdFilter is empty the fund filter is reset to an empty string; otherwise
                // the saved report filter of the fund query is copied into it.
                Session["PersonalFundFilter"] = this.hdFilter.Value == "" ? "" : Session["ReportFilter:PersonalFundQuery"];

            }
            else if (type == 2)
            {
                this.MyBanner1.text = Common.HRResource.GetResource("薪酬变更历史", "009019032796");
                // EmpIds is left empty when the user has no Owner, so Owner.ID is never read on
                // null.
                PageUrl = "../SLSystem/SLHistoryRpt.aspx?source=myslview&EmpIds=" + (CurrentUser.Owner != null ? CurrentUser.Owner.ID.ToString() : "");
            }
            else
            {
                this.MyBanner1.text = Common.HRResource.GetResource("我的薪资记录表", "009019032790");
                PageUrl = "PersonalPayHistoryInfo.aspx?tabType=pay";
                Session["PersonalPayFilter"] = this.hdFilter.Value == "" ? "" : Session["ReportFilter:PersonalPayQuery"];
            }
        }

        #region 控件初始化
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdTabIndex;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdFilter;
        protected System.Web.UI.WebControls.LinkButton lbTab;
        protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip KDTabStrip1;
        #endregion
    }
}
