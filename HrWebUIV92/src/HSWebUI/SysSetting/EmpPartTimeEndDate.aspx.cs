using System;
using Kingdee.HR.Base;
using System.Web;
using Kingdee.ERP.HRMS.Common;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace HSWebUI.SysSetting
{
    /// <summary>
    /// Dialog that offers an end date for a part-time post, defaulting to today.
    /// </summary>
    public class EmpPartTimeEndDate : KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdEndDate;

        private void Page_Load(object sender, System.EventArgs e)
        {
            PrepareResources(typeof(HSWebUI.SysSetting.EmpPartTimeEndDate));
            btnOk.Text = HRResource.GetResource("确定", "009019027594");
            btnCancel.Text = HRResource.GetResource("取消", "009019027595");
            // Reset on every load, postbacks included, so any client-side change to the hidden
            // field is overwritten with today's date at midnight in server-culture format.
            hdEndDate.Value = DateTime.Now.Date.ToString();
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
