/*
 * Adds one position as a member of a user group, then writes an event log entry and closes the
 * dialog window. The position's GUID comes from the hdPositionValue hidden field and the group's
 * GUID from the GroupID request parameter. After a successful add, the page emits script that sets
 * m_dictReturn and closes the window.
 */
using System;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// UserGroupAddPositionMember 的摘要说明。
	/// </summary>
	public class UserGroupAddPositionMember : KDBasePage
	{
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnCancel;
        protected System.Web.UI.WebControls.Literal ltscript;
        protected System.Web.UI.WebControls.DropDownList drdFrameworkList;
        protected System.Web.UI.WebControls.TextBox txtPosition;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdPositionValue;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.DropDownList drdDepartmentList;
		public UserGroupAddPositionMember()
		{
			// Page is this instance, so InitializeComponent runs during Init, which wires the
			// handlers and button captions before Load.
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{	
			// 在此处放置用户代码以初始化页面
			if (Page.IsPostBack)
			{
				return;
			}		
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		}

		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{
            imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            imgBtnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("取消", "009019027595");
            imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009019027594");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{	
			// Both values must be GUID text, or Guid throws FormatException before anything is
			// added.
			Guid positionId = new Guid(hdPositionValue.Value);
			Guid groupId = new Guid(Request.Params["GroupID"]);
			UserGroup userGroup = UserGroup.GetUserGroup(groupId);
			userGroup.AddPositionMember(positionId);

			#region 写日志

			// Logging runs after AddPositionMember and looks the position up again to quote its
			// name in the message.
			Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp o = new Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogApp(
				Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.LogType.hrm);
			o.UserAccount = System.Web.HttpContext.Current.User.Identity.Name;
            o.Source = "用户组管理－成员管理－添加职位成员";
			o.Message = "在用户组“" + userGroup.Name +　"”中增加职位成员：" +
                Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Position.GetPosition(positionId).Name;
            o.MessageType = Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem.EventLogEntryType.Information;
			o.WriteEventLog();

			#endregion			

			WindowClose();
		}

		private void WindowClose()
		{
			// Sets the script variable m_dictReturn to true before closing; the cancel button has
			// no server handler here.
			ltscript.Text = "m_dictReturn = true;window.close();";
		}			
	}
}
