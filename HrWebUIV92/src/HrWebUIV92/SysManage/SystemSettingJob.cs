/*
 * Reads and saves the job management model, with or without certificates, through a hidden field
 * that carries the enum value as an integer string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;

namespace HrWebUIV92.SysManage
{
    public class SystemSettingJob : Kingdee.HR.Base.KDBasePage
    {
        protected System.Web.UI.WebControls.LinkButton lbsave;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdJobManageType;
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SystemSettingJob));
            // Cleared on every request so the save alert appears only in the response to that
            // save.
            ltscript.Text = "";
            if (!IsPostBack)
            {
                // Filled only on the first request; on postback the field keeps the posted value,
                // which lbsave_Click reads.
                hdJobManageType.Value = ((int)Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobSystem.ManageModel).ToString();
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbsave.Click += new System.EventHandler(this.lbsave_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void lbsave_Click(object sender, System.EventArgs e)
        {
            // "0" selects Certificate, and any other value, including an empty one, selects
            // NoCertificate.
            if (hdJobManageType.Value == "0")
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobSystem.ManageModel = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobSystemType.Certificate;
            }
            else
            {
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobSystem.ManageModel = Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.JobSystemType.NoCertificate;
            }
             
            ltscript.Text = "alert('" + HRResource.GetResource(" 保存成功！ ", "009019027653") + "');";
        }
    }
}
