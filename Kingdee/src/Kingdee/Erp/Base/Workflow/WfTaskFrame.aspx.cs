/*
 * Frame page for a task list: each load localizes the page and stores the actType request value
 * and a localized title in protected fields.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
    /// <summary>
    /// WfTaskFrame 的摘要说明。
    /// </summary>
    public class WfTaskFrame : Kingdee.HR.Base.KDBasePage
    {
        protected string actType = "";

        protected string strTitle;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(WfTaskFrame), true);
            // Null when the request carries no actType, which replaces the empty-string default.
            actType = Request["actType"];

            strTitle = HRResource.GetResource("任务列表", "009001025230");
        }


        /// <summary>
        /// 引发 OnInit 事件
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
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
    }
}
