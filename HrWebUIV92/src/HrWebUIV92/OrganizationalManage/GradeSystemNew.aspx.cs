/*
 * Handles a confirm link that creates a grade system for the position system key of the company
 * named by the unitid request value. A view state flag lets only the first click do any work. A
 * missing id or a failed create moves the request to the error page through RedirecErrorPage.
 * Success writes script that sets pageReturnValue and closes the window.
 */
using System;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.SystemSetting;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.WorkFlowSystem;
using Kingdee.ERP.HRMS.Web.UI.CusWebControl;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Web.UI.WorkflowSystem;

namespace HrWebUIV92.OrganizationalManage
{
    /// <summary>
    /// 职务管理职等
    /// </summary>
    public class GradeSystemNew : KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbSure;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOK;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        #region Web 窗体设计器生成的代码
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
            this.lbSure.Click += new System.EventHandler(this.lbSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.btnOK.Text = HRResource.GetResource("确定", "009019027594");
            this.btnCancel.Text = HRResource.GetResource("取消", "009019027595");
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            PrepareResources(typeof(GradeSystemNew));
        }

        private void lbSure_Click(object sender, System.EventArgs e)
        {
            /* 防止连续单击两次sure按钮,在Viewstate里放入一个标识对象 */
            if (ViewState["isClick"] == null)
            {
                // The flag is set before any validation, so every later postback carrying this
                // page's view state returns without creating anything.
                ViewState["isClick"] = "yes";

            }
            else
            {
                return;
            }
            Guid unitID;
            // The Request indexer searches the query string, form, cookies and server variables in
            // that order, so the id may come from any of them. A null or empty value goes to the
            // error page.
            if (Request["unitid"] != null && Request["unitid"] != string.Empty)
                unitID = new Guid(Request["unitid"]);
            else
            {
                RedirecErrorPage(HRResource.GetResource("公司/集团 ID 为空值，请重试一遍！", "009019029838"), "");
                return;
            }
            // The company's PositionSystemKey selects which position system receives the new grade
            // system.
            Company company = Company.GetCompany(unitID);
            try
            {
                GradeSystem.CreateGradeSystem(company.PositionSystemKey);
            }
            catch (Exception exc)
            {
                RedirecErrorPage(HRResource.GetResource("职等创建失败，请重试一遍！", "009019029839"), exc.Message);
                return;
            }
            this.ltscript.Text = "pageReturnValue=true;window.close();";
        }

        /// <summary>
        /// Encodes both texts, joins them with "~" as the ErrMsg value, and hands off with
        /// Server.Transfer. The error page therefore runs within this same request, the current
        /// page stops, and the browser address does not change.
        /// </summary>
        public void RedirecErrorPage(string errorInfo, string detailInfo)
        {
            string err = Server.UrlEncode(errorInfo);
            string detail = Server.UrlEncode(detailInfo);
            string strURL = "../ErrHandle/HumanSystemError.aspx?ErrMsg=" + err + "~" + detail;

            Server.Transfer(strURL);
        }
    }
}
