/*
 * Shell page for the training management area: on every load it prepares the page's resources and
 * sets the banner title, and it keeps no other state and handles no other events.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebUI;
using System.Data.SqlClient;

namespace HrWebUIV92.TRManage
{
	/// <summary>
	/// 培训工作管理
	/// </summary>
	public class TrainNoteManage : KDBasePage
	{
        protected HRMSUIV92.UserControls.framebase MyBanner1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on postbacks as well as the first load, so the localised banner text is set on
            // every request.
            this.PrepareResources(typeof(TrainNoteManage));
            this.MyBanner1.text = HRResource.GetResource("培训管理", "009039044591");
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
