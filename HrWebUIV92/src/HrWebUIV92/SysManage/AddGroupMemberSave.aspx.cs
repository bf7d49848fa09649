/*
 * Adds a list of users to a user group in one request, then either closes the dialog or returns to
 * the add page. On first load it splits the comma-separated UsersID, loads the group from GroupID,
 * adds each user, and writes one system event log entry per successful add. When Continue is
 * "true" it redirects to AddGroupMember.aspx; otherwise it emits script that closes the window.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Microsoft.Win32;
using Base.Security;
using Kingdee.ERP.HRMS.WebUI;

using Kingdee.HR.Base;
using Kingdee.Web.HR;

namespace HrWebUIV92.SysManage
{
    public class AddGroupMemberSave : KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltscript;

		private void Page_Load(object sender, System.EventArgs e)
		{
            this.PrepareResources(typeof(AddGroupMemberSave));
            if(!IsPostBack)
            {
               
                // A missing UsersID or GroupID throws. An entry that is not a GUID throws
                // FormatException after the earlier users have already been added.
                string[] users=Request.Params["UsersID"].Split(',');
                Guid _groupID=new Guid(Request.Params["GroupID"]);
                UserGroup group=UserGroup.GetUserGroup(_groupID);
                for(int i=0;i<users.Length;i++)
                {
                    Guid userId=new Guid(users[i]);
                    try
                    {
                        group.AddMember(userId);
                    }
                    catch
                    {
                        // When AddMember fails, Continue "true" redirects, which ends the
                        // response. Otherwise the window closes. In both cases the remaining users
                        // are not added.
                        if(Request.Params["Continue"]=="true")
                        {
                            Response.Redirect("AddGroupMember.aspx");
                        }
                        else
                        {
                            WindowClose();
                            return;
                        }
                    }

                    Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp EventLog= new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.SYSTEM);
		            EventLog.UserAccount=System.Web.HttpContext.Current.User.Identity.Name;
		            EventLog.Source=HRResource.GetResource("用户组管理－成员管理－添加用户成员", "009019027747");
                    EventLog.Message=HRResource.GetResource("在用户组“", "009019027748")+group.Name+HRResource.GetResource("”中增加用户成员：", "009019027749")+Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User.GetUser(userId).Name;
		            EventLog.MessageType=Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.INFORMATION;
		            EventLog.WriteEventLog();
                }
                if(Request.Params["Continue"]=="true")
                {
                    Response.Redirect("AddGroupMember.aspx");
                }
                // Reached only when Continue is not "true", since the redirect above ends the
                // response.
                WindowClose();
            }

		}
		
        public AddGroupMemberSave()
        {
            Page.Init += new EventHandler(Page_Init);
        }

        private void Page_Init(object sender, System.EventArgs e)
        {
            InitializeComponent();
        }
		
        private void WindowClose()
        {
            // Emitted through the literal, so the script runs in the browser once the page
            // renders.
            ltscript.Text="m_dictReturn = true;window.close();";
        }

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
