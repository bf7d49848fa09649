/*
 * Confirms and then clears the SSO user name for a set of users chosen on an earlier page. On
 * first load it reads comma-separated user GUIDs from the posted "hdParam" field, keeps them in
 * ViewState and lists those users' accounts in DeleteDialogBox1. When the dialog's delete button
 * fires, CancelReflect reads the stored IDs again, blanks SSOUserName on each user and closes the
 * dialog.
 */
using System;
using Kingdee.HR.Base;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// SSOCancel 的摘要说明。
	/// </summary>
	public class SSOCancel : KDBasePage
	{
		protected HrWebUIV92.UserControls.DeleteDialogBox DeleteDialogBox1;

        /// <summary>
        /// 要删除的项目
        /// </summary>
        protected string SelectUser
        {
            // ViewState carries the ID list from the first load to the postback raised by the
            // dialog button.
            get { return this.ViewState["selectuser"] as string; }
            set { this.ViewState["selectuser"] = value; }
        }
		
		// 在此处放置用户代码以初始化页面
		private void Page_Load(object sender, System.EventArgs e)
		{
            base.PrepareResources(typeof(SSOCancel));
			if(!this.Page.IsPostBack)
			{
                this.SelectUser = Request.Form["hdParam"];
                string users = this.SelectUser;
                string[] selected = users.Split(',');
                Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User u;
                string strInfo = "";
                Guid id;
                foreach(string userIdText in selected)
                {
                    // Each piece must be GUID text, or Guid throws FormatException; for example, a
                    // trailing comma yields an empty piece.
                    id = new Guid(userIdText);
                    u = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(id);
                    if(strInfo != "")
                        {strInfo += ",";}
                    // Accounts are HTML-encoded because they are placed into a literal's text; for
                    // two users the result reads "acct1,acct2".
                    strInfo += System.Web.HttpUtility.HtmlEncode(u.Account);
                }
                DeleteDialogBox1.ltQuestionInfo.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("您确认要取消以下用户的SSO绑定吗？", "009019028516");
                DeleteDialogBox1.ltDeleteItemInfo.Text = strInfo;
			}
		}

        private void CancelReflect( object sender, EventArgs e)
        {
            string users = this.SelectUser;
            string[] selected = users.Split(',');
            Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User u;
            Guid id;
            foreach(string userIdText in selected)
            {
                id = new Guid(userIdText);
                u = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(id);
                // Only the SSOUserName property is assigned; no separate save call is made here.
                u.SSOUserName = "";
            }
            DeleteDialogBox1.WindowClose();
        }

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

            this.DeleteDialogBox1.DeleteButtonClick += new System.EventHandler(this.CancelReflect);
			this.Load += new System.EventHandler(this.Page_Load);

		}
	}
}
