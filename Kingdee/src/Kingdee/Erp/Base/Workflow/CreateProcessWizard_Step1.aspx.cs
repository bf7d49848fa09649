/*
 * First page of the process creation wizard, with Cancel and Next buttons whose captions come from
 * HR resources during init. On the first load it clears the wizard data kept in Session, unless
 * the request says the user came back from a later step.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    ///	CreateProcessWizard_Step1 的摘要说明。
    /// </summary>
    public class CreateProcessWizard_Step1 : Kingdee.HR.Base.KDBasePage
    {
        #region 页面
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_cancel_1;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btn_next_1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(CreateProcessWizard_Step1), true);

            if (!this.IsPostBack)
            {
                InitPage();
            }
        }
        #endregion

        //初始化页面
        private void InitPage()
        {
            //若非返回上一步，则将Session中的Data值清空
            if (Request.QueryString["return"] == null)
            {
                // Only a missing return query key clears the data, so stepping back keeps what was
                // entered in later steps.
                Session["workFlowWizardInfo"] = null;
            }
        }

        #region WEb 窗体设计器生成的代码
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
            this.btn_cancel_1.Text = HRResource.GetResource("取消", "009001024330");
            this.btn_next_1.Text = HRResource.GetResource("下一步", "009001024426");

        }
        #endregion
    }
}
