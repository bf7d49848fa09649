/*
 * The code-behind does no data work: every request only calls PrepareResources with this page's
 * type. OnInit attaches Page_Load before base initialization runs.
 */
using System;
using Kingdee.HR.Base;

namespace HrWebUIV92.TRManage
{
    /// <summary>
    /// 人员培训记录编辑类
    /// </summary>
    public class TrainingEmpLogEdit : KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(TrainingEmpLogEdit));
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所必需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
