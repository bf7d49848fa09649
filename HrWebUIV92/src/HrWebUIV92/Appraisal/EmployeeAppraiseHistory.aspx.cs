/*
 * Shows the appraisal-history page. Its only server work is preparing localized resources and
 * setting the banner control's title to the localized history caption when the page loads;
 * InitializeComponent, called from OnInit, wires Page_Load to the Load event.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HrWebUIV92.Appraisal
{
    public class EmployeeAppraiseHistory : KDBasePage
    {
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        #region Load

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(EmployeeAppraiseHistory));
            MyBanner1.text = HRResource.GetResource("历史评估结果", "009036042046");
        }
        #endregion
        #region WebForm 设计器生成的代码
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
