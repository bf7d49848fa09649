/*
 * Shows a second-level page for editing an organization's attached table, with a localized banner
 * and an input control. Clicking the update link saves the control, then sends the browser back to
 * the list page with the same UnitID, TableID and DisplayAll request values.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Kingdee.ERP.HRMS.WebUI;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.WebControls;

namespace HrWebUIV92.SysSetting
{
	/// <summary>
	/// 二级页面模版
	/// </summary>
	public class PropOrganizationalAttachInput : Kingdee.HR.Base.KDBasePage
	{
		#region properties

        protected HRMSUIV92.UserControls.framebase MyBanner1;
        protected System.Web.UI.WebControls.LinkButton lbUpdate;
        protected Kingdee.ERP.HRMS.WebControls.OrganizationalSingletonInputControl unittableinputctrl;

        public PropOrganizationalAttachInput()
        {
            // Hooking Init here is what calls InitializeComponent, so without it neither the Load
            // handler nor the update Click handler gets attached.
            this.Page.Init += new EventHandler(Page_Init);
        }

        #endregion
		#region Web 窗体设计器生成的代码

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Resources are prepared before reading the banner text.
            base.PrepareResources(typeof(PropOrganizationalAttachInput));
            this.MyBanner1.text = HRResource.GetResource("附表信息维护", "009019030861");
            base.PrepareResources(typeof(PropOrganizationalAttachInput));
            this.MyBanner1.text = HRResource.GetResource("附表信息维护", "009019030861");
        }

        /// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void Page_Init(object sender, EventArgs e)
		{
			//将 OnInit 写到这里的原因是，编辑器似乎无法检测到在
			//InitializeComponent 方法中移动的代码。
			InitializeComponent();
		}

		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbUpdate.Click += new System.EventHandler(this.lbUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

        private void lbUpdate_Click(object sender, System.EventArgs e)
        {
            // Saving comes first because the redirect ends the response.
            this.unittableinputctrl.Save();

            string rurl = "PropOrganizationalAttach.aspx";

            // A missing parameter gives null, which concatenates as empty, e.g.
            // "?UnitID=&TableID=5&DisplayAll=".
            rurl = rurl + "?UnitID=" + this.Request.Params["UnitID"];
            rurl = rurl + "&TableID=" + this.Request.Params["TableID"];
            rurl = rurl + "&DisplayAll=" + this.Request.Params["DisplayAll"];
            this.Response.Redirect(rurl);
        }
        #endregion
    }
}
