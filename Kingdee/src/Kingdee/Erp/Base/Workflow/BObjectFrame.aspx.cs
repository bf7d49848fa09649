/*
 * Loads the page's localized resources on every request and sets sTitle, the title string the
 * markup displays, from a resource lookup that supplies its own default text.
 */
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;
using System;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// BObjectFrame 的摘要说明。
    /// </summary>
    public class BObjectFrame : KDBasePage
    {
        protected string sTitle = "";
        /// <summary>
        /// Runs on postbacks as well, so the title is looked up again on every request.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(BObjectFrame), true);

            sTitle = HRResource.GetResource("业务对象", "009001024342");
        }

        #region Web Form Designer generated code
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
