/*
 * Sets the localized workflow project selection title into a protected field on each load of the
 * page, including postbacks.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.HR.Base;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.Erp.Base.Workflow.workflow
{
	/// <summary>
	/// WFProxy_DefProcessList 的摘要说明。
	/// </summary>
	public class WFProxy_DefProcessList : KDBasePage
	{
        protected string title;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            this.title = Kingdee.ERP.HRMS.Common.HRResource.GetResource("工作流项目选择", "009001058637");
		}
	}
}
