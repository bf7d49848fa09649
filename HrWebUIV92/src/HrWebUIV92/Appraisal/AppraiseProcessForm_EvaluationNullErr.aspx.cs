/*
 * Shows a fixed error page for appraisal process forms. On each request, including postbacks, it
 * loads the page resources and sets the banner title to the localised "error information" text. It
 * has no other logic.
 */
using HRMSUIV92.UserControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using System;
using KDDataGridClass = Kingdee.Web.UI.KDDataGridClass;

namespace HrWebUIV92.Appraisal
{
    public partial class AppraiseProcessForm_EvaluationNullErr : KDBasePage
    {
        protected framebase MyBanner1;

        private void Page_Load(object sender, EventArgs e)
        {
            PrepareResources(typeof(AppraiseProcessForm_EvaluationNullErr));
            // MyBanner1 is a framebase user control; its text property is set on every request.
            this.MyBanner1.text = HRResource.GetResource("错误信息", @"009036041499");
        }

        #region "Web 窗体设计器生成的代码"
        /// <summary>
        /// 引发 Init 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"></see> 对象。</param>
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
        }
        #endregion
    }
}
