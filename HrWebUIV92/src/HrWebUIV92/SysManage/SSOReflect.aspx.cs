/*
 * Confirms and then performs SSO binding for a set of selected users. On the first request,
 * Page_Load reads the comma-separated user IDs posted in hdParam and keeps them in ViewState. It
 * fetches the HR user list and the SSO server user list, then fills the dialog with every selected
 * account, split out into those already bound and those the SSO server does not know. When the
 * dialog's confirm button posts back, SSOUserReflect reads the same IDs from ViewState and binds
 * each eligible user. It then closes the window.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Web.Utils;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
namespace HrWebUIV92.SysManage
{
    public class SSOReflect : KDBasePage
    {
        protected HrWebUIV92.UserControls.DeleteDialogBox DeleteDialogBox1;

        

        /// <summary>
        /// Held in ViewState because the confirm postback no longer carries the hdParam form field,
        /// yet SSOUserReflect must act on the same users.
        /// </summary>
        protected string SelectUser
        {
            get{return this.ViewState["selectuser"] as string;}
            set{ this.ViewState["selectuser"] = value;}
        }
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            base.PrepareResources(typeof(SSOReflect));
            if (!Page.IsPostBack)
            {
                SelectUser = Request.Form["hdParam"];
                
                // For example, "id1,id2" yields two entries, and each one is parsed as a Guid
                // below.
                string[] strs = SelectUser.Split(new char[] { ',' });
                
                SSOUserInfo userInfo = new SSOUserInfo();
                DataTable tableHr = userInfo.GetHrUserList();
                DataTable tableSSO=new DataTable();
                try
                {
                    // If fetching the SSO list throws for any reason, the page shows an alert,
                    // closes the window and ends the response so nothing else renders.
                    tableSSO = userInfo.GetSSOUserList();
                }
                catch
                { 
                    Response.Write("<script>alert('" 
                        + HRResource.GetResource("SSO服务器未设置或设置不成功，请在中间层[系统参数设置]中设置！  ", "009019028517")
                        +"'); window.close();</script>");
                    Response.End();
                    return;
                }
                
                string msg = "";
                string msgSSO = "";
                string msgSSO1 = "";
                foreach (string s in strs)
                {
                    Guid userID = new Guid(s);
                    User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userID);

                    // Account names are comma-joined and HTML-encoded because they are inserted
                    // into the dialog's literal markup.
                    if (msg != "")
                    {
                        msg += ",";
                    }
                    msg += HttpUtility.HtmlEncode(user.Account);
                    // Users already bound according to the HR list go into msgSSO. Unbound users
                    // missing from the SSO server go into msgSSO1. Unbound users present on the
                    // server appear only in msg, and these are the ones binding will affect.
                    if (userInfo.IsSSOUser(user.Account, tableHr))
                    {
                        if (msgSSO != "")
                        {
                            msgSSO += ",";
                        }
                        msgSSO += HttpUtility.HtmlEncode(user.Account);

                            
                    }
                    else
                    {
                        if (!(userInfo.IsUserInSSOServer(user.Account, tableSSO)))
                        {
                            if (msgSSO1 != "")
                            {
                                msgSSO1 += ",";
                            }
                            msgSSO1 += HttpUtility.HtmlEncode(user.Account);
                        }
                    }
                 
                }

                {
                    string itemInfo = HRResource.GetResource("选择的用户包括：", "009019028459") + "<br>&nbsp;&nbsp;&nbsp;&nbsp;" + msg;
                    // The two-part breakdown is appended only when at least one of the groups is
                    // non-empty.
                    if (msgSSO1 != "" || msgSSO != "")
                    {
                       
                        itemInfo += HRResource.GetResource("其中：1、SSO Server不存在的用户包括：", "009019028518");
                        itemInfo += msgSSO1;
                        itemInfo += HRResource.GetResource("2、已经被绑定为SSO用户的包括：", "009019028519");
                        itemInfo += msgSSO;
                    }

                    DeleteDialogBox1.ltQuestionInfo.Text = HRResource.GetResource("您确认要对以下用户进行SSO绑定吗？", "009019028520");
                    DeleteDialogBox1.ltDeleteItemInfo.Text = itemInfo;
                }
                
            }
        }

        /// <summary>
        /// Handles the dialog's confirm click. It reloads both lists rather than reusing the ones
        /// built for display, so eligibility is checked against current data.
        /// </summary>
        private void SSOUserReflect(object sender, System.EventArgs e)
        {
            string[] strs = SelectUser.Split(new char[] { ',' });

            SSOUserInfo userInfo = new SSOUserInfo();
            DataTable tableHr = userInfo.GetHrUserList();
            DataTable tableSSO = userInfo.GetSSOUserList();
      
            foreach (string s in strs)
            {
                Guid userID = new Guid(s);
                User user = Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userID);

                // Uses the same eligibility rule as the display: the user is not yet bound and
                // does exist on the SSO server. Other users are skipped silently.
                if ((!userInfo.IsSSOUser(user.Account, tableHr))
                    && (userInfo.IsUserInSSOServer(user.Account, tableSSO))
                    )
                    {
                        userInfo.SetSSOUser(user.ID, user.Account);
                    }
             }


            DeleteDialogBox1.WindowClose();
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Connects the dialog's confirm button to SSOUserReflect and the page Load to Page_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.DeleteDialogBox1.DeleteButtonClick += new EventHandler(SSOUserReflect);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
