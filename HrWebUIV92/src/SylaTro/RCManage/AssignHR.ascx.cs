/*
 * Prefills an HR selection form with the employee that the current user's account belongs to, and
 * keeps the request's ids value in view state across postbacks.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Kingdee.ERP.HRMS.BusinessFacade.Operator;
using Kingdee.ERP.HRMS.BusinessFacade.RCSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using HRResource = Kingdee.ERP.HRMS.Common.HRResource;
using WebUtils = Kingdee.ERP.HRMS.WebUI.WebUtils;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.WebControls;
using QueryItem = Kingdee.ERP.HRMS.BusinessFacade.OperatorSystem.QueryItem;
using Kingdee.HR.Base;


namespace SylaTro.RCManage
{
	public class AssignHR : Kingdee.HR.Base.KDBasePage
    {
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgOk;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgCancel;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdHrID;
        protected System.Web.UI.WebControls.TextBox HrID;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.LinkButton lbAction;

        /// <summary>
        /// Null until the first load stores the ids request value; ViewState carries it to later
        /// postbacks.
        /// </summary>
        private string ids
        {
            get { return (string)ViewState["ids"]; }
            set { ViewState["ids"] = value; }
        }
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(AssignHR),true);
			if (!this.Page.IsPostBack)
			{
				if (Request["ids"] != null)
				{
					ids = Request["ids"].ToString();
				}
				// Runs only on the first request; on postbacks the text box and hidden field keep
				// what the client posted.
				iniPage();
			}
		}
		private void iniPage()
		{

			User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(WebUtils.GetCurrentUserName());

            // The user's Owner employee supplies both the ID in the hidden field and the name
            // shown in the text box.
            Employee empOwner = user.Owner;
            hdHrID.Value = empOwner.ID.ToString();
			HrID.Text = empOwner.Name;
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
            imgOk.Text = HRResource.GetResource("确定", "009039044261");
            imgCancel.Text = HRResource.GetResource("取消", "009039044262");
		}
		#endregion
	}
}
