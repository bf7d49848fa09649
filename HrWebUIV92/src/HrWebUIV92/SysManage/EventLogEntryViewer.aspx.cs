/*
 * Shows one event log entry, looked up by the EntryID request parameter, as read-only text in six
 * literals: source, category, localized type, user, message and time. Wiring starts in the
 * constructor, which subscribes Page_Init to the page's Init event. Page_Init then calls
 * InitializeComponent, which attaches Page_Load.
 */
using System;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.SystemFrameworks;
using DataAccess.Database;
using Kingdee.HR.Base;

using System.Web.UI.WebControls;

namespace HrWebUIV92.SysManage
{
	/// <summary>
	/// EventLogEntryViewer Summary
	/// 弹出对话框格式化
	/// </summary>
	///
	public class EventLogEntryViewer : KDBasePage
	{
		protected System.Web.UI.WebControls.Literal ltSource;
		protected System.Web.UI.WebControls.Literal ltCategory;
		protected System.Web.UI.WebControls.Literal ltType;
		protected System.Web.UI.WebControls.Literal ltUser;
        protected System.Web.UI.WebControls.Literal ltMessage;
		protected System.Web.UI.WebControls.Literal ltDate;
	
		public EventLogEntryViewer()
		{
			// Init is subscribed here because this page has no OnInit override; without this line
			// Page_Load would never be attached.
			this.Page.Init += new System.EventHandler(this.Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            PrepareResources(typeof(EventLogEntryViewer));
			// A missing or malformed EntryID makes the Guid constructor throw, and nothing in this
			// page catches it.
			Guid entryID = new Guid(this.Request.Params["EntryID"]);
			EventLogEntry entry = EventLogEntry.GetEventLogEntry(entryID);
            
			ltSource.Text = entry.Source;
			ltCategory.Text = entry.Category;

			// Error, Information and Warning get localized labels; any other type falls back to
			// its enum name.
			switch( entry.EntryType ) 
			{
				case EventLogEntryType.Error:
                    ltType.Text = HRResource.GetResource("错误", "009019028070");
					break;
                case EventLogEntryType.Information:
                        ltType.Text = HRResource.GetResource("信息", "009019028071");
                     break;
				case EventLogEntryType.Warning:
                        ltType.Text = HRResource.GetResource("警告", "009019028072");
					break;
                default:
					ltType.Text = entry.EntryType.ToString();
					break;
			}

            ltUser.Text = entry.User;
            ltMessage.Text = entry.Message;
            ltDate.Text = entry.TimeGenerated.ToString();
		}


		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
		}

		#region Web 窗体设计器生成的代码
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
