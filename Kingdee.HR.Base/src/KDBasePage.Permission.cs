using System;
using Kingdee.ERP.HRMS.WebUI;

namespace Kingdee.HR.Base
{
	/// <summary>
	/// HR 页面基类：数据权限范围（经 WebUtils）
	/// </summary>
	public partial class KDBasePage
	{
		/// <summary>
		/// 当前用户在权限项 permissionID 下的权限范围代码串，同 WebUtils.GetPermissionCodeString（离职沟通记录页面以此名调用）
		/// </summary>
		protected string GetPemissionCodeString(Guid permissionID)
		{
			return WebUtils.GetPermissionCodeString(permissionID);
		}
	}
}
