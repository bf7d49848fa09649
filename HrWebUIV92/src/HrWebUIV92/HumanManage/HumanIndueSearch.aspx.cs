/*
 * Loads page resources through PrepareResources on every request. During OnInit, it wires
 * Page_Load and sets the localized text of imgBtnSure; no click handler is attached to the button.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Web.Utils;

namespace HrWebUIV92.HumanManage
{
    public class HumanIndueSearch : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;

        

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, and does nothing else.
            base.PrepareResources(typeof(HumanIndueSearch));
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        ///// <summary>
        ///// 设计器支持所需的方法 - 不要使用代码编辑器修改
        ///// 此方法的内容。
        ///// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Text = HRResource.GetResource("确定", "009019027594");
        }
        #endregion
    }
}
