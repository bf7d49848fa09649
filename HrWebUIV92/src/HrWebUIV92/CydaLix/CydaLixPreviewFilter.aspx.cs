/*
 * Sets the localized display texts of a page that has save, confirm and reset buttons and a
 * banner. During Init it attaches Page_Load and reads the three button texts from HRResource; on
 * Load it calls PrepareResources for this page type and then sets the banner title.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.RecruitSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Package;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.ArchiveSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemManager;
using Kingdee.ERP.HRMS.BusinessFacade.PerformanceSystem.Folk;
using Kingdee.ERP.HRMS.BusinessFacade.PerformanceSystem.Model;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92.CydaLix
{
    public class CydaLixPreviewFilter : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSave;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnSure;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_reinstall_1;
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs first in Load, before the banner text is looked up through HRResource.
            PrepareResources(typeof(CydaLixPreviewFilter));

            
            //条件过滤
            this.MyBanner1.text = HRResource.GetResource("条件过滤", "009039045604");          
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached to Load before the
        /// page reaches that stage and the button texts are already set.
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
            btnSave.Text = HRResource.GetResource("保存", "009039044538");
            btnSure.Text = HRResource.GetResource("确定", "009039044261");
            btn_reinstall_1.Text = HRResource.GetResource("重置", "009039047913");
        }
    }
}
