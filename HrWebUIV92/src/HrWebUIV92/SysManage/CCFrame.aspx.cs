/*
 * Sets up the control-centre settings page. Page_Load localizes the banner, configures the tab
 * strip and runs the LoginLib.CheckDog check. It then reads the HRControlCenter AccountType
 * parameter into isGroupKnot and fills the strip with three tabs. If the check fails, the user
 * goes to the error page before any parameter is read or any tab is added.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.Web.UI.WebControls;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.Permission;
using Microsoft.Web.UI.WebControls;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.Web.UI.Manager;
using HRMSUIV92.UserControls;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// CCFrame 的摘要说明。
	/// </summary>
	public class CCFrame : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected Kingdee.ERP.Web.UI.WebControls.KDTabStrip KDTabStrip1;

        /// <summary>
        /// True only when the trimmed FValue of the AccountType parameter equals "1"; any other
        /// value leaves it false.
        /// </summary>
        protected bool isGroupKnot = false;

		private void Page_Load(object sender, System.EventArgs e)
		{
            //本地化
            PrepareResources(typeof(CCFrame));
            MyBanner1.text = HRResource.GetResource("控制中心设置", "009019027808");
            //本地化
            this.KDTabStrip1.HiddenMoreIcon = false;
            this.KDTabStrip1.NumTabShow = 5;
            try
            {
                LoginLib.CheckDog("gr");
            }
            catch (Exception ex)
            {
                // Returning here skips the parameter lookup and BuildGroupData, so a page that
                // failed the check gets no tabs.
                RedirectErrorPage(this, ex);
                return;
            }

            DataTable groupKnot = BaseInfo.GetSystemParamValue("HRControlCenter", "AccountType");
            // Only the first row is read; an empty result table makes Rows[0] throw, and that is
            // not caught here.
            DataRow rowKnot = groupKnot.Rows[0];
            if (rowKnot["FValue"].ToString().Trim() == "1")
            {
                isGroupKnot = true;
            }
            else
            {
                isGroupKnot = false;
            }

            BuildGroupData();
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached before the
        /// Load event fires.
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
			this.Load += new System.EventHandler(this.Page_Load);
            this.KDTabStrip1.SelectedIndexChange += new System.EventHandler(this.KDTabStrip1_SelectedIndexChange);			
		}

        private void KDTabStrip1_SelectedIndexChange(object sender, EventArgs e)
        {
        }

        private void BuildGroupData()
        {
            KDTabStrip1.AddItem(0, HRResource.GetResource("账套标识", "009019027804"));
            // The tabs added at positions 0, 1 and 2 are looked up at Items[1], [3] and [5]
            // (2n+1), so these indexes must change if the strip's item layout changes.
            KDTabStrip1.Items[1].ID = "groupknote";
            KDTabStrip1.Items[1].ToolTip = HRResource.GetResource("账套标识", "009019027804");
            

            KDTabStrip1.AddItem(1, HRResource.GetResource("查询站点维护", "009019027805"));
            KDTabStrip1.Items[3].ID = "website";
            KDTabStrip1.Items[3].ToolTip = HRResource.GetResource("查询站点维护", "009019027805");

            KDTabStrip1.AddItem(2, HRResource.GetResource("集团用户", "009019027788"));
            KDTabStrip1.Items[5].ID = "groupaccount";
            KDTabStrip1.Items[5].ToolTip = HRResource.GetResource("集团用户", "009019027788");
        }
    }
}
