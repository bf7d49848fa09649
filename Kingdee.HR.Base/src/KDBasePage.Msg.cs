using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// HR 页面基类：提示信息的脚本
	/// </summary>
	public partial class KDBasePage
	{
		/// <summary>
		/// 提示信息的脚本（不带 script 标记，页面交给 ScriptManager.RegisterStartupScript 注册）；参数同 ShowMsg
		/// </summary>
		public string GetMsg(string path, string type, string title, string message, string advanced)
		{
			return ShowMessage.Alert(title, message, advanced);
		}
	}
}
