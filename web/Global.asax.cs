using System;
using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.EventLogSystem;

namespace HrWebUIV92
{
	/// <summary>
	/// Web 程序：启动时把日志设置（Public/LogSetting.xml）交给 LogApp
	/// </summary>
	public class Global : HttpApplication
	{
		protected void Application_Start(object sender, EventArgs e)
		{
			LogApp.LogSetting = new LogSettingFile(Server.MapPath("~/Public/LogSetting.xml"));
		}
	}
}
