/*
 * A wizard step page for creating a solution whose code only prepares resources on load and gives
 * its back and next buttons localized texts. OnInit sets those texts and wires Load before calling
 * base.OnInit, so this happens on every request, postbacks included.
 */
#region Using
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.Web.UI.WebControls;
#endregion

namespace HrWebUIV92.Appraisal
{
    public class SolutionCreate_Step2 : KDBasePage
    {
        protected KDErpButton btn_last_1;
        protected KDErpButton btn_next_1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SolutionCreate_Step2));
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // The button texts are set here during init rather than in Page_Load, so they are
            // already in place before the Load event runs.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设置事件
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.btn_last_1.Text = HRResource.GetResource("上一步", "009036042885");
            this.btn_next_1.Text = HRResource.GetResource("下一步", "009036039622");
        }
    }
}
