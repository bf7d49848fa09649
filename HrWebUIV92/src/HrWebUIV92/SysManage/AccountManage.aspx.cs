/*
 * User-management page shell. On every load it sets the banner title, records whether passwords
 * are generated automatically, and checks the license for "gr". _IsAutoGenPWD becomes 0 when the
 * GenPWDMethod profile setting tests true against "0", and 1 otherwise. A failed license check
 * goes to the error page through RedirectErrorPage.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
namespace HrWebUIV92.SysManage
{
	/// <summary>
	///		AccountManage 的摘要说明。
	/// </summary>
    public class AccountManage : Kingdee.HR.Base.KDBasePage
    {
        #region 控件
        // 控件
        protected HRMSUIV92.UserControls.framebase MyBanner1;
        /// <summary>
        /// Protected, so it can be read outside this class's private members; 0 and 1 are its only
        /// values.
        /// </summary>
        protected int _IsAutoGenPWD;
        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载方法
        /// </summary>
        /// <param name="sender">加载时间的发送者</param>
        /// <param name="e">包含事件数据的EventArgs</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(AccountManage));

            MyBanner1.text = HRResource.GetResource("用户管理", "009019027728");
            // The setting is read on postbacks too, so a changed profile value shows on the next
            // request.
            if (BaseInfo.IsSystemProfileSetTrue("GenPWDMethod", 0.ToString()))
                _IsAutoGenPWD = 0;
            else
                _IsAutoGenPWD = 1;

            try
            {
                // CheckDog reports failure by throwing. Any exception it raises, not only a
                // license failure, leads to the error page.
                SystemManager.LoginLib.CheckDog("gr");//判断是否有对应的license
            }
            catch (Exception ex)
            {
                RedirectErrorPage(this, ex);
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #endregion

    }
}
