/*
 * Builds the tab strip page for performance plan management. Page_Load prepares resources, starts
 * a log entry and sets the strip to show up to five tabs before the dongle check for "gr". If the
 * check succeeds, it adds three tabs and ends the log entry. If the check throws, it sends the
 * user to the error page and returns without building tabs or ending the log entry.
 */
using System;
using System.Web;
using System.Web.UI;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace HrWebUIV92.AppraisalBase
{
    /// <summary>
    /// 绩效计划管理列表
    /// </summary>
    public class PlanManagementSheet : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip KDTabStrip1;

        public string tablehaverows = "false";//判断方案列表是否有记录

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(PlanManagementSheet));

            // The value returned by LogStart is handed to LogEnd to close the same entry. The
            // early return after a failed dongle check skips LogEnd.
            int _start = SystemManager.K3Log.LogStart(this);
            KDTabStrip1.HiddenMoreIcon = false;
            KDTabStrip1.NumTabShow = 5;
            //加密狗验证
            try
            {
                SystemManager.LoginLib.CheckDog("gr");
            }
            catch (Exception ex)
            {
                KDBasePage.RedirectErrorPage(this, ex);
                return;
            }
            // There is no IsPostBack check here, so the tabs are added on every request, postbacks
            // included.
            BuildAppraise();
            
            SystemManager.K3Log.LogEnd(_start, 0);
        }

        protected override void OnInit(System.EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            this.KDTabStrip1.SelectedIndexChange += new System.EventHandler(this.KDTabStrip1_SelectedIndexChange);
        }

        private void KDTabStrip1_SelectedIndexChange(object sender, EventArgs e)
        {
      
        }

        /// <summary>
        /// 构建页签
        /// </summary>
        private void BuildAppraise()
        {
            this.KDTabStrip1.AddItem(0, HRResource.GetResource("计划列表设置", "009036040798"));
            // Each AddItem call is followed by setting ID and ToolTip on the item one index above
            // the insert position. The IDs are fixed names that do not depend on language, while
            // each tab's text and tooltip come from HRResource by key.
            KDTabStrip1.Items[1].ID = "planexecution";
            KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("计划列表设置", "009036040799");

            this.KDTabStrip1.AddItem(1, HRResource.GetResource("计划下达人", "009036040800"));
            KDTabStrip1.Items[2].ID = "planissure";
            KDTabStrip1.Items[2].ToolTip = HRResource.GetResource("计划下达人", "009036040801");

            this.KDTabStrip1.AddItem(2, HRResource.GetResource("关键事件管理", "009036053877"));
            KDTabStrip1.Items[3].ID = "criticalincident";
            // Unlike the first two tabs, this tooltip uses the same resource key as the tab text.
            KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("关键事件管理", "009036053877");
        }
    }
}
