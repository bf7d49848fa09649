using System.Web;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;

namespace HrWebUIV92
{
	/// <summary>
	/// 登录页面：经 LoginInfo 登录
	/// </summary>
	public partial class Login
	{
		partial void SignIn(string userAccount, string password, int accountSetID, string language,
			string workstation, string binPath, ref bool success, ref string message)
		{
			success = SignIn(userAccount, password, accountSetID, language, workstation, binPath, out message);
		}

		/// <summary>
		/// 以当前会话登录：设置登录语言，由 LoginInfo 检查账套、用户、密码和加密狗许可，并把登录信息放入会话
		/// </summary>
		/// <param name="userAccount">用户名</param>
		/// <param name="password">密码</param>
		/// <param name="accountSetID">账套 ID</param>
		/// <param name="language">语言标识：zh-chs、zh-cht、en</param>
		/// <param name="workstation">站点</param>
		/// <param name="binPath">站点 bin 目录（工作流连接信息用）</param>
		/// <param name="message">登录不成功时的提示信息</param>
		/// <returns>是否登录成功</returns>
		public static bool SignIn(string userAccount, string password, int accountSetID, string language,
			string workstation, string binPath, out string message)
		{
			HttpContext.Current.Session["CurrentLanguage"] = language;

			LoginInfo login = new LoginInfo(userAccount, password);
			login.AccountSetID = accountSetID;
			login.LoginMode = LoginModeEnum.LoginDirect;
			login.LoginSystem = LoginSystemEnum.HRMS;
			login.Language = LoginInfo.ConvertStringToHrLanguageEnum(language);
			login.WorkStation = workstation;
			login.ClientInfo = login.GetClientIP();
			login.BinPath = binPath;

			if (login.Login())
			{
				message = string.Empty;
				return true;
			}
			message = login.LoginCodeInfo;
			return false;
		}
	}
}
