/*
 * Backs a departure search page. It loads its resource strings on every request and sets the
 * confirm button's localized caption during init. No search logic runs in this class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.RPTControl;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.HumanEndLeave;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.HR.Base;
namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// 描述:HumanEndLeaveSearch 的摘要说明。离职查询
    /// </summary>
    public class HumanEndLeaveSearch : KDBasePage
    {
        protected KDErpButton imgBtnSure;

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Page_Load also runs on postbacks, so the resources are prepared for every request, not
        /// only the first.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //准备资源字符串
            PrepareResources(typeof(HumanEndLeaveSearch));
        }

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
            imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");          
        }
        #endregion
    }
}
