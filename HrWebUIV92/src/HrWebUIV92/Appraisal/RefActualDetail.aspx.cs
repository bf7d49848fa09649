/*
 * Prepares a reference page for actual-value details. On first load it calls
 * LoginLib.CheckDog("jx"), and if that throws it sends the user to the shared error page.
 * Otherwise it stores the permission range code for the given business category in ViewState for
 * the page to use. Postbacks only bind resources again.
 */
using System;

using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.Web.UI.WebControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.SystemFrameworks.SystemManager;

namespace HrWebUIV92.Appraisal
{
    public class RefActualDetail : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.TextBox txtObjectName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdObjectid;
        protected System.Web.UI.WebControls.TextBox txtActualPeriod;
        protected System.Web.UI.WebControls.TextBox txtBusiType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdActualPeriod;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdBusi;

        /// <summary>
        /// Empty string until first load stores the code; the value survives postbacks through
        /// ViewState.
        /// </summary>
        protected string RangesCode
        {
            get
            {
                if (this.ViewState["RangesCode"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.ViewState["RangesCode"].ToString();
                }
            }
            set
            {
                this.ViewState["RangesCode"] = value;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            //绑定资源
            #region 绑定资源
            PrepareResources(typeof(RefActualDetail));
            #endregion

            if (!IsPostBack)
            {
                try
                {
                    // Any exception here stops the load before the permission code is read.
                    LoginLib.CheckDog("jx");
                }
                catch (Exception Exc)
                {
                    KDBasePage.RedirectErrorPage(this, Exc);
                    // Returning leaves RangesCode empty for this request.
                    return;
                }

                Guid[] InitPermission = new Guid[1] { new Guid("d03f4b5b-fd8d-44c0-b844-ed6e38e2df16") };//绩效考核业务类别
                RangesCode = WebUtils.GetPermissionCode(InitPermission);
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent must run before base.OnInit so the Load handler is attached in time.
        /// </summary>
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
    }

}
