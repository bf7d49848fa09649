/*
 * Page that shows an employee resume through the CydaLix1 control. On the first, non-postback load
 * it points the control's BehaviorPath at the relative folder "../iNoteBehaviors/".
 */
using System;
using System.Web;
using System.Web.SessionState;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;

namespace HrWebUIV92.HumanManage
{
    /// <summary>
    /// EmpResume 的摘要说明。
    /// </summary>
    public class EmpResume : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.HRMS.KDHRWebControls.CydaLix CydaLix1;

        #region VS代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(EmpResume));
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                this.CydaLix1.BehaviorPath = "../iNoteBehaviors/";
            }
        }
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load is attached to the Load
            // event before that event fires.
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
